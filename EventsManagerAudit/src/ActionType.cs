namespace EventsManagerAudit
{
	/// <summary>Audit entry types as the rule pages (ScanningProfiles) name them; values of DBHelper.EventType.</summary>
	public enum ActionType
	{
		Create = 3,
		Delete = 4,
		Update = 5
	}
}
