using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EventBrowserUtils.Formatting;
using EventBrowserUtils.Settings;

namespace EventBrowserUtils.UI.Controls
{
    /// <summary>
    /// The list of one page of events (rows of Data, visible columns of ColumnsList, text from
    /// DataFormatter, row image and colour by row index) with the selected event's description
    /// beside it (DescriptionPosition Right or Bottom; Off/None hide it). ShowDescriptionView adds
    /// the XML view of the event. A click on a column header sorts by it (ColumnSort).
    /// </summary>
    public class EventsView : UserControl
    {
        public delegate void SelectionChangedDelegate(DataRow row);

        public event SelectionChangedDelegate SelectionChanged;
        public event EventHandler CreateQueryFromField;
        public event EventHandler ColumnSort;
        public event EventHandler FindEvents;
        public event EventHandler RefreshListData;
        public event EventHandler CreateRule;

        private List<ColumnHeaderItem> columnsList;
        private List<ColumnHeaderItem> shownColumns = new List<ColumnHeaderItem>();
        private IDataFormatter dataFormatter;
        private IDescriptionFormatter descriptionFormatter;
        private DescriptionPositions descriptionPosition = DescriptionPositions.Right;
        private IListUtils listUtils;
        private bool showDescriptionView;
        private ColumnHeaderItem sortColumn;
        private SortOrder sortOrder = SortOrder.None;
        private ColumnHeaderItem selectedColumn;
        private DataTable data;

        private ListView listView;
        private Splitter splitter;
        private Panel panelDescription;
        private TabControl tabDescription;
        private TabPage tabGeneral;
        private TabPage tabXml;
        private RichTextBox txtDescription;
        private TextBox txtXml;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem menuRefresh;
        private ToolStripMenuItem menuFind;
        private ToolStripMenuItem menuCreateQuery;
        private ToolStripMenuItem menuCreateRule;

        public EventsView()
        {
            InitializeComponent();
            // Applies the default Right position, since the field default does not go through the
            // property setter.
            LayoutDescription();
        }

        /// <summary>
        /// Docking is laid out from the last control added to the first, so the panel takes the
        /// edge, the splitter sits next to it and the list fills the rest; keep listView added
        /// first.
        /// </summary>
        private void InitializeComponent()
        {
            listView = new ListView();
            splitter = new Splitter();
            panelDescription = new Panel();
            tabDescription = new TabControl();
            tabGeneral = new TabPage();
            tabXml = new TabPage();
            txtDescription = new RichTextBox();
            txtXml = new TextBox();
            contextMenu = new ContextMenuStrip();
            menuRefresh = new ToolStripMenuItem();
            menuFind = new ToolStripMenuItem();
            menuCreateQuery = new ToolStripMenuItem();
            menuCreateRule = new ToolStripMenuItem();

            menuRefresh.Text = "Refresh";
            menuRefresh.Click += delegate { Raise(RefreshListData); };
            menuFind.Text = "Find...";
            menuFind.Click += delegate { Raise(FindEvents); };
            menuCreateQuery.Text = "Create query from this field...";
            menuCreateQuery.Click += delegate { Raise(CreateQueryFromField); };
            menuCreateRule.Text = "Create rule from this event...";
            menuCreateRule.Click += delegate { Raise(CreateRule); };
            contextMenu.Items.AddRange(new ToolStripItem[] { menuRefresh, menuFind, new ToolStripSeparator(), menuCreateQuery, menuCreateRule });
            contextMenu.Opening += new System.ComponentModel.CancelEventHandler(contextMenu_Opening);

            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.HideSelection = false;
            listView.MultiSelect = false;
            listView.ContextMenuStrip = contextMenu;
            listView.Name = "listView";
            listView.ColumnClick += new ColumnClickEventHandler(listView_ColumnClick);
            listView.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);
            listView.ColumnWidthChanged += new ColumnWidthChangedEventHandler(listView_ColumnWidthChanged);
            listView.MouseDown += new MouseEventHandler(listView_MouseDown);

