/*
 * Runs a wizard dialog that gathers the settings for one new maintenance job and turns them into
 * an ImpExpJob. Pages are chained by the CloseFromNext and CloseFromBack handlers, which set
 * e.Page to choose the next page. Every type-specific option page leads to the shared filter page;
 * file export first passes through the encrypt page and file import through the decrypt page. A
 * page whose control fails ValidateData sets e.Page to itself, so the user stays on it. A license
 * check on wizard load decides whether the file export and import options can be picked; GetNewJob
 * and RunJobNow read the controls' final state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selmcrmi.DbStructure;
using selmcrmi;
using garreno;
using selmcrmi.ImportExportSettings;
using EnterpriseMaintenance.Properties;
using calvatro;

namespace EnterpriseMaintenance
{
    public partial class DNewJobWizard : Form
    {
        /// <summary>
        /// Set only in wizardNewJob_Load and read only in wizardPageJobType_ShowFromNext; while
        /// false, both file-based job types are disabled.
        /// </summary>
        private bool hasExRights = false;   // license check

        public DNewJobWizard()
        {
            InitializeComponent();
        }

        private void DNewJobWizard_Load(object sender, EventArgs e)
        {
            // Replaces the LogTypes list loaded from resources in InitializeComponent with these
            // three types.
            List<LogType> list = new List<LogType>();
            list.Add(LogType.Audit);
            list.Add(LogType.DLP);
            list.Add(LogType.Event);
            dataFilterControl.LogTypes = list;

            // Enter presses the wizard's Next button and Escape presses its Cancel button.
            this.AcceptButton = wizardNewJob.btnNext;
            this.CancelButton = wizardNewJob.btnCancel;
        }

        /// <summary>
        /// The designer checks rbSchedule by default, so this stays false unless the user picks
        /// "Run the job now" on the finish page.
        /// </summary>
        public bool RunJobNow
        {
            get
            {
                return rbRunNow.Checked;
            }
        }

        /// <summary>
        /// Only the branch for the checked job-type button copies option values; log types and
        /// filters are copied for every type. If the highest existing priority is 4, the new job
        /// gets 5.
        /// </summary>
        public ImpExpJob GetNewJob()
        {
            ImpExpJob job = new ImpExpJob();
            job.Enabled = true;
            job.Priority = ImpExpSettingsMgr.GetMaxPriority() + 1;

            if (rbDeleteData.Checked)
            {
                job.JobType = JobType.DeleteOldEvents;
                // Choosing the backup database makes the source Local; otherwise the source is
                // Central.
                job.SourceLocType = deleteJobControl.UseBackupDb ? LocationType.Local : LocationType.Central;
                job.BackupEventsOlderThanHours = deleteJobControl.Hours;
            }
            else if (rbExportToDatabase.Checked)
            {
                job.JobType = JobType.BackupLocalDatabase;
                // Moving to the backup database leaves the name empty and uses Local; otherwise
                // the typed database name is stored with ExternalDatabase.
                job.DestinationLocation.LocationName = exportToDatabaseControl.ExportToBackupDatabase ? "" : exportToDatabaseControl.DatabaseName;
                job.DestinationLocType = exportToDatabaseControl.ExportToBackupDatabase ? LocationType.Local : LocationType.ExternalDatabase;
                job.BackupEventsOlderThanHours = exportToDatabaseControl.Hours;
            }
            else if (rbExportToFile.Checked)
            {
                job.JobType = JobType.ExportToFileDatabase;
                job.DestinationLocation.LocationName = exportToFileControl.FolderPath;
                job.BackupEventsOlderThanHours = exportToFileControl.Hours;
                // The encrypt control's password starts empty in the designer, and ValidateData on
                // that page decides whether a value is accepted.
                job.Password = encryptDataControl.Password;
            }
            else if (rbImport.Checked)
            {
                job.JobType = JobType.ImportEvents;
                job.SourceLocation.LocationName = importFromFileControl.FolderPath;
                job.Password = decryptDataControl.Password;
            }

            job.LogTypes = dataFilterControl.LogTypes;
            job.Filters = dataFilterControl.JobFilters;
            return job;
        }

        /// <summary>
        /// If no button is checked, e.Page is left as it is; the designer checks rbExportToDatabase
        /// by default.
        /// </summary>
        private void wizardPageJobType_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            // Route to specific option panel

            if (rbExportToDatabase.Checked)						    e.Page = wizardPageExportToDatabase;
            else if (rbExportToFile.Checked)                        e.Page = wizardPageExportToFile;
            else if (rbImport.Checked)				                e.Page = wizardPageImportFromFile;
            else if (rbDeleteData.Checked)							e.Page = wizardPageDelete;
        }

        /// <summary>
        /// Import goes on to the decrypt page rather than straight to the filter page.
        /// </summary>
        private void wizardPageImportFromFile_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            if (!importFromFileControl.ValidateData())
            {
                e.Page = wizardPageImportFromFile;
            }
            else
                e.Page = wizardPageDecrypt;
        }

        /// <summary>
        /// The database and delete options go directly to the filter page, since they have no
        /// protection step.
        /// </summary>
        private void wizardPageExportToDatabase_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            // from export to database
            if (!exportToDatabaseControl.ValidateData())
            {
                e.Page = wizardPageExportToDatabase;
            }
            else
            {
                e.Page = wizardPageFilter;
            }
        }

        /// <summary>
        /// Export to file inserts the encrypt page between its options and the filter page.
        /// </summary>
        private void wizardPageExportToFile_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            if (!exportToFileControl.ValidateData())
            {
                e.Page = wizardPageExportToFile;
            }
            else
                e.Page = wizardPageEncrypt;
        }

        private void wizardPageDelete_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            // from delete option

            if (!deleteJobControl.ValidateData())
            {
                e.Page = wizardPageDelete;
            }
            else
            {
                e.Page = wizardPageFilter;
            }
        }

        /// <summary>
        /// Mirrors the forward route: file jobs step back to their encrypt or decrypt page, not to
        /// their options page.
        /// </summary>
        private void wizardPageFilter_CloseFromBack(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            // Route to specific option panel

            if (rbExportToDatabase.Checked)							e.Page = wizardPageExportToDatabase;
            else if (rbExportToFile.Checked)						e.Page = wizardPageEncrypt;
            else if (rbImport.Checked)							    e.Page = wizardPageDecrypt;
            else if (rbDeleteData.Checked)							e.Page = wizardPageDelete;
        }

        /// <summary>
        /// Back from any options page always returns to job-type selection.
        /// </summary>
        private void wizardPageDelete_CloseFromBack(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            e.Page = wizardPageJobType;
        }

        private void wizardPageExportToFile_CloseFromBack(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            e.Page = wizardPageJobType;
        }

        private void wizardPageExportToDatabase_CloseFromBack(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            e.Page = wizardPageJobType;
        }

        private void wizardPageImportFromFile_CloseFromBack(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            e.Page = wizardPageJobType;
        }

        private void wizardPageEncrypt_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            if (!encryptDataControl.ValidateData())
            {
                e.Page = wizardPageEncrypt;
            }
            else
                e.Page = wizardPageFilter;
        }

        /// <summary>
        /// Back from the protection pages returns to the file options page that led to them.
        /// </summary>
        private void wizardPageEncrypt_CloseFromBack(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            e.Page = wizardPageExportToFile;
        }

        private void wizardPageDecrypt_CloseFromBack(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            e.Page = wizardPageImportFromFile;
        }

        private void wizardPageDecrypt_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            if (!decryptDataControl.ValidateData())
            {
                e.Page = wizardPageDecrypt;
            }
            else
                e.Page = wizardPageFilter;
        }

        /// <summary>
        /// Only a failed validation changes e.Page here, so a valid filter leaves the wizard's own
        /// next page in effect.
        /// </summary>
        private void wizardPageFilter_CloseFromNext(object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            if (!dataFilterControl.ValidateData())
                e.Page = wizardPageFilter;
        }

        /// <summary>
        /// Runs each time the page is reached by Next, so the controls always match the current
        /// hasExRights value.
        /// </summary>
        private void wizardPageJobType_ShowFromNext(object sender, EventArgs e)
        {
            // Cannot export nor import
            rbExportToFile.Enabled = hasExRights;
            rbImport.Enabled = hasExRights;

            // Apply label colors
            lblExportToFile.Enabled = hasExRights;
            lblImportFromFile.Enabled = hasExRights;
            // The label text comes from resources each time, replacing the designer text.
            lblLicenseExport.Text = string.Format("[{0}]", Resources.LicenseRestricted);
            lblLicenseImport.Text = string.Format("[{0}]", Resources.LicenseRestricted);
            lblLicenseExport.Visible = !hasExRights;
            lblLicenseImport.Visible = !hasExRights;
        }

        private void wizardNewJob_Load(object sender, EventArgs e)
        {
            // Check if we have a valid license
            Licensing lic = new Licensing();
            General.LicenseValidator validator = new General.LicenseValidator(lic.LicenseKey);
            // File rights need all three conditions together: a valid key, not expired, and
            // HasConnector.
            hasExRights = (validator.IsValid && !validator.IsExpired && validator.HasConnector);
        }
    }
}
