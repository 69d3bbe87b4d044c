namespace selmcrmi.ChangeTracking
{
	/// <summary>Kinds of recorded changes.</summary>
	public enum ChangeType
	{
		Stopped,
	}
}