            txtDescription.ReadOnly = true;
            txtDescription.WordWrap = true;
            txtDescription.BackColor = SystemColors.Window;
            txtDescription.Dock = DockStyle.Fill;
            txtXml.Multiline = true;
            txtXml.ReadOnly = true;
            // The formatters compose the event's XML on one line: it wraps to the pane.
            txtXml.ScrollBars = ScrollBars.Vertical;
            txtXml.WordWrap = true;
            txtXml.BackColor = SystemColors.Window;
            txtXml.Dock = DockStyle.Fill;
            tabGeneral.Text = "Description";
            tabGeneral.Controls.Add(txtDescription);
            tabXml.Text = "XML View";
            tabXml.Controls.Add(txtXml);
            tabDescription.Dock = DockStyle.Fill;
            tabDescription.TabPages.Add(tabGeneral);
            tabDescription.SelectedIndexChanged += delegate { UpdateDescription(); };
            panelDescription.Controls.Add(tabDescription);
            panelDescription.Name = "panelDescription";

            Controls.Add(listView);
            Controls.Add(splitter);
            Controls.Add(panelDescription);
            Name = "EventsView";
            Size = new Size(600, 400);
        }

        #region Properties

        public List<ColumnHeaderItem> ColumnsList
        {
            get { return columnsList; }
            // BuildColumns clears the items, so the rows must be filled again after it.
            set { columnsList = value; BuildColumns(); FillList(); }
        }

        public IDataFormatter DataFormatter
        {
            get { return dataFormatter; }
            // Setting a formatter redraws nothing; call RefreshList or set Data afterwards.
            set { dataFormatter = value; }
        }

        public IDescriptionFormatter DescriptionFormatter
        {
            get { return descriptionFormatter; }
            set { descriptionFormatter = value; }
        }

        public DescriptionPositions DescriptionPosition
        {
            get { return descriptionPosition; }
            set { descriptionPosition = value; LayoutDescription(); }
        }

        public ImageList Images
        {
            get { return listView.SmallImageList; }
            set { listView.SmallImageList = value; }
        }

        /// <summary>Asked before a sort or column change: nothing changes while a query runs.</summary>
        public IListUtils ListUtils
        {
            get { return listUtils; }
            set { listUtils = value; }
        }

        /// <summary>Shows the XML view of the event beside its description.</summary>
        public bool ShowDescriptionView
        {
            get { return showDescriptionView; }
            set
            {
                showDescriptionView = value;
                if (value && !tabDescription.TabPages.Contains(tabXml))
                    tabDescription.TabPages.Add(tabXml);
                else if (!value && tabDescription.TabPages.Contains(tabXml))
                    tabDescription.TabPages.Remove(tabXml);
            }
        }

        public ColumnHeaderItem SortColumn
        {
            get { return sortColumn; }
            set { sortColumn = value; }
        }

        public SortOrder SortOrder
        {
            get { return sortOrder; }
            set { sortOrder = value; }
        }

        /// <summary>Row of the selected event, null when none is selected.</summary>
        public DataRow SelectedDataRow
        {
            get
            {
                if (data == null || listView.SelectedIndices.Count == 0)
                    return null;
                int idx = listView.SelectedIndices[0];
                // FillList adds one item per row in the order of Data.Rows, so the selected index
                // is the row index; an index past the rows gives null.
                return idx < data.Rows.Count ? data.Rows[idx] : null;
            }
        }

        /// <summary>Column last clicked with the mouse in the list.</summary>
        public ColumnHeaderItem SelectedColumn
        {
            get { return selectedColumn; }
        }

        public DataTable Data
        {
            get { return data; }
            set { data = value; FillList(); }
        }

        #endregion

        #region Methods

        /// <summary>Redraws the rows of Data (texts, images, colours) keeping the selection.</summary>
        public void RefreshList()
        {
            // FillList clears the items and with them the selection; the old index is selected
            // again only if still in range, e.g. 5 with 3 rows selects nothing.
            int selected = listView.SelectedIndices.Count > 0 ? listView.SelectedIndices[0] : -1;
            FillList();
            if (selected >= 0 && selected < listView.Items.Count)
                listView.Items[selected].Selected = true;
        }

