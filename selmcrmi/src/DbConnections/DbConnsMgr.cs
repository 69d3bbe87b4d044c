using System;
using System.Collections.Generic;
using System.Globalization;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.DbConnections
{
	/// <summary>
	/// The database connections kept in the settings ("ESM Settings.Database Connections": Main,
	/// Backup, MainInternal and the user's own list under User). Every get returns a fresh copy;
	/// every set writes the settings file at once.
	/// </summary>
	public static class DbConnsMgr
	{
		private const string RootPath = "ESM Settings.Database Connections";
		private const string UserList = "User";

		public static DbConnInfo MainDatabaseConnection
		{
			// Each get builds a new DbConnInfo, so changes to the result are not kept until it is
			// assigned back.
			get { return Read(Node("Main")); }
			set { Write("Main", value); }
		}

		public static DbConnInfo BackupDatabaseConnection
		{
			get { return Read(Node("Backup")); }
			set { Write("Backup", value); }
		}

		/// <summary>The local file store (DLib): Path and DbName.</summary>
		public static DbConnInfo MainInternalDbConn
		{
			get { return Read(Node("MainInternal")); }
			set { Write("MainInternal", value); }
		}

		public static List<DbConnInfo> GetUserDbConns()
		{
			List<DbConnInfo> list = new List<DbConnInfo>();
			DObj users = ConfigMgr.LocObj(RootPath + "." + UserList);
			List<DObj> items = new List<DObj>(users.Objs.Values);
			// A missing or non-numeric Order counts as 0. List.Sort is not stable, so entries with
			// equal orders can come back in any order.
			items.Sort(delegate(DObj a, DObj b) { return ToInt(a["Order"]).CompareTo(ToInt(b["Order"])); });
			foreach (DObj item in items)
				list.Add(Read(item));
			return list;
		}

		/// <summary>Replaces the user's list with this one.</summary>
		public static void UpdateUserDbConns(List<DbConnInfo> conns)
		{
			DObj users = ConfigMgr.LocObj(RootPath + "." + UserList);
			foreach (string name in users.GetTLObjectsNames())
				users.RemoveObj(name);
			int order = 0;
			foreach (DbConnInfo conn in conns)
			{
				// Entries are keyed by connection id. Two connections with the same id share one
				// entry, and the later one's values and Order win.
				DObj item = users.LookupOrCreateTLObjectByName(conn.Id.ToString());
				Store(item, conn);
				// Order records the list position (0, 1, 2 ...), which GetUserDbConns sorts by.
				item["Order"] = (order++).ToString(CultureInfo.InvariantCulture);
			}
			ConfigMgr.FlushSettings();
		}

		private static DObj Node(string name)
		{
			return ConfigMgr.LocObj(RootPath + "." + name);
		}

		private static void Write(string name, DbConnInfo conn)
		{
			// A null connection is stored as a fresh DbConnInfo.
			Store(Node(name), conn ?? new DbConnInfo());
			ConfigMgr.FlushSettings();
		}

		private static DbConnInfo Read(DObj o)
		{
			DbConnInfo conn = new DbConnInfo();
			Guid id;
			// Read writes to o when no id is stored. A stored id that is not a Guid is left
			// untouched, and the result keeps the id of the new DbConnInfo.
			string s = o["Id"];
			if (string.IsNullOrEmpty(s))
			{
			// A connection keeps one id from its first use on.
			o["Id"] = conn.Id.ToString();
			}
			else if (TryGuid(s, out id))
			{
			conn.Id = id;
			}
			conn.Server = o["Server"] ?? "";
			conn.DbName = o["DbName"] ?? "";
			// Only "1" is true; a missing key reads as false.
			conn.UseWinAuth = o["UseWinAuth"] == "1";
			conn.UserName = o["UserName"] ?? "";
			conn.Password = o["Password"] ?? "";
			conn.IsUnicode = o["IsUnicode"] == "1";
			conn.Path = o["Path"] ?? "";
			return conn;
		}

		private static void Store(DObj o, DbConnInfo conn)
		{
			// Every key is written, so null strings are stored as "" and read back as "".
			o["Id"] = conn.Id.ToString();
			o["Server"] = conn.Server ?? "";
			o["DbName"] = conn.DbName ?? "";
			o["UseWinAuth"] = conn.UseWinAuth ? "1" : "0";
			o["UserName"] = conn.UserName ?? "";
			o["Password"] = conn.Password ?? "";
			o["IsUnicode"] = conn.IsUnicode ? "1" : "0";
			o["Path"] = conn.Path ?? "";
		}

		private static bool TryGuid(string s, out Guid id)
		{
			// Any exception from the Guid constructor gives false with Guid.Empty.
			try
			{
			id = new Guid(s);
			return true;
			}
			catch (Exception)
			{
			id = Guid.Empty;
			return false;
			}
		}

		private static int ToInt(string s)
		{
			int i;
			// Missing or non-numeric text gives 0.
			return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
		}
	}
}
