using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.UI;
using selmcrmi;
using selmcrmi.DbConnections;
using selmcrmi.ImportExportSettings;

namespace EnterpriseMaintenance
{
    /// <summary>
    /// Database Operations (Configurations tree, idConfigEntMaintenace): the maintenance jobs
    /// (ImpExpSettingsMgr) with New (DNewJobWizard), Properties (DJobProperties), Run (DRunJob)
    /// and Delete, and the schedule that the service's maintenance timer (SelmProcessor) runs the enabled
    /// jobs on: start, interval in hours and the hours of the week (time frame).
    /// </summary>
    [PagePart]
    public class EntMaintenancePage : PageControl
    {
        private ListView lvJobs;
        private Button btnNew, btnProperties, btnRun, btnDelete, btnSaveSchedule;
        private CheckBox cbScheduleEnabled;
        private DateTimePicker dtStart;
        private NumericUpDown nudInterval;
        private CommonUtils.CalendarList calendarTimeFrame;

        /// <summary>Default destination of a move to database job (ExportToDatabaseControl).</summary>
        public static string BackupDatabaseName
        {
            get { return DbConnsMgr.BackupDatabaseConnection.DbName; }
        }

        public EntMaintenancePage()
        {
            Caption = "Database Operations";
            Label title = new Label();
            title.Text = "Database operations jobs:";
            title.SetBounds(10, 10, 400, 18);
            lvJobs = new ListView();
            lvJobs.View = View.Details;
            lvJobs.FullRowSelect = true;
            lvJobs.HideSelection = false;
            lvJobs.MultiSelect = false;
            lvJobs.Columns.Add("Job", 180);
            lvJobs.Columns.Add("Details", 330);
            lvJobs.Columns.Add("Enabled", 70);
            lvJobs.SetBounds(10, 30, 600, 200);
            lvJobs.SelectedIndexChanged += delegate { UpdateState(); };
            lvJobs.DoubleClick += delegate { EditJob(); };
            btnNew = AddButton("&New job...", 10, delegate { NewJob(); });
            btnProperties = AddButton("&Properties...", 115, delegate { EditJob(); });
            btnRun = AddButton("&Run now", 220, delegate { RunJob(SelectedJob); });
            btnDelete = AddButton("&Delete", 325, delegate { DeleteJob(); });

            cbScheduleEnabled = new CheckBox();
            cbScheduleEnabled.Text = "Run the enabled jobs on this &schedule:";
            cbScheduleEnabled.SetBounds(10, 280, 400, 20);
            Label lblStart = new Label();
            lblStart.Text = "Starting:";
            lblStart.SetBounds(10, 308, 70, 18);
            dtStart = new DateTimePicker();
            dtStart.Format = DateTimePickerFormat.Custom;
            dtStart.CustomFormat = "yyyy-MM-dd HH:mm";
            dtStart.SetBounds(85, 305, 150, 20);
            Label lblInterval = new Label();
            lblInterval.Text = "every (hours):";
            lblInterval.SetBounds(250, 308, 90, 18);
            nudInterval = new NumericUpDown();
            nudInterval.Minimum = 1;
            nudInterval.Maximum = 10000;
            nudInterval.SetBounds(345, 305, 70, 20);
            Label lblFrame = new Label();
            lblFrame.Text = "Only within these hours of the week:";
            lblFrame.SetBounds(10, 335, 400, 18);
            calendarTimeFrame = new CommonUtils.CalendarList();
            calendarTimeFrame.SetBounds(10, 355, 600, 140);
            btnSaveSchedule = AddButton("Sa&ve schedule", 10, delegate { SaveSchedule(); });
            // AddButton places every button at top 240; this one goes below the calendar.
            btnSaveSchedule.Top = 505;

            panelPageContent.BackColor = SystemColors.Window;
            // The buttons are not listed: AddButton adds each one to panelPageContent itself.
            panelPageContent.Controls.AddRange(new Control[] { title, lvJobs, cbScheduleEnabled, lblStart, dtStart,
                lblInterval, nudInterval, lblFrame, calendarTimeFrame });
        }

        private Button AddButton(string text, int left, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.SetBounds(left, 240, 100, 25);
            button.UseVisualStyleBackColor = true;
            button.Click += click;
            panelPageContent.Controls.Add(button);
            return button;
        }

        public override void OnSelect()
        {
            // The settings are reloaded on every selection of the page, before the jobs and the
            // schedule are read from them.
            ImpExpSettingsMgr.ReloadData();
            LoadJobs();
            LoadSchedule();
            base.OnSelect();
        }

        private ImpExpJob SelectedJob
        {
            // The Tag of each row is the ImpExpJob set in LoadJobs; null when nothing is selected.
            get { return lvJobs.SelectedItems.Count > 0 ? (ImpExpJob)lvJobs.SelectedItems[0].Tag : null; }
        }

        private void UpdateState()
        {
            btnProperties.Enabled = btnRun.Enabled = btnDelete.Enabled = SelectedJob != null;
        }

        private void LoadJobs()
        {
            lvJobs.Items.Clear();
            foreach (ImpExpJob job in ImpExpSettingsMgr.GetJobs())
            {
                ListViewItem item = new ListViewItem(JobName(job.JobType));
                item.SubItems.Add(Describe(job));
                item.SubItems.Add(job.Enabled ? "Yes" : "No");
                item.Tag = job;
                lvJobs.Items.Add(item);
            }
            // Clearing the items drops the selection, so the job buttons are disabled again.
            UpdateState();
        }

