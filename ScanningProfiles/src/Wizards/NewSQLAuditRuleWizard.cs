/*
 * Lets the user build the conditions of a SQL audit monitoring rule as an ordered list of filter
 * lines, each with brackets and an AND/OR link to the next line. The filterLines list is the state
 * everything shares: the add, edit and remove handlers, the link-operator and bracket menu items
 * and the keyboard shortcuts change it, then redraw the virtual list view, which builds each row
 * on demand from the list. Pressing Next on the conditions page runs validation, which can hold
 * the wizard on that page. On Save, base saving runs first, then, unless the wizard is read-only,
 * the lines are written into the rule's Filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using ScanningProfiles.Wizards;
using SelectedAuditManager;
using CommonUtils;
using CommonUtils.Wizard;
using selmcrmi.FiltersSettings;
using selmcrmi.RulesSettings;
using selmcrmi.DbStructure;
using selmcrmi.EventLogSourceStructure;

namespace ScanningProfiles.Wizards
{
    public partial class NewSQLAuditRuleWizard : ScanningProfiles.Wizards.NewRuleWizardBase
    {
        #region Common Members

        /// <summary>
        /// Ordered conditions of the rule; entry i is row i of the virtual list view, so any change
        /// to its count must be followed by resetting VirtualListSize.
        /// </summary>
        private List<FilterLine> filterLines;

        /// <summary>
        /// Upper limit for open brackets and, separately, for closed brackets on one line, enforced
        /// by the menu enabling and by the add-bracket handlers.
        /// </summary>
        private int maxBracketsNumber = 2;

        #endregion

        public NewSQLAuditRuleWizard()
        {
            InitializeComponent();
            this.contextMenuStrip.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();

            this.filterLines = new List<FilterLine>();

            // Marks the wizard as producing a SQL audit monitoring rule.
            RuleLogType = RuleType.SqlAuditMonitoring;
        }

        protected override void  Save()
        {
            base.Save();

            // A read-only wizard leaves the rule's stored filter untouched.
            if (!IsReadOnly)
            {
                SaveConditionsPage();
            }
        }

        private void SaveConditionsPage()
        {
            // Reuses the rule's existing Filter when there is one, clearing its lines first so the
            // wizard's list replaces the stored conditions instead of being appended to them.
            Filter newFilter = this.Rule.Filter;
            if (newFilter == null)
            {
                newFilter = new Filter();
            }
            else
            {
                newFilter.Lines.Lines.Clear();
            }
            newFilter.IsRule = true;
            // The FilterLine objects held by the wizard are added themselves, in list order, which
            // is the order the brackets were validated in.
            foreach (FilterLine newFilterLine in this.filterLines)
            {
                newFilter.Lines.Add(newFilterLine);
            }
            this.Rule.Filter = newFilter;
        }

        protected override void SaveGeneral()
        {
            base.SaveGeneral();
            this.Rule.Type = RuleType.SqlAuditMonitoring;
        }

        #region Validation

        private bool ValidateConditionsPage()
        {
            // An empty list is allowed only if the user answers Yes; answering No puts focus on
            // Add and keeps the wizard on this page.
            if (this.filterLines.Count == 0 && MsgBox.Show(Properties.Resources.NoSQLFiltersConfigured, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                this.btnAdd.Focus();
                return false;
            }

            if (!ValidateBracketsNumber())
            {
                MsgBox.Show(Properties.Resources.InvalidBrackets, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the lines in order with a running count of brackets still open, adding a line's
        /// open brackets before subtracting its closed ones, so one line may close its own
        /// brackets. It fails when the count would go negative or stays positive at the end.
        /// Example: (2,0),(0,1),(0,1) gives 2, 1, 0 and passes; (1,0),(0,2) gives 1 then -1 and
        /// fails. An empty list passes.
        /// </summary>
        private bool ValidateBracketsNumber()
        {
            int bracketsDifference = 0;
            bool valid = true;

            foreach (FilterLine currFilterLine in this.filterLines)
            {
                bracketsDifference += currFilterLine.OpenBracketsCount;
                if (bracketsDifference - currFilterLine.ClosedBracketsCount < 0)
                {
                    valid = false;
                    break;
                }
                else
                {
                    bracketsDifference -= currFilterLine.ClosedBracketsCount;
                }
            }

            if (bracketsDifference > 0)
            {
                valid = false;
            }

            return valid;
        }

        #endregion

        #region UI update

        private void UpdateConditionsPage()
        {
            // Edit needs exactly one selected row, Remove needs at least one.
            this.btnEdit.Enabled = this.lvRestrictions.SelectedIndices.Count == 1;
            this.btnRemove.Enabled = this.lvRestrictions.SelectedIndices.Count > 0;
        }

        private void UpdateFiltersList()
        {
            // In virtual mode the view holds only a row count; setting it and refreshing makes the
            // view request rows again through RetrieveVirtualItem.
            this.lvRestrictions.VirtualListSize = this.filterLines.Count;
            this.lvRestrictions.Refresh();
        }

        /// <summary>
        /// Builds, but does not insert, the row for one line: brackets are joined to the field name
        /// and the value, so open count 2 and field Name show as "(( Name".
        /// </summary>
        private ListViewItem AddFilter(FilterLine filter)
        {
            ListViewItem filterItem = new ListViewItem(this.GetOpenBrackets(filter) + filter.FieldName);
            filterItem.SubItems.Add(DW3CRuleProperties.FieldOperatorToString(filter.FieldOperator, filter.NotOperator));
            filterItem.SubItems.Add(filter.DisplayValue + this.GetCloseBrackets(filter));
            filterItem.SubItems.Add(this.LinkOpToString(filter.LineLinkOperator));
            filterItem.ImageIndex = 0;

            return filterItem;
        }

        /// <summary>
        /// Any value other than And or Or is shown as AND.
        /// </summary>
        private string LinkOpToString(LineLinkOperator op)
        {
            switch (op)
            {
                case LineLinkOperator.And:
                    return "AND";
                case LineLinkOperator.Or:
                    return "OR";
                default:
                    return "AND";
            }
        }

        /// <summary>
        /// Example: OpenBracketsCount 2 gives "(( " and 0 gives an empty string, so no stray space
        /// is shown.
        /// </summary>
        private string GetOpenBrackets(FilterLine filter)
        {
            string brackets = "";

            for (int i = 0; i < filter.OpenBracketsCount; i++)
            {
                brackets += "(";
            }

            if (brackets.Length > 0)
            {
                brackets += " ";
            }

            return brackets;
        }

        /// <summary>
        /// Example: ClosedBracketsCount 1 gives " )", with the space placed before the brackets.
        /// </summary>
        private string GetCloseBrackets(FilterLine filter)
        {
            string brackets = "";

            for (int i = 0; i < filter.ClosedBracketsCount; i++)
            {
                brackets += ")";
            }

            if (brackets.Length > 0)
            {
                brackets = " " + brackets;
            }

            return brackets;
        }

        #endregion

        private void NewSQLAuditRuleWizard_Load(object sender, EventArgs e)
        {
            //	Insert the conditions page before the action page
            //	this is not possible with the designer
            this.wizard.Pages.Remove(this.wizardPageConditions);
            // Index 1 places the conditions page second in the Pages order.
            this.wizard.Pages.Insert(1, this.wizardPageConditions);
            //	The selected page should always be the first in the Pages collection
            this.wizard.NextTo(this.wizardPageWelcome);

            // Sets the initial button state while nothing is selected.
            UpdateConditionsPage();
        }

        #region Conditions Page

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The condition dialog is opened for the DBConsoleLog log type; only OK appends its
            // line.
            DFilterCondition cond = new DFilterCondition(LogType.DBConsoleLog);
            if (cond.ShowDialog() == DialogResult.OK)
            {
                this.filterLines.Add(cond.FilterLine);
                this.UpdateFiltersList();

                this.lvRestrictions.SelectedIndices.Clear();
                // Selects the newly appended line, which is the last row.
                this.lvRestrictions.SelectedIndices.Add(this.lvRestrictions.VirtualListSize - 1);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (this.lvRestrictions.SelectedIndices.Count > 0)
            {
                DFilterCondition cond = new DFilterCondition(LogType.DBConsoleLog);
                // After OK only the view is redrawn; the list entry is not reassigned.
                cond.FilterLine = this.filterLines[this.lvRestrictions.SelectedIndices[0]];
                if (cond.ShowDialog() == DialogResult.OK)
                {
                    this.UpdateFiltersList();
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Goes from the last selected index down so that, with ascending indices, removing one
            // line does not shift the indices still to be removed.
            for (int i = this.lvRestrictions.SelectedIndices.Count - 1; i >= 0; i--)
            {
                this.filterLines.RemoveAt(this.lvRestrictions.SelectedIndices[i]);
            }
            this.UpdateFiltersList();
            this.UpdateConditionsPage();
        }

        private void lvRestrictions_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateConditionsPage();
        }

        private void lvRestrictions_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // The last row's link column is blanked because no line follows it to link to.
            e.Item = this.AddFilter(this.filterLines[e.ItemIndex]);
            //	In order to avoid the last link operator is added, just empty it out.
            if (e.ItemIndex == lvRestrictions.VirtualListSize - 1)
            {
                e.Item.SubItems[3].Text = "";
            }
        }

        private void lvRestrictions_DoubleClick(object sender, EventArgs e)
        {
            // Edits only with a single selection, matching when the Edit button is enabled.
            if (lvRestrictions.SelectedIndices.Count == 1)
            {
                this.btnEdit_Click(sender, e);
            }
        }

        private void lvRestrictions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && this.lvRestrictions.SelectedIndices.Count > 0)
            {
                this.btnRemove_Click(sender, e);
            }

            // Shift+9 and Shift+0 remove a left or right bracket, Ctrl+9 and Ctrl+0 add one; the
            // bracket handlers ignore their sender and arguments, so null is passed, and each acts
            // on the first selected line only.
            if (e.KeyCode == Keys.D9 && e.Shift)
            {
                this.mnuBracketRemoveLeft_Click(null, null);
            }

            if (e.KeyCode == Keys.D0 && e.Shift)
            {
                this.mnuBracketRemoveRight_Click(null, null);
            }

            if (e.KeyCode == Keys.D9 && e.Control)
            {
                this.mnuBracketAddLeft_Click(null, null);
            }

            if (e.KeyCode == Keys.D0 && e.Control)
            {
                this.mnuBracketAddRight_Click(null, null);
            }
        }

        private void wizardPageConditions_CloseFromNext(object sender, PageEventArgs e)
        {
            if (!ValidateConditionsPage())
            {
                // Setting e.Page back to this page keeps the wizard here instead of moving on.
                e.Page = this.wizardPageConditions;
            }
        }

        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Context items mirror the buttons so both paths are enabled under the same selection
            // rules.
            this.addToolStripMenuItem.Enabled = this.btnAdd.Enabled;
            this.editToolStripMenuItem.Enabled = this.btnEdit.Enabled;
            this.removeToolStripMenuItem.Enabled = this.btnRemove.Enabled;
            this.setOpToolStripMenuItem.Enabled = this.lvRestrictions.SelectedIndices.Count > 0;
            
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                // Bracket items are enabled from the first selected line's counts, within the
                // range 0 to maxBracketsNumber.
                FilterLine currFilter = this.filterLines[lvRestrictions.SelectedIndices[0]];
                this.bracketsToolStripMenuItem.Enabled = true;
                this.mnuBracketAddLeft.Enabled = currFilter.OpenBracketsCount < this.maxBracketsNumber;
                this.mnuBracketAddRight.Enabled = currFilter.ClosedBracketsCount < this.maxBracketsNumber;
                this.mnuBracketRemoveLeft.Enabled = currFilter.OpenBracketsCount > 0;
                this.mnuBracketRemoveRight.Enabled = currFilter.ClosedBracketsCount > 0;
            }
            else
            {
                this.bracketsToolStripMenuItem.Enabled = false;
            }
        }

        private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The link operator is set on every selected line, not only the first.
            foreach (int currIndex in lvRestrictions.SelectedIndices)
            {
                this.filterLines[currIndex].LineLinkOperator = LineLinkOperator.And;
            }
            this.UpdateFiltersList();
        }

        private void oRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (int currIndex in lvRestrictions.SelectedIndices)
            {
                this.filterLines[currIndex].LineLinkOperator = LineLinkOperator.Or;
            }
            this.UpdateFiltersList();
        }

        private void mnuBracketAddLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                // Changes only the first selected line and stops at the limit; Refresh is enough
                // because the number of rows does not change.
                FilterLine currFilter = this.filterLines[lvRestrictions.SelectedIndices[0]];
                if (currFilter.OpenBracketsCount < this.maxBracketsNumber)
                {
                    currFilter.OpenBracketsCount += 1;
                    lvRestrictions.Refresh();
                }
            }
        }

        private void mnuBracketRemoveLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine currFilter = this.filterLines[lvRestrictions.SelectedIndices[0]];
                // Never lowers the count below zero.
                if (currFilter.OpenBracketsCount > 0)
                {
                    currFilter.OpenBracketsCount -= 1;
                    lvRestrictions.Refresh();
                }
            }
        }

        private void mnuBracketAddRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine currFilter = this.filterLines[lvRestrictions.SelectedIndices[0]];
                // Same limit as for open brackets; balance with other lines is checked only when
                // leaving the page.
                if (currFilter.ClosedBracketsCount < this.maxBracketsNumber)
                {
                    currFilter.ClosedBracketsCount += 1;
                    lvRestrictions.Refresh();
                }
            }
        }

        private void mnuBracketRemoveRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine currFilter = this.filterLines[lvRestrictions.SelectedIndices[0]];
                // Never lowers the count below zero.
                if (currFilter.ClosedBracketsCount > 0)
                {
                    currFilter.ClosedBracketsCount -= 1;
                    lvRestrictions.Refresh();
                }
            }
        }

        #endregion
    }
}
