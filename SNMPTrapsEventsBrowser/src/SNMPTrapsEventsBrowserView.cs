/*
 * Shows SNMP trap events from a database log table one page at a time, with a tree of log tables
 * and nested saved filters beside the grid. Selecting a node combines the filter lines of that
 * node and its ancestors, plus any active find, into WHERE text. RefreshData builds the paging and
 * count commands on the UI thread. A background worker then runs the count and data queries
 * through the data layer and posts the results back with BeginInvoke to OnSetCount and OnData. The
 * host drives the page through OnSelect, OnLeave, OnClose and OnRequest. Many user actions stop
 * the auto-refresh timer while they run, and filter edits are persisted and audited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.Panels;
using EnterpriseMaintenance;
using EventBrowserUtils;
using EventBrowserUtils.Formatting;
using EventBrowserUtils.Settings;
using EventBrowserUtils.UI;
using EventBrowserUtils.UI.Controls;
using EventBrowserUtils.UI.Dialogs;
using EventsManagerAudit;
using selmcrmi;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;
using selmcrmi.ImportExportSettings;
using selmcrmi.SnmpInfo;
using CalvaTro;
using CalvaTro.UI;
using CalvaTro.UI_Controls;

namespace SNMPTrapsEventsBrowser
{
    /// <summary>
    /// The page passes itself to its DataLayer and exposes the SQL it builds through the
    /// ISQLProvider members. As IListUtils it is handed to the navigation bar, the browser view and
    /// the switch-database dialog.
    /// </summary>
    [Page]
    public class SNMPTrapsEventsBrowserView : PageControl, ISQLProvider, EventBrowserUtils.Settings.IListUtils
    {    
    //################### Constants ##################

        private const string sortTextFieldString = "SUBSTRING({0}, 0, 8000) {1}";
        /// <summary>
        /// The Unicode variant uses 4000 because nvarchar holds at most 4000 characters, which is
        /// the same 8000 bytes.
        /// </summary>
        private const string sortTextFieldStringUnicode = "SUBSTRING({0}, 0, 4000) {1}";
        /// <summary>
        /// Plain column sort, for example "[X] ASC" for a column whose SqlFieldName is X in
        /// ascending order.
        /// </summary>
        private const string sortFieldString = "[{0}] {1}";
        /// <summary>
        /// Used when a column names a second OrderByField. Both fields take the same direction,
        /// e.g. "[date] DESC, [time] DESC".
        /// </summary>
        private const string sortMoreFieldsString = "[{0}] {1}, [{2}] {1}";
        private const string sortExtFieldString = "SUBSTRING({0}, (CHARINDEX(''@{1}@'', {0}) + 4), (CAST(REPLACE(CAST((CHARINDEX(''~{1}~'', {0}) - (CHARINDEX(''@{1}@'', {0}) + 4)) AS CHAR), ''-4'', ''0'') AS INT))) {2}";

        /// <summary>
        /// Used whenever no column is sorted, so the newest events come first.
        /// </summary>
        private string defaultSortOrder = "date DESC, time DESC";
        /// <summary>
        /// Set to -1 here and again in OnLeave.
        /// </summary>
        private int seconds = -1;
        /// <summary>
        /// Tree depth at which "create query" stops being offered. Roots are level 0, so filters
        /// can be nested until the selected node is at level 3.
        /// </summary>
        private const int allowedLevels = 3;
        /// <summary>
        /// Every settings, filter, job and formatter call in this page passes this value to select
        /// SNMP data.
        /// </summary>
        private const LogType logType = LogType.snmp;
        /// <summary>
        /// Id of the saved filter that the "showsnmpcriticalevents" select request looks up through
        /// FindNode.
        /// </summary>
        private Guid idCriticalEvents = new Guid("ca3f1841-bf88-4f3e-948e-0c864ed4d085");
        /// <summary>
        /// Stays empty until LoadHelpTopics succeeds. OpenHelp treats an empty value as "topics not
        /// loaded yet".
        /// </summary>
        private string helpFile = "";
        /// <summary>
        /// Passed to LaunchHelp, which opens it by topic id if it parses as an Int32 and as a
        /// keyword otherwise.
        /// </summary>
        private string topicId = "";

        /// <summary>
        /// Runs the count and data queries and holds the connection string that the
        /// ConnectionString property reads and writes.
        /// </summary>
        private DataLayer dataLayer;
        /// <summary>
        /// Shared by the grid and the description pane. It also carries the per-row colour cache,
        /// the colour filters, default field values and the OID data from the background loader.
        /// </summary>
        private Data.DataFormatter dataFormat;
        /// <summary>
        /// True from OnSelect until OnLeave. OnSetCount writes the shared status bar only while it
        /// is true.
        /// </summary>
        private bool pluginSelected;
        /// <summary>
        /// Read from a shared object in Initialize. The clear and backup rights checks query its
        /// "EventsBrowser.SNMP" policy.
        /// </summary>
        private CommonUtils.UserRightsPolicy userRights;
        /// <summary>
        /// Replaced on each ColumnsChanged event from the browser view. The query export builds its
        /// column list from it.
        /// </summary>
        private List<ColumnHeaderItem> currentSelectedColumns;
        /// <summary>
        /// Null until LoadHelpTopics runs. The FAQ link uses null to decide whether the topics
        /// still need loading.
        /// </summary>
        private string faqLink;
        /// <summary>
        /// Written by the refresh worker thread and polled by StopQuery on the UI thread.
        /// </summary>
        private bool IsQueryInExecution;
        /// <summary>
        /// Set only by the navigation bar's auto-refresh handler. It decides whether
        /// EnableAutoRefresh restarts the timer after an action.
        /// </summary>
        private bool IsAutorefreshEnable;
        /// <summary>
        /// Backing fields of CommandText and CountCommand, rebuilt by BuildCommand before each
        /// refresh starts.
        /// </summary>
        private string commandText;
        private string commandCount;

        /// <summary>
        /// Connects the formatter, list utilities and renderers only. The connection, rights, OID
        /// loading and tree are left to the Load event, through Initialize and RefreshFiltersTree.
        /// </summary>
        public SNMPTrapsEventsBrowserView()
        {
            InitializeComponent();
            // Both the root-node and the filter-node context menus use the same custom renderer.
            contextMenuStripNode.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
            contextMenuStripFilterNode.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();


            lblSwitchDatabase.Tag = false;

            // The connection string is set later, in Initialize, OnSelect or after a database
            // switch.
            dataLayer = new DataLayer(this);

            // The page size must be known before the formatter is created on the next lines,
            // because DataFormatter takes it as a constructor argument.
            navigationBar.PageSize = LoadPageSize();
            navigationBar.ListUtils = this;

            // Created once, then shared by reference with the browser view, the query dialogs and
            // the colour cache code.
            dataFormat = new Data.DataFormatter(navigationBar.PageSize);

            // The same formatter object renders both the grid rows and the description text.
            browserView.DataFormatter = dataFormat;
            browserView.DescriptionFormatter = dataFormat;
            browserView.ListUtils = this;
            browserView.HideMenuOption();

            // The designer sets the toolbar's LogType to the enum default, so the SNMP type is
            // assigned here after InitializeComponent.
            findToolbar.LogType = LogType.snmp;
        }

        /// <summary>
        /// Delegates to the data layer, so a new value changes the database that the next refresh
        /// queries. A query already running is not affected.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return dataLayer.ConnectionString;
            }
            set
            {
                dataLayer.ConnectionString = value;
            }
        }

        /// <summary>
        /// Read each time a sort string is built, so a database switch changes the text-column
        /// prefix length on the next refresh.
        /// </summary>
        private bool UnicodeDatabase
        {
            get
            {
                try
                {
                    return ConnectionStringSettings.DbConnInfo.IsUnicode;
                }
                catch(Exception ex)
                {
                    LANDETROLog.LogError("Exception: {0}", ex.Message);
                }

                // If the connection info cannot be read, the database is treated as Unicode, which
                // selects the shorter 4000-character sort.
                return true;
            }
        }
        
        /// <summary>
        /// Convert.ToInt32 throws on an empty string, on non-digits and on values outside the Int32
        /// range. Each of those opens the help file by keyword. For example, "120" opens topic id
        /// 120, and "" is passed as a keyword.
        /// </summary>
        private void LaunchHelp(string topicId)
        {
            // A numeric topic is opened by help topic id, anything else as a keyword or URL.
            bool isNumeric = true;
            try
            {
                Convert.ToInt32(topicId);
            }
            catch
            {
                isNumeric = false;
            }

            if (isNumeric)
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
            else
                Help.ShowHelp(this, helpFile, topicId);
        }

        /// <summary>
        /// Reads toolcfg_helpTopics.xml from the data folder. The help file path is the home folder
        /// plus the HelpFile entry. If the file cannot be loaded, the exception is logged before
        /// any field is assigned, so helpFile stays "" and faqLink stays null, and the next help or
        /// FAQ click tries again.
        /// </summary>
        private void LoadHelpTopics()
        {
            GlobalConfig globalConfig = new GlobalConfig();
            string filePath = globalConfig.DataFolder + "\\toolcfg_helpTopics.xml";
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

            try
            {
                xmlDoc.Load(filePath);
                // Concatenated without a separator, so the HelpFile entry must carry its own
                // leading separator. A missing entry leaves just the home folder, which is
                // non-empty, so OpenHelp will not try to reload.
                helpFile = globalConfig.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");
                topicId = GetHelpTopicValue(xmlDoc, "SnmpTrapsBrowserTopicId");
                faqLink = GetHelpTopicValue(xmlDoc, "FaqLink");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// The XPath starts at the document root, so only direct children of a root HelpTopics
        /// element match.
        /// </summary>
        private string GetHelpTopicValue(System.Xml.XmlDocument xmlDoc, string name)
        {
            // A missing element gives "" rather than null.
            System.Xml.XmlNode node = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
            if (node != null)
                return node.InnerText;
            else
                return "";
        }

    //################ Public methods ################

        /// <summary>
        /// Called when the Page is selected.
        /// Empty by default
        /// </summary>
        public override void OnSelect()
        {
            // SNMP info is cached once and reused on later selections.
            if (SnmpInfoMgr.CachedOids == null)

                SnmpInfoMgr.CacheSNMPInfo();


            // The connection is re-read because another page or the switch dialog may have changed
            // the shared setting while this page was not shown.
            ConnectionString = ConnectionStringSettings.ConnectionString;
            
            // Backup actions are allowed only while the main database is active.
            DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);
            
            // Must be set before RefreshData, because the posted count may arrive quickly and
            // OnSetCount writes the status bar only for the selected page.
            pluginSelected = true;

            // A refresh still running from before keeps the wait cursor.
            if (backgroundWorkerRefreshData.IsBusy)
                Cursor = Cursors.WaitCursor;

            // Restores the description pane layout that OnClose saves.
            browserView.LoadDescriptionPosition();

            // With no node selected, BuildLogName falls back to the page Name.
            pageHeader.Title = BuildLogName(navQueries.SelectedNode);

            pageHeader.Description = BuildLogDescription(navQueries.SelectedNode);

            // A root node shows the log icon. A filter node, or no selection, shows the filter
            // icon.
            pageHeader.ImageMain = (navQueries.SelectedNode != null && navQueries.SelectedNode.Parent == null) ?
                Properties.Resources.EventLog32 : Properties.Resources.EventLogFilter32;

            // Status text without a count for now. OnSetCount replaces it when the count query
            // returns.
            Framework.SetStatusBar(String.Format(Properties.Resources.StatusBarTextNoEvt, 
                ConnectionStringSettings.DatbaseName, navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : Name), -1, false);

            // Full refresh: the navigation position is reset and the count query runs again.
            RefreshData();

            // Called again after the refresh has been started, matching the call in the
            // constructor.
            browserView.HideMenuOption();
        }

        /// <summary>
        /// Called then the page is left (when another page is selected)
        /// Empty by default
        /// </summary>
        public override void OnLeave()
        {
            // Leaving the page stops auto-refresh and marks the page unselected, so counts
            // arriving later do not overwrite another page's status bar.
            timerAutorefresh.Stop();
            seconds = -1;
            pluginSelected = false;
        }

        /// <summary>
        /// Called when the application closes
        /// Empty by default
        /// </summary>
        public override void OnClose()
        {
            // The pane position and the column layout are saved so that OnSelect and the browser
            // view can restore them next time.
            browserView.SaveDescriptionPosition();

            browserView.SaveColumns();

            // Cancels the workers, but a SQL command already running is not interrupted here.
            if (backgroundWorkerRefreshData.IsBusy)
                backgroundWorkerRefreshData.CancelAsync();

            // The OID loader started in Initialize may still be running if the page closes soon
            // after loading.
            if (backgroundWorkerLoadOids.IsBusy)
                backgroundWorkerLoadOids.CancelAsync();
        }
	
        /// <summary>
        /// Called when another plugin raised a request
        /// Empty by default
        /// </summary>
        /// <param name="senderId"></param>
        /// <param name="method"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            try
            {
                // Every request is logged by name before dispatch. Method names are compared
                // ignoring case, unknown methods fall through, and every path returns null.
                LANDETROLog.LogInfo("SNMPTrapsEventsBrowser received '{0}' request.", method);

				if (string.Compare(method, "refreshConnection", true) == 0)
				{
				    // Reconnects only for the main or backup database. Other connections are left
				    // alone.
				    if (ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.MainDbId ||
                        ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId)
					{
						// The flag tells RefreshConnection whether the backup database is active.
						ConnectionString = ConnectionStringSettings.RefreshConnection(
						    ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId);
						// Restarts from the first page against the refreshed connection.
						// RefreshData drops the call if a refresh is already running.
						RefreshData();
					}
				}
				else if(string.Compare(method, "refreshCustomLogs", true) == 0)
					RefreshFiltersTree();
				else if(string.Compare(method, "fullRefresh", true) == 0)
				{
					// Unlike refreshConnection, this reconnects whichever database id is active,
					// then rebuilds everything that depends on it.
					ConnectionString = ConnectionStringSettings.RefreshConnection(
					    ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId);
					// Clearing and rebuilding the tree discards loaded filter nodes and
					// expansions, and selects the first root again.
					RefreshFiltersTree();
					// Colour rules are reloaded from settings, because another page may have
					// changed them.
					LoadColorFilters();
					browserView.RefreshList();
				}
                else if (string.Compare(method, "select", true) == 0
                    && list != null && list.Length > 0
                    && list[0].ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture) == "showsnmpcriticalevents")
                {
                    // Waits for any running refresh so that the selection change, which starts a
                    // new refresh, is not dropped. Pumping messages keeps the UI responsive
                    // meanwhile.
                    TreeNode node = FindNode(idCriticalEvents);

                    while (backgroundWorkerRefreshData.IsBusy)
                    {
                        base.UseWaitCursor = true;
                        Application.DoEvents();
                    }
                    base.UseWaitCursor = false;

                    // The found node becomes the selection, and EnsureVisible expands its
                    // ancestors so it can be seen.
                    navQueries.SelectedNode = node;
                    navQueries.SelectedNode.EnsureVisible();
                }
            }
			catch (Exception ex)
			{
				// Exceptions from any branch end here and are only logged, so the host still
				// receives null.
				LANDETROLog.LogError("Exception: {0}", ex.Message);
			}

			return null;
        }

        /// <summary>
        /// Runs from the Load event before the tree is built, so the connection and rights are in
        /// place before any node is selected.
        /// </summary>
        private void Initialize()
        {
            // The designer must not touch settings or start workers.
            if (DesignMode) return;
            // The rights object comes from the host's shared-object store under a fixed key, and
            // every rights check in this page reads it.
            userRights = (CommonUtils.UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");

            ConnectionString = ConnectionStringSettings.ConnectionString;

            // Default field values for the SNMP log, used by the formatter when a row lacks a
            // value.
            dataFormat.DefaultValues = new FieldDefaultValues(logType);
            // OID data loads in the background. Descriptions are refreshed once it arrives.
            backgroundWorkerLoadOids.RunWorkerAsync();
        }

    //################# Data calls ###################

        private void RefreshData(bool refreshCount)
        {
            LANDETROLog.LogInfo(">>");

            // A refresh requested while one is running is dropped, not queued.
            if (!backgroundWorkerRefreshData.IsBusy && GetTableInfo() != null)
            {
                // Turns off the navigation bar, tree, action panels and find toolbar, and shows
                // the wait cursor. OnData turns them back on when the worker posts its result.
                DisableForLoading(true);
                // Built on the UI thread, because the command reads the tree selection, the find
                // toolbar, the sort column and the navigation position.
                BuildCommand();

                LANDETROLog.LogInfo("Starting refresh data thread...");
                // The flag travels as the worker argument and reaches RefreshDataThread through
                // DoWork.
                backgroundWorkerRefreshData.RunWorkerAsync(refreshCount);
            }

            LANDETROLog.LogInfo("<<");
        }

        private void RefreshData()
        {
            // Resets to the start so that a new filter, sort or database does not reuse an old
            // page position. A page change goes through RefreshPageData instead and keeps the
            // position.
            navigationBar.EnableStopButton();
            navigationBar.SetPosition(0);
            RefreshData(true);
        }

        private void RefreshPageData()
        {
            // The stop button is offered for page changes too. The worker's completion handler
            // disables it again.
            navigationBar.EnableStopButton();
            RefreshData(false);
        }

        /// <summary>
        /// Runs on the worker thread. All UI updates are posted (under Mono, Invoke before the page
        /// has its handle runs on this thread), and the count is pushed to
        /// the UI before the data arrives.
        /// </summary>
        private void RefreshDataThread(bool refreshCount)
        {
            LANDETROLog.LogInfo(">> " + refreshCount);

            // Starts at 1 so that a page-only refresh, which skips the count, still fetches the
            // data. Only a real count of 0 skips the data query.
            int count = 1;
            DataTable data = null;
            // This is set before the count query runs, so StopQuery can cancel while the count or
            // the data query is in progress.
            IsQueryInExecution = true;

            // Traced cases: a full refresh whose count is 250 fetches the page and shows 250. A
            // count of 0 skips the data query and posts 0 again. A count query that throws also
            // yields 0 from RefreshCount, so no data is fetched.
            if (refreshCount)
                count = RefreshCount();

            if (count > 0)
            {
                try
                {
                    // Runs the CommandText that BuildCommand prepared before the worker started,
                    // through the data layer.
                    data = dataLayer.GetData();
                    LANDETROLog.LogInfo("Data received");
                    // This flag is cleared only after a successful fetch. StopQuery spins until
                    // the flag is true before it cancels the command.
                    IsQueryInExecution = false;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError(ex.Message);
                }
            }
            // A failed or skipped data query shows a count of 0, so the header and navigation bar
            // do not keep stale totals.
            if (data == null)
                BeginInvoke(new OnSetCountDelegate(OnSetCount), 0);

            // OnData is always invoked, even with null data, because it re-enables the controls
            // that DisableForLoading switched off.
            BeginInvoke(new OnDataDelegate(OnData), data);

            LANDETROLog.LogInfo("<<");
        }

        private int RefreshCount()
        {
            LANDETROLog.LogInfo(">>");

            // Stays 0 if the count query throws, and the caller then skips the data query.
            int count = 0;

            try
            {
                count = dataLayer.GetCount();
                LANDETROLog.LogInfo("Count: " + count);
                // Updates the title and navigation bar as soon as the count is known, before the
                // slower data query finishes. Posted, not run here: under Mono, Invoke from the
                // refresh that the page starts while it loads runs at once on this thread, before
                // OnSelect marks the page selected, and its count never reaches the status bar.
                BeginInvoke(new OnSetCountDelegate(OnSetCount), count);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }

            LANDETROLog.LogInfo("<<");

            return count;
        }

        private void OnData(DataTable data)
        {
            LANDETROLog.LogInfo(">>");
            // Colours are computed before the list is bound, so rows draw with their rule colours
            // on the first paint.
            BuildColorsCache(data);
            browserView.Data = data;
            // Re-enabling runs even when data is null, so a failed query does not leave the page
            // locked.
            DisableForLoading(false);
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// For example, a filter node whose text is X becomes the Filter resource text, a colon and
        /// X. Roots and a missing node keep the plain name.
        /// </summary>
        private string BuildLogName(TreeNode node)
        {
            // Filter nodes are shown as "Filter: name", and roots by their plain name.
            string name = node != null ? node.Text : Name;
            if (node != null && node.Parent != null)
            {
                name = string.Format("{0}: {1}", Properties.Resources.Filter, name);
            }

            return name;
        }

        private string BuildLogDescription(TreeNode node)
        {
            // With a null node the else branch reads node.Tag, which throws. The catch logs it and
            // the empty description is returned.
            string description = "";

            try
            {
                // Roots show database info, and filters show their own description.
                if (node != null && node.Parent == null)
                {
                    // The main and backup databases are shown by their configured name. Any other
                    // connection shows its database name and server.
                    if (ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.MainDbId ||
                        ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId)
                    {
                        description = string.Format(Properties.Resources.DatabaseInfoSimple, ConnectionStringSettings.DatbaseName);
                    }
                    else
                    {
                        description = string.Format(Properties.Resources.DatabaseInfo, ConnectionStringSettings.DbConnInfo.DbName, 
                            ConnectionStringSettings.DbConnInfo.Server);
                    }
                }
                else
                {
                    // A node whose Tag is not a Filter keeps the empty description.
                    Filter filter = node.Tag as Filter;
                    if (filter != null)
                    {
                        description = filter.Description;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }

            return description;
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke from the worker. It can be posted twice in one
        /// refresh: once from RefreshCount and once more with 0 when no data arrived.
        /// </summary>
        private void OnSetCount(int count)
        {
            LANDETROLog.LogInfo(">>");
           
            // A negative count is shown as 0.
            string fCount = FormatUtils.FormatNumber(count >= 0 ? count : 0);
            // Built before the status-bar text, so a filter node's title carries the Filter
            // prefix.
            string name = BuildLogName(navQueries.SelectedNode);

            // Only the selected page may write the shared status bar.
            if (pluginSelected)
            {
                Framework.SetStatusBar(String.Format(Properties.Resources.StatusBarText,
                    ConnectionStringSettings.DatbaseName, navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : Name, fCount), -1, false);
            }

            // Three title forms: database not configured, connection not active, or the normal
            // header with the count. The normal header adds the find-results prefix while a find
            // is applied.
            if (ConnectionStringSettings.IsDatabaseConfigured)
            {
                if (dataLayer.ConnectionIsActive)
                {
                    pageHeader.Title = String.Format(Properties.Resources.HeaderText,
                        (findToolbar.Visible && findToolbar.FilterLines != null) ? Properties.Resources.FindResults : "", name, fCount);
                }
                else
                    pageHeader.Title = String.Format(Properties.Resources.DatabaseConnectionFailed, name);
            }
            else
                pageHeader.Title = String.Format(Properties.Resources.DatabaseNotConfigured, name);

            pageHeader.Description = BuildLogDescription(navQueries.SelectedNode);

            // The navigation bar derives its page range from this total and the page size.
            navigationBar.Count = count;
            // Position is 1-based. 0 means there is nothing to show.
            navigationBar.Position = count > 0 ? 1 : 0;

            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// The checks run in order: extended column, then the TEXT_DATA column (case ignored), then
        /// a single field, then two fields. With no sorted column the default newest-first order is
        /// used.
        /// </summary>
        private string BuildSortColumn()
        {
            string sortString = defaultSortOrder;

            if (browserView.SortColumn != null)
            {
                // An extended column sorts on the marker-delimited slice of its text column, using
                // the column Id as the marker name.
                if (browserView.SortColumn.IsExtended)
                {
                    sortString = String.Format(sortExtFieldString, browserView.SortColumn.SqlFieldName, browserView.SortColumn.Id,
                        browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC");
                }
                else if (String.Compare(browserView.SortColumn.Id, "TEXT_DATA", true) == 0)
                {
                    // SQL Server cannot ORDER BY text or ntext columns, so only a leading prefix
                    // of the value is sorted on.
                    sortString = String.Format(UnicodeDatabase ? sortTextFieldStringUnicode : sortTextFieldString, browserView.SortColumn.SqlFieldName, 
                        browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC");
                }
                else if (String.IsNullOrEmpty(browserView.SortColumn.OrderByField))
                {
                    sortString = String.Format(sortFieldString, browserView.SortColumn.SqlFieldName,
                        browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC");
                }
                else
                {
                    // For example, a descending column X with OrderByField Y yields "[X] DESC, [Y]
                    // DESC".
                    sortString = String.Format(sortMoreFieldsString, browserView.SortColumn.SqlFieldName, 
                        browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC", browserView.SortColumn.OrderByField);
                }
            }
            return sortString;
        }

        /// <summary>
        /// Sets both ISQLProvider commands from the current selection, find, sort and page
        /// position. RefreshData checks that a log table is selected before calling it, so
        /// tableInfo is not null on that path.
        /// </summary>
        private void BuildCommand()
        {

            // The table always comes from the root above the selected node, whichever filter is
            // selected.
            LogTableInfo tableInfo = GetTableInfo();
            string table = tableInfo.TableName;
            string sortColumn = BuildSortColumn();
            // "*" fills the column-list argument. For table T with the default sort, position 1,
            // page size 1000 and no filter, the command reads EXEC PAGING_CURSOR N'T', N'ID',
            // N'date DESC, time DESC', 1, 1000, N'*', N''.
            string extraFields = "*";
            string filterString = GetFilterSQL(tableInfo);
            // The filter goes inside an N'...' argument of PAGING_CURSOR, so its single quotes
            // must be doubled. The count query below runs the filter as plain SQL and so uses the
            // unescaped filterString.
            string filter = filterString.Replace("'", "''");

            // Arguments in order: table, key column, ORDER BY text, 1-based start position, page
            // size, selected columns, WHERE text. The sort string is not escaped here, so any
            // quotes in it must already be doubled, as in sortExtFieldString.
            CommandText = String.Format(@"EXEC PAGING_CURSOR N'{0}', N'{1}', N'{2}', {3}, {4}, N'{5}', N'{6}'",
                table, "ID", sortColumn, navigationBar.Position, navigationBar.PageSize, extraFields, filter);
                
            // An empty filter must not produce a dangling "WHERE".
            if (filterString.Length == 0)
                CountCommand = String.Format("SELECT COUNT(0) FROM {0}", table);
            else
                CountCommand = String.Format("SELECT COUNT(0) FROM {0} WHERE {1}", table, filterString);
        }

        /// <summary>
        /// Fills the formatter's colour cache for the rows of the current page, so the grid can
        /// look up each row's colour by its position in the DataTable.
        /// </summary>
        private void BuildColorsCache(DataTable data)
        {
            LANDETROLog.LogInfo(">>");

            // Null data, from a failed or skipped query, leaves the cache as it was.
            if (data != null)
            {
                // Each row is matched against the colour filters through TextColorMatch, and the
                // result is stored under the row's index within the page.
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    DataRow row = data.Rows[i];
                    // Color
                    dataFormat.ColorsCache[i] = dataFormat.TextColorMatch(row);
                }
            }

            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// The setting is a string, so Int32.Parse decides validity. Null, non-numeric and
        /// out-of-range values all throw and fall to the catch.
        /// </summary>
        private int LoadPageSize()
        {
            try
            {
                // Falls back to 1000 rows per page if the setting is missing or not a number.
                return Int32.Parse(NSESMSettings.NSAdvancedSettings.NSEventBrowsers.O_EventBrowsers.PageSize);
            }
            catch (Exception ex)
            {
                // The exception message is logged so that a bad setting can be traced, and the
                // page still opens with 1000 rows per page.
                LANDETROLog.LogError("Exception: {0}", ex.Message);
                return 1000;
            }
        }

        /// <summary>
        /// Returns true only for the exact string "1", and true again when the setting cannot be
        /// read.
        /// </summary>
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

        #region ISQLProvider Members

        /// <summary>
        /// Plain storage. BuildCommand writes it and the data layer, which was given this page,
        /// reads it.
        /// </summary>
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

        public string FieldName
        {
            // Column name that holds the extended fields.
            get { return "EXTRA_FIELDS"; }
        }

        public bool CanBeModified
        {
            // Callers may change the SQL only while no refresh is running, because BuildCommand
            // reads the current command state.
            get { return !backgroundWorkerRefreshData.IsBusy; }
        }

        #endregion

    //################ Tree methods ##################

        private void RefreshFiltersTree()
        {
            // Rebuilds the tree from the database structure. Each log table becomes a root, and
            // filters load lazily on first expand.
            try
            {
                // Clearing drops every loaded filter node and any expansion state. Roots are added
                // back in the order the structure lists them.
                navQueries.Nodes.Clear();
                List<LogTableInfo> logTablesInfo = DbStructureInfo.GetLogTablesInfo(logType);
                for (int counter = 0; counter < logTablesInfo.Count; counter++)
                {
                    LogTableInfo logTableInfo = logTablesInfo[counter];
                    // Image index 0 is the log icon and index 1, used for filters, is the filter
                    // icon, following the image list keys.
                    TreeNode logNode = AddFilterNode(navQueries.Nodes, logTableInfo.DisplayString, 0, logTableInfo);
                    // A placeholder child makes the root show an expand glyph. Its filters are
                    // loaded only on the first expand.
                    logNode.Nodes.Add("Dummy");
                }
                // Selecting the first root makes it the active log. With no log tables the
                // selection is null, and RefreshData then skips its queries.
                navQueries.SelectedNode = (navQueries.Nodes.Count > 0) ? navQueries.Nodes[0] : null;
                ResizeQueriesTree();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Loads one level of filters and recurses into each filter right away, so only the first
        /// level under a root is lazy. Deeper levels load in full on the first expand.
        /// </summary>
        private void LoadFilterByParent(TreeNode parentTreeNode, Guid parentID, bool topLevelFilters)
        {
            try
            {
                List<Filter> filters;

                // Top-level filters are looked up by log table id and log type. Deeper ones are
                // looked up by their parent filter's id.
                if (topLevelFilters)
                    filters = FiltersSettings.GetTLQueries(logType, parentID);
                else
                    filters = FiltersSettings.GetQueriesByParent(parentID);

                for (int i = 0; i < filters.Count; i++)
                {
                    Filter filter = filters[i];
                    TreeNode node = AddFilterNode(parentTreeNode.Nodes, filter.Name, filter.Description, 1, filter);
                    // An exception here is caught inside the child call. Siblings already added
                    // stay, and the loop at this level goes on.
                    LoadFilterByParent(node, filter.Id, false);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Replaces, rather than merges, the browser view's colour filter list with the saved rules
        /// for the SNMP log.
        /// </summary>
        private void LoadColorFilters()
        {
            try
            {
                List<Filter> filters = FiltersSettings.GetColorFilters(logType);

                // Cleared first, so the rules from a previous load or another database do not stay
                // behind.
                browserView.ColorFilters.Clear();
                foreach (Filter filter in filters)
                {
                    browserView.ColorFilters.Add(filter);
                }
                // The formatter gets the same collection instance, so later edits made through the
                // browser view reach it without another assignment.
                dataFormat.ColorFilters = browserView.ColorFilters;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Shorthand used for log roots and new filters. The tooltip repeats the caption.
        /// </summary>
        private TreeNode AddFilterNode(TreeNodeCollection nodes, string caption, int imageIdx, object tag)
        {
            return AddFilterNode(nodes, caption, caption, imageIdx, tag);
        }

        /// <summary>
        /// Builds a node with the given caption, tooltip, icon and Tag, then adds it to the
        /// collection. A log root is appended, and a filter is placed by its Index.
        /// </summary>
        private TreeNode AddFilterNode(TreeNodeCollection nodes, string caption, string toolTip, int imageIdx, object tag)
        {
            TreeNode node = new TreeNode(caption);
            node.ToolTipText = toolTip;
            node.Tag = tag;                        
            node.ImageIndex = imageIdx;
            node.SelectedImageIndex = imageIdx;

            Filter filter1 = null;
            Filter filter2 = null;
            // Log roots are appended in the order DbStructureInfo returns them.
            if (tag is LogTableInfo)
            {
                nodes.Add(node);
            }
            else
            {
                // Keeps siblings ordered by Filter.Index. The new node goes after every sibling
                // with a smaller Index, and equal Index values keep insertion order. This assumes
                // every sibling's Tag is a Filter.
                int position = 0;
                // The first child under a parent has nothing to compare against and is simply
                // added.
                if (nodes.Count == 0)
                {
                    nodes.Add(node);
                }
                else
                {
                    filter1 = (Filter) tag;
                    // Worked example: siblings with Index 1, 2, 2 and 5 and a new filter with
                    // Index 2 give position 1, so the new node lands ahead of both existing 2s.
                    // With siblings 1 and 3 and a new Index of 5, position 2 equals Count and the
                    // node is appended.
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        filter2 = (Filter) nodes[i].Tag;
                        if (filter2.Index < filter1.Index)
                        {
                            position++;
                        }
                    }
                    if (position < nodes.Count)
                    {
                        nodes.Insert(position, node);
                    }
                    else
                    {
                        nodes.Add(node);
                    }
                }
            }

            // Each added node can change the tree's height, so the tree is resized every time.
            ResizeQueriesTree();

            return node;
        }

        /// <summary>
        /// Removes the node from the tree only. Persistence is handled by the caller. The node must
        /// have a parent, and delete is offered only for filter nodes.
        /// </summary>
        private void RemoveFilterNode(TreeNode node)
        {
            node.Parent.Nodes.Remove(node);
        }

        private void ResizeQueriesTree()
        {
            // The tree gets whatever height the other panels leave, minus 10 pixels of margin. The
            // width is fixed at 150.
            int queriesHeight = 
                navigationControl.Height -
                panelPlaceHolder.Height -
                navActions.Height -
                navCommonTasks.Height -
                navHelp.Height - 10;

            // Worked example: a navigation control 600 high with panels of 50, 150, 120 and 80
            // gives 600 - 50 - 150 - 120 - 80 - 10 = 190 for the tree.
            navQueries.AutoResize(150, queriesHeight);
        }

        /// <summary>
        /// Only needed for ext fields
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool HasExtendedGroup(TreeNode node)
        {
            // Returns true for every node, so the formatter, browser view, find toolbar and query
            // dialogs are always told an extended group is present.
            return true;
        }

        /// <summary>
        /// Counts parent steps up to a root. A root is 0, a filter directly under it is 1, and a
        /// filter under that is 2.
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
        /// Climbs from the selected node to its root. Returns null with no selection or when the
        /// root's Tag is not a LogTableInfo, and RefreshData treats null as "nothing to query".
        /// </summary>
        private LogTableInfo GetTableInfo()
        {
            if (navQueries.SelectedNode != null)
            {
                TreeNode node = navQueries.SelectedNode;
                
                while (node.Parent != null)
                {
                    node = node.Parent;
                }

                // The tag check is repeated by the as-cast, so a root tagged with something else
                // also gives null.
                if (node.Tag != null && node.Tag is LogTableInfo)
                {
                    return node.Tag as LogTableInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the filter sentence using the FilterLines of 
        /// the Filter objects of the currently selected node
        /// and the ascendants of this node
        /// </summary>
        /// <param name="tableInfo"></param>
        /// <returns></returns>
        private string GetFilterSQL(LogTableInfo tableInfo)
        {
            // Without a selection the filter is "", and BuildCommand then writes a count query
            // without a WHERE clause.
            if (navQueries.SelectedNode != null) 
            {
                // The bracketed form is used here, so every level, the selected one included, is
                // wrapped in its own brackets.
                List<FilterLine> filterLines = GetSelectedNodeFilterLines();

                // Check the Find visible
                if (findToolbar.Visible && findToolbar.FilterLines != null)
                {
                    if (filterLines.Count > 0)
                    {
                        // The saved-filter lines are wrapped in an extra pair of brackets before
                        // the find lines are appended. This keeps a find's OR conditions from
                        // mixing with the filter's conditions. For example, "A or B" plus the find
                        // condition F becomes "(A or B) F".
                        filterLines[0].OpenBracketsCount += 1;
                        filterLines[filterLines.Count - 1].ClosedBracketsCount += 1;
                    }

                    for (int i = 0; i < findToolbar.FilterLines.Count; i++)
                    {
                        filterLines.Add(findToolbar.FilterLines[i]);
                    }
                }

                // The combined lines, saved filters first and then the find lines, are turned into
                // SQL text in one pass by the shared filter utilities.
                string sqlFilter = FiltersUtils.ConvertFilterLinesToSQL( filterLines );
                return sqlFilter;
            }

            return "";
        }

        /// <summary>
        /// Returns a list with a merge of the selected node filter and the find filter
        /// </summary>
        /// <returns></returns>
        private List<FilterLine> GetSelectedNodeAndFindFitlerLines()
        {
            // Returns the same merge as GetFilterSQL, but as filter lines for the clear and backup
            // jobs rather than as SQL text.
            int level;
            List<FilterLine> filterLines = GetSelectedNodeFilterLines(true, out level);


            // Check the Find toolbar
            if (findToolbar.Visible && findToolbar.FilterLines != null)
            {
                if (filterLines.Count > 0)
                {
                    // The bracket counts change only on copies, because the node's lines are
                    // cloned in GetSelectedNodeFilterLines, so the saved filters are not altered.
                    filterLines[0].OpenBracketsCount += 1;
                    filterLines[filterLines.Count - 1].ClosedBracketsCount += 1;
                }

                for (int i = 0; i < findToolbar.FilterLines.Count; i++)
                {
                    filterLines.Add(findToolbar.FilterLines[i]);
                }
            }

            return filterLines;
        }

        /// <summary>
        /// The default form wraps every level, the selected node's own lines included, in brackets.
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

        /// <summary>
        /// Used by EditQuery with false, so the filter being edited keeps its own lines without an
        /// extra outer pair of brackets.
        /// </summary>
        private List<FilterLine> GetSelectedNodeFilterLines(bool addParenthesis)
        {
            int level;
            return GetSelectedNodeFilterLines(addParenthesis, out level);
        }

        /// <summary>
        /// Walks from the selected node up to, but not including, the root log node. Each filter's
        /// lines are inserted at the front, so ancestor filters come before descendant filters, and
        /// the conditions of every level are ANDed by nesting. level ends as the depth of the
        /// selected node.
        /// </summary>
        private List<FilterLine> GetSelectedNodeFilterLines(bool addParenthesis, out int level)
        {
            // Worked example: root R, filter A with lines a1 and a2, and its child B with line b1,
            // with B selected and brackets on. At level 0, b1 is both first and last, so it gets
            // one open bracket, one closed bracket and no link operator. At level 1, a2 gets the
            // closed bracket and no link operator, a1 gets the open one, and both are inserted in
            // front. The result is (a1 a2)(b1), and level ends at 2.
            level = 0;
            List<FilterLine> filterLines = new List<FilterLine>();

            TreeNode node = navQueries.SelectedNode;
            while (node.Parent != null)
            {
                // Roots stop the loop, because they have no parent, and add no lines. Nodes whose
                // Tag is not a Filter add nothing but still count toward level.
                if (node.Tag != null && node.Tag is Filter)
                {
                    Filter filter = (Filter)node.Tag;

                    // Walking backwards while inserting at index 0 keeps the filter's own line
                    // order in the result.
                    for (int i = filter.Lines.Count - 1; i >= 0; i--)
                    {
                        // Lines are cloned so the bracket and link-operator changes below do not
                        // change the Filter objects held in the tree.
                        FilterLine filterLine = FiltersUtils.CloneFilterLine(filter.Lines.Lines[i]);
                        if (i == filter.Lines.Count - 1)
                        {
                            // Each filter's lines are wrapped in one pair of brackets. The last
                            // line's link operator is cleared so the next level's lines join
                            // cleanly. With addParenthesis false, only the selected node's own
                            // lines (level 0) stay unbracketed, which is the form the query editor
                            // expects.
                            if (addParenthesis || (!addParenthesis && (level > 0)))
                            {
                                filterLine.ClosedBracketsCount += 1;
                                filterLine.LineLinkOperator = LineLinkOperator.None;
                            }
                        }

                        if (i == 0)
                        {
                            if (addParenthesis || (!addParenthesis && (level > 0)))
                            {
                                filterLine.OpenBracketsCount += 1;
                            }
                        }

                        filterLines.Insert(0, filterLine);
                    }
                }
                // The level is raised after each node, so on exit it is the selected node's depth
                // below its root.
                node = node.Parent;
                level++;
            }

            return filterLines;
        }

        #region Disable

        /// <summary>
        /// Disables the utility if a task is being performed.
        /// </summary>
        /// <param name="disable"></param>
        private void DisableForLoading(bool disable)
        {
            // Called with true when a refresh starts and with false from OnData when it ends. The
            // grid itself is left enabled.
            bool enable = !disable;
            navigationBar.IsEnabled = enable;
            navQueries.Enabled = enable;
            navActions.Enabled = enable;
            navCommonTasks.Enabled = enable;
            findToolbar.Enabled = enable;

            // Focus goes back to the tree when loading ends, so its keyboard shortcuts work again
            // straight away.
            if (enable)
                navQueries.Focus();

            Cursor = disable ? Cursors.WaitCursor : Cursors.Default;
        }

        /// <summary>
        /// Disables the actions that cannot be performed for the default 
        /// filters.
        /// </summary>
        /// <param name="disable"></param>
        private void DisableForFilter(bool disable)
        {
            // Called with !isFilter on each selection, so edit and delete are enabled only for
            // filter nodes.
            bool enable = !disable;

            lblEditQuery.Enabled = enable;
            lblDeleteQuery.Enabled = enable;

            // Worked example: a filter two levels below its root gives 2, which is below 3, so
            // create stays enabled. A node at level 3 turns it off in both the link and the filter
            // menu.
            int level = GetNodeLevel(navQueries.SelectedNode);
            // Creating a query is enabled only while the new filter would still be within
            // allowedLevels.
            lblCreateQuery.Enabled = level < allowedLevels;
            createQueryToolStripMenuItem1.Enabled = level < allowedLevels;
        }

        /// <summary>
        /// Switches the backup link and both context-menu backup items together. ClearEvents reads
        /// the link's state to choose which clear dialog to show.
        /// </summary>
        private void DisableForBackup(bool disable)
        {
            bool enable = !disable;
            lblBackupEvents.Enabled = enable;
            backupEventsToolStripMenuItem.Enabled = enable;
            backupEventsToolStripMenuItem1.Enabled = enable;
        }
        #endregion Disable

        /// <summary>
        /// Worked example: moving up a filter with Index 4 past a sibling with Index 3 gives the
        /// moved filter 3 and the sibling 4. The audit then reports 4 and 3.
        /// </summary>
        private void IntechangeQuerys(Filter filter1, Filter filter2)
        {

            // The two Index values are swapped and both filters are persisted, so the stored order
            // matches the tree after the node swap.
            int tempIdx = filter1.Index;

            filter1.Index = filter2.Index;
            filter2.Index = tempIdx;

            //Interchange the index
            FiltersUtils.UpdateQuery(filter1);
            // Both filters are written back one after the other. If the second write throws, only
            // the first swap is stored.
            FiltersUtils.UpdateQuery(filter2);

            Audit.LogInfo(Properties.Resources.AuditLocationChangedQuery, tempIdx, filter1.Index, 
                Properties.Resources.AuditType);
            // The same message goes out twice: once through Audit.LogInfo and once through
            // Audit.LogInfoDB with the QueryChange type.
            Audit.LogInfoDB((int)EventsManagerAuditType.QueryChange, 
                String.Format(Properties.Resources.AuditLocationChangedQuery, tempIdx, filter1.Index, 
                Properties.Resources.AuditType));

        }

        /// <summary>
        /// Same swap and double audit as for filters, but for log-table roots. The new order is
        /// stored through the database structure info, and the same moved-query audit message is
        /// used.
        /// </summary>
        private void IntechangeLogs(LogTableInfo log1, LogTableInfo log2)
        {

            int tempIdx = log1.Index;

            log1.Index = log2.Index;
            log2.Index = tempIdx;

            //Interchange the index
            DbStructureInfo.UpdateLogTableInfo(log1);
            DbStructureInfo.UpdateLogTableInfo(log2);

            Audit.LogInfo(Properties.Resources.AuditLocationChangedQuery, tempIdx, log1.Index, 
                Properties.Resources.AuditType);
            Audit.LogInfoDB((int)EventsManagerAuditType.QueryChange, 
                String.Format(Properties.Resources.AuditLocationChangedQuery, tempIdx, log1.Index,
                Properties.Resources.AuditType));

        }

        /// <summary>
        /// Only the tree changes here. The callers swap and store the Index values first.
        /// </summary>
        private void InterchangeTreeNodes(TreeNode node1, TreeNode node2)
        {

            // Moves node2 next to node1. For "up", node1 is at index i and node2 at i-1. Removing
            // node2 shifts node1 to i-1, and inserting at i puts node2 after it. For "down", node2
            // goes back in at i, before node1.
            int nodeIndex = node1.Index;
            node2.Remove();

            // Roots have no parent, so they are reinserted into the tree's own node collection.
            if (node1.Parent != null)
            {
                node1.Parent.Nodes.Insert(nodeIndex, node2);
            }
            else
            {
                navQueries.Nodes.Insert(nodeIndex, node2);
            }
        }

        #region Actions

        /// <summary>
        /// Toggles the browser view's customize panel without touching data or queries.
        /// </summary>
        private void CustomizeView()
        {
            // Toggles the customize-view panel.
            browserView.ShowCustomizeView = !browserView.ShowCustomizeView;
        }

        /// <summary>
        /// Ignored while a refresh is running, so the find toolbar cannot change the filter in the
        /// middle of a query.
        /// </summary>
        private void FindEvents()
        {
            if (!backgroundWorkerRefreshData.IsBusy)
            {
                // A second find request closes the toolbar and refreshes without the find filter.
                if (findToolbar.Visible)
                {
                    CloseFindToolbar(true);
                    return;
                }

                // The operation is recorded in the operations audit only when the toolbar is
                // opened, not when a closing click is handled.
                AuditOperation.LogInfo("Snmp browser: find events");

                findToolbar.Show();
                findToolbar.Focus();
            }
        }

        /// <summary>
        /// Builds a clear job for the root table with the given filter lines, runs it in the modal
        /// job dialog, audits it and restarts the view from the first page.
        /// </summary>
        private void ClearEvents(List<FilterLine> filterLines)
        {
            LogTableInfo tableInfo = GetTableInfo();

            // The job targets the active connection, the SNMP log type and the table id of the
            // selected node's root.
            ImpExpJob job = ImportExportSettings.CreateClearJob(ConnectionStringSettings.DbConnInfo, 
                logType, tableInfo.Id, filterLines);

            DRunJob dlg = new DRunJob(job);
            dlg.ShowDialog(this);

            // The audit entries name the selected node and are written once the job dialog closes,
            // whatever its result.
            Audit.LogInfo(Properties.Resources.AuditClearEvents, navQueries.SelectedNode.Text, 
                Properties.Resources.AuditType);
            Audit.LogInfoDB((int)EventsManagerAuditType.EventsDeleted, String.Format(Properties.Resources.AuditClearEvents, 
                navQueries.SelectedNode.Text, Properties.Resources.AuditType));

            // A full refresh follows, so the count and the first page reflect the cleared rows.
            RefreshData();

        }

        /// <summary>
        /// Chooses between the clear-or-backup dialog on the main database and a plain Yes/No
        /// confirmation elsewhere. Both paths act on the selected filter merged with any active
        /// find.
        /// </summary>
        private void ClearEvents()
        {
            // The backup link is enabled only on the main database. On a backup database, only the
            // plain clear with a Yes/No confirmation is offered.
            if (lblBackupEvents.Enabled)
            {
                DialogClearEvents dlg = new DialogClearEvents();

                // The dialog is read-only unless the user holds every bit of READ_DELETE_INSERT. A
                // partial match is not enough.
                dlg.IsReadOnly = !((userRights.GetRightPolicy("EventsBrowser.SNMP") & (UInt32)UserRightsPolicy.PolicyValues.READ_DELETE_INSERT) 
                    == (UInt32)UserRightsPolicy.PolicyValues.READ_DELETE_INSERT);

                // A read-only dialog never runs an action, even when it is closed with OK.
                if (dlg.ShowDialog() == DialogResult.OK && !dlg.IsReadOnly)
                {
                    // The dialog's result picks a plain clear or a backup of the same rows.
                    if (dlg.Result == DialogClearEvents.Action.ClearEvents)
                    {
                        AuditOperation.LogInfo("Snmp browser : Clear Events");
                        // Clearing and backup use the selected filter merged with any active find,
                        // so they act on what is on screen.
                        ClearEvents(GetSelectedNodeAndFindFitlerLines());
                    }
                    else
                    {
                        AuditOperation.LogInfo("Snmp browser : Clear and Backup Events");
                        // "Clear and backup" is a backup job with olderThan 0. In this file
                        // olderThan 0 also selects the audit text without an age.
                        BackupEvents(GetSelectedNodeAndFindFitlerLines(), 0);
                    }
                }
                else
                    return;
            }
            else
            {
                // This confirmation shows no rights detail. CanClearEvents warns afterwards if the
                // rights are missing.
                if (MsgBox.Show(this, Properties.Resources.ConfirmClearAllEvents,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Rights are checked only after the user confirms, and a warning is shown if
                    // they are missing.
                    if (CanClearEvents())
                        ClearEvents(GetSelectedNodeAndFindFitlerLines());
                }
            }
        }

        /// <summary>
        /// Builds a backup job for the selected table, with an age limit in the dialog's units,
        /// runs it modally, audits it and refreshes from the first page.
        /// </summary>
        private void BackupEvents(List<FilterLine> filterLines, int olderThan)
        {
            LogTableInfo tableInfo = GetTableInfo();
            // olderThan is passed to the job unchanged. A value of 0 also reaches here from the
            // "clear and backup" choice.
            ImpExpJob job = ImportExportSettings.CreateBackupJob(ConnectionStringSettings.DbConnInfo, olderThan, 
                logType, tableInfo.Id, filterLines);

            DRunJob dlg = new DRunJob(job);
            dlg.ShowDialog(this);

            // 0 means no age limit and selects the audit message without the "older than" value.
            if (olderThan == 0)
            {
                Audit.LogInfo(Properties.Resources.AuditBackupEvents, navQueries.SelectedNode.Text, 
                    Properties.Resources.AuditType);
                Audit.LogInfoDB((int)EventsManagerAuditType.EventsBackup, String.Format(Properties.Resources.AuditBackupEvents, 
                    navQueries.SelectedNode.Text, Properties.Resources.AuditType));
            }
            else
            {
                Audit.LogInfo(Properties.Resources.AuditBackupEventsEx, olderThan, navQueries.SelectedNode.Text,
                    Properties.Resources.AuditType);
                Audit.LogInfoDB((int)EventsManagerAuditType.EventsBackup, String.Format(Properties.Resources.AuditBackupEventsEx,
                    olderThan, navQueries.SelectedNode.Text, Properties.Resources.AuditType));
            }

            // A full refresh follows, so the view shows whatever the job left in the table.
            RefreshData();
        }
        
        /// <summary>
        /// Offers the backup dialog, which is read-only without the full READ_DELETE_INSERT rights,
        /// and runs a backup of the on-screen rows with the chosen age.
        /// </summary>
        private void BackupEvents()
        {
            DialogBackupEvents dlg = new DialogBackupEvents();

            dlg.IsReadOnly = !((userRights.GetRightPolicy("EventsBrowser.SNMP") & (UInt32)UserRightsPolicy.PolicyValues.READ_DELETE_INSERT) 
                == (UInt32)UserRightsPolicy.PolicyValues.READ_DELETE_INSERT);

            // Cancelling, or a read-only dialog, does nothing further.
            if (dlg.ShowDialog() == DialogResult.OK && !dlg.IsReadOnly)
            {
                AuditOperation.LogInfo("Snmp browser : Backup Events");
                // The age chosen in the dialog is passed through, and 0 selects the audit text
                // without an age.
                BackupEvents(GetSelectedNodeAndFindFitlerLines(), dlg.OlderThan);
            }
        }

        /// <summary>
        /// Opens the query builder for a new child filter under the selected node, with the
        /// inherited lines of that node and its ancestors.
        /// </summary>
        private void CreateQuery()
        {
            try
            {

                int level;
                // The bracketed lines of the selected node and its ancestors are given to the
                // dialog as the inherited conditions.
                List<FilterLine> filterLines = GetSelectedNodeFilterLines(out level);

                // For a new filter, the selected node itself is the parent, so its id is passed.
                DialogQueryBuilder dlg = new DialogQueryBuilder(logType, HasExtendedGroup(navQueries.SelectedNode), 
                    GetFilterParentId(navQueries.SelectedNode));
                // Apply is routed to OnQueryApply, which tells a new filter from an edit by its
                // Id.
                dlg.Apply += new DialogQueryBuilder.ApplyEventHandler(OnQueryApply);
                dlg.Filter = new Filter();
                // Guid.Empty is the marker OnQueryApply uses to call AddNewQuery instead of
                // UpdateQuery.
                dlg.Filter.Id = Guid.Empty;
                // The parent is the log table for a root node, and otherwise the selected filter.
                dlg.Filter.ParentId = navQueries.SelectedNode.Tag is LogTableInfo ?
                    ((LogTableInfo)navQueries.SelectedNode.Tag).Id :
                    ((Filter)navQueries.SelectedNode.Tag).Id;
                // New filters are created with IsViewer set.
                dlg.Filter.IsViewer = true;
                dlg.FilterList = filterLines;
                dlg.StringField = dataFormat;
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Opens the query builder on the selected filter itself, with its own lines unbracketed
        /// and its ancestors' lines bracketed.
        /// </summary>
        private void EditQuery()
        {
            try
            {
                // The false flag leaves the edited filter's lines without their own outer
                // brackets, the form the builder expects.
                List<FilterLine> filterLines = GetSelectedNodeFilterLines(false);

                // The parent node's id is passed, because the filter being edited sits under that
                // parent.
                DialogQueryBuilder dlg = new DialogQueryBuilder(logType, HasExtendedGroup(navQueries.SelectedNode),
                    GetFilterParentId(navQueries.SelectedNode.Parent));
                dlg.Apply += new DialogQueryBuilder.ApplyEventHandler(OnQueryApply);
                // The node's Filter object is handed to the dialog itself, so UpdateQuery receives
                // the edited filter.
                dlg.Filter = (Filter)navQueries.SelectedNode.Tag;
                dlg.FilterList = filterLines;
                dlg.StringField = dataFormat;
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the selected filter after confirmation, removes its node and writes the audit
        /// entries. No data refresh is started here.
        /// </summary>
        private void DeleteQuery()
        {
            try
            {
                // Button2, No, is the default, so pressing Enter does not delete.
                if (MsgBox.Show(Properties.Resources.DeleteFilterConfirmation, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Filter filter = (Filter)navQueries.SelectedNode.Tag;
                    // The name is captured before the delete, for the audit messages written after
                    // it.
                    string filterName = filter.Name;
                    // The stored filter is deleted before its node is removed from the tree.
                    FiltersUtils.DeleteQuery(filter);
                    RemoveFilterNode(navQueries.SelectedNode);

                    Audit.LogInfo(Properties.Resources.AuditDeleteQuery, filterName, Properties.Resources.AuditType);
                    Audit.LogInfoDB((int)EventsManagerAuditType.QueryDeleted, String.Format(Properties.Resources.AuditDeleteQuery,
                        filterName, Properties.Resources.AuditType));

                    AuditOperation.LogInfo("Snmp browser : Delete query", filterName);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Starts in-place editing. BeforeLabelEdit blocks roots, and AfterLabelEdit validates and
        /// saves the new name.
        /// </summary>
        private void RenameQuery()
        {
            navQueries.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Shows the switch dialog modally. Its RefreshConnection event reconnects this page and
        /// refreshes it.
        /// </summary>
        private void SwitchDatabase()
        {
            LANDETROLog.LogInfo(">>");

            DialogSwitchDatabase dlg = new DialogSwitchDatabase();
            // The handler reads the shared connection again, updates the backup actions and
            // refreshes.
            dlg.RefreshConnection += new DialogSwitchDatabase.RefreshConnectionDelegate(dlgSwitch_RefreshConnection);
            dlg.ListUtils = this;
            dlg.ShowDialog();

            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Loads the help topics on first use and opens the configured topic. Any exception is
        /// swallowed.
        /// </summary>
        private void OpenHelp()
        {
            try
            {
                // Help topics are loaded lazily on first use. Failures are ignored so a missing
                // help file cannot break the page.
                if (string.IsNullOrEmpty(helpFile))
                    LoadHelpTopics();

                LaunchHelp(topicId);
            }
            catch
            {
                // Nothing;
            }
        }

        /// <summary>
        /// A filter is moved up only when it has a previous sibling, so the first child does
        /// nothing. Roots go through MoveLogUp instead.
        /// </summary>
        private void MoveQueryUp()
        {
            // The Parent check keeps log roots out, since their tags are not Filter objects.
            if (navQueries.SelectedNode.Parent != null && navQueries.SelectedNode.PrevNode != null)
            {
                IntechangeQuerys((Filter)navQueries.SelectedNode.Tag, (Filter)navQueries.SelectedNode.PrevNode.Tag);
                // The stored indexes are swapped before the nodes, because the node swap changes
                // which node is PrevNode or NextNode.
                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.PrevNode);
            }
        }

        /// <summary>
        /// Mirror of MoveQueryUp. The last child has no NextNode and does nothing.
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
        /// Roots only. The first root has no PrevNode and does nothing.
        /// </summary>
        private void MoveLogUp()
        {
            // The Parent == null check keeps filters out, since their tags are not LogTableInfo.
            if (navQueries.SelectedNode.Parent == null && navQueries.SelectedNode.PrevNode != null)
            {
                IntechangeLogs((LogTableInfo)navQueries.SelectedNode.Tag, (LogTableInfo)navQueries.SelectedNode.PrevNode.Tag);
                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.PrevNode);
            }
        }

        private void MoveLogDown()
        {
            if (navQueries.SelectedNode.Parent == null && navQueries.SelectedNode.NextNode != null)
            {
                IntechangeLogs((LogTableInfo)navQueries.SelectedNode.Tag, (LogTableInfo)navQueries.SelectedNode.NextNode.Tag);
                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.NextNode);
            }
        }

        #endregion Actions

        /// <summary>
        /// Searches the roots in order and stops at the first match. Returns null if no filter has
        /// the id.
        /// </summary>
        private TreeNode FindNode(Guid id)
        {
            TreeNode node = null;

            for (int counter = 0; counter < navQueries.Nodes.Count; counter++)
            {
                node = SearchNode(navQueries.Nodes[counter], id);
                // SearchNode expands every root to search it, which also triggers the lazy filter
                // load. Roots are collapsed again afterwards, and the match's ancestors are
                // re-expanded when it is selected.
                navQueries.Nodes[counter].Collapse();

                if (node != null)
                {
                    break;
                }
            }

            return node;
        }

        /// <summary>
        /// Depth-first search of one subtree for a filter node whose Id matches.
        /// </summary>
        private TreeNode SearchNode(TreeNode node, Guid id)
        {
            Filter filter = null;
            TreeNode foundNode = null;
            node.Expand();

            // Only filter nodes are compared. Children are searched depth-first, and the first
            // match wins.
            foreach (TreeNode item in node.Nodes)
            {
                // filter keeps its last assigned value across iterations, and the Id test below
                // reads whatever it holds.
                if (item.Tag is Filter)
                {
                    filter = (Filter)item.Tag;
                }
                if (filter != null && filter.Id == id)
                {
                    return item;
                }
                
                // The search descends only into nodes that have children.
                if(item.Nodes.Count > 0)
                {
                    foundNode = SearchNode(item, id);
                    if (foundNode != null)
                    {
                        return foundNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces a root's placeholder child with its real top-level filters. It runs from
        /// BeforeExpand, so the filters are in place before the children are drawn.
        /// </summary>
        private void ExpandNode(TreeNode node)
        {
            try
            {
                // A root whose only child has no Tag still holds the placeholder, so the real
                // filters have not been loaded yet. Expanded roots are left as they are.
                if (node.Parent == null && node.Nodes.Count == 1 && node.Nodes[0].Tag == null)
                {
                    // The placeholder is removed first, so the loaded filters are the root's only
                    // children.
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
        /// Stores the new filter, adds its node under the selected node in Index order, selects it
        /// and audits the creation.
        /// </summary>
        private void AddNewQuery(Filter query)
        {
            try
            {
                // Loads the children first, so the new node is not added beside the placeholder
                // and wiped out when the lazy load later clears the node.
                ExpandNode(navQueries.SelectedNode);
                // The flag tells the filter store whether the parent is a log root, which makes
                // this a top-level filter.
                FiltersUtils.AddNewQuery(query, logType, 
                    navQueries.SelectedNode.Tag is LogTableInfo);
                // Added with the filter icon. AddFilterNode places it among its siblings by Index.
                TreeNode node = AddFilterNode(navQueries.SelectedNode.Nodes, query.Name, 1, query);
                navQueries.SelectedNode = node;

                Audit.LogInfo(Properties.Resources.AuditCreateQuery, query.Name,
                    Properties.Resources.AuditType);
                Audit.LogInfoDB((int)EventsManagerAuditType.QueryCreated, String.Format(Properties.Resources.AuditCreateQuery,
                    query.Name, Properties.Resources.AuditType));

            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Stores the edited filter, renames the selected node to match and refreshes, because the
        /// conditions may have changed.
        /// </summary>
        private void UpdateQuery(Filter query)
        {
            try
            {
                FiltersUtils.UpdateQuery(query);

                // The selected node is taken to be the filter that was edited, as EditQuery opened
                // the dialog on it.
                navQueries.SelectedNode.Text = query.Name;

                Audit.LogInfo(Properties.Resources.AuditUpdateQuery, query.Name,
                    Properties.Resources.AuditType);
                Audit.LogInfoDB((int)EventsManagerAuditType.QueryChange,
                    String.Format(Properties.Resources.AuditUpdateQuery,
                    query.Name, Properties.Resources.AuditType));

                // A full refresh follows, so the count and first page use the new conditions.
                RefreshData();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// The handler for the query builder's Apply event, shared by create and edit.
        /// </summary>
        private void OnQueryApply(Filter query)
        {
            // An empty Id marks a newly created filter. Any other Id is an update.
            if (query.Id == Guid.Empty)
            {
                AuditOperation.LogInfo("Snmp browser : Create query", query.Name);
                AddNewQuery(query);
            }
            else
            {
                AuditOperation.LogInfo("Snmp browser : Modify query", query.Name);
                UpdateQuery(query);
            }
        }

        /// <summary>
        /// Hides the find toolbar and, if a find was applied, removes it and optionally refreshes
        /// without it.
        /// </summary>
        private void CloseFindToolbar(bool refresh)
        {
            LANDETROLog.LogInfo(">>");

            findToolbar.Hide();

            // A refresh happens only if a find was actually applied. Closing an unused toolbar
            // costs no query.
            if (findToolbar.FilterLines != null)
            {
                // Cleared before the refresh, because GetFilterSQL adds the find lines whenever
                // FilterLines is not null.
                findToolbar.FilterLines = null;
                if (refresh)
                    RefreshData();
            }
            // The tree gets focus back so that keyboard shortcuts keep working.
            navQueries.Focus();
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// A tag that is neither LogTableInfo nor Filter makes the cast throw InvalidCastException.
        /// </summary>
        private Guid GetFilterParentId(TreeNode node)
        {
            //If a node at level 0 is given, as returns the Id of the Log.
            //Else, if a node of level 1 is given, as returns the Id of the
            //FiltersSettings.Filter
            return node.Tag is LogTableInfo ?
                ((LogTableInfo)node.Tag).Id :
                ((Filter)node.Tag).Id;
        }

        /// <summary>
        /// The user needs every bit of READ_DELETE_INSERT on the SNMP browser policy. Otherwise a
        /// warning is shown and false is returned.
        /// </summary>
        private bool CanClearEvents()
        {
            if ((userRights.GetRightPolicy("EventsBrowser.SNMP") & (UInt32)UserRightsPolicy.PolicyValues.READ_DELETE_INSERT) != (UInt32)UserRightsPolicy.PolicyValues.READ_DELETE_INSERT)
            {
                MsgBox.Show(Properties.Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        #region Timer 

        /// <summary>
        /// Paired with EnableAutoRefresh around user actions. Both do nothing while auto-refresh is
        /// off.
        /// </summary>
        private void DisableAutoRefresh()
        {
            // Only stops the timer if auto-refresh was switched on. EnableAutoRefresh restarts it
            // under the same condition.
            if (IsAutorefreshEnable)
            {
                timerAutorefresh.Stop();
            }
        }

        /// <summary>
        /// Pumps messages while waiting, so the UI stays responsive and the posted count and data
        /// can arrive.
        /// </summary>
        private void EnableAutoRefresh()
        {
            // Blocks until the current refresh ends before the timer can restart, so an
            // auto-refresh tick never overlaps a refresh started by the action.
            while (backgroundWorkerRefreshData.IsBusy)
            {
                Application.DoEvents();
            }
            if (IsAutorefreshEnable)
            {
                timerAutorefresh.Start();
            }
        }

        #endregion Timer

        #region Export Query

        /// <summary>
        /// Exports the rows of the selected node through the run-export dialog, using the grid's
        /// sort and visible columns.
        /// </summary>
        private void ExportQuery()
        {
            DialogExportQuery exptDlg = new DialogExportQuery();
            if (exptDlg.ShowDialog() == DialogResult.OK)
            {
                // An empty file name ends the export without opening the run dialog.
                if (exptDlg.Filename != "")
                {
                    string cnString = this.ConnectionString;
                    LogTableInfo tableInfo = GetTableInfo();
                    string tableName = tableInfo.TableName;
                    string sortColumn = BuildSortColumn();
                    // The export filter comes from the node and its ancestors only. Any active
                    // find is not included.
                    string filterRestriction = this.GetFilterRestriction();

                    // Only the columns that are visible now are exported.
                    List<SelectedFieldExportQuery> columns = GetSelectedColumn();

                    DialogRunExport dlg = new DialogRunExport();
                    
                    dlg.FileName = exptDlg.Filename;
                    dlg.TableName = tableName;
                    dlg.ConnectionString = cnString;
                    dlg.Columns = columns;
                    dlg.Filters = filterRestriction;
                    // The export uses the same ORDER BY text as the grid, so the file matches the
                    // on-screen order.
                    dlg.SortColumn = sortColumn;

                    dlg.CurrentlogType = LogType.snmp;

                    AuditOperation.LogInfo("Snmp browser : Export query");

                    dlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Maps each visible column to an export descriptor, keeping the order the browser view
        /// reported.
        /// </summary>
        private List<SelectedFieldExportQuery> GetSelectedColumn()
        {
            SelectedFieldExportQuery selQuery = null;
            List<SelectedFieldExportQuery> columns = new List<SelectedFieldExportQuery>();

            // The list comes from the last ColumnsChanged event. Hidden columns are skipped.
            foreach (ColumnHeaderItem item in currentSelectedColumns)
            {
                if (item.Visible)
                {
                    selQuery = new SelectedFieldExportQuery(item.SqlFieldName, item.FieldName, item.Id,
                        item.IsExtended, item.FieldType);

                    columns.Add(selQuery);
                }
            }

            return columns;
        }

        /// <summary>
        /// Returns a the filter restriction for the export Thread. The filter Before the select not work.
        /// </summary>
        private string GetFilterRestriction()
        {
            // Unlike BuildCommand, the text is not quote-doubled, because it is passed to the
            // export as plain SQL.
            int level;
            List<FilterLine> filterLines = GetSelectedNodeFilterLines(true, out level);
            // Bracketed lines of the selected node and its ancestors, without the find toolbar.
            string sqlFilter = FiltersUtils.ConvertFilterLinesToSQL(filterLines);
            return sqlFilter;
        }

        #endregion Export Query

        #region Race conditions Methods

        /// <summary>
        /// Stop the backgroundWorkerRefreshData if exists
        /// </summary>
        private void StopQuery()
        {

            //It can not cancel the command when is executed
            while (!IsQueryInExecution && backgroundWorkerRefreshData.IsBusy)
            {
                // Pumping messages lets the navigation bar stay live while the worker gets to its
                // queries.
                Application.DoEvents();
            }
            LANDETROLog.LogInfo("Try to stop the query");

            //Cancels the backgroundWorkerRefreshData
            if (backgroundWorkerRefreshData.IsBusy)
            {
                //The Cancellation is Pending and waiting for execute the Cancel Command

                backgroundWorkerRefreshData.CancelAsync();

                // CancellationPending is true right after CancelAsync, because the worker allows
                // cancellation. RefreshDataThread never reads it, so stopping depends on the
                // command cancel below.
                if (backgroundWorkerRefreshData.CancellationPending)
                {
                    LANDETROLog.LogInfo("Send stop query command >> ");
                    //Cancels Command
                    dataLayer.CancelCommand();

                    LANDETROLog.LogInfo("<<");
                }

            }
        }

        #endregion Race conditions Methods

    //################# Tree events ##################

        private void SNMPTrapsEventsBrowserView_Load(object sender, EventArgs e)
        {
            // Sets the connection, rights and formatter defaults and starts the OID loader before
            // any tree node exists.
            Initialize();
            // The roots are built and the first one selected, then the colour rules are loaded.
            RefreshFiltersTree();
            LoadColorFilters();
        }

        private void SNMPTrapsEventsBrowserView_Resize(object sender, EventArgs e)
        {
            ResizeQueriesTree();
        }

    //############## Navigation events ###############

        private void navigationBar_PositionChanged(object sender, EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // A page change only runs the data query. The count and total stay as they were.
            RefreshPageData();
            LANDETROLog.LogInfo("<<");
        }

    //################## Tree events #################

        private void navQueries_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Loads a root's filters on its first expand. Later expands find no placeholder and
            // change nothing.
            ExpandNode(e.Node);            
        }

        private void navQueries_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Expanding or collapsing changes how much room the tree needs.
            ResizeQueriesTree();
        }

        private void navQueries_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            ResizeQueriesTree();
        }

        /// <summary>
        /// On a new selection the handler stops auto-refresh, drops any find and restarts the view
        /// with the new node's filters. It also updates the header, status bar, action states and
        /// context menu.
        /// </summary>
        private void navQueries_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // The navigation bar's auto-refresh setting is reset and the timer stopped, so a new
            // node never inherits the old interval.
            navigationBar.ResetAutorefresh();
            DisableAutoRefresh();
            // Closed without its own refresh, since RefreshData follows a few lines below.
            CloseFindToolbar(false);
            // The same flag goes to the formatter, grid and find toolbar, so they agree.
            dataFormat.HasExtendedGroup = HasExtendedGroup(e.Node);
            browserView.HasExtendedGroup = dataFormat.HasExtendedGroup;
            findToolbar.HasExtendedGroup = browserView.HasExtendedGroup;
            // Started before the header is set. The posted count later overwrites this title with
            // the counted one.
            RefreshData();
            pageHeader.Title = BuildLogName(e.Node);
            pageHeader.Description = BuildLogDescription(e.Node);

            pageHeader.ImageMain = e.Node.Parent == null ?
                Properties.Resources.EventLog32 : Properties.Resources.EventLogFilter32;

            Framework.SetStatusBar(String.Format(Properties.Resources.StatusBarTextNoEvt, 
                ConnectionStringSettings.DatbaseName, navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : Name), -1, false);

            // Filter nodes get edit and delete and the filter menu. Roots get the log menu.
            bool isFilter = e.Node.Tag is Filter;

            // The create-query depth limit is also checked inside DisableForFilter.
            DisableForFilter(!isFilter);

            DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);
            // The context menu is assigned per node when it is selected.
            e.Node.ContextMenuStrip = isFilter ? contextMenuStripFilterNode : contextMenuStripNode;
            LANDETROLog.LogInfo("<<");
        }

        private void navQueries_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Log table nodes cannot be renamed.
            if (e.Node.Tag is LogTableInfo)
                e.CancelEdit = true;
        }

        /// <summary>
        /// Saves a rename only when the trimmed name differs ignoring case, is not empty and is not
        /// used by a sibling. Otherwise the edit is cancelled.
        /// </summary>
        private void navQueries_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            bool cancel = true;

            // Label is null when the edit ended with no change, and then the edit is cancelled.
            if (e.Label != null)
            {
                Filter filter = e.Node.Tag as Filter;
                // Surrounding spaces are trimmed, so a name of only spaces becomes empty and is
                // rejected.
                string newName = e.Label.Trim();
                // The comparison ignores case, so a change in case alone is not saved.
                if (String.Compare(newName, filter.Name, true) != 0)
                {
                    // An empty name or a name already used under the same parent is rejected, and
                    // the edit is cancelled.
                    if (newName.Length == 0 || 
                        FiltersUtils.ExistsFilterName(GetFilterParentId(e.Node.Parent), newName))
                    {
                        MsgBox.Show(this, Properties.Resources.NameMustBeUnique, 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        string oldName = filter.Name;
                        // Patches only the "name (" part of the header so the count shown in the
                        // title stays the same.
                        pageHeader.Title = pageHeader.Title.Replace(String.Format("{0} (", filter.Name),
                            String.Format("{0} (", newName));
                        // The name is changed on the node's Filter object and then stored. The
                        // tree shows the new label because the edit is not cancelled.
                        filter.Name = newName;
                        FiltersUtils.UpdateQuery(filter);
                        // Not cancelling lets the tree keep the typed label.
                        cancel = false;

                        Audit.LogInfo(Properties.Resources.AuditRenameQuery, oldName, filter.Name,
                            Properties.Resources.AuditType);
                        Audit.LogInfoDB((int)EventsManagerAuditType.QueryChange,
                            String.Format(Properties.Resources.AuditRenameQuery, oldName,filter.Name,
                            Properties.Resources.AuditType));
                    }
                }
            }

            // A cancelled edit makes the tree restore the old label.
            e.CancelEdit = cancel;
        }

    //################# Key Events ###################

        /// <summary>
        /// Control the keyboard events to the filters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void navQueries_TreeKeyDown(object sender, KeyEventArgs e)
        {
            // Delete and rename work only on filter nodes, never on log roots.
            if ((e.KeyCode == Keys.Delete) && (navQueries.SelectedNode.Parent != null))
            {
                // Each shortcut is wrapped in the same pause and resume of auto-refresh as the
                // links and menus.
                DisableAutoRefresh();
                DeleteQuery();
                EnableAutoRefresh();
            }
            else if (e.KeyCode == Keys.F5)
            {
                DisableAutoRefresh();
                //Releases the refresh Thread Or Databse Connection
                RefreshData();
                EnableAutoRefresh();
            }
            else if ((e.KeyCode == Keys.F2) && (navQueries.SelectedNode.Parent != null))
            {
                DisableAutoRefresh();
                RenameQuery();
                EnableAutoRefresh();
            }
            else if ((e.KeyCode == Keys.F) && e.Control)
            {
                DisableAutoRefresh();
                FindEvents();
                // SuppressKeyPress keeps Ctrl+F from also reaching the tree as a typed character.
                e.SuppressKeyPress = true;
                EnableAutoRefresh();
            }
            else if ((e.KeyCode == Keys.Up) && e.Control)
            {
                DisableAutoRefresh();
                // Roots are reordered as log tables and other nodes as filters, with the same
                // shortcut.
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
            else if ((e.KeyCode == Keys.Down) && e.Control)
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

    //################# Browser events ###############

        private void browserView_ColorsChanged(object sender, EventArgs e)
        {
            // Only the colours are recomputed, on the rows already loaded, with no new query.
            dataFormat.ColorFilters = browserView.ColorFilters;
            // Recolours the rows already loaded without querying again.
            BuildColorsCache(browserView.Data);
            browserView.RefreshList();
        }

        private void browserView_ColumnsSort(object sender, EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // A new sort order restarts from the first page with a fresh count.
            RefreshData();
            LANDETROLog.LogInfo("<<");
        }

        private void browserView_ColumnsChanged(List<ColumnHeaderItem> columnsList)
        {
            // Kept for export and passed to the find toolbar, so both see the same columns.
            currentSelectedColumns = columnsList;
            findToolbar.ColumnsList = columnsList;
        }

        private void browserView_RefreshListData(object sender, System.EventArgs e)
        {
            // Resets to the first page before refreshing.
            navigationBar.Position = 1;
            // RefreshData then resets the navigation position and runs the count again.
            RefreshData();
        }
      
        private void browserView_FindEvents(object sender, EventArgs e)
        {
            // The grid's find request takes the same path as the find link, toggle behaviour
            // included.
            DisableAutoRefresh();
            FindEvents();
            EnableAutoRefresh();
        }

    //################# Links events #################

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

        private void findToolbar_Close(object sender, EventArgs e)
        {
            // Closing from the toolbar itself refreshes, because the view should no longer be
            // filtered by the find.
            CloseFindToolbar(true);
        }

        private void findToolbar_Find(object sender, EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // The toolbar's FilterLines now hold the find, so GetFilterSQL adds them to the
            // command.
            RefreshData();
            LANDETROLog.LogInfo("<<");
        }

    //############## ContextMenuStrip Events #########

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

    //############# Async query threads ##############

        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is copied to Result so the completion handler can tell a full refresh
            // from a page refresh.
            e.Result = e.Argument;
            // The cast relies on RefreshData always passing a bool as the worker argument.
            bool refreshCount = (bool)e.Argument;
            RefreshDataThread(refreshCount);
        }

        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // Runs on the UI thread once the worker ends, whatever the outcome, so the stop button
            // is always switched off.
            navigationBar.DisableStopButton();

            bool refreshCount = (bool)e.Result;
        }

        private void backgroundWorkerLoadOids_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread, and its result is passed to the completion handler through
            // e.Result.
            e.Result = SnmpInfoMgr.LoadSnmpInfo();
        }

        private void backgroundWorkerLoadOids_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The load result is expected to be a SnmpOid. A worker exception would surface here
            // through e.Result.
            dataFormat.SnmpOid = (SnmpOid)e.Result;
            // Descriptions are redrawn once the OID data reaches the formatter.
            browserView.UpdateDescription();
        }

        /// <summary>
        /// Raised by the switch dialog after the shared connection has changed.
        /// </summary>
        void dlgSwitch_RefreshConnection()
        {
            DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);
            ConnectionString = ConnectionStringSettings.ConnectionString;
            // A full refresh against the new database from its first page.
            RefreshData();
        }

        /// <summary>
        /// The link and both context-menu export items all run the same export.
        /// </summary>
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

        private void browserView_ColumnsChanged()
        {
        }

        private void qsdMinimizedButton_buttonClick(object sender, EventArgs e)
        {

        }

        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            // Sends a "select" request through the host framework to the page with id
            // "idComputers", with "initWizard" as an argument. OnRequest here handles the same
            // kind of select request for "showsnmpcriticalevents".
            Framework.SendRequest(ID, "idComputers", "select", false, "initWizard");
        }

        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            OpenHelp();
        }

        private void actionQucikLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The quick-launch link reuses the header button's handler.
            headerPanelBorder_ShowQLConsoleClick(sender, new EventArgs());
        }

        /// <summary>
        /// Opens the FAQ link from the help topics file and loads that file first if it has not
        /// been read.
        /// </summary>
        private void actionLinkFAQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // faqLink is null until the topics are loaded. If the file has no FaqLink entry, it
            // becomes "".
            if (faqLink == null)
                LoadHelpTopics();
            // Process.Start with a link opens it in the system's default handler. An empty entry
            // does nothing.
            if (!string.IsNullOrEmpty(faqLink))
                Process.Start(faqLink);
        }

        private void navigationBar_StopQuery(object sender, EventArgs e)
        {
            // Triggered by the navigation bar's stop button, which is enabled only while a refresh
            // is pending.
            StopQuery();
        }

        private void timerAutorefresh_Tick(object sender, EventArgs e)
        {
            // The timer is restarted after the refresh completes, so the interval counts from the
            // end of a refresh rather than its start. A slow query cannot queue up ticks.
            RefreshData();
            while (backgroundWorkerRefreshData.IsBusy)
            {
                Application.DoEvents();
            }
            // The timer is stopped and started again so that its interval is counted from here.
            LANDETROLog.LogInfo("Refresh timmer");
            timerAutorefresh.Stop();
            timerAutorefresh.Start();
        }
        /// <summary>
        /// Applies the interval chosen in the navigation bar. It always stops first, so a changed
        /// interval starts counting from zero.
        /// </summary>
        private void navigationBar_AutorefreshQuery(object sender, EventArgs e)
        {
            // The flag is cleared first, so a 0-second choice leaves auto-refresh fully off for
            // the action handlers as well.
            IsAutorefreshEnable = false;
            timerAutorefresh.Stop();
            // 0 seconds turns auto-refresh off. For example, 30 seconds gives a 30000 ms interval.
            if (navigationBar.Seconds != 0)
            {
                IsAutorefreshEnable = true;
                timerAutorefresh.Interval = (navigationBar.Seconds * 1000);
                timerAutorefresh.Start();
            }

        }
        
        /// <summary>
        /// Opens the HTML report dialog for the selected node's rows, using the grid's sort and the
        /// node filters without the find.
        /// </summary>
        private void eventsHeaderExport_ExportToHtmlEvent(object sender, EventArgs e)
        {
            // Auto-refresh is paused while the report dialog is open and resumed after it closes.
            DisableAutoRefresh();

            DialogExportHTMLReport exportHTMLReport = new DialogExportHTMLReport();

            string cnString = this.ConnectionString;
            LogTableInfo tableInfo = GetTableInfo();
            string tableName = tableInfo.TableName;
            string sortColumn = BuildSortColumn();
            // The same restriction as the query export: the node and its ancestors, not the find
            // toolbar.
            string filterRestriction = this.GetFilterRestriction();

            exportHTMLReport.TableName = tableName;
            exportHTMLReport.ConnectionString = cnString;
            exportHTMLReport.Filters = filterRestriction;
            exportHTMLReport.SortColumn = sortColumn;
            exportHTMLReport.SelectedLogType = LogType.snmp;
            // The report is titled with the selected node's text.
            exportHTMLReport.FilterName = navQueries.SelectedNode.Text;

            // The long product name from branding is passed to the report.
            Branding branding = new Branding();
            exportHTMLReport.ESMProductName = branding.GetProperty("ProductNameLong");

            AuditOperation.LogInfo("SNMP Browser : Export events");

            // Modal, so EnableAutoRefresh below runs only after the report dialog is closed.
            exportHTMLReport.ShowDialog();

            EnableAutoRefresh();
        }

        /// <summary>
        /// Delegate types for posting results from the refresh worker to the UI thread with
        /// BeginInvoke.
        /// </summary>
        private delegate void OnDataDelegate(DataTable data);
        private delegate void OnSetCountDelegate(int count);

        #region Component Designer generated code

        /// <summary>
        /// Container that owns the image lists, context menus and timer created with it. Dispose
        /// releases them.
        /// </summary>
        private IContainer components;
        private ActionsNavigationPanelEx navHelp;
        private ActionsNavigationPanel navActions;
        private ActionsNavigationPanel navCommonTasks;
        /// <summary>
        /// Tree of log-table roots and nested filters. Its events drive selection, lazy loading,
        /// renames and shortcuts.
        /// </summary>
        private TreeNavigationPanel navQueries;
        private ActionLinkLabel lblSwitchDatabase;
        private ActionLinkLabel lblCreateQuery;
        private ActionLinkLabel lblCustomizeView;
        private ActionLinkLabel lblClearAllEvents;
        private ActionLinkLabel lblBackupEvents;
        private ActionLinkLabel lblFindEvents;
        private ActionLinkLabel lblEditQuery;
        private ActionLinkLabel lblDeleteQuery;
        private ActionLinkLabel lblHelp;
        private System.Windows.Forms.Panel panelMain;
        /// <summary>
        /// The grid of events. Its sort, colour, column, find and refresh events all lead back into
        /// this page.
        /// </summary>
        private BrowserView browserView;
        private NavigationBar navigationBar;
        /// <summary>
        /// FilterLines is null when no find is applied, and both GetFilterSQL and CloseFindToolbar
        /// test for that.
        /// </summary>
        private FindToolbar findToolbar;
        private ContextMenuStrip contextMenuStripFilterNode;
        private ToolStripMenuItem createQueryToolStripMenuItem1;
        private ToolStripMenuItem deleteQueryToolStripMenuItem;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem clearAllEventsToolStripMenuItem1;
        private ToolStripMenuItem backupEventsToolStripMenuItem1;
        private ToolStripMenuItem findEventsToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem refreshToolStripMenuItem11;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem editQueryToolStripMenuItem;
        private ContextMenuStrip contextMenuStripNode;
        private ToolStripMenuItem createQueryToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem clearAllEventsToolStripMenuItem;
        private ToolStripMenuItem backupEventsToolStripMenuItem;
        private ToolStripMenuItem findEventsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem refreshToolStripMenuItem;
        /// <summary>
        /// WorkerSupportsCancellation is set in InitializeComponent, which CancelAsync needs to
        /// avoid throwing in StopQuery and OnClose.
        /// </summary>
        private BackgroundWorker backgroundWorkerRefreshData;
        private ImageList imageList;
        private ImageList imageListView;
        /// <summary>
        /// Loads the SNMP OID data once, from Initialize, and hands it to the formatter when done.
        /// </summary>
        private BackgroundWorker backgroundWorkerLoadOids;
        private ToolStripMenuItem toolStripMenuItemMoveLogUp;
        private ToolStripMenuItem toolStripMenuItemMoveLogDown;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem toolStripMenuItemMoveUp;
        private ToolStripMenuItem toolStripMenuItemMoveDown;
        private ToolStripSeparator toolStripSeparator1;
        private PageHeader pageHeader;
        private ActionLinkLabel lblExportQuery;
        private ToolStripMenuItem exportQueryMenuItem;
        private ToolStripMenuItem exportQueryMenuItem1;
        private HeaderPanelBorder headerPanelBorder;
        private ActionLinkLabel actionQucikLaunch;
        private ActionLinkLabel actionLinkFAQ;
        /// <summary>
        /// A Windows Forms timer, so its ticks run on the UI thread and the handler can start
        /// refreshes and pump messages directly.
        /// </summary>
        private System.Windows.Forms.Timer timerAutorefresh;
        private EventsHeaderExport eventsHeaderExport;
        private System.Windows.Forms.Panel panelHeaderExport;

        /// <summary>
        /// Releases the designer components, then the base page's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies the localized resources and wires every event handler used
        /// above. Changing control names or event wiring here changes which handlers run.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SNMPTrapsEventsBrowserView));
            DefaultDataFormatter defaultDataFormatter1 = new DefaultDataFormatter();
            DefaultDataFormatter defaultDataFormatter2 = new DefaultDataFormatter();
            navHelp = new ActionsNavigationPanelEx();
            lblHelp = new ActionLinkLabel();
            actionLinkFAQ = new ActionLinkLabel();
            navActions = new ActionsNavigationPanel();
            lblClearAllEvents = new ActionLinkLabel();
            lblBackupEvents = new ActionLinkLabel();
            lblFindEvents = new ActionLinkLabel();
            lblExportQuery = new ActionLinkLabel();
            lblEditQuery = new ActionLinkLabel();
            lblDeleteQuery = new ActionLinkLabel();
            navCommonTasks = new ActionsNavigationPanel();
            lblSwitchDatabase = new ActionLinkLabel();
            lblCreateQuery = new ActionLinkLabel();
            lblCustomizeView = new ActionLinkLabel();
            actionQucikLaunch = new ActionLinkLabel();
            navQueries = new TreeNavigationPanel();
            imageList = new ImageList(components);
            panelMain = new System.Windows.Forms.Panel();
            browserView = new BrowserView();
            imageListView = new ImageList(components);
            navigationBar = new NavigationBar();
            findToolbar = new FindToolbar();
            contextMenuStripFilterNode = new ContextMenuStrip(components);
            createQueryToolStripMenuItem1 = new ToolStripMenuItem();
            deleteQueryToolStripMenuItem = new ToolStripMenuItem();
            renameToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            clearAllEventsToolStripMenuItem1 = new ToolStripMenuItem();
            backupEventsToolStripMenuItem1 = new ToolStripMenuItem();
            findEventsToolStripMenuItem1 = new ToolStripMenuItem();
            exportQueryMenuItem1 = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            toolStripMenuItemMoveUp = new ToolStripMenuItem();
            toolStripMenuItemMoveDown = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            refreshToolStripMenuItem11 = new ToolStripMenuItem();
            toolStripSeparator6 = new ToolStripSeparator();
            editQueryToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStripNode = new ContextMenuStrip(components);
            createQueryToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            clearAllEventsToolStripMenuItem = new ToolStripMenuItem();
            backupEventsToolStripMenuItem = new ToolStripMenuItem();
            findEventsToolStripMenuItem = new ToolStripMenuItem();
            exportQueryMenuItem = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            toolStripMenuItemMoveLogUp = new ToolStripMenuItem();
            toolStripMenuItemMoveLogDown = new ToolStripMenuItem();
            toolStripSeparator7 = new ToolStripSeparator();
            refreshToolStripMenuItem = new ToolStripMenuItem();
            backgroundWorkerRefreshData = new BackgroundWorker();
            backgroundWorkerLoadOids = new BackgroundWorker();
            pageHeader = new PageHeader();
            headerPanelBorder = new HeaderPanelBorder();
            timerAutorefresh = new System.Windows.Forms.Timer(components);
            eventsHeaderExport = new EventsHeaderExport();
            panelHeaderExport = new System.Windows.Forms.Panel();
            navigationControl.SuspendLayout();
            panelPageContent.SuspendLayout();
            panelMain.SuspendLayout();
            contextMenuStripFilterNode.SuspendLayout();
            contextMenuStripNode.SuspendLayout();
            panelHeaderExport.SuspendLayout();
            SuspendLayout();
            // 
            // navigationControl
            // 
            navigationControl.Controls.Add(navHelp);
            navigationControl.Controls.Add(navActions);
            navigationControl.Controls.Add(navCommonTasks);
            navigationControl.Controls.Add(navQueries);
            resources.ApplyResources(navigationControl, "navigationControl");
            navigationControl.Controls.SetChildIndex(panelPlaceHolder, 0);
            navigationControl.Controls.SetChildIndex(navQueries, 0);
            navigationControl.Controls.SetChildIndex(navCommonTasks, 0);
            navigationControl.Controls.SetChildIndex(navActions, 0);
            navigationControl.Controls.SetChildIndex(navHelp, 0);
            // 
            // panelPageContent
            // 
            panelPageContent.Controls.Add(panelMain);
            panelPageContent.Controls.Add(panelHeaderExport);
            panelPageContent.Controls.Add(headerPanelBorder);
            panelPageContent.Controls.Add(findToolbar);
            resources.ApplyResources(panelPageContent, "panelPageContent");
            // 
            // panelPlaceHolder
            // 
            resources.ApplyResources(panelPlaceHolder, "panelPlaceHolder");
            // 
            // splitter
            // 
            resources.ApplyResources(splitter, "splitter");
            // 
            // navHelp
            // 
            navHelp.ActionsList.Add(lblHelp);
            navHelp.ActionsList.Add(actionLinkFAQ);
            navHelp.BackColor = SystemColors.Window;
            resources.ApplyResources(navHelp, "navHelp");
            navHelp.Image = (Image)resources.GetObject("navHelp.Image");
            navHelp.Name = "navHelp";
            navHelp.TabStop = false;
            navHelp.Title = "Help:";
            // 
            // lblHelp
            // 
            resources.ApplyResources(lblHelp, "lblHelp");
            lblHelp.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblHelp.LinkColor = Color.RoyalBlue;
            lblHelp.Name = "lblHelp";
            lblHelp.StartsGroup = false;
            lblHelp.TabStop = true;
            lblHelp.VisitedLinkColor = Color.RoyalBlue;
            lblHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(lblHelp_LinkClicked);
            // 
            // actionLinkFAQ
            // 
            resources.ApplyResources(actionLinkFAQ, "actionLinkFAQ");
            actionLinkFAQ.LinkBehavior = LinkBehavior.AlwaysUnderline;
            actionLinkFAQ.LinkColor = Color.RoyalBlue;
            actionLinkFAQ.Name = "actionLinkFAQ";
            actionLinkFAQ.StartsGroup = false;
            actionLinkFAQ.TabStop = true;
            actionLinkFAQ.VisitedLinkColor = Color.RoyalBlue;
            actionLinkFAQ.LinkClicked += new LinkLabelLinkClickedEventHandler(actionLinkFAQ_LinkClicked);
            // 
            // navActions
            // 
            navActions.ActionsList.Add(lblClearAllEvents);
            navActions.ActionsList.Add(lblBackupEvents);
            navActions.ActionsList.Add(lblFindEvents);
            navActions.ActionsList.Add(lblExportQuery);
            navActions.ActionsList.Add(lblEditQuery);
            navActions.ActionsList.Add(lblDeleteQuery);
            navActions.BackColor = SystemColors.Window;
            resources.ApplyResources(navActions, "navActions");
            navActions.Name = "navActions";
            navActions.TabStop = false;
            navActions.Title = "Actions:";
            // 
            // lblClearAllEvents
            // 
            resources.ApplyResources(lblClearAllEvents, "lblClearAllEvents");
            lblClearAllEvents.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblClearAllEvents.LinkColor = Color.RoyalBlue;
            lblClearAllEvents.Name = "lblClearAllEvents";
            lblClearAllEvents.StartsGroup = false;
            lblClearAllEvents.TabStop = true;
            lblClearAllEvents.VisitedLinkColor = Color.RoyalBlue;
            lblClearAllEvents.LinkClicked += new LinkLabelLinkClickedEventHandler(lblClearAllEvents_LinkClicked);
            // 
            // lblBackupEvents
            // 
            resources.ApplyResources(lblBackupEvents, "lblBackupEvents");
            lblBackupEvents.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblBackupEvents.LinkColor = Color.RoyalBlue;
            lblBackupEvents.Name = "lblBackupEvents";
            lblBackupEvents.StartsGroup = false;
            lblBackupEvents.TabStop = true;
            lblBackupEvents.VisitedLinkColor = Color.RoyalBlue;
            lblBackupEvents.LinkClicked += new LinkLabelLinkClickedEventHandler(lblBackupEvents_LinkClicked);
            // 
            // lblFindEvents
            // 
            resources.ApplyResources(lblFindEvents, "lblFindEvents");
            lblFindEvents.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblFindEvents.LinkColor = Color.RoyalBlue;
            lblFindEvents.Name = "lblFindEvents";
            lblFindEvents.StartsGroup = false;
            lblFindEvents.TabStop = true;
            lblFindEvents.VisitedLinkColor = Color.RoyalBlue;
            lblFindEvents.LinkClicked += new LinkLabelLinkClickedEventHandler(lblFindEvents_LinkClicked);
            // 
            // lblExportQuery
            // 
            resources.ApplyResources(lblExportQuery, "lblExportQuery");
            lblExportQuery.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblExportQuery.LinkColor = Color.RoyalBlue;
            lblExportQuery.Name = "lblExportQuery";
            lblExportQuery.StartsGroup = false;
            lblExportQuery.TabStop = true;
            lblExportQuery.VisitedLinkColor = Color.RoyalBlue;
            lblExportQuery.LinkClicked += new LinkLabelLinkClickedEventHandler(lblExportQuery_LinkClicked);
            // 
            // lblEditQuery
            // 
            resources.ApplyResources(lblEditQuery, "lblEditQuery");
            lblEditQuery.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblEditQuery.LinkColor = Color.RoyalBlue;
            lblEditQuery.Name = "lblEditQuery";
            lblEditQuery.StartsGroup = true;
            lblEditQuery.TabStop = true;
            lblEditQuery.VisitedLinkColor = Color.RoyalBlue;
            lblEditQuery.LinkClicked += new LinkLabelLinkClickedEventHandler(lblEditQuery_LinkClicked);
            // 
            // lblDeleteQuery
            // 
            resources.ApplyResources(lblDeleteQuery, "lblDeleteQuery");
            lblDeleteQuery.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblDeleteQuery.LinkColor = Color.RoyalBlue;
            lblDeleteQuery.Name = "lblDeleteQuery";
            lblDeleteQuery.StartsGroup = false;
            lblDeleteQuery.TabStop = true;
            lblDeleteQuery.VisitedLinkColor = Color.RoyalBlue;
            lblDeleteQuery.LinkClicked += new LinkLabelLinkClickedEventHandler(lblDeleteQuery_LinkClicked);
            // 
            // navCommonTasks
            // 
            navCommonTasks.ActionsList.Add(lblSwitchDatabase);
            navCommonTasks.ActionsList.Add(lblCreateQuery);
            navCommonTasks.ActionsList.Add(lblCustomizeView);
            navCommonTasks.ActionsList.Add(actionQucikLaunch);
            navCommonTasks.BackColor = SystemColors.Window;
            resources.ApplyResources(navCommonTasks, "navCommonTasks");
            navCommonTasks.Name = "navCommonTasks";
            navCommonTasks.TabStop = false;
            navCommonTasks.Title = "Common Tasks:";
            // 
            // lblSwitchDatabase
            // 
            resources.ApplyResources(lblSwitchDatabase, "lblSwitchDatabase");
            lblSwitchDatabase.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblSwitchDatabase.LinkColor = Color.RoyalBlue;
            lblSwitchDatabase.Name = "lblSwitchDatabase";
            lblSwitchDatabase.StartsGroup = false;
            lblSwitchDatabase.TabStop = true;
            lblSwitchDatabase.VisitedLinkColor = Color.RoyalBlue;
            lblSwitchDatabase.LinkClicked += new LinkLabelLinkClickedEventHandler(lblSwitchDatabase_LinkClicked);
            // 
            // lblCreateQuery
            // 
            resources.ApplyResources(lblCreateQuery, "lblCreateQuery");
            lblCreateQuery.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblCreateQuery.LinkColor = Color.RoyalBlue;
            lblCreateQuery.Name = "lblCreateQuery";
            lblCreateQuery.StartsGroup = false;
            lblCreateQuery.TabStop = true;
            lblCreateQuery.VisitedLinkColor = Color.RoyalBlue;
            lblCreateQuery.LinkClicked += new LinkLabelLinkClickedEventHandler(lblCreateQuery_LinkClicked);
            // 
            // lblCustomizeView
            // 
            resources.ApplyResources(lblCustomizeView, "lblCustomizeView");
            lblCustomizeView.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblCustomizeView.LinkColor = Color.RoyalBlue;
            lblCustomizeView.Name = "lblCustomizeView";
            lblCustomizeView.StartsGroup = false;
            lblCustomizeView.TabStop = true;
            lblCustomizeView.VisitedLinkColor = Color.RoyalBlue;
            lblCustomizeView.LinkClicked += new LinkLabelLinkClickedEventHandler(lblCustomizeView_LinkClicked);
            // 
            // actionQucikLaunch
            // 
            resources.ApplyResources(actionQucikLaunch, "actionQucikLaunch");
            actionQucikLaunch.LinkBehavior = LinkBehavior.AlwaysUnderline;
            actionQucikLaunch.LinkColor = Color.RoyalBlue;
            actionQucikLaunch.Name = "actionQucikLaunch";
            actionQucikLaunch.StartsGroup = true;
            actionQucikLaunch.TabStop = true;
            actionQucikLaunch.VisitedLinkColor = Color.RoyalBlue;
            actionQucikLaunch.LinkClicked += new LinkLabelLinkClickedEventHandler(actionQucikLaunch_LinkClicked);
            // 
            // navQueries
            // 
            navQueries.BackColor = SystemColors.Window;
            resources.ApplyResources(navQueries, "navQueries");
            navQueries.HotTracking = true;
            navQueries.Images = imageList;
            navQueries.LabelEdit = true;
            navQueries.Name = "navQueries";
            navQueries.NodeSorter = null;
            navQueries.SelectedNode = null;
            navQueries.ShowLines = true;
            navQueries.ShowRootLines = true;
            navQueries.Title = "Queries:";
            navQueries.TreeContextMenu = null;
            navQueries.AfterCollapse += new TreeViewEventHandler(navQueries_AfterCollapse);
            navQueries.AfterLabelEdit += new NodeLabelEditEventHandler(navQueries_AfterLabelEdit);
            navQueries.BeforeExpand += new TreeViewCancelEventHandler(navQueries_BeforeExpand);
            navQueries.AfterSelect += new TreeViewEventHandler(navQueries_AfterSelect);
            navQueries.BeforeLabelEdit += new NodeLabelEditEventHandler(navQueries_BeforeLabelEdit);
            navQueries.AfterExpand += new TreeViewEventHandler(navQueries_AfterExpand);
            navQueries.TreeKeyDown += new KeyEventHandler(navQueries_TreeKeyDown);
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "EventLog16.ico");
            imageList.Images.SetKeyName(1, "EventLogFilter16.ico");
            imageList.Images.SetKeyName(2, "Icon17.ico");
            imageList.Images.SetKeyName(3, "Icon18.ico");
            // 
            // panelMain
            // 
            panelMain.Controls.Add(browserView);
            panelMain.Controls.Add(navigationBar);
            resources.ApplyResources(panelMain, "panelMain");
            panelMain.Name = "panelMain";
            // 
            // browserView
            // 
            browserView.DataFormatter = defaultDataFormatter1;
            browserView.DbValues = null;
            browserView.DescriptionFormatter = defaultDataFormatter2;
            resources.ApplyResources(browserView, "browserView");
            browserView.HasExtendedGroup = false;
            browserView.Images = imageListView;
            browserView.ListUtils = null;
            browserView.LogType = LogType.snmp;
            browserView.Name = "browserView";
            browserView.ShowCustomizeView = true;
            browserView.SortColumn = null;
            browserView.ColumnsChanged += new BrowserView.DelgateColumnsListChanged(browserView_ColumnsChanged);
            browserView.ColorsChanged += new EventHandler(browserView_ColorsChanged);
            browserView.FindEvents += new EventHandler(browserView_FindEvents);
            browserView.RefreshListData += new EventHandler(browserView_RefreshListData);
            browserView.ColumnsSort += new EventHandler(browserView_ColumnsSort);
            // 
            // imageListView
            // 
            imageListView.ImageStream = (ImageListStreamer)resources.GetObject("imageListView.ImageStream");
            imageListView.TransparentColor = Color.Transparent;
            imageListView.Images.SetKeyName(0, "");
            imageListView.Images.SetKeyName(1, "");
            imageListView.Images.SetKeyName(2, "");
            imageListView.Images.SetKeyName(3, "");
            imageListView.Images.SetKeyName(4, "");
            imageListView.Images.SetKeyName(5, "Icon17.ico");
            imageListView.Images.SetKeyName(6, "Icon18.ico");
            imageListView.Images.SetKeyName(7, "Icon10.ico");
            // 
            // navigationBar
            // 
            navigationBar.Count = 0;
            resources.ApplyResources(navigationBar, "navigationBar");
            navigationBar.IsEnabled = false;
            navigationBar.ListUtils = null;
            navigationBar.Name = "navigationBar";
            navigationBar.PageSize = 1000;
            navigationBar.Position = 0;
            navigationBar.StopQuery += new EventHandler(navigationBar_StopQuery);
            navigationBar.AutorefreshQuery += new EventHandler(navigationBar_AutorefreshQuery);
            navigationBar.PositionChanged += new EventHandler(navigationBar_PositionChanged);
            // 
            // findToolbar
            // 
            findToolbar.ColumnsList = null;
            resources.ApplyResources(findToolbar, "findToolbar");
            findToolbar.FilterLines = null;
            findToolbar.HasExtendedGroup = false;
            findToolbar.LogType = default(LogType);
            findToolbar.Name = "findToolbar";
            findToolbar.Close += new EventHandler(findToolbar_Close);
            findToolbar.Find += new EventHandler(findToolbar_Find);
            // 
            // contextMenuStripFilterNode
            // 
            contextMenuStripFilterNode.Items.AddRange(new ToolStripItem[] {
                createQueryToolStripMenuItem1,
                deleteQueryToolStripMenuItem,
                renameToolStripMenuItem,
                toolStripSeparator2,
                clearAllEventsToolStripMenuItem1,
                backupEventsToolStripMenuItem1,
                findEventsToolStripMenuItem1,
                exportQueryMenuItem1,
                toolStripSeparator3,
                toolStripMenuItemMoveUp,
                toolStripMenuItemMoveDown,
                toolStripSeparator1,
                refreshToolStripMenuItem11,
                toolStripSeparator6,
                editQueryToolStripMenuItem});
            contextMenuStripFilterNode.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStripFilterNode, "contextMenuStripFilterNode");
            // 
            // createQueryToolStripMenuItem1
            // 
            createQueryToolStripMenuItem1.Name = "createQueryToolStripMenuItem1";
            resources.ApplyResources(createQueryToolStripMenuItem1, "createQueryToolStripMenuItem1");
            createQueryToolStripMenuItem1.Click += new EventHandler(createQueryToolStripMenuItem_Click);
            // 
            // deleteQueryToolStripMenuItem
            // 
            deleteQueryToolStripMenuItem.Name = "deleteQueryToolStripMenuItem";
            resources.ApplyResources(deleteQueryToolStripMenuItem, "deleteQueryToolStripMenuItem");
            deleteQueryToolStripMenuItem.Click += new EventHandler(deleteQueryToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            resources.ApplyResources(renameToolStripMenuItem, "renameToolStripMenuItem");
            renameToolStripMenuItem.Click += new EventHandler(renameToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            // 
            // clearAllEventsToolStripMenuItem1
            // 
            clearAllEventsToolStripMenuItem1.Name = "clearAllEventsToolStripMenuItem1";
            resources.ApplyResources(clearAllEventsToolStripMenuItem1, "clearAllEventsToolStripMenuItem1");
            clearAllEventsToolStripMenuItem1.Click += new EventHandler(clearAllEventsToolStripMenuItem_Click);
            // 
            // backupEventsToolStripMenuItem1
            // 
            backupEventsToolStripMenuItem1.Name = "backupEventsToolStripMenuItem1";
            resources.ApplyResources(backupEventsToolStripMenuItem1, "backupEventsToolStripMenuItem1");
            backupEventsToolStripMenuItem1.Click += new EventHandler(backupEventsToolStripMenuItem_Click);
            // 
            // findEventsToolStripMenuItem1
            // 
            findEventsToolStripMenuItem1.Name = "findEventsToolStripMenuItem1";
            resources.ApplyResources(findEventsToolStripMenuItem1, "findEventsToolStripMenuItem1");
            findEventsToolStripMenuItem1.Click += new EventHandler(findEventsToolStripMenuItem_Click);
            // 
            // exportQueryMenuItem1
            // 
            exportQueryMenuItem1.Name = "exportQueryMenuItem1";
            resources.ApplyResources(exportQueryMenuItem1, "exportQueryMenuItem1");
            exportQueryMenuItem1.Click += new EventHandler(exportQueryMenuItem1_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripMenuItemMoveUp
            // 
            toolStripMenuItemMoveUp.Name = "toolStripMenuItemMoveUp";
            resources.ApplyResources(toolStripMenuItemMoveUp, "toolStripMenuItemMoveUp");
            toolStripMenuItemMoveUp.Click += new EventHandler(toolStripMenuItemMoveUp_Click);
            // 
            // toolStripMenuItemMoveDown
            // 
            toolStripMenuItemMoveDown.Name = "toolStripMenuItemMoveDown";
            resources.ApplyResources(toolStripMenuItemMoveDown, "toolStripMenuItemMoveDown");
            toolStripMenuItemMoveDown.Click += new EventHandler(toolStripMenuItemMoveDown_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // refreshToolStripMenuItem11
            // 
            refreshToolStripMenuItem11.Name = "refreshToolStripMenuItem11";
            resources.ApplyResources(refreshToolStripMenuItem11, "refreshToolStripMenuItem11");
            refreshToolStripMenuItem11.Click += new EventHandler(refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(toolStripSeparator6, "toolStripSeparator6");
            // 
            // editQueryToolStripMenuItem
            // 
            resources.ApplyResources(editQueryToolStripMenuItem, "editQueryToolStripMenuItem");
            editQueryToolStripMenuItem.Name = "editQueryToolStripMenuItem";
            editQueryToolStripMenuItem.Click += new EventHandler(editQueryToolStripMenuItem_Click);
            // 
            // contextMenuStripNode
            // 
            contextMenuStripNode.Items.AddRange(new ToolStripItem[] {
                createQueryToolStripMenuItem,
                toolStripSeparator5,
                clearAllEventsToolStripMenuItem,
                backupEventsToolStripMenuItem,
                findEventsToolStripMenuItem,
                exportQueryMenuItem,
                toolStripSeparator4,
                toolStripMenuItemMoveLogUp,
                toolStripMenuItemMoveLogDown,
                toolStripSeparator7,
                refreshToolStripMenuItem});
            contextMenuStripNode.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStripNode, "contextMenuStripNode");
            // 
            // createQueryToolStripMenuItem
            // 
            createQueryToolStripMenuItem.Name = "createQueryToolStripMenuItem";
            resources.ApplyResources(createQueryToolStripMenuItem, "createQueryToolStripMenuItem");
            createQueryToolStripMenuItem.Click += new EventHandler(createQueryToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(toolStripSeparator5, "toolStripSeparator5");
            // 
            // clearAllEventsToolStripMenuItem
            // 
            clearAllEventsToolStripMenuItem.Name = "clearAllEventsToolStripMenuItem";
            resources.ApplyResources(clearAllEventsToolStripMenuItem, "clearAllEventsToolStripMenuItem");
            clearAllEventsToolStripMenuItem.Click += new EventHandler(clearAllEventsToolStripMenuItem_Click);
            // 
            // backupEventsToolStripMenuItem
            // 
            backupEventsToolStripMenuItem.Name = "backupEventsToolStripMenuItem";
            resources.ApplyResources(backupEventsToolStripMenuItem, "backupEventsToolStripMenuItem");
            backupEventsToolStripMenuItem.Click += new EventHandler(backupEventsToolStripMenuItem_Click);
            // 
            // findEventsToolStripMenuItem
            // 
            findEventsToolStripMenuItem.Name = "findEventsToolStripMenuItem";
            resources.ApplyResources(findEventsToolStripMenuItem, "findEventsToolStripMenuItem");
            findEventsToolStripMenuItem.Click += new EventHandler(findEventsToolStripMenuItem_Click);
            // 
            // exportQueryMenuItem
            // 
            exportQueryMenuItem.Name = "exportQueryMenuItem";
            resources.ApplyResources(exportQueryMenuItem, "exportQueryMenuItem");
            exportQueryMenuItem.Click += new EventHandler(exportQueryMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripMenuItemMoveLogUp
            // 
            toolStripMenuItemMoveLogUp.Name = "toolStripMenuItemMoveLogUp";
            resources.ApplyResources(toolStripMenuItemMoveLogUp, "toolStripMenuItemMoveLogUp");
            toolStripMenuItemMoveLogUp.Click += new EventHandler(toolStripMenuItemMoveLogUp_Click);
            // 
            // toolStripMenuItemMoveLogDown
            // 
            toolStripMenuItemMoveLogDown.Name = "toolStripMenuItemMoveLogDown";
            resources.ApplyResources(toolStripMenuItemMoveLogDown, "toolStripMenuItemMoveLogDown");
            toolStripMenuItemMoveLogDown.Click += new EventHandler(toolStripMenuItemMoveLogDown_Click);
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(toolStripSeparator7, "toolStripSeparator7");
            // 
            // refreshToolStripMenuItem
            // 
            refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(refreshToolStripMenuItem, "refreshToolStripMenuItem");
            refreshToolStripMenuItem.Click += new EventHandler(refreshToolStripMenuItem_Click);
            // 
            // backgroundWorkerRefreshData
            // 
            backgroundWorkerRefreshData.WorkerSupportsCancellation = true;
            backgroundWorkerRefreshData.DoWork += new DoWorkEventHandler(backgroundWorkerRefreshData_DoWork);
            backgroundWorkerRefreshData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerRefreshData_RunWorkerCompleted);
            // 
            // backgroundWorkerLoadOids
            // 
            backgroundWorkerLoadOids.WorkerSupportsCancellation = true;
            backgroundWorkerLoadOids.DoWork += new DoWorkEventHandler(backgroundWorkerLoadOids_DoWork);
            backgroundWorkerLoadOids.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerLoadOids_RunWorkerCompleted);
            // 
            // pageHeader
            // 
            pageHeader.BackColor = Color.White;
            resources.ApplyResources(pageHeader, "pageHeader");
            pageHeader.DescriptionFont = new Font("Microsoft Sans Serif", 8F);
            pageHeader.ImageMain = Properties.Resources.EventLog32;
            pageHeader.MinimumSize = new Size(100, 50);
            pageHeader.Name = "pageHeader";
            pageHeader.TitleColor = SystemColors.ControlText;
            pageHeader.TitleFont = new Font("Microsoft Sans Serif", 14F);
            // 
            // headerPanelBorder
            // 
            headerPanelBorder.BackColor = Color.White;
            resources.ApplyResources(headerPanelBorder, "headerPanelBorder");
            headerPanelBorder.Name = "headerPanelBorder";
            headerPanelBorder.ShowHelpClick += new EventHandler(headerPanelBorder_ShowHelpClick);
            headerPanelBorder.ShowQLConsoleClick += new EventHandler(headerPanelBorder_ShowQLConsoleClick);
            // 
            // timerAutorefresh
            // 
            timerAutorefresh.Tick += new EventHandler(timerAutorefresh_Tick);
            // 
            // eventsHeaderExport
            // 
            resources.ApplyResources(eventsHeaderExport, "eventsHeaderExport");
            eventsHeaderExport.Name = "eventsHeaderExport";
            eventsHeaderExport.ExportToHtmlEvent += new EventHandler(eventsHeaderExport_ExportToHtmlEvent);
            // 
            // panelHeaderExport
            // 
            panelHeaderExport.Controls.Add(pageHeader);
            panelHeaderExport.Controls.Add(eventsHeaderExport);
            resources.ApplyResources(panelHeaderExport, "panelHeaderExport");
            panelHeaderExport.Name = "panelHeaderExport";
            // 
            // SNMPTrapsEventsBrowserView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "SNMPTrapsEventsBrowserView";
            Load += new EventHandler(SNMPTrapsEventsBrowserView_Load);
            Resize += new EventHandler(SNMPTrapsEventsBrowserView_Resize);
            Controls.SetChildIndex(navigationControl, 0);
            Controls.SetChildIndex(splitter, 0);
            Controls.SetChildIndex(panelPageContent, 0);
            navigationControl.ResumeLayout(false);
            panelPageContent.ResumeLayout(false);
            panelMain.ResumeLayout(false);
            contextMenuStripFilterNode.ResumeLayout(false);
            contextMenuStripNode.ResumeLayout(false);
            panelHeaderExport.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
