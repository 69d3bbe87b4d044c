namespace selmcrmi.SnmpInfo
{
	/// <summary>A specific trap type of a trap OID: its number (Value), name and description.</summary>
	public class SnmpTrapType
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public string TrapOid { get; set; }
		public int Value { get; set; }
	}
}
