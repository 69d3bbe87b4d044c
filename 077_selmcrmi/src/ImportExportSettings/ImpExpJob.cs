using System;
using System.Collections.Generic;
using selmcrmi.DbStructure;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.ImportExportSettings
{
	public class ImpExpJob
	{
		public Guid Id = Guid.NewGuid();
		public bool Enabled;
		public int Priority;
		public JobType JobType;
		public LocationType SourceLocType;
		public LocationType DestinationLocType;
		public Location SourceLocation = new Location();
		public Location DestinationLocation = new Location();
		public string Password = "";
		public int BackupEventsOlderThanHours;
		public bool PurgeSource;
		public List<LogType> LogTypes = new List<LogType>();
		public IDictionary<LogType, JobFilter> Filters = new Dictionary<LogType, JobFilter>();

		internal static ImpExpJob FromObj(DObj o)
		{
			ImpExpJob job = new ImpExpJob();
			job.Id = o.Id != Guid.Empty ? o.Id : StoreUtil.GetGuid(o, "Id");
			job.Enabled = StoreUtil.GetBool(o, "Enabled", false);
			job.Priority = StoreUtil.GetInt(o, "Priority", 0);
			job.JobType = (JobType)StoreUtil.GetInt(o, "JobType", 0);
			job.SourceLocType = (LocationType)StoreUtil.GetInt(o, "SourceLocType", 0);
			job.DestinationLocType = (LocationType)StoreUtil.GetInt(o, "DestinationLocType", 0);
			job.Password = o["Password"] ?? "";
			job.BackupEventsOlderThanHours = StoreUtil.GetInt(o, "BackupEventsOlderThanHours", 0);
			job.PurgeSource = StoreUtil.GetBool(o, "PurgeSource", false);
			foreach (string type in (o["LogTypes"] ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				job.LogTypes.Add((LogType)int.Parse(type));
			}
			return job;
		}
	}
}
