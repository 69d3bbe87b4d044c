namespace selmcrmi.ChangeTracking
{
	/// <summary>Kinds of recorded changes.</summary>
	public enum ChangeType
	{
		Stopped,
		UPDATED_TOOL_DATA,
	}
}
