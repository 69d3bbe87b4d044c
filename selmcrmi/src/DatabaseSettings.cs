using System;
using selmcrmi.DbConnections;

namespace selmcrmi
{
	/// <summary>The main and backup database settings by name (from DbConnsMgr).</summary>
	public class DatabaseSettings
	{
		/// <summary>"ServerName", "Username", "DatabaseName", "BackupDatabaseName", "Password"; "" for any other.</summary>
		public string GetProperty(string name)
		{
			DbConnInfo main = DbConnsMgr.MainDatabaseConnection;
			string value = null;
			switch (name)
			{
				case "ServerName": value = main.Server; break;
				case "Username": value = main.UseWinAuth ? "" : main.UserName; break;
				case "DatabaseName": value = main.DbName; break;
				case "BackupDatabaseName": value = DbConnsMgr.BackupDatabaseConnection.DbName; break;
				case "Password": value = main.Password; break;
			}
			return value ?? "";
		}
	}
}
