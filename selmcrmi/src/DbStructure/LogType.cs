namespace selmcrmi.DbStructure
{
	/// <summary>
	/// The kind of a log table. (int)LogType keys EvtViewerColumns, so the values are fixed.
	/// One enum holds every name the parts use; names with the same meaning share a value.
	/// </summary>
	public enum LogType
	{
		/// <summary>Windows event logs: events, system_events, application_events ... (one table each).</summary>
		WindowsEvents = 0,
		Windows = WindowsEvents,
		WindowsLogs = WindowsEvents,
		EventLog = WindowsEvents,
		EVENT_LOG = WindowsEvents,
		MSWindows = WindowsEvents,
		LT_EVENT = WindowsEvents,
		Event = WindowsEvents,
		SECURITY = WindowsEvents,
		DIRECTORY = WindowsEvents,
		SecurityLog = WindowsEvents,
		DCSecurityLog = WindowsEvents,
		Application = WindowsEvents,
		BYSTANDARD = WindowsEvents,
		BYTIME = WindowsEvents,
		Standard = WindowsEvents,
		StandardWithImages = WindowsEvents,
		SwiftFin1999_2005 = WindowsEvents,
		SwiftFin2006 = WindowsEvents,

		/// <summary>W3C extended log files (w3celf_entries).</summary>
		W3C = 1,
		VIRTUAL_TEXT_LOG = W3C,
		/// <summary>ScanningProfiles' condition dialog: the W3C fields (its W3C callers pass W3C).</summary>
		W3CLogFile = W3C,

		/// <summary>Syslog messages (syslog_messages).</summary>
		Syslog = 2,
		SYSLOG = Syslog,
		SystemSyslog = Syslog,

		/// <summary>SQL Server audit (sql_server_audit).</summary>
		SQLServer = 3,
		MicrosoftSQLServer = SQLServer,
		SQLServerLogFile = SQLServer,
		DBConsoleLog = SQLServer,

		/// <summary>SNMP traps (snmp_traps).</summary>
		SnmpTrap = 4,
		SNMPTrap = SnmpTrap,
		SNMP = SnmpTrap,
		snmp = SnmpTrap,
		LOG_TYPE_SNMP = SnmpTrap,
		PL_SNMP_TRAPS_TABLE = SnmpTrap,

		/// <summary>Oracle audit trail (oracle_audit).</summary>
		OracleAudit = 5,
		Oracle = OracleAudit,
		OracleAuditTrail = OracleAudit,
		DatabaseLog = OracleAudit,

		/// <summary>Custom event logs, all kept in custom_logs and told apart by LOG_NAME.</summary>
		CustomLogs = 6,
		custom = CustomLogs,
		RTLOG = CustomLogs,

		/// <summary>All Windows event tables at once (view ALL_WINDOWS_EVENTS).</summary>
		Dummy = 7,
		/// <summary>Windows IIS logs shown beside the event logs (none in the default catalogue).</summary>
		IIS = 8,
		WindowsEventsCache = 9,

		/// <summary>SQL Server error-log column sets of the column configuration.</summary>
		normal = 10,
		sqlserver_erroros = 11,
		sqlserver_erroros_el = 12,

		/// <summary>ScanningProfiles tells it apart from W3C in one switch, so it keeps its own value.</summary>
		W3CEvents = 14,

		ltUnknown = -1,
		Unknown = ltUnknown,

		// The export (ExportData), import (ImportData) and maintenance (EnterpriseMaintenance) jobs name the kinds of logs in
		// their own words, in the order WindowsEvents, W3C, Syslog, SQLServer, SnmpTrap,
		// OracleAudit, CustomLogs.
		Acs = WindowsEvents,
		Alarm = W3C,
		Audit = Syslog,
		Generic = SQLServer,
		Imp = SnmpTrap,
		Sample = OracleAudit,
		Sys = CustomLogs,
		AUTO = WindowsEvents,
		USER = W3C,
		ONDEMAND = Syslog,
		TAGBANK = SQLServer,
		CENTREACTIVITY = SnmpTrap,
		SYSTEM = OracleAudit,
		QUEUES = CustomLogs,
		DLP = W3C
	}
}
