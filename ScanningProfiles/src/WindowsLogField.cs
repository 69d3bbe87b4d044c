using selmcrmi.FiltersSettings;

namespace ScanningProfiles
{
	/// <summary>
	/// A field an advanced Windows condition tests (a column of toolcfg_rulescolumns.xml):
	/// a standard field is known by Position (its numeric column id), an extended tag by
	/// HashCode (its tag id). SqlFieldName is set when the column id is not a number.
	/// </summary>
	public class WindowsLogField
	{
		public string HashCode { get; set; }
		public int Position { get; set; }
		public bool IsExtended { get; set; }
		public string SqlFieldName { get; set; }
		public FieldType Type { get; set; }
		public string Name { get; set; }
	}
}
