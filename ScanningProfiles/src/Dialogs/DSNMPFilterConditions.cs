/*
 * Edits one filter condition for SNMP traps and writes the result into a FilterLine. The condition
 * targets either a standard trap column, chosen from a virtual list, or an SNMP object, chosen
 * from an OID tree. The radio buttons switch modes. The Standard path loads the rule columns,
 * restores the stored operator and value, and fills the operator combo by column type. The
 * Extended path builds the OID tree on a background worker and then fills it lazily through
 * placeholder children. Both modes share the value editor, the operator combo and the
 * negateCondition flag, and OK sets DialogResult only after the checks pass.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;
using selmcrmi.RulesSettings;
using System.ComponentModel;
using selmcrmi.SnmpInfo;
using CommonUtils;
using CalvaTro.UI.ToolStrips;
using ScanningProfiles.Properties;

#endregion

namespace ScanningProfiles.Dialogs
{
    using ControlType = CommonUtils.ControlType;
    /// <summary>
    /// Dialog to add or edit filter conditions for SNMP traps
    /// </summary>
    public partial class DSNMPFilterConditions : Form
    {
        private const int customFields = 1;
        private const int securityTag = 2;
        private const string sqlEventsCategoryColumn = "EVENT_CLASS";
        /// <summary>
        /// Column name stored as SqlFieldName for every Extended condition; the chosen OID goes
        /// into ExtendedFieldName instead.
        /// </summary>
        private const string trapDataFieldName = "TRAP_DATA";
        /// <summary>
        /// Text of the placeholder child that AddNode gives each node so it shows an expand sign;
        /// treeView_BeforeExpand recognises it by this text and swaps in the real children.
        /// </summary>
        private const string dummyTreeNodeString = "<Dummy Tree Node>";
        /// <summary>
        /// AddNode expands nodes whose Level is at most this. Once the root is in the tree, levels
        /// 0 through 3 open and level 4 nodes stay collapsed with their placeholder.
        /// </summary>
        private const int expandLevels = 3;

        /// <summary>
        /// Set by the caller. The list serves items, searches and field-specific editors only for
        /// PL_SNMP_TRAPS_TABLE; other types get a plain text editor.
        /// </summary>
        private LogType logType;
        /// <summary>
        /// Null while a new condition is being created. The FilterLine property creates one on
        /// first access, so code that must tell a new condition from an edited one reads this field
        /// directly.
        /// </summary>
        private FilterLine filterLine;
        /// <summary>
        /// Prefix stored by listView_SearchForVirtualItem for FindSNMPField, which as a Predicate
        /// cannot take it as an argument.
        /// </summary>
        private string fieldToFind = "";
        /// <summary>
        /// Backing data of the virtual list: item index i is ruleColumns[i], filled by
        /// LoadSNMPTrapsFields.
        /// </summary>
        private List<RuleColumnInfo> ruleColumns;
        /// <summary>
        /// Root of the loaded SNMP object data. It is set by BuildTree on the worker thread, read
        /// by the name and OID lookups and the autocomplete builders, and set back to null after an
        /// Extended OK.
        /// </summary>
        private SnmpOid snmpOid;
        /// <summary>
        /// Set by SelectTreeNode when an OID matched a node; SelectNodeByName clears it first and
        /// reads it afterwards.
        /// </summary>
        private bool foundTreeNodeByName = false;
        private bool isTextChanged = false;
        /// <summary>
        /// Whether the chosen operator is negated. It is written by the Operator getter and by
        /// Initialize, and read by the Operator setter to choose between entries such as equal and
        /// not equal.
        /// </summary>
        private bool negateCondition;
        /// <summary>
        /// Read by DSNMPFilterConditions_FormClosing to decide whether a close is cancelled.
        /// </summary>
        private bool canClose = true;
        

        /// <summary>
        /// Nothing is loaded here; the Load handler checks a radio button, and that button's
        /// handler loads the matching mode.
        /// </summary>
        public DSNMPFilterConditions(LogType type)
        {
            InitializeComponent();
            logType = type;
        }

        #region Properties

        /// <summary>
        /// Returns the edited condition, creating an empty one when none was set, so reading it
        /// turns a new condition into a non-null field.
        /// </summary>
        public FilterLine FilterLine
        {
            get
            {
                if (filterLine == null)
                    filterLine = new FilterLine();
                return filterLine;
            }
            set { filterLine = value; }
        }

        /// <summary>
        /// Maps the combo selection to a FieldOperator and, as a side effect, copies the entry's
        /// Not flag into negateCondition; with nothing selected it yields Equal and clears the
        /// flag.
        /// </summary>
        private FieldOperator Operator
        {
            get
            {
                if (cbFieldOperator.SelectedIndex >= 0)
                {
                    OperatorHlp hlp = cbFieldOperator.Items[cbFieldOperator.SelectedIndex] as OperatorHlp;
                    negateCondition = hlp.Not;
                    return hlp.FieldOperator;
                }
                else
                {
                    negateCondition = false;
                    return FieldOperator.Equal;
                }
            }
            // Picks the first entry matching both the operator and the current negateCondition, so
            // negateCondition must be set first. For example, Equal with negateCondition true
            // selects the not-equal entry at index 1. With no match the selection is left
            // unchanged.
            set
            {
                for (int i = 0; i < cbFieldOperator.Items.Count; i++)
                {
                    OperatorHlp item = cbFieldOperator.Items[i] as OperatorHlp;
                    if (item.FieldOperator == value && item.Not == negateCondition)
                    {
                        cbFieldOperator.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Proxy for the value editor's text, whatever control type the editor currently shows.
        /// </summary>
        private string Value
        {
            get { return multipleControl.Value; }
            set { multipleControl.Value = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checking a button raises its CheckedChanged handler, which loads that mode; clearing a
        /// button runs its handler with Checked false, which does nothing. Standard is chosen when
        /// there is no condition or the condition is not extended.
        /// </summary>
        private void SetCheckedStateRadioButtons()
        {
            if (filterLine == null)
            {
                radioButtonExtended.Checked = false;
                radioButtonStandard.Checked = true;
            }
            else
            {
                if (filterLine.IsExtended)
                {
                    radioButtonExtended.Checked = true;
                    radioButtonStandard.Checked = false;
                }
                else
                {
                    radioButtonExtended.Checked = false;
                    radioButtonStandard.Checked = true;
                }
            }
        }

        /// <summary>
        /// Resolves an object name to its OID through the loaded data and selects that node. The
        /// search box is rewritten to the object's stored Name only when the node was found; an
        /// unknown name shows a message.
        /// </summary>
        private void SelectNodeByName(string name)
        {
            foundTreeNodeByName = false;
            SnmpOid objectNameOid = snmpOid.LookupOidByName(name);
            if (objectNameOid != null)
            {
                SelectTreeNode(objectNameOid.Oid, false);
                if (foundTreeNodeByName)
                {
                    toolStripTextBoxLookFor.Text = objectNameOid.Name;
                }
            }
            else
            {
                MsgBox.Show(Resources.OidNotFound, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void SelectTreeNode(string oid)
        {
            SelectTreeNode(oid, false);
        }

        /// <summary>
        /// Selects the node for an OID, falling back to the first root node when the OID is empty
        /// or not in the tree. The message appears only when showMessage is set and no node was
        /// found. Here foundTreeNodeByName is only ever set, never cleared, and exceptions are
        /// logged rather than raised.
        /// </summary>
        private void SelectTreeNode(string oid, bool showMessage)
        {
            try
            {
                TreeNode treeNode = null;
                if (!String.IsNullOrEmpty(oid))
                {
                    treeNode = FindNode(oid);
                }
                if (showMessage && treeNode == null)
                {
                    MsgBox.Show(Resources.OidNotFound, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // Setting SelectedNode raises treeView_AfterSelect, which clears the value editor,
                // so callers that restore a value do so afterwards.
                treeView.SelectedNode = treeNode ?? (treeView.Nodes.Count > 0 ? treeView.Nodes[0] : null);

                if (treeNode != null)
                {
                    foundTreeNodeByName = true;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        private TreeNode FindNode(string oid)
        {
            string cut = oid.Contains(".") ? oid.Substring(0, oid.IndexOf(".")) : oid;
            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                if (String.Compare(cut, treeView.Nodes[i].Name, true) == 0)
                {
                    return FindNode(oid, cut, treeView.Nodes[i]);
                }
            }
            return null;
        }

        private TreeNode FindNode(string oid, string id, TreeNode node)
        {
            if (String.Compare(node.Name, oid, true) == 0)
            {
                return node;
            }
            int begin = oid.IndexOf('.', id.Length + 1);
            string cut = begin >= 0 ? oid.Substring(0, begin) : oid;
            node.Expand();
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (String.Compare(cut, node.Nodes[i].Name, true) == 0)
                {
                    return FindNode(oid, cut, node.Nodes[i]);
                }
            }
            return null;
        }

        /// <summary>
        /// Enables the operator, value and OK controls only when the current mode has a target:
        /// exactly one list row in Standard mode, or a selected node in Extended mode. The trap OID
        /// picker link shows only for the column whose ColumnId is TRAP_OID. An unselected operator
        /// combo is set to its first entry before the editor is refreshed.
        /// </summary>
        private void UpdateDialog()
        {
            if (radioButtonStandard.Checked)
            {
                cbFieldOperator.Enabled = listView.SelectedIndices.Count == 1;
                multipleControl.Enabled = listView.SelectedIndices.Count == 1;
                btnOk.Enabled = listView.SelectedIndices.Count == 1;
                lnkLabelSearchTrapOid.Visible = listView.SelectedIndices.Count == 1 && ruleColumns[listView.SelectedIndices[0]].ColumnId == "TRAP_OID";
                if (cbFieldOperator.SelectedIndex == -1)
                    cbFieldOperator.SelectedIndex = 0;
            }
            else if (radioButtonExtended.Checked)
            {
                cbFieldOperator.Enabled = treeView.SelectedNode != null;
                multipleControl.Enabled = treeView.SelectedNode != null;
                btnOk.Enabled = treeView.SelectedNode != null;
                if (cbFieldOperator.SelectedIndex == -1)
                    cbFieldOperator.SelectedIndex = 0;
            }

            UpdateMultipleControl();
        }

        /// <summary>
        /// Chooses the editor for the selected Standard column on the SNMP traps log. Date columns
        /// get an editable combo of relative periods under Occured and a date or date-time picker
        /// under other operators. DBTime gets a date-time text field, and numbers and strings get a
        /// text box. Other log types always get a text box.
        /// </summary>
        private void UpdateMultipleControl()
        {
            // Extended conditions keep the text box that radioButtonExtended_CheckedChanged sets.
            if (radioButtonStandard.Checked && listView.SelectedIndices.Count == 1)
            {
                if (logType == LogType.PL_SNMP_TRAPS_TABLE)
                {
                    switch (ruleColumns[listView.SelectedIndices[0]].FieldType)
                    {
                        case FieldType.Custom:
                            // Reading Operator here also refreshes negateCondition from the combo.
                            if (Operator == FieldOperator.Occured)
                            {
                                multipleControl.SelectedControl = ControlType.ComboBoxEditControl;
                                multipleControl.Items.Clear();
                                multipleControl.Items.Add(Resources.Today);
                                multipleControl.Items.Add(Resources.Yesterday);
                                multipleControl.Items.Add(Resources.Last7Days);
                                multipleControl.Items.Add(Resources.Last30Days);
                                multipleControl.Items.Add(Resources.ThisMonth);
                                multipleControl.Items.Add(Resources.LastMonth);
                                if (Value != null)
                                    multipleControl.Value = Value;
                                else
                                    multipleControl.SelectedIndex = 0;
                            }
                            else
                            {
                                multipleControl.SelectedControl = ControlType.DateControl;
                            }
                            break;
                        case FieldType.DBTime:
                            multipleControl.SelectedControl = ControlType.DateTimeTextControl;
                            break;
                        case FieldType.DateTime:
                            if (Operator == FieldOperator.Occured)
                            {
                                multipleControl.SelectedControl = ControlType.ComboBoxEditControl;
                                multipleControl.Items.Clear();
                                multipleControl.Items.Add(Resources.Today);
                                multipleControl.Items.Add(Resources.Yesterday);
                                multipleControl.Items.Add(Resources.Last7Days);
                                multipleControl.Items.Add(Resources.Last30Days);
                                multipleControl.Items.Add(Resources.ThisMonth);
                                multipleControl.Items.Add(Resources.LastMonth);
                                if (Value != null)
                                    multipleControl.Value = Value;
                                else
                                    multipleControl.SelectedIndex = 0;
                            }
                            else
                            {
                                multipleControl.SelectedControl = ControlType.DateTimeControl;
                            }
                            break;
                        case FieldType.Number:
                            multipleControl.SelectedControl = ControlType.TextControl;
                            break;
                        case FieldType.String:
                            multipleControl.SelectedControl = ControlType.TextControl;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    multipleControl.SelectedControl = ControlType.TextControl;
                }
            }
        }

        /// <summary>
        /// Restores the stored operator and value of an edited condition and does nothing for a new
        /// one. negateCondition is set before Operator because the setter matches on both.
        /// </summary>
        private void Initialize()
        {
            if (filterLine != null)
            {
                negateCondition = filterLine.NotOperator;
                Operator = filterLine.FieldOperator;
                // An Extended value (an OID's text) does not fit the Standard list's date field
                // that the list falls back to, so it is restored in Extended mode only.
                if (filterLine.IsExtended == radioButtonExtended.Checked)
                    Value = filterLine.Value;
            }
        }

        /// <summary>
        /// Loads the trap columns and selects the one whose SqlFieldName matches the edited
        /// condition: the last match if there are several, otherwise index 0. VirtualListSize is
        /// set before the selection so that the index lies inside the list.
        /// </summary>
        private void LoadSNMPTrapsFields()
        {
            ruleColumns = RulesConfigMgr.GetColumnsInfo(RuleType.snmpTraps);
            int index = 0;
            for (int i = 0; i < ruleColumns.Count; i++)
            {
                if (filterLine != null && ruleColumns[i].SqlFieldName == filterLine.SqlFieldName)
                {
                    index = i;
                }
            }
            listView.VirtualListSize = ruleColumns.Count;
            listView.SelectedIndices.Add(index);
            listView.EnsureVisible(index);
        }

        /// <summary>
        /// Refills the operator list for a field type and keeps the previously selected position
        /// when it still exists, otherwise selects the first entry. The position is kept, not the
        /// operator: index 2 is Greater for dates and numbers but Contains for strings. Index 4
        /// (Occured) falls back to 0 when switching to a number column.
        /// </summary>
        private void FillOperatorsCombo(FieldType fieldType)
        {
            int operatorSelectIndex = cbFieldOperator.SelectedIndex;

            cbFieldOperator.Items.Clear();
            switch (fieldType)
            {
                // DATE - TIME - DATETIME
                case FieldType.Custom:
                case FieldType.DBTime:
                case FieldType.DateTime:
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Equal, false));
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Equal, true));
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Greater, false));
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Less, false));
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Occured, false));
                    break;
                // NUMBERS
                case FieldType.Number:
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Equal, false));
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Equal, true));
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Greater, false));
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Less, false));
                    break;
                // STRINGS
                case FieldType.String:
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Equal, false));
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Equal, true));
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Contains, false));
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Contains, true));
                    cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Like, false));
                    break;
                default:
                    break;
            }
            if (operatorSelectIndex >= 0 && operatorSelectIndex < cbFieldOperator.Items.Count)
                cbFieldOperator.SelectedIndex = operatorSelectIndex;
            else
                cbFieldOperator.SelectedIndex = 0;
        }

        /// <summary>
        /// Predicate for List.FindIndex: a column matches when its FieldName starts with
        /// fieldToFind, ignoring case under the current culture.
        /// </summary>
        private bool FindSNMPField(RuleColumnInfo column)
        {
            if (column.FieldName.StartsWith(fieldToFind, true, null))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a field type to a slot of imageList, whose keys in slots 0 to 4 are String, Date,
        /// Time, Number and DateTime1. Custom uses the date icon and any other type the string
        /// icon.
        /// </summary>
        private int RetriveImageIndex(FieldType fieldType)
        {
            int imageIndex = -1;
            switch (fieldType)
            {
                case FieldType.String: imageIndex = 0; break;
                case FieldType.Custom: imageIndex = 1; break;
                case FieldType.DBTime: imageIndex = 2; break;
                case FieldType.DateTime: imageIndex = 4; break;
                case FieldType.Number: imageIndex = 3; break;
                default: imageIndex = 0; break;
            }
            return imageIndex;
        }

        /// <summary>
        /// Runs on the worker thread. It loads the SNMP data and builds its node under a detached
        /// holder node without adding anything to treeView; RunWorkerCompleted later moves it into
        /// the tree on the UI thread.
        /// </summary>
        private TreeNode BuildTree()
        {
            TreeNode treeNode = new TreeNode();
            snmpOid = SnmpInfoMgr.LoadSnmpInfo();
            AddNode(snmpOid, treeNode);
            return treeNode;
        }

        /// <summary>
        /// Creates a node labelled with the object's name and OID, keyed by the OID for FindNode
        /// and tagged with the object, plus a placeholder child so it can expand. A null parent
        /// adds it as a root of treeView. Nodes at Level 3 or less are expanded, which inside the
        /// tree fills their children through treeView_BeforeExpand.
        /// </summary>
        private TreeNode AddNode(SnmpOid snmpOid, TreeNode parentNode)
        {
            TreeNode treeNode = new TreeNode(String.Format(Resources.SNMPTrapsString, snmpOid.Name, snmpOid.Oid));
            treeNode.Name = snmpOid.Oid;
            treeNode.Tag = snmpOid;
            treeNode.Nodes.Add(dummyTreeNodeString);
            if (parentNode == null)
            {
                treeView.Nodes.Add(treeNode);
            }
            else
            {
                parentNode.Nodes.Add(treeNode);
            }

            if (treeNode.Level <= expandLevels)
            {
                treeNode.Expand();
            }

            return treeNode;
        }

        private void UpdateAutoCompleteSource()
        {
            try
            {
                if (toolStripDropDownButton.Text.Equals(toolStripMenuItemOid.Text))
                {
                    string oid = toolStripTextBoxLookFor.Text.Contains(".") ? toolStripTextBoxLookFor.Text : "";
                    if (!string.IsNullOrEmpty(oid))
                    {
                        oid = oid.Substring(0, oid.LastIndexOf("."));
                    }
                    toolStripTextBoxLookFor.AutoCompleteCustomSource = GetAutoComleteSource(oid);
                }
                else
                {
                    toolStripTextBoxLookFor.AutoCompleteCustomSource = GetAutoCompleteSourceByName(toolStripTextBoxLookFor.Text);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Empty input offers the root's OID; otherwise it offers the Name of each object that
        /// LookupOidsByName returns. Errors are logged and the collection built so far is returned.
        /// </summary>
        private AutoCompleteStringCollection GetAutoCompleteSourceByName(string name)
        {
            AutoCompleteStringCollection autoCompleteSource = new AutoCompleteStringCollection();
            try
            {
                if (string.IsNullOrEmpty(name))
                {
                    autoCompleteSource.Add(snmpOid.Oid);
                }
                else
                {
                    List<SnmpOid> oids = snmpOid.LookupOidsByName(name);
                    foreach (SnmpOid oid in oids)
                    {
                        autoCompleteSource.Add(oid.Name);
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogError(e.Message);
            }

            return autoCompleteSource;
        }

        /// <summary>
        /// Empty input offers the root OID. Otherwise it offers the OIDs of the looked-up object's
        /// direct children, or nothing when the OID is unknown. Errors are logged and the
        /// collection built so far is returned.
        /// </summary>
        private AutoCompleteStringCollection GetAutoComleteSource(string oid)
        {
            AutoCompleteStringCollection autoCompleteSource = new AutoCompleteStringCollection();
            try
            {
                if (String.IsNullOrEmpty(oid))
                {
                    autoCompleteSource.Add(snmpOid.Oid);
                }
                else
                {
                    SnmpOid tmp = snmpOid.LookupOid(oid);
                    if (tmp != null)
                    {
                        for (int i = 0; i < tmp.SubItems.Count; i++)
                        {
                            autoCompleteSource.Add(tmp.SubItems[i].Oid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }

            return autoCompleteSource;
        }

        /// <summary>
        /// Only rejects a missing target on the SNMP traps log: no single list row in Standard
        /// mode, or no tree node in Extended mode. Value checks are left to ValidateValue.
        /// </summary>
        private bool ValidateData()
        {
            // Standard Filter
            if ((logType == LogType.PL_SNMP_TRAPS_TABLE && radioButtonStandard.Checked && listView.SelectedIndices.Count != 1) ||
                (logType == LogType.PL_SNMP_TRAPS_TABLE && radioButtonExtended.Checked && treeView.SelectedNode == null))
            {
                MsgBox.Show(Resources.SelectField, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                listView.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes an Extended condition: the object's name as FieldName, its OID in
        /// ExtendedFieldName, TRAP_DATA as the column and String as the type. FieldOperator is
        /// assigned before NotOperator because reading Operator refreshes negateCondition.
        /// </summary>
        private void UpdateExtendedField()
        {
            SnmpOid oid = (SnmpOid)treeView.SelectedNode.Tag;

            FilterLine.FieldName = oid.Name;
            FilterLine.ExtendedFieldName = oid.Oid;
            FilterLine.SqlFieldName = trapDataFieldName;
            FilterLine.FieldOperator = Operator;
            FilterLine.FieldType = FieldType.String;
            FilterLine.Value = Value;
            FilterLine.DisplayValue = Value;
            FilterLine.IsExtended = true;
            FilterLine.NotOperator = negateCondition;
        }

        /// <summary>
        /// Writes a Standard condition from the selected column and the editor, using the same text
        /// for value and display value. Operator is read before negateCondition is copied, for the
        /// same reason as in UpdateExtendedField.
        /// </summary>
        private void UpdateStandardField()
        {
            RuleColumnInfo info = ruleColumns[listView.SelectedIndices[0]];
            FilterLine.IsExtended = false;
            FilterLine.SqlFieldName = info.SqlFieldName;
            FilterLine.DisplayValue = multipleControl.Value;
            FilterLine.FieldName = info.FieldName;
            FilterLine.FieldType = info.FieldType;
            FilterLine.FieldOperator = Operator;
            FilterLine.Value = multipleControl.Value;
            FilterLine.NotOperator = negateCondition;
        }

        /// <summary>
        /// Checks the editor text against the selected column's type, and empty text fails. Numbers
        /// must parse as Int32, so 42 passes but 4.2 or 3000000000 fail. Date types must parse as
        /// DateTime, except under Occured, where any non-empty text passes; strings pass as they
        /// are.
        /// </summary>
        private bool ValidateValue()
        {

            if (listView.SelectedIndices.Count < 0)
            {
                return false;
            }

            if (string.IsNullOrEmpty(multipleControl.Value))
            {
                return false;
            }

            switch (ruleColumns[listView.SelectedIndices[0]].FieldType)
            {
                case FieldType.Number:
                    {
                        int result;
                        return Int32.TryParse(multipleControl.Value, out result);
                    }
                case FieldType.DateTime:
                    {
                        if (Operator == FieldOperator.Occured)
                        {
                            return true;
                        }
                        DateTime output;
                        return DateTime.TryParse(multipleControl.Value, out output);
                    }
                case FieldType.DBTime:
                    {
                        DateTime output;
                        return DateTime.TryParse(multipleControl.Value, out output);
                    }
                case FieldType.Custom:
                    {
                        if (Operator == FieldOperator.Occured)
                        {
                            return true;
                        }
                        DateTime output;
                        return DateTime.TryParse(multipleControl.Value, out output);
                    }
                default:
                    {
                        return true;
                    }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Sets the list column to half the list width, the find bar renderer and the default
        /// buttons, then checks a radio button, which loads the matching mode. The search mode
        /// starts as the first drop-down item, the OID item.
        /// </summary>
        private void DSNMPFilterConditions_Load(object sender, EventArgs e)
        {
            columnHeader1.Width = listView.Width / 2;
            toolStripFind.Renderer = new FindToolStripRendered();
            ActiveControl = multipleControl;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            SetCheckedStateRadioButtons();
            toolStripDropDownButton.Text = toolStripDropDownButton.DropDownItems[0].Text;
        }

        /// <summary>
        /// Serves list items on demand from ruleColumns, using the field name as text and tooltip
        /// and the type's icon.
        /// </summary>
        private void listView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (logType == LogType.PL_SNMP_TRAPS_TABLE) //SNMP Traps Filter
            {
                e.Item = new ListViewItem();
                e.Item.Text = ruleColumns[e.ItemIndex].FieldName;
                e.Item.ToolTipText = e.Item.Text;
                e.Item.ImageIndex = RetriveImageIndex(ruleColumns[e.ItemIndex].FieldType);
            }
        }

        /// <summary>
        /// Type-ahead in the list: the search starts at StartIndex and wraps to the beginning when
        /// nothing matches after it. The index stays -1 when no field name has the prefix.
        /// </summary>
        private void listView_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
            if (e.IsTextSearch && logType == LogType.PL_SNMP_TRAPS_TABLE)
            {
                fieldToFind = e.Text;
                e.Index = ruleColumns.FindIndex(e.StartIndex, FindSNMPField);
                if (e.Index == -1)
                {
                    e.Index = ruleColumns.FindIndex(FindSNMPField);
                }
            }
        }

        /// <summary>
        /// The editor is cleared so that a value typed for the previous column does not carry over;
        /// the operator list is then refilled for the new column's type.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            multipleControl.Value = null;

            if (logType == LogType.PL_SNMP_TRAPS_TABLE)
            {
                UpdateDialog();
                // Update operator combobox
                if (listView.SelectedIndices.Count > 0)
                    FillOperatorsCombo(ruleColumns[listView.SelectedIndices[0]].FieldType);
            }
        }

        private void cbFieldOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateMultipleControl();
        }

        /// <summary>
        /// Shows the tree panel, resets the operators to the string set and uses a text editor. The
        /// tree is loaded once, in the background, with the loading label on top. If the tree is
        /// already loaded or is still loading, SelectTreeNode(null) selects the first root node
        /// when one exists.
        /// </summary>
        private void radioButtonExtended_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonExtended.Checked)
            {
                panelStandard.Visible = false;
                panelExtended.Visible = true;

                // Clearing first leaves FillOperatorsCombo no previous selection, so the list
                // starts at its first entry.
                cbFieldOperator.Items.Clear();
                FillOperatorsCombo(FieldType.String);
                cbFieldOperator.SelectedIndex = 0;
                multipleControl.SelectedControl = ControlType.TextControl;
                
                if (treeView.Nodes.Count == 0 && !backgroundWorkerFillTree.IsBusy)
                {
                    lblLoading.Visible = true;
                    lblLoading.BringToFront();
                    backgroundWorkerFillTree.RunWorkerAsync();
                }
                else
                {
                    SelectTreeNode(null);
                }
            }
        }

        /// <summary>
        /// Event for CheckedChange of RadioButtons to display the suitable contorls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonStandard_CheckedChanged(object sender, EventArgs e)
        {
            // Fills the string operators first so the combo has entries, then loads the trap
            // columns and restores the stored condition. Every log type takes the SNMP trap
            // columns here.
            if (radioButtonStandard.Checked)
            {
                LANDETROLog.LogInfo("Loading operators combo...");
                FillOperatorsCombo(FieldType.String);
                switch (logType)
                {
                    case LogType.PL_SNMP_TRAPS_TABLE:   //SNMP Traps Fields
                        {
                            LANDETROLog.LogInfo("Loading snmp fields...");
                            LoadSNMPTrapsFields();
                            Initialize();
                            LANDETROLog.LogInfo("Initializing...");
                        }
                        break;
                    default:
                        {
                            LANDETROLog.LogInfo("Loading snmp fields" + "...");
                            LoadSNMPTrapsFields();
                            Initialize();
                            LANDETROLog.LogInfo("Initializing" + "...");
                        }
                        break;
                }

                // UpdateDialog runs after Initialize so it sees the restored operator and
                // selection; a list still without a selection then gets its first row.
                UpdateDialog();

                if (listView.SelectedIndices.Count == 0)
                {
                    listView.SelectedIndices.Add(0);
                    listView.EnsureVisible(0);
                }

                // The find bar belongs to the tree and is hidden along with it.
                panelStandard.Visible = true;
                panelExtended.Visible = false;
                toolStripFind.Visible = false;
            }
        }

        /// <summary>
        /// Runs off the UI thread and passes the built holder node to RunWorkerCompleted through
        /// Result.
        /// </summary>
        private void backgroundWorkerFillTree_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = BuildTree();
        }

        /// <summary>
        /// Runs on the UI thread. It moves the real root out of the holder into the tree, seeds
        /// autocomplete with the root OID, and selects the stored OID or the first root. If
        /// BuildTree threw, reading Result rethrows; the catch logs it and the loading label stays
        /// visible.
        /// </summary>
        private void backgroundWorkerFillTree_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                TreeNode parent = (TreeNode)e.Result;
                lblLoading.Hide();
                treeView.BeginUpdate();
                treeView.Nodes.Clear();
                treeView.Nodes.Add(parent.Nodes[0]);
                // Under Mono, Expand on a node outside a tree raises no BeforeExpand, so the root
                // shows its placeholder: expanding it again in the tree fills the first levels.
                treeView.Nodes[0].Collapse();
                treeView.Nodes[0].Expand();
                treeView.EndUpdate();

                // Restores the stored operator; with Extended checked it also restores the value,
                // which the node selection below clears again.
                Initialize();

                toolStripTextBoxLookFor.AutoCompleteCustomSource = GetAutoComleteSource("");

                if (filterLine != null && !String.IsNullOrEmpty(filterLine.ExtendedFieldName))
                {
                    SelectTreeNode(filterLine.ExtendedFieldName);
                }
                else
                {
                    SelectTreeNode("");
                }

                // Set after the selection because treeView_AfterSelect clears the editor.
                if (filterLine != null && !String.IsNullOrEmpty(filterLine.DisplayValue))
                {
                    multipleControl.Value = filterLine.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Lazy loading: when a node's only child is the placeholder, the placeholder is replaced
        /// with one node per sub-object. Each new node may expand in turn through AddNode, up to
        /// the level limit. Nodes already filled are left untouched.
        /// </summary>
        private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text == dummyTreeNodeString)
            {
                treeView.BeginUpdate();
                e.Node.Nodes.Clear();
                SnmpOid oid = (SnmpOid)e.Node.Tag;
                for (int i = 0; i < oid.SubItems.Count; i++)
                {
                    AddNode(oid.SubItems[i], e.Node);
                }
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Toggles the find bar and focuses its text box when the bar is shown.
        /// </summary>
        private void lblLookupOID_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            toolStripFind.Visible = !toolStripFind.Visible;
            if (toolStripFind.Visible)
            {
                toolStripTextBoxLookFor.Focus();
            }
        }

        private void toolStripButtonClose_Click(object sender, EventArgs e)
        {
            toolStripFind.Visible = false;
        }

        /// <summary>
        /// Clears the accept button while the search box has focus, so Return runs a search through
        /// the KeyDown handler instead of pressing OK; Leave restores it.
        /// </summary>
        private void toolStripTextBoxLookFor_Enter(object sender, EventArgs e)
        {
            AcceptButton = null;
        }

        private void toolStripTextBoxLookFor_Leave(object sender, EventArgs e)
        {
            AcceptButton = btnOk;
        }

        /// <summary>
        /// Searches in the mode shown on the drop-down: by name through SelectNodeByName, otherwise
        /// by OID, with a message when the OID is not found.
        /// </summary>
        private void toolStripButtonFind_Click(object sender, EventArgs e)
        {
            if (toolStripDropDownButton.Text.Equals(toolStripMenuItemObjectName.Text))
            {
                SelectNodeByName(toolStripTextBoxLookFor.Text);
            }
            else
            {
                SelectTreeNode(toolStripTextBoxLookFor.Text, true);
            }
        }

        private void toolStripTextBoxLookFor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                toolStripButtonFind_Click(sender, e);
            }
        }

        /// <summary>
        /// Ends the quiet period that the TextChanged handler starts for autocomplete.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the suggestions at most once per 300 ms timer interval. Changes made while the
        /// timer runs are skipped until the next change after it stops.
        /// </summary>
        private void toolStripTextBoxLookFor_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!timer.Enabled)
                {
                    UpdateAutoCompleteSource();
                    timer.Enabled = true;
                }
            }
            catch (AccessViolationException ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        private void DSNMPFilterConditions_FormClosing(object sender, FormClosingEventArgs e)
        {
            // btnOk_Click closes the dialog by setting DialogResult once the condition is valid
            // and leaves canClose true. The flag is reset at once so a later Cancel or close box
            // is never blocked.
            e.Cancel = !canClose;
            canClose = true;
        }

        /// <summary>
        /// Checks the target, then in Standard mode the value, and copies the condition into
        /// FilterLine. Setting DialogResult to OK closes the dialog; when a check fails the dialog
        /// stays open with a message.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            canClose = ValidateData();
            if (canClose)
            {
                if (radioButtonStandard.Checked)
                {
                    canClose = ValidateValue();
                    if (!canClose)
                    {
                        MsgBox.Show(Resources.InvalidValue, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        multipleControl.Focus();
                    }
                    else
                        UpdateStandardField();
                }
                else if (radioButtonExtended.Checked)
                {
                    // The tree and the SNMP data are dropped once FilterLine holds the chosen name
                    // and OID.
                    UpdateExtendedField();
                    treeView.Nodes.Clear();
                    snmpOid = null;
                }
            }
            if (canClose)
                DialogResult = DialogResult.OK;
            canClose = true;
        }

        /// <summary>
        /// Mirrors the selected object's name or OID into the search box, following the search
        /// mode, then updates the controls and clears the editor for the new target.
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (toolStripDropDownButton.Text.Equals(toolStripMenuItemObjectName.Text))
            {
                toolStripTextBoxLookFor.Text = ((SnmpOid)e.Node.Tag).Name;
            }
            else
            {
                toolStripTextBoxLookFor.Text = ((SnmpOid)e.Node.Tag).Oid;
            }
            UpdateDialog();
            multipleControl.Value = null;
        }
        
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            toolStripFind.Visible = !toolStripFind.Visible;
        }

        private void toolStripMenuItemOid_Click(object sender, EventArgs e)
        {
            // When a tree node is selected, its OID replaces the search text when the mode is
            // switched.
            SnmpOid oid = treeView.SelectedNode != null ? (SnmpOid)treeView.SelectedNode.Tag : null;
            if (oid != null)
                toolStripTextBoxLookFor.Text = oid.Oid;
            toolStripDropDownButton.Text = toolStripMenuItemOid.Text;
        }

        /// <summary>
        /// Switches the search mode to object names; as with the OID item, the selected node's name
        /// replaces the search text.
        /// </summary>
        private void toolStripMenuItemObjectName_Click(object sender, EventArgs e)
        {
            SnmpOid oid = treeView.SelectedNode != null ? (SnmpOid)treeView.SelectedNode.Tag : null;
            if (oid != null)
                toolStripTextBoxLookFor.Text = oid.Name;
            toolStripDropDownButton.Text = toolStripMenuItemObjectName.Text;
        }

        /// <summary>
        /// Opens the trap OID picker and, on OK, puts the chosen OID into the value editor.
        /// </summary>
        private void lnkLabelSearchTrapOid_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DSelectTrapOID form = new DSelectTrapOID();
            if (form.ShowDialog() == DialogResult.OK)
            {
                multipleControl.Value = form.TrapOid;
            }
        }
        #endregion

        #region Helper Classes

        /// <summary>
        /// Combo entry pairing an operator with its negation flag. ToString supplies the displayed
        /// text, and only Equal and Contains show a negated text.
        /// </summary>
        private class OperatorHlp
        {
            public FieldOperator FieldOperator;
            public bool Not;

            public OperatorHlp(FieldOperator fieldOperator, bool not)
            {
                FieldOperator = fieldOperator;
                Not = not;
            }

            public override string ToString()
            {
                switch (FieldOperator)
                {
                    case FieldOperator.Equal:
                        return Not ? Resources.OperatorNotEqual : Resources.OperatorEqual;
                    case FieldOperator.Contains:
                        return Not ? Resources.OperatorNotContains : Resources.OperatorContains;
                    case FieldOperator.Like:
                        return Resources.OperatorLike;
                    case FieldOperator.Greater:
                        return Resources.GreaterThan;
                    case FieldOperator.Less:
                        return Resources.LessThan;
                    case FieldOperator.Occured:
                        return Resources.OperatorOccured;
                    default:
                        return "";
                }
            }
        }

        #endregion
    }
}
