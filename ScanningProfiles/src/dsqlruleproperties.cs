/*
 * Lets the user edit the condition lines of a DSQL rule on a property page. On load, the rule's
 * filter lines are copied into filterLines, except for as many leading lines as Rule.W3CFolders
 * has entries. On save, those leading lines are kept and the edited lines are appended after them.
 * The list view runs in virtual mode, so each row is built on demand from filterLines by its
 * index, and UpdateFiltersList keeps VirtualListSize equal to filterLines.Count. Buttons, context
 * menu and keyboard shortcuts share the same handlers, and validation of bracket nesting runs only
 * for a single rule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CommonUtils.PropertyPage;
using CommonUtils;
using selmcrmi.ModulesConfigSettings;
using selmcrmi.DbStructure;
using selmcrmi;
using Logger;
using selmcrmi.FiltersSettings;
using CalvaTro.UI.ToolStrips;
using ScanningProfiles.PropertyPages;

namespace ScanningProfiles
{
    public partial class DSQLRuleProperties : DRulePropertiesBase
    {
        /// <summary>
        /// Rows of the list view, in the same order as its indices; holds the rule's lines after
        /// the leading ones skipped for Rule.W3CFolders, and is what save appends back to the
        /// filter.
        /// </summary>
        private List<FilterLine> filterLines;
        /// <summary>
        /// Limit on brackets per side of one line; the menu greys out an add at this limit, and the
        /// add handlers check it again because Ctrl+9 and Ctrl+0 reach them without the menu.
        /// </summary>
        private int maxBracketsNumber = 2;

        public DSQLRuleProperties()
        {
            InitializeComponent();
            contextMenuStrip.Renderer = new ContextMenuStripRenderer();

            filterLines = new List<FilterLine>();
            RuleLogType = selmcrmi.RulesSettings.RuleType.DSQL;
        }

        /// <summary>
        /// properties load
        /// controls settings to Load action that also run after every Next action
        /// </summary>
        private void DSQLRuleProperties_Load(object sender, EventArgs e)
        {
            LoadTabPages();

            LoadConditionsPage();

            UpdateConditionsPage();
        }

        #region Conditions

        /// <summary>
        /// on load properties interface settings changes
        /// </summary>
        private void LoadConditionsPage()
        {
            if (Rule.Filter != null && Rule.Filter.Lines != null)
            {
                int i = 0;
                // Cleared only when the rule has lines, so a rule without a filter leaves whatever
                // filterLines already held.
                filterLines.Clear();

                foreach (FilterLine filter in Rule.Filter.Lines.Lines)
                {
                    // Skips the first W3CFolders.Count lines: with 2 folders and 5 lines, the
                    // lines at indices 2, 3 and 4 are listed; with no folders, all 5 are.
                    if ((Rule.W3CFolders == null) || (Rule.W3CFolders.Count <= i))
                    {
                        filterLines.Add(filter);
                    }
                    i++;
                }

                UpdateFiltersList();
            }
        }

        /// <summary>
        /// Load tab pages
        /// </summary>
        private void LoadTabPages()
        {
            // Cleared before re-adding so repeated loads do not duplicate tabs; the Conditions tab
            // appears only for a single rule, the same case ValidateConditionsPage checks.
            tabProperties.TabPages.Clear();
            tabProperties.TabPages.Add(tabPageGeneral);

            if (SingleRule)
            {
                tabProperties.TabPages.Add(tabPageConditions);
            }

            tabProperties.TabPages.Add(tabPageAction);
            tabProperties.TabPages.Add(tabPageThreshold);
        }

        /// <summary>
        /// save properties interface
        /// </summary>
        private void DSQLRuleProperties_SaveData(bool isNew, PropertyPageBase sender)
        {
            SaveConditionsPage();
        }

        /// <summary>
        /// save conditions page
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
                // Removing from the saved filter's own list does not empty filterLines, because
                // filterLines is a separate list. The leading lines that load left out are kept;
                // the lines filterLines holds are added back below.
                int kept = Rule.W3CFolders == null ? 0 : Math.Min(Rule.W3CFolders.Count, filter.Lines.Lines.Count);
                // With 2 folders and 5 saved lines, kept is 2 and RemoveRange(2, 3) drops the last
                // three; with no folders, kept is 0 and every line goes before filterLines is
                // appended.
                filter.Lines.Lines.RemoveRange(kept, filter.Lines.Lines.Count - kept);
            }

            filter.IsRule = true;
            foreach (FilterLine filterLine in filterLines)
            {
                filter.Lines.Add(filterLine);
            }

            Rule.Filter = filter;
        }

        /// <summary>
        /// update controls on conditions page
        /// </summary>
        private void UpdateConditionsPage()
        {
            // Editing works on one line, so it needs exactly one selected row, while removal takes
            // any non-empty selection; the context menu copies these states when it opens.
            btnEdit.Enabled = (lvRestrictions.SelectedIndices.Count == 1);
            btnRemove.Enabled = (lvRestrictions.SelectedIndices.Count > 0);
        }

        /// <summary>
        /// update items in filters list
        /// </summary>
        private void UpdateFiltersList()
        {
            // In virtual mode the list holds no items itself; this size decides which indices
            // RetrieveVirtualItem is asked for, so it has to follow every add or remove or lookups
            // into filterLines fall out of range.
            lvRestrictions.VirtualListSize = filterLines.Count;
            lvRestrictions.Refresh();
        }

        /// <summary>
        /// add filter to filters list
        /// </summary>
        private ListViewItem AddFilter(FilterLine filter)
        {
            // Open brackets go before the field name and close brackets after the value, so a line
            // with 2 open and 1 close reads "(( Name" and "value )"; column 3 holds its AND/OR
            // link.
            ListViewItem item = new ListViewItem(GetOpenBrackets(filter) + filter.FieldName);

            item.SubItems.Add(DW3CRuleProperties.FieldOperatorToString(filter.FieldOperator, filter.NotOperator));
            item.SubItems.Add(filter.DisplayValue + GetCloseBrackets(filter));
            item.SubItems.Add(LinkOpToString(filter.LineLinkOperator));
            // Index 0 is the only image the designer loads into imageList.
            item.ImageIndex = 0;

            return item;
        }

        /// <summary>
        /// retrieve open brackets
        /// </summary>
        private string GetOpenBrackets(FilterLine filter)
        {
            string result = "";

            for (int i = 0; i < filter.OpenBracketsCount; i++)
            {
                result += "(";
            }

            // A zero or negative count gives an empty string; otherwise a space separates brackets
            // from the name, so 2 gives "(( ".
            if (result.Length > 0)
            {
                result += " ";
            }

            return result;
        }

        /// <summary>
        /// retrieve close brackets
        /// </summary>
        private string GetCloseBrackets(FilterLine filter)
        {
            string result = "";
            for (int i = 0; i < filter.ClosedBracketsCount; i++)
            {
                result += ")";
            }

            if (result.Length > 0)
            {
                // The space goes in front so the brackets stand apart from the value: 1 gives "
                // )".
                result = " " + result;
            }

            return result;
        }

        /// <summary>
        /// convert filter comparision operator to string
        /// </summary>
        public static string FieldOperatorToString(FieldOperator op, bool not)
        {
            // The not flag changes the text only for Equal and Contains; other operators ignore
            // it, and an unlisted value falls back to the Equal resource.
            switch (op)
            {
                case FieldOperator.Equal:
                return not == false ? Properties.Resources.OperatorEqual : Properties.Resources.OperatorNotEqual;

                case FieldOperator.GreaterThan:
                return Properties.Resources.GreaterThan;

                case FieldOperator.LessThan:
                return Properties.Resources.LessThan;

                case FieldOperator.Contains:
                return not == false ? Properties.Resources.OperatorContains : Properties.Resources.OperatorNotContains;

                case FieldOperator.Like:
                return Properties.Resources.OperatorLike;

                case FieldOperator.Occured:
                return Properties.Resources.OperatorOccured;

                default:
                return Properties.Resources.Equal;
            }
        }

        /// <summary>
        /// convert filter logic operator to string
        /// </summary>
        public static string LinkOpToString(LineLinkOperator op)
        {
            // Any value other than Or, including unlisted ones, shows as AND.
            switch (op)
            {
                case LineLinkOperator.Or:
                return "OR";

                case LineLinkOperator.And:
                return "AND";

                default:
                return "AND";
            }
        }

        /// <summary>
        /// validate data
        /// </summary>
        private bool DSQLRuleProperties_ValidateData()
        {
            // isValid is checked first, so when it is false the conditions page is not checked and
            // no message box appears.
            if (isValid &&
                ValidateConditionsPage())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// validate conditions page
        /// </summary>
        private bool ValidateConditionsPage()
        {
            if (SingleRule)
            {
                if (filterLines.Count == 0)
                {
                    // The tab is shown before asking so the user sees the empty list; answering
                    // Yes accepts it, answering No keeps the page open with focus on Add.
                    tabProperties.SelectedTab = tabPageConditions;
                    if (MsgBox.Show(Properties.Resources.NoSQLFiltersConfigured, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        btnAdd.Focus();
                        return false;
                    }
                }

                if (!ValidateBracketsNumber())
                {
                    tabProperties.SelectedTab = tabPageConditions;
                    MsgBox.Show(Properties.Resources.InvalidBrackets, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// validate brackets number for filters
        /// </summary>
        private bool ValidateBracketsNumber()
        {
            // Counts brackets still open while walking lines in order; a line's opens count before
            // its closes, so one line with 1 open and 1 close is balanced.
            int openBracketsCounter = 0;
            bool valid = true;

            foreach (FilterLine line in filterLines)
            {
                openBracketsCounter += line.OpenBracketsCount;
                // Closing more than is open fails at once: lines (1 open, 0 close) then (0 open, 2
                // close) give 1 - 2 = -1.
                if ((openBracketsCounter - line.ClosedBracketsCount) < 0)
                {
                    valid = false;
                    break;
                }

                openBracketsCounter -= line.ClosedBracketsCount;
            }

            // Brackets left open also fail: lines (1,0), (1,1), (0,1) end at 0 and pass, while
            // (2,0), (0,1) end at 1.
            if (openBracketsCounter > 0)
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// add button click
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Also reached from the context menu's Add item.
            DFilterCondition fcondition = new DFilterCondition(LogType.DBConsoleLog);
            if (fcondition.ShowDialog() == DialogResult.OK)
            {
                filterLines.Add(fcondition.FilterLine);

                IsDirty = true;
                UpdateFiltersList();

                // The list size was updated first, so VirtualListSize - 1 is the new row and it
                // becomes the only selection.
                lvRestrictions.SelectedIndices.Clear();
                lvRestrictions.SelectedIndices.Add(lvRestrictions.VirtualListSize - 1);
            }
        }

        /// <summary>
        /// edit button click
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                DFilterCondition fcondition = new DFilterCondition(LogType.DBConsoleLog);
                // Only the first selected row is edited; double-click passes through only with
                // exactly one row selected, and the menu item copies the button's enabled state.
                fcondition.FilterLine = filterLines[lvRestrictions.SelectedIndices[0]];

                if (fcondition.ShowDialog() == DialogResult.OK)
                {
                    IsDirty = true;
                    UpdateFiltersList();
                }
            }
        }

        /// <summary>
        /// remove button click
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Walks the selection from its end: with rows 1 and 3 selected, removing 3 first
            // leaves row 1 at its index, whereas removing 1 first would shift the old row 3 to
            // index 2.
            for (int i = lvRestrictions.SelectedIndices.Count - 1; i >= 0; i--)
            {
                filterLines.RemoveAt(lvRestrictions.SelectedIndices[i]);
            }

            IsDirty = true;
            UpdateFiltersList();
            UpdateConditionsPage();
        }

        /// <summary>
        /// filter selection changed
        /// </summary>
        private void lvRestrictions_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateConditionsPage();
        }

        /// <summary>
        /// request filter item value
        /// </summary>
        private void lvRestrictions_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Each row is rebuilt from filterLines on every request, so a changed line shows after
            // the next Refresh.
            e.Item = AddFilter(filterLines[e.ItemIndex]);

            // The last line has no following line to link to, so its AND/OR column is blank,
            // though the operator stays stored on the line.
            if (e.ItemIndex == lvRestrictions.VirtualListSize - 1)
            {
                // last item
                e.Item.SubItems[3].Text = "";
            }
        }

        /// <summary>
        /// filter double clicked
        /// </summary>
        private void lvRestrictions_DoubleClick(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count == 1)
            {
                btnEdit_Click(sender, e);
            }
        }

        /// <summary>
        /// key pressed in list view
        /// </summary>
        private void lvRestrictions_KeyDown(object sender, KeyEventArgs e)
        {
            // These are separate ifs, so Ctrl+Shift+9 runs remove-left then add-left: 1 open
            // bracket goes to 0 and back to 1, while 0 goes straight to 1. The handlers ignore
            // sender and arguments, so null is passed.
            if ((e.KeyCode == Keys.Delete) && (lvRestrictions.SelectedIndices.Count > 0))
            {
                btnRemove_Click(sender, e);
            }

            if ((e.KeyCode == Keys.D9) && (e.Shift))
            {
                // remove left bracket
                mnuBracketRemoveLeft_Click(null, null);
            }

            if ((e.KeyCode == Keys.D0) && (e.Shift))
            {
                // remove right bracket
                mnuBracketRemoveRight_Click(null, null);
            }

            if ((e.KeyCode == Keys.D9) && (e.Control))
            {
                // add left bracket
                mnuBracketAddLeft_Click(null, null);
            }

            if ((e.KeyCode == Keys.D0) && (e.Control))
            {
                // add right bracket
                mnuBracketAddRight_Click(null, null);
            }
        }

        /// <summary>
        /// context menu opening
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Bracket items below are judged from the first selected line only, since the bracket
            // handlers act on that line alone.
            addToolStripMenuItem.Enabled = btnAdd.Enabled;
            editToolStripMenuItem.Enabled = btnEdit.Enabled;
            removeToolStripMenuItem.Enabled = btnRemove.Enabled;
            setOpToolStripMenuItem.Enabled = (lvRestrictions.SelectedIndices.Count > 0);

            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];

                bracketsToolStripMenuItem.Enabled = true;
                // At 2 open brackets, the limit, Add left is greyed out; at 0, Remove left is.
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

        /// <summary>
        /// set operator for selected lines to AND
        /// </summary>
        private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Applies to every selected line; IsDirty is set only if at least one is selected, and
            // the list is refreshed either way.
            foreach (int index in lvRestrictions.SelectedIndices)
            {
                filterLines[index].LineLinkOperator = LineLinkOperator.And;

                IsDirty = true;
            }

            UpdateFiltersList();
        }

        /// <summary>
        /// set operator for selected lines to OR
        /// </summary>
        private void oRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as the AND handler but sets Or on each selected line.
            foreach (int index in lvRestrictions.SelectedIndices)
            {
                filterLines[index].LineLinkOperator = LineLinkOperator.Or;

                IsDirty = true;
            }

            UpdateFiltersList();
        }

        /// <summary>
        /// add left bracket
        /// </summary>
        private void mnuBracketAddLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                // Acts on the first selected line only; the limit is checked here again because
                // the keyboard shortcut calls this without the menu's check.
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                if (filter.OpenBracketsCount < maxBracketsNumber)
                {
                    filter.OpenBracketsCount++;

                    // Refresh is enough since the row count is unchanged; IsDirty is set only when
                    // a bracket was actually added.
                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// remove left bracket
        /// </summary>
        private void mnuBracketRemoveLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                // Never goes below zero; at zero nothing changes and IsDirty is left as it was.
                if (filter.OpenBracketsCount > 0)
                {
                    filter.OpenBracketsCount--;

                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// add right bracket
        /// </summary>
        private void mnuBracketAddRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                // Same limit as for left brackets, checked again for the Ctrl+0 shortcut.
                if (filter.ClosedBracketsCount < maxBracketsNumber)
                {
                    filter.ClosedBracketsCount++;

                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// remove right bracket
        /// </summary>
        private void mnuBracketRemoveRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                // At zero closing brackets nothing changes and IsDirty is left as it was.
                if (filter.ClosedBracketsCount > 0)
                {
                    filter.ClosedBracketsCount--;

                    lvRestrictions.Refresh();
                    IsDirty = true;
                }
            }
        }

        #endregion
    }
}
