namespace selmcrmi.PannelSettings
{
	/// <summary>
	/// A panel of a status view: Name is the panel's class name (EventsManagerStatus.MonitorPanels),
	/// Status "1" = expanded, then its height and its cell in the view's grid.
	/// </summary>
	public class PannelInfo
	{
		public string Name { get; set; }
		public string Status { get; set; }
		public int Height { get; set; }
		public int Column { get; set; }
		public int Row { get; set; }
		public int ColumnSpan { get; set; }
		public int RowSpan { get; set; }
	}
}
