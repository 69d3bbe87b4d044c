using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using CommonUtils.PropertyPage;
using CommonUtils;
using plaudit;
using plaudit.Plaudit;
using EventBrowserUtils.Formatting;
using EventBrowserUtils.Settings;
using EventBrowserUtils.Properties;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;

namespace EventBrowserUtils.UI.Dialogs
{
  /// <summary>
  /// DialogQueryBuilder - Allows users to create/modify a Filter or Query.
  /// </summary>
  public partial class DialogQueryBuilder : PropertyPageBase
  {
    #region Events

    /// <summary>
    /// Delegate prototype for the Apply event.
    /// </summary>
    public delegate void ApplyEventHandler(Filter query);

    /// <summary>
    /// Occurs when the user presses the Apply button.
    /// </summary>
    public event ApplyEventHandler Apply
    {
      // Handlers are stored in the ad field and called from btnApply_Click and btnOK_Click with
      // the updated filter.
      add
      {
        ad += value;
      }
      remove
      {
        ad -= value;
      }
    }// Apply

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="logType"> Log type selected in the property sheet. </param>
    /// <param name="hasExtendedGroup"> Indicates if it has the extended permission.</param>
    /// <param name="filterParentId"> Filter parent Id. </param>
    public DialogQueryBuilder(LogType logType, bool hasExtendedGroup, Guid filterParentId)
    {
      InitializeComponent();

      this.logType = logType;
      selectedLogType = logType;
      this.hasExtendedGroup = hasExtendedGroup;
      this.filterParentId = filterParentId;
      // Default field values are chosen by the property sheet's log type, not by the log type
      // selected in the combo box.
      defaultValues = new FieldDefaultValues(logType);

    }// DialogQueryBuilder

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="logType"> Log type selected in the property sheet. </param>
    /// <param name="selectedLogType"> Selected log type in the combobox. </param>
    /// <param name="hasExtendedGroup"> Indicates if it has the extended permission.</param>
    /// <param name="filterParentId"> Filter parent Id. </param>
    public DialogQueryBuilder(LogType logType, LogType selectedLogType, bool hasExtendedGroup, Guid filterParentId)
    {
      InitializeComponent();

      this.logType = logType;
      // The selected log type can differ from logType. Both are passed on to the restriction
      // dialog.
      this.selectedLogType = selectedLogType;
      this.hasExtendedGroup = hasExtendedGroup;
      this.filterParentId = filterParentId;
      defaultValues = new FieldDefaultValues(logType);

    }// DialogQueryBuilder

    #endregion

    #region Private methods

    /// <summary>
    /// Updates the Filter.
    /// </summary>
    private void UpdateFilter()
    {
      try
      {
        filter.Name = edName.Text;
        filter.Description = edDescription.Text;

        // The filter's lines are rebuilt from scratch, so the stored order follows the current
        // list order, including any moves.
        filter.Lines.Lines.Clear();

        // Only own lines are written back into the filter. The inherited lines belong to the
        // parent filter.
        for (int i = firstLineIndex; i < filterList.Count; i++)
        {
          filter.Lines.Lines.Add(filterList[i]);
        }
      }
      catch (Exception e)
      {
        LANDETROLog.LogError(e.Message);
      }

    }// UpdateFilter

    /// <summary>
    /// Builds the text of a list view item from a filter line.
    /// </summary>
    /// <param name="line"> Filter line. </param>
    /// <param name="isLastLine"> Indicates if is the last line of the filter. </param>
    /// <returns> Returns the text of the line. </returns>
    private string FilterLineToString(FilterLine line, bool isLastLine)
    {
      StringBuilder text = new StringBuilder();

      try
      {
        for (int i = 0; i < line.OpenBracketsCount; i++)
        {
          text.Append("( ");
        }

        if (line.NotOperator)
        {
          text.AppendFormat("{0} ", Resources.Not);
        }

        text.AppendFormat("{0} {1} ", 
          line.FieldName, FormatUtils.FormatFieldOperator(line.FieldOperator));

        // Values of string fields are shown in single quotes. Extended lines are checked by their
        // extended field name, and other lines by their SQL field name.
        if ((!line.IsExtended && stringField.IsStringField(line.SqlFieldName)) ||
            (line.IsExtended && stringField.IsStringField(line.ExtendedFieldName)))
        {
          text.AppendFormat("'{0}'", line.DisplayValue);
        }
        else
        {
          text.AppendFormat("{0}", line.DisplayValue);
        }

        for (int i = 0; i < line.ClosedBracketsCount; i++)
        {
          text.Append(") ");
        }

        if (!isLastLine)
        {
          text.AppendFormat(" {0}", FormatUtils.FormatLineLinkOperator(line.LineLinkOperator));
        }
      }
      catch (Exception e)
      {
        LANDETROLog.LogError(e.Message);
      }

      return text.ToString();

    }// FilterLineToString

