/*
 * Runs a dialog that edits one filter condition: the user picks a field from a virtual list, an
 * operator from a combo box and a value in a multi-mode editor. On load the log type decides the
 * field source: rule column definitions for W3C, SQL Server and Oracle logs, or Windows event
 * fields built from tag definitions and filtered by two menu check boxes. The loader then
 * preselects the field of the condition handed in through FilterLine or WinFilterLine, and
 * Initialize copies its operator, negation and value into the controls. Selecting a field refills
 * the operator list for its type, and changing the operator can swap the value editor. On OK the
 * value is checked and the choice is written back into the same FilterLine or WinFilterLine
 * object, which the caller reads after the dialog closes.
 */
using CommonUtils;
using CalvaTro.UI.ToolStrips;
using selmcrmi;
using FiltersSettings = selmcrmi.FiltersSettings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace ScanningProfiles
{
    /// <summary>
    /// The dialog closes with OK only when btnOk_Click sets DialogResult after its checks pass;
    /// btnCancel closes it through its designer-set DialogResult.
    /// </summary>
    public class DFilterCondition : Form
    {
        /// <summary>
        /// Bit for tags whose Extended value is 1; UpdateTagsList starts its mask with this value,
        /// so such tags are listed whatever the menu says.
        /// </summary>
        private const int customFields = 1;

        /// <summary>
        /// Bit that UpdateTagsList adds to its mask while the security tags menu item is checked.
        /// </summary>
        private const int securityTag = 2;

        /// <summary>
        /// Bit that UpdateTagsList adds to its mask while the Vista tags menu item is checked.
        /// </summary>
        private const int vistaTag = 4;

        /// <summary>
        /// Column id placed into the {0} slot of xPath when FillSQLCategories reads category
        /// values.
        /// </summary>
        private const string sqlEventsCategoryColumn = "EVENT_CLASS";

        /// <summary>
        /// Pairs of stored value and display text read from the defaults XML; FillSQLCategories
        /// rebuilds it on each call, in the same order as the items it adds to the value editor.
        /// </summary>
        private List<DFilterCondition.EvClassDefValueItem> listDefValues;

        /// <summary>
        /// Chooses the field source, the loader run on Load, the value editor rules and which
        /// filter line OK writes.
        /// </summary>
        private selmcrmi.DbStructure.LogType logType;

        /// <summary>
        /// Format template that still holds {0} for the column id and {1} for the child element
        /// name once FillSQLCategories has filled in the log type.
        /// </summary>
        private string xPath = "";

        private string logTypeSQLServer = "SQLServer";

        /// <summary>
        /// Field list for W3C, SQL Server and Oracle logs; a virtual list row index is an index
        /// into this list, so the two must stay the same size.
        /// </summary>
        private List<selmcrmi.RulesSettings.RuleColumnInfo> ruleColumns;

        /// <summary>
        /// Field list for Windows events, rebuilt and sorted by UpdateTagsList; virtual list rows
        /// index into it.
        /// </summary>
        private List<WindowsLogField> windowsFields;

        /// <summary>
        /// Condition being edited for non-Windows logs; the load code reads this field directly, so
        /// null there means a new condition.
        /// </summary>
        private selmcrmi.FiltersSettings.FilterLine filterLine;

        /// <summary>
        /// Condition being edited for Windows events; null during load means there is no field to
        /// preselect.
        /// </summary>
        private WindowsFilterLine winFilterLine;

        /// <summary>
        /// Defaults document loaded on first use by FillSQLCategories and kept for later calls.
        /// </summary>
        private XmlDocument xmlDoc;

        /// <summary>
        /// Negation flag shared between the Operator getter, which sets it from the chosen combo
        /// item, and the Operator setter, which needs it to tell "equal" from "not equal".
        /// </summary>
        private bool negateCondition;

        /// <summary>
        /// Windows event column definitions, built on first read of Tags and then reused by every
        /// UpdateTagsList call.
        /// </summary>
        private List<selmcrmi.RulesSettings.RuleColumnInfo> tags;

        /// <summary>
        /// Prefix typed in the list view, stored here because the Find predicates take only the
        /// list element.
        /// </summary>
        private string fieldToFind;

        private IContainer components;

        private System.Windows.Forms.Button btnCancel;

        private System.Windows.Forms.Button btnOk;

        private System.Windows.Forms.ImageList imageList;

        private System.Windows.Forms.Label lblFieldValue;

        private System.Windows.Forms.ComboBox cbFieldOperator;

        private System.Windows.Forms.Label lblFieldOperator;

        private System.Windows.Forms.ListView listView;

        private System.Windows.Forms.Label label1;

        private MultipleControl multipleControl;

        private System.Windows.Forms.LinkLabel lblShowExtended;

        private System.Windows.Forms.ColumnHeader columnHeader1;

        private System.Windows.Forms.Button btnExtendedFields;

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;

        private System.Windows.Forms.ToolStripMenuItem windowsSecurityExtendedTagsToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem windowsVistaExtendedTagsToolStripMenuItem;

        /// <summary>
        /// Reading this creates an empty line when none was set, so SaveFilterLine always has a
        /// target; a caller edits an existing condition by setting it before the dialog loads.
        /// </summary>
        public FiltersSettings.FilterLine FilterLine
        {
            get
            {
                if (this.filterLine == null)
                {
                    this.filterLine = new FiltersSettings.FilterLine();
                }
                return this.filterLine;
            }
            set
            {
                this.filterLine = value;
            }
        }

        /// <summary>
        /// Lazily created like FilterLine; set it before load so LoadWindowsFields can find and
        /// preselect its field.
        /// </summary>
        public WindowsFilterLine WinFilterLine
        {
            get
            {
                if (this.winFilterLine == null)
                {
                    this.winFilterLine = new WindowsFilterLine();
                }
                return this.winFilterLine;
            }
            set
            {
                this.winFilterLine = value;
            }
        }

        /// <summary>
        /// Reading this property also sets negateCondition from the chosen item, so code that
        /// stores the negation must read Operator first.
        /// </summary>
        private FiltersSettings.FieldOperator Operator
        {
            get
            {
                int selectedIndex = this.listView.SelectedIndices[0];
                // With no operator chosen the result is plain Equal and the negation is cleared.
                if (this.cbFieldOperator.SelectedIndex >= 0)
                {
                    DFilterCondition.OperatorHlp item = this.cbFieldOperator.Items[this.cbFieldOperator.SelectedIndex] as DFilterCondition.OperatorHlp;
                    this.negateCondition = item.Not;
                    return item.FieldOperator;
                }
                this.negateCondition = false;
                return FiltersSettings.FieldOperator.Equal;
            }
            set
            {
                // Selects the first item whose operator and negation both match; negateCondition
                // must be set beforehand. Example: Equal with negateCondition true selects index 1
                // in each list FillOperatorsCombo builds. With no match the selection stays as it
                // was.
                for (int i = 0; i < this.cbFieldOperator.Items.Count; i++)
                {
                    DFilterCondition.OperatorHlp item = this.cbFieldOperator.Items[i] as DFilterCondition.OperatorHlp;
                    if (item.FieldOperator == value && item.Not == this.negateCondition)
                    {
                        this.cbFieldOperator.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Passes straight through to the value editor, so it reflects whichever editor mode is
        /// active.
        /// </summary>
        private string Value
        {
            get
            {
                return this.multipleControl.Value;
            }
            set
            {
                this.multipleControl.Value = value;
            }
        }

        /// <summary>
        /// Kept in the menu item's check state, so the menu and UpdateTagsList always agree.
        /// </summary>
        private bool ShowSecurityTags
        {
            get
            {
                return this.windowsSecurityExtendedTagsToolStripMenuItem.Checked;
            }
            set
            {
                this.windowsSecurityExtendedTagsToolStripMenuItem.Checked = value;
            }
        }

        private bool ShowVistaTags
        {
            get
            {
                return this.windowsVistaExtendedTagsToolStripMenuItem.Checked;
            }
            set
            {
                this.windowsVistaExtendedTagsToolStripMenuItem.Checked = value;
            }
        }

        /// <summary>
        /// Built on first read from the Windows event column definitions; setting it replaces the
        /// source that UpdateTagsList filters.
        /// </summary>
        public List<selmcrmi.RulesSettings.RuleColumnInfo> Tags
        {
            get
            {
                if (this.tags == null)
                {
                    this.tags = this.BuildFullExtTagsList();
                }
                return this.tags;
            }
            set
            {
                this.tags = value;
            }
        }

        /// <summary>
        /// Only stores the log type; fields are loaded in the Load handler, once the caller has had
        /// a chance to set FilterLine or WinFilterLine.
        /// </summary>
        public DFilterCondition(selmcrmi.DbStructure.LogType logType)
        {
            this.InitializeComponent();
            this.contextMenuStrip.Renderer = new ContextMenuStripRenderer();
            this.logType = logType;
        }

        private void btnExtendedFields_Click(object sender, EventArgs e)
        {
            // The button's Left and Bottom are in form client coordinates, so the point is
            // converted to screen coordinates to open the menu just under the button.
            Point point = new Point(this.btnExtendedFields.Left, this.btnExtendedFields.Bottom);
            this.contextMenuStrip.Tag = 1;
            this.contextMenuStrip.Show(this.PointToScreen(point));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // No field selected or an empty value keeps the dialog open and moves focus to the
            // value editor.
            if (this.listView.SelectedIndices.Count <= 0 || this.multipleControl.Value.Length <= 0)
            {
                this.multipleControl.Focus();
                return;
            }
            // Windows conditions are saved without ValidateValue, since their value editor is
            // always in string mode.
            if (this.logType == selmcrmi.DbStructure.LogType.WindowsEvents)
            {
                this.SaveWinFilterLine();
            }
            else if (this.logType == selmcrmi.DbStructure.LogType.W3CLogFile || this.logType == selmcrmi.DbStructure.LogType.SQLServerLogFile || this.logType == selmcrmi.DbStructure.LogType.OracleAuditTrail)
            {
                // A value that does not parse for the field type shows a message and leaves the
                // dialog open, so the caller's filter line is not changed.
                if (!this.ValidateValue())
                {
                    MsgBox.Show(Properties.Resources.InvalidValue, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.multipleControl.Focus();
                    return;
                }
                this.SaveFilterLine();
            }
            // Setting DialogResult closes the modal dialog; for log types with no branch above
            // this happens without writing any filter line.
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void cbFieldOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only rule-column log types have typed fields, where picking or leaving Occurred
            // changes the value editor.
            if (this.logType == selmcrmi.DbStructure.LogType.W3CLogFile || this.logType == selmcrmi.DbStructure.LogType.SQLServerLogFile || this.logType == selmcrmi.DbStructure.LogType.OracleAuditTrail)
            {
                this.UpdateMultipleControl();
            }
        }

        private void DFilterCondition_Load(object sender, EventArgs e)
        {
            try
            {
                // Gives the only column half the list width.
                this.columnHeader1.Width = this.listView.Width / 2;
                LANDETROLog.LogInfo("Loading operators combo...", new object[0]);
                // Fills string operators before any field list loads, so the Operator setter in
                // Initialize has items to match against.
                this.FillOperatorsCombo(FiltersSettings.FieldType.String);
                switch (this.logType)
                {
                    case selmcrmi.DbStructure.LogType.W3CLogFile:
                        {
                            LANDETROLog.LogInfo("Loading W3CFields...", new object[0]);
                            this.LoadW3CFields();
                            LANDETROLog.LogInfo("Initializing...", new object[0]);
                            this.Initialize();
                            break;
                        }
                    case selmcrmi.DbStructure.LogType.WindowsEvents:
                        {
                            LANDETROLog.LogInfo("Loading windows fields...", new object[0]);
                            this.LoadWindowsFields();
                            LANDETROLog.LogInfo("Initializing...", new object[0]);
                            this.InitializeWin();
                            this.btnExtendedFields.Visible = true;
                            break;
                        }
                    case selmcrmi.DbStructure.LogType.W3CEvents:
                        {
                            // W3C events have no loader here, so the list stays empty and falls
                            // through to the checks below.
                            break;
                        }
                    case selmcrmi.DbStructure.LogType.SQLServerLogFile:
                        {
                            LANDETROLog.LogInfo("Loading SQL Server Audit fields...", new object[0]);
                            this.LoadSQLServerAuditFields();
                            LANDETROLog.LogInfo("Initializing...", new object[0]);
                            this.Initialize();
                            break;
                        }
                    case selmcrmi.DbStructure.LogType.OracleAuditTrail:
                        {
                            LANDETROLog.LogInfo("Loading Oracle Audit fields...", new object[0]);
                            this.LoadOracleAuditFields();
                            LANDETROLog.LogInfo("Initializing...", new object[0]);
                            this.Initialize();
                            break;
                        }
                }
            }
            catch (Exception exception)
            {
                LANDETROLog.LogError(exception.Message, new object[0]);
            }
            // Runs after loading so the enabled state and value editor follow the preselected
            // field.
            this.UpdateDialog();
            if (this.listView.SelectedIndices.Count == 0)
            {
                // Falls back to the first row when no loader made a selection.
                this.listView.SelectedIndices.Add(0);
                this.listView.EnsureVisible(0);
            }
            // The value editor gets focus, and Enter and Esc map to OK and Cancel.
            base.ActiveControl = this.multipleControl;
            base.AcceptButton = this.btnOk;
            base.CancelButton = this.btnCancel;
        }

        private void DFilterCondition_Resize(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sort order for Windows fields: base fields before extended ones, then by name ignoring
        /// case. Example: extended "Alpha" sorts after base "Zeta", while base "abc" and "ABD"
        /// compare by name.
        /// </summary>
        private int CompareWinFields(WindowsLogField x, WindowsLogField y)
        {
            if (x.IsExtended == y.IsExtended)
            {
                return string.Compare(x.Name, y.Name, true);
            }
            if (x.IsExtended)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Collects the Windows event column definitions, skipping those with an empty ColumnId and
        /// keeping only the first of any repeated ColumnId. The dictionary serves only as the
        /// seen-id lookup.
        /// </summary>
        private List<selmcrmi.RulesSettings.RuleColumnInfo> BuildFullExtTagsList()
        {
            List<selmcrmi.RulesSettings.RuleColumnInfo> ruleColumnInfos = new List<selmcrmi.RulesSettings.RuleColumnInfo>();
            Dictionary<string, string> strs = new Dictionary<string, string>();
            try
            {
                List<selmcrmi.RulesSettings.RuleColumnInfo> columnsInfo = selmcrmi.RulesSettings.RulesConfigMgr.GetColumnsInfo(selmcrmi.RulesSettings.RuleType.WindowsEvents);
                for (int i = 0; i < columnsInfo.Count; i++)
                {
                    selmcrmi.RulesSettings.RuleColumnInfo item = columnsInfo[i];
                    if (!string.IsNullOrEmpty(item.ColumnId) && !strs.ContainsKey(item.ColumnId))
                    {
                        ruleColumnInfos.Add(item);
                        strs.Add(item.ColumnId, item.FieldName);
                    }
                }
            }
            catch (Exception exception)
            {
                // On a failure the columns gathered so far are still returned, possibly none.
                LANDETROLog.LogError("Exception: {0}", new object[] { exception.Message });
            }
            return ruleColumnInfos;
        }

        private void FillOperatorsCombo(FiltersSettings.FieldType type)
        {
            // Remembered so the same position can be kept in the new list.
            int selectedIndex = this.cbFieldOperator.SelectedIndex;
            this.cbFieldOperator.Items.Clear();
            switch (type)
            {
                // Date and time types get equality, ordering and Occurred, which switches the
                // editor to the relative period list.
                case FiltersSettings.FieldType.Date:
                case FiltersSettings.FieldType.Time:
                case FiltersSettings.FieldType.DateTime:
                    {
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.Equal, false));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.Equal, true));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.GreaterThan, false));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.LessThan, false));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.Occurred, false));
                        break;
                    }
                case FiltersSettings.FieldType.Number:
                    {
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.Equal, false));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.Equal, true));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.GreaterThan, false));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.LessThan, false));
                        break;
                    }
                case FiltersSettings.FieldType.String:
                    {
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.Equal, false));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.Equal, true));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.Contains, false));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.Contains, true));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.Like, false));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.InSet, false));
                        this.cbFieldOperator.Items.Add(new DFilterCondition.OperatorHlp(FiltersSettings.FieldOperator.InSet, true));
                        break;
                    }
            }
            // The old index is kept by position, not by operator. Example: Contains at index 2 in
            // the string list becomes GreaterThan after switching to Number; index 5 is out of
            // range for the four number items and resets to 0.
            if (selectedIndex < 0 || selectedIndex >= this.cbFieldOperator.Items.Count)
            {
                this.cbFieldOperator.SelectedIndex = 0;
                return;
            }
            this.cbFieldOperator.SelectedIndex = selectedIndex;
        }

        private void FillSQLCategories()
        {
            // Passing "{0}" and "{1}" as arguments keeps them as placeholders in the result.
            // Example: for SQL Server this yields
            // EventsDefaultValues/EventLogType[@logType="SQLServer"]/Column[@id="{0}"]/{1}.
            this.xPath = string.Format("EventsDefaultValues/EventLogType[@logType=\"{0}\"]/Column[@id=\"{1}\"]/{2}", this.GetLogTypeString(this.logType), "{0}", "{1}");
            string sqlEventsCategoryColumn = DFilterCondition.sqlEventsCategoryColumn;
            if (this.xmlDoc == null)
            {
                string dataFolder = (new selmcrmi.GlobalConfig()).DataFolder;
                string str = dataFolder + "\\toolcfg_defaultValues.xml";
                this.xmlDoc = new XmlDocument();
                // With no resolver, loading does not fetch external resources the file refers to.
                this.xmlDoc.XmlResolver = null;
                this.xmlDoc.Load(str);
            }
            // Clears the editor list before refilling so repeated calls do not stack entries.
            this.multipleControl.Items.Clear();
            this.listDefValues = new List<DFilterCondition.EvClassDefValueItem>();
            try
            {
                DFilterCondition.EvClassDefValueItem evClassDefValueItem = null;
                XmlNodeList xmlNodeLists = this.xmlDoc.SelectNodes(string.Format(this.xPath, sqlEventsCategoryColumn, "ColumnData"));
                for (int i = 0; i < xmlNodeLists.Count; i++)
                {
                    // Each ColumnData node needs Value and DisplayValue children with text; a
                    // missing one throws, is logged below, and leaves the lists filled only up to
                    // that node.
                    XmlNode firstChild = xmlNodeLists[i].SelectSingleNode("Value").FirstChild;
                    XmlNode xmlNodes = xmlNodeLists[i].SelectSingleNode("DisplayValue").FirstChild;
                    evClassDefValueItem = new DFilterCondition.EvClassDefValueItem(firstChild.Value, xmlNodes.Value);
                    this.listDefValues.Add(evClassDefValueItem);
                    this.multipleControl.Items.Add(xmlNodes.Value);
                }
                // A new condition starts on the first category; an existing one shows its stored
                // display text.
                if (this.filterLine == null)
                {
                    this.multipleControl.SelectedIndex = 0;
                }
                else
                {
                    this.multipleControl.Value = this.filterLine.DisplayValue;
                }
            }
            catch (Exception exception)
            {
                LANDETROLog.LogError("Exception: {0}", new object[] { exception.Message });
            }
        }

        private string GetLogTypeString(selmcrmi.DbStructure.LogType logType)
        {
            // Only SQL Server maps to a name here; every other type yields an empty string.
            if (logType == selmcrmi.DbStructure.LogType.SQLServerLogFile)
            {
                return this.logTypeSQLServer;
            }
            return "";
        }

        /// <summary>
        /// For non-Windows logs with an existing condition, copies it into the controls after the
        /// loader has selected its field.
        /// </summary>
        private void Initialize()
        {
            if (this.filterLine != null)
            {
                // Set before the Operator setter runs because the setter matches on both operator
                // and negation.
                this.negateCondition = this.filterLine.NotOperator;
                this.Operator = this.filterLine.FieldOperator;
                this.Value = this.filterLine.Value;
            }
        }

        private void InitializeWin()
        {
            if (this.winFilterLine != null)
            {
                // Same ordering as Initialize: the negation must be in place before the Operator
                // setter picks an item.
                this.negateCondition = this.winFilterLine.Not;
                this.Operator = this.winFilterLine.FieldOperator;
                this.Value = this.winFilterLine.Value;
            }
        }

        /// <summary>
        /// Designer layout; the list view is virtual, so rows come from
        /// listView_RetrieveVirtualItem, and the image keys fix the icon indexes 0 to 4 used there.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DFilterCondition));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lblFieldValue = new System.Windows.Forms.Label();
            this.cbFieldOperator = new System.Windows.Forms.ComboBox();
            this.lblFieldOperator = new System.Windows.Forms.Label();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.lblShowExtended = new System.Windows.Forms.LinkLabel();
            this.multipleControl = new MultipleControl();
            this.btnExtendedFields = new System.Windows.Forms.Button();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.windowsSecurityExtendedTagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsVistaExtendedTagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            componentResourceManager.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            componentResourceManager.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.imageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "String.ico");
            this.imageList.Images.SetKeyName(1, "Date.ICO");
            this.imageList.Images.SetKeyName(2, "Time.ICO");
            this.imageList.Images.SetKeyName(3, "Number.ico");
            this.imageList.Images.SetKeyName(4, "DateTime1.ico");
            componentResourceManager.ApplyResources(this.lblFieldValue, "lblFieldValue");
            this.lblFieldValue.Name = "lblFieldValue";
            componentResourceManager.ApplyResources(this.cbFieldOperator, "cbFieldOperator");
            this.cbFieldOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFieldOperator.FormattingEnabled = true;
            ComboBox.ObjectCollection items = this.cbFieldOperator.Items;
            object[] objArray = new object[] { componentResourceManager.GetString("cbFieldOperator.Items"), componentResourceManager.GetString("cbFieldOperator.Items1"), componentResourceManager.GetString("cbFieldOperator.Items2") };
            items.AddRange(objArray);
            this.cbFieldOperator.Name = "cbFieldOperator";
            this.cbFieldOperator.SelectedIndexChanged += new EventHandler(this.cbFieldOperator_SelectedIndexChanged);
            componentResourceManager.ApplyResources(this.lblFieldOperator, "lblFieldOperator");
            this.lblFieldOperator.Name = "lblFieldOperator";
            componentResourceManager.ApplyResources(this.listView, "listView");
            ListView.ColumnHeaderCollection columns = this.listView.Columns;
            System.Windows.Forms.ColumnHeader[] columnHeader1 = new System.Windows.Forms.ColumnHeader[] { this.columnHeader1 };
            columns.AddRange(columnHeader1);
            this.listView.HeaderStyle = ColumnHeaderStyle.None;
            this.listView.HideSelection = false;
            this.listView.Name = "listView";
            this.listView.ShowItemToolTips = true;
            this.listView.SmallImageList = this.imageList;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            this.listView.VirtualMode = true;
            this.listView.SelectedIndexChanged += new EventHandler(this.listView_SelectedIndexChanged);
            this.listView.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.listView_RetrieveVirtualItem);
            this.listView.SearchForVirtualItem += new SearchForVirtualItemEventHandler(this.listView_SearchForVirtualItem);
            componentResourceManager.ApplyResources(this.columnHeader1, "columnHeader1");
            componentResourceManager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            componentResourceManager.ApplyResources(this.lblShowExtended, "lblShowExtended");
            this.lblShowExtended.Name = "lblShowExtended";
            this.lblShowExtended.TabStop = true;
            this.lblShowExtended.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblShowExtended_LinkClicked);
            componentResourceManager.ApplyResources(this.multipleControl, "multipleControl");
            this.multipleControl.Name = "multipleControl";
            this.multipleControl.SelectedControl = ControlType.String;
            this.multipleControl.SelectedIndex = -1;
            this.multipleControl.Value = "";
            componentResourceManager.ApplyResources(this.btnExtendedFields, "btnExtendedFields");
            this.btnExtendedFields.Image = (System.Drawing.Image)Properties.Resources.down1;
            this.btnExtendedFields.Name = "btnExtendedFields";
            this.btnExtendedFields.Click += new EventHandler(this.btnExtendedFields_Click);
            ToolStripItemCollection items1 = this.contextMenuStrip.Items;
            ToolStripItem[] toolStripItemArray = new ToolStripItem[] { this.windowsSecurityExtendedTagsToolStripMenuItem, this.windowsVistaExtendedTagsToolStripMenuItem };
            items1.AddRange(toolStripItemArray);
            this.contextMenuStrip.Name = "contextMenuStrip";
            componentResourceManager.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.windowsSecurityExtendedTagsToolStripMenuItem.Checked = true;
            this.windowsSecurityExtendedTagsToolStripMenuItem.CheckOnClick = true;
            this.windowsSecurityExtendedTagsToolStripMenuItem.CheckState = CheckState.Checked;
            this.windowsSecurityExtendedTagsToolStripMenuItem.Name = "windowsSecurityExtendedTagsToolStripMenuItem";
            componentResourceManager.ApplyResources(this.windowsSecurityExtendedTagsToolStripMenuItem, "windowsSecurityExtendedTagsToolStripMenuItem");
            this.windowsSecurityExtendedTagsToolStripMenuItem.Click += new EventHandler(this.windowsSecurityExtendedTagsToolStripMenuItem_Click);
            this.windowsVistaExtendedTagsToolStripMenuItem.Checked = true;
            this.windowsVistaExtendedTagsToolStripMenuItem.CheckOnClick = true;
            this.windowsVistaExtendedTagsToolStripMenuItem.CheckState = CheckState.Checked;
            this.windowsVistaExtendedTagsToolStripMenuItem.Name = "windowsVistaExtendedTagsToolStripMenuItem";
            componentResourceManager.ApplyResources(this.windowsVistaExtendedTagsToolStripMenuItem, "windowsVistaExtendedTagsToolStripMenuItem");
            this.windowsVistaExtendedTagsToolStripMenuItem.Click += new EventHandler(this.windowsVistaExtendedTagsToolStripMenuItem_Click);
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnExtendedFields);
            this.Controls.Add(this.lblShowExtended);
            this.Controls.Add(this.multipleControl);
            this.Controls.Add(this.lblFieldValue);
            this.Controls.Add(this.cbFieldOperator);
            this.Controls.Add(this.lblFieldOperator);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DFilterCondition";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Resize += new EventHandler(this.DFilterCondition_Resize);
            this.Load += new EventHandler(this.DFilterCondition_Load);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Builds each visible row on demand; the index is always below VirtualListSize, which the
        /// loaders set to the count of the matching list.
        /// </summary>
        private void listView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (this.logType == selmcrmi.DbStructure.LogType.W3CLogFile || this.logType == selmcrmi.DbStructure.LogType.SQLServerLogFile || this.logType == selmcrmi.DbStructure.LogType.OracleAuditTrail)
            {
                e.Item = new ListViewItem();
                e.Item.Text = this.ruleColumns[e.ItemIndex].FieldName;
                e.Item.ToolTipText = e.Item.Text;
                // Icon indexes follow the image keys: 0 String, 1 Date, 2 Time, 3 Number, 4
                // DateTime.
                switch (this.ruleColumns[e.ItemIndex].FieldType)
                {
                    case FiltersSettings.FieldType.String:
                        {
                            e.Item.ImageIndex = 0;
                            break;
                        }
                    case FiltersSettings.FieldType.Date:
                        {
                            e.Item.ImageIndex = 1;
                            break;
                        }
                    case FiltersSettings.FieldType.Time:
                        {
                            e.Item.ImageIndex = 2;
                            break;
                        }
                    case FiltersSettings.FieldType.DateTime:
                        {
                            e.Item.ImageIndex = 4;
                            break;
                        }
                    case FiltersSettings.FieldType.Number:
                        {
                            e.Item.ImageIndex = 3;
                            break;
                        }
                }
            }
            else if (this.logType == selmcrmi.DbStructure.LogType.WindowsEvents)
            {
                e.Item = new ListViewItem();
                e.Item.Text = this.windowsFields[e.ItemIndex].Name;
                e.Item.ToolTipText = e.Item.Text;
                // Windows fields always use the string icon.
                e.Item.ImageIndex = 0;
            }
        }

        /// <summary>
        /// Handles type-to-find in the virtual list: finds the next name starting with the typed
        /// text, case-insensitively, from StartIndex, then wraps to the start.
        /// </summary>
        private void listView_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
            if (e.IsTextSearch)
            {
                if (this.logType == selmcrmi.DbStructure.LogType.WindowsEvents)
                {
                    this.fieldToFind = e.Text;
                    e.Index = this.windowsFields.FindIndex(e.StartIndex, new Predicate<WindowsLogField>(this.FindField));
                    if (e.Index == -1)
                    {
                        // No match after StartIndex retries from the top. Example: with focus on
                        // row 10 and "Ev" matching only row 3, the first search fails and the
                        // second returns 3.
                        e.Index = this.windowsFields.FindIndex(new Predicate<WindowsLogField>(this.FindField));
                        return;
                    }
                }
                else if (this.logType == selmcrmi.DbStructure.LogType.W3CLogFile)
                {
                    this.fieldToFind = e.Text;
                    e.Index = this.ruleColumns.FindIndex(e.StartIndex, new Predicate<selmcrmi.RulesSettings.RuleColumnInfo>(this.FindW3CField));
                    if (e.Index == -1)
                    {
                        e.Index = this.ruleColumns.FindIndex(new Predicate<selmcrmi.RulesSettings.RuleColumnInfo>(this.FindW3CField));
                        return;
                    }
                }
                else if (this.logType == selmcrmi.DbStructure.LogType.SQLServerLogFile)
                {
                    this.fieldToFind = e.Text;
                    e.Index = this.ruleColumns.FindIndex(e.StartIndex, new Predicate<selmcrmi.RulesSettings.RuleColumnInfo>(this.FindSQLField));
                    if (e.Index == -1)
                    {
                        e.Index = this.ruleColumns.FindIndex(new Predicate<selmcrmi.RulesSettings.RuleColumnInfo>(this.FindSQLField));
                    }
                }
            }
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The old value is cleared because it may not fit the newly chosen field's type.
            this.multipleControl.Value = null;
            if (this.logType == selmcrmi.DbStructure.LogType.W3CLogFile)
            {
                this.UpdateDialog();
                if (this.listView.SelectedIndices.Count > 0)
                {
                    // Refills operators for the selected field's type; FillOperatorsCombo keeps
                    // the previous position when it is still in range.
                    this.FillOperatorsCombo(this.ruleColumns[this.listView.SelectedIndices[0]].FieldType);
                    return;
                }
            }
            else if (this.logType == selmcrmi.DbStructure.LogType.SQLServerLogFile || this.logType == selmcrmi.DbStructure.LogType.OracleAuditTrail)
            {
                this.UpdateDialog();
                if (this.listView.SelectedIndices.Count > 0)
                {
                    this.FillOperatorsCombo(this.ruleColumns[this.listView.SelectedIndices[0]].FieldType);
                    return;
                }
            }
            else if (this.logType == selmcrmi.DbStructure.LogType.WindowsEvents)
            {
                // Windows fields keep the string operators loaded at startup.
                this.UpdateDialog();
            }
        }

        private void lblShowExtended_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Rebuilds the Windows field list and reselects the current condition's field.
            this.LoadWindowsFields();
            this.UpdateDialog();
        }

        private void LoadSQLServerAuditFields()
        {
            // Chooses the row to preselect: a base condition matches on SqlFieldName alone, an
            // extended one needs both SqlFieldName and ColumnId equal to ExtendedFieldName. The
            // last match wins and row 0 is the default.
            this.ruleColumns = selmcrmi.RulesSettings.RulesConfigMgr.GetColumnsInfo(selmcrmi.RulesSettings.RuleType.SQLServerLogFile);
            int num = 0;
            for (int i = 0; i < this.ruleColumns.Count; i++)
            {
                if (this.filterLine != null && !this.filterLine.IsExtended && this.ruleColumns[i].SqlFieldName == this.filterLine.SqlFieldName)
                {
                    num = i;
                }
                else if (this.filterLine == null || !this.filterLine.IsExtended || !(this.ruleColumns[i].SqlFieldName == this.filterLine.SqlFieldName) || !(this.ruleColumns[i].ColumnId == this.filterLine.ExtendedFieldName))
                {
                    continue;
                }
                num = i;
            }
            // The size is set before selecting, since a virtual list only accepts indices below
            // its size.
            this.listView.VirtualListSize = this.ruleColumns.Count;
            this.listView.SelectedIndices.Add(num);
            this.listView.EnsureVisible(num);
        }

        private void LoadOracleAuditFields()
        {
            // Same preselection rules as the SQL Server loader, applied to Oracle audit columns.
            this.ruleColumns = selmcrmi.RulesSettings.RulesConfigMgr.GetColumnsInfo(selmcrmi.RulesSettings.RuleType.OracleAuditTrail);
            int num = 0;
            for (int i = 0; i < this.ruleColumns.Count; i++)
            {
                if (this.filterLine != null && !this.filterLine.IsExtended && this.ruleColumns[i].SqlFieldName == this.filterLine.SqlFieldName)
                {
                    num = i;
                }
                else if (this.filterLine == null || !this.filterLine.IsExtended || !(this.ruleColumns[i].SqlFieldName == this.filterLine.SqlFieldName) || !(this.ruleColumns[i].ColumnId == this.filterLine.ExtendedFieldName))
                {
                    continue;
                }
                num = i;
            }
            this.listView.VirtualListSize = this.ruleColumns.Count;
            this.listView.SelectedIndices.Add(num);
            this.listView.EnsureVisible(num);
        }

        private void LoadW3CFields()
        {
            // W3C rows match on SqlFieldName alone, whether or not the condition is extended; the
            // last match wins.
            this.ruleColumns = selmcrmi.RulesSettings.RulesConfigMgr.GetColumnsInfo(selmcrmi.RulesSettings.RuleType.W3CLogFile);
            int num = 0;
            for (int i = 0; i < this.ruleColumns.Count; i++)
            {
                if (this.filterLine != null && this.ruleColumns[i].SqlFieldName == this.filterLine.SqlFieldName)
                {
                    num = i;
                }
            }
            this.listView.VirtualListSize = this.ruleColumns.Count;
            this.listView.SelectedIndices.Add(num);
            this.listView.EnsureVisible(num);
        }

        private void LoadWindowsFields()
        {
            // First tries the list as filtered by the current menu checks.
            this.UpdateTagsList();
            int num = this.LocateField(this.winFilterLine);
            if (num == -1)
            {
                // If the condition's field was filtered out, Vista tags are switched on (the menu
                // check stays on) and the list is rebuilt once more; security tags are not forced.
                this.ShowVistaTags = true;
                this.UpdateTagsList();
                num = this.LocateField(this.winFilterLine);
            }
            if (num == -1)
            {
                num = 0;
            }
            string str = "Make the selection... {0}";
            object[] objArray = new object[] { num };
            LANDETROLog.LogInfo(str, objArray);
            this.listView.VirtualListSize = this.windowsFields.Count;
            this.listView.SelectedIndices.Add(num);
            this.listView.EnsureVisible(num);
            LANDETROLog.LogInfo("Done.", new object[0]);
        }

        /// <summary>
        /// Finds the condition's field: base fields match on Position, extended fields on HashCode.
        /// Returns the last match, or -1 when none match or the line is null.
        /// </summary>
        private int LocateField(WindowsFilterLine winFilterLine)
        {
            int num = -1;
            if (winFilterLine != null)
            {
                LANDETROLog.LogInfo("Searching the selected field...", new object[0]);
                for (int i = 0; i < this.windowsFields.Count; i++)
                {
                    WindowsLogField windowsLogField = this.windowsFields[i];
                    LANDETROLog.LogInfo(string.Concat("Field ", i), new object[0]);
                    if (winFilterLine != null && !windowsLogField.IsExtended && windowsLogField.Position == winFilterLine.Field.Position)
                    {
                        num = i;
                    }
                    else if (winFilterLine != null && windowsLogField.IsExtended && winFilterLine.Field.HashCode == windowsLogField.HashCode)
                    {
                        num = i;
                    }
                }
            }
            return num;
        }

        private void SaveFilterLine()
        {
            // The selected row maps directly to ruleColumns, which backs the virtual list.
            int selectedIndex = this.listView.SelectedIndices[0];
            selmcrmi.RulesSettings.RuleColumnInfo item = this.ruleColumns[selectedIndex];
            this.FilterLine.Value = this.Value;
            // The display text gets the same text as the value.
            this.FilterLine.DisplayValue = this.Value;
            this.FilterLine.FieldName = item.FieldName;
            this.FilterLine.SqlFieldName = item.SqlFieldName;
            // Reading Operator here refreshes negateCondition, which is stored a few steps later.
            this.FilterLine.FieldOperator = this.Operator;
            this.FilterLine.FieldType = item.FieldType;
            // Any positive Extended value marks the column as extended.
            this.FilterLine.IsExtended = item.Extended > 0;
            if (this.FilterLine.IsExtended)
            {
                // A base column leaves any earlier ExtendedFieldName in place.
                this.FilterLine.ExtendedFieldName = item.ColumnId;
            }
            this.FilterLine.NotOperator = this.negateCondition;
        }

        private void SaveWinFilterLine()
        {
            int selectedIndex = this.listView.SelectedIndices[0];
            // The WinFilterLine getter creates the line if needed, so the later write through the
            // field finds it set.
            this.WinFilterLine.Field = this.windowsFields[selectedIndex];
            // Reads Operator before the negation so negateCondition matches the chosen item.
            this.WinFilterLine.FieldOperator = this.Operator;
            this.WinFilterLine.Value = this.Value;
            this.winFilterLine.Not = this.negateCondition;
        }

        private void UpdateDialog()
        {
            // The operator, value and OK controls are enabled only with exactly one field
            // selected.
            this.cbFieldOperator.Enabled = this.listView.SelectedIndices.Count == 1;
            this.multipleControl.Enabled = this.listView.SelectedIndices.Count == 1;
            this.btnOk.Enabled = this.listView.SelectedIndices.Count == 1;
            // Defaults to the first operator when none is chosen.
            if (this.cbFieldOperator.SelectedIndex == -1)
            {
                this.cbFieldOperator.SelectedIndex = 0;
            }
            this.UpdateMultipleControl();
        }

        private void UpdateMultipleControl()
        {
            if (this.listView.SelectedIndices.Count == 1)
            {
                // Windows events always use the plain text editor.
                if (this.logType != selmcrmi.DbStructure.LogType.W3CLogFile && this.logType != selmcrmi.DbStructure.LogType.SQLServerLogFile && this.logType != selmcrmi.DbStructure.LogType.OracleAuditTrail)
                {
                    this.multipleControl.SelectedControl = ControlType.String;
                    return;
                }
                switch (this.ruleColumns[this.listView.SelectedIndices[0]].FieldType)
                {
                    case FiltersSettings.FieldType.String:
                        {
                            this.multipleControl.SelectedControl = ControlType.String;
                            return;
                        }
                    case FiltersSettings.FieldType.Date:
                        {
                            // Occurred swaps the date editor for a fixed list of relative periods.
                            if (this.Operator != FiltersSettings.FieldOperator.Occurred)
                            {
                                this.multipleControl.SelectedControl = ControlType.Dates;
                                return;
                            }
                            this.multipleControl.SelectedControl = ControlType.List;
                            this.multipleControl.Items.Clear();
                            this.multipleControl.Items.Add(Properties.Resources.Today);
                            this.multipleControl.Items.Add(Properties.Resources.Yesterday);
                            this.multipleControl.Items.Add(Properties.Resources.Last7Days);
                            this.multipleControl.Items.Add(Properties.Resources.Last30Days);
                            this.multipleControl.Items.Add(Properties.Resources.ThisMonth);
                            this.multipleControl.Items.Add(Properties.Resources.LastMonth);
                            // Value here reads the editor itself after its list was refilled, so
                            // an earlier entry is reapplied; otherwise the first period is
                            // selected.
                            if (this.Value != null)
                            {
                                this.multipleControl.Value = this.Value;
                                return;
                            }
                            this.multipleControl.SelectedIndex = 0;
                            return;
                        }
                    case FiltersSettings.FieldType.Time:
                        {
                            this.multipleControl.SelectedControl = ControlType.Times;
                            return;
                        }
                    case FiltersSettings.FieldType.DateTime:
                        {
                            if (this.Operator != FiltersSettings.FieldOperator.Occurred)
                            {
                                this.multipleControl.SelectedControl = ControlType.DateTime;
                                return;
                            }
                            this.multipleControl.SelectedControl = ControlType.List;
                            this.multipleControl.Items.Clear();
                            this.multipleControl.Items.Add(Properties.Resources.Today);
                            this.multipleControl.Items.Add(Properties.Resources.Yesterday);
                            this.multipleControl.Items.Add(Properties.Resources.Last7Days);
                            this.multipleControl.Items.Add(Properties.Resources.Last30Days);
                            this.multipleControl.Items.Add(Properties.Resources.ThisMonth);
                            this.multipleControl.Items.Add(Properties.Resources.LastMonth);
                            if (this.Value != null)
                            {
                                this.multipleControl.Value = this.Value;
                                return;
                            }
                            this.multipleControl.SelectedIndex = 0;
                            return;
                        }
                    case FiltersSettings.FieldType.Number:
                        {
                            // Numbers are typed as text; ValidateValue checks that they parse.
                            this.multipleControl.SelectedControl = ControlType.String;
                            return;
                        }
                    default:
                        {
                            return;
                        }
                }
            }
        }

        private bool ValidateValue()
        {
            bool flag;
            DateTime dateTime;
            if (this.listView.SelectedIndices.Count < 0)
            {
                return false;
            }
            // Uses the selected rule column's type; only non-Windows log types reach here.
            switch (this.ruleColumns[this.listView.SelectedIndices[0]].FieldType)
            {
                case FiltersSettings.FieldType.Date:
                    {
                        // An Occurred value comes from the period list, so it is not parsed as a
                        // date.
                        return (this.Operator == FiltersSettings.FieldOperator.Occurred ? true : DateTime.TryParse(this.multipleControl.Value, out dateTime));
                    }
                case FiltersSettings.FieldType.Time:
                    {
                        // Times are checked with the general date parser, which also accepts a
                        // bare time of day.
                        return DateTime.TryParse(this.multipleControl.Value, out dateTime);
                    }
                case FiltersSettings.FieldType.DateTime:
                    {
                        return (this.Operator == FiltersSettings.FieldOperator.Occurred ? true : DateTime.TryParse(this.multipleControl.Value, out dateTime));
                    }
                case FiltersSettings.FieldType.Number:
                    {
                        try
                        {
                            // Must fit in a 32-bit integer. Example: "42" passes, while "12.5" and
                            // "2147483648" throw and fail.
                            int num = Convert.ToInt32(this.multipleControl.Value);
                            flag = true;
                        }
                        catch
                        {
                            flag = false;
                        }
                        return flag;
                    }
                default:
                    {
                        // Strings accept any text; OK has already rejected an empty one.
                        return true;
                    }
            }
        }

        private bool FindField(WindowsLogField field)
        {
            // Case-insensitive prefix test; a null culture means the current culture.
            if (field.Name.StartsWith(this.fieldToFind, true, null))
            {
                return true;
            }
            return false;
        }

        private bool FindW3CField(selmcrmi.RulesSettings.RuleColumnInfo column)
        {
            if (column.FieldName.StartsWith(this.fieldToFind, true, null))
            {
                return true;
            }
            return false;
        }

        private bool FindSQLField(selmcrmi.RulesSettings.RuleColumnInfo column)
        {
            if (column.FieldName.StartsWith(this.fieldToFind, true, null))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the Windows field list from Tags using a bit mask from the two menu checks,
        /// then sorts it base fields first.
        /// </summary>
        public void UpdateTagsList()
        {
            LANDETROLog.LogInfo("Load extended fields...", new object[0]);
            if (this.windowsFields != null)
            {
                this.windowsFields.Clear();
            }
            else
            {
                this.windowsFields = new List<WindowsLogField>();
            }
            // A tag is kept when all of its Extended bits are in the mask. Example: security on
            // and Vista off give mask 3; Extended 2 passes (3 & 2 = 2), Extended 4 fails (3 & 4 =
            // 0), and Extended 0 always passes.
            int num = 1;
            if (this.ShowSecurityTags)
            {
                num |= 2;
            }
            if (this.ShowVistaTags)
            {
                num |= 4;
            }
            for (int i = 0; i < this.Tags.Count; i++)
            {
                if ((num & this.Tags[i].Extended) == this.Tags[i].Extended)
                {
                    // Only Extended values exactly 2 or 4 mark a field as extended.
                    WindowsLogField windowsLogField = new WindowsLogField()
                    {
                        IsExtended = (this.Tags[i].Extended == 2 ? true : this.Tags[i].Extended == 4),
                        Name = this.Tags[i].FieldName,
                        Type = this.Tags[i].FieldType
                    };
                    if (!windowsLogField.IsExtended)
                    {
                        try
                        {
                            // A base tag with a numeric ColumnId is located by position; a
                            // non-numeric one keeps its SQL name and ColumnId as the hash code
                            // instead.
                            windowsLogField.Position = int.Parse(this.Tags[i].ColumnId);
                        }
                        catch (Exception)
                        {
                            windowsLogField.SqlFieldName = this.Tags[i].SqlFieldName;
                            windowsLogField.HashCode = this.Tags[i].ColumnId;
                        }
                    }
                    else
                    {
                        windowsLogField.HashCode = this.Tags[i].ColumnId;
                    }
                    this.windowsFields.Add(windowsLogField);
                }
            }
            LANDETROLog.LogInfo("Sorting fields...", new object[0]);
            // Sorting after filtering puts base fields first and orders each group by name.
            this.windowsFields.Sort(new Comparison<WindowsLogField>(this.CompareWinFields));
        }

        private void windowsSecurityExtendedTagsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The click handler runs with the menu item's updated check state, so the list is
            // rebuilt with the new mask, resized and repainted.
            this.UpdateTagsList();
            this.listView.VirtualListSize = this.windowsFields.Count;
            this.listView.Refresh();
            this.UpdateDialog();
        }

        private void windowsVistaExtendedTagsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.UpdateTagsList();
            this.listView.VirtualListSize = this.windowsFields.Count;
            this.listView.Refresh();
            this.UpdateDialog();
        }

        /// <summary>
        /// Combo item that pairs an operator with its negation; ToString supplies the localized
        /// text the combo box shows.
        /// </summary>
        private class OperatorHlp
        {
            public FiltersSettings.FieldOperator FieldOperator;

            public bool Not;

            public OperatorHlp(FiltersSettings.FieldOperator fieldOperator, bool not)
            {
                this.FieldOperator = fieldOperator;
                this.Not = not;
            }

            public override string ToString()
            {
                FiltersSettings.FieldOperator fieldOperator = this.FieldOperator;
                switch (fieldOperator)
                {
                    case FiltersSettings.FieldOperator.Equal:
                        {
                            if (!this.Not)
                            {
                                return Properties.Resources.OperatorEqual;
                            }
                            return Properties.Resources.OperatorNotEqual;
                        }
                    case FiltersSettings.FieldOperator.Like:
                        {
                            return Properties.Resources.OperatorLike;
                        }
                    case FiltersSettings.FieldOperator.Contains:
                        {
                            if (!this.Not)
                            {
                                return Properties.Resources.OperatorContains;
                            }
                            return Properties.Resources.OperatorNotContains;
                        }
                    case FiltersSettings.FieldOperator.LessThan:
                        {
                            return Properties.Resources.LessThan;
                        }
                    case FiltersSettings.FieldOperator.GreaterThan:
                        {
                            return Properties.Resources.GreaterThan;
                        }
                    case FiltersSettings.FieldOperator.Occurred:
                        {
                            return Properties.Resources.OperatorOccured;
                        }
                    case FiltersSettings.FieldOperator.InSet:
                        {
                            if (!this.Not)
                            {
                                return Properties.Resources.ValueInSet;
                            }
                            return Properties.Resources.ValueNotInSet;
                        }
                    // An operator with no case here shows as an empty entry.
                    default:
                        {
                            return "";
                        }
                }
            }
        }

        /// <summary>
        /// Category entry read from the defaults XML; ToString returns the display text, so a list
        /// of these shows display text while Value keeps the stored form.
        /// </summary>
        private class EvClassDefValueItem
        {
            private string value;

            private string valueShow;

            public string Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    this.value = value;
                }
            }

            public string ValueShow
            {
                get
                {
                    return this.valueShow;
                }
                set
                {
                    this.valueShow = value;
                }
            }

            public EvClassDefValueItem(string pValue, string pValueShow)
            {
                this.value = pValue;
                this.valueShow = pValueShow;
            }

            public override string ToString()
            {
                return this.valueShow;
            }
        }
    }
}
