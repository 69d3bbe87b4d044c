/*
 * Shows a collapsible customize panel above an event list and keeps the two child controls in
 * step. Most properties pass straight through to customizeView or eventsView. The handlers at the
 * bottom either sync state between the children or re-raise child events as this control's own
 * events, with this control as sender and null args. When customizeView loads, Initialize loads
 * the columns for the current LogType and hands them to both children, so LogType should be set
 * before that load and before the ColumnsList setter runs. Color edits are saved to the filter
 * settings before ColorsChanged is raised.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using EventBrowserUtils.Settings;
using EventBrowserUtils.Formatting;
using selmcrmi.FiltersSettings;
using selmcrmi.DbStructure;
using selmcrmi.RulesSettings;
using selmcrmi;
namespace EventBrowserUtils.UI.Controls
{
    public partial class BrowserView : UserControl
    {
        #region Private data

        /// <summary>
        /// Decides which columns, field settings and color filters are loaded and saved; it only
        /// reaches customizeView in Initialize and the ColumnsList setter.
        /// </summary>
        private LogType logType;

        #endregion

        #region Event handling

        public event EventHandler ColorsChanged;
        public event EventHandler ColumnsSort;
        public event EventHandler RefreshListData;
        public event EventHandler FindEvents;
        public event EventHandler CreateRule;
        public event EventHandler CreateQuery;
        /// <summary>
        /// The handler receives only the column list, with no sender.
        /// </summary>
        public delegate void DelgateColumnsListChanged(List<ColumnHeaderItem> columns);
        public event DelgateColumnsListChanged ColumnsChanged;

        #endregion

        #region Construction / destruction

        public BrowserView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Columns are loaded here, on the child's Load, using whatever logType holds at that
        /// moment.
        /// </summary>
        private void customizeView_Load(object sender, EventArgs e)
        {
            Initialize();
        }

        #endregion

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
                // The description pane is shown only for LogType.Event and hidden for every other
                // log type.
                eventsView.ShowDescriptionView = (logType == LogType.Event);
            }
        }

        public bool HasExtendedGroup
        {
            get
            {
                return customizeView.HasExtendedGroup;
            }

            set
            {
                customizeView.HasExtendedGroup = value;
            }
        }

        public ImageList Images
        {
            get
            {
                return eventsView.Images;
            }
            set
            {
                eventsView.Images = value;
            }
        }

        /// <summary>
        /// Toggles the whole top panel, not just customizeView; customizeView_Close sets this to
        /// false.
        /// </summary>
        public bool ShowCustomizeView
        {
            get
            {
                return pnlTop.Visible;
            }
            set
            {
                pnlTop.Visible = value;
            }
        }

        public IDataFormatter DataFormatter
        {
            get
            {
                return eventsView.DataFormatter;
            }
            // One formatter is shared by both children, while the getter reads only eventsView's
            // copy.
            set
            {
                eventsView.DataFormatter = value;
                customizeView.DataFormatter = value;
            }
        }

        public IDbValues DbValues
        {
            get
            {
                return customizeView.DbValues;
            }
            set
            {
                customizeView.DbValues = value;
            }
        }

        public IDescriptionFormatter DescriptionFormatter
        {
            get
            {
                return eventsView.DescriptionFormatter;
            }
            set
            {
                eventsView.DescriptionFormatter = value;
            }
        }

        /// <summary>
        /// Read-only list owned by customizeView; SaveColorFilters writes exactly this list to the
        /// settings.
        /// </summary>
        public List<Filter> ColorFilters
        {
            get
            {
                return customizeView.ColorFilters;
            }
        }

        public ColumnHeaderItem SortColumn
        {
            get
            {
                return eventsView.SortColumn;
            }
            set
            {
                eventsView.SortColumn = value;
            }
        }

        /// <summary>
        /// Read-only here; the order is changed inside eventsView, which raises ColumnSort.
        /// </summary>
        public SortOrder SortOrder
        {
            get
            {
                return eventsView.SortOrder;
            }
        }

        public IListUtils ListUtils
        {
            get
            {
                return eventsView.ListUtils;
            }
            set
            {
                eventsView.ListUtils = value;
            }
        }

        public List<ColumnHeaderItem> ColumnsList
        {
            // Does the same steps as Initialize, but with the caller's list and without hiding the
            // panel.
            set
            {
                List<ColumnHeaderItem> columnsList = value;
                customizeView.LogType = logType;
                customizeView.FieldSettingsList = FieldsUtils.LoadFieldSettings(LogType, columnsList, true);
                customizeView.ColumnsList = columnsList;
                // eventsView gets its own list holding the same items, so adding, removing or
                // reordering in one child's list leaves the other's alone.
                eventsView.ColumnsList = new List<ColumnHeaderItem>(columnsList);
                OnColumnsChanged(columnsList);

            }
        }

        public DataRow SelectedRow
        {
            get
            {
                return eventsView.SelectedDataRow;
            }
        }

        public ColumnHeaderItem SelectedColumn
        {
            get
            {
                return eventsView.SelectedColumn;
            }
        }

        public DataTable Data
        {
            get
            {
                return this.eventsView.Data;
            }
            set
            {
                this.eventsView.Data = value;
            }
        }

        #endregion

        #region Methods

        public void Initialize()
        {
            // In the designer, DesignMode is true, so no column settings are read at design time.
            if (DesignMode)
            {
                return;
            }

            List<ColumnHeaderItem> columnsList = ColumnsConfiguration.LoadColumns(LogType);
            customizeView.LogType = logType;
            customizeView.FieldSettingsList = FieldsUtils.LoadFieldSettings(LogType, columnsList, true);
            customizeView.ColumnsList = columnsList;
            eventsView.ColumnsList = new List<ColumnHeaderItem>(columnsList);
            OnColumnsChanged(columnsList);

            // The panel always ends hidden after initialization; setting ShowCustomizeView to true
            // shows it again.
            pnlTop.Visible = false;
        }

        public void LoadDescriptionPosition()
        {
            eventsView.DescriptionPosition = DescriptionSettings.DescriptionPosition;
            // Reads back from eventsView rather than from the settings again, so both children
            // hold the same value.
            customizeView.DescriptionPosition = eventsView.DescriptionPosition;
        }

        public void SaveDescriptionPosition()
        {
            // Takes no argument because customizeView_DescriptionChanged has already stored the
            // current position in DescriptionSettings.
            DescriptionSettings.SaveDescriptionPosition();
        }

        public void SaveColorFilters()
        {
            // Replaces the stored set rather than merging: every stored color filter for logType
            // is deleted, then each current one is added in order. For example, 3 stored and 2
            // current gives 3 deletes and 2 adds. An empty ColorFilters leaves no color filters
            // stored for the type.
            List<Filter> filtersList = FiltersSettings.GetColorFilters(logType);
            foreach (Filter filter in filtersList)
            {
                FiltersSettings.DeleteFilter(filter);
            }
            for (int i = 0; i < ColorFilters.Count; ++i)
            {
                FiltersSettings.AddColorFilter(ColorFilters[i], logType);
            }
        }
       
        public void SaveColumns()
        {
            //saving is done using a temp variable (instead of passing customizeView.ColumnList) to avoid
            //deadlock when acessing the settings xml using two diferent BrowserView controls
            List<ColumnHeaderItem> tmpColumnList = customizeView.ColumnsList;
            ColumnsConfiguration.SaveColumns(logType, tmpColumnList);
        }

        public RuleInfo CreateRuleFromEvent()
        {
            return null;
        }

        #endregion

        #region Event triggering

        void OnColumnsChanged(List<ColumnHeaderItem> columnsList)
        {
            // Raised from Initialize, the ColumnsList setter and customizeView_ColumnsChanged.
            if (ColumnsChanged != null)
            {
                ColumnsChanged(columnsList);
            }
        }

        void OnColorsChanged()
        {
            // Saving first means handlers that read the stored filters already see the new set.
            SaveColorFilters();

            if (ColorsChanged != null)
            {
                ColorsChanged(this, null);
            }
        }

        void OnColumnsSort()
        {
            if (ColumnsSort != null)
            {
                ColumnsSort(this, null);
            }
        }

        /// <summary>
        /// The remaining On methods only re-raise a child event; nothing is raised when no handler
        /// is attached.
        /// </summary>
        void OnRefreshListData()
        {
            if (RefreshListData != null)
            {
                RefreshListData(this, null);
            }
        }

        void OnFindEvents()
        {
            if (FindEvents != null)
            {
                FindEvents(this, null);
            }
        }

        void OnCreateRule()
        {
            if (CreateRule != null)
            {
                CreateRule(this, null);
            }
        }

        void OnCreateQuery()
        {
            if (CreateQuery != null)
            {
                CreateQuery(this, null);
            }
        }

        #endregion

        public void RefreshList()
        {
            eventsView.RefreshList();
        }

        public void UpdateDescription()
        {
            eventsView.UpdateDescription();
        }

        public void HideMenuOption()
        {
            eventsView.HideMenuOptions();
        }

        private void customizeView_Close(object sender, EventArgs e)
        {
            ShowCustomizeView = false;
        }

        private void customizeView_ColumnsChanged(object sender, EventArgs e)
        {
            // The event then passes eventsView's copy, not customizeView's own list.
            eventsView.ColumnsList = new List<ColumnHeaderItem>(customizeView.ColumnsList);
            OnColumnsChanged(eventsView.ColumnsList);
        }

        private void customizeView_ColorsChanged(object sender, EventArgs e)
        {
            OnColorsChanged();
        }

        private void customizeView_ColorsColumnChanged(object sender, EventArgs e)
        {
            // Asks eventsView to announce the current selection again; eventsView's
            // SelectionChanged is wired to eventsView_SelectionChanged, which updates
            // customizeView's color values for that row.
            eventsView.NotifySelectionChange();
        }

        private void customizeView_DescriptionChanged(object sender, EventArgs e)
        {
            // The position is stored in DescriptionSettings first and written out only when
            // SaveDescriptionPosition is called.
            DescriptionSettings.DescriptionPosition = customizeView.DescriptionPosition;
            eventsView.DescriptionPosition = customizeView.DescriptionPosition;
        }

        private void eventsView_SelectionChanged(DataRow row)
        {
            // The row from eventsView goes to customizeView so its color values match the selected
            // event.
            customizeView.UpdateColorsValue(row);
        }

        private void eventsView_ColumnSort(object sender, EventArgs e)
        {
            OnColumnsSort();
        }

        private void eventsView_RefreshListData(object sender, EventArgs e)
        {
            OnRefreshListData();
        }

        private void eventsView_FindEvents(object sender, EventArgs e)
        {
            OnFindEvents();
        }

        private void eventsView_CreateRule(object sender, EventArgs e)
        {
            OnCreateRule();
        }

        private void eventsView_CreateQueryFromField(object sender, EventArgs e)
        {
            // eventsView's CreateQueryFromField is re-raised under the shorter name CreateQuery.
            OnCreateQuery();
        }
    }
}
