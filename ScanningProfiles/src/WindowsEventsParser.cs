using System;
using System.Collections.Generic;
using selmcrmi.FiltersSettings;
using selmcrmi.RulesSettings;

namespace ScanningProfiles
{
	/// <summary>
	/// Builds a Windows rule's filter (columns of the events table) from the dialog's texts,
	/// the same way SyslogEventsParser does for syslog: values of one field are joined with OR
	/// (bracketed when more than one), the field groups with AND.
	/// </summary>
	public class WindowsEventsParser
	{
		List<int[]> eventsList;
		List<string> sourcesList;
		List<string> categoriesList;
		List<string> usersList;
		string eventRefersAdmin;
		EventTypes eventTypes;
		List<WindowsFilterLine> extendedFilters;

		public WindowsEventsParser()
		{
			this.eventsList = new List<int[]>();
			this.sourcesList = new List<string>();
			this.categoriesList = new List<string>();
			this.usersList = new List<string>();
			this.eventRefersAdmin = "";
		}

		/// <summary>
		/// Comma-separated event ids and ranges, e.g. "528, 540-550". Anything that is not a
		/// number or a range of two numbers throws FormatException (the dialog's validation
		/// relies on it).
		/// </summary>
		public void AddEvents(string events)
		{
			this.eventsList.Clear();
			foreach (string token in events.Split(",".ToCharArray()))
			{
				string item = token.Replace(" ", "");
				if (item.Length == 0)
				{
					continue;
				}
				string[] bounds = item.Split('-');
				if (bounds.Length > 2)
				{
					throw new FormatException("Invalid events range " + item);
				}
				int first = Int32.Parse(bounds[0]);
				int last = bounds.Length == 2 ? Int32.Parse(bounds[1]) : first;
				this.eventsList.Add(new int[] { Math.Min(first, last), Math.Max(first, last) });
			}
		}

		public void AddSources(string sources)
		{
			Tokenize(sources, this.sourcesList);
		}

		public void AddCategories(string categories)
		{
			Tokenize(categories, this.categoriesList);
		}

		public void AddUsers(string users)
		{
			Tokenize(users, this.usersList);
		}

		/// <summary>"" leaves the field out; "1" or "0" tests OPCODE, the events table's "refers to an administrator" flag.</summary>
		public void AddEventRefersAdmin(string refersAdmin)
		{
			this.eventRefersAdmin = refersAdmin ?? "";
		}

		public void AddEventTypes(EventTypes types)
		{
			this.eventTypes = types;
		}

		public void AddExtended(List<WindowsFilterLine> extendedFilters)
		{
			this.extendedFilters = extendedFilters;
		}

		/// <summary>
		/// An existing filter is reused with its lines cleared.
		/// </summary>
		public Filter GetFilter(Filter existingFilter)
		{
			Filter newFilter = existingFilter;
			if (newFilter == null)
			{
				newFilter = new Filter();
			}
			else
			{
				newFilter.Lines.Lines.Clear();
			}
			newFilter.IsRule = true;
			AddFilterEvents(newFilter);
			AddGroup(newFilter, Lines("SOURCE", this.sourcesList));
			AddGroup(newFilter, Lines("CATEGORY", this.categoriesList));
			AddGroup(newFilter, Lines("USERNAME", this.usersList));
			AddFilterTypes(newFilter);
			if (this.eventRefersAdmin.Length != 0)
			{
				AddGroup(newFilter, new List<FilterLine> { GetFilterLine("OPCODE", this.eventRefersAdmin, FieldType.Numeric, FieldOperator.Equal) });
			}
			AddFilterExtended(newFilter);
			return newFilter;
		}

		/// <summary>
		/// The FilterLine that the engine runs for one advanced condition. The column comes from
		/// the rule columns (toolcfg_rulescolumns.xml): a standard field by its position, an
		/// extended tag by its id; extended tags read the "@id@value~id~" part of that column.
		/// </summary>
		public static FilterLine GetExtendedFilterLine(WindowsFilterLine winLine)
		{
			FilterLine line = new FilterLine();
			WindowsLogField field = winLine.Field ?? new WindowsLogField();
			string columnId = field.IsExtended || !String.IsNullOrEmpty(field.SqlFieldName) ? field.HashCode : field.Position.ToString();
			string sqlFieldName = field.SqlFieldName;
			foreach (RuleColumnInfo column in RulesConfigMgr.GetColumnsInfo(RuleType.WindowsEvents))
			{
				if (column.ColumnId == columnId)
				{
					if (String.IsNullOrEmpty(sqlFieldName))
					{
						sqlFieldName = column.SqlFieldName;
					}
					break;
				}
			}
			if (String.IsNullOrEmpty(sqlFieldName) && field.IsExtended)
			{
				sqlFieldName = "EXT_TAGS";
			}
			line.FieldName = field.Name ?? "";
			line.SqlFieldName = sqlFieldName ?? "";
			line.IsExtended = field.IsExtended;
			if (field.IsExtended)
			{
				line.ExtendedFieldName = field.HashCode ?? "";
			}
			line.FieldType = field.Type;
			line.FieldOperator = winLine.FieldOperator;
			line.NotOperator = winLine.Not;
			line.LineLinkOperator = winLine.LineOperator;
			line.OpenBracketsCount = winLine.OpenBrackets;
			line.ClosedBracketsCount = winLine.CloseBrackets;
			line.Value = winLine.Value ?? "";
			line.DisplayValue = line.Value;
			return line;
		}

