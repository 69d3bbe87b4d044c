/*
 * Browses event logs stored in a SQL database: a tree on the left holds one root per log and the
 * saved queries nested under it, and the list on the right shows one page of the selected node's
 * events. Selecting a node stores its root log in tableInfo, BuildCommand turns the node's chain
 * of filters, any find-toolbar lines and the sort into a paging command and a count command, and a
 * BackgroundWorker runs them, posting count and rows back to the UI thread with BeginInvoke. After
 * a refresh that also counted, two more workers load event descriptions and the table's categories
 * into the shared DataFormatter. Most user actions run between DisableAutoRefresh and
 * EnableAutoRefresh so the auto-refresh timer cannot start a query in the middle of a dialog. The
 * page also acts as ISQLProvider, IDbValues, IExtendedGroup and IListUtils, supplying commands,
 * distinct field values and extended tag lists to the view, the navigation bar and the query
 * dialogs.
 */
using CommonUtils;
using EventBrowserUtils;
using EventBrowserUtils.Formatting;
using EventBrowserUtils.Settings;
using EventBrowserUtils.UI.Dialogs;
using EventsManagerAudit;
using CalvaTro;
using CalvaTro.UI;
using CalvaTro.UI.ToolStrips;
using NSESMSettings;
using selmcrmi;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;
using selmcrmi.ImportExportSettings;
using selmcrmi.RulesSettings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using WindowsEventsBrowser.Dialogs;
using WindowsEventsBrowser.Properties;

namespace WindowsEventsBrowser
{
    [Page]
    public partial class WinEventsBrowserView : PageControl, ISQLProvider, IDbValues, IExtendedGroup, EventBrowserUtils.Settings.IListUtils
    {
        #region Constants
        /// <summary>
        /// Table that holds custom logs: RefreshFiltersTree drops it from the Windows log list, and
        /// BuildCommand sends it down the PAGING_CURSOR path even when its type is not WindowsLogs.
        /// </summary>
        private const string customLogsTableName = "CUSTOM_LOGS";
        /// <summary>
        /// Column naming a custom log; a filter that mentions it makes BuildCommand count only in
        /// the selected table, and Fields and GetDbValues offer its distinct values.
        /// </summary>
        private const string customLogFieldName = "LOG_NAME";
        /// <summary>
        /// ORDER BY term for an extended column: the value sits inside {0} between the markers
        /// '@{1}@' and '~{1}~', and the substring starts 4 characters after the opening marker,
        /// which is that marker's length when {1} has two digits. Quotes are doubled because the
        /// term ends up inside an N'...' literal of the paging call. When neither marker is found
        /// the length works out as 0 - (0 + 4) = -4, which REPLACE turns into 0, so such rows sort
        /// on an empty string.
        /// </summary>
        private const string sortExtFieldString = "SUBSTRING({0}, (CHARINDEX(''@{1}@'', {0}) + 4), (CAST(REPLACE(CAST((CHARINDEX(''~{1}~'', {0}) - (CHARINDEX(''@{1}@'', {0}) + 4)) AS CHAR), ''-4'', ''0'') AS INT))) {2}";
        /// <summary>
        /// Plain sort term, column then direction, e.g. "X DESC".
        /// </summary>
        private const string sortFieldString = "{0} {1}";
        /// <summary>
        /// Sorts by the column and then by its OrderByField in the same direction, e.g. "A ASC, B
        /// ASC".
        /// </summary>
        private const string sortMoreFieldsString = "{0} {1}, {2} {1}";
        #endregion

        #region Extended fields
        /// <summary>
        /// Depth limit for creating queries: DisableForFilter allows a new query only under nodes
        /// at level 0, 1 or 2.
        /// </summary>
        private const int allowedLevels = 3;
        private const int extendedLogsType = 8;
        /// <summary>
        /// Bit values kept in RuleColumnInfo.Extended; GetExtendedGroup ORs the requested ones into
        /// a mask and keeps a tag only when all of its bits fall inside that mask.
        /// </summary>
        private const int customFields = 1;
        /// <summary>
        /// Given by BuildFullExtTagsList to tags whose osVersion contains "5.".
        /// </summary>
        private const int securityTag = 2;
        /// <summary>
        /// Given by BuildFullExtTagsList to tags whose osVersion contains "6." and not "5.".
        /// </summary>
        private const int vistaTag = 4;
        #endregion
        
        #region Events logs
        /// <summary>
        /// Starting value of selectedLogType, used until a node is selected.
        /// </summary>
        private const LogType logType = LogType.WindowsLogs;
        /// <summary>
        /// Type passed to DbStructureInfo for the all-events logs; while it is the selected type,
        /// DisableForAllEvents and DisableForBackup turn clear and backup off.
        /// </summary>
        private const LogType allEvents = LogType.Dummy;
        /// <summary>
        /// Type whose logs RefreshFiltersTree also adds to the tree; while it is selected, Fields
        /// adds LOG_NAME.
        /// </summary>
        private const LogType otherEvents = LogType.IIS;
        #endregion

        /// <summary>
        /// Signatures used with BeginInvoke so the refresh worker can hand rows and counts to
        /// methods that run on the UI thread.
        /// </summary>
        private delegate void OnDataDelegate(DataTable data);
        private delegate void OnSetCountDelegate(int count);
        
        #region Private properties

        /// <summary>
        /// Columns last reported by browserView_ColumnsChanged; GetSelectedColumn builds the export
        /// column list from it, so it stays null until that event has fired once.
        /// </summary>
        private List<EventBrowserUtils.ColumnHeaderItem> currentSelectedColumns;
        
        /// <summary>
        /// Backing field; write it through SelectedLogType so the formatter follows.
        /// </summary>
        private LogType selectedLogType = logType;
        /// <summary>
        /// The setter keeps dataFormat.SelectedLog equal to the page's log type, so formatting and
        /// column loading use the same type.
        /// </summary>
        public LogType SelectedLogType 
        {
            get { return selectedLogType; }
            set
            {
                selectedLogType = value;
                dataFormat.SelectedLog = value;
            }
        }
        
        /// <summary>
        /// FAQ address read from the help topics file; null means no load has run yet, while an
        /// empty string after a load means none is set, and then no load is retried.
        /// </summary>
        private string faqLink;

        /// <summary>
        /// Runs the page's paging and count commands; RefreshData calls BuildCommand, which fills
        /// CommandText and CountCommand, before starting the worker that uses this layer.
        /// </summary>
        private DataLayer dataLayer;
        /// <summary>
        /// Single formatter used for cell text, descriptions, the row colors cache and the string
        /// fields of the query dialogs.
        /// </summary>
        private DataFormatter dataFormat;
        /// <summary>
        /// True from OnSelect until OnLeave; OnSetCount writes the status bar only while it is set.
        /// </summary>
        private bool pluginSelected;
        /// <summary>
        /// Distinct CATEGORY values of the current table, written by the categories worker; it is
        /// null until the first load finishes, and GetDbValues("CATEGORY") returns it unchanged.
        /// </summary>
        private Dictionary<string, string> categories;
        /// <summary>
        /// Root log of the selected node, set in navQueries_AfterSelect; BuildCommand and
        /// LoadCategories read it, so no refresh can be built before a node has been selected.
        /// </summary>
        private LogTableInfo tableInfo;
        /// <summary>
        /// Rights policy fetched in Initialize; clear and backup test its three low bits for
        /// "EventsBrowser.Windows".
        /// </summary>
        private UserRightsPolicy userRights;

        /// <summary>
        /// Set by the refresh worker around its queries and read by StopQuery, which waits for it
        /// before cancelling.
        /// </summary>
        private bool IsQueryInExecution;

        /// <summary>
        /// True while the navigation bar has a non-zero auto-refresh interval; DisableAutoRefresh
        /// and EnableAutoRefresh touch the timer only when it is true.
        /// </summary>
        private bool IsAutorefreshEnable;

        /// <summary>
        /// Root log ids whose queries use the extended group; HasExtendedGroup tests the selected
        /// node's root against this list.
        /// </summary>
        private List<Guid> extendedLogIds = new List<Guid>(new Guid[] {
            new Guid("8F9C6112-96E9-41cb-8FD7-AB415D5AFA14") });

        /// <summary>
        /// Ids of predefined queries that OnRequest("select", ...) looks up with FindNode and
        /// selects.
        /// </summary>
        Guid idCriticalEvents = new Guid("10612335-B397-4059-B0FB-C25A7D63106E");
        Guid idServiceEvents = new Guid("33fc92e6-1579-41a9-b407-72e2f1d59b40");
        Guid idSuccesfulLogonOutside = new Guid("b7edb826-f265-4fd0-9131-f12a46b794a5");
        Guid idFailedLogons = new Guid("ca08f1c3-cf7c-4a4a-bbfa-5e847f3b4b87");
        Guid idInboundNetEvents = new Guid("f9273061-b999-4925-834f-02fe2ed525b3");
        Guid idOutboundNetEvents = new Guid("6d4a4327-a8bb-48e3-a90c-ef83c8665186");
        Guid idSuccesfullLogonInside = new Guid("5252bf35-473b-4a51-9dc9-d1beabf0f664");
        Guid idAllLogonsEvents = new Guid("25b1a39e-1076-4f4a-8c33-58f16248d5c7");

        /// <summary>
        /// Paging command returned by CommandText; rebuilt by BuildCommand before each refresh.
        /// </summary>
        private string commandText;
        /// <summary>
        /// Count command returned by CountCommand; rebuilt together with the paging command.
        /// </summary>
        private string commandCount;

        /// <summary>
        /// Order used when no column sort is set: newest date first, then newest time within each
        /// date.
        /// </summary>
        private string defaultSortOrder = "event_date DESC, event_time DESC";

        #endregion

        #region Variables
        /// <summary>
        /// Cache behind LogNames, built on first read.
        /// </summary>
        private Dictionary<string, string> logNames;

        /// <summary>
        /// Cache behind Tags, built on first read.
        /// </summary>
        private List<RuleColumnInfo> tags;

        private int seconds = -1;
        /// <summary>
        /// Help file path; stays empty until LoadHelpTopics succeeds, so OpenHelp tries to load it
        /// on every call until then.
        /// </summary>
        private string helpFile = "";
        /// <summary>
        /// Help topic; LaunchHelp opens it as a numeric topic id when it parses as an integer and
        /// as a keyword otherwise.
        /// </summary>
        private string topicId = "";
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the controls, then replaces designer values at run time: the switch-database
        /// link's string Tag becomes a bool, the page hands itself to the data layer, navigation
        /// bar and view as their provider, and the real page size and formatter are installed. The
        /// page size is read before DataFormatter is built because the formatter takes it as an
        /// argument.
        /// </summary>
        public WinEventsBrowserView()
        {
            InitializeComponent();
            // Both tree context menus share the library renderer.
            this.contextMenuStripNode.Renderer = new ContextMenuStripRenderer();
            this.contextMenuStripFilterNode.Renderer = new ContextMenuStripRenderer();
            this.lblSwitchDatabase.Tag = false;

            // The page passes itself in; GetData and GetCount later run the commands that
            // BuildCommand placed in CommandText and CountCommand.
            dataLayer = new DataLayer(this);
            
            //Get page size from config file
            navigationBar.PageSize = LoadPageSize();
            navigationBar.ListUtils = this;

            // Must follow the LoadPageSize line so the formatter gets the configured page size
            // rather than the designer's 1000.
            dataFormat = new DataFormatter(navigationBar.PageSize);
            // The same instance serves as data and description formatter, replacing the two
            // DefaultDataFormatter objects the designer created.
            browserView.DataFormatter = dataFormat;
            browserView.DescriptionFormatter = dataFormat;

            browserView.DbValues = this;
            browserView.ListUtils = this;

            // Switches the find toolbar to WindowsLogs, overriding the type set by the designer.
            findToolbar.LogType = LogType.WindowsLogs;
        }
        #endregion
        
        #region Public properties
        /// <summary>
        /// Reads and writes go straight to the data layer, so setting it changes the connection
        /// used by the next refresh.
        /// </summary>
        public string ConnectionString
        {
            get { return dataLayer.ConnectionString; }
            set { dataLayer.ConnectionString = value; }
        }
        #endregion
        
        #region Version 2.0 changes
        /// <summary>
        /// Chooses the help call by trying Convert.ToInt32: "120" opens topic id 120, while
        /// "Overview" fails to convert and is passed as a keyword. A null string converts to 0
        /// without an error, so it takes the topic-id branch.
        /// </summary>
        private void LaunchHelp(string topicId)
        {
            bool isInt = true;
            try
            {
                Convert.ToInt32(topicId);
            }
            catch
            {
                isInt = false;
            }

            if (isInt)
            {
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
            }
            else
            {
                Help.ShowHelp(this, helpFile, topicId);
            }
        }

