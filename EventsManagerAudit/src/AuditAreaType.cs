namespace EventsManagerAudit
{
	/// <summary>Audit entry types by area (ScanningProfiles: a custom log created from a rule); values of DBHelper.EventType.</summary>
	public enum AuditAreaType
	{
		Profiles_Direct = 3
	}
}
