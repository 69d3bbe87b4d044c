using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using monitorop;
using EventsManagerStatus.Properties;
using selmcrmi.DbStructure;
using selmcrmi;
using MonitorData = monitorop.MonitorData;

namespace EventsManagerStatus.MonitorPanels
{
    /// <summary>
    /// Monitor panel that charts the Windows events count by event log.
    /// </summary>
    public class WinEvtCountByEvtLog : MonitorPanel
    {
        /// <summary>
        /// Delegate to update the chart.
        /// </summary>
        private delegate void DelegateSetNewData();
        private DelegateSetNewData delegateSetNewData;

        /// <summary>
        /// A list of names for the x axis.
        /// </summary>
        private string[] xval = new string[] { Resources.security, Resources.application, Resources.system, Resources.directory,
                                   Resources.dnsServer, Resources.fileReplicationService, Resources.others }; //a list of names for the x axis

        /// <summary>
        /// A list of values for the y axis.
        /// </summary>
        private double[] yval = new double[7];

        /// <summary>
        /// Name of the MS Windows machine which we're monitoring.
        /// </summary>
        private string machineName;

        /// <summary>
        /// A list of all known windows eventlogs.
        /// </summary>
        private List<string> winLogs;

        /// <summary>
        /// A list of all known log files that aren't windows eventlogs.
        /// </summary>
        private List<string> others;

        /// <summary>
        /// Contains the name of the database table used to store the custom event logs information.
        /// </summary>
        private string customLogsTableName = "CUSTOM_LOGS";
        /// <summary>
        /// Holds the refresh list that arrived while backgroundWorkerRefreshData was busy, and
        /// listChanged marks it as pending. Only the newest list is kept.
        /// </summary>
        private List<MonitorData.MachineStats> newList;
        private bool listChanged;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
        private Label lblLoading;
        private System.Windows.Forms.Timer timer;
        private Panel panel;
        private EventsManagerStatus.Charts.WinEvtCountByEvtLogChart winEvtCountByEvtLogChart;
        private System.ComponentModel.BackgroundWorker backgroundWorkerChangeMachine;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem clearStatisticsToolStripMenuItem;


        /// <summary>
        /// Constructor.
        /// </summary>
        public WinEvtCountByEvtLog()
		{
			//		
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            contextMenuStrip.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
            // Built once and reused by every Invoke from ReceivedNewStats.
            this.delegateSetNewData = new DelegateSetNewData(SetNewData);
        }

        /// <summary>
        /// Helper used to calculate the values for the chart.
        /// </summary>
        /// <param name="machineStats">Data contaning machine information.</param>
        private void AddMachineStats(MonitorData.MachineStats machineStats)
        {
            //depending of the log name, we increment each value:
            if (winLogs.Contains(machineStats.LogName))
                yval[winLogs.IndexOf(machineStats.LogName)] += machineStats.ScannedMessages;
            else if (others.Contains(machineStats.LogName))
                yval[yval.Length - 1] += machineStats.ScannedMessages;
        }

        /// <summary>
        /// Sums all event counts from a machine and adds the sum the appropriate position in yval.
        /// </summary>
        private void MachineChanged()
        {
            // Runs on backgroundWorkerChangeMachine's thread. The bars are zeroed first, so a
            // failure part-way leaves only what was summed before it. The exception is logged and
            // not rethrown.
            try
            {
                lock (yval)
                {
                //first let's clear the values:
                for (int i = 0; i < yval.Length; i++)
                    yval[i] = 0;
                //check if we already have the names of the windows event logs and custom logs
                if (winLogs == null)
                    GetLogNames();
                //get the MachineStats of all the machines monitored by the agent
                List<MonitorData.MachineStats> machineStatsList = (List<MonitorData.MachineStats>)PanelsCreator.SendRequest(base.Name, "", "getAllMachineStats");

                //we have the machineName, let's sum the event counts of that machine and put the values in the array yval:
                if (string.IsNullOrEmpty(machineName))
                {
                    //if the machine name is empty, then we have to sum all the messages from all the machines.
                    this.clearStatisticsToolStripMenuItem.Text = Resources.clearAllStatistics;
                    // With no machine chosen, every machine's stats are summed into the same seven
                    // bars.
                    for (int i = 0; i < machineStatsList.Count; i++)
                        AddMachineStats(machineStatsList[i]);
                }
                else
                {
                    //user selected a machine, we have to send only the Windows machines stats
                    this.clearStatisticsToolStripMenuItem.Text = String.Format(Resources.clearAllStatisticsMachine, machineName);
                    // Machine names match case-insensitively, and stats from other machines are
                    // skipped.
                    for (int i = 0; i < machineStatsList.Count; i++)
                        if (string.Compare(machineStatsList[i].Machine, machineName, true) == 0)
                            AddMachineStats(machineStatsList[i]);
                }
                }

            }
            catch (Exception exc)
            {
                GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.errorLog, "Exception: {0}", exc.Message);
            }
        }

