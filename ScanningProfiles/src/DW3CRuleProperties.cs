/*
 * Edits the log list and filter conditions of one or more W3C scanning rules and writes them back
 * into each rule's Filter. On load, the folder list is filled from Rule only when all edited rules
 * hold the same paths. The conditions are read from Rule.Filter after the leading per-log lines
 * are skipped. On save, the folders go back into W3CFolders, and each filter is rebuilt as the log
 * lines followed by the user's conditions, which GroupConditions may wrap in brackets. The
 * filterLines list is shared by the virtual conditions list view, the edit handlers and the save
 * path, and lvFolders.Tag carries a "folders edited" flag from the folder handlers to the save
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonUtils.PropertyPage;
using CommonUtils;
using System.IO;
using System.Globalization;
using Logger;
using selmcrmi.ActionsSettings;
using selmcrmi.SubjectSettings;
using selmcrmi.FiltersSettings;
using selmcrmi.RulesSettings;
using selmcrmi.DbStructure;
using CalvaTro.UI.ToolStrips;
using ScanningProfiles.PropertyPages;


namespace ScanningProfiles
{
	/// <summary>
	/// Rule, Rules, SingleRule, IsDirty and isValid are not declared here and the class is not
	/// partial, so they come from DRulePropertiesBase.
	/// </summary>
	public class DW3CRuleProperties : DRulePropertiesBase
	{
		#region variables
		/// <summary>
		/// Holds the user's conditions in display order, without the generated log lines. It backs
		/// the virtual lvRestrictions view, so its indexes are the view's item indexes.
		/// </summary>
		List<FilterLine> filterLines;
		#endregion
		
		#region object construction
		public DW3CRuleProperties() : base()
		{
			InitializeComponent();

			// Application-specific initialization
			contextMenuStrip.Renderer = new ContextMenuStripRenderer();
			filterLines = new List<FilterLine>();
			 
			RuleLogType = RuleType.W3C;
		}
		#endregion

		#region form events

		/// <summary>
		/// Tabs are built first and the button states are updated last, so Edit, Remove and Remove
		/// Folder start disabled or enabled to match the freshly loaded lists.
		/// </summary>
		private void DW3CRuleProperties_Load(object sender, EventArgs e)
		{
			LoadTabPages();
			LoadLogsPage();
			LoadConditionsPage();
			UpdateConditionsPage();
			UpdateLogsPage();
		}
		
		#endregion

		#region events handling

		/// <summary>
		/// When the rule has no filter or no lines, nothing is loaded and the list stays empty. For
		/// example, with 2 folders and stored lines L0 to L4, L0 and L1 are skipped and L2, L3 and
		/// L4 are loaded.
		/// </summary>
		void LoadConditionsPage()
		{
			if(Rule.Filter != null &&
				Rule.Filter.Lines != null)
			{
				int i = 0;
				filterLines.Clear();
				// The stored filter begins with one "file_name" line per log written by
				// SaveLogsConditions, so the first W3CFolders.Count lines are skipped and only the
				// user's own conditions are loaded. This holds only while the folder count matches
				// the number of log lines saved with the filter.
				foreach (FilterLine line in Rule.Filter.Lines.Lines)
				{
					if (Rule.W3CFolders == null || Rule.W3CFolders.Count <= i)
					{
						filterLines.Add(line);
					}
					i++;
				}
				// Resizes the virtual list so the view asks for exactly filterLines.Count items.
				UpdateFiltersList();
			}
		}

		/// <summary>
		/// Fills lvFolders from the first rule, Rule, once all rules are known to hold the same
		/// paths.
		/// </summary>
		void LoadLogsPage()
		{
			lvFolders.Items.Clear();
			// Tag records whether the user changed the folder list. SaveLogsPage reads it to
			// decide whether to overwrite the folders of several rules at once.
			lvFolders.Tag = false;
			// When several rules are edited together, the folder list is shown only if every
			// adjacent pair matches; otherwise the list stays empty and Tag stays false, so
			// SaveLogsPage leaves each rule's folders as they are.
			for (int i = 0; i < Rules.Count - 1; i++)
			{
				// Both directions are tested because CompareRulesFolders is one-way. For example,
				// {A} against {A, B} passes one way but fails the other, so the pair counts as
				// different.
				if (!CompareRulesFolders(Rules[i].W3CFolders, Rules[i + 1].W3CFolders) ||
					!CompareRulesFolders(Rules[i + 1].W3CFolders, Rules[i].W3CFolders))
				{
					return;
				}
			}
			for(int i = 0; i < Rule.W3CFolders.Count; i++)
			{
				// The lower-cased path is the item key, which lets btnAddFolder_Click find
				// duplicates by path regardless of case while the text keeps the original casing.
				lvFolders.Items.Add(
					Rule.W3CFolders[i].ToLower(CultureInfo.InvariantCulture),
					Rule.W3CFolders[i],
					0
					);
			}
		}

		/// <summary>
		/// The tabs are cleared and re-added, so the order here is the display order. Conditions
		/// are shown only for a single rule, which matches SaveData saving conditions only in that
		/// case.
		/// </summary>
		void LoadTabPages()
		{
			tabProperties.TabPages.Clear();
			tabProperties.TabPages.Add(tabPageGeneral);
			tabProperties.TabPages.Add(tabPageLogs);
			if (SingleRule)
			{
				tabProperties.TabPages.Add(tabPageConditions);
			}
			tabProperties.TabPages.Add(tabPageAction);
			tabProperties.TabPages.Add(tabPageThreshold);
		}

		/// <summary>
		/// The check runs one way only: it is true when every entry of x appears in y, ignoring
		/// case. Extra entries in y are not noticed, and an empty x always matches.
		/// </summary>
		bool CompareRulesFolders(List<string> x, List<string> y)
		{
			for (int i = 0; i < x.Count; i++)
			{
				bool found = false;
				for(int j = 0; j < y.Count; j++)
				{
					// The true argument makes the comparison ignore case, using the current
					// culture.
					if(String.Compare(x[i], y[j], true) == 0)
					{
						found = true;
						break;
					}
				}

				if(!found)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// isValid is checked first, so the conditions checks and their message boxes run only when
		/// it is already true.
		/// </summary>
		private bool DW3CRuleProperties_ValidateData()
		{
			return isValid && ValidateConditionsPage();
		}

		/// <summary>
		/// With several rules the conditions tab is hidden and nothing is checked, so validation
		/// passes.
		/// </summary>
		bool ValidateConditionsPage()
		{
			if(SingleRule)
			{
				// An empty condition list is allowed only if the user answers Yes to the warning.
				if (filterLines.Count == 0)
				{
					tabProperties.SelectedTab = tabPageConditions;
                    if (MsgBox.Show(Properties.Resources.NoW3CFiltersConfigured, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
					{
						btnAdd.Focus();
						return false;
					}
                }

				// An empty list passes this check, because the running bracket count stays at
				// zero.
				if (!ValidateBracketsNumber())
				{
					tabProperties.SelectedTab = tabPageConditions;

                    MsgBox.Show(Properties.Resources.InvalidBrackets, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
            }
			return true;
		}

		/// <summary>
		/// Walks the lines in order, keeping a running count of open brackets. It fails as soon as
		/// a line closes more than is open, and fails at the end if any bracket is left open. For
		/// example, lines with (open, close) of (1,0), (0,2) fail on the second line, while (2,0),
		/// (0,1), (0,1) pass.
		/// </summary>
		bool ValidateBracketsNumber()
		{
			int count = 0;
            // This local is separate from the isValid read by DW3CRuleProperties_ValidateData.
            bool isValid = true;

            foreach (FilterLine filterLine in filterLines)
			{
				// Opens on a line are added before its closes are subtracted, so "(a)" on one line
				// balances.
				count += filterLine.OpenBracketsCount;
				if(count - filterLine.ClosedBracketsCount < 0)
				{
					isValid = false;
					break;
				}
                count -= filterLine.ClosedBracketsCount;
            }
            if (count > 0)
            {
				isValid = false;
            }
			return isValid;
		}

		/// <summary>
		/// With several rules and an unedited folder list, nothing is written, so each rule keeps
		/// both its folders and its filter.
		/// </summary>
		void DW3CRuleProperties_SaveData(bool isNew, PropertyPageBase sender)
		{
			if (SingleRule)
			{
				// Both calls take their logs from lvFolders, so the saved folder count equals the
				// number of leading log lines, and LoadConditionsPage relies on that to skip them.
				SaveLogsPage();
				SaveConditionsPage();
			}
			else if ((bool)lvFolders.Tag)
			{
				// Each rule keeps its own conditions; only its leading log lines are replaced.
				List<List<FilterLine>> conditions = new List<List<FilterLine>>();
				// Conditions must be cut out before SaveLogsPage replaces W3CFolders, because the
				// skip count is the rule's old folder count. For example, a rule with 3 old
				// folders and 1 new one would otherwise keep 2 stale log lines as conditions.
				for (int i = 0; i < Rules.Count; i++)
				{
					List<FilterLine> lines = new List<FilterLine>();
					if (Rules[i].Filter != null && Rules[i].Filter.Lines != null)
					{
						int n = 0;
						foreach (FilterLine line in Rules[i].Filter.Lines.Lines)
						{
							// This uses the same positional skip rule as LoadConditionsPage.
							if (Rules[i].W3CFolders == null || Rules[i].W3CFolders.Count <= n)
							{
								lines.Add(line);
							}
							n++;
						}
					}
					conditions.Add(lines);
				}
				SaveLogsPage();
				for (int i = 0; i < Rules.Count; i++)
				{
					Filter filter = Rules[i].Filter;
					if (filter == null)
					{
						filter = new Filter();
					}
					else
					{
						// conditions[i] is a separate list, so clearing the filter's lines here
						// does not drop the conditions saved above.
						filter.Lines.Lines.Clear();
					}
					filter.IsRule = true;
					SaveLogsConditions(filter);
					// lvFolders holds one list for every rule here, so each rule's conditions are
					// grouped against the same number of log lines.
					GroupConditions(conditions[i]);
					foreach (FilterLine line in conditions[i])
					{
						filter.Lines.Add(line);
					}
					Rules[i].Filter = filter;
				}
			}
		}

		/// <summary>
		/// The log lines must be written before the user's conditions, because LoadConditionsPage
		/// skips leading lines by position.
		/// </summary>
		void SaveConditionsPage()
		{
			// Copy filter lines collection
			Filter filter = Rule.Filter;
			if (filter == null)
			{
				filter = new Filter();
			}
			else
			{
				// Clearing and refilling the existing filter keeps the same Filter instance
				// attached to the rule.
				filter.Lines.Lines.Clear();
			}

			filter.IsRule = true;
			SaveLogsConditions(filter);
			GroupConditions(filterLines);

			foreach (FilterLine filterLine in filterLines)
			{
				filter.Lines.Add(filterLine);
			}
			Rule.Filter = filter;
		}

		/// <summary>
		/// The last log line joins the conditions with AND, which binds tighter than OR, so
		/// conditions with an OR outside any bracket are wrapped in one pair of brackets.
		/// </summary>
		void GroupConditions(List<FilterLine> lines)
		{
			// With no logs, nothing is ANDed in front of the conditions, so they are left
			// unbracketed.
			if (lvFolders.Items.Count == 0)
				return;
			int depth = 0;
			// The last line is not examined, because its link operator joins to nothing that
			// follows.
			for (int i = 0; i < lines.Count - 1; i++)
			{
				depth += lines[i].OpenBracketsCount - lines[i].ClosedBracketsCount;
				// A depth of zero or less means the OR sits outside every bracket. For example, A
				// OR B AND C becomes (A OR B AND C). Without that, the log line AND A OR B AND C
				// would split into (log AND A) OR (B AND C).
				if (depth <= 0 && (lines[i].LineLinkOperator == LineLinkOperator.Or || lines[i].LineLinkOperator == LineLinkOperator.OrNot))
				{
					// A single pair is added and the method returns at the first such OR. After a
					// save, the first line's added bracket keeps the depth above zero, so loading
					// and saving again adds no further pair.
					lines[0].OpenBracketsCount++;
					lines[lines.Count - 1].ClosedBracketsCount++;
					return;
				}
			}
		}
					
		/// <summary>
		/// Each log becomes a "file_name" StrictLike line joined by OR. With two or more logs, the
		/// group is wrapped in one pair of brackets. For example, logs A, B, C become "(A OR B OR
		/// C) AND" followed by the user's conditions. With a single log, no brackets are added.
		/// With no logs, nothing is added.
		/// </summary>
		void SaveLogsConditions(Filter filter)
		{
			FilterLine firstLine = null;
			FilterLine lastLine = null;
            // Save filters from Logs to the rule
			foreach (ListViewItem folder in lvFolders.Items)
			{
				FilterLine line = new FilterLine();
				line.SqlFieldName = "file_name";
				line.FieldOperator = FieldOperator.StrictLike;
				line.FieldType = FieldType.FilterFieldStringType;
				// The stored value is the item text in its original casing, not the lower-cased
				// key.
				line.Value = folder.Text;
				line.IsExtended = false;
				// Every log line starts with OR, and only the last is changed to AND below.
				line.LineLinkOperator = LineLinkOperator.Or;
                
                if (firstLine == null)
                {
                    firstLine = line;
                }
                lastLine = line;

                filter.Lines.Add(line);
			}
            if (firstLine != lastLine)//if filters are separated with Or operators we add brackets
            {
                // add brackets
                firstLine.OpenBracketsCount += 1;
                lastLine.ClosedBracketsCount += 1;
            }
            //the last line is joined with And
            //because it will be related with next lines
            if (lastLine != null)
            {
                // The last log line links to the first user condition, so it must be AND;
                // otherwise the log restriction would be ORed with the conditions.
                lastLine.LineLinkOperator = LineLinkOperator.And;
            }
		}

		/// <summary>
		/// The same item texts are written into every rule, replacing its previous list.
		/// </summary>
		void SaveLogsPage()
		{
			// With one rule, the list is always saved. With several rules, it is saved only when
			// the user edited it, so rules with differing folders keep their own lists.
			if (SingleRule || (bool)lvFolders.Tag)
			{
				for (int i = 0; i < Rules.Count; i++)
				{
					Rules[i].W3CFolders.Clear();
					foreach (ListViewItem folder in lvFolders.Items)
					{
						Rules[i].W3CFolders.Add(folder.Text);
					}
				}
			}
		}

		/// <summary>
		/// Edit needs exactly one selected line because btnEdit_Click works on the first selected
		/// index only. Remove handles any number of selected lines.
		/// </summary>
		void UpdateConditionsPage()
		{
			btnEdit.Enabled = (lvRestrictions.SelectedIndices.Count == 1);
			btnRemove.Enabled = (lvRestrictions.SelectedIndices.Count > 0);
		}

		/// <summary>
		/// In virtual mode, rows come only from RetrieveVirtualItem. Any change to filterLines
		/// therefore needs this call, or the view keeps an outdated size and outdated rows.
		/// </summary>
		void UpdateFiltersList()
		{
			lvRestrictions.VirtualListSize = filterLines.Count;
			lvRestrictions.Refresh();
		}

		/// <summary>
		/// Remove Folder is enabled only while at least one folder is selected.
		/// </summary>
		void UpdateLogsPage()
		{
			btnRemoveFolder.Enabled = 
				(lvFolders.SelectedItems.Count > 0);
		}
		#endregion
		
		#region private methods

		/// <summary>
		/// Builds the four columns: brackets and field name, operator text, value and closing
		/// brackets, then the link operator. For example, a line with two open brackets shows "(( "
		/// before its field name.
		/// </summary>
		ListViewItem AddFilter(FilterLine filter)
		{
			ListViewItem li = new ListViewItem(GetOpenBrackets(filter) + filter.FieldName);
			li.SubItems.Add(FieldOperatorToString(filter.FieldOperator, filter.NotOperator));
			li.SubItems.Add(filter.DisplayValue + GetCloseBrackets(filter));
			li.SubItems.Add(LinkOpToString(filter.LineLinkOperator));
			li.ImageIndex = 0;
			
			return li;
		}

        /// <summary>
        /// The trailing space separates the brackets from the field name, and it is added only when
        /// there is at least one bracket.
        /// </summary>
        String GetOpenBrackets(FilterLine filter)
        {
            String result = "";
			for (int i = 0; i < filter.OpenBracketsCount; i++)
			{
                result += "(";
			}
			if (result.Length > 0)
				result += " ";
			return result;
        }

        /// <summary>
        /// The leading space separates the value from the brackets, and it is added only when there
        /// is at least one bracket.
        /// </summary>
        String GetCloseBrackets(FilterLine filter)
        {
            String result = "";
			for (int i = 0; i < filter.ClosedBracketsCount; i++)
			{
                result += ")";
			}
			if (result.Length > 0)
				result = " " + result;
			return result;
        }

		/// <summary>
		/// The not flag changes the text only for Equal, Contains and InSet. Any operator not
		/// listed, such as StrictLike, gets the default text.
		/// </summary>
		public static string FieldOperatorToString(FieldOperator op, bool not)
		{
			switch (op)
			{
				case FieldOperator.Equal:
                    if (!not) return Properties.Resources.OperatorEqual;
                    return Properties.Resources.OperatorNotEqual;

                case FieldOperator.GreaterThan:
                    return Properties.Resources.GreaterThan;

                case FieldOperator.LessThan:
                    return Properties.Resources.LessThan;

                case FieldOperator.Contains:
                    if (!not) return Properties.Resources.OperatorContains;
                    return Properties.Resources.OperatorNotContains;

                case FieldOperator.Like:
                    return Properties.Resources.OperatorLike;

                case FieldOperator.Occured:
                    return Properties.Resources.OperatorOccured;

                case FieldOperator.InSet:
                    if (!not) return Properties.Resources.ValueInSet;
                    return Properties.Resources.ValueNotInSet;

                default:
                    return Properties.Resources.Equal;
			}
		}

		/// <summary>
		/// Only And and Or have their own cases, so any other operator, such as OrNot, is shown as
		/// AND.
		/// </summary>
		public static string LinkOpToString(LineLinkOperator op)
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
		#endregion

		#region private ui functions
		
		/// <summary>
		/// The new line is appended at the end. It becomes the last row, so its link column is
		/// shown blank.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
            DFilterCondition dlg = new DFilterCondition(LogType.W3C);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// add to list
				filterLines.Add(dlg.FilterLine);
				IsDirty = true;
				UpdateFiltersList();
				// The selection is cleared first, so only the new line ends up selected.
				lvRestrictions.SelectedIndices.Clear();
				// After the list grows, the new line is the last index, so selecting
				// VirtualListSize - 1 selects it.
				lvRestrictions.SelectedIndices.Add(lvRestrictions.VirtualListSize - 1);
			}
		}

		/// <summary>
		/// Only the first selected line is edited, even when several are selected.
		/// </summary>
		private void btnEdit_Click(object sender, EventArgs e)
		{
			if (lvRestrictions.SelectedIndices.Count > 0)
			{
                DFilterCondition dlg = new DFilterCondition(LogType.W3C);
				FilterLine oldFilterLine = filterLines[lvRestrictions.SelectedIndices[0]];
				// The dialog is given the existing object, so an OK edits the line in place; only
				// a refresh is needed, not a replacement in filterLines.
				dlg.FilterLine = oldFilterLine;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					IsDirty = true;
					UpdateFiltersList();
				}
			}
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			// Indices are removed from the end backward so the earlier indices still point to the
			// right lines while removing. This relies on SelectedIndices being in ascending order.
			for (int i = lvRestrictions.SelectedIndices.Count - 1; i >= 0; i--)
			{
				filterLines.RemoveAt(lvRestrictions.SelectedIndices[i]);
			}
			IsDirty = true;
			UpdateFiltersList();
			// After removal the selection may be empty, so Edit and Remove are re-evaluated.
			UpdateConditionsPage();
		}

		private void lvRestrictions_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateConditionsPage();
		}

		private void lvRestrictions_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			// A new ListViewItem is built on every request, so rows always reflect the current
			// FilterLine values.
			e.Item = AddFilter(filterLines[e.ItemIndex]);
			// The last line has no following condition, so its link operator column is left blank.
			if (e.ItemIndex == lvRestrictions.VirtualListSize - 1)
			{
				e.Item.SubItems[3].Text = "";
			}
		}

		/// <summary>
		/// Editing starts only with exactly one selected row, the same rule that enables btnEdit.
		/// </summary>
		private void lvRestrictions_DoubleClick(object sender, EventArgs e)
		{
			if (lvRestrictions.SelectedIndices.Count == 1)
			{
				btnEdit_Click(sender, e);
			}
		}

		/// <summary>
		/// The bracket handlers ignore their arguments, so null is passed. They check the selection
		/// and the bracket limit themselves.
		/// </summary>
		private void lvRestrictions_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && lvRestrictions.SelectedIndices.Count > 0)
			{
				btnRemove_Click(sender, e);
			}
			
			// Shift+9 and Shift+0 remove a left or right bracket, and Ctrl+9 and Ctrl+0 add one,
			// matching the bracket context menu.
			if(e.KeyCode == Keys.D9 && e.Shift)
			{
				mnuBracketRemoveLeft_Click(null, null);
			}

            if(e.KeyCode == Keys.D0 && e.Shift)
            {
				mnuBracketRemoveRight_Click(null, null);
            }

			if(e.KeyCode == Keys.D9 && e.Control)
			{
				mnuBracketAddLeft_Click(null, null);
			}

            if(e.KeyCode == Keys.D0 && e.Control)
            {
				mnuBracketAddRight_Click(null, null);
            }
        }


		/// <summary>
		/// The menu copies the button states, so it never allows an action that the buttons would
		/// not. The bracket items look at the first selected line only.
		/// </summary>
		private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			addToolStripMenuItem.Enabled = btnAdd.Enabled;
			editToolStripMenuItem.Enabled = btnEdit.Enabled;
			removeToolStripMenuItem.Enabled = btnRemove.Enabled;
			setOpToolStripMenuItem.Enabled = (lvRestrictions.SelectedIndices.Count > 0);
			if(lvRestrictions.SelectedIndices.Count > 0)
			{
				FilterLine line = filterLines[lvRestrictions.SelectedIndices[0]];
				bracketsToolStripMenuItem.Enabled = true;
				// A line may hold at most maxBracketsNumber brackets on each side; the menu items
				// and the add handlers both enforce this limit.
				mnuBracketAddLeft.Enabled = line.OpenBracketsCount < maxBracketsNumber;
				mnuBracketAddRight.Enabled = line.ClosedBracketsCount < maxBracketsNumber;
				mnuBracketRemoveLeft.Enabled = line.OpenBracketsCount > 0;
				mnuBracketRemoveRight.Enabled = line.ClosedBracketsCount > 0;
			}
			else
			{
				bracketsToolStripMenuItem.Enabled = false;
			}
		}

		/// <summary>
		/// Every selected line gets AND. IsDirty is set only when at least one line is selected.
		/// </summary>
		private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
		{
			foreach (int selIndex in lvRestrictions.SelectedIndices)
			{
				filterLines[selIndex].LineLinkOperator = LineLinkOperator.And;
				IsDirty = true;
			}
			UpdateFiltersList();
		}

		/// <summary>
		/// Every selected line gets OR. IsDirty is set only when at least one line is selected.
		/// </summary>
		private void oRToolStripMenuItem_Click(object sender, EventArgs e)
		{
			foreach (int selIndex in lvRestrictions.SelectedIndices)
			{
				filterLines[selIndex].LineLinkOperator = LineLinkOperator.Or;
				IsDirty = true;
			}
			UpdateFiltersList();
		}

		/// <summary>
		/// Builds the path as folder plus file. For example, folder "logs" and file "a.log" give
		/// "logs\a.log", and folder "logs\" gives the same result without a doubled separator.
		/// </summary>
		private void btnAddFolder_Click(object sender, EventArgs e)
		{
			DlgBrowseW3Folder dlg = new DlgBrowseW3Folder();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Only the folder text is trimmed; the file text is appended as entered.
				string path = dlg.edFolder.Text.Trim();
				// Adds a separator only when the folder is not empty and lacks a trailing
				// backslash, so a blank folder gives just the file name.
				if (path.Length > 0 && !path.EndsWith("\\"))
				{
					path += "\\";
				}
				path += dlg.edFile.Text;
				
				// The search uses the lower-cased key, so a path already listed in different case
				// is selected instead of added twice.
				ListViewItem[] item = lvFolders.Items.Find(path.ToLower(CultureInfo.InvariantCulture), false);
				lvFolders.SelectedItems.Clear();
				if (item.Length == 0)
				{
					ListViewItem li = lvFolders.Items.Add(
						path.ToLower(CultureInfo.InvariantCulture),
						path, 
						0
						);
					li.Selected = true;
					li.EnsureVisible();
				}
				else
				{
					item[0].Selected = true;
					item[0].EnsureVisible();
				}
				IsDirty = true;
				UpdateLogsPage();
				// Tag is set even when an existing entry was only selected, so a save with several
				// rules still writes this list to every rule.
				lvFolders.Tag = true;
			}
		}

		/// <summary>
		/// Items leave the list, and Tag marks it as edited, so a save with several rules writes
		/// the shortened list to all of them.
		/// </summary>
		private void btnRemoveFolder_Click(object sender, EventArgs e)
		{
			if (lvFolders.SelectedIndices.Count > 0)
			{
				foreach (ListViewItem li in lvFolders.SelectedItems)
				{
					lvFolders.Items.Remove(li);
				}
				IsDirty = true;
				UpdateLogsPage();
				lvFolders.Tag = true;
			}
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
		/// The current path is split back into folder and file to prefill the dialog, and the
		/// result is rebuilt the same way as in btnAddFolder_Click.
		/// </summary>
		private void lvFolders_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if(lvFolders.SelectedItems.Count == 1)
			{
				ListViewItem li = lvFolders.SelectedItems[0];
				DlgBrowseW3Folder dlg = new DlgBrowseW3Folder();
				dlg.edFolder.Text = Path.GetDirectoryName(li.Text);
				dlg.edFile.Text = Path.GetFileName(li.Text);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					string path = dlg.edFolder.Text;
					if (path.Length > 0 && !path.EndsWith("\\"))
					{
						path += "\\";
					}
					path += dlg.edFile.Text;
					// Only the text is changed here, not the item's key, so later duplicate checks
					// still use the old path.
					li.Text = path;
					IsDirty = true;
					lvFolders.Tag = true;
				}
			}
		}

		/// <summary>
		/// Delete is routed to btnRemoveFolder_Click, which does nothing when no folder is
		/// selected.
		/// </summary>
		private void lvFolders_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				btnRemoveFolder_Click(sender, e);
			}
		}

		/// <summary>
		/// Only the first selected line changes. Refresh is enough because the row count stays the
		/// same.
		/// </summary>
		private void mnuBracketAddLeft_Click(object sender, EventArgs e)
		{
			if(lvRestrictions.SelectedIndices.Count > 0)
			{
				FilterLine line = filterLines[lvRestrictions.SelectedIndices[0]];
				if(line.OpenBracketsCount < maxBracketsNumber)
				{
					line.OpenBracketsCount += 1;
					lvRestrictions.Refresh();
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Stops at zero, so the opening count never goes negative.
		/// </summary>
		private void mnuBracketRemoveLeft_Click(object sender, EventArgs e)
		{
			if (lvRestrictions.SelectedIndices.Count > 0)
			{
				FilterLine line = filterLines[lvRestrictions.SelectedIndices[0]];
				if (line.OpenBracketsCount > 0)
				{
					line.OpenBracketsCount -= 1;
					lvRestrictions.Refresh();
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Only the first selected line changes, up to maxBracketsNumber closing brackets.
		/// </summary>
		private void mnuBracketAddRight_Click(object sender, EventArgs e)
		{
			if (lvRestrictions.SelectedIndices.Count > 0)
			{
				FilterLine line = filterLines[lvRestrictions.SelectedIndices[0]];
				if (line.ClosedBracketsCount < maxBracketsNumber)
				{
					line.ClosedBracketsCount += 1;
					lvRestrictions.Refresh();
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Stops at zero, so the closing count never goes negative.
		/// </summary>
		private void mnuBracketRemoveRight_Click(object sender, EventArgs e)
		{
			if (lvRestrictions.SelectedIndices.Count > 0)
			{
				FilterLine line = filterLines[lvRestrictions.SelectedIndices[0]];
				if (line.ClosedBracketsCount > 0)
				{
					line.ClosedBracketsCount -= 1;
					lvRestrictions.Refresh();
					IsDirty = true;
				}
			}
		}


		#endregion

        //////////////////////////////////////////////
        // The auto-generated stuff is after this here

		#region Form methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DW3CRuleProperties));
            this.tabPageConditions = new System.Windows.Forms.TabPage();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lvRestrictions = new System.Windows.Forms.ListView();
            this.columnHeaderFieldName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderOperator = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderValue = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderOp = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.setOpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aNDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.label43 = new System.Windows.Forms.Label();
            this.propertyPageHeader4 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageLogs = new System.Windows.Forms.TabPage();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.btnRemoveFolder = new System.Windows.Forms.Button();
            this.lvFolders = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.propertyPageHeader5 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.bracketsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBracketAddLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBracketRemoveLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuBracketAddRight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBracketRemoveRight = new System.Windows.Forms.ToolStripMenuItem();
            this.tabProperties.SuspendLayout();
            this.tabPageConditions.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.tabPageLogs.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageLogs);
            this.tabProperties.Controls.Add(this.tabPageConditions);
            this.tabProperties.Controls.SetChildIndex(this.tabPageConditions, 0);
            this.tabProperties.Controls.SetChildIndex(this.tabPageLogs, 0);
            // 
            // tabPageConditions
            // 
            this.tabPageConditions.Controls.Add(this.btnRemove);
            this.tabPageConditions.Controls.Add(this.btnEdit);
            this.tabPageConditions.Controls.Add(this.btnAdd);
            this.tabPageConditions.Controls.Add(this.lvRestrictions);
            this.tabPageConditions.Controls.Add(this.label43);
            this.tabPageConditions.Controls.Add(this.propertyPageHeader4);
            resources.ApplyResources(this.tabPageConditions, "tabPageConditions");
            this.tabPageConditions.Name = "tabPageConditions";
            this.tabPageConditions.UseVisualStyleBackColor = true;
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
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "rule.ico");
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // propertyPageHeader4
            // 
            resources.ApplyResources(this.propertyPageHeader4, "propertyPageHeader4");
            this.propertyPageHeader4.Image = global::ScanningProfiles.Properties.Resources.profile32;
            this.propertyPageHeader4.Name = "propertyPageHeader4";
            this.propertyPageHeader4.TabStop = false;
            this.propertyPageHeader4.Title = "Configure the filtering conditions for logs in W3C format";
            // 
            // tabPageLogs
            // 
            this.tabPageLogs.Controls.Add(this.btnAddFolder);
            this.tabPageLogs.Controls.Add(this.btnRemoveFolder);
            this.tabPageLogs.Controls.Add(this.lvFolders);
            this.tabPageLogs.Controls.Add(this.label4);
            this.tabPageLogs.Controls.Add(this.label3);
            this.tabPageLogs.Controls.Add(this.propertyPageHeader5);
            resources.ApplyResources(this.tabPageLogs, "tabPageLogs");
            this.tabPageLogs.Name = "tabPageLogs";
            this.tabPageLogs.UseVisualStyleBackColor = true;
            // 
            // btnAddFolder
            // 
            resources.ApplyResources(this.btnAddFolder, "btnAddFolder");
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.UseVisualStyleBackColor = true;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnRemoveFolder
            // 
            resources.ApplyResources(this.btnRemoveFolder, "btnRemoveFolder");
            this.btnRemoveFolder.Name = "btnRemoveFolder";
            this.btnRemoveFolder.UseVisualStyleBackColor = true;
            this.btnRemoveFolder.Click += new System.EventHandler(this.btnRemoveFolder_Click);
            // 
            // lvFolders
            // 
            this.lvFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvFolders.FullRowSelect = true;
            this.lvFolders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvFolders.HideSelection = false;
            resources.ApplyResources(this.lvFolders, "lvFolders");
            this.lvFolders.Name = "lvFolders";
            this.lvFolders.SmallImageList = this.imageList;
            this.lvFolders.UseCompatibleStateImageBehavior = false;
            this.lvFolders.View = System.Windows.Forms.View.Details;
            this.lvFolders.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvFolders_MouseDoubleClick);
            this.lvFolders.SelectedIndexChanged += new System.EventHandler(this.lvFolders_SelectedIndexChanged);
            this.lvFolders.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFolders_KeyDown);
            this.lvFolders.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvFolders_ItemSelectionChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // propertyPageHeader5
            // 
            resources.ApplyResources(this.propertyPageHeader5, "propertyPageHeader5");
            this.propertyPageHeader5.Image = global::ScanningProfiles.Properties.Resources.profile32;
            this.propertyPageHeader5.Name = "propertyPageHeader5";
            this.propertyPageHeader5.TabStop = false;
            this.propertyPageHeader5.Title = "Please select the log(s) to which the rule will apply";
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
            // DW3CRuleProperties
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "DW3CRuleProperties";
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DW3CRuleProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DW3CRuleProperties_ValidateData);
            this.Load += new System.EventHandler(this.DW3CRuleProperties_Load);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.tabProperties, 0);
            this.tabProperties.ResumeLayout(false);
            this.tabPageConditions.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.tabPageLogs.ResumeLayout(false);
            this.tabPageLogs.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabPageConditions;
		private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader4;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnAdd;
		/// <summary>
		/// Runs in virtual mode, so its rows come from filterLines through RetrieveVirtualItem
		/// rather than from stored items.
		/// </summary>
		private System.Windows.Forms.ListView lvRestrictions;
		private System.Windows.Forms.ColumnHeader columnHeaderOp;
		private System.Windows.Forms.ColumnHeader columnHeaderFieldName;
		private System.Windows.Forms.ColumnHeader columnHeaderOperator;
		private System.Windows.Forms.ColumnHeader columnHeaderValue;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem setOpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aNDToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem oRToolStripMenuItem;
		private System.Windows.Forms.TabPage tabPageLogs;
		private System.Windows.Forms.Label label3;
		private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnAddFolder;
		private System.Windows.Forms.Button btnRemoveFolder;
		/// <summary>
		/// Each item's key is the lower-cased path and its text is the path as entered. Tag holds a
		/// bool that records whether the list was edited.
		/// </summary>
		private System.Windows.Forms.ListView lvFolders;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ToolStripMenuItem bracketsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuBracketAddLeft;
		private System.Windows.Forms.ToolStripMenuItem mnuBracketRemoveLeft;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem mnuBracketAddRight;
		private System.Windows.Forms.ToolStripMenuItem mnuBracketRemoveRight;
		#endregion

		/// <summary>
		/// Caps the brackets on each side of one line. Both the menu enabling and the add handlers
		/// read it, so changing it here changes both.
		/// </summary>
		private int maxBracketsNumber = 2;
    }
}
