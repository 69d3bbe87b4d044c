namespace ScanningProfiles.Wizards
{
	/// <summary>
	/// Values NewRuleWizardBase stores in the int RuleInfo.ActionType (RuleInfo.ActionTypes:
	/// 0 ignore the event, 1 default actions, 2 action profile). Not the audit or the
	/// settings ActionType enums.
	/// </summary>
	public static class ActionType
	{
		public const int atIgnoreEvent = (int)selmcrmi.RulesSettings.RuleInfo.ActionTypes.IgnoreEvent;
		public const int atUseDefaultActions = (int)selmcrmi.RulesSettings.RuleInfo.ActionTypes.UseDefaultAction;
		public const int atUseActionProfile = (int)selmcrmi.RulesSettings.RuleInfo.ActionTypes.UseProfileAction;
	}
}
