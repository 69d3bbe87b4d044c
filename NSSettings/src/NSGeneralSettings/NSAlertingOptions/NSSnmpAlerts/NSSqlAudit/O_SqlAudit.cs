using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSSqlAudit
{
	/// <summary>Settings object "General Settings.Alerting Options.Snmp Alerts.Sql Audit".</summary>
	public static class O_SqlAudit
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("General Settings.Alerting Options.Snmp Alerts.Sql Audit"); }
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
