using System;
using System.Collections.Generic;

namespace selmcrmi.SQLServerAudit
{
	public class SQLServerAuditSettings
	{
		public List<SQLGroupInfo> Groups = new List<SQLGroupInfo>();

		/// <summary>The server of that name (without case), or null.</summary>
		public SQLServerInfo LookupServerByName(string name)
		{
			foreach (SQLGroupInfo g in Groups)
				foreach (SQLServerInfo s in g.Servers)
					if (string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
						return s;
			return null;
		}

		/// <summary>The first server whose name starts with the text (e.g. "HOST\" for an instance), or null.</summary>
		public SQLServerInfo LookupServerStartingWith(string start)
		{
			foreach (SQLGroupInfo g in Groups)
				foreach (SQLServerInfo s in g.Servers)
					if (s.Name != null && s.Name.StartsWith(start, StringComparison.OrdinalIgnoreCase))
						return s;
			return null;
		}
	}
}
