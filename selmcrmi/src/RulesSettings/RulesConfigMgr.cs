using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using selmcrmi.FiltersSettings;

namespace selmcrmi.RulesSettings
{
	/// <summary>
	/// The fields rule conditions can test, per rule type, from DataFolder\toolcfg_rulescolumns.xml:
	/// &lt;SELMConfiguration&gt;&lt;Configuration&gt;&lt;Columns type="Windows"&gt;&lt;Column id=".."&gt;
	/// &lt;FieldName/&gt;&lt;SqlFieldName/&gt;&lt;FieldType/&gt; (a FieldType name) &lt;Extended/&gt; (int)
	/// &lt;/Column&gt;... (type is a RuleType name).
	/// </summary>
	public static class RulesConfigMgr
	{
		private const string ColumnsFile = "toolcfg_rulescolumns.xml";

		/// <summary>
		/// The file is read again on every call. A missing file gives an empty list. A read error
		/// is logged and returns the columns added before it failed.
		/// </summary>
		public static List<RuleColumnInfo> GetColumnsInfo(RuleType type)
		{
			List<RuleColumnInfo> result = new List<RuleColumnInfo>();
			try
			{
				string file = ConfigMgr.LocalPath(Config.DataFolder + "\\" + ColumnsFile);
				if (!File.Exists(file))
					return result;
				XmlDocument doc = new XmlDocument();
				doc.Load(file);
				foreach (XmlElement columns in doc.SelectNodes("/SELMConfiguration/Configuration/Columns"))
				{
					RuleType t;
					// The type attribute must name a RuleType with matching case. Columns elements
					// with another or an unparsable type are skipped.
					if (!Enum.TryParse(columns.GetAttribute("type"), out t) || t != type)
						continue;
					foreach (XmlElement column in columns.SelectNodes("Column"))
					{
						RuleColumnInfo info = new RuleColumnInfo();
						info.ColumnId = column.GetAttribute("id");
						info.FieldName = Text(column, "FieldName");
						info.SqlFieldName = Text(column, "SqlFieldName");
						FieldType ft;
						// A missing or unknown FieldType becomes String, and a missing or
						// non-numeric Extended becomes 0.
						info.FieldType = Enum.TryParse(Text(column, "FieldType"), out ft) ? ft : FieldType.String;
						int ext;
						info.Extended = int.TryParse(Text(column, "Extended"), out ext) ? ext : 0;
						result.Add(info);
					}
				}
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Cannot read the rule columns: {0}", ex.Message);
			}
			return result;
		}

		private static string Text(XmlElement e, string name)
		{
			// Returns the first child element of that name. A missing one gives "".
			XmlElement c = e[name];
			return c == null ? "" : c.InnerText;
		}
	}
}
