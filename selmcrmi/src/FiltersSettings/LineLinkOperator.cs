namespace selmcrmi.FiltersSettings
{
	/// <summary>How a filter line joins the next one; every name the parts use, aliases share a value.</summary>
	public enum LineLinkOperator
	{
		None = 0,
		NONE = None,

		And = 1,
		AND = And,
		lineLinkAND = And,

		Or = 2,
		OR = Or,
		lineLinkOR = Or,

		AndNot = 3,
		OrNot = 4
	}
}