        public void UpdateDescription()
        {
            DataRow row = SelectedDataRow;
            string text = "";
            string xml = "";
            if (row != null && descriptionFormatter != null)
            {
                try
                {
                    text = descriptionFormatter.FormatDescription(row);
                    // The XML is only formatted while its tab is shown; selecting the tab calls
                    // UpdateDescription again to fill it.
                    if (showDescriptionView && tabDescription.SelectedTab == tabXml)
                        xml = descriptionFormatter.FormatXmlDataDescription(row);
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Exception: {0}", ex.Message);
                }
            }
            // Line ends are normalised to \n, which the check after each mark in ShowMarkedText
            // looks for.
            ShowMarkedText(txtDescription, (text ?? "").Replace("\r\n", "\n"));
            // A multiline TextBox breaks lines on \r\n; CRLF is first collapsed so it is not
            // doubled, e.g. "a\r\nb\nc" becomes "a\r\nb\r\nc".
            txtXml.Text = (xml ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        /// <summary>Hides the "create rule" option of the context menu.</summary>
        public void HideMenuOptions()
        {
            menuCreateRule.Visible = false;
        }

        /// <summary>Raises SelectionChanged for the selected row; nothing when no row is selected.</summary>
        public void NotifySelectionChange()
        {
            DataRow row = SelectedDataRow;
            if (SelectionChanged != null && row != null)
                SelectionChanged(row);
        }

        #endregion

        #region Private

        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, null);
        }

        private void LayoutDescription()
        {
            // Off, None or any other value hides both the panel and the splitter.
            bool visible = descriptionPosition == DescriptionPositions.Right || descriptionPosition == DescriptionPositions.Bottom;
            panelDescription.Visible = visible;
            splitter.Visible = visible;
            if (!visible)
                return;
            if (descriptionPosition == DescriptionPositions.Right)
            {
                panelDescription.Dock = DockStyle.Right;
                splitter.Dock = DockStyle.Right;
                // A third of the control, at least 150, e.g. 600 wide gives 200 and 300 gives 150;
                // the bottom pane likewise, at least 100.
                panelDescription.Width = Math.Max(150, Width / 3);
            }
            else
            {
                panelDescription.Dock = DockStyle.Bottom;
                splitter.Dock = DockStyle.Bottom;
                panelDescription.Height = Math.Max(100, Height / 3);
            }
        }

        private static readonly Regex colorMark = new Regex(@"@(\w+)color@(.*?)~\1color~", RegexOptions.Singleline);

        /// <summary>
        /// Shows a description; the formatters mark the alert-level line as
        /// "@&lt;name&gt;color@text~&lt;name&gt;color~" (white, green, yellow, orange, red, grey),
        /// shown here as bold text of that colour.
        /// </summary>
        private static void ShowMarkedText(RichTextBox box, string text)
        {
            box.Clear();
            int pos = 0;
            foreach (Match m in colorMark.Matches(text))
            {
                box.AppendText(text.Substring(pos, m.Index - pos));
                int start = box.TextLength;
                box.AppendText(m.Groups[2].Value);
                // Colours the text just appended, then collapses the selection to the end and
                // resets colour and font so later appended text is plain.
                box.Select(start, box.TextLength - start);
                box.SelectionColor = MarkColor(m.Groups[1].Value);
                box.SelectionFont = new Font(box.Font, FontStyle.Bold);
                box.Select(box.TextLength, 0);
                box.SelectionColor = SystemColors.WindowText;
                box.SelectionFont = box.Font;
                pos = m.Index + m.Length;
                // The formatters follow the mark with the next heading at once: the mark is a line.
                if (pos < text.Length && text[pos] != '\n')
                    box.AppendText("\n");
            }
            box.AppendText(text.Substring(pos));
            box.Select(0, 0);
        }

        private static Color MarkColor(string name)
        {
            switch (name)
            {
                case "green": return Color.Green;
                case "yellow": return Color.DarkGoldenrod;
                case "orange": return Color.DarkOrange;
                case "red": return Color.Red;
                case "grey": return Color.Gray;
                default: return SystemColors.WindowText;
            }
        }

