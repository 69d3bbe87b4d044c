/*
 * Keeps a 1-based page position over a row count and turns user clicks into page moves for an
 * events list. The four page buttons call MoveTo, which clamps the target to 1..LastPage, stores
 * it, refreshes the controls and raises PositionChanged. The property setters call UpdateControls,
 * which rebuilds the "first - last of count" label and enables or disables the page buttons from
 * the shared position, count, pageSize and isEnabled fields. The auto-refresh combo raises
 * AutorefreshQuery on any selection change, and listeners read the interval from Seconds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EventBrowserUtils.Settings;

namespace EventBrowserUtils.UI.Controls
{
    /// <summary>
    /// Page navigation strip under an events list: first / previous / next / last page, the rows
    /// shown ("1 - 1000 of 5230"), a Stop button for the running query and the auto-refresh
    /// interval. Position is the 1-based page number that the pages pass to PAGING_CURSOR /
    /// PAGING_ASC_DESC (0 when there are no rows); setting Position, Count or SetPosition raises
    /// nothing, only the user's clicks raise PositionChanged.
    /// </summary>
    public class NavigationBar : UserControl
    {
        /// <summary>
        /// Indexed by the combo box's SelectedIndex, so the order must match the item texts added
        /// in InitializeComponent: index 3, "5 minutes", gives 300.
        /// </summary>
        private static readonly int[] refreshSeconds = new int[] { 0, 30, 60, 300, 600 };

        private int pageSize = 1000;
        private int count;
        private int position;
        private bool isEnabled = true;
        private IListUtils listUtils;

        private Button btnFirst;
        private Button btnPrevious;
        private Button btnNext;
        private Button btnLast;
        private Button btnStop;
        private Label lblPosition;
        private Label lblAutorefresh;
        private ComboBox cmbAutorefresh;

        public event EventHandler StopQuery;
        public event EventHandler AutorefreshQuery;
        public event EventHandler PositionChanged;

        public NavigationBar()
        {
            InitializeComponent();
            // Runs after InitializeComponent because UpdateControls writes to the label and
            // buttons that it creates.
            UpdateControls();
        }

        private void InitializeComponent()
        {
            btnFirst = NewButton("<<", 0);
            btnPrevious = NewButton("<", 1);
            lblPosition = new Label();
            btnNext = NewButton(">", 3);
            btnLast = NewButton(">>", 4);
            btnStop = NewButton("Stop", 5);
            lblAutorefresh = new Label();
            cmbAutorefresh = new ComboBox();

            lblPosition.AutoSize = false;
            lblPosition.Size = new Size(200, 23);
            lblPosition.TextAlign = ContentAlignment.MiddleCenter;
            lblPosition.Name = "lblPosition";
            btnStop.Size = new Size(60, 23);
            btnStop.Enabled = false;

            lblAutorefresh.Text = "Auto refresh:";
            lblAutorefresh.AutoSize = false;
            lblAutorefresh.Size = new Size(80, 23);
            lblAutorefresh.TextAlign = ContentAlignment.MiddleRight;
            cmbAutorefresh.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAutorefresh.Size = new Size(90, 21);
            cmbAutorefresh.Items.AddRange(new object[] { "Off", "30 seconds", "1 minute", "5 minutes", "10 minutes" });
            cmbAutorefresh.SelectedIndex = 0;
            cmbAutorefresh.SelectedIndexChanged += new EventHandler(cmbAutorefresh_SelectedIndexChanged);

            btnFirst.Click += delegate { MoveTo(1); };
            btnPrevious.Click += delegate { MoveTo(position - 1); };
            btnNext.Click += delegate { MoveTo(position + 1); };
            btnLast.Click += delegate { MoveTo(LastPage()); };
            btnStop.Click += delegate { if (StopQuery != null) StopQuery(this, EventArgs.Empty); };

            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.WrapContents = false;
            flow.Controls.AddRange(new Control[] { btnFirst, btnPrevious, lblPosition, btnNext, btnLast, btnStop, lblAutorefresh, cmbAutorefresh });
            // No top margin: the pages give the bar the 23 pixels of a button.
            foreach (Control c in flow.Controls)
                c.Margin = new Padding(3, 0, 3, 0);

            Controls.Add(flow);
            Name = "NavigationBar";
            Size = new Size(640, 30);
        }

        private static Button NewButton(string text, int tabIndex)
        {
            Button b = new Button();
            b.Text = text;
            b.Size = new Size(32, 23);
            b.TabIndex = tabIndex;
            return b;
        }

        #region Properties

        public int PageSize
        {
            get { return pageSize; }
            // A size below 1 becomes 1, so LastPage never divides by zero.
            set { pageSize = value > 0 ? value : 1; UpdateControls(); }
        }

        /// <summary>Total number of rows of the query; a negative count is shown as 0.</summary>
        public int Count
        {
            get { return count; }
            set { count = value > 0 ? value : 0; UpdateControls(); }
        }

        public int Position
        {
            get { return position; }
            // Stored as given and not clamped to the page range; only MoveTo clamps.
            set { position = value; UpdateControls(); }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; UpdateControls(); }
        }

        /// <summary>Asked before a page move: no move while the page cannot be modified.</summary>
        public IListUtils ListUtils
        {
            get { return listUtils; }
            set { listUtils = value; }
        }

        /// <summary>Auto-refresh interval in seconds; 0 = off.</summary>
        public int Seconds
        {
            // A SelectedIndex of -1 (nothing selected) maps to index 0, which means off.
            get { return refreshSeconds[Math.Max(0, cmbAutorefresh.SelectedIndex)]; }
        }

        #endregion

        #region Methods

        public void SetPosition(int newPosition)
        {
            // Position 0 means no rows: while rows are counted, a reset goes to the first page.
            Position = (newPosition < 1 && count > 0) ? 1 : newPosition;
        }

        public void EnableStopButton()
        {
            btnStop.Enabled = true;
        }

        public void DisableStopButton()
        {
            btnStop.Enabled = false;
        }

        /// <summary>Turns auto-refresh off; AutorefreshQuery is raised when it was on.</summary>
        public void ResetAutorefresh()
        {
            cmbAutorefresh.SelectedIndex = 0;
        }

        #endregion

        private int LastPage()
        {
            // Ceiling of count / pageSize, for example count 5230 and pageSize 1000 give 5229 /
            // 1000 + 1 = 6, and count 1000 gives 1.
            return count <= 0 ? 0 : (count - 1) / pageSize + 1;
        }

        private void MoveTo(int newPosition)
        {
            // A move is refused while the list cannot be modified or has no rows.
            if (listUtils != null && !listUtils.CanBeModified)
                return;
            if (count <= 0)
                return;
            if (newPosition < 1)
                newPosition = 1;
            if (newPosition > LastPage())
                newPosition = LastPage();
            // Next on the last page clamps back to the current position and returns here, so no
            // PositionChanged is raised.
            if (newPosition == position)
                return;
            position = newPosition;
            UpdateControls();
            if (PositionChanged != null)
                PositionChanged(this, EventArgs.Empty);
        }

        private void UpdateControls()
        {
            if (lblPosition == null)
                return;
            // Position 6 with pageSize 1000 and count 5230 gives first 5001 and last min(6000,
            // 5230) = 5230, shown as "5001 - 5230 of 5230".
            int first = position <= 0 ? 0 : (position - 1) * pageSize + 1;
            int last = position <= 0 ? 0 : Math.Min(position * pageSize, count);
            lblPosition.Text = string.Format("{0} - {1} of {2}", first, last, count);
            bool canBack = isEnabled && position > 1;
            // Requiring position > 0 keeps Next and Last off while no page is selected, even when
            // rows are counted.
            bool canForward = isEnabled && position > 0 && position < LastPage();
            btnFirst.Enabled = canBack;
            btnPrevious.Enabled = canBack;
            btnNext.Enabled = canForward;
            btnLast.Enabled = canForward;
        }

        private void cmbAutorefresh_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (AutorefreshQuery != null)
                AutorefreshQuery(this, EventArgs.Empty);
        }
    }
}
