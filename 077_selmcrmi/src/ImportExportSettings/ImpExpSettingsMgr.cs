using System;
using System.Collections.Generic;
using System.Globalization;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.ImportExportSettings
{
	/// <summary>
	/// Import/export (database maintenance) settings, kept under "ESM Settings.Import Export":
	/// Enabled, EsmInstanceId, the schedule (StartDate, Interval in hours, TimeFrame as
	/// NormalOpTimeEncoder text) and one child object per job under "Jobs".
	/// </summary>
	public static class ImpExpSettingsMgr
	{
		private const string RootPath = "ESM Settings.Import Export";

		private static DObj Root
		{
			get { return ConfigMgr.LocObj(RootPath); }
		}

		public static string EsmInstanceId
		{
			get
			{
				string id = Root["EsmInstanceId"];
				if (string.IsNullOrEmpty(id))
				{
					// An instance keeps one id from its first use on.
					id = Guid.NewGuid().ToString();
					EsmInstanceId = id;
				}
				return id;
			}
			set
			{
				Root["EsmInstanceId"] = value;
				ConfigMgr.FlushSettings();
			}
		}

		public static bool ImportExportEnabled
		{
			get { return StoreUtil.GetBool(Root, "Enabled", false); }
		}

		public static Schedule Schedule
		{
			get
			{
				DObj root = Root;
				Schedule schedule = new Schedule();
				DateTime start;
				schedule.StartDate = DateTime.TryParse(root["StartDate"], CultureInfo.InvariantCulture, DateTimeStyles.None, out start) ? start : DateTime.Today;
				schedule.Interval = StoreUtil.GetInt(root, "Interval", 24);
				schedule.TimeFrame = root["TimeFrame"] ?? "";
				return schedule;
			}
		}

		/// <summary>Reads the settings file again.</summary>
		public static void ReloadData()
		{
			ConfigMgr.RefreshSettings();
		}

		/// <summary>The jobs in priority order.</summary>
		public static List<ImpExpJob> GetJobs()
		{
			List<ImpExpJob> jobs = new List<ImpExpJob>();
			DObj list = ConfigMgr.LocObj(RootPath + ".Jobs");
			foreach (DObj o in list.Objs.Values)
			{
				jobs.Add(ImpExpJob.FromObj(o));
			}
			jobs.Sort(delegate(ImpExpJob a, ImpExpJob b) { return a.Priority.CompareTo(b.Priority); });
			return jobs;
		}

		public static int GetMaxPriority()
		{
			int max = 0;
			foreach (ImpExpJob job in GetJobs())
			{
				max = Math.Max(max, job.Priority);
			}
			return max;
		}
	}
}
