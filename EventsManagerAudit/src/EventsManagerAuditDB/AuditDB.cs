namespace EventsManagerAuditDB
{
	/// <summary>Audit entry ids of the Users page (ConfigUsers); values of EventsManagerAudit's DBHelper.EventType.</summary>
	public class AuditDB
	{
		public enum ENUM_AUDITID
		{
			auUserCreate = 3,
			auUserDelete = 4,
			auUserUpdate = 5
		}
	}
}
