using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using monitorop;
using EventsManagerStatus.Properties;
using EventsManagerStatus.DatabaseModel;
using selmcrmi.DbStructure;
using selmcrmi;
using MonitorData = monitorop.MonitorData;

namespace EventsManagerStatus.MonitorPanels
{
    /// <summary>
    /// Monitor panel that charts the events count by classification.
    /// </summary>
    public class GlobalEventsCountClasiffMonitorPanel : MonitorPanel
    {
        private DatabaseGateway databaseGateway = new DatabaseGateway();

        /// <summary>
        /// One row per machine, with MACHINE first and the six sums after it. RefreshData reads
        /// them by ordinals 1 to 6 in the order of xval, so the column order must stay as it is.
        /// </summary>
        private const string query = "SELECT MACHINE, SUM(CRITICAL_SEC_MSGS) AS SUM_CRITICAL, SUM(HIGH_SEC_MSGS) AS SUM_HIGH,  SUM(MEDIUM_SEC_MSGS) AS SUM_MEDIUM,  SUM(LOW_SEC_MSGS) AS SUM_LOW, SUM(UNCLASSIFIED_MSGS)AS SUM_UNCLASSIFIED, SUM(NOISE_MSGS)AS SUM_NOISE FROM LOG_STATS GROUP BY MACHINE";
		private string selectSql = "";

        /// <summary>
        /// Delegate to update the chart.
        /// </summary>
        private delegate void DelegateSetNewData();
        private DelegateSetNewData delegateSetNewData;

        /// <summary>
        /// A list of names for the x axis.
        /// </summary>
        private string[] xval = new string[] { Resources.critical, Resources.high, Resources.medium, Resources.low, Resources.unclassified, Resources.noise }; //a list of names for the x axis

        /// <summary>
        /// A list of values for the y axis.
        /// </summary>
        private double[] yval = new double[6];

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
        private Label lblLoading;
        private System.Windows.Forms.Timer timer;
        private Panel panel;
        private EventsManagerStatus.Charts.EventsTypeByClassificationChart eventsTypeByClassificationChart;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem clearStatisticsToolStripMenuItem;


        /// <summary>
        /// Constructor.
        /// </summary>
        public GlobalEventsCountClasiffMonitorPanel()
		{
			//		
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            contextMenuStrip.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
            this.delegateSetNewData = new DelegateSetNewData(SetNewData);

            //set the select query string
            this.selectSql = query;
        }

