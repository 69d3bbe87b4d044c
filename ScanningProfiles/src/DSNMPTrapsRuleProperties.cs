/*
 * Edits the conditions of a rule as a list of filter lines shown in a virtual list view. On load,
 * the rule's filter lines are copied into a local list, leaving out as many leading lines as there
 * are W3CFolders entries. Add, edit and remove dialogs, link-operator menu items and bracket
 * counters all change that local list. On save, the rule's Filter keeps its leading lines and gets
 * the local list appended after them. Validation requires balanced brackets and, when no
 * conditions exist, a confirmation from the user.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonUtils;
using CalvaTro.UI.ToolStrips;
using ScanningProfiles.Dialogs;
using selmcrmi.DbStructure;
using selmcrmi.RulesSettings;
using selmcrmi.FiltersSettings;

namespace ScanningProfiles
{
    public partial class DSNMPTrapsRuleProperties : ScanningProfiles.PropertyPages.DRulePropertiesBase
    {
        /// <summary>
        /// Working copy of the editable lines; list view row i always shows filterLines[i], so the
        /// row count must follow this list.
        /// </summary>
        private List<FilterLine> filterLines;
        /// <summary>
        /// Per-line upper limit for open and for close brackets, checked both when the context menu
        /// opens and inside the add handlers, so the hotkeys respect it too.
        /// </summary>
        private int maxBracketsNumber = 2;
        
        /// <summary>
        /// filterLines is created here, before Load, so validation and the handlers never see null.
        /// </summary>
        public DSNMPTrapsRuleProperties()
        {
            InitializeComponent();

            contextMenuStrip.Renderer = new ContextMenuStripRenderer();
            filterLines = new List<FilterLine>();
            RuleLogType = RuleType.RULE_LOG_EVENT;
        }

        /// <summary>
        /// Tabs must exist before the conditions are loaded; the final update sets the Edit and
        /// Remove buttons for the empty initial selection.
        /// </summary>
        private void DSNMPTrapsRuleProperties_Load(object sender, EventArgs e)
        {
            LoadTabPages();
            LoadConditionsPage();
            UpdateConditionsPage();
        }

        #region Conditions Page

        /// <summary>
        /// index counts every rule line, copied or not: with 2 W3CFolders and 5 lines, only the
        /// lines at positions 2, 3 and 4 are copied. If the rule has no filter or no lines, the
        /// local list and the view are left as they are.
        /// </summary>
        private void LoadConditionsPage()
        {
            if (Rule.Filter != null && Rule.Filter.Lines != null)
            {
                // create a local filter to manage the conditions
                int index = 0; 
                filterLines.Clear();

                foreach (FilterLine f in Rule.Filter.Lines.Lines)
                {
                    if (Rule.W3CFolders == null || Rule.W3CFolders.Count <= index)
                        filterLines.Add(f);

                    index++;
                }

                UpdateFiltersList();
            }
        }

        /// <summary>
        /// Load rule tabPages
        /// </summary>
        private void LoadTabPages()
        {
            // Rebuilds the tab set in a fixed order; the conditions tab appears only for a single
            // rule, which is also the only case that ValidateConditionsPage checks.
            tabProperties.TabPages.Clear();
            tabProperties.TabPages.Add(tabPageGeneral);
            if (SingleRule)
            {
                tabProperties.TabPages.Add(tabPageConditions);
            }
            tabProperties.TabPages.Add(tabPageAction);
            tabProperties.TabPages.Add(tabPageThreshold);
        }

        private void DSNMPTrapsRuleProperties_SaveData(bool isNew, CommonUtils.PropertyPage.PropertyPageBase sender)
        {
            SaveConditionsPage();
        }

        /// <summary>
        /// Mirrors LoadConditionsPage: the leading lines that load skipped stay in the filter, and
        /// the local list is appended after them.
        /// </summary>
        private void SaveConditionsPage()
        {
            Filter filter = Rule.Filter;
            if (filter == null)
            {
                filter = new Filter();
            }
            else
            {
                // Removes the lines after the leading ones that load left out before re-adding
                // from the local list. This keeps the same Filter object rather than replacing it.
                int kept = Rule.W3CFolders == null ? 0 : Math.Min(Rule.W3CFolders.Count, filter.Lines.Lines.Count);
                // Math.Min keeps the range valid when the filter has fewer lines than folders.
                // Example: 2 folders and 5 lines give kept 2, which removes 3 lines from index 2;
                // with no folders, every line is removed.
                filter.Lines.Lines.RemoveRange(kept, filter.Lines.Lines.Count - kept);
            }

            filter.IsRule = true;
 
            foreach (FilterLine f in filterLines)
            {
                filter.Lines.Add(f);
            }

            // Needed when a new Filter was created above, since the rule does not yet reference
            // it.
            Rule.Filter = filter;
        }

        private void UpdateConditionsPage()
        {
            // Edit acts on exactly one line; remove works on any number of selected lines.
            btnEdit.Enabled = (lvRestrictions.SelectedIndices.Count == 1);
            btnRemove.Enabled = (lvRestrictions.SelectedIndices.Count > 0);
        }

        private void UpdateFiltersList()
        {
            // In virtual mode the view asks for rows by index, so the size must match the list;
            // Refresh redraws rows whose text changed without a count change.
            lvRestrictions.VirtualListSize = filterLines.Count;
            lvRestrictions.Refresh();
        }

        private ListViewItem AddFilter(FilterLine filter)
        {
            // Open brackets go before the field name and close brackets after the value, so a line
            // reads like an expression. The operator text comes from DSQLRuleProperties, not from
            // this class's own FieldOperatorToString.
            ListViewItem item = new ListViewItem(GetOpenBrackets(filter) + filter.FieldName);
            item.SubItems.Add(DSQLRuleProperties.FieldOperatorToString(filter.FieldOperator, filter.NotOperator));
            item.SubItems.Add(filter.DisplayValue + GetCloseBrackets(filter));
            item.SubItems.Add(LinkOpToString(filter.LineLinkOperator));
            item.ImageIndex = 0;
            return item;
        }

        /// <summary>
        /// Example: 2 open brackets give "(( " and 0 give an empty string, so lines without
        /// brackets get no extra space.
        /// </summary>
        private string GetOpenBrackets(FilterLine filter)
        {
            string brackets = "";
            for (int j = 0; j < filter.OpenBracketsCount; ++j)
            {
                brackets += "(";
            }
            if (brackets.Length > 0)
                brackets += " ";
            return brackets;
        }

        /// <summary>
        /// Example: 1 close bracket gives " )", with the space placed before the bracket.
        /// </summary>
        private string GetCloseBrackets(FilterLine filter)
        {
            string brackets = "";
            for (int j = 0; j < filter.ClosedBracketsCount; ++j)
            {
                brackets += ")";
            }
            if (brackets.Length > 0)
                brackets = " " + brackets;
            return brackets;
        }

        /// <summary>
        /// The not flag changes only EQUAL and CONTAINS; every other operator ignores it, and
        /// unknown values fall back to the Equal text.
        /// </summary>
        public static string FieldOperatorToString(FieldOperator op, bool not)
        {
            switch (op)
            {
                case FieldOperator.EQUAL:
                    return not ? Properties.Resources.OperatorNotEqual : Properties.Resources.OperatorEqual;
                case FieldOperator.GREATER_THAN:
                    return Properties.Resources.GreaterThan;
                case FieldOperator.LESS_THAN:
                    return Properties.Resources.LessThan;
                case FieldOperator.CONTAINS:
                    return not ? Properties.Resources.OperatorNotContains : Properties.Resources.OperatorContains;
                case FieldOperator.LIKE:
                    return Properties.Resources.OperatorLike;
                case FieldOperator.FOR_ALL_VALUES:
                    return Properties.Resources.OperatorOccured;
                default:
                    return Properties.Resources.Equal;
            }
        }

        /// <summary>
        /// Any value other than OR is shown as AND.
        /// </summary>
        public static string LinkOpToString(LineLinkOperator op)
        {
            switch (op)
            {
                case LineLinkOperator.AND:
                    return "AND";
                case LineLinkOperator.OR:
                    return "OR";
                default:
                    return "AND";
            }
        }

        #endregion

        /// <summary>
        /// Fails first on the isValid flag, then on the conditions check.
        /// </summary>
        private bool DSNMPTrapsRuleProperties_ValidateData()
        {
            if (!isValid)
                return false;

            if (!ValidateConditionsPage())
                return false;

            return true;
        }

        /// <summary>
        /// An empty list passes if the user answers Yes, which accepts a rule without conditions. A
        /// bracket error always blocks saving. Both cases switch to the conditions tab first so the
        /// problem is visible.
        /// </summary>
        private bool ValidateConditionsPage()
        {
            if (SingleRule)
            {
                if (filterLines.Count == 0)
                {
                    tabProperties.SelectedTab = tabPageConditions;
                    if (MsgBox.Show(Properties.Resources.NoSNMPTrapsFiltersConfigured,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        btnAdd.Focus();
                        return false;
                    }
                }
                if (!ValidateBracketsNumber())
                {
                    tabProperties.SelectedTab = tabPageConditions;
                    MsgBox.Show(Properties.Resources.InvalidBrackets,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tracks the open-bracket depth line by line, adding a line's opens before subtracting its
        /// closes, so a single line with 1 and 1 passes. Lines (0,1) fail at once because the depth
        /// would drop below zero. Lines (2,0),(0,1) end at depth 1 and fail too.
        /// </summary>
        private bool ValidateBracketsNumber()
        {
            int brCount = 0;
            bool isCorrect = true;
            foreach (FilterLine f in filterLines)
            {
                brCount += f.OpenBracketsCount;
                if (brCount - f.ClosedBracketsCount < 0)
                {
                    isCorrect = false;
                    break;
                }
                brCount -= f.ClosedBracketsCount;
            }
            if (brCount > 0) isCorrect = false;
            return isCorrect;
        }

        /// <summary>
        /// The new line goes to the end of the list and its row is selected. The view is resized
        /// before selecting, so the last index exists.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            DSNMPFilterConditions dlg = new DSNMPFilterConditions(LogType.LOG_TYPE_SNMP);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                filterLines.Add(dlg.FilterLine);
                IsDirty = true;

                UpdateFiltersList();
                lvRestrictions.SelectedIndices.Clear();
                lvRestrictions.SelectedIndices.Add(lvRestrictions.VirtualListSize - 1);
            }
        }

        /// <summary>
        /// Uses the first selected index when several lines are selected. After OK only the view is
        /// redrawn, and the list entry itself is not reassigned.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                DSNMPFilterConditions dlg = new DSNMPFilterConditions(LogType.LOG_TYPE_SNMP);

                dlg.FilterLine = filterLines[lvRestrictions.SelectedIndices[0]];

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    IsDirty = true;
                    UpdateFiltersList();
                }
            }
        }

        /// <summary>
        /// Walks the selection from its last entry to its first. For ascending indices such as 1
        /// and 3, index 3 is removed first, so index 1 still points at the intended line.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            for (int i = lvRestrictions.SelectedIndices.Count - 1; i >= 0; --i)
            {
                filterLines.RemoveAt(lvRestrictions.SelectedIndices[i]);
            }
            IsDirty = true;

            UpdateFiltersList();
            UpdateConditionsPage();
        }

        private void lvRestrictions_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateConditionsPage();
        }

        /// <summary>
        /// Rows are built on demand. The last row's link operator is blanked because no line
        /// follows it to be linked.
        /// </summary>
        private void lvRestrictions_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = AddFilter(filterLines[e.ItemIndex]);

            if (e.ItemIndex == (lvRestrictions.VirtualListSize - 1))
            {
                e.Item.SubItems[3].Text = "";
            }
        }

        /// <summary>
        /// On double click - edit 
        /// </summary>
        private void lvRestrictions_DoubleClick(object sender, EventArgs e)
        {
            // Double-click edits only when exactly one row is selected.
            if (lvRestrictions.SelectedIndices.Count == 1)
            {
                btnEdit_Click(sender, e);
            }
        }

        /// <summary>
        /// Delete removes the selection. Shift+9 and Shift+0 remove a left or right bracket, and
        /// Ctrl+9 and Ctrl+0 add one. The bracket handlers ignore their arguments and check the
        /// selection and limits themselves.
        /// </summary>
        private void lvRestrictions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (lvRestrictions.SelectedIndices.Count > 0)
                {
                    btnRemove_Click(sender, e);
                }
            }
            //just for hotkeys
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

        #region ContextMenu

        /// <summary>
        /// Add, Edit and Remove mirror the button states. The bracket items use the first selected
        /// line: adding is allowed below maxBracketsNumber and removing above zero.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            addToolStripMenuItem.Enabled = btnAdd.Enabled;
            editToolStripMenuItem.Enabled = btnEdit.Enabled;
            removeToolStripMenuItem.Enabled = btnRemove.Enabled;
            setOpToolStripMenuItem.Enabled = (lvRestrictions.SelectedIndices.Count > 0);
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine fl = filterLines[lvRestrictions.SelectedIndices[0]];
                bracketsToolStripMenuItem.Enabled = true;
                mnuBracketAddLeft.Enabled = (fl.OpenBracketsCount < maxBracketsNumber);
                mnuBracketAddRight.Enabled = (fl.ClosedBracketsCount < maxBracketsNumber);
                mnuBracketRemoveLeft.Enabled = (fl.OpenBracketsCount > 0);
                mnuBracketRemoveRight.Enabled = (fl.ClosedBracketsCount > 0);
            }
            else
            {
                bracketsToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Applies to every selected line; IsDirty is set only if at least one line is selected.
        /// </summary>
        private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (int i in lvRestrictions.SelectedIndices)
            {
                filterLines[i].LineLinkOperator = LineLinkOperator.AND;
                IsDirty = true;
            }
            UpdateFiltersList();
        }

        /// <summary>
        /// Same as AND, but sets OR on every selected line.
        /// </summary>
        private void oRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (int i in lvRestrictions.SelectedIndices)
            {
                filterLines[i].LineLinkOperator = LineLinkOperator.OR;
                IsDirty = true;
            }
            UpdateFiltersList();
        }

        /// <summary>
        /// Like the other bracket handlers, this changes only the first selected line. Refresh is
        /// enough because the row count does not change.
        /// </summary>
        private void mnuBracketAddLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine fl = filterLines[lvRestrictions.SelectedIndices[0]];
                if (fl.OpenBracketsCount < maxBracketsNumber)
                {
                    fl.OpenBracketsCount++;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        private void mnuBracketRemoveLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine fl = filterLines[lvRestrictions.SelectedIndices[0]];
                if (fl.OpenBracketsCount > 0)
                {
                    fl.OpenBracketsCount--;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        private void mnuBracketAddRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine fl = filterLines[lvRestrictions.SelectedIndices[0]];
                if (fl.ClosedBracketsCount < maxBracketsNumber)
                {
                    fl.ClosedBracketsCount++;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        private void mnuBracketRemoveRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine fl = filterLines[lvRestrictions.SelectedIndices[0]];
                if (fl.ClosedBracketsCount > 0)
                {
                    fl.ClosedBracketsCount--;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        #endregion

    }
}
