using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using selmcrmi.DbConnections;

namespace ODBCModule
{
	/// <summary>
	/// C# version of the missing native ODBC module's database access object: one
	/// SqlClient connection to DbConnsMgr.MainDatabaseConnection. Callers share one object between
	/// threads (OracleCollector's scans), so each use of the connection holds the object's lock.
	/// </summary>
	internal class DbAccess
	{
		private SqlConnection connection;

		internal static unsafe IDBAccess* Create()
		{
			return NativeHandles.Alloc<IDBAccess>(new DbAccess());
		}

		internal static unsafe void Release(IDBAccess* p)
		{
			DbAccess access = (DbAccess)NativeHandles.Get(p);
			if (access != null)
			{
				access.Disconnect();
			}
			NativeHandles.Free(p);
		}

		/// <summary>Rows are written at once, so there is no preserved data to flush.</summary>
		internal static void StopDataPreserve()
		{
		}

		internal static string ConnectionString()
		{
			DbConnInfo info = DbConnsMgr.MainDatabaseConnection;
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
			builder.DataSource = info.Server;
			builder.InitialCatalog = info.DbName;
			if (info.UseWinAuth && String.IsNullOrEmpty(info.UserName))
			{
				builder.IntegratedSecurity = true;
			}
			else
			{
				builder.UserID = info.UserName;
				builder.Password = info.Password;
			}
			builder.Pooling = false;
			return builder.ConnectionString;
		}

		public bool Connect()
		{
			lock (this)
			{
				try
				{
					Disconnect();
					connection = new SqlConnection(ConnectionString());
					connection.Open();
					return true;
				}
				catch (Exception e)
				{
					LANDETROLog.LogError("Cannot connect to the main database: {0}", e.Message);
					connection = null;
					return false;
				}
			}
		}

		public bool IsConnected()
		{
			return connection != null && connection.State == ConnectionState.Open;
		}

		public void Disconnect()
		{
			lock (this)
			{
				if (connection != null)
				{
					connection.Close();
					connection = null;
				}
			}
		}

		internal SqlCommand Command(string sql)
		{
			if (!IsConnected())
			{
				Connect();
			}
			SqlCommand command = new SqlCommand(sql, connection);
			command.CommandTimeout = 0;
			return command;
		}

		public bool ExecuteQuery(string sql)
		{
			try
			{
				lock (this)
				using (SqlCommand command = Command(sql))
				{
					command.ExecuteNonQuery();
				}
				return true;
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("Query failed {0}: {1}", sql, e.Message);
				return false;
			}
		}

		/// <summary>First column of the first row as a number; a NULL answer is 0, a failure -1.</summary>
		public long ExecuteScalarQuery(string sql)
		{
			try
			{
				lock (this)
				using (SqlCommand command = Command(sql))
				{
					object result = command.ExecuteScalar();
					if (result == null || result is DBNull)
					{
						return 0;
					}
					return Convert.ToInt64(result);
				}
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("Scalar query failed {0}: {1}", sql, e.Message);
				return -1;
			}
		}

		/// <summary>Null when the query fails.</summary>
		public RecordSet CreateRecordSet(string sql, bool readOnly)
		{
			try
			{
				RecordSet recordSet = new RecordSet(this, sql, readOnly);
				lock (this)
				using (SqlCommand command = Command(sql))
				using (SqlDataReader reader = command.ExecuteReader())
				{
					for (int i = 0; i < reader.FieldCount; i++)
					{
						recordSet.Columns.Add(reader.GetName(i));
						recordSet.Types.Add(reader.GetFieldType(i));
					}
				}
				return recordSet;
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("Cannot create record set {0}: {1}", sql, e.Message);
				return null;
			}
		}
	}
}