    /// <summary>
    /// Initialize the dialog.
    /// </summary>
    private void Initialize()
    {
      try
      {
        canClose = true;

        // filterList holds the inherited parent lines first and this filter's own lines after
        // them, so this gives the index of the first own line. For example, 5 lines in total with
        // 2 own lines gives 3. Every index below it is a greyed, read-only parent line.
        firstLineIndex = filterList.Count - filter.Lines.Lines.Count;

        edName.Text = filter.Name;
        edDescription.Text = filter.Description;

        listView.VirtualListSize = filterList.Count;

        // The first row is selected on open, which also runs UpdateState through
        // SelectedIndexChanged.
        if (listView.VirtualListSize > 0)
        {
          listView.SelectedIndices.Add(0);
          listView.EnsureVisible(0);
        }

        ActiveControl = edName;

        // From here on, text and operator changes count as user edits.
        isInit = true;
      }
      catch (Exception e)
      {
        LANDETROLog.LogError(e.Message);
      }

    }// Initialize

    /// <summary>
    /// Selects an item from a list view control.
    /// </summary>
    /// <param name="index"> Item index. </param>
    private void ListViewSelectItem(int index)
    {
      try
      {
        listView.SelectedIndices.Clear();

        // An out-of-range index, such as -1 after the last line is removed, only clears the
        // selection.
        if (index >= 0 && index < listView.VirtualListSize)
        {
          listView.SelectedIndices.Add(index);
          listView.EnsureVisible(index);
        }
      }
      catch (Exception e)
      {
        LANDETROLog.LogError(e.Message);
      }

    }// ListViewSelectItem

    /// <summary>
    /// Adds a query restriction.
    /// </summary>
    private void AddQueryRestriction()
    {
      try
      {
        // A new FilterLine is assigned before the dialog is shown, so the dialog always has a line
        // to fill in.
        DialogQueryRestriction dlg = new DialogQueryRestriction(logType, selectedLogType, hasExtendedGroup);

        dlg.DbValues = dbValues;
        dlg.ExtendedGroup = extendedGroup;
        dlg.FilterLine = new FilterLine();

        if (dlg.ShowDialog() == DialogResult.OK)
        {
          // The line is added to filterList before the virtual size grows, so the new row already
          // exists when the list view retrieves it.
          filterList.Add(dlg.FilterLine);
          listView.VirtualListSize++;

          ListViewSelectItem(listView.VirtualListSize - 1);
        }
      }
      catch (Exception e)
      {
        LANDETROLog.LogError(e.Message);
      }

    }// AddQueryRestriction

    /// <summary>
    /// Edits a query restriction.
    /// </summary>
    private void EditQueryRestriction()
    {
      try
      {
        int index = listView.SelectedIndices[0];

        DialogQueryRestriction dlg = new DialogQueryRestriction(logType, selectedLogType, hasExtendedGroup);

        dlg.DbValues = dbValues;
        dlg.ExtendedGroup = extendedGroup;
        // The restriction dialog edits a clone, so cancelling it leaves the stored line untouched.
        // On OK, the clone replaces the line.
        dlg.FilterLine = FiltersUtils.CloneFilterLine(filterList[index]);

        if (dlg.ShowDialog() == DialogResult.OK)
        {
          filterList[index] = dlg.FilterLine;
          listView.Refresh();

          UpdateState();
        }
      }
      catch (Exception e)
      {
        LANDETROLog.LogError(e.Message);
      }

    }// EditQueryRestriction

