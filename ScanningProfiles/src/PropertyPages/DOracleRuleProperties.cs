/*
 * Edits the field conditions of one Oracle-audit rule as a list of FilterLine objects, shown in a
 * virtual ListView with brackets and AND/OR links between lines. On Load the tab set is built, the
 * rule's filter lines are copied into filterLines and the view is refreshed. The Add, Edit,
 * Remove, operator and bracket handlers change filterLines and mark the page dirty. The list view
 * holds no rows of its own: RetrieveVirtualItem builds each row from filterLines by index, so
 * every change must be followed by UpdateFiltersList or Refresh. For a single rule, ValidateData
 * checks that the brackets balance, and SaveData writes filterLines back into Rule.Filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CalvaTro.Security;
using CalvaTro.UI;
using CalvaTro.UI.ToolStrips;
using CalvaTro.Controls.SecureControls;

using CommonUtils;
using CommonUtils.DateTimeControl;
using CommonUtils.PropertyPage;

using selmcrmi;
using selmcrmi.ConfigSettings;
using selmcrmi.ConfigSettings.Schedule;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;
using selmcrmi.RulesSettings;

using ScanningProfiles.Properties;

namespace ScanningProfiles.PropertyPages
{
    public partial class DOracleRuleProperties : DRulePropertiesBase
    {
        /// <summary>
        /// Working copy of the conditions shown in lvRestrictions. A row index in the view is an
        /// index into this list, so the two must stay in the same order.
        /// </summary>
        private List<FilterLine> filterLines;

        /// <summary>
        /// Upper limit on opening brackets per line, and separately on closing brackets per line,
        /// enforced by the context menu and the bracket handlers.
        /// </summary>
        int maxBracketsNumber = 2;

        public DOracleRuleProperties()
        {
            InitializeComponent();

            // Allocated here so Load and the handlers can use filterLines before any rule data is
            // copied in.
            contextMenuStrip.Renderer = new ContextMenuStripRenderer();

            filterLines = new List<FilterLine>();

            RuleLogType = RuleType.OracleTextRule;
        }

        /// <summary>
        /// Edit works on exactly one selected row, while Remove accepts any non-empty selection.
        /// </summary>
        void UpdateConditionsPage()
        {
            btnEdit.Enabled = lvRestrictions.SelectedIndices.Count == 1;
            btnRemove.Enabled = lvRestrictions.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// In virtual mode the view's row count comes only from VirtualListSize, so it is reset to
        /// the list length before the redraw asks for rows again.
        /// </summary>
        void UpdateFiltersList()
        {
            lvRestrictions.VirtualListSize = filterLines.Count;
            lvRestrictions.Refresh();
        }

        /// <summary>
        /// Builds one display row: brackets are folded into the field and value columns, for
        /// example two open and one close bracket give "(( Status" and "x )". The image index
        /// points at the single icon in imageList.
        /// </summary>
        ListViewItem AddFilter(FilterLine filter)
        {
            ListViewItem item = new ListViewItem(GetOpenBrackets(filter) + filter.FieldName);
            item.SubItems.Add(DW3CRuleProperties.FieldOperatorToString(filter.FieldOperator, filter.NotOperator));
            item.SubItems.Add(filter.DisplayValue + GetCloseBrackets(filter));
            item.SubItems.Add(LinkOpToString(filter.LineLinkOperator));
            item.ImageIndex = 0;

            return item;
        }

        /// <summary>
        /// Returns the opening brackets plus a trailing space, for example "(( " for a count of 2,
        /// or an empty string for 0.
        /// </summary>
        string GetOpenBrackets(FilterLine filter)
        {
            string openBrackets = "";
            for (int i = 0; i < filter.OpenBracketsCount; i++)
            {
                openBrackets += "(";
            }
            if (openBrackets.Length > 0)
            {
                openBrackets += " ";
            }
            return openBrackets;
        }

        /// <summary>
        /// Mirror of GetOpenBrackets with the space in front, for example " ))" for a count of 2,
        /// or an empty string for 0.
        /// </summary>
        string GetCloseBrackets(FilterLine filter)
        {
            string closedBrackets = "";
            for (int i = 0; i < filter.ClosedBracketsCount; i++)
            {
                closedBrackets += ")";
            }
            if (closedBrackets.Length > 0)
            {
                closedBrackets = " " + closedBrackets;
            }
            return closedBrackets;
        }

        public static string FieldOperatorToString(FieldOperator op, bool not)
        {
            switch (op)
            {
                case FieldOperator.Equal:
                    return not ? Resources.OperatorNotEqual : Resources.OperatorEqual;
                case FieldOperator.More:
                    return Resources.GreaterThan;
                case FieldOperator.Less:
                    return Resources.LessThan;
                case FieldOperator.Contain:
                    return not ? Resources.OperatorNotContains : Resources.OperatorContains;
                case FieldOperator.Like:
                    return Resources.OperatorLike;
                case FieldOperator.Occurred:
                    return Resources.OperatorOccured;
            }
            return Resources.Equal;
        }

        /// <summary>
        /// Any value other than Or, including And, is shown as "AND".
        /// </summary>
        public static string LinkOpToString(LineLinkOperator op)
        {
            switch (op)
            {
                case LineLinkOperator.And:
                    return "AND";
                case LineLinkOperator.Or:
                    return "OR";
            }
            return "AND";
        }

        /// <summary>
        /// Combines the base page's isValid flag with the conditions check, which runs only when
        /// isValid is already true.
        /// </summary>
        private bool DOracleRuleProperties_ValidateData()
        {
            if (isValid && ValidateConditionsPage())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks run only for a single rule, matching LoadTabPages, which shows the conditions tab
        /// only in that case. An empty list only warns: answering Yes lets validation go on to the
        /// bracket check.
        /// </summary>
        private bool ValidateConditionsPage()
        {
            if (SingleRule)
            {
                if (filterLines.Count == 0)
                {
                    tabProperties.SelectedTab = tabPageOracleConditions;
                    if (MsgBox.Show(Resources.NoOracleFiltersConfigured, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        btnAdd.Focus();
                        return false;
                    }
                }

                if (!ValidateBracketsNumber())
                {
                    tabProperties.SelectedTab = tabPageOracleConditions;
                    MsgBox.Show(Resources.InvalidBrackets, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps a running count of open brackets, applying a line's openings before its closings.
        /// For (1,0),(0,0),(0,1) the count goes 1,1,0 and passes. A first line of (0,1) fails at
        /// once, and (2,0),(0,1) fails because 1 bracket stays open at the end.
        /// </summary>
        private bool ValidateBracketsNumber()
        {
            int openBrackets = 0;
            bool result = true;
            foreach (FilterLine line in filterLines)
            {
                openBrackets += line.OpenBracketsCount;
                if (openBrackets - line.ClosedBracketsCount < 0)
                {
                    result = false;
                    break;
                }

                openBrackets -= line.ClosedBracketsCount;
            }
            if (openBrackets > 0)
                result = false;
            return result;
        }

        /// <summary>
        /// Tabs are built first so the conditions tab exists before it is filled, and button state
        /// is set last from the empty initial selection.
        /// </summary>
        private void DOracleRuleProperties_Load(object sender, EventArgs e)
        {
            LoadTabPages();
            LoadConditionsPage();
            UpdateConditionsPage();

        }

        private void LoadConditionsPage()
        {
            if ((Rule.Filter != null) && (Rule.Filter.Lines != null))
            {
                int i = 0;

                filterLines.Clear(); // Take fresh lines
                foreach (FilterLine item in Rule.Filter.Lines.Lines)
                {
                    if ((Rule.W3CFolders == null) || (Rule.W3CFolders.Count <= i))
                    {
                        filterLines.Add(item);
                    }
                    i++;
                }

                UpdateFiltersList();
            }
        }

        private void LoadTabPages()
        {
            // Rebuilds the tab order from scratch so the conditions tab appears only for a single
            // rule, between General and Action.
            tabProperties.TabPages.Clear();
            tabProperties.TabPages.Add(tabPageGeneral);

            if (SingleRule)
            {
                tabProperties.TabPages.Add(tabPageOracleConditions);
            }

            tabProperties.TabPages.Add(tabPageAction);
            tabProperties.TabPages.Add(tabPageThreshold);
        }

        /// <summary>
        /// After the row count grows, the new last row is selected, which also brings
        /// SelectedIndexChanged and the button state up to date.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            DFilterCondition dlg = new DFilterCondition(LogType.DatabaseLog);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                filterLines.Add(dlg.FilterLine);
                IsDirty = true;

                UpdateFiltersList();

                lvRestrictions.SelectedIndices.Clear();
                lvRestrictions.SelectedIndices.Add(lvRestrictions.VirtualListSize - 1);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // The dialog receives the stored FilterLine object itself and filterLines is not
            // assigned afterward, so on OK only a redraw follows.
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                DFilterCondition dlg = new DFilterCondition(LogType.DatabaseLog);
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
            // Walks the selection from its end, so with indices in ascending order each removal
            // leaves the lower indices still to be removed in place.
            for (int i = lvRestrictions.SelectedIndices.Count - 1; i >= 0; i--)
            {
                filterLines.RemoveAt(lvRestrictions.SelectedIndices[i]);
            }
            IsDirty = true;
            UpdateFiltersList();
            UpdateConditionsPage();
        }

        /// <summary>
        /// Sets the link on every selected line; the link of the last line is hidden in the view by
        /// RetrieveVirtualItem.
        /// </summary>
        private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (int i in lvRestrictions.SelectedIndices)
            {
                filterLines[i].LineLinkOperator = LineLinkOperator.And;
                IsDirty = true;
            }
            UpdateFiltersList();
        }

        private void oRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (int i in lvRestrictions.SelectedIndices)
            {
                filterLines[i].LineLinkOperator = LineLinkOperator.Or;
                IsDirty = true;
            }
            UpdateFiltersList();
        }

        /// <summary>
        /// Menu items copy the button state, and bracket items reflect only the first selected
        /// line, which is also the only line the bracket handlers change.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            addToolStripMenuItem.Enabled = btnAdd.Enabled;
            editToolStripMenuItem.Enabled = btnEdit.Enabled;
            removeToolStripMenuItem.Enabled = btnRemove.Enabled;
            setOpToolStripMenuItem.Enabled = (lvRestrictions.SelectedIndices.Count > 0);

            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                bracketsToolStripMenuItem.Enabled = true;
                mnuBracketAddLeft.Enabled = filter.OpenBracketsCount < maxBracketsNumber;
                mnuBracketAddRight.Enabled = filter.ClosedBracketsCount < maxBracketsNumber;
                mnuBracketRemoveLeft.Enabled = filter.OpenBracketsCount > 0;
                mnuBracketRemoveRight.Enabled = filter.ClosedBracketsCount > 0;
            }
            else
            {
                bracketsToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Called by the view for each visible row. The last row's link column is blanked because
        /// no line follows it.
        /// </summary>
        private void lvRestrictions_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = AddFilter(filterLines[e.ItemIndex]);
            if (e.ItemIndex == lvRestrictions.VirtualListSize - 1)
                e.Item.SubItems[3].Text = ""; // Ignore link operator for the last row
        }

        private void lvRestrictions_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateConditionsPage();
        }

        /// <summary>
        /// Opens the editor only for a single selection, matching the enabled state of btnEdit.
        /// </summary>
        private void lvRestrictions_DoubleClick(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count == 1)
                btnEdit_Click(sender, e);
        }

        /// <summary>
        /// The limit is checked again here because the click can arrive without the Opening handler
        /// having run. The row count does not change, so Refresh is enough without resetting
        /// VirtualListSize.
        /// </summary>
        private void mnuBracketAddLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                if (filter.OpenBracketsCount < maxBracketsNumber)
                {
                    filter.OpenBracketsCount++;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Lowers the opening count of the first selected line, never below zero.
        /// </summary>
        private void mnuBracketRemoveLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                if (filter.OpenBracketsCount > 0)
                {
                    filter.OpenBracketsCount--;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Same as mnuBracketAddLeft_Click for the closing count, limited by maxBracketsNumber.
        /// </summary>
        private void mnuBracketAddRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                if (filter.ClosedBracketsCount < maxBracketsNumber)
                {
                    filter.ClosedBracketsCount++;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Lowers the closing count of the first selected line, never below zero.
        /// </summary>
        private void mnuBracketRemoveRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                if (filter.ClosedBracketsCount > 0)
                {
                    filter.ClosedBracketsCount--;
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        private void DOracleRuleProperties_SaveData(bool isNew, PropertyPageBase sender)
        {
            SaveConditionsPage();
        }

        private void SaveConditionsPage()
        {
            // Reuses the rule's existing filter so the lines that load skipped stay at its front,
            // ahead of the lines re-added from filterLines.
            Filter filter = Rule.Filter;
            if (filter == null)
            {
                filter = new Filter();
            }
            else
            {
                // Removes the lines after the leading ones that load left out before re-adding
                // from filterLines, so saving twice does not duplicate conditions.
                int kept = Rule.W3CFolders == null ? 0 : Math.Min(Rule.W3CFolders.Count, filter.Lines.Lines.Count);
                filter.Lines.Lines.RemoveRange(kept, filter.Lines.Lines.Count - kept);
            }

            // Set on every save, whether the filter is new or reused.
            filter.IsRule = true;

            foreach (FilterLine fl in filterLines)
            {
                filter.Lines.Add(fl);
            }

            // Assigned back in every case, so a newly created filter is attached to the rule.
            Rule.Filter = filter;
        }
    }
}
