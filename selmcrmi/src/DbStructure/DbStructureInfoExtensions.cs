using System.Collections;

namespace selmcrmi.DbStructure
{
	/// <summary>
	/// The instance form of GetLogTablesInfo that Computers, EnterpriseMaintenance, ScanningProfiles and EventsManagerStatus call (an ArrayList of
	/// LogTableInfo); the static List form is on DbStructureInfo.
	/// </summary>
	public static class DbStructureInfoExtensions
	{
		public static ArrayList GetLogTablesInfo(this DbStructureInfo info, LogType type)
		{
			return new ArrayList(DbStructureInfo.GetLogTablesInfo(type));
		}
	}
}
