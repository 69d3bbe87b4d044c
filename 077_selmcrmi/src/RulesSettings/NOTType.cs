namespace selmcrmi.RulesSettings
{
	/// <summary>When a rule applies: any time, in the computer's normal operation time, outside it, or ECA.</summary>
	public enum NOTType
	{
		Standard = 0,
		AnyTime = Standard,

		WorkTime = 1,
		WorkingTime = WorkTime,

		NonWorkTime = 2,
		NonWorkingTime = NonWorkTime,

		ECA = 3
	}
}
