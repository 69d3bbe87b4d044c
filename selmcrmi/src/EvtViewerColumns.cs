using System;
using System.Collections.Generic;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi
{
	/// <summary>
	/// The event browsers' columns, one object per column under
	/// "ESM Settings.Event Viewer Columns.&lt;(int)LogType&gt;", named for the column id, with the
	/// column's properties (Index, Width, Visible, FieldName, SqlFieldName, FieldType ...) as values.
	/// A cursor walks the columns of one log type; "" marks the end.
	/// </summary>
	public class EvtViewerColumns
	{
		private const string RootPath = "ESM Settings.Event Viewer Columns";
		private List<DObj> columns = new List<DObj>();
		private int position = -1;

		/// <summary>Id of the first column of the log type, "" when it has none.</summary>
		public string MoveFirstColumn(int logType)
		{
			columns = new List<DObj>(LogTypeObj(logType).Objs.Values);
			position = -1;
			return MoveNextColumn();
		}

		public string MoveNextColumn()
		{
			position++;
			return position < columns.Count ? columns[position].Name : "";
		}

		public string MoveToColumnById(int logType, string id)
		{
			columns = new List<DObj>(LogTypeObj(logType).Objs.Values);
			position = columns.FindIndex(c => c.Name == id);
			if (position < 0)
			{
				columns.Add(LogTypeObj(logType).LookupOrCreateTLObjectByName(id));
				position = columns.Count - 1;
			}
			return id;
		}

		/// <summary>The current column's property; "" when absent.</summary>
		public string GetProperty(string name)
		{
			if (position < 0 || position >= columns.Count)
				return "";
			return columns[position][name] ?? "";
		}

		public void SetProperty(string name, string value)
		{
			if (position >= 0 && position < columns.Count)
				columns[position][name] = value;
		}

		public void SaveUpdates()
		{
			ConfigMgr.FlushSettings();
		}

		private static DObj LogTypeObj(int logType)
		{
			return ConfigMgr.LocObj(RootPath + "." + logType.ToString());
		}
	}
}
