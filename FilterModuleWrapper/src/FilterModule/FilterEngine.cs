using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using ODBCModuleWrapper;
using selmcrmi.FiltersSettings;

namespace FilterModuleWrapper
{
	/// <summary>
	/// C# version of the missing native filter: evaluates filter lines against a row the
	/// way DbEngineBase's FilterConverter turns them into SQL. Each line is
	/// [OpenBracketsCount × "("] [NOT] field operator value [ClosedBracketsCount × ")"], joined to
	/// the next line by its LineLinkOperator (And, Or, AndNot, OrNot; None reads as And); NOT binds
	/// tighter than AND, AND tighter than OR. A field whose column the row has but left unset
	/// (NULL) is not known, so its line holds (RuleEvaluation's partial match leaves the fields it does not
	/// know unset); a column the row does not have fails the line. An extended field reads the
	/// "@tag@value~tag~" part of its column. A filter without lines matches every row.
	/// </summary>
	internal class FilterEngine
	{
		private enum Tok { Open, Close, And, Or, Not, Value }

		private List<FilterLine> lines = new List<FilterLine>();
		private List<Tok> tokens;
		private List<bool> values;
		private int pos;
		private int valuePos;

		public void SetLines(List<FilterLine> filterLines)
		{
			lines = new List<FilterLine>(filterLines);
		}

		public bool IsMatch(ODBCRowWr row)
		{
			if (lines.Count == 0)
				return true;
			tokens = new List<Tok>();
			values = new List<bool>();
			for (int i = 0; i < lines.Count; i++)
			{
				FilterLine line = lines[i];
				for (int b = 0; b < line.OpenBracketsCount; b++)
					tokens.Add(Tok.Open);
				tokens.Add(Tok.Value);
				values.Add(EvaluateLine(line, row));
				for (int b = 0; b < line.ClosedBracketsCount; b++)
					tokens.Add(Tok.Close);
				if (i < lines.Count - 1)
				{
					switch (line.LineLinkOperator)
					{
						case LineLinkOperator.Or:
							tokens.Add(Tok.Or);
							break;
						case LineLinkOperator.AndNot:
							tokens.Add(Tok.And);
							tokens.Add(Tok.Not);
							break;
						case LineLinkOperator.OrNot:
							tokens.Add(Tok.Or);
							tokens.Add(Tok.Not);
							break;
						default:
							tokens.Add(Tok.And);
							break;
					}
				}
			}
			// A ")" without its "(" is dropped; a "(" left open closes at the end.
			int depth = 0;
			for (int i = 0; i < tokens.Count; i++)
			{
				if (tokens[i] == Tok.Open)
					depth++;
				else if (tokens[i] == Tok.Close && depth-- == 0)
				{
					depth = 0;
					tokens.RemoveAt(i--);
				}
			}
			pos = 0;
			valuePos = 0;
			return ParseOr();
		}

		#region Expression

		private bool ParseOr()
		{
			bool v = ParseAnd();
			while (pos < tokens.Count && tokens[pos] == Tok.Or)
			{
				pos++;
				bool r = ParseAnd();
				v = v || r;
			}
			return v;
		}

		private bool ParseAnd()
		{
			bool v = ParseFactor();
			while (pos < tokens.Count && tokens[pos] == Tok.And)
			{
				pos++;
				bool r = ParseFactor();
				v = v && r;
			}
			return v;
		}

		private bool ParseFactor()
		{
			if (pos >= tokens.Count)
				return true;
			Tok t = tokens[pos++];
			switch (t)
			{
				case Tok.Not:
					return !ParseFactor();
				case Tok.Open:
					bool v = ParseOr();
					if (pos < tokens.Count && tokens[pos] == Tok.Close)
						pos++;
					return v;
				default:
					return values[valuePos++];
			}
		}

		#endregion

		#region One line

		private static bool EvaluateLine(FilterLine line, ODBCRowWr row)
		{
			int index = row.ColNameToIndex(line.SqlFieldName);
			if (index < 0)
				return false;
			string text = (string)row.GetFieldObject(index, FieldTypeWr.ftString);
			if (text != null && line.IsExtended)
				text = ExtendedValue(text, line.ExtendedFieldName);
			if (text == null)
				return true;
			bool result = Test(line.FieldType, line.FieldOperator, text, line.Value ?? "", row, index);
			return line.NotOperator ? !result : result;
		}

		/// <summary>The value between "@tag@" and "~tag~", "" when the tag is not there.</summary>
		private static string ExtendedValue(string field, string tag)
		{
			string start = "@" + tag + "@";
			string end = "~" + tag + "~";
			int s = field.IndexOf(start, StringComparison.Ordinal);
			if (s < 0)
				return "";
			s += start.Length;
			int e = field.IndexOf(end, s, StringComparison.Ordinal);
			return e < 0 ? field.Substring(s) : field.Substring(s, e - s);
		}

