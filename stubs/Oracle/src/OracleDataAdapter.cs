// Stand-in for System.Data.OracleClient.OracleDataAdapter: Fill adds the rows one by one (each
// Add raises the table's RowChanged, as the collector expects) with Oracle's column types
// (NUMBER -> decimal, DATE -> DateTime, character types -> string). When a RowChanged handler
// closes the connection, the query stops with ORA-03114, as a real server's fetch would.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
	public sealed class OracleDataAdapter : DbDataAdapter
	{
		public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
		{
			SelectCommand = new OracleCommand(selectCommandText, selectConnection);
		}

		protected override int Fill(DataTable[] dataTables, int startRecord, int maxRecords, IDbCommand command, CommandBehavior behavior)
		{
			OracleCommand oracleCommand = (OracleCommand)command;
			OracleConnection connection = oracleCommand.OpenConnection();
			DataTable table = dataTables[0];
			int count = 0;
			connection.Busy++;
			try
			{
				using (SqliteCommand sqlite = new SqliteCommand(Catalog.Translate(oracleCommand.CommandText), connection.Db))
				using (SqliteDataReader reader = sqlite.ExecuteReader())
				{
					int n = reader.FieldCount;
					string[] kinds = new string[n];
					for (int i = 0; i < n; i++)
					{
						kinds[i] = Catalog.Kind(reader.GetDataTypeName(i));
						string name = reader.GetName(i);
						if (!table.Columns.Contains(name))
							table.Columns.Add(name, kinds[i] == "NUMBER" ? typeof(decimal) : kinds[i] == "DATE" ? typeof(DateTime) : typeof(string));
					}
					while (reader.Read())
					{
						object[] values = new object[n];
						for (int i = 0; i < n; i++)
							values[i] = Value(reader.GetValue(i), kinds[i]);
						DataRow row = table.NewRow();
						for (int i = 0; i < n; i++)
							row[reader.GetName(i)] = values[i];
						table.Rows.Add(row);
						count++;
						if (connection.State != ConnectionState.Open)
							throw new OracleStandInException("ORA-03114: not connected to ORACLE");
					}
				}
				table.AcceptChanges();
			}
			finally
			{
				connection.Busy--;
				if (connection.State != ConnectionState.Open)
					connection.Close();
			}
			return count;
		}

		private static object Value(object v, string kind)
		{
			if (v == null || v is DBNull)
				return DBNull.Value;
			if (kind == "NUMBER")
				return Convert.ToDecimal(v, CultureInfo.InvariantCulture);
			if (kind == "DATE")
				return v is DateTime ? v : Catalog.ParseDate(Convert.ToString(v, CultureInfo.InvariantCulture));
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}
	}
}
