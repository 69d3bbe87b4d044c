namespace selmcrmi.FiltersSettings
{
	/// <summary>
	/// Operator of a filter line. One enum for every name the parts use; names that mean the same
	/// test share a value (no switch in the tree lists two names of one value).
	/// </summary>
	public enum FieldOperator
	{
		None = 0,

		Equal = 1,
		EQUAL = Equal,
		fieldOperatorEqual = Equal,
		Is = Equal,
		EqualString = Equal,

		GreaterThan = 2,
		Greater = GreaterThan,
		GREATER_THAN = GreaterThan,
		More = GreaterThan,

		LessThan = 3,
		Less = LessThan,
		LESS_THAN = LessThan,

		/// <summary>The value is a substring of the field.</summary>
		Contains = 4,
		CONTAINS = Contains,
		Contain = Contains,
		StringContains = Contains,
		SubString = Contains,

		/// <summary>The value, with * ? % _ wildcards, occurs anywhere in the field.</summary>
		Like = 5,
		LIKE = Like,
		fielOperatorLike = Like,
		UseWildcards = Like,

		/// <summary>The whole field matches the value with * ? % _ wildcards.</summary>
		StrictLike = 6,

		/// <summary>The field starts with the value (* wildcards allowed).</summary>
		BeginsWith = 7,

		/// <summary>A date in a period: Today, Yesterday, Last 7 days, Last 30 days, This month, Last month.</summary>
		Occured = 8,
		Occurred = Occured,
		OccuredDuring = Occured,

		/// <summary>The field equals one of the values separated by ';'.</summary>
		ValueInList = 9,
		InSet = ValueInList,
		Multiple = ValueInList,

		GreaterThanEqual = 10,
		LessThanEqual = 11,

		/// <summary>Any value matches.</summary>
		FOR_ALL_VALUES = 12
	}
}
