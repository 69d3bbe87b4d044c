using System.Collections.Generic;

namespace ScanningProfiles
{
	/// <summary>
	/// The conditions of a Windows rule as the dialog shows them; kept in RuleInfo.Tag through
	/// RuleCondition.Serialize. EventIds, Source, Category and Users are the comma-separated
	/// texts of the dialog; EventRefersAdmin is "", "1" or "0".
	/// </summary>
	public class WindowsRuleCondition : RuleCondition
	{
		private EventTypes type = new EventTypes();

		public string EventIds { get; set; }
		public string Source { get; set; }
		public string Category { get; set; }
		public string Users { get; set; }
		public string EventRefersAdmin { get; set; }

		public EventTypes Type
		{
			get { return type; }
			set { type = value ?? new EventTypes(); }
		}

		public List<WindowsFilterLine> ExtendedFilters { get; set; }
	}
}
