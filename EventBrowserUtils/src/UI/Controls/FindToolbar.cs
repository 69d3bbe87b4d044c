using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CalvaTro.UI.ToolStrips;
using EventBrowserUtils.Settings;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;
using EventBrowserUtils.Properties;

namespace EventBrowserUtils.UI.Controls
{
    /// <summary>
    /// Control to find some text into the Eventbrowser event lines.
    /// </summary>
    public partial class FindToolbar : UserControl
    {
        #region Events

        /// <summary>
        /// Occurs when toolbar Close button is clicked.
        /// </summary>
        public event EventHandler Close;

        /// <summary>
        /// Occurs when toolbar Find button is clicked.
        /// </summary>
        public event EventHandler Find;

        #endregion

        #region Fields

        // Standard Defautl Values
        private FieldDefaultValues defaultValues;

        #endregion

        #region Propeties

        private LogType logType;
        /// <summary>
        /// Gets or sets the log type of this find toolbar.
        /// </summary>
        /// <value>The log type of this find toolbar.</value>
        /// <remarks>When this property is set, creates the local instance of FieldDefaultValues.</remarks>
        public LogType LogType
        {
            get { return this.logType; }
            set
            {
                this.logType = value;
                // defaultValues exists only after LogType is set, so LogType must be set before a
                // standard find.
                this.defaultValues = new FieldDefaultValues(this.logType);
            }
        }

        private List<FilterLine> filterLines;
        /// <summary>
        /// Gets or sets the filter lines list for the this find toolbar.
        /// </summary>
        /// <value>The filter lines list for the this find toolbar.</value>
        public List<FilterLine> FilterLines
        {
            get { return this.filterLines; }
            set { this.filterLines = value; }
        }

        private List<ColumnHeaderItem> columnsList;
        /// <summary>
        /// Gets or sets the column list for this find toolbar.
        /// </summary>
        /// <value>The column list for this find toolbar.</value>
        public List<ColumnHeaderItem> ColumnsList
        {
            get { return this.columnsList; }
            set
            {
                this.columnsList = value;
                
                // A null list leaves the previous column items in place.
                if (this.columnsList != null)
                    this.RefreshColumns();
            }
        }

