/*
 * Exposes the "Audit Settings" object as static typed properties: each access looks the object up
 * again through ConfigMgr.LocObj, getters return a default when the key is unset, and setters
 * store through SettingsValue, which saves immediately.
 */
using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSAdvancedSettings.NSAuditSettings
{
	/// <summary>Settings object "ESM Settings.Advanced Settings.Audit Settings".</summary>
	public static class O_AuditSettings
	{
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Advanced Settings.Audit Settings"); }
		}

		public static bool Enable
		{
			// Reads false when unset; a stored "1" or any-case "true" reads true.
			get { return SettingsValue.GetBool(_DObj, "Enable", false); }
			set { SettingsValue.SetBool(_DObj, "Enable", value); }
		}

		public static string Path
		{
			get { return SettingsValue.GetString(_DObj, "Path", Config.DataFolder + "\\esm_audit.csv"); } // unset: the CSV trail in the data folder (EventsManagerAudit Audit writes it)
			set { SettingsValue.SetString(_DObj, "Path", value); }
		}

		public static string TFileName
		{
			get { return SettingsValue.GetString(_DObj, "TFileName", "audit_trace.log"); }
			set { SettingsValue.SetString(_DObj, "TFileName", value); }
		}
	}
}
