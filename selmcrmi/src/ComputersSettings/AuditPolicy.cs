namespace selmcrmi.ComputersSettings
{
	/// <summary>The nine Windows audit policy categories.</summary>
	public class AuditPolicy
	{
		/// <summary>
		/// Each category is created once and has no setter, so callers change its flags in place
		/// rather than replace it.
		/// </summary>
		public AuditFlags AccountLogon { get; } = new AuditFlags();
		public AuditFlags DirectoryServicesAccess { get; } = new AuditFlags();
		public AuditFlags AccountManagement { get; } = new AuditFlags();
		public AuditFlags LogonEvents { get; } = new AuditFlags();
		public AuditFlags ObjectAccess { get; } = new AuditFlags();
		public AuditFlags PolicyChange { get; } = new AuditFlags();
		public AuditFlags PrivilegeUse { get; } = new AuditFlags();
		public AuditFlags ProcessTracking { get; } = new AuditFlags();
		public AuditFlags SystemEvents { get; } = new AuditFlags();
	}
}
