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
			set
			{
				Root["Enabled"] = StoreUtil.Bool(value);
				ConfigMgr.FlushSettings();
			}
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
			set
			{
				DObj root = Root;
				root["StartDate"] = value.StartDate.ToString("s", CultureInfo.InvariantCulture);
				root["Interval"] = value.Interval.ToString(CultureInfo.InvariantCulture);
				root["TimeFrame"] = value.TimeFrame ?? "";
				ConfigMgr.FlushSettings();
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

		/// <summary>Adds the job or replaces the stored one of the same Id (EnterpriseMaintenance's page).</summary>
		public static void SaveJob(ImpExpJob job)
		{
			job.Save(ConfigMgr.LocObj(RootPath + ".Jobs." + job.Id.ToString()));
			ConfigMgr.FlushSettings();
		}

		/// <summary>Removes the job of that Id (EnterpriseMaintenance's page).</summary>
		public static void DeleteJob(Guid id)
		{
			ConfigMgr.LocObj(RootPath + ".Jobs").RemoveObj(id.ToString());
			ConfigMgr.FlushSettings();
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
