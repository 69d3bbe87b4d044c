using System;
using System.Collections.Generic;

namespace selmcrmi.SQLServerAudit
{
	public class SQLServerInfo
	{
		public Guid Id;
		public string Name;
		public bool Enabled;
		public int Port;
		public bool IsSID;
		public string OracleSIDorServiceName;
		public string UserName;
		public string Password;
		public bool SQLServerAuth;
		public bool InheritCredentials;
		public bool InheritProcessing;
		public bool AutoArchive;
		public bool ArchiveAll;
		// Computers DSQLServerProperties / NewSQLServerWizard
		public bool InheritSettings = true;
		public bool ProcessAllEvents = true;
		public bool ProcessSecurityEventsOnly;
		public bool ProcessSelectedDatabasesEventsOnly;
		public List<SQLDatabaseInfo> Databases = new List<SQLDatabaseInfo>();
		/// <summary>Ids of the rule sets applied when the server does not inherit the group's settings.</summary>
		public List<Guid> ProfilesList = new List<Guid>();
	}
}
