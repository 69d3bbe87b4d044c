namespace selmcrmi.ProfilesSettings
{
	/// <summary>Asked by the imports when a folder, rule set or rule of that name exists (Yes = overwrite).</summary>
	public delegate ActionType ConfirmationCallback(ConfirmType type, string name);
}
