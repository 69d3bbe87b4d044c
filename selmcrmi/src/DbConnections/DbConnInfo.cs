using System;

namespace selmcrmi.DbConnections
{
	/// <summary>
	/// One database connection as the settings keep it. Callers get a copy from DbConnsMgr, change
	/// it and write the whole value back.
	/// </summary>
	public class DbConnInfo
	{
		public Guid Id { get; set; } = Guid.NewGuid();
		public string Server { get; set; } = "";
		public string DbName { get; set; } = "";
		public bool UseWinAuth { get; set; }
		public string UserName { get; set; } = "";
		public string Password { get; set; } = "";
		public bool IsUnicode { get; set; }
		/// <summary>Folder of a local file store (MainInternalDbConn).</summary>
		public string Path { get; set; } = "";

		/// <summary>Same server, database and credentials (the Id is not compared).</summary>
		public bool IsEqual(DbConnInfo other)
		{
			if (other == null)
				return false;
			return string.Equals(Server, other.Server, StringComparison.OrdinalIgnoreCase) &&
				string.Equals(DbName, other.DbName, StringComparison.OrdinalIgnoreCase) &&
				UseWinAuth == other.UseWinAuth &&
				(UseWinAuth || (UserName == other.UserName && Password == other.Password));
		}
	}
}
