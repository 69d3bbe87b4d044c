namespace selmcrmi
{
	public static class selmcrmiConstants
	{
		/// <summary>The database server kinds of SQL Server Audit groups (SQLGroupInfo.SqlServerType; 0 is SQLServerType.MSSQL).</summary>
		public enum DBMS
		{
			Oracle = 1
		}
	}
}
