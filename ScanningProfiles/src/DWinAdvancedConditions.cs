/*
 * Shows an editable, ordered list of filter conditions joined by AND/OR links, with optional
 * brackets, in a virtual-mode list view. The list view holds no items of its own.
 * RetrieveVirtualItem builds each row from extendedFilters on demand, so after every change to
 * that list the code resets VirtualListSize or calls Refresh. Buttons, context menu items,
 * double-click and keyboard shortcuts all lead to the same add, edit, remove, operator and bracket
 * code, and each change sets IsDirty. The ValidateData handler rejects the page while brackets are
 * unbalanced.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CommonUtils;
using CommonUtils.PropertyPage;
using CalvaTro;
using CalvaTro.UI;
using CalvaTro.UI.ToolStrips;
using selmcrmi;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;

namespace ScanningProfiles
{
  public partial class DWinAdvancedConditions : PropertyPageBase
  {
    /// <summary>
    /// Backing list for ExtendedFilters, created by its getter. The Load handler reads
    /// ExtendedFilters.Count, which creates the list before the private methods use the field
    /// directly.
    /// </summary>
    private List<WindowsFilterLine> extendedFilters;

    /// <summary>
    /// Per-line cap on open or close brackets, enforced by the bracket menu state and the
    /// add-bracket handlers. ValidateBracketsNumber does not check it.
    /// </summary>
    private int maxBracketsNumber = 2;

    /// <summary>
    /// Class constructor
    /// </summary>
    public DWinAdvancedConditions()
    {
      InitializeComponent();

      contextMenuStrip.Renderer = new ContextMenuStripRenderer();
    }

    #region Properties
    /// <summary>
    /// Gets or sets extended filters.
    /// </summary>
    public List<WindowsFilterLine> ExtendedFilters
    {
      get
      {
        if (extendedFilters == null)
        {
          extendedFilters = new List<WindowsFilterLine>();
        }
        return extendedFilters;
      }
      set
      {
        // Copies the items into the existing list rather than keeping the caller's list. The
        // filter line objects themselves are shared, so bracket and operator edits change them. A
        // null value leaves the list empty.
        ExtendedFilters.Clear();
        if (value != null)
        {
          foreach (WindowsFilterLine filterLine in value)
          {
            ExtendedFilters.Add(filterLine);
          }
        }
      }
    }
    #endregion
    #region Private Methods

    /// <summary>
    /// Adds condition.
    /// </summary>
    private void AddCondition()
    {
      DFilterCondition dlg = new DFilterCondition(LogType.Application);
      dlg.WinFilterLine = null;

      if (dlg.ShowDialog() == DialogResult.OK)
      {
        WindowsFilterLine winFilterLine = dlg.WinFilterLine;
        // New conditions always start with an AND link. The link of the last row is stored but not
        // displayed.
        winFilterLine.LineOperator = LineLinkOperator.And;
        extendedFilters.Add(dlg.WinFilterLine);

        // VirtualListSize must grow before the new last index is selected, or that index would be
        // out of range.
        lvRestrictions.VirtualListSize = extendedFilters.Count;
        lvRestrictions.Refresh();

        lvRestrictions.SelectedIndices.Clear();
        lvRestrictions.SelectedIndices.Add(extendedFilters.Count - 1);

        IsDirty = true;
      }
    }

    /// <summary>
    /// Edits condition.
    /// </summary>
    private void EditCondition()
    {
      if (lvRestrictions.SelectedIndices.Count > 0)
      {
        DFilterCondition dlg = new DFilterCondition(LogType.Application);
        // The dialog starts from the selected line, and on OK its result replaces the line at the
        // same index.
        dlg.WinFilterLine = extendedFilters[lvRestrictions.SelectedIndices[0]];

        if (dlg.ShowDialog() == DialogResult.OK)
        {
          extendedFilters[lvRestrictions.SelectedIndices[0]] = dlg.WinFilterLine;
          lvRestrictions.Refresh();
          IsDirty = true;
        }
      }
    }

    /// <summary>
    /// Removes condition.
    /// </summary>
    private void RemoveConditions()
    {
      // Removes from the highest selected index downwards so earlier removals do not shift rows
      // still to be removed. For example, with rows 1 and 3 selected, row 3 goes first and index 1
      // stays valid.
      for (int i = lvRestrictions.SelectedIndices.Count - 1; i >= 0; i--)
      {
        extendedFilters.RemoveAt(lvRestrictions.SelectedIndices[i]);
        IsDirty = true;
      }

      // Shrinks the virtual size so the list view stops asking for indices past the end of the
      // list.
      lvRestrictions.VirtualListSize = extendedFilters.Count;

      UpdateDialog();
    }

    /// <summary>
    /// Updates display.
    /// </summary>
    private void UpdateDialog()
    {
      // Edit needs exactly one selected row, while remove works on any number.
      btnEdit.Enabled = lvRestrictions.SelectedIndices.Count == 1;
      btnRemove.Enabled = lvRestrictions.SelectedIndices.Count > 0;
    }

    /// <summary>
    /// Gets open brackets.
    /// </summary>
    /// <param name="winFilterLine">Windows filter line.</param>
    /// <returns>Open brakets.</returns>
    private string GetOpenBrackets(WindowsFilterLine winFilterLine)
    {
      // For example, OpenBrackets 2 gives "(( ", where the trailing space separates the brackets
      // from the field name. Zero gives an empty string.
      string result = "";

      for (int i = 0; i < winFilterLine.OpenBrackets; i++)
      {
        result += "(";
      }
      if (result.Length > 0)
      {
        result += " ";
      }
      return result;
    }

    /// <summary>
    /// Gets closed brackets.
    /// </summary>
    /// <param name="winFilterLine">Windows filter line.</param>
    /// <returns>Closed brackets.</returns>
    private string GetCloseBrackets(WindowsFilterLine winFilterLine)
    {
      // For example, CloseBrackets 2 gives " ))", placed after the value. Zero gives an empty
      // string.
      string result = "";

      for (int j = 0; j < winFilterLine.CloseBrackets; j++)
      {
        result += ")";
      }
      if (result.Length > 0)
      {
        result = " " + result;
      }
      return result;
    }

    /// <summary>
    /// Checks for valid conditions.
    /// </summary>
    /// <returns>True if conditions are valid.</returns>
    private bool DWinAdvancedConditions_ValidateData()
    {
      // Shows a warning and returns false while the brackets do not balance.
      if (!ValidateBracketsNumber())
      {
        MsgBox.Show(Properties.Resources.InvalidBrackets, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Validates the number of brackets.
    /// </summary>
    /// <returns>True if number of brackets is valid.</returns>
    private bool ValidateBracketsNumber()
    {
      // Keeps a running count of unclosed brackets, from top to bottom. Each line's opens are
      // added before its closes are taken away, so one line with one of each balances. Lines (2
      // open, 0 close), (0, 1), (0, 1) give counts 2, 1, 0 and pass. A first line with (0, 1)
      // would give -1 and fail, and a final count above 0 also fails.
      bool result = true;
      int openBracketsNumber = 0;

      foreach (WindowsFilterLine filterLine in extendedFilters)
      {
        openBracketsNumber += filterLine.OpenBrackets;

        if ((openBracketsNumber - filterLine.CloseBrackets) < 0)
        {
          result = false;
          break;
        }
        openBracketsNumber -= filterLine.CloseBrackets;
      }
      if (openBracketsNumber > 0)
      {
        result = false;
      }
      return result;
    }
    #endregion
    #region UI event handlers
    private void btnAdd_Click(object sender, EventArgs e)
    {
      AddCondition();
    }

    private void btnEdit_Click(object sender, EventArgs e)
    {
      EditCondition();
    }

    private void DWinAdvancedConditions_Load(object sender, EventArgs e)
    {
      lvRestrictions.VirtualMode = true;
      // Reading through the property creates the list if nothing was assigned before loading.
      lvRestrictions.VirtualListSize = ExtendedFilters.Count;

      UpdateDialog();
    }

    private void lvRestrictions_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      // The row has four columns: open brackets plus field name (empty when Field is null),
      // operator text including the Not flag, value plus close brackets, and the link operator.
      e.Item = new ListViewItem();
      e.Item.Text = GetOpenBrackets(extendedFilters[e.ItemIndex]) 
                    + (extendedFilters[e.ItemIndex].Field == null ? 
                                                    "" : extendedFilters[e.ItemIndex].Field.Name);
      e.Item.SubItems.Add(DW3CRuleProperties.FieldOperatorToString(extendedFilters[e.ItemIndex].FieldOperator, extendedFilters[e.ItemIndex].Not));
      e.Item.SubItems.Add(extendedFilters[e.ItemIndex].Value + GetCloseBrackets(extendedFilters[e.ItemIndex]));

      // The last row shows no link, since no condition follows it.
      if (e.ItemIndex == extendedFilters.Count - 1)
      {
        e.Item.SubItems.Add("");
      }
      else
      {
        e.Item.SubItems.Add(DW3CRuleProperties.LinkOpToString(extendedFilters[e.ItemIndex].LineOperator));
      }
      // Every row uses the single image at index 0.
      e.Item.ImageIndex = 0;
    }

    private void lvRestrictions_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateDialog();
    }

    private void lvRestrictions_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
      UpdateDialog();
    }

    private void btnRemove_Click(object sender, EventArgs e)
    {
      RemoveConditions();
    }

    private void lvRestrictions_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      // Double-click edits only when exactly one row is selected.
      if (lvRestrictions.SelectedIndices.Count == 1)
      {
        EditCondition();
      }
    }

    private void lvRestrictions_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
      {
        if (lvRestrictions.SelectedIndices.Count > 0)
        {
          RemoveConditions();
        }
      }
      // Shift with 9 or 0 removes a left or right bracket, and Ctrl with 9 or 0 adds one. The
      // handlers ignore their null arguments and act on the first selected row within the same
      // limits as the menu.
      if(e.KeyCode == Keys.D9 && e.Shift)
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

    private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Sets the link on every selected row, including the last row, where it is not displayed.
      foreach (int index in lvRestrictions.SelectedIndices)
      {
        extendedFilters[index].LineOperator = LineLinkOperator.And;
      }
      lvRestrictions.Refresh();
      IsDirty = true;
    }

    private void oRToolStripMenuItem_Click(object sender, EventArgs e)
    {
      foreach (int index in lvRestrictions.SelectedIndices)
      {
        extendedFilters[index].LineOperator = LineLinkOperator.Or;
      }
      lvRestrictions.Refresh();
      IsDirty = true;
    }

    /// <summary>
    /// Mirrors the button states onto the menu. The bracket items reflect only the first selected
    /// row's counts, checked against 0 and maxBracketsNumber.
    /// </summary>
    private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      removeToolStripMenuItem.Enabled = btnRemove.Enabled;
      editToolStripMenuItem.Enabled = btnEdit.Enabled;
      aNDToolStripMenuItem.Enabled = lvRestrictions.SelectedIndices.Count > 0;
      oRToolStripMenuItem.Enabled = lvRestrictions.SelectedIndices.Count > 0;
      if (lvRestrictions.SelectedIndices.Count > 0)
      {
        WindowsFilterLine winFilterLine = extendedFilters[lvRestrictions.SelectedIndices[0]];
        bracketsToolStripMenuItem.Enabled = true;
        mnuBracketAddLeft.Enabled = winFilterLine.OpenBrackets < maxBracketsNumber;
        mnuBracketAddRight.Enabled = winFilterLine.CloseBrackets < maxBracketsNumber;
        mnuBracketRemoveLeft.Enabled = winFilterLine.OpenBrackets > 0;
        mnuBracketRemoveRight.Enabled = winFilterLine.CloseBrackets > 0;
      }
      else
      {
        bracketsToolStripMenuItem.Enabled = false;
      }
    }

    private void mnuBracketAddLeft_Click(object sender, EventArgs e)
    {
      WindowsFilterLine winFilterLine;

      if (lvRestrictions.SelectedIndices.Count > 0)
      {
        winFilterLine = extendedFilters[lvRestrictions.SelectedIndices[0]];
        // Repeats the limit check because the keyboard shortcuts reach this handler without the
        // menu's enabling.
        if (winFilterLine.OpenBrackets < maxBracketsNumber)
        {
          winFilterLine.OpenBrackets++;
          lvRestrictions.Refresh();
          IsDirty = true;
        }
      }
    }

    private void mnuBracketRemoveLeft_Click(object sender, EventArgs e)
    {
      WindowsFilterLine winFilterLine;

      if (lvRestrictions.SelectedIndices.Count > 0)
      {
        winFilterLine = extendedFilters[lvRestrictions.SelectedIndices[0]];
        // The count is never lowered below zero, whether the call comes from the menu or from
        // Shift+9.
        if (winFilterLine.OpenBrackets > 0)
        {
          winFilterLine.OpenBrackets--;
          lvRestrictions.Refresh();
          IsDirty = true;
        }
      }
    }

    private void mnuBracketAddRight_Click(object sender, EventArgs e)
    {
      WindowsFilterLine winFilterLine;

      if (lvRestrictions.SelectedIndices.Count > 0)
      {
        winFilterLine = extendedFilters[lvRestrictions.SelectedIndices[0]];
        // Caps close brackets at maxBracketsNumber, mirroring the left-bracket handler.
        if (winFilterLine.CloseBrackets < maxBracketsNumber)
        {
          winFilterLine.CloseBrackets++;
          lvRestrictions.Refresh();
          IsDirty = true;
        }
      }
    }

    private void mnuBracketRemoveRight_Click(object sender, EventArgs e)
    {
      WindowsFilterLine winFilterLine;

      if (lvRestrictions.SelectedIndices.Count > 0)
      {
        winFilterLine = extendedFilters[lvRestrictions.SelectedIndices[0]];
        if (winFilterLine.CloseBrackets > 0)
        {
          winFilterLine.CloseBrackets--;
          lvRestrictions.Refresh();
          IsDirty = true;
        }
      }
    }
    #endregion
  }
}
