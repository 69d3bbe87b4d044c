/*
 * Shows SQL Server event-log tables one page at a time. A tree on the left holds logs and their
 * nested saved queries, and a grid on the right holds the rows. Selecting a node, sorting,
 * finding, paging or a timer tick calls RefreshData, which builds a PAGING_CURSOR command and a
 * COUNT command from the selected node's filter lines, any applied find lines and the sort column,
 * then runs them on a BackgroundWorker. The worker posts the count and then the page back to the
 * UI thread: OnSetCount updates the header, status bar and paging, and OnData rebuilds the colour
 * cache and fills the grid. Only one refresh runs at a time, and actions that open dialogs stop
 * the auto-refresh timer and restart it once the worker is idle. Creating, editing, renaming,
 * moving and deleting queries change both the stored filters and the tree, and clear, backup and
 * export reuse the same filter lines.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using System.Xml;

using CalvaTro;
using CalvaTro.UI;
using CalvaTro.UI.ToolStrips;

using SQLServerEventsBrowser.Data;

using SQLServerEventsBrowser.Properties;

using selmcrmi;
using selmcrmi.FiltersSettings;
using selmcrmi.DbStructure;

using EventBrowserUtils;
using EventBrowserUtils.Settings;
using EventBrowserUtils.Formatting;
using EventBrowserUtils.UI.Controls;
using EventBrowserUtils.UI.Dialogs;
using CommonUtils;
using CommonUtils.Panels;

#endregion

namespace SQLServerEventsBrowser
{
    /// <summary>
    /// Page for SQL Server event logs. It passes itself to its DataLayer in the constructor and
    /// exposes the SQL that BuildCommand prepares through CommandText and CountCommand. The
    /// navigation bar, grid and switch-database dialog receive it as their ListUtils, and its
    /// CanBeModified answers false while a refresh runs.
    /// </summary>
    [Page]
    public class SQLSEventsBrowserView : PageControl, ISQLProvider, IListUtils
    {
        #region Constants

        /// <summary>
        /// TEXT_DATA is sorted on a prefix of the column, because SQL Server cannot ORDER BY the
        /// whole text value. 8000 is the byte limit for a varchar prefix.
        /// </summary>
        const string sortTextFieldString = "SUBSTRING({0}, 0, 8000) {1}";
        /// <summary>
        /// In a Unicode database each character takes two bytes, so the same 8000-byte limit holds
        /// only 4000 characters.
        /// </summary>
        const string sortTextFieldStringUnicode = "SUBSTRING({0}, 0, 4000) {1}";
        /// <summary>
        /// Sort on an ordinary column: the SQL field name is bracketed and followed by the
        /// direction. For example, field date sorted descending gives "[date] DESC".
        /// </summary>
        const string sortFieldString = "[{0}] {1}";
        /// <summary>
        /// Used when a column has an OrderByField. Both fields are sorted in the same direction,
        /// which fills {1} twice, e.g. "[date] DESC, [time] DESC".
        /// </summary>
        const string sortMoreFieldsString = "[{0}] {1}, [{2}] {1}";
        const string sortExtFieldString = "SUBSTRING({0}, (CHARINDEX(''@{1}@'', {0}) + 4), (CAST(REPLACE(CAST((CHARINDEX(''~{1}~'', {0}) - (CHARINDEX(''@{1}@'', {0}) + 4)) AS CHAR), ''-4'', ''0'') AS INT))) {2}";
        /// <summary>
        /// Deepest tree level under which a new query may still be created. Log nodes are at level
        /// 0.
        /// </summary>
        private const int allowedLevels = 3;

        /// <summary>
        /// Only the constructor reads this constant, to set the find toolbar's log type; the rest
        /// of the class names LogType.SQLServer directly.
        /// </summary>
        private const LogType logType = LogType.SQLServer;

        #endregion

        #region Variables

        /// <summary>
        /// Assigned by browserView_ColumnsChanged and read by GetSelectedColumn when an export
        /// runs. It stays null until the grid first raises ColumnsChanged.
        /// </summary>
        List<ColumnHeaderItem> currentSelectedColumns;       //used only for local search filter

        int seconds = -1;

        /// <summary>
        /// An empty helpFile tells OpenHelp that the topics are not loaded yet. After loading, it
        /// holds the home folder followed by the HelpFile value, so it is no longer empty even when
        /// the XML lacks that entry.
        /// </summary>
        private string helpFile = "";
        private string topicId = "";
        /// <summary>
        /// Starts as null, which actionLinkFaq_LinkClicked treats as not loaded. After loading, it
        /// holds the FaqLink text, or an empty string when the XML has no such entry.
        /// </summary>
        private string faqLink;

        /// <summary>
        /// Used by BuildSortColumn whenever the grid has no sort column, so the latest date and
        /// time are listed first.
        /// </summary>
        private string defaultSortOrder = "date DESC, time DESC";

        /// <summary>
        /// Runs the count and page queries for the worker thread. The page's ConnectionString
        /// property reads and writes this object's connection string.
        /// </summary>
        DataLayer dataLayer;
        /// <summary>
        /// The grid uses this one object as both its cell formatter and its description formatter.
        /// It also holds the colour filters and the per-row colour cache that BuildColorsCache
        /// fills.
        /// </summary>
        DataFormatter dataFormat;

        /// <summary>
        /// True between OnSelect and OnLeave. OnSetCount writes the status bar only while it is
        /// true, so a refresh that finishes after the user has left does not overwrite the status
        /// bar.
        /// </summary>
        private bool pluginSelected;

        /// <summary>
        /// Read in Initialize from the framework's shared objects. ClearEvents, BackupEvents and
        /// CanClearEvents test its policy for EventsBrowser.SQLServer.
        /// </summary>
        private CommonUtils.UserRightsPolicy userRights;

        /// <summary>
        /// Written by the worker thread and polled by StopQuery on the UI thread. It is set when a
        /// refresh starts on the worker and cleared once the data query returns.
        /// </summary>
        private bool IsQueryInExecution = false;
        /// <summary>
        /// Set by navigationBar_AutorefreshQuery. DisableAutoRefresh and EnableAutoRefresh stop and
        /// restart the timer only when it is true, while OnLeave stops the timer and leaves the
        /// flag as it is.
        /// </summary>
        private bool IsAutorefreshEnable = false;

        #endregion

        #region Private Fields

        /// <summary>
        /// Hold the paging command and the count command that BuildCommand builds before each
        /// worker run.
        /// </summary>
        private string commandText;
        private string commandCount;

        #endregion

        #region Fields

        /// <summary>
        /// Id of the saved query that a "select" request with the argument "showsqlcriticalevents"
        /// searches for and selects.
        /// </summary>
        Guid idCriticalEvents = new Guid("E66D944A-95BD-42F6-B432-8357F647AF71");

        #endregion

        #region Designer Fields

        private System.ComponentModel.IContainer components;
        private CalvaTro.UI.TreeNavigationPanel navQueries;
        private CalvaTro.UI.ActionsNavigationPanel navCommonTasks;
        private CalvaTro.UI.ActionsNavigationPanel navActions;
        private CalvaTro.UI_Controls.ActionsNavigationPanelEx navHelp;
        private CalvaTro.UI.ActionLinkLabel lblSwitchDatabase;
        private CalvaTro.UI.ActionLinkLabel lblCreateQuery;
        private CalvaTro.UI.ActionLinkLabel lblCustomizeView;
        private CalvaTro.UI.ActionLinkLabel lblClearAllEvents;
        private CalvaTro.UI.ActionLinkLabel lblBackupEvents;
        private CalvaTro.UI.ActionLinkLabel lblFindEvents;
        private CalvaTro.UI.ActionLinkLabel lblEditQuery;
        private CalvaTro.UI.ActionLinkLabel lblDeleteQuery;
        private CalvaTro.UI.ActionLinkLabel lblHelp;
        private EventBrowserUtils.UI.Controls.FindToolbar findToolbar;
        private System.Windows.Forms.Panel panelMain;
        private EventBrowserUtils.UI.Controls.BrowserView browserView;
        private EventBrowserUtils.UI.Controls.NavigationBar navigationBar;
        /// <summary>
        /// Runs RefreshDataThread. Its IsBusy flag is the one guard that keeps refreshes from
        /// overlapping, and many actions wait on it.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFilterNode;
        private System.Windows.Forms.ToolStripMenuItem createQueryToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deleteQueryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem clearAllEventsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem backupEventsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem findEventsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem editQueryToolStripMenuItem;
        private System.Windows.Forms.ImageList imageListView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripNode;
        private System.Windows.Forms.ToolStripMenuItem createQueryToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem clearAllEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveLogUp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveLogDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private CalvaTro.UI.PageHeader pageHeader;
        private CalvaTro.UI.ActionLinkLabel lblExportQuery;
        private System.Windows.Forms.ToolStripMenuItem exportQueryMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportQueryMenuItem1;
        private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
        private CalvaTro.UI.ActionLinkLabel actionQuickLaunch;
        private CalvaTro.UI.ActionLinkLabel actionLinkFaq;
        /// <summary>
        /// Drives auto-refresh; its interval is the navigation bar's seconds times 1000.
        /// </summary>
        private System.Windows.Forms.Timer timerAutorefresh;
        private CommonUtils.Panels.EventsHeaderExport eventsHeaderExport;
        private System.Windows.Forms.Panel panelHeaderExport;

        #endregion

        #region Delegates

        /// <summary>
        /// Used with BeginInvoke so that the worker thread hands the page data and the row count to
        /// the UI thread.
        /// </summary>
        private delegate void OnDataDelegate(DataTable data);
        private delegate void OnSetCountDelegate(int count);

        #endregion

        #region Constructors

        /// <summary>
        /// Sets the navigation bar's page size before creating the DataFormatter, which receives
        /// that same page size. It then connects the formatter and this page to the grid and the
        /// bar.
        /// </summary>
        public SQLSEventsBrowserView()
        {
            InitializeComponent();

            contextMenuStripNode.Renderer = new ContextMenuStripRenderer();
            contextMenuStripFilterNode.Renderer = new ContextMenuStripRenderer();

            lblSwitchDatabase.Tag = false;

            // The data layer is given this page, whose CommandText and CountCommand are filled in
            // before each refresh.
            dataLayer = new DataLayer(this);

            // Falls back to 1000 rows per page when the setting cannot be read.
            navigationBar.PageSize = LoadPageSize();
            navigationBar.ListUtils = this;
            
            dataFormat = new DataFormatter(navigationBar.PageSize);

            // One formatter serves both the cells and the description pane, so colour and
            // default-value changes apply to both.
            browserView.DataFormatter = dataFormat;
            browserView.DescriptionFormatter = dataFormat;
            browserView.ListUtils = this;

            findToolbar.LogType = logType;

            browserView.HideMenuOption();  //Hide Plugin Menu Option
        }

        #endregion

        #region ISQLProvider

        /// <summary>
        /// Gets or sets connection string
        /// </summary>
        public string ConnectionString
        {
            // No local copy is kept. The value lives in the data layer, so setting it here changes
            // what the next refresh connects to.
            get { return dataLayer.ConnectionString; }
            set { dataLayer.ConnectionString = value; }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// If connection info cannot be read, the database is assumed to be Unicode. The smaller
        /// 4000-character prefix is then used for the text sort.
        /// </summary>
        private bool UnicodeDatabase
        {
            // Read again each time a TEXT_DATA sort is built, so a database switch changes the
            // prefix length without reopening the page.
            get
            {
                try
                {
                    return ConnectionStringSettings.DbConnInfo.IsUnicode;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Exception: {0}", ex.Message);
                    return true;
                }

            }
        }

        #endregion

        #region Help

        /// <summary>
        /// Launchs the help file in the specified topic
        /// </summary>
        /// <param name="topicId"></param>
        private void LaunchHelp(string topicId)
        {
            // A topic that parses as an integer is opened by topic id. Anything else is passed as
            // a keyword or URL.
            bool isInt = true;
            try
            {
                // Only whether parsing succeeds matters; the number itself is discarded. An empty
                // topic, or a value outside the Int32 range, also fails and takes the keyword
                // path.
                Convert.ToInt32(topicId);
            }
            catch
            {
                isInt = false;
            }
            if (isInt)
            {
                // Example: topic "1200" opens that topic id in the help file, while "intro" is
                // passed as a keyword.
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
            }
            else
            {
                Help.ShowHelp(this, helpFile, topicId);
            }
        }

        /// <summary>
        /// Loads the help topics.
        /// </summary>
        private void LoadHelpTopics()
        {
            // GlobalConfig supplies the data folder that holds the topics file and the home folder
            // that prefixes the help file path.
            GlobalConfig globalConfig = new GlobalConfig();

            // Help topics are read from an XML file in the data folder. A missing or invalid file
            // is logged, and the fields keep their previous values.
            string filename = globalConfig.DataFolder + "\\" + "toolcfg_helpTopics.xml";

            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                // XmlDocument.Load throws when the file is missing or is not valid XML, and the
                // catch then leaves every help field unchanged.
                xmlDoc.Load(filename);

                // A missing entry gives an empty string rather than an exception, because
                // GetHelpTopicValue returns "" when the node is absent.
                helpFile = globalConfig.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");
                topicId = GetHelpTopicValue(xmlDoc, "SqlBrowserTopicId");
                faqLink = GetHelpTopicValue(xmlDoc, "FaqLink");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Sets the values of the help file and its topic
        /// </summary>
        /// <param name="xmlDoc">XML document</param>
        /// <param name="name">help topic name</param>
        private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
        {
            // Looks for a direct child of the HelpTopics root element; for example, name FaqLink
            // selects /HelpTopics/FaqLink. Nested elements, or elements under a different root,
            // are not found.
            XmlNode node = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
            if (node != null)
            {
                return node.InnerText;
            }
            else
            {
                return "";
            }
        }

        #endregion

        #region IEventBrowser

        #region Event Handlers

        /// <summary>
        /// Runs each time the page is shown. It reloads the connection and updates backup
        /// availability, the header and the status bar, then starts a full refresh from the first
        /// page.
        /// </summary>
        public override void OnSelect()
        {
            // The connection string is read again from the shared settings, so a connection chosen
            // elsewhere while the page was hidden is used here.
            ConnectionString = ConnectionStringSettings.ConnectionString;
            // Backup is offered only when the main database is connected.
            DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);
            pluginSelected = true;

            // A refresh still running from before gets a wait cursor; OnData restores the default
            // cursor when that refresh delivers its page.
            if (backgroundWorkerRefreshData.IsBusy)
                Cursor = System.Windows.Forms.Cursors.WaitCursor;

            browserView.LoadDescriptionPosition();

            pageHeader.Title = BuildLogName(navQueries.SelectedNode);
            pageHeader.Description = BuildLogDescription(navQueries.SelectedNode);
            // #78599 - Page Header is wrong
            pageHeader.ImageMain = navQueries.SelectedNode != null && navQueries.SelectedNode.Parent == null ? Resources.EventLog32 : Resources.EventLogFilter32;

            // This status text has no event count. OnSetCount replaces it with the counted text
            // when the count arrives.
            Framework.SetStatusBar(string.Format(Resources.StatusBarTextNoEvt, ConnectionStringSettings.DatbaseName, navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : Name), -1, false);
            EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : module selected");

            // This refresh is dropped if an earlier one is still running, because RefreshData
            // starts the worker only when it is idle.
            RefreshData();
        }

        /// <summary>
        /// Stops the auto-refresh timer but keeps IsAutorefreshEnable, so the next action wrapped
        /// in EnableAutoRefresh starts the timer again.
        /// </summary>
        public override void OnLeave()
        {
            timerAutorefresh.Stop();
            seconds = -1;

            EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : module unselected");

            pluginSelected = false;
        }

        /// <summary>
        /// Saves the grid layout before the page closes. CancelAsync only raises the worker's
        /// cancellation flag and does not stop the running query.
        /// </summary>
        public override void OnClose()
        {
            browserView.SaveDescriptionPosition();
            browserView.SaveColumns();
            if (backgroundWorkerRefreshData.IsBusy)
                backgroundWorkerRefreshData.CancelAsync();
        }

        /// <summary>
        /// Handles requests from other modules. Method names are compared without regard to case,
        /// unknown methods are ignored, every exception is logged, and null is always returned.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            try
            {
                LANDETROLog.LogInfo("SQLServerEventsBrowser received '{0}' request.", method);

                // re-initialize connection settings for the module (this is needed because the Event Browser Plug-in can connect to 'ESM' 
                // then this plug-in needs to refresh the connection to asp)
                if (String.Compare(method, "refreshConnection", true) == 0)
                {
                    // The connection is reloaded only for the main or backup database. A custom
                    // connection selected through switch database is left as it is.
                    if (ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.MainDbId
                        || ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId)
                    {
                        // The argument tells RefreshConnection whether the backup database is the
                        // current connection.
                        ConnectionString = ConnectionStringSettings.RefreshConnection(ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId);

                        RefreshData();
                    }
                }
                else if (String.Compare(method, "refreshCustomLogs", true) == 0)
                {
                    RefreshFiltersTree();
                }
                else if (String.Compare(method, "fullRefresh", true) == 0)
                {
                    // Unlike refreshConnection, this reloads the connection whichever database is
                    // current, then rebuilds the tree, the colour filters and the grid display.
                    ConnectionString = ConnectionStringSettings.RefreshConnection(ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId);

                    RefreshFiltersTree();

                    LoadColorFilters();

                    browserView.RefreshList();
                }
                else if (String.Compare(method, "select", true) == 0 && list != null && list.Length > 0 && list[0].ToString().ToLower(CultureInfo.InvariantCulture) == "showsqlcriticalevents")
                {
                    // FindNode expands and collapses log nodes, loading their queries, while it
                    // searches for this id.
                    TreeNode node = FindNode(idCriticalEvents);

                    // Pumps messages until any running refresh finishes. Selecting the node starts
                    // a new refresh, and that refresh would be dropped while the worker is busy.
                    while (backgroundWorkerRefreshData.IsBusy)
                    {
                        UseWaitCursor = true;

                        Application.DoEvents();
                    }

                    UseWaitCursor = false;

                    // Selecting the node starts its refresh, and EnsureVisible expands the
                    // ancestors that FindNode collapsed.
                    navQueries.SelectedNode = node;
                    // FindNode returns null when the critical-events query is absent. In that case
                    // this line throws, and the catch below logs the exception.
                    navQueries.SelectedNode.EnsureVisible();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }

            return null;
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Called once from the Load handler, before the tree is built. The connection string and
        /// rights policy are therefore already set when the first log node is selected.
        /// </summary>
        private void Initialize()
        {
            // When the page is initialized in Page Editor, initialization is not required
            if (DesignMode) return;

            // The shared object "loginUserRightsPolicy" is cast to the rights policy that the
            // clear and backup checks use.
            userRights = (CommonUtils.UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");

            ConnectionString = ConnectionStringSettings.ConnectionString;

            // Gives the formatter the default field values of the SQL Server log type.
            dataFormat.DefaultValues = new FieldDefaultValues(LogType.SQLServer);
        }

        /// <summary>
        /// A request made while the worker is busy is dropped, not queued. The Stop button is still
        /// enabled.
        /// </summary>
        private void RefreshData(bool refreshCount)
        {
            navigationBar.EnableStopButton();

            LANDETROLog.LogInfo(">>");
            // GetTableInfo returns null when no node is selected or the root node's Tag is not a
            // LogTableInfo; nothing is started in that case.
            if (!backgroundWorkerRefreshData.IsBusy && GetTableInfo() != null)
            {
                // Controls are disabled before the command is built; OnData enables them again
                // when the page arrives.
                DisableForLoading(true);
                // BuildCommand reads the current navigation position, the sort column, the
                // selected node and the find lines, so all of these must be set before this call.
                BuildCommand();

                LANDETROLog.LogInfo("Starting refresh data thread...");

                // The flag travels as the worker argument, and DoWork passes it on to
                // RefreshDataThread.
                backgroundWorkerRefreshData.RunWorkerAsync(refreshCount);
            }
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Refreshes list of event logs / queries to displays
        /// </summary>
        private void RefreshData()
        {
            // A full refresh returns to the first position and recounts. Page moves call
            // RefreshData(false) and keep the current count.
            navigationBar.SetPosition(0);
            RefreshData(true);
        }

        /// <summary>
        /// Used for page moves: the command is rebuilt with the new position, while the row count
        /// and the header stay as they are.
        /// </summary>
        private void RefreshPageData()
        {
            RefreshData(false);
        }

        /// <summary>
        /// Runs on the worker thread. Every UI update goes through Invoke. The count query runs
        /// first, and the data query is skipped when the count is 0 or the count query failed.
        /// </summary>
        private void RefreshDataThread(bool refreshCount)
        {
            LANDETROLog.LogInfo(">> " + refreshCount.ToString());

            // Starts at 1 so that a page-only refresh, which does not recount, still loads data.
            int count = 1;
            DataTable data = null;
            IsQueryInExecution = true;
            if (refreshCount)
            {
                count = RefreshCount();
            }

            // A count of 0 skips the data query. RefreshCount also returns 0 when its query fails.
            if (count > 0)
            {
                try
                {
                    // GetData runs the CommandText that BuildCommand prepared on the UI thread
                    // before the worker started.
                    data = dataLayer.GetData();
                    LANDETROLog.LogInfo("Data received");
                    // Cleared only on success. After a failed query the flag stays set, and
                    // StopQuery will not wait for it.
                    IsQueryInExecution = false;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError(ex.Message);
                }
            }

            // On failure, or when there are no rows, the count is reset to 0 and the grid gets a
            // null table, so the previous page is cleared.
            if (data == null)
                BeginInvoke(new OnSetCountDelegate(OnSetCount), 0);

            // Both calls are posted with BeginInvoke, and the count from RefreshCount was posted
            // earlier, so the UI thread runs OnSetCount before OnData.
            BeginInvoke(new OnDataDelegate(OnData), data);

            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Runs on the worker thread and returns the counted rows. When the count query throws, it
        /// returns 0 and posts no count itself; RefreshDataThread then posts 0 instead.
        /// </summary>
        private int RefreshCount()
        {
            LANDETROLog.LogInfo(">>");
            int count = 0;

            try
            {
                count = dataLayer.GetCount();
                LANDETROLog.LogInfo("Count: " + count);

                // The count is shown on the UI thread before the data query starts. The header and
                // paging update while the page is still loading.
                // Posted: under Mono, Invoke from the refresh started while the page loads runs
                // at once on this thread, before OnSelect, and the count never reaches the status bar.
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
        /// Runs on the UI thread. It is the only place where the controls disabled by RefreshData
        /// are enabled again.
        /// </summary>
        private void OnData(DataTable data)
        {
            LANDETROLog.LogInfo(">>");
            // Colours are computed before the data is handed to the grid, so the grid's first
            // paint already uses the new cache.
            BuildColorsCache(data);

            browserView.Data = data;
            DisableForLoading(false);
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Example: a query node named Errors becomes the Filter resource text, a colon and then
        /// Errors. A log node keeps its own text.
        /// </summary>
        private string BuildLogName(TreeNode node)
        {
            // With no selected node, the page's own Name is used. Query nodes get the filter
            // prefix.
            string name = node != null ? node.Text : Name;
            if (node != null && node.Parent != null)
                name = string.Format("{0}: {1}", Resources.Filter, name);
            return name;
        }

        /// <summary>
        /// Returns database name, database connected and total events
        /// </summary>
        /// <returns></returns>
        private string BuildLogDescription(TreeNode node)
        {
            string description = "";
            try
            {
                // Log nodes describe the connected database, and query nodes show their filter's
                // description.
                if (node != null && node.Parent == null)
                {
                    // The main and backup databases are shown by name only. Other connections also
                    // show the server.
                    if (ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.MainDbId
                        || ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId)
                        description = string.Format(Resources.DatabaseInfoSimple, ConnectionStringSettings.DatbaseName);
                    else
                        description = string.Format(Resources.DatabaseInfo, ConnectionStringSettings.DbConnInfo.DbName, ConnectionStringSettings.DbConnInfo.Server);
                }
                else
                {
                    // Query nodes carry a Filter in Tag; a Tag of any other type leaves the
                    // description empty.
                    Filter filter = node.Tag as Filter;
                    if (filter != null)
                        description = filter.Description;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            return description;
        }

        /// <summary>
        /// Runs on the UI thread, posted from the worker. From one count, it updates the status
        /// bar, the header title and description, and the paging state.
        /// </summary>
        private void OnSetCount(int count)
        {
            LANDETROLog.LogInfo(">>");

            // A negative count is shown as 0.
            string number = FormatUtils.FormatNumber(count >= 0 ? count : 0);
            string logName = BuildLogName(navQueries.SelectedNode);

            if (pluginSelected)
                Framework.SetStatusBar(string.Format(Resources.StatusBarText, ConnectionStringSettings.DatbaseName, navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : Name, number), -1, false);

            // The title reports, in order: database not configured, connection failed, or the find
            // result count.
            if (ConnectionStringSettings.IsDatabaseConfigured)
            {
                if (dataLayer.ConnectionIsActive)
                {
                    // The first argument is the find-results text only while the find toolbar is
                    // visible and has applied lines; otherwise it is empty.
                    pageHeader.Title = String.Format(Resources.HeaderText, findToolbar.Visible && findToolbar.FilterLines != null ? Resources.FindResults : "", logName, number);
                }
                else
                {
                    pageHeader.Title = string.Format(Resources.DatabaseConnectionFailed, logName);
                }
            }
            else
            {
                pageHeader.Title = String.Format(Resources.DatabaseNotConfigured, logName);
            }

            pageHeader.Description = BuildLogDescription(navQueries.SelectedNode);

            // At least it doesn't crash when only nodes are displayed
            navigationBar.Count = count;
            // Position 0 means there are no rows to page through, and 1 means the first page.
            // OnSetCount runs before OnData, so the grid reaches this state before any rows
            // arrive.
            navigationBar.Position = (count > 0) ? 1 : 0;

            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Picks the ORDER BY text in this order: extended column, TEXT_DATA, column with an
        /// OrderByField, plain column, and the default when no column is sorted. Example: sorting
        /// TEXT_DATA ascending on a Unicode database gives SUBSTRING(field, 0, 4000) ASC, where
        /// field is the column's SQL field name.
        /// </summary>
        private string BuildSortColumn()
        {
            string sortColumn = defaultSortOrder;
            if (browserView.SortColumn != null)
            {
                if (browserView.SortColumn.IsExtended)
                {
                    sortColumn = string.Format(sortExtFieldString, browserView.SortColumn.SqlFieldName, browserView.SortColumn.Id, browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC");
                }
                else
                {
                    // The column id is compared without regard to case, so "text_data" also takes
                    // the prefix sort.
                    if (String.Compare(browserView.SortColumn.Id, "TEXT_DATA", true) == 0)
                    {
                        sortColumn = string.Format(UnicodeDatabase ?
                        sortTextFieldStringUnicode : sortTextFieldString,
                            browserView.SortColumn.SqlFieldName,
                            browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC");
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(browserView.SortColumn.OrderByField))
                            sortColumn = string.Format(sortFieldString, browserView.SortColumn.SqlFieldName, browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC");
                        else
                            sortColumn = string.Format(sortMoreFieldsString, browserView.SortColumn.SqlFieldName, browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC", browserView.SortColumn.OrderByField);
                    }
                }
            }

            return sortColumn;
        }

        /// <summary>
        /// Runs on the UI thread before the worker starts. GetTableInfo is not null here, because
        /// RefreshData checks it before calling.
        /// </summary>
        private void BuildCommand()
        {
            LogTableInfo logInfo = GetTableInfo();
            string tableName = logInfo.TableName;
            string sortColumn = BuildSortColumn();
            string fieldSel = "*";
            string filter = GetFilterSQL(logInfo);
            // The filter goes inside an N'...' literal in the EXEC text, so its single quotes are
            // doubled. CountCommand below runs the filter directly and takes the original,
            // undoubled string.
            string fixFilter = filter.Replace("'", "''");

            // The position and page size are read from the navigation bar at build time. Callers
            // must set the position before calling RefreshData, not after it.
            CommandText =
                string.Format(
                    "EXEC PAGING_CURSOR N'{0}', N'{1}', N'{2}', {3}, {4}, N'{5}', N'{6}'",
                    tableName, "ID", sortColumn, navigationBar.Position, navigationBar.PageSize, fieldSel, fixFilter);

            // Example: with table LOG_TABLE, the default sort, position 0, page size 1000 and no
            // filter, the paging command is EXEC PAGING_CURSOR N'LOG_TABLE', N'ID', N'date DESC,
            // time DESC', 0, 1000, N'*', N''. The count command is then SELECT COUNT(0) FROM
            // LOG_TABLE, with no WHERE clause.
            if (filter.Length == 0)
            {
                CountCommand = string.Format("SELECT COUNT(0) FROM {0}", tableName);
            }
            else
            {
                CountCommand = string.Format("SELECT COUNT(0) FROM {0} WHERE {1}", tableName, filter);
            }
        }

        /// <summary>
        /// ColorsCache is indexed by row position within the current page. It must be rebuilt
        /// whenever the page data or the colour filters change.
        /// </summary>
        private void BuildColorsCache(DataTable data)
        {
            LANDETROLog.LogInfo(">>");
            if (data != null)
            {
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    DataRow row = data.Rows[i];
                    dataFormat.ColorsCache[i] = dataFormat.TextColorMatch(row);
                }
            }
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// The first name seen for each field id is kept, and later duplicates are ignored.
        /// </summary>
        private Dictionary<string, string> LoadExtraFields()
        {
            Dictionary<string, string> fieldsNameById = new Dictionary<string, string>();

            // Uses its own DataLayer, built from an explicit SQL text and the page's connection
            // string, so the page's paging command is not touched.
            DataLayer layer = new DataLayer("SELECT FIELD_ID, FIELD_NAME FROM W3CELF_EXTRA_FIELDS", ConnectionString);
            DataTable tblExtraFields = layer.GetData();

            if (tblExtraFields != null)
            {
                for (int i = 0; i < tblExtraFields.Rows.Count; i++)
                {
                    DataRow rowExtraFields = tblExtraFields.Rows[i];
                    if (!fieldsNameById.ContainsKey((string)rowExtraFields["FIELD_ID"]))
                        fieldsNameById.Add(
                            (string)rowExtraFields["FIELD_ID"], (string)rowExtraFields["FIELD_NAME"]);
                }
            }

            return fieldsNameById;
        }

        /// <summary>
        /// If the setting is missing or not a number, the page size falls back to 1000.
        /// </summary>
        private int LoadPageSize()
        {
            // Example: a setting of "500" gives 500 rows per page, while "abc" or a missing
            // settings node throws and takes the fallback.
            try
            {
                return int.Parse(NSESMSettings.NSAdvancedSettings.NSEventBrowsers.O_EventBrowsers.PageSize);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
                return 1000;
            }

        }

        private bool LoadUnicodeDatabase()
        {
            try
            {
                return NSESMSettings.NSAdvancedSettings.NSDbMaintenance.O_DbMaintenance.UnicodeDatabase == "1";
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
                return true;
            }

        }

        #endregion

        #region Properties

        public string CommandText
        {
            get { return commandText; }
            set { commandText = value; }
        }

        public string CountCommand
        {
            get { return commandCount; }
            set { commandCount = value; }
        }

        /// <summary>
        /// Returns the fixed name EXTRA_FIELDS to every caller.
        /// </summary>
        public string FieldName
        {
            get { return "EXTRA_FIELDS"; }

        }

        /// <summary>
        /// The list may be changed only while no refresh is running.
        /// </summary>
        public bool CanBeModified
        {
            // Read by the controls that received this page as their ListUtils.
            get
            {
                return !backgroundWorkerRefreshData.IsBusy;
            }
        }

        #endregion

        #region Queries and Logs

        /// <summary>
        /// Rebuilds the log level of the tree from the stored log tables. Queries are not loaded
        /// here but on each log's first expand.
        /// </summary>
        private void RefreshFiltersTree()
        {
            try
            {
                // Clearing drops every loaded query node, so each log's queries are fetched again
                // on its next expand.
                navQueries.Nodes.Clear();

                List<LogTableInfo> logTables = DbStructureInfo.GetLogTablesInfo(LogType.SQLServer);
                for (int i = 0; i < logTables.Count; i++)
                {
                    LogTableInfo logTable = logTables[i];
                    // The "Dummy" child has a null Tag. It only makes the log node expandable, and
                    // ExpandNode replaces it with the real queries on first expand.
                    TreeNode node = AddFilterNode(navQueries.Nodes, logTable.DisplayString, 0, logTable);
                    node.Nodes.Add("Dummy");
                }

                // The first log becomes selected, or nothing is selected when no log table exists.
                navQueries.SelectedNode = navQueries.Nodes.Count > 0 ? navQueries.Nodes[0] : null;

                // The queries panel is resized for the new set of nodes.
                ResizeQueriesTree();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Loads queries recursively. Top-level queries are looked up by log and parent, and nested
        /// ones by parent id alone.
        /// </summary>
        private void LoadFilterByParent(TreeNode parentTreeNode, Guid parentID, bool topLevelFilters)
        {
            try
            {
                List<Filter> queries;

                if (topLevelFilters)
                {
                    queries = FiltersSettings.GetTLQueries(LogType.SQLServer, parentID);
                }
                else
                {
                    queries = FiltersSettings.GetQueriesByParent(parentID);
                }

                for (int i = 0; i < queries.Count; i++)
                {
                    Filter filter = queries[i];
                    // Query nodes use image 1 and show their description as the tooltip;
                    // AddFilterNode places them by Index.
                    TreeNode node = AddFilterNode(parentTreeNode.Nodes, filter.Name, filter.Description, 1, filter);
                    LoadFilterByParent(node, filter.Id, false);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Copies the stored colour filters into the grid's collection, then hands that collection
        /// to the formatter.
        /// </summary>
        private void LoadColorFilters()
        {
            try
            {
                List<Filter> colorFilters = FiltersSettings.GetColorFilters(LogType.SQLServer);

                browserView.ColorFilters.Clear();
                foreach (Filter filter in colorFilters)
                {
                    browserView.ColorFilters.Add(filter);
                }

                dataFormat.ColorFilters = browserView.ColorFilters;

            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }


        /// <summary>
        /// The caption doubles as the tooltip. This overload is used for log nodes and for newly
        /// created queries.
        /// </summary>
        private TreeNode AddFilterNode(TreeNodeCollection nodes, string caption, int imageIdx, object tag)
        {
            return AddFilterNode(nodes, caption, caption, imageIdx, tag);
        }

        /// <summary>
        /// Log nodes keep their load order. A query node is inserted after every sibling whose
        /// Index is lower, so siblings stay sorted by Index. Example: with siblings at Index 1, 3
        /// and 5, a new query with Index 4 goes to position 2.
        /// </summary>
        private TreeNode AddFilterNode(TreeNodeCollection nodes, string caption, string toolTip, int imageIdx, object tag)
        {
            TreeNode node = new TreeNode(caption);
            node.ToolTipText = toolTip;
            node.Tag = tag;

            node.ImageIndex = imageIdx;
            node.SelectedImageIndex = imageIdx;

            Filter newFilter = null;
            Filter currentFilter = null;

            // Log nodes are appended, keeping the order in which the log tables were listed.
            if (tag is LogTableInfo)
                nodes.Add(node);
            else
            {
                int index = 0;
                if (nodes.Count == 0)
                    nodes.Add(node);
                else
                {
                    newFilter = (Filter)tag;
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        // Every existing sibling is treated as a Filter. Ties go first: with
                        // siblings at Index 1, 3 and 3, a new query with Index 3 counts only the
                        // 1, so it is inserted at position 1, before both.
                        currentFilter = (Filter)nodes[i].Tag;
                        if (currentFilter.Index < newFilter.Index)
                            index++;
                    }

                    // When every sibling has a lower Index, index equals the count, and the node
                    // is appended.
                    if (index < nodes.Count)
                        nodes.Insert(index, node);
                    else
                        nodes.Add(node);


                }
            }

            // Resizing runs for each added node, including every node added while a subtree loads.
            ResizeQueriesTree();

            return node;
        }

        /// <summary>
        /// Removes only the tree node; DeleteQuery deletes the stored query first.
        /// </summary>
        private void RemoveFilterNode(TreeNode node)
        {
            node.Parent.Nodes.Remove(node);
        }


        /// <summary>
        /// Example: a navigation control 800 high, with a placeholder of 100 and panels of 120, 150
        /// and 60, leaves 800 - 100 - 120 - 150 - 60 - 10 = 360 for the queries tree.
        /// </summary>
        private void ResizeQueriesTree()
        {
            int location = navigationControl.Height - panelPlaceHolder.Height
                - navActions.Height - navCommonTasks.Height - navHelp.Height - 10;

            navQueries.AutoResize(150, location);
        }

        /// <summary>
        /// Returns false for every node, so the formatter, grid, find toolbar and query builder
        /// always receive false.
        /// </summary>
        private bool HasExtendedGroup(TreeNode node)
        {
            return false;
        }

        /// <summary>
        /// Counts parent links up to the root: a log is 0 and its direct queries are 1.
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
        /// Expands each log node while searching. Expanding loads its queries on demand through
        /// BeforeExpand. Each root is collapsed again after its search, including the one that
        /// holds the match; selecting the match later brings it into view.
        /// </summary>
        private TreeNode FindNode(Guid id)
        {
            TreeNode treeNode = null;
            for (int i = 0; i < navQueries.Nodes.Count; i++)
            {
                treeNode = SearchNode(navQueries.Nodes[i], id);

                navQueries.Nodes[i].Collapse();
                if (treeNode != null)
                {
                    break;
                }
            }
            return treeNode;
        }


        /// <summary>
        /// Searches the descendants of node depth-first. The node itself is never compared; only
        /// its children and the nodes below them are.
        /// </summary>
        private TreeNode SearchNode(TreeNode node, Guid id)
        {
            Filter filter = null;
            TreeNode returnedNode = null;
            node.Expand();

            foreach (TreeNode childNode in node.Nodes)
            {
                if (childNode.Tag is Filter)
                {
                    filter = (Filter)childNode.Tag;
                }

                // filter keeps its value from the previous child when a child's Tag is not a
                // Filter. Only Filter children are expected below a log node.
                if (filter != null && filter.Id == id)
                {
                    returnedNode = childNode;
                    break;
                }
                else
                    if (childNode.Nodes.Count > 0)
                    {
                        // A match at a deeper level also ends the loop at this level.
                        returnedNode = SearchNode(childNode, id);
                        if (returnedNode != null)
                        {
                            break;
                        }
                    }
            }
            return returnedNode;
        }

        #endregion

        #region Filters

        /// <summary>
        /// Gets tableInfo from the root parent treenode
        /// </summary>
        /// <returns></returns>
        private LogTableInfo GetTableInfo()
        {
            // Climbs to the root because only log nodes carry the table info. Returns null when
            // nothing is selected.
            if (navQueries.SelectedNode != null)
            {
                TreeNode node = navQueries.SelectedNode;
                while (node.Parent != null)
                    node = node.Parent;

                if (node.Tag != null && node.Tag is LogTableInfo)
                {
                    return (LogTableInfo)node.Tag;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns "" when no node is selected, and BuildCommand then counts without a WHERE
        /// clause. The lines from GetSelectedNodeFilterLines are clones, so adding brackets to them
        /// here does not change the stored queries, while the find lines are added as they are.
        /// </summary>
        private string GetFilterSQL(LogTableInfo tableInfo)
        {
            if (navQueries.SelectedNode != null)
            {
                List<FilterLine> filterLines = GetSelectedNodeFilterLines();

                if (findToolbar.Visible && findToolbar.FilterLines != null)
                {
                    // Wraps the whole query in one more pair of brackets before the find lines are
                    // appended. Without this, the find lines could bind to only part of the query.
                    // With no query lines, the find lines are used alone.
                    if (filterLines.Count > 0)
                    {
                        // Example: query lines a and b arrive as (a b) and become ((a b)) here;
                        // find line c then follows, giving ((a b)) c.
                        filterLines[0].OpenBracketsCount += 1;
                        filterLines[filterLines.Count - 1].ClosedBracketsCount += 1;
                    }
                    for (int i = 0; i < findToolbar.FilterLines.Count; i++)
                    {
                        filterLines.Add(findToolbar.FilterLines[i]);
                    }
                }

                // FiltersUtils turns the combined lines, with their bracket counts and link
                // operators, into one WHERE text.
                string sql = FiltersUtils.ConvertFilterLinesToSQL(filterLines);

                return sql;
            }
            return "";
        }


        private List<FilterLine> GetSelectedNodeAndFindFitlerLines()
        {
            int level;
            List<FilterLine> list = null;
            list = GetSelectedNodeFilterLines(true, out level);

            if (findToolbar.Visible && findToolbar.FilterLines != null)
            {
                // Same wrapping as in GetFilterSQL. Clear, backup and the status title must use
                // exactly the same rows that the grid shows.
                if (list.Count > 0)
                {
                    list[0].OpenBracketsCount += 1;
                    list[list.Count - 1].ClosedBracketsCount += 1;
                }
                for (int i = 0; i < findToolbar.FilterLines.Count; i++)
                {
                    list.Add(findToolbar.FilterLines[i]);
                }
            }


            return list;
        }

        /// <summary>
        /// Both short overloads wrap every query block; only the bool overload can leave the
        /// selected block unwrapped.
        /// </summary>
        private List<FilterLine> GetSelectedNodeFilterLines()
        {
            int level;
            return GetSelectedNodeFilterLines(true, out level);
        }

        private List<FilterLine> GetSelectedNodeFilterLines(out int level)
        {
            return GetSelectedNodeFilterLines(true, out level);
        }

        private List<FilterLine> GetSelectedNodeFilterLines(bool addParenthesis)
        {
            int level;
            return GetSelectedNodeFilterLines(addParenthesis, out level);
        }

        /// <summary>
        /// Walks from the selected query up to its log node and prepends each ancestor's lines, so
        /// the outermost query's lines come first. Each query's block is wrapped in its own
        /// brackets. The last line of a block gets LineLinkOperator NONE, because its link to the
        /// next block is supplied elsewhere. With addParenthesis false, only the selected node's
        /// own block (level 0) is left unwrapped; its ancestors are still wrapped. A log node
        /// itself adds no lines, and selecting one gives an empty list.
        /// </summary>
        private List<FilterLine> GetSelectedNodeFilterLines(bool addParenthesis, out int level)
        {
            level = 0;
            List<FilterLine> list = new List<FilterLine>();

            TreeNode node = navQueries.SelectedNode;
            // Worked example: the selected query Q2 has lines x and y, and its parent Q1 has line
            // z. At level 0, y gets a closing bracket and link NONE and x an opening one, giving
            // (x y). At level 1, z is both first and last, so it gets both brackets, and inserting
            // at 0 gives (z) (x y). A null selection throws on the first Parent read.
            while (node.Parent != null)
            {
                if (node.Tag != null && node.Tag is Filter)
                {
                    Filter filter = node.Tag as Filter;

                    for (int i = filter.Lines.Count - 1; i >= 0; i--)
                    {
                        // Lines are cloned so that bracket counts added here never change the
                        // Filter kept in the node's Tag.
                        FilterLine line = FiltersUtils.CloneFilterLine(filter.Lines.Lines[i]);
                        if (i == filter.Lines.Count - 1)
                        {
                            // The condition is the same as addParenthesis or level > 0.
                            if (addParenthesis || (!addParenthesis && level > 0))
                            {
                                line.ClosedBracketsCount += 1;
                                line.LineLinkOperator = LineLinkOperator.NONE;
                            }
                        }

                        if (i == 0)
                        {
                            if (addParenthesis || (!addParenthesis && level > 0))
                            {
                                line.OpenBracketsCount += 1;
                            }
                        }

                        // Inserting at 0 while walking each block backwards keeps a block's lines
                        // in their stored order.
                        list.Insert(0, line);
                    }

                }

                node = node.Parent;
                level++;
            }

            return list;
        }

        #endregion

        #region Event Browser Utilities

        /// <summary>
        /// Enable / Disable all controls
        /// </summary>
        /// <param name="disable">Disable / Enable controls</param>
        private void DisableForLoading(bool disable)
        {
            bool value = !disable;

            // The navigation bar, tree, both action panels and find toolbar are switched together;
            // the help panel stays usable.
            navigationBar.IsEnabled = value;
            navQueries.Enabled = value;
            navActions.Enabled = value;
            navCommonTasks.Enabled = value;
            findToolbar.Enabled = value;

            // Focus returns to the tree only when the controls are enabled again.
            if (value) navQueries.Focus();
            Cursor = disable ? System.Windows.Forms.Cursors.WaitCursor : System.Windows.Forms.Cursors.Default;
        }
        /// <summary>
        /// Enable / Disable filter dependent options
        /// </summary>
        /// <param name="disable">Disable / Enable filter dependent options</param>
        private void DisableForFilter(bool disable)
        {
            bool value = !disable;
            // Log nodes disable edit and delete, and query nodes enable them.
            lblEditQuery.Enabled = value;
            lblDeleteQuery.Enabled = value;

            // Nesting is limited to allowedLevels. A node at level 3 or deeper cannot have queries
            // created under it.
            int nodeLevel = GetNodeLevel(navQueries.SelectedNode);
            // Example: a log at 0, a query at 1 and a nested query at 2 all allow creation. Only
            // the action link and the query menu's item follow this rule; the log menu's create
            // item is left as it is.
            lblCreateQuery.Enabled = (nodeLevel < allowedLevels);
            createQueryToolStripMenuItem1.Enabled = (nodeLevel < allowedLevels);
        }

        /// <summary>
        /// Enable / Disable backup option
        /// </summary>
        /// <param name="disable"></param>
        private void DisableForBackup(bool disable)
        {
            bool value = !disable;

            // The action link and both menus' backup items share one state; ClearEvents reads the
            // link's state to choose its dialog.
            lblBackupEvents.Enabled = value;
            backupEventsToolStripMenuItem.Enabled = value;
            backupEventsToolStripMenuItem1.Enabled = value;
        }


        #endregion

        #region Action Handlers

        /// <summary>
        /// Interchanges two queries in treeview nodes and the database
        /// </summary>
        /// <param name="filter1">First query</param>
        /// <param name="filter2">Second query</param>
        private void IntechangeQuerys(Filter filter1, Filter filter2)
        {
            // Swaps the stored Index values and saves both filters, so the order stays the same
            // after a reload, which sorts by Index.
            int idx0 = filter1.Index;
            filter1.Index = filter2.Index;
            filter2.Index = idx0;

            FiltersUtils.UpdateQuery(filter1);
            FiltersUtils.UpdateQuery(filter2);

            EventsManagerAudit.Audit.LogInfo(Resources.AuditLocationChangedQuery, idx0, filter1.Index, Resources.AuditType);
            EventsManagerAudit.Audit.LogInfoDB(DbStructure.LogType.SQLServer, string.Format(Resources.AuditLocationChangedQuery, idx0, filter1.Index, Resources.AuditType));
        }
        /// <summary>
        /// Interchanges two logs in treeview nodes and the database
        /// </summary>
        /// <param name="log1">First log</param>
        /// <param name="log2">Second log</param>
        private void IntechangeLogs(LogTableInfo log1, LogTableInfo log2)
        {
            // The same swap as for queries, stored through DbStructureInfo, which holds the saved
            // log order.
            int idx0 = log1.Index;
            log1.Index = log2.Index;
            log2.Index = idx0;

            DbStructureInfo.UpdateLogTableInfo(log1);
            DbStructureInfo.UpdateLogTableInfo(log2);

            EventsManagerAudit.Audit.LogInfo(Resources.AuditLocationChangedLog, idx0, log1.Index, Resources.AuditType);
            EventsManagerAudit.Audit.LogInfoDB(DbStructure.LogType.SQLServer, string.Format(Resources.AuditLocationChangedLog, idx0, log1.Index, Resources.AuditType));
        }
        /// <summary>
        /// Interchange two tree nodes
        /// </summary>
        /// <param name="node1"></param>
        /// <param name="node2"></param>
        private void InterchangeTreeNodes(TreeNode node1, TreeNode node2)
        {
            // The index is read before node2 is removed. node2 then takes node1's old slot, which
            // swaps the two adjacent nodes.
            int nodeIdx = node1.Index;
            node2.Remove();

            if (node1.Parent != null)
            {
                node1.Parent.Nodes.Insert(nodeIdx, node2);
            }
            else
            {
                navQueries.Nodes.Insert(nodeIdx, node2);
            }
        }

        /// <summary>
        /// Switches the search panel on or off.
        /// </summary>
        private void CustomizeView()
        {
            EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : Customize View clicked");
            browserView.ShowCustomizeView = !browserView.ShowCustomizeView;
        }


        /// <summary>
        /// Switches the find panel on or off.
        /// </summary>
        private void FindEvents()
        {
            // Find is toggled only while no refresh is running, so the filter cannot change
            // mid-query.
            if (!backgroundWorkerRefreshData.IsBusy)
            {
                // A second request while the toolbar is open closes it instead.
                if (findToolbar.Visible)
                {
                    CloseFindToolbar(true);
                    return;
                }

                EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : Find events clicked");

                // Showing the toolbar starts no query; the grid changes only when the toolbar
                // raises Find.
                findToolbar.Show();
                findToolbar.Focus();
            }
        }

        /// <summary>
        /// Clears the events.
        /// </summary>
        /// <param name="filterLines">Lines of the filter the events will be cleared.</param>
        private void ClearEvents(List<FilterLine> filterLines)
        {
            LogTableInfo tableInfo = GetTableInfo();
            // The job targets the current connection's database, the selected log's table id and
            // the given lines, which include any applied find lines.
            selmcrmi.ImportExportSettings.ImpExpJob job = ImportExportSettings.CreateClearJob(ConnectionStringSettings.DbConnInfo, LogType.SQLServer, tableInfo.Id, filterLines);

            EnterpriseMaintenance.DRunJob runJobForm = new EnterpriseMaintenance.DRunJob(job);
            runJobForm.ShowDialog(this);

            EventsManagerAudit.Audit.LogInfo(Resources.AuditClearEvents, navQueries.SelectedNode.Text, Resources.AuditType);
            EventsManagerAudit.Audit.LogInfoDB(DbStructure.LogType.Syslog, string.Format(Resources.AuditClearEvents, navQueries.SelectedNode.Text, Resources.AuditType));

            RefreshData();
        }

        /// <summary>
        /// Clears the events after prompting for confirmation or backuping.
        /// </summary>
        private void ClearEvents()
        {
            // The backup link is enabled only on the main database. There the dialog offers clear,
            // or backup then clear. On other databases a plain confirmation is shown, followed by
            // a rights check.
            if (lblBackupEvents.Enabled)
            {
                DialogClearEvents dlgClearEvents = new DialogClearEvents();

                // All three of the low permission bits must be set for the policy to allow
                // clearing or backup. Otherwise the dialog opens read-only, and OK does nothing.
                dlgClearEvents.IsReadOnly = !((userRights.GetRightPolicy("EventsBrowser.SQLServer") & 7) == 7);

                // A read-only dialog can still return OK, so the read-only flag is checked again
                // here.
                if (dlgClearEvents.ShowDialog() == DialogResult.OK && !dlgClearEvents.IsReadOnly)
                {
                    // Clear
                    if (dlgClearEvents.Result == DialogClearEvents.Action.Clear)
                    {
                        EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : Clear events");
                        ClearEvents(GetSelectedNodeAndFindFitlerLines());
                    }
                    // Backup and Clear
                    else
                    {
                        EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : Clear and backup events");
                        // Zero for olderThan means all events are included in the backup.
                        BackupEvents(GetSelectedNodeAndFindFitlerLines(), 0);
                    }
                }
            }
            else if (MsgBox.Show(this, Resources.ConfirmClearAllEvents, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Rights are checked only after the user confirms, and a missing right shows a
                // message instead of clearing.
                if (CanClearEvents())
                {
                    EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : Clear all events");
                    ClearEvents(GetSelectedNodeAndFindFitlerLines());
                }
            }
        }

        /// <summary>
        /// Backups the events.
        /// </summary>
        /// <param name="filterLines">Lines of the filter the events will be cleared.</param>
        /// <param name="olderThan">The number of days that the events are older than. Zero backups all events.</param>
        private void BackupEvents(List<FilterLine> filterLines, int olderThan)
        {
            LogTableInfo tableInfo = GetTableInfo();
            selmcrmi.ImportExportSettings.ImpExpJob job = ImportExportSettings.CreateBackupJob(ConnectionStringSettings.DbConnInfo, olderThan, LogType.SQLServer, tableInfo.Id, filterLines);
            EnterpriseMaintenance.DRunJob runJobForm = new EnterpriseMaintenance.DRunJob(job);

            runJobForm.ShowDialog(this);

            // The audit text includes the age only when a day limit was given.
            if (olderThan == 0)
            {
                EventsManagerAudit.Audit.LogInfo(Resources.AuditBackupEvents, navQueries.SelectedNode.Text, Resources.AuditType);
                EventsManagerAudit.Audit.LogInfoDB(DbStructure.LogType.SQLServer, string.Format(Resources.AuditBackupEvents, navQueries.SelectedNode.Text, Resources.AuditType));
            }
            else
            {
                EventsManagerAudit.Audit.LogInfo(Resources.AuditBackupEventsEx, olderThan, navQueries.SelectedNode.Text, Resources.AuditType);
                EventsManagerAudit.Audit.LogInfoDB(DbStructure.LogType.SQLServer, string.Format(Resources.AuditBackupEventsEx, olderThan, navQueries.SelectedNode.Text, Resources.AuditType));
            }
            // The list is reloaded from the first page once the backup dialog closes.
            RefreshData();
        }

        /// <summary>
        /// Backups the events prompting for options.
        /// </summary>
        private void BackupEvents()
        {
            DialogBackupEvents dlgBackupEvents = new DialogBackupEvents();

            // Uses the same rights mask as clearing; without it the dialog opens read-only, and OK
            // is ignored.
            dlgBackupEvents.IsReadOnly = !((userRights.GetRightPolicy("EventsBrowser.SQLServer") & 7) == 7);

            if (dlgBackupEvents.ShowDialog() == DialogResult.OK && !dlgBackupEvents.IsReadOnly)
            {
                EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : Backup events");
                BackupEvents(GetSelectedNodeAndFindFitlerLines(), dlgBackupEvents.OlderThan);
            }

        }

        /// <summary>
        /// Opens the query creator to get a new query.
        /// </summary>
        private void CreateQuery()
        {
            try
            {
                int nodeLevel;
                // The builder receives the selected node's combined lines, wrapped in brackets, as
                // the context for the new query.
                List<FilterLine> filterList = GetSelectedNodeFilterLines(out nodeLevel);
                DialogQueryBuilder queryBuilder = new DialogQueryBuilder(LogType.SQLServer, HasExtendedGroup(navQueries.SelectedNode), GetFilterParentId(navQueries.SelectedNode));
                queryBuilder.Apply += new DialogQueryBuilder.ApplyEventHandler(OnQueryApply);
                // A new query is marked by an empty Guid. OnQueryApply uses that to choose between
                // add and update.
                queryBuilder.Filter = new Filter();
                queryBuilder.Filter.Id = Guid.Empty;
                // The new query's parent is the selected log's or query's id, the same id that
                // GetFilterParentId gives for that node.
                queryBuilder.Filter.ParentId = navQueries.SelectedNode.Tag is LogTableInfo
                                               ? ((LogTableInfo) navQueries.SelectedNode.Tag).Id
                                               : ((Filter) navQueries.SelectedNode.Tag).Id;
                queryBuilder.Filter.IsViewer = true;
                queryBuilder.FilterList = filterList;
                queryBuilder.StringField = dataFormat;
                // The builder is modal, so the calling handler's EnableAutoRefresh runs only after
                // the builder closes.
                queryBuilder.ShowDialog();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Opens the query creator to edit the current selected query
        /// </summary>
        private void EditQuery()
        {
            try
            {
                // Without the outer brackets, the builder receives the selected query's own lines
                // and the brackets around its parents.
                List<FilterLine> filterList = GetSelectedNodeFilterLines(false);
                // The parent id passed to the builder is the parent node's id, one level above the
                // edited query.
                DialogQueryBuilder queryBuilder = new DialogQueryBuilder(LogType.SQLServer, HasExtendedGroup(navQueries.SelectedNode), GetFilterParentId(navQueries.SelectedNode.Parent));
                queryBuilder.Apply += new DialogQueryBuilder.ApplyEventHandler(OnQueryApply);
                // The builder gets the Filter object held in the node's Tag.
                queryBuilder.Filter = (Filter)navQueries.SelectedNode.Tag;
                queryBuilder.FilterList = filterList;
                queryBuilder.StringField = dataFormat;
                queryBuilder.ShowDialog();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Delete the current selected query
        /// </summary>
        private void DeleteQuery()
        {
            try
            {
                // Button2 makes No the default answer.
                DialogResult clickButton = MsgBox.Show(Resources.DeleteFilterConfirmation,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (clickButton == DialogResult.Yes)
                {
                    Filter filter = (Filter)navQueries.SelectedNode.Tag;
                    // The name is read before deletion, so the audit entries can still name the
                    // query.
                    string name = filter.Name;
                    FiltersUtils.DeleteQuery(filter);
                    // TreeNode removal takes the node's child nodes with it.
                    RemoveFilterNode(navQueries.SelectedNode);
                    EventsManagerAudit.Audit.LogInfo(Resources.AuditDeleteQuery, name, Resources.AuditType);
                    EventsManagerAudit.Audit.LogInfoDB(DbStructure.LogType.Syslog, string.Format(Resources.AuditDeleteQuery, name, Resources.AuditType));
                    EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : Delete query", name);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Shows the rename dialog for the selected queries tree node
        /// </summary>
        private void RenameQuery()
        {
            // BeginEdit opens in-place editing. BeforeLabelEdit blocks log nodes, and
            // AfterLabelEdit checks and saves the new name.
            navQueries.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Switch database connection.
        /// </summary>
        private void SwitchDatabase()
		{
			LANDETROLog.LogInfo(">>");
            DialogSwitchDatabase dlgSwitch = new DialogSwitchDatabase();
            // After a switch the dialog raises RefreshConnection, handled by
            // dlgSwitch_RefreshConnection, which reloads the connection and the list.
            dlgSwitch.RefreshConnection += new DialogSwitchDatabase.RefreshConnectionDelegate(dlgSwitch_RefreshConnection);
            dlgSwitch.ListUtils = this;

            dlgSwitch.ShowDialog();
			LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Opens the help file
        /// </summary>
        private void OpenHelp()
        {
            try
            {
                // Help topics are loaded on first use only.
                if (string.IsNullOrEmpty(helpFile))
                    LoadHelpTopics();

                // Any failure while opening help is swallowed without logging, so nothing visible
                // happens.
                LaunchHelp(topicId);
            }
            catch
            {
                // There was a problema with the help
            }
        }

        /// <summary>
        /// Interchange order of the filter with previous filter
        /// </summary>
        private void MoveQueryUp()
        {
            // Only a query node with an earlier sibling moves. The stored order is changed before
            // the tree.
            if (navQueries.SelectedNode.Parent != null && navQueries.SelectedNode.PrevNode != null)
            {
                IntechangeQuerys((Filter)navQueries.SelectedNode.Tag, (Filter)navQueries.SelectedNode.PrevNode.Tag);
                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.PrevNode);
            }
        }

        /// <summary>
        /// Interchange order of the filter with next filter
        /// </summary>
        private void MoveQueryDown()
        {
            if (navQueries.SelectedNode.Parent != null && navQueries.SelectedNode.NextNode != null)
            {
                IntechangeQuerys((Filter)navQueries.SelectedNode.Tag, (Filter)navQueries.SelectedNode.NextNode.Tag);
                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.NextNode);
            }
        }

        /// <summary>
        /// Interchange order of the log with previous log
        /// </summary>
        private void MoveLogUp()
        {
            // Only a top-level log node with an earlier sibling moves.
            if (navQueries.SelectedNode.Parent == null && navQueries.SelectedNode.PrevNode != null)
            {
                IntechangeLogs((LogTableInfo)navQueries.SelectedNode.Tag, (LogTableInfo)navQueries.SelectedNode.PrevNode.Tag);
                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.PrevNode);
            }
        }

        /// <summary>
        /// Interchange order of the log with next log
        /// </summary>
        private void MoveLogDown()
        {
            if (navQueries.SelectedNode.Parent == null && navQueries.SelectedNode.NextNode != null)
            {
                IntechangeLogs((LogTableInfo)navQueries.SelectedNode.Tag, (LogTableInfo)navQueries.SelectedNode.NextNode.Tag);
                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.NextNode);
            }
        }

        /// <summary>
        /// Loads the filters of the selected log.
        /// </summary>
        /// <param name="node">The node being expanded.</param>
        private void ExpandNode(TreeNode node)
        {
            try
            {
                // Queries are loaded only on the first expand, which is recognised by the lone
                // Tag-less placeholder. Later expands keep the nodes already loaded.
                if (node.Parent == null && node.Nodes.Count == 1 && node.Nodes[0].Tag == null)
                {
                    node.Nodes.Clear();

                    // A root whose Tag is not a LogTableInfo only loses its placeholder.
                    if (node.Tag != null && node.Tag is LogTableInfo)
                    {
                        LogTableInfo logInfo = node.Tag as LogTableInfo;
                        LoadFilterByParent(node, logInfo.Id, true);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Inserts the new query into DB and Tree nodes.
        /// </summary>
        private void AddNewQuery(Filter query)
        {
            try
            {
                // The log node's queries must be loaded before the new query is added. Otherwise
                // the placeholder check in ExpandNode would fail and the tree would hold only the
                // new query.
                ExpandNode(navQueries.SelectedNode);
                // The last argument tells FiltersUtils whether the new query sits directly under a
                // log.
                FiltersUtils.AddNewQuery(query, LogType.SQLServer, navQueries.SelectedNode.Tag is LogTableInfo);

                // The node goes under the selected node, placed by the query's Index.
                TreeNode newNode = AddFilterNode(navQueries.SelectedNode.Nodes, query.Name, 1, query);

                navQueries.SelectedNode = newNode;
                EventsManagerAudit.Audit.LogInfo(Resources.AuditCreateQuery, query.Name, Resources.AuditType);
                EventsManagerAudit.Audit.LogInfoDB(DbStructure.LogType.W3C, string.Format(Resources.AuditCreateQuery, query.Name, Resources.AuditType));
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Updates the query into DB and Tree node
        /// </summary>
        private void UpdateQuery(Filter query)
        {
            try
            {
                FiltersUtils.UpdateQuery(query);
                navQueries.SelectedNode.Text = query.Name;
                EventsManagerAudit.Audit.LogInfo(Resources.AuditUpdateQuery, query.Name, Resources.AuditType);
                EventsManagerAudit.Audit.LogInfoDB(DbStructure.LogType.SQLServer, string.Format(Resources.AuditUpdateQuery, query.Name, Resources.AuditType));
                // The list is reloaded from the first page, because the edited lines may match
                // different rows.
                RefreshData();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Adds a new query or updates an existing one when the query builder apply the query
        /// </summary>
        /// <param name="query">The filter applied.</param>
        private void OnQueryApply(Filter query)
        {
            // An empty Id means the query has not been saved yet.
            if (query.Id == Guid.Empty)
            {
                AddNewQuery(query);
                EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : Add query", query.Name);
            }
            else
            {
                UpdateQuery(query);
                EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : Edit query", query.Name);
            }
        }

        /// <summary>
        /// Close de toolbar and refresh list if it's open
        /// </summary>
        /// <param name="refresh">Indicates if the reload is necessary</param>
        private void CloseFindToolbar(bool refresh)
        {
            LANDETROLog.LogInfo(">>");
            findToolbar.Hide();

            // Reloads only when a find was actually applied. Closing an unused toolbar starts no
            // query.
            if (findToolbar.FilterLines != null)
            {
                findToolbar.FilterLines = null;    //reset filter data
                // AfterSelect passes false because it starts its own refresh right after this
                // call.
                if (refresh) RefreshData();
            }

            navQueries.Focus();

            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// This method returns the parentId of the queries list
        /// </summary>
        /// <param name="node">Treenode</param>
        /// <returns>Guid</returns>
        private Guid GetFilterParentId(TreeNode node)
        {
            // Tag must be a LogTableInfo or a Filter; any other Tag makes the cast throw.
            if (node.Tag is LogTableInfo)
            {
                return ((LogTableInfo)node.Tag).Id;
            }
            else
            {
                return ((Filter)node.Tag).Id;
            }
        }

        private bool CanClearEvents()
        {
            // Example: a policy of 15 gives 15 & 7 = 7 and passes, while a policy of 5 gives 5 and
            // is refused with a message.
            if ((userRights.GetRightPolicy("EventsBrowser.SQLServer") & 7) != 7)
            {
                MsgBox.Show(Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else
            {
                return true;
            }
        }

        private void StopQuery()
        {
            // Waits until the worker has either finished or reached the point where a command is
            // running. Only a command that is running can be cancelled through the data layer.
            while (!IsQueryInExecution && backgroundWorkerRefreshData.IsBusy)
            {
                Application.DoEvents();
            }

            LANDETROLog.LogInfo("Try to stop the query");

            // If the worker finished during the wait, there is nothing left to cancel.
            if (backgroundWorkerRefreshData.IsBusy)
            {
                backgroundWorkerRefreshData.CancelAsync();
                // CancelAsync only sets a flag, and RefreshDataThread never checks it. The running
                // command is actually stopped by the data layer cancel below.
                if (backgroundWorkerRefreshData.CancellationPending)
                {
                    LANDETROLog.LogInfo("Send stop query command >> ");
                    this.dataLayer.CancelCommand();
                    LANDETROLog.LogInfo("<<");
                }
            }
        }

        private void DisableAutoRefresh()
        {
            // Stops only the timer; IsAutorefreshEnable stays set, so EnableAutoRefresh can
            // restart it.
            if (IsAutorefreshEnable)
                timerAutorefresh.Stop();
        }


        /// <summary>
        /// Blocks, while pumping messages, until the refresh started by the action finishes. Only
        /// then does the timer restart, and only if auto-refresh is on.
        /// </summary>
        private void EnableAutoRefresh()
        {
            while (backgroundWorkerRefreshData.IsBusy) Application.DoEvents();

            if (this.IsAutorefreshEnable)
                timerAutorefresh.Start();
        }

        /// <summary>
        /// Only visible columns are exported. currentSelectedColumns is set by the ColumnsChanged
        /// event.
        /// </summary>
        private List<SelectedFieldExportQuery> GetSelectedColumn()
        {
            SelectedFieldExportQuery selectedField = null;
            List<SelectedFieldExportQuery> selectedFieldQueries = new List<SelectedFieldExportQuery>();

            // Columns keep the grid's order, and hidden columns are skipped.
            foreach (ColumnHeaderItem field in currentSelectedColumns)
            {
                if (field.Visible)
                {
                    selectedField = new SelectedFieldExportQuery
                                        (field.SqlFieldName,
                                        field.FieldName, field.Id,
                                        field.IsExtended,
                                        field.FieldType);
                    selectedFieldQueries.Add(selectedField);
                }
            }

            return selectedFieldQueries;
        }


        /// <summary>
        /// Export uses the selected query's lines only. Find lines are not included.
        /// </summary>
        private string GetFilterRestriction()
        {
            int nodeLevel;

            // Every query block is bracketed, as it is for the grid.
            List<FilterLine> filterList = GetSelectedNodeFilterLines(true, out nodeLevel);

            string filter = FiltersUtils.ConvertFilterLinesToSQL(filterList);


            return filter;
        }

        /// <summary>
        /// Export query to a file.
        /// </summary>
        private void ExportQuery()
        {
            DialogExportQuery exportQuery = new DialogExportQuery();

            // A cancelled dialog or an empty file name skips the export, but the audit entries
            // below are still written.
            if (exportQuery.ShowDialog() == DialogResult.OK && exportQuery.Filename != "")
            {


                string connString = ConnectionString;
                LogTableInfo tableInfo = GetTableInfo();
                string tableName = tableInfo.TableName;
                // The export uses the grid's current sort and the selected log's table.
                string sortColumn = BuildSortColumn();
                string filter = GetFilterRestriction();

                List<SelectedFieldExportQuery> selFieldQueries = GetSelectedColumn();

                DialogRunExport runExport = new DialogRunExport();

                // The run dialog receives the chosen file name and the columns, lines and sort
                // that define the rows it writes.
                runExport.FileName = exportQuery.Filename;
                runExport.TableName = tableName;
                runExport.ConnectionString = connString;
                runExport.Columns = selFieldQueries;
                runExport.Filters = filter;
                runExport.SortColumn = sortColumn;
                runExport.CurrentlogType = LogType.SQLServer;

                runExport.ShowDialog();
            }

            // The audit text is written with an empty query name.
            string filterName = "";
            EventsManagerAudit.Audit.LogInfo(Resources.AuditExportQuery, filterName, Resources.AuditType);
            EventsManagerAudit.Audit.LogInfoDB(DbStructure.LogType.SQLServer, string.Format(Resources.AuditExportQuery, filterName, Resources.AuditType));

            EventsManagerAudit.AuditOperation.LogInfo("Sql Browser : Export events");
        }
        #endregion

        #region Event Handlers

        private void SQLServerEventsBrowserView_Load(object sender, EventArgs e)
        {
            // Initialize runs first, so the connection string and rights are set before the tree
            // is filled and its first log selected; the colour filters load last.
            Initialize();
            RefreshFiltersTree();
            LoadColorFilters();
        }

        private void SQLServerEventsBrowserView_Resize(object sender, EventArgs e)
        {
            // Keeps the queries tree sized to the space that the other panels leave.
            ResizeQueriesTree();
        }

        /// <summary>
        /// Refreshes list of queries / logs
        /// </summary>
        private void navigationBar_PositionChanged(object sender, EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // The navigation bar already holds the new position, and BuildCommand reads it.
            RefreshPageData();

            LANDETROLog.LogInfo("<<");
        }

        #region Queries Navigator Panel

        private void navQueries_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Runs before every expansion, including those started by SearchNode, so a log's first
            // expand loads its queries.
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
			LANDETROLog.LogInfo(">>");
			// Auto-refresh is switched off whenever another node is selected, and an open find is
			// closed without a second reload before the new refresh.
			navigationBar.ResetAutorefresh ();
			DisableAutoRefresh ();
            // Closing the find toolbar first means RefreshData builds the new command without the
            // previous node's find lines.
            CloseFindToolbar(false);

            // The extended-group flag is set on the formatter, grid and find toolbar before the
            // refresh builds its command.
            dataFormat.HasExtendedGroup = HasExtendedGroup(e.Node);
            browserView.HasExtendedGroup = dataFormat.HasExtendedGroup;
            findToolbar.HasExtendedGroup = browserView.HasExtendedGroup;

            RefreshData();

            pageHeader.Title = BuildLogName(e.Node);
            pageHeader.Description = BuildLogDescription(e.Node);
            pageHeader.ImageMain = e.Node.Parent == null ? Resources.EventLog32 : Resources.EventLogFilter32;

            Framework.SetStatusBar(string.Format(Resources.StatusBarTextNoEvt, ConnectionStringSettings.DatbaseName, navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : Name), -1, false);

            bool isFilter = e.Node.Tag is Filter;

            // Edit and delete follow whether the node is a query, and backup follows whether the
            // main database is connected.
            DisableForFilter(!isFilter);
            DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);
            e.Node.ContextMenuStrip = isFilter ? contextMenuStripFilterNode : contextMenuStripNode;
			// Assigned per node on every selection, so the menu always matches the node type:
			// filters get the query menu and logs get the log menu.
			LANDETROLog.LogInfo("<<");
        }

        private void navQueries_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Log nodes cannot be renamed; only queries can.
            if (e.Node.Tag is LogTableInfo)
            {
                //We can't edit the logs (we can edit the queries only).
                e.CancelEdit = true;
            }
        }

        private void navQueries_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            bool result = true;

            // Label is null when the edit was cancelled. Setting CancelEdit to true keeps the old
            // text unless the rename has been saved.
            if (e.Label != null)
            {
                Filter filter = e.Node.Tag as Filter;
                string newName = e.Label.Trim();
                // A change in letter case only is ignored and reverted. Names must be unique under
                // the same parent.
                if (String.Compare(newName, filter.Name, true) != 0)
                {
                    // An empty name or a duplicate name is rejected.
                    if (newName.Length == 0 || FiltersUtils.ExistsFilterName(GetFilterParentId(e.Node.Parent), newName))
                    {
                        MsgBox.Show(this, Resources.NameMustBeUnique, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        string oldName = filter.Name;
                        // Only a title segment of the form "name (" is renamed, so other text in
                        // the header is left unchanged.
                        pageHeader.Title = pageHeader.Title.Replace(string.Format("{0} (", filter.Name), string.Format("{0} (", newName));

                        filter.Name = newName;
                        FiltersUtils.UpdateQuery(filter);
                        // False lets the tree keep the new label now that the name is saved.
                        result = false;

                        EventsManagerAudit.Audit.LogInfo(Resources.AuditRenameQuery, oldName, filter.Name, Resources.AuditType);
                        EventsManagerAudit.Audit.LogInfoDB(DbStructure.LogType.SQLServer, string.Format(Resources.AuditRenameQuery, oldName, filter.Name, Resources.AuditType));
                    }

                }
            }

            e.CancelEdit = result;
        }

        private void navQueries_TreeKeyDown(object sender, KeyEventArgs e)
        {
            // Delete and F2 act only on query nodes, while Ctrl+Up and Ctrl+Down move a log or a
            // query depending on the node's level. F5 and Ctrl+F work on any node.
            if (e.KeyCode == Keys.Delete && navQueries.SelectedNode.Parent != null)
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
            else if (e.KeyCode == Keys.F2 && navQueries.SelectedNode.Parent != null)
            {
                DisableAutoRefresh();
                RenameQuery();
                EnableAutoRefresh();
            }
            else if (e.KeyCode == Keys.F && e.Control)
            {
                DisableAutoRefresh();
                FindEvents();
                // SuppressKeyPress keeps the Ctrl+F keystroke from reaching the tree.
                e.SuppressKeyPress = true;
                EnableAutoRefresh();
            }
            else if (e.KeyCode == Keys.Up && e.Control)
            {
                DisableAutoRefresh();
                if (navQueries.SelectedNode.Parent == null)
                    MoveLogUp();
                else
                    MoveQueryUp();
                EnableAutoRefresh();
            }
            else if (e.KeyCode == Keys.Down && e.Control)
            {
                DisableAutoRefresh();
                if (navQueries.SelectedNode.Parent == null)
                    MoveLogDown();
                else
                    MoveQueryDown();
                EnableAutoRefresh();
            }
        }

        #endregion

        #region BrowserView

        private void browserView_ColorsChanged(object sender, EventArgs e)
        {
            //As the EventsBrowserView handles the color filters logic, we only need
            //to refresh our local variables.
            dataFormat.ColorFilters = browserView.ColorFilters;
            // The cache is rebuilt from the rows already shown, so new colours apply without a
            // query.
            BuildColorsCache(browserView.Data);
            browserView.RefreshList();
        }

        private void browserView_ColumnsSort(object sender, System.EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // A new sort starts again from the first page and recounts.
            RefreshData();
            LANDETROLog.LogInfo("<<");
        }

        private void browserView_ColumnsChanged(List<ColumnHeaderItem> columnsList)
        {
            currentSelectedColumns = columnsList;
            // The same list goes to the find toolbar, so find and export use the grid's current
            // columns.
            findToolbar.ColumnsList = columnsList;
        }

        private void browserView_RefreshListData(object sender, System.EventArgs e)
        {
            RefreshData();
            // Set after RefreshData has already built the command with position 0.
            navigationBar.Position = 1;
        }

        private void browserView_FindEvents(object sender, System.EventArgs e)
        {
            DisableAutoRefresh();
            FindEvents();
            EnableAutoRefresh();
        }
        #endregion

        #region BrowserActions Panel

        private void lblCustomizeView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Like the other action handlers, this one stops the timer before the action and
            // restarts it after any refresh the action caused has finished.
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
            DeleteQuery();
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

        private void lblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenHelp();
        }



        #endregion

        #region FindToolbar Panel

        private void findToolbar_Close(object sender, System.EventArgs e)
        {
            // Closing through the toolbar reloads the list when a find was applied.
            CloseFindToolbar(true);
        }

        private void findToolbar_Find(object sender, System.EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // The find toolbar is visible and has its lines set, so GetFilterSQL appends them to
            // the command.
            RefreshData();
            LANDETROLog.LogInfo("<<");
        }

        #endregion

        #region Menu

        #region Menu - FilterNode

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
            RefreshData();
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

        #endregion

        #region Menu - LogNode

        private void toolStripMenuItemMoveLogUp_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            MoveLogUp();
            EnableAutoRefresh();
        }

        private void toolStripMenuItemMoveLogDown_Click(object sender, EventArgs e)
        {
            MoveLogDown();
        }

        #endregion

        #endregion

        /// <summary>
        /// Runs on the worker thread.
        /// </summary>
        private void backgroundWorkerRefreshData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            e.Result = e.Argument;
            // The argument says whether the row count is fetched again before the page is loaded.
            // It is copied to Result so that the completed handler can read it back.
            bool refreshCount = (bool)e.Argument;
            RefreshDataThread(refreshCount);
        }

        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The Stop button is turned off on every completion, including failed queries.
            bool refreshCount = (bool)e.Result;
            // Turning the Stop button off here pairs with RefreshData turning it on; this handler
            // runs on the UI thread after RefreshDataThread returns.
            navigationBar.DisableStopButton();
        }

        /// <summary>
        /// Called after a database switch. Backup availability is updated and the first page is
        /// reloaded.
        /// </summary>
        private void dlgSwitch_RefreshConnection()
        {
			DisableForBackup ( ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId );
			// The new connection string must reach the data layer before RefreshData builds and
			// runs the next command.
			ConnectionString = ConnectionStringSettings.ConnectionString;
            RefreshData();
        }

        #endregion

        #region New BrowserView UI Features

        private void lblExportQuery_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableAutoRefresh();
            ExportQuery();
            EnableAutoRefresh();
        }

        private void exportQueryMenuItem_Click(object sender, System.EventArgs e)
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

        private void browserView_ColumnsChanged()
        {

        }

        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            // Sends a select request with the argument "initWizard" to the page whose id is
            // "idComputers".
            Framework.SendRequest(ID, "idComputers", "select", false, "initWizard");
        }

        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            OpenHelp();
        }

        private void actionQuickLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reuses the header's quick-launch handler.
            headerPanelBorder_ShowQLConsoleClick(sender, new EventArgs());
        }

        private void actionLinkFaq_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // faqLink is null until help topics are loaded. An empty value means there is no link
            // to open.
            if (faqLink == null)
            {
                LoadHelpTopics();
            }
            if (!string.IsNullOrEmpty(faqLink))
                System.Diagnostics.Process.Start(faqLink);
        }

        private void navigationBar_StopQuery(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            // The timer is held off while StopQuery waits for the worker.
            StopQuery();
            EnableAutoRefresh();
        }

		private void timerAutorefresh_Tick ( object sender, EventArgs e )
		{
            // Waits for the refresh to finish, then restarts the timer, so the next interval is
            // measured from the end of the load.
            RefreshData();

            while (backgroundWorkerRefreshData.IsBusy) Application.DoEvents();

			LANDETROLog.LogInfo ( "Refresh timmer" );
			timerAutorefresh.Stop();
			timerAutorefresh.Start();
		}
        /// <summary>
        /// A value of 0 seconds turns auto-refresh off. Otherwise the interval is set in
        /// milliseconds, e.g. 30 seconds gives 30000.
        /// </summary>
        private void navigationBar_AutorefreshQuery(object sender, EventArgs e)
        {
            // The timer is stopped first, so changing the interval never leaves the old timer
            // running.
            IsAutorefreshEnable = false;
            timerAutorefresh.Stop();

            if (this.navigationBar.Seconds != 0)
            {

                IsAutorefreshEnable = true;

                timerAutorefresh.Interval = this.navigationBar.Seconds * 1000;
                timerAutorefresh.Start();
            }
        }
        #region Private methods
        /// <summary>
        /// Fills an HTML report dialog from the selected log's table, the grid's sort and the query
        /// lines without find lines, and titles it with the selected node's text.
        /// </summary>
        private void eventsHeaderExport_ExportToHtmlEvent(object sender, EventArgs e)
        {
            DisableAutoRefresh();

            DialogExportHTMLReport exportHTML = new DialogExportHTMLReport();

            string connString = ConnectionString;
            LogTableInfo tableInfo = GetTableInfo();
            string tableName = tableInfo.TableName;
            string sortColumn = BuildSortColumn();
            string filter = GetFilterRestriction();

            exportHTML.TableName = tableName;
            exportHTML.ConnectionString = connString;
            exportHTML.Filters = filter;
            exportHTML.SortColumn = sortColumn;
            exportHTML.SelectedLogType = LogType.SQLServer;
            exportHTML.FilterName = navQueries.SelectedNode.Text;

            Branding branding = new Branding();

            // The product name shown in the report comes from the branding property
            // ProductNameLong.
            exportHTML.ESMProductName = branding.GetProperty("ProductNameLong");

            EventsManagerAudit.AuditOperation.LogInfo("Syslog Browser : Export events");

            exportHTML.ShowDialog();

            EnableAutoRefresh();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposing the components container also disposes what was created with it, namely the
        /// image lists, context menus and timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, lays out the navigation and content panels, and connects every
        /// event handler used above. These include the tree's expand, select and label-edit events,
        /// the worker's DoWork and RunWorkerCompleted, and the navigation bar's position, stop and
        /// auto-refresh events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLSEventsBrowserView));
            EventBrowserUtils.Formatting.DefaultDataFormatter defaultDataFormatter1 = new EventBrowserUtils.Formatting.DefaultDataFormatter();
            EventBrowserUtils.Formatting.DefaultDataFormatter defaultDataFormatter2 = new EventBrowserUtils.Formatting.DefaultDataFormatter();
            this.navQueries = new CalvaTro.UI.TreeNavigationPanel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
            this.lblSwitchDatabase = new CalvaTro.UI.ActionLinkLabel();
            this.lblCreateQuery = new CalvaTro.UI.ActionLinkLabel();
            this.lblCustomizeView = new CalvaTro.UI.ActionLinkLabel();
            this.actionQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
            this.navActions = new CalvaTro.UI.ActionsNavigationPanel();
            this.lblClearAllEvents = new CalvaTro.UI.ActionLinkLabel();
            this.lblBackupEvents = new CalvaTro.UI.ActionLinkLabel();
            this.lblFindEvents = new CalvaTro.UI.ActionLinkLabel();
            this.lblExportQuery = new CalvaTro.UI.ActionLinkLabel();
            this.lblEditQuery = new CalvaTro.UI.ActionLinkLabel();
            this.lblDeleteQuery = new CalvaTro.UI.ActionLinkLabel();
            this.navHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
            this.lblHelp = new CalvaTro.UI.ActionLinkLabel();
            this.actionLinkFaq = new CalvaTro.UI.ActionLinkLabel();
            this.findToolbar = new EventBrowserUtils.UI.Controls.FindToolbar();
            this.panelMain = new System.Windows.Forms.Panel();
            this.browserView = new EventBrowserUtils.UI.Controls.BrowserView();
            this.imageListView = new System.Windows.Forms.ImageList(this.components);
            this.navigationBar = new EventBrowserUtils.UI.Controls.NavigationBar();
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStripFilterNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createQueryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.clearAllEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.backupEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.findEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportQueryMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.editQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.clearAllEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportQueryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemMoveLogUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMoveLogDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pageHeader = new CalvaTro.UI.PageHeader();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.timerAutorefresh = new System.Windows.Forms.Timer(this.components);
            this.eventsHeaderExport = new CommonUtils.Panels.EventsHeaderExport();
            this.panelHeaderExport = new System.Windows.Forms.Panel();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.contextMenuStripFilterNode.SuspendLayout();
            this.contextMenuStripNode.SuspendLayout();
            this.panelHeaderExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.navHelp);
            this.navigationControl.Controls.Add(this.navActions);
            this.navigationControl.Controls.Add(this.navCommonTasks);
            this.navigationControl.Controls.Add(this.navQueries);
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navQueries, 0);
            this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
            this.navigationControl.Controls.SetChildIndex(this.navActions, 0);
            this.navigationControl.Controls.SetChildIndex(this.navHelp, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(this.panelMain);
            this.panelPageContent.Controls.Add(this.panelHeaderExport);
            this.panelPageContent.Controls.Add(this.headerPanelBorder);
            this.panelPageContent.Controls.Add(this.findToolbar);
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            // 
            // panelPlaceHolder
            // 
            resources.ApplyResources(this.panelPlaceHolder, "panelPlaceHolder");
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            // 
            // navQueries
            // 
            this.navQueries.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navQueries, "navQueries");
            this.navQueries.HotTracking = true;
            this.navQueries.Images = this.imageList;
            this.navQueries.LabelEdit = true;
            this.navQueries.Name = "navQueries";
            this.navQueries.NodeSorter = null;
            this.navQueries.SelectedNode = null;
            this.navQueries.ShowLines = true;
            this.navQueries.ShowRootLines = true;
            this.navQueries.Title = "Queries:";
            this.navQueries.TreeContextMenu = null;
            this.navQueries.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.navQueries_AfterCollapse);
            this.navQueries.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.navQueries_AfterLabelEdit);
            this.navQueries.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.navQueries_BeforeExpand);
            this.navQueries.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.navQueries_AfterSelect);
            this.navQueries.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.navQueries_BeforeLabelEdit);
            this.navQueries.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.navQueries_AfterExpand);
            this.navQueries.TreeKeyDown += new System.Windows.Forms.KeyEventHandler(this.navQueries_TreeKeyDown);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "EventLog16.ico");
            this.imageList.Images.SetKeyName(1, "EventLogFilter16.ico");
            this.imageList.Images.SetKeyName(2, "Icon17.ico");
            this.imageList.Images.SetKeyName(3, "Icon18.ico");
            // 
            // navCommonTasks
            // 
            this.navCommonTasks.ActionsList.Add(this.lblSwitchDatabase);
            this.navCommonTasks.ActionsList.Add(this.lblCreateQuery);
            this.navCommonTasks.ActionsList.Add(this.lblCustomizeView);
            this.navCommonTasks.ActionsList.Add(this.actionQuickLaunch);
            this.navCommonTasks.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navCommonTasks, "navCommonTasks");
            this.navCommonTasks.Name = "navCommonTasks";
            this.navCommonTasks.TabStop = false;
            this.navCommonTasks.Title = "Common Tasks:";
            // 
            // lblSwitchDatabase
            // 
            resources.ApplyResources(this.lblSwitchDatabase, "lblSwitchDatabase");
            this.lblSwitchDatabase.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblSwitchDatabase.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblSwitchDatabase.Name = "lblSwitchDatabase";
            this.lblSwitchDatabase.StartsGroup = false;
            this.lblSwitchDatabase.TabStop = true;
            this.lblSwitchDatabase.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblSwitchDatabase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSwitchDatabase_LinkClicked);
            // 
            // lblCreateQuery
            // 
            resources.ApplyResources(this.lblCreateQuery, "lblCreateQuery");
            this.lblCreateQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblCreateQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCreateQuery.Name = "lblCreateQuery";
            this.lblCreateQuery.StartsGroup = false;
            this.lblCreateQuery.TabStop = true;
            this.lblCreateQuery.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCreateQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCreateQuery_LinkClicked);
            // 
            // lblCustomizeView
            // 
            resources.ApplyResources(this.lblCustomizeView, "lblCustomizeView");
            this.lblCustomizeView.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblCustomizeView.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCustomizeView.Name = "lblCustomizeView";
            this.lblCustomizeView.StartsGroup = false;
            this.lblCustomizeView.TabStop = true;
            this.lblCustomizeView.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCustomizeView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCustomizeView_LinkClicked);
            // 
            // actionQuickLaunch
            // 
            resources.ApplyResources(this.actionQuickLaunch, "actionQuickLaunch");
            this.actionQuickLaunch.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionQuickLaunch.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionQuickLaunch.Name = "actionQuickLaunch";
            this.actionQuickLaunch.StartsGroup = true;
            this.actionQuickLaunch.TabStop = true;
            this.actionQuickLaunch.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionQuickLaunch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionQuickLaunch_LinkClicked);
            // 
            // navActions
            // 
            this.navActions.ActionsList.Add(this.lblClearAllEvents);
            this.navActions.ActionsList.Add(this.lblBackupEvents);
            this.navActions.ActionsList.Add(this.lblFindEvents);
            this.navActions.ActionsList.Add(this.lblExportQuery);
            this.navActions.ActionsList.Add(this.lblEditQuery);
            this.navActions.ActionsList.Add(this.lblDeleteQuery);
            this.navActions.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navActions, "navActions");
            this.navActions.Name = "navActions";
            this.navActions.TabStop = false;
            this.navActions.Title = "Actions:";
            // 
            // lblClearAllEvents
            // 
            resources.ApplyResources(this.lblClearAllEvents, "lblClearAllEvents");
            this.lblClearAllEvents.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblClearAllEvents.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblClearAllEvents.Name = "lblClearAllEvents";
            this.lblClearAllEvents.StartsGroup = false;
            this.lblClearAllEvents.TabStop = true;
            this.lblClearAllEvents.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblClearAllEvents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblClearAllEvents_LinkClicked);
            // 
            // lblBackupEvents
            // 
            resources.ApplyResources(this.lblBackupEvents, "lblBackupEvents");
            this.lblBackupEvents.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblBackupEvents.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblBackupEvents.Name = "lblBackupEvents";
            this.lblBackupEvents.StartsGroup = false;
            this.lblBackupEvents.TabStop = true;
            this.lblBackupEvents.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblBackupEvents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblBackupEvents_LinkClicked);
            // 
            // lblFindEvents
            // 
            resources.ApplyResources(this.lblFindEvents, "lblFindEvents");
            this.lblFindEvents.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblFindEvents.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblFindEvents.Name = "lblFindEvents";
            this.lblFindEvents.StartsGroup = false;
            this.lblFindEvents.TabStop = true;
            this.lblFindEvents.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblFindEvents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblFindEvents_LinkClicked);
            // 
            // lblExportQuery
            // 
            resources.ApplyResources(this.lblExportQuery, "lblExportQuery");
            this.lblExportQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblExportQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblExportQuery.Name = "lblExportQuery";
            this.lblExportQuery.StartsGroup = false;
            this.lblExportQuery.TabStop = true;
            this.lblExportQuery.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblExportQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblExportQuery_LinkClicked);
            // 
            // lblEditQuery
            // 
            resources.ApplyResources(this.lblEditQuery, "lblEditQuery");
            this.lblEditQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblEditQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblEditQuery.Name = "lblEditQuery";
            this.lblEditQuery.StartsGroup = true;
            this.lblEditQuery.TabStop = true;
            this.lblEditQuery.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblEditQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblEditQuery_LinkClicked);
            // 
            // lblDeleteQuery
            // 
            resources.ApplyResources(this.lblDeleteQuery, "lblDeleteQuery");
            this.lblDeleteQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblDeleteQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblDeleteQuery.Name = "lblDeleteQuery";
            this.lblDeleteQuery.StartsGroup = false;
            this.lblDeleteQuery.TabStop = true;
            this.lblDeleteQuery.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblDeleteQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDeleteQuery_LinkClicked);
            // 
            // navHelp
            // 
            this.navHelp.ActionsList.Add(this.lblHelp);
            this.navHelp.ActionsList.Add(this.actionLinkFaq);
            this.navHelp.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navHelp, "navHelp");
            this.navHelp.Image = ((System.Drawing.Image)(resources.GetObject("navHelp.Image")));
            this.navHelp.Name = "navHelp";
            this.navHelp.TabStop = false;
            this.navHelp.Title = "Help:";
            // 
            // lblHelp
            // 
            resources.ApplyResources(this.lblHelp, "lblHelp");
            this.lblHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblHelp.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.StartsGroup = false;
            this.lblHelp.TabStop = true;
            this.lblHelp.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHelp_LinkClicked);
            // 
            // actionLinkFaq
            // 
            resources.ApplyResources(this.actionLinkFaq, "actionLinkFaq");
            this.actionLinkFaq.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkFaq.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkFaq.Name = "actionLinkFaq";
            this.actionLinkFaq.StartsGroup = false;
            this.actionLinkFaq.TabStop = true;
            this.actionLinkFaq.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkFaq.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkFaq_LinkClicked);
            // 
            // findToolbar
            // 
            this.findToolbar.ColumnsList = null;
            resources.ApplyResources(this.findToolbar, "findToolbar");
            this.findToolbar.FilterLines = null;
            this.findToolbar.HasExtendedGroup = false;
            this.findToolbar.LogType = default(LogType);
            this.findToolbar.Name = "findToolbar";
            this.findToolbar.Close += new System.EventHandler(this.findToolbar_Close);
            this.findToolbar.Find += new System.EventHandler(this.findToolbar_Find);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.browserView);
            this.panelMain.Controls.Add(this.navigationBar);
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // browserView
            // 
            this.browserView.DataFormatter = defaultDataFormatter1;
            this.browserView.DbValues = null;
            this.browserView.DescriptionFormatter = defaultDataFormatter2;
            resources.ApplyResources(this.browserView, "browserView");
            this.browserView.HasExtendedGroup = false;
            this.browserView.Images = this.imageListView;
            this.browserView.ListUtils = null;
            this.browserView.LogType = LogType.SQLServer;
            this.browserView.Name = "browserView";
            this.browserView.ShowCustomizeView = true;
            this.browserView.SortColumn = null;
            this.browserView.ColumnsChanged += new EventBrowserUtils.UI.Controls.BrowserView.DelgateColumnsListChanged(this.browserView_ColumnsChanged);
            this.browserView.ColorsChanged += new System.EventHandler(this.browserView_ColorsChanged);
            this.browserView.FindEvents += new System.EventHandler(this.browserView_FindEvents);
            this.browserView.RefreshListData += new System.EventHandler(this.browserView_RefreshListData);
            this.browserView.ColumnsSort += new System.EventHandler(this.browserView_ColumnsSort);
            // 
            // imageListView
            // 
            this.imageListView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListView.ImageStream")));
            this.imageListView.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListView.Images.SetKeyName(0, "");
            this.imageListView.Images.SetKeyName(1, "");
            this.imageListView.Images.SetKeyName(2, "");
            this.imageListView.Images.SetKeyName(3, "");
            this.imageListView.Images.SetKeyName(4, "");
            this.imageListView.Images.SetKeyName(5, "Icon17.ico");
            this.imageListView.Images.SetKeyName(6, "Icon18.ico");
            this.imageListView.Images.SetKeyName(7, "Icon10.ico");
            // 
            // navigationBar
            // 
            this.navigationBar.Count = 0;
            resources.ApplyResources(this.navigationBar, "navigationBar");
            this.navigationBar.IsEnabled = false;
            this.navigationBar.ListUtils = null;
            this.navigationBar.Name = "navigationBar";
            this.navigationBar.PageSize = 1000;
            this.navigationBar.Position = 0;
            this.navigationBar.StopQuery += new System.EventHandler(this.navigationBar_StopQuery);
            this.navigationBar.AutorefreshQuery += new System.EventHandler(this.navigationBar_AutorefreshQuery);
            this.navigationBar.PositionChanged += new System.EventHandler(this.navigationBar_PositionChanged);
            // 
            // backgroundWorkerRefreshData
            // 
            this.backgroundWorkerRefreshData.WorkerSupportsCancellation = true;
            this.backgroundWorkerRefreshData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRefreshData_DoWork);
            this.backgroundWorkerRefreshData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRefreshData_RunWorkerCompleted);
            // 
            // contextMenuStripFilterNode
            // 
            this.contextMenuStripFilterNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createQueryToolStripMenuItem1,
            this.deleteQueryToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.toolStripSeparator2,
            this.clearAllEventsToolStripMenuItem1,
            this.backupEventsToolStripMenuItem1,
            this.findEventsToolStripMenuItem1,
            this.exportQueryMenuItem1,
            this.toolStripSeparator3,
            this.toolStripMenuItemMoveUp,
            this.toolStripMenuItemMoveDown,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem11,
            this.toolStripSeparator6,
            this.editQueryToolStripMenuItem});
            this.contextMenuStripFilterNode.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStripFilterNode, "contextMenuStripFilterNode");
            // 
            // createQueryToolStripMenuItem1
            // 
            this.createQueryToolStripMenuItem1.Name = "createQueryToolStripMenuItem1";
            resources.ApplyResources(this.createQueryToolStripMenuItem1, "createQueryToolStripMenuItem1");
            this.createQueryToolStripMenuItem1.Click += new System.EventHandler(this.createQueryToolStripMenuItem_Click);
            // 
            // deleteQueryToolStripMenuItem
            // 
            this.deleteQueryToolStripMenuItem.Name = "deleteQueryToolStripMenuItem";
            resources.ApplyResources(this.deleteQueryToolStripMenuItem, "deleteQueryToolStripMenuItem");
            this.deleteQueryToolStripMenuItem.Click += new System.EventHandler(this.deleteQueryToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            resources.ApplyResources(this.renameToolStripMenuItem, "renameToolStripMenuItem");
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // clearAllEventsToolStripMenuItem1
            // 
            this.clearAllEventsToolStripMenuItem1.Name = "clearAllEventsToolStripMenuItem1";
            resources.ApplyResources(this.clearAllEventsToolStripMenuItem1, "clearAllEventsToolStripMenuItem1");
            this.clearAllEventsToolStripMenuItem1.Click += new System.EventHandler(this.clearAllEventsToolStripMenuItem_Click);
            // 
            // backupEventsToolStripMenuItem1
            // 
            this.backupEventsToolStripMenuItem1.Name = "backupEventsToolStripMenuItem1";
            resources.ApplyResources(this.backupEventsToolStripMenuItem1, "backupEventsToolStripMenuItem1");
            this.backupEventsToolStripMenuItem1.Click += new System.EventHandler(this.backupEventsToolStripMenuItem_Click);
            // 
            // findEventsToolStripMenuItem1
            // 
            this.findEventsToolStripMenuItem1.Name = "findEventsToolStripMenuItem1";
            resources.ApplyResources(this.findEventsToolStripMenuItem1, "findEventsToolStripMenuItem1");
            this.findEventsToolStripMenuItem1.Click += new System.EventHandler(this.findEventsToolStripMenuItem_Click);
            // 
            // exportQueryMenuItem1
            // 
            this.exportQueryMenuItem1.Name = "exportQueryMenuItem1";
            resources.ApplyResources(this.exportQueryMenuItem1, "exportQueryMenuItem1");
            this.exportQueryMenuItem1.Click += new System.EventHandler(this.exportQueryMenuItem1_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripMenuItemMoveUp
            // 
            this.toolStripMenuItemMoveUp.Name = "toolStripMenuItemMoveUp";
            resources.ApplyResources(this.toolStripMenuItemMoveUp, "toolStripMenuItemMoveUp");
            this.toolStripMenuItemMoveUp.Click += new System.EventHandler(this.toolStripMenuItemMoveUp_Click);
            // 
            // toolStripMenuItemMoveDown
            // 
            this.toolStripMenuItemMoveDown.Name = "toolStripMenuItemMoveDown";
            resources.ApplyResources(this.toolStripMenuItemMoveDown, "toolStripMenuItemMoveDown");
            this.toolStripMenuItemMoveDown.Click += new System.EventHandler(this.toolStripMenuItemMoveDown_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // refreshToolStripMenuItem11
            // 
            this.refreshToolStripMenuItem11.Name = "refreshToolStripMenuItem11";
            resources.ApplyResources(this.refreshToolStripMenuItem11, "refreshToolStripMenuItem11");
            this.refreshToolStripMenuItem11.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // editQueryToolStripMenuItem
            // 
            resources.ApplyResources(this.editQueryToolStripMenuItem, "editQueryToolStripMenuItem");
            this.editQueryToolStripMenuItem.Name = "editQueryToolStripMenuItem";
            this.editQueryToolStripMenuItem.Click += new System.EventHandler(this.editQueryToolStripMenuItem_Click);
            // 
            // contextMenuStripNode
            // 
            this.contextMenuStripNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createQueryToolStripMenuItem,
            this.toolStripSeparator5,
            this.clearAllEventsToolStripMenuItem,
            this.backupEventsToolStripMenuItem,
            this.findEventsToolStripMenuItem,
            this.exportQueryMenuItem,
            this.toolStripSeparator4,
            this.toolStripMenuItemMoveLogUp,
            this.toolStripMenuItemMoveLogDown,
            this.toolStripSeparator7,
            this.refreshToolStripMenuItem});
            this.contextMenuStripNode.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStripNode, "contextMenuStripNode");
            // 
            // createQueryToolStripMenuItem
            // 
            this.createQueryToolStripMenuItem.Name = "createQueryToolStripMenuItem";
            resources.ApplyResources(this.createQueryToolStripMenuItem, "createQueryToolStripMenuItem");
            this.createQueryToolStripMenuItem.Click += new System.EventHandler(this.createQueryToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // clearAllEventsToolStripMenuItem
            // 
            this.clearAllEventsToolStripMenuItem.Name = "clearAllEventsToolStripMenuItem";
            resources.ApplyResources(this.clearAllEventsToolStripMenuItem, "clearAllEventsToolStripMenuItem");
            this.clearAllEventsToolStripMenuItem.Click += new System.EventHandler(this.clearAllEventsToolStripMenuItem_Click);
            // 
            // backupEventsToolStripMenuItem
            // 
            this.backupEventsToolStripMenuItem.Name = "backupEventsToolStripMenuItem";
            resources.ApplyResources(this.backupEventsToolStripMenuItem, "backupEventsToolStripMenuItem");
            this.backupEventsToolStripMenuItem.Click += new System.EventHandler(this.backupEventsToolStripMenuItem_Click);
            // 
            // findEventsToolStripMenuItem
            // 
            this.findEventsToolStripMenuItem.Name = "findEventsToolStripMenuItem";
            resources.ApplyResources(this.findEventsToolStripMenuItem, "findEventsToolStripMenuItem");
            this.findEventsToolStripMenuItem.Click += new System.EventHandler(this.findEventsToolStripMenuItem_Click);
            // 
            // exportQueryMenuItem
            // 
            this.exportQueryMenuItem.Name = "exportQueryMenuItem";
            resources.ApplyResources(this.exportQueryMenuItem, "exportQueryMenuItem");
            this.exportQueryMenuItem.Click += new System.EventHandler(this.exportQueryMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripMenuItemMoveLogUp
            // 
            this.toolStripMenuItemMoveLogUp.Name = "toolStripMenuItemMoveLogUp";
            resources.ApplyResources(this.toolStripMenuItemMoveLogUp, "toolStripMenuItemMoveLogUp");
            this.toolStripMenuItemMoveLogUp.Click += new System.EventHandler(this.toolStripMenuItemMoveLogUp_Click);
            // 
            // toolStripMenuItemMoveLogDown
            // 
            this.toolStripMenuItemMoveLogDown.Name = "toolStripMenuItemMoveLogDown";
            resources.ApplyResources(this.toolStripMenuItemMoveLogDown, "toolStripMenuItemMoveLogDown");
            this.toolStripMenuItemMoveLogDown.Click += new System.EventHandler(this.toolStripMenuItemMoveLogDown_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // pageHeader
            // 
            this.pageHeader.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pageHeader, "pageHeader");
            this.pageHeader.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pageHeader.ImageMain = Resources.EventLog32;
            this.pageHeader.MinimumSize = new System.Drawing.Size(100, 50);
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.TitleColor = System.Drawing.SystemColors.ControlText;
            this.pageHeader.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // headerPanelBorder
            // 
            this.headerPanelBorder.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.headerPanelBorder, "headerPanelBorder");
            this.headerPanelBorder.Name = "headerPanelBorder";
            this.headerPanelBorder.ShowHelpClick += new System.EventHandler(this.headerPanelBorder_ShowHelpClick);
            this.headerPanelBorder.ShowQLConsoleClick += new System.EventHandler(this.headerPanelBorder_ShowQLConsoleClick);
            // 
            // timerAutorefresh
            // 
            this.timerAutorefresh.Tick += new System.EventHandler(this.timerAutorefresh_Tick);
            // 
            // eventsHeaderExport
            // 
            resources.ApplyResources(this.eventsHeaderExport, "eventsHeaderExport");
            this.eventsHeaderExport.Name = "eventsHeaderExport";
            this.eventsHeaderExport.ExportToHtmlEvent += new System.EventHandler(this.eventsHeaderExport_ExportToHtmlEvent);
            // 
            // panelHeaderExport
            // 
            this.panelHeaderExport.Controls.Add(this.eventsHeaderExport);
            this.panelHeaderExport.Controls.Add(this.pageHeader);
            resources.ApplyResources(this.panelHeaderExport, "panelHeaderExport");
            this.panelHeaderExport.Name = "panelHeaderExport";
            // 
            // SQLSEventsBrowserView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SQLSEventsBrowserView";
            this.Load += new System.EventHandler(this.SQLServerEventsBrowserView_Load);
            this.Resize += new System.EventHandler(this.SQLServerEventsBrowserView_Resize);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.contextMenuStripFilterNode.ResumeLayout(false);
            this.contextMenuStripNode.ResumeLayout(false);
            this.panelHeaderExport.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
