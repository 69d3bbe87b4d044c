using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSGeneralSettings.NSAlertingOptions.NSEmail
{
	/// <summary>Settings object "General Settings.Alerting Options.Email".</summary>
	public static class O_Email
	{
		/// <summary>
		/// Looked up again on every access.
		/// </summary>
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("General Settings.Alerting Options.Email"); }
		}

		public static bool UseInternalServer
		{
			// false is the default passed in for UseInternalServer.
			get { return SettingsValue.GetBool(_DObj, "UseInternalServer", false); }
			set { SettingsValue.SetBool(_DObj, "UseInternalServer", value); }
		}
	}
}
