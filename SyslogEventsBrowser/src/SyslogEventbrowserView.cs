/*
 * Hosts the syslog event browser page: a tree of log tables with nested saved filters on the left,
 * and a paged event list with find, clear, backup, export and reorder actions on the right.
 * Selecting a node, sorting, paging, finding and autorefresh ticks all end in RefreshData, which
 * builds a paging stored-procedure call and a count query from the selected node's ancestor
 * filters plus any find-toolbar lines, then starts the BackgroundWorker. The worker asks the data
 * layer for the count and the page and posts the results back to the UI thread with BeginInvoke,
 * where OnSetCount updates the headers and OnData fills the list. Root nodes load their filters
 * lazily the first time they are expanded, replacing a placeholder child. Most user actions are
 * wrapped by DisableAutoRefresh and EnableAutoRefresh, so the autorefresh timer is stopped while
 * they run.
 */
#region Using Directives

using System;
using System.Xml;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using CommonUtils;
using CommonUtils.Panels;
using EnterpriseMaintenance;
using CalvaTro;
using CalvaTro.UI;
using CalvaTro.UI.ToolStrips;
using EventBrowserUtils;
using EventBrowserUtils.UI.Dialogs;
using EventBrowserUtils.UI.Controls;
using EventBrowserUtils.Formatting;
using EventBrowserUtils.Settings;
using SyslogEventsBrowser.Data;
using selmcrmi;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;
using selmcrmi.ImportExportSettings;
using EventsManagerAudit;

#endregion

namespace SyslogEventsBrowser
{
    /// <summary>
    ///  View of the module syslog that contains a task panel like outlook express,
    ///  a browserView as an explorer with a binded list view to show all the syslog
    ///  events and a toolbar where you can fill different fields to find or filter
    ///  all the events.
    /// </summary>
    [PageAttribute()]
	public class SyslogEventBrowserView : PageControl, ISQLProvider, IListUtils
    {
        #region Members

        /// <summary>
        /// Sort templates for the two long text columns: only a leading SUBSTRING of the column,
        /// shorter on a Unicode database, is used as the ORDER BY key; {0} is the SQL field and {1}
        /// is ASC or DESC.
        /// </summary>
        private const string sortExtFieldString = "SUBSTRING({0}, 0, 8000) {1}";
		private const string sortExtFieldStringUnicode = "SUBSTRING({0}, 0, 4000) {1}";
		/// <summary>
		/// Plain sort template, for example "X DESC".
		/// </summary>
		private const string sortFieldString = "{0} {1}";
		/// <summary>
		/// Two-key sort template that repeats the direction {1} for the secondary field {2}, for
		/// example "X ASC, Y ASC".
		/// </summary>
		private const string sortMoreFieldsString = "{0} {1}, {2} {1}";
		/// <summary>
		/// The single log type whose tables and filters fill the query tree.
		/// </summary>
		private const LogType logType = LogType.SystemSyslog;

        /// <summary>
        /// ORDER BY text used until the user picks a sort column in the list.
        /// </summary>
        private string defaultSortOrder = "date DESC, time DESC";
        /// <summary>
        /// Depth limit for creating queries: DisableForFilter enables creation only while the
        /// selected node's depth is below it, so with 3, nodes at depths 0 to 2 can take a new
        /// child.
        /// </summary>
        private const int allowedLevels = 3;

        /// <summary>
        /// Link opened by the FAQ action; it stays null until LoadHelpTopics succeeds, and while it
        /// is null each click retries the load.
        /// </summary>
        private string faqLink = null;
        /// <summary>
        /// Built with this view as its argument; this view exposes the generated paging and count
        /// SQL through the ISQLProvider properties CommandText and CountCommand.
        /// </summary>
        private EventBrowserUtils.DataLayer dataLayer;
        /// <summary>
        /// One formatter shared by list cells and descriptions; it holds the per-row colour cache
        /// filled by BuildColorsCache and the colour filters set by LoadColorFilters.
        /// </summary>
        private DataFormatter dataFormat;

        /// <summary>
        /// True between OnSelect and OnLeave; OnSetCount writes the event total to the shared
        /// status bar only while it is set.
        /// </summary>
        private bool pluginSelected = false;
        /// <summary>
        /// Rights of the logged-in user, fetched in Initialize; the clear and backup actions test
        /// the EventsBrowser.Syslog policy from it.
        /// </summary>
        private UserRightsPolicy userRights;

        /// <summary>
        /// Columns last reported by the list's ColumnsChanged event; the export dialogs take the
        /// visible ones from here.
        /// </summary>
        private List<ColumnHeaderItem> currentSelectedColumns = null;

		private int seconds = -1;
		/// <summary>
		/// Set when the worker begins a refresh and cleared once GetData returns; StopQuery pumps
		/// messages until it is set or the worker ends.
		/// </summary>
		private bool IsQueryInExecution = false;
		/// <summary>
		/// True while the navigation bar holds a non-zero autorefresh interval; EnableAutoRefresh
		/// restarts the timer only then.
		/// </summary>
		private bool IsAutorefreshEnable = false;

        /// <summary>
        /// Paging call and count query written by BuildCommand and exposed through the ISQLProvider
        /// properties.
        /// </summary>
        String commandText;
        String commandCount;

        /// <summary>
        /// Id of the filter node that OnRequest selects when another module asks this page to show
        /// its critical events.
        /// </summary>
        private Guid idCriticalEvents = new Guid("c4a01c7e-21b2-4b1d-9107-9100fe4f1b1f");
        /// <summary>
        /// Help file path and topic, loaded on demand by OpenHelp; an empty helpFile is what
        /// triggers the load.
        /// </summary>
        private string helpFile = "";
        private string topicId = "";
        /// <summary>
        /// Result of the last IsPluginAvailable check; the parameterless RefreshData does nothing
        /// while it is false.
        /// </summary>
        private bool isPluginAvailable = true;
        /// <summary>
        /// Page shown in the embedded web browser when the module is unavailable; built by
        /// LoadExtraInfo.
        /// </summary>
        private string localPath = "";

		#endregion Members

        #region Constructor

        /// <summary>
        /// Wires the shared helpers before any data loads: the data layer, the page size read from
        /// settings, and one DataFormatter set as both the cell and description formatter; the
        /// navigation bar and list receive this view as their IListUtils.
        /// </summary>
        public SyslogEventBrowserView()
		{
			InitializeComponent();

			// Both tree menus use the custom renderer; which menu a node gets is decided in
			// navQueries_AfterSelect.
			contextMenuStripNode.Renderer = new ContextMenuStripRenderer();
            contextMenuStripFilterNode.Renderer = new ContextMenuStripRenderer();
            lblSwitchDatabase.Tag = false;

            dataLayer = new EventBrowserUtils.DataLayer(this);
			// The page size from settings, or 1000 when it cannot be read, replaces the designer
			// default before the formatter is built with it.
			navigationBar.PageSize = LoadPageSize();
			navigationBar.ListUtils = this;

			dataFormat = new DataFormatter(navigationBar.PageSize);
			browserView.DataFormatter = dataFormat;
			browserView.DescriptionFormatter = dataFormat;
            browserView.ListUtils = this;
            // The designer leaves the find toolbar's log type as Unknown; it is set here to the
            // syslog type.
            findToolbar.LogType = LogType.SystemSyslog;
            browserView.HideMenuOption();
		}

		#endregion Constructor

		#region Properties

		#region DataLayer Connection String
		
		/// <summary>
		/// Forwards to the data layer; each connection change made in this view goes through this
		/// setter.
		/// </summary>
		public string ConnectionString
		{
			set
			{
				dataLayer.ConnectionString = value;
			}
			get
			{
				return dataLayer.ConnectionString;
			}
		}
		#endregion

        /// <summary>
        /// Checks if the database is unicode
        /// </summary>
        private bool UnicodeDatabase
        {
            // Reads the flag from the current connection info; if that throws, the error is logged
            // and true is returned, so BuildSortColumn falls back to the Unicode template.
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

		#region Help Functions

		/// <summary>
		/// Picks the help navigator from the topic's form: a topic that parses as an integer, such
		/// as "1200", opens by TopicId; anything else, including the empty default, is passed as a
		/// keyword.
		/// </summary>
		private void LaunchHelp(string topicId)
		{
			bool useTopicIdNavigator = true;

			try
			{
				Convert.ToInt32(topicId);
			}
			catch
			{
				useTopicIdNavigator = false;
			}

			if (useTopicIdNavigator == true)
			{
				Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
			}
			else
			{
				Help.ShowHelp(this, helpFile, topicId);
			}
		}


        /// <summary>
        /// Reads help settings from toolcfg_helpTopics.xml in the data folder. A missing element
        /// yields an empty string; a load or parse failure is only logged and leaves the fields as
        /// they were, so helpFile stays empty and faqLink stays null and both loads are retried on
        /// the next request.
        /// </summary>
        private void LoadHelpTopics()
        {
            GlobalConfig globalConfig = new GlobalConfig();

            string xmlFile = globalConfig.DataFolder + @"\toolcfg_helpTopics.xml";

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(xmlFile);

                // The value is concatenated straight onto the home folder path; with no element
                // the result is the home folder itself, which is non-empty, so OpenHelp will not
                // reload.
                helpFile = globalConfig.HomeFolder + GetHelpTopicValue(doc, "HelpFile");
                topicId = GetHelpTopicValue(doc, "SyslogBrowserTopicId");
                faqLink = GetHelpTopicValue(doc, "FaqLink");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Returns the inner text of the element under /HelpTopics/ with the given name, or an
        /// empty string when it is absent.
        /// </summary>
        private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
        {
            XmlNode xmlNode = xmlDoc.SelectSingleNode("/HelpTopics/" + name);

            if (xmlNode != null)
                return xmlNode.InnerText;

            return "";
        }
		#endregion

		#region Plug-In Available
		/// <summary>
		/// Reads the shared object licHasSyslog twice: null gives false, and a value that is not a
		/// bool throws on the cast, is logged and also gives false.
		/// </summary>
		private bool IsPluginAvailable()
		{
			try
			{

				return Framework.GetSharedObject("licHasSyslog") != null ? (bool)Framework.GetSharedObject("licHasSyslog") : false;
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Exception: {0}", ex.Message);
			}
			return false;
		}
		#endregion

		#region Extra info

		/// <summary>
		/// Builds localPath as DataFolder\Templates\ plus the LogBrowsersSyslogLocalPath value from
		/// toolcfg_extraInfo.xml; on failure localPath stays empty and OnSelect tries again on the
		/// next selection.
		/// </summary>
		private void LoadExtraInfo()
		{
			GlobalConfig globalConfig = new GlobalConfig();

			string xmlFile = globalConfig.DataFolder + @"\toolcfg_extraInfo.xml";

			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(xmlFile);

				localPath = globalConfig.DataFolder + @"\Templates\" + GetExtraInfoValue(doc, "LogBrowsersSyslogLocalPath");
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError(ex.Message);
			}
		}

		/// <summary>
		/// Same lookup as GetHelpTopicValue under the /ExtraInfo root.
		/// </summary>
		private string GetExtraInfoValue(XmlDocument xmlDoc, string name)
		{
			XmlNode xmlNode = xmlDoc.SelectSingleNode("/ExtraInfo/" + name);

			if (xmlNode != null)
				return xmlNode.InnerText;

			return "";
		}
		#endregion Extra info

		#region Framework Events

		/// <summary>
		/// Called when the page becomes active. The connection is re-read, backup actions are
		/// disabled unless the main database is current, and the availability check is repeated;
		/// when it passes, the events panel is shown and a full refresh from the first page runs,
		/// otherwise the web panel shows the local template and the controls stay disabled.
		/// </summary>
		public override void OnSelect()
        {
			ConnectionString = ConnectionStringSettings.ConnectionString;
			DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);
			pluginSelected = true;

			if ((isPluginAvailable = IsPluginAvailable()) == true)
			{
				// A refresh started earlier is still running; the wait cursor stays until OnData
				// restores it through DisableForLoading(false).
				if (backgroundWorkerRefreshData.IsBusy)
				{
					this.Cursor = Cursors.WaitCursor;
				}
				// Panel 0 is pnlEventsView and panel 1 is pnlWebView, in the order the designer
				// adds them to overlappedControl.
				overlappedControl.PanelIndex = 0;

				browserView.LoadDescriptionPosition();

				// se crea el panel derecho
				pageHeader.Title = BuildLogName(navQueries.SelectedNode);
                pageHeader.Description = BuildLogDescription(navQueries.SelectedNode);
				// Root nodes are log tables and get the log icon; any deeper node is a filter and
				// gets the filter icon.
				pageHeader.ImageMain = (navQueries.SelectedNode != null && navQueries.SelectedNode.Parent == null) ? Properties.Resources.EventLog32 : Properties.Resources.EventLogFilter32;

				// Status text without a count; OnSetCount replaces it once the worker reports the
				// total.
				Framework.SetStatusBar(string.Format(Properties.Resources.StatusBarTextNoEvt, ConnectionStringSettings.DatbaseName, (navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : Name)), -1, false);

                AuditOperation.LogInfo("Sylog Browser : module selected");

                // Resets to the first page and starts the background query with a recount.
                RefreshData();
			}
			else
			{
				// The template path is resolved once and reused on later selections.
				if(String.IsNullOrEmpty(localPath))
				{
					LoadExtraInfo();
				}

				overlappedControl.PanelIndex = 1;
				webBrowser.Navigate(localPath);

				// Keeps the tree, action panels and navigation bar locked while only the template
				// page is shown.
				DisableForLoading(true);
			}
        }