    /// <summary>
    /// Deletes the selected query restrictions.
    /// </summary>
    private void DeleteQueryRestriction()
    {
      try
      {
        int[] indices = new int[listView.SelectedIndices.Count];
        listView.SelectedIndices.CopyTo(indices, 0);

        // Removal runs from the last selected index down to the first, so removing one line does
        // not shift the positions of lines still waiting to be removed. This assumes
        // SelectedIndices is in ascending order.
        for (int i = indices.Length - 1; i >= 0; i--)
        {
          filterList.RemoveAt(indices[i]);
        }

        listView.VirtualListSize = filterList.Count;
        listView.SelectedIndices.Clear();
        listView.Refresh();

        // The same position is reselected, or the new last line when the deleted block was at the
        // end. For example, deleting index 4 of 5 lines leaves 4 lines, so index 3 is selected.
        int index = (listView.VirtualListSize > indices[0]) ? indices[0] : listView.VirtualListSize - 1;
        ListViewSelectItem(index);
      }
      catch (Exception e)
      {
        LANDETROLog.LogError(e.Message);
      }

    }// DeleteQueryRestriction

    /// <summary>
    /// Clears all query restrictions.
    /// </summary>
    private void ClearQueryRestrictions()
    {
      try
      {
        // The virtual size is shrunk before the lines are removed, so the list view never asks
        // RetrieveVirtualItem for a row that is already gone. Only own lines are cleared; the
        // inherited lines stay.
        listView.VirtualListSize = firstLineIndex;

        while (filterList.Count > firstLineIndex)
        {
          filterList.RemoveAt(filterList.Count - 1);
        }

        // Row 0 is the first inherited line if there is one. When nothing is left, the selection
        // is simply cleared.
        ListViewSelectItem(0);
      }
      catch (Exception e)
      {
        LANDETROLog.LogError(e.Message);
      }

    }// ClearQueryRestrictions

    /// <summary>
    /// Interchanges two query restrictions.
    /// </summary>
    /// <param name="firstIndex"> First index. </param>
    /// <param name="secondIndex"> Second index. </param>
    private void InterchangeRestrictions(int firstIndex, int secondIndex)
    {
      try
      {
        FilterLine firstItem = filterList[firstIndex];
        FilterLine secondItem = filterList[secondIndex];

        // Only the restriction itself changes places. The link operator, bracket counts, NOT flag
        // and Index stay with their position. For example, swapping "( A AND" with "B )" gives "(
        // B AND" and "A )", so bracket balance and link order are unchanged.
        LineLinkOperator firstLineLinkOperator = firstItem.LineLinkOperator;
        int firstOpenBrackets = firstItem.OpenBracketsCount;
        int firstClosedBrackets = firstItem.ClosedBracketsCount;
        int firstLineIndex = firstItem.Index;
        bool firstNotOperator = firstItem.NotOperator;

        firstItem.LineLinkOperator = secondItem.LineLinkOperator;
        secondItem.LineLinkOperator = firstLineLinkOperator;

        firstItem.OpenBracketsCount = secondItem.OpenBracketsCount;
        secondItem.OpenBracketsCount = firstOpenBrackets;

        firstItem.ClosedBracketsCount = secondItem.ClosedBracketsCount;
        secondItem.ClosedBracketsCount = firstClosedBrackets;

        firstItem.NotOperator = secondItem.NotOperator;
        secondItem.NotOperator = firstNotOperator;

        firstItem.Index = secondItem.Index;
        secondItem.Index = firstLineIndex;

        filterList[firstIndex] = secondItem;
        filterList[secondIndex] = firstItem;

        listView.SelectedIndices.Clear();
        // The selection follows the moved line to its new position, so repeated Up or Down clicks
        // keep moving the same line.
        listView.SelectedIndices.Add(secondIndex);
        listView.Refresh();

        btnApply.Enabled = true;
      }
      catch (Exception e)
      {
        LANDETROLog.LogError(e.Message);
      }

    }// InterchangeRestrictions

