using System;
using System.Globalization;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.ServiceState
{
	/// <summary>
	/// The service's own state, kept under the "Service State" root (its own files, so the
	/// console's settings are not touched and LastUIActivity does not move). Each write is saved at once.
	/// </summary>
	internal static class StateValues
	{
		public static DObj Obj(string name)
		{
			return ConfigMgr.LocObj(ConfigMgr.ServiceStateRoot + "." + name);
		}

		public static DateTime GetDate(DObj o, string key)
		{
			DateTime d;
			if (DateTime.TryParse(o[key] ?? "", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out d))
				return d;
			return new DateTime(1, 1, 1);
		}

		public static void SetDate(DObj o, string key, DateTime value)
		{
			Set(o, key, value.ToString("o", CultureInfo.InvariantCulture));
		}

		public static int GetInt(DObj o, string key)
		{
			int i;
			return int.TryParse(o[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
		}

		public static void Set(DObj o, string key, string value)
		{
			o[key] = value;
			ConfigMgr.FlushSettings();
		}
	}
}
