using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace selmcrmi.DbStructure
{
	/// <summary>
	/// Reads the schema XML (&lt;Database&gt;&lt;Table name&gt;&lt;Column name type [length primaryKey
	/// autoIncrement seed step nullable index]/&gt;...) into TableDefinition items.
	/// </summary>
	public class SchemaParser
	{
		private ArrayList tables = new ArrayList();

		public ArrayList Tables
		{
			get { return tables; }
		}

		public void Parse(string schema)
		{
			// Clearing first makes a second Parse replace the list rather than add to it. If the
			// XML fails to load, the list is left empty.
			tables.Clear();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(schema);
			foreach (XmlElement t in doc.DocumentElement.SelectNodes("Table"))
			{
				TableDefinition table = new TableDefinition();
				table.Name = t.GetAttribute("name");
				foreach (XmlElement c in t.SelectNodes("Column"))
				{
					ColumnDefinition column = new ColumnDefinition();
					column.Name = c.GetAttribute("name");
					column.SchemaTypeName = c.GetAttribute("type");
					// HasLength separates an explicit length from none, since Length is 0 both
					// when the attribute is absent and when it is not a number.
					column.HasLength = c.HasAttribute("length");
					column.Length = ToInt(c.GetAttribute("length"), 0);
					column.IsPrimaryKey = c.GetAttribute("primaryKey") == "true";
					column.AutoIncrement = c.GetAttribute("autoIncrement") == "true";
					// Seed and step default to 1 when missing or not an integer.
					column.AutoIncrementSeed = ToInt(c.GetAttribute("seed"), 1);
					column.AutoIncrementStep = ToInt(c.GetAttribute("step"), 1);
					// Columns are nullable unless the attribute is exactly "false". The other
					// flags need exactly "true", and case matters.
					column.SupportsNullValues = c.GetAttribute("nullable") != "false";
					column.Index = c.GetAttribute("index") == "true";
					table.AddColumn(column);
				}
				tables.Add(table);
			}
		}

		private static int ToInt(string s, int defaultValue)
		{
			int i;
			return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}
	}
}
