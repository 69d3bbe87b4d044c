/*
 * Edits the ordered condition lines of a W3C log job filter on a property page. Load copies the
 * filter's lines into the private filterLines list, and a virtual-mode list view draws each row
 * from that list on request. The add, edit, remove, link-operator and bracket commands all change
 * that list and set IsDirty; buttons, context menu items and keyboard shortcuts call the same
 * handlers. The ValidateData handler rejects unbalanced brackets, and the SaveData handler writes
 * the list back into JobFilter.Filter as a rule.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.PropertyPage;
using selmcrmi.DbStructure;
using selmcrmi.ImportExportSettings;
using ScanningProfiles;
using EnterpriseMaintenance;
using selmcrmi.FiltersSettings;
using CalvaTro.UI.ToolStrips;

namespace EnterpriseMaintenance
{
    /// <summary>
    /// Summary description for DW3CFilterProperties.
    /// </summary>
    public class DW3CFilterProperties : PropertyPageBase
	{
        private System.Windows.Forms.TabPage tabPageFilter;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListView lvRestrictions;
        private System.Windows.Forms.ColumnHeader columnHeaderFieldName;
        private System.Windows.Forms.ColumnHeader columnHeaderOperator;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;
        private System.Windows.Forms.ColumnHeader columnHeaderOp;
        private System.Windows.Forms.Label label43;
        private PropertyPageHeader propertyPageHeader4;
        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem setOpToolStripMenuItem;
        private ToolStripMenuItem aNDToolStripMenuItem;
        private ToolStripMenuItem oRToolStripMenuItem;
        private ToolStripMenuItem bracketsToolStripMenuItem;
        private ToolStripMenuItem mnuBracketAddLeft;
        private ToolStripMenuItem mnuBracketRemoveLeft;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem mnuBracketAddRight;
        private ToolStripMenuItem mnuBracketRemoveRight;

        /// <summary>
        /// Caps the opening and the closing brackets on a single line. The bracket add commands and
        /// the context menu checks both compare against it, so a line shows at most "((" before its
        /// field and "))" after its value.
        /// </summary>
        private int maxBracketsNumber = 2;

		public DW3CFilterProperties()
		{
            InitializeComponent();
            contextMenuStrip.Renderer = new ContextMenuStripRenderer();
            // Created in the constructor so that it already exists when Load and
            // RetrieveVirtualItem read it.
            filterLines = new List<FilterLine>();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterpriseMaintenance.DW3CFilterProperties));
            this.tabPageFilter = new System.Windows.Forms.TabPage();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lvRestrictions = new System.Windows.Forms.ListView();
            this.columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOperator = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOp = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.setOpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aNDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bracketsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBracketAddLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBracketRemoveLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuBracketAddRight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBracketRemoveRight = new System.Windows.Forms.ToolStripMenuItem();
            this.label43 = new System.Windows.Forms.Label();
            this.propertyPageHeader4 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabProperties.SuspendLayout();
            this.tabPageFilter.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageFilter);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // tabPageFilter
            // 
            this.tabPageFilter.Controls.Add(this.btnRemove);
            this.tabPageFilter.Controls.Add(this.btnEdit);
            this.tabPageFilter.Controls.Add(this.btnAdd);
            this.tabPageFilter.Controls.Add(this.lvRestrictions);
            this.tabPageFilter.Controls.Add(this.label43);
            this.tabPageFilter.Controls.Add(this.propertyPageHeader4);
            resources.ApplyResources(this.tabPageFilter, "tabPageFilter");
            this.tabPageFilter.Name = "tabPageFilter";
            this.tabPageFilter.UseVisualStyleBackColor = true;
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lvRestrictions
            // 
            this.lvRestrictions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFieldName,
            this.columnHeaderOperator,
            this.columnHeaderValue,
            this.columnHeaderOp});
            this.lvRestrictions.ContextMenuStrip = this.contextMenuStrip;
            this.lvRestrictions.FullRowSelect = true;
            this.lvRestrictions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvRestrictions.HideSelection = false;
            resources.ApplyResources(this.lvRestrictions, "lvRestrictions");
            this.lvRestrictions.Name = "lvRestrictions";
            this.lvRestrictions.UseCompatibleStateImageBehavior = false;
            this.lvRestrictions.View = System.Windows.Forms.View.Details;
            this.lvRestrictions.VirtualMode = true;
            this.lvRestrictions.DoubleClick += new System.EventHandler(this.lvRestrictions_DoubleClick);
            this.lvRestrictions.SelectedIndexChanged += new System.EventHandler(this.lvRestrictions_SelectedIndexChanged);
            this.lvRestrictions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvRestrictions_KeyDown);
            this.lvRestrictions.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvRestrictions_RetrieveVirtualItem);
            // 
            // columnHeaderFieldName
            // 
            resources.ApplyResources(this.columnHeaderFieldName, "columnHeaderFieldName");
            // 
            // columnHeaderOperator
            // 
            resources.ApplyResources(this.columnHeaderOperator, "columnHeaderOperator");
            // 
            // columnHeaderValue
            // 
            resources.ApplyResources(this.columnHeaderValue, "columnHeaderValue");
            // 
            // columnHeaderOp
            // 
            resources.ApplyResources(this.columnHeaderOp, "columnHeaderOp");
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.editToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.toolStripMenuItem1,
            this.setOpToolStripMenuItem,
            this.bracketsToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // setOpToolStripMenuItem
            // 
            this.setOpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aNDToolStripMenuItem,
            this.oRToolStripMenuItem});
            this.setOpToolStripMenuItem.Name = "setOpToolStripMenuItem";
            resources.ApplyResources(this.setOpToolStripMenuItem, "setOpToolStripMenuItem");
            // 
            // aNDToolStripMenuItem
            // 
            this.aNDToolStripMenuItem.Name = "aNDToolStripMenuItem";
            resources.ApplyResources(this.aNDToolStripMenuItem, "aNDToolStripMenuItem");
            this.aNDToolStripMenuItem.Click += new System.EventHandler(this.aNDToolStripMenuItem_Click);
            // 
            // oRToolStripMenuItem
            // 
            this.oRToolStripMenuItem.Name = "oRToolStripMenuItem";
            resources.ApplyResources(this.oRToolStripMenuItem, "oRToolStripMenuItem");
            this.oRToolStripMenuItem.Click += new System.EventHandler(this.oRToolStripMenuItem_Click);
            // 
            // bracketsToolStripMenuItem
            // 
            this.bracketsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuBracketAddLeft,
            this.mnuBracketRemoveLeft,
            this.toolStripMenuItem2,
            this.mnuBracketAddRight,
            this.mnuBracketRemoveRight});
            this.bracketsToolStripMenuItem.Name = "bracketsToolStripMenuItem";
            resources.ApplyResources(this.bracketsToolStripMenuItem, "bracketsToolStripMenuItem");
            // 
            // mnuBracketAddLeft
            // 
            this.mnuBracketAddLeft.Name = "mnuBracketAddLeft";
            resources.ApplyResources(this.mnuBracketAddLeft, "mnuBracketAddLeft");
            this.mnuBracketAddLeft.Click += new System.EventHandler(this.mnuBracketAddLeft_Click);
            // 
            // mnuBracketRemoveLeft
            // 
            this.mnuBracketRemoveLeft.Name = "mnuBracketRemoveLeft";
            resources.ApplyResources(this.mnuBracketRemoveLeft, "mnuBracketRemoveLeft");
            this.mnuBracketRemoveLeft.Click += new System.EventHandler(this.mnuBracketRemoveLeft_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // mnuBracketAddRight
            // 
            this.mnuBracketAddRight.Name = "mnuBracketAddRight";
            resources.ApplyResources(this.mnuBracketAddRight, "mnuBracketAddRight");
            this.mnuBracketAddRight.Click += new System.EventHandler(this.mnuBracketAddRight_Click);
            // 
            // mnuBracketRemoveRight
            // 
            this.mnuBracketRemoveRight.Name = "mnuBracketRemoveRight";
            resources.ApplyResources(this.mnuBracketRemoveRight, "mnuBracketRemoveRight");
            this.mnuBracketRemoveRight.Click += new System.EventHandler(this.mnuBracketRemoveRight_Click);
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // propertyPageHeader4
            // 
            resources.ApplyResources(this.propertyPageHeader4, "propertyPageHeader4");
            this.propertyPageHeader4.Image = ((System.Drawing.Image)(resources.GetObject("propertyPageHeader4.Image")));
            ((System.Windows.Forms.Control)(this.propertyPageHeader4)).Name = "propertyPageHeader4";
            ((System.Windows.Forms.Control)(this.propertyPageHeader4)).TabStop = false;
            // 
            // DW3CFilterProperties
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Name = "DW3CFilterProperties";
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DW3CFilterProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DW3CFilterProperties_ValidateData);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.tabProperties, 0);
            this.Load += new System.EventHandler(this.DW3CFilterProperties_Load);
            this.tabProperties.ResumeLayout(false);
            this.tabPageFilter.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Filters management

        /// <summary>
        /// Working copy of the condition lines in display order: list view row i is filterLines[i].
        /// Page edits change this list, and JobFilter gets it only in SaveConditionsPage.
        /// </summary>
        private List<FilterLine> filterLines;

        public JobFilter JobFilter
        {
            get 
            {
                // With no data object set, the getter creates a JobFilter and adds the Id of the
                // first W3C log table, so later reads return that same object.
                if (DataObject == null)
                {
                    DataObject = new JobFilter();
                    DbStructureInfo info = new DbStructureInfo();
                    ArrayList logInfoList = info.GetLogTablesInfo(LogType.W3C);
                    (DataObject as JobFilter).Logs.Add(((LogTableInfo)logInfoList[0]).Id);
                }

                return DataObject as JobFilter; 
            }
            set { DataObject = value; }
        }

        private void DW3CFilterProperties_Load(object sender, EventArgs e)
        {
            // Copies the lines, sizes the list and sets the button states, then clears IsDirty so
            // that loading does not count as a user change.
            LoadConditionsPage();
            UpdateFiltersList();
            UpdateConditionsPage();
            IsDirty = false;
        }

        private void LoadConditionsPage()
        {
            // If the filter or its lines are null, the working list stays empty and the page
            // starts with no rows.
            if (JobFilter.Filter != null && JobFilter.Filter.Lines != null)
            {
                filterLines.Clear();
                foreach (FilterLine line in JobFilter.Filter.Lines.Lines)
                    filterLines.Add(line);

                UpdateFiltersList();
            }
        }

        private void DW3CFilterProperties_SaveData(bool isNew, PropertyPageBase sender)
        {
            SaveConditionsPage();
        }

        private void SaveConditionsPage()
        {
            Filter filter = JobFilter.Filter;
            // A filter that already exists is reused and its lines are cleared first, otherwise
            // the page's lines would be appended to the old ones. A new Filter is made when there
            // is none.
            if (filter == null)
            {
                filter = new Filter();
            }
            else
            {
                filter.Lines.Lines.Clear();
            }

            // Only rules are allowed now
            filter.IsRule = true;

            foreach (FilterLine line in filterLines)
                filter.Lines.Add(line);
                 
            // Assigning back matters mainly when a new Filter was created above, since JobFilter
            // does not hold it yet.
            JobFilter.Filter = filter;
        }

        private bool DW3CFilterProperties_ValidateData()
        {
            return ValidateConditionsPage();
        }

        private bool ValidateConditionsPage()
        {
            // A false result here is what blocks the save, after the user has been shown the
            // message.
            if (!ValidateBracketsNumber())
            {
                MsgBox.Show(Properties.Resources.InvalidBrackets, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        private bool ValidateBracketsNumber()
        {
            // Adds each line's opens, then fails as soon as subtracting its closes would go below
            // zero, and fails at the end if opens remain. Example: (2,0),(0,1),(0,1) gives 2, 1, 0
            // and is valid. (1,0),(0,2) gives 1 then -1 and is invalid. An empty list is valid.
            int bracketBalance = 0;

            // Checks that all brackets are balance 
            bool bValid = true;
            foreach (FilterLine line in filterLines)
            {
                bracketBalance += line.OpenBracketsCount;
                if (bracketBalance - line.ClosedBracketsCount < 0)
                {
                    bValid = false;
                    break;
                }

                bracketBalance -= line.ClosedBracketsCount;
            }

            if (bracketBalance > 0)
                bValid = false;

            return bValid;
        }

        private void UpdateConditionsPage()
        {
            // Edit needs exactly one selected row, while remove accepts any number above zero.
            btnEdit.Enabled = (lvRestrictions.SelectedIndices.Count == 1);
            btnRemove.Enabled = lvRestrictions.SelectedIndices.Count > 0;
        }

        private void UpdateFiltersList()
        {
            // In virtual mode the view keeps no items. Setting the size and refreshing makes it
            // fetch rows again through RetrieveVirtualItem.
            lvRestrictions.VirtualListSize = filterLines.Count;
            lvRestrictions.Refresh();
        }

        /// <summary>
        /// Builds a row without adding it anywhere, with four cells matching the column headers.
        /// Example: OpenBracketsCount 2, field F, value V, ClosedBracketsCount 1 gives "(( F" and
        /// "V )".
        /// </summary>
        private ListViewItem AddFilter(FilterLine filter)
        {
            string openBrackets = GetOpenBrackets(filter);
            ListViewItem item = new ListViewItem(openBrackets + filter.FieldName);
            item.SubItems.Add(DW3CRuleProperties.FieldOperatorToString(filter.FieldOperator, filter.NotOperator));
            item.SubItems.Add(filter.DisplayValue + GetCloseBrackets(filter));
            item.SubItems.Add(LinkOpToString(filter.LineLinkOperator));
            item.ImageIndex = 0;

            return item;
        }

        private string GetOpenBrackets(FilterLine filter)
        {
            string brackets = "";
            for (int i = 0; i < filter.OpenBracketsCount; i++)
                brackets += "(";

            if (brackets.Length > 0) brackets += " ";

            return brackets;
        }

        private string GetCloseBrackets(FilterLine filter)
        {
            string brackets = "";
            for (int i = 0; i < filter.ClosedBracketsCount; i++)
                brackets += ")";

            if (brackets.Length > 0) brackets = " " + brackets;

            return brackets;
        }

        internal static string FieldOperatorToString(FieldOperator op, bool not)
        {
            // The not flag affects only Equal and SubString. Greater, Less and UseWildcards ignore
            // it, and any other value falls back to the Equal resource.
            switch (op)
            {
                case FieldOperator.Equal:
                    return not ? Properties.Resources.OperatorNotEqual : Properties.Resources.OperatorEqual;
                case FieldOperator.Greater:
                    return Properties.Resources.GreaterThan;
                case FieldOperator.Less:
                    return Properties.Resources.LessThan;
                case FieldOperator.SubString:
                    return not ? Properties.Resources.OperatorNotContains : Properties.Resources.OperatorContains;
                case FieldOperator.UseWildcards:
                    return Properties.Resources.OperatorLike;
            }

            return Properties.Resources.Equal;
        }

        internal static string LinkOpToString(LineLinkOperator op)
        {
            // Any value other than Or is shown as "AND".
            switch (op)
            {
                case LineLinkOperator.And:
                    return "AND";
                case LineLinkOperator.Or:
                    return "OR";
            }

            return "AND";
        }
        #endregion

        private void btnAdd_Click(object sender, EventArgs e)
        {
            DFilterCondition dlg = new DFilterCondition(LogType.W3C);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The new line goes at the end. UpdateFiltersList runs before the selection is
                // set, so VirtualListSize - 1 is already the new last row.
                filterLines.Add(dlg.FilterLine);
                IsDirty = true;
                UpdateFiltersList();
                lvRestrictions.SelectedIndices.Clear();
                lvRestrictions.SelectedIndices.Add(lvRestrictions.VirtualListSize - 1);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                DFilterCondition dlg = new DFilterCondition(LogType.W3C);
                // Only the first selected row is edited. The dialog gets the existing FilterLine
                // object, and on OK the list is only redrawn, not reassigned.
                dlg.FilterLine = filterLines[lvRestrictions.SelectedIndices[0]];
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    IsDirty = true;
                    UpdateFiltersList();
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Walks the selection from its end. When the indices are in ascending order, removing
            // a later row then never shifts a row still to be removed; for example, selection
            // {1,3} removes 3 and then 1.
            for (int i = lvRestrictions.SelectedIndices.Count - 1; i >= 0; --i)
            {
                int index = lvRestrictions.SelectedIndices[i];
                filterLines.RemoveAt(index);
            }
            IsDirty = true;
            UpdateFiltersList();
            // Refreshes the button states because the removed rows are no longer selectable.
            UpdateConditionsPage();
        }

        private void lvRestrictions_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateConditionsPage();
        }

        private void lvRestrictions_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = AddFilter(filterLines[e.ItemIndex]);
            // The last row's link operator cell is left empty, because no later line follows it.
            if (e.ItemIndex == lvRestrictions.VirtualListSize - 1)
            {
                e.Item.SubItems[3].Text = "";
            }
        }

        private void lvRestrictions_DoubleClick(object sender, EventArgs e)
        {
            // Editing on double-click requires a single selection, matching the rule for the Edit
            // button.
            if (lvRestrictions.SelectedIndices.Count == 1)
                btnEdit_Click(sender, e);
        }

        private void lvRestrictions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (lvRestrictions.SelectedIndices.Count > 0)
                    btnRemove_Click(sender, e);
            }

            // Shift with 9 or 0 removes a left or right bracket, and Ctrl with 9 or 0 adds one.
            // The handlers ignore sender and args, so nulls are passed.
            if (e.KeyCode == Keys.D9 && e.Shift)
            {
                mnuBracketRemoveLeft_Click(null, null);
            }

            if (e.KeyCode == Keys.D0 && e.Shift)
            {
                mnuBracketRemoveRight_Click(null, null);
            }

            if (e.KeyCode == Keys.D9 && e.Control)
            {
                mnuBracketAddLeft_Click(null, null);
            }

            if (e.KeyCode == Keys.D0 && e.Control)
            {
                mnuBracketAddRight_Click(null, null);
            }
        }

        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu items copy the buttons' enabled states at the moment the menu opens.
            addToolStripMenuItem.Enabled = btnAdd.Enabled;
            editToolStripMenuItem.Enabled = btnEdit.Enabled;
            removeToolStripMenuItem.Enabled = btnRemove.Enabled;
            setOpToolStripMenuItem.Enabled = lvRestrictions.SelectedIndices.Count > 0;

            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                bracketsToolStripMenuItem.Enabled = true;
                // Bracket items follow the first selected line's counts, compared against 0 and
                // maxBracketsNumber. With no selection only the parent submenu is disabled, and
                // the child items keep their last states.
                mnuBracketAddLeft.Enabled = (filter.OpenBracketsCount < maxBracketsNumber);
                mnuBracketAddRight.Enabled = (filter.ClosedBracketsCount < maxBracketsNumber);
                mnuBracketRemoveLeft.Enabled = (filter.OpenBracketsCount > 0);
                mnuBracketRemoveRight.Enabled = (filter.ClosedBracketsCount > 0);
            }
            else
            {
                bracketsToolStripMenuItem.Enabled = false;
            }
        }

        private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sets the operator on every selected line. IsDirty changes only when at least one row
            // is selected.
            foreach (int index in lvRestrictions.SelectedIndices)
            {
                filterLines[index].LineLinkOperator = LineLinkOperator.And;
                IsDirty = true;
            }

            UpdateFiltersList();
        }

        private void oRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (int index in lvRestrictions.SelectedIndices)
            {
                filterLines[index].LineLinkOperator = LineLinkOperator.Or;
                IsDirty = true;
            }
            
            UpdateFiltersList();
        }

        private void mnuBracketAddLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                // Bracket commands act on the first selected line only. Refresh is enough because
                // the row count is unchanged and rows are re-read on demand.
                if (filter.OpenBracketsCount < maxBracketsNumber)
                {
                    filter.OpenBracketsCount++;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        private void mnuBracketRemoveLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                // The check keeps the count from going below zero, since the Shift+9 shortcut
                // reaches this handler even when the menu item is disabled.
                if (filter.OpenBracketsCount > 0)
                {
                    filter.OpenBracketsCount--;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        private void mnuBracketAddRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                // Rechecks the cap here because the Ctrl+0 shortcut calls this handler without the
                // menu's enabled check.
                if (filter.ClosedBracketsCount < maxBracketsNumber)
                {
                    filter.ClosedBracketsCount++;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        private void mnuBracketRemoveRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                // As with the left brackets, this stops a shortcut from taking ClosedBracketsCount
                // below zero.
                if (filter.ClosedBracketsCount > 0)
                {
                    filter.ClosedBracketsCount--;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }
    }
}