		void AddFilterEvents(Filter filter)
		{
			List<FilterLine> lines = new List<FilterLine>();
			foreach (int[] range in this.eventsList)
			{
				if (range[0] == range[1])
				{
					lines.Add(GetFilterLine("EVENTID", range[0].ToString(), FieldType.Numeric, FieldOperator.Equal));
				}
				else
				{
					// One range is two lines in its own brackets: (EVENTID >= a AND EVENTID <= b).
					FilterLine from = GetFilterLine("EVENTID", range[0].ToString(), FieldType.Numeric, FieldOperator.GreaterThanEqual);
					FilterLine to = GetFilterLine("EVENTID", range[1].ToString(), FieldType.Numeric, FieldOperator.LessThanEqual);
					from.OpenBracketsCount = 1;
					from.LineLinkOperator = LineLinkOperator.And;
					to.ClosedBracketsCount = 1;
					lines.Add(from);
					lines.Add(to);
				}
			}
			AddGroup(filter, lines);
		}

		void AddFilterTypes(Filter filter)
		{
			if (this.eventTypes == null)
			{
				return;
			}
			bool[] isChecked = { this.eventTypes.IsError, this.eventTypes.IsWarning, this.eventTypes.IsInformation, this.eventTypes.IsSuccess, this.eventTypes.IsFailure };
			List<string> values = new List<string>();
			for (int i = 0; i < isChecked.Length; i++)
			{
				if (isChecked[i])
				{
					values.Add((1 << i).ToString());
				}
			}
			// None checked and all checked both accept every type.
			if (values.Count == isChecked.Length)
			{
				return;
			}
			List<FilterLine> lines = new List<FilterLine>();
			foreach (string value in values)
			{
				lines.Add(GetFilterLine("TYPE", value, FieldType.Numeric, FieldOperator.Equal));
			}
			AddGroup(filter, lines);
		}

		void AddFilterExtended(Filter filter)
		{
			if (this.extendedFilters == null || this.extendedFilters.Count == 0)
			{
				return;
			}
			List<FilterLine> lines = new List<FilterLine>();
			foreach (WindowsFilterLine winLine in this.extendedFilters)
			{
				lines.Add(GetExtendedFilterLine(winLine));
			}
			// The user's own links are kept; the group is bracketed and joined to the rest with AND.
			if (lines.Count > 1)
			{
				lines[0].OpenBracketsCount += 1;
				lines[lines.Count - 1].ClosedBracketsCount += 1;
			}
			lines[lines.Count - 1].LineLinkOperator = LineLinkOperator.And;
			foreach (FilterLine line in lines)
			{
				filter.Lines.Add(line);
			}
		}

		/// <summary>
		/// Adds one field's lines: OR between the values (a range keeps its inner AND), brackets
		/// around more than one line, AND after the last.
		/// </summary>
		static void AddGroup(Filter filter, List<FilterLine> lines)
		{
			if (lines.Count == 0)
			{
				return;
			}
			for (int i = 0; i < lines.Count; i++)
			{
				if (lines[i].OpenBracketsCount == 0 || i == lines.Count - 1 || lines[i].ClosedBracketsCount > 0)
				{
					lines[i].LineLinkOperator = LineLinkOperator.Or;
				}
			}
			if (lines.Count > 1)
			{
				lines[0].OpenBracketsCount += 1;
				lines[lines.Count - 1].ClosedBracketsCount += 1;
			}
			lines[lines.Count - 1].LineLinkOperator = LineLinkOperator.And;
			foreach (FilterLine line in lines)
			{
				filter.Lines.Add(line);
			}
		}

		static List<FilterLine> Lines(string fieldName, List<string> values)
		{
			List<FilterLine> lines = new List<FilterLine>();
			foreach (string value in values)
			{
				lines.Add(GetFilterLine(fieldName, value, FieldType.String, FieldOperator.Like));
			}
			return lines;
		}

		static void Tokenize(string text, List<string> list)
		{
			list.Clear();
			foreach (string token in text.Split(",".ToCharArray()))
			{
				if (token.Trim().Length != 0)
				{
					list.Add(token.Trim());
				}
			}
		}

		static FilterLine GetFilterLine(string fieldName, string value, FieldType type, FieldOperator op)
		{
			FilterLine newLine = new FilterLine();
			newLine.SqlFieldName = fieldName;
			newLine.FieldOperator = op;
			newLine.FieldType = type;
			newLine.Value = value;
			newLine.DisplayValue = value;
			newLine.IsExtended = false;
			return newLine;
		}
	}
}
