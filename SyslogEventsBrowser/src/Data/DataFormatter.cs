// Formatter for events
// Formats the data from DB to a human presentable format
// Also coloring of the events due to the filters and etc should be implemented here
using EventBrowserUtils;
using EventBrowserUtils.Formatting;
using EventBrowserUtils.Settings;
using selmcrmi.FiltersSettings;
using SyslogEventsBrowser.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
namespace SyslogEventsBrowser.Data
{
	/// <summary>
	/// Turns event rows into display text: table cells through FormatData, a detail panel through
	/// FormatDescription, and per-row text colours picked by the first matching filter in
	/// ColorFilters.
	/// </summary>
	public class DataFormatter : DefaultDataFormatter, IDescriptionFormatter, IDataFormatter, IStringField
	{
		/// <summary>
		/// Kept sorted by Filter.Index ascending by the setter, so TextColorMatch checks lower
		/// indexes first.
		/// </summary>
		private List<Filter> colorFilters;

		/// <summary>
		/// Sized to rowsPerPage by the constructor and read by GetTextColor with a row index; this
		/// class never writes its entries.
		/// </summary>
		private Color[] colorsCache;

		private bool hasExtendedGroup;

		private FieldDefaultValues defaultValues;

		public List<Filter> ColorFilters
		{
			get
			{
				if (colorFilters == null)
				{
					colorFilters = new List<Filter>();
				}
				return colorFilters;
			}
			set
			{
				colorFilters = value;
				// Sorting on assignment means the first filter that matches in TextColorMatch is
				// the one with the smallest Index.
				colorFilters.Sort(CompareFilters);
			}
		}

		public Color[] ColorsCache
		{
			get
			{
				return colorsCache;
			}
			set
			{
				colorsCache = value;
			}
		}

		public bool HasExtendedGroup
		{
			get
			{
				return hasExtendedGroup;
			}
			set
			{
				hasExtendedGroup = value;
			}
		}

		public FieldDefaultValues DefaultValues
		{
			get
			{
				return defaultValues;
			}
			set
			{
				defaultValues = value;
			}
		}

		public DataFormatter(int rowsPerPage)
		{
			colorsCache = new Color[rowsPerPage];
		}

