using System;
using System.Collections.Generic;

namespace selmcrmi.DbStructure
{
	/// <summary>One log: the table its events are kept in, its name and its place in the lists.</summary>
	public class LogTableInfo
	{
		public Guid Id { get; set; }
		public string TableName { get; set; }
		public string LogName { get; set; }
		public string DisplayString { get; set; }
		public int Index { get; set; }
		public LogType Type { get; set; }
		/// <summary>Sub-logs of a group node (DbStructureInfo's trees).</summary>
		public Dictionary<string, LogTableInfo> Children { get; private set; }

		public LogTableInfo()
		{
			TableName = "";
			LogName = "";
			DisplayString = "";
			Children = new Dictionary<string, LogTableInfo>();
		}

		/// <summary>The text the lists show: the display text, or the log name where there is none (custom logs).</summary>
		public override string ToString()
		{
			return !string.IsNullOrEmpty(DisplayString) ? DisplayString : LogName;
		}
	}
}
