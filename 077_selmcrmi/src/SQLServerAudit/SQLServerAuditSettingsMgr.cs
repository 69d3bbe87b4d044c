using selmcrmi.ESMSettings.Data;

namespace selmcrmi.SQLServerAudit
{
	/// <summary>
	/// Audited database servers, kept under "ESM Settings.SQL Server Audit.Groups": one object per
	/// group holding one object per server.
	/// </summary>
	public static class SQLServerAuditSettingsMgr
	{
		internal const string GroupsPath = "ESM Settings.SQL Server Audit.Groups";

		public static SQLServerAuditSettings LoadSettings()
		{
			SQLServerAuditSettings settings = new SQLServerAuditSettings();
			foreach (DObj g in ConfigMgr.LocObj(GroupsPath).Objs.Values)
			{
				SQLGroupInfo group = new SQLGroupInfo();
				group.Name = g.Name;
				group.SqlServerType = (SQLServerType)StoreUtil.GetInt(g, "SqlServerType", (int)SQLServerType.MSSQL);
				foreach (DObj s in g.Objs.Values)
				{
					SQLServerInfo server = new SQLServerInfo();
					server.Id = s.Id;
					server.Name = s.Name;
					group.Servers.Add(server);
				}
				settings.Groups.Add(group);
			}
			return settings;
		}
	}
}
