namespace EventsManagerAudit
{
	/// <summary>Audit entry types of the W3C browser (W3CEventsBrowser); values of DBHelper.EventType.</summary>
	public enum AuditAction
	{
		QUERY_CREATED = 3,
		QUERY_DELETED = 4,
		QUERY_CHANGED = 5
	}
}
