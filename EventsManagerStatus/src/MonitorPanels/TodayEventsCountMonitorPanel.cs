/*
 * Keeps per-interval event counts for the current day, split into three series by log name, and
 * draws them on a TodayEventsCountChart. Counts arrive in two ways: a full reload from
 * LOG_STATS_RT through DatabaseGateway on "refreshData", and pushed batches on
 * "machineStatsReceived". Both paths fill machineStatsTable, keyed by lowercase machine name, and
 * the three point lists shown on screen. MachineChanged rebuilds the point lists from the table,
 * either by summing every machine or by copying the selected one. statsLock guards the table and
 * the lists, which background workers, OnRequest callers and the UI timers all share; the chart is
 * created on the first timer tick and then redrawn by timerChart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using EventsManagerStatus.Charts;
using EventsManagerStatus.DatabaseModel;
using CalvaTro.UI.ToolStrips;
using GarreNo;
using EventsManagerStatus.Properties;
using monitorop;
using System.Globalization;
using System.Data.SqlClient;
using MonitorData = monitorop.MonitorData;

namespace EventsManagerStatus.MonitorPanels
{
    public class TodayEventsCountMonitorPanel : MonitorPanel
    {
        /// <summary>
        /// Sums SCANNED_MESSAGES per machine, log name and bucket for rows at or after {0}.
        /// RefreshData fills {0} with the start-of-day value and {1} with the interval as a
        /// fraction of a day. The bucket is CEILING((ts - {0}) / {1}), so with 15-minute buckets a
        /// row 20 minutes after {0} gives 1.33, which becomes 2, and a row exactly at {0} gives 0.
        /// UpdateList uses the same ceiling, so database buckets and pushed stats land in the same
        /// slots.
        /// </summary>
        private const string query = @" SELECT MACHINE, LOG_NAME, CEILING((CAST([TIME_STAMP] AS DECIMAL(20, 10)) / {1}) - ({0} / {1})) AS INTERVAL,
                                        SUM(SCANNED_MESSAGES) AS SUM_EVTS
                                        FROM LOG_STATS_RT  
                                        WHERE CAST([TIME_STAMP] AS DECIMAL( 20, 7 )) >= {0}
                                        GROUP BY CEILING((CAST([TIME_STAMP] AS DECIMAL(20, 10)) / {1}) - ({0} / {1})), MACHINE, LOG_NAME
                                        ORDER BY CEILING((CAST([TIME_STAMP] AS DECIMAL(20, 10)) / {1}) - ({0} / {1})) ";

        /// <summary>
        /// Wired to Load in InitializeComponent but empty; setup is done in the constructor and on
        /// the first refresh.
        /// </summary>
        private void TodayEventsCountMonitorPanel_Load(object sender, EventArgs e)
        {
        }

        private DelegateSetNewData delegateSetNewData;

        private string machineName;
        /// <summary>
        /// Bucket width in minutes. Each series holds 1440 / interval + 1 slots (97 for 15).
        /// RefreshData derives the SQL bucket width from this field too, so both stay aligned when
        /// it changes.
        /// </summary>
        private int interval = 15; // minutes for statistics
        private DatabaseGateway databaseGateway = new DatabaseGateway();
        /// <summary>
        /// The values currently plotted, either summed over all machines or taken from one machine,
        /// depending on machineName.
        /// </summary>
        private List<int> winPoints = new List<int>();
        private List<int> w3cPoints = new List<int>();
        private List<int> syslogPoints = new List<int>();
        /// <summary>
        /// Log names that decide which series a count goes to. They stay null until GetLogNames
        /// runs, and callers test winLogs for null to trigger that load.
        /// </summary>
        private List<string> winLogs = null;
        private List<string> w3cLogs = null;
        private List<string> sysLogs = null;
        /// <summary>
        /// Digit grouping passed to formatInfo for the numbers written into the SQL text.
        /// </summary>
        private int[] groupSizes = { 9 };
        /// <summary>
        /// formatInfo formats the SQL literals with 10 decimals; numberFormatInfo formats point
        /// tooltips with no decimals.
        /// </summary>
        private NumberFormatInfo formatInfo = null;
        private NumberFormatInfo numberFormatInfo = null;
        /// <summary>
        /// Per machine (lowercased), three lists of per-slot counts: index 0 for names in winLogs,
        /// 1 for w3cLogs and 2 for sysLogs.
        /// </summary>
        private Dictionary<string, List<List<int>>> machineStatsTable = new Dictionary<string, List<List<int>>>();
        private readonly object statsLock = new object();
        /// <summary>
        /// The day the held data belongs to. Its default value is earlier than today, so the first
        /// check in ReceivedNewStats resets the data.
        /// </summary>
        private DateTime chartMinValue;
        /// <summary>
        /// Set when ReceivedNewStats resets the data for a new day; timerChart_Tick then calls
        /// Initialize on the chart once and clears it.
        /// </summary>
        private bool initializeChart = false;
        /// <summary>
        /// Records a refresh requested while backgroundWorkerRefreshData was busy, so the
        /// completion handler runs it again.
        /// </summary>
        private bool listChanged = false;

        private IContainer components;
        private BackgroundWorker backgroundWorkerRefreshData;
        private Label lblLoading;
        private Timer timer;
        private Panel panel;
        private TodayEventsCountChart todayEventsCountChart;
        private BackgroundWorker backgroundWorkerChangeMachine;
        private Timer timerChart;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem clearStatisticsToolStripMenuItem;

        public TodayEventsCountMonitorPanel()
        {
            InitializeComponent();
            contextMenuStrip.Renderer = new ContextMenuStripRenderer();

            delegateSetNewData = SetNewData;

            // The decimal separator of a new NumberFormatInfo is ".", which RefreshData's
            // Substring relies on.
            formatInfo = new NumberFormatInfo();
            formatInfo.NumberGroupSizes = groupSizes;
            formatInfo.NumberDecimalDigits = 10;

            // Overrides the 30000 set in InitializeComponent, which runs first, so the chart
            // redraws every second.
            timerChart.Interval = 1000;

            // Copies the current culture's number format without user overrides (false), so
            // tooltips use local separators and show whole numbers.
            numberFormatInfo = new CultureInfo(CultureInfo.CurrentCulture.LCID, false).NumberFormat;
            numberFormatInfo.NumberDecimalDigits = 0;
            // Pre-sizes each series to one slot per interval across the day plus slot 0, so later
            // index writes never need to grow the lists.
            for (int i = 0; i < ((1440 / interval) + 1); i++)
            {
                winPoints.Add(0);
                w3cPoints.Add(0);
                syslogPoints.Add(0);
            }
        }

        /// <summary>
        /// Builds a fresh machine entry: three zero-filled lists of the same size as the UI lists,
        /// ordered as in machineStatsTable.
        /// </summary>
        private List<List<int>> CreateEmptyList()
        {
            List<List<int>> newValue = new List<List<int>>();
            int size = ((1440 / interval) + 1);
            for (int i = 0; i < 3; i++)
            {
                List<int> tmpList = new List<int>();
                for (int n = 0; n < size; n++)
                {
                    tmpList.Add(0);
                }
                newValue.Add(tmpList);
            }
            return newValue;
        }

        /// <summary>
        /// Zeros the lists in place, keeping their length. It walks winPoints.Count, so all three
        /// lists must have the same length.
        /// </summary>
        private void EmptyUiLists()
        {
            for (int i = 0; i < winPoints.Count; i++)
            {
                winPoints[i] = 0;
                w3cPoints[i] = 0;
                syslogPoints[i] = 0;
            }
        }

        /// <summary>
        /// Adds one stat to the slot for its time of day: at 00:20 with interval 15, ceiling(1.33)
        /// gives slot 2; 00:15 gives 1 and 00:00 gives 0. The first matching log-name list wins,
        /// and a log name found in none of them is dropped. Callers must have loaded the log names
        /// first.
        /// </summary>
        private List<List<int>> UpdateList(List<List<int>> list, MonitorData.MachineStats machineStats)
        {
            int positionInGraph = (int)Math.Ceiling(machineStats.TimeStamp.TimeOfDay.TotalMinutes / (double)interval);
            if (winLogs.Contains(machineStats.LogName))
            {
                list[0][positionInGraph] = list[0][positionInGraph] + machineStats.ScannedMessages;
            }
            else if (w3cLogs.Contains(machineStats.LogName))
            {
                list[1][positionInGraph] = list[1][positionInGraph] + machineStats.ScannedMessages;
            }
            else if (sysLogs.Contains(machineStats.LogName))
            {
                list[2][positionInGraph] = list[2][positionInGraph] + machineStats.ScannedMessages;
            }
            return list;
        }

        /// <summary>
        /// Updates the plotted lists directly, but only when no machine is selected (the aggregate
        /// view) or when the stat's machine matches the selection, ignoring case.
        /// </summary>
        private void AddMachineStatsToUiLists(MonitorData.MachineStats machineStats)
        {
            int positionInGraph = (int)Math.Ceiling(machineStats.TimeStamp.TimeOfDay.TotalMinutes / (double)interval);
            if (string.IsNullOrEmpty(machineName) || string.Compare(machineName, machineStats.Machine, true) == 0)
            {
                if (winLogs.Contains(machineStats.LogName))
                {
                    winPoints[positionInGraph] = winPoints[positionInGraph] + machineStats.ScannedMessages;
                }
                else if (w3cLogs.Contains(machineStats.LogName))
                {
                    w3cPoints[positionInGraph] = w3cPoints[positionInGraph] + machineStats.ScannedMessages;
                }
                else if (sysLogs.Contains(machineStats.LogName))
                {
                    syslogPoints[positionInGraph] = syslogPoints[positionInGraph] + machineStats.ScannedMessages;
                }
            }
        }

        /// <summary>
        /// Keys by ToLower so machine names differing only in case share one entry. An exception is
        /// logged, and the rest of the batch still goes through.
        /// </summary>
        private void AddMachineStatsToInternalList(MonitorData.MachineStats machineStats)
        {
            try
            {
                if (machineStatsTable.ContainsKey(machineStats.Machine.ToLower()))
                {
                    machineStatsTable[machineStats.Machine.ToLower()] = UpdateList(machineStatsTable[machineStats.Machine.ToLower()], machineStats);
                }
                else
                {
                    machineStatsTable.Add(machineStats.Machine.ToLower(), UpdateList(CreateEmptyList(), machineStats));
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the plotted lists from machineStatsTable for the current machineName and sets
        /// the clear-menu text to match. Every caller holds statsLock.
        /// </summary>
        private void MachineChanged()
        {
            try
            {

                if (string.IsNullOrEmpty(machineName)) // aggregated data
                {
                    EmptyUiLists();
                    clearStatisticsToolStripMenuItem.Text = Resources.clearAllStatistics;
                    // Sums every machine slot by slot into the zeroed lists, giving the aggregate
                    // view.
                    foreach (List<List<int>> eventsMachine in machineStatsTable.Values)
                    {
                        for (int i = 0; i < eventsMachine[0].Count; i++)
                        {
                            winPoints[i] = winPoints[i] + eventsMachine[0][i];
                        }
                        for (int i = 0; i < eventsMachine[1].Count; i++)
                        {
                            w3cPoints[i] = w3cPoints[i] + eventsMachine[1][i];
                        }
                        for (int i = 0; i < eventsMachine[2].Count; i++)
                        {
                            syslogPoints[i] = syslogPoints[i] + eventsMachine[2][i];
                        }
                    }
                }
                else // machine specific
                {
                    clearStatisticsToolStripMenuItem.Text = string.Format(Resources.clearAllStatisticsMachine, machineName);

                    if (machineStatsTable.ContainsKey(machineName.ToLower()))
                    {
                        List<List<int>> eventsMachine = machineStatsTable[machineName.ToLower()];
                        // Copies the machine's counts into the plotted lists, so later edits to
                        // the table entry do not reach the plot until MachineChanged runs again.
                        winPoints.Clear();
                        winPoints.AddRange(eventsMachine[0]);

                        w3cPoints.Clear();
                        w3cPoints.AddRange(eventsMachine[1]);

                        syslogPoints.Clear();
                        syslogPoints.AddRange(eventsMachine[2]);
                    }
                    else
                    {
                        // A selected machine with no data yet shows all zeros.
                        EmptyUiLists();
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Merges a pushed batch into both the plotted lists and the table. It is called from
        /// OnRequest with statsLock held.
        /// </summary>
        private void ReceivedNewStats(List<MonitorData.MachineStats> machineStats)
        {
            try
            {
                if (winLogs == null)
                {
                    GetLogNames();
                }
                // reset graph
                if (chartMinValue < DateTime.Today)
                {
                    initializeChart = true;
                    machineStatsTable.Clear();
                    EmptyUiLists();
                    chartMinValue = DateTime.Today;
                }
                for (int i = 0; i < machineStats.Count; i++)
                {
                    AddMachineStatsToUiLists(machineStats[i]);
                    AddMachineStatsToInternalList(machineStats[i]);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Expects the reply to be an object array whose first three items are the
        /// List&lt;string&gt; name sets, in the same order as the series indexes.
        /// </summary>
        private void GetLogNames()
        {
            Object[] logNames = (Object[])PanelsCreator.SendRequest(Name, "", "getLogNames", null);
            winLogs = (List<string>)logNames[0];
            w3cLogs = (List<string>)logNames[1];
            sysLogs = (List<string>)logNames[2];
        }

        /// <summary>
        /// Reloads today's counts from the database into machineStatsTable only; the plotted lists
        /// are rebuilt afterwards by RefreshData through MachineChanged.
        /// </summary>
        private void GetStats()
        {
            try
            {
                // Clears under the lock before querying, so a reader that takes the lock during
                // the load sees partial data rather than a mix of old and new.
                lock (statsLock)
                {
                    EmptyUiLists();
                    machineStatsTable.Clear();
                }
                // Skips the query unless the request with "isConnected" returns true; in that case
                // the table stays empty.
                if ((bool)PanelsCreator.SendRequest(Name, "DatabaseBackendMonitorPanel", "isConnected", null))
                {
                    SqlDataReader sqlReader = databaseGateway.GetData();
                    while (sqlReader.Read())
                    {
                        try
                        {
                            //MACHINE, LOG_NAME, INTERVAL, SUM_EVTS
                            string machine = "";
                            string logName = "";
                            int interval = 0;
                            int scanned = 0;

                            if (!sqlReader.IsDBNull(0))
                            {
                                machine = sqlReader.GetString(0);
                            }
                            if (!sqlReader.IsDBNull(1))
                            {
                                logName = sqlReader.GetString(1);
                            }
                            if (!sqlReader.IsDBNull(2))
                            {
                                // The bucket comes back as a SQL decimal and is converted to an
                                // int slot. This local interval hides the field of the same name.
                                interval = (int)(decimal)sqlReader.GetSqlDecimal(2);
                            }
                            if (!sqlReader.IsDBNull(3))
                            {
                                scanned = sqlReader.GetInt32(3);
                            }

                            #region write in the dictionary
                            // The lock is taken per row, so pushed batches can interleave with the
                            // load.
                            lock (statsLock)
                            {
                                List<List<int>> values;
                                if (machineStatsTable.ContainsKey(machine.ToLower()))
                                {
                                    values = machineStatsTable[machine.ToLower()];
                                }
                                else
                                {
                                    values = CreateEmptyList();
                                    machineStatsTable.Add(machine.ToLower(), values);
                                }

                                // Classifies the row by log name in the same order as UpdateList;
                                // a row whose name is in no list only creates the machine entry.
                                if (winLogs.Contains(logName))
                                {
                                    values[0][interval] = values[0][interval] + scanned;
                                }
                                else if (w3cLogs.Contains(logName))
                                {
                                    values[1][interval] = values[1][interval] + scanned;
                                }
                                else if (sysLogs.Contains(logName))
                                {
                                    values[2][interval] = values[2][interval] + scanned;
                                }
                                machineStatsTable[machine.ToLower()] = values;
                            }
                            #endregion
                        }
                        catch (Exception exc)
                        {
                            LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", exc.Message);
                        }
                    }
                    sqlReader.Close();
                    databaseGateway.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        #region refresh data
        private void RefreshData()
        {
            try
            {
                if (winLogs == null)
                {
                    GetLogNames();
                }

                // Midnight today.
                DateTime d = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                // The start-of-day literal for {0}: the OLE Automation date of midnight minus 2,
                // with 10 decimals.
                string beginOfDayOffset = (d.ToOADate() - 2).ToString("N", formatInfo);

                d = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, interval, 0);
                // Computes the 00:interval value the same way, then keeps only the text from "."
                // on and prefixes "0". That leaves the interval as a day fraction, such as
                // 0.0104166667 for 15 minutes.
                string oaInterval = (d.ToOADate() - 2).ToString("N", formatInfo);
                oaInterval = "0" + oaInterval.Substring(oaInterval.IndexOf("."));

                databaseGateway.CmdText = string.Format(query, beginOfDayOffset, oaInterval);

                // Loads the table first, then rebuilds the plotted lists for the current selection
                // under the lock.
                GetStats();
                lock (statsLock)
                {
                    MachineChanged();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }
        #endregion

        private delegate void DelegateSetNewData();
        /// <summary>
        /// Redraws all three series from the plotted lists. If the chart does not exist yet, it
        /// starts timer instead, whose tick creates the chart.
        /// </summary>
        private void SetNewData()
        {
            try
            {
                if (todayEventsCountChart != null)
                {
                    lock (statsLock)
                    {
                        AddPoints(winPoints, 0);
                        AddPoints(w3cPoints, 1);
                        AddPoints(syslogPoints, 2);
                    }
                    todayEventsCountChart.Chart.Invalidate();
                }
                else
                {
                    timer.Start();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        #region Routines to fill the history chart
        /// <summary>
        /// Replaces the series with one point per slot at today plus interval * i. The first slot
        /// later than now is plotted at now and ends the loop. At 10:07 with 15 minutes, slot 41
        /// (10:15) is drawn at 10:07 and later slots are skipped. Zero points get no marker, and
        /// other points get a tooltip with the count.
        /// </summary>
        private void AddPoints(List<int> points, int seriesIndex)
        {
            try
            {
                todayEventsCountChart.Chart.Series[seriesIndex].Points.Clear();
                bool exitFor = false;
                for (int i = 0; i < points.Count && !exitFor; i++)
                {
                    DateTime d = DateTime.Today.AddMinutes(interval * i);
                    if (d > DateTime.Now)
                    {
                        d = DateTime.Now;
                        exitFor = true;
                    }
                    int index = todayEventsCountChart.Chart.Series[seriesIndex].Points.AddXY(d.ToOADate(), points[i]);
                    if (points[i] == 0)
                    {
                        todayEventsCountChart.Chart.Series[seriesIndex].Points[index].MarkerStyle = Dundas.Charting.WinControl.MarkerStyle.None;
                    }
                    else
                    {
                        todayEventsCountChart.Chart.Series[seriesIndex].Points[index].ToolTip = points[i].ToString("N", numberFormatInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Returns true when every point's Y value is 0, when the series is empty, or when reading
        /// it throws.
        /// </summary>
        private bool HasOnlyNullValues(int seriesIndex)
        {
            try
            {
                for (int i = 0; i < todayEventsCountChart.Chart.Series[seriesIndex].Points.Count; i++)
				{
                    if (todayEventsCountChart.Chart.Series[seriesIndex].Points[i].YValues[0] != 0)
                    {
                        return false; // there are non-null values
                    }
				}
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
            return true;
        }
        #endregion

        #region events
        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// Runs a requested refresh once more if one came in during the last run. Otherwise it
        /// pushes the results to the chart on the UI thread.
        /// </summary>
        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (listChanged)
            {
                backgroundWorkerRefreshData.RunWorkerAsync();
                listChanged = false;
            }
            else
            {
                SetNewData();
            }

        }

        private void backgroundWorkerChangeMachine_DoWork(object sender, DoWorkEventArgs e)
        {
            lock (statsLock)
            {
                MachineChanged();
            }
        }

        /// <summary>
        /// Reports the change as finished, redraws, and restarts timerChart, which OnRequest
        /// stopped before starting the worker.
        /// </summary>
        private void backgroundWorkerChangeMachine_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            PanelsCreator.SendRequest(Name, "", "computerChangedFinished");
            SetNewData();
            if (todayEventsCountChart != null)
            {
                timerChart.Start();
            }
        }

        /// <summary>
        /// One-shot: hides the loading label, creates the chart in panel, draws it and starts the
        /// periodic redraw.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            lblLoading.Hide();
            chartMinValue = DateTime.Today;
            todayEventsCountChart = new EventsManagerStatus.Charts.TodayEventsCountChart();
            todayEventsCountChart.Dock = System.Windows.Forms.DockStyle.Fill;
            todayEventsCountChart.Parent = panel;
            panel.Show();
            SetNewData();
            timerChart.Start();
        }

        /// <summary>
        /// On a day change it reinitializes the chart and clears all data; after a reset done by
        /// ReceivedNewStats it only reinitializes. It redraws in both cases.
        /// </summary>
        private void timerChart_Tick(object sender, EventArgs e)
        {
            if (chartMinValue < DateTime.Today)
            {
                todayEventsCountChart.Initialize();
                lock (statsLock)
                {
                    machineStatsTable.Clear();
                    EmptyUiLists();
                }
                chartMinValue = DateTime.Today;
            }
            else if (initializeChart)
            {
                initializeChart = false;
                todayEventsCountChart.Initialize();
            }
            SetNewData();
        }

        private void clearStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PanelsCreator.SendRequest(Name, "", "clearStatistics", machineName);
        }

        /// <summary>
        /// The menu is blocked while the chart is still loading. Its clear item is enabled only
        /// when some series has a nonzero value.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (lblLoading.Visible)
            {
                e.Cancel = true;
                return;
            }
            bool hasValuesToClear = true;
            for (int i = 0; i < todayEventsCountChart.Chart.Series.Count; i++)
            {
                if (!HasOnlyNullValues(i))
                {
                    hasValuesToClear = false;
                    break;
                }
            }
            if (hasValuesToClear)
            {
                clearStatisticsToolStripMenuItem.Enabled = false;
            }
            else
            {
                clearStatisticsToolStripMenuItem.Enabled = true;
            }
        }
        #endregion

        #region MonitorPanel Implementation
        /// <summary>
        /// Dispatches requests by method name, ignoring case. Unknown methods are ignored, and
        /// every path returns null.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            if (string.Compare(method, "refreshData", true) == 0)
            {
                // An optional first argument "refreshConnection" makes the gateway reconnect
                // before the reload.
                if (list.Length > 0 && string.Compare((string)list[0], "refreshConnection", true) == 0)
                {
                    databaseGateway.RefreshConnection();
                }
                if (!backgroundWorkerRefreshData.IsBusy)
                {
                    backgroundWorkerRefreshData.RunWorkerAsync();
                }
                else
                {
                    // A refresh requested while one is running is not queued separately; it only
                    // sets the flag that triggers one more run.
                    listChanged = true;
                }
            }
            else if (string.Compare(method, "machineStatsReceived", true) == 0)
            {
                lock (statsLock)
                {
                    ReceivedNewStats((List<MonitorData.MachineStats>)list[0]);
                }
            }
            else if (string.Compare(method, "machineChanged", true) == 0)
            {
                // The name is stored even when the worker is busy; in that case no new run starts,
                // and the next MachineChanged call picks up the name.
                machineName = (string)list[0];
                if (!backgroundWorkerChangeMachine.IsBusy)
                {
                    timerChart.Stop();
                    backgroundWorkerChangeMachine.RunWorkerAsync();
                }
            }
            else if (string.Compare(method, "cancelWorker", true) == 0)
            {
                // Requests cancellation of whichever workers are running.
                if (backgroundWorkerRefreshData.IsBusy)
                {
                    backgroundWorkerRefreshData.CancelAsync();
                }
                if (backgroundWorkerChangeMachine.IsBusy)
                {
                    backgroundWorkerChangeMachine.CancelAsync();
                }
            }
            return null;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Disposes the components container, which owns the two timers and the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TodayEventsCountMonitorPanel));
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.lblLoading = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panel = new System.Windows.Forms.Panel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerChangeMachine = new System.ComponentModel.BackgroundWorker();
            this.timerChart = new System.Windows.Forms.Timer(this.components);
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
            // timerChart
            // 
            this.timerChart.Interval = 30000;
            this.timerChart.Tick += new System.EventHandler(this.timerChart_Tick);
            // 
            // TodayEventsCountMonitorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel);
            this.Controls.Add(this.lblLoading);
            this.Name = "TodayEventsCountMonitorPanel";
            this.Title = "Events Count For Today";
            this.Load += new System.EventHandler(this.TodayEventsCountMonitorPanel_Load);
            this.Controls.SetChildIndex(this.lblLoading, 0);
            this.Controls.SetChildIndex(this.panel, 0);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
