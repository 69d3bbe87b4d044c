namespace selmcrmi.RulesSettings
{
	/// <summary>
	/// Log type of a rule (and of its columns). One enum for every name the parts use; names of the
	/// same log type share a value (no switch in the tree lists two names of one value).
	/// </summary>
	public enum RuleType
	{
		Windows = 0,
		WindowsRule = Windows,
		WindowsEventLogs = Windows,
		eventlog = Windows,
		WindowsEvents = Windows,
		Archive = Windows,

		Syslog = 1,
		SysLog = Syslog,
		Syslogs = Syslog,
		SyslogRule = Syslog,

		W3C = 2,
		W3CRule = W3C,
		W3CLogFile = W3C,
		Firewall = W3C,

		SQLServer = 3,
		SQLRule = SQLServer,
		DBMSAudit = SQLServer,
		SqlAuditMonitoring = SQLServer,
		SQL = SQLServer,
		DSQL = SQLServer,
		SQLServerLogFile = SQLServer,

		SNMP = 4,
		SNMPTraps = SNMP,
		SNMPTrapsRule = SNMP,
		SNMPTrap = SNMP,
		snmpTraps = SNMP,
		Snmp = SNMP,
		RULE_LOG_EVENT = SNMP,

		Oracle = 5,
		OracleRule = Oracle,
		OracleAudit = Oracle,
		OracleTextRule = Oracle,
		OracleAuditTrail = Oracle,

		FileMon = 6,
		/// <summary>The Windows extended tags (WindowsEventsBrowser's columns list).</summary>
		ExtTag = 7
	}
}
