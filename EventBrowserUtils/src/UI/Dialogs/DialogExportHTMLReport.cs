using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using selmcrmi;
using selmcrmi.DbStructure;

namespace EventBrowserUtils.UI.Dialogs
{
    /// <summary>
    /// Exports the current query of a browser to an HTML report: the user picks a report template
    /// of the log type (folders under DataFolder\Templates\TemplatesViews\&lt;log folder&gt;, made
    /// and edited with DialogDefineTemplate) and the output file; DialogRunExportToHTML writes it.
    /// </summary>
    public class DialogExportHTMLReport : Form
    {
        /// <summary>
        /// Items are bare folder names. The full path is rebuilt from TemplatesFolder each time it
        /// is needed.
        /// </summary>
        private ListBox lstTemplates;
        private Button btnNew;
        private Button btnEdit;
        private TextBox txtFile;
        private Button btnBrowse;
        private Button btnExport;
        private Button btnCancel;

        public DialogExportHTMLReport()
        {
            Text = "Export to HTML Report";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 250);

            Label lblTemplates = new Label();
            lblTemplates.Text = "Report template:";
            lblTemplates.SetBounds(12, 12, 300, 18);
            lstTemplates = new ListBox();
            lstTemplates.SetBounds(12, 32, 315, 120);
            btnNew = new Button();
            btnNew.Text = "New...";
            btnNew.SetBounds(333, 32, 75, 23);
            btnNew.Click += delegate { DefineTemplate(false); };
            btnEdit = new Button();
            btnEdit.Text = "Edit...";
            btnEdit.SetBounds(333, 61, 75, 23);
            btnEdit.Click += delegate { DefineTemplate(true); };
            Label lblFile = new Label();
            lblFile.Text = "Report file:";
            lblFile.SetBounds(12, 162, 300, 18);
            txtFile = new TextBox();
            txtFile.SetBounds(12, 182, 315, 20);
            btnBrowse = new Button();
            btnBrowse.Text = "Browse...";
            btnBrowse.SetBounds(333, 180, 75, 23);
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            btnExport = new Button();
            btnExport.Text = "Export";
            btnExport.SetBounds(252, 216, 75, 23);
            btnExport.Click += new EventHandler(btnExport_Click);
            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(333, 216, 75, 23);
            Controls.AddRange(new Control[] { lblTemplates, lstTemplates, btnNew, btnEdit, lblFile, txtFile, btnBrowse, btnExport, btnCancel });
            CancelButton = btnCancel;
            // Templates are listed on Load rather than in the constructor, because TemplatesFolder
            // depends on SelectedLogType, which the caller sets after construction.
            Load += delegate { LoadTemplates(); };
        }

        public LogType SelectedLogType { get; set; }
        public string TableName { get; set; }
        public string ConnectionString { get; set; }
        public string Filters { get; set; }
        public string SortColumn { get; set; }
        public string FilterName { get; set; }
        public string ESMProductName { get; set; }

        /// <summary>Folder of the log type's templates (same names as DialogDefineTemplate).</summary>
        private string TemplatesFolder
        {
            get
            {
                string folder = "";
                // Any other log type leaves folder empty, so the path becomes the TemplatesViews
                // folder itself.
                switch (SelectedLogType)
                {
                    case LogType.Windows: folder = "Windows"; break;
                    case LogType.Oracle: folder = "Oracle"; break;
                    case LogType.SNMPTrap: folder = "SNMP"; break;
                    case LogType.MicrosoftSQLServer: folder = "MicrosoftSQLServer"; break;
                    case LogType.Syslog: folder = "Syslog"; break;
                    case LogType.W3C: folder = "W3C"; break;
                }
                // Example: LogType.Windows gives DataFolder\Templates\TemplatesViews\Windows.
                return Config.DataFolder + "\\Templates\\TemplatesViews\\" + folder;
            }
        }

        private void LoadTemplates()
        {
            lstTemplates.Items.Clear();
            try
            {
                // A missing folder just leaves the list empty. An I/O error is logged and keeps
                // whatever was added before it.
                if (Directory.Exists(TemplatesFolder))
                {
                    foreach (string dir in Directory.GetDirectories(TemplatesFolder))
                        lstTemplates.Items.Add(Path.GetFileName(dir));
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            // The first template is preselected so Export works without a click.
            if (lstTemplates.Items.Count > 0)
                lstTemplates.SelectedIndex = 0;
        }

        private void DefineTemplate(bool edit)
        {
            // Edit needs a selected template. New runs without one.
            if (edit && lstTemplates.SelectedItem == null)
                return;
            DialogDefineTemplate dlg = new DialogDefineTemplate();
            dlg.SelectedLogType = SelectedLogType;
            dlg.IsEdit = edit;
            if (edit)
            {
                dlg.TemplateName = (string)lstTemplates.SelectedItem;
                // PathTemplate is set only when editing. For a new template only the log type and
                // IsEdit=false are passed.
                dlg.PathTemplate = TemplatesFolder + "\\" + dlg.TemplateName;
            }
            // The list is reloaded only after OK, so a template saved there shows up.
            if (dlg.ShowDialog(this) == DialogResult.OK)
                LoadTemplates();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "HTML files (*.html)|*.html|All files (*.*)|*.*";
                dlg.DefaultExt = "html";
                dlg.FileName = txtFile.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dlg.FileName;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // With no template or a blank file name, the click is ignored without a message.
            if (lstTemplates.SelectedItem == null || txtFile.Text.Trim().Length == 0)
                return;
            string templatePath = TemplatesFolder + "\\" + (string)lstTemplates.SelectedItem;
            DialogRunExportToHTML dlg = new DialogRunExportToHTML();
            dlg.TemplatePath = templatePath;
            // Each template folder is expected to hold basicTemplate.xml and tableDefinition.xml.
            dlg.TemplatePathStyle = templatePath + "\\basicTemplate.xml";
            dlg.TemplatePathTable = templatePath + "\\tableDefinition.xml";
            dlg.FileName = txtFile.Text.Trim();
            dlg.CurrentlogType = SelectedLogType;
            dlg.TableName = TableName;
            dlg.ConnectionString = ConnectionString;
            dlg.Filters = Filters;
            dlg.SortColumn = SortColumn;
            dlg.FilterName = FilterName;
            dlg.EsmProductName = ESMProductName;
            dlg.ShowDialog(this);
            // This dialog closes with OK once the run dialog returns, whatever that dialog's
            // result.
            DialogResult = DialogResult.OK;
        }
    }
}
