using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSPerformance
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.Performance".</summary>
	public static class O_Performance
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.Performance"); }
		}

		public static long MaxWorkingSet
		{
			// The default 1073741824 is 1024 × 1024 × 1024, kept as a long.
			get { return SettingsValue.GetLong(_DObj, "MaxWorkingSet", 1073741824L); }
			set { SettingsValue.SetLong(_DObj, "MaxWorkingSet", value); }
		}

		public static int WinW3CScannThreads
		{
			get { return SettingsValue.GetInt(_DObj, "WinW3CScannThreads", 4); }
			// Read as an int, default 4.
			set { SettingsValue.SetInt(_DObj, "WinW3CScannThreads", value); }
		}
	}
}