        /// <summary>
        /// Queries the DB to get the names of all known log names.
        /// </summary>
        private void GetLogNames()
        {
            //query the db to get all the log names (windows event logs
            //and custom logs), add the values to the lists winLogs and others:
            try
            {
                // The lists are recreated before the query, so a repeat call never duplicates
                // names. A failed query still leaves them non-null and empty, which stops
                // ReceivedNewStats and RefreshData from calling this again.
                winLogs = new List<string>();
                others = new List<string>();
                DbStructureInfo dbStructureInfo = new DbStructureInfo();
                ArrayList logTablesInfo = dbStructureInfo.GetLogTablesInfo(LogType.MSWindows);
                for (int i = 0; i < logTablesInfo.Count; i++)
                {
                    LogTableInfo logTableInfo = (LogTableInfo)logTablesInfo[i];
                    // Tables named CUSTOM_LOGS, in any case, feed the last "others" bar. Every
                    // other MSWindows log table gets the bar at its position in winLogs, so the
                    // order returned here must line up with xval.
                    if (string.Compare(logTableInfo.TableName, this.customLogsTableName, true) != 0)
                        winLogs.Add(logTableInfo.LogName);
                    else
                        others.Add(logTableInfo.LogName);
                }
            }
            catch (Exception exc)
            {
                GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.errorLog, "Exception: {0}", exc.Message);
            }
        }

        /// <summary>
        /// A new list of machine stats is received.  The machine stats are added up
        /// by log type, and the chart is updated to reflect the change.
        /// </summary>
        /// <param name="machineStats">List of machine stats.</param>
        private void ReceivedNewStats(List<MonitorData.MachineStats> machineStats)
        {
            try
            {
                lock (yval)
                {
                //check if we already have the names of the windows event logs and custom logs
                if (winLogs == null)
                    GetLogNames();

                //get the MachineStats of all the machines monitored by the agent
                List<MonitorData.MachineStats> machineStatsList = (List<MonitorData.MachineStats>)PanelsCreator.SendRequest(base.Name, "", "getAllMachineStats");

                // Unlike RefreshData, the bars are not reset here: each packet is added on top of
                // the current totals.
                for (int i = 0; i < machineStats.Count; i++)
                {
                    // Names in neither list did not come from the database's log tables and are
                    // not counted.
                    if ((winLogs.Contains(machineStats[i].LogName))||(others.Contains(machineStats[i].LogName)))
                    {
                        //we only want to add up values from events that were read from Windows logs and custom logs
                        //we have to check if the user is looking the chart in the panel for ALL machines monitored,
                        if (string.IsNullOrEmpty(machineName))
                            AddMachineStats(machineStats[i]);
                        //or if only this machine
                        else if (string.Compare(machineStats[i].Machine, this.machineName, true) == 0)
                            AddMachineStats(machineStats[i]);
                    }
                }
                }
                // Invoke runs SetNewData on the chart's UI thread and waits for it. Before
                // timer_Tick has built the chart, the sums stay in yval and are bound when it is
                // built.
                if (winEvtCountByEvtLogChart != null)
                    winEvtCountByEvtLogChart.Invoke(this.delegateSetNewData);
            }
            catch (Exception exc)
            {
                GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.errorLog, "Exception: {0}", exc.Message);
            }
        }

        /// <summary>
        /// Refreshes data from the chart by updating the chart with appropriate data
        /// </summary>
        /// <param name="machineStatsList">List of machine stats.</param>
        private void RefreshData(List<MonitorData.MachineStats> machineStatsList)
        {
            // Runs on backgroundWorkerRefreshData's thread with a full snapshot of stats, so the
            // bars are rebuilt from zero rather than added to.
            try
            {
                lock (yval)
                {
                //check if we already have the names of the windows event logs and custom logs
                if (winLogs == null)
                    GetLogNames();

                for (int i = 0; i < yval.Length; i++)
                    yval[i] = 0;

                for (int i = 0; i < machineStatsList.Count; i++)
                {
                    //we have to check if the user is looking the chart in the panel for ALL machines monitored,
                    if (string.IsNullOrEmpty(machineName))
                        AddMachineStats(machineStatsList[i]);
                    //or if only this machine
                    else if (string.Compare(machineStatsList[i].Machine, this.machineName, true) == 0)
                        AddMachineStats(machineStatsList[i]);
                }
                }

            }
            catch (Exception exc)
            {
                GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.errorLog, "Exception: {0}", exc.Message);
            }
        }

        /// <summary>
        /// Sets new data on the chart.
        /// </summary>
        private void SetNewData()
        {
            try
            {
                // DataBindXY rebinds both arrays and replaces every point. With no chart yet the
                // timer is started instead, and its tick builds the chart and binds the current
                // values.
                if (winEvtCountByEvtLogChart != null)
                    winEvtCountByEvtLogChart.Chart.Series[0].Points.DataBindXY(xval, yval);
                //the chart has not been initialized yet
                else
                    timer.Start();
            }
            catch (Exception exc)
            {
                GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.errorLog, "Exception: {0}", exc.Message);
            }
        }


        /// <summary>
        /// Checks if the array contents are only zeros.
        /// </summary>
        /// <returns>Bool indicating cheking result.</returns>
        private bool HasOnlyNullValues()
        {
            try
            {
                // All bars at zero means there is nothing to clear, and this drives the menu
                // item's Enabled state.
                for (int i = 0; i < yval.Length; i++)
                    if (yval[i] != 0)
                        return false;
            }
            catch (Exception exc)
            {
                GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.errorLog, "Exception: {0}", exc.Message);
            }
            return true;
        }

        // Background worker functions
        #region Background workers

        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            this.RefreshData((List<MonitorData.MachineStats>)e.Argument);
        }

        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A refresh queued by OnRequest while this worker ran takes priority, and the chart is
            // only redrawn after the newest list has been summed. IsBusy is already false inside
            // this handler, so RunWorkerAsync can restart the worker here.
            if (listChanged)
            {
                this.backgroundWorkerRefreshData.RunWorkerAsync(newList);
                listChanged = false;
                newList = null;
            }
            else
                this.SetNewData();
        }

        private void backgroundWorkerChangeMachine_DoWork(object sender, DoWorkEventArgs e)
        {
            this.MachineChanged();
        }

        private void backgroundWorkerChangeMachine_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.PanelsCreator.SendRequest(base.Name, "", "computerChangedFinished");
            this.SetNewData();
        }
        #endregion

        #region Event handlers

        private void timer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the chart is built only once; after that SetNewData no longer
            // starts the timer.
            timer.Stop();
            lblLoading.Hide();
            winEvtCountByEvtLogChart = new EventsManagerStatus.Charts.WinEvtCountByEvtLogChart();
            winEvtCountByEvtLogChart.Dock = DockStyle.Fill;
            winEvtCountByEvtLogChart.Parent = panel;
            // Binds the values summed while the chart did not exist, so packets received in the
            // meantime still show.
            winEvtCountByEvtLogChart.Chart.Series[0].Points.DataBindXY(xval, yval);
            panel.Show();
        }

        private void clearStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // machineName is null or empty when all machines are shown, matching the menu text set
            // in MachineChanged. Otherwise the chosen machine's name is sent.
            this.PanelsCreator.SendRequest(this.Name, "", "clearStatistics", new object[1] { machineName });
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            //just in case it opens before the timer_tick function:
            if (this.lblLoading.Visible)
            {
                // The loading label is hidden only in timer_Tick, so the menu stays closed until
                // the chart exists.
                e.Cancel = true;
                return;
            }

            //if all values are zero then we disable the clearStatistics button
            //else, we enable it:
            if (this.HasOnlyNullValues())
                this.clearStatisticsToolStripMenuItem.Enabled = false;
            else
                this.clearStatisticsToolStripMenuItem.Enabled = true;
        }
        #endregion

        /// <summary>
		/// Called when data is requested from the agent.
		/// </summary>
		/// <param name="senderId">Identification of the object that sent the info.</param>
		/// <param name="method">Method for the request.</param>
		/// <param name="list">Input variables.</param>
		/// <returns>Returns an object indicating the result.</returns>
		public override object OnRequest(string senderId, string method, params object[] list)
		{
			#region refreshData subfunction
			// list[1] carries the full stats list. It is cast to List<MonitorData.MachineStats>
			// inside the worker, not here.
			if( string.Compare(method, "refreshData", true) == 0 ) 
            {
				//refresh the chart
                if (!this.backgroundWorkerRefreshData.IsBusy)
                    this.backgroundWorkerRefreshData.RunWorkerAsync(list[1]);
                else
                {
                    this.backgroundWorkerRefreshData.CancelAsync();
                    // A refresh arriving while the worker runs is queued, not dropped. A newer one
                    // overwrites an older one still waiting, and RunWorkerCompleted starts it.
                    this.newList = (List<MonitorData.MachineStats>)list[1];
                    this.listChanged = true;
                }
			} 
			#endregion

			#region machineStatsReceived subfunction
			else if( string.Compare(method, "machineStatsReceived", true) == 0 ) 
            {
				// The agent has distributed a packet of machine stats.
                //add the values to the chart
                this.ReceivedNewStats((List<MonitorData.MachineStats>)list[0]);
			} 
			#endregion

			#region machineChanged subfunction
            else if (string.Compare(method, "machineChanged", true) == 0)
            {
                // The machine we're monitoring has changed, change the chart:
                this.machineName = (string)list[0];
                // machineName is updated even when the worker is busy, but no second run is queued
                // in that case.
                if (!this.backgroundWorkerChangeMachine.IsBusy)
                {
                    this.backgroundWorkerChangeMachine.RunWorkerAsync();
                }
            }
            #endregion

            #region cancelWorker subfunction
            else if (string.Compare(method, "cancelWorker", true) == 0)
            {
                if (this.backgroundWorkerRefreshData.IsBusy)
                    this.backgroundWorkerRefreshData.CancelAsync();
            }
            #endregion

            // Every method, handled or not, returns null.
            return null;
		}

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
		}

#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WinEvtCountByEvtLog));
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.lblLoading = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panel = new System.Windows.Forms.Panel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerChangeMachine = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorkerRefreshData
            // 
            this.backgroundWorkerRefreshData.WorkerSupportsCancellation = true;
            this.backgroundWorkerRefreshData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRefreshData_DoWork);
            this.backgroundWorkerRefreshData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRefreshData_RunWorkerCompleted);
            // 
            // lblLoading
            // 
            resources.ApplyResources(this.lblLoading, "lblLoading");
            this.lblLoading.Name = "lblLoading";
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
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
            // backgroundWorkerChangeMachine
            // 
            this.backgroundWorkerChangeMachine.WorkerSupportsCancellation = true;
            this.backgroundWorkerChangeMachine.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerChangeMachine_DoWork);
            this.backgroundWorkerChangeMachine.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerChangeMachine_RunWorkerCompleted);
            // 
            // WinEvtCountByEvtLog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.lblLoading);
            this.Name = "WinEvtCountByEvtLog";
            base.Title = "Windows Events Count By Event Log";
            this.Controls.SetChildIndex(this.lblLoading, 0);
            this.Controls.SetChildIndex(this.panel, 0);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion



    }
}
