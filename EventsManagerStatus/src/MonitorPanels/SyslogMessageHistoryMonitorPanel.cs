using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EventsManagerStatus.Properties;
using GarreNo;
using monitorop.MonitorData;

namespace EventsManagerStatus.MonitorPanels
{
    /// <summary>
    /// Syslog message counts as the syslog server reports them (received, archived, rejected per
    /// machine), newest first. Without a syslog licence it shows only that the feature is not
    /// available.
    /// </summary>
    public class SyslogMessageHistoryMonitorPanel : MonitorPanel
    {
        /// <summary>Rows kept in the list; older reports drop off.</summary>
        private const int maxItemsCount = 500;
        private bool hasSyslogLicense = true;

        public SyslogMessageHistoryMonitorPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each report is inserted at row 0, so the last entry of the batch ends up on top. For
        /// example, a batch [A, B] shows B above A, above the older rows.
        /// </summary>
        private void AddMessages(List<SyslogMessagesInfo> infos)
        {
            listView.BeginUpdate();
            foreach (SyslogMessagesInfo info in infos)
            {
                ListViewItem item = new ListViewItem(info.TimeStamp.ToString());
                item.SubItems.Add(info.Machine);
                item.SubItems.Add(info.MessagesCount.ToString());
                item.SubItems.Add(info.ArchivedMessagesCount.ToString());
                item.SubItems.Add(info.MessagesRejected.ToString());
                listView.Items.Insert(0, item);
            }
            // Trimming runs after the inserts, so the oldest rows at the bottom go. For example,
            // 498 rows plus a batch of 5 gives 503, and the three oldest are removed.
            while (listView.Items.Count > maxItemsCount)
                listView.Items.RemoveAt(listView.Items.Count - 1);
            listView.EndUpdate();
            SetNewData();
        }

        /// <summary>
        /// Without the licence only the "not available" label shows. The empty-list label shows
        /// only when licensed and with zero rows.
        /// </summary>
        private void SetNewData()
        {
            listView.Visible = hasSyslogLicense;
            lblNotAvailable.Visible = !hasSyslogLicense;
            lblEmptyList.Visible = hasSyslogLicense && listView.Items.Count == 0;
            // lblEmptyList lies over the list's area, so it must be raised above the list to be
            // seen.
            if (lblEmptyList.Visible)
                lblEmptyList.BringToFront();
        }

        /// <summary>
        /// syslogMessageReceived (List&lt;SyslogMessagesInfo&gt;), hasSyslogLicence (bool; null is
        /// ignored). Always returns null.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            try
            {
                if (String.Compare(method, "syslogMessageReceived", true) == 0)
                {
                    // Invoke needs a window handle. Once there is one, the batch is added on the
                    // UI thread; before that it is added directly on the caller's thread.
                    if (listView.IsHandleCreated)
                        listView.Invoke(new Action<List<SyslogMessagesInfo>>(AddMessages), list[0]);
                    else
                        AddMessages((List<SyslogMessagesInfo>)list[0]);
                }
                else if (String.Compare(method, "hasSyslogLicence", true) == 0)
                {
                    // A null value leaves the current flag, which starts as true.
                    if (list[0] != null)
                    {
                        hasSyslogLicense = (bool)list[0];
                        SetNewData();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an empty argument list or a wrong argument type, is only
                // logged, and the caller still gets null.
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
            return null;
        }

        #region Component Designer generated code

        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnTime;
        private System.Windows.Forms.ColumnHeader columnMachine;
        private System.Windows.Forms.ColumnHeader columnMessages;
        private System.Windows.Forms.ColumnHeader columnArchived;
        private System.Windows.Forms.ColumnHeader columnRejected;
        private System.Windows.Forms.Label lblEmptyList;
        private System.Windows.Forms.Label lblNotAvailable;

        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.columnTime = new System.Windows.Forms.ColumnHeader();
            this.columnMachine = new System.Windows.Forms.ColumnHeader();
            this.columnMessages = new System.Windows.Forms.ColumnHeader();
            this.columnArchived = new System.Windows.Forms.ColumnHeader();
            this.columnRejected = new System.Windows.Forms.ColumnHeader();
            this.lblEmptyList = new System.Windows.Forms.Label();
            this.lblNotAvailable = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnTime,
            this.columnMachine,
            this.columnMessages,
            this.columnArchived,
            this.columnRejected});
            this.listView.FullRowSelect = true;
            this.listView.Location = new System.Drawing.Point(3, 28);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(373, 79);
            this.listView.View = System.Windows.Forms.View.Details;
            this.columnTime.Text = "Time";
            this.columnTime.Width = 115;
            this.columnMachine.Text = "Machine";
            this.columnMachine.Width = 75;
            this.columnMessages.Text = "Messages";
            this.columnMessages.Width = 68;
            this.columnArchived.Text = "Archived";
            this.columnArchived.Width = 62;
            this.columnRejected.Text = "Rejected";
            this.columnRejected.Width = 62;
            // 
            // lblEmptyList
            // 
            this.lblEmptyList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEmptyList.BackColor = System.Drawing.Color.White;
            this.lblEmptyList.Location = new System.Drawing.Point(3, 55);
            this.lblEmptyList.Name = "lblEmptyList";
            this.lblEmptyList.Size = new System.Drawing.Size(373, 22);
            this.lblEmptyList.Text = "No syslog messages were received.";
            this.lblEmptyList.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblNotAvailable
            // 
            this.lblNotAvailable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNotAvailable.Location = new System.Drawing.Point(3, 55);
            this.lblNotAvailable.Name = "lblNotAvailable";
            this.lblNotAvailable.Size = new System.Drawing.Size(373, 22);
            this.lblNotAvailable.Text = "The syslog feature is not available with the current license.";
            this.lblNotAvailable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNotAvailable.Visible = false;
            // 
            // SyslogMessageHistoryMonitorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.lblEmptyList);
            this.Controls.Add(this.lblNotAvailable);
            this.Name = "SyslogMessageHistoryMonitorPanel";
            this.Size = new System.Drawing.Size(379, 110);
            this.Title = "Syslog Message History";
            this.TitleIcon = Resources.MonitorPanel4;
            this.Controls.SetChildIndex(this.lblEmptyList, 0);
            this.Controls.SetChildIndex(this.lblNotAvailable, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
