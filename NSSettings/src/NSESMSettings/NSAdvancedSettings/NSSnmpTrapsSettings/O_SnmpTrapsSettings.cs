using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.snmpTrapsConfiguration".</summary>
	public static class O_SnmpTrapsSettings
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.snmpTrapsConfiguration"); }
		}

		public static string Enabled
		{
			// Enabled and Port are text (defaults "0" and "162"), while TcpEnabled and TcpPort are
			// a bool and an int.
			get { return SettingsValue.GetString(_DObj, "Enabled", "0"); }
			set { SettingsValue.SetString(_DObj, "Enabled", value); }
		}

		public static string Port
		{
			get { return SettingsValue.GetString(_DObj, "Port", "162"); }
			set { SettingsValue.SetString(_DObj, "Port", value); }
		}

		public static bool TcpEnabled
		{
			// TCP is off unless stored; its port default, 162, equals Port's.
			get { return SettingsValue.GetBool(_DObj, "TcpEnabled", false); }
			set { SettingsValue.SetBool(_DObj, "TcpEnabled", value); }
		}

		public static int TcpPort
		{
			get { return SettingsValue.GetInt(_DObj, "TcpPort", 162); }
			set { SettingsValue.SetInt(_DObj, "TcpPort", value); }
		}
	}
}