        /// <summary>
        /// Stops autorefresh and clears pluginSelected, so a count arriving later from a refresh
        /// still in flight no longer writes to the shared status bar.
        /// </summary>
        public override void OnLeave()
        {
			timerAutorefresh.Stop();
			seconds = -1;
            AuditOperation.LogInfo("Sylog Browser : module unselected");
			pluginSelected = false;
        }


        /// <summary>
        /// Persists the description pane position and the column layout, then requests cancellation
        /// of any refresh still running.
        /// </summary>
        public override void OnClose()
        {
            browserView.SaveDescriptionPosition();
            browserView.SaveColumns();
			if (backgroundWorkerRefreshData.IsBusy)
			{
				backgroundWorkerRefreshData.CancelAsync();
			}
        }


        /// <summary>
        /// Handles requests sent by other modules through the framework, matched by
        /// case-insensitive method name; any exception is logged and the method returns null in
        /// every case.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {

            try
            {
                LANDETROLog.LogInfo("SyslogEventsBrowser received '{0}' request.", method);

                if (String.Compare(method, "refreshConnection", true) == 0)
                {
                    // dentro de Refresh Connection comprueban que se encuentre configurada la conexion a la base de datos
                    if (ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.MainDbId || ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId)
                    {
                        // Only the main or backup connection is refreshed, passing true when the
                        // backup one is current; any other connection is left as it is.
                        ConnectionString = ConnectionStringSettings.RefreshConnection((ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId));

                        RefreshData();
                    }
                }

                else if (String.Compare(method, "refreshCustomLogs", true) == 0)
                {
                    // realiza el get de las querys y las carga en la lista lateral
                    RefreshFiltersTree();
                }

                else if (String.Compare(method, "fullRefresh", true) == 0)
                {
                    // realiza el get de las querys y las carga en la lista lateral
                    ConnectionString = ConnectionStringSettings.RefreshConnection((ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId));
                    RefreshFiltersTree();
                    // obtiene los colores de las filas de todos los log para no tener que hacerlos cada vez que se hace el refresh
                    LoadColorFilters();
                    //refresca la vista de lista para update de colores
                    browserView.RefreshList();
                }
                
                else if (String.Compare(method, "select", true) == 0 && list != null && list.Length>0)
                {
                    // Only the first argument is read, and the match ignores case through the
                    // invariant lowercase form.
                    String rawData = list[0].ToString();
                    if (rawData.ToLower(CultureInfo.InvariantCulture) == "showsyslogcriticalevents")
                    {
                        // FindNode expands subtrees while it searches, which lazy-loads their
                        // filters, and returns null when no filter carries that id.
                        TreeNode criticalEventsNode = FindNode(idCriticalEvents);
                        // Waits, pumping messages, for any running refresh to end, because
                        // RefreshData ignores requests while the worker is busy and the selection
                        // below must start a new one.
                        while (backgroundWorkerRefreshData.IsBusy)
                        {
                            UseWaitCursor = true;
                            Application.DoEvents();
                        }
                        UseWaitCursor = false;
                        navQueries.SelectedNode = criticalEventsNode;
                        navQueries.SelectedNode.EnsureVisible();
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            return null;
        }

		#endregion Framework Events

		#region Assynchronous Refresh

		/// <summary>
		/// Runs from the Load handler and is skipped in the designer; it fetches the user rights,
		/// sets the connection and the availability flag, and gives the formatter default field
		/// values for the syslog type.
		/// </summary>
		private void Initialize()
        {
            if (DesignMode) return;

            userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");

            // pone la conexion a la base de datos
            ConnectionString = ConnectionStringSettings.ConnectionString;
            isPluginAvailable = IsPluginAvailable();

            dataFormat.DefaultValues = new FieldDefaultValues(LogType.SystemSyslog);
        }


        /// <summary>
        /// Starts a background refresh unless one is already running or the selection has no log
        /// table root; requests made while busy are dropped, not queued. The SQL is built here on
        /// the UI thread because BuildCommand reads the tree, the find toolbar and the navigation
        /// bar, which the worker thread itself never touches.
        /// </summary>
        private void RefreshData(bool refreshCount)
        {
            LANDETROLog.LogInfo(">>");

			// RunWorkerCompleted turns the stop button off again when the run ends.
			navigationBar.EnableStopButton();
			if (!backgroundWorkerRefreshData.IsBusy && GetTableInfo() != null)
			{
				DisableForLoading(true);
			
				// Creamos la query SQL
				BuildCommand();

				LANDETROLog.LogInfo("Starting refresh data thread...");
				// The flag travels as the worker argument; true also fetches the total count.
				backgroundWorkerRefreshData.RunWorkerAsync(refreshCount);
				
			}
            LANDETROLog.LogInfo("<<");
        }


        /// <summary>
        /// Full refresh: back to the first page and recount; it does nothing while the availability
        /// flag is false.
        /// </summary>
        private void RefreshData()
        {
			if (isPluginAvailable)
            {

				// Reinizializamos la posicion
				navigationBar.SetPosition(0);

				RefreshData(true);
			}
        }


        /// <summary>
        /// Page change: keeps the known count and only fetches the page at the navigation bar's new
        /// position.
        /// </summary>
        private void RefreshPageData()
        {
            RefreshData(false);
        }


        /// <summary>
        /// Runs on the worker thread and touches no control directly; results go back with
        /// BeginInvoke. With refreshCount false, cnt stays 1 so the page is fetched without
        /// recounting. A count of 0 skips GetData; then, and whenever GetData throws, data stays
        /// null, a count of 0 is posted before OnData, and the list is emptied with zero totals.
        /// </summary>
        private void RefreshDataThread(bool refreshCount)
        {
            LANDETROLog.LogInfo(">> " + refreshCount.ToString());
            int cnt = 1;
            DataTable data = null;
			IsQueryInExecution = true;
            // si viene de un clean data, no recuperamos el numero de registros para evitar
            // un borrado de datos erroneo
            if (refreshCount)
                cnt = RefreshCount();

            // For example, a filter that matches no rows gives cnt 0, so no page query runs at
            // all.
            if (cnt > 0)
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
                BeginInvoke(new OnSetCountDelegate(OnSetCount), 0);
            }
            
            // ejecuta el dibujado de la lista
            BeginInvoke(new OnDataDelegate(OnData), data);

            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Runs on the worker thread; if the count query throws, the error is logged and 0 is
        /// returned, which makes RefreshDataThread skip the page query.
        /// </summary>
        private int RefreshCount()
        {
            LANDETROLog.LogInfo(">>");

            int count = 0;

            try
            {
                // Executes the query :)
                count = dataLayer.GetCount();
                LANDETROLog.LogInfo("Count: " + count);
                // Shows the total as soon as it is known, before the page itself has arrived.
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
        /// Runs on the UI thread: fills the colour cache from the new rows before handing the table
        /// to the list, then re-enables the controls that RefreshData disabled.
        /// </summary>
        private void OnData(System.Data.DataTable data)
        {
            LANDETROLog.LogInfo(">>");
            BuildColorsCache(data);
            browserView.Data = data;
            DisableForLoading(false);
            LANDETROLog.LogInfo("<<");
        }


        /// <summary>
        /// Root node: its own text; filter node: its text inside the Filter resource format; no
        /// node at all: the control's Name.
        /// </summary>
        private string BuildLogName(TreeNode node)
        {
            string logName = node != null ? node.Text : Name;
            if (node != null && node.Parent != null) logName = string.Format("{0}: {1}", Properties.Resources.Filter, logName);
            return logName;
        }

        /// <summary>
        /// Roots describe the database: a short form naming only the database for the main or
        /// backup connection, otherwise the database and server from the connection info. Filter
        /// nodes show the filter's description. Exceptions are logged and give an empty string.
        /// </summary>
        private string BuildLogDescription(TreeNode node)
        {
            string logDescription = "";

            try
            {
                if (node != null && node.Parent == null)
                {
                    if (ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.MainDbId || ConnectionStringSettings.ConnectionStringId == ConnectionStringSettings.BkpDbId)
                        logDescription = string.Format(Properties.Resources.DatabaseInfoSimple, ConnectionStringSettings.DatbaseName);
                    else
                        logDescription = string.Format(Properties.Resources.DatabaseInfo, ConnectionStringSettings.DbConnInfo.DbName, ConnectionStringSettings.DbConnInfo.Server);
                }
                else
                {
                    Filter filter = node.Tag as Filter;
                    if (filter != null)
                        logDescription = filter.Description;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }

            return logDescription;
        }

        /// <summary>
        /// Runs on the UI thread with the total from the worker; negative counts display as 0. The
        /// title shows the connection state: database not configured, connection failed, or the
        /// count, prefixed with the find-results text while the find toolbar holds lines. The
        /// navigation bar gets the count, with position 1 when there are events and 0 when there
        /// are none.
        /// </summary>
        private void OnSetCount(int count)
        {
            LANDETROLog.LogInfo(">>");
            string texto = FormatUtils.FormatNumber(count >= 0 ? count : 0);
            string logName = BuildLogName(navQueries.SelectedNode);

            // se ha puesto a -1 el count para que no muestre nada cuando no se haya hecho refresco
            if (pluginSelected)
                Framework.SetStatusBar(string.Format(Properties.Resources.StatusBarText, ConnectionStringSettings.DatbaseName, (navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : Name), texto), -1, false);

            // comprobamos que se este en la base de datos de datos sino se muestra otro texto
            if (ConnectionStringSettings.IsDatabaseConfigured)
            {
                if (dataLayer.ConnectionIsActive)
                    pageHeader.Title = string.Format(Properties.Resources.HeaderText, findToolbar.Visible && findToolbar.FilterLines != null ? Properties.Resources.FindResults : "", logName, texto);

                else
                    pageHeader.Title = string.Format(Properties.Resources.DatabaseConnectionFailed, logName);
            }
            else
                pageHeader.Title = string.Format(Properties.Resources.DatabaseNotConfigured, logName);

            pageHeader.Description = BuildLogDescription(navQueries.SelectedNode);
            navigationBar.Count = count;
            navigationBar.Position = count > 0 ? 1 : 0;
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Builds the ORDER BY text from the list's sort column. MESSAGE and RAW_MESSAGE, compared
        /// ignoring case, sort on a SUBSTRING; a column with an OrderByField adds it as a second
        /// key with the same direction; others sort on their SQL field. E.g. field X descending
        /// with OrderByField Y gives "X DESC, Y DESC"; no sort column keeps the date and time
        /// default.
        /// </summary>
        private string BuildSortColumn()
        {
            string sortColumn = defaultSortOrder;

            if (browserView.SortColumn != null)
            {
                if (string.Compare(browserView.SortColumn.Id, "MESSAGE", true) == 0 ||
                    string.Compare(browserView.SortColumn.Id, "RAW_MESSAGE", true) == 0)
                {
                    sortColumn = string.Format(UnicodeDatabase ? sortExtFieldStringUnicode : sortExtFieldString,
                                               browserView.SortColumn.SqlFieldName,
                                               browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC");
                }
                else if (string.IsNullOrEmpty(browserView.SortColumn.OrderByField))
                {
                    sortColumn = string.Format(sortFieldString,
                                               browserView.SortColumn.SqlFieldName,
                                               browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC");
                }
                else
                {
                    sortColumn = string.Format(sortMoreFieldsString,
                                               browserView.SortColumn.SqlFieldName,
                                               browserView.SortOrder == SortOrder.Descending ? "DESC" : "ASC",
                                              browserView.SortColumn.OrderByField);
                }
            }

            return sortColumn;
        }


        /// <summary>
        /// Writes CommandText and CountCommand for the selected table. RefreshData calls it only
        /// after GetTableInfo returned a table, and both exports reuse BuildSortColumn so they sort
        /// the same way.
        /// </summary>
        private void BuildCommand()
        {
            // obtenemos la informacion de la tabla seleccionada
            LogTableInfo tableInfo = GetTableInfo();
            string tableName = tableInfo.TableName;
            string sortColumn = BuildSortColumn();
            string importantFields = "*";

            // obtenemos los filtros en formato texto
            string selectedFilters = GetFilterSQL(tableInfo);
            // Quotes are doubled because the filter travels inside an N'...' literal of the EXEC
            // text; e.g. X = 'a' becomes X = ''a''.
            string escapedSelectedFilters = selectedFilters.Replace("'", "''"); ; // Required from StoreProcedures

            // Parameters in order: table, key column ID, sort text, navigation position, page
            // size, the * column list and the escaped filter; all but the two numbers are sent as
            // N'' literals.
            CommandText = string.Format("EXEC PAGING_CURSOR N'{0}', N'{1}', N'{2}', {3}, {4}, N'{5}', N'{6}'", tableName, "ID", sortColumn, navigationBar.Position, navigationBar.PageSize, importantFields, escapedSelectedFilters);
            // The count query embeds the unescaped filter directly as its WHERE clause; an empty
            // filter gives a count over the whole table.
            CountCommand = string.IsNullOrEmpty(selectedFilters) ? string.Format("SELECT COUNT(0) FROM {0}", tableName) :
                                                                   string.Format("SELECT COUNT(0) FROM {0} WHERE {1}", tableName, selectedFilters);

        }

        /// <summary>
        /// Stores one colour per row, keyed by the row's position in the page, from the formatter's
        /// match against the colour filters; a null table leaves the cache as it was.
        /// </summary>
        private void BuildColorsCache(DataTable data)
        {
            LANDETROLog.LogInfo(">>");
            if (data != null)
            {
                for (int loop = 0; loop < data.Rows.Count; loop++)
                {
                    DataRow row = data.Rows[loop];
                    dataFormat.ColorsCache[loop] = dataFormat.TextColorMatch(row);
                }
            }
            LANDETROLog.LogInfo("<<");
        }
		#endregion Assynchronous Refresh

		#region Data Members

		/// <summary>
		/// Page size from the event browser advanced settings; a value that is missing or not an
		/// integer is logged and replaced by 1000.
		/// </summary>
		private int LoadPageSize()
		{
			try
			{
				return Int32.Parse(NSESMSettings.NSAdvancedSettings.NSEventBrowsers.O_EventBrowsers.PageSize);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Exception: {0}", ex.Message);
				return 1000;
			}
		}
		#endregion Data Members

		#region ISQLProvider Members

		/// <summary>
		/// Written by BuildCommand before each refresh; the count query is held in CountCommand.
		/// </summary>
		public string CommandText
		{
			get
			{
				return commandText;
			}
			set
			{
				commandText = value;
			}

		}

		public string CountCommand
		{
			get
			{
				return commandCount;
			}
			set
			{
				commandCount = value;
			}
		}

		#endregion ISQLProvider Members

		#region IListUtils Members

		/// <summary>
		/// False while the refresh worker is busy; that is the only condition this view applies.
		/// </summary>
		public bool CanBeModified
		{
			get
			{
				return !backgroundWorkerRefreshData.IsBusy;
			}
		}

		#endregion IListUtils Members

		#region Trees Management

		/// <summary>
		/// Rebuilds the tree from scratch with one root per syslog log table, in the order
		/// returned. Selecting the first root raises AfterSelect, which starts a refresh; with no
		/// tables nothing is selected. Exceptions are logged and leave whatever was built so far.
		/// </summary>
		private void RefreshFiltersTree()
        {
            try
            {
                navQueries.Nodes.Clear();

                List<LogTableInfo> dbLogTablesInfo = DbStructureInfo.GetLogTablesInfo(logType);

                for (int logTableIdx = 0; logTableIdx < dbLogTablesInfo.Count; logTableIdx++)
                {
                    LogTableInfo logTableInfo = dbLogTablesInfo[logTableIdx];

                    // The placeholder added below has a null Tag, which is how ExpandNode
                    // recognises a root whose filters are not loaded yet.
                    TreeNode logTableNode = AddFilterNode(navQueries.Nodes, logTableInfo.DisplayString, 0, logTableInfo);

                    // hack: con este nodo se hace que aparezca la cruz del arbol aunque sus nodos no se hayan cargado todavia
                    // lo eliminaremos al hacer el load de nodos
                    logTableNode.Nodes.Add("Dummy");
                }

                navQueries.SelectedNode = navQueries.Nodes.Count > 0 ? navQueries.Nodes[0] : null;

                ResizeQueriesTree();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Adds filters under a node recursively: top-level ones are fetched by log type and table
        /// id, deeper ones by parent filter id, and each child's children are loaded at once, so
        /// one expansion of a root loads its whole subtree. A failure is logged and stops the
        /// remaining filters at that level.
        /// </summary>
        private void LoadFilterByParent(TreeNode parentTreeNode, Guid parentID, bool topLevelFilters)
        {
            try
            {
                // Los elementos filtros del catálogo, están ligados al ID de log, los filtros añadidos están ligados a Filters.ID
                List<Filter> childFilters;

                if (topLevelFilters)
                    childFilters = FiltersSettings.GetTLQueries(logType, parentID);
                else
                    childFilters = FiltersSettings.GetQueriesByParent(parentID);

                for (int filterIdx = 0; filterIdx < childFilters.Count; filterIdx++)
                {
                    Filter filter = childFilters[filterIdx];

                    TreeNode logTreeNode = AddFilterNode(parentTreeNode.Nodes, filter.Name, filter.Description, 1, filter);

                    LoadFilterByParent(logTreeNode, filter.Id, false);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Reloads the syslog colour filters into the list and gives the formatter the same
        /// collection, so BuildColorsCache and the list match rows against one set.
        /// </summary>
        private void LoadColorFilters()
        {
            try
            {
                List<Filter> childFilters = FiltersSettings.GetColorFilters(logType);

                browserView.ColorFilters.Clear();

                foreach (Filter filter in childFilters)
                    browserView.ColorFilters.Add(filter);

                dataFormat.ColorFilters = browserView.ColorFilters;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        #endregion Trees Management

        #region Node Management

        /// <summary>
        /// The tooltip defaults to the caption.
        /// </summary>
        private TreeNode AddFilterNode(TreeNodeCollection nodes, string caption, int imageIdx, object tag)
        {
            return AddFilterNode(nodes, caption, caption, imageIdx, tag);
        }

        /// <summary>
        /// Creates a node with one image for normal and selected state and places it. Table nodes
        /// are appended; a filter goes after every sibling with a smaller Index and before equal
        /// ones. E.g. siblings with Index 1, 3, 5 and a new Index 4 give position 2, between 3 and
        /// 5; Index 6 gives position 3, equal to the count, so it is appended. Every sibling's Tag
        /// is cast to Filter.
        /// </summary>
        private TreeNode AddFilterNode(TreeNodeCollection nodes, string caption, string toolTip, int imageIdx, object tag)
        {
            TreeNode node = new TreeNode(caption);

            node.ToolTipText = toolTip;
            node.Tag = tag;
            node.ImageIndex = imageIdx;
            node.SelectedImageIndex = imageIdx;

            Filter filter = null;
            Filter filter2 = null;
            if (tag is LogTableInfo)
            {
                nodes.Add(node);
            }
            else
            {
                int nodePosition = 0;
                if (nodes.Count == 0)
                {
                    nodes.Add(node);
                }
                else
                {
                    filter = (Filter)tag;

                    for (int i = 0; i < nodes.Count; i++)
                    {
                        filter2 = (Filter)nodes[i].Tag;
                        if (filter2.Index < filter.Index)
                            nodePosition++;
                    }

                    if (nodePosition < nodes.Count)
                        nodes.Insert(nodePosition, node);
                    else
                        nodes.Add(node);
                }

            }

            ResizeQueriesTree();
            return node;
        }

        /// <summary>
        /// Only for non-root nodes, since a root has no Parent.
        /// </summary>
        private void RemoveFilterNode(TreeNode node)
        {
            node.Parent.Nodes.Remove(node);
        }
        #endregion

        #region Query Management

        /// <summary>
        /// Fits the tree panel into the height left in the navigation column after the placeholder
        /// panel, the three action panels and 10 pixels; that height and 150 are passed to
        /// AutoResize.
        /// </summary>
        private void ResizeQueriesTree()
        {

            int baseHeight = navigationControl.Height - panelPlaceHolder.Height - navActions.Height - navCommonTasks.Height - navHelp.Height - 10;
            navQueries.AutoResize(150, baseHeight);
        }
        
        private bool HasExtendedGroup(TreeNode node)
        {
            return false;
        }


        /// <summary>
        /// Counts ancestors: 0 for a table root, 1 for a top-level filter, 2 for a filter beneath
        /// it; the node must not be null.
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
        /// Devuelve la informacion de la tabla del nodo seleccionado.
        /// </summary>
        /// <returns>informacion de LogTableNode</returns>
        private LogTableInfo GetTableInfo()
        {
            // Walks up to the root; only a root tagged with LogTableInfo counts, so with no
            // selection the result is null and RefreshData starts nothing.
            if (navQueries.SelectedNode != null)
            {
                TreeNode node = navQueries.SelectedNode;
                while (node.Parent != null)
                {
                    node = node.Parent;
                }
                if (node.Tag != null && node.Tag is LogTableInfo)
                    return node.Tag as LogTableInfo;
            }
            return null;
        }

        /// <summary>
        /// Obtiene el string con el formato sql con todos los filtros
        /// </summary>
        /// <param name="tableInfo">Información de la tabla seleccionada</param>
        /// <returns>string de filtros en formato sql</returns>
        private string GetFilterSQL(LogTableInfo tableInfo)
        {
            // With no selection the filter text is empty, so BuildCommand produces an unfiltered
            // count.
            if (navQueries.SelectedNode != null)
            {
                List<FilterLine> lines = GetSelectedNodeFilterLines();
                // The node's lines get one more bracket pair before the find lines are appended,
                // so they form one group ahead of the find criteria. E.g. node lines A, B plus
                // find line F give (A B) then F; with no node lines only F remains.
                if (findToolbar.Visible && findToolbar.FilterLines != null)
                {
                    if (lines.Count > 0)
                    {
                        lines[0].OpenBracketsCount++;
                        lines[lines.Count - 1].ClosedBracketsCount++;
                    }
                    for (int i = 0; i < findToolbar.FilterLines.Count; i++)
                        lines.Add(findToolbar.FilterLines[i]);
                }

                string selectedFilters = FiltersUtils.ConvertFilterLinesToSQL(lines);
                return selectedFilters;
            }
            return "";
        }


		/// <summary>
		/// Same combination as GetFilterSQL but returns the lines themselves, for the clear and
		/// backup jobs, so those act on the node's filters and the find-toolbar lines together.
		/// </summary>
		private List<FilterLine> GetSelectedNodeAndFindFitlerLines()
		{
			int ignored;

			List<FilterLine> lines = GetSelectedNodeFilterLines(true, out ignored);
			if (findToolbar.Visible && findToolbar.FilterLines != null)
			{
				if (lines.Count > 0)
				{
					lines[0].OpenBracketsCount++;
					lines[lines.Count - 1].ClosedBracketsCount++;
				}
				for (int i = 0; i < findToolbar.FilterLines.Count; i++)
					lines.Add(findToolbar.FilterLines[i]);
			}

			return lines;
			
		}

        /// <summary>
        /// Obtiene la informacion del filtro de los padres de un nodo
        /// </summary>
        /// <returns>información de filtros</returns>
        private List<FilterLine> GetSelectedNodeFilterLines()
        {
            int ignored;

            return GetSelectedNodeFilterLines(true, out ignored);
        }

        /// <summary>
        /// Obtiene la informacion del filtro de los padres de un nodo y la profunidad del último
        /// </summary>
        /// <param name="level">por referencia, número de padres del nodo</param>
        /// <returns>información de filtros</returns>
        private List<FilterLine> GetSelectedNodeFilterLines(out int level)
        {
            return GetSelectedNodeFilterLines(true, out level);
        }

        /// <summary>
        /// Obtiene la informacion del filtro de los padres de un nodo
        /// </summary>
        /// <param name="addParenthesis">true añade parentesis en caso de padres</param>
        /// <returns>información de filtros</returns>
        private List<FilterLine> GetSelectedNodeFilterLines(bool addParenthesis)
        {
            int ignored;
            return GetSelectedNodeFilterLines(addParenthesis, out ignored);
        }

        /// <summary>
        /// Obtiene la informacion del filtro de los padres de un nodo
        /// </summary>
        /// <param name="addParenthesis">true añade parentesis en caso de padres</param>
        /// <param name="level">por referencia, número de padres del nodo</param>
        /// <returns>información de nodos</returns>
        private List<FilterLine> GetSelectedNodeFilterLines(bool addParenthesis, out int level)
        {
            // Collects cloned lines from the selected node up to, but not including, the root,
            // skipping nodes without a Filter tag. Each filter's lines are inserted at the front,
            // so ancestors come before descendants and every filter keeps its own line order.
            // level ends as the selected node's depth, e.g. 2 for a filter under a top-level
            // filter. The selection must not be null.
            level = 0;
            List<FilterLine> lines = new List<FilterLine>();
            TreeNode node = navQueries.SelectedNode;
            while (node.Parent != null)
            {
                if (node.Tag != null && node.Tag is Filter)
                {
                    Filter filter = node.Tag as Filter;

                    // se recorren todas las filas de cada query y se clonan para añadirles paréntesis adicionales
                    for (int loop = filter.Lines.Count - 1; loop >= 0; loop--)
                    {
                        // Cloning keeps the bracket changes made below out of the stored filters.
                        FilterLine line = FiltersUtils.CloneFilterLine(filter.Lines.Lines[loop]);

                        // Closes each filter's group on its last line and clears that line's link
                        // operator. With addParenthesis false the selected node's own filter, at
                        // level 0, gets no brackets, which EditQuery uses so only the ancestor
                        // filters are wrapped.
                        if (loop == filter.Lines.Count - 1)
                        {
                            if (addParenthesis || (!addParenthesis && level > 0))
                            {
                                line.ClosedBracketsCount++;
                                line.LineLinkOperator = LineLinkOperator.None;
                            }
                        }

                        // E.g. a filter with lines A, B under a filter with the single line P ends
                        // as (P) then (A B); P is both first and last, so it gets both brackets.
                        if (loop == 0)
                        {
                            if (addParenthesis || (!addParenthesis && level > 0))
                            {
                                line.OpenBracketsCount++;
                            }
                        }

                        lines.Insert(0, line);
                    }
                }

                node = node.Parent;
                level++;
            }
            return lines;
        }
        #endregion Query Management

        #region Disable areas

        /// <summary>
        /// Locks the navigation bar, tree, action panels and find toolbar during a load and shows
        /// the wait cursor; re-enabling also returns focus to the tree.
        /// </summary>
        private void DisableForLoading(bool disable)
        {
            bool enable = !disable;

            navigationBar.IsEnabled = enable;

            navQueries.Enabled = enable;
            navActions.Enabled = enable;
            navCommonTasks.Enabled = enable;
            findToolbar.Enabled = enable;
            if (enable)
                navQueries.Focus();

            Cursor = disable ? Cursors.WaitCursor : Cursors.Default;
        }

        /// <summary>
        /// Edit and delete follow the argument, which AfterSelect passes as true for non-filter
        /// nodes; create stays available while the node's depth is below allowedLevels, so depth 2
        /// allows it and depth 3 does not.
        /// </summary>
        private void DisableForFilter(bool disable)
        {
            bool enable = !disable;

            lblEditQuery.Enabled = enable;
            lblDeleteQuery.Enabled = enable;

            int nodeLevel = GetNodeLevel(navQueries.SelectedNode);
            lblCreateQuery.Enabled = nodeLevel < allowedLevels;

            createQueryToolStripMenuItem1.Enabled = nodeLevel < allowedLevels;
        }

		/// <summary>
		/// Called from OnSelect, AfterSelect and the database switch callback with true for any
		/// connection other than the main database.
		/// </summary>
		private void DisableForBackup(bool disable)
		{
			bool enable = !disable;
			lblBackupEvents.Enabled = enable;
			backupEventsToolStripMenuItem.Enabled = enable;
			backupEventsToolStripMenuItem1.Enabled = enable;
		}


        #endregion Disable areas

        #region Log & Query Management

        /// <summary>
        /// Swaps the stored Index of two filters and saves both, then audits the old and new Index
        /// of the first; the tree nodes are moved separately by InterchangeTreeNodes.
        /// </summary>
        private void IntechangeQuerys(Filter filter1, Filter filter2)
        {
            int indexTemp = filter1.Index;

            filter1.Index = filter2.Index;
            filter2.Index = indexTemp;

            FiltersUtils.UpdateQuery(filter1);
            FiltersUtils.UpdateQuery(filter2);

            Audit.LogInfo(Properties.Resources.AuditLocationChangedQuery, indexTemp, filter1.Index, Properties.Resources.AuditType);
            Audit.LogInfoDB(5, string.Format(Properties.Resources.AuditLocationChangedQuery, indexTemp, filter1.Index, Properties.Resources.AuditType));
		}

        /// <summary>
        /// Same swap for two log tables, saved through DbStructureInfo.
        /// </summary>
        private void IntechangeLogs(LogTableInfo log1, LogTableInfo log2)
        {
            int indexTemp = log1.Index;

            log1.Index = log2.Index;
            log2.Index = indexTemp;

            DbStructureInfo.UpdateLogTableInfo(log1);
            DbStructureInfo.UpdateLogTableInfo(log2);

            Audit.LogInfo(Properties.Resources.AuditLocationChangedLog, indexTemp, log1.Index, Properties.Resources.AuditType);
            Audit.LogInfoDB(5, string.Format(Properties.Resources.AuditLocationChangedLog, indexTemp, log1.Index, Properties.Resources.AuditType));
		}


        /// <summary>
        /// Removes node2 and reinserts it at node1's old index, which swaps two adjacent siblings.
        /// E.g. [A, B, C] moving B up: A is removed giving [B, C], then inserted at 1 giving [B, A,
        /// C]; moving B down removes C and inserts it at 1 giving [A, C, B].
        /// </summary>
        private void InterchangeTreeNodes(TreeNode node1, TreeNode node2)
        {
            int indexTemp = node1.Index;
            node2.Remove();

            if (node1.Parent != null)
                node1.Parent.Nodes.Insert(indexTemp, node2);
            else
                navQueries.Nodes.Insert(indexTemp, node2);
        }

        #endregion Log & Query Management

        #region Log Actions

        /// <summary>
        /// Toggles the list's customize panel each call.
        /// </summary>
        private void CustomizeView()
        {
            AuditOperation.LogInfo("Syslog Browser : Customize view clicked");
            browserView.ShowCustomizeView = !browserView.ShowCustomizeView;
        }


        /// <summary>
        /// Toggles the find toolbar and is ignored while a refresh runs; closing clears its lines
        /// and refreshes if it held any.
        /// </summary>
        private void FindEvents()
        {
			if (!backgroundWorkerRefreshData.IsBusy)
			{
				if (findToolbar.Visible)
				{
					CloseFindToolbar(true);
				}
				else
				{
					AuditOperation.LogInfo("Syslog Browser : Find events clicked");
					findToolbar.Show();
					findToolbar.Focus();
				}
			}

		}

        /// <summary>
        /// Runs a clear job for the selected table and the given filter lines in a modal job
        /// dialog, audits it under the selected node's text and refreshes from the first page.
        /// </summary>
        private void ClearEvents(List<FilterLine> filterLines)
        {
            LogTableInfo logInfo = GetTableInfo();
			ImpExpJob job = ImportExportSettings.CreateClearJob(ConnectionStringSettings.DbConnInfo, LogType.SystemSyslog, logInfo.Id, filterLines);

			DRunJob run = new DRunJob(job);
            run.ShowDialog(this);
			Audit.LogInfo(Properties.Resources.AuditClearEvents, navQueries.SelectedNode.Text, Properties.Resources.AuditType);
			Audit.LogInfoDB(4, string.Format(Properties.Resources.AuditClearEvents, navQueries.SelectedNode.Text, Properties.Resources.AuditType));
            RefreshData();
        }

        /// <summary>
        /// Two paths, keyed on the backup link's Enabled state, which DisableForBackup sets only
        /// for the main database. With backup available, the dialog offers clear or clear with
        /// backup and is read-only unless all bits of 7 are set in the EventsBrowser.Syslog policy;
        /// otherwise a yes/no confirmation is followed by the same test in CanClearEvents. Both act
        /// on the node and find-toolbar lines.
        /// </summary>
        private void ClearEvents()
        {
            if (lblBackupEvents.Enabled)
            {
                DialogClearEvents dlg = new DialogClearEvents();
                dlg.IsReadOnly = (userRights.GetRightPolicy("EventsBrowser.Syslog") & 7) != 7;

                // A read-only dialog can still return OK; the IsReadOnly test stops it from
                // acting.
                if (dlg.ShowDialog() == DialogResult.OK && !dlg.IsReadOnly)
                {
                    if (dlg.Result == DialogClearEvents.Action.Clear)
                    {
                        AuditOperation.LogInfo("Syslog Browser : Clear events");
                        ClearEvents(GetSelectedNodeAndFindFitlerLines());
                    }
                    else
                    {
                        AuditOperation.LogInfo("Syslog Browser : Clear and backup events");
                        // The clear-with-backup choice goes to BackupEvents with olderThan 0.
                        BackupEvents(GetSelectedNodeAndFindFitlerLines(), 0);
                    }
                }
            }

            else if (MsgBox.Show(this, Properties.Resources.ConfirmClearAllEvents, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Check rights before we continue
                if (CanClearEvents())
                {
                    AuditOperation.LogInfo("Syslog Browser : Clear all events");
                    ClearEvents(GetSelectedNodeAndFindFitlerLines());
                }
            }
        }

        /// <summary>
        /// Runs a backup job for the selected table and filter lines in a modal job dialog;
        /// olderThan goes to the job, and 0 selects the audit text without an age. Refreshes from
        /// the first page afterwards.
        /// </summary>
        private void BackupEvents(List<FilterLine> filterLines, int olderThan)
        {
            LogTableInfo logInfo = GetTableInfo();

			ImpExpJob job = ImportExportSettings.CreateBackupJob(ConnectionStringSettings.DbConnInfo, olderThan, LogType.SystemSyslog, logInfo.Id, filterLines);

			DRunJob run = new DRunJob(job);

            run.ShowDialog(this);

			if (olderThan == 0)
			{
				Audit.LogInfo(Properties.Resources.AuditBackupEvents, navQueries.SelectedNode.Text, Properties.Resources.AuditType);
				Audit.LogInfoDB(5, string.Format(Properties.Resources.AuditBackupEvents, navQueries.SelectedNode.Text, Properties.Resources.AuditType));
			}
			else
			{
				Audit.LogInfo(Properties.Resources.AuditBackupEventsEx, olderThan, navQueries.SelectedNode.Text, Properties.Resources.AuditType);
				Audit.LogInfoDB(5, string.Format(Properties.Resources.AuditBackupEventsEx, olderThan, navQueries.SelectedNode.Text, Properties.Resources.AuditType));
			}
            RefreshData();
        }

        /// <summary>
        /// Same rights test as the clear dialog; the dialog supplies the olderThan value.
        /// </summary>
        private void BackupEvents()
        {
            DialogBackupEvents dlg = new DialogBackupEvents();
            dlg.IsReadOnly = (userRights.GetRightPolicy("EventsBrowser.Syslog") & 7) != 7;
            if (dlg.ShowDialog() == DialogResult.OK && !dlg.IsReadOnly)
            {
                AuditOperation.LogInfo("Syslog Browser : Backup events");
                BackupEvents(GetSelectedNodeAndFindFitlerLines(), dlg.OlderThan);
            }
        }

        /// <summary>
        /// Opens the query builder for a new child of the selected node. Id Guid.Empty marks the
        /// filter as new, which OnQueryApply uses to add rather than update; ParentId is the table
        /// id for a root, otherwise the filter id. The ancestor lines, each filter bracketed, go to
        /// the dialog as FilterList. Exceptions are logged.
        /// </summary>
        private void CreateQuery()
        {
            try
            {
                int level;
                List<FilterLine> lines = GetSelectedNodeFilterLines(out level);

                DialogQueryBuilder dlg = new DialogQueryBuilder(LogType.SystemSyslog, HasExtendedGroup(navQueries.SelectedNode), GetFilterParentId(navQueries.SelectedNode));
                dlg.Apply += new DialogQueryBuilder.ApplyEventHandler(OnQueryApply);

                dlg.Filter = new Filter();
                dlg.Filter.Id = Guid.Empty;
                dlg.Filter.ParentId = navQueries.SelectedNode.Tag is LogTableInfo ? ((LogTableInfo)navQueries.SelectedNode.Tag).Id : ((Filter)navQueries.SelectedNode.Tag).Id;
                dlg.Filter.IsViewer = true;
                dlg.FilterList = lines;
                dlg.StringField = dataFormat;
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }


        /// <summary>
        /// Opens the builder on the selected filter itself, with the parent id taken from the
        /// node's parent and the lines gathered without brackets on the filter's own group. The Tag
        /// is cast to Filter, so this needs a filter node.
        /// </summary>
        private void EditQuery()
        {
            try
            {

                List<FilterLine> lines = GetSelectedNodeFilterLines(false);

                DialogQueryBuilder dlg = new DialogQueryBuilder(LogType.SystemSyslog, HasExtendedGroup(navQueries.SelectedNode), GetFilterParentId(navQueries.SelectedNode.Parent));
                dlg.Apply += new DialogQueryBuilder.ApplyEventHandler(OnQueryApply);

                dlg.Filter = (Filter)navQueries.SelectedNode.Tag;
                dlg.FilterList = lines;
                dlg.StringField = dataFormat;
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// After a confirmation that defaults to No, deletes the stored filter, removes its node
        /// and audits with the name captured before deletion; the Tag is cast to Filter and
        /// exceptions are logged.
        /// </summary>
        private void DeleteQuery()
        {
            // confirmacion de eliminacion
            try
            {
                if (MsgBox.Show(Properties.Resources.DeleteFilterConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Filter filter = (Filter)navQueries.SelectedNode.Tag;
                    string queryName = filter.Name;
                    FiltersUtils.DeleteQuery(filter);
                    RemoveFilterNode(navQueries.SelectedNode);

                    Audit.LogInfo(Properties.Resources.AuditDeleteQuery, queryName, Properties.Resources.AuditType);
                    Audit.LogInfoDB(4, string.Format(Properties.Resources.AuditDeleteQuery, queryName, Properties.Resources.AuditType));
                    AuditOperation.LogInfo("Syslog Browser : Delete query", queryName);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Starts in-place editing; BeforeLabelEdit cancels it on table roots and AfterLabelEdit
        /// validates and saves the new name.
        /// </summary>
        private void RenameQuery()
        {
            navQueries.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Shows the database switch dialog; its RefreshConnection callback,
        /// dlgSwitch_RefreshConnection, applies the new connection and refreshes.
        /// </summary>
        private void SwitchDatabase()
        {
            LANDETROLog.LogInfo(">>");

            DialogSwitchDatabase dlgSwitch = new DialogSwitchDatabase();
            dlgSwitch.RefreshConnection += new DialogSwitchDatabase.RefreshConnectionDelegate(dlgSwitch_RefreshConnection);
            dlgSwitch.ListUtils = this;
            dlgSwitch.ShowDialog();

            LANDETROLog.LogInfo("<<");
        }


        /// <summary>
        /// Loads help settings only while helpFile is empty, then opens the topic; any exception is
        /// swallowed.
        /// </summary>
        private void OpenHelp()
        {
            try
            {
                // Solo carga la ruta de ayuda si es necesario o no esta cargada. En el resto de veces ya utiliza la ultima cargada de forma automatica.
                if (string.IsNullOrEmpty(helpFile))
                    LoadHelpTopics();

                LaunchHelp(topicId);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only for a filter with a previous sibling: the stored indexes are swapped first, then
        /// the nodes, which keeps the tree in the same order AddFilterNode derives from Index.
        /// </summary>
        private void MoveQueryUp()
        {
            if (navQueries.SelectedNode.Parent != null && navQueries.SelectedNode.PrevNode != null)
            {
                // estamos trabajando con queries de usuario
                IntechangeQuerys((Filter)navQueries.SelectedNode.Tag, (Filter)navQueries.SelectedNode.PrevNode.Tag);

                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.PrevNode);
            }
        }

        private void MoveQueryDown()
        {
            if (navQueries.SelectedNode.Parent != null && navQueries.SelectedNode.NextNode != null)
            {
                // estamos trabajando con queries de usuario
                IntechangeQuerys((Filter)navQueries.SelectedNode.Tag, (Filter)navQueries.SelectedNode.NextNode.Tag);

                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.NextNode);
            }
        }

        /// <summary>
        /// Root-level variant for log tables, used when the selected node has no parent.
        /// </summary>
        private void MoveLogUp()
        {
            if (navQueries.SelectedNode.Parent == null && navQueries.SelectedNode.PrevNode != null)
            {
                // estamos trabajando con logs
                IntechangeLogs((LogTableInfo)navQueries.SelectedNode.Tag, (LogTableInfo)navQueries.SelectedNode.PrevNode.Tag);

                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.PrevNode);
            }
        }

        private void MoveLogDown()
        {
            if (navQueries.SelectedNode.Parent == null && navQueries.SelectedNode.NextNode != null)
            {
                // estamos trabajando con logs
                IntechangeLogs((LogTableInfo)navQueries.SelectedNode.Tag, (LogTableInfo)navQueries.SelectedNode.NextNode.Tag);

                InterchangeTreeNodes(navQueries.SelectedNode, navQueries.SelectedNode.NextNode);
            }
        }

        /// <summary>
        /// busca dentro de la colección de nodos uno en concreto
        /// </summary>
        /// <param name="id">identificador del nodo</param>
        /// <returns>TreeNode en cuestion en caso de encontrarlo</returns>
        private TreeNode FindNode(Guid id)
        {
            // Searches each root's subtree in turn and collapses each root after searching it,
            // including the one holding the match; the caller's EnsureVisible reopens the path to
            // the found node.
            TreeNode returnNode = null;

            for (int i = 0; i < navQueries.Nodes.Count; i++)
            {
                returnNode = SearchNode(navQueries.Nodes[i], id);
                navQueries.Nodes[i].Collapse();

                if (returnNode != null)
                    break;
            }

            return returnNode;
        }

        /// <summary>
        /// Depth-first search by filter id. Expanding each visited node raises BeforeExpand, which
        /// loads a root's filters on first visit, so filters never opened by the user are found
        /// too. Returns null when no filter matches.
        /// </summary>
        private TreeNode SearchNode(TreeNode node, Guid id)
        {
            Filter filter = null;
            TreeNode foundNode = null;

            node.Expand();
            foreach (TreeNode child in node.Nodes)
            {
                if (child.Tag is Filter)
                    filter = (Filter)child.Tag;

                if (filter != null && filter.Id == id)
                    return child;

                if (child.Nodes.Count > 0)
                {
                    foundNode = SearchNode(child, id);

                    if (foundNode != null)
                        return foundNode;
                }
            }

            return null;
        }


        /// <summary>
        /// Replaces a root's placeholder with its filters the first time it opens: the test is a
        /// root with exactly one child whose Tag is null, which only the placeholder has. Later
        /// calls find loaded children and do nothing.
        /// </summary>
        private void ExpandNode(TreeNode node)
        {
            try
            {
                if (node.Parent == null && node.Nodes.Count == 1 && node.Nodes[0].Tag == null)
                {
                    node.Nodes.Clear();

                    if (node.Tag != null && node.Tag is LogTableInfo)
                    {
                        LogTableInfo info = node.Tag as LogTableInfo;
                        LoadFilterByParent(node, info.Id, true);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }


        /// <summary>
        /// The placeholder must be replaced before the new node is added, otherwise AddFilterNode
        /// would cast the placeholder's null Tag and a later expansion would no longer see a lone
        /// placeholder. The third argument tells FiltersUtils whether the parent is a log table.
        /// Selecting the new node starts a refresh for it.
        /// </summary>
        private void AddNewQuery(Filter query)
        {
            try
            {
                // Carga los filtros adicionales del log
                ExpandNode(navQueries.SelectedNode);

                FiltersUtils.AddNewQuery(query, LogType.SystemSyslog, navQueries.SelectedNode.Tag is LogTableInfo);
                TreeNode node = AddFilterNode(navQueries.SelectedNode.Nodes, query.Name, 1, query);
                navQueries.SelectedNode = node;
                Audit.LogInfo(Properties.Resources.AuditCreateQuery, query.Name, Properties.Resources.AuditType);
                Audit.LogInfoDB(3, string.Format(Properties.Resources.AuditCreateQuery, query.Name, Properties.Resources.AuditType));
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Saves the changes, renames the selected node and refreshes; this path writes only the
        /// text audit entry, with no database audit call.
        /// </summary>
        private void UpdateQuery(Filter query)
        {
            try
            {
                FiltersUtils.UpdateQuery(query);
                navQueries.SelectedNode.Text = query.Name;
                Audit.LogInfo(Properties.Resources.AuditUpdateQuery, query.Name, Properties.Resources.AuditType);
                RefreshData();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        // Query Events

        private void OnQueryApply(Filter query)
        {
            // An empty id marks a query that CreateQuery started.
            if (query.Id == Guid.Empty)
            {
                AuditOperation.LogInfo("Syslog Browser : Create Query", query.Name);
                AddNewQuery(query);
            }
            else
            {
                AuditOperation.LogInfo("Syslog Browser : Update Query", query.Name);
                UpdateQuery(query);
            }
        }


        /// <summary>
        /// Hides the find toolbar; if it held lines they are cleared and, when asked, a refresh
        /// runs without them. AfterSelect passes false because it refreshes right after.
        /// </summary>
        private void CloseFindToolbar(bool refresh)
        {
            LANDETROLog.LogInfo(">>");
            findToolbar.Hide();
            if (findToolbar.FilterLines != null)
            {
                findToolbar.FilterLines = null;
                if (refresh)
                    RefreshData();
            }
            navQueries.Focus();
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Id a child filter attaches to: the table id for a root, else the filter id; the node's
        /// Tag must be one of those two types.
        /// </summary>
        private Guid GetFilterParentId(TreeNode node)
        {
            return (node.Tag is LogTableInfo) ? ((LogTableInfo)node.Tag).Id : ((Filter)node.Tag).Id;
        }



		/// <summary>
		/// Shows a warning and returns false unless all bits of 7 are set in the
		/// EventsBrowser.Syslog policy.
		/// </summary>
		private bool CanClearEvents()
		{
			if ((userRights.GetRightPolicy("EventsBrowser.Syslog") & 7) != 7)
			{
				MsgBox.Show(Properties.Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else
				return true;
		}

		#endregion Log Actions

		#region Autorefresh function
		/// <summary>
		/// Stops the timer when autorefresh is on; it pairs with EnableAutoRefresh around user
		/// actions.
		/// </summary>
		private void DisableAutoRefresh()
		{
			if (IsAutorefreshEnable == true)
			{
				timerAutorefresh.Stop();
			}
		}

		/// <summary>
		/// Waits for a running refresh, pumping messages so OnData and the completion handler can
		/// run, then restarts the timer if autorefresh is on, so the next tick comes a full
		/// interval later.
		/// </summary>
		private void EnableAutoRefresh()
		{
			while (backgroundWorkerRefreshData.IsBusy)
			{
				Application.DoEvents();
			}
			
			if (IsAutorefreshEnable == true)
			{
				timerAutorefresh.Start();
			}
		}
		#endregion Autorefresh funcion

		#region export query
		/// <summary>
		/// Exports the current table through a file dialog and then the export runner. The filter
		/// comes from GetFilterRestriction, which uses only the tree node's lines and not the find
		/// toolbar's; columns are the visible ones last reported by the list; sorting matches the
		/// list.
		/// </summary>
		private void ExportQuery()
		{
			DialogExportQuery fileExportQuery = new DialogExportQuery();

			if (fileExportQuery.ShowDialog() == DialogResult.OK && fileExportQuery.Filename != "")
			{
				string connectionString = ConnectionString;

				LogTableInfo logInfo = GetTableInfo();
				string tableName = logInfo.TableName;
				string sortColumn = BuildSortColumn();
				string selectedFilter = GetFilterRestriction();
				List<SelectedFieldExportQuery> selectedColumns = GetSelectedColumn();

				DialogRunExport runExport = new DialogRunExport();

				runExport.FileName = fileExportQuery.Filename;
				runExport.TableName = tableName;
				runExport.ConnectionString = connectionString;
				runExport.Columns = selectedColumns;
				runExport.Filters = selectedFilter;
				runExport.SortColumn = sortColumn;
				runExport.CurrentlogType = LogType.SystemSyslog;

				AuditOperation.LogInfo("Syslog Browser : Export events");
				runExport.ShowDialog();
			}
		}

		/// <summary>
		/// Builds export field descriptors from the visible columns, in the order the list reported
		/// them.
		/// </summary>
		private List<SelectedFieldExportQuery> GetSelectedColumn()
		{
			SelectedFieldExportQuery aField = null;
			List<SelectedFieldExportQuery> arrSelectedFieldsExportQueries = new List<SelectedFieldExportQuery>();

			foreach (ColumnHeaderItem col in currentSelectedColumns)
			{
				// Only add it, if it is visible
				if (col.Visible)
				{
					aField = new SelectedFieldExportQuery(col.SqlFieldName, col.FieldName, col.Id, col.IsExtended, col.FieldType);
					arrSelectedFieldsExportQueries.Add(aField);
				}
			}

			return arrSelectedFieldsExportQueries;
		}


		/// <summary>
		/// Node lines with brackets on every filter, converted to SQL; used by both exports.
		/// </summary>
		private string GetFilterRestriction()
		{
			int level;
			List<FilterLine> lines = GetSelectedNodeFilterLines(true, out level);
			string selectedFilters = FiltersUtils.ConvertFilterLinesToSQL(lines);

			return selectedFilters;
		}
		#endregion Event export query

		#region Backround Thread

		/// <summary>
		/// Pumps messages until the worker has flagged a query in progress or has ended, then, if
		/// it is still busy, requests cancellation and tells the data layer to cancel its command.
		/// The designer enables WorkerSupportsCancellation, so CancellationPending is true right
		/// after CancelAsync.
		/// </summary>
		private void StopQuery()
		{
			while (!IsQueryInExecution && backgroundWorkerRefreshData.IsBusy)
			{
				Application.DoEvents();
			}

			LANDETROLog.LogInfo("Try to stop the query");

			if (backgroundWorkerRefreshData.IsBusy)
			{
				backgroundWorkerRefreshData.CancelAsync();
				
				if (backgroundWorkerRefreshData.CancellationPending)
				{
					LANDETROLog.LogInfo("Send stop query command >> ");
					dataLayer.CancelCommand();
					LANDETROLog.LogInfo("<<");

				}

			}
		}

        #endregion Backround Thread

        #region Control Events

        #region Browser Tree

        /// <summary>
        /// Initialize must run first: it sets the connection and the availability flag that the
        /// refresh, started when RefreshFiltersTree selects the first root, depends on.
        /// </summary>
        private void SyslogEventBrowserView_Load(object sender, EventArgs e)
        {
            Initialize();
            RefreshFiltersTree();
            LoadColorFilters();
        }

        private void SyslogEventBrowserView_Resize(object sender, EventArgs e)
        {
            ResizeQueriesTree();
        }
        #endregion Browser Tree

        #region Navigation Bar

        /// <summary>
        /// Page change from the navigation bar fetches the new page without recounting.
        /// </summary>
        private void navigationBar_PositionChanged(object sender, System.EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            RefreshPageData();
            LANDETROLog.LogInfo("<<");
        }

        #endregion Navigation Bar

        #region Query Tree
        
        /// <summary>
        /// Loads a root's filters just before the node opens.
        /// </summary>
        private void navQueries_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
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

        /// <summary>
        /// Each selection calls ResetAutorefresh on the navigation bar and stops the timer, closes
        /// the find toolbar without refreshing, sets the extended-group flags from
        /// HasExtendedGroup, then runs one full refresh. The header, status text, action states and
        /// the context menu, filter or table, follow the new node.
        /// </summary>
        private void navQueries_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            navigationBar.ResetAutorefresh();
            DisableAutoRefresh();
            CloseFindToolbar(false);
            dataFormat.HasExtendedGroup = HasExtendedGroup(e.Node);
            browserView.HasExtendedGroup = dataFormat.HasExtendedGroup;
            findToolbar.HasExtendedGroup = browserView.HasExtendedGroup;
            RefreshData();

            pageHeader.Title = BuildLogName(e.Node);
            pageHeader.Description = BuildLogDescription(e.Node);
            pageHeader.ImageMain = (e.Node.Parent == null) ? Properties.Resources.EventLog32 : Properties.Resources.EventLogFilter32;

            Framework.SetStatusBar(string.Format(Properties.Resources.StatusBarTextNoEvt, ConnectionStringSettings.DatbaseName, (navQueries.SelectedNode != null ? navQueries.SelectedNode.Text : Name)), -1, false);
            bool isFilter = e.Node.Tag is Filter;
            DisableForFilter(!isFilter);
            DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);
            e.Node.ContextMenuStrip = isFilter ? contextMenuStripFilterNode : contextMenuStripNode;
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Log table names cannot be edited in place.
        /// </summary>
        private void navQueries_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Node.Tag is LogTableInfo)
                e.CancelEdit = true;
        }

        /// <summary>
        /// A null Label means the user cancelled or changed nothing, so the edit stays cancelled.
        /// The trimmed text must differ from the current name ignoring case, be non-empty and be
        /// unique under the parent; a case-only change is rejected without a message. On success
        /// the title's "name (" prefix is rewritten, the filter saved and audited.
        /// </summary>
        private void navQueries_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            bool cancelEdit = true; // por defecto lo ponemos a true y luego lo ponemos a false si se cumplen ciertas condiciones

            if (e.Label != null)
            {
                Filter filter = e.Node.Tag as Filter;
                string trimmedLabel = e.Label.Trim(); // recortamos el texto sobrante del label, si los hay

                if (string.Compare(trimmedLabel, filter.Name, true) != 0) // si lo que queremos introducir es diferente
                {
                    if (trimmedLabel.Length == 0 || FiltersUtils.ExistsFilterName(GetFilterParentId(e.Node.Parent), trimmedLabel))
                    {
                        MsgBox.Show(this, Properties.Resources.NameMustBeUnique, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // ***** NOTE: Trim-off
                        string oldName = filter.Name;
                        pageHeader.Title = pageHeader.Title.Replace(string.Format("{0} (", filter.Name), string.Format("{0} (", trimmedLabel));
                        filter.Name = trimmedLabel;
                        FiltersUtils.UpdateQuery(filter);
                        cancelEdit = false; // como ha pasado la validacion ya si podemos cambiar y poner de nuevo en no cancelar

                        Audit.LogInfo(Properties.Resources.AuditRenameQuery, oldName, filter.Name, Properties.Resources.AuditType);
                        Audit.LogInfoDB(5, string.Format(Properties.Resources.AuditRenameQuery, oldName, filter.Name, Properties.Resources.AuditType));
                    }
                }
            }
            e.CancelEdit = cancelEdit;
        }

        /// <summary>
        /// en caso de pulsar colores para cada uno de los casos realiza una funcion u otra
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">control de teclas que se est´presionando</param>
        private void navQueries_TreeKeyDown(object sender, KeyEventArgs e)
        {
            // Delete and F2 act only on filters; Ctrl+F toggles the find toolbar and suppresses
            // the key; Ctrl+Up and Ctrl+Down move a table or a filter depending on the node's
            // level. Each action is wrapped by the autorefresh pause.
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
                e.SuppressKeyPress = true;
                EnableAutoRefresh();
            }

            else if (e.KeyCode == Keys.Up && e.Control)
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

            else if (e.KeyCode == Keys.Down && e.Control)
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

        #region Browser View


        /// <summary>
        /// Colour rules changed: shares them with the formatter, recolours the rows already loaded
        /// and redraws without querying again.
        /// </summary>
        private void browserView_ColorsChanged(object sender, EventArgs e)
        {
            dataFormat.ColorFilters = browserView.ColorFilters;
            BuildColorsCache(browserView.Data);
            browserView.RefreshList();
        }

        /// <summary>
        /// A new sort changes row order, so the list restarts from the first page with a recount.
        /// </summary>
        private void browserView_ColumnsSort(object sender, EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            RefreshData();
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Kept for the export dialogs and passed on to the find toolbar.
        /// </summary>
        private void browserView_ColumnsChanged(List<ColumnHeaderItem> columnsList)
        {
            currentSelectedColumns = columnsList;
            findToolbar.ColumnsList = columnsList;
        }

        private void browserView_ColumnsChanged()
        {
        }

        /// <summary>
        /// RefreshData resets the position to 0 after this assignment.
        /// </summary>
        private void browserView_RefreshListData(object sender, EventArgs e)
        {
            navigationBar.Position = 1;
            RefreshData();
        }

        private void browserView_FindEvents(object sender, EventArgs e)
        {
            DisableAutoRefresh();
            FindEvents();
            EnableAutoRefresh();
        }

        #endregion

        #region Actions & Common Tasks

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

        #endregion

        #region Find Toolbar

        private void findToolbar_Close(object sender, EventArgs e)
        {
            CloseFindToolbar(true);
        }

        /// <summary>
        /// GetFilterSQL reads the find toolbar's lines, so a plain full refresh applies them.
        /// </summary>
        private void findToolbar_Find(object sender, EventArgs e)
        {
            LANDETROLog.LogInfo(">>");
            RefreshData();
            LANDETROLog.LogInfo("<<");
        }

        #endregion

        #region Other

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

        /// <summary>
        /// Worker entry point; the argument is the refreshCount flag from RefreshData.
        /// </summary>
        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            bool refreshData = (bool)e.Argument;
            RefreshDataThread(refreshData);
        }

		/// <summary>
		/// Callback from the switch dialog: backup is enabled only if the main database is now
		/// current, and the list reloads from the new connection.
		/// </summary>
		private void dlgSwitch_RefreshConnection()
		{
			DisableForBackup(ConnectionStringSettings.ConnectionStringId != ConnectionStringSettings.MainDbId);
			ConnectionString = ConnectionStringSettings.ConnectionString;
			RefreshData();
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
        private void qsdMinimizedButton_buttonClick(object sender, EventArgs e)
        {

        }

        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            OpenHelp();
        }

        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            // Asks the idComputers module to select, with the arguments false and initWizard; the
            // returned value is not read.
            Framework.SendRequest(this.ID, "idComputers", "select", false, "initWizard");
        }

        private void actionQuickLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.headerPanelBorder_ShowQLConsoleClick(sender, new EventArgs());
        }

		/// <summary>
		/// Retries loading help settings while faqLink is null; an empty link does nothing,
		/// otherwise it is started as a process, which opens it with the system's default handler.
		/// </summary>
		private void actionLinkFAQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (faqLink == null)
			{
				LoadHelpTopics();
			}

			if (!string.IsNullOrEmpty(faqLink))
				System.Diagnostics.Process.Start(faqLink);   // Opens up the page in default browser                
		}

		/// <summary>
		/// Stop button on the navigation bar, wrapped by the autorefresh pause.
		/// </summary>
		private void navigationBar_StopQuery(object sender, System.EventArgs e)
		{
			DisableAutoRefresh();
			StopQuery();
			EnableAutoRefresh();
		}

		/// <summary>
		/// Refreshes from the first page, pumps messages until the worker ends, then restarts the
		/// timer so the next tick comes a full interval after this refresh finished rather than
		/// after it began.
		/// </summary>
		private void timerAutorefresh_Tick(object sender, System.EventArgs e)
		{

			RefreshData();

			while (backgroundWorkerRefreshData.IsBusy)
			{
				Application.DoEvents();
			}

			LANDETROLog.LogInfo("Refresh timmer");
			timerAutorefresh.Stop();
			timerAutorefresh.Start();

		}

		/// <summary>
		/// Runs on the UI thread; the stop button is turned off whether the run finished, failed or
		/// was cancelled.
		/// </summary>
		private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			navigationBar.DisableStopButton();
		}

		/// <summary>
		/// Applies the interval chosen on the navigation bar: 0 turns autorefresh off, otherwise
		/// seconds become milliseconds, e.g. 30 gives 30000.
		/// </summary>
		private void navigationBar_AutorefreshQuery(object sender, System.EventArgs e)
		{
			IsAutorefreshEnable = false;
			timerAutorefresh.Stop();

			if (navigationBar.Seconds != 0)
			{
				IsAutorefreshEnable = true;
				timerAutorefresh.Interval = navigationBar.Seconds * 1000;
				timerAutorefresh.Start();
			}
		}

		/// <summary>
		/// HTML export with the same table, sort and node-only filter as ExportQuery, named after
		/// the selected node and branded with the ProductNameLong property.
		/// </summary>
		private void eventsHeaderExport_ExportToHtmlEvent(object sender, System.EventArgs e)
		{
            DisableAutoRefresh();

            DialogExportHTMLReport exportDlg = new DialogExportHTMLReport();
            string connectionString = ConnectionString;

            LogTableInfo logInfo = GetTableInfo();
            string tableName = logInfo.TableName;
            string sortColumn = BuildSortColumn();
            string filters = GetFilterRestriction();

            exportDlg.TableName = tableName;
            exportDlg.ConnectionString = connectionString;
            exportDlg.Filters = filters;
            exportDlg.SortColumn = sortColumn;
            exportDlg.SelectedLogType = LogType.SystemSyslog;
            exportDlg.FilterName = navQueries.SelectedNode.Text;

            Branding brand = new Branding();
            exportDlg.ESMProductName = brand.GetProperty("ProductNameLong");

            AuditOperation.LogInfo("Syslog Browser : Export events");
            exportDlg.ShowDialog();

            EnableAutoRefresh();
		}

        #endregion

        #endregion Control Events

        /// <summary>
        /// Disposes the designer container, which owns the timer, image lists and context menus,
        /// before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built layout. overlappedControl holds pnlEventsView then pnlWebView, which
        /// PanelIndex 0 and 1 select; the worker allows cancellation, which StopQuery and OnClose
        /// rely on; the find toolbar starts hidden; the navigation bar's page size and the list's
        /// default formatters are replaced in the constructor; navQueries allows label editing.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyslogEventBrowserView));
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
            this.imageListView = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripFilterNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createQueryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.clearAllEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.backupEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.findEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportQueryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.editQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStripNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.clearAllEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportQueryMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemMoveLogUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMoveLogDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerAutorefresh = new System.Windows.Forms.Timer(this.components);
            this.lblAutorefresh = new CalvaTro.UI.ActionLinkLabel();
            this.overlappedControl = new CommonUtils.OverlappedControl();
            this.pnlEventsView = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.pnlHeaderExport = new System.Windows.Forms.Panel();
            this.pageHeader = new CalvaTro.UI.PageHeader();
            this.eventsHeaderExport = new CommonUtils.Panels.EventsHeaderExport();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.pnlWebView = new System.Windows.Forms.Panel();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.browserView = new EventBrowserUtils.UI.Controls.BrowserView();
            this.navigationBar = new EventBrowserUtils.UI.Controls.NavigationBar();
            this.findToolbar = new EventBrowserUtils.UI.Controls.FindToolbar();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.contextMenuStripFilterNode.SuspendLayout();
            this.contextMenuStripNode.SuspendLayout();
            this.overlappedControl.SuspendLayout();
            this.pnlEventsView.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.pnlHeaderExport.SuspendLayout();
            this.pnlWebView.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.navHelp);
            this.navigationControl.Controls.Add(this.navActions);
            this.navigationControl.Controls.Add(this.navCommonTasks);
            this.navigationControl.Controls.Add(this.navQueries);
            this.navigationControl.Size = new System.Drawing.Size(232, 560);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navQueries, 0);
            this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
            this.navigationControl.Controls.SetChildIndex(this.navActions, 0);
            this.navigationControl.Controls.SetChildIndex(this.navHelp, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(this.overlappedControl);
            this.panelPageContent.Size = new System.Drawing.Size(492, 560);
            // 
            // splitter
            // 
            this.splitter.Size = new System.Drawing.Size(3, 560);
            // 
            // navHelp
            // 
            this.navHelp.ActionsList.Add(this.lblHelp);
            this.navHelp.ActionsList.Add(this.actionLinkFAQ);
            this.navHelp.BackColor = System.Drawing.SystemColors.Window;
            this.navHelp.Dock = System.Windows.Forms.DockStyle.Top;
            this.navHelp.Image = ((System.Drawing.Image)(resources.GetObject("navHelp.Image")));
            this.navHelp.Location = new System.Drawing.Point(0, 488);
            this.navHelp.Name = "navHelp";
            this.navHelp.Size = new System.Drawing.Size(232, 62);
            this.navHelp.TabIndex = 8;
            this.navHelp.TabStop = false;
            this.navHelp.Title = "Help:";
            // 
            // lblHelp
            // 
            this.lblHelp.AutoSize = true;
            this.lblHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblHelp.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblHelp.Location = new System.Drawing.Point(10, 5);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(193, 13);
            this.lblHelp.StartsGroup = false;
            this.lblHelp.TabIndex = 0;
            this.lblHelp.TabStop = true;
            this.lblHelp.Text = "Configuring and using events browser...";
            this.lblHelp.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHelp_LinkClicked);
            // 
            // actionLinkFAQ
            // 
            this.actionLinkFAQ.AutoSize = true;
            this.actionLinkFAQ.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkFAQ.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkFAQ.Location = new System.Drawing.Point(10, 20);
            this.actionLinkFAQ.Name = "actionLinkFAQ";
            this.actionLinkFAQ.Size = new System.Drawing.Size(28, 13);
            this.actionLinkFAQ.StartsGroup = false;
            this.actionLinkFAQ.TabIndex = 1;
            this.actionLinkFAQ.TabStop = true;
            this.actionLinkFAQ.Text = "FAQ";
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
            this.navActions.Dock = System.Windows.Forms.DockStyle.Top;
            this.navActions.Location = new System.Drawing.Point(0, 346);
            this.navActions.Name = "navActions";
            this.navActions.Size = new System.Drawing.Size(232, 142);
            this.navActions.TabIndex = 7;
            this.navActions.TabStop = false;
            this.navActions.Title = "Actions:";
            // 
            // lblClearAllEvents
            // 
            this.lblClearAllEvents.AutoSize = true;
            this.lblClearAllEvents.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblClearAllEvents.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblClearAllEvents.Location = new System.Drawing.Point(10, 5);
            this.lblClearAllEvents.Name = "lblClearAllEvents";
            this.lblClearAllEvents.Size = new System.Drawing.Size(79, 13);
            this.lblClearAllEvents.StartsGroup = false;
            this.lblClearAllEvents.TabIndex = 0;
            this.lblClearAllEvents.TabStop = true;
            this.lblClearAllEvents.Text = "Clear all events";
            this.lblClearAllEvents.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblClearAllEvents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblClearAllEvents_LinkClicked);
            // 
            // lblBackupEvents
            // 
            this.lblBackupEvents.AutoSize = true;
            this.lblBackupEvents.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblBackupEvents.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblBackupEvents.Location = new System.Drawing.Point(10, 20);
            this.lblBackupEvents.Name = "lblBackupEvents";
            this.lblBackupEvents.Size = new System.Drawing.Size(88, 13);
            this.lblBackupEvents.StartsGroup = false;
            this.lblBackupEvents.TabIndex = 1;
            this.lblBackupEvents.TabStop = true;
            this.lblBackupEvents.Text = "Backup events...";
            this.lblBackupEvents.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblBackupEvents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblBackupEvents_LinkClicked);
            // 
            // lblFindEvents
            // 
            this.lblFindEvents.AutoSize = true;
            this.lblFindEvents.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblFindEvents.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblFindEvents.Location = new System.Drawing.Point(10, 35);
            this.lblFindEvents.Name = "lblFindEvents";
            this.lblFindEvents.Size = new System.Drawing.Size(62, 13);
            this.lblFindEvents.StartsGroup = false;
            this.lblFindEvents.TabIndex = 2;
            this.lblFindEvents.TabStop = true;
            this.lblFindEvents.Text = "Find events";
            this.lblFindEvents.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblFindEvents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblFindEvents_LinkClicked);
            // 
            // lblExportQuery
            // 
            this.lblExportQuery.AutoSize = true;
            this.lblExportQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblExportQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblExportQuery.Location = new System.Drawing.Point(10, 50);
            this.lblExportQuery.Name = "lblExportQuery";
            this.lblExportQuery.Size = new System.Drawing.Size(81, 13);
            this.lblExportQuery.StartsGroup = false;
            this.lblExportQuery.TabIndex = 3;
            this.lblExportQuery.TabStop = true;
            this.lblExportQuery.Text = "Export events...";
            this.lblExportQuery.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblExportQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblExportQuery_LinkClicked);
            // 
            // lblEditQuery
            // 
            this.lblEditQuery.AutoSize = true;
            this.lblEditQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblEditQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblEditQuery.Location = new System.Drawing.Point(10, 70);
            this.lblEditQuery.Name = "lblEditQuery";
            this.lblEditQuery.Size = new System.Drawing.Size(63, 13);
            this.lblEditQuery.StartsGroup = true;
            this.lblEditQuery.TabIndex = 4;
            this.lblEditQuery.TabStop = true;
            this.lblEditQuery.Text = "Edit query...";
            this.lblEditQuery.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblEditQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblEditQuery_LinkClicked);
            // 
            // lblDeleteQuery
            // 
            this.lblDeleteQuery.AutoSize = true;
            this.lblDeleteQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblDeleteQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblDeleteQuery.Location = new System.Drawing.Point(10, 85);
            this.lblDeleteQuery.Name = "lblDeleteQuery";
            this.lblDeleteQuery.Size = new System.Drawing.Size(67, 13);
            this.lblDeleteQuery.StartsGroup = false;
            this.lblDeleteQuery.TabIndex = 5;
            this.lblDeleteQuery.TabStop = true;
            this.lblDeleteQuery.Text = "Delete query";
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
            this.navCommonTasks.Dock = System.Windows.Forms.DockStyle.Top;
            this.navCommonTasks.Location = new System.Drawing.Point(0, 233);
            this.navCommonTasks.Name = "navCommonTasks";
            this.navCommonTasks.Size = new System.Drawing.Size(232, 113);
            this.navCommonTasks.TabIndex = 6;
            this.navCommonTasks.TabStop = false;
            this.navCommonTasks.Title = "Common Tasks:";
            // 
            // lblSwitchDatabase
            // 
            this.lblSwitchDatabase.AutoSize = true;
            this.lblSwitchDatabase.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblSwitchDatabase.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblSwitchDatabase.Location = new System.Drawing.Point(10, 5);
            this.lblSwitchDatabase.Name = "lblSwitchDatabase";
            this.lblSwitchDatabase.Size = new System.Drawing.Size(95, 13);
            this.lblSwitchDatabase.StartsGroup = false;
            this.lblSwitchDatabase.TabIndex = 0;
            this.lblSwitchDatabase.TabStop = true;
            this.lblSwitchDatabase.Text = "Switch database...";
            this.lblSwitchDatabase.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblSwitchDatabase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSwitchDatabase_LinkClicked);
            // 
            // lblCreateQuery
            // 
            this.lblCreateQuery.AutoSize = true;
            this.lblCreateQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblCreateQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCreateQuery.Location = new System.Drawing.Point(10, 20);
            this.lblCreateQuery.Name = "lblCreateQuery";
            this.lblCreateQuery.Size = new System.Drawing.Size(76, 13);
            this.lblCreateQuery.StartsGroup = false;
            this.lblCreateQuery.TabIndex = 1;
            this.lblCreateQuery.TabStop = true;
            this.lblCreateQuery.Text = "Create query...";
            this.lblCreateQuery.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCreateQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCreateQuery_LinkClicked);
            // 
            // lblCustomizeView
            // 
            this.lblCustomizeView.AutoSize = true;
            this.lblCustomizeView.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblCustomizeView.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCustomizeView.Location = new System.Drawing.Point(10, 35);
            this.lblCustomizeView.Name = "lblCustomizeView";
            this.lblCustomizeView.Size = new System.Drawing.Size(80, 13);
            this.lblCustomizeView.StartsGroup = false;
            this.lblCustomizeView.TabIndex = 2;
            this.lblCustomizeView.TabStop = true;
            this.lblCustomizeView.Text = "Customize view";
            this.lblCustomizeView.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCustomizeView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCustomizeView_LinkClicked);
            // 
            // actionQuickLaunch
            // 
            this.actionQuickLaunch.AutoSize = true;
            this.actionQuickLaunch.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionQuickLaunch.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionQuickLaunch.Location = new System.Drawing.Point(10, 55);
            this.actionQuickLaunch.Name = "actionQuickLaunch";
            this.actionQuickLaunch.Size = new System.Drawing.Size(153, 13);
            this.actionQuickLaunch.StartsGroup = true;
            this.actionQuickLaunch.TabIndex = 4;
            this.actionQuickLaunch.TabStop = true;
            this.actionQuickLaunch.Text = "Open Quick Launch Console...";
            this.actionQuickLaunch.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionQuickLaunch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionQuickLaunch_LinkClicked);
            // 
            // navQueries
            // 
            this.navQueries.BackColor = System.Drawing.SystemColors.Window;
            this.navQueries.Dock = System.Windows.Forms.DockStyle.Top;
            this.navQueries.HotTracking = true;
            this.navQueries.Images = this.imageList;
            this.navQueries.LabelEdit = true;
            this.navQueries.Location = new System.Drawing.Point(0, 8);
            this.navQueries.Name = "navQueries";
            this.navQueries.NodeSorter = null;
            this.navQueries.SelectedNode = null;
            this.navQueries.ShowLines = true;
            this.navQueries.ShowRootLines = true;
            this.navQueries.Size = new System.Drawing.Size(232, 225);
            this.navQueries.TabIndex = 5;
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
            this.exportQueryMenuItem,
            this.toolStripSeparator3,
            this.toolStripMenuItemMoveUp,
            this.toolStripMenuItemMoveDown,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem11,
            this.toolStripSeparator6,
            this.editQueryToolStripMenuItem});
            this.contextMenuStripFilterNode.Name = "contextMenuStrip1";
            this.contextMenuStripFilterNode.Size = new System.Drawing.Size(168, 270);
            // 
            // createQueryToolStripMenuItem1
            // 
            this.createQueryToolStripMenuItem1.Name = "createQueryToolStripMenuItem1";
            this.createQueryToolStripMenuItem1.Size = new System.Drawing.Size(167, 22);
            this.createQueryToolStripMenuItem1.Text = "&Create query...";
            this.createQueryToolStripMenuItem1.Click += new System.EventHandler(this.createQueryToolStripMenuItem_Click);
            // 
            // deleteQueryToolStripMenuItem
            // 
            this.deleteQueryToolStripMenuItem.Name = "deleteQueryToolStripMenuItem";
            this.deleteQueryToolStripMenuItem.ShowShortcutKeys = false;
            this.deleteQueryToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.deleteQueryToolStripMenuItem.Text = "&Delete";
            this.deleteQueryToolStripMenuItem.Click += new System.EventHandler(this.deleteQueryToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.renameToolStripMenuItem.ShowShortcutKeys = false;
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.renameToolStripMenuItem.Text = "&Rename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(164, 6);
            // 
            // clearAllEventsToolStripMenuItem1
            // 
            this.clearAllEventsToolStripMenuItem1.Name = "clearAllEventsToolStripMenuItem1";
            this.clearAllEventsToolStripMenuItem1.Size = new System.Drawing.Size(167, 22);
            this.clearAllEventsToolStripMenuItem1.Text = "&Clear all events";
            this.clearAllEventsToolStripMenuItem1.Click += new System.EventHandler(this.clearAllEventsToolStripMenuItem_Click);
            // 
            // backupEventsToolStripMenuItem1
            // 
            this.backupEventsToolStripMenuItem1.Name = "backupEventsToolStripMenuItem1";
            this.backupEventsToolStripMenuItem1.Size = new System.Drawing.Size(167, 22);
            this.backupEventsToolStripMenuItem1.Text = "&Backup events...";
            this.backupEventsToolStripMenuItem1.Click += new System.EventHandler(this.backupEventsToolStripMenuItem_Click);
            // 
            // findEventsToolStripMenuItem1
            // 
            this.findEventsToolStripMenuItem1.Name = "findEventsToolStripMenuItem1";
            this.findEventsToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.findEventsToolStripMenuItem1.ShowShortcutKeys = false;
            this.findEventsToolStripMenuItem1.Size = new System.Drawing.Size(167, 22);
            this.findEventsToolStripMenuItem1.Text = "&Find events";
            this.findEventsToolStripMenuItem1.Click += new System.EventHandler(this.findEventsToolStripMenuItem_Click);
            // 
            // exportQueryMenuItem
            // 
            this.exportQueryMenuItem.Name = "exportQueryMenuItem";
            this.exportQueryMenuItem.Size = new System.Drawing.Size(167, 22);
            this.exportQueryMenuItem.Text = "E&xport events...";
            this.exportQueryMenuItem.Click += new System.EventHandler(this.exportQueryMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(164, 6);
            // 
            // toolStripMenuItemMoveUp
            // 
            this.toolStripMenuItemMoveUp.Name = "toolStripMenuItemMoveUp";
            this.toolStripMenuItemMoveUp.Size = new System.Drawing.Size(167, 22);
            this.toolStripMenuItemMoveUp.Text = "Move &Up";
            this.toolStripMenuItemMoveUp.Click += new System.EventHandler(this.toolStripMenuItemMoveUp_Click);
            // 
            // toolStripMenuItemMoveDown
            // 
            this.toolStripMenuItemMoveDown.Name = "toolStripMenuItemMoveDown";
            this.toolStripMenuItemMoveDown.Size = new System.Drawing.Size(167, 22);
            this.toolStripMenuItemMoveDown.Text = "Move Do&wn";
            this.toolStripMenuItemMoveDown.Click += new System.EventHandler(this.toolStripMenuItemMoveDown_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(164, 6);
            // 
            // refreshToolStripMenuItem11
            // 
            this.refreshToolStripMenuItem11.Name = "refreshToolStripMenuItem11";
            this.refreshToolStripMenuItem11.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem11.ShowShortcutKeys = false;
            this.refreshToolStripMenuItem11.Size = new System.Drawing.Size(167, 22);
            this.refreshToolStripMenuItem11.Text = "&Refresh";
            this.refreshToolStripMenuItem11.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(164, 6);
            // 
            // editQueryToolStripMenuItem
            // 
            this.editQueryToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.editQueryToolStripMenuItem.Name = "editQueryToolStripMenuItem";
            this.editQueryToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.editQueryToolStripMenuItem.Text = "&Properties";
            this.editQueryToolStripMenuItem.Click += new System.EventHandler(this.editQueryToolStripMenuItem_Click);
            // 
            // backgroundWorkerRefreshData
            // 
            this.backgroundWorkerRefreshData.WorkerSupportsCancellation = true;
            this.backgroundWorkerRefreshData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRefreshData_DoWork);
            this.backgroundWorkerRefreshData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRefreshData_RunWorkerCompleted);
            // 
            // contextMenuStripNode
            // 
            this.contextMenuStripNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createQueryToolStripMenuItem,
            this.toolStripSeparator5,
            this.clearAllEventsToolStripMenuItem,
            this.backupEventsToolStripMenuItem,
            this.findEventsToolStripMenuItem,
            this.exportQueryMenuItem1,
            this.toolStripSeparator4,
            this.toolStripMenuItemMoveLogUp,
            this.toolStripMenuItemMoveLogDown,
            this.toolStripSeparator7,
            this.refreshToolStripMenuItem});
            this.contextMenuStripNode.Name = "contextMenuStrip1";
            this.contextMenuStripNode.Size = new System.Drawing.Size(168, 198);
            // 
            // createQueryToolStripMenuItem
            // 
            this.createQueryToolStripMenuItem.Name = "createQueryToolStripMenuItem";
            this.createQueryToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.createQueryToolStripMenuItem.Text = "&Create query...";
            this.createQueryToolStripMenuItem.Click += new System.EventHandler(this.createQueryToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(164, 6);
            // 
            // clearAllEventsToolStripMenuItem
            // 
            this.clearAllEventsToolStripMenuItem.Name = "clearAllEventsToolStripMenuItem";
            this.clearAllEventsToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.clearAllEventsToolStripMenuItem.Text = "&Clear all events";
            this.clearAllEventsToolStripMenuItem.Click += new System.EventHandler(this.clearAllEventsToolStripMenuItem_Click);
            // 
            // backupEventsToolStripMenuItem
            // 
            this.backupEventsToolStripMenuItem.Name = "backupEventsToolStripMenuItem";
            this.backupEventsToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.backupEventsToolStripMenuItem.Text = "&Backup events...";
            this.backupEventsToolStripMenuItem.Click += new System.EventHandler(this.backupEventsToolStripMenuItem_Click);
            // 
            // findEventsToolStripMenuItem
            // 
            this.findEventsToolStripMenuItem.Name = "findEventsToolStripMenuItem";
            this.findEventsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.findEventsToolStripMenuItem.ShowShortcutKeys = false;
            this.findEventsToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.findEventsToolStripMenuItem.Text = "&Find events";
            this.findEventsToolStripMenuItem.Click += new System.EventHandler(this.findEventsToolStripMenuItem_Click);
            // 
            // exportQueryMenuItem1
            // 
            this.exportQueryMenuItem1.Name = "exportQueryMenuItem1";
            this.exportQueryMenuItem1.Size = new System.Drawing.Size(167, 22);
            this.exportQueryMenuItem1.Text = "E&xport events...";
            this.exportQueryMenuItem1.Click += new System.EventHandler(this.exportQueryMenuItem1_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(164, 6);
            // 
            // toolStripMenuItemMoveLogUp
            // 
            this.toolStripMenuItemMoveLogUp.Name = "toolStripMenuItemMoveLogUp";
            this.toolStripMenuItemMoveLogUp.Size = new System.Drawing.Size(167, 22);
            this.toolStripMenuItemMoveLogUp.Text = "Move &Up";
            this.toolStripMenuItemMoveLogUp.Click += new System.EventHandler(this.toolStripMenuItemMoveLogUp_Click);
            // 
            // toolStripMenuItemMoveLogDown
            // 
            this.toolStripMenuItemMoveLogDown.Name = "toolStripMenuItemMoveLogDown";
            this.toolStripMenuItemMoveLogDown.Size = new System.Drawing.Size(167, 22);
            this.toolStripMenuItemMoveLogDown.Text = "Move Do&wn";
            this.toolStripMenuItemMoveLogDown.Click += new System.EventHandler(this.toolStripMenuItemMoveLogDown_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(164, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.ShowShortcutKeys = false;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.refreshToolStripMenuItem.Text = "&Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // timerAutorefresh
            // 
            this.timerAutorefresh.Tick += new System.EventHandler(this.timerAutorefresh_Tick);
            // 
            // lblAutorefresh
            // 
            this.lblAutorefresh.AutoSize = true;
            this.lblAutorefresh.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblAutorefresh.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblAutorefresh.Location = new System.Drawing.Point(10, 50);
            this.lblAutorefresh.Name = "lblAutorefresh";
            this.lblAutorefresh.Size = new System.Drawing.Size(109, 13);
            this.lblAutorefresh.StartsGroup = false;
            this.lblAutorefresh.TabIndex = 3;
            this.lblAutorefresh.TabStop = true;
            this.lblAutorefresh.Text = "Set autorefresh rate...";
            this.lblAutorefresh.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            // 
            // overlappedControl
            // 
            this.overlappedControl.Controls.Add(this.pnlEventsView);
            this.overlappedControl.Controls.Add(this.pnlWebView);
            this.overlappedControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.overlappedControl.Location = new System.Drawing.Point(0, 0);
            this.overlappedControl.Name = "overlappedControl";
            this.overlappedControl.PanelIndex = -1;
            this.overlappedControl.Panels.AddRange(new System.Windows.Forms.Panel[] {
            this.pnlEventsView,
            this.pnlWebView});
            this.overlappedControl.Size = new System.Drawing.Size(492, 560);
            this.overlappedControl.TabIndex = 6;
            // 
            // pnlEventsView
            // 
            this.pnlEventsView.AutoScroll = true;
            this.pnlEventsView.Controls.Add(this.panelMain);
            this.pnlEventsView.Controls.Add(this.pnlHeaderExport);
            this.pnlEventsView.Controls.Add(this.headerPanelBorder);
            this.pnlEventsView.Controls.Add(this.findToolbar);
            this.pnlEventsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEventsView.Location = new System.Drawing.Point(0, 0);
            this.pnlEventsView.Name = "pnlEventsView";
            this.pnlEventsView.Size = new System.Drawing.Size(492, 560);
            this.pnlEventsView.TabIndex = 0;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.browserView);
            this.panelMain.Controls.Add(this.navigationBar);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 125);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(13, 7, 13, 13);
            this.panelMain.Size = new System.Drawing.Size(492, 435);
            this.panelMain.TabIndex = 4;
            // 
            // pnlHeaderExport
            // 
            this.pnlHeaderExport.Controls.Add(this.pageHeader);
            this.pnlHeaderExport.Controls.Add(this.eventsHeaderExport);
            this.pnlHeaderExport.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeaderExport.Location = new System.Drawing.Point(0, 53);
            this.pnlHeaderExport.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.pnlHeaderExport.Name = "pnlHeaderExport";
            this.pnlHeaderExport.Size = new System.Drawing.Size(492, 72);
            this.pnlHeaderExport.TabIndex = 22;
            // 
            // pageHeader
            // 
            this.pageHeader.BackColor = System.Drawing.Color.White;
            this.pageHeader.Description = "Database: Main database";
            this.pageHeader.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pageHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageHeader.ImageMain = global::SyslogEventsBrowser.Properties.Resources.EventLog32;
            this.pageHeader.Location = new System.Drawing.Point(0, 0);
            this.pageHeader.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.pageHeader.MinimumSize = new System.Drawing.Size(100, 50);
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.Padding = new System.Windows.Forms.Padding(13, 13, 13, 0);
            this.pageHeader.Size = new System.Drawing.Size(329, 72);
            this.pageHeader.TabIndex = 6;
            this.pageHeader.Title = "Syslog Events Browser";
            this.pageHeader.TitleColor = System.Drawing.SystemColors.ControlText;
            this.pageHeader.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // eventsHeaderExport
            // 
            this.eventsHeaderExport.Dock = System.Windows.Forms.DockStyle.Right;
            this.eventsHeaderExport.Location = new System.Drawing.Point(329, 0);
            this.eventsHeaderExport.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.eventsHeaderExport.Name = "eventsHeaderExport";
            this.eventsHeaderExport.Size = new System.Drawing.Size(163, 72);
            this.eventsHeaderExport.TabIndex = 21;
            this.eventsHeaderExport.ExportToHtmlEvent += new System.EventHandler(this.eventsHeaderExport_ExportToHtmlEvent);
            // 
            // headerPanelBorder
            // 
            this.headerPanelBorder.BackColor = System.Drawing.Color.White;
            this.headerPanelBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanelBorder.Location = new System.Drawing.Point(0, 25);
            this.headerPanelBorder.Name = "headerPanelBorder";
            this.headerPanelBorder.Size = new System.Drawing.Size(492, 28);
            this.headerPanelBorder.TabIndex = 20;
            this.headerPanelBorder.ShowHelpClick += new System.EventHandler(this.headerPanelBorder_ShowHelpClick);
            this.headerPanelBorder.ShowQLConsoleClick += new System.EventHandler(this.headerPanelBorder_ShowQLConsoleClick);
            // 
            // pnlWebView
            // 
            this.pnlWebView.AutoScroll = true;
            this.pnlWebView.Controls.Add(this.webBrowser);
            this.pnlWebView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlWebView.Location = new System.Drawing.Point(0, 0);
            this.pnlWebView.Name = "pnlWebView";
            this.pnlWebView.Size = new System.Drawing.Size(492, 560);
            this.pnlWebView.TabIndex = 1;
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(492, 560);
            this.webBrowser.TabIndex = 0;
            // 
            // browserView
            // 
            this.browserView.DataFormatter = defaultDataFormatter1;
            this.browserView.DbValues = null;
            this.browserView.DescriptionFormatter = defaultDataFormatter2;
            this.browserView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browserView.HasExtendedGroup = false;
            this.browserView.Images = this.imageListView;
            this.browserView.ListUtils = null;
            this.browserView.Location = new System.Drawing.Point(13, 7);
            this.browserView.LogType = selmcrmi.DbStructure.LogType.SystemSyslog;
            this.browserView.Name = "browserView";
            this.browserView.Padding = new System.Windows.Forms.Padding(0, 0, 0, 7);
            this.browserView.ShowCustomizeView = true;
            this.browserView.Size = new System.Drawing.Size(466, 392);
            this.browserView.SortColumn = null;
            this.browserView.TabIndex = 0;
            this.browserView.ColumnsChanged += new EventBrowserUtils.UI.Controls.BrowserView.DelgateColumnsListChanged(this.browserView_ColumnsChanged);
            this.browserView.ColorsChanged += new System.EventHandler(this.browserView_ColorsChanged);
            this.browserView.FindEvents += new System.EventHandler(this.browserView_FindEvents);
            this.browserView.RefreshListData += new System.EventHandler(this.browserView_RefreshListData);
            this.browserView.ColumnsSort += new System.EventHandler(this.browserView_ColumnsSort);
            // 
            // navigationBar
            // 
            this.navigationBar.Count = 0;
            this.navigationBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.navigationBar.IsEnabled = false;
            this.navigationBar.ListUtils = null;
            this.navigationBar.Location = new System.Drawing.Point(13, 399);
            this.navigationBar.Name = "navigationBar";
            this.navigationBar.PageSize = 1000;
            this.navigationBar.Position = 0;
            this.navigationBar.Size = new System.Drawing.Size(466, 23);
            this.navigationBar.TabIndex = 5;
            this.navigationBar.StopQuery += new System.EventHandler(this.navigationBar_StopQuery);
            this.navigationBar.AutorefreshQuery += new System.EventHandler(this.navigationBar_AutorefreshQuery);
            this.navigationBar.PositionChanged += new System.EventHandler(this.navigationBar_PositionChanged);
            // 
            // findToolbar
            // 
            this.findToolbar.ColumnsList = null;
            this.findToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.findToolbar.FilterLines = null;
            this.findToolbar.HasExtendedGroup = false;
            this.findToolbar.Location = new System.Drawing.Point(0, 0);
            this.findToolbar.LogType = selmcrmi.DbStructure.LogType.Unknown;
            this.findToolbar.Name = "findToolbar";
            this.findToolbar.Size = new System.Drawing.Size(492, 25);
            this.findToolbar.TabIndex = 18;
            this.findToolbar.Visible = false;
            this.findToolbar.Close += new System.EventHandler(this.findToolbar_Close);
            this.findToolbar.Find += new System.EventHandler(this.findToolbar_Find);
            // 
            // SyslogEventBrowserView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SyslogEventBrowserView";
            this.Size = new System.Drawing.Size(727, 560);
            this.Load += new System.EventHandler(this.SyslogEventBrowserView_Load);
            this.Resize += new System.EventHandler(this.SyslogEventBrowserView_Resize);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.contextMenuStripFilterNode.ResumeLayout(false);
            this.contextMenuStripNode.ResumeLayout(false);
            this.overlappedControl.ResumeLayout(false);
            this.pnlEventsView.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.pnlHeaderExport.ResumeLayout(false);
            this.pnlWebView.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Owns the timer, image lists and context menus created with it; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CalvaTro.UI_Controls.ActionsNavigationPanelEx navHelp;
        private CalvaTro.UI.ActionsNavigationPanel navActions;
        private CalvaTro.UI.ActionsNavigationPanel navCommonTasks;
        /// <summary>
        /// Tree of log tables and filters; its selection determines the table and filters of every
        /// query.
        /// </summary>
        private CalvaTro.UI.TreeNavigationPanel navQueries;
        /// <summary>
        /// Paging, count display, stop and autorefresh controls for the list.
        /// </summary>
        private EventBrowserUtils.UI.Controls.NavigationBar navigationBar;
        private System.Windows.Forms.Panel panelMain;
        /// <summary>
        /// Event list that receives each page as a DataTable through its Data property.
        /// </summary>
        private EventBrowserUtils.UI.Controls.BrowserView browserView;
        /// <summary>
        /// Hidden until FindEvents shows it; while visible, its FilterLines join the tree filters.
        /// </summary>
        private EventBrowserUtils.UI.Controls.FindToolbar findToolbar;
        /// <summary>
        /// Menu for filter nodes, assigned in AfterSelect; contextMenuStripNode serves the table
        /// roots.
        /// </summary>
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
        /// <summary>
        /// Single worker for all refreshes; its IsBusy state is how the view keeps loads from
        /// overlapping.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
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
        private CalvaTro.UI.ActionLinkLabel lblSwitchDatabase;
        private CalvaTro.UI.ActionLinkLabel lblCreateQuery;
        private CalvaTro.UI.ActionLinkLabel lblCustomizeView;
        private CalvaTro.UI.ActionLinkLabel lblClearAllEvents;
        /// <summary>
        /// Its Enabled state also decides which path ClearEvents takes.
        /// </summary>
        private CalvaTro.UI.ActionLinkLabel lblBackupEvents;
        private CalvaTro.UI.ActionLinkLabel lblFindEvents;
        private CalvaTro.UI.ActionLinkLabel lblEditQuery;
        private CalvaTro.UI.ActionLinkLabel lblDeleteQuery;
        private CalvaTro.UI.ActionLinkLabel lblHelp;
        /// <summary>
        /// Switches between the event view and the web page shown when the module is unavailable.
        /// </summary>
        private CommonUtils.OverlappedControl overlappedControl;
        private System.Windows.Forms.Panel pnlEventsView;
        private System.Windows.Forms.Panel pnlWebView;
        private System.Windows.Forms.WebBrowser webBrowser;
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
        private CalvaTro.UI.ActionLinkLabel actionLinkFAQ;
        /// <summary>
        /// Autorefresh timer; its interval comes from the navigation bar.
        /// </summary>
        private System.Windows.Forms.Timer timerAutorefresh;
        private CalvaTro.UI.ActionLinkLabel lblAutorefresh;
        private CommonUtils.Panels.EventsHeaderExport eventsHeaderExport;
        private System.Windows.Forms.Panel pnlHeaderExport;

        #endregion

        /// <summary>
        /// Signatures for posting results from the worker thread to OnData and OnSetCount with
        /// BeginInvoke.
        /// </summary>
        private delegate void OnDataDelegate(System.Data.DataTable data);
        private delegate void OnSetCountDelegate(int count);
    }
}
