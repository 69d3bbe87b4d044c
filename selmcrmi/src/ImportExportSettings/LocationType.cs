namespace selmcrmi.ImportExportSettings
{
	/// <summary>
	/// Every name the callers use; aliases share the value of the same place. EnterpriseMaintenance's
	/// wizard names the backup database Local and the main one Central (UseBackupDb ? Local : Central).
	/// </summary>
	public enum LocationType
	{
		MainDatabase = 0,
		Live = MainDatabase, Central = MainDatabase,
		BackupDatabase = 1,
		Backup = BackupDatabase, Local = BackupDatabase,
		/// <summary>A place named by the job's location (EnterpriseMaintenance's DJobProperties: a database other than the backup one).</summary>
		Folder = 2,
		/// <summary>A database named by the job's location (ExportData/ImportData DATABASE, EventBrowserUtils' Console location).</summary>
		ExternalDatabase = 3,
		DATABASE = ExternalDatabase, Console = ExternalDatabase
	}
}
