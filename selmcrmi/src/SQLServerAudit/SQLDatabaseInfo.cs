namespace selmcrmi.SQLServerAudit
{
	/// <summary>A database of an audited SQL Server whose events are read when ScanEnabled.</summary>
	public class SQLDatabaseInfo
	{
		public string Name;
		public bool ScanEnabled;
	}
}
