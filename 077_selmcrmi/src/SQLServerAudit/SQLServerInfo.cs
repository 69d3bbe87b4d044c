using System;

namespace selmcrmi.SQLServerAudit
{
	public class SQLServerInfo
	{
		public Guid Id;
		public string Name;
	}
}
