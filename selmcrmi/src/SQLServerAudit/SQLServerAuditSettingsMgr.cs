using System;
using System.Collections.Generic;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.SQLServerAudit
{
	/// <summary>
	/// Audited database servers, kept under "ESM Settings.SQL Server Audit.Groups": one object per
	/// group holding one object per server.
	/// </summary>
	public class SQLServerAuditSettingsMgr
	{
		internal const string GroupsPath = "ESM Settings.SQL Server Audit.Groups";

		public static SQLServerAuditSettings LoadSettings()
		{
			SQLServerAuditSettings settings = new SQLServerAuditSettings();
			// Each child object of the groups path is a group, and each child of a group is one of
			// its servers.
			foreach (DObj g in ConfigMgr.LocObj(GroupsPath).Objs.Values)
			{
				SQLGroupInfo group = new SQLGroupInfo();
				group.Name = g.Name;
				// A missing or non-numeric value takes the default given here. Booleans are "1" or
				// "0", and any other stored text reads as false.
				group.SqlServerType = (SQLServerType)StoreUtil.GetInt(g, "SqlServerType", (int)SQLServerType.MSSQL);
				group.Enabled = StoreUtil.GetBool(g, "Enabled", true);
				// The indexer value is taken as is, so these may be null when the key was never
				// written.
				group.Username = g["Username"];
				group.Password = g["Password"];
				group.SqlServerAuth = StoreUtil.GetBool(g, "SqlServerAuth", false);
				group.AutoArchive = StoreUtil.GetBool(g, "AutoArchive", false);
				group.ArchiveAll = StoreUtil.GetBool(g, "ArchiveAll", false);
				group.ScanIntervalInMinutes = StoreUtil.GetInt(g, "ScanIntervalInMinutes", 5);
				group.DeleteEventsOlderThanDays = StoreUtil.GetInt(g, "DeleteEventsOlderThanDays", -1);
				group.NormalOperationTime = g["NormalOperationTime"];
				foreach (DObj s in g.Objs.Values)
				{
					SQLServerInfo server = new SQLServerInfo();
					server.Id = s.Id;
					server.Name = s.Name;
					server.Enabled = StoreUtil.GetBool(s, "Enabled", true);
					server.Port = StoreUtil.GetInt(s, "Port", 0);
					server.IsSID = StoreUtil.GetBool(s, "IsSID", false);
					server.OracleSIDorServiceName = s["OracleSIDorServiceName"];
					server.UserName = s["UserName"];
					server.Password = s["Password"];
					server.SQLServerAuth = StoreUtil.GetBool(s, "SQLServerAuth", false);
					server.InheritCredentials = StoreUtil.GetBool(s, "InheritCredentials", true);
					server.InheritProcessing = StoreUtil.GetBool(s, "InheritProcessing", true);
					server.AutoArchive = StoreUtil.GetBool(s, "AutoArchive", false);
					server.ArchiveAll = StoreUtil.GetBool(s, "ArchiveAll", false);
					server.InheritSettings = StoreUtil.GetBool(s, "InheritSettings", true);
					server.ProcessAllEvents = StoreUtil.GetBool(s, "ProcessAllEvents", true);
					server.ProcessSecurityEventsOnly = StoreUtil.GetBool(s, "ProcessSecurityEventsOnly", false);
					server.ProcessSelectedDatabasesEventsOnly = StoreUtil.GetBool(s, "ProcessSelectedDatabasesEventsOnly", false);
					// One line per database in the form SaveSettings writes. For example
					// "1|master" gives ScanEnabled true and Name "master", because Substring(2)
					// drops the flag and the '|'.
					foreach (string line in (s["Databases"] ?? "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
					{
						SQLDatabaseInfo db = new SQLDatabaseInfo();
						db.ScanEnabled = line.StartsWith("1");
						db.Name = line.Substring(2);
						server.Databases.Add(db);
					}
					// Comma-separated Guids. A text that is not a Guid makes new Guid throw, and
					// the throw ends the whole load.
					foreach (string id in (s["ProfilesList"] ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
						server.ProfilesList.Add(new Guid(id));
					group.Servers.Add(server);
				}
				settings.Groups.Add(group);
			}
			return settings;
		}

		/// <summary>Writes the groups and their servers as given (Computers' SQL Server wizard and properties).</summary>
		public static void SaveSettings(SQLServerAuditSettings settings)
		{
			DObj groups = ConfigMgr.LocObj(GroupsPath);
			// All existing groups are dropped first. The store then holds exactly the groups and
			// servers passed in, and anything left out is deleted.
			groups.Objs.Clear();
			foreach (SQLGroupInfo group in settings.Groups)
			{
				DObj g = groups.LookupOrCreateTLObjectByName(group.Name);
				g["SqlServerType"] = ((int)group.SqlServerType).ToString();
				g["Enabled"] = StoreUtil.Bool(group.Enabled);
				g["Username"] = group.Username;
				g["Password"] = group.Password;
				g["SqlServerAuth"] = StoreUtil.Bool(group.SqlServerAuth);
				g["AutoArchive"] = StoreUtil.Bool(group.AutoArchive);
				g["ArchiveAll"] = StoreUtil.Bool(group.ArchiveAll);
				g["ScanIntervalInMinutes"] = group.ScanIntervalInMinutes.ToString();
				g["DeleteEventsOlderThanDays"] = group.DeleteEventsOlderThanDays.ToString();
				g["NormalOperationTime"] = group.NormalOperationTime;
				foreach (SQLServerInfo server in group.Servers)
				{
					// The new id is also written back onto the caller's SQLServerInfo, so the
					// caller and the store agree after saving.
					if (server.Id == Guid.Empty)
						server.Id = Guid.NewGuid();
					DObj s = new DObj(server.Name, server.Id);
					g.AddObj(s);
					s["Enabled"] = StoreUtil.Bool(server.Enabled);
					s["Port"] = server.Port.ToString();
					s["IsSID"] = StoreUtil.Bool(server.IsSID);
					s["OracleSIDorServiceName"] = server.OracleSIDorServiceName;
					s["UserName"] = server.UserName;
					s["Password"] = server.Password;
					s["SQLServerAuth"] = StoreUtil.Bool(server.SQLServerAuth);
					s["InheritCredentials"] = StoreUtil.Bool(server.InheritCredentials);
					s["InheritProcessing"] = StoreUtil.Bool(server.InheritProcessing);
					s["AutoArchive"] = StoreUtil.Bool(server.AutoArchive);
					s["ArchiveAll"] = StoreUtil.Bool(server.ArchiveAll);
					s["InheritSettings"] = StoreUtil.Bool(server.InheritSettings);
					s["ProcessAllEvents"] = StoreUtil.Bool(server.ProcessAllEvents);
					s["ProcessSecurityEventsOnly"] = StoreUtil.Bool(server.ProcessSecurityEventsOnly);
					s["ProcessSelectedDatabasesEventsOnly"] = StoreUtil.Bool(server.ProcessSelectedDatabasesEventsOnly);
					// Written in the "1|name" lines joined by '\n' that LoadSettings splits and
					// parses.
					s["Databases"] = string.Join("\n", server.Databases.ConvertAll(d => (d.ScanEnabled ? "1|" : "0|") + d.Name).ToArray());
					// Guid.ToString() output, which LoadSettings reads back with new Guid.
					s["ProfilesList"] = string.Join(",", server.ProfilesList.ConvertAll(id => id.ToString()).ToArray());
				}
			}
			// One flush after every group and server is written.
			ConfigMgr.FlushSettings();
		}

		/// <summary>The latest change to the groups or their servers (the collectors reload when it moves).</summary>
		public static DateTime GetLastModTime()
		{
			return LatestMod(ConfigMgr.LocObj(GroupsPath));
		}

		/// <summary>
		/// The newest LastModTime of this object and all its descendants. A change to a single
		/// server therefore moves the result.
		/// </summary>
		private static DateTime LatestMod(DObj o)
		{
			DateTime latest = o.LastModTime;
			foreach (DObj child in o._EObjs.ConvertAll(p => p.Value))
			{
				DateTime c = LatestMod(child);
				if (c > latest)
					latest = c;
			}
			return latest;
		}
	}
}
