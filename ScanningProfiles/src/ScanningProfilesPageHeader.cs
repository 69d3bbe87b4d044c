namespace ScanningProfiles
{
	/// <summary>
	/// Header type that ScanningProfilesPage names in its [Page(typeof(...))] attribute.
	/// </summary>
	public class ScanningProfilesPageHeader : CalvaTro.UI.PageHeader
	{
	}
}