        private void BuildColumns()
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            listView.Columns.Clear();
            // shownColumns maps a list column index to its ColumnHeaderItem, visible columns only,
            // in ColumnsList order; sort, width and mouse lookups depend on it.
            shownColumns = new List<ColumnHeaderItem>();
            if (columnsList != null)
            {
                foreach (ColumnHeaderItem column in columnsList)
                {
                    if (!column.Visible)
                        continue;
                    ColumnHeader header = new ColumnHeader();
                    header.Text = column.FieldName;
                    // A width of 0 or less is shown as 100.
                    header.Width = column.Width > 0 ? column.Width : 100;
                    listView.Columns.Add(header);
                    shownColumns.Add(column);
                }
            }
            listView.EndUpdate();
        }

        private void FillList()
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            // Without a shown column no rows are added; the first column is the item text, the
            // others sub-items.
            if (data != null && shownColumns.Count > 0)
            {
                List<ListViewItem> items = new List<ListViewItem>(data.Rows.Count);
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    DataRow row = data.Rows[i];
                    ListViewItem item = new ListViewItem(FormatCell(row, shownColumns[0]));
                    for (int c = 1; c < shownColumns.Count; c++)
                        item.SubItems.Add(FormatCell(row, shownColumns[c]));
                    if (dataFormatter != null)
                    {
                        // A formatter error leaves the item with the default image and colour; the
                        // colour is asked by row index.
                        try
                        {
                            item.ImageIndex = dataFormatter.GetImage(row);
                            item.ForeColor = dataFormatter.GetTextColor(i);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    items.Add(item);
                }
                listView.Items.AddRange(items.ToArray());
            }
            listView.EndUpdate();
            // The refill cleared the selection, so the description is updated to match.
            UpdateDescription();
        }

        private string FormatCell(DataRow row, ColumnHeaderItem column)
        {
            if (dataFormatter == null)
                return "";
            try
            {
                string text = dataFormatter.FormatData(row, column);
                // Line breaks become spaces so each cell stays on one line, e.g. "a\r\nb" gives "a
                // b".
                return text == null ? "" : text.Replace("\r", " ").Replace("\n", " ");
            }
            catch (Exception)
            {
                return "";
            }
        }

        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool hasRow = SelectedDataRow != null;
            menuCreateQuery.Enabled = hasRow && selectedColumn != null;
            menuCreateRule.Enabled = hasRow;
        }

        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // No sort while ListUtils says the list cannot be modified.
            if (listUtils != null && !listUtils.CanBeModified)
                return;
            if (e.Column < 0 || e.Column >= shownColumns.Count)
                return;
            ColumnHeaderItem column = shownColumns[e.Column];
            // Clicking the sort column again toggles the order; another column starts ascending.
            // The list is not reordered here: ColumnSort handlers do that.
            if (sortColumn != null && sortColumn.Id == column.Id)
                sortOrder = sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            else
            {
                sortColumn = column;
                sortOrder = SortOrder.Ascending;
            }
            Raise(ColumnSort);
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDescription();
            NotifySelectionChange();
        }

        private void listView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.ColumnIndex < shownColumns.Count)
                shownColumns[e.ColumnIndex].Width = listView.Columns[e.ColumnIndex].Width;
        }

        /// <summary>Finds the column under the mouse from the column widths.</summary>
        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewItem item = listView.GetItemAt(e.X, e.Y);
            if (item != null)
                item.Selected = true;
            int x = e.X;
            int left = item != null ? item.Bounds.Left : 0;
            // Cleared first, so a click right of the last column leaves none and disables "Create
            // query".
            selectedColumn = null;
            for (int c = 0; c < listView.Columns.Count && c < shownColumns.Count; c++)
            {
                // Adds column widths from the row's left edge, e.g. widths 100 and 150 with x 180
                // give the second column.
                left += listView.Columns[c].Width;
                if (x < left)
                {
                    selectedColumn = shownColumns[c];
                    break;
                }
            }
        }

        #endregion
    }
}
