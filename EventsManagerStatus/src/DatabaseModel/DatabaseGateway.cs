/*
 * Runs SQL Server queries for the status program. A connection string is built once from settings
 * run through StockEx.GetData and is shared in a static field, and the server and database names
 * are kept beside it. Each instance owns one SqlConnection and SqlCommand. Callers set
 * CountCmdText and CmdText, then call GetItemCount and GetData. The two clear methods delete rows
 * inside a transaction. GetNewConnectionString rebuilds the shared string, and SetConnectionString
 * or RefreshConnection then has to be called for an existing instance to use it.
 */
using System;
using System.Data.SqlClient;
using selmcrmi;
using GarreNo;

namespace EventsManagerStatus.DatabaseModel
{
    class DatabaseGateway
    {
        #region Class Fields
        /// <summary>
        /// These static names are filled as a side effect of GetDatabaseConnectionString. They stay
        /// null until the first instance is constructed or GetNewConnectionString runs.
        /// </summary>
        static string serverName;
        static string databaseName;
        static string bkpDatabaseName;
        /// <summary>
        /// This is set true at the start of each build and false only when the trimmed server or
        /// database name is empty.
        /// </summary>
        static bool isDatabaseConfigured;

        // Connection string shared by all gateway instances
        static string sqlConnectionString;

        // Connection object
        SqlConnection sqlConnection;

        // Command object
        SqlCommand sqlCommand;

        // Current query
        string cmdText;

        // Count command text for current query
        string countCmdText;

        // Current item count - number of rows to select from database
        int itemCount;

        #endregion

        #region Constructors

        /// <summary>
        /// The first instance builds the shared string. Later instances reuse it, and a build that
        /// returned "" is retried by the next constructor because of the IsNullOrEmpty check. The
        /// connection is created here but not opened.
        /// </summary>
        public DatabaseGateway()
        {
            if (string.IsNullOrEmpty(sqlConnectionString))
            {
                sqlConnectionString = GetDatabaseConnectionString();
            }
            sqlConnection = new SqlConnection(sqlConnectionString);
            sqlCommand = new SqlCommand(string.Empty, sqlConnection);
        }

        #endregion

        #region Passwords Decryption Support

        /// <summary>
        /// These six values are passed, in this order, to every StockEx.GetData call in
        /// GetDatabaseConnectionString, so all five settings go through the same parameters.
        /// </summary>
        private static string passPhrase = "PASS_PHRASE_PLACEHOLDER";
        private static string saltValue = "SALT_VALUE_PLACEHOLDER";
        private static string hashAlgorithm = "SHA1";
        private static int passwordIterations = 5;
        private static string initVector = "0123456789012345";
        private static int keySize = 256;

        #endregion

        #region Properties

        public static string ServerName
        {
            get { return serverName; }
        }

        public static string DatabaseName
        {
            get { return databaseName; }
        }

        public static string BkpDatabaseName
        {
            get { return bkpDatabaseName; }
        }

        public static bool IsDatabaseConfigured
        {
            get { return isDatabaseConfigured; }
        }

        public string CmdText
        {
            get
            {
                return cmdText;
            }
            set
            {
                cmdText = value;
            }
        }

        public string CountCmdText
        {
            get
            {
                return countCmdText;
            }
            set
            {
                countCmdText = value;
            }
        }

        /// <summary>
        /// This is the raw count from the last GetItemCount, not capped by RecordsToShow.
        /// </summary>
        public int ItemCount
        {
            get
            {
                return itemCount;
            }
        }

        /// <summary>
        /// This is the cap on the value GetItemCount returns.
        /// </summary>
        private int recordsToShow = 3000;
        public int RecordsToShow
        {
            get
            {
                return recordsToShow;
            }
            set
            {
                recordsToShow = value;
            }
        }

        #endregion


        // Get item count
        public int GetItemCount()
        {
            try
            {
                sqlCommand.CommandText = countCmdText;
                // The count query must return an int. Any other scalar type makes the cast throw,
                // and the catch then leaves itemCount at its previous value, which is 0 on a new
                // instance.
                itemCount = (int)sqlCommand.ExecuteScalar();
                sqlCommand.Connection.Close();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.debugging, "Exception: {0}", ex.Message);
            }
            // Example: a count of 4500 returns 3000 and a count of 120 returns 120, while
            // ItemCount keeps 4500 or 120.
            return itemCount >= recordsToShow ? recordsToShow : itemCount;
        }

