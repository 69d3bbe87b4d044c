using System;
using System.Collections.Generic;
using selmcrmi.DbStructure;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.FiltersSettings
{
	/// <summary>
	/// The event browsers' saved queries and colour filters, kept in the settings tree
	/// (ESM Settings.Filters, file toolcfg_filters.xml): Queries and Colors hold one object per
	/// filter (its id), with the log type, the top-level flag and the lines.
	/// </summary>
	public static class FiltersSettings
	{
		private const string QueriesPath = "ESM Settings.Filters.Queries";
		private const string ColorsPath = "ESM Settings.Filters.Colors";

		public static List<Filter> GetColorFilters(LogType logType)
		{
			return Select(ColorsPath, delegate(DObj o) { return StoreUtil.GetInt(o, "LogType", -1) == (int)logType; });
		}

		public static void AddColorFilter(Filter filter, LogType logType)
		{
			filter.IsColor = true;
			Add(ColorsPath, filter, logType, false);
		}

		public static void AddQueryFilter(Filter filter, LogType logType, bool topLevel, Guid parentId)
		{
			filter.ParentId = parentId;
			Add(QueriesPath, filter, logType, topLevel);
		}

		/// <summary>Stores the filter's new values and lines in place.</summary>
		public static void UpdateFilter(Filter filter)
		{
			lock (typeof(FiltersSettings))
			{
				DObj o = Find(filter.Id);
				if (o == null)
					return;
				filter.Save(o);
				ConfigMgr.FlushSettings();
			}
		}

		/// <summary>Removes the filter and the queries below it.</summary>
		public static void DeleteFilter(Filter filter)
		{
			lock (typeof(FiltersSettings))
			{
				Remove(filter.Id);
				ConfigMgr.FlushSettings();
			}
		}

		public static int GetMaxIndexForTLQuery(LogType logType, Guid parentId)
		{
			return MaxIndex(GetTLQueries(logType, parentId));
		}

		public static int GetMaxIndexForQuery(Guid parentId)
		{
			return MaxIndex(GetQueriesByParent(parentId));
		}

		/// <summary>True when a query under parentId already has that name (case-insensitive).</summary>
		public static bool CheckIfQueryExists(Guid parentId, string name)
		{
			foreach (Filter f in GetQueriesByParent(parentId))
			{
				if (string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		/// <summary>The top-level queries of a log type under parentId, by index.</summary>
		public static List<Filter> GetTLQueries(LogType logType, Guid parentId)
		{
			return Select(QueriesPath, delegate(DObj o)
			{
				return o["TopLevel"] == "1" && StoreUtil.GetInt(o, "LogType", -1) == (int)logType
					&& StoreUtil.GetGuid(o, "ParentId") == parentId;
			});
		}

		/// <summary>The queries (of any level) whose parent is parentId, by index.</summary>
		public static List<Filter> GetQueriesByParent(Guid parentId)
		{
			return Select(QueriesPath, delegate(DObj o) { return StoreUtil.GetGuid(o, "ParentId") == parentId; });
		}

		private static void Add(string path, Filter filter, LogType logType, bool topLevel)
		{
			lock (typeof(FiltersSettings))
			{
				if (filter.Id == Guid.Empty)
					filter.Id = Guid.NewGuid();
				DObj o = new DObj(filter.Id.ToString(), filter.Id);
				o["LogType"] = ((int)logType).ToString();
				o["TopLevel"] = StoreUtil.Bool(topLevel);
				filter.Save(o);
				ConfigMgr.LocObj(path).AddObj(o);
				ConfigMgr.FlushSettings();
			}
		}

		private static List<Filter> Select(string path, Predicate<DObj> match)
		{
			List<Filter> result = new List<Filter>();
			lock (typeof(FiltersSettings))
			{
				foreach (DObj o in ConfigMgr.LocObj(path).Objs.Values)
				{
					if (match(o))
						result.Add(Filter.Load(o));
				}
			}
			result.Sort(delegate(Filter a, Filter b) { return a.Index.CompareTo(b.Index); });
			return result;
		}

		private static DObj Find(Guid id)
		{
			DObj o;
			if (ConfigMgr.LocObj(QueriesPath).Objs.TryGetValue(id.ToString(), out o))
				return o;
			if (ConfigMgr.LocObj(ColorsPath).Objs.TryGetValue(id.ToString(), out o))
				return o;
			return null;
		}

		private static void Remove(Guid id)
		{
			ConfigMgr.LocObj(ColorsPath).RemoveObj(id.ToString());
			DObj queries = ConfigMgr.LocObj(QueriesPath);
			if (!queries.RemoveObj(id.ToString()))
				return;
			foreach (DObj child in new List<DObj>(queries.Objs.Values))
			{
				if (StoreUtil.GetGuid(child, "ParentId") == id)
					Remove(child.Id);
			}
		}

		private static int MaxIndex(List<Filter> filters)
		{
			int max = 0;
			foreach (Filter f in filters)
				max = Math.Max(max, f.Index);
			return max;
		}
	}
}
