using System.Collections.Generic;

namespace selmcrmi.SQLServerAudit
{
	public class SQLGroupInfo
	{
		public string Name;
		public SQLServerType SqlServerType;
		public List<SQLServerInfo> Servers = new List<SQLServerInfo>();
	}
}
