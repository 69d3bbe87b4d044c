/*
 * Edits an ordered list of color filters shown in a virtual list view, where each filter's Index
 * is used as a 1-based position. On load, filters whose first condition names a field missing from
 * ColumnsList are set aside in filtersRemoved, and the rest are shown. The Add, Edit, Delete, Up
 * and Down actions change colorFilters in place and enable Apply. Apply, or OK while Apply is
 * still enabled, merges the set-aside filters back in and passes the full list to the Apply
 * subscribers. ColorFilters and ColumnsList must be set before the dialog loads, because
 * Initialize reads both.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CommonUtils;
using System.Windows.Forms;
using CommonUtils.PropertyPage;
using EventBrowserUtils.Settings;
using System.Drawing;
using selmcrmi.FiltersSettings;

namespace EventBrowserUtils.UI.Dialogs
{
	public partial class DialogColorFilter : PropertyPageBase
	{
		public delegate void ApplyEventHandler(List<Filter> colorFilters);

		/// <summary>
		/// Backs the Apply event; OnApply skips all work while no handler is attached.
		/// </summary>
		private ApplyEventHandler applyHandler = null;

		private selmcrmi.DbStructure.LogType logType;
		private bool hasExtendedGroup;
		private List<Filter> colorFilters;
		private List<Filter> filtersRemoved;
		private List<ColumnHeaderItem> columnsList;
		private Dictionary<string, FieldsUtils> fieldSettingsList;
		private IDbValues dbValues;

		public event ApplyEventHandler Apply
		{
			// Synchronized accessors lock the instance, so concurrent subscribe and unsubscribe
			// calls do not lose each other's updates.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				applyHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				applyHandler -= value;
			}
		}

		public List<Filter> ColorFilters
		{
			get { return colorFilters; }
			set { colorFilters = value; }
		}

		public List<ColumnHeaderItem> ColumnsList
		{
			get { return columnsList; }
			set { columnsList = value; }
		}

		public Dictionary<string, FieldsUtils> FieldSettingsList
		{
			get { return fieldSettingsList; }
			set { fieldSettingsList = value; }
		}

		public IDbValues DbValues
		{
			get { return dbValues; }
			set { dbValues = value; }
		}

		public DialogColorFilter(selmcrmi.DbStructure.LogType logType, bool hasExtendedGroup)
		{
			InitializeComponent();
            
			this.logType = logType;
			this.hasExtendedGroup = hasExtendedGroup;
		}

		private void DialogColorFilter_Load(object sender, EventArgs e)
		{
			Initialize();
		}

		//NOTE: nuova gestione filtri nuove colonne
		private void Initialize()
		{
			// i is decremented after RemoveAt so the element that shifts into slot i is checked
			// too. With [A,B,C] and B unknown, B goes at i=1, i returns to 0, then C is checked at
			// 1.
			filtersRemoved = new List<Filter>();
			for (int i = 0; i < colorFilters.Count; i++)
			{
				if (!ContainsFilter(colorFilters[i].Lines.Lines[0].FieldName))
				{
					filtersRemoved.Add(colorFilters[i]);
					colorFilters.RemoveAt(i);
					i--;
				}
			}

			colorFilters = FiltersUtils.RedoFiltersIndexes(colorFilters);

			// RetrieveVirtualItem indexes colorFilters by row, so the virtual size must track its
			// count after every change.
			listView.VirtualListSize = colorFilters.Count;
		}

		private void UpdateState()
		{
			// Each button's rule narrows the previous one. Delete needs a selection, and Edit, Up
			// and Down need exactly one. Short-circuiting keeps SelectedIndices[0] from being read
			// when nothing is selected.
			bool state = true;

			btnAdd.Enabled = state;
			state &= (listView.SelectedIndices.Count > 0);
			btnDelete.Enabled = state;
			state &= (listView.SelectedIndices.Count == 1);
			btnEdit.Enabled = state;
			btnUp.Enabled = (state && (listView.SelectedIndices[0] != 0 ));
			btnDown.Enabled = (state && (listView.SelectedIndices[0] != (listView.VirtualListSize - 1)));
		}

		private void OnApply()
		{
			if (applyHandler != null)
			{
				// Visible filters are cloned, while set-aside filters are inserted as they are.
				List<Filter> allFilters = new List<Filter>();
				for (int i = 0; i < colorFilters.Count; i++)
				{
					allFilters.Add(FiltersUtils.CloneFilter(colorFilters[i]));
				}
				//NOTE: ricostruzione filtri eliminati
				for (int i = 0; i < filtersRemoved.Count; i++)
				{
					// The stored 1-based Index becomes a list position. A filter with Index 3 goes
					// in at slot 2 of a five-item list, and is appended if the list has two items
					// or fewer.
					int index = filtersRemoved[i].Index - 1;
					if (index >= allFilters.Count)
					{
						allFilters.Add(filtersRemoved[i]);
					}
					else
					{
						allFilters.Insert(index, filtersRemoved[i]);
					}
				}
				allFilters = FiltersUtils.RedoFiltersIndexes(allFilters);

				applyHandler(allFilters);
			}
		}

		private void DeleteFilters()
		{
			// Indices are copied first, because removal changes the selection. Removing from the
			// last index down keeps the earlier indices valid: with [1,3] selected, 3 goes before
			// 1.
			int[] indices = new int[listView.SelectedIndices.Count];
			listView.SelectedIndices.CopyTo(indices, 0);

			for (int i = indices.Length - 1; i >= 0; i--)
			{
				colorFilters.RemoveAt(indices[i]);
			}
			colorFilters = FiltersUtils.RedoFiltersIndexes(colorFilters);

			// Selects the row now at the first deleted position, or the last row if that position
			// is past the end. Deleting row 4 of 5 selects row 3; an empty list gives -1, and
			// nothing is selected.
			int index = (colorFilters.Count > indices[0] ? indices[0] : colorFilters.Count - 1);

			listView.SelectedIndices.Clear();
			if (index >= 0)
			{
				listView.SelectedIndices.Add(index);
				listView.EnsureVisible(index);
			}

			listView.VirtualListSize = colorFilters.Count;
		}

		private void InterchangeFilters(int firstIndex, int secondIndex)
		{
			// Both the list slots and the Index values are swapped, so Index keeps matching the
			// position. The selection then follows the moved filter to secondIndex.
			Filter tmp = colorFilters[firstIndex];

			int firstFieldIndex = colorFilters[firstIndex].Index;
			int secondFieldIndex = colorFilters[secondIndex].Index;

			colorFilters[firstIndex].Index = secondFieldIndex;
			colorFilters[secondIndex].Index = firstFieldIndex;

			colorFilters[firstIndex] = colorFilters[secondIndex];
			colorFilters[secondIndex] = tmp;

			listView.SelectedIndices.Clear();
			listView.SelectedIndices.Add(secondIndex);
			listView.EnsureVisible(secondIndex);
			listView.Refresh();
		}

		private void MoveFilterUp()
		{
			// Depends on UpdateState having disabled Up on the first row and Down on the last row.
			int index = listView.SelectedIndices[0];
			InterchangeFilters(index, (index - 1));
		}

		private void MoveFilterDown()
		{
			int index = listView.SelectedIndices[0];
			InterchangeFilters(index, (index + 1));
		}

		private void AddFilter()
		{
			DialogColorFilterCondition dialog = new DialogColorFilterCondition(logType, hasExtendedGroup);
			dialog.DbValues = dbValues;
			dialog.Filter = new Filter();
			dialog.ColorFilters = colorFilters;
			dialog.FieldSettingsList = fieldSettingsList;
			dialog.ColumnsList = columnsList;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// The new filter is appended with Index one past the current count.
				dialog.Filter.Index = (colorFilters.Count + 1);
				colorFilters.Add(dialog.Filter);

				listView.VirtualListSize = colorFilters.Count;
			}
		}

		private void EditFilter()
		{
			int index = listView.SelectedIndices[0];

			DialogColorFilterCondition dialog = new DialogColorFilterCondition(logType, hasExtendedGroup);
			dialog.DbValues = dbValues;
			// The condition dialog works on a clone, so Cancel leaves the stored filter untouched;
			// OK replaces the whole slot.
			dialog.Filter = FiltersUtils.CloneFilter(colorFilters[index]);
			dialog.ColorFilters = colorFilters;
			dialog.FieldSettingsList = fieldSettingsList;
			dialog.ColumnsList = columnsList;

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				colorFilters[index] = dialog.Filter;
				listView.Refresh();
			}
		}

		private bool ContainsFilter(string columnName)
		{
			for (int i = 0; i < columnsList.Count; i++)
			{
				// Field names are compared without regard to case.
				if (String.Compare(columnsList[i].FieldName, columnName, true) == 0)
				{
					return true;
				}
			}

			return false;
		}

		private void listView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			ListViewItem lvItem = new ListViewItem();
			try
			{
				// An out-of-range row, or any exception, still yields an empty item, so e.Item is
				// never left unset.
				if ((e.ItemIndex >= 0) && (e.ItemIndex < colorFilters.Count))
				{
					Filter filter = colorFilters[e.ItemIndex];
					lvItem.SubItems[0].Text = filter.Name;
					lvItem.SubItems.Add(filter.Index.ToString());
					// filter.Color is read as a packed ARGB integer.
					lvItem.ForeColor = Color.FromArgb(filter.Color);
				}
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Exeption: {0}", ex.Message);
			}
			e.Item = lvItem;
		}

		private void listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateState();
		}

		private void listView_DoubleClick(object sender, EventArgs e)
		{
			EditFilter();
			btnApply.Enabled = true;
		}

		private void listView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				// The key honours the same selection rule as the Delete button.
				if (btnDelete.Enabled)
				{
					DeleteFilters();
					btnApply.Enabled = true;
				}
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			DeleteFilters();
			btnApply.Enabled = true;
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			MoveFilterUp();
			btnApply.Enabled = true;
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			MoveFilterDown();
			btnApply.Enabled = true;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			AddFilter();
			btnApply.Enabled = true;
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			EditFilter();
			btnApply.Enabled = true;
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			// Disabled first, so the current edits count as applied and OK will not apply them
			// again.
			btnApply.Enabled = false;
			OnApply();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// OK only re-applies when there are edits since the last Apply.
			if (btnApply.Enabled)
			{
				OnApply();
			}
		}
	}
}
