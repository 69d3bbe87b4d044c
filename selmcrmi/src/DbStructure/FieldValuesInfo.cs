using System;
using System.Xml;

namespace selmcrmi.DbStructure
{
	/// <summary>
	/// Display texts of coded Windows event fields (type, pc_alert_level ...), from the data file
	/// toolcfg_defaultValues.xml (EventsDefaultValues/EventLogType[@logType="WindowsEvents"]/
	/// Column[@id]/ColumnData {Value, DisplayValue}).
	/// </summary>
	public static class FieldValuesInfo
	{
		private static XmlDocument doc;

		/// <summary>The display text of a field's value; the value itself when none is known.</summary>
		public static string GetDisplayValue(string field, string value)
		{
			try
			{
				if (doc == null)
				{
					XmlDocument d = new XmlDocument();
					d.Load(ConfigMgr.LocalPath(Config.DataFolder + "\\toolcfg_defaultValues.xml"));
					doc = d;
				}
				foreach (XmlElement column in doc.SelectNodes("EventsDefaultValues/EventLogType[@logType='WindowsEvents']/Column"))
				{
					if (!string.Equals(column.GetAttribute("id"), field, StringComparison.OrdinalIgnoreCase))
						continue;
					foreach (XmlElement data in column.SelectNodes("ColumnData"))
					{
						XmlNode v = data.SelectSingleNode("Value");
						XmlNode dv = data.SelectSingleNode("DisplayValue");
						if (v != null && dv != null && v.InnerText == value)
							return dv.InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				LANDETROLog.LogWarning("No display value for {0}={1}: {2}", field, value, ex.Message);
			}
			return value;
		}
	}
}
