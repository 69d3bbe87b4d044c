namespace selmcrmi.SyslogInfo
{
	/// <summary>A syslog severity: its number and the name shown for it.</summary>
	public class SeverityData
	{
		public int Value { get; set; }
		public string DisplayValue { get; set; }
	}
}