    /// <summary>
    /// Moves the selected query restriction up.
    /// </summary>
    private void MoveQueryRestrictionUp()
    {
      int firstIndex = listView.SelectedIndices[0];
      int secondIndex = firstIndex - 1;

      InterchangeRestrictions(firstIndex, secondIndex);

    }// MoveQueryRestrictionUp

    /// <summary>
    /// Moves the selected query restriction down.
    /// </summary>
    private void MoveQueryRestrictionDown()
    {
      int firstIndex = listView.SelectedIndices[0];
      int secondIndex = firstIndex + 1;

      InterchangeRestrictions(firstIndex, secondIndex);

    }// MoveQueryRestrictionDown

    /// <summary>
    /// Checks to see if the filter is a valid one.
    /// The filter parenthesis are evaluated in order to see 
    /// if there are enough brackets.
    /// </summary>
    /// <returns> Returns true if the filter is valid. </returns>
    private bool IsFilterValid()
    {
      int openBracketsCount = 0;
      
      // Only own lines, from firstLineIndex on, are checked.
      for (int i = firstLineIndex; i < filterList.Count; i++)
      {
        FilterLine line = filterList[i];

        // This keeps a running balance of open brackets. A negative value means a ")" comes before
        // its matching "(". For example, "( A ) )" reaches -1 on its last line.
        openBracketsCount = openBracketsCount + 
          line.OpenBracketsCount - line.ClosedBracketsCount;

        if (openBracketsCount < 0)
        {
          return false;
        }
      }

      // Any brackets still open after the last line also make the filter invalid. Inherited lines
      // are not counted, so the own lines must balance among themselves.
      if (openBracketsCount != 0)
      {
        return false;
      }

      return true;

    }// IsFilterValid

