namespace selmcrmi.RulesSettings
{
	/// <summary>When a rule applies: any time (the rule dialogs' name for it: ECA), in the computer's normal operation time, or outside it.</summary>
	public enum NOTType
	{
		Standard = 0,
		AnyTime = Standard,
		ECA = Standard,

		WorkTime = 1,
		WorkingTime = WorkTime,

		NonWorkTime = 2,
		NonWorkingTime = NonWorkTime
	}
}
