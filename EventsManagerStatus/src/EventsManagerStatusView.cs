/*
 * Hosts a monitoring page that combines queried database statistics, live updates pushed by a
 * monitor data provider, and periodic polls of status panels, and routes all of it to named
 * monitor panels grouped under three switchable views. Aggregated per-machine, per-log totals come
 * from a SQL query run on a background worker. Live updates arrive through a .NET Remoting
 * callback object that the provider calls over a local TCP channel, and the StatusObserver
 * handlers buffer them in lists. A one-second timer hands each buffer to a worker that swaps it
 * for an empty list and forwards the old list as one batch. SendRequest handles requests addressed
 * to the page itself and passes every other request to the first panel with the recipient's name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

using System.Drawing;

using System.ServiceProcess;

using GarreNo;

using selmcrmi;
using selmcrmi.ComputersSettings;
using selmcrmi.DataAccess;
using selmcrmi.DbStructure;

using CalvaTro;

using monitorop;
using monitorop.MonitorData;

namespace EventsManagerStatus
{
    using Settings = selmcrmi.ResStrings;
    [PageAttribute()]
    public class EventsManagerStatusView : CalvaTro.UI.PageControl, IMonitorPanelsCreator
    {
        #region Members

        /// <summary>
        /// Supplies the computer names that backgroundWorkerGetComputersList loads off the UI
        /// thread and hands to the statistics view and the scanning panel.
        /// </summary>
        ComputersManager computersManager = new ComputersManager();        
        /// <summary>
        /// Totals every counter column of log_stats per MACHINE and LOG_NAME pair and reports the
        /// newest TIME_STAMP as LAST_ACTIVITY. GetMachineStatsList reads the result by ordinals 0
        /// to 9, so the order of this select list must match those reads. For example, SUM_CRITICAL
        /// is ordinal 3 and goes into CriticalSecMessages.
        /// </summary>
        private const string query = @"SELECT     MACHINE, LOG_NAME, " +
            "SUM(SCANNED_MESSAGES) AS COUNT_MESSAGES, " +
            "SUM(CRITICAL_SEC_MSGS) AS SUM_CRITICAL, " +
            "SUM(HIGH_SEC_MSGS)  AS SUM_HIGH, " +
            "SUM(MEDIUM_SEC_MSGS) AS SUM_MEDIUM, " +
            "SUM(LOW_SEC_MSGS) AS SUM_LOW, " +
            "SUM(UNCLASSIFIED_MSGS)  AS SUM_UNCLASSIFIED, " +
            "SUM(NOISE_MSGS) AS SUM_NOISE, " +
            "MAX(TIME_STAMP) AS LAST_ACTIVITY  FROM         log_stats  GROUP BY MACHINE, LOG_NAME ";
        /// <summary>
        /// Shared by the query in GetMachineStatsList and by the clear-messages and
        /// clear-statistics workers. OnRequest refreshes its connection when the database settings
        /// change.
        /// </summary>
        DatabaseModel.DatabaseGateway databaseGateway = new DatabaseModel.DatabaseGateway();

        /// <summary>
        /// Listening channel through which the provider calls back into the StatusObserver object.
        /// It stays null until the first registration attempt that finds the service running.
        /// </summary>
        TcpChannel tcpChannel;
        /// <summary>
        /// Local port for that channel and for the observer URL. The constructor replaces 7788 with
        /// the MonitorClientPort setting and keeps 7788 when that setting cannot be read or parsed.
        /// </summary>
        private int tcpPort = 7788;
        /// <summary>
        /// Set at the start of a registration attempt and cleared on failure or unregistration.
        /// serviceStateChanged checks it so that a running observer is not registered twice and an
        /// absent one is not unregistered.
        /// </summary>
        private bool observerRegistered;
        /// <summary>
        /// The address given to the provider at registration, which UnRegisterObserver sends back
        /// to it. It is reset to empty after unregistration.
        /// </summary>
        private string observerUrl = "";
        /// <summary>
        /// Remoting proxy to the provider. It is null whenever no observer is registered.
        /// </summary>
        monitorop.MonitorDataProvider mdProvider;

        /// <summary>
        /// Number of re-registration requests still allowed after failures. Each failed attempt
        /// uses one, and a successful registration resets the count to 5, so a run of failures
        /// causes at most five retries.
        /// </summary>
        int retry = 5;

        /// <summary>
        /// Running totals for each machine and log pair. GetMachineStatsList fills the list from
        /// the database, and each pushed MachineStats update then adds to it in place. Guarded by
        /// machineStatsLock.
        /// </summary>
        List<monitorop.MonitorData.MachineStats> machineStatsList = new List<monitorop.MonitorData.MachineStats>();
        /// <summary>
        /// Pushed statistics not yet forwarded to the panels. backgroundWorkerQueue replaces this
        /// list with a new one while holding machineStatsLock.
        /// </summary>
        List<monitorop.MonitorData.MachineStats> machineStatsQueue = new List<monitorop.MonitorData.MachineStats>();
        /// <summary>
        /// Guards machineStatsList and machineStatsQueue, which the observer callback, the database
        /// reload worker and the queue worker all touch from their own threads.
        /// </summary>
        private readonly object machineStatsLock = new object();
        /// <summary>
        /// This buffer and the three below collect pushed items between queue timer ticks. Each
        /// queue worker replaces its list with a new one and forwards the old list as one batch.
        /// </summary>
        List<monitorop.MonitorData.Message> messagesQueue = new List<monitorop.MonitorData.Message>();
        List<monitorop.MonitorData.SyslogMessagesInfo> syslogMessagesQueue = new List<monitorop.MonitorData.SyslogMessagesInfo>();
        List<monitorop.MonitorData.JobInfo> jobInfosQueue = new List<monitorop.MonitorData.JobInfo>();        
        List<monitorop.MonitorData.MaintenanceJobInfo> maintenanceJobsQueue = new List<monitorop.MonitorData.MaintenanceJobInfo>();
        
        /// <summary>
        /// Number of statistics panels that have not yet finished handling a computer change. It is
        /// set from the statistics view's control count when the computer changes, and each
        /// computerChangedFinished request lowers it by one.
        /// </summary>
        int statisticsPanels = 0;
        
        #region Known Views

        /// <summary>
        /// The three views are created in the Load handler, not in the constructor, so they are
        /// null until the page loads. SendRequest searches their panels in this order: general, job
        /// activity, statistics.
        /// </summary>
        Views.GeneralStatusView generalStatusView;
        Views.JobActivityStatusView jobActivityStatusView;
        Views.StatisticsStatusView statisticsStatusView;

        #endregion


        #endregion

        #region Constructors

        /// <summary>
        /// Builds the view toolbar with three buttons in the order general, job activity,
        /// statistics. The Load handler depends on the general button being item 0.
        /// UncheckToolbarButtons casts every toolbar item to ToolStripButton, so only buttons may
        /// be added here.
        /// </summary>
        public EventsManagerStatusView()
        {
            // Must run first, because the renderers and buttons set up below use controls that it
            // creates.
            InitializeComponent();

            this.contextMenuStrip.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
            this.toolStripViews.Renderer = new CalvaTro.UI.ToolStrips.SecondaryToolStripRendered();

            ToolStripButton btn = new ToolStripButton();
            btn.Text = Properties.Resources.general;
            btn.Font = new Font(btn.Font, FontStyle.Bold);
            btn.Image = Properties.Resources.mon;
            btn.Click += new EventHandler(btnGeneral_Click);
            this.toolStripViews.Items.Add(btn);

            btn = new ToolStripButton();
            btn.Text = Properties.Resources.jobActivity;
            btn.Font = new Font(btn.Font, FontStyle.Bold);
            btn.Image = Properties.Resources.mon;
            btn.Click += new EventHandler(btnJobActivity_Click);
            this.toolStripViews.Items.Add(btn);

            btn = new ToolStripButton();
            btn.Text = Properties.Resources.statistics;
            btn.Font = new Font(btn.Font, FontStyle.Bold);
            btn.Image = Properties.Resources.mon;
            btn.Click += new EventHandler(btnStatistics_Click);
            this.toolStripViews.Items.Add(btn);

            // Reads the callback port from the monitor module settings. Any failure, including a
            // missing or non-numeric value, is ignored and leaves the default port in place.
            try
            {
                Settings settings = new Settings();
                settings.SetModule("monitor");
                tcpPort = Int32.Parse(settings.GetString("MonitorClientPort"));
            }
            catch 
            { 
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds machineStatsList from the database while holding machineStatsLock. Pushed
        /// updates that arrive meanwhile wait for the lock and then add to the freshly loaded
        /// totals rather than to the old ones. The list is cleared first, so it stays empty when
        /// the database panel reports no connection.
        /// </summary>
        public void GetMachineStatsList()
        {
            try
            {               
                lock (this.machineStatsLock)
                {
                this.machineStatsList.Clear();
                // Asks the panel named DatabaseBackendMonitorPanel through SendRequest and casts
                // its reply to bool, so the query runs only when that panel answers true. A null
                // reply throws here, and the outer catch logs it.
                if ((bool)this.SendRequest(this.Name, "DatabaseBackendMonitorPanel", "isConnected", null))
                {
                    this.databaseGateway.CmdText = query;
                    System.Data.SqlClient.SqlDataReader dr = this.databaseGateway.GetData();
                    while (dr.Read())
                    {
                        try
                        {
                            // A NULL column leaves the matching MachineStats property at its
                            // default value. If reading a row throws, that row is logged and
                            // dropped, and reading continues with the next row.
                            monitorop.MonitorData.MachineStats machineStats = new monitorop.MonitorData.MachineStats();
                            if (!dr.IsDBNull(0))
                            {
                                machineStats.Machine = dr.GetString(0);                                
                            }

                            if (!dr.IsDBNull(1))
                            {
                                machineStats.LogName = dr.GetString(1);
                            }

                            if (!dr.IsDBNull(2))
                            {
                                machineStats.ScannedMessages= dr.GetInt32(2);
                            }

                            if (!dr.IsDBNull(3))
                            {
                                machineStats.CriticalSecMessages = dr.GetInt32(3);
                            }

                            if (!dr.IsDBNull(4))
                            {
                                machineStats.HighSecMessages = dr.GetInt32(4);
                            }

                            if (!dr.IsDBNull(5))
                            {
                                machineStats.MediumSecMessages = dr.GetInt32(5);
                            }

                            if (!dr.IsDBNull(6))
                            {
                                machineStats.LowSecMessages = dr.GetInt32(6);
                            }

                            if (!dr.IsDBNull(7))
                            {
                                machineStats.UnclassifiedMessages = dr.GetInt32(7);
                            }

                            if (!dr.IsDBNull(8))
                            {
                                machineStats.NoiseMessages = dr.GetInt32(8);
                            }

                            if (!dr.IsDBNull(9))
                            {
                                machineStats.TimeStamp = dr.GetDateTime(9);
                            }
                            
                            this.machineStatsList.Add(machineStats);
                        }
                        catch (Exception ex)
                        {
                            LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);   
                        }
                    }
                    // The reader and the connection are closed after the last row, while the lock
                    // is still held.
                    dr.Close();
                    this.databaseGateway.CloseConnection();
                }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Sends one request to every panel of a view and ignores the replies. The loop runs over a
        /// copy of PanelsList, so changes to the view's list during a request do not affect it. A
        /// panel that throws is logged, and the remaining panels still receive the request.
        /// </summary>
        public void SendRequestToPanelsFromView(Views.StatusView statusView, string method, params object[] list)
        {
            List<MonitorPanels.MonitorPanel> panels = new List<MonitorPanels.MonitorPanel>(statusView.PanelsList);

            for (int i = 0; i < panels.Count; i++)
            {
                try
                {
                    panels[i].OnRequest(this.Name, method, list);
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Exception: {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Delivers a request to the first panel of the view whose Name matches recipientId,
        /// ignoring case, and returns that panel's reply. requestSent tells the caller whether a
        /// panel matched, because a matched panel may itself return null. It is false, with a null
        /// result, when nothing matched or when an exception was thrown, including one thrown by
        /// the panel.
        /// </summary>
        public object SendRequestToView(Views.StatusView statusView, out bool requestSent, string senderId, string recipientId, string method, params object[] list)
        {
            try
            {
                List<MonitorPanels.MonitorPanel> panels = new List<MonitorPanels.MonitorPanel>(statusView.PanelsList);

                for (int i = 0; i < panels.Count; i++)
                {
                    if (panels[i] != null && String.Compare(panels[i].Name, recipientId, true) == 0)
                    {
                        requestSent = true;
                        return panels[i].OnRequest(senderId, method, list);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            requestSent = false;
            return null;
        }

        #region Public Methods

        /// <summary>
        /// Central dispatcher for requests. A null or empty recipientId means the request is for
        /// this page, and the method name, compared without regard to case, selects what happens;
        /// unknown methods are ignored. Any other recipient is looked up among the panels of the
        /// three views, and the reply of the first match is returned. Only getLogNames,
        /// getAllMachineStats and routed requests return a value, and an exception is logged and
        /// gives null.
        /// </summary>
        public object SendRequest(string senderId, string recipientId, string method, params object[] list)
        {
            try
            {
                if (String.IsNullOrEmpty(recipientId))
                {
                    #region Get Log names

                    if ((String.Compare(method, "getLogNames", true) == 0))
                    {
                        return GetLogNames();
                    }

                    #endregion

                    else if ((String.Compare(method, "getAllMachineStats", true) == 0))
                    {
                        // Returns the list field itself, so callers see the later updates that are
                        // made under machineStatsLock.
                        return machineStatsList;
                    }
                    else if (String.Compare(method, "registerObserver", true) == 0)
                    {
                        // Registration runs on backgroundWorkerRegisterObserver, and its
                        // completion handler then reloads data. A request that arrives while
                        // registration is running is dropped.
                        if (!this.backgroundWorkerRegisterObserver.IsBusy)
                        {
                            this.backgroundWorkerRegisterObserver.RunWorkerAsync();
                        }
                    }
                    #region clear messages and statistics
                    else if (String.Compare(method, "clearMessages", true) == 0)
                    {
                        // When the database panel reports no connection, an error box is shown.
                        // Otherwise the main panel is disabled, a wait cursor and status text
                        // appear, and the clear worker starts; its completion handler undoes these
                        // changes. A second request while the worker runs is ignored.
                        if (!((bool)this.SendRequest(this.Name, "DatabaseBackendMonitorPanel", "isConnected", null)))
                        {
                            CommonUtils.MsgBox.Show(this, Properties.Resources.clearingMessagesFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (!this.backgroundWorkerClearMessages.IsBusy)
                        {
                            this.UseWaitCursor = true;
                            this.panelMain.Enabled = false;
                            this.Framework.SetStatusBar(Properties.Resources.clearingMessages, 0, true);
                            this.backgroundWorkerClearMessages.RunWorkerAsync();
                        }                        
                    }
                    else if (String.Compare(method, "clearStatistics", true) == 0)
                    {
                        // list[0] is a machine name, or null or empty to mean all machines. It
                        // selects the wording of the error box and the status text and is passed
                        // to the worker as its argument.
                        if (!((bool)this.SendRequest(this.Name, "DatabaseBackendMonitorPanel", "isConnected", null)))
                        {
                            if (String.IsNullOrEmpty((string)list[0]))
                            {
                                CommonUtils.MsgBox.Show(this, Properties.Resources.clearingAllStatisticsFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                CommonUtils.MsgBox.Show(this, String.Format(Properties.Resources.clearingAllStatisticsMachineFailed, (string)list[0]), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else if (!this.backgroundWorkerClearStatistics.IsBusy)
                        {
                            this.UseWaitCursor = true;
                            this.panelMain.Enabled = false;
                            if (String.IsNullOrEmpty((string)list[0]))
                            {
                                this.Framework.SetStatusBar(Properties.Resources.clearAllStatistics, 0, true);
                            }
                            else
                            {
                                this.Framework.SetStatusBar(String.Format(Properties.Resources.clearAllStatisticsMachine, (string)list[0]), 0, true);
                            }
                            this.backgroundWorkerClearStatistics.RunWorkerAsync(list[0]);
                        }
                    }
                    #endregion
                    else if (String.Compare(method, "dbConnectionStateChanged", true) == 0)
                    {
                        // list[0] holds the new connection state as a bool. On connect the
                        // database poll switches to 60 seconds and data is reloaded; on loss the
                        // poll switches to 30 seconds.
                        LANDETROLog.LogInfo("Connection state changed {0}", list[0]);
                        if ((bool)list[0])
                        {
                            this.DatabaseConnectionEstablished();
                        }
                        else
                        {
                            this.DatabaseConnectionLost();                            
                        }
                    }
                    else if (String.Compare(method, "serviceStateChanged", true) == 0)
                    {
                        // list[0] true means the service is up, and registration starts unless an
                        // observer is already registered or a registration is running. false drops
                        // a registered observer and asks both job panels to reload, since pushed
                        // job info no longer arrives. In the false case data is reloaded whether
                        // or not an observer was registered.
                        if ((bool)list[0])
                        {
                            if (!this.observerRegistered && !this.backgroundWorkerRegisterObserver.IsBusy)
                            {
                                this.backgroundWorkerRegisterObserver.RunWorkerAsync();
                            }
                        }
                        else
                        {
                            if (this.observerRegistered)
                            {
                                this.UnRegisterObserver();
                                this.SendRequest(this.Name, "ActiveJobsMonitorPanel", "refreshData");
                                this.SendRequest(this.Name, "QueuedJobsMonitorPanel", "refreshData");
                            }
                            this.RefreshData("");
                        }
                    }
                    else if (String.Compare(method, "computerChangedFinished", true) == 0)
                    {
                        // Each statistics panel sends this request once it has handled
                        // machineChanged. When the count reaches zero, the computer combo is
                        // enabled and focused again. For example, with three controls in the
                        // statistics view, the third reply takes the count from 1 to 0. The <=
                        // test also covers extra replies that push the count below zero.
                        this.statisticsPanels--;
                        if (this.statisticsPanels <= 0)
                        {
                            this.statisticsStatusView.ComputersCombo.Enabled = true;
                            this.statisticsStatusView.ComputersCombo.Focus();
                        }
                    }
                    else if (String.Compare(method, "openSyslogServerOptions", true) == 0)
                    {
                        // Passed to the framework, addressed to idConfigSyslog, rather than to one
                        // of this page's panels.
                        this.Framework.SendRequest(this.Name, "idConfigSyslog", "select", true, "properties");
                    }
                }
                else
                {
                    // Views are tried one after another until a panel matches. returnValue holds
                    // the reply from the view that matched, or null when none did.
                    bool requestSent;
                    object returnValue;

                    returnValue = this.SendRequestToView(this.generalStatusView, out requestSent, senderId, recipientId, method, list);
                    if (!requestSent)
                    {
                        returnValue = this.SendRequestToView(this.jobActivityStatusView, out requestSent, senderId, recipientId, method, list);
                        if (!requestSent)
                        {
                            returnValue = this.SendRequestToView(this.statisticsStatusView, out requestSent, senderId, recipientId, method, list);
                        }
                    }
                    return returnValue;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Makes the toolbar buttons behave as a radio group: every other button is unchecked and
        /// the given one is checked.
        /// </summary>
        private void UncheckToolbarButtons(ToolStripButton checkedButton)
        {
            for (int i = 0; i < this.toolStripViews.Items.Count; i++)
            {
                ToolStripButton current = (ToolStripButton)this.toolStripViews.Items[i];
                if (current != checkedButton)
                {
                    current.Checked = false;
                }
            }
            checkedButton.Checked = true;
        }

        /// <summary>
        /// Starts two independent reloads, one for the computer list and one for the aggregated
        /// machine statistics. Callers pass an empty string or refreshConnection as the first
        /// argument, and the stats worker carries it to its completion handler, which forwards it
        /// to the panels. A reload that is already running is not restarted, so the request is
        /// dropped rather than queued.
        /// </summary>
        private void RefreshData(params object[] list)
        {
            try
            {
                if (!this.backgroundWorkerGetComputersList.IsBusy)
                {
                    this.backgroundWorkerGetComputersList.RunWorkerAsync();
                }

                if (!this.backgroundWorkerGetMachineStats.IsBusy)
                {
                    this.backgroundWorkerGetMachineStats.RunWorkerAsync(list);
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }            
        }

        /// <summary>
        /// Sends cancelWorker to every panel of the three views. OnClose calls this as its last
        /// step.
        /// </summary>
        private void CancelWorkers()
        {
            this.SendRequestToPanelsFromView(this.generalStatusView, "cancelWorker");
            this.SendRequestToPanelsFromView(this.jobActivityStatusView, "cancelWorker");
            this.SendRequestToPanelsFromView(this.statisticsStatusView, "cancelWorker");
        }

        /// <summary>
        /// Maps each LogTableInfo entry to its LogName, keeping the order of the entries. Every
        /// entry must be a LogTableInfo.
        /// </summary>
        private List<string> GetLogsList(System.Collections.ArrayList logs)
        {
            List<string> logNames = new List<string>();

            for (int i = 0; i < logs.Count; i++)
            {
                logNames.Add((logs[i] as selmcrmi.DbStructure.LogTableInfo).LogName);
            }
            return logNames;
        }
        /// <summary>
        /// Returns an object array of three string lists, in this fixed order: event logs, virtual
        /// text logs, syslogs. It returns null if reading the table information throws.
        /// </summary>
        private Object GetLogNames()
        {
            try
            {
                selmcrmi.DbStructure.DbStructureInfo dbInfo = new selmcrmi.DbStructure.DbStructureInfo();
                System.Collections.ArrayList temp;
                temp = dbInfo.GetLogTablesInfo(selmcrmi.DbStructure.LogType.EVENT_LOG);
                List<string> eventLogs = GetLogsList(temp);   
                temp = dbInfo.GetLogTablesInfo(selmcrmi.DbStructure.LogType.VIRTUAL_TEXT_LOG);
                List<string> textlogs = GetLogsList(temp);
                temp = dbInfo.GetLogTablesInfo(selmcrmi.DbStructure.LogType.SYSLOG);
                List<string> syslogs = GetLogsList(temp);
                
                return new object[] { eventLogs, textlogs, syslogs };                
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
                return null;
            }            
        }
        /// <summary>
        /// Runs on backgroundWorkerRegisterObserver. It does its work only when
        /// ServiceStatusMonitorPanel reports the service running; a null reply to isServiceRunning
        /// counts as not running, and then nothing happens. The work is to prepare the local
        /// channel, build a proxy to the provider, publish the observer object, register the
        /// observer URL with the provider and attach the StatusObserver handlers.
        /// </summary>
        private void RegisterObserver()
        {
            try
            {
                object result = this.SendRequest(this.Name, "ServiceStatusMonitorPanel", "isServiceRunning", null);
                bool machineStatsServiceRunning = result != null ? (bool)result : false;
                if(machineStatsServiceRunning)
                {
                    // Set before the remote calls. Both failure paths below set it back to false.
                    this.observerRegistered = true;
                    LANDETROLog.LogInfo("Registering observer...");                
                    //Monitor data from events manager machine stats service
                    if (this.tcpChannel != null)
                    {
                        // After a service stop the existing channel is reused: its listening is
                        // stopped and restarted instead of creating and registering a second
                        // channel.
                        this.tcpChannel.StopListening(null);
                        this.tcpChannel.StartListening(null);
                    }
                    else
                    {
                        // On first use the channel listens on tcpPort, and rejectRemoteRequests
                        // limits incoming calls to the local machine. The channel is registered
                        // with security turned off.
                        System.Collections.IDictionary channelProperties = new System.Collections.Hashtable();
                        channelProperties["port"] = this.tcpPort;
                        channelProperties["rejectRemoteRequests"] = true;
                        this.tcpChannel = new TcpChannel(channelProperties, null, null);
                        ChannelServices.RegisterChannel(this.tcpChannel, false);
                    }
                    string monitorDataProviderUri = string.Format(@"tcp://localhost:{1}/{0}", MonitorDataManager.MONITOR_DATA_PROVIDER_URI, MonitorDataManager.MONITOR_DATA_PROVIDER_PORT);
                    // Activator.GetObject builds a client proxy for the provider's well-known
                    // object at that URL.
                    this.mdProvider = (MonitorDataProvider)Activator.GetObject(typeof(MonitorDataProvider), monitorDataProviderUri);
                    // Publishes StatusObserver as a singleton named Observer on the registered
                    // channel. The observerUrl built below points to this object.
                    System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownServiceType(
                        typeof(Observer.StatusObserver), "Observer", WellKnownObjectMode.Singleton);

                    if (this.mdProvider != null)
                    {
                        this.observerUrl = string.Format(@"tcp://localhost:{0}/Observer", this.tcpPort);
                        LANDETROLog.LogInfo("MonitorDataProvider.RegisterObserver started.");
                        this.mdProvider.RegisterObserver(this.observerUrl);
                        LANDETROLog.LogInfo("MonitorDataProvider.RegisterObserver ended.");
                    }
                    else
                    {
                        // With a null proxy the attempt is abandoned. While retries remain, a new
                        // registerObserver request goes to ServiceStatusMonitorPanel and one retry
                        // is used.
                        LANDETROLog.LogError("An null pointer exception occured while registering the observer.");                        
                        this.observerRegistered = false;
                        if (this.retry > 0)
                        {
                            this.SendRequest(this.Name, "ServiceStatusMonitorPanel", "registerObserver");
                            this.retry--;
                        }
                        return;
                    }

                    // StatusObserver exposes static events. Removing each handler before adding it
                    // keeps a single subscription per handler when registration runs again, and
                    // removing a handler that is not attached does nothing.
                    Observer.StatusObserver.OnJobInfoReceived -= new Observer.StatusObserver.JobInfoReceived(StatusObserver_OnJobInfoReceived);
                    Observer.StatusObserver.OnMachineStatsReceive -= new Observer.StatusObserver.MachineStatsReceived(StatusObserver_OnMachineStatsReceive);
                    Observer.StatusObserver.OnMessageReceived -= new Observer.StatusObserver.MessageReceived(StatusObserver_OnMessageReceived);
                    Observer.StatusObserver.OnSyslogMessagesInfoReceived -= new Observer.StatusObserver.SyslogMessagesInfoReceived(StatusObserver_OnSyslogMessagesInfoReceived);
                    Observer.StatusObserver.OnMaintenanceJobInfoReceived -= new Observer.StatusObserver.MaintenanceJobInfoReceived(StatusObserver_OnMaintenanceJobInfoReceived);
                    Observer.StatusObserver.OnResetMonitorDataReceived -= new Observer.StatusObserver.ResetMonitorDataReceived(StatusObserver_OnResetMonitorDataReceived);
                    Observer.StatusObserver.OnStopMonitorReceived -= new Observer.StatusObserver.StopMonitorReceived(StatusObserver_OnStopMonitorReceived);

                    Observer.StatusObserver.OnJobInfoReceived += new Observer.StatusObserver.JobInfoReceived(StatusObserver_OnJobInfoReceived);
                    Observer.StatusObserver.OnMachineStatsReceive += new Observer.StatusObserver.MachineStatsReceived(StatusObserver_OnMachineStatsReceive);
                    Observer.StatusObserver.OnMessageReceived += new Observer.StatusObserver.MessageReceived(StatusObserver_OnMessageReceived);
                    Observer.StatusObserver.OnSyslogMessagesInfoReceived += new Observer.StatusObserver.SyslogMessagesInfoReceived(StatusObserver_OnSyslogMessagesInfoReceived);
                    Observer.StatusObserver.OnMaintenanceJobInfoReceived += new Observer.StatusObserver.MaintenanceJobInfoReceived(StatusObserver_OnMaintenanceJobInfoReceived);
                    Observer.StatusObserver.OnResetMonitorDataReceived += new Observer.StatusObserver.ResetMonitorDataReceived(StatusObserver_OnResetMonitorDataReceived);
                    Observer.StatusObserver.OnStopMonitorReceived += new Observer.StatusObserver.StopMonitorReceived(StatusObserver_OnStopMonitorReceived);

                    LANDETROLog.LogInfo("Observer registration completed successfully.");
                    // A success restores the full retry budget for the next run of failures.
                    this.retry = 5;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by a remote call, is handled the same way as
                // the null-proxy case.
                LANDETROLog.LogError("Exception: {0}", ex.Message);                                                
                this.observerRegistered = false;
                if (this.retry > 0)
                {
                    this.SendRequest(this.Name, "ServiceStatusMonitorPanel", "registerObserver");
                    this.retry--;
                }
            }
        }

        /// <summary>
        /// Tears down the registration in a fixed order. It clears the flag, tells the provider to
        /// drop observerUrl, forgets the proxy and the URL, and detaches every StatusObserver
        /// handler. A failure of the remote call only logs a warning, so the local teardown still
        /// happens. The channel stays registered.
        /// </summary>
        private void UnRegisterObserver()
        {
            try
            {                
                LANDETROLog.LogInfo("Unregistering observer...");
                this.observerRegistered = false;
                if (this.mdProvider != null)
                {
                    try
                    {
                        this.mdProvider.UnregisterObserver(this.observerUrl);
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogWarning(ex.Message);
                    }
                }
                this.mdProvider = null;
                this.observerUrl = "";
                Observer.StatusObserver.OnJobInfoReceived -= new Observer.StatusObserver.JobInfoReceived(StatusObserver_OnJobInfoReceived);
                Observer.StatusObserver.OnMachineStatsReceive -= new Observer.StatusObserver.MachineStatsReceived(StatusObserver_OnMachineStatsReceive);
                Observer.StatusObserver.OnMessageReceived -= new Observer.StatusObserver.MessageReceived(StatusObserver_OnMessageReceived);
                Observer.StatusObserver.OnSyslogMessagesInfoReceived -= new Observer.StatusObserver.SyslogMessagesInfoReceived(StatusObserver_OnSyslogMessagesInfoReceived);
                Observer.StatusObserver.OnMaintenanceJobInfoReceived -= new Observer.StatusObserver.MaintenanceJobInfoReceived(StatusObserver_OnMaintenanceJobInfoReceived);
                Observer.StatusObserver.OnResetMonitorDataReceived -= new Observer.StatusObserver.ResetMonitorDataReceived(StatusObserver_OnResetMonitorDataReceived);
                Observer.StatusObserver.OnStopMonitorReceived -= new Observer.StatusObserver.StopMonitorReceived(StatusObserver_OnStopMonitorReceived);
                LANDETROLog.LogInfo("Observer unregistration completed succesfully.");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        private void DatabaseConnectionEstablished()
        {
            // Stopping and restarting the timer makes the new interval count from now. While
            // connected, the database panel is polled every 60 seconds, and data is reloaded once
            // right away.
            this.timerDatabase.Stop();
            this.timerDatabase.Interval = 60 * 1000;
            this.timerDatabase.Start();

            this.RefreshData("");
        }

        private void DatabaseConnectionLost()
        {
            // While disconnected, the poll runs every 30 seconds, the same interval set in
            // InitializeComponent.
            this.timerDatabase.Stop();
            this.timerDatabase.Interval = 30 * 1000;
            this.timerDatabase.Start();
        }

        /// <summary>
        /// Get index for machine stats instance inside the list.
        /// </summary>
        /// <param name="stats"></param>
        /// <returns></returns>
        private int MachineStatsIndex(monitorop.MonitorData.MachineStats stats)
        {
            //only searches already downloaded statistics
            try
            {
                // Linear search that compares Machine and LogName without regard to case, so
                // srv1/Security and SRV1/security are the same entry. Returns -1 when nothing
                // matches. The caller holds machineStatsLock.
                for (int i = 0; i < machineStatsList.Count; i++)
                {                    
                    if (String.Compare(stats.Machine, machineStatsList[i].Machine, true) == 0 &&
                        String.Compare(stats.LogName, machineStatsList[i].LogName, true) == 0)
                    {
                        return i;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            return -1;
        }
        /// <summary>
        /// Update machine stats object
        /// </summary>
        /// <param name="statsToUpdate"></param>
        /// <param name="stats"></param>
        /// <returns></returns>
        private monitorop.MonitorData.MachineStats UpdateMachineStats(monitorop.MonitorData.MachineStats statsToUpdate, monitorop.MonitorData.MachineStats stats)
        {
            // Adds every counter of stats to statsToUpdate and keeps the later value of each date.
            // For example, 3 critical messages plus an update with 2 gives 5, and TimeStamp
            // becomes the newer of the two. statsToUpdate is changed in place and also returned.
            statsToUpdate.CriticalSecMessages += stats.CriticalSecMessages;
            statsToUpdate.HighSecMessages += stats.HighSecMessages;
            statsToUpdate.MediumSecMessages += stats.MediumSecMessages;
            statsToUpdate.LowSecMessages += stats.LowSecMessages;
            statsToUpdate.UnclassifiedMessages += stats.UnclassifiedMessages;
            statsToUpdate.NoiseMessages += stats.NoiseMessages;
            statsToUpdate.ScannedMessages += stats.ScannedMessages;
            statsToUpdate.LastScanDate = (stats.LastScanDate > statsToUpdate.LastScanDate) ? stats.LastScanDate : statsToUpdate.LastScanDate;
            statsToUpdate.TimeStamp = (stats.TimeStamp > statsToUpdate.TimeStamp) ? stats.TimeStamp : statsToUpdate.TimeStamp;

            return statsToUpdate;
        }
        /// <summary>
        /// Get computers list.
        /// </summary>
        /// <returns></returns>
        private List<string> GetComputersList()
        {
            return computersManager.GetComputerNames();
        }

        #endregion

        #region StatusObserver handlers

        /// <summary>
        /// Runs through the StatusObserver event when the provider pushes statistics. Under
        /// machineStatsLock the update is queued for the panels and added to the running totals.
        /// machineStatsList therefore holds the database totals plus every push received since the
        /// last reload.
        /// </summary>
        private void StatusObserver_OnMachineStatsReceive(MachineStats stats)
        {            
            lock (this.machineStatsLock)
            {
            this.machineStatsQueue.Add(stats);
            //update machine stats document list
            int index = MachineStatsIndex(stats);

            // The first update for a machine and log pair is stored as a copy, apart from the queued
            // one; later updates add to it.
            if (index == -1)
            {
                MachineStats first = new MachineStats();
                first.Machine = stats.Machine;
                first.LogName = stats.LogName;
                this.machineStatsList.Add(UpdateMachineStats(first, stats));
                return;
            }
            // For a known machine and log pair, the counts add onto the stored entry.
            this.machineStatsList[index] = UpdateMachineStats(this.machineStatsList[index], stats);
            }
        }
        
        /// <summary>
        /// This handler and the next three only append to their buffers. The workers started by the
        /// queue timer forward the contents.
        /// </summary>
        private void StatusObserver_OnMessageReceived(monitorop.MonitorData.Message message)
        {
            this.messagesQueue.Add(message);            
        }

        private void StatusObserver_OnSyslogMessagesInfoReceived(SyslogMessagesInfo syslogMessagesInfo)
        {
            this.syslogMessagesQueue.Add(syslogMessagesInfo);
        }

        private void StatusObserver_OnJobInfoReceived(JobInfo jobInfo)
        {            
            this.jobInfosQueue.Add(jobInfo);
        }

        private void StatusObserver_OnMaintenanceJobInfoReceived(MaintenanceJobInfo jobInfo)
        {
            this.maintenanceJobsQueue.Add(jobInfo);
        }

        private void StatusObserver_OnResetMonitorDataReceived(string machine)
        {
        }

        /// <summary>
        /// When the provider announces that it is stopping, the local registration is dropped. A
        /// registerObserver request then goes to ServiceStatusMonitorPanel, and the three job
        /// panels are asked to reload.
        /// </summary>
        private void StatusObserver_OnStopMonitorReceived()
        {
            this.UnRegisterObserver();

            this.SendRequest(this.Name, "ServiceStatusMonitorPanel", "registerObserver");
            
            this.SendRequest(this.Name, "ActiveJobsMonitorPanel", "refreshData");
            this.SendRequest(this.Name, "QueuedJobsMonitorPanel", "refreshData");
            this.SendRequest(this.Name, "MaintenanceJobsMonitorPanel", "refreshData");
        }
        
        #endregion

        #region Control events

        /// <summary>
        /// The views must exist before the general button handler docks one of them, and before the
        /// timers start sending requests that are routed to their panels. The three refreshData
        /// requests give the status panels their first values without waiting for the first timer
        /// ticks.
        /// </summary>
        private void EventsManagerStatusView_Load(object sender, EventArgs e)
        {
            this.generalStatusView = new Views.GeneralStatusView(this);
            this.jobActivityStatusView = new Views.JobActivityStatusView(this);
            this.statisticsStatusView = new Views.StatisticsStatusView(this);
            this.statisticsStatusView.OnComputerChanged += new Views.StatisticsStatusView.ComputerChanged(statisticsStatusView_OnComputerChanged);            

            this.btnGeneral_Click(this.toolStripViews.Items[0], e);
            this.timer.Start();
            this.timerDatabase.Start();
            this.timerQueue.Start();

            this.SendRequest(this.Name, "ServiceStatusMonitorPanel", "refreshData");
            this.SendRequest(this.Name, "SyslogServerStatusMonitorPanel", "refreshData");
            this.SendRequest(this.Name, "DatabaseBackendMonitorPanel", "refreshData");
        }

        /// <summary>
        /// Clicking the button that is already checked does nothing. Otherwise the main panel is
        /// emptied and the general view is docked into it with the shared context menu. The other
        /// two button handlers work the same way for their views.
        /// </summary>
        private void btnGeneral_Click(object sender, EventArgs e)
        {
            ToolStripButton btn = (ToolStripButton)sender;
            if (!btn.Checked)
            {
                this.UncheckToolbarButtons(btn);
                this.panelMain.Controls.Clear();
                this.generalStatusView.Parent = this.panelMain;
                this.generalStatusView.Dock = DockStyle.Fill;
                this.generalStatusView.ContextMenuStrip = this.contextMenuStrip;
                this.generalStatusView.Focus();
            }
        }

        private void btnJobActivity_Click(object sender, EventArgs e)
        {
            ToolStripButton btn = (ToolStripButton)sender;
            if (!btn.Checked)
            {
                this.UncheckToolbarButtons(btn);
                this.panelMain.Controls.Clear();
                this.jobActivityStatusView.Parent = this.panelMain;
                this.jobActivityStatusView.Dock = DockStyle.Fill;
                this.jobActivityStatusView.ContextMenuStrip = this.contextMenuStrip;
                this.jobActivityStatusView.Focus();
            }            
        }

        private void btnStatistics_Click(object sender, EventArgs e)
        {
            ToolStripButton btn = (ToolStripButton)sender;
            if (!btn.Checked)
            {
                this.UncheckToolbarButtons(btn);
                this.panelMain.Controls.Clear();
                this.statisticsStatusView.Parent = this.panelMain;
                this.statisticsStatusView.Dock = DockStyle.Fill;
                this.statisticsStatusView.ContextMenuStrip = this.contextMenuStrip;
                this.statisticsStatusView.Focus();
            }
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void backgroundWorkerRegisterObserver_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.RegisterObserver();           
        }

        /// <summary>
        /// Data is reloaded once registration finishes, whether it succeeded or not.
        /// </summary>
        private void backgroundWorkerRegisterObserver_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.RefreshData("");
        }

        /// <summary>
        /// Sets the countdown to the number of controls in the statistics view and then sends
        /// machineChanged to its panels. Their computerChangedFinished replies count it down.
        /// </summary>
        private void statisticsStatusView_OnComputerChanged(string computerName)
        {
            this.statisticsPanels = this.statisticsStatusView.Controls.Count;            
            this.SendRequestToPanelsFromView(this.statisticsStatusView, "machineChanged", computerName);
        }
        #endregion

        /// <summary>
        /// Every 5 seconds the service and syslog server panels refresh their state.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            this.SendRequest(this.Name, "ServiceStatusMonitorPanel", "refreshData");
            this.SendRequest(this.Name, "SyslogServerStatusMonitorPanel", "refreshData");
        }

        /// <summary>
        /// Polls the database panel every 30 or 60 seconds, depending on the last reported
        /// connection state.
        /// </summary>
        private void timerDatabase_Tick(object sender, EventArgs e)
        {
            this.SendRequest(this.Name, "DatabaseBackendMonitorPanel", "refreshData");
        }

        /// <summary>
        /// Polls the framework's licHasSyslog shared object. The timer disables itself on each tick
        /// and is re-enabled only while the object is still null, so the two syslog panels receive
        /// the value once. No interval is set in InitializeComponent, so the timer ticks at the
        /// WinForms Timer default of 100 milliseconds.
        /// </summary>
        private void timerHasSyslogLicence_Tick(object sender, EventArgs e)
        {
            try
            {
                this.timerHasSyslogLicence.Enabled = false;
                object returnValue = this.Framework.GetSharedObject("licHasSyslog");
                if (returnValue!=null)
                {
                    this.SendRequest(this.Name, "SyslogMessageHistoryMonitorPanel", "hasSyslogLicence", returnValue);
                    this.SendRequest(this.Name, "SyslogServerStatusMonitorPanel", "hasSyslogLicence", returnValue);
                }
                else
                {
                    this.timerHasSyslogLicence.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Runs the delete on the worker thread. A failure is only logged, and the completion
        /// handler still restores the UI.
        /// </summary>
        private void backgroundWorkerClearMessages_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                this.databaseGateway.ClearMessages();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Runs on the UI thread. It re-enables the main panel, clears the status bar and asks the
        /// operational history panel to reload.
        /// </summary>
        private void backgroundWorkerClearMessages_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.UseWaitCursor = false;
                this.panelMain.Enabled = true;
                this.Framework.SetStatusBar("", -1, false);
                this.SendRequest(this.Name, "OperationalHistoryMonitorPanel", "refreshData");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// A null argument is passed to ClearStatistics as an empty machine name.
        /// </summary>
        private void backgroundWorkerClearStatistics_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                string machine = "";
                if (e.Argument != null)
                {
                    machine = (string)e.Argument;
                }
                this.databaseGateway.ClearStatistics(machine);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// After clearing, statistics are reloaded so that the panels show the totals now stored in
        /// the database.
        /// </summary>
        private void backgroundWorkerClearStatistics_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.UseWaitCursor = false;
                this.panelMain.Enabled = true;
                this.Framework.SetStatusBar("", -1, false);

                this.RefreshData("");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// e.Result stays null when the lookup throws.
        /// </summary>
        private void backgroundWorkerGetComputersList_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                List<string> computers = GetComputersList();
                e.Result = computers;

            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// A null result from a failed lookup is passed unchanged to the statistics view and the
        /// scanning panel.
        /// </summary>
        private void backgroundWorkerGetComputersList_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                List<string> computers = (List<string>)e.Result; 
                
                this.statisticsStatusView.Computers = computers;
                this.SendRequest(this.Name, "ScanningDetailedStatusMonitorPanel", "refreshComputerList", computers);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Sends pushed statistics to seven panels as one batch. The list is taken and replaced
        /// under machineStatsLock, so an update that arrives meanwhile goes into the new list and
        /// is sent on a later tick. All seven panels receive the same list instance.
        /// </summary>
        private void backgroundWorkerQueue_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (this.machineStatsQueue.Count > 0)
                {
                    List<MachineStats> machineStatsQueueList;
                    lock (this.machineStatsLock)
                    {
                        machineStatsQueueList = this.machineStatsQueue;
                        this.machineStatsQueue = new List<MachineStats>();
                    }

                    this.SendRequest(this.Name, "ScanningDetailedStatusMonitorPanel", "machineStatsReceived", machineStatsQueueList);
                    this.SendRequest(this.Name, "EventsCountByClassificationMonitorPanel", "machineStatsReceived", machineStatsQueueList);
                    this.SendRequest(this.Name, "EventsCountByLogType", "machineStatsReceived", machineStatsQueueList);
                    this.SendRequest(this.Name, "WinEvtCountByEvtLog", "machineStatsReceived", machineStatsQueueList);
                    this.SendRequest(this.Name, "GlobalEventCountMonitorPanel", "machineStatsReceived", machineStatsQueueList);
                    this.SendRequest(this.Name, "TodayEventsCountMonitorPanel", "machineStatsReceived", machineStatsQueueList);
                    this.SendRequest(this.Name, "GlobalEventsCountClasiffMonitorPanel", "machineStatsReceived", machineStatsQueueList);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// The other queue workers use the same swap: the current list becomes the batch and a new
        /// empty list takes its place. Nothing is sent while a list is empty.
        /// </summary>
        private void backgroundWorkerMessagesQueue_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (this.messagesQueue.Count > 0)
                {
                    List<monitorop.MonitorData.Message> messages = this.messagesQueue;
                    this.messagesQueue = new List<monitorop.MonitorData.Message>();

                    this.SendRequest(this.Name, "OperationalHistoryMonitorPanel", "messageReceived", messages);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }

        }

        private void backgroundWorkerSyslogMessagesQueue_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (this.syslogMessagesQueue.Count > 0)
                {
                    List<SyslogMessagesInfo> syslogMessages = this.syslogMessagesQueue;
                    this.syslogMessagesQueue = new List<SyslogMessagesInfo>();

                    this.SendRequest(this.Name, "SyslogMessageHistoryMonitorPanel", "syslogMessageReceived", syslogMessages);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        private void backgroundWorkerJobInfosQueue_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (this.jobInfosQueue.Count > 0)
                {
                    List<JobInfo> jobInfos = this.jobInfosQueue;
                    this.jobInfosQueue = new List<JobInfo>();

                    // Both job panels receive the same batch instance.
                    this.SendRequest(this.Name, "ActiveJobsMonitorPanel", "jobInfoReceived", jobInfos);
                    this.SendRequest(this.Name, "QueuedJobsMonitorPanel", "jobInfoReceived", jobInfos);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        private void backgroundWorkerMaintenanceJobsQueue_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (this.maintenanceJobsQueue.Count > 0)
                {
                    List<MaintenanceJobInfo> maintenanceJobInfos = this.maintenanceJobsQueue;
                    this.maintenanceJobsQueue = new List<MaintenanceJobInfo>();

                    this.SendRequest(this.Name, "MaintenanceJobsMonitorPanel", "maintenanceJobInfoReceived", maintenanceJobInfos);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Runs the database reload on the worker thread and passes the RefreshData arguments
        /// unchanged to the completion handler through e.Result.
        /// </summary>
        private void backgroundWorkerGetMachineStats_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.GetMachineStatsList();
            e.Result = e.Argument;
        }

        /// <summary>
        /// listPar[0] is the first RefreshData argument, either an empty string or
        /// refreshConnection. The scanning panel and the statistics view's panels also receive the
        /// live machineStatsList. The two global count panels receive the whole argument array, and
        /// the job activity panels receive only the first element.
        /// </summary>
        private void backgroundWorkerGetMachineStats_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            object[] listPar = e.Result != null ? (object[])e.Result : null;
            this.SendRequest(this.Name, "ScanningDetailedStatusMonitorPanel", "refreshData", listPar[0], this.machineStatsList);
            this.SendRequest(this.Name, "GlobalEventCountMonitorPanel", "refreshData", listPar);
            this.SendRequest(this.Name, "GlobalEventsCountClasiffMonitorPanel", "refreshData", listPar);            
            this.SendRequestToPanelsFromView(this.jobActivityStatusView, "refreshData", listPar[0]);
            this.SendRequestToPanelsFromView(this.statisticsStatusView, "refreshData", listPar[0], this.machineStatsList);
        }


        /// <summary>
        /// Runs once a second and starts each of the five queue workers that is idle. A busy worker
        /// is skipped, and its buffer waits for a later tick.
        /// </summary>
        private void timerQueue_Tick(object sender, EventArgs e)
        {
            if (!this.backgroundWorkerQueue.IsBusy)
            {
                this.backgroundWorkerQueue.RunWorkerAsync();
            }

            if (!this.backgroundWorkerMessagesQueue.IsBusy)
            {
                this.backgroundWorkerMessagesQueue.RunWorkerAsync();
            }

            if (!this.backgroundWorkerSyslogMessagesQueue.IsBusy)
            {
                this.backgroundWorkerSyslogMessagesQueue.RunWorkerAsync();
            }

            if (!this.backgroundWorkerJobInfosQueue.IsBusy)
            {
                this.backgroundWorkerJobInfosQueue.RunWorkerAsync();
            }

            if (!this.backgroundWorkerMaintenanceJobsQueue.IsBusy)
            {
                this.backgroundWorkerMaintenanceJobsQueue.RunWorkerAsync();
            }
        }       

        #region IControlView Membres

        /// <summary>
        /// Runs when the page is selected. It clears the status bar, refreshes the service and
        /// syslog server state at once, and restarts the timers that OnLeave stopped. The licence
        /// timer is started here, not in the Load handler.
        /// </summary>
        public override void OnSelect()
        {
            try
            {
                Framework.SetStatusBar("", -1, false);

                this.SendRequest(this.Name, "ServiceStatusMonitorPanel", "refreshData");
                this.SendRequest(this.Name, "SyslogServerStatusMonitorPanel", "refreshData");
                this.timer.Start();
                this.timerDatabase.Start();
                this.timerQueue.Start();
                this.timerHasSyslogLicence.Start();
            }
            catch(Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Stops polling while the page is not shown. The observer stays registered, so pushed
        /// items keep collecting in the buffers until the page is selected again.
        /// </summary>
        public override void OnLeave()
        {
            try
            {
                this.timer.Stop();
                this.timerDatabase.Stop();
                this.timerQueue.Stop();                
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Shuts down in this order: stop the timers so that no new work starts, request
        /// cancellation of the running workers, drop the observer, release the channel, then tell
        /// every panel to cancel its own workers.
        /// </summary>
        public override void OnClose()
        {
            this.timer.Stop();
            this.timerDatabase.Stop();
            this.timerQueue.Stop();
            
            if (this.backgroundWorkerClearMessages.IsBusy)
            {
                this.backgroundWorkerClearMessages.CancelAsync();
            }
            if (this.backgroundWorkerClearStatistics.IsBusy)
            {
                this.backgroundWorkerClearStatistics.CancelAsync();
            }
            if (this.backgroundWorkerQueue.IsBusy)
            {
                this.backgroundWorkerQueue.CancelAsync();
            }
            if (this.backgroundWorkerMessagesQueue.IsBusy)
            {
                this.backgroundWorkerMessagesQueue.CancelAsync();
            }
            if (this.backgroundWorkerSyslogMessagesQueue.IsBusy)
            {
                this.backgroundWorkerSyslogMessagesQueue.CancelAsync();
            }
            if (this.backgroundWorkerJobInfosQueue.IsBusy)
            {
                this.backgroundWorkerJobInfosQueue.CancelAsync();
            }
            if (this.backgroundWorkerMaintenanceJobsQueue.IsBusy)
            {
                this.backgroundWorkerMaintenanceJobsQueue.CancelAsync();
            }
            this.UnRegisterObserver();
            // The listening channel is released only here: RegisterObserver reuses it after a
            // service stop, and UnRegisterObserver also runs on the channel's own thread.
            try
            {
                if (this.tcpChannel != null)
                {
                    ChannelServices.UnregisterChannel(this.tcpChannel);
                    this.tcpChannel = null;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            this.CancelWorkers();
        }
        
        /// <summary>
        /// Entry point for requests coming from outside the page. refreshConnection loads the new
        /// connection string and refreshes the gateway, then has the database panel and this page
        /// reload with the refreshConnection marker. refreshComputerList reloads only the computer
        /// list. Every request returns null.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            try
            {
                LANDETROLog.LogInfo("EventsStatusManager received '{0}' request.", method);
                if (String.Compare(method, "refreshConnection", true) == 0)
                {
                    LANDETROLog.LogInfo("Database configured {0}.", DatabaseModel.DatabaseGateway.IsDatabaseConfigured);
                    DatabaseModel.DatabaseGateway.GetNewConnectionString();
                    this.databaseGateway.RefreshConnection();
                    LANDETROLog.LogInfo("Database configured {0}.", DatabaseModel.DatabaseGateway.IsDatabaseConfigured);
                    this.SendRequest(this.Name, "DatabaseBackendMonitorPanel", "refreshData", "refreshConnection");
                    this.RefreshData("refreshConnection");
                }
                else if(String.Compare(method, "refreshComputerList", true) == 0)
                {
                    if (!this.backgroundWorkerGetComputersList.IsBusy)
                    {
                        this.backgroundWorkerGetComputersList.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }

            return null;
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStripViews;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private global::CalvaTro.UI.ActionsNavigationPanel actionsNavigationPanelCommonTaks;
        private global::CalvaTro.UI.NavigationPanel navigationPanel;
        private System.Windows.Forms.RadioButton radioButtonComputers;
        private System.Windows.Forms.RadioButton radioButtonStatistics;
        private System.Windows.Forms.RadioButton radioButtonJobActivity;
        private System.Windows.Forms.RadioButton radioButtonGeneralStatus;
        private global::CalvaTro.UI.ActionLinkLabel lblRefresh;
        /// <summary>
        /// The designer code wires these components and sets the timer intervals: timer 5000 ms,
        /// timerDatabase 30000 ms at start, timerQueue 1000 ms.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerRegisterObserver;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Timer timerDatabase;
        private System.ComponentModel.BackgroundWorker backgroundWorkerClearMessages;
        private System.ComponentModel.BackgroundWorker backgroundWorkerClearStatistics;
        private System.ComponentModel.BackgroundWorker backgroundWorkerGetComputersList;
        private System.Windows.Forms.Timer timerHasSyslogLicence;
        private System.ComponentModel.BackgroundWorker backgroundWorkerQueue;
        private System.Windows.Forms.Timer timerQueue;
        private System.ComponentModel.BackgroundWorker backgroundWorkerMessagesQueue;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSyslogMessagesQueue;
        private System.ComponentModel.BackgroundWorker backgroundWorkerJobInfosQueue;
        private System.ComponentModel.BackgroundWorker backgroundWorkerGetMachineStats;
        private System.ComponentModel.BackgroundWorker backgroundWorkerMaintenanceJobsQueue;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
		{
			// The container owns the designer-created timers and the context menu, so disposing it
			// also disposes them.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventsManagerStatusView));
            this.toolStripViews = new System.Windows.Forms.ToolStrip();
            this.panelMain = new System.Windows.Forms.Panel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionsNavigationPanelCommonTaks = new CalvaTro.UI.ActionsNavigationPanel();
            this.lblRefresh = new CalvaTro.UI.ActionLinkLabel();
            this.navigationPanel = new CalvaTro.UI.NavigationPanel();
            this.radioButtonComputers = new System.Windows.Forms.RadioButton();
            this.radioButtonStatistics = new System.Windows.Forms.RadioButton();
            this.radioButtonJobActivity = new System.Windows.Forms.RadioButton();
            this.radioButtonGeneralStatus = new System.Windows.Forms.RadioButton();
            this.backgroundWorkerRegisterObserver = new System.ComponentModel.BackgroundWorker();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.timerDatabase = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerClearMessages = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerClearStatistics = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerGetComputersList = new System.ComponentModel.BackgroundWorker();
            this.timerHasSyslogLicence = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerQueue = new System.ComponentModel.BackgroundWorker();
            this.timerQueue = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerMessagesQueue = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerSyslogMessagesQueue = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerJobInfosQueue = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerGetMachineStats = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerMaintenanceJobsQueue = new System.ComponentModel.BackgroundWorker();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.navigationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.actionsNavigationPanelCommonTaks);
            this.navigationControl.Controls.Add(this.navigationPanel);
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.TabStop = false;
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navigationPanel, 0);
            this.navigationControl.Controls.SetChildIndex(this.actionsNavigationPanelCommonTaks, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(this.panelMain);
            this.panelPageContent.Controls.Add(this.toolStripViews);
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
            // toolStripViews
            // 
            this.toolStripViews.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            resources.ApplyResources(this.toolStripViews, "toolStripViews");
            this.toolStripViews.Name = "toolStripViews";
            // 
            // panelMain
            // 
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // actionsNavigationPanelCommonTaks
            // 
            this.actionsNavigationPanelCommonTaks.ActionsList.Add(this.lblRefresh);
            this.actionsNavigationPanelCommonTaks.BackColor = System.Drawing.SystemColors.Window;
            this.actionsNavigationPanelCommonTaks.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.actionsNavigationPanelCommonTaks, "actionsNavigationPanelCommonTaks");
            this.actionsNavigationPanelCommonTaks.Name = "actionsNavigationPanelCommonTaks";
            this.actionsNavigationPanelCommonTaks.Title = "Common Tasks:";
            // 
            // lblRefresh
            // 
            resources.ApplyResources(this.lblRefresh, "lblRefresh");
            this.lblRefresh.Name = "lblRefresh";
            this.lblRefresh.StartsGroup = false;
            this.lblRefresh.TabStop = true;
            // 
            // navigationPanel
            // 
            this.navigationPanel.BackColor = System.Drawing.SystemColors.Window;
            this.navigationPanel.ContextMenuStrip = this.contextMenuStrip;
            this.navigationPanel.Controls.Add(this.radioButtonComputers);
            this.navigationPanel.Controls.Add(this.radioButtonStatistics);
            this.navigationPanel.Controls.Add(this.radioButtonJobActivity);
            this.navigationPanel.Controls.Add(this.radioButtonGeneralStatus);
            resources.ApplyResources(this.navigationPanel, "navigationPanel");
            this.navigationPanel.Name = "navigationPanel";
            this.navigationPanel.Title = "Views:";
            // 
            // radioButtonComputers
            // 
            resources.ApplyResources(this.radioButtonComputers, "radioButtonComputers");
            this.radioButtonComputers.Name = "radioButtonComputers";
            this.radioButtonComputers.UseVisualStyleBackColor = true;
            // 
            // radioButtonStatistics
            // 
            resources.ApplyResources(this.radioButtonStatistics, "radioButtonStatistics");
            this.radioButtonStatistics.Name = "radioButtonStatistics";
            this.radioButtonStatistics.UseVisualStyleBackColor = true;
            // 
            // radioButtonJobActivity
            // 
            resources.ApplyResources(this.radioButtonJobActivity, "radioButtonJobActivity");
            this.radioButtonJobActivity.Name = "radioButtonJobActivity";
            this.radioButtonJobActivity.UseVisualStyleBackColor = true;
            // 
            // radioButtonGeneralStatus
            // 
            resources.ApplyResources(this.radioButtonGeneralStatus, "radioButtonGeneralStatus");
            this.radioButtonGeneralStatus.Name = "radioButtonGeneralStatus";
            this.radioButtonGeneralStatus.UseVisualStyleBackColor = true;
            // 
            // backgroundWorkerRegisterObserver
            // 
            this.backgroundWorkerRegisterObserver.WorkerSupportsCancellation = true;
            this.backgroundWorkerRegisterObserver.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRegisterObserver_DoWork);
            this.backgroundWorkerRegisterObserver.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRegisterObserver_RunWorkerCompleted);
            // 
            // timer
            // 
            this.timer.Interval = 5000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // timerDatabase
            // 
            this.timerDatabase.Interval = 30000;
            this.timerDatabase.Tick += new System.EventHandler(this.timerDatabase_Tick);
            // 
            // backgroundWorkerClearMessages
            // 
            this.backgroundWorkerClearMessages.WorkerSupportsCancellation = true;
            this.backgroundWorkerClearMessages.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerClearMessages_DoWork);
            this.backgroundWorkerClearMessages.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerClearMessages_RunWorkerCompleted);
            // 
            // backgroundWorkerClearStatistics
            // 
            this.backgroundWorkerClearStatistics.WorkerSupportsCancellation = true;
            this.backgroundWorkerClearStatistics.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerClearStatistics_DoWork);
            this.backgroundWorkerClearStatistics.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerClearStatistics_RunWorkerCompleted);
            // 
            // backgroundWorkerGetComputersList
            // 
            this.backgroundWorkerGetComputersList.WorkerSupportsCancellation = true;
            this.backgroundWorkerGetComputersList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerGetComputersList_DoWork);
            this.backgroundWorkerGetComputersList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerGetComputersList_RunWorkerCompleted);
            // 
            // timerHasSyslogLicence
            // 
            this.timerHasSyslogLicence.Tick += new System.EventHandler(this.timerHasSyslogLicence_Tick);
            // 
            // backgroundWorkerQueue
            // 
            this.backgroundWorkerQueue.WorkerSupportsCancellation = true;
            this.backgroundWorkerQueue.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerQueue_DoWork);
            // 
            // timerQueue
            // 
            this.timerQueue.Interval = 1000;
            this.timerQueue.Tick += new System.EventHandler(this.timerQueue_Tick);
            // 
            // backgroundWorkerMessagesQueue
            // 
            this.backgroundWorkerMessagesQueue.WorkerSupportsCancellation = true;
            this.backgroundWorkerMessagesQueue.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerMessagesQueue_DoWork);
            // 
            // backgroundWorkerSyslogMessagesQueue
            // 
            this.backgroundWorkerSyslogMessagesQueue.WorkerSupportsCancellation = true;
            this.backgroundWorkerSyslogMessagesQueue.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSyslogMessagesQueue_DoWork);
            // 
            // backgroundWorkerJobInfosQueue
            // 
            this.backgroundWorkerJobInfosQueue.WorkerSupportsCancellation = true;
            this.backgroundWorkerJobInfosQueue.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerJobInfosQueue_DoWork);
            // 
            // backgroundWorkerGetMachineStats
            // 
            this.backgroundWorkerGetMachineStats.WorkerSupportsCancellation = true;
            this.backgroundWorkerGetMachineStats.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerGetMachineStats_DoWork);
            this.backgroundWorkerGetMachineStats.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerGetMachineStats_RunWorkerCompleted);
            // 
            // backgroundWorkerMaintenanceJobsQueue
            // 
            this.backgroundWorkerMaintenanceJobsQueue.WorkerSupportsCancellation = true;
            this.backgroundWorkerMaintenanceJobsQueue.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerMaintenanceJobsQueue_DoWork);
            // 
            // EventsManagerStatusView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EventsManagerStatusView";
            this.SplitterPosition = 235;
            this.Load += new System.EventHandler(this.EventsManagerStatusView_Load);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.panelPageContent.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.navigationPanel.ResumeLayout(false);
            this.navigationPanel.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        #endregion

    }
}