		public override string FormatDescription(DataRow row)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string ruleName = "";
			if (string.IsNullOrEmpty(row["RULE_NAME"].ToString()))
			{
				ruleName = Resources.NA;
			}
			else
			{
				ruleName = row["RULE_NAME"].ToString();
			}
			if (!string.IsNullOrEmpty(row["PC_ALERT_LEVEL"].ToString()))
			{
				// The alert text has its braces doubled so the string.Format calls below see only
				// the two {0} placeholders and restore single braces. For example, level "2" and
				// rule "R{1}" give "@{0}@X: R{{1}}~{0}~", which becomes "@yellowcolor@X:
				// R{1}~yellowcolor~".
				string alertLine = "@{0}@" + (FormatData(row, "PC_ALERT_LEVEL") + ": " + ruleName).Replace("{", "{{").Replace("}", "}}") + "~{0}~";
				string level = row["PC_ALERT_LEVEL"].ToString();
				if (level != null)
				{
					switch (level)
					{
					case "0":
						alertLine = string.Format(alertLine, "whitecolor");
						break;
					case "1":
						alertLine = string.Format(alertLine, "greencolor");
						break;
					case "2":
						alertLine = string.Format(alertLine, "yellowcolor");
						break;
					case "3":
						alertLine = string.Format(alertLine, "orangecolor");
						break;
					case "4":
						alertLine = string.Format(alertLine, "redcolor");
						break;
					case "5":
						alertLine = string.Format(alertLine, "greycolor");
						break;
					default:
						// Any level other than "0" to "5" keeps a literal {0} inside both markers
						// instead of a colour name.
						alertLine = string.Format(alertLine, "{0}");
						break;
					}
				}
				// alertLine is passed as an argument, so braces left in it are not parsed again.
				stringBuilder.AppendFormat("{0}", alertLine);
			}
			stringBuilder.AppendFormat("{0} {1}\n\n", Resources.RawMessage, FormatData(row, "RAW_MESSAGE"));
			stringBuilder.AppendFormat("{0}\n\t", Resources.MessageOriginDetails);
			stringBuilder.AppendFormat("{0} {1}\n\t", Resources.Message, FormatData(row, "MESSAGE"));
			stringBuilder.AppendFormat("{0} {1}\n\t", Resources.Date, FormatData(row, "DATE"));
			stringBuilder.AppendFormat("{0} {1}\n\t", Resources.Time, FormatData(row, "TIME"));
			stringBuilder.AppendFormat("{0} {1}\n\t", Resources.SourceComputer, FormatData(row, "SOURCE_COMPUTER"));
			stringBuilder.AppendFormat("{0} {1}\n\t", Resources.SourcePid, FormatData(row, "SOURCE_PID"));
			stringBuilder.AppendFormat("{0} {1}\n\t", Resources.SourceProcess, FormatData(row, "SOURCE_PROCESS"));
			stringBuilder.AppendFormat("{0} {1}\n\t", Resources.Facility, FormatData(row, "FACILITY"));
			stringBuilder.AppendFormat("{0} {1}\n\t", Resources.Severity, FormatData(row, "SEVERITY"));
			stringBuilder.AppendFormat("{0} {1}\n\t", Resources.InternalEventId, FormatData(row, "ESM_ID"));
			stringBuilder.AppendFormat("{0} {1}\n", Resources.InWorkHours, FormatData(row, "IN_WORK_HOURS"));
			// The check runs on the whole assembled text, so "???" inside any field value also
			// adds the warning marker.
			if (stringBuilder.ToString().Contains("???"))
			{
				stringBuilder.Append("\n@showwarningunicode@");
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Any exception in a branch, such as DATE or TIME holding DBNull (failed cast) or
		/// defaultValues being null, is swallowed, and the value comes from base.FormatData
		/// instead. Columns not named here, and a null columnId, also go to the base formatter.
		/// </summary>
		public override string FormatData(DataRow row, string columnId)
		{
			string displayValue;
			try
			{
				string columnName;
				if ((columnName = columnId) != null)
				{
					if (!(columnName == "PC_ALERT_LEVEL"))
					{
						if (!(columnName == "SEVERITY"))
						{
							if (!(columnName == "FACILITY"))
							{
								if (!(columnName == "DATE"))
								{
									if (!(columnName == "TIME"))
									{
										if (columnName == "IN_WORK_HOURS")
										{
											// The alert level, severity, facility and work-hours
											// columns turn their raw values into display text
											// through defaultValues.
											displayValue = defaultValues.GetDisplayValue(columnId, row["IN_WORK_HOURS"].ToString());
											return displayValue;
										}
									}
									else
									{
										// The long time form follows the current culture, as does
										// the short date form below.
										displayValue = ((DateTime)row["TIME"]).ToLongTimeString();
										return displayValue;
									}
								}
								else
								{
									DateTime dateTime = (DateTime)row["DATE"];
									displayValue = dateTime.ToShortDateString();
									return displayValue;
								}
							}
							else
							{
								displayValue = defaultValues.GetDisplayValue(columnId, row["FACILITY"].ToString());
								return displayValue;
							}
						}
						else
						{
							displayValue = defaultValues.GetDisplayValue(columnId, row["SEVERITY"].ToString());
							return displayValue;
						}
					}
					else
					{
						displayValue = defaultValues.GetDisplayValue(columnId, row["PC_ALERT_LEVEL"].ToString());
						return displayValue;
					}
				}
			}
			catch
			{
			}
			return base.FormatData(row, columnId);
		}

		public override string FormatData(DataRow row, ColumnHeaderItem column)
		{
			return FormatData(row, column.Id);
		}

		public override int GetImage(DataRow row)
		{
			return base.GetImage(row);
		}

		/// <summary>
		/// idx must lie within 0 to rowsPerPage - 1, or the array access throws
		/// IndexOutOfRangeException.
		/// </summary>
		public override Color GetTextColor(int idx)
		{
			return colorsCache[idx];
		}

		/// <summary>
		/// Returns the colour of the first filter in Index order whose lines match the row, or the
		/// system window text colour if none matches or the list is empty.
		/// </summary>
		public Color TextColorMatch(DataRow row)
		{
			for (int i = 0; i < ColorFilters.Count; i++)
			{
				if (IsMatchingFilter(ColorFilters[i], row))
				{
					return Color.FromArgb(ColorFilters[i].Color);
				}
			}
			return SystemColors.WindowText;
		}

		/// <summary>
		/// The lines are OR-ed: the loop stops at the first line that matches. A filter with no
		/// lines returns false, as does any exception, such as a missing column.
		/// </summary>
		private bool IsMatchingFilter(Filter filter, DataRow row)
		{
			bool result;
			try
			{
				bool lineMatches = false;
				for (int i = 0; i < filter.Lines.Count; i++)
				{
					FilterLine filterLine = filter.Lines.Lines[i];
					object obj = row[filterLine.SqlFieldName];
					switch (filterLine.FieldType)
					{
					case FieldType.INTEGER:
						lineMatches = IsNumericMatch(obj, filterLine.Value, filterLine.FieldOperator, filterLine.NotOperator);
						break;
					case FieldType.TEXT:
						lineMatches = IsStringMatch(obj, filterLine.Value, filterLine.FieldOperator, filterLine.NotOperator);
						break;
					case FieldType.DATE:
						lineMatches = IsDateMatch(obj, filterLine.Value, filterLine.FieldOperator, filterLine.NotOperator);
						break;
					case FieldType.TIME:
						lineMatches = IsTimeMatch(obj, filterLine.Value, filterLine.FieldOperator, filterLine.NotOperator);
						break;
					case FieldType.DATETIME:
						lineMatches = IsDateTimeMatch(obj, filterLine.Value, filterLine.FieldOperator, filterLine.NotOperator);
						break;
					}
					// A field type outside the five handled leaves lineMatches false, so such a line
					// never matches.
					if (lineMatches)
					{
						break;
					}
				}
				result = lineMatches;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Orders filters by ascending Index; List.Sort is not stable, so filters sharing an Index
		/// may come out in any order.
		/// </summary>
		private int CompareFilters(Filter x, Filter y)
		{
			int result;
			if (x.Index == y.Index)
			{
				result = 0;
			}
			else if (x.Index < y.Index)
			{
				result = -1;
			}
			else
			{
				result = 1;
			}
			return result;
		}

		/// <summary>
		/// Only SOURCE_PID, DATE and TIME count as non-string fields; every other name, null
		/// included, returns true.
		/// </summary>
		public bool IsStringField(string fieldName)
		{
			string text;
			if ((text = fieldName) != null)
			{
				if (text == "SOURCE_PID")
				{
					return false;
				}
				if (text == "DATE")
				{
					return false;
				}
				if (text == "TIME")
				{
					return false;
				}
			}
			return true;
		}
	}
}
