using System.Collections;

namespace selmcrmi.DbStructure
{
	/// <summary>One table of the schema.</summary>
	public class TableDefinition
	{
		private string name;
		private ArrayList columns = new ArrayList();
		private Hashtable columnsNameHash = new Hashtable(System.StringComparer.OrdinalIgnoreCase);

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>ColumnDefinition items in schema order.</summary>
		public ArrayList Columns
		{
			get { return columns; }
		}

		/// <summary>The same columns by name (case-insensitive).</summary>
		public Hashtable ColumnsNameHash
		{
			get { return columnsNameHash; }
		}

		public void AddColumn(ColumnDefinition column)
		{
			columns.Add(column);
			columnsNameHash[column.Name] = column;
		}
	}
}