    /// <summary>
    /// Checks if the current filter is valid.
    /// </summary>
    /// <returns> Returns true if the filter is valid. </returns>
    private bool ValidateFilter()
    {
      bool isValid = true;

      string name = edName.Text.Trim();
      
      if (name.Length == 0)
      {
        MsgBox.Show(this, Resources.MustEnterFilterName, 
          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        edName.Focus();
        isValid = false;
      }
      else if (string.Compare(filter.Name, name, true) != 0 &&
        FiltersUtils.ExistsFilterName(filterParentId, name))
      {
        MsgBox.Show(this, Resources.NameMustBeUnique, 
          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        edName.Focus();
        edName.SelectAll();
        isValid = false;
      }
      else if (listView.VirtualListSize <= firstLineIndex)
      {
        MsgBox.Show(this, Resources.MustEnterFilter, 
          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        isValid = false;
      }
      else if (!IsFilterValid())
      {
        MsgBox.Show(this, Resources.BracketsNumber,
          MessageBoxButtons.OK, MessageBoxIcon.Error);
        isValid = false;
      }

      return isValid;

    }// ValidateFilter

    /// <summary>
    /// Determines if the user has selected a parent line.
    /// </summary>
    /// <returns> Returns true if the user has selected a parent line. </returns>
    private bool HasParentLineSelected()
    {
      bool hasParentLine = false;

      for (int i = 0; i < listView.SelectedIndices.Count; i++)
      {
        if (listView.SelectedIndices[i] < firstLineIndex)
        {
          hasParentLine = true;
          break;
        }
      }

      return hasParentLine;

    }// HasParentLineSelected

    /// <summary>
    /// Updates the dialog state.
    /// </summary>
    private void UpdateState()
    {
      bool enable = true;

      btnAdd.Enabled = enable;

      enable = listView.VirtualListSize > firstLineIndex;

      btnClear.Enabled = enable;

      enable = enable && (listView.SelectedIndices.Count > 0);

      // Delete is disabled when any inherited line is in the selection, even if own lines are also
      // selected.
      btnDelete.Enabled = enable && !HasParentLineSelected();

      // Editing, bracket and NOT controls need exactly one selected line, and it must be an own
      // line.
      enable = enable && (listView.SelectedIndices.Count == 1) && 
        (listView.SelectedIndices[0] >= firstLineIndex);

      // The last line has no link operator, which matches FilterLineToString leaving the operator
      // off the last line. The combo box is therefore disabled there.
      cbOperator.Enabled = enable && 
        !(listView.SelectedIndices[0] == listView.VirtualListSize - 1);
      checkBoxNot.Enabled = enable;

      btnEdit.Enabled = enable;
      btnAddLeft.Enabled = enable;
      btnAddRight.Enabled = enable;

      // The line is looked up only when exactly one row is selected. Otherwise it stays null, and
      // the bracket and move buttons are disabled.
      FilterLine line = (listView.SelectedIndices.Count == 1) && 
        (listView.SelectedIndices[0] >= 0) ?
        filterList[listView.SelectedIndices[0]] : null;

      enable = enable && (line != null);

      btnRemoveLeft.Enabled = enable && (line.OpenBracketsCount > 0);
      btnRemoveRight.Enabled = enable && (line.ClosedBracketsCount > 0);

      // An own line cannot move above firstLineIndex into the inherited lines, and cannot move
      // below the last line.
      btnUp.Enabled = enable &&
        !(listView.SelectedIndices[0] == firstLineIndex);
      btnDown.Enabled = enable &&
        !(listView.SelectedIndices[0] == listView.VirtualListSize - 1);

      if (line != null)
      {
        // Setting SelectedItem raises cbOperator_SelectedIndexChanged, which writes the same
        // operator back into the line.
        if (cbOperator.Enabled)
        {
          cbOperator.SelectedItem = 
            FormatUtils.FormatLineLinkOperator(line.LineLinkOperator);
        }

        checkBoxNot.Checked = line.NotOperator;
      }

    }// UpdateState

    #endregion

    #region Event handling

    /// <summary>
    /// Form Load event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void DialogQueryBuilder_Load(object sender, EventArgs e)
    {
      // isInit is false while Initialize fills the name and description boxes. Because of this,
      // those TextChanged events do not enable Apply.
      isInit = false;
      Initialize();

    }// DialogQueryBuilder_Load

    /// <summary>
    /// Form closing event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void DialogQueryBuilder_FormClosing(object sender, FormClosingEventArgs e)
    {
      // A failed validation in btnOK_Click leaves canClose false, which cancels this close and
      // keeps the dialog open. The flag is then flipped so that the next close attempt is not
      // blocked.
      e.Cancel = !canClose;
      canClose = !canClose;

    }// DialogQueryBuilder_FormClosing

    #endregion

    #region List view Events

    /// <summary>
    /// List view RetrieveVirtualItem event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void listView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      e.Item = new ListViewItem();

      // The last row is flagged so that its text ends without a trailing link operator.
      e.Item.Text = FilterLineToString(filterList[e.ItemIndex], e.ItemIndex == listView.VirtualListSize - 1);

      // Inherited lines are shown greyed.
      if (e.ItemIndex < firstLineIndex)
      {
        e.Item.ForeColor = Color.Gray;
      }

    }// listView_RetrieveVirtualItem

    /// <summary>
    /// List view SelectedIndexChanged event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void listView_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateState();

    }// listView_SelectedIndexChanged
    
    /// <summary>
    /// List view DoubleClick event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void listView_DoubleClick(object sender, EventArgs e)
    {
      // Double-clicking an inherited line does nothing, because those lines cannot be edited here.
      if (listView.SelectedIndices[0] >= firstLineIndex)
      {
        EditQueryRestriction();
        btnApply.Enabled = true;
      }

    }// listView_DoubleClick

    /// <summary>
    /// List view KeyDown event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void listView_KeyDown(object sender, KeyEventArgs e)
    {
      // The Delete key follows the Delete button's enabled state, which already excludes
      // selections that contain inherited lines.
      if ((e.KeyCode == Keys.Delete) && btnDelete.Enabled)
      {
        DeleteQueryRestriction();
        btnApply.Enabled = true;
      }

    }// listView_KeyDown

    #endregion

    #region Controls Events

    /// <summary>
    /// Edit name TextChanged event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void edName_TextChanged(object sender, EventArgs e)
    {
      // Apply is enabled only for edits made after initialization.
      if (isInit)
      {
        btnApply.Enabled = true;
      }

    }// edName_TextChanged

    /// <summary>
    /// Edit description TextChanged event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void edDescription_TextChanged(object sender, EventArgs e)
    {
      if (isInit)
      {
        btnApply.Enabled = true;
      }

    }// edDescription_TextChanged

    /// <summary>
    /// Button Add click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnAdd_Click(object sender, EventArgs e)
    {
      AddQueryRestriction();
      btnApply.Enabled = true;

    }// btnAdd_Click

    /// <summary>
    /// Button Edit click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnEdit_Click(object sender, EventArgs e)
    {
      EditQueryRestriction();
      btnApply.Enabled = true;

    }// btnEdit_Click

    /// <summary>
    /// Button Delete click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnDelete_Click(object sender, EventArgs e)
    {
      DeleteQueryRestriction();
      btnApply.Enabled = true;

    }// btnDelete_Click

    /// <summary>
    /// Button Clear click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnClear_Click(object sender, EventArgs e)
    {
      ClearQueryRestrictions();
      btnApply.Enabled = true;

    }// btnClear_Click

    /// <summary>
    /// Combox element operator selected item change event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void cbOperator_SelectedIndexChanged(object sender, EventArgs e)
    {
      FilterLine line = filterList[listView.SelectedIndices[0]];

      line.LineLinkOperator = FormatUtils.FormatLineLinkOperator((string)cbOperator.SelectedItem);

      listView.Refresh();

      // Selection changes made by UpdateState during Load do not enable Apply.
      if (isInit)
      {
        btnApply.Enabled = true;
      }

    }// cbOperator_SelectedIndexChanged

    /// <summary>
    /// Check box NOT check changed event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void checkBoxNot_CheckedChanged(object sender, EventArgs e)
    {
      FilterLine line = filterList[listView.SelectedIndices[0]];

      line.NotOperator = checkBoxNot.Checked;

      // The controls are refreshed after the NOT flag is stored. The list is then redrawn so the
      // row shows the NOT prefix.
      UpdateState();
      listView.Refresh();

      if (isInit)
      {
        btnApply.Enabled = true;
      }

    }// checkBoxNot_CheckedChanged

    /// <summary>
    /// Button add left ( click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnAddLeft_Click(object sender, EventArgs e)
    {
      FilterLine line = filterList[listView.SelectedIndices[0]];

      // This adds one "(" in front of the line. Balance is checked only when the filter is
      // validated on Apply or OK.
      line.OpenBracketsCount++;

      UpdateState();
      listView.Refresh();

      btnApply.Enabled = true;

    }// btnAddLeft_Click

    /// <summary>
    /// Button add right ) click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnAddRight_Click(object sender, EventArgs e)
    {
      FilterLine line = filterList[listView.SelectedIndices[0]];

      line.ClosedBracketsCount++;

      UpdateState();
      listView.Refresh();

      btnApply.Enabled = true;

    }// btnAddRight_Click

    /// <summary>
    /// Button remove left ( click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnRemoveLeft_Click(object sender, EventArgs e)
    {
      FilterLine line = filterList[listView.SelectedIndices[0]];

      // btnRemoveLeft is enabled only when the count is above zero, so the count does not go
      // negative through this button.
      line.OpenBracketsCount--;

      UpdateState();
      listView.Refresh();

      btnApply.Enabled = true;

    }// btnRemoveLeft_Click

    /// <summary>
    /// Button remove right ) click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnRemoveRight_Click(object sender, EventArgs e)
    {
      FilterLine line = filterList[listView.SelectedIndices[0]];

      // btnRemoveRight is enabled only when the closed count is above zero.
      line.ClosedBracketsCount--;

      UpdateState();
      listView.Refresh();

      btnApply.Enabled = true;

    }// btnRemoveRight_Click

    /// <summary>
    /// Button move up click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnUp_Click(object sender, EventArgs e)
    {
      MoveQueryRestrictionUp();

    }// btnUp_Click

    /// <summary>
    /// Button move down click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnDown_Click(object sender, EventArgs e)
    {
      MoveQueryRestrictionDown();

    }// btnDown_Click

    /// <summary>
    /// Button apply click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnApply_Click(object sender, EventArgs e)
    {
      btnApply.Enabled = true;

      // Nothing is written into the filter or raised while validation fails. The message box has
      // already told the user why.
      if (ValidateFilter())
      {
        UpdateFilter();

        if (ad != null)
        {
          ad(filter);
        }

        // Disabling the button marks the current state as applied. btnOK_Click relies on this to
        // skip a repeat notification.
        btnApply.Enabled = false;
      }

    }// btnApply_Click

    /// <summary>
    /// Button OK click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnOK_Click(object sender, EventArgs e)
    {
      // This runs before FormClosing fires, so the validation result decides whether the dialog is
      // allowed to close.
      canClose = ValidateFilter();

      // The Apply event fires only while there are unapplied changes. If Apply was already pressed
      // and nothing changed since, the filter is not raised a second time.
      if (canClose && btnApply.Enabled)
      {
        UpdateFilter();

        if (ad != null)
        {
          ad(filter);
        }
      }

    }// btnOK_Click

    /// <summary>
    /// Button cancel click event handler.
    /// </summary>
    /// <param name="sender"> Object where the event handler is attached. </param>
    /// <param name="e"> Event arguments. </param>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      canClose = true;

    }// btnCancel_Click

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the log type property.
    /// </summary>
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
    }// LogType