        private bool hasExtendedGroup;
        /// <summary>
        /// Gets or sets if this find toolbar has extended group.
        /// </summary>
        /// <value>True if this find toolbar has extended group, false in others case.</value>
        public bool HasExtendedGroup
        {
            get { return this.hasExtendedGroup; }
            set { this.hasExtendedGroup = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FindToolbar"/> class.
        /// </summary>
        public FindToolbar()
        {
            //Call to initialize components
            this.InitializeComponent();

            //To integrate the "find" toolbar in similar way to IE or SQLEnterprise "find" toolbar
            this.toolStripFind.Renderer = new FindToolStripRendered();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Occurs when the toolbar close process ends.
        /// </summary>
        private void OnClose()
        {
            // Raised with null EventArgs; handlers must not read e.
            if (this.Close != null)
                this.Close(this, null);
        }

        /// <summary>
        /// Occurs when the toolbar find process ends.
        /// </summary>
        private void OnFind()
        {
            if (this.cbLookFor.Text.Length > 0)
            {
                // The lines are built before Find is raised so handlers can read FilterLines. An
                // empty search leaves them unchanged and raises nothing.
                this.filterLines = this.CreateFilterLine();
                // The history is updated only after the filter was built without throwing.
                this.UpdateLookForItems();

                if (this.Find != null)
                    this.Find(this, null);
            }
        }

        /// <summary>
        /// Refreshes the ColumnList on this find toolbar.
        /// </summary>
        private void RefreshColumns()
        {
            this.cbColumn.Items.Clear();

            // Only filtrable columns are listed. At least one is needed, or selecting index 0
            // below throws.
            for (int i = 0; i < this.columnsList.Count; i++)
            {
                if (this.columnsList[i].Filtrable)
                    this.cbColumn.Items.Add(this.columnsList[i].FieldName);
            }

            //Selects the first item on list of "cbColumn"
            this.cbColumn.SelectedIndex = 0;
        }

        /// <summary>
        /// Updates the Look For items of this find toolbar.
        /// </summary>
        private void UpdateLookForItems()
        {
            // Saved before the list changes, because removing the selected entry can reset the box
            // text. Reselecting index 0 below shows it again.
            string oldLookText = this.cbLookFor.ComboBox.Text;

            //If the "lookFor" list is full, remove the last item
            if (this.cbLookFor.ComboBox.Items.Count == 10)
                this.cbLookFor.Items.RemoveAt(9);

            //Add the lookfor value if not exists into the list
            if (!this.cbLookFor.ComboBox.Items.Contains(this.cbLookFor.ComboBox.Text))
                this.cbLookFor.ComboBox.Items.Insert(0, this.cbLookFor.ComboBox.Text);
            else
            {
                //Refresh the index of the lookfor item added before
                this.cbLookFor.ComboBox.Items.Remove(oldLookText);
                // An existing entry moves to the top instead of being duplicated.
                this.cbLookFor.ComboBox.Items.Insert(0, oldLookText);
                this.cbLookFor.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Updates the standard restriction.
        /// </summary>
        private List<FilterLine> UpdateStandardRestriction(FilterLine filterLine)
        {
            List<FilterLine> fL = new List<FilterLine>();
            // The selected column decides the field names and the type used to split and check the
            // typed value.
            ColumnHeaderItem columnHeaderItem = this.columnsList.FindAll(c => c.Filtrable)[this.cbColumn.SelectedIndex];

            filterLine.FieldName = columnHeaderItem.FieldName;
            filterLine.SqlFieldName = columnHeaderItem.SqlFieldName;
            filterLine.DisplayValue = this.cbLookFor.ComboBox.Text;
            filterLine.FieldType = FiltersUtils.GetFieldType(logType, filterLine.SqlFieldName);

            List<string> values = this.defaultValues.GetValues(columnHeaderItem.Id,
                                                               filterLine.DisplayValue,
                                                               columnHeaderItem.FieldType,
                                                               filterLine.FieldOperator);

            for (int i = 0; i < values.Count; i++)
            {
                // Each value gets its own clone, so the list holds distinct lines. The caller's
                // instance is never added, and each clone carries over the operator set on the
                // previous one.
                filterLine = FiltersUtils.CloneFilterLine(filterLine);
                filterLine.Value = values[i];
                filterLine.Value = this.defaultValues.VerifyFieldValue(filterLine.Value, filterLine.FieldType);
                filterLine.LineLinkOperator = LineLinkOperator.Or;

                // #29890 - Phone numbers in Event Browser SQL syntax
                if (filterLine.FieldType != FieldType.String)
                    filterLine.FieldOperator = FieldOperator.Equal;

                fL.Add(filterLine);
            }

            // GetValues must return at least one value; on an empty list fL[0] throws. The bracket
            // pair groups the OR chain, so values a, b and c give "( a OR b OR c )" against the
            // other conditions.
            fL[0].OpenBracketsCount++;
            fL[fL.Count - 1].ClosedBracketsCount++;

            return fL;
        }

        /// <summary>
        /// Updates the swift restriction.
        /// </summary>
        private List<FilterLine> UpdateStdExtRestriction(FilterLine filterLine)
        {
            List<FilterLine> fL = new List<FilterLine>();
            ColumnHeaderItem columnHeaderItem = this.columnsList.FindAll(c => c.Filtrable)[this.cbColumn.SelectedIndex];

            filterLine.IsExtended = true;
            filterLine.FieldName = columnHeaderItem.FieldName;
            // The alternative SQL name is used only with an extended group and a non-empty
            // alternative.
            filterLine.SqlFieldName = this.hasExtendedGroup && !string.IsNullOrEmpty(columnHeaderItem.AlternativeSqlFieldName) ? columnHeaderItem.AlternativeSqlFieldName : columnHeaderItem.SqlFieldName;
            filterLine.FieldType = columnHeaderItem.FieldType;
            string extendedfieldName = columnHeaderItem.Id;
            // Keeps the text after the first space. With no space, IndexOf gives -1 and the whole
            // Id is kept. For example, "A 7" becomes "7" and then "07".
            extendedfieldName = extendedfieldName.Substring(extendedfieldName.IndexOf(" ") + 1);

            //If extended field for swift records is one digit, complete to two digits.
            if (extendedfieldName.Length == 1)
                extendedfieldName = "0" + extendedfieldName;

            filterLine.ExtendedFieldName = extendedfieldName;
            filterLine.DisplayValue = this.cbLookFor.ComboBox.Text;
            // The raw text is used as the value; it is neither split nor checked as in the
            // standard path.
            filterLine.Value = filterLine.DisplayValue;

            fL.Add(filterLine);

            fL[0].OpenBracketsCount++;
            fL[fL.Count - 1].ClosedBracketsCount++;

            return fL;
        }

        /// <summary>
        /// Creates the "FilterLine" for the event browser definition.
        /// </summary>
        private List<FilterLine> CreateFilterLine()
        {
            List<FilterLine> fL = new List<FilterLine>();
            ColumnHeaderItem columnHeaderItem = this.columnsList.FindAll(c => c.Filtrable)[this.cbColumn.SelectedIndex];

            FilterLine filterLine = new FilterLine();
            // The whole-word item is unchecked for non-string columns, so those start as
            // StringContains and are switched to Equal later.
            filterLine.FieldOperator = this.mnuMatchWholeWord.Checked ? FieldOperator.Equal : FieldOperator.StringContains;

            //Swift Standard has a special kind of "find",
            //we need to update the filter depending on columnHeaderItem here.
            if (columnHeaderItem.IsExtended &&
               (this.logType == LogType.SwiftFin1999_2005 || this.logType == LogType.SwiftFin2006))
                fL = this.UpdateStdExtRestriction(filterLine);
            else
                fL = this.UpdateStandardRestriction(filterLine);

            return fL;
        }

        #endregion

        #region Events Handlers

        /// <summary>
        /// Handles the Load event of the FindToolbar control.
        /// </summary>
        private void FindToolbar_Load(object sender, EventArgs e)
        {
            // In the designer no columns are loaded, and selecting index 0 in an empty list would
            // throw.
            if (this.DesignMode)
                return;

            //Selects the first item on list of "cbColumn"
            this.cbColumn.SelectedIndex = 0;

            //Focus on the "lookfor" combobox
            this.cbLookFor.Focus();
        }

        /// <summary>
        /// Handles the Click event of the "Close" button.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.OnClose();
        }

        /// <summary>
        /// Handles the Click event of the "Find" button.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            this.OnFind();
        }

        /// <summary>
        /// Handles the KeyDown event of the toolbar controls.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            //Hotkey for close the toolbar
            if (e.KeyCode == Keys.F && e.Control)
            {
                // Ctrl+F also closes, so the same shortcut can open and close the toolbar.
                this.OnClose();

                //To suppress the beep when press the CTRL key
                e.SuppressKeyPress = true;
            }
            //ENTER issues "Find"
            else if (e.KeyCode == Keys.Return)
            {
                this.OnFind();

                //To suppress the beep when press the ENTER key
                e.SuppressKeyPress = true;
            }
            //ESC issues "Close"
            else if (e.KeyCode == Keys.Escape)
            {
                this.OnClose();

                //To suppress the beep if the ESC has pressed
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the "cbLookFor" .
        /// </summary>
        private void cbLookFor_TextChanged(object sender, EventArgs e)
        {
            // OnFind repeats this check, because Enter calls it without going through the button.
            this.btnFind.Enabled = this.cbLookFor.Text.Length > 0;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the column combobox.
        /// </summary>
        private void cbColumn_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting SelectedIndex raises this handler, so ColumnsList must be set first.
            ColumnHeaderItem columnHeaderItem = this.columnsList.FindAll(c => c.Filtrable)[this.cbColumn.SelectedIndex];
            // Whole-word matching is offered only for string columns. A hidden checked state would
            // otherwise force Equal on the next column.
            this.mnuMatchWholeWord.Enabled = columnHeaderItem.FieldType == FieldType.String;

            if (!this.mnuMatchWholeWord.Enabled)
                this.mnuMatchWholeWord.Checked = false;
        }

        /// <summary>
        /// Handles the VisibleChanged event for the FindToolbar.
        /// </summary>
        private void FindToolbar_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                //Focus on the "lookfor" combobox
                this.cbLookFor.Focus();
            }
        }

        #endregion
    }
}
