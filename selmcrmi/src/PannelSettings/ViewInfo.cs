namespace selmcrmi.PannelSettings
{
	/// <summary>A view of the status page: its id and the size of its panel grid.</summary>
	public class ViewInfo
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public int Cols { get; set; }
		public int Rows { get; set; }
	}
}
