using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSGeneralSettings.NSAlertingOptions.NSSMS.NSWindows
{
	/// <summary>Settings object "General Settings.Alerting Options.SMS.Windows".</summary>
	public static class O_Windows
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("General Settings.Alerting Options.SMS.Windows"); }
		}

		/// <summary>
		/// Same "Message" key as the other alert objects, stored under this object's path only.
		/// </summary>
		public static string Message
		{
			get { return SettingsValue.GetString(_DObj, "Message", ""); }
			set { SettingsValue.SetString(_DObj, "Message", value); }
		}
	}
}
