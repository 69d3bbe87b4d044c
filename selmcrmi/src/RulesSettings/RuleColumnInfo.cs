using selmcrmi.FiltersSettings;

namespace selmcrmi.RulesSettings
{
	/// <summary>A field a rule condition can test: its display name, column and type.</summary>
	public class RuleColumnInfo
	{
		/// <summary>The extended tag id (for extended fields), else the column's id.</summary>
		public string ColumnId { get; set; }
		/// <summary>0 for a plain column; flags of the extended tag group otherwise.</summary>
		public int Extended { get; set; }
		public string FieldName { get; set; }
		public FieldType FieldType { get; set; }
		public string SqlFieldName { get; set; }

		public RuleColumnInfo()
		{
			ColumnId = "";
			FieldName = "";
			SqlFieldName = "";
		}
	}
}
