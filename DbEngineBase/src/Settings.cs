/*
 * Exposes the main and backup database connection details held by DbConnsMgr as static read-only
 * properties and builds SQL Server ODBC connection strings from them. Each property reads the
 * current connection object on every access, so nothing is cached here. CreateODBCConnectionString
 * chooses SQL Server login or Windows integrated authentication depending on whether the main
 * connection's user name is empty.
 */
namespace DbEngineBase
{
	public sealed class Settings
	{
		// do not allow creating instances
		private Settings()
		{
		}

		private const string passPhrase			= "PASS_PHRASE_PLACEHOLDER";	// can be any string
		private const string saltValue			= "SALT_VALUE_PLACEHOLDER"; // can be any string
		private const string hashAlgorithm		= "SHA1";               // can be "MD5";
		private const int passwordIterations	= 5;              // can be any number

		// Newly initialized vector
		private const string initVector			= "0123456789012345";

		private const int    keySize			= 256;

		#region Public interface
		/// <summary>
		/// Only the database name comes from the backup connection; its server and credentials are
		/// never read in this class.
		/// </summary>
		public static string BackupDatabaseName
		{
			get
			{
				return selmcrmi.DbConnections.DbConnsMgr.BackupDatabaseConnection.DbName;
			}

		}
		public static string DbName
		{
			get
			{
				return selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection.DbName;
			}
		}

		public static string User
		{
			get
			{
				return selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection.UserName;
			}
		}

		public static string Pass
		{
			get
			{
				return selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection.Password;
			}
		}

		public static string Server
		{
			get
			{
				return selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection.Server;
			}
		}

		#endregion
        #region ODBC
        /// <summary>
        /// Doubled braces escape a literal {SQL Server} for string.Format; the slots take server,
        /// database, user and password in that order.
        /// </summary>
        private const string ODBC_SQL_SERVER_CONNECTION_STRING_SERVER_AUTH   = "Driver={{SQL Server}};Server={0};Database={1};Uid={2};Pwd={3}";
        private const string ODBC_SQL_SERVER_CONNECTION_STRING_WINDOWS_AUTH  = "Driver={{SQL Server}};Server={0};Database={1};Integrated Security=SSPI;";

        public static string CreateODBCConnectionString(string databaseName)
        {
            string connString;
            // A non-empty main user name selects SQL Server login; an empty one selects Windows
            // authentication and leaves user and password out. The main server and credentials are
            // used even when databaseName names the backup database.
            if (User.Length > 0)
			{
                connString = string.Format(ODBC_SQL_SERVER_CONNECTION_STRING_SERVER_AUTH
					, Server, 
					databaseName, 
					User, 
					Pass
					);
			}
			else
			{
                connString = string.Format(ODBC_SQL_SERVER_CONNECTION_STRING_WINDOWS_AUTH
					, Server, 
					databaseName
					);
			}
            return connString;
        }

        public static string ODBCConnectionString
        {
            get 
            {
                return CreateODBCConnectionString(DbName);
            }
        }

        /// <summary>
        /// Same server and credentials as ODBCConnectionString; only the database name differs.
        /// </summary>
        public static string ODBCBackupConnectionString
        {
            get 
            {
                return CreateODBCConnectionString(BackupDatabaseName);
            }
        }

        #endregion
    }
}
