using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSImportExport
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.importExport".</summary>
	public static class O_ImportExport
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.importExport"); }
		}

		public static string EsmInstanceId
		{
			// The instance id is text, default "1"; the setter writes straight to the settings
			// object.
			get { return SettingsValue.GetString(_DObj, "EsmInstanceId", "1"); }
			set { SettingsValue.SetString(_DObj, "EsmInstanceId", value); }
		}
	}
}
