using System;
using System.Collections.Generic;
using selmcrmi.DbConnections;

namespace CommonUtils
{
	/// <summary>
	/// Lists SQL Server names for the server boxes of the database dialogs. Servers are not
	/// browsed on the network: the list holds the servers the configured connections name (main,
	/// backup and the user's database connections), each once.
	/// </summary>
	public class SQLInfoEnumerator
	{
		public string[] EnumerateSQLServers()
		{
			List<string> servers = new List<string>();
			try
			{
				AddServer(servers, DbConnsMgr.MainDatabaseConnection);
				AddServer(servers, DbConnsMgr.BackupDatabaseConnection);
				foreach (DbConnInfo conn in DbConnsMgr.GetUserDbConns())
					AddServer(servers, conn);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}
			return servers.ToArray();
		}

		private static void AddServer(List<string> servers, DbConnInfo conn)
		{
			if (conn == null || string.IsNullOrEmpty(conn.Server))
				return;
			foreach (string server in servers)
			{
				if (string.Compare(server, conn.Server, true) == 0)
					return;
			}
			servers.Add(conn.Server);
		}
	}
}