        // Get data
        public SqlDataReader GetData()
        {
            // Open connection only if it is not already opened
            if (sqlConnection.State == System.Data.ConnectionState.Closed)
            {
                // The reader is opened with CloseConnection, so closing it also closes
                // sqlConnection, and the next GetData opens it again here. The caller must close
                // the returned reader.
                sqlConnection.Open();
            }

            sqlCommand.CommandText = cmdText;
            LANDETROLog.LogInfo("Executing query {0}", cmdText);
            return sqlCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
        }

         public bool OpenConnection()
         {
              try
              {
                  // close the connection, if it is already open
                  if (sqlConnection.State != System.Data.ConnectionState.Closed)
                  {
                      sqlConnection.Close();
                  }
                  // open the new db
                  sqlConnection.Open();
                  return true;
              }
              catch (Exception ex)
              {
                  LANDETROLog.LogEntry(LANDETROLogType.debugging, "Exception: {0}", ex.Message);
                  return false;
              }
         }

         public bool CloseConnection()
         {
             try
             {
                 if (sqlConnection.State != System.Data.ConnectionState.Closed)
                 {
                     sqlConnection.Close();
                 }
                 return true;
             }
             catch (Exception ex)
             {
                 LANDETROLog.LogEntry(LANDETROLogType.debugging, "Exception: {0}", ex.Message);
                 return false;
             }
         }

         public void SetConnectionString()
        {
            // ADO.NET refuses to change ConnectionString on an open connection, so the connection
            // is closed first.
            if (sqlConnection.State != System.Data.ConnectionState.Closed)
            {
                sqlConnection.Close();
            }

            sqlConnection.ConnectionString = sqlConnectionString;
        }

