using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSSyslogSettings
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.syslogConfiguration".</summary>
	public static class O_SyslogSettings
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.syslogConfiguration"); }
		}

		public static string Enabled
		{
			// Enabled and Port are text (defaults "1" and "514"), unlike the typed TCPEnabled and
			// TCPPort.
			get { return SettingsValue.GetString(_DObj, "Enabled", "1"); }
			set { SettingsValue.SetString(_DObj, "Enabled", value); }
		}

		public static string Port
		{
			get { return SettingsValue.GetString(_DObj, "Port", "514"); }
			set { SettingsValue.SetString(_DObj, "Port", value); }
		}

		public static bool TCPEnabled
		{
			// The keys are spelled TCPEnabled and TCPPort here, not TcpEnabled and TcpPort as in
			// the SNMP traps object.
			get { return SettingsValue.GetBool(_DObj, "TCPEnabled", false); }
			set { SettingsValue.SetBool(_DObj, "TCPEnabled", value); }
		}

		public static int TCPPort
		{
			get { return SettingsValue.GetInt(_DObj, "TCPPort", 514); }
			set { SettingsValue.SetInt(_DObj, "TCPPort", value); }
		}
	}
}
