using System;

namespace selmcrmi
{
	/// <summary>
	/// Instance view of the program's configuration (folders from Config, the rest from crmiini.xml
	/// Initialization).
	/// </summary>
	public class GlobalConfig
	{
		public string DataFolder { get { return Config.DataFolder; } }
		public string HomeFolder { get { return Config.HomeFolder; } }
		public string DebugFolder { get { return Config.DebugFolder; } }
		public bool Debug { get { return Config.Debug; } }

		public string BuildNumber
		{
			get { return Config.ReadIniValue("BuildNumber") ?? "0"; }
		}

		public string LanguageId
		{
			get { return Config.ReadIniValue("LanguageId") ?? "1033"; }
		}

		/// <summary>"0x8020" turns on EventsManagerAudit's audit trace file.</summary>
		public string Flags
		{
			get { return Config.ReadIniValue("Flags") ?? "0x0"; }
		}

		/// <summary>Time of day the daily digests go out (crmiini TimeToSendDigests "HH:mm", default 08:00).</summary>
		public static DateTime TimeToSendDigests
		{
			get
			{
				DateTime t;
				string s = Config.ReadIniValue("TimeToSendDigests");
				if (s != null && DateTime.TryParse(s, out t))
					return t;
				return DateTime.Today.AddHours(8);
			}
		}

		/// <summary>Delay in ms between the event extractor's reads.</summary>
		public static int DelayValue
		{
			get
			{
				int v;
				return int.TryParse(Config.ReadIniValue("DelayValue"), out v) ? v : 0;
			}
		}

		/// <summary>The product's registry key under HKLM.</summary>
		public static string RegKey
		{
			get { return Config.ReadIniValue("RegKey") ?? "SOFTWARE\\LANDETRO\\EventsManager"; }
		}
	}
}