        /// <summary>The job kinds as the wizard names them.</summary>
        private static string JobName(JobType type)
        {
            switch (type)
            {
                case JobType.MoveToDatabase: return "Move to database";
                case JobType.ExportToFolder: return "Export to file";
                case JobType.ImportFromFolder: return "Import from file";
                case JobType.DeleteData: return "Delete data";
            }
            // A job type not listed falls back to the enum name.
            return type.ToString();
        }

        private static string Describe(ImpExpJob job)
        {
            // BackupEventsOlderThanHours of 0 or less means all events, e.g. 48 gives "events
            // older than 48 hours to <location>".
            string older = job.BackupEventsOlderThanHours > 0 ? string.Format("events older than {0} hours", job.BackupEventsOlderThanHours) : "all events";
            switch (job.JobType)
            {
                case JobType.ExportToFolder:
                    return string.Format("{0} to {1}", older, job.DestinationLocation.LocationName);
                case JobType.MoveToDatabase:
                    // A backup database destination shows the backup connection's database name
                    // instead of a location name.
                    return string.Format("{0} to {1}", older, job.DestinationLocType == LocationType.BackupDatabase ? BackupDatabaseName : job.DestinationLocation.LocationName);
                case JobType.DeleteData:
                    return string.Format("{0} of the {1} database", older, job.SourceLocType == LocationType.BackupDatabase ? "backup" : "main");
                case JobType.ImportFromFolder:
                    return string.Format("archives of {0}", job.SourceLocation.LocationName);
            }
            // An unlisted job type gets empty details.
            return "";
        }

        private void LoadSchedule()
        {
            Schedule schedule = ImpExpSettingsMgr.Schedule;
            cbScheduleEnabled.Checked = ImpExpSettingsMgr.ImportExportEnabled;
            dtStart.Value = schedule.StartDate;
            // Setting Value outside Minimum..Maximum throws, so the stored interval is clamped to
            // 1..10000 first, e.g. 0 shows as 1 and 20000 as 10000.
            nudInterval.Value = Math.Max(1, Math.Min(10000, schedule.Interval));
            // Day 0..6 by hour 0..23, the same grid that SaveSchedule writes back.
            NormalOpTimeEncoder frame = new NormalOpTimeEncoder(schedule.TimeFrame);
            for (short day = 0; day < 7; day++)
                for (short hour = 0; hour < 24; hour++)
                    calendarTimeFrame[day, hour] = frame[day, hour];
        }

        private void SaveSchedule()
        {
            Schedule schedule = new Schedule();
            schedule.StartDate = dtStart.Value;
            schedule.Interval = (int)nudInterval.Value;
            // Every one of the 7 × 24 cells is set from the calendar, so no hour of an earlier
            // frame is kept.
            NormalOpTimeEncoder frame = new NormalOpTimeEncoder("");
            for (short day = 0; day < 7; day++)
                for (short hour = 0; hour < 24; hour++)
                    frame[day, hour] = calendarTimeFrame[day, hour];
            schedule.TimeFrame = frame.ToString();
            ImpExpSettingsMgr.Schedule = schedule;
            ImpExpSettingsMgr.ImportExportEnabled = cbScheduleEnabled.Checked;
            LANDETROLog.LogInfo("Database operations schedule saved: enabled {0}, start {1}, every {2} h", cbScheduleEnabled.Checked, schedule.StartDate, schedule.Interval);
        }

        private void NewJob()
        {
            using (DNewJobWizard wizard = new DNewJobWizard())
            {
                if (wizard.ShowDialog(this) != DialogResult.OK)
                    return;
                ImpExpJob job = wizard.GetNewJob();
                // "Run the job now" runs it once; a scheduled job is saved for the service.
                if (wizard.RunJobNow)
                {
                    RunJob(job);
                    // Returns before LoadJobs: a job run now is not stored, so the list is
                    // unchanged.
                    return;
                }
                ImpExpSettingsMgr.SaveJob(job);
            }
            LoadJobs();
        }

        private void EditJob()
        {
            ImpExpJob job = SelectedJob;
            if (job == null)
                return;
            using (DJobProperties dialog = new DJobProperties())
            {
                dialog.Job = job;
                // After the dialog's own SaveJob (OK or Apply) the job is stored.
                dialog.SaveData += delegate { ImpExpSettingsMgr.SaveJob(job); };
                dialog.ShowDialog(this);
            }
            // Reloads after Cancel as well, so the row texts always follow what is stored.
            LoadJobs();
        }

        private void RunJob(ImpExpJob job)
        {
            // SelectedJob is null when no row is selected.
            if (job == null)
                return;
            using (DRunJob dialog = new DRunJob(job))
                dialog.ShowDialog(this);
        }

        private void DeleteJob()
        {
            ImpExpJob job = SelectedJob;
            // Short-circuits: with no selection no confirmation is asked.
            if (job == null || CommonUtils.MsgBox.Show(this, "Delete the selected job?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            ImpExpSettingsMgr.DeleteJob(job.Id);
            LoadJobs();
        }
    }
}
