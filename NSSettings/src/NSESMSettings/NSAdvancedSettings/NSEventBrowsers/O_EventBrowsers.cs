using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSEventBrowsers
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.eventbrowsers".</summary>
	public static class O_EventBrowsers
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.eventbrowsers"); }
		}

		public static string PageSize
		{
			// Page size is kept as text with default "100" and must be parsed, while
			// DescriptionLocation is already an int.
			get { return SettingsValue.GetString(_DObj, "PageSize", "100"); }
			set { SettingsValue.SetString(_DObj, "PageSize", value); }
		}

		public static int DescriptionLocation
		{
			get { return SettingsValue.GetInt(_DObj, "DescriptionLocation", 0); }
			set { SettingsValue.SetInt(_DObj, "DescriptionLocation", value); }
		}
	}
}
