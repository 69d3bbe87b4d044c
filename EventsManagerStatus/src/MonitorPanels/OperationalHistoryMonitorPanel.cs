/*
 * Shows operational messages in a virtual-mode grid that keeps the newest message at the top and
 * holds at most maxItemsCount of them. The list is filled in two ways. A "refreshData" request
 * reloads it from the database on a background worker and redraws it when the worker completes,
 * and a "messageReceived" request puts new messages at the front and redraws through Invoke. The
 * messages list is the grid's only data source, and its own monitor is the lock used around
 * changes to it. While paused, incoming messages wait in newMessages and are merged back in when
 * the display resumes.
 */
using monitorop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CalvaTro.UI.ToolStrips;
using EventsManagerStatus.DatabaseModel;
using EventsManagerStatus.Properties;
using GarreNo;
using MonitorData     = monitorop.MonitorData;


namespace EventsManagerStatus.MonitorPanels
{
    /// <summary>
    /// Tab "Operational History"
    /// 
    /// </summary>
    public class OperationalHistoryMonitorPanel : MonitorPanel
    {
        /// <summary>
        /// {0} is the row cap (maxItemsCount) and {1} is a day-number string built in RefreshData;
        /// the timestamp is cast to a decimal so the two can be compared as numbers. ORDER BY ID
        /// DESC returns the highest IDs first, which matches the newest-at-top order kept in
        /// memory.
        /// </summary>
        private const string query = "SELECT TOP {0} * FROM MESSAGES WHERE " +
                               "CAST([TIMESTAMP] AS DECIMAL( 20, 7 )) >= {1}  ORDER BY ID DESC";
        #region Members Variables

        //delegates
        private DelegateSetNewData  delegateSetNewData;

        //Messages
        private int maxItemsCount = 3000;

        /// <summary>
        /// Rows shown by the grid, index 0 on top; it is also the lock object, because it is
        /// changed from the worker thread and from message callbacks.
        /// </summary>
        private List<monitorop.MonitorData.Message> messages = new List<monitorop.MonitorData.Message>();
        /// <summary>
        /// Messages received while paused, newest first; they are merged into messages when the
        /// display resumes.
        /// </summary>
        private List<monitorop.MonitorData.Message> newMessages = new List<monitorop.MonitorData.Message>();

        //Query
        private string selectSql = "";
        /// <summary>
        /// One gateway is reused for every reload; OnRequest can refresh its connection before a
        /// reload.
        /// </summary>
        private DatabaseGateway databaseGateway = new DatabaseGateway();

        //misc
        private NumberFormatInfo formatInfo;
        /// <summary>
        /// A group size of 9 keeps separators out of day numbers below one billion, so the
        /// formatted filter is a plain decimal literal.
        /// </summary>
        private int[] groupSizes = new int[] { 9 };
        private bool paused = false;
        #endregion



        #region Designer Variables

        /// <summary>
        /// Owns imageList and contextMenuStrip, which are created with it, so Dispose releases them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblLoading;
        /// <summary>
        /// Runs RefreshData off the UI thread; only one reload runs at a time because OnRequest
        /// checks IsBusy.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
        private System.Windows.Forms.Label lblEmptyList;
        private System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// In virtual mode the grid stores no values and asks CellValueNeeded for each visible
        /// cell.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem clearAllMessagesToolStripMenuItem;
        private System.Windows.Forms.DataGridViewImageColumn imageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMachine;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnJobId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLogFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMessage;
        private System.Windows.Forms.ToolStripMenuItem pauseToolStripMenuItem;

        #endregion



        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public OperationalHistoryMonitorPanel()
        {
            InitializeComponent();

            // The context menu is drawn by a custom renderer.
            contextMenuStrip.Renderer = new ContextMenuStripRenderer();

            //setup the delegate
            delegateSetNewData = new DelegateSetNewData(SetNewData);

            // setup format
            formatInfo = new NumberFormatInfo();
            // A new NumberFormatInfo is not tied to the user's culture, so "N" formatting always
            // uses "." as the decimal point, which the SQL text needs.
            formatInfo.NumberGroupSizes = groupSizes;
            // Seven decimals keep fractions of a day in the filter, e.g. 12345.5 formats as
            // "12345.5000000".
            formatInfo.NumberDecimalDigits = 7;
        }

        #endregion



        #region Component Designer generated code

