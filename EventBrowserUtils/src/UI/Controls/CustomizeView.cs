/*
 * Provides a three-panel settings control for a log view, switched by the Description, Colors and
 * Columns radio buttons through an OverlappedControl. The host fills LogType, FieldSettingsList,
 * DbValues and ColumnsList and then listens for the five events, which are raised as the user
 * works. Column edits change the shared ColumnHeaderItem objects in place: their visibility, their
 * order in ColumnsList and their Index. Color rules are built from the column, operator, value and
 * color pickers into Filter objects kept in colorFilters. FieldSettingsList must be assigned
 * before ColumnsList, because filling the column combo selects its first entry, and that handler
 * looks the column up in fieldSettingsList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using selmcrmi.FiltersSettings;
using selmcrmi.DbStructure;
using CommonUtils;
using EventBrowserUtils.UI.Dialogs;
using EventBrowserUtils.Settings;
using CalvaTro.UI.ToolStrips;
using EventBrowserUtils.Formatting;

namespace EventBrowserUtils.UI.Controls
{
	public class CustomizeView : UserControl
	{
		/// <summary>
		/// Close forwards the close button's click arguments. The other events are always raised
		/// with null EventArgs.
		/// </summary>
		public event EventHandler Close;
		public event EventHandler ColorsChanged;
		public event EventHandler ColorsColumnChanged;
		public event EventHandler DescriptionChanged;
		public event EventHandler ColumnsChanged;

		private LogType logType;
		/// <summary>
		/// Set only while ChangeColumnsPosition rewrites two rows, so that lvColumns_ItemCheck does
		/// not apply its last-visible-column rule to those writes.
		/// </summary>
		private bool updatingList = false;
		/// <summary>
		/// Kept in the same order as the lvColumns rows, so a row index is also a list index. The
		/// items are the caller's objects, so changes to Visible and Index reach the host directly.
		/// </summary>
		private List<ColumnHeaderItem> columnsList;
		/// <summary>
		/// Keyed by ColumnHeaderItem.Id. Every lookup uses the indexer, so a column without an
		/// entry throws KeyNotFoundException.
		/// </summary>
		private Dictionary<string, FieldsUtils> fieldSettingsList;
		private IDataFormatter dataFormatter = null;
		private IDbValues dbValues = null;
		private List<selmcrmi.FiltersSettings.Filter> colorFilters = null;
		/// <summary>
		/// When true, extended color rules use a column's AlternativeSqlFieldName if it is
		/// non-empty. The flag is also passed to the advanced color dialog.
		/// </summary>
		private bool hasExtendedGroup = false;

		#region Properties
		public LogType LogType
		{
			get
			{
				return logType;
			}
			set
			{
				logType = value;
			}
		}
		public List<ColumnHeaderItem> ColumnsList
		{
			get
			{
				return columnsList;
			}
			set
			{
				// Rebuilding selects the first filterable column, which runs
				// cbColumn_SelectedIndexChanged, so fieldSettingsList must already be set.
				columnsList = value;
				RefreshColumnsList();
			}
		}
		public Dictionary<string, FieldsUtils> FieldSettingsList
		{
			get
			{
				return fieldSettingsList;
			}
			set
			{
				fieldSettingsList = value;
			}
		}
		/// <summary>
		/// The getter checks Bottom, then Right, and falls back to Off. The setter writes all three
		/// radios, and each change runs DescriptionPositionChanged, so assigning the property can
		/// raise DescriptionChanged more than once.
		/// </summary>
		public DescriptionPositions DescriptionPosition
		{
			get
			{
				if (radioDescriptionBottom.Checked)
				{
					return DescriptionPositions.Bottom;
				}
				else if (radioDescriptionRight.Checked)
				{
					return DescriptionPositions.Right;
				}
				else
				{
					return DescriptionPositions.Off;
				}
			}
			set
			{
				radioDescriptionBottom.Checked = (value == DescriptionPositions.Bottom);
				radioDescriptionRight.Checked = (value == DescriptionPositions.Right);
				radioNoDescription.Checked = (value == DescriptionPositions.Off);
			}
		}
		public IDataFormatter DataFormatter
		{
			get
			{
				if (dataFormatter == null)
				{
					// Created lazily. Setting null makes the next read create a fresh
					// DefaultDataFormatter.
					dataFormatter = new DefaultDataFormatter();
				}
				return dataFormatter;
			}
			set
			{
				dataFormatter = value;
			}
		}
		public IDbValues DbValues
		{
			get
			{
				return dbValues;
			}
			set
			{
				dbValues = value;
			}
		}
		/// <summary>
		/// Returns the live list, not a copy. The advanced dialog's Apply replaces the whole list,
		/// so a reference taken earlier keeps pointing at the old one.
		/// </summary>
		public List<selmcrmi.FiltersSettings.Filter> ColorFilters
		{
			get
			{
				if (colorFilters == null)
				{
					colorFilters = new List<selmcrmi.FiltersSettings.Filter>();
				}
				return colorFilters;
			}
		}
		public bool HasExtendedGroup
		{
			get
			{
				return hasExtendedGroup;
			}
			set
			{
				hasExtendedGroup = value;
			}
		}
		#endregion Properties
		#region Methods
		public CustomizeView()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// assing a new ToolStripRenderer.
			contextMenuStripLvColumns.Renderer = new ContextMenuStripRenderer();
		}

		private void CustomizeView_Load(object sender, EventArgs e)
		{
			// Panel 0 is the description panel, matching btnDescription, which the designer checks
			// by default. The designer leaves PanelIndex at -1.
			overlappedControl.PanelIndex = 0;
		}
		#region Refresh and update UI
		/// <summary>
		/// Every column gets a row in lvColumns, but only filterable columns go into cbColumn.
		/// </summary>
		private void RefreshColumnsList()
		{
			if (this.ColumnsList == null)
			{
				return;
			}
			cbColumn.Items.Clear();
			lvColumns.Items.Clear();
			for (int ix = 0; ix < columnsList.Count; ix++)
			{
				ColumnHeaderItem column = columnsList[ix];
				ListViewItem lvi = lvColumns.Items.Add(column.FieldName);
				lvi.Checked = column.Visible;
				// Tag is set after Checked, so any ItemChecked raised by the Checked assignment
				// finds no Tag. It then neither writes Visible back nor raises ColumnsChanged.
				lvi.Tag = column;
				if (column.Filtrable)
				{
					cbColumn.Items.Add(column);
				}
			}
			if (cbColumn.Items.Count > 0)
			{
				// Moving from -1 to 0 raises SelectedIndexChanged, which loads the operator list
				// and the value editor for that column.
				cbColumn.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Rebuilds only the color column combo, on every columns change. This resets the selection
		/// to the first filterable column.
		/// </summary>
		private void RefreshColorFiltersColumns()
		{
			if (this.ColumnsList == null)
			{
				return;
			}
			cbColumn.Items.Clear();
			for (int ix = 0; ix < columnsList.Count; ix++)
			{
				ColumnHeaderItem column = columnsList[ix];
				if (column.Filtrable)
				{
					cbColumn.Items.Add(column);
				}
			}
			if (cbColumn.Items.Count > 0)
			{
				cbColumn.SelectedIndex = 0;
			}
		}

		private void OnDescriptionChanged()
		{
			if (DescriptionChanged != null)
			{
				DescriptionChanged(this, null);
			}
		}

		private void OnColumnsChanged()
		{
			// The combo is rebuilt before listeners are told, so they see it already consistent
			// with the new order.
			RefreshColorFiltersColumns();
			if (ColumnsChanged != null)
			{
				ColumnsChanged(this, null);
			}
		}

		private void OnColorsChanged()
		{
			if (ColorsChanged != null)
			{
				ColorsChanged(this, null);
			}
		}

		private void OnColorsColumnChanged()
		{
			if (ColorsColumnChanged != null)
			{
				ColorsColumnChanged(this, null);
			}
		}

		/// <summary>
		/// Finds an existing color rule with the same condition, looking only at the first line of
		/// each filter. Field names and display values are compared case-insensitively; the
		/// operator and Not flag must match exactly. Extended lines also compare ExtendedFieldName.
		/// Color is not compared, so the same condition picked again with a new color returns the
		/// old rule's index. The result is -1 when nothing matches.
		/// </summary>
		private int GetColorFilterIndex(FilterLine line)
		{
			for (int ix = 0; ix < colorFilters.Count; ix++)
			{
				FilterLine l = colorFilters[ix].Lines.Lines[0];
				if (!l.IsExtended)
				{
					if ((string.Compare(l.SqlFieldName, line.SqlFieldName, true) == 0)
						&& (l.FieldOperator == line.FieldOperator)
						&& (l.NotOperator == line.NotOperator)
						&& (string.Compare(l.DisplayValue, line.DisplayValue, true) == 0))
					{
						return ix;
					}
				}
				else
				{
					if ((string.Compare(l.SqlFieldName, line.SqlFieldName, true) == 0)
						&& (string.Compare(l.ExtendedFieldName, line.ExtendedFieldName, true) == 0)
						&& (l.FieldOperator == line.FieldOperator)
						&& (l.NotOperator == line.NotOperator)
						&& (string.Compare(l.DisplayValue, line.DisplayValue, true) == 0))
					{
						return ix;
					}
				}
			}
			return -1;
		}

		private bool ExistsFilter(string name)
		{
			for (int ix = 0; ix < colorFilters.Count; ix++)
			{
				if (string.Compare(name, colorFilters[ix].Name, true) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds "field operator value", with the NotEqual text used for negated lines. On a clash
		/// the counter is appended to the name just built: if "A = x" and "A = x 1" exist, the
		/// result is "A = x 1 2".
		/// </summary>
		private string CreateColorFilterName(FilterLine line)
		{
			int ix = 1;
			string strName = string.Format("{0} {1} {2}", line.FieldName,
				line.NotOperator ? Properties.Resources.NotEqual : FormatUtils.FormatFieldOperator(line.FieldOperator), line.DisplayValue);
			while (ExistsFilter(strName))
			{
				strName = string.Format("{0} {1}", strName, ix);
				ix++;
			}
			return strName;
		}

		private selmcrmi.FiltersSettings.Filter CreateColorFilter()
		{
			selmcrmi.FiltersSettings.Filter generalFilter = new selmcrmi.FiltersSettings.Filter();
			FilterLine line = new FilterLine();
			ColumnHeaderItem column = (ColumnHeaderItem)(cbColumn.SelectedItem);
			// The extended path applies only to extended columns in BYSTANDARD or BYTIME logs.
			// Every other case takes the standard path, which needs a fieldSettingsList entry.
			if (column.IsExtended && (logType == LogType.BYSTANDARD || logType == LogType.BYTIME))
			{
				UpdateStdExtRestriction(line);
			}
			else
			{
				UpdateStandardRestriction(line);
			}
			generalFilter.Lines.Lines.Add(line);
			generalFilter.IsColor = true;
			generalFilter.Color = colorBtn.Color.ToArgb();
			// Placeholder only: btnApply either re-indexes the list or copies the index of the
			// rule being replaced.
			generalFilter.Index = 1;
			return generalFilter;
		}

		/// <summary>
		/// Up is disabled on the first row and Down on the last. Both need exactly one selected
		/// row.
		/// </summary>
		private void UpdateColumnsConfigPanel()
		{
			// btnUp
			btnUp.Enabled = (lvColumns.SelectedIndices.Count == 1) && (lvColumns.SelectedIndices[0] != 0);
			// btnDown
			btnDown.Enabled = (lvColumns.SelectedIndices.Count == 1) && (lvColumns.SelectedIndices[0] != (lvColumns.Items.Count - 1));
		}

		/// <summary>
		/// Swaps two adjacent columns in the list and in the view. For example, Up on row 3 swaps
		/// rows 3 and 2: the column moving up gets Index 2, the other gets Index 3, and row 2
		/// becomes selected so repeated clicks keep moving the same column.
		/// </summary>
		private void ChangeColumnsPosition(int idx1, int idx2)
		{
			ColumnHeaderItem column1 = ColumnsList[idx1];
			ColumnHeaderItem column2 = ColumnsList[idx2];
			column1.Index = idx2;
			column2.Index = idx1;
			ColumnsList[idx2] = column1;
			ColumnsList[idx1] = column2;
			updatingList = true;
			lvColumns.Items[idx1].Tag = column2;
			lvColumns.Items[idx1].Text = column2.FieldName;
			lvColumns.Items[idx1].Checked = column2.Visible;
			lvColumns.Items[idx2].Tag = column1;
			lvColumns.Items[idx2].Text = column1.FieldName;
			lvColumns.Items[idx2].Checked = column1.Visible;
			lvColumns.SelectedIndices.Clear();
			lvColumns.Items[idx2].Selected = true;
			lvColumns.Items[idx2].EnsureVisible();
			updatingList = false;
			OnColumnsChanged();
		}
		#endregion Refresh and update UI
		#region Filter
		/// <summary>
		/// Builds an extended line from the current pickers. The NotEqual choice maps to the
		/// default operator with NotOperator set. Value is the displayed text as typed, with no
		/// default-value mapping.
		/// </summary>
		private void UpdateStdExtRestriction(FilterLine filterLine)
		{
			ColumnHeaderItem column = (ColumnHeaderItem)(cbColumn.SelectedItem);
			filterLine.IsExtended = true;
			filterLine.FieldName = column.FieldName;
			filterLine.SqlFieldName =
				((hasExtendedGroup && !string.IsNullOrEmpty(column.AlternativeSqlFieldName))
				? column.AlternativeSqlFieldName
				: column.SqlFieldName);
			filterLine.FieldType = column.FieldType;
			if (string.Compare((string)cbFieldOperator.SelectedItem, Properties.Resources.NotEqual, true) == 0)
			{
				filterLine.FieldOperator = default(FieldOperator);
				filterLine.NotOperator = true;
			}
			else
			{
				filterLine.FieldOperator = FormatUtils.FormatFieldOperator((string)cbFieldOperator.SelectedItem);
			}
			filterLine.ExtendedFieldName = column.Id;
			filterLine.DisplayValue = multipleControl.Value;
			filterLine.Value = filterLine.DisplayValue;
		}

		/// <summary>
		/// FieldType comes from FiltersUtils for the log type, not from the column. If the field
		/// has default values and the displayed text is one of their keys, Value becomes the mapped
		/// value, and otherwise the text itself. For example, a key "k" mapped to "v" gives
		/// DisplayValue "k" and Value "v".
		/// </summary>
		private void UpdateStandardRestriction(FilterLine filterLine)
		{
			FieldsUtils fieldUtils;
			ColumnHeaderItem column = (ColumnHeaderItem)(cbColumn.SelectedItem);
			fieldUtils = fieldSettingsList[column.Id];
			filterLine.FieldName = column.FieldName;
			filterLine.SqlFieldName = column.SqlFieldName;
			filterLine.FieldType = FiltersUtils.GetFieldType(logType, filterLine.SqlFieldName);
			if (string.Compare((string)cbFieldOperator.SelectedItem, Properties.Resources.NotEqual, true) == 0)
			{
				filterLine.FieldOperator = default(FieldOperator);
				filterLine.NotOperator = true;
			}
			else
			{
				filterLine.FieldOperator = FormatUtils.FormatFieldOperator((string)cbFieldOperator.SelectedItem);
			}
			filterLine.DisplayValue = multipleControl.Value;
			if (fieldUtils.HasDefaultValues && fieldUtils.DefaultValues.ContainsKey(filterLine.DisplayValue))
			{
				filterLine.Value = fieldUtils.DefaultValues[filterLine.DisplayValue];
			}
			else
			{
				filterLine.Value = filterLine.DisplayValue;
			}
		}
		#endregion Filter
		/// <summary>
		/// Fills the value editor with the selected column's formatted value from the given row, so
		/// Apply then colors rows matching it. Does nothing while no column is selected.
		/// </summary>
		public void UpdateColorsValue(DataRow row)
		{
			if (cbColumn.SelectedIndex != -1)
			{
				ColumnHeaderItem column = (cbColumn.Items[cbColumn.SelectedIndex] as ColumnHeaderItem);
				string v = DataFormatter.FormatData(row, column);
				multipleControl.Value = v;
			}
		}
		#endregion Methods
		#region Column actions
		/// <summary>
		/// Sets every row's check box except the one at itemIndex; -1 affects all rows. Each change
		/// passes through lvColumns_ItemCheck and lvColumns_ItemChecked.
		/// </summary>
		private void CheckAll(bool check, int itemIndex)
		{
			for (int ix = 0; ix < lvColumns.Items.Count; ix++)
			{
				if (ix != itemIndex)
				{
					lvColumns.Items[ix].Checked = check;
				}
			}
		}

		private void CheckAll(bool check)
		{
			CheckAll(check, -1);
		}
		#endregion
		#region UI Handlers
		/// <summary>
		/// Runs for both the radio being unchecked and the one being checked. The indexes follow
		/// the Panels order: description 0, colors 1, columns 2. The checked tab is shown with the
		/// window background color.
		/// </summary>
		private void PartCheckedChanged(object sender, EventArgs e)
		{
			if (btnDescription.Checked)
			{
				overlappedControl.PanelIndex = 0;
			}
			else if (btnColumns.Checked)
			{
				overlappedControl.PanelIndex = 2;
			}
			else if (btnColors.Checked)
			{
				overlappedControl.PanelIndex = 1;
			}
			btnDescription.BackColor = (btnDescription.Checked) ? SystemColors.Window : SystemColors.ControlLight;
			btnColumns.BackColor = (btnColumns.Checked) ? SystemColors.Window : SystemColors.ControlLight;
			btnColors.BackColor = (btnColors.Checked) ? SystemColors.Window : SystemColors.ControlLight;
		}

		private void lvColumns_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Refuses to uncheck the last visible column. With only row 2 checked, unchecking it
			// finds no other checked row, so the new value is forced back to Checked.
			if (!updatingList && e.NewValue == CheckState.Unchecked)
			{
				bool isLast = true;
				foreach (ListViewItem item in lvColumns.Items)
				{
					if (item.Checked && item.Index != e.Index)
					{
						isLast = false;
						break;
					}
				}
				if (isLast)
				{
					e.NewValue = CheckState.Checked;
				}
			}
		}

		private void lvColumns_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			ColumnHeaderItem column = (e.Item.Tag as ColumnHeaderItem);
			if (column != null)
			{
				// Rows without a Tag (while the list is being filled) are ignored.
				column.Visible = e.Item.Checked;
				OnColumnsChanged();
			}
		}

		private void lvColumns_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateColumnsConfigPanel();
		}

		private void btnCloseColorPanel_Click(object sender, EventArgs e)
		{
			if (Close != null)
			{
				Close(this, e);
			}
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			int idx1 = lvColumns.SelectedIndices[0];
			int idx2 = idx1 - 1;
			ChangeColumnsPosition(idx1, idx2);
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			int idx1 = lvColumns.SelectedIndices[0];
			int idx2 = idx1 + 1;
			ChangeColumnsPosition(idx1, idx2);
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			// A new condition is inserted at the front and the list is re-indexed. A matching
			// condition is replaced in place, keeping its name and index, so only its color and
			// value lines change.
			selmcrmi.FiltersSettings.Filter colorFilter = CreateColorFilter();

			int idx = GetColorFilterIndex(colorFilter.Lines.Lines[0]);
			if (idx == -1)
			{
				colorFilter.Name = CreateColorFilterName(colorFilter.Lines.Lines[0]);
				colorFilters.Insert(0, colorFilter);
				colorFilters = FiltersUtils.RedoFiltersIndexes(colorFilters);
			}
			else
			{
				colorFilter.Name = colorFilters[idx].Name;
				colorFilter.Index = colorFilters[idx].Index;
				colorFilters[idx] = colorFilter;
			}

			OnColorsChanged();
		}

		private void DescriptionPositionChanged(object sender, EventArgs e)
		{
			OnDescriptionChanged();
		}

		private void cbColumn_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Loads that field's operators and selects the first, which runs
			// cbFieldOperator_SelectedIndexChanged. The value is then cleared and the matching
			// value editor set up.
			ColumnHeaderItem column = (ColumnHeaderItem)(cbColumn.SelectedItem);
			FieldsUtils fieldUtils = fieldSettingsList[column.Id];
			cbFieldOperator.Items.Clear();
			cbFieldOperator.Items.AddRange(fieldUtils.FieldOperators.ToArray());
			cbFieldOperator.SelectedIndex = 0;
			multipleControl.Value = null;
			FieldsUtils.SetControlForField(ref multipleControl, dbValues, column, fieldUtils);
			OnColorsColumnChanged();
		}

		private void cbFieldOperator_SelectedIndexChanged(object sender, EventArgs e)
		{
			ColumnHeaderItem column = (ColumnHeaderItem)(cbColumn.SelectedItem);
			// Only boolean-like fields switch editors here. The Occured operator shows a list of
			// the field's default-value keys and selects the first; other operators show a
			// checkbox for BOOL and no editor for YESNO.
			if ((column.FieldType == FieldType.BOOL) || (column.FieldType == FieldType.YESNO))
			{
				if (string.Compare((string)cbFieldOperator.SelectedItem, Properties.Resources.Occured, true) == 0)
				{
					multipleControl.SelectedControl = ControlType.COMPLETE;
					FieldsUtils fieldUtils = fieldSettingsList[column.Id];
					if (fieldUtils.HasDefaultValues)
					{
						multipleControl.Items.Clear();
						foreach (string item in fieldUtils.DefaultValues.Keys)
						{
							multipleControl.Items.Add(item);
						}
						multipleControl.SelectedIndex = 0;
					}
				}
				else
				{
					multipleControl.SelectedControl = (column.FieldType == FieldType.BOOL)
						? ControlType.CHECKED :	ControlType.NONE;
				}
			}
		}

		private void InvalidateBtnColors(object sender, EventArgs e)
		{
			// Repaints the Colors tab button when its panel scrolls or resizes.
			btnColors.Refresh();
		}

		private void lblAdvanced_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The dialog gets a new list holding the same Filter objects, so adding, removing or
			// reordering entries there does not touch colorFilters unless Apply hands a list back.
			selmcrmi.FiltersSettings.Filter[] filters = new selmcrmi.FiltersSettings.Filter[ColorFilters.Count];
			ColorFilters.CopyTo(filters);
			List<selmcrmi.FiltersSettings.Filter> lstFilters = new List<selmcrmi.FiltersSettings.Filter>();
			lstFilters.AddRange(filters);
			DialogColorFilter dlgColorFilter = new DialogColorFilter(logType, hasExtendedGroup);
			dlgColorFilter.DbValues = dbValues;
			dlgColorFilter.Apply += new DialogColorFilter.ApplyEventHandler(dlgColorFilter_Apply);
			dlgColorFilter.ColorFilters = lstFilters;
			dlgColorFilter.ColumnsList = ColumnsList;
			dlgColorFilter.FieldSettingsList = FieldSettingsList;
			dlgColorFilter.ShowDialog();
		}

		private void lblClearColorFilters_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Clears in place, so references obtained from ColorFilters see the empty list too.
			this.colorFilters.Clear();
			OnColorsChanged();
		}

		private void dlgColorFilter_Apply(List<selmcrmi.FiltersSettings.Filter> colorFilters)
		{
			// Adopts the dialog's list as the new rule set.
			this.colorFilters = colorFilters;
			OnColorsChanged();
		}

		private void contextMenuStripLvColumns_Opening(object sender, CancelEventArgs e)
		{
			// No menu without a selected row.
			if (lvColumns.SelectedIndices.Count == 0)
			{
				e.Cancel = true;
			}
			// Uncheck-all-except needs a checked row, since that row is the one kept visible while
			// every other row is unchecked.
			uncheckAllExceptToolStripMenuItem.Enabled = (lvColumns.SelectedIndices.Count == 1)
				&& (lvColumns.Items[lvColumns.SelectedIndices[0]].Checked);
		}

		private void checkAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CheckAll(true);
		}

		private void uncheckAllExceptToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CheckAll(false, lvColumns.SelectedIndices[0]);
		}

		#endregion UI Handlers
		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblCustomizeView;
		private System.Windows.Forms.RadioButton btnColumns;
		private System.Windows.Forms.RadioButton btnColors;
		private System.Windows.Forms.RadioButton btnDescription;
		/// <summary>
		/// The order of its Panels fixes the indexes used by CustomizeView_Load and
		/// PartCheckedChanged.
		/// </summary>
		private CommonUtils.OverlappedControl overlappedControl;
		private System.Windows.Forms.Panel pnlCustomizeDescription;
		private System.Windows.Forms.Panel pnlCustomizeColors;
		private System.Windows.Forms.Panel pnlCustomizeColumns;
		private System.Windows.Forms.RadioButton radioDescriptionBottom;
		private System.Windows.Forms.RadioButton radioDescriptionRight;
		private System.Windows.Forms.RadioButton radioNoDescription;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton btnCloseColorPanel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.LinkLabel lblClearColorFilters;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.Label lblColorEvent;
		private System.Windows.Forms.ComboBox cbColumn;
		private System.Windows.Forms.ComboBox cbFieldOperator;
		private System.Windows.Forms.Label lblIn;
		private System.Windows.Forms.LinkLabel lblAdvanced;
		private System.Windows.Forms.Label lblInfo;
		private CommonUtils.ColorButton colorBtn;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.ListView lvColumns;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.Label label3;
		private CommonUtils.MultipleControl multipleControl;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripLvColumns;
		private System.Windows.Forms.ToolStripMenuItem checkAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem uncheckAllExceptToolStripMenuItem;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Texts, sizes and positions come from the resource file. cbFieldOperator's initial items
		/// are replaced whenever a column is selected. radioDescriptionRight starts checked, so
		/// DescriptionPosition starts as Right.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeView));
			this.lblCustomizeView = new System.Windows.Forms.Label();
			this.btnCloseColorPanel = new System.Windows.Forms.RadioButton();
			this.btnColumns = new System.Windows.Forms.RadioButton();
			this.btnColors = new System.Windows.Forms.RadioButton();
			this.btnDescription = new System.Windows.Forms.RadioButton();
			this.overlappedControl = new CommonUtils.OverlappedControl();
			this.pnlCustomizeColors = new System.Windows.Forms.Panel();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.colorBtn = new CommonUtils.ColorButton();
			this.label4 = new System.Windows.Forms.Label();
			this.lblClearColorFilters = new System.Windows.Forms.LinkLabel();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.lblColorEvent = new System.Windows.Forms.Label();
			this.cbColumn = new System.Windows.Forms.ComboBox();
			this.cbFieldOperator = new System.Windows.Forms.ComboBox();
			this.lblIn = new System.Windows.Forms.Label();
			this.lblAdvanced = new System.Windows.Forms.LinkLabel();
			this.multipleControl = new CommonUtils.MultipleControl();
			this.btnApply = new System.Windows.Forms.Button();
			this.lblInfo = new System.Windows.Forms.Label();
			this.pnlCustomizeColumns = new System.Windows.Forms.Panel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.lvColumns = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStripLvColumns = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.checkAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.uncheckAllExceptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panel4 = new System.Windows.Forms.Panel();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.pnlCustomizeDescription = new System.Windows.Forms.Panel();
			this.radioDescriptionBottom = new System.Windows.Forms.RadioButton();
			this.radioDescriptionRight = new System.Windows.Forms.RadioButton();
			this.radioNoDescription = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.overlappedControl.SuspendLayout();
			this.pnlCustomizeColors.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			this.pnlCustomizeColumns.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.contextMenuStripLvColumns.SuspendLayout();
			this.panel4.SuspendLayout();
			this.pnlCustomizeDescription.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblCustomizeView
			// 
			resources.ApplyResources(this.lblCustomizeView, "lblCustomizeView");
			this.lblCustomizeView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblCustomizeView.Name = "lblCustomizeView";
			// 
			// btnCloseColorPanel
			// 
			resources.ApplyResources(this.btnCloseColorPanel, "btnCloseColorPanel");
			this.btnCloseColorPanel.AutoCheck = false;
			this.btnCloseColorPanel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCloseColorPanel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(245, 243, 233);
			this.btnCloseColorPanel.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
			this.btnCloseColorPanel.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
			this.btnCloseColorPanel.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
			this.btnCloseColorPanel.Image = EventBrowserUtils.Properties.Resources.Close;
			this.btnCloseColorPanel.Name = "btnCloseColorPanel";
			this.btnCloseColorPanel.UseVisualStyleBackColor = true;
			this.btnCloseColorPanel.Click += new System.EventHandler(this.btnCloseColorPanel_Click);
			// 
			// btnColumns
			// 
			resources.ApplyResources(this.btnColumns, "btnColumns");
			this.btnColumns.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnColumns.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLightLight;
			this.btnColumns.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLightLight;
			this.btnColumns.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
			this.btnColumns.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
			this.btnColumns.ForeColor = System.Drawing.Color.Black;
			this.btnColumns.Image = EventBrowserUtils.Properties.Resources.column;
			this.btnColumns.Name = "btnColumns";
			this.btnColumns.UseVisualStyleBackColor = true;
			this.btnColumns.CheckedChanged += new System.EventHandler(this.PartCheckedChanged);
			// 
			// btnColors
			// 
			resources.ApplyResources(this.btnColors, "btnColors");
			this.btnColors.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnColors.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLightLight;
			this.btnColors.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLightLight;
			this.btnColors.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
			this.btnColors.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
			this.btnColors.ForeColor = System.Drawing.Color.Black;
			this.btnColors.Image = EventBrowserUtils.Properties.Resources.Color;
			this.btnColors.Name = "btnColors";
			this.btnColors.UseVisualStyleBackColor = true;
			this.btnColors.CheckedChanged += new System.EventHandler(this.PartCheckedChanged);
			// 
			// btnDescription
			// 
			resources.ApplyResources(this.btnDescription, "btnDescription");
			this.btnDescription.BackColor = System.Drawing.SystemColors.Window;
			this.btnDescription.Checked = true;
			this.btnDescription.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDescription.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLightLight;
			this.btnDescription.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLightLight;
			this.btnDescription.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
			this.btnDescription.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
			this.btnDescription.ForeColor = System.Drawing.Color.Black;
			this.btnDescription.Image = EventBrowserUtils.Properties.Resources.MonitorPanel4;
			this.btnDescription.Name = "btnDescription";
			this.btnDescription.TabStop = true;
			this.btnDescription.UseVisualStyleBackColor = false;
			this.btnDescription.CheckedChanged += new System.EventHandler(this.PartCheckedChanged);
			// 
			// overlappedControl
			// 
			resources.ApplyResources(this.overlappedControl, "overlappedControl");
			this.overlappedControl.BackColor = System.Drawing.SystemColors.Window;
			this.overlappedControl.Controls.Add(this.pnlCustomizeColors);
			this.overlappedControl.Controls.Add(this.pnlCustomizeColumns);
			this.overlappedControl.Controls.Add(this.pnlCustomizeDescription);
			this.overlappedControl.Name = "overlappedControl";
			this.overlappedControl.PanelIndex = -1;
			this.overlappedControl.Panels.AddRange(new System.Windows.Forms.Panel[] {
				this.pnlCustomizeDescription,
				this.pnlCustomizeColors,
				this.pnlCustomizeColumns});
			// 
			// pnlCustomizeColors
			// 
			resources.ApplyResources(this.pnlCustomizeColors, "pnlCustomizeColors");
			this.pnlCustomizeColors.Controls.Add(this.tableLayoutPanel);
			this.pnlCustomizeColors.Controls.Add(this.lblInfo);
			this.pnlCustomizeColors.Name = "pnlCustomizeColors";
			this.pnlCustomizeColors.Scroll += new System.Windows.Forms.ScrollEventHandler(this.InvalidateBtnColors);
			this.pnlCustomizeColors.Resize += new System.EventHandler(this.InvalidateBtnColors);
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.panel5, 6, 0);
			this.tableLayoutPanel.Controls.Add(this.lblClearColorFilters, 4, 1);
			this.tableLayoutPanel.Controls.Add(this.pictureBox4, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.lblColorEvent, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.cbFieldOperator, 3, 0);
			this.tableLayoutPanel.Controls.Add(this.lblIn, 5, 0);
			this.tableLayoutPanel.Controls.Add(this.lblAdvanced, 7, 1);
			this.tableLayoutPanel.Controls.Add(this.multipleControl, 4, 0);
			this.tableLayoutPanel.Controls.Add(this.btnApply, 7, 0);
			this.tableLayoutPanel.Controls.Add(this.cbColumn, 2, 0);
			this.tableLayoutPanel.MaximumSize = new System.Drawing.Size(700, 0);
			this.tableLayoutPanel.MinimumSize = new System.Drawing.Size(600, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.SystemColors.Control;
			this.panel5.Controls.Add(this.colorBtn);
			this.panel5.Controls.Add(this.label4);
			resources.ApplyResources(this.panel5, "panel5");
			this.panel5.Name = "panel5";
			// 
			// colorBtn
			// 
			resources.ApplyResources(this.colorBtn, "colorBtn");
			this.colorBtn.Automatic = "Automatic";
			this.colorBtn.BackColor = System.Drawing.Color.Transparent;
			this.colorBtn.Color = System.Drawing.Color.Blue;
			this.colorBtn.MoreColors = "More Colors...";
			this.colorBtn.Name = "colorBtn";
			this.colorBtn.UseVisualStyleBackColor = false;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// lblClearColorFilters
			// 
			resources.ApplyResources(this.lblClearColorFilters, "lblClearColorFilters");
			this.tableLayoutPanel.SetColumnSpan(this.lblClearColorFilters, 3);
			this.lblClearColorFilters.LinkColor = System.Drawing.Color.RoyalBlue;
			this.lblClearColorFilters.Name = "lblClearColorFilters";
			this.lblClearColorFilters.TabStop = true;
			this.lblClearColorFilters.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblClearColorFilters_LinkClicked);
			// 
			// pictureBox4
			// 
			resources.ApplyResources(this.pictureBox4, "pictureBox4");
			this.pictureBox4.Image = EventBrowserUtils.Properties.Resources.bullet;
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.TabStop = false;
			// 
			// lblColorEvent
			// 
			resources.ApplyResources(this.lblColorEvent, "lblColorEvent");
			this.lblColorEvent.Name = "lblColorEvent";
			// 
			// cbColumn
			// 
			resources.ApplyResources(this.cbColumn, "cbColumn");
			this.cbColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbColumn.Name = "cbColumn";
			this.cbColumn.SelectedIndexChanged += new System.EventHandler(this.cbColumn_SelectedIndexChanged);
			// 
			// cbFieldOperator
			// 
			resources.ApplyResources(this.cbFieldOperator, "cbFieldOperator");
			this.cbFieldOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFieldOperator.Items.AddRange(new object[] {
				resources.GetString("cbFieldOperator.Items"),
				resources.GetString("cbFieldOperator.Items1"),
				resources.GetString("cbFieldOperator.Items2"),
				resources.GetString("cbFieldOperator.Items3")});
			this.cbFieldOperator.Name = "cbFieldOperator";
			this.cbFieldOperator.SelectedIndexChanged += new System.EventHandler(this.cbFieldOperator_SelectedIndexChanged);
			// 
			// lblIn
			// 
			resources.ApplyResources(this.lblIn, "lblIn");
			this.lblIn.Name = "lblIn";
			// 
			// lblAdvanced
			// 
			resources.ApplyResources(this.lblAdvanced, "lblAdvanced");
			this.lblAdvanced.LinkColor = System.Drawing.Color.RoyalBlue;
			this.lblAdvanced.Name = "lblAdvanced";
			this.lblAdvanced.TabStop = true;
			this.lblAdvanced.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAdvanced_LinkClicked);
			// 
			// multipleControl
			// 
			resources.ApplyResources(this.multipleControl, "multipleControl");
			this.multipleControl.Name = "multipleControl";
			this.multipleControl.SelectedControl = CommonUtils.ControlType.TEXT;
			this.multipleControl.SelectedIndex = -1;
			this.multipleControl.Value = "";
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.BackColor = System.Drawing.Color.Transparent;
			this.btnApply.Name = "btnApply";
			this.btnApply.UseVisualStyleBackColor = false;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// lblInfo
			// 
			resources.ApplyResources(this.lblInfo, "lblInfo");
			this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(122, 150, 223);
			this.lblInfo.Name = "lblInfo";
			// 
			// pnlCustomizeColumns
			// 
			resources.ApplyResources(this.pnlCustomizeColumns, "pnlCustomizeColumns");
			this.pnlCustomizeColumns.Controls.Add(this.tableLayoutPanel2);
			this.pnlCustomizeColumns.Name = "pnlCustomizeColumns";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.lvColumns, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.panel4, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.label3, 2, 0);
			this.tableLayoutPanel2.MaximumSize = new System.Drawing.Size(594, 108);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// lvColumns
			// 
			resources.ApplyResources(this.lvColumns, "lvColumns");
			this.lvColumns.CheckBoxes = true;
			this.lvColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1});
			this.lvColumns.ContextMenuStrip = this.contextMenuStripLvColumns;
			this.lvColumns.FullRowSelect = true;
			this.lvColumns.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvColumns.HideSelection = false;
			this.lvColumns.MultiSelect = false;
			this.lvColumns.Name = "lvColumns";
			this.tableLayoutPanel2.SetRowSpan(this.lvColumns, 2);
			this.lvColumns.UseCompatibleStateImageBehavior = false;
			this.lvColumns.View = System.Windows.Forms.View.Details;
			this.lvColumns.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvColumns_ItemChecked);
			this.lvColumns.SelectedIndexChanged += new System.EventHandler(this.lvColumns_SelectedIndexChanged);
			this.lvColumns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvColumns_ItemCheck);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// contextMenuStripLvColumns
			// 
			this.contextMenuStripLvColumns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.checkAllToolStripMenuItem,
				this.toolStripSeparator1,
				this.uncheckAllExceptToolStripMenuItem});
			this.contextMenuStripLvColumns.Name = "contextMenuStripLvColumns";
			resources.ApplyResources(this.contextMenuStripLvColumns, "contextMenuStripLvColumns");
			this.contextMenuStripLvColumns.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLvColumns_Opening);
			// 
			// checkAllToolStripMenuItem
			// 
			this.checkAllToolStripMenuItem.Name = "checkAllToolStripMenuItem";
			resources.ApplyResources(this.checkAllToolStripMenuItem, "checkAllToolStripMenuItem");
			this.checkAllToolStripMenuItem.Click += new System.EventHandler(this.checkAllToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// uncheckAllExceptToolStripMenuItem
			// 
			this.uncheckAllExceptToolStripMenuItem.Name = "uncheckAllExceptToolStripMenuItem";
			resources.ApplyResources(this.uncheckAllExceptToolStripMenuItem, "uncheckAllExceptToolStripMenuItem");
			this.uncheckAllExceptToolStripMenuItem.Click += new System.EventHandler(this.uncheckAllExceptToolStripMenuItem_Click);
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.Transparent;
			this.panel4.Controls.Add(this.btnUp);
			this.panel4.Controls.Add(this.btnDown);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// btnUp
			// 
			this.btnUp.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.btnUp, "btnUp");
			this.btnUp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnUp.Image = EventBrowserUtils.Properties.Resources.Icon16;
			this.btnUp.Name = "btnUp";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			this.btnDown.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.btnDown, "btnDown");
			this.btnDown.Image = EventBrowserUtils.Properties.Resources.Icon15;
			this.btnDown.Name = "btnDown";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.ForeColor = System.Drawing.Color.FromArgb(122, 150, 223);
			this.label3.Name = "label3";
			this.tableLayoutPanel2.SetRowSpan(this.label3, 2);
			// 
			// pnlCustomizeDescription
			// 
			resources.ApplyResources(this.pnlCustomizeDescription, "pnlCustomizeDescription");
			this.pnlCustomizeDescription.Controls.Add(this.radioDescriptionBottom);
			this.pnlCustomizeDescription.Controls.Add(this.radioDescriptionRight);
			this.pnlCustomizeDescription.Controls.Add(this.radioNoDescription);
			this.pnlCustomizeDescription.Controls.Add(this.label2);
			this.pnlCustomizeDescription.Name = "pnlCustomizeDescription";
			// 
			// radioDescriptionBottom
			// 
			resources.ApplyResources(this.radioDescriptionBottom, "radioDescriptionBottom");
			this.radioDescriptionBottom.Name = "radioDescriptionBottom";
			this.radioDescriptionBottom.UseVisualStyleBackColor = true;
			this.radioDescriptionBottom.CheckedChanged += new System.EventHandler(this.DescriptionPositionChanged);
			// 
			// radioDescriptionRight
			// 
			resources.ApplyResources(this.radioDescriptionRight, "radioDescriptionRight");
			this.radioDescriptionRight.Checked = true;
			this.radioDescriptionRight.Name = "radioDescriptionRight";
			this.radioDescriptionRight.TabStop = true;
			this.radioDescriptionRight.UseVisualStyleBackColor = true;
			this.radioDescriptionRight.CheckedChanged += new System.EventHandler(this.DescriptionPositionChanged);
			// 
			// radioNoDescription
			// 
			resources.ApplyResources(this.radioNoDescription, "radioNoDescription");
			this.radioNoDescription.Name = "radioNoDescription";
			this.radioNoDescription.UseVisualStyleBackColor = true;
			this.radioNoDescription.CheckedChanged += new System.EventHandler(this.DescriptionPositionChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.ForeColor = System.Drawing.Color.FromArgb(122, 150, 223);
			this.label2.Name = "label2";
			// 
			// CustomizeView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.btnCloseColorPanel);
			this.Controls.Add(this.overlappedControl);
			this.Controls.Add(this.lblCustomizeView);
			this.Controls.Add(this.btnColumns);
			this.Controls.Add(this.btnColors);
			this.Controls.Add(this.btnDescription);
			this.Name = "CustomizeView";
			this.Load += new System.EventHandler(this.CustomizeView_Load);
			this.overlappedControl.ResumeLayout(false);
			this.pnlCustomizeColors.ResumeLayout(false);
			this.pnlCustomizeColors.PerformLayout();
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.panel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			this.pnlCustomizeColumns.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.contextMenuStripLvColumns.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.pnlCustomizeDescription.ResumeLayout(false);
			this.pnlCustomizeDescription.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
