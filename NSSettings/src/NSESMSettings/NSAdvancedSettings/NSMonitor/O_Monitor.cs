using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSMonitor
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.monitor".</summary>
	public static class O_Monitor
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.monitor"); }
		}

		public static string ServerPort
		{
			// The port is kept as text, default "7787"; readers parse it before use.
			get { return SettingsValue.GetString(_DObj, "ServerPort", "7787"); }
			set { SettingsValue.SetString(_DObj, "ServerPort", value); }
		}
	}
}
