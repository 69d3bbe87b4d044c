/*
 * Shows the total scanned messages for Windows, W3C and syslog logs across all machines as a
 * three-bar chart. The totals come from two sources: a background refresh that runs one aggregate
 * SQL query against LOG_STATS, and "machineStatsReceived" requests whose entries are added to the
 * current totals. The log-name lists are fetched once through PanelsCreator and are also built
 * into the query text. Both paths lock yval. The chart is created lazily by a timer that the first
 * SetNewData call starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using Dundas.Charting.WinControl;

using EventsManagerStatus.Charts;
using EventsManagerStatus.DatabaseModel;
using EventsManagerStatus.Properties;
using CalvaTro.UI.ToolStrips;
using GarreNo;
using monitorop.MonitorData;

namespace EventsManagerStatus.MonitorPanels
{
    public class GlobalEventCountMonitorPanel : MonitorPanel
    {
        #region Constants

        /// <summary>
        /// Three subqueries each sum SCANNED_MESSAGES over the log names in one list, and the cross
        /// joins combine them into a single row with three columns in yval slot order. GetLogNames
        /// fills {0}, {1} and {2}. A SUM over no matching rows yields NULL, which RefreshData
        /// skips.
        /// </summary>
        const string query = "SELECT " +
                                "SELECT_WIN.SUM_WIN, SELECT_W3C.SUM_W3C, SELECT_SYSLOG.SUM_SYSLOG " +
                            "FROM " +
                            "(SELECT " +
                                    "SUM(SCANNED_MESSAGES) AS SUM_WIN " +
                                "FROM " +
                                    "LOG_STATS " +
                                "WHERE " +
                                    "(LOG_NAME IN ({0}))) AS SELECT_WIN " +
                                    "CROSS JOIN (SELECT  " +
                                        "SUM(SCANNED_MESSAGES) AS SUM_W3C " +
                                        "FROM LOG_STATS AS LOG_STATS_1 " +
                                        "WHERE (LOG_NAME IN ({1}))) AS SELECT_W3C " +
                                "CROSS JOIN (SELECT SUM(SCANNED_MESSAGES) AS SUM_SYSLOG " +
                                "FROM LOG_STATS AS LOG_STATS_2 " +
                                "WHERE (LOG_NAME IN ({2}))) AS SELECT_SYSLOG";

        #endregion

        #region Variables/Attributes


        /// <summary>
        /// Labels in slot order: 0 is Windows, 1 is W3C and 2 is syslog.
        /// </summary>
        string[] xval = new string[] {Resources.windowsEvents, Resources.w3cEvents, Resources.syslogEvents};
        /// <summary>
        /// Message totals per label; the array also serves as the lock object for the refresh path
        /// and the incremental path.
        /// </summary>
        double[] yval = new double[3];

        private DatabaseGateway databaseGateway = new DatabaseGateway();

        /// <summary>
        /// The formatted query text, which stays empty until GetLogNames runs.
        /// </summary>
        private string selectSql = "";

        private delegate void DelegateSetNewData();
        private DelegateSetNewData delegateSetNewData;

        private List<string> winLogs;
        private List<string> w3cLogs;
        private List<string> sysLogs;

        #endregion

        #region Constructor

        public GlobalEventCountMonitorPanel()
        {
            InitializeComponent();
            contextMenuStrip.Renderer = new ContextMenuStripRenderer();
            delegateSetNewData = new DelegateSetNewData(SetNewData);
        }
        #endregion

        #region Support Functions

        /// <summary>
        /// Builds a comma-separated list of N'...' Unicode literals for an IN clause, doubling
        /// single quotes and turning null entries into empty strings. Example: ["App", "Sys'X"]
        /// gives N'App',N'Sys''X', and an empty list gives "".
        /// </summary>
        private string ListToString(List<string> list)
        {
            String text = "";
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count - 1; i++)
                {
                    text += "N'" + (list[i] ?? "").Replace("'", "''") + "',";
                }

                text += "N'" + (list[list.Count - 1] ?? "").Replace("'", "''") + "'";
            }

            return text;
        }

        /// <summary>
        /// Fetches the Windows, W3C and syslog name lists, in that order, and builds selectSql from
        /// them, so the query text exists only after this has run.
        /// </summary>
        private void GetLogNames()
        {
            object[] list = (object[])PanelsCreator.SendRequest(Name, "", "getLogNames", null);

            winLogs = (List<string>)list[0];
            w3cLogs = (List<string>)list[1];
            sysLogs = (List<string>)list[2];

            selectSql = String.Format(query, ListToString(winLogs), ListToString(w3cLogs), ListToString(sysLogs));
        }

        #endregion

        #region External events

        /// <summary>
        /// Adds each entry to the slot of the first list that holds its log name, checking Windows
        /// first; names found in no list are logged and skipped. The totals are not reset, so each
        /// batch adds onto the previous ones.
        /// </summary>
        private void ReceivedNewStats(List<MachineStats> machineStats)
        {
            try
            {
                lock (yval)
                {
                if (winLogs == null)
                    GetLogNames();

                for (int i = 0; i < machineStats.Count; i++)
                {
                    if (winLogs.Contains(machineStats[i].LogName))
                        yval[0] += machineStats[i].ScannedMessages;
                    else if (w3cLogs.Contains(machineStats[i].LogName))
                        yval[1] += machineStats[i].ScannedMessages;
                    else if (sysLogs.Contains(machineStats[i].LogName))
                        yval[2] += machineStats[i].ScannedMessages;
                    else
                        LANDETROLog.LogInfo("Unknown log name: {0}", machineStats[i].LogName);
                }
                }

                if (globalEventCountChart != null)
                    globalEventCountChart.Invoke(delegateSetNewData);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Zeroes the totals and reloads them from the query only if the database panel reports a
        /// connection; with no connection the totals stay at zero.
        /// </summary>
        private void RefreshData()
        {
            try
            {
                lock (yval)
                {
                if (winLogs == null)
                    GetLogNames();

                for (int i = 0; i < yval.Length; i++)
                    yval[i] = 0;

                if ((bool)PanelsCreator.SendRequest(Name, "DatabaseBackendMonitorPanel", "isConnected", null))
                {
                    databaseGateway.CmdText = selectSql;
                    SqlDataReader reader = databaseGateway.GetData();
                    // The query yields one row; a NULL column leaves its slot at zero.
                    while (reader.Read())
                    {
                        // An exception in one column skips that row's remaining columns, but the
                        // loop still ends and the reader is closed.
                        try
                        {
                            if (!reader.IsDBNull(0))
                                yval[0] = reader.GetInt32(0);
                            if (!reader.IsDBNull(1))
                                yval[1] = reader.GetInt32(1);
                            if (!reader.IsDBNull(2))
                                yval[2] = reader.GetInt32(2);
                        }
                        catch (Exception ex)
                        {
                            LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
                        }
                    }
                    reader.Close();
                    databaseGateway.CloseConnection();
                }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Rebinds the points to the current labels and totals. While the chart is missing it
        /// starts the timer instead, so timer_Tick creates the chart.
        /// </summary>
        private void SetNewData()
        {
            try
            {
                if (globalEventCountChart != null)
                    globalEventCountChart.Chart.Series[0].Points.DataBindXY(xval, yval);
                else
                    timer.Start();
                
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        private bool HasOnlyNullValues()
        {
            try
            {
                for (int i = 0; i < yval.Length; i++)
                    if (yval[i] != 0)
                        return false;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }

            return true;
        }

        #endregion

        #region Components Events

        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// RunWorkerCompleted fires whether the run finished or was cancelled, so the chart is
        /// redrawn in both cases.
        /// </summary>
        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetNewData();
        }

        /// <summary>
        /// Runs once, because the timer stops itself. It hides the loading label, creates and binds
        /// the chart, then shows the panel.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();

            lblLoading.Hide();
            globalEventCountChart = new GlobalEventCountChart();
            globalEventCountChart.Dock = DockStyle.Fill;
            globalEventCountChart.Parent = panel;
            globalEventCountChart.Chart.Series[0].Points.DataBindXY(xval, yval);

            panel.Show();
        }

        private void clearStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends an empty string as the machine argument.
            PanelsCreator.SendRequest(Name, "", "clearStatistics", "");
        }

        /// <summary>
        /// The menu is cancelled while the loading label is visible, and the clear item is enabled
        /// only when some total is non-zero.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (lblLoading.Visible)
            {
                e.Cancel = true;
                return;
            }

            if (HasOnlyNullValues())
            {
                clearStatisticsToolStripMenuItem.Enabled = false;
            }
            else
            {
                clearStatisticsToolStripMenuItem.Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Dispatches panel requests by method name, ignoring case; unknown names are ignored and
        /// the result is always null.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            #region refreshData
            if (String.Compare(method, "refreshData", true) == 0)
            {
                // A first argument of "refreshConnection" makes the gateway refresh its connection
                // before the query runs.
                if (list.Length > 0 && String.Compare(((String)list[0]), "refreshConnection", true) == 0)
                    databaseGateway.RefreshConnection();
                // A refresh requested while the worker is busy is dropped, not queued.
                if (!backgroundWorkerRefreshData.IsBusy)
                {
                    backgroundWorkerRefreshData.RunWorkerAsync();
                }
            }
            #endregion

            #region machineStatsReceived
            else if (String.Compare(method, "machineStatsReceived", true) == 0)
            {
                ReceivedNewStats((List<MachineStats>)list[0]);
            }
            #endregion

            #region showChart
            else if (String.Compare(method, "showChart", true) == 0)
            {
                // Creates and docks the chart if it is missing, but unlike timer_Tick it neither
                // hides lblLoading nor binds data. A later SetNewData then binds the chart
                // directly instead of starting the timer.
                if (globalEventCountChart == null)
                {
                    globalEventCountChart = new GlobalEventCountChart();
                    globalEventCountChart.Dock = DockStyle.Fill;
                    globalEventCountChart.Parent = panel;
                }
            }
            #endregion
            
            #region cancelWorker
            else if (String.Compare(method, "cancelWorker", true) == 0)
            {
                // This only asks the worker to cancel; the completion handler still runs
                // SetNewData when the worker ends.
                if (backgroundWorkerRefreshData.IsBusy)
                    backgroundWorkerRefreshData.CancelAsync();
            }
            #endregion

            return null;
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer-owned fields; the timer and context menu are created inside components, so
        /// Dispose releases them with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblLoading;
        private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Timer timer;
        private GlobalEventCountChart globalEventCountChart;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem clearStatisticsToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. No Interval is set for the timer here, so it keeps the WinForms
        /// default. The two SetChildIndex calls leave panel at index 0, in front of lblLoading.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalEventCountMonitorPanel));
            this.lblLoading = new System.Windows.Forms.Label();
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.panel = new System.Windows.Forms.Panel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLoading
            // 
            resources.ApplyResources(this.lblLoading, "lblLoading");
            this.lblLoading.Name = "lblLoading";
            // 
            // backgroundWorkerRefreshData
            // 
            this.backgroundWorkerRefreshData.WorkerSupportsCancellation = true;
            this.backgroundWorkerRefreshData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRefreshData_DoWork);
            this.backgroundWorkerRefreshData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRefreshData_RunWorkerCompleted);
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.ContextMenuStrip = this.contextMenuStrip;
            this.panel.Name = "panel";
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearStatisticsToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // clearStatisticsToolStripMenuItem
            // 
            this.clearStatisticsToolStripMenuItem.Name = "clearStatisticsToolStripMenuItem";
            resources.ApplyResources(this.clearStatisticsToolStripMenuItem, "clearStatisticsToolStripMenuItem");
            this.clearStatisticsToolStripMenuItem.Click += new System.EventHandler(this.clearStatisticsToolStripMenuItem_Click);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // GlobalEventCountMonitorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.lblLoading);
            this.Name = "GlobalEventCountMonitorPanel";
            this.Title = "Global Event Count";
            this.TitleIcon = Resources.shell32_275;
            this.Controls.SetChildIndex(this.lblLoading, 0);
            this.Controls.SetChildIndex(this.panel, 0);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
