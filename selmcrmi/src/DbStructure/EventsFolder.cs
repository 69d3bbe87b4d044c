namespace selmcrmi.DbStructure
{
	/// <summary>A folder of known events of a log (DbStructureInfo.GetEventsFolders).</summary>
	public class EventsFolder
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
