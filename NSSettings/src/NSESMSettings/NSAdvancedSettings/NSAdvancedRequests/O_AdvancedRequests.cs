using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSAdvancedRequests
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.AdvancedRequests".</summary>
	public static class O_AdvancedRequests
	{
		/// <summary>
		/// Resolved on every access rather than cached, so each property reads and writes the
		/// object ConfigMgr holds at that moment.
		/// </summary>
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.AdvancedRequests"); }
		}

		public static bool Enabled
		{
			get { return SettingsValue.GetBool(_DObj, "Enabled", false); }
			set { SettingsValue.SetBool(_DObj, "Enabled", value); }
		}

		/// <summary>
		/// The third argument is the value the getter falls back on.
		/// </summary>
		public static string Link_BuyNow
		{
			get { return SettingsValue.GetString(_DObj, "Link_BuyNow", "http://127.0.0.1/buynow"); }
			set { SettingsValue.SetString(_DObj, "Link_BuyNow", value); }
		}

		public static string Link_CallHome
		{
			get { return SettingsValue.GetString(_DObj, "Link_CallHome", "http://127.0.0.1/callhome"); }
			set { SettingsValue.SetString(_DObj, "Link_CallHome", value); }
		}

		public static string Link_Resellers
		{
			get { return SettingsValue.GetString(_DObj, "Link_Resellers", "http://127.0.0.1/resellers"); }
			set { SettingsValue.SetString(_DObj, "Link_Resellers", value); }
		}

		public static string ProductAcronym
		{
			get { return SettingsValue.GetString(_DObj, "ProductAcronym", "ESM"); }
			set { SettingsValue.SetString(_DObj, "ProductAcronym", value); }
		}
	}
}
