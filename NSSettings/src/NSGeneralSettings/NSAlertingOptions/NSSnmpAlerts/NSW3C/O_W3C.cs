using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSW3C
{
	/// <summary>Settings object "General Settings.Alerting Options.Snmp Alerts.W3C".</summary>
	public static class O_W3C
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("General Settings.Alerting Options.Snmp Alerts.W3C"); }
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
