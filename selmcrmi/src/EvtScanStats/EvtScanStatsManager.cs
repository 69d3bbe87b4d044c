using System;
using System.Collections.Generic;
using System.Globalization;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.EvtScanStats
{
	/// <summary>
	/// Per computer, the scan position of each event log (log name -> last record read), kept in
	/// "Service State.EvtScanStats.&lt;computer&gt;".
	/// </summary>
	public class EvtScanStatsManager
	{
		private static DObj Obj(string computer)
		{
			return ConfigMgr.LocObj(ConfigMgr.ServiceStateRoot + ".EvtScanStats").LookupOrCreateTLObjectByName(computer.ToUpperInvariant());
		}

		public Dictionary<string, ulong> GetScanInfosForComputer(string computer)
		{
			Dictionary<string, ulong> result = new Dictionary<string, ulong>();
			foreach (KeyValuePair<string, string> v in Obj(computer).Vals)
			{
				ulong n;
				if (ulong.TryParse(v.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
					result[v.Key] = n;
			}
			return result;
		}

		/// <summary>Replaces the computer's stored positions with these.</summary>
		public void SetScanInfosForComputer(string computer, Dictionary<string, ulong> infos)
		{
			DObj o = Obj(computer);
			o.Vals.Clear();
			foreach (KeyValuePair<string, ulong> p in infos)
				o[p.Key] = p.Value.ToString(CultureInfo.InvariantCulture);
			ConfigMgr.FlushSettings();
		}
	}
}
