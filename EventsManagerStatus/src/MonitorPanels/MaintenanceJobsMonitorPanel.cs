/*
 * Shows the jobs of the current import/export maintenance run in a virtual-mode grid and keeps
 * them updated from status batches. Requests arrive through OnRequest: a
 * "maintenanceJobInfoReceived" batch builds the job list from ImpExpSettingsMgr on the first batch
 * of a run, merges each status into it, and then marshals SetNewData onto the grid's thread.
 * SetNewData asks the service status panel whether the service runs, sets the row count and
 * toggles the empty-list label, after which the grid pulls every cell through CellValueNeeded. A
 * "refreshData" request empties the list inside the background worker's DoWork, and its completion
 * redraws the grid. maintenanceJobsList and maintenanceStarted are shared by the worker thread,
 * the request path and the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using EventsManagerStatus.Properties;

using EventsManagerStatus.DatabaseModel;
using selmcrmi.ImportExportSettings;
using monitorop.MonitorData;
using GarreNo;

namespace EventsManagerStatus.MonitorPanels
{
    public partial class MaintenanceJobsMonitorPanel : MonitorPanel
    {
        /// <summary>
        /// Row i of the grid shows element i; the list is in ImpExpSettingsMgr order, starting at
        /// the job that first reported, and shrinks as jobs finish.
        /// </summary>
        private List<MaintenanceJob> maintenanceJobsList = new List<MaintenanceJob>();

        /// <summary>
        /// Cached in the constructor so Invoke can run SetNewData on the grid's thread without
        /// allocating a delegate per batch.
        /// </summary>
        private delegate void DelegateSetNewData();

        private DelegateSetNewData delegateSetNewData;
        /// <summary>
        /// True once the list has been built for a run; cleared when the last job finishes, on
        /// refresh, or when the service is reported stopped, so the next batch rebuilds the list.
        /// </summary>
        private bool maintenanceStarted;

        public MaintenanceJobsMonitorPanel() : base()
        {
            InitializeComponent();
            delegateSetNewData = new DelegateSetNewData(this.SetNewData);
        }

        private static string FormatJobId(ImpExpJob job)
        {
            // Shows the hash of the Id in uppercase hex, not the Id itself, e.g. a hash of 255
            // gives "FF" and a hash of -1 gives "FFFFFFFF".
            return job.Id.GetHashCode().ToString("X");
        }

        private static string BuildJobDescription(ImpExpJob job)
        {
            // Job types not listed below keep this empty description.
            string description = "";

            switch (job.JobType)
            {
                case JobType.Export:
                    description = string.Format(Resources.JobDescriptionExport, job.DestinationLocation.LocationName);
                    break;
                case JobType.Deletion:
                    // Deletion names the backup database when the source is a backup, otherwise
                    // the main database.
                    string databaseName = (job.SourceLocType == LocationType.Backup) ? DatabaseGateway.BkpDatabaseName : DatabaseGateway.DatabaseName;
                    description = string.Format(Resources.JobDescriptionDelete, databaseName);
                    break;
                case JobType.Import:
                    description = string.Format(Resources.JobDescriptionImport, job.SourceLocation.LocationName);
                    break;
                case JobType.EventsMove:
                    // A move to a backup names the backup database rather than the destination's
                    // location name.
                    string destinationLocName = (job.DestinationLocType == LocationType.Backup) ? DatabaseGateway.BkpDatabaseName : job.DestinationLocation.LocationName;
                    description = string.Format(Resources.JobDescriptionMoveEvents, destinationLocName);
                    break;
            }

            return description;
        }

        private int GetItemImageIndex(ImpExpJob job)
        {
            // Fallback for job types not listed; the cases pick the first four imageList entries,
            // never the disabled variants at 4 to 7.
            int imageIndex = 10;

            switch (job.JobType)
            {
                case JobType.Export:
                    imageIndex = 1;
                    break;
                case JobType.Deletion:
                    imageIndex = 3;
                    break;
                case JobType.Import:
                    imageIndex = 2;
                    break;
                case JobType.EventsMove:
                    imageIndex = 0;
                    break;
            }

            return imageIndex;
        }

        private bool MaintenanceFinished()
        {
            // An empty list counts as finished because the loop never runs.
            bool isFinished = true;

            for (int index = 0; index < maintenanceJobsList.Count; index++)
            {
                if (maintenanceJobsList[index].JobInfo.State != JobState.Finished)
                {
                    isFinished = false;
                    break;
                }
            }

            return isFinished;
        }

        /// <summary>
        /// Matches by ImpExpJob.Id against CrmiJobId; a status whose Id is not in the list is
        /// ignored.
        /// </summary>
        private void UpdateMaintenanceJob(MaintenanceJobInfo job)
        {
            for (int index = 0; index < maintenanceJobsList.Count; index++)
            {
                if (maintenanceJobsList[index].ImpExpJob.Id.Equals(job.CrmiJobId))
                {
                    // If the matching job is the last one, finishing it ends the run, e.g. with
                    // three jobs a Finished status for index 2 clears the list, and the next batch
                    // starts a new run.
                    if (index == maintenanceJobsList.Count - 1 && job.State == JobState.Finished)
                    {
                        maintenanceJobsList.Clear();
                        maintenanceStarted = false;
                        break;
                    }
                    if (job.State == JobState.Finished)
                    {
                        // A finished job that is not last is dropped, shifting later rows up by
                        // one.
                        maintenanceJobsList.RemoveAt(index);
                        break;
                    }
                    else
                    {
                        // MaintenanceJob is a struct, so the list indexer returns a copy; the
                        // entry is rebuilt and stored back rather than edited in place.
                        MaintenanceJob maintJob = new MaintenanceJob();
                        maintJob.ImpExpJob = maintenanceJobsList[index].ImpExpJob;
                        maintJob.JobInfo = job;
                        maintenanceJobsList[index] = maintJob;
                        break;
                    }
                }
            }
        }

        private void ReceivedNewMaintenanceJobInfo(List<MaintenanceJobInfo> jobInfo)
        {
            try
            {
                // Only the first status of the batch seeds the list; an empty batch makes
                // jobInfo[0] throw, which is logged and leaves the grid unchanged.
                if (!maintenanceStarted)
                {
                    maintenanceJobsList = GetMaintenanceJobsList(jobInfo[0]);
                    maintenanceStarted = true;
                }

                for (int index = 0; index < jobInfo.Count; index++)
                {
                    MaintenanceJobInfo job = jobInfo[index];
                    UpdateMaintenanceJob(job);
                }

                // Invoke waits for SetNewData to run on the grid's thread; if the grid has no
                // handle yet it throws and the batch is only logged.
                dataGridView.Invoke(delegateSetNewData);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        private void RefreshData()
        {
            try
            {
                // Runs on the worker thread through DoWork; the redraw happens afterwards in
                // RunWorkerCompleted.
                maintenanceJobsList.Clear();
                maintenanceStarted = false;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        private void SetNewData()
        {
            try
            {
                // Swaps the initial "Loading..." label for the grid on the first call; later calls
                // leave them as they are.
                lblLoading.Hide();
                dataGridView.Show();

                // If the reply is not a bool, the cast throws and the catch logs it, skipping the
                // row count update.
                object retObj = PanelsCreator.SendRequest(this.Name, "ServiceStatusMonitorPanel", "isServiceRunning", null);
                if ((bool)retObj == false)
                {
                    // if service is not running -> clear maintenance list
                    maintenanceJobsList.Clear();
                    maintenanceStarted = false;
                }

                // In virtual mode setting RowCount is what makes the grid ask CellValueNeeded for
                // the visible cells.
                dataGridView.RowCount = maintenanceJobsList.Count;

                if (dataGridView.RowCount == 0)
                {
                    // The label lies inside the grid's bounds, so it must be brought in front to
                    // be seen.
                    lblEmptyList.BringToFront();
                    lblEmptyList.Show();
                }
                else
                {
                    lblEmptyList.Hide();
                }

                // Forces cells to be requested again so new progress values show even when the row
                // count did not change.
                dataGridView.Refresh();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        private String GetJobStateString(JobState jobState)
        {
            switch (jobState)
            {
                case JobState.Finished:
                    return Properties.Resources.Finished;
                case JobState.Queued:
                    return Properties.Resources.Queued;
                case JobState.Running:
                    return Properties.Resources.Running;
                default:
                    // Any state other than these three shows an empty cell.
                    return "";
            }
        }

        private MaintenanceJobInfo CreateJobInfo()
        {
            MaintenanceJobInfo jobInfo = new MaintenanceJobInfo();
            // -1 and DateTime.MinValue mark "no value yet"; CellValueNeeded shows Resources.NA for
            // them until a real status arrives.
            jobInfo.PercentCompleted = -1;
            jobInfo.StartTime = DateTime.MinValue;
            jobInfo.State = JobState.Queued;
            return jobInfo;
        }

        /// <summary>
        /// Example: jobs A, B (disabled), C, D with a status for C gives C and D; B would be
        /// skipped even after C. If no Id matches, the list stays empty.
        /// </summary>
        private List<MaintenanceJob> GetMaintenanceJobsList(MaintenanceJobInfo jobInfo)
        {
            List<MaintenanceJob> jobsList = new List<MaintenanceJob>();

            try
            {
                List<ImpExpJob> impExpJobsList = ImpExpSettingsMgr.GetJobs();
                // This local flag shadows the field and only marks that the reporting job has been
                // reached in the loop.
                bool maintenanceStarted = false;
                for (int index = 0; index < impExpJobsList.Count; index++)
                {
                    if (impExpJobsList[index].Id.Equals(jobInfo.CrmiJobId))
                    {
                        maintenanceStarted = true;
                    }

                    if (maintenanceStarted && impExpJobsList[index].Enabled)
                    {
                        MaintenanceJob job = new MaintenanceJob();
                        job.ImpExpJob = impExpJobsList[index];
                        job.JobInfo = CreateJobInfo();

                        jobsList.Add(job);
                    }
                }
            }
            catch (Exception e)
            {
                // A failure while reading the jobs returns whatever was collected so far, possibly
                // an empty list.
                LANDETROLog.LogError("Exception: {0}", e.Message);
            }

            return jobsList;
        }

        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            RefreshData();
        }

        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The first refresh comes before the Job Activity view is shown: the grid has no window
            // to Invoke on yet, and the "Loading..." label would stay.
            if (dataGridView.IsHandleCreated)
                dataGridView.Invoke(delegateSetNewData);
            else
                SetNewData();
        }

        private void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                // Rows outside the list, which can happen while RowCount and the list disagree,
                // get the template image or a blank.
                if (e.RowIndex >= 0 && e.RowIndex < maintenanceJobsList.Count)
                {
                    MaintenanceJob maintJob = maintenanceJobsList[e.RowIndex];
                    switch (e.ColumnIndex)
                    {
                        case 0: // image column
                            {
                                e.Value = imageList.Images[GetItemImageIndex(maintJob.ImpExpJob)];
                                break;
                            }
                        case 1:
                            {
                                e.Value = FormatJobId(maintJob.ImpExpJob);
                                break;
                            }
                        case 2:
                            {
                                e.Value = BuildJobDescription(maintJob.ImpExpJob);
                                break;
                            }
                        case 3:
                            {
                                // Start time is shown only once a real time replaced the MinValue
                                // placeholder.
                                e.Value = maintJob.JobInfo.StartTime != DateTime.MinValue ? maintJob.JobInfo.StartTime.ToString() : Resources.NA;
                                break;
                            }
                        case 4:
                            {
                                // Example: 42 shows "42%", while the placeholder -1 shows NA.
                                e.Value = maintJob.JobInfo.PercentCompleted >= 0 ? string.Format("{0}%", maintJob.JobInfo.PercentCompleted) : Resources.NA;
                                break;
                            }
                        case 5:
                            {
                                e.Value = GetJobStateString(maintJob.JobInfo.State);
                                break;
                            }

                    }
                }
                else
                {
                    if (e.ColumnIndex == 0)
                    {
                        e.Value = Resources.Template;
                    }
                    else
                    {
                        e.Value = "";
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);

                // Same fallback as for rows outside the list, so a failing cell still paints.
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
                dataGridView.Invalidate();
            }
        }

        private void dataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // removes the focus rectangle
            e.PaintParts &= ~DataGridViewPaintParts.Focus;
        }

        private void dataGridView_Enter(object sender, EventArgs e)
        {
            // Selection is highlighted only while the grid has focus; on leave it is drawn in
            // Control colors, as set in the designer defaults.
            dataGridView.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridView.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        }

        private void dataGridView_Leave(object sender, EventArgs e)
        {
            dataGridView.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridView.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
        }

        private void dataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Only the columns between the image column and the fill State column trigger this;
            // the empty-list label is kept on top and repainted after the grid relayouts.
            if (e.Column.Index > 0 && e.Column.Index < (dataGridView.Columns.Count - 1))
                if (lblEmptyList.Visible == true)
                {
                    lblEmptyList.BringToFront();
                    lblEmptyList.Invalidate();
                }
        }

        private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (dataGridView.Columns[e.ColumnIndex].SortMode == DataGridViewColumnSortMode.NotSortable)
                {
                    return;
                }
            }
        }

        public override object OnRequest(string senderId, string method, params object[] list)
        {
            // Method names are compared case-insensitively; unknown methods are ignored and every
            // request returns null.
            if (string.Compare(method, "refreshData", true) == 0)
            {
                // A refresh while the worker is running is dropped instead of queued.
                if (!backgroundWorkerRefreshData.IsBusy)
                {
                    backgroundWorkerRefreshData.RunWorkerAsync();
                }
            }
            else if (string.Compare(method, "maintenanceJobInfoReceived", true) == 0)
            {
                // list[0] must be a List<MaintenanceJobInfo>; any other value throws here, outside
                // the handler's try.
                this.ReceivedNewMaintenanceJobInfo((List<MaintenanceJobInfo>)list[0]);
            }
            else if (string.Compare(method, "cancelWorker", true) == 0)
            {
                if (backgroundWorkerRefreshData.IsBusy)
                {
                    // Only sets the worker's cancellation request; the worker is not stopped here.
                    backgroundWorkerRefreshData.CancelAsync();
                }
            }

            return null;
        }

        /// <summary>
        /// A value type pairing the configured job with its latest status; entries are replaced
        /// whole in UpdateMaintenanceJob.
        /// </summary>
        private struct MaintenanceJob
        {
            public ImpExpJob ImpExpJob;
            public MaintenanceJobInfo JobInfo;
        }
    }
}
