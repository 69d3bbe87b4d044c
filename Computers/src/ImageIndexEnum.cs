namespace Computers
{
	/// <summary>Image indexes in DSQLServerProperties' imageList (0 folder16, 1 db16, 2 Template).</summary>
	public enum ImageIndexEnum
	{
		DBEnabled = 1
	}
}
