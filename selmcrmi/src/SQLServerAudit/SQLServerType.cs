namespace selmcrmi.SQLServerAudit
{
	/// <summary>Stored as an int ("SqlServerType" of a group).</summary>
	public enum SQLServerType
	{
		MSSQL = 0,
		// names 049 uses
		MSSQLServer = MSSQL,
		msSql = MSSQL,
		Oracle = 1
	}
}
