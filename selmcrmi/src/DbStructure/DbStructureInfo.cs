using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.DbStructure
{
	/// <summary>
	/// The logs the product knows and the tables behind them. The list is kept in the settings
	/// object "ESM Settings.Log Tables" (one child per log, named by its id); on first use it is
	/// filled from Data/LogTables.xml. Table definitions come from the schema (SchemaLoader).
	/// </summary>
	public class DbStructureInfo
	{
		private const string LogTablesPath = "ESM Settings.Log Tables";
		private const string WindowsGroupName = "Windows Logs";
		private const string CustomGroupName = "Custom Logs";

		private static readonly object sync = new object();
		private static List<string> textColumns;
		private static Dictionary<string, TableDefinition> tableDefinitions;

		/// <summary>Names of the long-text (text/ntext) columns of the schema.</summary>
		public static List<string> TextColumns
		{
			get
			{
				LoadSchema();
				return textColumns;
			}
		}

		/// <summary>The schema table whose rows a log of this type has (the events table for Windows logs).</summary>
		public static TableDefinition GetTableDefinition(LogType type)
		{
			LoadSchema();
			TableDefinition table;
			tableDefinitions.TryGetValue(MainTableName(type), out table);
			return table ?? new TableDefinition();
		}

		/// <summary>The logs of a type, by Index. Windows event logs include the custom logs.</summary>
		public static List<LogTableInfo> GetLogTablesInfo(LogType type)
		{
			List<LogTableInfo> list = new List<LogTableInfo>();
			foreach (LogTableInfo info in LoadAll())
			{
				if (info.Type == type || (type == LogType.WindowsEvents && info.Type == LogType.CustomLogs))
					list.Add(info);
			}
			list.Sort(delegate(LogTableInfo a, LogTableInfo b) { return a.Index.CompareTo(b.Index); });
			return list;
		}

		/// <summary>Writes a log's changed name, display text, index, table or type.</summary>
		public static void UpdateLogTableInfo(LogTableInfo info)
		{
			lock (sync)
			{
				Store(LogsObj().LookupOrCreateTLObjectByName(info.Id.ToString()), info);
				ConfigMgr.FlushSettings();
			}
		}

		/// <summary>Adds a log (a custom log); a log without an id gets one.</summary>
		public static void AddLogTableInfo(LogTableInfo info)
		{
			if (info.Id == Guid.Empty)
				info.Id = Guid.NewGuid();
			UpdateLogTableInfo(info);
		}

		public static int GetMaxIndexForType(LogType type)
		{
			int max = 0;
			foreach (LogTableInfo info in LoadAll())
			{
				if (info.Type == type && info.Index > max)
					max = info.Index;
			}
			return max;
		}

		/// <summary>The log's name; "" for an unknown id.</summary>
		public static string GetLogNameFromId(Guid id)
		{
			LogTableInfo info = Find(id);
			return info != null ? info.LogName : "";
		}

		/// <summary>The id of the log of that name (case-insensitive); Guid.Empty if none.</summary>
		public static Guid GetLogIdFromName(string name)
		{
			foreach (LogTableInfo info in LoadAll())
			{
				if (string.Equals(info.LogName, name, StringComparison.OrdinalIgnoreCase))
					return info.Id;
			}
			return Guid.Empty;
		}

		/// <summary>The log's display text, its name where it has none (custom logs); "" for an unknown id.</summary>
		public string GetLogDisplayNameFromId(Guid id)
		{
			LogTableInfo info = Find(id);
			return info != null ? info.ToString() : "";
		}

		/// <summary>
		/// A root node whose children are the groups "Windows Logs" (the Windows event tables, by
		/// table name) and "Custom Logs" (by log name).
		/// </summary>
		public static LogTableInfo GetLogsTree()
		{
			LogTableInfo root = new LogTableInfo();
			LogTableInfo windows = Group(WindowsGroupName);
			LogTableInfo custom = Group(CustomGroupName);
			foreach (LogTableInfo info in GetLogTablesInfo(LogType.WindowsEvents))
			{
				if (info.Type == LogType.CustomLogs)
					custom.Children[info.LogName] = info;
				else
					windows.Children[info.TableName] = info;
			}
			root.Children[windows.LogName] = windows;
			root.Children[custom.LogName] = custom;
			return root;
		}

		/// <summary>The Windows event logs by log name.</summary>
		public static Dictionary<string, LogTableInfo> GetWindowsLogTree()
		{
			Dictionary<string, LogTableInfo> tree = new Dictionary<string, LogTableInfo>();
			foreach (LogTableInfo info in GetLogTablesInfo(LogType.WindowsEvents))
			{
				if (info.Type != LogType.CustomLogs)
					tree[info.LogName] = info;
			}
			return tree;
		}

		/// <summary>The other event logs (Applications and Services logs kept as custom logs) by log name.</summary>
		public static Dictionary<string, LogTableInfo> GetVistaLogTree()
		{
			Dictionary<string, LogTableInfo> tree = new Dictionary<string, LogTableInfo>();
			foreach (LogTableInfo info in GetLogTablesInfo(LogType.CustomLogs))
				tree[info.LogName] = info;
			return tree;
		}

		/// <summary>Folders of known events of a log. The product ships no such catalogue: none.</summary>
		public ArrayList GetEventsFolders(int logId)
		{
			return new ArrayList();
		}

		/// <summary>Known events of a folder. The product ships no such catalogue: none.</summary>
		public ArrayList GetEventsInfo(int folderId)
		{
			return new ArrayList();
		}

		#region Storage

		private static LogTableInfo Group(string name)
		{
			LogTableInfo group = new LogTableInfo();
			group.LogName = name;
			group.DisplayString = name;
			return group;
		}

		private static LogTableInfo Find(Guid id)
		{
			foreach (LogTableInfo info in LoadAll())
			{
				if (info.Id == id)
					return info;
			}
			return null;
		}

		private static DObj LogsObj()
		{
			DObj logs = ConfigMgr.LocObj(LogTablesPath);
			if (logs.Objs.Count == 0)
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(SchemaLoader.ReadResource("LogTables.xml"));
				foreach (XmlElement e in doc.DocumentElement.SelectNodes("Log"))
				{
					LogTableInfo info = new LogTableInfo();
					info.Id = new Guid(e.GetAttribute("id"));
					info.Type = (LogType)int.Parse(e.GetAttribute("type"), CultureInfo.InvariantCulture);
					info.Index = int.Parse(e.GetAttribute("index"), CultureInfo.InvariantCulture);
					info.TableName = e.GetAttribute("table");
					info.LogName = e.GetAttribute("name");
					info.DisplayString = e.GetAttribute("display");
					Store(logs.LookupOrCreateTLObjectByName(info.Id.ToString()), info);
				}
			}
			return logs;
		}

		private static List<LogTableInfo> LoadAll()
		{
			lock (sync)
			{
				List<LogTableInfo> list = new List<LogTableInfo>();
				foreach (DObj o in LogsObj().Objs.Values)
				{
					LogTableInfo info = new LogTableInfo();
					try { info.Id = new Guid(o.Name); }
					catch (FormatException) { continue; }
					info.TableName = o["TableName"] ?? "";
					info.LogName = o["LogName"] ?? "";
					info.DisplayString = o["DisplayString"] ?? "";
					info.Index = ToInt(o["Index"]);
					info.Type = (LogType)ToInt(o["Type"]);
					list.Add(info);
				}
				return list;
			}
		}

		private static void Store(DObj o, LogTableInfo info)
		{
			o["TableName"] = info.TableName ?? "";
			o["LogName"] = info.LogName ?? "";
			o["DisplayString"] = info.DisplayString ?? "";
			o["Index"] = info.Index.ToString(CultureInfo.InvariantCulture);
			o["Type"] = ((int)info.Type).ToString(CultureInfo.InvariantCulture);
		}

		private static int ToInt(string s)
		{
			int i;
			return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
		}

		private static string MainTableName(LogType type)
		{
			switch (type)
			{
				case LogType.W3C: return "w3celf_entries";
				case LogType.Syslog: return "syslog_messages";
				case LogType.SQLServer: return "sql_server_audit";
				case LogType.SnmpTrap: return "snmp_traps";
				case LogType.OracleAudit: return "oracle_audit";
				case LogType.CustomLogs: return "custom_logs";
				default: return "events";
			}
		}

		private static void LoadSchema()
		{
			lock (sync)
			{
				if (tableDefinitions != null)
					return;
				SchemaParser parser = new SchemaParser();
				parser.Parse(SchemaLoader.LogDatabaseSchema);
				Dictionary<string, TableDefinition> tables = new Dictionary<string, TableDefinition>(StringComparer.OrdinalIgnoreCase);
				List<string> text = new List<string>();
				foreach (TableDefinition table in parser.Tables)
				{
					tables[table.Name] = table;
					foreach (ColumnDefinition column in table.Columns)
					{
						if (column.SchemaTypeName == "LongString" && !text.Contains(column.Name))
							text.Add(column.Name);
					}
				}
				textColumns = text;
				tableDefinitions = tables;
			}
		}

		#endregion
	}
}
