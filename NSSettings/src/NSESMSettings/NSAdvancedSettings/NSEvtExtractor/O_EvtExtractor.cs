using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSEvtExtractor
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.evtextractor".</summary>
	public static class O_EvtExtractor
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.evtextractor"); }
		}

		public static string LastNEvents
		{
			// A count kept as text, default "0"; readers parse it themselves.
			get { return SettingsValue.GetString(_DObj, "LastNEvents", "0"); }
			set { SettingsValue.SetString(_DObj, "LastNEvents", value); }
		}
	}
}
