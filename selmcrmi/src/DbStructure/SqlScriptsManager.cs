using System.Collections.Generic;
using System.Xml;

namespace selmcrmi.DbStructure
{
	/// <summary>
	/// The SQL scripts of the event database (Data/SqlScripts.xml, embedded): the paging procedures,
	/// the ALL_WINDOWS_EVENTS view and their drop scripts, and scripts named after a table.
	/// </summary>
	public class SqlScriptsManager
	{
		public List<SqlScriptData> LoadSqlScripts()
		{
			List<SqlScriptData> scripts = new List<SqlScriptData>();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(SchemaLoader.ReadResource("SqlScripts.xml"));
			foreach (XmlElement e in doc.DocumentElement.SelectNodes("Script"))
			{
				SqlScriptData script = new SqlScriptData();
				script.Name = e.GetAttribute("name");
				script.Sql = e.InnerText;
				scripts.Add(script);
			}
			return scripts;
		}
	}
}
