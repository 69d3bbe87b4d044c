using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows
{
	/// <summary>Settings object "General Settings.Alerting Options.Email.Windows".</summary>
	public static class O_Windows
	{
		/// <summary>
		/// Looked up again on every access.
		/// </summary>
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("General Settings.Alerting Options.Email.Windows"); }
		}

		public static string Subject
		{
			get { return SettingsValue.GetString(_DObj, "Subject", "EventsManager alert"); }
			set { SettingsValue.SetString(_DObj, "Subject", value); }
		}

		/// <summary>
		/// Other O_Windows classes use the same "Message" key under other paths, so these values
		/// stay separate.
		/// </summary>
		public static string Message
		{
			get { return SettingsValue.GetString(_DObj, "Message", ""); }
			set { SettingsValue.SetString(_DObj, "Message", value); }
		}

		public static bool HTMLFormat
		{
			get { return SettingsValue.GetBool(_DObj, "HTMLFormat", false); }
			set { SettingsValue.SetBool(_DObj, "HTMLFormat", value); }
		}
	}
}
