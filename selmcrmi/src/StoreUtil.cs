using System;
using System.Globalization;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi
{
	/// <summary>Reads typed values from settings objects (the rules, profiles and filters stores).</summary>
	internal static class StoreUtil
	{
		public static int GetInt(DObj o, string key, int def)
		{
			int v;
			// Parsed with the invariant culture. A missing key or a non-integer value gives def.
			return int.TryParse(o[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def;
		}

		public static bool GetBool(DObj o, string key, bool def)
		{
			string s = o[key];
			// Only "1" is true, and any other stored text, "true" included, is false. Only a
			// missing key gives def.
			return s == null ? def : s == "1";
		}

		public static Guid GetGuid(DObj o, string key)
		{
			string s = o[key];
			if (string.IsNullOrEmpty(s))
				return Guid.Empty;
			// A malformed value gives Guid.Empty instead of throwing.
			try { return new Guid(s); }
			catch (FormatException) { return Guid.Empty; }
		}

		public static string Bool(bool b)
		{
			return b ? "1" : "0";
		}
	}
}
