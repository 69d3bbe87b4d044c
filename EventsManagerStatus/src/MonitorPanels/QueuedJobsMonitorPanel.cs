using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EventsManagerStatus.Properties;
using GarreNo;
using monitorop.MonitorData;

namespace EventsManagerStatus.MonitorPanels
{
    /// <summary>
    /// Scan jobs that the service has queued and not started yet (JobInfo.Started false). A job
    /// leaves the list when a report says it started (it then shows in ActiveJobsMonitorPanel).
    /// </summary>
    public class QueuedJobsMonitorPanel : MonitorPanel
    {
        private List<JobInfo> jobInfos = new List<JobInfo>();

        public QueuedJobsMonitorPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Jobs are matched by JobId ignoring case. Returns -1 when the job is not listed.
        /// </summary>
        private int IndexOf(JobInfo jobInfo)
        {
            for (int i = 0; i < jobInfos.Count; i++)
            {
                if (String.Compare(jobInfo.JobId, jobInfos[i].JobId, true) == 0)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// One report can hold several jobs. All of them are applied before a single redraw.
        /// </summary>
        private void ReceivedNewJobInfo(List<JobInfo> jobInfo)
        {
            for (int i = 0; i < jobInfo.Count; i++)
            {
                int index = IndexOf(jobInfo[i]);
                // A started job is removed. An unseen queued job is added. A repeated report for a
                // job already listed keeps the first entry unchanged.
                if (jobInfo[i].Started)
                {
                    if (index >= 0)
                        jobInfos.RemoveAt(index);
                }
                else if (index < 0)
                {
                    jobInfos.Add(jobInfo[i]);
                }
            }
            ShowData();
        }

        /// <summary>Reports arrive on worker threads: the list is redrawn on its own thread once it has a window.</summary>
        private void ShowData()
        {
            // Invoke makes the reporting thread wait until the UI thread has finished redrawing.
            if (listView.IsHandleCreated)
                listView.Invoke(new MethodInvoker(SetNewData));
            else
                SetNewData();
        }

        private void SetNewData()
        {
            try
            {
                // With the service stopped nothing is queued any more.
                object running = PanelsCreator.SendRequest(Name, "ServiceStatusMonitorPanel", "isServiceRunning", null);
                // Anything but a true answer clears the list: false, or null when no panel
                // answers.
                if (!(running is bool && (bool)running))
                    jobInfos.Clear();

                listView.BeginUpdate();
                listView.Items.Clear();
                foreach (JobInfo job in jobInfos)
                {
                    ListViewItem item = new ListViewItem(job.JobId);
                    item.SubItems.Add(job.TargetComputer);
                    item.SubItems.Add(job.TargetLog);
                    item.SubItems.Add(job.StartTime.ToString());
                    listView.Items.Add(item);
                }
                listView.EndUpdate();
                lblEmptyList.Visible = jobInfos.Count == 0;
                // The label lies over the list area and only shows when it is in front of
                // listView.
                if (lblEmptyList.Visible)
                    lblEmptyList.BringToFront();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// refreshData (the service restarted: the list starts empty), jobInfoReceived
        /// (List&lt;JobInfo&gt;), cancelWorker. Always returns null.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            try
            {
                if (String.Compare(method, "refreshData", true) == 0)
                {
                    // After a service restart, earlier queued jobs are no longer valid.
                    jobInfos.Clear();
                    ShowData();
                }
                else if (String.Compare(method, "jobInfoReceived", true) == 0)
                {
                    // list[0] must be a List<JobInfo>. A missing or different argument throws, and
                    // the exception is logged here.
                    ReceivedNewJobInfo((List<JobInfo>)list[0]);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
            return null;
        }

        #region Component Designer generated code

        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnJobId;
        private System.Windows.Forms.ColumnHeader columnTarget;
        private System.Windows.Forms.ColumnHeader columnLog;
        private System.Windows.Forms.ColumnHeader columnTime;
        private System.Windows.Forms.Label lblEmptyList;

        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.columnJobId = new System.Windows.Forms.ColumnHeader();
            this.columnTarget = new System.Windows.Forms.ColumnHeader();
            this.columnLog = new System.Windows.Forms.ColumnHeader();
            this.columnTime = new System.Windows.Forms.ColumnHeader();
            this.lblEmptyList = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnJobId,
            this.columnTarget,
            this.columnLog,
            this.columnTime});
            this.listView.FullRowSelect = true;
            this.listView.Location = new System.Drawing.Point(3, 28);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(319, 130);
            this.listView.View = System.Windows.Forms.View.Details;
            this.columnJobId.Text = "Job ID";
            this.columnJobId.Width = 90;
            this.columnTarget.Text = "Target computer";
            this.columnTarget.Width = 110;
            this.columnLog.Text = "Log";
            this.columnLog.Width = 90;
            this.columnTime.Text = "Queued at";
            this.columnTime.Width = 130;
            // 
            // lblEmptyList
            // 
            this.lblEmptyList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEmptyList.BackColor = System.Drawing.Color.White;
            this.lblEmptyList.Location = new System.Drawing.Point(3, 55);
            this.lblEmptyList.Name = "lblEmptyList";
            this.lblEmptyList.Size = new System.Drawing.Size(319, 22);
            this.lblEmptyList.Text = "There are no queued jobs.";
            this.lblEmptyList.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // QueuedJobsMonitorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.lblEmptyList);
            this.Name = "QueuedJobsMonitorPanel";
            this.Size = new System.Drawing.Size(325, 161);
            this.Title = "Queued Jobs";
            this.TitleIcon = Resources.Template;
            this.Controls.SetChildIndex(this.lblEmptyList, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
