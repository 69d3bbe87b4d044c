/*
 * Lets the user build or edit an HTML report template for one log type: an ordered list of report
 * column headings, each with event-field filters (event ID, source, field), saved as XML under the
 * data folder. On Load, LoadData fills listDefintion from a tableDefinition.xml file, taken from
 * the log type's basic definition folder for a new template or from PathTemplate when editing, and
 * derives columns from it. The button, menu and key handlers then change those two lists in memory
 * and redraw the list views, with UpdateDialog recomputing which actions are enabled. Save & Close
 * checks the name and calls CreateTemplateData, which writes the template folder and sets
 * DialogResult to OK or Abort. The caller must set SelectedLogType, IsEdit and, when editing,
 * PathTemplate and TemplateName before showing the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using CommonUtils;
using Logger;
using selmcrmi;
using selmcrmi.DbStructure;

using EventBrowserUtils.Settings;

namespace EventBrowserUtils.UI.Dialogs
{
    public partial class DialogDefineTemplate : Form
    {
        /// <summary>
        /// Every field definition of the template, across all columns; each entry names its heading
        /// in ReportColumn, which is the only link between this list and columns.
        /// </summary>
        private List<FieldDefinitionExport> listDefintion;
        /// <summary>
        /// Ordered, distinct column headings shown in listViewColumns; an item's position here is
        /// the position shown on screen and becomes each matching definition's Index on save.
        /// </summary>
        private List<string> columns;
        /// <summary>
        /// Names of the per-log-type subfolders that hold the basic definition a new template
        /// starts from; LoadData picks one of these by selectedLogType.
        /// </summary>
        private string windowsFolderName        = "WindowsBasicDefinition";
        private string w3cFolderName            = "W3CBasicDefinition";
        private string syslogFolderName         = "SyslogBasicDefinition";
        private string sqlFolderName            = "MicrosoftSqlServerBasicDefiniton";
        private string snmpFolderName           = "SNMPBasicDefinition";
        private string oracleFolderName         = "OracleBasicDefinition";
        /// <summary>
        /// Folder of the template being edited; only read when isEdit is true, where
        /// "\tableDefinition.xml" is appended to it.
        /// </summary>
        private string pathTemplate             = "";
        private string templateName             = "";
        private LogType selectedLogType;
        /// <summary>
        /// Chooses between creating a new template (name must be unused, folder and files are
        /// created) and rewriting an existing one.
        /// </summary>
        private bool isEdit;
        public string TemplateName
        {
          // Shown in the name box when editing; the saved folder name is taken from the text box,
          // not from this field.
          set { templateName = value; }
          get { return templateName; }
        }
        public string PathTemplate
        {
            set { pathTemplate = value; }
            get { return pathTemplate; }
        }
        public bool IsEdit
        {
            set { isEdit = value; }
            get { return isEdit; }
        }
        /// <summary>
        /// Selects the subfolder used for loading, saving and the existence check, and is passed on
        /// to the definition dialog.
        /// </summary>
        public LogType SelectedLogType
        {
          set { selectedLogType = value; }
          get { return selectedLogType; }
        }
        public DialogDefineTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the in-memory state once the form is loaded; both branches leave listDefintion
        /// and columns non-null, falling back to empty lists when the read or setup fails.
        /// </summary>
        private void LoadData()
        {

          if (!IsEdit)
          {
                string path = "";
                
                // Each case builds DataFolder\Templates\TemplatesViews\<log type folder>\<basic
                // definition folder>; for example Syslog gives ...\Syslog\SyslogBasicDefinition.
                // The path is kept only if the folder exists, and any other log type leaves it
                // empty.
                switch (selectedLogType)
                {
                    case LogType.Windows:
                        if (Directory.Exists(Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + windowsFolderName))
                          path = Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + windowsFolderName;
                        break;
                    case LogType.W3C:
                        if (Directory.Exists(Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + w3cFolderName))
                          path = Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + w3cFolderName;
                        break;
                    case LogType.Syslog:
                        if (Directory.Exists(Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + syslogFolderName))
                            path = Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + syslogFolderName;
                        break;
                    case LogType.MicrosoftSQLServer:
                        if (Directory.Exists(Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + sqlFolderName))
                            path = Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + sqlFolderName;
                        break;
                    case LogType.SNMPTrap:
                        if (Directory.Exists(Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + snmpFolderName))
                            path = Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + snmpFolderName;
                        break;
                    case LogType.Oracle:
                        if (Directory.Exists(Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + oracleFolderName))
                            path = Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + oracleFolderName;
                        break;
                };
                // An empty path means no basic definition exists, so a new template starts with no
                // columns and no definitions.
                if (path != "")
                {
                    try
                    {
                        // Columns are derived from the definitions, so LoadColumns must run after
                        // this and SetColumns after that.
                        listDefintion = DeseralizeTemplateTable(path);
                        LoadColumns();
                        SetColumns();
                        // Selecting the first heading raises SelectedIndexChanged, whose handler
                        // fills the field list for that heading and refreshes the enabled states.
                        listViewColumns.SelectedIndices.Add(0);
                    }
                    catch (Exception)
                    {
                        listDefintion = new List<FieldDefinitionExport>();
                        columns = new List<string>();
                    }
                    
                }
                else
                {
                    listDefintion = new List<FieldDefinitionExport>();
                    columns = new List<string>();
                }
                // Called here so the buttons reflect the loaded or empty state, including Save
                // being disabled when there are no definitions.
                UpdateDialog();
          }
          else
          {
              try
              {
                  // Editing reads the template's own definition file; the name box is filled only
                  // if this read and the steps before it succeed without throwing.
                  listDefintion = DeseralizeTemplateTable(pathTemplate);
                  textBoxTemplateName.Text = TemplateName;
                  LoadColumns();
                  SetColumns();
                  listViewColumns.SelectedIndices.Add(0);
              }
              catch (Exception)
              {
                  listDefintion = new List<FieldDefinitionExport>();
                  columns = new List<string>();
              }
          }
        }
        /// <summary>
        /// Deseralize a .xml into a list. IE: deseralize a basic template
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public List<FieldDefinitionExport> DeseralizeTemplateTable(string path)
        {
            // Returns an empty list when the file is missing or when reading fails; failures are
            // logged rather than thrown.
            List<FieldDefinitionExport> retVal = new List<FieldDefinitionExport>();
            try
            {
              // The argument is a folder; the definition file name is always appended, so callers
              // pass the folder path only.
              path += "\\tableDefinition.xml";
              if (File.Exists(path))
              {
                LANDETROLog.LogInfo("Deserialize Template Table >> ");
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<FieldDefinitionExport>));
                FileStream f;

                // OpenOrCreate is used only after File.Exists returned true, so in practice it
                // opens the existing file.
                f = new FileStream(path, FileMode.OpenOrCreate);
                retVal = (List<FieldDefinitionExport>)serializer.Deserialize(f);

                f.Close();
                LANDETROLog.LogInfo(" << End");
              }
            }
            catch (Exception x)
            {
                LANDETROLog.LogError(x.Message);
            }
            return retVal;
        }
        /// <summary>
        /// Rebuilds listViewColumns from columns in list order, which clears the current selection;
        /// callers that need a selection add it back afterwards.
        /// </summary>
        private void SetColumns()
        {
            LANDETROLog.LogInfo("Define Template . Set columns >>");
            listViewColumns.Items.Clear();
            ListViewItem item;
            foreach (string s in columns)
            {
                item = new ListViewItem();
                item.Text = s;
                // Every heading item uses image 7 of the shared image list.
                item.ImageIndex = 7;
                listViewColumns.Items.Add(item);
            }
            LANDETROLog.LogInfo(" <<");
        }
        /// <summary>
        /// Loads all the columnns from the table with definitions
        /// </summary>
        private void LoadColumns()
        {
            LANDETROLog.LogInfo("Define Template. Load columns >>");
            // Keeps the first appearance of each ReportColumn in definition order; a file sorted
            // by Index therefore yields headings in their saved order. This comparison is
            // case-sensitive, so "Time" and "time" become two headings.
            columns = new List<string>();
            foreach (FieldDefinitionExport c in listDefintion)
            {
                if (!columns.Contains(c.ReportColumn))
                    columns.Add(c.ReportColumn);
            }
            LANDETROLog.LogInfo(" <<");
        }

        /// <summary>
        /// Shows only the definitions whose ReportColumn equals the given heading exactly. Each
        /// item's Tag holds the definition object itself, so edit and remove handlers change the
        /// very entry held in listDefintion.
        /// </summary>
        private void LoadDefintions(string repColumnName)
        {
            LANDETROLog.LogInfo("Define Template . Load field definitions >>");
            listViewFields.Items.Clear();
            ListViewItem item;
            foreach (FieldDefinitionExport fe in listDefintion)
            {
                if (fe.ReportColumn == repColumnName)
                {
                    item = new ListViewItem();
                    item.ImageIndex = 3;
                    item.Text = fe.EventId;
                    item.SubItems.Add(fe.Source);
                    item.SubItems.Add(fe.ColumnHeaderName);
                    item.Tag = fe;
                    listViewFields.Items.Add(item);
                }
            }
            listViewFields.Refresh();
            LANDETROLog.LogInfo(" <<");
        }

      /// <summary>
      /// Create a new template into the right location
      /// </summary>
        private void CreateTemplateData()
        {
            // Writes the template to DataFolder\Templates\TemplatesViews\<log type
            // folder>\<trimmed name>. Every outcome sets DialogResult (OK on success, Abort
            // otherwise) and closes the form, and every exception is reported to the user and
            // logged.
            try
            {
              string folderName;
              LANDETROLog.LogInfo("Define Template. Create TemplateData >>");
              folderName = GetFolderName();
                string path = Config.DataFolder + "\\Templates\\TemplatesViews\\" + folderName + "\\" + textBoxTemplateName.Text.Trim();
                // Create the folder which will contains de files
                if (!IsEdit)
                {
                  LANDETROLog.LogInfo("New Template -> create folder");
                  // Only a new template creates its folder; when editing, a name that does not
                  // match an existing folder ends in the folder error branch.
                  Directory.CreateDirectory(path);
                }
                // A new template's folder should exist after CreateDirectory; this check is what
                // catches an edit whose folder is missing.
                if (Directory.Exists(path))
                {
                    // The shared basicTemplate.xml must exist even when editing, although only new
                    // templates copy it.
                    if (File.Exists(Config.DataFolder + "\\Templates\\TemplatesViews\\basicTemplate.xml"))
                    {
                      if (!isEdit) // if it's not an edition
                      {
                        LANDETROLog.LogInfo("New Template -> copy files");
                        // Create the template .xml file based upon the basic template.xml and include it in the created folde
                        string source = Config.DataFolder + "\\Templates\\TemplatesViews\\basicTemplate.xml";
                        // basicTemplate.xml and style.css are copied from the TemplatesViews root
                        // into the new folder, overwriting files of the same name.
                        File.Copy(source, Config.DataFolder + "\\Templates\\TemplatesViews\\" + folderName + "\\" + textBoxTemplateName.Text.Trim() + "\\basicTemplate.xml", true);
                        // Create style.css and include it in the created folder
                        source = Config.DataFolder + "\\Templates\\TemplatesViews\\style.css";
                        File.Copy(source, Config.DataFolder + "\\Templates\\TemplatesViews\\" + folderName + "\\" + textBoxTemplateName.Text.Trim() + "\\style.css", true);
                      }
                       // Renumbers each definition's Index to its heading's current position, so
                       // reordering and renaming done in the dialog are what get saved.
                       UpdateColumnIndex();
                       // Sorting by Index groups definitions by heading in display order, which
                       // lets LoadColumns rebuild the same order on the next load. List.Sort is
                       // not stable, so definitions sharing an Index may change their relative
                       // order.
                       listDefintion.Sort(CompareFieldDefinition);
                        // Only definitions are written; a heading with no definitions is not
                        // stored anywhere and will not reappear on reload.
                        if (SerializeDefinition(Config.DataFolder + "\\Templates\\TemplatesViews\\" + folderName + "\\" + textBoxTemplateName.Text.Trim() + "\\tableDefinition.xml"))
                        {
                            DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            // The definition file could not be written
                            DialogResult = DialogResult.Abort;
                            MsgBox.Show("Couldn't save the template definition!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        // Closing after setting DialogResult hands the result back to the caller
                        // of ShowDialog.
                        this.Close(); 
                    }
                    else
                    {
                        // The file basicTemplate.xml doesn't exist
                        DialogResult = DialogResult.Abort;
                        MsgBox.Show("The basic template doesn't exist in the right location!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.Close();
                    }
                }
                else
                {
                  // It was not possible to create the folder
                  DialogResult = DialogResult.Abort;
                  MsgBox.Show("Couldn't create the template folder!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  this.Close();
                }
            }
            catch (IOException f)
            {
                // Both catch blocks report, log and abort the same way; IOException is listed
                // first because it derives from Exception.
                MsgBox.Show("Unexpected error ocurred: " + f.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LANDETROLog.LogError(f.Message);
                DialogResult = DialogResult.Abort;
                this.Close();
            }
            catch (Exception e)
            {
                MsgBox.Show("Unexpected error ocurred: " + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LANDETROLog.LogError(e.Message);
                DialogResult = DialogResult.Abort;
                this.Close();
            }
        }
      /// <summary>
      /// Update the index of all columns
      /// </summary>
        private void UpdateColumnIndex()
        {
            LANDETROLog.LogInfo("Define template. Update indexes on columns >>");
            // For columns ["Time", "User"], definitions for "Time" get Index 0 and those for
            // "user" or "User" get Index 1.
            for (int i = 0; i < columns.Count; i++)
            {
                UpdateFieldindex(columns[i], i);
            }
            LANDETROLog.LogInfo(" <<");
        }
        private void UpdateFieldindex(string columnname, int index)
        {
            foreach (FieldDefinitionExport f in listDefintion)
            {
                // Case-insensitive, unlike the exact match in LoadDefintions and
                // btnRemoveColumn_Click.
                if (string.Compare(f.ReportColumn, columnname, true) ==0)
                {
                    f.Index = index;
                }
            }
        }
        /// <summary>
        /// Use to Sort the list of definitions by the column's index
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int CompareFieldDefinition(FieldDefinitionExport x,FieldDefinitionExport y)
        {
            // Orders by ascending Index: Index 2 against Index 5 gives -1, 5 against 2 gives 1,
            // and equal indexes give 0.
            int retVal = -1;
            if (x.Index > y.Index) retVal = 1;
            if (x.Index < y.Index) retVal = -1;
            if (x.Index == y.Index) retVal = 0;
            return retVal;
        }
        /// <summary>
        /// Gets the folder's name where the template will be.
        /// </summary>
        /// <returns></returns>
        private string GetFolderName()
        {
            // Maps the log type to its folder under TemplatesViews; a type not listed gives "",
            // which puts paths straight under TemplatesViews.
            string retVal = "";
            switch (selectedLogType)
            {
                case LogType.Windows:
                    retVal = "Windows";
                    break;
                case LogType.Oracle:
                    retVal = "Oracle";
                    break;
                case LogType.SNMPTrap:
                    retVal = "SNMP";
                    break;
                case LogType.MicrosoftSQLServer:
                    retVal = "MicrosoftSQLServer";
                    break;
                case LogType.Syslog:
                    retVal = "Syslog";
                    break;
                case LogType.W3C:
                    retVal = "W3C";
                    break;
            }
            return retVal;
        }
        public bool SerializeDefinition(string path)
        {
          try
          {
            LANDETROLog.LogInfo("Serialize Definition >> ");
            // The existing file is deleted because FileMode.OpenOrCreate does not truncate, so
            // shorter XML would otherwise leave old bytes at the end of the file.
            if (File.Exists(path))
            {
              File.Delete(path);
            }
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<FieldDefinitionExport>));
            FileStream f;

            // Returns false on any exception, which CreateTemplateData turns into an Abort result
            // and a warning.
            f = new FileStream(path, FileMode.OpenOrCreate);
            serializer.Serialize(f, listDefintion);
            f.Close();
            LANDETROLog.LogInfo(" << End");
            return true;
          }
          catch(Exception e)
          {
            LANDETROLog.LogError(e.Message);
            return false;
          }
        }
        /// <summary>
        /// Check if the template's folder exist
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        private bool CheckTemplateExists(string template)
        {
            // A new template is refused when a folder with this name already exists for the
            // current log type.
            string path = Config.DataFolder + "\\Templates\\TemplatesViews\\" + GetFolderName() + "\\" + template;
            if (Directory.Exists(path))
            {
                return true;
            }
            return false;
        }

        private void UpdateDialog()
        {
            // Recomputes all enabled states from the current selections and lists; called after
            // every change. Editing a heading and adding a definition need exactly one heading
            // selected, while removal works on several.
            listViewFields.Enabled = listViewColumns.SelectedIndices.Count > 0;
            btnRemoveColumn.Enabled = listViewColumns.SelectedIndices.Count > 0;
            btnEditColumn.Enabled = listViewColumns.SelectedIndices.Count == 1;
            btnAddDef.Enabled = listViewColumns.SelectedIndices.Count == 1;
            btnRemoveDef.Enabled = listViewColumns.SelectedIndices.Count > 0 && listViewFields.SelectedIndices.Count>0;
            btnEditDef.Enabled = listViewColumns.SelectedIndices.Count > 0 && listViewFields.SelectedIndices.Count > 0;
            // Saving needs at least one definition, since headings alone are not stored.
            btnSaveClose.Enabled = listDefintion.Count > 0;
            toolStripMenuItemEditCol.Enabled = listViewColumns.SelectedIndices.Count > 0;
            toolStripMenuItemRemCol.Enabled = listViewColumns.SelectedIndices.Count > 0;
            toolStripMenuItemEditDef.Enabled = listViewFields.SelectedIndices.Count > 0;
            toolStripMenuItemRemoveDef.Enabled = listViewFields.SelectedIndices.Count > 0;
           
            // With three headings and index 2 selected, Up is enabled and Down is not; with index
            // 0 selected it is the other way round.
            btnUp.Enabled = listViewColumns.Items.Count > 0 && listViewColumns.SelectedIndices.Count==1 && listViewColumns.SelectedIndices[0] != 0;
            btnDown.Enabled = listViewColumns.Items.Count > 0 && listViewColumns.SelectedIndices.Count == 1 && listViewColumns.SelectedIndices[0] != listViewColumns.Items.Count - 1;
        }
        /// <summary>
        /// update the column name on every event
        /// </summary>
        /// <param name="oldCol"></param>
        /// <param name="newCol"></param>
        private void UpdateColumnName(string oldCol,string newCol)
        {
            foreach (FieldDefinitionExport fe in listDefintion)
            {
                // Renames a heading on every definition that uses it, ignoring case; columns
                // itself is updated by the caller.
                if (string.Compare(fe.ReportColumn, oldCol, true) == 0)
                {
                  fe.ReportColumn = newCol;
                }
            }
        }
        





        private void listViewColumns_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Loading waits for the Load event so that properties set by the caller after construction
        /// are in place.
        /// </summary>
        private void DialogDefineTemplate_Load(object sender, EventArgs e)
        {
            LoadData();
        }
        #region btnAction
        private void btnRemoveDef_Click(object sender, EventArgs e)
        {
            
           // Removes only the first selected definition; listViewFields has MultiSelect off, so
           // there is at most one. The field list is then rebuilt from the first selected heading.
           FieldDefinitionExport fe = (FieldDefinitionExport)listViewFields.Items[listViewFields.SelectedIndices[0]].Tag;
           listDefintion.Remove(fe);
           LoadDefintions(columns[listViewColumns.SelectedIndices[0]]);
           UpdateDialog();
        }
        /// <summary>
        ///  Remove a column and all field definitions related
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemoveColumn_Click(object sender, EventArgs e)
        {
            // Collects first and removes afterwards, because removing from listDefintion or
            // columns while enumerating it would throw.
            List<FieldDefinitionExport> defToRemove = new List<FieldDefinitionExport>();
            List<string> columnsToRemove = new List<string>();
            // Select the columns to delete
            foreach (FieldDefinitionExport fe in listDefintion)
            {
              foreach (int s in listViewColumns.SelectedIndices)
              {
                // Exact, case-sensitive match between a definition's ReportColumn and each
                // selected heading.
                if (fe.ReportColumn == columns[s])
                  {
                      defToRemove.Add(fe);
                  }
              }
            }
            // Delete all de fields related
            foreach (FieldDefinitionExport fe in defToRemove)
            {
                listDefintion.Remove(fe);
            }
            // Names are gathered before removal, because removing by index would shift the
            // positions of later selected headings.
            foreach (int s in listViewColumns.SelectedIndices)
            {
                columnsToRemove.Add(columns[s]);
            }
            foreach (string s in columnsToRemove)
            {
                columns.Remove(s);
            }
            SetColumns();
            // Selecting the first remaining heading refreshes the field list through
            // SelectedIndexChanged.
            if (listViewColumns.Items.Count > 0) 
              listViewColumns.SelectedIndices.Add(0);
            UpdateDialog();
        }

        private void listViewFields_SelectedIndexChanged(object sender, EventArgs e)
        {

            UpdateDialog();
        }

        private void textBoxTemplateName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typed characters other than letters and digits are blocked with a beep; control
            // characters such as Backspace still pass.
            if (!(char.IsLetterOrDigit(e.KeyChar))&& !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
                MsgBox.MessageBeep(int.MaxValue);
            }
           
        }

        private void btnEditColumn_Click(object sender, EventArgs e)
        {
            // Passes the current headings and the selected name so the add-column dialog can edit
            // that one heading.
            DialogAddColumn dlg = new DialogAddColumn();
            dlg.Columns = columns;
            dlg.OldColumn = columns[listViewColumns.SelectedIndices[0]];
            dlg.ColumnName = columns[listViewColumns.SelectedIndices[0]];
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                
                // columns and every matching definition are both renamed so they stay linked; the
                // old name comes from the dialog's OldColumn.
                columns[listViewColumns.SelectedIndices[0]] = dlg.ColumnName;
                UpdateColumnName(dlg.OldColumn, dlg.ColumnName);
                // The index is saved before SetColumns clears the selection, then selected again
                // and scrolled into view.
                int selected = listViewColumns.SelectedIndices[0];
                SetColumns();
                listViewColumns.SelectedIndices.Add(selected);
                listViewColumns.EnsureVisible(selected);
                UpdateDialog();
            }
        }

        private void btnEditDef_Click(object sender, EventArgs e)
        {
            DialogAddDefinition dlg = new DialogAddDefinition();
            dlg.SelectedLogType = selectedLogType;
            // The Tag gives the definition object itself, so the assignments below change it
            // inside listDefintion.
            FieldDefinitionExport f = (FieldDefinitionExport)listViewFields.Items[listViewFields.SelectedIndices[0]].Tag;
            dlg.EventId = f.EventId;
            dlg.Source = f.Source;
            dlg.FieldId = f.ColumnId;
            dlg.IsEdit = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                f.ColumnHeaderName = dlg.ColumnHeaderName;
                f.ColumnId = dlg.FieldId;
                f.ColumnName = dlg.ColumnName;
                f.EventId = dlg.EventId;
                f.FieldType = dlg.FieldType;
                f.IsExtended = dlg.isExtended;
                f.Source = dlg.Source;
                // included, if null it generates exception
                f.ReportColumn = columns[listViewColumns.SelectedIndices[0]];
                // The heading is taken from the selected heading, which keeps ReportColumn set.
                // Index is reset to 0 here and recomputed by UpdateColumnIndex on save.
                f.Index = 0;
                LoadDefintions(f.ReportColumn);
                UpdateDialog();
            }
        }
        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            DialogAddColumn dlg = new DialogAddColumn();
            dlg.Columns = columns;
            dlg.OldColumn = "";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // A new heading starts with no definitions and is appended at the end; it is
                // selected and scrolled into view.
                columns.Add(dlg.ColumnName);
                SetColumns();
                listViewColumns.SelectedIndices.Add(columns.Count - 1);
                listViewColumns.EnsureVisible(columns.Count - 1);
           
            }
            UpdateDialog();
        }

        private void listViewColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Definitions are shown only for a single selected heading; with several or none
            // selected, or no definitions at all, the field list is emptied.
            if (listDefintion.Count != 0 && listViewColumns.SelectedIndices.Count==1)
                LoadDefintions(columns[listViewColumns.SelectedIndices[0]]);
            else listViewFields.Items.Clear();
            UpdateDialog();
            
        }

        private void btnAddDef_Click(object sender, EventArgs e)
        {
            DialogAddDefinition dlg = new DialogAddDefinition();
            dlg.SelectedLogType = selectedLogType;
            dlg.IsEdit = false;
            // A new definition starts with "*" as event ID and source.
            dlg.EventId = "*";
            dlg.Source = "*";
           
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                FieldDefinitionExport field = new FieldDefinitionExport();
                field.ColumnHeaderName = dlg.ColumnHeaderName;
                field.ColumnId = dlg.FieldId;
                field.ColumnName = dlg.ColumnName;
                field.EventId = dlg.EventId;
                field.FieldType = dlg.FieldType;
                field.IsExtended =dlg.isExtended;
                field.Source = dlg.Source;
                // The new definition joins the single selected heading; its Index is only set when
                // the template is saved.
                field.ReportColumn = columns[listViewColumns.SelectedIndices[0]];
                listDefintion.Add(field);
                LoadDefintions(field.ReportColumn);
                UpdateDialog();
            }
            

        }

        private void btnSaveClose_Click(object sender, EventArgs e)
        {
            // A blank or spaces-only name is refused before anything is written.
            if (textBoxTemplateName.Text.Trim() == "")
            {
                MsgBox.Show("Invalid template name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxTemplateName.Focus();
                return;
            }
            // Only new templates are checked for an existing folder; edits save into the folder
            // named in the text box.
            if (!isEdit)
            {
              //check if exists
              if (CheckTemplateExists(textBoxTemplateName.Text))
              {
                MsgBox.Show("The template already exists!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxTemplateName.Focus();
                return;
              }
              CreateTemplateData();

            }
            else
            {
              CreateTemplateData();
            }
        }
        #endregion

        #region toolStrip
        private void toolStripMenuItemAddCol_Click(object sender, EventArgs e)
        {
            // Each context menu item reuses its button handler, so both paths behave the same.
            btnAddColumn_Click(sender, new EventArgs());
        }

        private void toolStripMenuItemEditCol_Click(object sender, EventArgs e)
        {
            btnEditColumn_Click(sender, new EventArgs());
        }

        private void toolStripMenuItemRemCol_Click(object sender, EventArgs e)
        {
            btnRemoveColumn_Click(sender, new EventArgs());
        }

        private void toolStripMenuItemRemAllCol_Click(object sender, EventArgs e)
        {
            // Clears both lists and both views; Save is then disabled until a definition is added
            // again.
            listDefintion.Clear();
            columns.Clear();
            listViewFields.Items.Clear();
            listViewColumns.Items.Clear();
            UpdateDialog();
        }

        private void contextMenuStripColumns_Opening(object sender, CancelEventArgs e)
        {
            // Refreshes the enabled states so the menu items match the current selection when the
            // menu opens.
            UpdateDialog();
        }

        private void toolStripMenuItemAddDef_Click(object sender, EventArgs e)
        {
            btnAddDef_Click(sender, new EventArgs());
        }

        private void toolStripMenuItemEditDef_Click(object sender, EventArgs e)
        {
            btnEditDef_Click(sender, new EventArgs());
        }

        private void toolStripMenuItemRemoveDef_Click(object sender, EventArgs e)
        {
            btnRemoveDef_Click(sender, new EventArgs());
        }

        private void toolStripMenuItemRemDefAll_Click(object sender, EventArgs e)
        {
            // Removes only the definitions shown for the selected heading; the heading itself
            // stays in columns.
            FieldDefinitionExport fe;
            foreach (ListViewItem it in listViewFields.Items)
            {
                fe = (FieldDefinitionExport)it.Tag;
                listDefintion.Remove(fe);
            }
            listViewFields.Items.Clear();
            UpdateDialog();
        }

        private void contextMenuStripDefinition_Opening(object sender, CancelEventArgs e)
        {
            UpdateDialog();
        }
        #endregion

        #region keydown
        /// <summary>
        /// Delete removes every selected heading, Enter edits when exactly one is selected, and
        /// Ctrl+A selects all headings.
        /// </summary>
        private void listViewColumns_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                btnRemoveColumn_Click(sender, new EventArgs());
                return;
            }
            if (e.KeyCode == Keys.Enter)
            {
                if (listViewColumns.SelectedIndices.Count == 1) btnEditColumn_Click(sender, new EventArgs());
                return;
            }
            if (e.KeyCode == Keys.A && e.Control)
            {
                listViewColumns.SelectedIndices.Clear();
                for (int i = 0; i < listViewColumns.Items.Count; i++)
                {
                    listViewColumns.SelectedIndices.Add(i);
                }
            }
        }

        private void listViewFields_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Delete is ignored with no selection, since the remove handler reads the first
                // selected index.
                if (listViewFields.SelectedIndices.Count > 0) btnRemoveDef_Click(sender, new EventArgs());
                return;
            }
            if (e.KeyCode == Keys.Enter)
            {
                if (listViewFields.SelectedIndices.Count == 1) btnEditDef_Click(sender, new EventArgs());
                return;
            }
            if (e.KeyCode == Keys.A && e.Control)
            {
                listViewFields.SelectedIndices.Clear();
                for (int i = 0; i < listViewFields.Items.Count; i++)
                {
                    listViewFields.SelectedIndices.Add(i);
                }
            }
        }
        #endregion

        #region Up-Down buttons
        private void btnUp_Click(object sender, EventArgs e)
        {
            // Swaps the selected heading with the one above it: for [A, B, C] with index 2
            // selected, columns becomes [A, C, B] and index 1 is selected. Definitions are not
            // moved; their order follows on save through UpdateColumnIndex.
            int swapIndex = listViewColumns.SelectedIndices[0] - 1;
            string swap = columns[listViewColumns.SelectedIndices[0] - 1];
            columns[listViewColumns.SelectedIndices[0] - 1] = columns[listViewColumns.SelectedIndices[0]];
            columns[listViewColumns.SelectedIndices[0]] = swap;
            SetColumns();
            listViewColumns.SelectedIndices.Clear();
            if (swapIndex >= 0)
            {
                listViewColumns.SelectedIndices.Add(swapIndex);
                listViewColumns.EnsureVisible(swapIndex);
            }
            else
            {
                listViewColumns.SelectedIndices.Add(0);                
                listViewColumns.EnsureVisible(0);
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            // Swaps the selected heading with the one below it: for [A, B, C] with index 0
            // selected, columns becomes [B, A, C] and index 1 is selected.
            int swapIndex = listViewColumns.SelectedIndices[0] + 1;
            string swap = columns[listViewColumns.SelectedIndices[0] + 1];
            columns[listViewColumns.SelectedIndices[0] + 1] = columns[listViewColumns.SelectedIndices[0]];
            columns[listViewColumns.SelectedIndices[0]] = swap;
            SetColumns();
            listViewColumns.SelectedIndices.Clear();
            // SetColumns keeps one item per heading, so swapIndex is compared with the rebuilt
            // item count.
            if (swapIndex < listViewColumns.Items.Count)
            {
                listViewColumns.SelectedIndices.Add(swapIndex);
                listViewColumns.EnsureVisible(swapIndex);
            }
            else
            {
                listViewColumns.SelectedIndices.Add(listViewColumns.Items.Count - 1);                
                listViewColumns.EnsureVisible(listViewColumns.Items.Count-1);
            }
        }



        #endregion

    }
}
