/*
 * Edits one import/export job in a tabbed property dialog whose pages depend on the job's type. On
 * load it rebuilds the tab set for that type, copies the job's fields into the page controls and
 * then clears the dirty flag. Any control's DataChanged event sets the flag again. On validation,
 * the type's own pages are checked before the shared data filter page, and the first page that
 * fails is brought to the front. Saving copies the control values back into the same job object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selmcrmi.ImportExportSettings;
namespace EnterpriseMaintenance
{
    public partial class DJobProperties : CommonUtils.PropertyPage.PropertyPageBase
    {
        public DJobProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Typed view of the base DataObject. Because of the as cast, it is null when DataObject is
        /// not an ImpExpJob, and load, save and validate all dereference it, so a job must be
        /// assigned before the dialog loads.
        /// </summary>
        public selmcrmi.ImportExportSettings.ImpExpJob Job
        {
            get { return base.DataObject as ImpExpJob; }
            set { base.DataObject = value; }
        }

        /// <summary>
        /// Tabs are rebuilt before any values are loaded. IsDirty is cleared last so that any
        /// DataChanged events raised while filling the controls do not leave a freshly opened job
        /// marked as changed.
        /// </summary>
        private void DJobProperties_Load(object sender, EventArgs e)
        {
            UpdatePages();
            switch (Job.JobType)
            {
                case JobType.ImportFromFolder:
                    LoadImportFromFolderPage();
                    // Import jobs show the password on the decrypt page and export jobs on the
                    // encrypt page; both use the single Job.Password field.
                    LoadDecryptPage();
                    break;
                case JobType.ExportToFolder:
                    LoadExportPage();
                    LoadEncryptPage();
                    break;
                case JobType.MoveToDatabase:
                    LoadMoveToDatabasePage();
                    break;
                case JobType.DeleteData:
                    LoadDeletePage();
                    break;
            }
            // Filters load for every type, matching UpdatePages, which adds the data tab for each
            // of the four types.
            LoadFiltersPage();
            base.IsDirty = false;
        }

        void LoadImportFromFolderPage()
        {
            importFromFileControl.FolderPath = Job.SourceLocation.LocationName;
        }

        void LoadExportPage()
        {
            exportToFileControl.FolderPath = Job.DestinationLocation.LocationName;
            // Replaces the designer default of 168 hours with the job's own age threshold.
            exportToFileControl.Hours = Job.BackupEventsOlderThanHours;
        }

        void LoadMoveToDatabasePage()
        {
            exportToDatabaseControl.DatabaseName = Job.DestinationLocation.LocationName;
            // The box is ticked only for a BackupDatabase destination; any other location type
            // loads as unticked.
            exportToDatabaseControl.ExportToBackupDatabase = Job.DestinationLocType == LocationType.BackupDatabase;
            exportToDatabaseControl.Hours = Job.BackupEventsOlderThanHours;
        }

        void LoadDeletePage()
        {
            deleteJobControl.UseBackupDb = Job.SourceLocType == LocationType.BackupDatabase;
            deleteJobControl.Hours = Job.BackupEventsOlderThanHours;
        }

        void LoadFiltersPage()
        {
            dataFilterControl.LogTypes = Job.LogTypes;
            dataFilterControl.JobFilters = Job.Filters;
        }

        void LoadEncryptPage()
        {
            encryptDataControl.Password = Job.Password;
        }

        void LoadDecryptPage()
        {
            decryptDataControl.Password = Job.Password;
        }

        void UpdatePages()
        {
            // A copy of the list: Mono's TabPageCollection enumerates live, so removing while
            // enumerating it would skip every other page.
            foreach (TabPage page in new System.Collections.ArrayList(tabProperties.TabPages))
                tabProperties.TabPages.Remove(page);

            // Each type gets its own general tab first, then the data tab, and folder jobs also
            // get a protection tab. A type outside these four leaves the dialog with no tabs.
            switch (Job.JobType)
            {
                case JobType.ImportFromFolder:
                    tabProperties.TabPages.Add(tabPageImport);
                    tabProperties.TabPages.Add(tabPageData);
                    tabProperties.TabPages.Add(tabPageDecrypt);
                    break;
                case JobType.ExportToFolder:
                    tabProperties.TabPages.Add(tabPageExportToFile);
                    tabProperties.TabPages.Add(tabPageData);
                    tabProperties.TabPages.Add(tabPageEncryption);
                    break;
                case JobType.MoveToDatabase:
                    tabProperties.TabPages.Add(tabPageExportToDb);
                    tabProperties.TabPages.Add(tabPageData);
                    break;
                case JobType.DeleteData:
                    tabProperties.TabPages.Add(tabPageDeleteData);
                    tabProperties.TabPages.Add(tabPageData);
                    break;
            }
        }
        /// <summary>
        /// Ignores isNew and sender, so new and existing jobs are saved the same way.
        /// </summary>
        private void DJobProperties_SaveData(bool isNew, CommonUtils.PropertyPage.PropertyPageBase sender)
        {
            SaveJob();
        }

        /// <summary>
        /// Writes only the fields shown on the pages for this job type, plus log types and filters.
        /// Fields used by other job types keep whatever the job already held.
        /// </summary>
        public void SaveJob()
        {
            switch (Job.JobType)
            {
                case JobType.ImportFromFolder:
                    Job.SourceLocation.LocationName = importFromFileControl.FolderPath;
                    Job.Password = decryptDataControl.Password;
                    break;
                case JobType.ExportToFolder:
                    Job.DestinationLocation.LocationName = exportToFileControl.FolderPath;
                    Job.BackupEventsOlderThanHours = exportToFileControl.Hours;
                    Job.Password = encryptDataControl.Password;
                    break;
                case JobType.MoveToDatabase:
                    Job.DestinationLocation.LocationName = exportToDatabaseControl.DatabaseName;
                    // An unticked box is saved as Folder. LoadMoveToDatabasePage only tests for
                    // BackupDatabase, so a Folder value loads back as unticked.
                    Job.DestinationLocType = exportToDatabaseControl.ExportToBackupDatabase ? LocationType.BackupDatabase : LocationType.Folder;
                    Job.BackupEventsOlderThanHours = exportToDatabaseControl.Hours;
                    break;
                case JobType.DeleteData:
                    // Unticked means the main database, and ticked means the backup database is
                    // the delete source.
                    Job.SourceLocType = deleteJobControl.UseBackupDb ? LocationType.BackupDatabase : LocationType.MainDatabase;
                    Job.BackupEventsOlderThanHours = deleteJobControl.Hours;
                    break;
            }

            Job.LogTypes = dataFilterControl.LogTypes;
            Job.Filters = dataFilterControl.JobFilters;
        }

        private bool DJobProperties_ValidateData()
        {
            // The && short-circuits, so the filter page is checked only after the type's pages
            // pass, and at most one tab is selected per attempt.
            return ValidateGeneralPage() && ValidateDataPage();
        }

        bool ValidateGeneralPage()
        {
            switch (Job.JobType)
            {
                // The folder is checked before the password, so a bad folder is reported first
                // even when both are wrong.
                case JobType.ImportFromFolder:
                    if (!importFromFileControl.ValidateData())
                    {
                        tabProperties.SelectedTab = tabPageImport;
                        importFromFileControl.Focus();
                        return false;
                    }

                    if (!decryptDataControl.ValidateData())
                    {
                        tabProperties.SelectedTab = tabPageDecrypt;
                        decryptDataControl.Focus();
                        return false;
                    }
                    break;
                case JobType.ExportToFolder:
                    if (!exportToFileControl.ValidateData())
                    {
                        tabProperties.SelectedTab = tabPageExportToFile;
                        exportToFileControl.Focus();
                        return false;
                    }

                    if (!encryptDataControl.ValidateData())
                    {
                        tabProperties.SelectedTab = tabPageEncryption;
                        encryptDataControl.Focus();
                        return false;
                    }
                    break;
                case JobType.MoveToDatabase:
                    if (!exportToDatabaseControl.ValidateData())
                    {
                        tabProperties.SelectedTab = tabPageExportToDb;
                        exportToDatabaseControl.Focus();
                        return false;
                    }
                    break;
                case JobType.DeleteData:
                    if (!deleteJobControl.ValidateData())
                    {
                        tabProperties.SelectedTab = tabPageDeleteData;
                        deleteJobControl.Focus();
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Unlike ValidateGeneralPage, this only switches to the data tab and does not move focus
        /// to the filter control.
        /// </summary>
        bool ValidateDataPage()
        {
            bool res = dataFilterControl.ValidateData();
            if (!res)
                tabProperties.SelectedTab = tabPageData;
            return res;
        }

        /// <summary>
        /// Shared handler wired to the DataChanged event of every page control in
        /// InitializeComponent. It only sets the dirty flag and never clears it.
        /// </summary>
        private void DataChanged(object sender, EventArgs e)
        {
            base.IsDirty = true;
        }
    }
}
