namespace EventsManagerAudit
{
	/// <summary>Audit entry types for action profiles (ScanningProfiles); values of DBHelper.EventType.</summary>
	public enum AuditActions
	{
		ActionProfileCreated = 3,
		ActionProfileUpdated = 5
	}
}
