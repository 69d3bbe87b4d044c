/*
 * Builds a W3C log rule in a wizard with two pages: one for log folder and file paths, and one for
 * filter conditions with AND/OR links and brackets. The conditions are kept in filterLines, and
 * the virtual list lvRestrictions draws each row from it by index, so every change to the list
 * must be followed by a size update or a Refresh. On save, the paths go to Rule.W3CFolders and
 * also become file_name lines at the head of the rule's filter, ANDed with the user's conditions.
 * Leaving the conditions page with Next requires balanced brackets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using selmcrmi.DbStructure;
using ScanningProfiles.Properties;
using selmcrmi.FiltersSettings;
using selmcrmi.RulesSettings;
using CommonUtils;
using CalvaTro.UI.ToolStrips;

namespace ScanningProfiles.Wizards
{
    public partial class NewW3CRuleWizard : NewRuleWizardBase
    {
        /// <summary>
        /// The user's conditions in display order; row i of lvRestrictions is filterLines[i], and
        /// the last entry's link operator is never shown.
        /// </summary>
        private List<FilterLine> filterLines;

        /// <summary>
        /// The renderer is set after InitializeComponent, because the designer creates
        /// contextMenuStrip there.
        /// </summary>
        public NewW3CRuleWizard()
        {
            InitializeComponent();
            contextMenuStrip.Renderer = new ContextMenuStripRenderer();
            filterLines = new List<FilterLine>();
            RuleLogType = RuleType.W3C;
        }

        /// <summary>
        /// Runs the base save first; in read-only mode the folder and condition pages are not
        /// written back to Rule.
        /// </summary>
        protected override void Save()
        {
            base.Save();
            if (!IsReadOnly)
            {
                SaveLogsPage();
                SaveConditionsPage();
            }
        }

        /// <summary>
        /// Reuses Rule.Filter when there is one, clearing its lines, so each save rebuilds the line
        /// list rather than appending to it. The order is folder lines, then the user's lines.
        /// </summary>
        private void SaveConditionsPage()
        {
            Filter filter = Rule.Filter;

            if (filter == null)
                filter = new Filter();
            else
                filter.Lines.Lines.Clear();

            // The filter is flagged as a rule before any lines are added.
            filter.IsRule = true;

            SaveLogsConditions(filter);

            foreach (FilterLine line in filterLines)
            {
                filter.Lines.Add(line);
            }

            // The user's conditions are bracketed as one group, so the folder AND covers all of them.
            if (lvFolders.Items.Count > 0 && filterLines.Count > 0)
            {
                // The first user line gains one opening bracket and the last gains one closing
                // bracket. With one user line, both counts go to the same line.
                filterLines[0].OpenBracketsCount++;
                filterLines[filterLines.Count - 1].ClosedBracketsCount++;
            }

            Rule.Filter = filter;
        }

        /// <summary>
        /// Rule.Type is set after the base call, so W3C is the value left when this method returns.
        /// </summary>
        protected override void SaveGeneral()
        {
            base.SaveGeneral();

            Rule.Type = RuleType.W3C;
        }

        /// <summary>
        /// Replaces the whole folder list with the current list view texts, in display order.
        /// </summary>
        private void SaveLogsPage()
        {
            Rule.W3CFolders.Clear();
            foreach (ListViewItem item in lvFolders.Items)
            {
                Rule.W3CFolders.Add(item.Text);
            }
        }

        /// <summary>
        /// Adds one file_name = path line per folder, each linked with OR. For folders A and B this
        /// gives "(file_name = A OR file_name = B) AND" before the user's lines. One folder gets no
        /// brackets, because first == last. With no folders, nothing is added and both references
        /// stay null, so both checks below are skipped.
        /// </summary>
        private void SaveLogsConditions(Filter filter)
        {
            FilterLine first = null;
            FilterLine last = null;
            FilterLine line;

            foreach (ListViewItem item in lvFolders.Items)
            {
                line = new FilterLine();
                line.SqlFieldName = "file_name";
                line.FieldOperator = FieldOperator.Equal;
                line.FieldType = FieldType.String;
                line.Value = item.Text;
                line.IsExtended = false;
                line.LineLinkOperator = LineLinkOperator.OR;
                if (first == null)
                {
                    first = line;
                }
                last = line;
                filter.Lines.Add(line);
            }

            if (first != last)
            {
                first.OpenBracketsCount++;
                last.ClosedBracketsCount++;
            }

            // The last folder line's link is changed to AND, which joins the folder group to
            // whatever follows it.
            if (last != null)
                last.LineLinkOperator = LineLinkOperator.AND;
        }

        /// <summary>
        /// With no conditions, the user is asked whether to go on. Answering No keeps the page and
        /// focuses Add; answering Yes still goes through the bracket check.
        /// </summary>
        private bool ValidateConditionsPage()
        {
            if (filterLines.Count == 0)
            {
                if (MsgBox.Show(Resources.NoW3CFiltersConfigured
                            , MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    btnAdd.Focus();
                    return false;
                }
            }

            if (!ValidateBracketsNumber())
            {
                MsgBox.Show(Resources.InvalidBrackets, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps a running bracket depth over the lines. Each line's openings are added before its
        /// closings are taken away, so "(x)" on one line is valid. The depth must never drop below
        /// zero and must end at zero. For example, counts (1,0),(0,1) give depth 1 then 0, which is
        /// valid, while a first line with (0,1) gives -1, which fails.
        /// </summary>
        private bool ValidateBracketsNumber()
        {
            int num = 0;
            bool res = true;
            foreach (FilterLine filterLine in filterLines)
            {
                num += filterLine.OpenBracketsCount;
                if (num - filterLine.ClosedBracketsCount < 0)
                {
                    res = false;
                    break;
                }
                num -= filterLine.ClosedBracketsCount;
            }

            if (num > 0)
                res = false;

            return res;
        }

        /// <summary>
        /// Edit needs exactly one selected row, because it edits a single line; Remove accepts any
        /// number of rows.
        /// </summary>
        private void UpdateConditionsPage()
        {
            btnEdit.Enabled = (lvRestrictions.SelectedIndices.Count == 1);
            btnRemove.Enabled = (lvRestrictions.SelectedIndices.Count > 0);
        }

        /// <summary>
        /// Setting VirtualListSize changes the row count, and Refresh makes the list ask
        /// RetrieveVirtualItem again for rows whose contents changed.
        /// </summary>
        private void UpdateFiltersList()
        {
            lvRestrictions.VirtualListSize = filterLines.Count;
            lvRestrictions.Refresh();
        }

        private void UpdateLogsPage()
        {
            btnRemoveFolder.Enabled = (lvFolders.SelectedItems.Count > 0);
        }

        /// <summary>
        /// Builds the four columns: open brackets plus field name, operator text, value plus close
        /// brackets, and link. ImageIndex 0 is the "rule.ico" entry of imageList.
        /// </summary>
        private ListViewItem AddFilter(FilterLine filter)
        {
            ListViewItem item = new ListViewItem(this.GetOpenBrackets(filter) + filter.FieldName);

            item.SubItems.Add(DW3CRuleProperties.FieldOperatorToString(filter.FieldOperator, filter.NotOperator));

            item.SubItems.Add(filter.DisplayValue + this.GetCloseBrackets(filter));

            item.SubItems.Add(this.LinkOpToString(filter.LineLinkOperator));
            item.ImageIndex = 0;
            return item;
        }

        /// <summary>
        /// Any value other than AND or OR is shown as "AND".
        /// </summary>
        private string LinkOpToString(LineLinkOperator op)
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

        /// <summary>
        /// Two opening brackets give "(( ", and zero gives an empty string, so the field name is
        /// not indented.
        /// </summary>
        private string GetOpenBrackets(FilterLine filter)
        {
            string res = "";
            for (int i = 0; i < filter.OpenBracketsCount; i++)
                res += "(";

            if (res.Length > 0)
                res += " ";

            return res;
        }

        /// <summary>
        /// Two closing brackets give " ))", with the space placed before the brackets so they sit
        /// apart from the value.
        /// </summary>
        private string GetCloseBrackets(FilterLine filter)
        {
            string res = "";
            for (int i = 0; i < filter.ClosedBracketsCount; i++)
                res += ")";

            if (res.Length > 0)
                res = " " + res;

            return res;
        }

        #region Wizard Events

        #region Welcome Page

        /// <summary>
        /// The designer appends both pages to the end of the page list. They are moved to positions
        /// 1 and 2, right after the page at index 0, so folders come before conditions.
        /// </summary>
        private void NewW3CRuleWizard_Load(object sender, EventArgs e)
        {
            wizard.Pages.Remove(wizardPageFolders);
            wizard.Pages.Remove(wizardPageConditions);

            wizard.Pages.Insert(1, wizardPageFolders);
            wizard.Pages.Insert(2, wizardPageConditions);
            wizard.NextTo(wizardPageWelcome);
            UpdateConditionsPage();
        }

        #endregion

        #region ConditionsPage

        /// <summary>
        /// The new line is appended, and then the selection is moved to the last row, which is the
        /// one just added.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            DFilterCondition dlg = new DFilterCondition(LogType.W3C);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                filterLines.Add(dlg.FilterLine);
                UpdateFiltersList();
                lvRestrictions.SelectedIndices.Clear();
                lvRestrictions.SelectedIndices.Add(lvRestrictions.VirtualListSize - 1);
            }
        }

        /// <summary>
        /// The dialog gets the stored FilterLine object itself, and on OK only the list is redrawn.
        /// The entry in filterLines is not replaced.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                DFilterCondition dlg = new DFilterCondition(LogType.W3C);
                dlg.FilterLine = filterLines[lvRestrictions.SelectedIndices[0]];

                

                if (dlg.ShowDialog() == DialogResult.OK)
                    UpdateFiltersList();
            }
        }

        /// <summary>
        /// SelectedIndices is read while the list still has its old size. Removing from the highest
        /// index down keeps the lower indices pointing at the right lines.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            for (int i = lvRestrictions.SelectedIndices.Count - 1; i >= 0; i--)
                filterLines.RemoveAt(lvRestrictions.SelectedIndices[i]);

            UpdateFiltersList();
            UpdateConditionsPage();
        }

        private void lvRestrictions_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateConditionsPage();
        }

        /// <summary>
        /// The last row's link column is blanked, because nothing follows it to link to.
        /// </summary>
        private void lvRestrictions_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = AddFilter(filterLines[e.ItemIndex]);
            if (e.ItemIndex == lvRestrictions.VirtualListSize - 1)
            {
                e.Item.SubItems[3].Text = "";
            }
        }

        private void lvRestrictions_DoubleClick(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count == 1)
                btnEdit_Click(sender, e);
        }

        /// <summary>
        /// Delete removes the selected rows. Shift+9 and Shift+0 remove a left or right bracket,
        /// and Ctrl+9 and Ctrl+0 add one. The bracket handlers ignore their arguments, so null is
        /// passed.
        /// </summary>
        private void lvRestrictions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && lvRestrictions.SelectedIndices.Count > 0)
                btnRemove_Click(sender, e);

            if (e.KeyCode == Keys.D9 && e.Shift)
                this.mnuBracketRemoveLeft_Click(null, null);
            if (e.KeyCode == Keys.D0 && e.Shift)
                this.mnuBracketRemoveRight_Click(null, null);
            if (e.KeyCode == Keys.D9 && e.Control)
                this.mnuBracketAddLeft_Click(null, null);
            if (e.KeyCode == Keys.D0 && e.Control)
                this.mnuBracketAddRight_Click(null, null);
        }

        /// <summary>
        /// Add, Edit and Remove mirror the enabled state of their buttons. The bracket items are
        /// judged on the first selected line only, because the bracket handlers act on that line
        /// alone.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            addToolStripMenuItem.Enabled = btnAdd.Enabled;
            editToolStripMenuItem.Enabled = btnEdit.Enabled;
            removeToolStripMenuItem.Enabled = btnRemove.Enabled;
            setOpToolStripMenuItem.Enabled = lvRestrictions.SelectedIndices.Count > 0;

            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];

                this.bracketsToolStripMenuItem.Enabled = true;
                this.mnuBracketAddLeft.Enabled = (filter.OpenBracketsCount < maxBracketsNumber);
                this.mnuBracketAddRight.Enabled = (filter.ClosedBracketsCount < maxBracketsNumber);
                this.mnuBracketRemoveLeft.Enabled = (filter.OpenBracketsCount > 0);
                this.mnuBracketRemoveRight.Enabled = (filter.ClosedBracketsCount > 0);
            }
            else
                this.bracketsToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Sets AND on every selected line, including the last one, whose link is shown blank.
        /// </summary>
        private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (int i in lvRestrictions.SelectedIndices)
                filterLines[i].LineLinkOperator = LineLinkOperator.AND;

            UpdateFiltersList();
        }

        private void oRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (int i in lvRestrictions.SelectedIndices)
                filterLines[i].LineLinkOperator = LineLinkOperator.OR;

            UpdateFiltersList();
        }

        #endregion

        #region ActionsPage

        /// <summary>
        /// When validation fails, the target page is set back to the conditions page.
        /// </summary>
        private void wizardPageConditions_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            if (!ValidateConditionsPage())
                e.Page = wizardPageConditions;
        }

        #endregion

        #region FolderPage

        /// <summary>
        /// Joins folder and file name with exactly one backslash. For example, "C:\logs" and
        /// "ex.log" give "C:\logs\ex.log", and an empty folder leaves just the file name. The item
        /// key is the path in invariant lower case, so a path already listed in any letter case is
        /// selected instead of being added again.
        /// </summary>
        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            DlgBrowseW3Folder dlg = new DlgBrowseW3Folder();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string path = dlg.edFolder.Text.Trim();
                if (path.Length > 0 && !path.EndsWith("\\"))
                    path += "\\";

                path += dlg.edFile.Text;
                ListViewItem[] items = lvFolders.Items.Find(path.ToLower(CultureInfo.InvariantCulture), false);

                lvFolders.SelectedItems.Clear();
                if (items.Length == 0)
                {
                    ListViewItem item = lvFolders.Items.Add(path.ToLower(CultureInfo.InvariantCulture), path, 0);
                    item.Selected = true;
                    item.EnsureVisible();
                }
                else
                {
                    items[0].Selected = true;
                    items[0].EnsureVisible();
                }
                UpdateLogsPage();
            }
        }

        private void btnRemoveFolder_Click(object sender, EventArgs e)
        {
            if (lvFolders.SelectedIndices.Count > 0)
            {
                foreach (ListViewItem item in lvFolders.SelectedItems)
                    lvFolders.Items.Remove(item);

                UpdateLogsPage();
            }
        }

        private void wizardPageFolders_ShowFromNext(object sender, EventArgs e)
        {
            UpdateLogsPage();
        }

        private void lvFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateLogsPage();
        }

        private void lvFolders_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            UpdateLogsPage();
        }

        /// <summary>
        /// Splits the item text into folder and file name for the dialog, and on OK rebuilds it the
        /// same way as when adding. Only the item text is changed.
        /// </summary>
        private void lvFolders_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lvFolders.SelectedItems.Count == 1)
            {
                ListViewItem item = lvFolders.SelectedItems[0];
                DlgBrowseW3Folder dlg = new DlgBrowseW3Folder();
                dlg.edFolder.Text = Path.GetDirectoryName(item.Text);
                dlg.edFile.Text = Path.GetFileName(item.Text);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string path = dlg.edFolder.Text;
                    if (path.Length > 0 && !path.EndsWith("\\"))
                        path += "\\";

                    path += dlg.edFile.Text;
                    item.Text = path;
                }
            }
        }
        #endregion

        #endregion


        /// <summary>
        /// The largest number of brackets allowed on each side of a single line. Both the menu
        /// enabling and the add handlers check against it.
        /// </summary>
        private int maxBracketsNumber = 2;

        /// <summary>
        /// Only the first selected line changes. Refresh is enough here, because the row count
        /// stays the same.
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
                }
            }
        }

        private void mnuBracketRemoveLeft_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                if (filter.OpenBracketsCount > 0)
                {
                    filter.OpenBracketsCount--;
                    lvRestrictions.Refresh();
                }
            }
        }

        private void mnuBracketAddRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                if (filter.ClosedBracketsCount < maxBracketsNumber)
                {
                    filter.ClosedBracketsCount++;
                    lvRestrictions.Refresh();
                }
            }
        }

        private void mnuBracketRemoveRight_Click(object sender, EventArgs e)
        {
            if (lvRestrictions.SelectedIndices.Count > 0)
            {
                FilterLine filter = filterLines[lvRestrictions.SelectedIndices[0]];
                if (filter.ClosedBracketsCount > 0)
                {
                    filter.ClosedBracketsCount--;
                    lvRestrictions.Refresh();
                }
            }
        }
    }
}
