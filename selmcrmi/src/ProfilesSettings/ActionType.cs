namespace selmcrmi.ProfilesSettings
{
	/// <summary>The answer to an import confirmation.</summary>
	public enum ActionType
	{
		eNone,
		Yes,
		YesToAll,
		No,
		NoToAll
	}
}
