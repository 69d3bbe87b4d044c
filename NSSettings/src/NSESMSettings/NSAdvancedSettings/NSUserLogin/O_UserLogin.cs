using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSUserLogin
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.UserLogin".</summary>
	public static class O_UserLogin
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.UserLogin"); }
		}

		/// <summary>
		/// Username and Password fall back on empty strings; RememberPassword falls back on false.
		/// </summary>
		public static string Username
		{
			get { return SettingsValue.GetString(_DObj, "Username", ""); }
			set { SettingsValue.SetString(_DObj, "Username", value); }
		}

		public static string Password
		{
			get { return SettingsValue.GetString(_DObj, "Password", ""); }
			set { SettingsValue.SetString(_DObj, "Password", value); }
		}

		public static bool RememberPassword
		{
			get { return SettingsValue.GetBool(_DObj, "RememberPassword", false); }
			set { SettingsValue.SetBool(_DObj, "RememberPassword", value); }
		}
	}
}
