using selmcrmi.FiltersSettings;

namespace ScanningProfiles
{
	/// <summary>
	/// One advanced condition of a Windows (or syslog) rule as the dialogs keep it in
	/// RuleCondition's XML; WindowsEventsParser.GetExtendedFilterLine turns it into a FilterLine.
	/// </summary>
	public class WindowsFilterLine
	{
		public WindowsLogField Field { get; set; }
		public FieldOperator FieldOperator { get; set; }
		public LineLinkOperator LineOperator { get; set; }
		public bool Not { get; set; }
		public int OpenBrackets { get; set; }
		public int CloseBrackets { get; set; }
		public string Value { get; set; }
	}
}
