/*
 * Builds a rule of type SNMPTrap through a wizard with an added conditions page, where the user
 * edits an ordered list of filter lines. The lines live only in filterLines. The list view runs in
 * virtual mode and reads them through RetrieveVirtualItem, so every change is followed by
 * UpdateFiltersList or a Refresh. Buttons, a context menu and keyboard shortcuts all route to the
 * same handlers, which change link operators and bracket counts in place on the stored FilterLine
 * objects. Leaving the page with Next runs the validation, and Save copies the lines into the
 * rule's Filter unless the rule is read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.Wizard;
using CalvaTro.UI.ToolStrips;
using ScanningProfiles.Dialogs;
using ScanningProfiles.Properties;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;
using selmcrmi.RulesSettings;

namespace ScanningProfiles.Wizards
{
    public class NewSNMPTrapsRuleWizard : NewRuleWizardBase
    {
        #region Private variables
        /// <summary>
        /// Row i of lvRestrictions always displays filterLines[i]. On save, these same objects are
        /// added to the rule's filter, so edits made through dialogs or menus reach the rule
        /// without any copying step here.
        /// </summary>
        private List<FilterLine> filterLines;
        private IContainer components;
        private ImageList imageList;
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
        private WizardPage wizardPageConditions;
        private Button btnRemove;
        private Button btnEdit;
        private Button btnAdd;
        private ListView lvRestrictions;
        private ColumnHeader columnHeaderFieldName;
        private ColumnHeader columnHeaderOperator;
        private ColumnHeader columnHeaderValue;
        private ColumnHeader columnHeaderOp;
        private Label label43;
        private Header header2;
        /// <summary>
        /// The upper limit on opening brackets, and separately on closing brackets, for a single
        /// line.
        /// </summary>
        private int maxBracketsNumber = 2;
        #endregion

        /// <summary>
        /// InitializeComponent must run first, because the renderer assignment uses
        /// contextMenuStrip, which it creates.
        /// </summary>
        public NewSNMPTrapsRuleWizard()
        {
            InitializeComponent();
            this.contextMenuStrip.Renderer = new ContextMenuStripRenderer();

            filterLines = new List<FilterLine>();

            RuleLogType = RuleType.SNMPTrap;
        }

        #region Ovverride methods
        protected override void Save()
        {
            base.Save();
            // A read-only rule keeps its stored conditions untouched.
            if (!IsReadOnly)
            {
                this.SaveConditionsPage();
            }
        }

        private void SaveConditionsPage()
        {
            // Reuses the rule's existing filter if there is one. Its lines are cleared and
            // refilled, so the saved lines always match this page exactly.
            Filter filter = this.Rule.Filter ?? new Filter();

            // The rule flag is set on every save, including when an existing filter is reused.
            filter.IsRule = true;
            filter.Lines.Lines.Clear();
            foreach (FilterLine line in filterLines)
                filter.Lines.Add(line);

            // This assignment is needed when a new Filter was created above; for an existing
            // filter it stores the same object again.
            Rule.Filter = filter;
        }

        protected override void SaveGeneral()
        {
            base.SaveGeneral();

            // This runs after the base call, so SNMPTrap is the type left on the rule whatever the
            // base method wrote.
            Rule.Type = RuleType.SNMPTrap;
        }
        #endregion

        #region page 'Conditions' reaction methods

        /// <summary>
        /// Called from wizardPageConditions_CloseFromNext. A false result keeps the wizard on this
        /// page.
        /// </summary>
        private bool ValidateConditionsPage()
        {
            // An empty condition list is allowed only if the user confirms the warning. Answering
            // No keeps the user on the page with focus on Add.
            if (filterLines.Count == 0 && MsgBox.Show(Resources.NoSNMPTrapsFiltersConfigured, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                btnAdd.Focus();
                return false;
            }

            // This check also runs on an empty list, which passes trivially because the depth
            // stays at zero.
            if (!ValidateBracketsNumber())
            {
                MsgBox.Show(Resources.InvalidBrackets, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps a running depth of open brackets in list order. A line's opening brackets are
        /// counted before its closing ones, so a single line with one of each, "(a)", passes. The
        /// check fails if the depth ever goes below zero or is not zero at the end. Example: lines
        /// with (open 1, close 0) then (0, 1) pass; (0, 1) then (1, 0) fail at the first line.
        /// </summary>
        private bool ValidateBracketsNumber()
        {
            int brakets = 0;

            bool ret = true;
            foreach (FilterLine line in filterLines)
            {
                brakets += line.OpenBracketsCount;
                if (brakets - line.ClosedBracketsCount < 0)
                {
                    ret = false;
                    break;
                }
                brakets -= line.ClosedBracketsCount;
            }

            // Opening brackets that are never closed leave a positive depth. For example, a single
            // line with open 2 and close 1 ends at depth 1 and fails.
            if (brakets > 0)
                ret = false;

            return ret;
        }

        private void UpdateConditionsPage()
        {
            // Edit works on a single line only, while Remove accepts several selected lines.
            btnEdit.Enabled = lvRestrictions.SelectedIndices.Count == 1;
            btnRemove.Enabled = lvRestrictions.SelectedIndices.Count > 0;
        }

        private void UpdateFiltersList()
        {
            // The list view runs in virtual mode and holds no items of its own. It must be resized
            // after every change to filterLines, or RetrieveVirtualItem may ask for indices that
            // no longer exist.
            lvRestrictions.VirtualListSize = filterLines.Count;
            lvRestrictions.Refresh();
        }

        /// <summary>
        /// Builds a fresh display row for one filter line and leaves filterLines unchanged. The
        /// four cells match the four column headers in order. For example, a line with one opening
        /// bracket on field F and one closing bracket on value V shows "( F" and "V )".
        /// </summary>
        private ListViewItem AddFilter(FilterLine filter)
        {
            // New filter
            ListViewItem ret = new ListViewItem(GetOpenBrackets(filter) + filter.FieldName);
            ret.SubItems.Add(DSQLRuleProperties.FieldOperatorToString(filter.FieldOperator, filter.NotOperator));
            ret.SubItems.Add(filter.DisplayValue + GetCloseBrackets(filter));
            ret.SubItems.Add(LinkOpToString(filter.LineLinkOperator));
            // Index 0 is the only image loaded into imageList, under the key rule.ico.
            ret.ImageIndex = 0; // Icon

            return ret;
        }

        private string LinkOpToString(LineLinkOperator op)
        {
            switch (op)
            {
                case LineLinkOperator.And: return "AND";
                case LineLinkOperator.Or: return "OR";
                // Any value other than Or is shown as AND.
                default: return "AND";
            }
        }

        /// <summary>
        /// Builds the prefix for the field column, for example a count of 2 gives "(( ". A count of
        /// zero gives an empty string with no space.
        /// </summary>
        private string GetOpenBrackets(FilterLine filter)
        {
            string ret = "";
            for (int i = 0; i < filter.OpenBracketsCount; i++)
                ret += "(";
            if (ret.Length > 0)
                ret += " ";

            return ret;
        }

        /// <summary>
        /// Builds the suffix for the value column, for example a count of 2 gives " ))".
        /// </summary>
        private string GetCloseBrackets(FilterLine filter)
        {
            string ret = "";
            for (int i = 0; i < filter.ClosedBracketsCount; i++)
                ret += ")";
            if (ret.Length > 0)
                ret = " " + ret;

            return ret;
        }

        private void NewSNMPTrapsRuleWizard_Load(object sender, EventArgs e)
        {
            // Moves the conditions page to position 1 so that Next from the welcome page goes
            // straight to it.
            wizard.Pages.Remove(wizardPageConditions);
            wizard.Pages.Insert(1, wizardPageConditions);
            wizard.NextTo(wizardPageWelcome);

            // With nothing selected yet, this starts Edit and Remove disabled.
            UpdateConditionsPage();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            DSNMPFilterConditions dlg = new DSNMPFilterConditions(LogType.SNMP);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Only an OK result adds anything. The dialog's FilterLine object itself is
                // stored.
                filterLines.Add(dlg.FilterLine);
                UpdateFiltersList();

                // Selects the new last row so that Edit and Remove apply to it straight away.
                lvRestrictions.SelectedIndices.Clear();
                // UpdateFiltersList has just set VirtualListSize to filterLines.Count, so this
                // index is the line that was just appended.
                lvRestrictions.SelectedIndices.Add(lvRestrictions.VirtualListSize - 1);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // The Edit menu item and a double-click also reach this handler. Only the first
            // selected index is edited.
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                DSNMPFilterConditions dlg = new DSNMPFilterConditions(LogType.SNMP);
                // The dialog is given the entry stored in filterLines and nothing is written back
                // afterwards, so the redraw only shows changes the dialog made to that same
                // object.
                dlg.FilterLine = filterLines[lvRestrictions.SelectedIndices[0]];
                if (dlg.ShowDialog() == DialogResult.OK)
                    UpdateFiltersList();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Removes from the highest selected index down, so removing one entry does not shift
            // the indices still to be removed.
            for (int i = lvRestrictions.SelectedIndices.Count - 1; i >= 0; i--)
                filterLines.RemoveAt(lvRestrictions.SelectedIndices[i]);

            // Button states are recomputed from whatever selection the list view keeps after it is
            // resized.
            UpdateFiltersList();
            UpdateConditionsPage();
        }

        private void lvRestrictions_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateConditionsPage();
        }

        private void lvRestrictions_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // A new ListViewItem is built on every request, so each redraw reflects the current
            // fields of the stored FilterLine.
            e.Item = AddFilter(filterLines[e.ItemIndex]);
            // The link operator joins a line to the next one, so the last row shows none. Only the
            // displayed text is cleared; the stored LineLinkOperator is kept and saved.
            if (e.ItemIndex == lvRestrictions.VirtualListSize - 1)
                e.Item.SubItems[3].Text = "";
        }

        private void lvRestrictions_DoubleClick(object sender, EventArgs e)
        {
            // Double-click edits only when exactly one row is selected, the same condition that
            // enables the Edit button.
            if (lvRestrictions.SelectedIndices.Count == 1)
                btnEdit_Click(sender, e);
        }

        private void lvRestrictions_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete uses the same path as the Remove button and menu item.
            if (e.KeyCode == Keys.Delete && lvRestrictions.SelectedIndices.Count > 0)
                btnRemove_Click(sender, e);

            // Shift+9 and Shift+0 remove an opening or closing bracket, and Ctrl+9 and Ctrl+0 add
            // one. The handlers ignore sender and args, so null is passed.
            if (e.KeyCode == Keys.D9 && e.Shift) mnuBracketRemoveLeft_Click(null, null);
            // Shift and Control are checked independently. With both held, the remove for a key
            // runs before the add for that key.
            if (e.KeyCode == Keys.D0 && e.Shift) mnuBracketRemoveRight_Click(null, null);
            if (e.KeyCode == Keys.D9 && e.Control) mnuBracketAddLeft_Click(null, null);
            if (e.KeyCode == Keys.D0 && e.Control) mnuBracketAddRight_Click(null, null);
        }

        /// <summary>
        /// Setting e.Page to this page keeps the wizard here when validation fails, so the user can
        /// correct the list first.
        /// </summary>
        private void wizardPageConditions_CloseFromNext(object sender, PageEventArgs e)
        {
            if (!ValidateConditionsPage())
                e.Page = wizardPageConditions;
        }

        /// <summary>
        /// Add, Edit and Remove copy the buttons' Enabled states, which UpdateConditionsPage keeps
        /// current on every selection change.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            addToolStripMenuItem.Enabled = btnAdd.Enabled;
            editToolStripMenuItem.Enabled = btnEdit.Enabled;
            removeToolStripMenuItem.Enabled = btnRemove.Enabled;
            // Setting the link operator needs at least one selected line, since the AND and OR
            // handlers loop over the selection.
            setOpToolStripMenuItem.Enabled = lvRestrictions.SelectedIndices.Count > 0;

            // The bracket items reflect only the first selected line, the same line the bracket
            // handlers change.
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                bracketsToolStripMenuItem.Enabled = true;
                // Each add item is enabled only below maxBracketsNumber, and each remove item only
                // above zero. For example, a line with 2 opening brackets gets Add disabled and
                // Remove enabled.
                mnuBracketAddLeft.Enabled = filter.OpenBracketsCount < maxBracketsNumber;
                mnuBracketAddRight.Enabled = filter.ClosedBracketsCount < maxBracketsNumber;
                mnuBracketRemoveLeft.Enabled = filter.OpenBracketsCount > 0;
                mnuBracketRemoveRight.Enabled = filter.ClosedBracketsCount > 0;
            }
            else
            {
                // The parent item is disabled, so its child items are not updated here.
                bracketsToolStripMenuItem.Enabled = false;
            }
        }

        private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Applies to every selected line, unlike the bracket commands.
            foreach (int idx in lvRestrictions.SelectedIndices)
            {
                // Each selected line gets And, and its existing operator is overwritten. The text
                // on the last row stays blank, because RetrieveVirtualItem clears that cell.
                filterLines[idx].LineLinkOperator = LineLinkOperator.And;
            }
            this.UpdateFiltersList();
        }

        /// <summary>
        /// Works the same way as the AND handler, but sets Or on every selected line.
        /// </summary>
        private void oRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (int idx in lvRestrictions.SelectedIndices)
            {
                filterLines[idx].LineLinkOperator = LineLinkOperator.Or;
            }
            this.UpdateFiltersList();
        }

        private void mnuBracketAddLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                // Enforced here as well as in the menu, because the keyboard shortcuts reach this
                // handler without the menu's checks.
                if (filter.OpenBracketsCount < maxBracketsNumber)
                {
                    filter.OpenBracketsCount += 1;
                    // Bracket counts change the row text, so a redraw is enough; the row count
                    // stays the same.
                    lvRestrictions.Refresh();
                }
            }
        }

        /// <summary>
        /// Like the add handlers, this is reached from both the menu and Shift+9. The check against
        /// zero keeps the count from going negative when the shortcut is used on a line that has no
        /// brackets.
        /// </summary>
        private void mnuBracketRemoveLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                if (filter.OpenBracketsCount > 0)
                {
                    filter.OpenBracketsCount -= 1;
                    lvRestrictions.Refresh();
                }
            }
        }

        /// <summary>
        /// Closing brackets have their own limit, separate from opening ones. For example, with a
        /// maximum of 2 and 2 closing brackets already on the line, this does nothing.
        /// </summary>
        private void mnuBracketAddRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                if (filter.ClosedBracketsCount < maxBracketsNumber)
                {
                    filter.ClosedBracketsCount += 1;
                    lvRestrictions.Refresh();
                }
            }
        }

        /// <summary>
        /// Reached from the menu and from Shift+0. The count never goes below zero.
        /// </summary>
        private void mnuBracketRemoveRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                if (filter.ClosedBracketsCount > 0)
                {
                    filter.ClosedBracketsCount -= 1;
                    lvRestrictions.Refresh();
                }
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is the container passed to imageList and contextMenuStrip, so disposing
            // it releases both. It is disposed only when disposing is true; the base class handles
            // the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSNMPTrapsRuleWizard));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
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
            this.wizardPageConditions = new CommonUtils.Wizard.WizardPage();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lvRestrictions = new System.Windows.Forms.ListView();
            this.columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOperator = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOp = new System.Windows.Forms.ColumnHeader();
            this.label43 = new System.Windows.Forms.Label();
            this.header2 = new CommonUtils.Wizard.Header();
            this.wizard.SuspendLayout();
            this.wizardPageWelcome.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.wizardPageConditions.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.wizardPageConditions);
            this.wizard.Pages.AddRange(new CommonUtils.Wizard.WizardPage[] {
            this.wizardPageConditions});
            this.wizard.Controls.SetChildIndex(this.wizardPageEventOccurance, 0);
            this.wizard.Controls.SetChildIndex(this.wizardPageActions, 0);
            this.wizard.Controls.SetChildIndex(this.wizardPageWelcome, 0);
            this.wizard.Controls.SetChildIndex(this.wizardPageFinish, 0);
            this.wizard.Controls.SetChildIndex(this.wizardPageConditions, 0);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "rule.ico");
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
            // wizardPageConditions
            // 
            this.wizardPageConditions.Controls.Add(this.btnRemove);
            this.wizardPageConditions.Controls.Add(this.btnEdit);
            this.wizardPageConditions.Controls.Add(this.btnAdd);
            this.wizardPageConditions.Controls.Add(this.lvRestrictions);
            this.wizardPageConditions.Controls.Add(this.label43);
            this.wizardPageConditions.Controls.Add(this.header2);
            resources.ApplyResources(this.wizardPageConditions, "wizardPageConditions");
            this.wizardPageConditions.IsFinishPage = false;
            this.wizardPageConditions.Name = "wizardPageConditions";
            this.wizardPageConditions.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageConditions_CloseFromNext);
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
            this.lvRestrictions.HideSelection = false;
            resources.ApplyResources(this.lvRestrictions, "lvRestrictions");
            this.lvRestrictions.Name = "lvRestrictions";
            this.lvRestrictions.SmallImageList = this.imageList;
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
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // header2
            // 
            this.header2.BackColor = System.Drawing.SystemColors.Control;
            this.header2.CausesValidation = false;
            resources.ApplyResources(this.header2, "header2");
            this.header2.Image = global::ScanningProfiles.Properties.Resources.ieframe48;
            this.header2.Name = "header2";
            this.header2.TabStop = false;
            // 
            // NewSNMPTrapsRuleWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "NewSNMPTrapsRuleWizard";
            this.Load += new System.EventHandler(this.NewSNMPTrapsRuleWizard_Load);
            this.Controls.SetChildIndex(this.wizard, 0);
            this.wizard.ResumeLayout(false);
            this.wizardPageWelcome.ResumeLayout(false);
            this.wizardPageWelcome.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.wizardPageConditions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
