namespace selmcrmi.SyslogInfo
{
	/// <summary>A syslog facility: its number and the name shown for it.</summary>
	public class FacilityData
	{
		public int Value { get; set; }
		public string DisplayValue { get; set; }
	}
}
