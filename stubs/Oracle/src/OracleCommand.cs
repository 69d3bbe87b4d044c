// Stand-in for System.Data.OracleClient.OracleCommand: runs the product's Oracle SQL on the SQLite
// file of its connection (see Catalog: AUDIT/NOAUDIT, dictionary names, TO_DATE).
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
	public sealed class OracleCommand : DbCommand
	{
		private string commandText;
		private OracleConnection connection;

		public OracleCommand(string commandText, OracleConnection connection)
		{
			this.commandText = commandText;
			this.connection = connection;
		}

		public override string CommandText
		{
			get { return commandText; }
			set { commandText = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (OracleConnection)value; }
		}

		public override int ExecuteNonQuery()
		{
			OracleConnection c = OpenConnection();
			if (Catalog.IsAuditStatement(commandText))
			{
				Catalog.ExecuteAudit(c.Db, commandText, c.UserName);
				return 0;
			}
			using (SqliteCommand command = new SqliteCommand(Catalog.Translate(commandText), c.Db))
				return command.ExecuteNonQuery();
		}

		/// <summary>The open connection, else Oracle's "not connected" error.</summary>
		internal OracleConnection OpenConnection()
		{
			if (connection == null || connection.State != ConnectionState.Open)
				throw new OracleStandInException("ORA-03114: not connected to ORACLE");
			return connection;
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			OracleConnection c = OpenConnection();
			return new SqliteCommand(Catalog.Translate(commandText), c.Db).ExecuteReader(behavior);
		}

		// Members DbCommand requires; the product does not call them.
		public override object ExecuteScalar() { throw new NotSupportedException(); }
		public override int CommandTimeout { get; set; }
		/// <summary>
		/// The value set is ignored and Text always comes back; the real OracleCommand keeps the
		/// CommandType it is given.
		/// </summary>
		public override CommandType CommandType { get { return CommandType.Text; } set { } }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		protected override DbParameterCollection DbParameterCollection { get { throw new NotSupportedException(); } }
		protected override DbTransaction DbTransaction { get; set; }
		public override void Cancel() { }
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() { throw new NotSupportedException(); }
	}
}
