using System.IO;

namespace selmcrmi.DbStructure
{
	/// <summary>
	/// The XML table schema of the event database (Data/LogDatabaseSchema.xml, embedded in this
	/// assembly).
	/// </summary>
	public static class SchemaLoader
	{
		private static string logDatabaseSchema;

		public static string LogDatabaseSchema
		{
			get
			{
				if (logDatabaseSchema == null)
					logDatabaseSchema = ReadResource("LogDatabaseSchema.xml");
				return logDatabaseSchema;
			}
		}

		/// <summary>The text of an embedded data file of this folder.</summary>
		internal static string ReadResource(string name)
		{
			using (Stream s = typeof(SchemaLoader).Assembly.GetManifestResourceStream("selmcrmi.DbStructure.Data." + name))
			using (StreamReader r = new StreamReader(s))
				return r.ReadToEnd();
		}
	}
}
