namespace selmcrmi.ESMSettings
{
	/// <summary>What an import does with a settings object that exists here already (ImportExport's confirmation).</summary>
	public enum ActionType
	{
		Ignore,
		Merge,
		Overwrite
	}
}
