using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSDbMaintenance
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.dbmaintenance".</summary>
	public static class O_DbMaintenance
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.dbmaintenance"); }
		}

		public static string UnicodeDatabase
		{
			// A flag kept as text: its default is the string "1", not a bool.
			get { return SettingsValue.GetString(_DObj, "UnicodeDatabase", "1"); }
			set { SettingsValue.SetString(_DObj, "UnicodeDatabase", value); }
		}
	}
}
