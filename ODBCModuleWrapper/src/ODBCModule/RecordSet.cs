using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;

namespace ODBCModule
{
	/// <summary>
	/// The result of one query: its column layout at once, its rows when first counted or fetched.
	/// An updatable record set inserts row sets into the table its query reads.
	/// </summary>
	internal class RecordSet
	{
		internal readonly List<string> Columns = new List<string>();
		internal readonly List<Type> Types = new List<Type>();
		private readonly DbAccess access;
		private readonly string sql;
		private readonly bool readOnly;
		/// <summary>
		/// Null until first read; after that only Insert adds to it.
		/// </summary>
		private List<object[]> rows;

		internal RecordSet(DbAccess access, string sql, bool readOnly)
		{
			this.access = access;
			this.sql = sql;
			this.readOnly = readOnly;
		}

		private List<object[]> Rows
		{
			get
			{
				// Cached only after the reader finishes, so a failed query leaves rows null and
				// the next call queries again.
				if (rows == null)
				{
					List<object[]> read = new List<object[]>();
					// Held for the whole read; inserts here take the same lock.
					lock (access)
					using (SqlCommand command = access.Command(sql))
					using (SqlDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							object[] values = new object[reader.FieldCount];
							reader.GetValues(values);
							for (int i = 0; i < values.Length; i++)
							{
								// DBNull becomes null, which the Row getters read as 0 or "" and
								// Insert leaves out.
								if (values[i] is DBNull) values[i] = null;
							}
							read.Add(values);
						}
					}
					rows = read;
				}
				return rows;
			}
		}

		public int GetRecordCount()
		{
			try
			{
				return Rows.Count;
			}
			catch (Exception e)
			{
				// A failed read counts as 0, like an empty result.
				LANDETROLog.LogError("Cannot read {0}: {1}", sql, e.Message);
				return 0;
			}
		}

		public RowSet CreateRowSet()
		{
			return new RowSet(this);
		}

		/// <summary>Fills the row set with the rows first..last (inclusive, cut at the end of the data).</summary>
		public bool Fetch(RowSet rowSet, int first, int last)
		{
			try
			{
				List<object[]> all = Rows;
				rowSet.Rows.Clear();
				// With 10 rows, Fetch(-3, 4) gives rows 0..4 and Fetch(8, 20) gives rows 8 and 9.
				for (int i = Math.Max(first, 0); i <= last && i < all.Count; i++)
				{
					Row row = new Row(this);
					Array.Copy(all[i], row.Values, row.Values.Length);
					rowSet.Rows.Add(row);
				}
				return true;
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("Fetch failed {0}: {1}", sql, e.Message);
				return false;
			}
		}

		/// <summary>INSERT of each row's set fields into the table named after FROM in the query.</summary>
		public bool Insert(RowSet rowSet)
		{
			if (readOnly)
			{
				return false;
			}
			// Takes the name after the first FROM, so "SELECT * FROM sql_server_audit" inserts
			// into sql_server_audit.
			Match match = Regex.Match(sql, @"\bFROM\s+([\w\.\[\]]+)", RegexOptions.IgnoreCase);
			if (!match.Success)
			{
				return false;
			}
			try
			{
				foreach (Row row in rowSet.Rows)
				{
					StringBuilder names = new StringBuilder();
					StringBuilder values = new StringBuilder();
					lock (access)
					using (SqlCommand command = access.Command(""))
					{
						for (int i = 0; i < Columns.Count; i++)
						{
							// A null field is left out of the column list, so the table supplies
							// that column's default.
							if (row.Values[i] == null) continue;
							if (names.Length > 0)
							{
								names.Append(", ");
								values.Append(", ");
							}
							names.Append("[" + Columns[i] + "]");
							values.Append("@p" + i);
							command.Parameters.AddWithValue("@p" + i, row.Values[i]);
						}
						command.CommandText = "INSERT INTO " + match.Groups[1].Value + " (" + names + ") VALUES (" + values + ")";
						command.ExecuteNonQuery();
					}
					// Each row joins the cache only after its INSERT succeeded; rows inserted
					// before a failure stay in the table.
					if (rows != null)
					{
						rows.Add((object[])row.Values.Clone());
					}
				}
				return true;
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("Insert failed {0}: {1}", match.Groups[1].Value, e.Message);
				return false;
			}
		}
	}

	internal class RowSet
	{
		internal readonly RecordSet Layout;
		internal readonly List<Row> Rows = new List<Row>();

		internal RowSet(RecordSet layout)
		{
			Layout = layout;
		}

		public Row AddRow()
		{
			Row row = new Row(Layout);
			Rows.Add(row);
			return row;
		}
	}

	internal class Row
	{
		internal readonly RecordSet Layout;
		internal readonly object[] Values;

		internal Row(RecordSet layout)
		{
			Layout = layout;
			Values = new object[layout.Columns.Count];
		}

		/// <summary>-1 when the record set has no such column (names compare without case).</summary>
		public int ColNameToIndex(string name)
		{
			for (int i = 0; i < Layout.Columns.Count; i++)
			{
				if (String.Equals(Layout.Columns[i], name, StringComparison.OrdinalIgnoreCase)) return i;
			}
			return -1;
		}
	}
}
