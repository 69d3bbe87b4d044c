namespace selmcrmi.ProfilesSettings
{
	/// <summary>What an import asks the user to confirm.</summary>
	public enum ConfirmType
	{
		eConfirmRuleExists,
		eConfirmRuleSetExists,
		eConfirmFolderExists,
		eImportedRuleSet
	}
}
