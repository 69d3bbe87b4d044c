using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSInitializer
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.initializer".</summary>
	public static class O_Initializer
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.initializer"); }
		}

		public static bool CheckVersionAtStartup
		{
			// Off unless a value is stored.
			get { return SettingsValue.GetBool(_DObj, "CheckVersionAtStartup", false); }
			set { SettingsValue.SetBool(_DObj, "CheckVersionAtStartup", value); }
		}

		public static string ShowAtStartup
		{
			// Unlike CheckVersionAtStartup this flag is text, default "1", so it is not read with
			// GetBool.
			get { return SettingsValue.GetString(_DObj, "ShowAtStartup", "1"); }
			set { SettingsValue.SetString(_DObj, "ShowAtStartup", value); }
		}
	}
}
