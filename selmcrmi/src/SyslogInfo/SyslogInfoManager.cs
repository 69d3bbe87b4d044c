using System.Collections.Generic;

namespace selmcrmi.SyslogInfo
{
	/// <summary>
	/// The syslog severities and facilities (the codes of RFC 3164, section 4.1.1) that the
	/// rule and filter dialogs offer.
	/// </summary>
	public class SyslogInfoManager
	{
		/// <summary>
		/// The array index is the severity code, from 0 Emergency to 7 Debug. The loaders use the
		/// index as Value, so reordering changes the codes.
		/// </summary>
		private static readonly string[] Severities =
		{
			"Emergency", "Alert", "Critical", "Error", "Warning", "Notice", "Informational", "Debug"
		};

		/// <summary>
		/// The array index is the facility code, 0 to 23. Entries must stay in this order because
		/// the loaders use the index as Value.
		/// </summary>
		private static readonly string[] Facilities =
		{
			"Kernel messages", "User-level messages", "Mail system", "System daemons",
			"Security/authorization messages", "Messages generated internally by syslogd",
			"Line printer subsystem", "Network news subsystem", "UUCP subsystem", "Clock daemon",
			"Security/authorization messages (private)", "FTP daemon", "NTP subsystem", "Log audit",
			"Log alert", "Clock daemon (2)", "Local use 0", "Local use 1", "Local use 2", "Local use 3",
			"Local use 4", "Local use 5", "Local use 6", "Local use 7"
		};

		/// <summary>
		/// Builds a new list on each call, so callers may change it freely.
		/// </summary>
		public List<SeverityData> LoadSeverityData()
		{
			List<SeverityData> result = new List<SeverityData>();
			for (int i = 0; i < Severities.Length; i++)
				result.Add(new SeverityData { Value = i, DisplayValue = Severities[i] });
			return result;
		}

		public List<FacilityData> LoadFacilityData()
		{
			List<FacilityData> result = new List<FacilityData>();
			for (int i = 0; i < Facilities.Length; i++)
				result.Add(new FacilityData { Value = i, DisplayValue = Facilities[i] });
			return result;
		}
	}
}