        /// <summary>
        /// Reads five settings, runs each through StockEx.GetData, and formats one of the two
        /// connection string templates below. If anything throws, it returns "", and the static
        /// names may keep whatever values were assigned before the failure.
        /// </summary>
        private static string GetDatabaseConnectionString()
        {
            DatabaseSettings dbSettings = new DatabaseSettings();
            serverName = string.Empty;
            databaseName = String.Empty;
            string username = String.Empty;
            String password;

            isDatabaseConfigured = true;

            try
            {
                serverName = dbSettings.GetProperty("ServerName");
                username = dbSettings.GetProperty("Username");
                databaseName = dbSettings.GetProperty("DatabaseName");
                bkpDatabaseName = dbSettings.GetProperty("BackupDatabaseName");
                password = dbSettings.GetProperty("Password");

                serverName = StockEx.GetData(serverName, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
                username = StockEx.GetData(username, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
                databaseName = StockEx.GetData(databaseName, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
                bkpDatabaseName = StockEx.GetData(bkpDatabaseName, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
                password = StockEx.GetData(password, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);

                // check configuration
                if ((serverName.Trim().Length == 0) ||
                    (databaseName.Trim().Length == 0))
                {
                     isDatabaseConfigured = false;
                }

                // An empty username selects the integrated-security template. Any other value
                // selects the template with user ID and password.
                if (username.Length == 0) // Windows authentication
                {
                    return string.Format(sqlConnectionStringConst, serverName, databaseName);
                }
                else // SQL Server authentication
                {
                    return string.Format(sqlConnectionStringPassConst, serverName, databaseName, username, password);
                }
            }
            catch
            {
            }

            return "";
        }

         #region Other functions

         /// <summary>
         /// A null or empty machine deletes every row of LOG_STATS and LOG_STATS_RT. Otherwise only
         /// that machine's rows are deleted from both. The open and BeginTransaction run outside
         /// the try, so errors there reach the caller instead of returning false.
         /// </summary>
         public bool ClearStatistics(string machine)
         {
             bool ret = true;

             if (sqlConnection.State == System.Data.ConnectionState.Closed)
             {
                 sqlConnection.Open();
             }

             SqlTransaction transaction = sqlConnection.BeginTransaction();
             SqlCommand cmd = new SqlCommand(string.Empty, sqlConnection, transaction);

             try
             {
                 if (!string.IsNullOrEmpty(machine))
                 {
                     // The parameter stays on cmd and is reused by the second DELETE.
                     cmd.Parameters.AddWithValue("@machine", machine);
                 }

                 cmd.CommandText = "DELETE FROM LOG_STATS";

                 if (!string.IsNullOrEmpty(machine))
                 {
                     cmd.CommandText += " WHERE MACHINE = @machine";
                 }

                 LANDETROLog.LogInfo("Executing query {0}", cmd.CommandText);
                 cmd.ExecuteNonQuery();

                 cmd.CommandText = "DELETE FROM LOG_STATS_RT";
                 if (!string.IsNullOrEmpty(machine))
                 {
                     cmd.CommandText += " WHERE MACHINE = @machine";
                 }

                 LANDETROLog.LogInfo("Executing query {0}", cmd.CommandText);
                 cmd.ExecuteNonQuery();

                 // Both deletes commit together. A failure in either rolls back both and returns
                 // false.
                 transaction.Commit();
             }
             catch
             {
                 transaction.Rollback();
                 ret = false;
             }

             // The connection is closed even if it was already open when this was called.
             sqlConnection.Close();
             return ret;
         }

         /// <summary>
         /// Deletes every row of MESSAGES in a transaction. It rolls back and returns false on
         /// failure, and closes the connection either way.
         /// </summary>
         public bool ClearMessages()
         {
             bool ret = true;

             if (sqlConnection.State == System.Data.ConnectionState.Closed)
             {
                 sqlConnection.Open();
             }

             SqlTransaction transaction = sqlConnection.BeginTransaction();
             SqlCommand cmd = new SqlCommand(string.Empty, sqlConnection, transaction);

             try
             {
                 cmd.CommandText = "DELETE FROM MESSAGES";

                 LANDETROLog.LogInfo("Executing query {0}", cmd.CommandText);
                 cmd.ExecuteNonQuery();

                 transaction.Commit();
             }
             catch
             {
                 transaction.Rollback();
                 ret = false;
             }

             sqlConnection.Close();
             return ret;
         }

         /// <summary>
         /// Tests the shared string on a separate connection, so the instance's own connection is
         /// left alone. It returns true only if the open and the LOG_STATS query both succeed, and
         /// failures are logged.
         /// </summary>
         public bool TryConnect()
         {
             bool ret = false;

             try
             {
                 using (SqlConnection connection = new SqlConnection(sqlConnectionString))
                 {
                     try
                     {
                         connection.Open();
                         SqlCommand cmd = new SqlCommand("SELECT * FROM LOG_STATS", connection);
                         cmd.ExecuteNonQuery();
                         ret = true;
                     }
                     catch (Exception exc)
                     {
                         ret = false;

                         LANDETROLog.LogError("Exception occurred while connecting to the database backend: {0}", exc.Message);
                     }
                     finally
                     {
                         if (connection.State != System.Data.ConnectionState.Closed)
                         {
                             connection.Close();
                         }
                     }
                 }
             }
             catch (Exception ex)
             {
                 LANDETROLog.LogEntry(LANDETROLogType.debugging, "Exception: {0}", ex.Message);
             }

             return ret;
         }

         /// <summary>
         /// Re-reads the settings for all instances. Existing connections keep their old string
         /// until SetConnectionString or RefreshConnection is called.
         /// </summary>
         public static void GetNewConnectionString()
         {
             sqlConnectionString = GetDatabaseConnectionString();
         }

         public void RefreshConnection()
         {
             if (sqlConnection.State != System.Data.ConnectionState.Closed)
             {
                 sqlConnection.Close();
             }

             // The pool is cleared before the string is replaced, so pooled connections made with
             // the old string are discarded rather than reused.
             SqlConnection.ClearPool(sqlConnection);

             sqlConnection.ConnectionString = sqlConnectionString;
         }
         #endregion

        #region Constants

         /// <summary>
         /// {0} is the server and {1} the database. The second template adds {2} for the user and
         /// {3} for the password.
         /// </summary>
         private static string sqlConnectionStringConst = "Data Source={0};Initial Catalog={1};Integrated Security=True";
        private static string sqlConnectionStringPassConst = "Data Source={0};Initial Catalog={1};User ID={2};Password={3}";

        #endregion

    }
}
