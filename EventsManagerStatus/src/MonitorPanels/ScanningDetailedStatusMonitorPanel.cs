/*
 * Shows, for each machine, how many Windows, W3C and syslog messages have been scanned and when
 * the last scan happened, in a grid that asks for each cell as it draws. Requests arrive through
 * OnRequest: "refreshData" rebuilds all totals on a BackgroundWorker, "machineStatsReceived" adds
 * counts onto the current totals, and "refreshComputerList" replaces the machine list that defines
 * the rows. The totals live in machinesStatus, keyed by lowercased machine name and guarded by a
 * lock on that dictionary. computersList sets row order and is sorted in place when a header is
 * clicked. Log names must be fetched before any stats are classified, and both update paths do
 * this on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using EventsManagerStatus.DatabaseModel;

using GarreNo;

using monitorop;
using monitorop.MonitorData;

namespace EventsManagerStatus.MonitorPanels
{
  public class ScanningDetailedStatusMonitorPanel : MonitorPanel
  {
    #region Fields
    private DatabaseGateway databaseGateway = new DatabaseGateway();
    /// <summary>
    /// Shared by the worker thread, request callers and the UI thread, so each read or write here
    /// takes a lock on this dictionary.
    /// </summary>
    private Dictionary<string, MachineStatus> machinesStatus = new Dictionary<string, MachineStatus>();
    /// <summary>
    /// Defines the grid rows and their order; refreshComputerList replaces it whole, and SetNewData
    /// sorts it in place.
    /// </summary>
    private List<string> computersList = new List<string>();
    private System.ComponentModel.IContainer components;
    private BackgroundWorker backgroundWorkerRefreshData;
    private System.Windows.Forms.DataGridView dataGridView;
    private System.Windows.Forms.Label lblLoading;
    private System.Windows.Forms.Label lblEmptyList;
    private System.Windows.Forms.ImageList imageList;
    private System.Windows.Forms.DataGridViewImageColumn imageColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMachine;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnWinEvtCount;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnW3CEvtCount;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSyslogMessagesCount;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLastScanDate;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
    /// <summary>
    /// Kept as delegate instances so Control.Invoke can run SetNewData and RefreshGrid on the UI
    /// thread from other threads.
    /// </summary>
    private DelegateSetNewData delegateSetNewData;
    private DelegateRefreshGrid delegateRefreshGrid;
    /// <summary>
    /// Null until GetLogNames runs; both update paths test winLogs for null to decide whether to
    /// fetch.
    /// </summary>
    private List<string> winLogs;
    private List<string> w3cLogs;
    private List<string> sysLogs;
    private NumberFormatInfo numberFormatInfo;
    /// <summary>
    /// Starts as SortOrder.None, the enum default, so rows keep arrival order until a header is
    /// clicked.
    /// </summary>
    private SortOrder sortOrder;
    /// <summary>
    /// Pending list for a refresh that arrived while the worker was busy; OnRequest sets it and
    /// RunWorkerCompleted consumes it together with listChanged.
    /// </summary>
    private List<MachineStats> newList;
    private bool listChanged;
    #endregion

		#region Constructor

    public ScanningDetailedStatusMonitorPanel()
    {
      InitializeComponent();
      delegateSetNewData = SetNewData;
      delegateRefreshGrid = RefreshGrid;
      // Builds the culture with useUserOverride false so user number customizations are ignored. A
      // freshly built culture is writable, so its decimal digits can be set.
      numberFormatInfo = new CultureInfo(CultureInfo.CurrentCulture.LCID, false).NumberFormat;
      // Used by all three count columns, so every count shows as a whole number.
      numberFormatInfo.NumberDecimalDigits = 0;
    }

    #endregion
    #region Protected Functions

    /// <summary>
    /// components holds the imageList; the grid and labels are child controls and are disposed
    /// through the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion
    #region Private Functions

    /// <summary>
    /// Drops stats for machines no longer in computersList, comparing names case-insensitively.
    /// Returns true if anything was removed.
    /// </summary>
    private bool RemoveMachines()
    {
      bool retValue = false;
      List<string> toBeRemoved = new List<string>();
      // Enumerates a snapshot so the dictionary is never changed while it is being iterated.
      Dictionary<string, MachineStatus> copy = new Dictionary<string,MachineStatus>(machinesStatus);

      foreach (string machine in copy.Keys)
      {
        // Keys are lowercase while list entries may not be, so the match ignores case; key "srv01"
        // is kept when the list holds "SRV01".
        if (FindInComputerList(machine) == -1)
        {
          toBeRemoved.Add(machine);
          retValue = true;
        }
      }

      if (retValue)
      {
        for (int i = toBeRemoved.Count - 1; i >= 0; i--)
        {
          machinesStatus.Remove(toBeRemoved[i]);
        }
      }

      return retValue;
    }
    /// <summary>
    /// Linear scan that returns the first case-insensitive match or -1, so RemoveMachines does one
    /// full scan for each stored machine.
    /// </summary>
    private int FindInComputerList(string machine)
    {
      int index = -1;
      for (int i = 0; i < computersList.Count; i++)
      {
        if (string.Compare(computersList[i], machine, true) == 0)
        {
          index = i;
          break;
        }
      }

      return index;
    }
    /// <summary>
    /// Clears all totals before rebuilding. Each item has its own try, so one bad entry does not
    /// stop the rest.
    /// </summary>
    private void GetMachinesStatus(List<MachineStats> machineStatsList)
    {
      // The lock is held for the whole rebuild, so CellValueNeeded waits rather than reading an
      // emptied or half-filled dictionary.
      lock (machinesStatus)
      {
        machinesStatus.Clear();
        // The outer try catches failures outside the per-item loop, such as a null list throwing
        // on Count.
        try
        {
          for (int i = 0; i < machineStatsList.Count; i++)
          {
            try
            {
              AddMachineStats(machineStatsList[i]);
            }
            catch (Exception ex)
            {
              LANDETROLog.LogEntry(LANDETROLogType.Fatal, "Exception: {0}", ex.Message);
            }
          }
        }
        catch (Exception ex)
        {
          LANDETROLog.LogEntry(LANDETROLogType.Fatal, "Exception: {0}", ex.Message);
        }
      }
    }
    /// <summary>
    /// The reply must be an array of three string lists: Windows, W3C, then syslog log names. They
    /// are fetched once, on first use.
    /// </summary>
    private void GetLogNames()
    {
      // The request goes out under this panel's Name; a reply of another shape throws on a cast,
      // and callers catch and log it.
      object[] retObj = (object[])(PanelsCreator.SendRequest(Name, "", "getLogNames", null));
      winLogs = (List<string>)retObj[0];
      w3cLogs = (List<string>)retObj[1];
      sysLogs = (List<string>)retObj[2];
    }
    /// <summary>
    /// Stats are keyed by the lowercased machine name; CellValueNeeded lowercases before lookup, so
    /// both must stay in step. A log name is checked against the Windows, W3C and syslog lists in
    /// that order and counts only in the first match; a log in none of them still updates
    /// LastActivity.
    /// </summary>
    private void AddMachineStats(MachineStats machineStats)
    {
      try
      {
        // Callers hold the lock on machinesStatus, so the ContainsKey check and the later Add or
        // write-back cannot interleave with another update.
        if (machinesStatus.ContainsKey(machineStats.Machine.ToLower()))
        {
          MachineStatus statusTmp = machinesStatus[machineStats.Machine.ToLower()];

          // Example: stored WinEvtCount 10 plus an incoming Windows entry with ScannedMessages 5
          // gives 15; an unmatched log name adds nothing.
          if (winLogs.Contains(machineStats.LogName))
          {
            statusTmp.WinEvtCount = statusTmp.WinEvtCount + machineStats.ScannedMessages;
          }
          else if (w3cLogs.Contains(machineStats.LogName))
          {
            statusTmp.W3CEvtCount = statusTmp.W3CEvtCount + machineStats.ScannedMessages;
          }
          else if (sysLogs.Contains(machineStats.LogName))
          {
            statusTmp.SyslogEvtCount = statusTmp.SyslogEvtCount + machineStats.ScannedMessages;
          }

          // Keeps the latest timestamp seen, so stats arriving out of order never move the last
          // scan time backwards.
          if (statusTmp.LastActivity < machineStats.TimeStamp)
          {
            statusTmp.LastActivity = machineStats.TimeStamp;
          }

          // MachineStatus is a struct, so statusTmp is a copy and must be written back or the
          // update is lost.
          machinesStatus[machineStats.Machine.ToLower()] = statusTmp;
        }
        else
        {
          // A new struct starts every count at 0, including SyslogEvtCount.
          MachineStatus status = new MachineStatus();
          // A new entry takes its timestamp even when its log name is in none of the three lists.
          status.LastActivity = machineStats.TimeStamp;
          status.WinEvtCount = 0;
          status.W3CEvtCount = 0;
          if (winLogs.Contains(machineStats.LogName))
          {
            status.WinEvtCount = status.WinEvtCount + machineStats.ScannedMessages;
          }
          else if (w3cLogs.Contains(machineStats.LogName))
          {
            status.W3CEvtCount = status.W3CEvtCount + machineStats.ScannedMessages;
          }
          else if (sysLogs.Contains(machineStats.LogName))
          {
            status.SyslogEvtCount = status.SyslogEvtCount + machineStats.ScannedMessages;
          }

          // Cannot collide with an existing key, because ContainsKey was false for the same
          // lowercased name.
          machinesStatus.Add(machineStats.Machine.ToLower(), status);
        }
      }
      catch (Exception ex)
      {
        LANDETROLog.LogEntry(LANDETROLogType.Fatal, "Exception: {0}", ex.Message);
      }
    }
    /// <summary>
    /// Adds the incoming counts onto the existing totals, unlike RefreshData, which rebuilds them
    /// from scratch.
    /// </summary>
    private void ReceivedNewStats(List<MachineStats> machineStats)
    {
      try
      {
        // Log names must exist before AddMachineStats, which calls Contains on all three lists.
        if (winLogs == null)
        {
          GetLogNames();
        }

        // Unlike RefreshData, this runs on the caller's thread, so the totals are updated under
        // the lock and only the repaint is marshalled.
        lock (machinesStatus)
        {
          for (int i = 0; i < machineStats.Count; i++)
          {
            AddMachineStats(machineStats[i]);
          }
        }

        // Invoke runs the repaint synchronously on the UI thread that owns the grid.
        dataGridView.Invoke(delegateRefreshGrid);
      }
      catch (Exception ex)
      {
        LANDETROLog.LogEntry(LANDETROLogType.Fatal, "Exception: {0}", ex.Message);
      }
    }
    /// <summary>
    /// Runs on the worker thread from DoWork and touches no controls; the grid is updated
    /// afterwards in RunWorkerCompleted. It never checks the worker's cancellation flag, so a
    /// started run always finishes.
    /// </summary>
    private void RefreshData(List<MachineStats> machineStatsList)
    {
      try
      {
        if (winLogs == null)
        {
          GetLogNames();
        }

        GetMachinesStatus(machineStatsList);
      }
      catch (Exception ex)
      {
        LANDETROLog.LogEntry(LANDETROLogType.Fatal, "Exception: {0}", ex.Message);
      }
    }
    /// <summary>
    /// With SortOrder.None the list keeps the order in which it was received. The row count drives
    /// the virtual-mode grid.
    /// </summary>
    private void SetNewData()
    {
      // Touches controls, so it must run on the UI thread: it is called from RunWorkerCompleted,
      // from a header click, or through Invoke.
      try
      {
        if (sortOrder == SortOrder.Ascending)
        {
          // Sorts the same list object received in refreshComputerList, so that list is reordered
          // as well.
          computersList.Sort(SortByMachine);
        }
        else if (sortOrder == SortOrder.Descending)
        {
          computersList.Sort(SortByMachineDesc);
        }
        
        lblLoading.Hide();
        dataGridView.Show();
        // Setting RowCount makes the virtual grid add or drop rows; cell contents are then pulled
        // through CellValueNeeded.
        dataGridView.RowCount = computersList.Count;
        if (dataGridView.RowCount == 0)
        {
          lblEmptyList.BringToFront();
          lblEmptyList.Show();
        }
        else
        {
          lblEmptyList.Hide();
        }

        // Repaints so visible cells are asked for again and show the current totals.
        dataGridView.Refresh();
      }
      catch (Exception ex)
      {
        LANDETROLog.LogEntry(LANDETROLogType.Fatal, "Exception: {0}", ex.Message);
      }
    }
    /// <summary>
    /// Only repaints, because stats updates change values but not computersList, so the row count
    /// stays valid.
    /// </summary>
    private void RefreshGrid()
    {
      dataGridView.Refresh();
    }
    /// <summary>
    /// Maps a MessageSource to its localized resource text; any other value gives an empty string.
    /// </summary>
    private string GetSource(MessageSource source)
    {
      switch (source)
      {
        case MessageSource.Database:
          return Properties.Resources.databaseModule;

        case MessageSource.EventCollector:
          return Properties.Resources.evtCollector;

        case MessageSource.ProcessorService:
          return Properties.Resources.processorService;

        case MessageSource.SyslogCollector:
          return Properties.Resources.syslogCollector;

        case MessageSource.W3CCollector:
          return Properties.Resources.w3CCollector;

        default:
          return "";
      }
    }
    /// <summary>
    /// This comparison is culture-sensitive, not ordinal.
    /// </summary>
    private int SortByMachine(string x, string y)
    {
      return x.CompareTo(y);
    }
    /// <summary>
    /// Swaps the operands of SortByMachine, so "a","b" sorts as "b","a".
    /// </summary>
    private int SortByMachineDesc(string x, string y)
    {
      return y.CompareTo(x);
    }
    #endregion

    #region Subcomponent Event Handlers

    /// <summary>
    /// Runs on a thread-pool thread; the argument is list[1] from OnRequest or newList from a
    /// restart.
    /// </summary>
    private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
    {
      RefreshData((List<MachineStats>)e.Argument);
    }
    /// <summary>
    /// Runs on the UI thread. If a newer list arrived during the run, the grid update is skipped
    /// and the work restarts with that list, so only the final run's data reaches SetNewData.
    /// </summary>
    private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (listChanged)
      {
        // IsBusy is already false when RunWorkerCompleted is raised, so the worker can be
        // restarted here without error.
        backgroundWorkerRefreshData.RunWorkerAsync(newList);
        listChanged = false;
        newList = null;
      }
      else
      {
        SetNewData();
      }
    }
    /// <summary>
    /// The grid is in virtual mode, so every cell comes from here. Column order is: icon, name,
    /// Windows, W3C, syslog, last scan, then a fill column that is left empty. A listed machine
    /// with no stats shows zeros and the not-scanned text.
    /// </summary>
    private void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      try
      {
        if (e.RowIndex < computersList.Count)
        {
          string machineName = computersList[e.RowIndex];
          MachineStatus status;
          bool found;
          // The lock is held only for the lookup; status is a struct copy, so reading it after
          // release cannot see a later update.
          lock (machinesStatus)
          {
            found = machinesStatus.TryGetValue(machineName.ToLower(), out status);
          }
          if (found)
          {
            switch (e.ColumnIndex)
            {
              case 0:
                // The first image in imageList is used for every listed machine.
                e.Value = imageList.Images[0];
                break;
              case 1:
                e.Value = machineName;
                break;
              case 2: //Windows events
                // "N" with zero decimals gives grouped integers, e.g. 1234567 becomes "1,234,567"
                // under en-US.
                e.Value = status.WinEvtCount.ToString("N", numberFormatInfo);
                break;
              case 3: //W3c events
                e.Value = status.W3CEvtCount.ToString("N", numberFormatInfo);
                break;
              case 4: //Syslog messages
                e.Value = status.SyslogEvtCount.ToString("N", numberFormatInfo);
                break;
              case 5: //Last Scan
                // DateTime.MinValue means no scan has been recorded.
                if (status.LastActivity != DateTime.MinValue)
                {
                  // Formatted with the current culture's date and time pattern.
                  e.Value = status.LastActivity.ToString();
                }
                else
                {
                  e.Value = Properties.Resources.notScanned;
                }
                break;
              case 6:
                break;
            }
          }
          else
          {
            switch (e.ColumnIndex)
            {
              case 0:
                e.Value = imageList.Images[0];
                break;
              case 1:
                e.Value = machineName;
                break;
              case 2: //Windows events
                // The int 0 displays as "0", the same text the "N" format gives for a zero count.
                e.Value = 0;
                break;
              case 3: //W3c events
                e.Value = 0;
                break;
              case 4: //Syslog messages
                e.Value = 0;
                break;
              case 5: //Last Scan
                e.Value = Properties.Resources.notScanned;
                break;
              case 6:
                break;
            }
          }
        }
        else
        {
          // Rows past the end of the list can be requested while the row count is catching up with
          // a shorter list; they get a placeholder.
          if (e.ColumnIndex == 0)
          {
            e.Value = Properties.Resources.Template;
          }
          else
          {
            e.Value = "";
          }
        }
      }
      catch (Exception ex)
      {
        LANDETROLog.LogEntry(LANDETROLogType.Fatal, "Exception: {0}", ex.Message);
        if (e.ColumnIndex == 0)
        {
          e.Value = Properties.Resources.Template;
        }
        else
        {
          e.Value = "";
        }
      }
    }
    private void dataGridView_Scroll(object sender, ScrollEventArgs e)
    {
      if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
      {
        // A horizontal scroll invalidates the whole grid so every column repaints.
        dataGridView.Invalidate();
      }
    }
    private void dataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
    {
      // Suppresses the focus rectangle on rows.
      e.PaintParts &= ~DataGridViewPaintParts.Focus;
    }
    /// <summary>
    /// Selection is highlighted only while the grid has focus; otherwise it uses neutral control
    /// colors.
    /// </summary>
    private void dataGridView_Enter(object sender, EventArgs e)
    {
      dataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
      dataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
    }
    private void dataGridView_Leave(object sender, EventArgs e)
    {
      dataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Control;
      dataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
    }
    private void dataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
    {
      // Reacts only to interior columns, skipping the icon column at index 0 and the last fill
      // column.
      if ((e.Column.Index > 0) && (e.Column.Index < dataGridView.Columns.Count - 1))
      {
        if (lblEmptyList.Visible)
        {
          // Keeps the empty-list label drawn above the grid after columns are resized.
          lblEmptyList.BringToFront();
          lblEmptyList.Invalidate();
        }
      }
    }
    /// <summary>
    /// The first click sorts ascending, and later clicks toggle. The sort is always by machine
    /// name, whichever sortable column is clicked.
    /// </summary>
    private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      // InitializeComponent sets the count, date and fill columns to NotSortable, so clicks on
      // them do nothing here.
      if ((e.Button == MouseButtons.Left) && (dataGridView.Columns[e.ColumnIndex].SortMode != DataGridViewColumnSortMode.NotSortable))
      {
        if (sortOrder == SortOrder.None)
        {
          sortOrder = SortOrder.Ascending;
        }
        else
        {
          // After the first click each click flips the order: Ascending becomes Descending and
          // back.
          sortOrder = (sortOrder == SortOrder.Descending) ? SortOrder.Ascending : SortOrder.Descending;
        }

        // The glyph is set only on the clicked column, while SetNewData sorts by name in either
        // case.
        dataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = sortOrder;
        SetNewData();
      }
    }
    #endregion

    #region Panel Functions

    /// <summary>
    /// Dispatches panel requests by case-insensitive method name; unknown methods are ignored and
    /// every request returns null. "refreshData" reads its stats list from list[1], the other
    /// methods from list[0].
    /// </summary>
    public override object OnRequest(string senderId, string method, params object[] list)
    {
      if (string.Compare(method, "refreshData", true) == 0)
      {
        if (!backgroundWorkerRefreshData.IsBusy)
        {
          // Passes list[1] as an untyped argument; DoWork casts it to the stats list.
          backgroundWorkerRefreshData.RunWorkerAsync(list[1]);
        }
        else
        {
          // While a refresh is running, only the newest pending list is kept; a later call
          // overwrites an earlier one, and RunWorkerCompleted starts a fresh run with it.
          backgroundWorkerRefreshData.CancelAsync();
          newList = (List<MachineStats>)list[1];
          listChanged = true;
        }
      }
      else if (string.Compare(method, "machineStatsReceived", true) == 0)
      {
        // Runs on the caller's thread; ReceivedNewStats handles locking and marshals the repaint
        // itself.
        ReceivedNewStats((List<MachineStats>)list[0]);
      }
      else if (string.Compare(method, "refreshComputerList", true) == 0)
      {
        // Replaces the list, prunes stats for machines that left it, then applies the new row
        // count on the UI thread.
        computersList = (List<string>)list[0];
        lock (machinesStatus)
        {
          RemoveMachines();
        }
        // Invoke blocks until SetNewData has sorted the list and set the new row count on the UI
        // thread.
        dataGridView.Invoke(delegateSetNewData);
      }
      else if (string.Compare(method, "cancelWorker", true) == 0)
      {
        if (backgroundWorkerRefreshData.IsBusy)
        {
          // Only sets the cancellation flag, and RefreshData never reads it, so the run still
          // completes and RunWorkerCompleted still fires.
          backgroundWorkerRefreshData.CancelAsync();
        }
      }

      // No method produces a result, so callers always get null.
      return null;
    }

    #endregion

    /// <summary>
    /// A value type: a default instance has zero counts and DateTime.MinValue, which
    /// CellValueNeeded shows as not scanned.
    /// </summary>
    private struct MachineStatus
    {
      public int WinEvtCount;
      public int W3CEvtCount;
      public int SyslogEvtCount;
      public DateTime LastActivity;
    }

    private delegate void DelegateSetNewData();
    private delegate void DelegateRefreshGrid();

    /// <summary>
    /// Sets up the panel: the worker allows cancellation, and the grid runs in VirtualMode so cells
    /// come from CellValueNeeded, with the seven columns in the order CellValueNeeded switches on.
    /// The final SetChildIndex calls leave the grid in front of both labels, which is why the
    /// empty-list label is brought to the front whenever it is shown.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanningDetailedStatusMonitorPanel));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
      this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
      this.dataGridView = new System.Windows.Forms.DataGridView();
      this.imageColumn = new System.Windows.Forms.DataGridViewImageColumn();
      this.ColumnMachine = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnWinEvtCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnW3CEvtCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnSyslogMessagesCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnLastScanDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.lblLoading = new System.Windows.Forms.Label();
      this.lblEmptyList = new System.Windows.Forms.Label();
      this.imageList = new System.Windows.Forms.ImageList(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
      this.SuspendLayout();
      // 
      // backgroundWorkerRefreshData
      // 
      this.backgroundWorkerRefreshData.WorkerSupportsCancellation = true;
      this.backgroundWorkerRefreshData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRefreshData_DoWork);
      this.backgroundWorkerRefreshData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRefreshData_RunWorkerCompleted);
      // 
      // dataGridView
      // 
      this.dataGridView.AllowUserToAddRows = false;
      this.dataGridView.AllowUserToDeleteRows = false;
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      this.dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      resources.ApplyResources(this.dataGridView, "dataGridView");
      this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
      this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.dataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
      this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.imageColumn,
            this.ColumnMachine,
            this.ColumnWinEvtCount,
            this.ColumnW3CEvtCount,
            this.ColumnSyslogMessagesCount,
            this.ColumnLastScanDate,
            this.Column1});
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridView.DefaultCellStyle = dataGridViewCellStyle3;
      this.dataGridView.MultiSelect = false;
      this.dataGridView.Name = "dataGridView";
      this.dataGridView.ReadOnly = true;
      dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
      this.dataGridView.RowHeadersVisible = false;
      this.dataGridView.RowTemplate.Height = 18;
      this.dataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridView.StandardTab = true;
      this.dataGridView.VirtualMode = true;
      this.dataGridView.Enter += new System.EventHandler(this.dataGridView_Enter);
      this.dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
      this.dataGridView.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dataGridView_RowPrePaint);
      this.dataGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView_CellValueNeeded);
      this.dataGridView.Leave += new System.EventHandler(this.dataGridView_Leave);
      this.dataGridView.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView_Scroll);
      this.dataGridView.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView_ColumnWidthChanged);
      // 
      // imageColumn
      // 
      resources.ApplyResources(this.imageColumn, "imageColumn");
      this.imageColumn.Name = "imageColumn";
      this.imageColumn.ReadOnly = true;
      this.imageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      // 
      // ColumnMachine
      // 
      resources.ApplyResources(this.ColumnMachine, "ColumnMachine");
      this.ColumnMachine.Name = "ColumnMachine";
      this.ColumnMachine.ReadOnly = true;
      // 
      // ColumnWinEvtCount
      // 
      dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColumnWinEvtCount.DefaultCellStyle = dataGridViewCellStyle5;
      resources.ApplyResources(this.ColumnWinEvtCount, "ColumnWinEvtCount");
      this.ColumnWinEvtCount.Name = "ColumnWinEvtCount";
      this.ColumnWinEvtCount.ReadOnly = true;
      this.ColumnWinEvtCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // ColumnW3CEvtCount
      // 
      dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColumnW3CEvtCount.DefaultCellStyle = dataGridViewCellStyle6;
      resources.ApplyResources(this.ColumnW3CEvtCount, "ColumnW3CEvtCount");
      this.ColumnW3CEvtCount.Name = "ColumnW3CEvtCount";
      this.ColumnW3CEvtCount.ReadOnly = true;
      this.ColumnW3CEvtCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // ColumnSyslogMessagesCount
      // 
      dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColumnSyslogMessagesCount.DefaultCellStyle = dataGridViewCellStyle7;
      resources.ApplyResources(this.ColumnSyslogMessagesCount, "ColumnSyslogMessagesCount");
      this.ColumnSyslogMessagesCount.Name = "ColumnSyslogMessagesCount";
      this.ColumnSyslogMessagesCount.ReadOnly = true;
      this.ColumnSyslogMessagesCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // ColumnLastScanDate
      // 
      dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColumnLastScanDate.DefaultCellStyle = dataGridViewCellStyle8;
      resources.ApplyResources(this.ColumnLastScanDate, "ColumnLastScanDate");
      this.ColumnLastScanDate.Name = "ColumnLastScanDate";
      this.ColumnLastScanDate.ReadOnly = true;
      this.ColumnLastScanDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Column1
      // 
      this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.Column1, "Column1");
      this.Column1.Name = "Column1";
      this.Column1.ReadOnly = true;
      this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // lblLoading
      // 
      resources.ApplyResources(this.lblLoading, "lblLoading");
      this.lblLoading.Name = "lblLoading";
      // 
      // lblEmptyList
      // 
      resources.ApplyResources(this.lblEmptyList, "lblEmptyList");
      this.lblEmptyList.Name = "lblEmptyList";
      // 
      // imageList
      // 
      this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
      this.imageList.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList.Images.SetKeyName(0, "comp16.ico");
      this.imageList.Images.SetKeyName(1, "compDisabled.ico");
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.dataGridView);
      this.Controls.Add(this.lblLoading);
      this.Controls.Add(this.lblEmptyList);
      this.Name = "ScanningDetailedStatusMonitorPanel";
      this.Title = "Activity Overview";
      this.TitleIcon = global::EventsManagerStatus.Properties.Resources.war;
      this.Controls.SetChildIndex(this.lblEmptyList, 0);
      this.Controls.SetChildIndex(this.lblLoading, 0);
      this.Controls.SetChildIndex(this.dataGridView, 0);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
