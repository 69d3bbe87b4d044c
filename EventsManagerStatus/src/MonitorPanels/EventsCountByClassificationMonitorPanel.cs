/*
 * Sums event counts into six classification buckets (critical, high, medium, low, unclassified,
 * noise) from MachineStats records and shows them in a chart, counting either all machines or only
 * the one whose name matches machineName case-insensitively. Work arrives through OnRequest:
 * "refreshData" rebuilds the totals from a supplied list on backgroundWorkerRefreshData,
 * "machineStatsReceived" adds increments on top of the current totals, and "machineChanged" sets
 * the filter and refetches every machine's stats on backgroundWorkerChangeMachine. The yval totals
 * are shared by the worker threads, the request caller and the UI thread, and every reset, sum and
 * chart bind takes yvalLock. The chart is built lazily: SetNewData starts the timer when no chart
 * exists yet, and timer_Tick creates it, hides the loading label and binds the current totals.
 */
using System;
using System.Windows.Forms;
using GarreNo;
using selmcrmi;
using monitorop.MonitorData;
using System.Collections.Generic;
using System.Resources;
using System.ComponentModel;
using CalvaTro.UI.ToolStrips;

using EventsManagerStatus.Charts;

namespace EventsManagerStatus.MonitorPanels
{
    public class EventsCountByClassificationMonitorPanel : MonitorPanel
    {
        
        /// <summary>
        /// Delegate type used to marshal SetNewData onto the chart's UI thread through
        /// Control.Invoke.
        /// </summary>
        private delegate void DelegateSetNewData();

        /// <summary>
        /// Created once in the constructor and reused by every Invoke call in ReceivedNewStats.
        /// </summary>
        private DelegateSetNewData delegateSetNewData;
        /// <summary>
        /// Machine filter: null or empty counts every machine, otherwise only records whose Machine
        /// equals this name ignoring case.
        /// </summary>
        private string machineName;
        /// <summary>
        /// List from a "refreshData" request that arrived while the refresh worker was busy; a
        /// later request overwrites it, so only the newest is kept.
        /// </summary>
        private List<MachineStats> newList;

        /// <summary>
        /// Set together with newList and read in backgroundWorkerRefreshData_RunWorkerCompleted to
        /// decide whether to start another pass instead of drawing.
        /// </summary>
        private bool listChanged;


        private IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
        private Label lblLoading;
        private Timer timer;
        private Panel panel;
        private EventsTypeByClassificationChart eventsTypeByClassificationChart;
        private System.ComponentModel.BackgroundWorker backgroundWorkerChangeMachine;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem clearStatisticsToolStripMenuItem;        

        /// <summary>
        /// Chart labels; xval[i] names the bucket held in yval[i], so this order must match the
        /// indexes used in AddMachineStats.
        /// </summary>
        private string[] xval = { Properties.Resources.critical,
                                  Properties.Resources.high,
                                  Properties.Resources.medium,
                                  Properties.Resources.low, 
                                  Properties.Resources.unclassified, 
                                  Properties.Resources.noise };
        /// <summary>
        /// Running totals, one per label in xval.
        /// </summary>
        private double[] yval = new double[6];
        /// <summary>
        /// Guards yval between the worker threads, the stats callback and the UI thread.
        /// </summary>
        private readonly object yvalLock = new object();
     

        #region Constructors
        public EventsCountByClassificationMonitorPanel()
        {
            InitializeComponent();

            contextMenuStrip.Renderer = new ContextMenuStripRenderer();

            delegateSetNewData = new DelegateSetNewData(SetNewData);
        }
        #endregion

        #region Functions

        /// <summary>
        /// Adds one record into the totals without clearing them; callers hold yvalLock. Example:
        /// totals all 0 and a record with 3 critical and 2 noise messages gives yval[0] = 3 and
        /// yval[5] = 2.
        /// </summary>
        private void AddMachineStats(MachineStats machineStats)
        {
            yval[0] += machineStats.CriticalSecMessages;
            yval[1] += machineStats.HighSecMessages;
            yval[2] += machineStats.MediumSecMessages;
            yval[3] += machineStats.LowSecMessages;
            yval[4] += machineStats.UnclassifiedMessages;
            yval[5] += machineStats.NoiseMessages;
        }

