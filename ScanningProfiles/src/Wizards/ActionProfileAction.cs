namespace ScanningProfiles.Wizards
{
	/// <summary>Audit event types NewRuleWizardBase logs for action profiles (as EventsManagerAudit's AuditActions).</summary>
	public enum ActionProfileAction
	{
		aaAdd = EventsManagerAudit.AuditActions.ActionProfileCreated,
		aaEdit = EventsManagerAudit.AuditActions.ActionProfileUpdated
	}
}
