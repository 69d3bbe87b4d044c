using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSUsersAndGroups
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.UsersAndGroups".</summary>
	public static class O_UsersAndGroups
	{
		/// <summary>
		/// Looked up again on every access; nothing is cached in this class.
		/// </summary>
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.UsersAndGroups"); }
		}

		public static string EventsManagerAdministrator
		{
			// The key string is the stored name, so changing it reads a different setting.
			// "Administrator" is the default passed in.
			get { return SettingsValue.GetString(_DObj, "EventsManagerAdministrator", "Administrator"); }
			set { SettingsValue.SetString(_DObj, "EventsManagerAdministrator", value); }
		}

		public static string EventsManagerAdministratorsGroup
		{
			get { return SettingsValue.GetString(_DObj, "EventsManagerAdministratorsGroup", "EventsManagerAdministrators"); }
			set { SettingsValue.SetString(_DObj, "EventsManagerAdministratorsGroup", value); }
		}
	}
}
