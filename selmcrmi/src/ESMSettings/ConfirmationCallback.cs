namespace selmcrmi.ESMSettings
{
	/// <summary>Asked by ConfigMgr.MergeObjects for each imported object (full name) that exists here already.</summary>
	public delegate ActionType ConfirmationCallback(string name);
}
