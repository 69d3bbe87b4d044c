namespace EventsManagerAudit
{
	/// <summary>Audit entry types of the event browsers (SNMPTrapsEventsBrowser); values of DBHelper.EventType.</summary>
	public enum EventsManagerAuditType
	{
		QueryCreated = 3,
		QueryDeleted = 4,
		QueryChange = 5,
		EventsDeleted = 4,
		EventsBackup = 3
	}
}
