/*
 * Modal dialog that builds one SNMP trap filter condition from an OID picked in a tree, an
 * operator and a typed value. On load a background worker reads the OID hierarchy into detached
 * tree nodes, and the completion handler moves them into the view, restores any assigned
 * FilterLine and seeds the search box suggestions. Tree nodes are filled lazily through a
 * placeholder child that BeforeExpand replaces, and the find bar walks the same tree by OID prefix
 * to select a node. The negateCondition field links the operator combo to the saved line, so the
 * order in which it and Operator are read or written matters. Only OK writes the choices back into
 * FilterLine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using plaudit;
using CalvaTro.UI.ToolStrips;
using selmcrmi;
using selmcrmi.DbStructure;
using selmcrmi.DbQuery;
using selmcrmi.FiltersSettings;
using selmcrmi.SnmpInfo;

namespace ScanningProfiles
{
    /// <summary>
    /// Closing with OK means FilterLine holds the edited condition; Cancel, wired through the
    /// designer's DialogResult, leaves it untouched.
    /// </summary>
    public class DSNMPTrapsFilterCondition : Form
    {
        private const string trapDataFieldName = "TRAP_DATA";
        private const string snmpTrapValue = "{0}.0";
        /// <summary>
        /// Placeholder child that gives each node an expand glyph until treeView_BeforeExpand
        /// replaces it with the real children.
        /// </summary>
        private const string dummyTreeNodeString = "<Dummy Tree Node>";
        /// <summary>
        /// AddNode asks nodes up to this depth to expand as they are added, so the tree opens a few
        /// levels deep.
        /// </summary>
        private const int expandLevels = 3;

        /// <summary>
        /// Null until a caller assigns a line or the FilterLine getter creates one.
        /// </summary>
        private FilterLine filterLine;
        /// <summary>
        /// Combo item pairing an operator with its negation; ToString supplies the display text.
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

            /// <summary>
            /// Only Equal and Contains have a negated text; the other operators show the same text
            /// whatever Not holds.
            /// </summary>
            public override string ToString()
            {
                switch (FieldOperator)
                {
                    case FieldOperator.Equal:
                        return Not ? Properties.Resources.OperatorNotEqual : Properties.Resources.OperatorEqual;
                    case FieldOperator.Contains:
                        return Not ? Properties.Resources.OperatorNotContains : Properties.Resources.OperatorContains;
                    case FieldOperator.Like:
                        return Properties.Resources.OperatorLike;
                    case FieldOperator.GreaterThan:
                        return Properties.Resources.GreaterThan;
                    case FieldOperator.LessThan:
                        return Properties.Resources.LessThan;
                    case FieldOperator.Occurred:
                        return Properties.Resources.OperatorOccured;
                }

                // Operators without an entry show as empty text.
                return "";
            }
        }

        /// <summary>
        /// A line assigned before the form loads is restored into the controls once the tree is
        /// ready; after OK the same object holds the edited values.
        /// </summary>
        public FilterLine FilterLine
        {
            get
            {
                // Created on first access; Initialize checks the field directly, so only a
                // caller-supplied line is restored.
                if (filterLine == null)
                    filterLine = new FilterLine();
                return filterLine;
            }
            set
            {
                filterLine = value;
            }
        }

        selmcrmi.DbStructure.LogType logType;
        /// <summary>
        /// Root of the OID hierarchy loaded by BuildTree; autocomplete lookups start from it.
        /// </summary>
        SnmpOid snmpOid;
        /// <summary>
        /// Negation flag shared by the Operator property, Initialize and SaveFilterLine.
        /// </summary>
        bool negateCondition;

        private FieldOperator Operator
        {
            get
            {
                if (cbFieldOperator.SelectedIndex >= 0)
                {
                    OperatorHlp operatorHlp = cbFieldOperator.Items[cbFieldOperator.SelectedIndex] as OperatorHlp;
                    // Reading this property also sets negateCondition from the selected item, so
                    // SaveFilterLine must read Operator before it copies negateCondition.
                    negateCondition = operatorHlp.Not;
                    return operatorHlp.FieldOperator;
                }

                // With no combo selection the flag is reset too, so a stale negation is never
                // saved with the default operator.
                negateCondition = false;
                return FieldOperator.Equal;
            }
            set
            {
                // The match uses the current negateCondition, so callers must assign
                // negateCondition before setting Operator, or "not equal" would select "equal".
                for (int i = 0; i < cbFieldOperator.Items.Count; i++)
                {
                    OperatorHlp operatorHlp = cbFieldOperator.Items[i] as OperatorHlp;
                    // If no item matches, the current selection is left unchanged. For example
                    // Contains with negateCondition true selects index 3 of the list built by
                    // FillOperatorsCombo.
                    if (operatorHlp.FieldOperator == value && operatorHlp.Not == negateCondition)
                    {
                        cbFieldOperator.SelectedIndex = i;
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Pass-through to the value control, read by SaveFilterLine and written by Initialize.
        /// </summary>
        private string Value
        {
            get
            {
                return multipleControl.Value;
            }
            set
            {
                multipleControl.Value = value;
            }
        }

        public DSNMPTrapsFilterCondition(selmcrmi.DbStructure.LogType logType)
        {
            InitializeComponent();
            toolStripFind.Renderer = new FindToolStripRendered();
            // Stored only; the tree is built in the Load handler, not here.
            this.logType = logType;
        }

        private void DSNMPTrapsFilterCondition_Load(object sender, EventArgs e)
        {
            treeView.Nodes.Clear();
            lblLoading.Show();
            // The OID tree is built off the UI thread; Initialize and the first autocomplete
            // source wait for RunWorkerCompleted.
            backgroundWorkerBuildTree.RunWorkerAsync();
            // Runs while the worker is still building, so the operator combo is ready before
            // Initialize sets it.
            FillOperatorsCombo();
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ActiveControl = treeView;
        }

        private void Initialize()
        {
            if (filterLine != null)
            {
                SelectTreeNode(filterLine.ExtendedFieldName);
                // Must stay before the Operator assignment, which matches on the negation flag.
                negateCondition = filterLine.NotOperator;
                Operator = filterLine.FieldOperator;
                // Set after SelectTreeNode, because selecting a node clears the value in
                // treeView_AfterSelect.
                Value = filterLine.Value;
            }
            else
            {
                // With no saved line the root OID node is selected.
                SelectTreeNode(null);
            }
        }

        private TreeNode BuildTree()
        {
            TreeNode root = new TreeNode();
            // Assigned on the worker thread; GetAutoCompleteSource reads it only after the worker
            // completes.
            snmpOid = SnmpInfoMgr.LoadSnmpInfo();
            // Runs on the worker thread against a detached root, so nothing here touches the
            // TreeView control.
            AddNode(snmpOid, root);
            return root;
        }

        private TreeNode AddNode(SnmpOid snmpOid, TreeNode parentNode)
        {
            // Display text comes from a resource format filled with the OID's name and number.
            TreeNode node = new TreeNode(String.Format(Properties.Resources.SNMPTrapsString, snmpOid.Name, snmpOid.Oid));
            // FindNode matches on Name, so it must hold the full OID.
            node.Name = snmpOid.Oid;
            node.Tag = snmpOid;
            node.Nodes.Add(dummyTreeNodeString);
            if (parentNode == null)
            {
                treeView.Nodes.Add(node);
            }
            else
            {
                parentNode.Nodes.Add(node);
            }
            //expand some first levels
            if (node.Level <= expandLevels)
            {
                // For a node already in the view this raises BeforeExpand, which fills it and
                // expands its children in turn. Expanding the root (level 0) thus fills levels 1
                // to 3 and expands them, and the level-4 nodes it adds keep their placeholder.
                node.Expand();
            }
            return node;
        }   

        /// <summary>
        /// Enables operator, value and OK together only while a node is selected.
        /// </summary>
        private void UpdateDialog()
        {
            cbFieldOperator.Enabled = treeView.SelectedNode != null;
            multipleControl.Enabled = treeView.SelectedNode != null;
            btnOk.Enabled = treeView.SelectedNode != null;
            // Keeps an operator selected at all times so Operator never falls back to its default.
            if (cbFieldOperator.SelectedIndex == -1)
            {
                cbFieldOperator.SelectedIndex = 0;
            }
            // Tree selection always switches the value control to a text box.
            UpdateMultipleControl();
        }

        private void UpdateMultipleControl()
        {
            if (treeView.SelectedNode != null)
            {
                    // Trap conditions are always entered as free text.
                    multipleControl.SelectedControl = CommonUtils.ControlType.TextBox;
            }
        }

        private void FillOperatorsCombo()
        {
            // Keeps the previous operator if its index is still valid after refilling, otherwise
            // falls back to the first entry.
            int selectedIndex = cbFieldOperator.SelectedIndex;
            cbFieldOperator.Items.Clear();

            // Fixed order: Equal, Not Equal, Contains, Not Contains, Like; the three designer
            // strings are discarded by the Clear above.
            cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Equal, false));
            cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Equal, true));
            cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Contains, false));
            cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Contains, true));
            cbFieldOperator.Items.Add(new OperatorHlp(FieldOperator.Like, false));

            if (selectedIndex >= 0 && selectedIndex < cbFieldOperator.Items.Count)
            {
                cbFieldOperator.SelectedIndex = selectedIndex;
            }
            else
            {
                cbFieldOperator.SelectedIndex = 0;
            }
        }

        private void SelectTreeNode(string oid)
        {
            // Programmatic selection never shows the not-found message.
            SelectTreeNode(oid, false);
        }

        private void SelectTreeNode(string oid, bool showMessage)
        {
            try
            {
                TreeNode node = null; 
                if ( !string.IsNullOrEmpty(oid) )
                {
                    // Expands nodes along the path, which can load children from the OID
                    // hierarchy.
                    node = FindNode(oid);
                }
                if ( showMessage && node == null )
                {
                    // Shown for an empty search text too, since node stays null then; the root is
                    // still selected below.
                    MsgBox.Show(Properties.Resources.OidNotFound, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                // If nothing matches, the first root node is selected; selection stays empty only
                // if the tree has no nodes.
                treeView.SelectedNode = node != null ? node : treeView.Nodes.Count > 0 ? treeView.Nodes[0] : null;
            }
            catch
                (Exception e)
            {
                // Any exception from the search or from selection handlers is only logged, leaving
                // the selection as it was.
                LANDETROLog.LogError("Exception: {0}", e.Message);
            }
        }

        private TreeNode FindNode(string oid)
        {
            // Top-level match uses the first OID component, e.g. "1.3.6" gives "1". Comparisons
            // ignore case.
            string id = oid.Contains(".") ? oid.Substring(0, oid.IndexOf(".")) : oid;
            for ( int i = 0; i < treeView.Nodes.Count; i++ )
            {
                if ( string.Compare(id, treeView.Nodes[i].Name, true) == 0 )
                {
                    return FindNode(oid, id, treeView.Nodes[i]);
                }
            }
            return null;
        }

        private TreeNode FindNode(string oid, string id, TreeNode node)
        {
            // A case-insensitive exact match on Name ends the recursion.
            if ( string.Compare(node.Name, oid, true) == 0 )
            {
                return node;
            }
            // Extends the matched prefix by one OID component, e.g. oid "1.3.6" with id "1" gives
            // subId "1.3", then "1.3.6".
            int index = oid.IndexOf('.', id.Length + 1);
            string subId = index >= 0 ? oid.Substring(0, index) : oid;
            // Expanding fills the lazy children so they can be searched; every node on the path
            // ends up expanded.
            node.Expand();
            for ( int j = 0; j < node.Nodes.Count; j++ )
            {
                if ( string.Compare(subId, node.Nodes[j].Name, true) == 0 )
                {
                    return FindNode(oid, subId, node.Nodes[j]);
                }
            }

            // A path that breaks off yields null rather than the deepest match found, so the
            // caller falls back to the root.
            return null;

        }

        private AutoCompleteStringCollection GetAutoCompleteSource(string oid)
        {
            AutoCompleteStringCollection autoCompleteStringCollection = new AutoCompleteStringCollection();

            try
            {
                if ( string.IsNullOrEmpty(oid) )
                {
                    // With no prefix the only suggestion is the root OID.
                    autoCompleteStringCollection.Add(snmpOid.Oid);
                }
                else
                {
                    SnmpOid theSnmpOid = snmpOid.LookupOid(oid);
                    if ( theSnmpOid != null )
                    {
                        // Only the direct children of the looked-up OID are offered, one level at
                        // a time.
                        for ( int i = 0; i < theSnmpOid.SubItems.Count; i++ )
                        {
                            autoCompleteStringCollection.Add(theSnmpOid.SubItems[i].Oid);
                        }
                    }
                }
            }
            catch
                (Exception e)
            {
                // On failure the collection built so far is still returned, possibly empty.
                LANDETROLog.LogError("Exception: {0}", e.Message);
            }

            return autoCompleteStringCollection;
        }

        private void UpdateAutoCompleteSource()
        {
            try
            {
                // Text without a dot suggests the tree's root OID; otherwise suggestions are the
                // children of the part before the last dot, e.g. "1.3.6" gives the children of
                // "1.3".
                string oid = toolStripTextBoxLookFor.Text.Contains(".") ? toolStripTextBoxLookFor.Text : "";
                if ( !string.IsNullOrEmpty(oid) )
                {
                    // A trailing dot also works: "1.3." becomes "1.3" and suggests its children.
                    oid = oid.Substring(0, oid.LastIndexOf("."));
                }

                toolStripTextBoxLookFor.AutoCompleteCustomSource = GetAutoCompleteSource(oid);
            }
            catch
                (Exception e)
            {
                LANDETROLog.LogError("Exception: {0}", e.Message);
            }

        }

        private void SaveFilterLine()
        {
            // Requires a selected node; btnOk_Click checks this before calling.
            SnmpOid snmpOid = treeView.SelectedNode.Tag as SnmpOid;
            FilterLine.FieldName = snmpOid.Name;
            FilterLine.ExtendedFieldName = snmpOid.Oid;
            // Every trap condition is stored against the same data column; the OID distinguishes
            // the field.
            FilterLine.SqlFieldName = trapDataFieldName;
            FilterLine.FieldOperator = Operator;
            FilterLine.FieldType = FieldType.SnmpTrap;
            FilterLine.Value = Value;
            // The display value is the raw typed text, not a formatted form.
            FilterLine.DisplayValue = Value;
            FilterLine.IsExtended = true;
            FilterLine.NotOperator = negateCondition;
        }

        #region Event Handlers
        private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // A node whose only child is the placeholder has not been filled yet, so its children
            // are loaded once, on first expansion.
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text == dummyTreeNodeString)
            {
                // Suppresses repainting while the nested expansions from AddNode add several
                // levels of nodes.
                treeView.BeginUpdate();
                e.Node.Nodes.Clear();
                SnmpOid snmpOid = e.Node.Tag as SnmpOid;
                // Each child is added with its own placeholder, so deeper levels stay unloaded
                // until expanded.
                for (int i = 0; i < snmpOid.SubItems.Count; i++)
                {
                    AddNode(snmpOid.SubItems[i], e.Node);
                }
                treeView.EndUpdate();
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Writing the search text raises TextChanged, which may rebuild the autocomplete
            // suggestions for this OID.
            toolStripTextBoxLookFor.Text = (e.Node.Tag as SnmpOid).Oid;
            // Any typed value is cleared whenever a different OID is selected.
            multipleControl.Value = null;
        }

        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            // The numeric-keypad * key would expand every subtree and so load the whole OID tree
            // node by node.
            if ( e.KeyCode == Keys.Multiply )
            {
                e.Handled = true;
            }
        }


        private void backgroundWorkerBuildTree_DoWork(object sender, DoWorkEventArgs e)
        {
            // The detached root travels to the UI thread through e.Result.
            e.Result = BuildTree();
        }

        private void backgroundWorkerBuildTree_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                TreeNode root = e.Result as TreeNode;

                // Hidden before the tree is filled, so the label never covers the loaded nodes.
                lblLoading.Hide();
                treeView.BeginUpdate();
                treeView.Nodes.Clear();
                // BuildTree adds exactly one node under a temporary root, and only that node is
                // moved into the view. A failed build surfaces here and is logged.
                treeView.Nodes.Add(root.Nodes[0]);
                // Under Mono, Expand on a node outside a tree raises no BeforeExpand, so the root
                // shows its placeholder: expanding it again in the tree fills the first levels.
                treeView.Nodes[0].Collapse();
                treeView.Nodes[0].Expand();
                treeView.EndUpdate();
                // Runs only after the tree is in place, so the stored OID can be found and
                // selected.
                Initialize();
                // Replaces any source built by the selection's TextChanged, leaving the root OID
                // as the only suggestion.
                toolStripTextBoxLookFor.AutoCompleteCustomSource = GetAutoCompleteSource("");
            }
            catch
                (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            


        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // OK closes the dialog only with a node selected and a non-empty value; otherwise
            // focus moves to the value box.
            if (treeView.SelectedNode != null &&
               multipleControl.Value != null && multipleControl.Value.Length > 0)
            {
                SaveFilterLine();
                // Setting DialogResult closes the modal dialog.
                DialogResult = DialogResult.OK;
            }
            else
            {
                multipleControl.Focus();
            }
        }

        private void lblLookupOID_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The find bar starts hidden; each click toggles it.
            toolStripFind.Visible = !toolStripFind.Visible;
            if ( toolStripFind.Visible )
            {
                toolStripTextBoxLookFor.Focus();
            }
        }

        private void toolStripButtonClose_Click(object sender, EventArgs e)
        {
            toolStripFind.Visible = false;
        }

        private void toolStripTextBoxLookFor_TextChanged(object sender, EventArgs e)
        {
            // Throttles rebuilding the suggestions to once per timer period, which is 100 ms
            // because no interval is set; timer_Tick reopens the gate.
            if ( !this.timer.Enabled )
            {
                UpdateAutoCompleteSource();
                this.timer.Enabled = true;
            }
        }

        private void toolStripButtonFind_Click(object sender, EventArgs e)
        {
            // The typed text must be a full OID; partial or unknown text shows the not-found
            // message and selects the root.
            SelectTreeNode(toolStripTextBoxLookFor.Text, true);
        }

        private void toolStripTextBoxLookFor_Enter(object sender, EventArgs e)
        {
            // Cleared so Return in the search box runs Find instead of accepting the dialog;
            // restored on Leave.
            AcceptButton = null;
        }

        private void toolStripTextBoxLookFor_Leave(object sender, EventArgs e)
        {
            AcceptButton = btnOk;
        }

        private void toolStripTextBoxLookFor_KeyDown(object sender, KeyEventArgs e)
        {
            if ( e.KeyCode == Keys.Return )
            {
                // Return triggers the same search as the Find button.
                toolStripButtonFind_Click(sender, e);
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Reopens the throttle gate, so the next keystroke rebuilds the suggestions.
            this.timer.Enabled = false;
        }
        #endregion


        #region Windows Form generated code
        
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            // Standard component disposal; the timer and image list belong to components.
            base.Dispose( disposing );
        }
	
        /// <summary>
        /// Designer layout: wires the tree, find bar, worker, timer and OK handlers used above; the
        /// timer is given no interval here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSNMPTrapsFilterCondition));
            this.multipleControl = new CommonUtils.MultipleControl();
            this.lblFieldValue = new System.Windows.Forms.Label();
            this.cbFieldOperator = new System.Windows.Forms.ComboBox();
            this.lblFieldOperator = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.columnHeaderObjectName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderObjectId = new System.Windows.Forms.ColumnHeader();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorkerBuildTree = new System.ComponentModel.BackgroundWorker();
            this.lblLoading = new System.Windows.Forms.Label();
            this.lblLookupOID = new System.Windows.Forms.LinkLabel();
            this.panelFill = new System.Windows.Forms.Panel();
            this.toolStripFind = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelPlaceHolder = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelLookFor = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxLookFor = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClose = new System.Windows.Forms.ToolStripButton();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panelFill.SuspendLayout();
            this.toolStripFind.SuspendLayout();
            this.SuspendLayout();
            // 
            // multipleControl
            // 
            this.multipleControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.multipleControl.Location = new System.Drawing.Point(12, 236);
            this.multipleControl.Name = "multipleControl";
            this.multipleControl.SelectedControl = CommonUtils.ControlType.TextBox;
            this.multipleControl.SelectedIndex = -1;
            this.multipleControl.Size = new System.Drawing.Size(348, 21);
            this.multipleControl.TabIndex = 14;
            this.multipleControl.Value = "";
            // 
            // lblFieldValue
            // 
            this.lblFieldValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFieldValue.AutoSize = true;
            this.lblFieldValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFieldValue.Location = new System.Drawing.Point(9, 220);
            this.lblFieldValue.Name = "lblFieldValue";
            this.lblFieldValue.Size = new System.Drawing.Size(86, 13);
            this.lblFieldValue.TabIndex = 13;
            this.lblFieldValue.Text = "Enter field &value:";
            // 
            // cbFieldOperator
            // 
            this.cbFieldOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFieldOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFieldOperator.FormattingEnabled = true;
            this.cbFieldOperator.Items.AddRange(new object[] {
            "Equal",
            "Contains",
            "Like"});
            this.cbFieldOperator.Location = new System.Drawing.Point(12, 185);
            this.cbFieldOperator.Name = "cbFieldOperator";
            this.cbFieldOperator.Size = new System.Drawing.Size(348, 21);
            this.cbFieldOperator.TabIndex = 12;
            // 
            // lblFieldOperator
            // 
            this.lblFieldOperator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFieldOperator.AutoSize = true;
            this.lblFieldOperator.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFieldOperator.Location = new System.Drawing.Point(9, 169);
            this.lblFieldOperator.Name = "lblFieldOperator";
            this.lblFieldOperator.Size = new System.Drawing.Size(104, 13);
            this.lblFieldOperator.TabIndex = 11;
            this.lblFieldOperator.Text = "&Select field operator:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(9, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Select field &name:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(285, 278);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(204, 278);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 15;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // columnHeaderObjectName
            // 
            this.columnHeaderObjectName.Text = "Object Name";
            this.columnHeaderObjectName.Width = 148;
            // 
            // columnHeaderObjectId
            // 
            this.columnHeaderObjectId.Text = "Object ID";
            this.columnHeaderObjectId.Width = 168;
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.Location = new System.Drawing.Point(12, 35);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(348, 116);
            this.treeView.TabIndex = 18;
            this.treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeExpand);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "folder16.ico");
            this.imageList.Images.SetKeyName(1, "Template.ico");
            // 
            // backgroundWorkerBuildTree
            // 
            this.backgroundWorkerBuildTree.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerBuildTree_DoWork);
            this.backgroundWorkerBuildTree.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerBuildTree_RunWorkerCompleted);
            // 
            // lblLoading
            // 
            this.lblLoading.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoading.BackColor = System.Drawing.Color.White;
            this.lblLoading.Location = new System.Drawing.Point(35, 40);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(291, 26);
            this.lblLoading.TabIndex = 19;
            this.lblLoading.Text = "Loading...";
            this.lblLoading.Visible = false;
            // 
            // lblLookupOID
            // 
            this.lblLookupOID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLookupOID.AutoSize = true;
            this.lblLookupOID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLookupOID.Location = new System.Drawing.Point(261, 154);
            this.lblLookupOID.Name = "lblLookupOID";
            this.lblLookupOID.Size = new System.Drawing.Size(99, 13);
            this.lblLookupOID.TabIndex = 20;
            this.lblLookupOID.TabStop = true;
            this.lblLookupOID.Text = "Lookup SNMP OID";
            this.lblLookupOID.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLookupOID_LinkClicked);
            // 
            // panelFill
            // 
            this.panelFill.Controls.Add(this.lblLookupOID);
            this.panelFill.Controls.Add(this.btnOk);
            this.panelFill.Controls.Add(this.lblLoading);
            this.panelFill.Controls.Add(this.btnCancel);
            this.panelFill.Controls.Add(this.treeView);
            this.panelFill.Controls.Add(this.label1);
            this.panelFill.Controls.Add(this.multipleControl);
            this.panelFill.Controls.Add(this.lblFieldOperator);
            this.panelFill.Controls.Add(this.lblFieldValue);
            this.panelFill.Controls.Add(this.cbFieldOperator);
            this.panelFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFill.Location = new System.Drawing.Point(0, 0);
            this.panelFill.Name = "panelFill";
            this.panelFill.Size = new System.Drawing.Size(369, 313);
            this.panelFill.TabIndex = 21;
            // 
            // toolStripFind
            // 
            this.toolStripFind.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripFind.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelPlaceHolder,
            this.toolStripLabelLookFor,
            this.toolStripTextBoxLookFor,
            this.toolStripButtonFind,
            this.toolStripButtonClose});
            this.toolStripFind.Location = new System.Drawing.Point(0, 0);
            this.toolStripFind.Name = "toolStripFind";
            this.toolStripFind.Size = new System.Drawing.Size(369, 25);
            this.toolStripFind.TabIndex = 21;
            this.toolStripFind.Text = "toolStrip1";
            this.toolStripFind.Visible = false;
            // 
            // toolStripLabelPlaceHolder
            // 
            this.toolStripLabelPlaceHolder.Name = "toolStripLabelPlaceHolder";
            this.toolStripLabelPlaceHolder.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabelPlaceHolder.Text = " ";
            // 
            // toolStripLabelLookFor
            // 
            this.toolStripLabelLookFor.Name = "toolStripLabelLookFor";
            this.toolStripLabelLookFor.Size = new System.Drawing.Size(52, 22);
            this.toolStripLabelLookFor.Text = "Look For:";
            // 
            // toolStripTextBoxLookFor
            // 
            this.toolStripTextBoxLookFor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.toolStripTextBoxLookFor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.toolStripTextBoxLookFor.Name = "toolStripTextBoxLookFor";
            this.toolStripTextBoxLookFor.Size = new System.Drawing.Size(150, 25);
            this.toolStripTextBoxLookFor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxLookFor_KeyDown);
            this.toolStripTextBoxLookFor.Enter += new System.EventHandler(this.toolStripTextBoxLookFor_Enter);
            this.toolStripTextBoxLookFor.Leave += new System.EventHandler(this.toolStripTextBoxLookFor_Leave);
            this.toolStripTextBoxLookFor.TextChanged += new System.EventHandler(this.toolStripTextBoxLookFor_TextChanged);
            // 
            // toolStripButtonFind
            // 
            this.toolStripButtonFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonFind.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFind.Image")));
            this.toolStripButtonFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFind.Name = "toolStripButtonFind";
            this.toolStripButtonFind.Size = new System.Drawing.Size(31, 22);
            this.toolStripButtonFind.Text = "&Find";
            this.toolStripButtonFind.Click += new System.EventHandler(this.toolStripButtonFind_Click);
            // 
            // toolStripButtonClose
            // 
            this.toolStripButtonClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClose.Image = global::ScanningProfiles.Properties.Resources.Close1;
            this.toolStripButtonClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClose.Name = "toolStripButtonClose";
            this.toolStripButtonClose.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonClose.Text = "&Close";
            this.toolStripButtonClose.Click += new System.EventHandler(this.toolStripButtonClose_Click);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // DSNMPTrapsFilterCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(369, 313);
            this.Controls.Add(this.panelFill);
            this.Controls.Add(this.toolStripFind);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(800, 600);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(377, 347);
            this.Name = "DSNMPTrapsFilterCondition";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Filter Restriction";
            this.Load += new System.EventHandler(this.DSNMPTrapsFilterCondition_Load);
            this.panelFill.ResumeLayout(false);
            this.panelFill.PerformLayout();
            this.toolStripFind.ResumeLayout(false);
            this.toolStripFind.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private System.ComponentModel.IContainer components;
        private CommonUtils.MultipleControl multipleControl;
        private System.Windows.Forms.Label lblFieldValue;
        private System.Windows.Forms.ComboBox cbFieldOperator;
        private System.Windows.Forms.Label lblFieldOperator;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ColumnHeader columnHeaderObjectName;
        private System.Windows.Forms.ColumnHeader columnHeaderObjectId;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.ImageList imageList;
        private System.ComponentModel.BackgroundWorker backgroundWorkerBuildTree;
        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.LinkLabel lblLookupOID;
        private System.Windows.Forms.Panel panelFill;
        private System.Windows.Forms.ToolStrip toolStripFind;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPlaceHolder;
        private System.Windows.Forms.ToolStripLabel toolStripLabelLookFor;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxLookFor;
        private System.Windows.Forms.ToolStripButton toolStripButtonFind;
        private System.Windows.Forms.ToolStripButton toolStripButtonClose;
        /// <summary>
        /// Throttle gate for autocomplete rebuilds: TextChanged enables it and its first Tick
        /// disables it.
        /// </summary>
        private System.Windows.Forms.Timer timer;
	}
}
