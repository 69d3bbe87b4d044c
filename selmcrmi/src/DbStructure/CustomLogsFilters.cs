using System;
using selmcrmi.FiltersSettings;

namespace selmcrmi.DbStructure
{
	/// <summary>The queries of custom logs in the Windows events browser.</summary>
	public static class CustomLogsFilters
	{
		/// <summary>
		/// Adds a top-level query under a new custom log (already added to DbStructureInfo),
		/// selecting its rows of custom_logs (LOG_NAME = the log's name).
		/// </summary>
		public static void AddCustomLogFilter(string logName)
		{
			Filter filter = new Filter();
			filter.Name = logName;
			filter.Description = logName;
			filter.IsViewer = true;
			FilterLine line = new FilterLine();
			line.FieldName = "LOG_NAME";
			line.SqlFieldName = "LOG_NAME";
			line.FieldType = FieldType.String;
			line.FieldOperator = FieldOperator.Equal;
			line.Value = logName;
			line.DisplayValue = logName;
			filter.Lines.Add(line);
			FiltersSettings.FiltersSettings.AddQueryFilter(filter, LogType.WindowsEvents, true, DbStructureInfo.GetLogIdFromName(logName));
		}
	}
}
