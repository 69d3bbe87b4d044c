using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSMainApp
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.MainApp".</summary>
	public static class O_MainApp
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.MainApp"); }
		}

		public static bool Enabled
		{
			// Defaults to true, so an absent value leaves it enabled.
			get { return SettingsValue.GetBool(_DObj, "Enabled", true); }
			set { SettingsValue.SetBool(_DObj, "Enabled", value); }
		}

		public static string DisabledMessage
		{
			// Empty by default, so no message unless one is stored.
			get { return SettingsValue.GetString(_DObj, "DisabledMessage", ""); }
			set { SettingsValue.SetString(_DObj, "DisabledMessage", value); }
		}
	}
}
