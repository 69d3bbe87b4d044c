namespace selmcrmi.ImportExportSettings
{
	/// <summary>
	/// Every name the callers use; aliases share the value of the same job. EnterpriseMaintenance's three
	/// sets (DRunJob, DNewJobWizard, DJobProperties) name the same four jobs: its wizard's
	/// BackupLocalDatabase is the export to a database (ExportToDatabaseControl).
	/// </summary>
	public enum JobType
	{
		ExportToFolder = 0,
		DbBackup = ExportToFolder, exportFromDbToFile = ExportToFolder,
		ExportToFileDatabase = ExportToFolder, Export = ExportToFolder,
		DeleteData = 1,
		Clear = DeleteData, DbPurge = DeleteData, deleteData = DeleteData, DeleteOldEvents = DeleteData, Deletion = DeleteData,
		ImportFromFolder = 2,
		IMPORT = ImportFromFolder, importFromFileToDb = ImportFromFolder, ImportEvents = ImportFromFolder, Import = ImportFromFolder,
		MoveToDatabase = 3,
		exportFromDbToDb = MoveToDatabase, EventsMove = MoveToDatabase, BackupLocalDatabase = MoveToDatabase,
		/// <summary>EventBrowserUtils' browsers: the events of the main database moved to the backup database (the job names no place).</summary>
		Backup = 4
	}
}
