/*
 * Shows W3C log events from a database as a tree of log tables and saved filter queries next to a
 * paged event list. Selecting a node builds two commands from the same filter lines: a
 * PAGING_CURSOR page command and a COUNT command. These come from the node's chain of saved
 * filters, plus any find-toolbar search lines. backgroundWorkerRefreshData runs the count and then
 * the page off the UI thread, and posts the results back through BeginInvoke to OnSetCount and
 * OnData. After a full refresh, two more workers load per-file descriptions and extra-field names
 * into the shared data formatter. Each user action is wrapped in DisableAutoRefresh and
 * EnableAutoRefresh so the refresh timer stays quiet during it, and without the licence flag a
 * local web page replaces the event view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;

using CommonUtils;
using CommonUtils.Panels;
using EnterpriseMaintenance;
using EventBrowserUtils;
using EventBrowserUtils.Data;
using EventBrowserUtils.Formatting;
using EventBrowserUtils.Forms;
using EventBrowserUtils.Forms.Action;
using EventBrowserUtils.Helpers;
using EventBrowserUtils.Settings;
using EventBrowserUtils.UI.Controls;
using EventBrowserUtils.UI.Dialogs;
using EventsManagerAudit;
using CalvaTro;
using CalvaTro.UI;
using CalvaTro.UI_Controls;
using NSESMSettings;
using selmcrmi;


namespace W3CEventsBrowser
{
    /// <summary>
    /// Browser control object.
    /// </summary>
    [PageAttribute("W3C Events Browser", "W3CEventsBrowser", "Browsers\\Event", EventBrowserUtils.Settings.GuidValues.EventBrowserAreaGuid, "", "", "Icon7.ico")]
    public class W3CEventsBrowserView : PageControl, ISQLProvider, IExtendedGroup, IListUtils
    {
        #region Constants

        /// <summary>
        /// Used only when the sort column is EXTRA_FIELDS. The value is expected to hold at least
        /// two '@' characters and a '~'; the expression sorts on the text between the second '@'
        /// and the '~'. For "a@b@KEY~rest" it sorts on "KEY". A value with no '@' sorts as an empty
        /// string. The quotes are doubled because the ORDER BY text is placed inside a quoted
        /// literal of the PAGING_CURSOR call.
        /// </summary>
        private const string sortExtFieldString = "CASE WHEN CHARINDEX(''@'', {0}) > 0 THEN " +
                                                  " SUBSTRING({0}, CHARINDEX(''@'', {0}, CHARINDEX(''@'', {0}) + 1) + 1, CHARINDEX(''~'', {0}) - CHARINDEX(''@'', {0}, CHARINDEX(''@'', {0}) + 1) - 1) ELSE " +
                                                  " '''' END {1}";

        /// <summary>
        /// Plain sort on one bracketed column, where {0} is the SQL field name and {1} is ASC or
        /// DESC. BuildSortColumn uses it for any column that has no special case and no
        /// OrderByField, for example "[sc-status] DESC".
        /// </summary>
        private const string sortFieldString = "[{0}] {1}";

        /// <summary>
        /// Sorts on the column and then on its OrderByField. Both use the same direction ({1}), and
        /// {2} is the second field.
        /// </summary>
        private const string sortMoreFieldsString = "[{0}] {1}, [{2}] {1}";

        /// <summary>
        /// A node at this depth or deeper cannot get a child query. Log nodes are level 0, so query
        /// nesting stops under level-2 filters.
        /// </summary>
        private const int allowedLevels = 3;

        private const DbStructure.LogType logType = DbStructure.LogType.W3C;

        /// <summary>
        /// Text columns are cut to their first characters before sorting. The limit is 8000 for
        /// single-byte text and 4000 for Unicode text, which is the same byte count. {0} is the
        /// column name and {1} is ASC or DESC.
        /// </summary>
        private const string sortTextFieldString = "SUBSTRING([{0}], 0, 8000) {1}";
        private const string sortTextFieldStringUnicode = "SUBSTRING([{0}], 0, 4000) {1}";

        #endregion

        #region Members

        /// <summary>
        /// Used when no column is selected for sorting, so the newest events come first.
        /// </summary>
        private const string defaultSortOrder = "date DESC, time DESC";
        /// <summary>
        /// Built in the constructor with this view as its provider. GetExtendedGroup sets
        /// CommandText and then calls its GetData, so the query it runs is whatever CommandText
        /// holds at that moment. StopQuery cancels through it, and its ConnectionString is the
        /// view's ConnectionString.
        /// </summary>
        private EventBrowserUtils.DataLayer dataLayer;

        /// <summary>
        /// One formatter object shared by the list, the description pane and the query builder
        /// dialog. The background loaders fill its DescriptionsList and ExtraFieldsList,
        /// BuildColorsCache fills its ColorsCache, and LoadColorFilters gives it the colour filter
        /// list.
        /// </summary>
        private W3CEventsBrowser.Data.DataFormatter dataFormat;

        /// <summary>
        /// True from OnSelect until OnLeave. OnSetCount writes the global status bar only while
        /// this is set, so a count that arrives after the page was left does not replace another
        /// page's status text.
        /// </summary>
        private bool pluginSelected = false;


        /// <summary>
        /// Set in Initialize from a shared object. The clear and backup paths read its policy for
        /// "EventsBrowser.W3C" and mask it with 7.
        /// </summary>
        private UserRightsPolicy userRights;

        /// <summary>
        /// The last column list reported by the view's ColumnsChanged event. GetSelectedColumn
        /// builds the export column list from its visible entries.
        /// </summary>
        private List<ColumnHeaderItem> currentSelectedColumns;

        /// <summary>
        /// Reset to -1 whenever the page is left.
        /// </summary>
        private int seconds = -1;

        /// <summary>
        /// Id of the saved query that the "showw3ccriticalevents" select request jumps to.
        /// </summary>
        private Guid idCriticalEvents = new Guid("cdf5dd31-ecaf-4de3-986d-ae3704f4fdec");

        /// <summary>
        /// Help file path, filled by LoadHelpTopics. OpenHelp loads the topics again for as long as
        /// this stays empty.
        /// </summary>
        string helpFile = "";
        string topicId = "";
        /// <summary>
        /// Stays null until LoadHelpTopics completes without error. The FAQ handler tests for null
        /// rather than empty, so a topics file with no FaqLink entry is read only once.
        /// </summary>
        string faqLink;

        /// <summary>
        /// Set on the worker thread while the page query runs. StopQuery waits on it before it
        /// cancels.
        /// </summary>
        private bool IsQueryInExecution;

        /// <summary>
        /// True only while the navigation bar has a nonzero refresh interval. DisableAutoRefresh
        /// and EnableAutoRefresh stop and restart the timer only when this is set.
        /// </summary>
        private bool IsAutorefreshEnable;

        /// <summary>
        /// Licence state read in Initialize and again on every OnSelect. RefreshData() returns at
        /// once while it is false, so no query reaches the database without the licence.
        /// </summary>
        private bool isPluginAvailable;

        /// <summary>
        /// OnSelect reads the extra-info XML only while this is empty, so after one successful load
        /// the path is reused.
        /// </summary>
        private string localPath = "";


        #endregion

        #region Constructor

        /// <summary>
        /// Wires the data formatter and list utilities into the view. The page size is read first
        /// because the formatter is built with it.
        /// </summary>
        public W3CEventsBrowserView()
        {
            InitializeComponent();

            this.contextMenuStripNode.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
            this.contextMenuStripFilterNode.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();

            this.lblSwitchDatabase.Tag = false;


            this.dataLayer = new EventBrowserUtils.DataLayer(this);

            this.navigationBar.PageSize = LoadPageSize();
            this.navigationBar.ListUtils = this;

            this.dataFormat = new W3CEventsBrowser.Data.DataFormatter(navigationBar.PageSize);
            this.browserView.DataFormatter = this.dataFormat;
            this.browserView.DescriptionFormatter = this.dataFormat;
            this.browserView.ListUtils = this;
            browserView.HideMenuOption();
            // Replaces the enum default that the designer assigns to the find toolbar, so its
            // search lines are built for the W3C log type.
            this.findToolbar.LogType = DbStructure.LogType.W3C;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Passes straight through to the data layer. The page and count queries, and the
        /// description and extra-field loaders that build their own DataLayer from this value, all
        /// use the connection last assigned here.
        /// </summary>
        public string ConnectionString
        {
            get { return this.dataLayer.ConnectionString; }
            set { this.dataLayer.ConnectionString = value; }
        }



        /// <summary>
        /// If the connection info cannot be read, this reports Unicode. That gives the shorter
        /// 4000-character sort cut-off.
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
                    return true;
                }
            }
        }
        #endregion

        #region Private methods       

        /// <summary>
        /// A topic id that parses as an integer opens by topic number. Any other value is passed on
        /// as a keyword or URL.
        /// </summary>
        private void LaunchHelp(string topicId)
        {
            // Convert.ToInt32 is used only as a test, and its result is discarded. "12" converts,
            // so help opens topic 12. An empty or non-numeric string such as "intro" throws, so it
            // is passed to the keyword form. A null string converts to 0 without throwing, so null
            // counts as numeric.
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
            {
                // Topic-number form: the navigator tells the help system to treat topicId as a
                // numeric topic id within helpFile.
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
            }
            else
            {
                Help.ShowHelp(this, helpFile, topicId);
            }
        }
        /// <summary>
        /// Reads the help file path, topic id and FAQ link from toolcfg_helpTopics.xml in the data
        /// folder. On a load error, the values already set are left unchanged and the error is
        /// logged.
        /// </summary>
        private void LoadHelpTopics()
        {
            GlobalConfig gc = new GlobalConfig();
            // The topics file lives in the data folder, while the help file it names is resolved
            // under the home folder.
            string folderpath = gc.DataFolder + "\\toolcfg_helpTopics.xml";

            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(folderpath);

                // HelpFile is taken as a path relative to the home folder. If the element is
                // missing, helpFile becomes the home folder on its own, which is not empty, so
                // OpenHelp does not load the topics again.
                helpFile = gc.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");
                topicId = GetHelpTopicValue(xmlDoc, "W3CBrowserTopicId");
                faqLink = GetHelpTopicValue(xmlDoc, "FaqLink");
                
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
            
        }

        private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
        {
            // Reads a direct child of the HelpTopics root element. A missing element gives an
            // empty string rather than null.
            XmlNode tempNode = xmlDoc.SelectSingleNode("/HelpTopics/" + name);

            if (tempNode != null)
                return tempNode.InnerText;

            return "";
        }

        /// <summary>
        /// The licence flag comes from the shared object "licHasW3C". A missing flag, or one that
        /// is not a bool, counts as not licensed.
        /// </summary>
        private bool IsPluginAvailable()
        {
            try
            {
                return (Framework.GetSharedObject("licHasW3C") == null ? false : ((bool)Framework.GetSharedObject("licHasW3C")));
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Builds the path of the local page shown when the plugin is not licensed. If the XML
        /// cannot be loaded, localPath stays empty.
        /// </summary>
        private void LoadExtraInfo()
        {
            GlobalConfig gc = new GlobalConfig();
            string filepath = gc.DataFolder + "\\toolcfg_extraInfo.xml";

            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(filepath);

                // If the LogBrowsersW3CLocalPath entry is missing, the path ends at the Templates
                // folder. That path is not empty, so OnSelect does not read the XML again.
                this.localPath = gc.DataFolder + @"\Templates\" + GetExtraInfoValue(xmlDoc, "LogBrowsersW3CLocalPath");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        private string GetExtraInfoValue(XmlDocument xmlDoc, string name)
        {
            // Same lookup as GetHelpTopicValue, but under the ExtraInfo root. A missing element
            // gives an empty string.
            XmlNode tempNode = xmlDoc.SelectSingleNode("/ExtraInfo/" + name);

            if (tempNode != null)
                return tempNode.InnerText;

            return "";
        }

        #endregion

        #region PageControl Overrides

        /// <summary>
        /// Called each time the page is shown. The connection and backup-only state are refreshed
        /// before any data is loaded. Without a licence, the web panel is shown and the event
        /// controls stay disabled.
        /// </summary>
        public override void OnSelect()
        {
            // The connection is read from the shared settings on every select, so a database
            // change made while this page was hidden takes effect before any query runs.
            this.ConnectionString = ConnectionStringSettings.ConnectionString;
            // Backup actions are disabled whenever the current connection is not the main
            // database. The backup link's Enabled state is also what ClearEvents uses to pick its
            // dialog.
            DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);

            this.pluginSelected = true;
            // This line assigns the field and tests it in the same step. The licence state is
            // therefore re-read on every select.
            if (this.isPluginAvailable = IsPluginAvailable())
            {
                // Keep the wait cursor while the thread is busy (while the thread is creating the log point) if it is in the first load of NS.
                if (backgroundWorkerRefreshData.IsBusy)
                    this.Cursor = Cursors.WaitCursor;
                // Panel 0 shows the events view and panel 1 shows the web page.
                overlappedControl.PanelIndex = 0;
                // Header and status bar are filled before RefreshData starts. The status text uses
                // the variant without a count, and OnSetCount replaces both with counted versions
                // when the worker posts its count.
                this.browserView.LoadDescriptionPosition();
                pageHeader.Title = BuildLogName(this.navQueries.SelectedNode);
                pageHeader.Description = BuildLogDescription(this.navQueries.SelectedNode);
                // A root log node gets the log icon and a filter node gets the filter icon. With
                // no node selected, the filter icon is shown.
                pageHeader.ImageMain = ((this.navQueries.SelectedNode != null) && (this.navQueries.SelectedNode.Parent == null)) ? global::W3CEventsBrowser.Properties.Resources.EventLog32 : global::W3CEventsBrowser.Properties.Resources.EventLogFilter32;
                Framework.SetStatusBar(string.Format(global::W3CEventsBrowser.Properties.Resources.StatusBarTextNoEvt, ConnectionStringSettings.DatbaseName,
                                          ((this.navQueries.SelectedNode != null) ? this.navQueries.SelectedNode.Text : this.Name)), -1, false);
                AuditOperation.LogInfo("W3C Browser : module selected");
                RefreshData();
            }
            else
            {
                // Loaded lazily so the extra-info XML is read only once.
                if (string.IsNullOrEmpty(this.localPath))
                    LoadExtraInfo();
                // Panel 1 hosts the web browser. DisableForLoading(true) then locks the tree,
                // action panels, navigation bar and find toolbar, so no query can be started from
                // this page without a licence.
                overlappedControl.PanelIndex = 1;
                this.webBrowser.Navigate(this.localPath);
                DisableForLoading(true);
            }

        }

        /// <summary>
        /// Stops the timer so the page does not refresh while it is hidden.
        /// </summary>
        public override void OnLeave()
        {
            // Only the timer is stopped. IsAutorefreshEnable keeps its value, so the next action
            // wrapped in EnableAutoRefresh, or a new AutorefreshQuery from the navigation bar,
            // starts the timer again.
            this.timerAutorefresh.Stop();
            this.seconds = -1;
            AuditOperation.LogInfo("W3C Browser : module unselected");
            this.pluginSelected = false;
        }

        /// <summary>
        /// Saves the layout before any running workers are asked to cancel. CancelAsync only sets a
        /// flag, so the workers may still finish.
        /// </summary>
        public override void OnClose()
        {
            this.browserView.SaveDescriptionPosition();
            this.browserView.SaveColumns();
            //Unload thread if busy.
            if (backgroundWorkerRefreshData.IsBusy)
                backgroundWorkerRefreshData.CancelAsync();
            if (backgroundWorkerLoadDescriptions.IsBusy)
                backgroundWorkerLoadDescriptions.CancelAsync();
            if (backgroundWorkerLoadExtraFields.IsBusy)
                backgroundWorkerLoadExtraFields.CancelAsync();
        }

        /// <summary>
        /// Handles requests sent from other pages. It always returns null, and errors are logged
        /// rather than passed back.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            try
            {
                LANDETROLog.LogInfo("W3CEventsBrowser received '{0}' request.", method);

                // Method names are compared without regard to case. Unknown methods fall through
                // to the null return without doing anything.
                if (String.Compare(method, "refreshConnection", true) == 0)
                {
                    // The connection is refreshed only for the main or backup database. Other
                    // connections are left as they are.
                    if (ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.MainDbId || ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId)
                    {
                        // The flag passed says whether the backup database is the current one, so
                        // the connection is rebuilt for the database already in use and the list
                        // is reloaded from the first page.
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
                    // Unlike refreshConnection, this path refreshes the connection whichever
                    // database is current. It rebuilds the tree, reloads colour filters and
                    // redraws the list, and it does not call RefreshData itself.
                    ConnectionString = ConnectionStringSettings.RefreshConnection(ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId);
                    RefreshFiltersTree();
                    LoadColorFilters();
                    this.browserView.RefreshList();
                }
                else if ((String.Compare(method, "select", true) == 0) && list != null && list.Length > 0 && list[0].ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture) == "showw3ccriticalevents")
                {
                    TreeNode node;
                    node = FindNode(this.idCriticalEvents);
                    // If no node has the critical-events id, node is null and the EnsureVisible
                    // call below throws. The catch block above logs that exception.
                    while (backgroundWorkerRefreshData.IsBusy)
                    {
                        // Pumps messages until any running refresh finishes. RefreshData drops a
                        // request while the worker is busy, so without this wait the query for the
                        // node selected below could be lost.
                        this.UseWaitCursor = true;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    this.UseWaitCursor = false;
                    this.navQueries.SelectedNode = node;
                    this.navQueries.SelectedNode.EnsureVisible();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }

            return null;
        }

        #endregion
        #region Initialization

        /// <summary>
        /// Runs from the Load event. It does nothing in the designer because the shared objects and
        /// settings exist only at run time.
        /// </summary>
        void Initialize()
        {
            if (DesignMode)
                return;
            // The cast expects the shared object to be a UserRightsPolicy. The clear and backup
            // dialogs read it later to decide read-only mode.
            userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
            //initialize connection
            this.ConnectionString = ConnectionStringSettings.ConnectionString;
            //initialize License
            this.isPluginAvailable = IsPluginAvailable();
            //initialize log type format
            this.dataFormat.DefaultValues = new FieldDefaultValues(DbStructure.LogType.W3C);
        }

        #endregion

        #region Refresh Data

        /// <summary>
        /// The command is built on the UI thread before the worker starts, because it reads tree
        /// and toolbar state. If a refresh is already running, the request is dropped. The stop
        /// button is still enabled in that case.
        /// </summary>
        private void RefreshData(bool refreshCount)
        {

            // The stop button is enabled before the busy check.
            // backgroundWorkerRefreshData_RunWorkerCompleted is what turns it off again.
            navigationBar.EnableStopButton();
            LANDETROLog.LogInfo(">>");
            // A null GetTableInfo, meaning no node is selected or the root has no table info, also
            // skips the refresh, because BuildCommand needs the table name.
            if (!this.backgroundWorkerRefreshData.IsBusy && GetTableInfo() != null)
            {
                // Controls are locked before the command is built. OnData unlocks them, and it is
                // posted on every worker run, including one whose fetch failed.
                DisableForLoading(true);
                // BuildCommand reads the tree selection, sort column, find toolbar and navigation
                // bar position, so it runs here on the UI thread rather than inside the worker.
                BuildCommand();
                LANDETROLog.LogInfo("Starting refresh data thread...");
                // The bool becomes e.Argument in DoWork. DoWork copies it to e.Result, so the
                // completed handler knows whether this was a full refresh.
                this.backgroundWorkerRefreshData.RunWorkerAsync(refreshCount);
            }
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Resets to the first page and recounts. It does nothing when the plugin is not licensed.
        /// </summary>
        private void RefreshData()
        {
            if (this.isPluginAvailable)
            {
                // BuildCommand reads this position, so a full refresh passes position 0 to
                // PAGING_CURSOR. OnSetCount later sets the bar to 1 when rows exist.
                navigationBar.SetPosition(0);
                RefreshData(true);
            }

        }

        /// <summary>
        /// Used when only the page changes. The count is kept and only the rows are fetched again.
        /// </summary>
        private void RefreshPageData()
        {
            RefreshData(false);

        }

        #endregion

        #region Thread

        /// <summary>
        /// Both delegates exist only to post results from the worker thread to the UI thread
        /// through BeginInvoke.
        /// </summary>
        private delegate void OnDataDelegate(DataTable data);

        private delegate void OnSetCountDelegate(int count);

        /// <summary>
        /// Runs on the worker thread, so every UI update goes through Invoke. count starts at 1 so
        /// that a page-only refresh still fetches rows. A count of 0 skips the row query.
        /// </summary>
        private void RefreshDataThread(bool refreshCount)
        {
            LANDETROLog.LogInfo(">> " + refreshCount.ToString());
            int count = 1;
            DataTable data = null;
            // StopQuery waits for this flag before sending a cancel, so it is set before the count
            // query starts rather than just before the row query.
            this.IsQueryInExecution = true;
            if (refreshCount)
                count = RefreshCount();
            // A count query that threw also returns 0, so here an error and an empty result both
            // skip the row query.
            if (count > 0)
            {
                try
                {
                    // Runs CommandText, the PAGING_CURSOR call that BuildCommand set on the UI
                    // thread before the worker started.
                    data = this.dataLayer.GetData();
                    LANDETROLog.LogInfo("Data received");
                    // This is reset only when the query succeeds. After an error it stays true.
                    this.IsQueryInExecution = false;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError(ex.Message);
                }
            }
            // A failed or skipped fetch shows a count of 0. OnData is then called with null, which
            // leaves the controls enabled again.
            if (data == null)
                this.BeginInvoke(new OnSetCountDelegate(OnSetCount), 0);
            // Posted on every run. BeginInvoke calls run on the UI thread in the order they were
            // posted, so a successful full refresh reaches the UI as OnSetCount(count) from
            // RefreshCount, followed by OnData(rows).
            this.BeginInvoke(new OnDataDelegate(OnData), data);

            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Returns 0 if the count query throws. The caller then skips the row query.
        /// </summary>
        private int RefreshCount()
        {
            LANDETROLog.LogInfo(">>");
            int count = 0;
            try
            {
                // Runs CountCommand, the SELECT COUNT(0) built together with the page command from
                // the same filter.
                count = this.dataLayer.GetCount();
                LANDETROLog.LogInfo("Count: " + count);
                // Posted: under Mono, Invoke from the refresh started while the page loads runs
                // at once on this thread, before OnSelect, and the count never reaches the status bar.
                this.BeginInvoke(new OnSetCountDelegate(OnSetCount), count);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }

            LANDETROLog.LogInfo("<<");
            return count;
        }

        /// <summary>
        /// The colour cache must be built before the rows are handed to the view, because the view
        /// reads colours by row index.
        /// </summary>
        private void OnData(DataTable data)
        {
            LANDETROLog.LogInfo(">>");
            this.BuildColorsCache(data);
            this.browserView.Data = data;
            DisableForLoading(false);
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Root log nodes show their own text. Filter nodes get the "Filter" prefix. With no node
        /// selected, the control name is used.
        /// </summary>
        private string BuildLogName(TreeNode node)
        {
            string title = (node != null) ? node.Text : this.Name;
            if ((node != null) && (node.Parent != null))
                title = string.Format("{0}: {1}", global::W3CEventsBrowser.Properties.Resources.Filter, title);
            return title;
        }

        private string BuildLogDescription(TreeNode node)
        {
            // Filter nodes show their Filter's Description. A non-root node whose Tag is not a
            // Filter leaves the description empty.
            string description = "";
            try
            {
                // A root node describes its database. The main and backup databases are described
                // by name only; other databases by name and server.
                if ((node != null) && (node.Parent == null))
                {
                    if (ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.MainDbId || ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId)
                        description = string.Format(global::W3CEventsBrowser.Properties.Resources.DatabaseInfoSimple, ConnectionStringSettings.DatbaseName);
                    else
                        description = string.Format(global::W3CEventsBrowser.Properties.Resources.DatabaseInfo, ConnectionStringSettings.DbConnInfo.DbName, ConnectionStringSettings.DbConnInfo.Server);
                }
                else
                {
                    // With a null node this line throws. The catch block below logs it and returns
                    // an empty description.
                    FiltersSettings.Filter query = node.Tag as FiltersSettings.Filter;
                    if (query != null)
                        description = query.Description;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            return description;
        }

        /// <summary>
        /// Negative counts are shown as 0. The header explains a missing configuration or a dead
        /// connection instead of showing a count.
        /// </summary>
        private void OnSetCount(int count)
        {
            LANDETROLog.LogInfo(">>");
            // Math.Max affects only the displayed text. The raw count is still given to the
            // navigation bar below.
            string strCount = FormatUtils.FormatNumber(Math.Max(count, 0));
            string filterName = BuildLogName(this.navQueries.SelectedNode);

            // Set browser page title.
            if (pluginSelected)
                Framework.SetStatusBar(string.Format(global::W3CEventsBrowser.Properties.Resources.StatusBarText, ConnectionStringSettings.DatbaseName,
                                            ((this.navQueries.SelectedNode != null) ? this.navQueries.SelectedNode.Text : this.Name), strCount), -1, false);
            // Three titles are possible: database not configured, configured but the connection is
            // down, or the normal header with the count. In the normal header, the FindResults
            // marker appears only while the find toolbar is visible and holds search lines.
            if (ConnectionStringSettings.IsDatabaseConfigured)
            {
                if (dataLayer.ConnectionIsActive)
                    pageHeader.Title = string.Format(global::W3CEventsBrowser.Properties.Resources.HeaderText, findToolbar.Visible && findToolbar.FilterLines != null ? global::W3CEventsBrowser.Properties.Resources.FindResults : "", filterName, strCount);
                else
                    pageHeader.Title = string.Format(global::W3CEventsBrowser.Properties.Resources.DatabaseConnectionFailed, filterName);
            }
            else
                pageHeader.Title = string.Format(global::W3CEventsBrowser.Properties.Resources.DatabaseNotConfigured, filterName);

            // Set browser page description.
            pageHeader.Description = BuildLogDescription(this.navQueries.SelectedNode);

            this.navigationBar.Count = count;
            // The position is 1-based: 1 is the first page, and 0 means there is nothing to page.
            this.navigationBar.Position = (count > 0) ? 1 : 0;
            LANDETROLog.LogInfo("<<");
        }

        #endregion

        #region Query

        /// <summary>
        /// Returns an ORDER BY body, never the keyword itself. The column Id is compared without
        /// regard to case.
        /// </summary>
        private string BuildSortColumn()
        {
            string orderBySql = defaultSortOrder;

            if (this.browserView.SortColumn != null)
            {
                const string sortAscString = "ASC";
                const string sortDescString = "DESC";
                // EXTRA_FIELDS sorts on a slice of its packed value, and the two URI columns sort
                // on a truncated prefix. Other columns sort directly, or with a second
                // OrderByField. For example, SqlFieldName sc-status with OrderByField time,
                // descending, gives "[sc-status] DESC, [time] DESC".
                if (String.Compare(this.browserView.SortColumn.Id, "EXTRA_FIELDS", true) == 0)
                    orderBySql = string.Format(sortExtFieldString, this.browserView.SortColumn.SqlFieldName, this.browserView.SortOrder == SortOrder.Descending ? sortDescString : sortAscString);
                else if (String.Compare(this.browserView.SortColumn.Id, "CS-URI-STEM", true) == 0)
                    orderBySql = string.Format(UnicodeDatabase ? sortTextFieldStringUnicode : sortTextFieldString, this.browserView.SortColumn.SqlFieldName, this.browserView.SortOrder == SortOrder.Descending ? sortDescString : sortAscString);
                else if (String.Compare(this.browserView.SortColumn.Id, "CS-URI-QUERY", true) == 0)
                    orderBySql = string.Format(UnicodeDatabase ? sortTextFieldStringUnicode : sortTextFieldString, this.browserView.SortColumn.SqlFieldName, this.browserView.SortOrder == SortOrder.Descending ? sortDescString : sortAscString);
                else if (String.IsNullOrEmpty(this.browserView.SortColumn.OrderByField))
                    orderBySql = string.Format(sortFieldString, this.browserView.SortColumn.SqlFieldName, this.browserView.SortOrder == SortOrder.Descending ? sortDescString : sortAscString);
                else
                    orderBySql = string.Format(sortMoreFieldsString, this.browserView.SortColumn.SqlFieldName, this.browserView.SortOrder == SortOrder.Descending ? sortDescString : sortAscString, this.browserView.SortColumn.OrderByField);
            }
            return orderBySql;
        }

        /// <summary>
        /// Builds both the paged command and the count command from the same filter. The page count
        /// and the rows therefore match.
        /// </summary>
        private void BuildCommand()
        {
            // This value is not null here, because RefreshData checks GetTableInfo before it calls
            // BuildCommand.
            DbStructure.LogTableInfo tableInfo = GetTableInfo();
            string quotedTableName = tableInfo.TableName;
            string orderBy = BuildSortColumn();
            // Every column is requested from PAGING_CURSOR, whichever columns the view currently
            // shows.
            string columns = "*";
            string filterSql = GetFilterSQL(tableInfo);
            // The filter is passed as a string literal to PAGING_CURSOR, so quotes are doubled
            // there. The count command uses the filter as-is.
            string escapedFilter = filterSql.Replace("'", "''");
            // Arguments in order are table, key column ID, ORDER BY body, page position, page
            // size, column list and filter. For a filter sc-status = '404' on page 1 of 1000 with
            // no sort column, the last arguments are 1, 1000, N'*', N'sc-status = ''404'''.
            this.CommandText = string.Format("EXEC PAGING_CURSOR N'{0}', N'{1}', N'{2}', {3}, {4}, N'{5}', N'{6}'",
                quotedTableName, "ID", orderBy, this.navigationBar.Position, this.navigationBar.PageSize, columns, escapedFilter);
            // An empty filter means no WHERE clause, because "WHERE" with nothing after it would
            // be invalid SQL.
            if (filterSql.Length == 0)
                this.CountCommand = string.Format("SELECT COUNT(0) FROM {0}", quotedTableName);
            else
                this.CountCommand = string.Format("SELECT COUNT(0) FROM {0} WHERE {1}", quotedTableName, filterSql);
        }

        #endregion

        #region Colors cache

        /// <summary>
        /// Keys are row indexes in the current page, so the cache has to be rebuilt whenever the
        /// page data changes.
        /// </summary>
        private void BuildColorsCache(System.Data.DataTable data)
        {
            LANDETROLog.LogInfo(">>");
            if (data != null)
            {
                for (int i = 0; i < data.Rows.Count; ++i)
                {
                    System.Data.DataRow row = data.Rows[i];
                    // TextColorMatch uses the colour filters given to the formatter by
                    // LoadColorFilters or browserView_ColorsChanged. When data is null, the cache
                    // is left as it was.
                    dataFormat.ColorsCache[i] = dataFormat.TextColorMatch(row);
                }
            }
            LANDETROLog.LogInfo("<<");
        }

        #endregion

        #region Thread: Descriptions

        /// <summary>
        /// Builds one tab-aligned text block per log file, keyed by W3CELF_ID. Repeated ids keep
        /// the first row. A null DISK_DATE leaves the date and time fields blank.
        /// </summary>
        private Dictionary<string, string> LoadDescriptions()
        {
            Dictionary<string, string> descriptions = new Dictionary<string, string>();

            // A separate DataLayer with its own SQL text is built here, so this worker does not
            // touch the CommandText of the view's page query.
            DataLayer dataLayer = new DataLayer("SELECT W3CELF_ID, FILE_NAME, VERSION, SOFTWARE, COMPUTER, DISK_DATE FROM W3CELFS", ConnectionString);
            DataTable dtELF = dataLayer.GetData();
            if (dtELF != null)
            {
                for (int i = 0; i < dtELF.Rows.Count; ++i)
                {
                    DataRow row = dtELF.Rows[i];
                    // The cast requires W3CELF_ID to be a string value. The key added below is
                    // built from ToString of the same value.
                    if (!descriptions.ContainsKey((string)row["W3CELF_ID"]))
                    {
                        StringBuilder sb = new StringBuilder();
                        // Each line is "label, tab or two tabs, value, newline". The shorter
                        // labels get two tabs so the values line up in the description pane.
                        sb.AppendFormat("{0}\t{1}\n", global::W3CEventsBrowser.Properties.Resources.PhysicalFileName, row["FILE_NAME"].ToString());
                        sb.AppendFormat("{0}\t\t{1}\n", global::W3CEventsBrowser.Properties.Resources.Version, row["VERSION"].ToString());
                        sb.AppendFormat("{0}\t\t{1}\n", global::W3CEventsBrowser.Properties.Resources.Software, row["SOFTWARE"].ToString());
                        sb.AppendFormat("{0}\t{1}\n", global::W3CEventsBrowser.Properties.Resources.Computer, row["COMPUTER"].ToString());
                        // DISK_DATE supplies both the date line and the time line, formatted with
                        // the current culture's short date and long time patterns.
                        sb.AppendFormat("{0}\t{1}\n", global::W3CEventsBrowser.Properties.Resources.PhysicalFileDate, !(row.IsNull("DISK_DATE")) ? ((DateTime)row["DISK_DATE"]).ToShortDateString() : "");
                        sb.AppendFormat("{0}\t{1}\n", global::W3CEventsBrowser.Properties.Resources.PhysicalFileTime, !(row.IsNull("DISK_DATE")) ? ((DateTime)row["DISK_DATE"]).ToLongTimeString() : "");
                        descriptions.Add(row["W3CELF_ID"].ToString(), sb.ToString());
                    }
                }
            }

            return descriptions;
        }

        /// <summary>
        /// Maps each extra field id to its name. Repeated ids keep the first row.
        /// </summary>
        private Dictionary<string, string> LoadExtraFields()
        {
            Dictionary<string, string> extraFields = new Dictionary<string, string>();

            DataLayer dataLayer = new DataLayer("SELECT FIELD_ID, FIELD_NAME FROM W3CELF_EXTRA_FIELDS", ConnectionString);
            DataTable dtEXT = dataLayer.GetData();
            if (dtEXT != null)
            {
                for (int i = 0; i < dtEXT.Rows.Count; ++i)
                {
                    DataRow row = dtEXT.Rows[i];
                    // Keys are built with ToString, so a numeric FIELD_ID and its text form map to
                    // the same entry.
                    if (!extraFields.ContainsKey(row["FIELD_ID"].ToString()))
                        extraFields.Add(row["FIELD_ID"].ToString(), row["FIELD_NAME"].ToString());
                }
            }

            return extraFields;
        }

        /// <summary>
        /// Falls back to 1000 rows per page if the setting is missing or is not a number.
        /// </summary>
        private int LoadPageSize()
        {
            try
            {
                // int.Parse throws on null or non-numeric text. The fallback of 1000 matches the
                // page size the designer gives the navigation bar.
                return int.Parse(NSESMSettings.NSAdvancedSettings.NSEventBrowsers.O_EventBrowsers.PageSize);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
                return 1000;
            }
        }

        #endregion

        /// <summary>
        /// Read by the data layer that was given this view in the constructor. BuildCommand sets it
        /// to the page query, and GetExtendedGroup sets it to the extra-fields query.
        /// </summary>
        public string CommandText
        {
            get
            {
                return this.commandText;
            }
            set
            {
                this.commandText = value;
            }
        }

        /// <summary>
        /// Set only by BuildCommand, together with CommandText, and run by the data layer's
        /// GetCount inside RefreshCount.
        /// </summary>
        public string CountCommand
        {
            get
            {
                return this.commandCount;
            }
            set
            {
                this.commandCount = value;
            }
        }

        /// <summary>
        /// Always "EXTRA_FIELDS", the same column id that BuildSortColumn sorts with the CHARINDEX
        /// expression.
        /// </summary>
        public string FieldName
        {
            get
            {
                return "EXTRA_FIELDS";
            }
        }

        /// <summary>
        /// Lists extra fields as tags for the query builder. Empty and repeated field ids are
        /// skipped. This call overwrites CommandText, and BuildCommand sets it again before the
        /// next refresh.
        /// </summary>
        public List<EventBrowserUtils.Settings.ExtTag> GetExtendedGroup(bool showCustomFields, bool showSecurityTags, bool showVistaTags)
        {
            List<EventBrowserUtils.Settings.ExtTag> tagList = new List<EventBrowserUtils.Settings.ExtTag>();
            Dictionary<string, string> descriptions = new Dictionary<string, string>();

            try
            {
                // This runs on the caller's thread through the view's shared data layer, replacing
                // the page query text it holds.
                this.CommandText = "SELECT FIELD_ID, FIELD_NAME FROM W3CELF_EXTRA_FIELDS";
                System.Data.DataTable dtExtFields = this.dataLayer.GetData();
                if (dtExtFields != null)
                {
                    for (int i = 0; i < dtExtFields.Rows.Count; ++i)
                    {
                        System.Data.DataRow row = dtExtFields.Rows[i];
                        // The string casts expect FIELD_ID and FIELD_NAME to hold text. A DBNull
                        // value throws, and the catch then returns the tags gathered up to that
                        // row.
                        if (!string.IsNullOrEmpty((string)row["FIELD_ID"]))
                        {
                            if (!descriptions.ContainsKey((string)row["FIELD_ID"]))
                            {
                                // The dictionary only tracks ids already seen. The tags themselves
                                // are collected in tagList, which keeps the database row order.
                                descriptions.Add((string)row["FIELD_ID"], (string)row["FIELD_NAME"]);
                                EventBrowserUtils.Settings.ExtTag tag = new EventBrowserUtils.Settings.ExtTag();
                                // The tag's Hash carries the field id and its Name the display
                                // name, matching the id-to-name pairs that LoadExtraFields builds.
                                tag.Hash = (string)row["FIELD_ID"];
                                tag.Name = (string)row["FIELD_NAME"];
                                tagList.Add(tag);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }


            return tagList;
        }

        #region Thread control

        /// <summary>
        /// Settings may change only while no refresh is running.
        /// </summary>
        public bool CanBeModified
        {
            get
            {
                return !this.backgroundWorkerRefreshData.IsBusy;
            }
        }

        #endregion

        #region Filters

        /// <summary>
        /// Rebuilds the tree with one root per log table. Each root gets a "Dummy" child so that it
        /// shows an expander. Its real filters are loaded in ExpandNode on first expansion.
        /// </summary>
        private void RefreshFiltersTree()
        {
            try
            {
                // Clearing drops every loaded filter node. Filters are read again when each root
                // is first expanded.
                navQueries.Nodes.Clear();
                // Roots are added in the order GetLogTablesInfo returns them, because
                // AddFilterNode appends log nodes without sorting.
                List<DbStructure.LogTableInfo> logTablesInfo = DbStructureInfo.GetLogTablesInfo(DbStructure.LogType.W3C);
                // Add logs; their filters are loaded when the node is expanded.
                for (int i = 0; i < logTablesInfo.Count; ++i)
                {
                    DbStructure.LogTableInfo logTableInfo = logTablesInfo[i];
                    TreeNode logNode = AddFilterNode(navQueries.Nodes, logTableInfo.DisplayString, 0, logTableInfo);
                    // Add fake child for queries.
                    logNode.Nodes.Add("Dummy");
                }
                // The first root, or null when there are no logs, becomes the node that
                // GetTableInfo and every filter lookup start from.
                navQueries.SelectedNode = (navQueries.Nodes.Count > 0) ? navQueries.Nodes[0] : null;
                ResizeQueriesTree();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Adds the filters under a node, and their children recursively. Top-level filters come
        /// from the log's own list; deeper ones come from their parent id.
        /// </summary>
        private void LoadFilterByParent(TreeNode parentTreeNode, Guid parentID, bool topLevelFilters)
        {
            try
            {
                List<FiltersSettings.Filter> filters;
                // Top-level filters are looked up by log type and log table id. Deeper filters are
                // looked up by the id of their parent filter.
                if (topLevelFilters)
                    filters = FiltersSettings.FiltersSettings.GetTLQueries(DbStructure.LogType.W3C, parentID);
                else
                    filters = FiltersSettings.FiltersSettings.GetQueriesByParent(parentID);

                for (int i = 0; i < filters.Count; ++i)
                {
                    FiltersSettings.Filter filter = filters[i];
                    // Every filter node gets image index 1 whatever its depth, and its Description
                    // as the tooltip.
                    TreeNode filterNode = AddFilterNode(parentTreeNode.Nodes, filter.Name, filter.Description, 1, filter);
                    // The recursion loads the whole subtree under a root at once. Only a root's
                    // first expansion is deferred through the dummy child. An exception stops the
                    // loop at that level and is logged, and nodes added before it stay in the
                    // tree.
                    LoadFilterByParent(filterNode, filter.Id, false);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// The formatter shares the same colour list as the view, so later changes in the view
        /// reach it as well.
        /// </summary>
        private void LoadColorFilters()
        {
            try
            {
                //load colors

                List<FiltersSettings.Filter> colors = FiltersSettings.FiltersSettings.GetColorFilters(DbStructure.LogType.W3C);
                // The view's colour list is cleared and refilled in place, so the list object
                // itself stays the same.
                browserView.ColorFilters.Clear();
                foreach (FiltersSettings.Filter color in colors)
                {
                    browserView.ColorFilters.Add(color);
                }
                this.dataFormat.ColorFilters = this.browserView.ColorFilters;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        private TreeNode AddFilterNode(TreeNodeCollection nodes, string caption, int imageIdx, object tag)
        {
            // The caption doubles as the tooltip.
            return AddFilterNode(nodes, caption, caption, imageIdx, tag);
        }

        /// <summary>
        /// Log nodes keep the order they are added in. Filter nodes are inserted after every
        /// sibling with a lower Index, so the tree follows the saved order. For sibling indexes 1,
        /// 3, 5 and a new index 4, it goes at position 2.
        /// </summary>
        private TreeNode AddFilterNode(TreeNodeCollection nodes, string caption, string toolTip, int imageIdx, object tag)
        {
            TreeNode newNode = new TreeNode(caption);
            newNode.ToolTipText = toolTip;
            newNode.Tag = tag;
            newNode.ImageIndex = imageIdx;
            newNode.SelectedImageIndex = imageIdx;

            FiltersSettings.Filter filter = null;
            FiltersSettings.Filter auxQuery = null;

            // Add log unsorted.
            if (tag is DbStructure.LogTableInfo)
                nodes.Add(newNode);
            else
            {
                // Sort queries by his index.
                int nodeIndex = 0;
                // An empty collection needs no comparison, so the first filter node is appended.
                if (nodes.Count == 0)
                {
                    // Add first query.
                    nodes.Add(newNode);
                }
                else
                {
                    filter = (FiltersSettings.Filter)tag;
                    for (int i = 0; i < nodes.Count; ++i)
                    {
                        // This assumes every sibling is a filter node. A non-filter Tag such as
                        // the dummy child would throw here.
                        auxQuery = (FiltersSettings.Filter)nodes[i].Tag;
                        // Siblings with an equal Index are not counted, so a new node goes before
                        // them. For example, with siblings at indexes 1 and 4, a new node with
                        // index 4 is inserted at position 1.
                        if (auxQuery.Index < filter.Index)
                            nodeIndex++;
                    }
                    // When every sibling has a lower Index, nodeIndex equals Count and the node is
                    // appended.
                    if (nodeIndex < nodes.Count)
                    {
                        // Add query in the correct possition.
                        nodes.Insert(nodeIndex, newNode);
                    }
                    else
                    {
                        // Add query in the last possition.
                        nodes.Add(newNode);
                    }
                }
            }
            // The tree is resized after every added node, so loading a log's filters resizes it
            // once per node.
            ResizeQueriesTree();
            return newNode;
        }

        private void RemoveFilterNode(TreeNode node)
        {
            // Callers reach this only for nodes that have a parent. The Delete key checks Parent,
            // the delete link is disabled for log nodes, and the delete menu item is on the
            // filter-node menu only.
            node.Parent.Nodes.Remove(node);
        }

        /// <summary>
        /// Gives the query tree the height left after the other panels, with 10 pixels of margin
        /// and a minimum of 150.
        /// </summary>
        private void ResizeQueriesTree()
        {
            // For example, with a navigation height of 800 and panel heights of 40, 150, 120 and
            // 60, the tree gets 800 - 40 - 150 - 120 - 60 - 10 = 420 pixels.
            int height = this.navigationControl.Height - this.panelPlaceHolder.Height - this.navActions.Height - this.navCommonTasks.Height - this.navHelp.Height - 10;
            this.navQueries.AutoResize(150, height);
        }

        #endregion

        #region navQueries context menu/tools enable/disable control

        /// <summary>
        /// Returns true for every node. The formatter, view, find toolbar and query builder are
        /// therefore always told that extra fields are available.
        /// </summary>
        private bool HasExtendedGroup(TreeNode node)
        {
            return true;
        }

        #endregion

        #region Node level

        // Level starts at 0.
        private int GetNodeLevel(TreeNode node)
        {
            // Level 0 is a log root, level 1 is its first-level filter, and so on.
            int nodeLevel = 0;
            // Needs a non-null node. For a filter under a filter under a root there are two
            // parents, so the level is 2.
            while (node.Parent != null)
            {
                node = node.Parent;
                nodeLevel++;
            }
            return nodeLevel;
        }

        #endregion

        #region Query management

        /// <summary>
        /// Walks up to the root, whose Tag holds the table info. It returns null when nothing is
        /// selected.
        /// </summary>
        private DbStructure.LogTableInfo GetTableInfo()
        {
            if (navQueries.SelectedNode != null)
            {
                TreeNode currentNode = navQueries.SelectedNode;
                // A filter at any depth resolves to its root, so every query under one log reads
                // the same table.
                while (currentNode.Parent != null)
                    currentNode = currentNode.Parent;
                if ((currentNode.Tag != null) && (currentNode.Tag is DbStructure.LogTableInfo))
                    return currentNode.Tag as DbStructure.LogTableInfo;
            }
            return null;
        }

        /// <summary>
        /// With the find toolbar open, the node's filter is wrapped in one extra pair of brackets.
        /// The search lines are then added after it. This keeps an OR inside the saved filter from
        /// mixing with the search terms.
        /// </summary>
        private string GetFilterSQL(DbStructure.LogTableInfo tableInfo)
        {
            if (navQueries.SelectedNode != null)
            {
                // Get filter sql.
                List<FiltersSettings.FilterLine> filterLines = GetSelectedNodeFilterLines();
                if (findToolbar.Visible && findToolbar.FilterLines != null)
                {
                    // Select first line to add extra '(' and last to add extra ')'
                    if (filterLines.Count > 0)
                    {
                        // The lines here are clones made by GetSelectedNodeFilterLines, so these
                        // bracket increments do not change the saved filters.
                        filterLines[0].OpenBracketsCount += 1;
                        filterLines[filterLines.Count - 1].ClosedBracketsCount += 1;
                    }
                    // Add extra search filter.
                    for (int i = 0; i < findToolbar.FilterLines.Count; i++)
                    {
                        filterLines.Add(findToolbar.FilterLines[i]);
                    }
                }
                // Filter
                string filterSql = FiltersUtils.ConvertFilterLinesToSQL(filterLines);
                // For a root node with no search the list is empty. BuildCommand leaves out WHERE
                // only when the string returned here has zero length.
                return filterSql;
            }
            // With nothing selected there is no filter, and GetTableInfo also returns null, so
            // RefreshData does not get as far as this call.
            return "";
        }

        /// <summary>
        /// Combines the filter lines the same way as GetFilterSQL. It is used for clear and backup
        /// so that they act on exactly the rows being viewed.
        /// </summary>
        private List<FiltersSettings.FilterLine> GetSelectedNodeAndFindFitlerLines()
        {
            int level;
            // Same steps as GetFilterSQL, but this returns the lines instead of SQL, because the
            // clear and backup jobs take filter lines.
            List<FiltersSettings.FilterLine> filterLines = this.GetSelectedNodeFilterLines(true, out level);

            if (this.findToolbar.Visible && this.findToolbar.FilterLines != null)
            {
                // Select first line to add extra '(' and last to add extra ')'
                if (filterLines.Count > 0)
                {
                    filterLines[0].OpenBracketsCount += 1;
                    filterLines[filterLines.Count - 1].ClosedBracketsCount += 1;
                }

                // Add extra search filter.
                for (int i = 0; i < this.findToolbar.FilterLines.Count; i++)
                {
                    filterLines.Add(this.findToolbar.FilterLines[i]);
                }
            }

            return filterLines;
        }

        /// <summary>
        /// These overloads all forward to the two-argument form. The ones without an addParenthesis
        /// argument pass true.
        /// </summary>
        private List<FiltersSettings.FilterLine> GetSelectedNodeFilterLines()
        {
            int level;
            return GetSelectedNodeFilterLines(true, out level);
        }

        private List<FiltersSettings.FilterLine> GetSelectedNodeFilterLines(out int level)
        {
            return GetSelectedNodeFilterLines(true, out level);
        }

        private List<FiltersSettings.FilterLine> GetSelectedNodeFilterLines(bool addParenthesis)
        {
            int level;
            return GetSelectedNodeFilterLines(addParenthesis, out level);
        }

        /// <summary>
        /// Returns filter lines
        /// </summary>
        /// <param name="addParenthesis"></param>
        /// <returns></returns>
        private List<FiltersSettings.FilterLine> GetSelectedNodeFilterLines(bool addParenthesis, out int level)
        {
            // level counts every node visited on the way to the root, so when the loop ends it
            // equals the selected node's depth.
            level = 0;
            List<FiltersSettings.FilterLine> filterLines = new List<FiltersSettings.FilterLine>();
            // The loop's Parent test dereferences this node, so a node must be selected. A root
            // never enters the loop body, so it gives an empty list.
            TreeNode currentNode = navQueries.SelectedNode;
            // Accumulate lines from parents to childs.
            while (currentNode.Parent != null)
            {
                // A node whose Tag is not a Filter adds no lines but still counts toward level.
                if (currentNode.Tag != null && currentNode.Tag is FiltersSettings.Filter)
                {
                    FiltersSettings.Filter filter = currentNode.Tag as FiltersSettings.Filter;
                    // Lines are read from last to first and each is inserted at position 0. For
                    // parent lines p1, p2 and child line c1, selecting the child gives [c1], then
                    // [p2, c1], then [p1, p2, c1]. With brackets this becomes (p1 p2)(c1), because
                    // c1 is both first and last and gets both brackets.
                    for (int i = filter.Lines.Count - 1; i >= 0; --i)
                    {
                        // Each line is cloned, so bracket and operator changes made here or by the
                        // callers leave the stored filter unchanged.
                        FiltersSettings.FilterLine line = FiltersUtils.CloneFilterLine(filter.Lines.Lines[i]);
                        // Begin and end line have special treatment.
                        if (i == (filter.Lines.Count - 1))
                        {
                            // With addParenthesis false, the selected filter's own lines at level
                            // 0 stay unbracketed while its ancestors are still bracketed.
                            // EditQuery uses this form.
                            if (addParenthesis || ((!addParenthesis) && (level > 0)))
                            {
                                line.ClosedBracketsCount++;
                                // Only a bracketed filter loses its last line's link operator.
                                // With addParenthesis false, the selected filter's last line keeps
                                // its operator.
                                line.LineLinkOperator = FiltersSettings.LineLinkOperator.NONE;
                            }
                        }
                        if (i == 0)
                        {
                            if (addParenthesis || ((!addParenthesis) && (level > 0)))
                            {
                                line.OpenBracketsCount++;
                            }
                        }
                        filterLines.Insert(0, line);
                    }
                }
                currentNode = currentNode.Parent;
                level++;
            }
            return filterLines;
        }

        #endregion

        #region Connection management

        /// <summary>
        /// Locks the controls that could start a second query while one is running. Focus goes back
        /// to the tree when loading ends.
        /// </summary>
        private void DisableForLoading(bool disable)
        {
            bool enable = !disable;
            this.navigationBar.IsEnabled = enable;
            this.navQueries.Enabled = enable;
            this.navActions.Enabled = enable;
            this.navCommonTasks.Enabled = enable;
            this.findToolbar.Enabled = enable;
            // Focus returns to the tree only when loading ends, after the tree was re-enabled on
            // the lines above.
            if (enable)
                this.navQueries.Focus();
            this.Cursor = (disable) ? Cursors.WaitCursor : Cursors.Default;
        }

        /// <summary>
        /// Edit and delete apply only to filter nodes. Creating a query also depends on depth.
        /// </summary>
        private void DisableForFilter(bool disable)
        {
            bool enable = !disable;
            this.lblEditQuery.Enabled = enable;
            this.lblDeleteQuery.Enabled = enable;

            int nodeLevel = GetNodeLevel(this.navQueries.SelectedNode);
            // For example, a level-2 filter can still get a child query, but that level-3 child
            // cannot. The create link and the filter-menu create item follow the same rule.
            this.lblCreateQuery.Enabled = (nodeLevel < allowedLevels);
            this.createQueryToolStripMenuItem1.Enabled = (nodeLevel < allowedLevels);

        }

        /// <summary>
        /// Backup is offered only on the main database.
        /// </summary>
        private void DisableForBackup(bool disable)
        {
            bool enable = !disable;
            // ClearEvents reads this link's Enabled state to choose between the clear-or-backup
            // dialog and a plain confirmation. The link therefore also works as the "main
            // database" flag.
            this.lblBackupEvents.Enabled = enable;
            backupEventsToolStripMenuItem.Enabled = enable;
            backupEventsToolStripMenuItem1.Enabled = enable;
        }
        #endregion

        #region Actions

        /// <summary>
        /// Swaps the saved indexes and saves both filters, so the new order is kept after a reload.
        /// </summary>
        private void IntechangeQuerys(FiltersSettings.Filter filter1, FiltersSettings.Filter filter2)
        {
            // Intercange filter indexes.
            int tmpIndex = filter1.Index;
            // For example, if filter1 has index 3 and filter2 has index 2, they end up with 2 and
            // 3. The audit text then reports the move from 3 to 2.
            filter1.Index = filter2.Index;
            filter2.Index = tmpIndex;
            // Save new filters' data.
            FiltersUtils.UpdateQuery(filter1);
            FiltersUtils.UpdateQuery(filter2);
            // Audit.
            EventsManagerAudit.Audit.LogInfo(global::W3CEventsBrowser.Properties.Resources.AuditLocationChangedQuery,
                                   tmpIndex, filter1.Index, global::W3CEventsBrowser.Properties.Resources.AuditType);
            // The same text goes to the log audit and, under QUERY_CHANGED, to the database audit.
            EventsManagerAudit.Audit.LogInfoDB((int)EventsManagerAudit.AuditAction.QUERY_CHANGED,
                                               string.Format(global::W3CEventsBrowser.Properties.Resources.AuditLocationChangedQuery,
                                               tmpIndex, filter1.Index, global::W3CEventsBrowser.Properties.Resources.AuditType));
        }

        private void IntechangeLogs(DbStructure.LogTableInfo log1, DbStructure.LogTableInfo log2)
        {
            // Intercange log indexes.
            int tmpIndex = log1.Index;
            log1.Index = log2.Index;
            log2.Index = tmpIndex;
            // Save new logs' data.
            DbStructureInfo.UpdateLogTableInfo(log1);
            DbStructureInfo.UpdateLogTableInfo(log2);
            // Audit.
            EventsManagerAudit.Audit.LogInfo(global::W3CEventsBrowser.Properties.Resources.AuditLocationChangedLog,
                                   tmpIndex, log1.Index, global::W3CEventsBrowser.Properties.Resources.AuditType);
            // Log moves are also written to the database audit under QUERY_CHANGED.
            EventsManagerAudit.Audit.LogInfoDB((int)EventsManagerAudit.AuditAction.QUERY_CHANGED,
                                               string.Format(global::W3CEventsBrowser.Properties.Resources.AuditLocationChangedLog,
                                               tmpIndex, log1.Index, global::W3CEventsBrowser.Properties.Resources.AuditType));
        }

        /// <summary>
        /// node2 is removed first and then inserted at node1's old index. This swaps two
        /// neighbouring nodes in either direction.
        /// </summary>
        private void InterchangeTreeNodes(TreeNode node1, TreeNode node2)
        {
            // The index is read before the removal. Moving up, node1 is at 2 and node2 at 1:
            // removing node2 shifts node1 to 1, and inserting at 2 puts node2 after it. Moving
            // down, node1 is at 1 and node2 at 2: removing node2 leaves node1 at 1, and inserting
            // at 1 puts node2 before it.
            int auxIndex = node1.Index;
            node2.Remove();
            if (node1.Parent != null)
            {
                node1.Parent.Nodes.Insert(auxIndex, node2);
            }
            else
            {
                this.navQueries.Nodes.Insert(auxIndex, node2);
            }
        }

        private void CustomizeView()
        {
            AuditOperation.LogInfo("W3C Browser : Customize view clicked");
            browserView.ShowCustomizeView = !browserView.ShowCustomizeView;
        }

        /// <summary>
        /// The toolbar cannot be toggled while a refresh is running.
        /// </summary>
        private void FindEvents()
        {
            if (!this.backgroundWorkerRefreshData.IsBusy)
            {
                // Opening the toolbar does not refresh. The query changes only when the toolbar
                // raises Find, and closing it reloads only if search lines had been set.
                if (findToolbar.Visible)
                    CloseFindToolbar(true);
                else
                {
                    AuditOperation.LogInfo("W3C Browser : Find Events clicked");
                    findToolbar.Show();
                    findToolbar.Focus();
                }
            }

        }

        /// <summary>
        /// Clears the selected table's rows that match the filter lines, then reloads. This throws
        /// when no table node is selected.
        /// </summary>
        private void ClearEvents(List<FiltersSettings.FilterLine> filterLines)
        {
            DbStructure.LogTableInfo tableInfo = GetTableInfo();
            // The job gets the current connection info, the selected table's id and the filter
            // lines. The rows it clears are the ones the list was showing, including any active
            // search.
            selmcrmi.ImportExportSettings.ImpExpJob clearJob = ImportExportSettings.CreateClearJob(ConnectionStringSettings.DbConnInfo, DbStructure.LogType.W3C, tableInfo.Id, filterLines);
            DRunJob runJob = new DRunJob(clearJob);
            // The job runs in a modal dialog. The audit entries and the reload below follow
            // whatever the job's outcome was.
            runJob.ShowDialog(this);
            EventsManagerAudit.Audit.LogInfo(global::W3CEventsBrowser.Properties.Resources.AuditClearEvents,
                             this.navQueries.SelectedNode.Text, global::W3CEventsBrowser.Properties.Resources.AuditType);
            EventsManagerAudit.Audit.LogInfoDB((int)EventsManagerAudit.AuditAction.QUERY_DELETED,
                string.Format(global::W3CEventsBrowser.Properties.Resources.AuditClearEvents,
                    this.navQueries.SelectedNode.Text, global::W3CEventsBrowser.Properties.Resources.AuditType));

            RefreshData();
        }

        private void ClearEvents()
        {
            // On the main database the user is asked whether to clear, or to clear and back up; a
            // backup with olderThan 0 is used for the second. In any other case a plain
            // confirmation is shown and rights are checked. The result of a read-only dialog is
            // ignored.
            if (this.lblBackupEvents.Enabled)
            {
                DialogClearEvents dlg = new DialogClearEvents();
                // Full rights means all three low bits are set in the W3C policy.
                dlg.IsReadOnly = ((this.userRights.GetRightPolicy("EventsBrowser.W3C") & 7) != 7);
                // A read-only dialog may still return OK, so IsReadOnly is tested again before
                // anything is cleared. For example, a policy of 5 (binary 101) is read-only, while
                // 7 or 15 passes.
                if (dlg.ShowDialog() == DialogResult.OK && !dlg.IsReadOnly)
                {
                    if (dlg.Result == DialogClearEvents.Action.ClearEvents)
                    {
                        AuditOperation.LogInfo("W3C Browser : Clear events");
                        ClearEvents(GetSelectedNodeAndFindFitlerLines());
                    }
                    else
                    {
                        AuditOperation.LogInfo("W3C Browser : Clear and backup events");
                        // Clear-and-backup goes through BackupEvents with olderThan 0, so its
                        // audit entry uses the plain backup text.
                        BackupEvents(GetSelectedNodeAndFindFitlerLines(), 0);
                    }
                }
            }
            else
            {
                // Off the main database there is no backup choice. Rights are checked only after
                // the user confirms, and CanClearEvents shows its own warning when they are
                // missing.
                if (CommonUtils.MsgBox.Show(this, global::W3CEventsBrowser.Properties.Resources.ConfirmClearAllEvents, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (CanClearEvents())
                    {
                        AuditOperation.LogInfo("W3C Browser : Clear all events");
                        ClearEvents(GetSelectedNodeAndFindFitlerLines());
                    }
                }
            }
        }

        /// <summary>
        /// olderThan 0 is audited as a plain backup. Any other value is written into the audit
        /// text.
        /// </summary>
        private void BackupEvents(List<FiltersSettings.FilterLine> filterLines, int olderThan)
        {
            DbStructure.LogTableInfo tableInfo = GetTableInfo();
            selmcrmi.ImportExportSettings.ImpExpJob backupJob = ImportExportSettings.CreateBackupJob(ConnectionStringSettings.DbConnInfo, olderThan, DbStructure.LogType.W3C, tableInfo.Id, filterLines);
            DRunJob runJob = new DRunJob(backupJob);
            runJob.ShowDialog(this);
            if (olderThan == 0)
            {
                EventsManagerAudit.Audit.LogInfo(global::W3CEventsBrowser.Properties.Resources.AuditBackupEvents,
                                 this.navQueries.SelectedNode.Text, global::W3CEventsBrowser.Properties.Resources.AuditType);
                EventsManagerAudit.Audit.LogInfoDB((int)EventsManagerAudit.AuditAction.QUERY_CHANGED,
                    string.Format(global::W3CEventsBrowser.Properties.Resources.AuditBackupEvents,
                        this.navQueries.SelectedNode.Text, global::W3CEventsBrowser.Properties.Resources.AuditType));
            }
            else
            {
                EventsManagerAudit.Audit.LogInfo(global::W3CEventsBrowser.Properties.Resources.AuditBackupEventsEx,
                                               olderThan, this.navQueries.SelectedNode.Text, global::W3CEventsBrowser.Properties.Resources.AuditType);
                EventsManagerAudit.Audit.LogInfoDB((int)EventsManagerAudit.AuditAction.QUERY_CHANGED,
                    string.Format(global::W3CEventsBrowser.Properties.Resources.AuditBackupEventsEx,
                        olderThan, this.navQueries.SelectedNode.Text, global::W3CEventsBrowser.Properties.Resources.AuditType));
            }
            RefreshData();
        }

        private void BackupEvents()
        {
            DialogBackupEvents dlg = new DialogBackupEvents();
            // Uses the same rights mask as clearing. The number passed on as olderThan comes from
            // the dialog.
            dlg.IsReadOnly = ((this.userRights.GetRightPolicy("EventsBrowser.W3C") & 7) != 7);
            if (dlg.ShowDialog() == DialogResult.OK && !dlg.IsReadOnly)
            {
                AuditOperation.LogInfo("W3C Browser : Backup events");
                BackupEvents(GetSelectedNodeAndFindFitlerLines(), dlg.OlderThan);
            }
        }

        /// <summary>
        /// A query with an empty Id marks a new query. OnQueryApply adds it under the selected
        /// node.
        /// </summary>
        private void CreateQuery()
        {
            try
            {
                int filterLevel;
                // The dialog's FilterList gets the bracketed lines of the selected node and all
                // its ancestors.
                List<FiltersSettings.FilterLine> filterLines = GetSelectedNodeFilterLines(out filterLevel);
                // For a new query the parent is the selected node itself, while EditQuery passes
                // the selected node's parent.
                DialogQueryBuilder dlg = new DialogQueryBuilder(DbStructure.LogType.W3C, HasExtendedGroup(this.navQueries.SelectedNode), GetFilterParentId(this.navQueries.SelectedNode));
                dlg.ExtendedGroup = this;
                // OnQueryApply handles both create and edit. The empty Id set below sends this
                // query down the create path.
                dlg.Apply += new DialogQueryBuilder.ApplyEventHandler(OnQueryApply);
                dlg.Filter = new FiltersSettings.Filter();
                dlg.Filter.Id = Guid.Empty;
                // ParentId is the log table id when a root is selected, otherwise the selected
                // filter's id. This is the same value GetFilterParentId gives for the node.
                dlg.Filter.ParentId = (this.navQueries.SelectedNode.Tag is    DbStructure.LogTableInfo) ? ((DbStructure.LogTableInfo)this.navQueries.SelectedNode.Tag).Id : ((FiltersSettings.Filter)this.navQueries.SelectedNode.Tag).Id;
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

        private void EditQuery()
        {
            try
            {
                // Passing false leaves the edited filter's own lines unbracketed.
                List<FiltersSettings.FilterLine> filterLines = GetSelectedNodeFilterLines(false);
                // The parent id comes from the selected node's parent, since an edited filter
                // stays where it is in the tree.
                DialogQueryBuilder dlg = new DialogQueryBuilder(DbStructure.LogType.W3C, HasExtendedGroup(this.navQueries.SelectedNode), GetFilterParentId(this.navQueries.SelectedNode.Parent));
                dlg.ExtendedGroup = this;
                dlg.Apply += new DialogQueryBuilder.ApplyEventHandler(OnQueryApply);
                // The dialog gets the Filter object held by the tree node itself.
                dlg.Filter = (FiltersSettings.Filter)this.navQueries.SelectedNode.Tag;
                dlg.FilterList = filterLines;
                dlg.StringField = dataFormat;
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        private void DeleteQuery()
        {
            try
            {
              
                // The default button is No, so pressing Enter does not delete.
                if (CommonUtils.MsgBox.Show(global::W3CEventsBrowser.Properties.Resources.DeleteFilterConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    FiltersSettings.Filter filter = (FiltersSettings.Filter)this.navQueries.SelectedNode.Tag;
                    string filterName = filter.Name;
                    // The stored query is deleted before its node leaves the tree, and its name is
                    // saved first for the audit text.
                    FiltersUtils.DeleteQuery(filter);
                    RemoveFilterNode(this.navQueries.SelectedNode);
                    EventsManagerAudit.Audit.LogInfo(global::W3CEventsBrowser.Properties.Resources.AuditDeleteQuery, filterName, global::W3CEventsBrowser.Properties.Resources.AuditType);
                    EventsManagerAudit.Audit.LogInfoDB((int)EventsManagerAudit.AuditAction.QUERY_DELETED,
                        string.Format(global::W3CEventsBrowser.Properties.Resources.AuditDeleteQuery, filterName, global::W3CEventsBrowser.Properties.Resources.AuditType));
                    AuditOperation.LogInfo("W3C Browser : Delete query ", filterName);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        private void RenameQuery()
        {
            // Starts in-place editing. navQueries_BeforeLabelEdit refuses it for log roots, and
            // navQueries_AfterLabelEdit validates and saves the new name.
            this.navQueries.SelectedNode.BeginEdit();
        }

        private void SwitchDatabase()
        {
            LANDETROLog.LogInfo(">>");
            DialogSwitchDatabase dlg = new DialogSwitchDatabase();
            // The dialog calls back through RefreshConnection, handled by
            // dlgSwitch_RefreshConnection, which reads the new connection and reloads.
            dlg.RefreshConnection += new DialogSwitchDatabase.RefreshConnectionDelegate(dlgSwitch_RefreshConnection);
            dlg.ListUtils = this;

            dlg.ShowDialog();
            LANDETROLog.LogInfo("<<");
        }

        private void OpenHelp()
        {
            try
            {
                // Help topics are loaded on first use, and again for as long as helpFile stays
                // empty. Any exception from loading or showing help is swallowed.
                if(string.IsNullOrEmpty(this.helpFile))
                    LoadHelpTopics();
                LaunchHelp(topicId);
            }
            catch { }
        }

        private void MoveQueryUp()
        {
            // Applies only to a filter node with a previous sibling. The saved indexes are swapped
            // first, and then the tree nodes.
            if ((this.navQueries.SelectedNode.Parent != null) && (this.navQueries.SelectedNode.PrevNode != null))
            {
                IntechangeQuerys((FiltersSettings.Filter)this.navQueries.SelectedNode.Tag, (FiltersSettings.Filter)this.navQueries.SelectedNode.PrevNode.Tag);
                InterchangeTreeNodes(this.navQueries.SelectedNode, this.navQueries.SelectedNode.PrevNode);
            }
        }

        private void MoveQueryDown()
        {
            if ((this.navQueries.SelectedNode.Parent != null) && (this.navQueries.SelectedNode.NextNode != null))
            {
                IntechangeQuerys((FiltersSettings.Filter)this.navQueries.SelectedNode.Tag, (FiltersSettings.Filter)this.navQueries.SelectedNode.NextNode.Tag);
                InterchangeTreeNodes(this.navQueries.SelectedNode, this.navQueries.SelectedNode.NextNode);
            }
        }

        private void MoveLogUp()
        {
            // Applies only to a root log node with a previous root.
            if ((this.navQueries.SelectedNode.Parent == null) && (this.navQueries.SelectedNode.PrevNode != null))
            {
                IntechangeLogs((DbStructure.LogTableInfo)this.navQueries.SelectedNode.Tag, (DbStructure.LogTableInfo)this.navQueries.SelectedNode.PrevNode.Tag);
                InterchangeTreeNodes(this.navQueries.SelectedNode, this.navQueries.SelectedNode.PrevNode);
            }
        }

        private void MoveLogDown()
        {
            if ((this.navQueries.SelectedNode.Parent == null) && (this.navQueries.SelectedNode.NextNode != null))
            {
                IntechangeLogs((DbStructure.LogTableInfo)this.navQueries.SelectedNode.Tag, (DbStructure.LogTableInfo)this.navQueries.SelectedNode.NextNode.Tag);
                InterchangeTreeNodes(this.navQueries.SelectedNode, this.navQueries.SelectedNode.NextNode);
            }
        }

        /// <summary>
        /// Searches each root in turn and collapses it after the search. Expanding during the
        /// search loads any filters that were not yet loaded.
        /// </summary>
        private TreeNode FindNode(Guid id)
        {
            TreeNode node = null;

            for (int i = 0; i < this.navQueries.Nodes.Count; i++)
            {
                node = SearchNode(this.navQueries.Nodes[i], id);
                // Each searched root is collapsed again, including the one that holds the match.
                // The caller then reveals the found node with EnsureVisible.
                this.navQueries.Nodes[i].Collapse();
                if (node != null)
                    break;
            }
            return node;
        }

        private TreeNode SearchNode(TreeNode node, Guid id)
        {
            FiltersSettings.Filter filter = null;
            TreeNode tmpNode = null;
            node.Expand();
            foreach (TreeNode child in node.Nodes)
            {
                // filter keeps its last value when a child has no filter Tag, so the Id test may
                // check an earlier sibling again.
                if (child.Tag is FiltersSettings.Filter)
                    filter = (FiltersSettings.Filter)child.Tag;
                if ((filter != null) && filter.Id == id)
                    return child;
                // The search is depth-first, so a match inside a child's subtree is returned
                // before later siblings are checked.
                if (child.Nodes.Count > 0)
                {
                    tmpNode = SearchNode(child, id);
                    if (tmpNode != null)
                        return tmpNode;
                }
            }
            return null;
        }

        private void ExpandNode(TreeNode node)
        {
            try
            {
                // A root whose only child has no Tag still holds the dummy placeholder. It is
                // replaced by the real filters only once.
                if ((node.Parent == null) && (node.Nodes.Count == 1) && (node.Nodes[0].Tag == null))
                {
                    node.Nodes.Clear();
                    if ((node.Tag != null) && (node.Tag is DbStructure.LogTableInfo))
                    {
                        DbStructure.LogTableInfo table = node.Tag as DbStructure.LogTableInfo;
                        // true selects the top-level lookup by table id. Deeper levels are then
                        // loaded by LoadFilterByParent's own recursion.
                        LoadFilterByParent(node, table.Id, true);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        private void AddNewQuery(FiltersSettings.Filter query)
        {
            try
            {
                // The node is expanded first so that the placeholder is replaced before the new
                // node is added.
                ExpandNode(this.navQueries.SelectedNode);
                // The last argument tells FiltersUtils whether the new query sits directly under a
                // log root.
                FiltersUtils.AddNewQuery(query, DbStructure.LogType.W3C, this.navQueries.SelectedNode.Tag is DbStructure.LogTableInfo);
                // The new node uses image 1 and is placed among its siblings by its Index.
                TreeNode node = AddFilterNode(this.navQueries.SelectedNode.Nodes, query.Name, 1, query);
                // The new node becomes the selected node, so later refreshes read its filter.
                this.navQueries.SelectedNode = node;
                EventsManagerAudit.Audit.LogInfo(global::W3CEventsBrowser.Properties.Resources.AuditCreateQuery, query.Name, global::W3CEventsBrowser.Properties.Resources.AuditType);
                EventsManagerAudit.Audit.LogInfoDB((int)EventsManagerAudit.AuditAction.QUERY_CREATED,
                    string.Format(global::W3CEventsBrowser.Properties.Resources.AuditCreateQuery, query.Name, global::W3CEventsBrowser.Properties.Resources.AuditType));
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        private void UpdateQuery(FiltersSettings.Filter query)
        {
            try
            {
                FiltersUtils.UpdateQuery(query);
                // Only the node text changes here. RefreshData follows because the filter's lines
                // may have changed.
                this.navQueries.SelectedNode.Text = query.Name;
                EventsManagerAudit.Audit.LogInfo(global::W3CEventsBrowser.Properties.Resources.AuditUpdateQuery, query.Name, global::W3CEventsBrowser.Properties.Resources.AuditType);
                EventsManagerAudit.Audit.LogInfoDB((int)EventsManagerAudit.AuditAction.QUERY_CHANGED,
                    string.Format(global::W3CEventsBrowser.Properties.Resources.AuditUpdateQuery, query.Name, global::W3CEventsBrowser.Properties.Resources.AuditType));
                RefreshData();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        #endregion

        #region Events

        private void OnQueryApply(FiltersSettings.Filter query)
        {
            // A new query has an empty Id, and an existing query keeps its Id.
            if (query.Id == Guid.Empty)
            {
                AddNewQuery(query);
                AuditOperation.LogInfo("W3C browser : Add query ", query.Name);
            }
            else
            {
                AuditOperation.LogInfo("W3C browser : Edit query ", query.Name);
                UpdateQuery(query);
            }
        }

        /// <summary>
        /// The search lines are cleared so that later refreshes use only the node's filter. A
        /// reload happens only if a search was active and refresh is true.
        /// </summary>
        private void CloseFindToolbar(bool refresh)
        {
            LANDETROLog.LogInfo(">>");
            this.findToolbar.Hide();
            if (findToolbar.FilterLines != null)
            {
                // GetFilterSQL and OnSetCount test this for null to decide whether a search is
                // active, so clearing it ends the search.
                this.findToolbar.FilterLines = null;
                // Refresh the tree after closing the find to eliminate the find search.
                if (refresh)
                    this.RefreshData();
            }
            this.navQueries.Focus();
            LANDETROLog.LogInfo("<<");
        }

        #endregion

        #region Helper methods:

        private Guid GetFilterParentId(TreeNode node)
        {
            // A root gives its table id and any other node its Filter id. A Tag of another type
            // makes the cast throw.
            if ((node.Tag is DbStructure.LogTableInfo))
            {
                return ((DbStructure.LogTableInfo)node.Tag).Id;
            }
            else
            {
                return ((FiltersSettings.Filter)node.Tag).Id;
            }
        }

        /// <summary>
        /// Shows a warning and returns false without the full rights bits.
        /// </summary>
        private bool CanClearEvents()
        {
            // Same mask as the dialogs: bits 1, 2 and 4 must all be set.
            if ((this.userRights.GetRightPolicy("EventsBrowser.W3C") & 7) != 7)
            {
                CommonUtils.MsgBox.Show(global::W3CEventsBrowser.Properties.Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void DisableAutoRefresh()
        {
            // The timer is stopped only while auto-refresh is on. Otherwise it is left untouched.
            if (IsAutorefreshEnable)
                timerAutorefresh.Stop();
        }
        /// <summary>
        /// Waits, while pumping messages, for the current refresh to finish before the timer
        /// restarts. This keeps ticks from piling up on a running query.
        /// </summary>
        private void EnableAutoRefresh()
        {
            while (backgroundWorkerRefreshData.IsBusy)
                System.Windows.Forms.Application.DoEvents();
            if (IsAutorefreshEnable)
                timerAutorefresh.Start();
        }

        #endregion

        #region Event Handlers
        private void W3CEventsBrowserView_Load(object sender, EventArgs e)
        {
            // Initialize runs first, so rights, connection and licence are in place before the
            // tree and colour filters are loaded.
            Initialize();
            RefreshFiltersTree();
            LoadColorFilters();
        }

        private void W3CEventsBrowserView_Resize(object sender, EventArgs e)
        {
            this.ResizeQueriesTree();
        }

        private void navigationBar_PositionChanged(object sender, EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // A page change keeps the count and fetches only the rows for the new position.
            this.RefreshPageData();
            LANDETROLog.LogInfo("<<");
        }

        private void navQueries_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Loading in BeforeExpand puts a root's real filters in place of the dummy child
            // before the node opens.
            ExpandNode(e.Node);
        }

        private void navQueries_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Expanding or collapsing changes how much room the tree needs, so its height is
            // recomputed.
            this.ResizeQueriesTree();
        }

        private void navQueries_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            this.ResizeQueriesTree();
        }

        /// <summary>
        /// Switching nodes resets auto-refresh and drops any search before the new node's data is
        /// loaded.
        /// </summary>
        private void navQueries_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // Every node change resets the navigation bar's auto-refresh and stops the timer. This
            // handler does not restart the timer.
            this.navigationBar.ResetAutorefresh();
            DisableAutoRefresh();
            // Close find toolbar.
            CloseFindToolbar(false);
            // The flag is copied from the formatter to the view and then to the toolbar, so all
            // three agree.
            this.dataFormat.HasExtendedGroup = HasExtendedGroup(e.Node);
            this.browserView.HasExtendedGroup = this.dataFormat.HasExtendedGroup;
            this.findToolbar.HasExtendedGroup = this.browserView.HasExtendedGroup;
            // Refresh data.
            this.RefreshData();
            // The header is set after RefreshData has started. OnSetCount later replaces the title
            // with the counted version when the worker posts its count.
            pageHeader.Title = BuildLogName(e.Node);
            pageHeader.Description = BuildLogDescription(e.Node);
            pageHeader.ImageMain = (e.Node.Parent == null) ? global::W3CEventsBrowser.Properties.Resources.EventLog32 : global::W3CEventsBrowser.Properties.Resources.EventLogFilter32;
            Framework.SetStatusBar(string.Format(global::W3CEventsBrowser.Properties.Resources.StatusBarTextNoEvt, ConnectionStringSettings.DatbaseName,
                                                     ((this.navQueries.SelectedNode != null) ? this.navQueries.SelectedNode.Text : this.Name)), -1, false);
            // Enable/disable for filters
            bool isFilter = e.Node.Tag is FiltersSettings.Filter;
            // Filter nodes enable edit and delete. DisableForFilter also works out again whether
            // create is allowed at this depth.
            DisableForFilter(!isFilter);
            DisableForBackup((ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId));

            // Each node gets the context menu for its kind when it is selected.
            e.Node.ContextMenuStrip = isFilter ? this.contextMenuStripFilterNode : this.contextMenuStripNode;
            LANDETROLog.LogInfo("<<");
        }

        private void navQueries_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Log roots cannot be renamed.
            if (e.Node.Tag is DbStructure.LogTableInfo)
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// The rename is rejected for an empty name, or for a name already used under the same
        /// parent. Names that differ only in case count as unchanged.
        /// </summary>
        private void navQueries_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Starts as cancelled, so every path except a saved rename puts the old text back.
            bool cancelEdit = true;

            // Label is null when the user cancels the edit.
            if (e.Label != null)
            {
                FiltersSettings.Filter filter = e.Node.Tag as FiltersSettings.Filter;
                // Spaces at either end are removed before the name is compared and saved.
                string labelText = e.Label.Trim();
                if (String.Compare(labelText, filter.Name, true) != 0)
                {
                    // Uniqueness is checked against the parent's id, so the same name may be used
                    // under a different parent. An empty name shows the same message.
                    if ((labelText.Length == 0) || FiltersUtils.ExistsFilterName(GetFilterParentId(e.Node.Parent), labelText))
                    {
                        CommonUtils.MsgBox.Show(this, global::W3CEventsBrowser.Properties.Resources.NameMustBeUnique, MessageBoxButtons.OK, MessageBoxIcon.Warning);                    
                    }
                    else
                    {
                        string oldQueryName = filter.Name;
                        // Updates the header in place by replacing "oldname (" in the title.
                        pageHeader.Title = pageHeader.Title.Replace(string.Format("{0} (", filter.Name), string.Format("{0} (", labelText));
                        filter.Name = labelText;
                        // The rename is saved before the two audit entries are written.
                        FiltersUtils.UpdateQuery(filter);
                        cancelEdit = false;
                        EventsManagerAudit.Audit.LogInfo(global::W3CEventsBrowser.Properties.Resources.AuditRenameQuery, oldQueryName,
                                               filter.Name, global::W3CEventsBrowser.Properties.Resources.AuditType);
                        EventsManagerAudit.Audit.LogInfoDB((int)EventsManagerAudit.AuditAction.QUERY_CHANGED,
                            string.Format(global::W3CEventsBrowser.Properties.Resources.AuditRenameQuery, oldQueryName,
                                      filter.Name, global::W3CEventsBrowser.Properties.Resources.AuditType));
                    }
                }
            }

            e.CancelEdit = cancelEdit;
        }

        private void navQueries_TreeKeyDown(object sender, KeyEventArgs e)
        {
            // Delete and F2 apply only to filter nodes. Ctrl+Up and Ctrl+Down move a log or a
            // query, depending on the node level.
            if (e.KeyCode == Keys.Delete && this.navQueries.SelectedNode.Parent != null)
            {
                // Each action here stops the timer, runs, and then restarts the timer only after
                // any refresh the action started has finished.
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
            else if (e.KeyCode == Keys.F2 && this.navQueries.SelectedNode.Parent != null)
            {
                DisableAutoRefresh();
                RenameQuery();
                EnableAutoRefresh();
            }
            else if (e.KeyCode == Keys.F && e.Control)
            {
                DisableAutoRefresh();
                FindEvents();            
                // Stops Ctrl+F from also being handled as a key press by the tree.
                e.SuppressKeyPress = true;
                EnableAutoRefresh();
            }
            else if (e.KeyCode == Keys.Up && e.Control)
            {
                DisableAutoRefresh();
                if (this.navQueries.SelectedNode.Parent == null)
                    MoveLogUp();
                else
                    MoveQueryUp();
                EnableAutoRefresh();
            }
            else if (e.KeyCode == Keys.Down && e.Control)
            {
                DisableAutoRefresh();
                if (this.navQueries.SelectedNode.Parent == null)
                    MoveLogDown();
                else
                    MoveQueryDown();
                EnableAutoRefresh();
            }
        }

        private void browserView_ColorsChanged(object sender, EventArgs e)
        {
            // The formatter gets the view's current list again and the cache is rebuilt for the
            // rows already shown. No new query runs.
            this.dataFormat.ColorFilters = this.browserView.ColorFilters;
            this.BuildColorsCache(this.browserView.Data);
            this.browserView.RefreshList();
        }

        private void browserView_ColumnsSort(object sender, EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // Sorting is done by the ORDER BY passed to PAGING_CURSOR, so a sort change needs a
            // new query from the first page.
            this.RefreshData();
            LANDETROLog.LogInfo("<<");
        }

        private void browserView_ColumnsChanged(List<ColumnHeaderItem> columnsList)
        {
            // Stored for the export column list and passed to the find toolbar.
            this.currentSelectedColumns = columnsList;
            this.findToolbar.ColumnsList = columnsList;
        }

        private void browserView_RefreshListData(object sender, EventArgs e)
        {
            this.navigationBar.Position = 1;
            this.RefreshData();
        }

        private void browserView_FindEvents(object sender, EventArgs e)
        {
            DisableAutoRefresh(); FindEvents(); EnableAutoRefresh();
        }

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
            // The toolbar's own close button reloads the list when a search was active.
            CloseFindToolbar(true);
        }

        private void findToolbar_Find(object sender, EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            // A search changes the filter, so this is a full refresh with a new count.
            this.RefreshData();
            LANDETROLog.LogInfo("<<");
        }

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

        private void deleteQueryToolStripMenuItem_Click(object sender, System.EventArgs e)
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

        private void toolStripMenuItemMoveUp_Click(object sender, System.EventArgs e)
        {
            DisableAutoRefresh();
            MoveQueryUp();
            EnableAutoRefresh();
        }

        private void toolStripMenuItemMoveDown_Click(object sender, System.EventArgs e)
        {
            DisableAutoRefresh();
            MoveQueryDown();
            EnableAutoRefresh();
        }

        private void toolStripMenuItemMoveLogUp_Click(object sender, System.EventArgs e)
        {
            DisableAutoRefresh();
            MoveLogUp();
            EnableAutoRefresh();
        }

        private void toolStripMenuItemMoveLogDown_Click(object sender, System.EventArgs e)
        {
            DisableAutoRefresh();
            MoveLogDown();
            EnableAutoRefresh();
        }     

        /// <summary>
        /// The refresh flag is passed on as the result. Extra data then reloads only after a full
        /// refresh.
        /// </summary>
        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread. RefreshDataThread posts all of its UI work back itself.
            e.Result = e.Argument;
            bool refreshCount = (bool)e.Argument;
            this.RefreshDataThread(refreshCount);
        }

        /// <summary>
        /// Descriptions and extra fields reload only after a full refresh, and a loader that is
        /// already running is not started again.
        /// </summary>
        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Turns off the stop button that RefreshData enabled before the worker started.
            this.navigationBar.DisableStopButton();
            bool refreshExtraData = (bool)e.Result;
            if (refreshExtraData)
            {
                if (!this.backgroundWorkerLoadDescriptions.IsBusy)
                    this.backgroundWorkerLoadDescriptions.RunWorkerAsync();
                if (!this.backgroundWorkerLoadExtraFields.IsBusy)
                    this.backgroundWorkerLoadExtraFields.RunWorkerAsync();
            }
        }

        private void backgroundWorkerLoadDescriptions_DoWork(object sender, DoWorkEventArgs e)
        {
            LANDETROLog.LogInfo(">> ");
            // Assigned on the worker thread. The completed handler then asks the view to redraw
            // descriptions on the UI thread.
            this.dataFormat.DescriptionsList = LoadDescriptions();
            LANDETROLog.LogInfo("<<");
        }

        private void backgroundWorkerLoadDescriptions_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Both loaders call the same update, so the description pane is redrawn after each one
            // finishes.
            this.browserView.UpdateDescription();
        }                

        private void backgroundWorkerLoadExtraFields_DoWork(object sender, DoWorkEventArgs e)
        {
            LANDETROLog.LogInfo(">> ");
            this.dataFormat.ExtraFieldsList = LoadExtraFields();
            LANDETROLog.LogInfo("<<");
        }

        private void backgroundWorkerLoadExtraFields_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.browserView.UpdateDescription();
        }

        void dlgSwitch_RefreshConnection()
        {
            // Backup state and connection are updated before the reload, so the new query runs
            // against the chosen database.
            DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);
            this.ConnectionString = ConnectionStringSettings.ConnectionString;
            RefreshData();
        }
        #endregion


        /// <summary>
        /// Backing store for CommandText. It stays null until BuildCommand or GetExtendedGroup
        /// first sets it.
        /// </summary>
        private string commandText;

        /// <summary>
        /// Backing store for CountCommand. It stays null until the first BuildCommand.
        /// </summary>
        private string commandCount;

        /// <summary>
        /// The link and both menu items lead to the same export path.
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

        private void ExportQuery()
        {
            DialogExportQuery dlg = new DialogExportQuery();
            DialogResult dialogResult = dlg.ShowDialog();
            // An empty file name is treated like a cancel.
            if (dialogResult == DialogResult.OK && dlg.Filename != string.Empty)
            {
                AuditOperation.LogInfo("W3C Browser : Export events");
                string connectionString = this.ConnectionString;
                DbStructure.LogTableInfo tableInfo = GetTableInfo();
                string quotedTableName = tableInfo.TableName;
                // The export uses the same sort as the list. Its filter comes from
                // GetFilterRestriction, so an active search is left out.
                string orderBy = BuildSortColumn();
                string filterRestriction = GetFilterRestriction();
                // Only columns the view reports as visible are exported, in the order it reported
                // them.
                List<SelectedFieldExportQuery> columns = GetSelectedColumn();
                DialogRunExport dialogRunExport = new DialogRunExport();
                dialogRunExport.FileName = dlg.Filename;
                dialogRunExport.TableName = quotedTableName;
                dialogRunExport.ConnectionString = connectionString;
                dialogRunExport.Columns = columns;
                dialogRunExport.Filters = filterRestriction;
                dialogRunExport.SortColumn = orderBy;
                dialogRunExport.CurrentlogType = DbStructure.LogType.W3C;
                dialogRunExport.ShowDialog();
            }
        }

        private List<SelectedFieldExportQuery> GetSelectedColumn()
        {
            SelectedFieldExportQuery selectedField = null;
            List<SelectedFieldExportQuery> lstSelectedFields = new List<SelectedFieldExportQuery>();

            // Walks the list last reported by ColumnsChanged.
            foreach(ColumnHeaderItem item in this.currentSelectedColumns)
            {

                if(item.Visible)
                {
                    selectedField = new SelectedFieldExportQuery(item.SqlFieldName, item.FieldName, item.Id, item.IsExtended, item.FieldType);
                    lstSelectedFields.Add(selectedField);
                }

            }

            return lstSelectedFields;
        }
        /// <summary>
        /// Uses only the node's saved filter. An active search is not included.
        /// </summary>
        private string GetFilterRestriction()
        {
            int level;
            List<FiltersSettings.FilterLine> filterLines = GetSelectedNodeFilterLines(true, out level);
            string filterSql = FiltersUtils.ConvertFilterLinesToSQL(filterLines);
            return filterSql;
        }
        private void StopQuery()
        {
            // Waits until the worker has reached its query, so that the cancel command hits a
            // query that is running.
            while (!IsQueryInExecution && backgroundWorkerRefreshData.IsBusy)
                System.Windows.Forms.Application.DoEvents();
            LANDETROLog.LogInfo("Try to stop the query");

            if (backgroundWorkerRefreshData.IsBusy)
            {
                // WorkerSupportsCancellation is set in InitializeComponent, so CancelAsync sets
                // CancellationPending at once. The check below then sends the cancel to the
                // database command.
                backgroundWorkerRefreshData.CancelAsync();
                if (backgroundWorkerRefreshData.CancellationPending)
                {
                    LANDETROLog.LogInfo("Send stop query command >> ");
                    // Cancels the running SQL command through the data layer. RefreshDataThread
                    // catches any exception this causes in GetData and posts its usual count and
                    // data.
                    dataLayer.CancelCommand();
                    LANDETROLog.LogInfo("<<");
                }
            }
        }
        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            OpenHelp();
        }

        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            // The request goes through Framework to another page, and this page's ID is passed as
            // the sender.
            Framework.SendRequest(ID, "idComputers", "select", false, "initWizard");
        }

        private void actionQuickLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            headerPanelBorder_ShowQLConsoleClick(sender, new EventArgs());
        }

        private void actionLinkFAQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Null means the topics were never loaded. An empty link after loading stops further
            // loads and opens nothing.
            if (faqLink == null)
                LoadHelpTopics();

            if (!string.IsNullOrEmpty(faqLink))
                Process.Start(faqLink);
        }

        #region Autorefresh

        private void navigationBar_StopQuery(object sender, EventArgs e)
        {
            // The timer is stopped while the cancel waits, and restarted after the worker has
            // ended.
            DisableAutoRefresh();
            StopQuery();
            EnableAutoRefresh();
        }

        /// <summary>
        /// The timer is restarted only after the refresh has finished, so the interval counts from
        /// its end.
        /// </summary>
        private void timerAutorefresh_Tick(object sender, EventArgs e)
        {
            // RefreshData() goes back to the first page and recounts on each tick, and does
            // nothing without a licence.
            this.RefreshData();
            while(backgroundWorkerRefreshData.IsBusy)
                System.Windows.Forms.Application.DoEvents();
            LANDETROLog.LogInfo("Refresh timmer");
            // Stop then Start restarts the interval from now. For example, with a 30000 ms
            // interval and a 5-second refresh, the next tick comes about 30 s after the refresh
            // ended, 35 s after this tick.
            timerAutorefresh.Stop();
            timerAutorefresh.Start();
        }

        private void navigationBar_AutorefreshQuery(object sender, EventArgs e)
        {
            // The flag is cleared first, so a setting of 0 leaves auto-refresh off and the timer
            // stopped.
            IsAutorefreshEnable = false;
            this.timerAutorefresh.Stop();
            // A Seconds value of 0 switches auto-refresh off. Any other value is taken in seconds;
            // 30 gives 30000 ms.
            if (navigationBar.Seconds != 0)
            {
                IsAutorefreshEnable = true;
                this.timerAutorefresh.Interval = navigationBar.Seconds * 1000;
                this.timerAutorefresh.Start();
            }
        }

        #endregion        

        #region Export HTML
        /// <summary>
        /// Exports the node's saved filter only. Find-toolbar search lines are not applied here.
        /// </summary>
        private void eventsHeaderExport_ExportToHtmlEvent(object sender, EventArgs e)
        {
            DialogExportHTMLReport dlg = new DialogExportHTMLReport();
            AuditOperation.LogInfo("W3C Browser : Export to html events");
            string connectionString = this.ConnectionString;
            DbStructure.LogTableInfo tableInfo = GetTableInfo();
            string quotedTableName = tableInfo.TableName;
            // The report uses the list's current sort and the node's saved filter. The selected
            // node's text names the report.
            string orderBy = BuildSortColumn();
            string filterRestriction = GetFilterRestriction();
            dlg.TableName = quotedTableName;
            dlg.ConnectionString = connectionString;
            dlg.Filters = filterRestriction;
            dlg.SortColumn = orderBy;
            dlg.SelectedLogType = DbStructure.LogType.W3C;
            dlg.FilterName = navQueries.SelectedNode.Text;
            Branding branding = new Branding();
            dlg.ESMProductName = branding.GetProperty("ProductNameLong");
            dlg.ShowDialog();
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The components container holds the image lists, both context menus and the timer, so
        /// disposing it releases them with this control.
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
        /// Builds the controls the rest of the class relies on. overlappedControl's panel 0 is the
        /// events view and panel 1 the web view, matching OnSelect. The navigation bar starts
        /// disabled with page size 1000, and all three workers support cancellation. The default
        /// formatters given to browserView here are replaced by dataFormat in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(W3CEventsBrowserView));
            EventBrowserUtils.Formatting.DefaultDataFormatter defaultDataFormatter1 = new EventBrowserUtils.Formatting.DefaultDataFormatter();
            EventBrowserUtils.Formatting.DefaultDataFormatter defaultDataFormatter2 = new EventBrowserUtils.Formatting.DefaultDataFormatter();
            this.navHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
            this.lblHelp = new CalvaTro.UI.ActionLinkLabel();
            this.actionLinkFAQ = new CalvaTro.UI.ActionLinkLabel();
            this.navActions = new CalvaTro.UI.ActionsNavigationPanel();
            this.lblClearAllEvents = new CalvaTro.UI.ActionLinkLabel();
            this.lblBackupEvents = new CalvaTro.UI.ActionLinkLabel();
            this.lblFindEvents = new CalvaTro.UI.ActionLinkLabel();
            this.lblExportQuery = new CalvaTro.UI.ActionLinkLabel();
            this.lblEditQuery = new CalvaTro.UI.ActionLinkLabel();
            this.lblDeleteQuery = new CalvaTro.UI.ActionLinkLabel();
            this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
            this.lblSwitchDatabase = new CalvaTro.UI.ActionLinkLabel();
            this.lblCreateQuery = new CalvaTro.UI.ActionLinkLabel();
            this.lblCustomizeView = new CalvaTro.UI.ActionLinkLabel();
            this.actionQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
            this.navQueries = new CalvaTro.UI.TreeNavigationPanel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripFilterNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createQueryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.clearAllEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.backupEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.findEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportQueryMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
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
            this.imageListView = new System.Windows.Forms.ImageList(this.components);
            this.navigationBar = new EventBrowserUtils.UI.Controls.NavigationBar();
            this.panelMain = new System.Windows.Forms.Panel();
            this.browserView = new EventBrowserUtils.UI.Controls.BrowserView();
            this.findToolbar = new EventBrowserUtils.UI.Controls.FindToolbar();
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.overlappedControl = new CommonUtils.OverlappedControl();
            this.pnlEventsView = new System.Windows.Forms.Panel();
            this.panelHeaderExport = new System.Windows.Forms.Panel();
            this.pageHeader = new CalvaTro.UI.PageHeader();
            this.eventsHeaderExport = new CommonUtils.Panels.EventsHeaderExport();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.pnlWebView = new System.Windows.Forms.Panel();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.backgroundWorkerLoadDescriptions = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerLoadExtraFields = new System.ComponentModel.BackgroundWorker();
            this.timerAutorefresh = new System.Windows.Forms.Timer(this.components);
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.contextMenuStripFilterNode.SuspendLayout();
            this.contextMenuStripNode.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.overlappedControl.SuspendLayout();
            this.pnlEventsView.SuspendLayout();
            this.panelHeaderExport.SuspendLayout();
            this.pnlWebView.SuspendLayout();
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
            this.panelPageContent.Controls.Add(this.overlappedControl);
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
            // navHelp
            // 
            this.navHelp.ActionsList.Add(this.lblHelp);
            this.navHelp.ActionsList.Add(this.actionLinkFAQ);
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
            // actionLinkFAQ
            // 
            resources.ApplyResources(this.actionLinkFAQ, "actionLinkFAQ");
            this.actionLinkFAQ.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkFAQ.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkFAQ.Name = "actionLinkFAQ";
            this.actionLinkFAQ.StartsGroup = false;
            this.actionLinkFAQ.TabStop = true;
            this.actionLinkFAQ.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkFAQ.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkFAQ_LinkClicked);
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
            this.toolStripSeparator1,
            this.toolStripMenuItemMoveUp,
            this.toolStripMenuItemMoveDown,
            this.toolStripSeparator3,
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
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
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
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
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
            this.browserView.LogType = DbStructure.LogType.W3C;
            this.browserView.Name = "browserView";
            this.browserView.ShowCustomizeView = true;
            this.browserView.SortColumn = null;
            this.browserView.ColumnsChanged += new EventBrowserUtils.UI.Controls.BrowserView.DelgateColumnsListChanged(this.browserView_ColumnsChanged);
            this.browserView.ColorsChanged += new System.EventHandler(this.browserView_ColorsChanged);
            this.browserView.FindEvents += new System.EventHandler(this.browserView_FindEvents);
            this.browserView.RefreshListData += new System.EventHandler(this.browserView_RefreshListData);
            this.browserView.ColumnsSort += new System.EventHandler(this.browserView_ColumnsSort);
            // 
            // findToolbar
            // 
            this.findToolbar.ColumnsList = null;
            resources.ApplyResources(this.findToolbar, "findToolbar");
            this.findToolbar.FilterLines = null;
            this.findToolbar.HasExtendedGroup = false;
            this.findToolbar.LogType = default(DbStructure.LogType);
            this.findToolbar.Name = "findToolbar";
            this.findToolbar.Close += new System.EventHandler(this.findToolbar_Close);
            this.findToolbar.Find += new System.EventHandler(this.findToolbar_Find);
            // 
            // backgroundWorkerRefreshData
            // 
            this.backgroundWorkerRefreshData.WorkerSupportsCancellation = true;
            this.backgroundWorkerRefreshData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRefreshData_DoWork);
            this.backgroundWorkerRefreshData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRefreshData_RunWorkerCompleted);
            // 
            // overlappedControl
            // 
            this.overlappedControl.Controls.Add(this.pnlEventsView);
            this.overlappedControl.Controls.Add(this.pnlWebView);
            resources.ApplyResources(this.overlappedControl, "overlappedControl");
            this.overlappedControl.Name = "overlappedControl";
            this.overlappedControl.PanelIndex = -1;
            this.overlappedControl.Panels.AddRange(new System.Windows.Forms.Panel[] {
            this.pnlEventsView,
            this.pnlWebView});
            // 
            // pnlEventsView
            // 
            resources.ApplyResources(this.pnlEventsView, "pnlEventsView");
            this.pnlEventsView.Controls.Add(this.panelMain);
            this.pnlEventsView.Controls.Add(this.panelHeaderExport);
            this.pnlEventsView.Controls.Add(this.headerPanelBorder);
            this.pnlEventsView.Controls.Add(this.findToolbar);
            this.pnlEventsView.Name = "pnlEventsView";
            // 
            // panelHeaderExport
            // 
            this.panelHeaderExport.Controls.Add(this.pageHeader);
            this.panelHeaderExport.Controls.Add(this.eventsHeaderExport);
            resources.ApplyResources(this.panelHeaderExport, "panelHeaderExport");
            this.panelHeaderExport.Name = "panelHeaderExport";
            // 
            // pageHeader
            // 
            this.pageHeader.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pageHeader, "pageHeader");
            this.pageHeader.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pageHeader.ImageMain = global::W3CEventsBrowser.Properties.Resources.EventLog32;
            this.pageHeader.MinimumSize = new System.Drawing.Size(100, 50);
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.TitleColor = System.Drawing.SystemColors.ControlText;
            this.pageHeader.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // eventsHeaderExport
            // 
            resources.ApplyResources(this.eventsHeaderExport, "eventsHeaderExport");
            this.eventsHeaderExport.Name = "eventsHeaderExport";
            this.eventsHeaderExport.ExportToHtmlEvent += new System.EventHandler(this.eventsHeaderExport_ExportToHtmlEvent);
            // 
            // headerPanelBorder
            // 
            this.headerPanelBorder.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.headerPanelBorder, "headerPanelBorder");
            this.headerPanelBorder.Name = "headerPanelBorder";
            this.headerPanelBorder.ShowHelpClick += new System.EventHandler(this.headerPanelBorder_ShowHelpClick);
            this.headerPanelBorder.ShowQLConsoleClick += new System.EventHandler(this.headerPanelBorder_ShowQLConsoleClick);
            // 
            // pnlWebView
            // 
            resources.ApplyResources(this.pnlWebView, "pnlWebView");
            this.pnlWebView.Controls.Add(this.webBrowser);
            this.pnlWebView.Name = "pnlWebView";
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            // 
            // backgroundWorkerLoadDescriptions
            // 
            this.backgroundWorkerLoadDescriptions.WorkerSupportsCancellation = true;
            this.backgroundWorkerLoadDescriptions.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLoadDescriptions_DoWork);
            this.backgroundWorkerLoadDescriptions.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLoadDescriptions_RunWorkerCompleted);
            // 
            // backgroundWorkerLoadExtraFields
            // 
            this.backgroundWorkerLoadExtraFields.WorkerSupportsCancellation = true;
            this.backgroundWorkerLoadExtraFields.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLoadExtraFields_DoWork);
            this.backgroundWorkerLoadExtraFields.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLoadExtraFields_RunWorkerCompleted);
            // 
            // timerAutorefresh
            // 
            this.timerAutorefresh.Tick += new System.EventHandler(this.timerAutorefresh_Tick);
            // 
            // W3CEventsBrowserView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "W3CEventsBrowserView";
            this.Load += new System.EventHandler(this.W3CEventsBrowserView_Load);
            this.Resize += new System.EventHandler(this.W3CEventsBrowserView_Resize);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.contextMenuStripFilterNode.ResumeLayout(false);
            this.contextMenuStripNode.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.overlappedControl.ResumeLayout(false);
            this.pnlEventsView.ResumeLayout(false);
            this.panelHeaderExport.ResumeLayout(false);
            this.pnlWebView.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private CalvaTro.UI_Controls.ActionsNavigationPanelEx navHelp;
        private CalvaTro.UI.ActionsNavigationPanel navActions;
        private CalvaTro.UI.ActionsNavigationPanel navCommonTasks;
        /// <summary>
        /// Holds log roots whose Tag is LogTableInfo and filter nodes whose Tag is a Filter. The
        /// dummy child of an unloaded root has no Tag.
        /// </summary>
        private CalvaTro.UI.TreeNavigationPanel navQueries;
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
        private System.Windows.Forms.ContextMenuStrip contextMenuStripNode;
        private System.Windows.Forms.ToolStripMenuItem createQueryToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem clearAllEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ImageList imageListView;
        private System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// Holds Position, PageSize, Count and the auto-refresh Seconds that the query building and
        /// timer code read.
        /// </summary>
        private EventBrowserUtils.UI.Controls.NavigationBar navigationBar;
        private System.Windows.Forms.Panel panelMain;
        private EventBrowserUtils.UI.Controls.BrowserView browserView;
        /// <summary>
        /// FilterLines set to null means no search is active. GetFilterSQL, OnSetCount and
        /// CloseFindToolbar all test it this way.
        /// </summary>
        private EventBrowserUtils.UI.Controls.FindToolbar findToolbar;
        private CalvaTro.UI.ActionLinkLabel lblSwitchDatabase;
        private CalvaTro.UI.ActionLinkLabel lblCreateQuery;
        private CalvaTro.UI.ActionLinkLabel lblCustomizeView;
        private CalvaTro.UI.ActionLinkLabel lblClearAllEvents;
        private CalvaTro.UI.ActionLinkLabel lblBackupEvents;
        private CalvaTro.UI.ActionLinkLabel lblFindEvents;
        private CalvaTro.UI.ActionLinkLabel lblEditQuery;
        private CalvaTro.UI.ActionLinkLabel lblDeleteQuery;
        private CalvaTro.UI.ActionLinkLabel lblHelp;
        /// <summary>
        /// Its IsBusy state gates RefreshData, FindEvents, CanBeModified and the message-pumping
        /// wait loops.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
        /// <summary>
        /// Starts with PanelIndex -1, so neither panel is chosen until OnSelect picks the events
        /// view or the web view.
        /// </summary>
        private CommonUtils.OverlappedControl overlappedControl;
        private System.Windows.Forms.Panel pnlEventsView;
        private System.Windows.Forms.Panel pnlWebView;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoadDescriptions;
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoadExtraFields;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveDown;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveLogUp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveLogDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private CalvaTro.UI.PageHeader pageHeader;
        private CalvaTro.UI.ActionLinkLabel lblExportQuery;
        private System.Windows.Forms.ToolStripMenuItem exportQueryMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exportQueryMenuItem;
        private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
        private CalvaTro.UI.ActionLinkLabel actionQuickLaunch;
        private CalvaTro.UI.ActionLinkLabel actionLinkFAQ;
        /// <summary>
        /// Its interval is set from the navigation bar's seconds. The tick handler restarts it
        /// after each refresh has finished.
        /// </summary>
        private System.Windows.Forms.Timer timerAutorefresh;
        private CommonUtils.Panels.EventsHeaderExport eventsHeaderExport;
        private System.Windows.Forms.Panel panelHeaderExport;

        #endregion
    }
}