    /// <summary>
    /// Gets or sets the selected log type property.
    /// </summary>
    public LogType SelectedLogType
    {
      get
      {
        return selectedLogType;
      }
      set
      {
        selectedLogType = value;
      }
    }// SelectedLogType

    /// <summary>
    /// Gets or sets the structured query language special fields property.
    /// </summary>
    public IStringField StringField
    {
      get
      {
        return stringField;
      }
      set
      {
        stringField = value;
      }
    }// StringField

    /// <summary>
    /// Gets or sets the filter property.
    /// </summary>
    public Filter Filter 
    { 
      get 
      { 
        return filter; 
      } 
      set 
      { 
        filter = value; 
      } 
    }// Filter

    /// <summary>
    /// Gets or sets the filter list property.
    /// </summary>
    public List<FilterLine> FilterList
    {
      get
      {
        return filterList;
      }
      set
      {
        filterList = value;
      }
    }// FilterList

    /// <summary>
    /// Gets or sets the database values property.
    /// </summary>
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
    }// DbValues

    /// <summary>
    /// Gets or sets the extended group property.
    /// </summary>
    public IExtendedGroup ExtendedGroup
    {
      get
      {
        return extendedGroup;
      }
      set
      {
        extendedGroup = value;
      }
    }// ExtendedGroup

    #endregion

    #region Overrided methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"> Indicates if disposing. </param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);

    } // Dispose

    #endregion

    #region Private variables

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Apply event handler.
    /// </summary>
    private ApplyEventHandler ad = null;

    /// <summary>
    /// Defalut values.
    /// </summary>
    private FieldDefaultValues defaultValues = null;
    
    /// <summary>
    /// First line index.
    /// </summary>
    private int firstLineIndex = -1;

    /// <summary>
    /// Filter parent Id.
    /// </summary>
    private Guid filterParentId = Guid.Empty;

    /// <summary>
    /// Indicates if the form can be closed.
    /// </summary>
    private bool canClose = false;

    /// <summary>
    /// Indicates if the database uses extended permissions.
    /// </summary>
    private bool hasExtendedGroup = false;

    /// <summary>
    /// Indicates if has been initialized.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// Log type.
    /// </summary>
    private LogType logType = LogType.ltUnknown;

    /// <summary>
    /// Selected log type.
    /// </summary>
    private LogType selectedLogType = LogType.ltUnknown;

    /// <summary>
    /// Structured query language special fields.
    /// </summary>
    private IStringField stringField = null;

    /// <summary>
    /// Filter.
    /// </summary>
    private Filter filter = null;

    /// <summary>
    /// Filter list.
    /// </summary>
    private List<FilterLine> filterList = null;

    /// <summary>
    /// Database values.
    /// </summary>
    private IDbValues dbValues = null;

    /// <summary>
    /// Extended group.
    /// </summary>
    private IExtendedGroup extendedGroup = null;

    #endregion

  }// DialogQueryBuilder
}
