namespace selmcrmi
{
	/// <summary>
	/// The header of one check (ChecksMgr.LoadCheckFile): its ids, the event (id, category) that
	/// reports it, and its body (empty: a programmed check; else a script).
	/// </summary>
	public class Check
	{
		public ulong checkID;
		public uint setID;
		public int eventID;
		public int eventCategory;
		public string CheckCategory;
		public string eventDescription;
		public string checkBody;
	}
}