        /// <summary>
        /// Reads toolcfg_helpTopics.xml from the data folder; HelpFile is joined to the home
        /// folder. A missing or malformed file is logged and leaves helpFile, topicId and faqLink
        /// as they were, so later calls retry the load.
        /// </summary>
        private void LoadHelpTopics()
        {
            GlobalConfig config = new GlobalConfig();
            string fileConfigPath = config.DataFolder + "\\toolcfg_helpTopics.xml";
            XmlDocument xmlDocument = new XmlDocument();

            try
            {
                xmlDocument.Load(fileConfigPath);
                helpFile = config.HomeFolder + GetHelpTopicValue(xmlDocument, "HelpFile");
                topicId = GetHelpTopicValue(xmlDocument, "WindowsBrowserTopicId");
                faqLink = GetHelpTopicValue(xmlDocument, "FaqLink");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Returns the inner text of /HelpTopics/{name}, or "" when the node is missing, so callers
        /// never get null from it.
        /// </summary>
        private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
        {
            XmlNode xmlNode = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            else
            {
                return "";
            }
        }
        #endregion


        #region Public methods
        /// <summary>
        /// Runs when the page becomes active: reapplies the global connection, turns backup off on
        /// any database other than the main one, rebuilds header and status bar for the current
        /// selection, then starts a full refresh. pluginSelected is set before RefreshData so the
        /// count the worker posts reaches the status bar.
        /// </summary>
        public override void OnSelect()
        {
            ConnectionString = ConnectionStringSettings.ConnectionString;

            //Disable backup if using backup db
            DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);

            pluginSelected = true;

            // A refresh still running from before keeps the wait cursor; OnData resets it through
            // DisableForLoading.
            if (backgroundWorkerRefreshData.IsBusy)
            {
                this.Cursor = Cursors.WaitCursor;
            }

            //Load settings
            browserView.LoadDescriptionPosition();

            pageHeader.Title = BuildLogName(navQueries.SelectedNode);
            pageHeader.Description = BuildLogDescription(navQueries.SelectedNode);
            // Root logs get the log icon; query nodes and an empty selection get the filter icon.
            pageHeader.ImageMain = ((navQueries.SelectedNode != null) && (navQueries.SelectedNode.Parent == null ))? Resources.EventLog32: Resources.EventLogFilter32;

            // Status bar without an event count; OnSetCount replaces it once the count arrives.
            Framework.SetStatusBar(string.Format(Resources.StatusBarTextNoEvt, ConnectionStringSettings.DatbaseName, navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : Name), -1, false);


            AuditOperation.LogInfo("Windows browser : module selected");

            RefreshData();
        }

        /// <summary>
        /// Stops the timer and clears the status bar; IsAutorefreshEnable keeps its value, and
        /// pluginSelected false stops later counts from writing the status bar while another page
        /// is shown.
        /// </summary>
        public override void OnLeave()
        {
            this.timerAutorefresh.Stop();
            seconds = -1;

            Framework.SetStatusBar("", -1, false);

            AuditOperation.LogInfo("Windows browser : module unselected");

            pluginSelected = false;
        }

        /// <summary>
        /// Saves the description pane position and the columns, then asks each busy worker to
        /// cancel; CancelAsync only raises CancellationPending and does not stop a database call
        /// that is already running.
        /// </summary>
        public override void OnClose()
        {
            browserView.SaveDescriptionPosition();
            browserView.SaveColumns();

            if (backgroundWorkerRefreshData.IsBusy)
            {
                backgroundWorkerRefreshData.CancelAsync();
            }
            if (backgroundWorkerLoadDescriptions.IsBusy)
            {
                backgroundWorkerLoadDescriptions.CancelAsync();
            }
            if (backgroundWorkerLoadCategories.IsBusy)
            {
                backgroundWorkerLoadCategories.CancelAsync();
            }
        }

        /// <summary>
        /// Handles requests from other pages; method names are matched case-insensitively, any
        /// exception is caught and logged, and the method returns null in every case.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            try
            {
                LANDETROLog.LogInfo(("WinEventsBrowser received '{0}' request."), method);
                // Only when the current connection is the main or the backup database is the
                // connection rebuilt and the data refreshed; any other connection is left
                // untouched.
                if (string.Compare(method, "refreshConnection", true) == 0)
                {
                    if (ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.MainDbId || ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId)
                    {
                        bool useBackupDb = ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId;
                        ConnectionString = ConnectionStringSettings.RefreshConnection(useBackupDb);

                        RefreshData();
                    }

                }
                else if (string.Compare(method, "refreshCustomLogs", true) == 0)
                {
                    // The rebuilt tree selects its first log: with no node selected, the page would
                    // show the rows of the log selected before under whichever node gets selected.
                    RefreshFiltersTree();
                    Framework.SetStatusBar("", -1, false);
                }
                else if (string.Compare(method, "fullRefresh", true) == 0)
                {
                    // Rebuilds the connection for the current main or backup choice, then the tree
                    // (which selects the first log and refreshes), the color filters and the list.
                    ConnectionString = ConnectionStringSettings.RefreshConnection(ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId);

                    RefreshFiltersTree();
                    LoadColorFilters();
                    browserView.RefreshList();
                }
                else if (string.Compare(method, "select", true) == 0)
                {
                    // list[0] names a predefined query; each key is compared after lowercasing
                    // with the invariant culture, so "ShowWinCriticalEvents" matches
                    // "showwincriticalevents".
                    if (list != null && list.Length > 0)
                    {
                        if (list[0].ToString().ToLower(CultureInfo.InvariantCulture) == "showwincriticalevents")
                        {
                            // When no node carries this id, FindNode returns null, EnsureVisible
                            // below throws, the outer catch logs it and the final RefreshData is
                            // skipped.
                            TreeNode node = FindNode(idCriticalEvents);
                            // Waits with message pumping for a running refresh: RefreshData
                            // ignores requests while the worker is busy, so selecting earlier
                            // would leave the old rows under the new node.
                            while (backgroundWorkerRefreshData.IsBusy)
                            {
                                UseWaitCursor = true;
                                Application.DoEvents();
                            }
                            UseWaitCursor = false;
                            // Selecting raises AfterSelect, which rebuilds the command and
                            // refreshes; EnsureVisible re-expands the ancestors that FindNode
                            // collapsed.
                            navQueries.SelectedNode = node;
                            navQueries.SelectedNode.EnsureVisible();
                        }
                        if (list[0].ToString().ToLower(CultureInfo.InvariantCulture) == "sysscmevnts")
                        {
                            TreeNode node = FindNode(idServiceEvents);
                            while (backgroundWorkerRefreshData.IsBusy)
                            {
                                UseWaitCursor = true;
                                Application.DoEvents();
                            }
                            UseWaitCursor = false;
                            navQueries.SelectedNode = node;
                            navQueries.SelectedNode.EnsureVisible();
                        }
                        if (list[0].ToString().ToLower(CultureInfo.InvariantCulture) == "succlogonoutworkhoursevnts")
                        {
                            TreeNode node = FindNode(idSuccesfulLogonOutside);
                            while (backgroundWorkerRefreshData.IsBusy)
                            {
                                UseWaitCursor = true;
                                Application.DoEvents();
                            }
                            UseWaitCursor = false;
                            navQueries.SelectedNode = node;
                            navQueries.SelectedNode.EnsureVisible();
                        }
                        if (list[0].ToString().ToLower(CultureInfo.InvariantCulture) == "failedlogonevnts")
                        {
                            TreeNode node = FindNode(idFailedLogons);
                            while (backgroundWorkerRefreshData.IsBusy)
                            {
                                UseWaitCursor = true;
                                Application.DoEvents();
                            }
                            UseWaitCursor = false;
                            navQueries.SelectedNode = node;
                            navQueries.SelectedNode.EnsureVisible();
                        }
                        if (list[0].ToString().ToLower(CultureInfo.InvariantCulture) == "outboundnetevnts")
                        {
                            TreeNode node = FindNode(idOutboundNetEvents);
                            while (backgroundWorkerRefreshData.IsBusy)
                            {
                                UseWaitCursor = true;
                                Application.DoEvents();
                            }
                            UseWaitCursor = false;
                            navQueries.SelectedNode = node;
                            navQueries.SelectedNode.EnsureVisible();
                        }
                        if (list[0].ToString().ToLower(CultureInfo.InvariantCulture) == "inboundnetevnts")
                        {
                            TreeNode node = FindNode(idInboundNetEvents);
                            while (backgroundWorkerRefreshData.IsBusy)
                            {
                                UseWaitCursor = true;
                                Application.DoEvents();
                            }
                            UseWaitCursor = false;
                            navQueries.SelectedNode = node;
                            navQueries.SelectedNode.EnsureVisible();
                        }
                        if (list[0].ToString().ToLower(CultureInfo.InvariantCulture) == "succlogonduringworkhoursevnts")
                        {
                            TreeNode node = FindNode(idSuccesfullLogonInside);
                            while (backgroundWorkerRefreshData.IsBusy)
                            {
                                UseWaitCursor = true;
                                Application.DoEvents();
                            }
                            UseWaitCursor = false;
                            navQueries.SelectedNode = node;
                            navQueries.SelectedNode.EnsureVisible();
                        }
                        if (list[0].ToString().ToLower(CultureInfo.InvariantCulture) == "alllogonsevnts")
                        {
                            TreeNode node = FindNode(idAllLogonsEvents);
                            while (backgroundWorkerRefreshData.IsBusy)
                            {
                                UseWaitCursor = true;
                                Application.DoEvents();
                            }
                            UseWaitCursor = false;
                            navQueries.SelectedNode = node;
                            navQueries.SelectedNode.EnsureVisible();
                        }

                        // Runs for any non-empty list, even when no key matched; if the refresh
                        // started by the selection is still running, this call only resets the
                        // position and enables the stop button.
                        RefreshData();
                    }
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(("Exception: {0}"), ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Initialize control
        /// </summary>
        private void Initialize()
        {
            // Skips setup that needs Framework and settings while the control is hosted in the
            // designer.
            if (DesignMode)
            {
                return;
            }

            // Needed by clear and backup for the rights check; it stays null if Load has not run.
            this.userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");

            //Set default connection string
            ConnectionString = ConnectionStringSettings.ConnectionString;

            // Field default values and extended descriptions are loaded once here and kept by the
            // formatter.
            dataFormat.DefaultValues = new FieldDefaultValues(LogType.WindowsLogs);
            dataFormat.ExtDescriptionsList = LoadExtendedDescriptions();
        }

        /// <summary>
        /// Refresh data displayed on the page when position is changed
        /// </summary>
        private void RefreshPageData()
        {
            // Paging only: keeps the current position and total count and refetches just the rows,
            // so the descriptions and categories workers are not restarted.
            RefreshData(false);
        }
        
        /// <summary>
        /// Refresh data on the page
        /// </summary>
        private void RefreshData()
        {
            // Full refresh: back to the first page, a new total count, and afterwards a reload of
            // descriptions and categories.
            navigationBar.SetPosition(0);

            RefreshData(true);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Refresh data
        /// </summary>
        /// <param name="refreshCount">If true total count will be refreshed</param>
        private void RefreshData(bool refreshCount)
        {
            LANDETROLog.LogInfo(">>");

            // The stop button is enabled even when the request below is dropped.
            navigationBar.EnableStopButton();

            // A request made while the worker is busy is dropped, not queued.
            if (!backgroundWorkerRefreshData.IsBusy)
            {
                // Disables the tree, panels and find toolbar so the selection cannot change
                // mid-load; OnData enables them again.
                DisableForLoading(true);
                // Must run here on the UI thread before RunWorkerAsync: it reads tableInfo, the
                // tree, the find toolbar and the navigation bar, none of which the worker touches.
                BuildCommand();

                LANDETROLog.LogInfo("Starting refresh data thread...");

                // refreshCount travels as the worker argument and comes back through e.Result to
                // the completed handler.
                backgroundWorkerRefreshData.RunWorkerAsync(refreshCount);
            }
            LANDETROLog.LogInfo("<<");
        }
        
        /// <summary>
        /// Refresh data request thread
        /// </summary>
        /// <param name="refreshCount">If true total count will be refreshed</param>
        private void RefreshDataThread(bool refreshCount)
        {
            // Runs on the worker thread. count starts at 1 so a page-only refresh (refreshCount
            // false) still fetches rows without counting; a recount of 0 skips the fetch. Whenever
            // data stays null a zero count is posted before OnData, and BeginInvoke queues both so
            // they run in that order on the UI thread.
            IsQueryInExecution = false;
            LANDETROLog.LogInfo(">> " + refreshCount);

            int count = 1;
            DataTable data = null;

            // Marks the query phase for StopQuery; it is cleared once rows arrive and stays set
            // when the count is 0 or GetData throws.
            IsQueryInExecution = true;
            if (refreshCount)
            {
                count = RefreshCount();
            }
            //Load data
            if (count > 0)
            {
                try
                {
                    data = dataLayer.GetData();
                    LANDETROLog.LogInfo("Data received");
                    IsQueryInExecution = false;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError(ex.Message);
                }
            }
            if (data == null)
            {
                // Resets header count and navigation when nothing was loaded, whether from an
                // empty table, a failed count or a failed query.
                BeginInvoke(new OnSetCountDelegate(OnSetCount), 0);
            }

            // Posted even with null data so OnData re-enables the page and clears the list.
            BeginInvoke(new OnDataDelegate(OnData), data);

            LANDETROLog.LogInfo("<<");
        }
                        
        /// <summary>
        /// Get total number of records in table
        /// </summary>
        private int RefreshCount()
        {
            // Runs on the worker thread. A failed count is logged and returns 0 without posting
            // anything, which makes RefreshDataThread skip the fetch and post a zero count itself.
            LANDETROLog.LogInfo(">>");

            int count = 0;

            try
            {
                //Get count
                count = dataLayer.GetCount();
                LANDETROLog.LogInfo("Count: " + count);

                // Posted, not run here: under Mono, Invoke from the refresh that the page starts
                // while it loads runs at once on this thread, before OnSelect marks the page
                // selected, and its count never reaches the status bar.
                BeginInvoke(new OnSetCountDelegate(OnSetCount), count);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
            LANDETROLog.LogInfo("<<");

            return count;
        }
        
        /// <summary>
        /// Called when data is received
        /// </summary>
        /// <param name="data">Data containing events</param>
        private void OnData(DataTable data)
        {
            // Runs on the UI thread. Colors are cached before Data is set so rows already have
            // their colors when first drawn; null data is passed to the view as it is.
            LANDETROLog.LogInfo(">>");

            BuildColorsCache(data);

            //Set the page data
            browserView.Data = data;

            // Ends the loading state begun in RefreshData: controls enabled, tree focused, default
            // cursor.
            DisableForLoading(false);

            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Root nodes describe the database: its name for the main or backup database, name and
        /// server for any other. Query nodes show their filter's description. With a null node the
        /// else branch throws on node.Tag, the catch logs it and "" is returned.
        /// </summary>
        private string BuildLogDescription(TreeNode node)
        {
            string description = "";

            try
            {
                if (node != null && node.Parent == null)
                {
                    if (ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.MainDbId || ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId)
                    {
                        description = string.Format(Resources.DatabaseInfoSimple, ConnectionStringSettings.DatbaseName);
                    }
                    else
                    {
                        description = string.Format(Resources.DatabaseInfo, ConnectionStringSettings.DbConnInfo.DbName, ConnectionStringSettings.DbConnInfo.Server);
                    }
                }
                else
                {
                    Filter filter = node.Tag as Filter;
                    if (filter != null)
                    {
                        description = filter.Description;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(("Exception: {0}"), ex.Message);
            }
            return description;
        }

        /// <summary>
        /// Roots keep their text; nested queries get the Resources.Filter prefix, e.g. "{Filter}:
        /// Critical"; with no node the page's Name is used.
        /// </summary>
        private string BuildLogName(TreeNode node)
        {
            string name = node != null ? node.Text : Name;
            if ((node != null) && (node.Parent != null))
            {
                name = string.Format("{0}: {1}", Resources.Filter, name);
            }

            return name;
        }

        /// <summary>
        /// Called when the total count is received
        /// </summary>
        /// <param name="count">Total number of events</param>
        private void OnSetCount(int count)
        {
            // Runs on the UI thread. A negative count shows as 0. The header title depends on
            // whether a database is configured and the connection is active, and while the find
            // toolbar holds lines a find-results marker is added in front of the title.
            LANDETROLog.LogInfo(">>");

            string total = FormatUtils.FormatNumber(count >= 0 ? count : 0);
            string title = BuildLogName(navQueries.SelectedNode);

            if (pluginSelected)
            {
                Framework.SetStatusBar(string.Format(Resources.StatusBarText, ConnectionStringSettings.DatbaseName, navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : Name, total), -1, false);
            }

            // Header text comes from the resource formats: not configured, connection failed, or
            // marker plus node title plus formatted total.
            if (ConnectionStringSettings.IsDatabaseConfigured)
            {
                if (dataLayer.ConnectionIsActive)
                    pageHeader.Title = string.Format(Resources.HeaderText, findToolbar.Visible && (findToolbar.FilterLines != null) ? Resources.FindResults : "", title, total);
                else
                    pageHeader.Title = string.Format(Resources.DatabaseConnectionFailed, title);
            }
            else
                pageHeader.Title = string.Format(Resources.DatabaseNotConfigured, title);

            pageHeader.Description = BuildLogDescription(navQueries.SelectedNode);
            // Position becomes 1 when rows exist and 0 when the result is empty.
            navigationBar.Count = count;

            navigationBar.Position = (count > 0 ? 1 : 0);

            LANDETROLog.LogInfo("<<");
        }
                                
        /// <summary>
        /// Builds the ORDER BY term. No sort column gives defaultSortOrder. An extended column uses
        /// the part of its Id after the first space, padded to two digits, inside
        /// sortExtFieldString, on the alternative field while the extended group is active. A plain
        /// column gives "COL DESC", or "COL DESC, ORDERBY DESC" when it has an OrderByField.
        /// </summary>
        private string BuildSortColumn()
        {
            string sortColumn = defaultSortOrder;

            if (browserView.SortColumn != null)
            {
                if (browserView.SortColumn.IsExtended)
                {
                    // IndexOf returns -1 when the Id has no space, so +1 gives 0 and the whole Id
                    // is kept.
                    string field = browserView.SortColumn.Id.Substring(browserView.SortColumn.Id.IndexOf(" ") + 1);
                    // Pads a single digit so the markers use two digits: "7" becomes "07", while
                    // "12" stays as it is.
                    if (field.Length == 1)
                    {
                        field = "0" + field;
                    }
                    string tableField = browserView.HasExtendedGroup ? browserView.SortColumn.AlternativeSqlFieldName : browserView.SortColumn.SqlFieldName;
                    string sort = browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC";

                    sortColumn = string.Format(sortExtFieldString, tableField, field, sort);
                }
                else
                    if (string.IsNullOrEmpty(browserView.SortColumn.OrderByField))
                        sortColumn = string.Format(sortFieldString, browserView.SortColumn.SqlFieldName, browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC");
                    else
                        sortColumn = string.Format(sortMoreFieldsString, browserView.SortColumn.SqlFieldName, browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC", browserView.SortColumn.OrderByField);
            }

            return sortColumn;
        }

        /// <summary>
        /// Buid command to be executed
        /// </summary>
        private void BuildCommand()
        {
            // Writes CommandText and CountCommand from tableInfo, the sort, the current position
            // and the page size; throws when tableInfo is null, so a node must have been selected.
            string tableName = tableInfo.TableName;
            string sortColumn = BuildSortColumn();
            string fields = "*";
            string filter = GetFilterSQL(tableInfo);
            // Escaped copy for the paging call only, where the filter sits inside an N'...'
            // literal: SOURCE = 'x' becomes SOURCE = ''x''. The count commands embed the raw
            // filter as their WHERE clause.
            string filters = filter.Replace("'", "''");

            // Windows log tables and the custom logs table use PAGING_CURSOR on one table keyed by
            // "ID"; other log types use PAGING_ASC_DESC, which takes "SELMID" as an extra
            // argument.
            if ((tableInfo.Type == LogType.WindowsLogs) ||
                ((tableInfo.Type != LogType.WindowsLogs) && (string.Compare(tableInfo.TableName, customLogsTableName, true)== 0)))
            {
                CommandText = string.Format("EXEC PAGING_CURSOR N'{0}', N'{1}', N'{2}', {3}, {4}, N'{5}', N'{6}'",
                    tableName, "ID", sortColumn, navigationBar.Position, navigationBar.PageSize, fields, filters);

                // An empty filter gives a count with no WHERE clause.
                CountCommand = filter.Length == 0 ?
                    string.Format("SELECT COUNT(0) FROM {0}", tableName) :
                    string.Format("SELECT COUNT(0) FROM {0} WHERE {1}", tableName, filter);
            }
            else
            {
                CommandText = string.Format("EXEC PAGING_ASC_DESC N'{0}', N'{1}', N'{2}', N'{3}', {4}, {5}, N'{6}', N'{7}'",
                    tableName, "ID", "SELMID", sortColumn, navigationBar.Position, navigationBar.PageSize, fields, filters);


                // Without a filter the total is the sum of seven table counts, e.g. 10 + 5 + 0 + 0
                // + 2 + 0 + 3 = 20.
                if (filter.Length == 0)
                {
                    CountCommand = "SELECT result = ((SELECT COUNT(0) FROM [EVENTS]) + (SELECT COUNT(0) FROM [APPLICATION_EVENTS]) + (SELECT COUNT(0) FROM [SYSTEM_EVENTS]) + (SELECT COUNT(0) FROM [DIRECTORY_EVENTS]) + (SELECT COUNT(0) FROM [DNS_EVENTS]) + (SELECT COUNT(0) FROM [FILE_REPLICATION_EVENTS]) + (SELECT COUNT(0) FROM [CUSTOM_LOGS]))";
                }
                else if (!filter.Contains(customLogFieldName))
                {
                    // A filter without LOG_NAME is counted in all seven tables; EVENTS gets {0}, a
                    // copy with every EXT_TAGS text changed to REL_EXT_TAGS, the others get the
                    // filter unchanged as {1}.
                    var extTag = filter.Replace("EXT_TAGS", "REL_EXT_TAGS");
                    CountCommand = string.Format("SELECT result = ((SELECT COUNT(0) FROM [EVENTS] WHERE {0}) + (SELECT COUNT(0) FROM [APPLICATION_EVENTS] WHERE {1}) + (SELECT COUNT(0) FROM [SYSTEM_EVENTS] WHERE {1}) + (SELECT COUNT(0) FROM [DIRECTORY_EVENTS] WHERE {1}) + (SELECT COUNT(0) FROM [DNS_EVENTS] WHERE {1}) + (SELECT COUNT(0) FROM [FILE_REPLICATION_EVENTS] WHERE {1}) + (SELECT COUNT(0) FROM [CUSTOM_LOGS] WHERE {1}))", extTag, filter);
                }
                else
                {
                    // A filter on LOG_NAME is counted only in the selected table.
                    CountCommand = string.Format("SELECT COUNT(0) FROM {0} WHERE {1}", tableName, filter);
                }
            }

        }

        /// <summary>
        /// Build colors cache for coloring rows
        /// </summary>
        private void BuildColorsCache(DataTable data)
        {
            // The cache is keyed by row position, so it must be rebuilt whenever Data or
            // ColorFilters change; null data leaves it untouched, and entries past the current row
            // count are not removed here.
            LANDETROLog.LogInfo(">>");

            if (data != null)
            {
                for (int dataRowIndex = 0; dataRowIndex < data.Rows.Count; dataRowIndex++)
                {
                    DataRow dataRow = data.Rows[dataRowIndex];

                    dataFormat.ColorsCache[dataRowIndex] = dataFormat.TextColorMatch(dataRow);
                }
            }

            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Load descriptions
        /// </summary>
        private Dictionary<int, DataFormatter.DescriptionItem> LoadDescriptions()
        {
            // Runs on the descriptions worker with its own DataLayer and query, leaving the page's
            // command alone. Rows with a null id are skipped, a repeated id keeps its first row,
            // and DBNull text becomes "" through ToString. A null table gives an empty dictionary.
            Dictionary<int, DataFormatter.DescriptionItem> descriptions = new Dictionary<int, DataFormatter.DescriptionItem>();
            DataLayer dataLayer = new DataLayer("SELECT DESCRIPTION_ID, DESCRIPTION, TEMPLATE FROM DESCRIPTIONS", ConnectionString);
            DataTable descrTable = dataLayer.GetData();

            if (descrTable != null)
            {
                for (int i = 0; i < descrTable.Rows.Count; i++)
                {
                    DataRow descrRow = descrTable.Rows[i];

                    if (!descrRow.IsNull("DESCRIPTION_ID"))
                    {
                        if (!descriptions.ContainsKey((int)descrRow["DESCRIPTION_ID"]))
                        {
                            DataFormatter.DescriptionItem description = new DataFormatter.DescriptionItem();

                            // The (int) casts below require DESCRIPTION_ID to come back as an int
                            // column.
                            description.Description = descrRow["DESCRIPTION"].ToString();
                            description.Template = descrRow["TEMPLATE"].ToString();

                            descriptions.Add((int)descrRow["DESCRIPTION_ID"], description);
                        }
                    }
                }
            }

            return descriptions;
        }

        /// <summary>
        /// Load extended descriptions
        /// </summary>
        private Dictionary<int, string> LoadExtendedDescriptions()
        {
            // Called once from Initialize; the list is stored in the formatter.
            EventsExtendedDescription extendedDescription = new EventsExtendedDescription();

            return extendedDescription.GetExtendedDescriptionList();
        }

        /// <summary>
        /// Load categories for current table
        /// </summary>
        private Dictionary<string, string> LoadCategories()
        {
            // Runs on the categories worker and reads tableInfo at that moment; key and value are
            // both the category text, and a NULL category becomes the key "".
            Dictionary<string, string> categories = new Dictionary<string, string>();
            DataLayer dataLayer = new DataLayer(string.Format("SELECT DISTINCT CATEGORY FROM {0}", tableInfo.TableName), ConnectionString);
            DataTable catTable = dataLayer.GetData();

            if (catTable != null)
            {
                for (int i = 0; i < catTable.Rows.Count; i++)
                {
                    DataRow catRow = catTable.Rows[i];

                    categories.Add(catRow["CATEGORY"].ToString(), catRow["CATEGORY"].ToString());
                }
            }

            return categories;
        }

        private int LoadPageSize()
        {
            try
            {
                // Any failure, such as a missing or non-numeric setting, is logged and falls back
                // to 1000, the designer's page size.
                return int.Parse((NSAdvancedSettings.NSEventBrowsers.O_EventBrowsers.PageSize));

            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(("Exception: {0}"), ex.Message);
                return 1000;
            }
        }
        #endregion

        #region ISQLProvider Members
        /// <summary>
        /// ISQLProvider members: plain holders written by BuildCommand.
        /// </summary>
        public string CommandText
        {
            get { return this.commandText; }
            set { this.commandText = value; }
        }
        public string CountCommand
        {
            get { return this.commandCount; }
            set { this.commandCount = value; }
        }
        #endregion

        #region IDbValues Members

        /// <summary>
        /// Fields offered for value lists: CATEGORY every time, LOG_NAME only while the selected
        /// type equals otherEvents; a new list is built on each read.
        /// </summary>
        public List<string> Fields
        {
            get
            {
                List<string> fields = new List<string>();
                fields.Add("CATEGORY");

                if (SelectedLogType == otherEvents)
                {
                    fields.Add(customLogFieldName);
                }


                return fields;
            }
        }

        /// <summary>
        /// Unknown fields get a new empty dictionary; CATEGORY can return null before the
        /// categories worker has finished once.
        /// </summary>
        public Dictionary<string, string> GetDbValues(string field)
        {
            switch (field)
            {
                case "CATEGORY":
                    return categories;
                case customLogFieldName:
                    return LogNames;
                default:
                    return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Built on first read from the custom log tables, with the log name as both key and value
        /// and duplicate names dropped; setting it to null makes the next read rebuild it.
        /// </summary>
        public Dictionary<string, string> LogNames
        {
            get
            {
                if (logNames == null)
                {
                    logNames = new Dictionary<string, string>();
                    List<LogTableInfo> customLogs = DbStructureInfo.GetLogTablesInfo(LogType.CustomLogs);
                    for (int i = 0; i < customLogs.Count; i++)
                    {
                        if (!logNames.ContainsKey(customLogs[i].LogName))
                        {
                            logNames.Add(customLogs[i].LogName, customLogs[i].LogName);
                        }
                    }
                }
                return this.logNames;
            }
            set { this.logNames = value; }
        }

        #endregion

        #region IExtendedGroup Members

        /// <summary>
        /// Built on first read; setting null forces a rebuild. A list built after an exception,
        /// holding only the tags gathered so far, is cached like any other.
        /// </summary>
        public List<RuleColumnInfo> Tags
        {
            get 
            {
                if (tags == null)
                {
                    tags = BuildFullExtTagsList();
                }
                return tags; 
            }
            set { tags = value; }
        }

        /// <summary>
        /// Column holding extended tags; it is also the text BuildCommand renames to REL_EXT_TAGS
        /// for the EVENTS count.
        /// </summary>
        public string FieldName
        {
            get { return "EXT_TAGS"; }
        }

        /// <summary>
        /// Build extended tags list identified by id
        /// </summary>
        /// <returns></returns>
        private List<RuleColumnInfo> BuildFullExtTagsList()
        {
            // Merges rule columns of type ExtTag with the entries of extended_tags.xml in the data
            // folder, deduplicated by id with the rule entry winning. File entries without an id,
            // with an id already seen, or equal to the literal id tested below are skipped. Any
            // exception is logged and the tags gathered so far are returned.
            List<RuleColumnInfo> extTags = new List<RuleColumnInfo>();
            Dictionary<string, string> ids = new Dictionary<string, string>();

            try
            {
                List<RuleColumnInfo> rules = RulesConfigMgr.GetColumnsInfo(RuleType.ExtTag);

                for (int index = 0; index < rules.Count; index++)
                {
                    RuleColumnInfo rulesCol = rules[index];

                    if (!String.IsNullOrEmpty(rulesCol.ColumnId) && !ids.ContainsKey(rulesCol.ColumnId))
                    {
                        extTags.Add(rulesCol);
                        ids.Add(rulesCol.ColumnId, rulesCol.FieldName);
                    }
                }

                string extendedTagsFile = Config.DataFolder + "\\extended_tags.xml";
                TagList tagList = TagList.LoadTags(extendedTagsFile);

                if (tagList != null)
                {
                    foreach (TagEntry tagEntry in tagList.entries)
                    {
                        if (!String.IsNullOrEmpty(tagEntry.tagID) && !ids.ContainsKey(tagEntry.tagID) && tagEntry.tagID != "00000000")
                        {
                            ids.Add(tagEntry.tagID, tagEntry.tagName);

                            RuleColumnInfo ruleCol = new RuleColumnInfo();

                            ruleCol.ColumnId = tagEntry.tagID;
                            ruleCol.FieldName = tagEntry.tagName;

                            // Tested in this order, so a version string containing "5." gets
                            // securityTag even if it also contains "6."; when neither matches,
                            // Extended keeps the value a new RuleColumnInfo starts with.
                            if (tagEntry.osVersion != null && tagEntry.osVersion.Contains("5."))
                            {
                                ruleCol.Extended = securityTag;
                            }
                            else if (tagEntry.osVersion != null && tagEntry.osVersion.Contains("6."))
                            {
                                ruleCol.Extended = vistaTag;
                            }

                            extTags.Add(ruleCol);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(("Exception: {0}"), ex.Message);
            }

            return extTags;
        }

        /// <summary>
        /// Keeps each tag whose Extended bits all lie in the requested mask. With only
        /// showSecurityTags set, levels = 2: Extended 2 passes (2 &amp; 2 = 2), 4 fails (2 &amp; 4
        /// = 0), 3 fails (2 &amp; 3 = 2, not 3), and 0 passes for every mask. Each ExtTag carries
        /// the tag's name and its id as Hash.
        /// </summary>
        public List<EventBrowserUtils.Settings.ExtTag> GetExtendedGroup(bool showCustomFields, bool showSecurityTags, bool showVistaTags)
        {
            List<EventBrowserUtils.Settings.ExtTag> extTags = new List<EventBrowserUtils.Settings.ExtTag>();

            try
            {
                int levels = 0;
                if (showCustomFields)
                {
                    levels = levels | customFields;
                }
                if (showSecurityTags)
                {
                    levels = levels | securityTag;
                }
                if (showVistaTags)
                {
                    levels = levels | vistaTag;
                }

                for (int i = 0; i < Tags.Count; i++)
                {
                    if ((levels & Tags[i].Extended) == Tags[i].Extended)
                    {
                        EventBrowserUtils.Settings.ExtTag tag = new EventBrowserUtils.Settings.ExtTag();
                        tag.Name = Tags[i].FieldName;
                        tag.Hash = Tags[i].ColumnId;
                        extTags.Add(tag);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(("Exception: {0}"), ex.Message);
            }

            return extTags;
        }

        #endregion

        #region Refreshing queries methods    
        /// <summary>
        /// Stops the timer for the length of a user action so a tick cannot start a refresh while a
        /// dialog is open.
        /// </summary>
        private void DisableAutoRefresh()
        {
            if (IsAutorefreshEnable)
                this.timerAutorefresh.Stop();
        }

        /// <summary>
        /// Pumps messages until the refresh started by the action has ended, then restarts the
        /// timer so the next tick is a full interval later; other events can run during the
        /// pumping.
        /// </summary>
        private void EnableAutoRefresh()
        {
            while (backgroundWorkerRefreshData.IsBusy)
            {
                Application.DoEvents();
            }
            if (IsAutorefreshEnable)
            {
                this.timerAutorefresh.Start();
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Query object can not be modifed if a query is in execution and a new one can not be modified until the finish method is ejecuted
        /// </summary>
        public bool CanBeModified
        {
            // False while the refresh worker runs, since the command and query state belong to
            // that run until it completes.
            get { return !backgroundWorkerRefreshData.IsBusy; }
        }
        #endregion

        #region Refresh queries tree
        /// <summary>
        /// Appends one root per log with image 0 and a "Dummy" child so the node shows an expander;
        /// a node added by text has a null Tag, which is how ExpandNode recognises the placeholder
        /// before loading the real queries.
        /// </summary>
        private  void RefreshFiltersTree(List<LogTableInfo> logs)
        {
            for (int i = 0; i < logs.Count; i++)
            {
                LogTableInfo logTableInfo = logs[i];

                TreeNode node = AddFilterNode(navQueries.Nodes, logTableInfo.DisplayString, 0, logTableInfo);
                node.Nodes.Add("Dummy");
            }
        }

        /// <summary>
        /// Rebuilds the tree and selects its first log.
        /// </summary>
        private void RefreshFiltersTree()
        {
            RefreshFiltersTree(true);
        }

        private void RefreshFiltersTree(bool selectNode)
        {
            try
            {
                // Mono selects the next node when the selected one is removed (an AfterSelect for
                // each log while clearing); .NET raises none: clear the selection first.
                navQueries.SelectedNode = null;
                navQueries.Nodes.Clear();

                // The tree shows Windows logs without CUSTOM_LOGS, then the all-events logs and
                // the IIS-type logs, all sorted by Index.
                List<LogTableInfo> eventsModels = DbStructureInfo.GetLogTablesInfo(allEvents);
                List<LogTableInfo> iis = DbStructureInfo.GetLogTablesInfo(LogType.IIS); //retrieve IIS log
                List<LogTableInfo> logs = DbStructureInfo.GetLogTablesInfo(LogType.WindowsLogs);

                logs = RemoveCustomLogs(logs);
                logs.AddRange(eventsModels);
                logs.AddRange(iis);
                // List.Sort is not stable, so logs sharing an Index may change relative order
                // between rebuilds.
                logs.Sort(CompareLogs);

                RefreshFiltersTree(logs);
                if (selectNode)
                {
                    // Selecting raises AfterSelect, which starts a refresh; an empty tree leaves
                    // nothing selected.
                    navQueries.SelectedNode = navQueries.Nodes.Count > 0 ? navQueries.Nodes[0] : null;
                }

                ResizeQueriesTree();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }
       

        /// <summary>
        /// Loads a whole subtree at once: GetTLQueries for queries directly under a log,
        /// GetQueriesByParent below that, recursing for each query. Nodes get image 1 and the
        /// description as tooltip. An exception is logged and skips the remaining queries of that
        /// level only.
        /// </summary>
        private void LoadFilterByParent(TreeNode parentTreeNode, Guid parentID, bool topLevelFilters)
        {
            try
            {
                List<Filter> filters;
                if (topLevelFilters)
                {
                    filters = FiltersSettings.GetTLQueries(LogType.WindowsLogs, parentID);
                }
                else
                {
                    filters = FiltersSettings.GetQueriesByParent(parentID);
                }

                for (int i = 0; i < filters.Count; i++)
                {
                    Filter filter = filters[i] as Filter;
                    TreeNode node = AddFilterNode(parentTreeNode.Nodes, filter.Name, filter.Description, 1, filter);
                    LoadFilterByParent(node, filter.Id, false);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(("Exception: {0}"), ex.Message);
            }
        }

        /// <summary>
        /// Replaces the view's color filters and gives the formatter the same collection, so later
        /// edits in the view reach the formatter; the colors cache is not rebuilt here.
        /// </summary>
        private void LoadColorFilters()
        {
            try
            {
                List<Filter> filters = FiltersSettings.GetColorFilters(LogType.WindowsLogs);

                //Add color filters to BrowserView
                browserView.ColorFilters.Clear();
                foreach (Filter filter in filters)
                {
                    browserView.ColorFilters.Add(filter);
                }
                dataFormat.ColorFilters = browserView.ColorFilters;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(("Exception: {0}"), ex.Message);
            }
        }

        /// <summary>
        /// Ascending by Index: 1 sorts before 3, equal values compare as 0.
        /// </summary>
        private int CompareLogs(LogTableInfo x, LogTableInfo y)
        {
            if(x.Index != y.Index)
            {
                return x.Index > y.Index? 1 : -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns a new list without the CUSTOM_LOGS table, compared case-insensitively; the input
        /// list is not changed.
        /// </summary>
        private List<LogTableInfo> RemoveCustomLogs(List<LogTableInfo> logs)
        {
            List<LogTableInfo> result = new List<LogTableInfo>();
            for (int i = 0; i < logs.Count; i++)
            {
                if (string.Compare(logs[i].TableName, customLogsTableName, true) != 0)
                {
                    result.Add(logs[i]);
                }
            }

            return result;
        }

        /// <summary>
        /// Find node containing filter selected
        /// </summary>
        /// <param name="id">filter id</param>
        /// <returns>node selected</returns>
        private TreeNode FindNode(Guid id)
        {
            // Searches the roots in order, depth first. Each searched root is expanded, which
            // loads its queries, and collapsed afterwards, including the root holding the match,
            // so the caller's EnsureVisible must re-expand the path. Returns null when no query
            // has the id.
            TreeNode node=null;

            for (int i = 0; i < navQueries.Nodes.Count; i++)
            {
                node = SearchNode(navQueries.Nodes[i], id);
                navQueries.Nodes[i].Collapse();
                if (node != null)
                {
                    break;
                }
            }

            return node;
        }

        /// <summary>
        /// Expand comes first because it raises BeforeExpand, which loads a root's queries before
        /// its children are walked. Returns the first match found depth first; every node it
        /// descends into stays expanded.
        /// </summary>
        private TreeNode SearchNode(TreeNode node, Guid id)
        {
            Filter filter = null;
            TreeNode result = null;

            node.Expand();
            foreach (TreeNode childNode in node.Nodes)
            {
                if (childNode.Tag is Filter)
                {
                    filter = (Filter)childNode.Tag;
                }

                if ((filter != null) && (filter.Id == id))
                {
                    return childNode;
                }

                if (childNode.Nodes.Count > 0)
                {
                    result = SearchNode(childNode, id);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }

        private TreeNode FindNode(TreeNode node, Guid id)
        {
            Filter filter = null;
            TreeNode result = null;

            if (node.Tag is Filter)
            {
                filter = (Filter)node.Tag;
            }

            if ((filter != null) && (filter.Id == id))
            {
                node = result;
                return result;
            }

            node.Expand();
            for (int i = 0 ; i < node.Nodes.Count; i++)
            {
                FindNode(node.Nodes[i], id);
            }

            return result;
        }
        
        /// <summary>
        /// The caption doubles as the tooltip.
        /// </summary>
        private TreeNode AddFilterNode(TreeNodeCollection nodes, string caption, int imageIdx, object tag)
        {
            return AddFilterNode(nodes, caption, caption, imageIdx, tag);
        }

        /// <summary>
        /// Roots are appended in call order. Queries are inserted after every sibling with a lower
        /// Index: siblings 1, 3, 5 and a new 4 give count 2, so the result is 1, 3, 4, 5; a new
        /// Index equal to an existing one goes before it. Every sibling's Tag is read as a Filter,
        /// so the "Dummy" placeholder must be gone first, which is why callers run ExpandNode
        /// before adding.
        /// </summary>
        private TreeNode AddFilterNode(TreeNodeCollection nodes, string caption, string toolTip, int imageIdx, object tag)
        {
            TreeNode node = new TreeNode(caption);
            node.ToolTipText = toolTip;
            node.Tag = tag;
            node.ImageIndex = imageIdx;
            node.SelectedImageIndex = imageIdx;

            Filter newNodeFilter = null;
            Filter nextNodeFilter = null;


            if (tag is LogTableInfo)
            {
                nodes.Add(node);
            }
            else
            {
                int count = 0;

                if (nodes.Count == 0)
                {
                    nodes.Add(node);
                }
                else
                {
                    newNodeFilter = (Filter)tag;

                    for (int i = 0; i < nodes.Count; i++)
                    {
                        nextNodeFilter = (Filter)(nodes[i].Tag);
                        if (nextNodeFilter.Index < newNodeFilter.Index)
                        {
                            count++;
                        }
                    }

                    // count equals nodes.Count only when every sibling has a lower Index, so the
                    // node is appended at the end.
                    if (count < nodes.Count)
                    {
                        nodes.Insert(count, node);
                    }
                    else
                    {
                        nodes.Add(node);
                    }
                }
            }

            ResizeQueriesTree();
            return node;
        }

        private void RemoveFilterNode(TreeNode node)
        {
            // Query nodes only: a root has no Parent.
            node.Parent.Nodes.Remove(node);
        }

        private void ResizeQueriesTree()
        {
            // Height left for the query tree after the placeholder and the three action panels
            // plus 10 pixels: 600 - (40 + 120 + 100 + 60 + 10) = 270.
            int panelHeight = navigationControl.Height - (panelPlaceHolder.Height + navActions.Height + navCommonTasks.Height + navHelp.Height + 10);
            navQueries.AutoResize(150, panelHeight);
        }
        #endregion

        #region Common functions
        /// <summary>
        /// Climbs to the root and returns true when the root is a log listed in extendedLogIds; a
        /// null node throws.
        /// </summary>
        private bool HasExtendedGroup(TreeNode node)
        {
            //Set parent node
            while (node.Parent != null)
            {
                node = node.Parent;
            }

            return node.Tag is LogTableInfo && extendedLogIds.Contains(((LogTableInfo)node.Tag).Id);
        }

        /// <summary>
        /// Root is level 0, a query directly under it level 1, and so on.
        /// </summary>
        private int GetNodeLevel(TreeNode node)
        {
            int level = 0;

            while (node.Parent != null)
            {
                node = node.Parent;
                level++;
            }

            return level;
        }

        /// <summary>
        /// One bracketed condition, LOG_NAME equal to logName, linked with AND to whatever follows.
        /// </summary>
        private FilterLine CreateCustomLogFilterLine(string logName)
        {
            FilterLine filterLine = new FilterLine();

            try
            {
                filterLine.OpenBracketsCount = 1;
                filterLine.ClosedBracketsCount = 1;
                filterLine.FieldOperator = FieldOperator.Equal;
                filterLine.FieldType = FieldType.String;
                filterLine.SqlFieldName = customLogFieldName;
                filterLine.LineLinkOperator = LineLinkOperator.AND;
                filterLine.Value = logName;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(("Exception: {0}"), ex.Message);
            }

            return filterLine;
        }

        /// <summary>
        /// Returns the root's LogTableInfo for the current selection, or null when nothing is
        /// selected or the root has another tag.
        /// </summary>
        private LogTableInfo GetTableInfo()
        {
            if (navQueries.SelectedNode != null)
            {
                //Set parent node
                TreeNode node = navQueries.SelectedNode;
                while (node.Parent != null)
                {
                    node = node.Parent;
                }

                if (node.Tag != null && node.Tag is LogTableInfo)
                {
                    return node.Tag as LogTableInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Joins the selected node's filter chain with the find toolbar's lines; returns "" when no
        /// node is selected.
        /// </summary>
        private string GetFilterSQL(LogTableInfo tableInfo)
        {
            if (navQueries.SelectedNode != null)
            {
                List<FilterLine> filterLines = GetSelectedNodeFilterLines();

                //add filter lines from find toolbar
                if (findToolbar.Visible && (findToolbar.FilterLines != null))
                {
                    // Wraps the whole chain in one more bracket pair so the find lines combine
                    // with all of it rather than with its last condition only.
                    if (filterLines.Count > 0)
                    {
                        //add one parentesis op
                        filterLines[0].OpenBracketsCount = filterLines[0].OpenBracketsCount + 1;
                        //add one parentesis cl
                        filterLines[filterLines.Count - 1].ClosedBracketsCount = filterLines[filterLines.Count - 1].ClosedBracketsCount + 1;
                    }

                    // Toolbar lines are appended as they are, not cloned.
                    for (int i = 0; i < findToolbar.FilterLines.Count; i++)
                    {
                        filterLines.Add(findToolbar.FilterLines[i]);
                    }
                }

                string select = EventBrowserUtils.FiltersUtils.ConvertFilterLinesToSQL(filterLines);

                return select;
            }

            return "";
        }

        /// <summary>
        /// Same combination as GetFilterSQL, but as a list of lines for the clear and backup jobs;
        /// a node must be selected.
        /// </summary>
        private List<FilterLine> GetSelectedNodeAndFindFitlerLines()
        {
            int level;

            List<FilterLine> filterLines = GetSelectedNodeFilterLines(true, out level);

            //add filter lines from find toolbar
            if (findToolbar.Visible && (findToolbar.FilterLines != null))
            {
                if (filterLines.Count > 0)
                {
                    //add one parentesis op
                    filterLines[0].OpenBracketsCount = filterLines[0].OpenBracketsCount + 1;
                    //add one parentesis cl
                    filterLines[filterLines.Count - 1].ClosedBracketsCount = filterLines[filterLines.Count - 1].ClosedBracketsCount + 1;
                }

                for (int i = 0; i < findToolbar.FilterLines.Count; i++)
                {
                    filterLines.Add(findToolbar.FilterLines[i]);
                }
            }

            return filterLines;
        }

        /// <summary>
        /// Every filter wrapped in brackets; depth discarded.
        /// </summary>
        private List<FilterLine> GetSelectedNodeFilterLines()
        {
            int level;
            return GetSelectedNodeFilterLines(true, out level);
        }

        /// <summary>
        /// Every filter wrapped in brackets; depth returned.
        /// </summary>
        private List<FilterLine> GetSelectedNodeFilterLines(out int level)
        {
            return GetSelectedNodeFilterLines(true, out level);
        }

        /// <summary>
        /// Bracket choice given by the caller; depth discarded.
        /// </summary>
        private List<FilterLine> GetSelectedNodeFilterLines(bool addParenthesis)
        {
            int level;
            return GetSelectedNodeFilterLines(addParenthesis, out level);
        }

        /// <summary>
        /// Walks from the selected node up to, but not into, its root, so level ends as the
        /// selected node's depth. Each filter's lines are cloned and inserted at the front in
        /// reverse, so the result reads from the outermost ancestor down. For a query C under query
        /// A with lines a and b: addParenthesis true gives (a, b) AND (c); false leaves the
        /// selected filter unwrapped, giving (a, b) AND c. Needs a selected node.
        /// </summary>
        private List<FilterLine> GetSelectedNodeFilterLines(bool addParenthesis, out int level)
        {
            level = 0;

            List<FilterLine> filterLines = new List<FilterLine>();
            TreeNode node = navQueries.SelectedNode;
            while (node.Parent != null)
            {
                //Tag of TreeNode should be Filter type
                if (node.Tag != null && node.Tag is Filter)
                {
                    //get filter from tree nod
                    Filter filter = node.Tag as Filter;

                    for (int i = filter.Lines.Count - 1; i >= 0; i--)
                    {
                        FilterLine line = EventBrowserUtils.FiltersUtils.CloneFilterLine(filter.Lines.Lines[i]);

                        // On each filter's last line the extra closing bracket goes with an AND
                        // link, so consecutive filters in the chain are ANDed.
                        if ((i == filter.Lines.Count - 1))
                        {
                            if (addParenthesis || (!addParenthesis && level > 0))
                            {
                                line.ClosedBracketsCount = line.ClosedBracketsCount + 1;
                                line.LineLinkOperator = LineLinkOperator.AND;
                            }
                        }

                        if (i == 0)
                        {
                            if (addParenthesis || (!addParenthesis && level > 0))
                            {
                                line.OpenBracketsCount = line.OpenBracketsCount + 1;
                            }
                        }

                        filterLines.Insert(0,line);
                    }
                }

                node = node.Parent;
                level++;
            }

            return filterLines;
        }
        #endregion

        #region Enable / Disable features
        private void DisableForLoading(bool disable)
        {
            bool enable = !disable;
            
            // Also enables the find toolbar; focus returns to the tree when loading ends.
            navigationBar.IsEnabled = enable;

            //Disable navigation panels
            navQueries.Enabled = enable;
            navActions.Enabled = enable;
            navCommonTasks.Enabled = enable;
            findToolbar.Enabled = enable;

            if (enable)
            {
                navQueries.Focus();
            }

            this.Cursor = disable ? Cursors.WaitCursor : Cursors.Default;
        }

        /// <summary>
        /// Edit and delete follow the flag; creating a query depends only on depth, so a query at
        /// level 2 may get a child but one at level 3 may not. GetNodeLevel needs a selected node.
        /// </summary>
        private void DisableForFilter(bool disable)
        {
            bool enable = !disable;

            lblEditQuery.Enabled = enable;
            lblDeleteQuery.Enabled = enable;
            
            int level = GetNodeLevel(navQueries.SelectedNode);
            lblCreateQuery.Enabled = level < allowedLevels;
            createQueryToolStripMenuItem1.Enabled = level < allowedLevels;
        }

        private void DisableForBackup(bool disable)
        {
            // Backup is off when the caller asks for it or while the all-events type is selected.
            bool enable = (SelectedLogType != allEvents) && !disable;
            lblBackupEvents.Enabled = enable;
            backupEventsToolStripMenuItem.Enabled = enable;
            backupEventsToolStripMenuItem1.Enabled = enable;
        }

        /// <summary>
        /// Clear and backup links and both context menus' items move together.
        /// </summary>
        private void DisableForAllEvents(bool disable)
        {
            bool enable = !disable;
            lblClearAllEvents.Enabled = enable;
            clearAllEventsToolStripMenuItem.Enabled = enable;
            clearAllEventsToolStripMenuItem1.Enabled = enable;
            lblBackupEvents.Enabled = enable;
            backupEventsToolStripMenuItem.Enabled = enable;
            backupEventsToolStripMenuItem1.Enabled = enable;
        }
        #endregion

        #region Move methods
        /// <summary>
        /// Swaps the two Index values and saves both queries; the audit entry reports filter1's old
        /// and new index, e.g. 2 becoming 3.
        /// </summary>
        private void IntechangeQuerys(Filter filter1, Filter filter2)
        {
            int indexAux = filter1.Index;
            filter1.Index = filter2.Index;
            filter2.Index = indexAux;
            FiltersUtils.UpdateQuery(filter1);
            FiltersUtils.UpdateQuery(filter2);

            Audit.LogInfo(Resources.AuditLocationChangedQuery, new object[] { indexAux, filter1.Index, Resources.AuditType });
            Audit.LogInfoDB(5, string.Format(Resources.AuditLocationChangedQuery, indexAux, filter1.Index, Resources.AuditType));
        }

        /// <summary>
        /// Same swap for logs, saved through DbStructureInfo.
        /// </summary>
        private void IntechangeLogs(LogTableInfo log1, LogTableInfo log2)
        {
            int indexAux = log1.Index;
            log1.Index = log2.Index;
            log2.Index = indexAux;
            DbStructureInfo.UpdateLogTableInfo(log1);
            DbStructureInfo.UpdateLogTableInfo(log2);

            Audit.LogInfo(Resources.AuditLocationChangedLog, new object[] { indexAux, log1.Index, Resources.AuditType }); 
            Audit.LogInfoDB(5, string.Format(Resources.AuditLocationChangedLog, indexAux, log1.Index, Resources.AuditType));
        }

        /// <summary>
        /// Removes node2 and reinserts it at node1's old index, which works in both directions. Up:
        /// node1 at 3, node2 at 2; removing node2 shifts node1 to 2, and node2 goes back in at 3.
        /// Down: node1 at 2, node2 at 3; removing node2 leaves node1 at 2, and inserting node2 at 2
        /// pushes node1 to 3.
        /// </summary>
        private void InterchangeTreeNodes(TreeNode node1, TreeNode node2)
        {
            int indexAux = node1.Index;
            node2.Remove();
            if (node1.Parent != null)
            {
                node1.Parent.Nodes.Insert(indexAux, node2);
            }
            else
            {
                navQueries.Nodes.Insert(indexAux, node2);
            }
        }
        #endregion

        #region Toolbar buttons methods
        /// <summary>
        /// Update page if it is necessary
        /// </summary>
        /// <param name="tableInfo">Table current information</param>
        private void UpdatePageState(LogTableInfo tableInfo)
        {
            // Acts only when the log type changes: the view saves its columns before loading the
            // new type's column set, a sort on LOG_NAME is dropped, and clear and backup are
            // switched off for the all-events type.
            if (SelectedLogType != tableInfo.Type)
            {
                SelectedLogType = tableInfo.Type;

                browserView.SaveColumns();

                browserView.ColumnsList = EventBrowserUtils.ColumnsConfiguration.LoadColumns(tableInfo.Type);
                if (browserView.SortColumn != null)
                {
                    if (string.Compare(browserView.SortColumn.Id, customLogFieldName, true) == 0)
                        browserView.SortColumn = null;
                }
                DisableForAllEvents(SelectedLogType == allEvents);
            }
        }

        /// <summary>
        /// Open customize view dialog
        /// </summary>
        private void CustomizeView()
        {
            // Toggles the view's customize panel.
            AuditOperation.LogInfo("Windows Browser : Customize view clicked");
            browserView.ShowCustomizeView = !browserView.ShowCustomizeView;
        }

        /// <summary>
        /// Show find toolbar
        /// </summary>
        private void FindEvents()
        {
            // Ignored while a refresh runs; a call with the toolbar already open closes it instead
            // and refreshes when it held find lines.
            if (!backgroundWorkerRefreshData.IsBusy)
            {
                if (findToolbar.Visible)
                {
                    CloseFindToolbar(true);
                    return;
                }

                AuditOperation.LogInfo("Windows Browser: Find events clicked");

                findToolbar.Show();
                findToolbar.Focus();
            }
        }

        /// <summary>
        /// Clear all events
        /// </summary>
        private void ClearEvents(List<FilterLine> filterLines)
        {
            // Builds a clear job scoped to the root log's id and the given lines, runs it in a
            // modal dialog, audits using the node's text, then refreshes. tableInfo is null
            // without a selection, so the job line throws then.
            LogTableInfo tableInfo = GetTableInfo();
            ImpExpJob job = ImportExportSettings.CreateClearJob(ConnectionStringSettings.DbConnInfo, LogType.WindowsLogs, tableInfo.Id, filterLines);
            EnterpriseMaintenance.DRunJob dialog = new EnterpriseMaintenance.DRunJob(job);
            dialog.ShowDialog(this);

            Audit.LogInfo(Resources.AuditClearEvents, new object[] { this.navQueries.SelectedNode.Text, Resources.AuditType });
            Audit.LogInfoDB(4, string.Format(Resources.AuditClearEvents, this.navQueries.SelectedNode.Text, Resources.AuditType));
            RefreshData();
        }

        /// <summary>
        /// The backup link's state picks the path. When backup is possible, a dialog offers clear
        /// or clear plus backup, read-only unless all three low rights bits are set: a policy of 5
        /// gives 5 &amp; 7 = 5, not 7, so read-only. Otherwise the user confirms and CanClearEvents
        /// checks rights.
        /// </summary>
        private void ClearEvents()
        {
            if (lblBackupEvents.Enabled)
            {
                DialogClearEvents dialog = new DialogClearEvents();
                dialog.IsReadOnly = ((userRights.GetRightPolicy("EventsBrowser.Windows") & 7) != 7);
                if (dialog.ShowDialog() == DialogResult.OK && !dialog.IsReadOnly)
                {
                    if (dialog.Result == DialogClearEvents.Action.Clear)
                    {
                        AuditOperation.LogInfo("Windows Browser: Clear events");
                        ClearEvents(GetSelectedNodeAndFindFitlerLines());
                    }
                    else
                    {
                        AuditOperation.LogInfo("Windows Browser: Clear and backup events");
                        // Passes olderThan 0, the value that selects BackupEvents' plain audit
                        // message.
                        BackupEvents(GetSelectedNodeAndFindFitlerLines(), 0);
                    }
                }
            }
            else if (MsgBox.Show(this, Resources.ConfirmClearAllEvents, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (CanClearEvents())
                {
                    AuditOperation.LogInfo("Windows Browser: Clear all events");
                    ClearEvents(GetSelectedNodeAndFindFitlerLines());
                }
            }
        }

        /// <summary>
        /// Backup events
        /// </summary>
        private void BackupEvents(List<FilterLine> filterLines, int olderThan)
        {
            // olderThan 0 audits the plain message; any other value audits the variant that
            // includes it.
            LogTableInfo tableInfo = GetTableInfo();
            ImpExpJob job = ImportExportSettings.CreateBackupJob(ConnectionStringSettings.DbConnInfo, olderThan, LogType.WindowsLogs, tableInfo.Id, filterLines);
            EnterpriseMaintenance.DRunJob dialog = new EnterpriseMaintenance.DRunJob(job);
            dialog.ShowDialog(this);

            if (olderThan == 0)
            {
                Audit.LogInfo(Resources.AuditBackupEvents, new object[] { this.navQueries.SelectedNode.Text, Resources.AuditType });
                Audit.LogInfoDB(5, string.Format(Resources.AuditBackupEvents, this.navQueries.SelectedNode.Text, Resources.AuditType));
            }
            else
            {
                Audit.LogInfo(Resources.AuditBackupEventsEx, new object[] { olderThan, this.navQueries.SelectedNode.Text, Resources.AuditType });
                Audit.LogInfoDB(5, string.Format(Resources.AuditBackupEventsEx, olderThan, this.navQueries.SelectedNode.Text, Resources.AuditType));
            }

            RefreshData();
        }

        /// <summary>
        /// Backup events
        /// </summary>
        private void BackupEvents()
        {

            // The dialog is read-only without all three rights bits; its OlderThan is passed
            // through as the age limit.
            DialogBackupEvents dialog = new DialogBackupEvents();
            dialog.IsReadOnly = ((userRights.GetRightPolicy("EventsBrowser.Windows") & 7) != 7);
            if (dialog.ShowDialog() == DialogResult.OK && !dialog.IsReadOnly)
            {
                AuditOperation.LogInfo("Windows Browser: Backup events");
                BackupEvents(GetSelectedNodeAndFindFitlerLines(), dialog.OlderThan);
            }
        }


        /// <summary>
        /// Create a new query from current position
        /// </summary>
        private void CreateQuery()
        {
            // Opens the builder with the selected chain's lines, each filter wrapped, as context.
            // Id Guid.Empty marks the query as new, so OnQueryApply will add it; ParentId is the
            // selected log's or query's id, worked out as in GetFilterParentId. Exceptions are
            // logged.
            try
            {
                int level;
                List<FilterLine> filterLines = GetSelectedNodeFilterLines(out level);

                //open dialog to add a new query into db
                DialogQueryBuilder dialog = new DialogQueryBuilder(LogType.WindowsLogs, SelectedLogType, HasExtendedGroup(navQueries.SelectedNode),
                                                                    GetFilterParentId(navQueries.SelectedNode));
                dialog.DbValues = this;
                dialog.ExtendedGroup = this;
                dialog.Apply += new DialogQueryBuilder.ApplyEventHandler(OnQueryApply);
                dialog.Filter = new Filter();
                dialog.Filter.Id = Guid.Empty;
                dialog.Filter.ParentId = (navQueries.SelectedNode.Tag is LogTableInfo) ? ((LogTableInfo)navQueries.SelectedNode.Tag).Id : ((Filter)navQueries.SelectedNode.Tag).Id;
                dialog.Filter.IsViewer = true;
                dialog.FilterList = filterLines;
                dialog.StringField = dataFormat;

                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Edit current query
        /// </summary>
        private void EditQuery()
        {
            try
            {
                // addParenthesis false leaves the edited query's own lines unwrapped, so the
                // dialog sees them as they are stored; only its ancestors are bracketed.
                List<FilterLine> filterLines = GetSelectedNodeFilterLines(false);

                //open dialog to edit the query
                DialogQueryBuilder dialog = new DialogQueryBuilder(LogType.WindowsLogs, SelectedLogType, HasExtendedGroup(navQueries.SelectedNode),
                                                                   GetFilterParentId(navQueries.SelectedNode.Parent));
                dialog.DbValues = this;
                dialog.ExtendedGroup = this;
                dialog.Apply += new DialogQueryBuilder.ApplyEventHandler(OnQueryApply);
                // The dialog receives the node's own Filter object, so its changes land directly
                // on the tree's Tag.
                dialog.Filter = (Filter)navQueries.SelectedNode.Tag;
                dialog.FilterList = filterLines;
                dialog.StringField = dataFormat;

                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Delete current query
        /// </summary>
        private void DeleteQuery()
        {
            // Defaults to No; the name is taken before deletion for the audit entry. The cast
            // requires a query node.
            try
            {
                if (MsgBox.Show(Resources.DeleteFilterConfirmation,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Filter filter = (Filter)navQueries.SelectedNode.Tag;
                    string queryName = filter.Name;

                    FiltersUtils.DeleteQuery(filter);

                    RemoveFilterNode(navQueries.SelectedNode);
                    
                    Audit.LogInfo(Resources.AuditDeleteQuery, new object[] { queryName, Resources.AuditType });
                    Audit.LogInfoDB(4, string.Format(Resources.AuditDeleteQuery, queryName, Resources.AuditType));

                    AuditOperation.LogInfo("Windows Browser: Delete query", queryName);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Rename current query
        /// </summary>
        private void RenameQuery()
        {
            // Starts in-place editing; BeforeLabelEdit and AfterLabelEdit validate and save.
            navQueries.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Switch DB
        /// </summary>
        private void SwitchDatabase()
        {
            LANDETROLog.LogInfo(">>");

            // dlgSwitch_RefreshConnection runs whenever the dialog raises RefreshConnection.
            DialogSwitchDatabase dialog = new DialogSwitchDatabase();
            dialog.RefreshConnection += new DialogSwitchDatabase.RefreshConnectionDelegate(dlgSwitch_RefreshConnection);
            dialog.ListUtils = this;
            dialog.ShowDialog();

            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Open help file for the plugin
        /// </summary>
        private void OpenHelp()
        {
            try
            {
                // Topics load lazily on the first call; any exception here is swallowed.
                if (string.IsNullOrEmpty(helpFile))
                {
                    LoadHelpTopics();
                }
                LaunchHelp(topicId);
            }
            catch
            {
            }
        }
        #endregion

        #region Move query methods
        /// <summary>
        /// Only a query with a previous sibling moves; the Index swap is saved before the tree
        /// nodes change place, and the selection stays on the moved node.
        /// </summary>
        private void MoveQueryUp()
        {
            if ((navQueries.SelectedNode.Parent != null) && (navQueries.SelectedNode.PrevNode != null))
            {
                IntechangeQuerys((Filter)navQueries.SelectedNode.Tag, (Filter)navQueries.SelectedNode.PrevNode.Tag);
                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.PrevNode);
            }
        }

        /// <summary>
        /// Mirror of MoveQueryUp using the next sibling.
        /// </summary>
        private void MoveQueryDown()
        {
            if ((navQueries.SelectedNode.Parent != null) && (navQueries.SelectedNode.NextNode != null))
            {
                IntechangeQuerys((Filter)navQueries.SelectedNode.Tag, (Filter)navQueries.SelectedNode.NextNode.Tag);
                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.NextNode);
            }
        }

        /// <summary>
        /// Only a root log with a previous sibling moves; its Index is swapped and saved through
        /// IntechangeLogs.
        /// </summary>
        private void MoveLogUp()
        {
            if ((navQueries.SelectedNode.Parent == null) && (navQueries.SelectedNode.PrevNode != null))
            {
                IntechangeLogs((LogTableInfo)navQueries.SelectedNode.Tag, (LogTableInfo)navQueries.SelectedNode.PrevNode.Tag);
                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.PrevNode);
            }
        }

        /// <summary>
        /// Mirror of MoveLogUp using the next sibling.
        /// </summary>
        private void MoveLogDown()
        {
            if ((navQueries.SelectedNode.Parent == null) && (navQueries.SelectedNode.NextNode != null))
            {
                IntechangeLogs((LogTableInfo)navQueries.SelectedNode.Tag, (LogTableInfo)navQueries.SelectedNode.NextNode.Tag);
                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.NextNode);
            }
        }
        #endregion

        #region Treeview refresh methods
        private void ExpandNode(TreeNode node)
        {
            try
            {
                // Acts only on a root whose single child has a null Tag, the placeholder; later
                // expands find real children and do nothing, so each log's queries load once per
                // tree rebuild.
                if (node.Parent == null && node.Nodes.Count == 1 && node.Nodes[0].Tag == null)
                {
                    // remove the placeholder node
                    node.Nodes.Clear();

                    if (node.Tag != null && node.Tag is LogTableInfo)
                    {
                        LogTableInfo logTableInfo = node.Tag as LogTableInfo;

                        LoadFilterByParent(node, logTableInfo.Id, true);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Warns when the query is all extended, then expands the selected node so the placeholder
        /// is gone and existing queries are loaded before the new node is placed by Index. Under a
        /// log, the query is inserted with the log id in front of its name and then saved again
        /// with the real name. Selecting the new node starts a refresh.
        /// </summary>
        private void AddNewQuery(Filter query)
        {
            try
            {
                string queryName = query.Name;

                CheckIfFilterIsExtended(query);

                ExpandNode(navQueries.SelectedNode);

                if (navQueries.SelectedNode.Tag is LogTableInfo)
                {
                    LogTableInfo logTableInfo = (LogTableInfo)navQueries.SelectedNode.Tag;
                    query.Name = logTableInfo.Id.ToString() + query.Name;
                    FiltersUtils.AddNewQuery(query, LogType.WindowsLogs, navQueries.SelectedNode.Tag is LogTableInfo);
                    query.Name = queryName;
                    FiltersUtils.UpdateQuery(query);
                }
                else
                {
                    FiltersUtils.AddNewQuery(query, LogType.WindowsLogs, navQueries.SelectedNode.Tag is LogTableInfo);
                }
                
                TreeNode node = AddFilterNode(navQueries.SelectedNode.Nodes, query.Name, 1, query);
                navQueries.SelectedNode = node;


                Audit.LogInfo(Resources.AuditCreateQuery, new object[] { query.Name, Resources.AuditType });
                Audit.LogInfoDB(3, string.Format(Resources.AuditCreateQuery, query.Name, Resources.AuditType));
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// The warning shows when every line is extended, which includes a query with no lines. A
        /// missing ShowWarnQueryExtended setting is first written as "1", so the warning is on by
        /// default.
        /// </summary>
        private void CheckIfFilterIsExtended(Filter query)
        {
            bool existExt = true;

            foreach (FilterLine filterLine in query.Lines.Lines)
            {
                if (filterLine.IsExtended == false)
                {
                    existExt = false;
                }
            }

            if (existExt == true)
            {
                if (!NSAdvancedSettings.NSEventBrowsers.O_EventBrowsers._DObj.Vals.ContainsKey("ShowWarnQueryExtended"))
                {
                    NSAdvancedSettings.NSEventBrowsers.O_EventBrowsers._DObj["ShowWarnQueryExtended"] = "1";
                }
                var showWarn = (string) NSAdvancedSettings.NSEventBrowsers.O_EventBrowsers._DObj["ShowWarnQueryExtended"];
                
                if (showWarn == "1")
                {
                    DWarningExtendedField warning = new DWarningExtendedField();
                    warning.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Saves the query, puts the new name on the node and refreshes, since the conditions may
        /// have changed.
        /// </summary>
        private void UpdateQuery(Filter query)
        {
            try
            {
                FiltersUtils.UpdateQuery(query);
                navQueries.SelectedNode.Text = query.Name;
                Audit.LogInfo(Resources.AuditUpdateQuery, new object[] { query.Name, Resources.AuditType });
                Audit.LogInfoDB(5, string.Format(Resources.AuditUpdateQuery, query.Name, Resources.AuditType));
                RefreshData();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Guid.Empty is the marker CreateQuery sets for a new query; any other id is an edit.
        /// </summary>
        private void OnQueryApply(Filter query)
        {
            if (query.Id == Guid.Empty)
            {
                AuditOperation.LogInfo("Windows Browser : Create query", query.Name);
                AddNewQuery(query);
            }
            else
            {
                AuditOperation.LogInfo("Windows Browser : Edit query", query.Name);
                UpdateQuery(query);
            }
        }
        #endregion

        /// <summary>
        /// Hides the toolbar; its lines are cleared, and a refresh done when asked, only if it held
        /// lines. AfterSelect passes false because it refreshes right after.
        /// </summary>
        private void CloseFindToolbar(bool refresh)
        {
            LANDETROLog.LogInfo(">>");

            findToolbar.Hide();
            if (findToolbar.FilterLines != null)
            {
                findToolbar.FilterLines = null;
                if (refresh)
                {
                    RefreshData();
                }
            }

            navQueries.Focus();

            LANDETROLog.LogInfo("<<");
        }

        private Guid GetFilterParentId(TreeNode node)
        {
            // Log roots give their id, queries theirs; any other Tag throws InvalidCastException
            // and a null node throws NullReferenceException.
            return (node.Tag is LogTableInfo) ? ((LogTableInfo)node.Tag).Id : ((Filter)node.Tag).Id;
        }

        #region Delete events
        private bool CanClearEvents()
        {
            // All three low bits of the Windows browser policy are required; otherwise a message
            // is shown and false returned.
            if ((userRights.GetRightPolicy("EventsBrowser.Windows") & 7) != 7)
            {
                MsgBox.Show(Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }
        #endregion

        #region Events
        private void WinEventsBrowserView_Load(object sender, EventArgs e)
        {
            // Initialize must come first: building the tree selects the first log, whose refresh
            // needs the connection, rights and formatter defaults.
            Initialize();
            RefreshFiltersTree();
            LoadColorFilters();
        }

        private void WinEventsBrowserView_Resize(object sender, EventArgs e)
        {
            ResizeQueriesTree();
        }

        #region Navigation bar events
        private void navigationBar_PositionChanged(object sender, EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // Page change only: total count and descriptions are kept.
            RefreshPageData();
            LANDETROLog.LogInfo("<<");
        }
        #endregion

        #region Tree navigation panel events
        private void navQueries_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Loads a log's queries lazily before the tree shows them.
            ExpandNode(e.Node);
        }

        private void navQueries_AfterExpand(object sender, TreeViewEventArgs e)
        {
            ResizeQueriesTree();
        }

        private void navQueries_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            ResizeQueriesTree();
        }

        private void navQueries_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Autorefresh on the navigation bar is reset and the timer stopped for the new node.
            navigationBar.ResetAutorefresh();

            DisableAutoRefresh();

            LANDETROLog.LogInfo(">>");

            //Close find toolbar
            CloseFindToolbar(false);

            // Must be set before RefreshData, since BuildCommand reads it.
            tableInfo = GetTableInfo();

            // Computed once and copied so formatter, view and find toolbar agree on the extended
            // group.
            dataFormat.HasExtendedGroup = HasExtendedGroup(e.Node);
            UpdatePageState(tableInfo);
            browserView.HasExtendedGroup = dataFormat.HasExtendedGroup;
            findToolbar.HasExtendedGroup = browserView.HasExtendedGroup;

            // The header set below is temporary; OnSetCount rewrites the title when the count is
            // posted.
            RefreshData();

            pageHeader.Title = BuildLogName(e.Node);
            pageHeader.Description = BuildLogDescription(e.Node);
            pageHeader.ImageMain = (e.Node.Parent == null) ? Resources.EventLog32 : Resources.EventLogFilter32;

            Framework.SetStatusBar(string.Format(Resources.StatusBarTextNoEvt, ConnectionStringSettings.DatbaseName, navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : this.Name), -1, false);

            //Enable/Disable some features
            bool isFilterNode = e.Node.Tag is Filter;
            DisableForFilter(!isFilterNode);
            DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);
            // Queries get the menu with rename, delete and edit; logs get the one with move-log
            // items.
            e.Node.ContextMenuStrip = isFilterNode ? contextMenuStripFilterNode : contextMenuStripNode;

            LANDETROLog.LogInfo("<<");
        }

        private void navQueries_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Log names cannot be edited.
            if (e.Node.Tag is LogTableInfo)
                e.CancelEdit = true;
        }

        private void navQueries_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            //Default to cancel edit
            bool cancelEdit = true;

            // Label is null when the edit was cancelled or left unchanged, so cancelEdit stays
            // true and the old text remains. The comparison ignores case: renaming "errors" to
            // "Errors" counts as no change and is reverted. An empty name or one already used
            // under the same parent shows a message and is reverted.
            if (e.Label != null)
            {
                Filter filter = e.Node.Tag as Filter;
                string newLabel = e.Label.Trim();
                if (string.Compare(newLabel, filter.Name, true) != 0)
                {
                    if ((newLabel.Length == 0) || (FiltersUtils.ExistsFilterName(GetFilterParentId(e.Node.Parent), newLabel)))
                    {
                        MsgBox.Show(this, Resources.NameMustBeUnique, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        string oldLabel = filter.Name;
                        // Keeps the header in step by replacing "Old (" with "New (" in its title.
                        pageHeader.Title = pageHeader.Title.Replace(string.Format("{0} (", filter.Name), string.Format("{0} (", newLabel));

                        filter.Name = newLabel;
                        FiltersUtils.UpdateQuery(filter);
                        cancelEdit = false;

                        Audit.LogInfo(Resources.AuditRenameQuery, new object[] { oldLabel, filter.Name, Resources.AuditType });
                        Audit.LogInfoDB(5, string.Format(Resources.AuditRenameQuery, oldLabel, filter.Name, Resources.AuditType));
                    }
                }
            }

            e.CancelEdit = cancelEdit;
        }

        private void navQueries_TreeKeyDown(object sender, KeyEventArgs e)
        {
            // Delete and F2 act only on queries; F5 refreshes; Ctrl+F toggles find; Ctrl+Up and
            // Ctrl+Down move a log or a query depending on the node's level.
            if ((e.KeyCode == Keys.Delete) && (navQueries.SelectedNode.Parent != null))
            {
                DisableAutoRefresh();
                DeleteQuery();
                EnableAutoRefresh();
            }
            else if (e.KeyCode == Keys.F5)
            {
                DisableAutoRefresh();
                RefreshData();
                EnableAutoRefresh();
            }
            else if ((e.KeyCode == Keys.F2) && (navQueries.SelectedNode.Parent != null))
            {
                DisableAutoRefresh();
                RenameQuery();
                EnableAutoRefresh();
            }
            else if ((e.KeyCode == Keys.F) && (e.Control))
            {
                DisableAutoRefresh();
                FindEvents();
                // Keeps the tree from also treating F as a search key.
                e.SuppressKeyPress = true;
                EnableAutoRefresh();
            }
            else if ((e.KeyCode == Keys.Up) && (e.Control))
            {
                DisableAutoRefresh();
                if (navQueries.SelectedNode.Parent == null)
                {
                    MoveLogUp();
                }
                else
                {
                    MoveQueryUp();
                }
                EnableAutoRefresh();
            }
            else if ((e.KeyCode == Keys.Down) && (e.Control))
            {
                DisableAutoRefresh();
                if (navQueries.SelectedNode.Parent == null)
                {
                    MoveLogDown();
                }
                else
                {
                    MoveQueryDown();
                }
                EnableAutoRefresh();
            }
        }
        #endregion

        #region Browser view events
        private void browserView_ColorsChanged(object sender, EventArgs e)
        {
            //Update color filters
            dataFormat.ColorFilters = browserView.ColorFilters;
            BuildColorsCache(browserView.Data);
            browserView.RefreshList();
        }

        private void browserView_ColumnsSort(object sender, EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // A new sort changes which rows make up each page, so it restarts from the first page
            // with a recount.
            RefreshData();
            LANDETROLog.LogInfo("<<");
        }

        private void browserView_ColumnsChanged(List<EventBrowserUtils.ColumnHeaderItem> columnsList)
        {
            // Stored for export and handed to the find toolbar for its field list.
            currentSelectedColumns = columnsList;
            findToolbar.ColumnsList = columnsList;
        }

        private void browserView_RefreshListData(object sender, EventArgs e)
        {
            RefreshData();
        }

        private void browserView_FindEvents(object sender, EventArgs e)
        {
            // Same wrapping as the link and menu handlers below: the timer is paused during the
            // action and restarted after the refresh it caused has ended.
            DisableAutoRefresh();
            FindEvents();
            EnableAutoRefresh();
        }
        #endregion

        #region Common tasks navigation panel events
        private void lblCustomizeView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableAutoRefresh();
            CustomizeView();
            EnableAutoRefresh();
        }

        private void lblCreateQuery_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableAutoRefresh();
            CreateQuery();
            EnableAutoRefresh();
        }

        private void lblEditQuery_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableAutoRefresh();
            EditQuery();
            EnableAutoRefresh();
        }

        private void lblDeleteQuery_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableAutoRefresh();
            DeleteQuery();
            EnableAutoRefresh();
        }

        private void lblFindEvents_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableAutoRefresh();
            FindEvents();
            EnableAutoRefresh();
        }

        private void lblSwitchDatabase_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableAutoRefresh();
            SwitchDatabase();
            EnableAutoRefresh();
        }
        #endregion

        #region Actions navigation panel events
        private void lblClearAllEvents_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableAutoRefresh();
            ClearEvents();
            EnableAutoRefresh();
        }

        private void lblBackupEvents_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableAutoRefresh();
            BackupEvents();
            EnableAutoRefresh();
        }
        #endregion

        #region Help navigation panel events
        private void lblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenHelp();
        }
        #endregion

        #region Find toolbar events
        private void findToolbar_Close(object sender, EventArgs e)
        {
            CloseFindToolbar(true);
        }

        private void findToolbar_Find(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            LANDETROLog.LogInfo(">>");
            RefreshData();
            LANDETROLog.LogInfo("<<");
            EnableAutoRefresh();
        }
        #endregion

        /// <summary>
        /// Also wired to createQueryToolStripMenuItem1 on the query menu; the refresh, clear,
        /// backup and find items of both menus likewise share one handler each.
        /// </summary>
        private void createQueryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            CreateQuery();
            EnableAutoRefresh();
        }

        private void findEventsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            FindEvents();
            EnableAutoRefresh();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            RefreshData();
            EnableAutoRefresh();
        }

        private void deleteQueryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            DeleteQuery();
            EnableAutoRefresh();
        }

        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            RenameQuery();
            EnableAutoRefresh();
        }

        private void editQueryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            EditQuery();
            EnableAutoRefresh();
        }

        private void clearAllEventsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            ClearEvents();
            EnableAutoRefresh();
        }

        private void backupEventsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            BackupEvents();
            EnableAutoRefresh();
        }

        private void toolStripMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            MoveQueryUp();
            EnableAutoRefresh();
        }

        private void toolStripMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            MoveQueryDown();
            EnableAutoRefresh();
        }

        private void toolStripMenuItemMoveLogUp_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            MoveLogUp();
            EnableAutoRefresh();
        }

        private void toolStripMenuItemMoveLogDown_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            MoveLogDown();
            EnableAutoRefresh();
        }

        private void backgroundWorkerRefreshData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Echoes the argument into Result so the completed handler knows whether this run also
            // counted.
            e.Result = e.Argument;

            bool refreshCount = (bool)e.Argument;
            RefreshDataThread(refreshCount);
        }

        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Descriptions and categories are reloaded only after a counting refresh, not after
            // paging, and a load already running is not restarted.
            bool refreshCount = (bool)e.Result;
            if (refreshCount)
            {
                if (!backgroundWorkerLoadDescriptions.IsBusy)
                {
                    backgroundWorkerLoadDescriptions.RunWorkerAsync();
                }

                if (!backgroundWorkerLoadCategories.IsBusy)
                {
                    backgroundWorkerLoadCategories.RunWorkerAsync();
                }
            }

            // Runs for every finished refresh, including one that failed.
            navigationBar.DisableStopButton();
        }

        private void backgroundWorkerLoadDescriptions_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            LANDETROLog.LogInfo(">> ");
            // Runs on the worker thread and replaces the formatter's list in one assignment.
            dataFormat.DescriptionsList = LoadDescriptions();
            LANDETROLog.LogInfo("<<");
        }

        private void backgroundWorkerLoadDescriptions_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Back on the UI thread: redraws the description pane with the new list.
            browserView.UpdateDescription();
        }

        private void backgroundWorkerLoadCategories_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            LANDETROLog.LogInfo(">> ");
            // Runs on the worker thread; GetDbValues sees the new dictionary once this assignment
            // runs.
            categories = LoadCategories();
            LANDETROLog.LogInfo("<<");
        }

        private void dlgSwitch_RefreshConnection()
        {
            //Disable backup if using backup db
            DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);

            ConnectionString = ConnectionStringSettings.ConnectionString;
            RefreshData();
        }

        #region Export Query
        private void ExportQuery()
        {
            DialogExportQuery dialog = new DialogExportQuery();
            // Cancel or an empty file name exports nothing.
            if ((dialog.ShowDialog() == DialogResult.OK) && (dialog.Filename != ""))
            {
                string connectionString = ConnectionString;
                LogTableInfo tableInfo = GetTableInfo();
                string tableName = tableInfo.TableName;
                string sortColumn = BuildSortColumn();
                // Uses only the selected chain's conditions; find toolbar lines are not part of
                // the export.
                string filter = GetFilterRestriction();
                
                
                // Throws if the columns event has not fired yet, since currentSelectedColumns is
                // still null then.
                List<SelectedFieldExportQuery> selectedFields = GetSelectedColumn(tableName);

                DialogRunExport dlgRunExport = new DialogRunExport();
                dlgRunExport.FileName = dialog.Filename;
                dlgRunExport.TableName = tableName;
                dlgRunExport.ConnectionString = connectionString;
                dlgRunExport.Columns = selectedFields;
                dlgRunExport.Filters = filter;
                dlgRunExport.SortColumn = sortColumn;
                dlgRunExport.CurrentlogType = LogType.WindowsLogs;
                AuditOperation.LogInfo("Windows Browser: Export query");
                dlgRunExport.ShowDialog();
            }
        }

        private void CreateRule()
        {
            // Without a selected row nothing happens. The root log is found by climbing the tree
            // and sent to the profiles page with the row's EVENTID, TYPE and CATEGORY.
            if (browserView.SelectedRow != null)
            {
                LogTableInfo logTableInfo = null;
                if (navQueries.SelectedNode.Parent == null)
                {
                    logTableInfo = (LogTableInfo)navQueries.SelectedNode.Tag;
                }
                else
                {
                    TreeNode aux = navQueries.SelectedNode.Parent;

                    while (aux.Parent != null)
                    {
                        aux = aux.Parent;
                    }
                    logTableInfo = (LogTableInfo)aux.Tag;
                }


                Framework.SendRequest("idWinBrowser", "idProfiles", "createrule", false, new object[] { LogType.WindowsLogs, browserView.SelectedRow["EVENTID"],
                                                                                                                browserView.SelectedRow["TYPE"], browserView.SelectedRow["CATEGORY"],
                                                                                                                logTableInfo}); 
            }
        }

        private void CreateQueryFromField()
        {
            // Builds a one-line child query matching the clicked cell's value and adds it under
            // the selected node.
            Filter filter = new Filter();
            string fieldValue = dataFormat.FormatData(browserView.SelectedRow, browserView.SelectedColumn);

            filter.IsViewer = true;
            Guid parentId = (navQueries.SelectedNode.Tag is LogTableInfo) ? ((LogTableInfo)navQueries.SelectedNode.Tag).Id : ((Filter)navQueries.SelectedNode.Tag).Id;
            // Name comes from a resource format with field name and value, made unique under the
            // parent by GetQueryName.
            filter.Name = GetQueryName(parentId, string.Format(Resources.QueryFromFieldName, browserView.SelectedColumn.FieldName, fieldValue));
            filter.ParentId = parentId;
            filter.Id = Guid.Empty;

            FilterLine line = new FilterLine();

            line.LineLinkOperator = LineLinkOperator.AND;
            
            // Extended columns compare with EqualString for strings and Equal otherwise; the
            // extended field name is the part of the Id after the first space, padded to two
            // digits as in BuildSortColumn.
            if (browserView.SelectedColumn.IsExtended)
            {
                line.IsExtended = true;
                line.FieldName = browserView.SelectedColumn.FieldName;

                line.SqlFieldName = (HasExtendedGroup(navQueries.SelectedNode) && !string.IsNullOrEmpty(browserView.SelectedColumn.AlternativeSqlFieldName)) ? 
                                    browserView.SelectedColumn.AlternativeSqlFieldName : browserView.SelectedColumn.SqlFieldName;

                line.FieldType = browserView.SelectedColumn.FieldType;

                if (line.FieldType == FieldType.String)
                {
                    line.FieldOperator = FieldOperator.EqualString;
                }
                else
                {
                    line.FieldOperator = FieldOperator.Equal;
                }

                string field = browserView.SelectedColumn.Id;
                field = field.Substring(field.IndexOf(" ") + 1);
                if (field.Length == 1)
                {
                    field = "0" + field;
                }

                line.ExtendedFieldName = field;

                line.DisplayValue = fieldValue;
                line.Value = fieldValue;
            }
            else
            {
                // Plain columns map a displayed value back to its stored value through the field's
                // default values, keeping the shown text as DisplayValue.
                List<EventBrowserUtils.ColumnHeaderItem> columnsList = EventBrowserUtils.ColumnsConfiguration.LoadColumns(this.selectedLogType, false);
                Dictionary<string, FieldsUtils> fieldsSettings = EventBrowserUtils.Settings.FieldsUtils.LoadFieldSettings(LogType.WindowsLogs, columnsList);

                // The indexer throws KeyNotFoundException when the selected column is not in the
                // loaded settings.
                FieldsUtils fieldSettings = fieldsSettings[browserView.SelectedColumn.Id];

                line.IsExtended = false;
                line.FieldName = browserView.SelectedColumn.FieldName;
                line.SqlFieldName = browserView.SelectedColumn.SqlFieldName;
                line.FieldType = FiltersUtils.GetFieldType(LogType.WindowsLogs, line.SqlFieldName);
                line.FieldOperator = FieldOperator.Equal;

                line.DisplayValue = fieldValue;
                if (fieldSettings.HasDefaultValues && fieldSettings.DefaultValues.ContainsKey(line.DisplayValue))
                {
                    line.Value = fieldSettings.DefaultValues[line.DisplayValue];
                }
                else
                {
                    line.Value = fieldValue;
                }
            }

            filter.Lines.Add(line);

            // Clears the placeholder and loads siblings before the new node is placed by Index.
            ExpandNode(navQueries.SelectedNode);

            var fileName = filter.Name;

            // Same log-id name step as AddNewQuery when adding under a log.
            if (navQueries.SelectedNode.Tag is LogTableInfo)
            {
                LogTableInfo logTableInfo = (LogTableInfo)navQueries.SelectedNode.Tag;
                filter.Name = logTableInfo.Id.ToString() + filter.Name;
                FiltersUtils.AddNewQuery(filter, LogType.WindowsLogs, navQueries.SelectedNode.Tag is LogTableInfo);
                filter.Name = fileName;
                FiltersUtils.UpdateQuery(filter);
            }
            else
            {
                FiltersUtils.AddNewQuery(filter, LogType.WindowsLogs, navQueries.SelectedNode.Tag is LogTableInfo);
            }

            TreeNode node = AddFilterNode(navQueries.SelectedNode.Nodes, filter.Name, 1, filter);
            // Selecting the new node starts a refresh that shows its rows.
            navQueries.SelectedNode = node;
        }

        /// <summary>
        /// Appends the first free number: with "Name" and "Name(1)" taken, the result is "Name(2)";
        /// a free name is returned as it is.
        /// </summary>
        private string GetQueryName(Guid parentId, string queryName)
        {
            string format = "({0})";

            if (FiltersUtils.ExistsFilterName(parentId, queryName))
            {
                int i = 1;
                while (true)
                {
                    if (FiltersUtils.ExistsFilterName(parentId, queryName + String.Format(format, i.ToString())))
                    {
                        i++;
                    }
                    else
                    {
                        queryName += String.Format(format, i.ToString());
                        break;
                    }
                }
            }

            return queryName;
        }

        private void StopQuery()
        {
            // Pumps messages until the worker reaches its query phase or finishes, then cancels;
            // CancelCommand is called only when the cancellation request was accepted.
            while (!IsQueryInExecution && backgroundWorkerRefreshData.IsBusy)
            {
                Application.DoEvents();
            }
            if (backgroundWorkerRefreshData.IsBusy)
            {
                backgroundWorkerRefreshData.CancelAsync();
                if (backgroundWorkerRefreshData.CancellationPending)
                {
                    dataLayer.CancelCommand();
                }
            }
        }

        /// <summary>
        /// Exports visible columns only; for the "events" table a column's alternative SQL name is
        /// used when it has one.
        /// </summary>
        private List<SelectedFieldExportQuery> GetSelectedColumn(string tableName)
        {
            SelectedFieldExportQuery selectedField = null;
            List<SelectedFieldExportQuery> selectedFields = new List<SelectedFieldExportQuery>();

            for (int index = 0; index < currentSelectedColumns.Count; index++)
            {
                EventBrowserUtils.ColumnHeaderItem item = currentSelectedColumns[index];

                if (item.Visible)
                {
                    if (string.Compare("events", tableName, true) == 0 )
                    {
                        selectedField = new SelectedFieldExportQuery(!String.IsNullOrEmpty(item.AlternativeSqlFieldName) ? item.AlternativeSqlFieldName : item.SqlFieldName, item.FieldName, item.Id, item.IsExtended, item.FieldType);
                    }
                    else
                    {
                        selectedField = new SelectedFieldExportQuery(item.SqlFieldName, item.FieldName, item.Id, item.IsExtended, item.FieldType);
                    }
                    selectedFields.Add(selectedField);
                }
            }

            return selectedFields;
        }

        /// <summary>
        /// Selected chain only, every filter wrapped; find toolbar lines are not included.
        /// </summary>
        private string GetFilterRestriction()
        {
            int level;
            List<FilterLine> filterLines = GetSelectedNodeFilterLines(true, out level);

            string select = EventBrowserUtils.FiltersUtils.ConvertFilterLinesToSQL(filterLines);

            return select;

        }

        private void lblExportQuery_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableAutoRefresh();
            ExportQuery();
            EnableAutoRefresh();
        }

        private void exportQueryMenuItem_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            ExportQuery();
            EnableAutoRefresh();
        }

        private void exportQueryMenuItem1_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            ExportQuery();
            EnableAutoRefresh();
        }
        #endregion

        private void qsdMinimizedButton_buttonClick(object sender, EventArgs e)
        {
            // Asks the computers page to start its wizard; the quick-launch header button and link
            // send the same request.
            Framework.SendRequest(ID, "idComputers", "select", false, new object[] { "initWizard" });
        }

        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            OpenHelp();
        }

        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            Framework.SendRequest(ID, "idComputers", "select", false, new object[] { "initWizard" });
        }

        private void actionQuickLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reuses the header button's handler.
            headerPanelBorder_ShowQLConsoleClick(sender, new EventArgs());
        }

        private void actionLinkFAQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Topics load lazily while faqLink is null; an empty link opens nothing, otherwise
            // Process.Start opens it.
            if (faqLink == null)
            {
                LoadHelpTopics();
            }

            if (!string.IsNullOrEmpty(faqLink))
            {
                Process.Start(faqLink);
            }
        }

        private void browserView_CreateRule(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            CreateRule();
            EnableAutoRefresh();
        }

        private void browserView_CreateQuery(object sender, EventArgs e)
        {
            // Builds a query from the clicked cell.
            DisableAutoRefresh();
            CreateQueryFromField();
            EnableAutoRefresh();
        }

        private void navigationBar_StopQuery(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            // The timer is paused around the stop so a tick cannot start a new query at once.
            StopQuery();
            EnableAutoRefresh();
        }

        private void timerAutorefresh_Tick(object sender, EventArgs e)
        {
            // Starts a full refresh, pumps messages until it ends, then restarts the timer so the
            // interval counts from the end of the refresh.
            RefreshData();
            while (backgroundWorkerRefreshData.IsBusy)
                Application.DoEvents();
            LANDETROLog.LogInfo("Refresh timmer");

            this.timerAutorefresh.Stop();
            this.timerAutorefresh.Start();
        }

        private void navigationBar_AutorefreshQuery(object sender, EventArgs e)
        {
            // A Seconds value of 0 turns auto-refresh off; otherwise the interval is Seconds ×
            // 1000 ms, e.g. 30 gives 30000.
            IsAutorefreshEnable = false;
            this.timerAutorefresh.Stop();
            if (navigationBar.Seconds != 0)
            {
                IsAutorefreshEnable = true;
                this.timerAutorefresh.Interval = navigationBar.Seconds * 1000;
                this.timerAutorefresh.Start();
            }

        }

        #endregion

        private void btnExportToHtml_Click(object sender, EventArgs e)
        {

        }

        private void eventsHeaderExport_ExportToHtmlEvent(object sender, EventArgs e)
        {
            // Builds the HTML report from the selected chain's conditions (find lines excluded),
            // the current sort and the node's text as report name, with the product name from
            // Branding.
            DisableAutoRefresh();

            DialogExportHTMLReport dlgExportHTMLReport = new DialogExportHTMLReport();

            dlgExportHTMLReport.SelectedLogType = LogType.WindowsLogs;
            string connectionString = ConnectionString;
            LogTableInfo tableInfo = GetTableInfo();
            string tableName = tableInfo.TableName;
            string sortColumn = BuildSortColumn();
            string filter = GetFilterRestriction();

            dlgExportHTMLReport.TableName = tableName;
            dlgExportHTMLReport.ConnectionString = connectionString;
            dlgExportHTMLReport.Filters = filter;
            dlgExportHTMLReport.SortColumn = sortColumn;
            dlgExportHTMLReport.FilterName = navQueries.SelectedNode.Text;
            Branding branding = new Branding();
            dlgExportHTMLReport.ESMProductName = branding.GetProperty("ProductNameLong");

            dlgExportHTMLReport.ShowDialog();

            EnableAutoRefresh();
        }
    }
}
