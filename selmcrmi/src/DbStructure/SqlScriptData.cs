namespace selmcrmi.DbStructure
{
	/// <summary>One named SQL script (Data/SqlScripts.xml).</summary>
	public class SqlScriptData
	{
		public string Name { get; set; }
		public string Sql { get; set; }
	}
}
