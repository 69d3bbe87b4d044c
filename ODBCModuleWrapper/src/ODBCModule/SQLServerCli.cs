namespace ODBCModule
{
	/// <summary>
	/// Module-level calls of the ODBC module. The C# module writes every row at once, so
	/// there is no data-preserving thread to start or to drain.
	/// </summary>
	public static class SQLServerCli
	{
		/// <summary>Called after the database settings change (ConfigDatabase): later connections read them anew.</summary>
		public static void Init()
		{
			LANDETROLog.LogInfo("SQL client initialized for {0}", selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection.Server);
		}

		public static void StopDataPreserveThread()
		{
			ODBCModuleWrapper.DBAccessWr.StopDataPreserve();
		}

		public static void WriteDataAndStopThreads()
		{
			ODBCModuleWrapper.DBAccessWr.StopDataPreserve();
		}
	}
}
