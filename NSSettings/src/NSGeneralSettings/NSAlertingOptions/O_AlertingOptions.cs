using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSGeneralSettings.NSAlertingOptions
{
	/// <summary>Settings object "General Settings.Alerting Options".</summary>
	public static class O_AlertingOptions
	{
		/// <summary>
		/// Looked up again on every access.
		/// </summary>
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("General Settings.Alerting Options"); }
		}

		public static bool SendUnicodeEmail
		{
			// false is the default passed in.
			get { return SettingsValue.GetBool(_DObj, "SendUnicodeEmail", false); }
			set { SettingsValue.SetBool(_DObj, "SendUnicodeEmail", value); }
		}
	}
}
