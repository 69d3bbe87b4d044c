/*
 * Adds a Conditions page to the rule wizard where the user builds an ordered list of Oracle Audit
 * filter lines, kept in filterLines and shown through a virtual-mode list view. Add, edit, remove,
 * operator and bracket actions change filterLines and then refresh the view, which rebuilds each
 * row on demand in lvRestrictions_RetrieveVirtualItem. Leaving the page with Next runs validation:
 * an empty list needs the user's consent, and brackets must balance. On save, after the base save,
 * the lines are written into the rule's Filter unless the wizard is read-only.
 */
using System;
using System.Collections.Generic;
using CalvaTro.UI.ToolStrips;
using CommonUtils;
using CommonUtils.Wizard;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;
using selmcrmi.RulesSettings;
using ScanningProfiles.Properties;

namespace ScanningProfiles.Wizards
{
	public class NewOracleAuditRuleWizard : NewRuleWizardBase
	{
		#region Private Members

		private System.ComponentModel.IContainer components;

		#region Wizard Pages
		private WizardPage wizardPageConditions;
		#endregion

		#region Controls
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.ListView lvRestrictions;
		private System.Windows.Forms.ColumnHeader columnHeaderFieldName;
		private System.Windows.Forms.ColumnHeader columnHeaderOperator;
		private System.Windows.Forms.ColumnHeader columnHeaderValue;
		private System.Windows.Forms.ColumnHeader columnHeaderOp;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem setOpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aNDToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem oRToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bracketsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuBracketAddLeft;
		private System.Windows.Forms.ToolStripMenuItem mnuBracketRemoveLeft;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem mnuBracketAddRight;
		private System.Windows.Forms.ToolStripMenuItem mnuBracketRemoveRight;
		private Header header2;
		private System.Windows.Forms.ImageList imageList;
		#endregion

		#endregion

		#region Constructors and Destructors

		public NewOracleAuditRuleWizard() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			contextMenuStrip.Renderer = new ContextMenuStripRenderer();
			// Starts empty; the list view's VirtualListSize stays 0 until UpdateFiltersList runs,
			// so no row is requested before this list exists.
			filterLines = new List<FilterLine>();

			RuleLogType = RuleType.OracleAudit;
		}
		#endregion

		#region Overriden Methods

		protected override void Save()
		{
			// The base save runs first, and the conditions are written only for an editable
			// wizard.
			base.Save();
			if (!IsReadOnly)
			{
                SaveConditionsPage();
			}
		}

		/// <summary>
		/// An existing Filter is reused with its lines cleared, so saving twice replaces the
		/// conditions instead of appending them again. Lines are added in list order, which the
		/// brackets and link operators depend on.
		/// </summary>
		private void SaveConditionsPage()
		{
			Filter filter;
			if (Rule.Filter == null)
			{
				filter = new Filter();
			}
			else
			{
				filter=Rule.Filter;
				filter.Lines.Lines.Clear();				
			}
			filter.IsRule = true;
			foreach (FilterLine line in filterLines)
			{
                filter.Lines.Add(line);
			}
			Rule.Filter = filter;
		}
		
		protected override void SaveGeneral()
		{
            base.SaveGeneral();
            Rule.Type = RuleType.OracleAudit;
		}
		#endregion

