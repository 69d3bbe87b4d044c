using selmcrmi.RulesSettings;

namespace ScanningProfiles
{
	/// <summary>
	/// Names ScanningProfilesPage.GetProfileIndex maps to the log type combo positions 0-4
	/// (Windows, W3C, Syslog, SNMP traps, SQL Server audit); each carries that RuleType.
	/// </summary>
	public enum RuleTypes
	{
		ACTION = RuleType.Windows,
		PREDEFINED_RULE_SET = RuleType.W3C,
		JOINED_RULE_SET = RuleType.Syslog,
		VULNERABILITY = RuleType.SNMP,
		TRIGGER = RuleType.SQLServer
	}
}
