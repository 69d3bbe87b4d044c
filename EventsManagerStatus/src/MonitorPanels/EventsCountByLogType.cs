/*
 * Keeps three running totals of scanned messages, grouped as syslog, W3C and Windows logs, and
 * charts them either for every machine or for the one machine named by the last "machineChanged"
 * request. Requests arrive through OnRequest. Full stat lists are recounted on a background
 * worker, incremental stats are added straight onto the totals, and a machine change reloads every
 * machine's stats through PanelsCreator. The three log-name lists are fetched once, lazily, before
 * the first count. Every reset or update of the totals locks yval, and all drawing goes through
 * SetNewData, whose first call starts the timer that builds the chart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using EventsManagerStatus.Charts;
using EventsManagerStatus.Properties;
using GarreNo;
using monitorop.MonitorData;
using MonitorData = monitorop.MonitorData;

namespace EventsManagerStatus.MonitorPanels
{
    public class EventsCountByLogType : MonitorPanel
    {
        #region Variables/Attributes

        /// <summary>
        /// Bar labels, whose order fixes the yval slots: 0 is syslog, 1 is W3C and 2 is Windows.
        /// </summary>
        string[] xval = new string[] { Resources.syslogEvents, Resources.w3cEvents, Resources.windowsEvents };
        /// <summary>
        /// Message totals per label; the array also serves as the lock object for every reset and
        /// every addition.
        /// </summary>
        double[] yval = new double[3];

        private string machineName;

        /// <summary>
        /// Passed to Control.Invoke so that SetNewData runs on the chart's UI thread when stats
        /// arrive from another thread.
        /// </summary>
        private delegate void DelegateSetNewData();
        private DelegateSetNewData delegateSetNewData;

        /// <summary>
        /// Filled by GetLogNames; a null winLogs means the lists have not been fetched yet.
        /// </summary>
        private List<string> winLogs;
        private List<string> w3cLogs;
        private List<string> sysLogs;

        /// <summary>
        /// A refresh list that arrived while backgroundWorkerRefreshData was busy; listChanged
        /// marks it as pending, so the completion handler reruns the worker with it.
        /// </summary>
        private List<MachineStats> newList;
        bool listChanged = false;

        #endregion

        public EventsCountByLogType()
        {
            InitializeComponent();
            contextMenuStrip.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
            delegateSetNewData = new DelegateSetNewData(SetNewData);
        }

        #region Support Functions

        /// <summary>
        /// Adds one entry's ScannedMessages to the slot of the first list that holds its log name,
        /// checking Windows, then W3C, then syslog; a name in none of them is ignored. Example: a
        /// LogName found in w3cLogs with 120 messages raises yval[1] by 120.
        /// </summary>
        private void AddMachineStats(MachineStats machineStats)
        {
            if (winLogs.Contains(machineStats.LogName))
                yval[2] += machineStats.ScannedMessages;
            else if (w3cLogs.Contains(machineStats.LogName))
                yval[1] += machineStats.ScannedMessages;
            else if (sysLogs.Contains(machineStats.LogName))
                yval[0] += machineStats.ScannedMessages;
        }

        /// <summary>
        /// Rebuilds the totals from scratch for the current machineName; it is called from the
        /// change-machine worker and from timer_Tick.
        /// </summary>
        private void MachineChanged()
        {
            try
            {
                // The menu label names the machine when one is selected; otherwise it offers to
                // clear everything.
                clearStatisticsToolStripMenuItem.Text = String.IsNullOrEmpty(machineName) ? Resources.clearAllStatistics : String.Format(Resources.clearAllStatisticsMachine, machineName);
                lock (yval)
                {
                for (int i = 0; i < yval.Length; i++)
                    yval[i] = 0;

                if (winLogs == null)
                    GetLogNames();

                // Fetches stats for every machine; the filter below keeps only the selected one.
                List<MachineStats> machineStats = (List<MachineStats>)PanelsCreator.SendRequest(Name, "", "getAllMachineStats");

                if (String.IsNullOrEmpty(machineName))
                {
                    for (int i = 0; i < machineStats.Count; i++)
                        AddMachineStats(machineStats[i]);
                }
                else
                {
                    for (int i = 0; i < machineStats.Count; i++)
                    {
                        // The match ignores case, so a selection of "SRV1" also counts entries
                        // reported for "srv1".
                        if (String.Compare(machineStats[i].Machine, machineName, true) == 0)
                        {
                            AddMachineStats(machineStats[i]);
                        }
                    }
                }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Expects an object[] whose first three items are the Windows, W3C and syslog name lists,
        /// in that order.
        /// </summary>
        private void GetLogNames()
        {
            object[] list = (object[])PanelsCreator.SendRequest(Name, "", "getLogNames", null);

            winLogs = (List<string>)list[0];
            w3cLogs = (List<string>)list[1];
            sysLogs = (List<string>)list[2];
        }
        #endregion

        #region External Events

        /// <summary>
        /// Adds the incoming stats on top of the current totals without resetting them, so each
        /// batch counts as messages added since the last one. It then redraws on the UI thread if
        /// the chart exists.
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
                    if (String.IsNullOrEmpty(machineName))
                    {                        
                        AddMachineStats(machineStats[i]);
                    }
                    else
                    {
                        if (String.Compare(machineStats[i].Machine, machineName, true) == 0)
                        {
                            AddMachineStats(machineStats[i]);
                        }
                    }
                }
                }

                if (eventsCountByLogTypeChart != null)
                    eventsCountByLogTypeChart.Invoke(delegateSetNewData);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Replaces the totals with a recount of the given full list, filtered by machine like the
        /// other paths. It runs on backgroundWorkerRefreshData and leaves drawing to the completion
        /// handler.
        /// </summary>
        private void RefreshData(List<MachineStats> machineStatsList)
        {
            try
            {
                lock (yval)
                {
                if (winLogs == null)
                    GetLogNames();

                for (int i = 0; i < yval.Length; i++)
                    yval[i] = 0;

                for (int i = 0; i < machineStatsList.Count; i++)
                {
                    if (String.IsNullOrEmpty(machineName))
                    {
                        AddMachineStats(machineStatsList[i]);
                    }
                    else
                    {
                        if (String.Compare(machineStatsList[i].Machine, machineName, true) == 0)
                        {
                            AddMachineStats(machineStatsList[i]);
                        }
                    }
                }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Clears the points and rebinds them to the current labels and totals. Until the chart
        /// exists it starts the timer instead, so the first redraw request builds the chart.
        /// </summary>
        private void SetNewData()
        {
            try
            {
                if (eventsCountByLogTypeChart != null)
                {
                    eventsCountByLogTypeChart.Chart.Series[0].Points.Clear();
                    eventsCountByLogTypeChart.Chart.Series[0].Points.DataBindXY(xval, yval);
                }
                else
                    timer.Start();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }
        #endregion

        #region Components Events

        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            RefreshData((List<MachineStats>)e.Argument);
        }

        /// <summary>
        /// If another list arrived during the run, the worker is restarted with that list instead
        /// of drawing, so only the newest list reaches the screen. The pending fields are cleared
        /// after the restart.
        /// </summary>
        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (listChanged)
            {
                backgroundWorkerRefreshData.RunWorkerAsync(newList);
                listChanged = false;
                newList = null;
            }
            else
                SetNewData();
        }

        private void backgroundWorkerChangeMachine_DoWork(object sender, DoWorkEventArgs e)
        {
            MachineChanged();
        }

        /// <summary>
        /// Tells the sender that the machine switch is done, then draws the new totals.
        /// </summary>
        private void backgroundWorkerChangeMachine_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            PanelsCreator.SendRequest(Name, "", "computerChangedFinished");
            SetNewData();
        }

        /// <summary>
        /// Runs once, because the timer stops itself. It swaps the loading label for the chart and
        /// binds the current values. It then loads the log names and recounts for the current
        /// machine on the UI thread before showing the panel.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();

            lblLoading.Hide();
            eventsCountByLogTypeChart = new EventsCountByLogTypeChart();
            eventsCountByLogTypeChart.Dock = DockStyle.Fill;
            eventsCountByLogTypeChart.Parent = panel;
            eventsCountByLogTypeChart.Chart.Series[0].Points.DataBindXY(xval, yval);

            if (winLogs == null)
                GetLogNames();
            MachineChanged();
            
            panel.Show();
        }

        /// <summary>
        /// Sends the current machineName with the request.
        /// </summary>
        private void clearStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PanelsCreator.SendRequest(Name, "", "clearStatistics", machineName);
        }

        /// <summary>
        /// The menu is suppressed while the loading label is visible, and its item is disabled when
        /// every total is zero.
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

        /// <summary>
        /// Returns true when all three totals are zero, for example before any stats arrive or
        /// right after a reset.
        /// </summary>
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
        /// <summary>
        /// Dispatches panel requests by method name, ignoring case; unknown names are ignored and
        /// the result is always null.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            #region refreshData
            if (String.Compare(method, "refreshData", true) == 0)
            {
                if (!backgroundWorkerRefreshData.IsBusy)
                {
                    // list[1] holds the full stats list; list[0] is not read here.
                    backgroundWorkerRefreshData.RunWorkerAsync(list[1]);
                }
                else
                {
                    // A busy worker is asked to cancel, and the list is kept as pending for the
                    // completion handler to restart with. A later list that arrives before then
                    // replaces the pending one.
                    backgroundWorkerRefreshData.CancelAsync();
                    newList = (List<MachineStats>)list[1];
                    listChanged = true;
                }
            }

            #endregion
            #region machineStatsReceived
            else if (String.Compare(method, "machineStatsReceived", true) == 0)
            {
                ReceivedNewStats((List<MachineStats>)list[0]);
            }
            #endregion
            #region machineChanged
            else if (String.Compare(method, "machineChanged", true) == 0)
            {
                // The name is stored even when the worker is busy; in that case no second run is
                // queued.
                machineName = (String)list[0];

                if (!backgroundWorkerChangeMachine.IsBusy)
                {
                    backgroundWorkerChangeMachine.RunWorkerAsync();                    
                }
            }
            #endregion
            #region cancelWorker
            else if (String.Compare(method, "cancelWorker", true) == 0)
            {
                if (backgroundWorkerRefreshData.IsBusy)
                    backgroundWorkerRefreshData.CancelAsync();
                if (backgroundWorkerChangeMachine.IsBusy)
                    backgroundWorkerChangeMachine.CancelAsync();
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
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Panel panel;
        private EventsCountByLogTypeChart eventsCountByLogTypeChart;
        private System.ComponentModel.BackgroundWorker backgroundWorkerChangeMachine;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventsCountByLogType));
            this.lblLoading = new System.Windows.Forms.Label();
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panel = new System.Windows.Forms.Panel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerChangeMachine = new System.ComponentModel.BackgroundWorker();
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
            // EventsCountByLogType
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.lblLoading);
            this.Name = "EventsCountByLogType";
            this.Title = "Events Count By Log Type";
            this.Controls.SetChildIndex(this.lblLoading, 0);
            this.Controls.SetChildIndex(this.panel, 0);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