		#region Private Methods
		private bool ValidateConditionsPage()
		{
			// With no lines, answering Yes continues to the bracket check, which passes for an
			// empty list; answering No fails and moves focus to Add.
			if (filterLines.Count == 0  && MsgBox.Show(Resources.NoOracleFiltersConfigured, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.No)
			{
				btnAdd.Focus();
				return false;
			}
			if (!ValidateBracketsNumber())
			{
				MsgBox.Show(Resources.InvalidBrackets, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Tracks a running bracket depth in list order, adding a line's opening brackets before
		/// subtracting its closing ones, so a single line with one of each is valid. For example,
		/// lines with (open, close) of (2,0), (0,1), (0,1) give depths 2, 1, 0 and pass. A first
		/// line of (0,1) drops below zero and fails at once, and (1,0) alone leaves depth 1 and
		/// fails.
		/// </summary>
		private bool ValidateBracketsNumber()
		{
			int brackets = 0;
			bool result = true;
			foreach (FilterLine line in filterLines)
			{
				brackets += line.OpenBracketsCount;
				if (brackets - line.ClosedBracketsCount < 0)
				{
					result = false;
					break;
				}
				brackets = brackets - line.ClosedBracketsCount;
			}
			if (brackets > 0)
			{
				result = false;
			}
			return result;
		}

		private void UpdateConditionsPage()
		{
			btnEdit.Enabled = (lvRestrictions.SelectedIndices.Count == 1);
			btnRemove.Enabled = (lvRestrictions.SelectedIndices.Count > 0);
		}

		private void UpdateFiltersList()
		{
			// The count drives how many rows the virtual list asks for. Refresh redraws them, so
			// edits made to existing lines also show.
			lvRestrictions.VirtualListSize = this.filterLines.Count;
			lvRestrictions.Refresh();
		}
        /// <summary>
        /// Builds one display row with four columns: field name after its opening brackets,
        /// operator text, value before its closing brackets, and the link operator. Image index 0
        /// is the single image loaded into imageList.
        /// </summary>
        private System.Windows.Forms.ListViewItem AddFilter(FilterLine filter)
        {
            System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(GetOpenBrackets(filter) + filter.FieldName);
            item.SubItems.Add(DW3CRuleProperties.FieldOperatorToString(filter.FieldOperator, filter.NotOperator));
            item.SubItems.Add(filter.DisplayValue + GetCloseBrackets(filter));
            item.SubItems.Add(LinkOpToString(filter.LineLinkOperator));
            item.ImageIndex = 0;
            return item;
        }



        private string LinkOpToString(LineLinkOperator op)
		{
			// Any value other than AND or OR is shown as "AND".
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
		/// For OpenBracketsCount 2 this returns "(( ", and for 0 it returns an empty string, so the
		/// field name is not padded.
		/// </summary>
		private string GetOpenBrackets(FilterLine filter)
		{
			string str = "";
			for (int i = 0; i < filter.OpenBracketsCount; i++)
			{
				str += "(";
			}
			if (str.Length > 0)
			{
				str += " ";
			}
			return str;
		}

		/// <summary>
		/// For ClosedBracketsCount 1 this returns " )", placing the space between the value and the
		/// bracket.
		/// </summary>
		private string GetCloseBrackets(FilterLine filter)
		{
			string str = "";
			for (int i = 0; i < filter.ClosedBracketsCount; i++)
			{
				str += ")";
			}
			if (str.Length > 0)
			{
				str = " " + str;
			}
			return str;
		}
		#endregion

		#region Event Handling

		#region Form

		private void NewOracleAuditRuleWizard_Load(object sender, System.EventArgs e)
		{
			// InitializeComponent appends the conditions page at the end of Pages; removing and
			// reinserting it at index 1 makes it the second page.
			wizard.Pages.Remove(wizardPageConditions);
			wizard.Pages.Insert(1, wizardPageConditions);
			wizard.NextTo(wizardPageWelcome);
		}

		#region ButtonHandlers

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			DFilterCondition dialog = new DFilterCondition(LogType.OracleAudit);
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				filterLines.Add(dialog.FilterLine);
				UpdateFiltersList();
				lvRestrictions.SelectedIndices.Clear();
				// The new line is last, so VirtualListSize - 1 is its index once UpdateFiltersList
				// has set the size.
				lvRestrictions.SelectedIndices.Add(lvRestrictions.VirtualListSize - 1);
			}
		}

		private void lvRestrictions_RetrieveVirtualItem(object sender, System.Windows.Forms.RetrieveVirtualItemEventArgs e)
		{
			e.Item = AddFilter(filterLines[e.ItemIndex]);
			// The last line has nothing after it to join, so its link column is blanked; only the
			// display changes, not the stored operator.
			if (e.ItemIndex == lvRestrictions.VirtualListSize - 1)
			{
				e.Item.SubItems[3].Text = "";
			}
		}

		private void lvRestrictions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateConditionsPage();
		}

		private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			addToolStripMenuItem.Enabled = btnAdd.Enabled;
			editToolStripMenuItem.Enabled = btnEdit.Enabled;
			removeToolStripMenuItem.Enabled = btnRemove.Enabled;
			// Edit, Add and Remove follow the buttons' state. The bracket items are judged on the
			// first selected line only, within 0 and maxBracketsNumber, the same limits the click
			// handlers check.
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

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			if (lvRestrictions.SelectedIndices.Count > 0)
			{
				DFilterCondition dialog = new DFilterCondition(LogType.OracleAudit);
				// The existing FilterLine object is handed to the dialog. After OK nothing new is
				// stored in filterLines; the list is only redrawn.
				dialog.FilterLine = filterLines[lvRestrictions.SelectedIndices[0]];
				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					UpdateFiltersList();
				}
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			// Walks the selection from its end so that, with indices in ascending order, each
			// removal leaves the indices still to be removed pointing at the same lines.
			for (int i = lvRestrictions.SelectedIndices.Count - 1; 0 <= i; i--)
			{
				filterLines.RemoveAt(lvRestrictions.SelectedIndices[i]);
			}
			UpdateFiltersList();
			UpdateConditionsPage();
			}

		private void aNDToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Every selected line gets the operator, unlike the bracket actions, which change only
			// the first selected line.
			foreach (int i in lvRestrictions.SelectedIndices)
			{
				filterLines[i].LineLinkOperator = LineLinkOperator.AND;
			}
			UpdateFiltersList();
		}

