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
			// Falls back to the "Id" key when the object carries no id of its own. Save writes
			// only o.Id.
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
				// Each type number goes through int.Parse, so a non-number throws and stops the
				// whole load.
				job.LogTypes.Add((LogType)int.Parse(type));
			}
			DObj place;
			// A missing location keeps the empty Location set by the field initializer.
			if (o.Objs.TryGetValue("SourceLocation", out place))
				job.SourceLocation = LoadLocation(place);
			if (o.Objs.TryGetValue("DestinationLocation", out place))
				job.DestinationLocation = LoadLocation(place);
			DObj filters;
			if (o.Objs.TryGetValue("Filters", out filters))
			{
				foreach (DObj fo in filters.Objs.Values)
				{
					JobFilter filter = new JobFilter();
					filter.Tag = fo["Tag"] ?? "";
					foreach (string id in (fo["Logs"] ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
						filter.Logs.Add(new Guid(id));
					DObj lines;
					// Without a "Filter" child, the JobFilter keeps the empty Filter from its
					// initializer.
					if (fo.Objs.TryGetValue("Filter", out lines))
						filter.Filter = selmcrmi.FiltersSettings.Filter.Load(lines);
					// Each child is named by its log type's number, as Save writes it.
					job.Filters[(LogType)int.Parse(fo.Name)] = filter;
				}
			}
			return job;
		}

		/// <summary>Writes the job into o (ImpExpSettingsMgr.SaveJob): what FromObj reads back.</summary>
		internal void Save(DObj o)
		{
			o.Id = Id;
			o["Enabled"] = StoreUtil.Bool(Enabled);
			o["Priority"] = Priority.ToString();
			o["JobType"] = ((int)JobType).ToString();
			o["SourceLocType"] = ((int)SourceLocType).ToString();
			o["DestinationLocType"] = ((int)DestinationLocType).ToString();
			o["Password"] = Password ?? "";
			o["BackupEventsOlderThanHours"] = BackupEventsOlderThanHours.ToString();
			o["PurgeSource"] = StoreUtil.Bool(PurgeSource);
			List<string> types = new List<string>();
			foreach (LogType type in LogTypes)
				types.Add(((int)type).ToString());
			// Log types are stored as comma-joined numbers, e.g. "1,3".
			o["LogTypes"] = string.Join(",", types.ToArray());
			SaveLocation(o.LookupOrCreateTLObjectByName("SourceLocation"), SourceLocation ?? new Location());
			SaveLocation(o.LookupOrCreateTLObjectByName("DestinationLocation"), DestinationLocation ?? new Location());
			// Filters is rebuilt each time so log types removed from the job do not linger. With
			// no filters, no Filters child is left.
			o.RemoveObj("Filters");
			if (Filters == null || Filters.Count == 0)
				return;
			DObj filters = o.LookupOrCreateTLObjectByName("Filters");
			foreach (KeyValuePair<LogType, JobFilter> p in Filters)
			{
				DObj fo = filters.LookupOrCreateTLObjectByName(((int)p.Key).ToString());
				fo["Tag"] = p.Value.Tag ?? "";
				List<string> ids = new List<string>();
				foreach (Guid id in p.Value.Logs)
					ids.Add(id.ToString());
				fo["Logs"] = string.Join(",", ids.ToArray());
				if (p.Value.Filter != null)
				{
					// The filter becomes a child named "Filter", the name FromObj looks up.
					DObj lines = new DObj("Filter", p.Value.Filter.Id);
					p.Value.Filter.Save(lines);
					fo.AddObj(lines);
				}
			}
		}

		private static Location LoadLocation(DObj o)
		{
			Location l = new Location();
			l.LocationName = o["LocationName"] ?? "";
			l.MachineName = o["MachineName"] ?? "";
			l.UseWinAuth = StoreUtil.GetBool(o, "UseWinAuth", false);
			l.UserName = o["UserName"] ?? "";
			l.Password = o["Password"] ?? "";
			return l;
		}

		private static void SaveLocation(DObj o, Location l)
		{
			o["LocationName"] = l.LocationName ?? "";
			o["MachineName"] = l.MachineName ?? "";
			o["UseWinAuth"] = StoreUtil.Bool(l.UseWinAuth);
			o["UserName"] = l.UserName ?? "";
			o["Password"] = l.Password ?? "";
		}
	}
}
