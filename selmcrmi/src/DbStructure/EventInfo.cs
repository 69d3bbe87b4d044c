namespace selmcrmi.DbStructure
{
	/// <summary>A known event of an events folder (DbStructureInfo.GetEventsInfo).</summary>
	public class EventInfo
	{
		public int EventId { get; set; }
		public string Description { get; set; }
	}
}