        /// <summary>
        /// Builds the controls of the panel
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperationalHistoryMonitorPanel));
            System.Windows.Forms.DataGridViewCellStyle alternatingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lblLoading = new System.Windows.Forms.Label();
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.lblEmptyList = new System.Windows.Forms.Label();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearAllMessagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.imageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColumnDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMachine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnJobId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLogFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Error16.ico");
            this.imageList.Images.SetKeyName(1, "Warning16.ico");
            this.imageList.Images.SetKeyName(2, "Information16.ico");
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
            // lblEmptyList
            // 
            resources.ApplyResources(this.lblEmptyList, "lblEmptyList");
            this.lblEmptyList.ContextMenuStrip = this.contextMenuStrip;
            this.lblEmptyList.Name = "lblEmptyList";
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearAllMessagesToolStripMenuItem,
            this.pauseToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // clearAllMessagesToolStripMenuItem
            // 
            this.clearAllMessagesToolStripMenuItem.Name = "clearAllMessagesToolStripMenuItem";
            resources.ApplyResources(this.clearAllMessagesToolStripMenuItem, "clearAllMessagesToolStripMenuItem");
            this.clearAllMessagesToolStripMenuItem.Click += new System.EventHandler(this.clearAllMessagesToolStripMenuItem_Click);
            // 
            // pauseToolStripMenuItem
            // 
            this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
            resources.ApplyResources(this.pauseToolStripMenuItem, "pauseToolStripMenuItem");
            this.pauseToolStripMenuItem.Click += new System.EventHandler(this.pauseToolStripMenuItem_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            alternatingCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dataGridView.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            columnHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.imageColumn,
            this.ColumnDateTime,
            this.ColumnMachine,
            this.ColumnSource,
            this.ColumnJobId,
            this.ColumnLogFileName,
            this.ColumnMessage});
            this.dataGridView.ContextMenuStrip = this.contextMenuStrip;
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Control;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.DefaultCellStyle = defaultCellStyle;
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            rowHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 18;
            this.dataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.StandardTab = true;
            this.dataGridView.VirtualMode = true;
            this.dataGridView.Enter += new System.EventHandler(this.dataGridView_Enter);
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
            // ColumnDateTime
            // 
            resources.ApplyResources(this.ColumnDateTime, "ColumnDateTime");
            this.ColumnDateTime.Name = "ColumnDateTime";
            this.ColumnDateTime.ReadOnly = true;
            // 
            // ColumnMachine
            // 
            resources.ApplyResources(this.ColumnMachine, "ColumnMachine");
            this.ColumnMachine.Name = "ColumnMachine";
            this.ColumnMachine.ReadOnly = true;
            // 
            // ColumnSource
            // 
            resources.ApplyResources(this.ColumnSource, "ColumnSource");
            this.ColumnSource.Name = "ColumnSource";
            this.ColumnSource.ReadOnly = true;
            // 
            // ColumnJobId
            // 
            resources.ApplyResources(this.ColumnJobId, "ColumnJobId");
            this.ColumnJobId.Name = "ColumnJobId";
            this.ColumnJobId.ReadOnly = true;
            // 
            // ColumnLogFileName
            // 
            resources.ApplyResources(this.ColumnLogFileName, "ColumnLogFileName");
            this.ColumnLogFileName.Name = "ColumnLogFileName";
            this.ColumnLogFileName.ReadOnly = true;
            // 
            // ColumnMessage
            // 
            this.ColumnMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnMessage, "ColumnMessage");
            this.ColumnMessage.Name = "ColumnMessage";
            this.ColumnMessage.ReadOnly = true;
            // 
            // OperationalHistoryMonitorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.lblLoading);
            this.Controls.Add(this.lblEmptyList);
            this.ExtraBtnImage = Resources.Pause16;
            this.ExtraBtnToolTip = "Pause the display of the incoming messages.";
            this.ExtraBtnVisible = true;
            this.Name = "OperationalHistoryMonitorPanel";
            this.Title = "Operational History";
            this.TitleIcon = Resources.MonitorPanel4;
            this.ExtraBtnClick += new System.EventHandler(this.OperationalHistoryMonitorPanel_ExtraBtnClick);
            this.Controls.SetChildIndex(this.lblEmptyList, 0);
            this.Controls.SetChildIndex(this.lblLoading, 0);
            this.Controls.SetChildIndex(this.dataGridView, 0);
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion



        #region Services

        /// <summary>
        /// Limit the number of messages kept in memory
        /// </summary>
        private void RemoveItems(List<monitorop.MonitorData.Message> messages)
        {
            int numberOfRemovals;
            // Negative when under the cap; the loop then does not run.
            numberOfRemovals = (messages.Count - maxItemsCount);
            // Removals come from the end, where the oldest messages sit. E.g. 3005 messages with a
            // cap of 3000 drop the last 5, and exactly 3000 drop none.
            if (messages.Count >= maxItemsCount)
            {
                for (int i = 0; i < numberOfRemovals; i++)
                {
                    messages.RemoveAt(messages.Count - 1);
                }
            }
        }


        /// <summary>
        /// Add the new messages at the top of the list, or keep them aside while the display is paused
        /// </summary>
        private void ReceivedNewMessage(List<monitorop.MonitorData.Message> message)
        {
            try
            {
                // The target list is chosen once, so a pause toggled mid-call does not split a
                // batch between the two lists.
                List<monitorop.MonitorData.Message> destination = paused ? newMessages : messages;
                lock (messages)
                {
                    // Each message is inserted at index 0, so the last one in the batch ends on
                    // top: batch [a,b,c] gives c,b,a ahead of the older rows.
                    for (int i=0; i<message.Count; i++)
                    {
                        destination.Insert(0, message[i]);
                    }

                    // Only the shown list is trimmed; newMessages can grow past the cap while
                    // paused and is trimmed after it is merged.
                    RemoveItems(messages);
                }

                if (paused == false)
                {
                    // Invoke runs SetNewData on the grid's UI thread and waits for it to finish
                    // before this call returns.
                    dataGridView.Invoke(delegateSetNewData);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one in Invoke, is logged and the batch stays in the list.
                LANDETROLog.LogEntry(LANDETROLogType.None, "Exception: {0}", ex.Message);
            }
        }


        /// <summary>
        /// Refresh data from the database
        /// </summary>
        private void RefreshData()
        {
            try
            {
                lock (messages)
                {
                    // The old rows are dropped before the connection check, so a disconnected
                    // backend leaves the panel empty rather than showing stale rows.
                    messages.Clear();
                }
                // The connection state comes from another panel through PanelsCreator, and the
                // answer is cast straight to bool.
                if ((bool)PanelsCreator.SendRequest(this.Name,
                                                    "DatabaseBackendMonitorPanel",
                                                    "isConnected",
                                                    null))
                {
                    // We initialize the filter with the midnight date of the current day.
                    DateTime date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

                    // We substract 2 days from midnight to be sure to include all possible timezone shifting.
                    string filter = (date.ToOADate() - 2).ToString("N", formatInfo);

                    // With the default cap this asks for the 3000 newest messages since the filter
                    // day.
                    selectSql = string.Format(query, maxItemsCount, filter);
                    databaseGateway.CmdText = selectSql;

                    SqlDataReader reader = databaseGateway.GetData();

                    MonitorData.Message message;
                    // Columns are read by position, skipping ordinal 0. This depends on the
                    // MESSAGES table keeping its column order under SELECT *.
                    while (reader.Read())
                    {
                        // A row that fails to convert is logged and skipped, and the rows after it
                        // are still read.
                        try
                        {
                            message = new MonitorData.Message();
                            // Enum.ToObject accepts integers with no named member, so Type can
                            // hold any stored value; CellValueNeeded allows for this when it picks
                            // an image.
                            if (!reader.IsDBNull(1))
                                message.Type = (monitorop.MonitorData.MessageType)Enum.ToObject(typeof(monitorop.MonitorData.MessageType), reader.GetInt32(1));
                            if (!reader.IsDBNull(2))
                                message.Source = (monitorop.MonitorData.MessageSource)Enum.ToObject(typeof(monitorop.MonitorData.MessageSource), reader.GetInt32(2));
                            if (!reader.IsDBNull(3))
                                message.MessageText = reader.GetString(3);
                            if (!reader.IsDBNull(4))
                                message.Machine = reader.GetString(4);
                            if (!reader.IsDBNull(5))
                                message.TimeStamp = reader.GetDateTime(5);
                            if (!reader.IsDBNull(6))
                                message.LogName = reader.GetString(6);
                            if (!reader.IsDBNull(7))
                                message.JobId = reader.GetString(7);
                            // Each add is locked separately, so the UI thread can run between rows
                            // while the reload is still in progress.
                            lock (messages)
                            {
                                messages.Add(message);
                            }
                        }
                        catch (Exception ex)
                        {
                            LANDETROLog.LogEntry(LANDETROLogType.None, "Exception: {0}", ex.Message);
                        }
                    }
                    // Both the reader and the gateway connection are closed once every row has
                    // been read.
                    reader.Close();
                    databaseGateway.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.None, "Exception: {0}", ex.Message);
            }
        }



        /// <summary>
        /// Send an event to the form to notify that new data should be displayed
        /// </summary>
        private void SetNewData()
        {
            try
            {                
                // Must run on the UI thread; it is reached through RunWorkerCompleted or Invoke.
                lblLoading.Hide();
                dataGridView.Show();
                // Setting RowCount makes the virtual grid ask CellValueNeeded again for the
                // visible rows.
                dataGridView.RowCount = messages.Count;
                if (dataGridView.RowCount == 0)
                {
                    // The designer puts the grid topmost in z-order, so the empty-list label has
                    // to be brought in front of it.
                    lblEmptyList.BringToFront();
                    lblEmptyList.Show();
                }
                else
                {
                    lblEmptyList.Hide();
                }
                // Refresh is needed even when RowCount is unchanged, because new messages shift
                // every row down.
                dataGridView.Refresh();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.None, "Exception: {0}", ex.Message);
            }

        }



        /// <summary>
        /// Translate the MessageSource value to a corresponding string
        /// </summary>
        private string GetSource(MonitorData.MessageSource source)
        {
            // Each known source maps to a resource string; any other value shows as empty text.
            switch (source)
            {
                case MonitorData.MessageSource.DatabaseModule:
                    return Resources.databaseModule;
                case MonitorData.MessageSource.EvtCollector:
                    return Resources.evtCollector;
                case MonitorData.MessageSource.ProcessorService:
                    return Resources.processorService;
                case MonitorData.MessageSource.SyslogCollector:
                    return Resources.syslogCollector;
                case MonitorData.MessageSource.W3CCollector:
                    return Resources.w3CCollector;
                case MonitorData.MessageSource.Maintenance:
                    return Resources.maintenance;
            }
            return "";
        }

        #endregion



        #region Event

        /// <summary>
        /// Refresh the data from the database
        /// </summary>
        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the grid is only touched later, in the completion
            // handler.
            RefreshData();
        }



        /// <summary>
        /// Refresh the display now that the list with Events has been updated
        /// </summary>
        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetNewData();
        }


        /// <summary>
        /// A request for an item has been sent. We send the right data from the messages array
        /// </summary>
        private void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                // A row beyond the list can be asked for when the list shrinks before RowCount is
                // updated; it is drawn blank with the placeholder image.
                if (e.RowIndex < messages.Count)
                {
                    monitorop.MonitorData.Message message = messages[e.RowIndex];
                    switch (e.ColumnIndex)
                    {
                        case (0):
                            // Types with no matching image fall back to index 2 (Information16).
                            // E.g. type 5 with three images shows image 2.
                            e.Value = imageList.Images[(int)message.Type < imageList.Images.Count ? (int)message.Type : 2];
                            break;
                        case (1):
                            // The timestamp uses the current culture's default date format.
                            e.Value = message.TimeStamp.ToString();
                            break;
                        case (2):
                            e.Value = message.Machine;
                            break;
                        case (3):
                            e.Value = GetSource(message.Source);
                            break;
                        case (4):
                            e.Value = message.JobId;
                            break;
                        case (5):
                            e.Value = message.LogName;
                            break;
                        case (6):
                            // Rows have a fixed height of 18 and do not wrap, so line breaks and
                            // tabs are flattened to spaces. A null MessageText throws here and the
                            // catch shows blank text.
                            string replacedmsg = message.MessageText.Replace("\n", " ");
                            replacedmsg = replacedmsg.Replace("\t", " ");
                            replacedmsg = replacedmsg.Replace("\r", " ");
                            e.Value = replacedmsg;
                            break;
                    }
                }
                else
                {
                    // Column 0 is an image column, so it gets the placeholder image instead of an
                    // empty string.
                    e.Value = (e.ColumnIndex == 0) ? Resources.Template : "";
                }
            }
            catch (Exception ex)
            {   // It's possible that the data grid asks for values before we have time to populate our arrays
                LANDETROLog.LogEntry(LANDETROLogType.None, "Exception: {0}", ex.Message);
                e.Value = (e.ColumnIndex == 0) ? Resources.Template : "";
            }
        }


        /// <summary>
        /// Refresh the data grid when horizontal scrolling has occured.
        /// </summary>
        private void dataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            // Only horizontal scrolls repaint the whole grid; vertical scrolling is left to the
            // grid's own painting.
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                dataGridView.Invalidate();
            }
        }


        /// <summary>
        /// Don't paint the focus rectangle of the current row.
        /// </summary>
        private void dataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Clears the Focus bit from the paint flags, so the row is drawn without its dotted
            // focus rectangle.
            e.PaintParts &= ~(DataGridViewPaintParts.Focus);
        }

        /// <summary>
        /// Fix the way the cell selection colors behave
        /// </summary>
        private void dataGridView_Enter(object sender, EventArgs e)
        {
            // Selected rows use the system highlight only while the grid has focus.
            dataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
        }


        /// <summary>
        /// Fix the way the cell selection colors behave
        /// </summary>
        private void dataGridView_Leave(object sender, EventArgs e)
        {
            // On leaving, the selection falls back to Control colors, the same values the designer
            // sets as the default.
            dataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Control;
            dataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
        }


        /// <summary>
        /// Refresh the text in the emptylistlabel. 
        /// </summary>
        private void dataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Only resizes of the middle columns (indexes 1 to 5) react, and only while the label
            // is showing. The image column is not resizable and the message column fills the
            // remaining width.
            if (e.Column.Index > 0 && e.Column.Index < dataGridView.Columns.Count - 1 && lblEmptyList.Visible)
            {
                lblEmptyList.BringToFront();
                lblEmptyList.Invalidate();
            }
        }


        /// <summary>
        /// Tells the datagridview to clear its content
        /// </summary>
        private void clearAllMessagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This handler does not clear the list itself; it sends a "clearMessages" request
            // through PanelsCreator with an empty target name.
            PanelsCreator.SendRequest(Name, "", "clearMessages");
        }


        /// <summary>
        /// Make sure the option to clear messages is disabled when there is no messages present
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Clearing is offered only when the grid has rows.
            if (dataGridView.RowCount == 0)
            {
                clearAllMessagesToolStripMenuItem.Enabled = false;
            }
            else
            {
                clearAllMessagesToolStripMenuItem.Enabled = true;
            }
        }


        /// <summary>
        /// Pause the display of incoming messages
        /// </summary>
        void OperationalHistoryMonitorPanel_ExtraBtnClick(object sender, EventArgs e)
        {
            // The pause state is read by ReceivedNewMessage to decide which list gets incoming
            // messages.
            paused = !paused;

            if (paused)
            {
                ExtraBtnImage = Resources.run;
                ExtraBtnToolTip = Resources.resumeToolTip;

            }
            else
            {
                ExtraBtnImage = Resources.Pause16;
                ExtraBtnToolTip = Resources.pauseToolTip;
                // The held messages are already newest first, so inserting them as one block keeps
                // the order. E.g. batches [a,b] then [c] held while paused give c,b,a above the
                // old rows.
                messages.InsertRange(0, newMessages);
                newMessages.Clear();
                // The merge can go past the cap, so the list is trimmed before it is drawn.
                RemoveItems(messages);
                SetNewData();
            }
        }


        /// <summary>
        /// The menu item and the title-bar button share one toggle, so their states cannot diverge.
        /// </summary>
        private void pauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OperationalHistoryMonitorPanel_ExtraBtnClick(sender, e);
        }
        #endregion



        #region Mutators

        /// <summary>
        /// This method is called by another panel, using the PanelCreator object
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            // Method names are compared without regard to case, and the result is null for every
            // method.
            if (String.Compare(method, "refreshData", true) == 0)
            {
                // An optional first argument of "refreshConnection" resets the gateway before
                // reloading; a non-string first argument makes the cast throw.
                if ((list.Length > 0) && (String.Compare((string)list[0], "refreshConnection", true)) == 0)
                {
                    databaseGateway.RefreshConnection();
                }

                // A reload asked for while one is running is dropped, not queued.
                if (!backgroundWorkerRefreshData.IsBusy)
                {
                    backgroundWorkerRefreshData.RunWorkerAsync();
                }
            }
            else if (String.Compare(method, "messageReceived", true) == 0)
            {
                // list[0] must be a List of messages.
                ReceivedNewMessage((List<monitorop.MonitorData.Message>)list[0]);
            }
            else if (String.Compare(method, "cancelWorker", true) == 0)
            {
                if(backgroundWorkerRefreshData.IsBusy)
                {
                    // CancelAsync only sets CancellationPending on the worker.
                    backgroundWorkerRefreshData.CancelAsync();
                }
            }

            return null;
        }
        #endregion       

        #region Delegate Definitions

        /// <summary>
        /// Takes no arguments, so Control.Invoke can run SetNewData directly.
        /// </summary>
        private delegate void DelegateSetNewData();

        #endregion



        #region Dispose Method

        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            // Only the container is disposed here; the child controls are left to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