        /// <summary>
        /// Incremental path: the records are added to the existing totals, not to a fresh zeroed
        /// set, so each batch must hold only counts not already summed.
        /// </summary>
        private void ReceivedNewStats(List<MachineStats> machineStats)
        {
            try
            {
                //calculate new data
                lock (yvalLock)
                {
                for (int i = 0; i < machineStats.Count; i++)
                {
                    // An empty filter counts every record; otherwise only case-insensitive name
                    // matches are added.
                    if (String.IsNullOrEmpty(this.machineName))
                    {
                        AddMachineStats(machineStats[i]);
                    }
                    else if (String.Compare(machineStats[i].Machine, machineName, true) == 0)
                    {
                        AddMachineStats(machineStats[i]);
                    }
                }
                }
                //update
                if (eventsTypeByClassificationChart != null)
                {
                    // The lock is released before this call because Invoke blocks until
                    // SetNewData, which takes yvalLock on the UI thread, has finished; holding it
                    // here would deadlock. With no chart yet, nothing is drawn.
                    this.eventsTypeByClassificationChart.Invoke(this.delegateSetNewData);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Runs on backgroundWorkerChangeMachine: fetches every machine's stats with
        /// "getAllMachineStats" and rebuilds the totals for the current filter; drawing happens
        /// later in the RunWorkerCompleted handler.
        /// </summary>
        private void MachineChanged()
        {
            try
            {
                lock (yvalLock)
                {
                for (int i = 0; i < yval.Length; i++)
                {
                    yval[i] = 0;
                }
                }
                // A response that is not a List<MachineStats> throws here and is logged; a null
                // response throws at Count below, leaving the totals at zero.
                List<MachineStats> machineStatsList = 
                    (List<MachineStats>)PanelsCreator.SendRequest(this.Name, "", "getAllMachineStats", new object[] { });
                // The menu caption names the selected machine, or uses the all-statistics wording
                // when no filter is set.
                this.clearStatisticsToolStripMenuItem.Text = String.IsNullOrEmpty(this.machineName) ? Properties.Resources.clearAllStatistics : String.Format(Properties.Resources.clearAllStatisticsMachine, machineName);
                //calculate new data
                lock (yvalLock)
                {
                // Cleared again under the lock so increments added by ReceivedNewStats while the
                // request was pending are dropped before the full list is summed.
                for (int i = 0; i < yval.Length; i++)
                {
                    yval[i] = 0;
                }
                if (String.IsNullOrEmpty(this.machineName))
                {
                    for (int i = 0; i < machineStatsList.Count; i++)
                    {
                        AddMachineStats(machineStatsList[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < machineStatsList.Count; i++)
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
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Runs on backgroundWorkerRefreshData and replaces the totals with the sums from the given
        /// list; a null list throws after the reset, so the totals stay zero and the error is
        /// logged.
        /// </summary>
        private void RefreshData(List<MachineStats> machineStatsList)
        {
            try
            {
                lock (yvalLock)
                {
                for (int i = 0; i < yval.Length; i++)
                {
                    yval[i] = 0;
                }
                //calculate new data
                for (int i = 0; i < machineStatsList.Count; i++)
                {
                    if (String.IsNullOrEmpty(this.machineName))
                    {
                        AddMachineStats(machineStatsList[i]);
                    }
                    else if (String.Compare(machineStatsList[i].Machine, machineName, true) == 0)
                    {
                        AddMachineStats(machineStatsList[i]);
                    }
                }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Binds the labels and totals into the chart's first series while holding the lock, so a
        /// worker cannot change yval during the bind. Before the chart exists it starts the timer
        /// instead, and timer_Tick builds the chart and binds the data.
        /// </summary>
        private void SetNewData()
        {
            try
            {
                if (eventsTypeByClassificationChart != null)
                {
                    lock (yvalLock)
                    {
                    this.eventsTypeByClassificationChart.Chart.Series[0].Points.DataBindXY(xval, new System.Collections.IEnumerable[] { yval });
                    }
                }
                else
                {
                    timer.Start();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Returns true when all six totals are zero; the context menu uses this to disable the
        /// clear item.
        /// </summary>
        private Boolean HasOnlyNullValues()
        {
            try
            {
                for (int i = 0; i < yval.Length; i++)
                {
                    if (yval[i] != 0)
                        return false;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
            return true;
        }


        #endregion

        #region Events

        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            RefreshData((List<MachineStats>)e.Argument);
        }

        /// <summary>
        /// If another list came in during the pass, that list is processed next and the chart is
        /// drawn only after the newest list has been summed.
        /// </summary>
        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.listChanged)
            {
                // The worker is no longer busy while its completed handler runs, so it can be
                // restarted here; the flags are then reset so the next completion draws.
                this.backgroundWorkerRefreshData.RunWorkerAsync(this.newList);
                this.listChanged = false;
                this.newList = null;
            }
            else
            {
                SetNewData();
            }
        }

        private void backgroundWorkerChangeMachine_DoWork(object sender, DoWorkEventArgs e)
        {
            MachineChanged();
        }

        /// <summary>
        /// Reports "computerChangedFinished" back through PanelsCreator, then draws the rebuilt
        /// totals.
        /// </summary>
        private void backgroundWorkerChangeMachine_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            PanelsCreator.SendRequest(this.Name, "", "computerChangedFinished", new object[] { });
            SetNewData();
        }

        /// <summary>
        /// Stopping first makes this a single-shot build; later SetNewData calls find the chart and
        /// bind directly.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            lblLoading.Hide();
            eventsTypeByClassificationChart = new EventsTypeByClassificationChart();
            eventsTypeByClassificationChart.Dock = DockStyle.Fill;
            eventsTypeByClassificationChart.Parent = panel;
            lock (yvalLock)
            {
            this.eventsTypeByClassificationChart.Chart.Series[0].Points.DataBindXY(xval, new System.Collections.IEnumerable[] { yval });                    
            }
            panel.Show();

        }

        /// <summary>
        /// Sends the current filter with the request; the local totals are not cleared here and
        /// change only when new data arrives.
        /// </summary>
        private void clearStatisticsToolStripMenuItem_Click(Object sender, System.EventArgs e)
        {
            PanelsCreator.SendRequest(this.Name, "", "clearStatistics", new object[] { this.machineName});
        }


        /// <summary>
        /// The menu is cancelled while the loading label is visible, that is, before the chart is
        /// built.
        /// </summary>
        private void contextMenuStrip_Opening(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.lblLoading.Visible)
            {
                e.Cancel = true;
            }
            else
            {
                if (HasOnlyNullValues())
                {
                    this.clearStatisticsToolStripMenuItem.Enabled = false;
                }
                else
                {
                    this.clearStatisticsToolStripMenuItem.Enabled = true;
                }
            }
        }

        #endregion
    
        #region Interface Implementation

        /// <summary>
        /// Method names are matched ignoring case; every branch, and any unknown name, returns
        /// null.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            if (String.Compare(method, "refreshData", true) == 0)
            {
                if (!this.backgroundWorkerRefreshData.IsBusy)
                {
                    // The list for "refreshData" is read from list[1], while the other requests
                    // read list[0].
                    this.backgroundWorkerRefreshData.RunWorkerAsync(list[1]);
                }
                else
                {
                    // CancelAsync only sets CancellationPending, which RefreshData never checks;
                    // the running pass finishes and its completed handler then restarts with
                    // newList.
                    this.backgroundWorkerRefreshData.CancelAsync();
                    this.newList = (List<MachineStats>)list[1];
                    this.listChanged = true;
                }
            }
            else if (String.Compare(method, "machineStatsReceived", true) == 0)
            {
                ReceivedNewStats((List<MachineStats>)list[0]);
            }
            else if (String.Compare(method, "machineChanged", true) == 0)
            {
                // The name is stored even when a machine change is already running; no second run
                // is started in that case.
                this.machineName = (string)list[0];
                if (!this.backgroundWorkerChangeMachine.IsBusy)
                {
                    this.backgroundWorkerChangeMachine.RunWorkerAsync();
                }
            }
            else if (String.Compare(method, "cancelWorker", true) == 0)
            {
                // Only cancellation requests; neither DoWork handler reads CancellationPending, so
                // a running pass still completes.
                if (this.backgroundWorkerRefreshData.IsBusy)
                {
                    this.backgroundWorkerRefreshData.CancelAsync();
                }
                if (this.backgroundWorkerChangeMachine.IsBusy)
                {
                    this.backgroundWorkerChangeMachine.CancelAsync();
                }
            }
            return null;
        }        
       
        #endregion Interface Implementation

        #region Windows Forms Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components owns the timer and the context menu, which are disposed with it.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventsCountByClassificationMonitorPanel));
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
            // EventsCountByClassificationMonitorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.lblLoading);
            this.Name = "EventsCountByClassificationMonitorPanel";
            this.Title = "Events Type By Classification";
            this.Controls.SetChildIndex(this.lblLoading, 0);
            this.Controls.SetChildIndex(this.panel, 0);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
