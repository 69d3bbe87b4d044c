namespace selmcrmi.SQLServerAudit
{
	/// <summary>Stored as an int ("SqlServerType" of a group).</summary>
	public enum SQLServerType
	{
		MSSQL = 0,
		// names Computers uses
		MSSQLServer = MSSQL,
		msSql = MSSQL,
		Oracle = 1
	}
}