		private static bool Test(FieldType type, FieldOperator op, string text, string value, ODBCRowWr row, int index)
		{
			switch (op)
			{
				case FieldOperator.None:
				case FieldOperator.FOR_ALL_VALUES:
					return true;
				case FieldOperator.Contains:
					return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
				case FieldOperator.Like:
					return Wildcard(value, false).IsMatch(text);
				case FieldOperator.StrictLike:
					return Wildcard(value, true).IsMatch(text);
				case FieldOperator.BeginsWith:
					return Wildcard(value.EndsWith("*") ? value : value + "*", true).IsMatch(text);
				case FieldOperator.Occured:
					return Occurred(FieldDate(row, index, text), value);
				case FieldOperator.ValueInList:
					foreach (string one in value.Split(';'))
					{
						if (Compare(type, text, one.Trim(), row, index) == 0)
							return true;
					}
					return false;
				case FieldOperator.Equal:
					return Compare(type, text, value, row, index) == 0;
				case FieldOperator.GreaterThan:
					return Compare(type, text, value, row, index) > 0;
				case FieldOperator.LessThan:
					return Compare(type, text, value, row, index) < 0;
				case FieldOperator.GreaterThanEqual:
					return Compare(type, text, value, row, index) >= 0;
				case FieldOperator.LessThanEqual:
					return Compare(type, text, value, row, index) <= 0;
				default:
					return false;
			}
		}

		/// <summary>* and % stand for any text, ? and _ for one character; case is ignored.</summary>
		private static Regex Wildcard(string pattern, bool whole)
		{
			string re = Regex.Escape(pattern).Replace("\\*", ".*").Replace("%", ".*").Replace("\\?", ".").Replace("_", ".");
			if (whole)
				re = "^" + re + "$";
			return new Regex(re, RegexOptions.IgnoreCase | RegexOptions.Singleline);
		}

		/// <summary>Field against value by the field type: number, date, time, date and time, else text.</summary>
		private static int Compare(FieldType type, string text, string value, ODBCRowWr row, int index)
		{
			switch (type)
			{
				case FieldType.Numeric:
				case FieldType.FIELD_TYPE_LONG:
					decimal a, b;
					if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out a)
						&& decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out b))
						return a.CompareTo(b);
					break;
				case FieldType.Date:
				case FieldType.Time:
				case FieldType.DateTime:
				case FieldType.FIELD_TYPE_DATETIME_REGISTRY:
				case FieldType.DateTimeBin:
					DateTime? d = FieldDate(row, index, text);
					DateTime v;
					if (d.HasValue && ParseDate(type == FieldType.Time ? "1/1/1980 " + value : value, out v))
					{
						if (type == FieldType.Date)
							return d.Value.Date.CompareTo(v.Date);
						if (type == FieldType.Time)
							return d.Value.TimeOfDay.CompareTo(v.TimeOfDay);
						return d.Value.CompareTo(v);
					}
					break;
			}
			return string.Compare(text.Trim(), value.Trim(), StringComparison.OrdinalIgnoreCase);
		}

		private static DateTime? FieldDate(ODBCRowWr row, int index, string text)
		{
			try
			{
				object o = row.GetFieldObject(index, FieldTypeWr.ftTimeStamp);
				if (o is DateTime)
					return (DateTime)o;
			}
			catch (Exception)
			{
			}
			DateTime d;
			return ParseDate(text, out d) ? d : (DateTime?)null;
		}

		private static bool ParseDate(string s, out DateTime d)
		{
			return DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
				|| DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
		}

		/// <summary>The periods of DbEngineBase's "OCCURED DURING".</summary>
		private static bool Occurred(DateTime? date, string period)
		{
			if (!date.HasValue)
				return false;
			DateTime d = date.Value;
			DateTime today = DateTime.Today;
			DateTime monthStart = new DateTime(today.Year, today.Month, 1);
			switch (period.Trim().ToUpperInvariant())
			{
				case "TODAY":
					return d >= today;
				case "YESTERDAY":
					return d >= today.AddDays(-1) && d < today;
				case "LAST 7 DAYS":
					return d >= DateTime.Now.AddDays(-7);
				case "LAST 30 DAYS":
					return d >= DateTime.Now.AddDays(-30);
				case "THIS MONTH":
					return d >= monthStart;
				case "LAST MONTH":
					return d >= monthStart.AddMonths(-1) && d < monthStart;
				default:
					return false;
			}
		}

		#endregion
	}
}
