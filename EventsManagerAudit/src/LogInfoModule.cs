namespace EventsManagerAudit
{
	/// <summary>Audit entry types by module (Computers: a computer added); values of DBHelper.EventType.</summary>
	public enum LogInfoModule
	{
		Audit = 3
	}
}
