namespace selmcrmi.ComputersSettings
{
	/// <summary>Whether successes and failures of one audit category are audited.</summary>
	public class AuditFlags
	{
		public bool Success { get; set; }
		public bool Failure { get; set; }
	}
}
