namespace selmcrmi.ProfilesSettings
{
	/// <summary>
	/// Log type of a rule-set folder and rule set. One enum for every name the parts use; names of
	/// the same log type share a value (no switch in the tree lists two names of one value).
	/// </summary>
	public enum ProfileType
	{
		Windows = 0,
		WindowsRuleSet = Windows,
		WindowsEventLogs = Windows,
		Eventslog = Windows,
		Scanning = Windows,

		W3C = 1,
		W3CRuleSet = W3C,
		W3CLog = W3C,
		CONNECTION = W3C,

		Syslog = 2,
		SysLog = Syslog,
		SyslogRuleSet = Syslog,
		SyslogProfile = Syslog,

		SQLServer = 3,
		MSSQLServer = SQLServer,
		SQLServerAudit = SQLServer,
		SQL = SQLServer,
		SqlServer = SQLServer,

		SNMP = 4,
		SnmpTrap = SNMP,
		SnmpTraps = SNMP,
		SNMPTraps = SNMP,
		SNMPRuleSet = SNMP,

		Oracle = 5,
		ORACLE = Oracle,
		OracleAudit = Oracle,
		OracleServer = Oracle,

		WMIRules = 6,
		CleanupBackup = 7,
		FileRead = 8
	}
}
