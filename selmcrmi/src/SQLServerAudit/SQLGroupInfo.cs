using System.Collections.Generic;

namespace selmcrmi.SQLServerAudit
{
	/// <summary>
	/// Filled by SQLServerAuditSettingsMgr.LoadSettings. Values absent from the store get its
	/// defaults, for example DeleteEventsOlderThanDays -1 and ScanIntervalInMinutes 5.
	/// </summary>
	public class SQLGroupInfo
	{
		public string Name;
		public SQLServerType SqlServerType;
		public List<SQLServerInfo> Servers = new List<SQLServerInfo>();
		public bool Enabled;
		public string Username;
		public string Password;
		public bool SqlServerAuth;
		public bool AutoArchive;
		public bool ArchiveAll;
		public int ScanIntervalInMinutes;
		public int DeleteEventsOlderThanDays;
		/// <summary>NormalOpTimeEncoder text (7 x 24 hours, '1' = working hour).</summary>
		public string NormalOperationTime;
	}
}
