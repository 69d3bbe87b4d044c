using System;
using System.Collections.Generic;
using System.Globalization;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.GroupStats
{
	/// <summary>A time per computer group (the service's last scan of each group), kept in "Service State.GroupStats".</summary>
	public class GroupStatsMgr
	{
		private static DObj Obj
		{
			get { return ConfigMgr.LocObj(ConfigMgr.ServiceStateRoot + ".GroupStats"); }
		}

		public Dictionary<string, DateTime> GetGroupInfos()
		{
			Dictionary<string, DateTime> result = new Dictionary<string, DateTime>();
			foreach (KeyValuePair<string, string> v in Obj.Vals)
			{
				DateTime d;
				if (DateTime.TryParse(v.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out d))
					result[v.Key] = d;
			}
			return result;
		}

		/// <summary>Replaces the stored times with these.</summary>
		public void SetGroupInfos(Dictionary<string, DateTime> infos)
		{
			DObj o = Obj;
			o.Vals.Clear();
			foreach (KeyValuePair<string, DateTime> p in infos)
				o[p.Key] = p.Value.ToString("o", CultureInfo.InvariantCulture);
			ConfigMgr.FlushSettings();
		}
	}
}