        /// <summary>
        /// Helper used to calculate the values for the chart.
        /// </summary>
        /// <param name="machineStats">Data contaning machine information.</param>
        private void AddMachineStats(MonitorData.MachineStats machineStats)
        {
            //we should register all the event's types here...
            this.yval[0] += machineStats.CriticalSecMessages;
            // Slots follow the xval order: critical, high, medium, low, unclassified, noise.
            this.yval[1] += machineStats.HighSecMessages;
            this.yval[2] += machineStats.MediumSecMessages;
            this.yval[3] += machineStats.LowSecMessages;
            this.yval[4] += machineStats.UnclassifiedMessages;
            this.yval[5] += machineStats.NoiseMessages;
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
                // There is no machine or log filter here. Every stat in the packet is added on top
                // of the totals last read from the database.
                lock (this.yval)
                {
                for (int i = 0; i < machineStats.Count; i++)
                    this.AddMachineStats(machineStats[i]);
                }
                if (this.eventsTypeByClassificationChart != null)
                    this.eventsTypeByClassificationChart.Invoke(this.delegateSetNewData);
            }
            catch (Exception exc)
            {
                GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.errorLog, "Exception: {0}", exc.Message);
            }
        }

        /// <summary>
        /// Refreshes data from the chart by updating the chart with appropriate data
        /// </summary>
        private void RefreshData()
        {
			try
			{
                lock (this.yval)
                {
                // The query returns full totals, so the bars start from zero. If the database is
                // not connected they stay at zero and the chart shows empty bars.
                for (int i = 0; i < this.yval.Length; i++)
                    this.yval[i] = 0;

				// The cast needs the reply to be a bool. Anything else throws and lands in the
				// outer catch with the bars already zeroed.
				if((bool)this.PanelsCreator.SendRequest(this.Name, "DatabaseBackendMonitorPanel", "isConnected", null))
				{
					this.databaseGateway.CmdText = this.selectSql;
					System.Data.SqlClient.SqlDataReader rs = databaseGateway.GetData();
					while (rs.Read())
					{
                        // A failure on one row, such as a sum that GetInt32 cannot read as an
                        // Int32, is logged and only that row is dropped.
                        try
                        {
                            MonitorData.MachineStats machineStats = new MonitorData.MachineStats();
                            // A NULL column leaves that field at the value MachineStats is created
                            // with.
                            if (!rs.IsDBNull(0))
                                machineStats.Machine = rs.GetString(0);
                            if (!rs.IsDBNull(1))
                                machineStats.CriticalSecMessages = rs.GetInt32(1);
                            if (!rs.IsDBNull(2))
                                machineStats.HighSecMessages = rs.GetInt32(2);
                            if (!rs.IsDBNull(3))
                                machineStats.MediumSecMessages = rs.GetInt32(3);
                            if (!rs.IsDBNull(4))
                                machineStats.LowSecMessages = rs.GetInt32(4);
                            if (!rs.IsDBNull(5))
                                machineStats.UnclassifiedMessages = rs.GetInt32(5);
                            if (!rs.IsDBNull(6))
                                machineStats.NoiseMessages = rs.GetInt32(6);
                            // The machine name is read but not used for filtering: every machine's
                            // row is summed into the same bars.
                            this.AddMachineStats(machineStats);
                        }
                        catch (Exception exc)
                        {
                            GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.errorLog, "Exception: {0}", exc.Message);
                        }
					}
					rs.Close();					
					//close the connection
					databaseGateway.CloseConnection();
				}
                }
			}
			catch (Exception exc)
			{
				GarreNo.LANDETROLog.LogEntry( GarreNo.LANDETROLogType.errorLog, "Exception: {0}", exc.Message);
			}
        }

        /// <summary>
        /// Sets new data on the chart.
        /// </summary>
        private void SetNewData()
        {
            try
            {
                if (this.eventsTypeByClassificationChart != null)
                    this.eventsTypeByClassificationChart.Chart.Series[0].Points.DataBindXY(xval, yval);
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
            this.RefreshData();
        }

        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.SetNewData();
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Stopped first so the chart is built only once. Its bind shows the values gathered before
        /// it existed.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            lblLoading.Hide();
            this.eventsTypeByClassificationChart = new EventsManagerStatus.Charts.EventsTypeByClassificationChart();
            this.eventsTypeByClassificationChart.Dock = DockStyle.Fill;
            this.eventsTypeByClassificationChart.Parent = panel;
            this.eventsTypeByClassificationChart.Chart.Series[0].Points.DataBindXY(xval, yval);
            panel.Show();
        }

        private void clearStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //we need to clear the statistics from all machines, an empt string means that:
            this.PanelsCreator.SendRequest(this.Name, "", "clearStatistics", "");
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            //just in case it opens before the timer_tick function:
            if (this.lblLoading.Visible)
            {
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
			// When the first argument is "refreshConnection", the gateway is refreshed on this
			// thread before the worker starts, so the next query uses it. Unlike
			// WinEvtCountByEvtLog, a refresh arriving while the worker is busy is dropped, not
			// queued.
			if( string.Compare(method, "refreshData", true) == 0 ) 
			{
				//if connection has to be refreshed
				if(list.Length >  0 && string.Compare((string)list[0], "refreshConnection", true) == 0)
					databaseGateway.RefreshConnection();

                //refresh the chart:
                if (!this.backgroundWorkerRefreshData.IsBusy)
                    this.backgroundWorkerRefreshData.RunWorkerAsync();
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

			#region cancelWorker subfunction
			else if (string.Compare(method,"cancelWorker",true) == 0)
			{
                if (this.backgroundWorkerRefreshData.IsBusy)
                    this.backgroundWorkerRefreshData.CancelAsync();
			}
			#endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalEventsCountClasiffMonitorPanel));
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.lblLoading = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panel = new System.Windows.Forms.Panel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
            // GlobalEventsCountClasiffMonitorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.lblLoading);
            this.Name = "GlobalEventsCountClasiffMonitorPanel";
            base.Title = "Events Type By Classification";
            base.TitleIcon = global::EventsManagerStatus.Properties.Resources.shell32_275;
            this.Controls.SetChildIndex(this.lblLoading, 0);
            this.Controls.SetChildIndex(this.panel, 0);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
