using selmcrmi.FiltersSettings;

namespace selmcrmi.DbStructure
{
	/// <summary>One column of the schema. StringTypeCode is the database type DbMaintenancePlugin sets before it builds SQL.</summary>
	public class ColumnDefinition
	{
		public string Name { get; set; }
		/// <summary>ID, int, long, date, time, dateTime, ShortString or LongString.</summary>
		public string SchemaTypeName { get; set; }
		public string StringTypeCode { get; set; }
		public bool HasLength { get; set; }
		public int Length { get; set; }
		public bool IsPrimaryKey { get; set; }
		public bool AutoIncrement { get; set; }
		public int AutoIncrementSeed { get; set; }
		public int AutoIncrementStep { get; set; }
		public bool SupportsNullValues { get; set; }
		public bool Index { get; set; }

		/// <summary>The filter field type of the column's values.</summary>
		public FieldType FieldType
		{
			get
			{
				switch (SchemaTypeName)
				{
					case "ID":
					case "int":
					case "long":
						return FieldType.Numeric;
					case "date":
						return FieldType.Date;
					case "time":
						return FieldType.Time;
					case "dateTime":
						return FieldType.DateTime;
					default:
						return FieldType.String;
				}
			}
		}
	}
}
