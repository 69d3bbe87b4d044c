namespace selmcrmi.FiltersSettings
{
	/// <summary>
	/// Type of a filter field. One enum for every name the parts use; names that mean the same
	/// type share a value (no switch in the tree lists two names of one value).
	/// </summary>
	public enum FieldType
	{
		String = 0,
		Text = String,
		TEXT = String,
		tstring = String,
		FIELD_TYPE_STRING = String,
		FieldTypeString = String,
		stringFieldType = String,
		FilterFieldStringType = String,

		Numeric = 1,
		Number = Numeric,
		number = Numeric,
		INTEGER = Numeric,
		FIELD_TYPE_INT = Numeric,
		FieldTypeNumeric = Numeric,
		integerFieldType = Numeric,

		Date = 2,
		DATE = Date,
		datetime = Date,
		FieldTypeDate = Date,
		/// <summary>ScanningProfiles' SNMP conditions: a date (date picker, "occurred" periods).</summary>
		Custom = Date,

		Time = 3,
		TIME = Time,
		time = Time,
		FieldTypeTime = Time,
		TimeOfDay = Time,
		/// <summary>ScanningProfiles' SNMP conditions: a time of day (time picker).</summary>
		DBTime = Time,

		DateTime = 4,
		DATETIME = DateTime,
		longdatetime = DateTime,
		FIELD_TYPE_DATETIME = DateTime,
		FieldTypeTimeStamp = DateTime,

		/// <summary>64-bit number (EventBrowserUtils lists it beside FIELD_TYPE_INT).</summary>
		FIELD_TYPE_LONG = 5,
		FIELD_TYPE_DATETIME_REGISTRY = 6,
		DateTimeBin = 7,
		BOOL = 8,
		YESNO = 9,
		SnmpTrap = 12,
		Any = 13
	}
}
