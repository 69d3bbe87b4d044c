using System.Collections.Generic;
using ODBCModule;

namespace ODBCModuleWrapper
{
	public partial class ODBCRowSetWr
	{
		/// <summary>
		/// Inserts the rows at the given positions into the table of the record set that made this
		/// row set: the logic processor's archiving of the events its rules keep.
		/// </summary>
		public bool InsertRows(List<int> indexes)
		{
			RowSet part = new RowSet(this.RowSet.Layout);
			foreach (int i in indexes)
			{
				part.Rows.Add(this.RowSet.Rows[i]);
			}
			return part.Rows.Count == 0 || this.RowSet.Layout.Insert(part);
		}
	}
}
