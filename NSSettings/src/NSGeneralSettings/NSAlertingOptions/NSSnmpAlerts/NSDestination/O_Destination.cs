using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination
{
	/// <summary>Settings object "General Settings.Alerting Options.Snmp Alerts.Destination".</summary>
	public static class O_Destination
	{
		/// <summary>
		/// Looked up again on every access.
		/// </summary>
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("General Settings.Alerting Options.Snmp Alerts.Destination"); }
		}

		public static string IP
		{
			get { return SettingsValue.GetString(_DObj, "IP", "127.0.0.1"); }
			set { SettingsValue.SetString(_DObj, "IP", value); }
		}

		public static int UDPPort
		{
			// Both ports pass 162 as default but are separate keys, so setting one leaves the
			// other.
			get { return SettingsValue.GetInt(_DObj, "UDPPort", 162); }
			set { SettingsValue.SetInt(_DObj, "UDPPort", value); }
		}

		public static int TCPPort
		{
			get { return SettingsValue.GetInt(_DObj, "TCPPort", 162); }
			set { SettingsValue.SetInt(_DObj, "TCPPort", value); }
		}

		public static bool SendUDP
		{
			// With nothing stored, SendUDP reads true and SendTCP reads false.
			get { return SettingsValue.GetBool(_DObj, "SendUDP", true); }
			set { SettingsValue.SetBool(_DObj, "SendUDP", value); }
		}

		public static bool SendTCP
		{
			get { return SettingsValue.GetBool(_DObj, "SendTCP", false); }
			set { SettingsValue.SetBool(_DObj, "SendTCP", value); }
		}

		public static int SNMPVersion
		{
			// 1 is the default passed in; the value is stored as a plain int.
			get { return SettingsValue.GetInt(_DObj, "SNMPVersion", 1); }
			set { SettingsValue.SetInt(_DObj, "SNMPVersion", value); }
		}

		public static bool EncryptV3Messages
		{
			get { return SettingsValue.GetBool(_DObj, "EncryptV3Messages", false); }
			set { SettingsValue.SetBool(_DObj, "EncryptV3Messages", value); }
		}

		public static string V3MessagesPassword
		{
			get { return SettingsValue.GetString(_DObj, "V3MessagesPassword", ""); }
			set { SettingsValue.SetString(_DObj, "V3MessagesPassword", value); }
		}
	}
}
