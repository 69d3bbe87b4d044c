// Stand-in for System.Data.OracleClient.OracleConnection (Oracle's client library and server are
// not on these machines). The connection string's Data Source is either a file path or a TNS
// descriptor "(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=h)(PORT=p)))(CONNECT_DATA=
// (SERVICE_NAME=s)|(SID=s)))": the host must be this machine, and the service name or SID is the
// path of the SQLite file that holds the database (made, with its data dictionary, on first
// connect; the connecting user becomes its first user). "User Id=/" is the OS-authenticated
// sign-in; otherwise the password is checked against DBA_USERS.
using System.Data.Common;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
	public sealed class OracleConnection : DbConnection
	{
		private string connectionString;
		private ConnectionState state = ConnectionState.Closed;
		internal SqliteConnection Db;
		internal string UserName;
		// Fill in progress: Close (called from a RowChanged handler) leaves the file to the Fill.
		internal int Busy;

		public OracleConnection(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}

		public override ConnectionState State
		{
			get { return state; }
		}

		public override void Open()
		{
			string dataSource = Part("Data Source");
			string user = Part("User Id");
			string password = Part("Password");
			if (string.IsNullOrEmpty(dataSource))
				throw new OracleStandInException("ORA-12560: TNS:protocol adapter error");
			string file = dataSource;
			if (dataSource.StartsWith("("))
			{
				string host = Tns(dataSource, "HOST");
				if (!IsThisMachine(host))
					throw new OracleStandInException("ORA-12545: Connect failed because target host or object does not exist");
				file = Tns(dataSource, "SERVICE_NAME") ?? Tns(dataSource, "SID");
				if (string.IsNullOrEmpty(file))
					throw new OracleStandInException("ORA-12514: TNS:listener does not currently know of service requested in connect descriptor");
			}
			Db = Catalog.Open(file, user, password);
			UserName = (user == null || user == "/") ? "OPS$" + Environment.UserName.ToUpperInvariant() : user.ToUpperInvariant();
			if (user != "/" && !Catalog.CheckLogin(Db, UserName, password))
			{
				Db.Close();
				Db = null;
				throw new OracleStandInException("ORA-01017: invalid username/password; logon denied");
			}
			state = ConnectionState.Open;
		}

		public override void Close()
		{
			state = ConnectionState.Closed;
			if (Db != null && Busy == 0)
			{
				Db.Close();
				Db = null;
			}
		}

		private string Part(string key)
		{
			Match m = Regex.Match(connectionString ?? "", "(?:^|;)\\s*" + key + "\\s*=\\s*((?:\\([^;]*\\))|[^;]*)", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value.Trim() : null;
		}

		private static string Tns(string descriptor, string key)
		{
			Match m = Regex.Match(descriptor, "\\(\\s*" + key + "\\s*=\\s*([^)]*)\\)", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value.Trim() : null;
		}

		private static bool IsThisMachine(string host)
		{
			if (string.IsNullOrEmpty(host) || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
				return true;
			IPAddress address;
			if (!IPAddress.TryParse(host, out address))
				return false;
			if (IPAddress.IsLoopback(address))
				return true;
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
				foreach (UnicastIPAddressInformation a in nic.GetIPProperties().UnicastAddresses)
					if (a.Address.Equals(address))
						return true;
			return false;
		}

		// Members DbConnection requires; the product does not call them.
		public override string Database { get { return ""; } }
		public override string DataSource { get { return Part("Data Source"); } }
		public override string ServerVersion { get { return Catalog.Version; } }
		public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
		protected override DbCommand CreateDbCommand() { return new OracleCommand("", this); }
	}

	/// <summary>Errors carry Oracle's "ORA-nnnnn: text" messages.</summary>
	internal class OracleStandInException : InvalidOperationException
	{
		public OracleStandInException(string message) : base(message) { }
	}
}
