using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSSyslog
{
	/// <summary>Settings object "General Settings.Alerting Options.Snmp Alerts.Syslog".</summary>
	public static class O_Syslog
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("General Settings.Alerting Options.Snmp Alerts.Syslog"); }
		}

		/// <summary>
		/// Same "Message" key as the other alert objects, but stored under this object's path only.
		/// </summary>
		public static string Message
		{
			get { return SettingsValue.GetString(_DObj, "Message", ""); }
			set { SettingsValue.SetString(_DObj, "Message", value); }
		}
	}
}