		private void oRToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			foreach (int i in lvRestrictions.SelectedIndices)
			{
				filterLines[i].LineLinkOperator = LineLinkOperator.OR;
			}
			UpdateFiltersList();
			}

		/// <summary>
		/// Caps opening and closing brackets at 2 per line on each side.
		/// </summary>
		private int maxBracketsNumber = 2;
		private void mnuBracketAddLeft_Click(object sender, System.EventArgs e)
		{
			// Changes only the first selected line. Refresh is enough here because the number of
			// lines does not change.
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

		private void mnuBracketRemoveLeft_Click(object sender, System.EventArgs e)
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

		private void mnuBracketAddRight_Click(object sender, System.EventArgs e)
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

		private void mnuBracketRemoveRight_Click(object sender, System.EventArgs e)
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
		#endregion

		#endregion

		#region Next Buttons
		private void wizardPageConditions_CloseFromNext(object sender, PageEventArgs e)
		{
			if (!ValidateConditionsPage())
			{
				// Pointing e.Page back at this page keeps the wizard here when validation fails.
				e.Page = wizardPageConditions;
			}
		}
		#endregion

		#region Other events
		private void lvRestrictions_DoubleClick(object sender, System.EventArgs e)
		{
			// Editing needs exactly one selected line, matching when btnEdit is enabled.
			if (lvRestrictions.SelectedIndices.Count == 1)
			{
				btnEdit_Click(sender, e);
			}
		}

		private void lvRestrictions_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete removes the selected lines through the same path as the Remove button.
			if ((e.KeyCode == System.Windows.Forms.Keys.Delete) && (lvRestrictions.SelectedIndices.Count > 0))
			{
				btnRemove_Click(sender, e);
			}
			// Shift with 9 or 0 removes an opening or closing bracket, and Control with 9 or 0
			// adds one. The handlers ignore their arguments, so null is passed, and each checks
			// the selection and the limits itself.
			if (e.KeyCode == System.Windows.Forms.Keys.D9 && e.Shift)
			{
				mnuBracketRemoveLeft_Click(null, null);
			}
			if (e.KeyCode == System.Windows.Forms.Keys.D0 && e.Shift)
			{
				mnuBracketRemoveRight_Click(null, null);
			}
			if (e.KeyCode == System.Windows.Forms.Keys.D9 && e.Control)
			{
				mnuBracketAddLeft_Click(null, null);
			}
			if (e.KeyCode == System.Windows.Forms.Keys.D0 && e.Control)
			{
				mnuBracketAddRight_Click(null, null);
			}
		}
		#endregion

		#endregion

		#region IDisposable support
		protected override void Dispose(bool disposing)
		{
			// components owns the context menu and image list created with it in
			// InitializeComponent, so disposing it releases them.
			if (disposing)
			{
				if (components != null)
				{
                    components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

        /// <summary>
        /// Working list edited by the page. Its order defines bracket nesting and which lines each
        /// link operator joins, and SaveConditionsPage writes it into the rule in this order.
        /// </summary>
        private List<FilterLine> filterLines;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::ScanningProfiles.Wizards.NewOracleAuditRuleWizard));
			this.wizardPageConditions = new global::CommonUtils.Wizard.WizardPage();
			this.header2 = new global::CommonUtils.Wizard.Header();
			this.btnRemove = new global::System.Windows.Forms.Button();
			this.lvRestrictions = new global::System.Windows.Forms.ListView();
			this.columnHeaderFieldName = new global::System.Windows.Forms.ColumnHeader();
			this.columnHeaderOperator = new global::System.Windows.Forms.ColumnHeader();
			this.columnHeaderValue = new global::System.Windows.Forms.ColumnHeader();
			this.columnHeaderOp = new global::System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip = new global::System.Windows.Forms.ContextMenuStrip(this.components);
			this.addToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.removeToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new global::System.Windows.Forms.ToolStripSeparator();
			this.setOpToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.aNDToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.oRToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.bracketsToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnuBracketAddLeft = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnuBracketRemoveLeft = new global::System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new global::System.Windows.Forms.ToolStripSeparator();
			this.mnuBracketAddRight = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnuBracketRemoveRight = new global::System.Windows.Forms.ToolStripMenuItem();
			this.imageList = new global::System.Windows.Forms.ImageList(this.components);
			this.btnEdit = new global::System.Windows.Forms.Button();
			this.label43 = new global::System.Windows.Forms.Label();
			this.btnAdd = new global::System.Windows.Forms.Button();
			this.wizard.SuspendLayout();
			this.wizardPageWelcome.SuspendLayout();
			this.wizardPageConditions.SuspendLayout();
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizard
			// 
			this.wizard.Controls.Add(this.wizardPageConditions);
			this.wizard.Pages.AddRange(new CommonUtils.Wizard.WizardPage[] {
            this.wizardPageConditions});
			this.wizard.Controls.SetChildIndex(this.wizardPageWelcome, 0);
			this.wizard.Controls.SetChildIndex(this.wizardPageEventOccurance, 0);
			this.wizard.Controls.SetChildIndex(this.wizardPageActions, 0);
			this.wizard.Controls.SetChildIndex(this.wizardPageFinish, 0);
			this.wizard.Controls.SetChildIndex(this.wizardPageConditions, 0);
			// 
			// wizardPageConditions
			// 
			this.wizardPageConditions.Controls.Add(this.header2);
			this.wizardPageConditions.Controls.Add(this.btnRemove);
			this.wizardPageConditions.Controls.Add(this.lvRestrictions);
			this.wizardPageConditions.Controls.Add(this.btnEdit);
			this.wizardPageConditions.Controls.Add(this.label43);
			this.wizardPageConditions.Controls.Add(this.btnAdd);
			this.wizardPageConditions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPageConditions.IsFinishPage = false;
			this.wizardPageConditions.Location = new System.Drawing.Point(0, 0);
			this.wizardPageConditions.Name = "wizardPageConditions";
			this.wizardPageConditions.Size = new System.Drawing.Size(506, 307);
			this.wizardPageConditions.TabIndex = 5;
			this.wizardPageConditions.CloseFromNext += new PageEventHandler(this.wizardPageConditions_CloseFromNext);
			// 
			// header2
			// 
			this.header2.BackColor = System.Drawing.SystemColors.Control;
			this.header2.CausesValidation = false;
			this.header2.Description = "Configure the filtering conditions for the Oracle Audit logs";
			this.header2.Dock = System.Windows.Forms.DockStyle.Top;
			this.header2.Image = global::ScanningProfiles.Properties.Resources.ieframe48;
			this.header2.Location = new System.Drawing.Point(0, 0);
			this.header2.Name = "header2";
			this.header2.Size = new System.Drawing.Size(506, 74);
			this.header2.TabIndex = 66;
			this.header2.TabStop = false;
			this.header2.Title = "Conditions";
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRemove.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnRemove.Location = new System.Drawing.Point(391, 168);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(75, 23);
			this.btnRemove.TabIndex = 65;
			this.btnRemove.Text = "&Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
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
			this.lvRestrictions.Location = new System.Drawing.Point(51, 110);
			this.lvRestrictions.Name = "lvRestrictions";
			this.lvRestrictions.Size = new System.Drawing.Size(334, 172);
			this.lvRestrictions.SmallImageList = this.imageList;
			this.lvRestrictions.TabIndex = 62;
			this.lvRestrictions.UseCompatibleStateImageBehavior = false;
			this.lvRestrictions.View = System.Windows.Forms.View.Details;
			this.lvRestrictions.VirtualMode = true;
			this.lvRestrictions.SelectedIndexChanged += new System.EventHandler(this.lvRestrictions_SelectedIndexChanged);
			this.lvRestrictions.DoubleClick += new System.EventHandler(this.lvRestrictions_DoubleClick);
			this.lvRestrictions.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvRestrictions_RetrieveVirtualItem);
			this.lvRestrictions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvRestrictions_KeyDown);
			// 
			// columnHeaderFieldName
			// 
			this.columnHeaderFieldName.Text = "Field Name";
			this.columnHeaderFieldName.Width = 103;
			// 
			// columnHeaderOperator
			// 
			this.columnHeaderOperator.Text = "Operator";
			this.columnHeaderOperator.Width = 78;
			// 
			// columnHeaderValue
			// 
			this.columnHeaderValue.Text = "Value";
			this.columnHeaderValue.Width = 92;
			// 
			// columnHeaderOp
			// 
			this.columnHeaderOp.Text = "Op.";
			this.columnHeaderOp.Width = 35;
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
			this.contextMenuStrip.Size = new System.Drawing.Size(149, 120);
			this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
			// 
			// addToolStripMenuItem
			// 
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			this.addToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.addToolStripMenuItem.Text = "&Add...";
			this.addToolStripMenuItem.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.editToolStripMenuItem.Text = "&Edit...";
			this.editToolStripMenuItem.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// removeToolStripMenuItem
			// 
			this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
			this.removeToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.removeToolStripMenuItem.Text = "&Remove";
			this.removeToolStripMenuItem.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(145, 6);
			// 
			// setOpToolStripMenuItem
			// 
			this.setOpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aNDToolStripMenuItem,
            this.oRToolStripMenuItem});
			this.setOpToolStripMenuItem.Name = "setOpToolStripMenuItem";
			this.setOpToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.setOpToolStripMenuItem.Text = "Set Operator";
			// 
			// aNDToolStripMenuItem
			// 
			this.aNDToolStripMenuItem.Name = "aNDToolStripMenuItem";
			this.aNDToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
			this.aNDToolStripMenuItem.Text = "&AND";
			this.aNDToolStripMenuItem.Click += new System.EventHandler(this.aNDToolStripMenuItem_Click);
			// 
			// oRToolStripMenuItem
			// 
			this.oRToolStripMenuItem.Name = "oRToolStripMenuItem";
			this.oRToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
			this.oRToolStripMenuItem.Text = "&OR";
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
			this.bracketsToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.bracketsToolStripMenuItem.Text = "&Brackets";
			// 
			// mnuBracketAddLeft
			// 
			this.mnuBracketAddLeft.Name = "mnuBracketAddLeft";
			this.mnuBracketAddLeft.Size = new System.Drawing.Size(152, 22);
			this.mnuBracketAddLeft.Text = "+ (";
			this.mnuBracketAddLeft.Click += new System.EventHandler(this.mnuBracketAddLeft_Click);
			// 
			// mnuBracketRemoveLeft
			// 
			this.mnuBracketRemoveLeft.Name = "mnuBracketRemoveLeft";
			this.mnuBracketRemoveLeft.Size = new System.Drawing.Size(152, 22);
			this.mnuBracketRemoveLeft.Text = "- (";
			this.mnuBracketRemoveLeft.Click += new System.EventHandler(this.mnuBracketRemoveLeft_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 6);
			// 
			// mnuBracketAddRight
			// 
			this.mnuBracketAddRight.Name = "mnuBracketAddRight";
			this.mnuBracketAddRight.Size = new System.Drawing.Size(152, 22);
			this.mnuBracketAddRight.Text = ") +";
			this.mnuBracketAddRight.Click += new System.EventHandler(this.mnuBracketAddRight_Click);
			// 
			// mnuBracketRemoveRight
			// 
			this.mnuBracketRemoveRight.Name = "mnuBracketRemoveRight";
			this.mnuBracketRemoveRight.Size = new System.Drawing.Size(152, 22);
			this.mnuBracketRemoveRight.Text = ") -";
			this.mnuBracketRemoveRight.Click += new System.EventHandler(this.mnuBracketRemoveRight_Click);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "rule.ico");
			// 
			// btnEdit
			// 
			this.btnEdit.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEdit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnEdit.Location = new System.Drawing.Point(391, 139);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(75, 23);
			this.btnEdit.TabIndex = 64;
			this.btnEdit.Text = "&Edit...";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// label43
			// 
			this.label43.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label43.Location = new System.Drawing.Point(49, 93);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(272, 14);
			this.label43.TabIndex = 61;
			this.label43.Text = "Oracle Audit fields restrictions:";
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnAdd.Location = new System.Drawing.Point(391, 110);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 63;
			this.btnAdd.Text = "&Add...";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// NewOracleAuditRuleWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(506, 355);
			this.Name = "NewOracleAuditRuleWizard";
			this.Text = "New Oracle Audit Rule Wizard";
			this.Load += new System.EventHandler(this.NewOracleAuditRuleWizard_Load);
			this.Controls.SetChildIndex(this.wizard, 0);
			this.wizard.ResumeLayout(false);
			this.wizardPageWelcome.ResumeLayout(false);
			this.wizardPageWelcome.PerformLayout();
			this.wizardPageConditions.ResumeLayout(false);
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
