using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;

namespace NSESMSettings
{
	/// <summary>
	/// Reading and writing the typed values of the settings objects. Bools are kept as "1"/"0";
	/// every write is saved at once (the callers do not flush).
	/// </summary>
	internal static class SettingsValue
	{
		public static string GetString(DObj obj, string key, string defaultValue)
		{
			string v = obj[key];
			return v ?? defaultValue;
		}

		public static void SetString(DObj obj, string key, string value)
		{
			obj[key] = value;
			ConfigMgr.FlushSettings();
		}

		public static bool GetBool(DObj obj, string key, bool defaultValue)
		{
			string v = obj[key];
			if (v == null)
				return defaultValue;
			return v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
		}

		public static void SetBool(DObj obj, string key, bool value)
		{
			SetString(obj, key, value ? "1" : "0");
		}

		public static int GetInt(DObj obj, string key, int defaultValue)
		{
			int i;
			return int.TryParse(obj[key], out i) ? i : defaultValue;
		}

		public static void SetInt(DObj obj, string key, int value)
		{
			SetString(obj, key, value.ToString());
		}

		public static long GetLong(DObj obj, string key, long defaultValue)
		{
			long l;
			return long.TryParse(obj[key], out l) ? l : defaultValue;
		}

		public static void SetLong(DObj obj, string key, long value)
		{
			SetString(obj, key, value.ToString());
		}
	}
}
