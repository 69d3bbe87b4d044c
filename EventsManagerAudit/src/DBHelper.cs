/*
 * Writes audit entries into the esm_audit table of the main database and can rebuild that table
 * from the audit CSV file. Each entry is stored as four positional values: the day as a DateTime
 * at noon, the time of day on the fixed day 1980-01-01, the integer entry type, and the text. The
 * connection is built lazily from the main connection settings unless RewriteESMLog supplies one.
 * Each delete or insert opens the connection if it is closed and closes it afterwards. All
 * database and parsing errors are swallowed.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using selmcrmi.DbConnections;
using selmcrmi;

namespace EventsManagerAudit
{
    class DBHelper
    {
        /// <summary>
        /// These numbers are what the type column and the CSV's EVENT_TYPE field hold.
        /// </summary>
        public enum EventType { Login = 1, Logout = 2, Create = 3, Delete = 4, Edit = 5 };

        private SqlConnection sqlConnection;
        private SqlCommand sqlCommmand;
        /// <summary>
        /// The values are positional, so the table's columns must come in the order date, time,
        /// type, info.
        /// </summary>
        private string insertCommand = " insert into {0} values (@param1,@param2,@param3,@param4) ";
        private string deleteCommand = "delete from {0}";
        string sqlConnectionStringConst = "Data Source={0};Initial Catalog={1};Integrated Security=True;MultipleActiveResultSets=True";
        string sqlConnectionStringPassConst = "Data Source={0};Initial Catalog={1};User ID={2};Password={3};MultipleActiveResultSets=True";

        string tableName = "esm_audit";

        public DBHelper()
        {
        }

        public static DateTime GetDate(DateTime dt)
        {
            // Drops the time of day by fixing it at 12:00:00; for example, 17:40 on any day
            // becomes noon of that same day.
            DateTime nD = new DateTime(dt.Year, dt.Month, dt.Day, 12, 0, 0);
            return nD;
        }

         public static DateTime GetTime(DateTime dt)
         {
             // Keeps only hours, minutes and seconds, on 1980-01-01; 17:40:05.750 becomes
             // 1980-01-01 17:40:05, losing the fraction of a second.
             DateTime nD = new DateTime(1980, 1, 1, dt.Hour, dt.Minute, dt.Second);
             return nD;
         }
        
        
       
        private void SetSqlconnection()
        {
            string cs = GetDatabaseConnectionString();
            // An empty connection string leaves sqlConnection null, which makes InsertEntry skip
            // the row and try to build the connection again on its next call.
            if (cs != "")
            {
                sqlConnection = new SqlConnection(cs);
            }
            else
            {
                sqlConnection = null;
            }
            
        }

        public void ResetSqlConnection()
        {
            SetSqlconnection();            
        }

        /// <summary>
        /// Builds a connection string from the main database settings, using Windows authentication
        /// when UseWinAuth is set and otherwise the user name and password. Returns an empty string
        /// when the server or database name is blank, or when reading the settings throws.
        /// </summary>
        public string GetDatabaseConnectionString()
        {
            string server = "";
            string dbName = "";
            string userName = "";
            string password = "";
            string cs;
            try
            {
                DbConnInfo mainConnection = DbConnsMgr.MainDatabaseConnection;
                DbConnInfo backupConnection =
                    DbConnsMgr.BackupDatabaseConnection;
                server = mainConnection.Server;
                userName = mainConnection.UserName;

                dbName = mainConnection.DbName;
                password = mainConnection.Password;

                if (server.Trim().Length == 0 || dbName.Trim().Length == 0)
                    return "";

                if (mainConnection.UseWinAuth)
                    cs = string.Format(sqlConnectionStringConst,
                        server, dbName);
                else
                    cs =
                        string.Format(sqlConnectionStringPassConst,
                            server, dbName,
                            userName, password);

                return cs;
            }
            catch
            {
            }
            return "";
        }


        public void RewriteESMLog(SqlConnection sqlConn)
        {

            // The given connection replaces the current one and is used by the delete and by every
            // insert after it, including later LogInfoDB entries.
            sqlConnection = sqlConn;
            
            try
            {
                // ResetTable deletes every row first, so the table ends up holding only what the
                // file can reproduce. If the delete throws, nothing is reloaded.
                if (ResetTable())
                {
                    
                    if (File.Exists(NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Path))
                    {
                        StreamReader sr = new StreamReader(NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Path);
                        // Skips the header row.
                        sr.ReadLine();
                        string line = "";
                        string[] args = null;
                        DateTime dt;
                        DateTime wrongDt = new DateTime(1980, 1, 1, 1, 1, 1);
                        int type = -1;
                        while ((line = sr.ReadLine()) != null)
                        {
                            // A line whose information text contains commas splits into more than
                            // four parts and is not reloaded.
                            args = line.Split(',');
                            if (args.Length == 4)
                            {
                                // Joins the day from the first field with the time from the
                                // second. A line holding some day at 12:00:00 and then 1980-01-01
                                // 17:40:05 yields that day at 17:40:05.
                                dt = ConvertToDate(args[0], args[1]);
                                type = TryParseType(args[2]);
                                // A row is inserted only when both fields parsed: the 1980-01-01
                                // 01:01:01 value and -1 are what ConvertToDate and TryParseType
                                // return on failure.
                                if (dt != wrongDt &&
                                    type != -1 &&
                                    args[3] != null)
                                {
                                    InsertEntry(dt, type, args[3]);
                                }
                            }
                        }
                        sr.Close();
                    }

                }
            }
            catch (Exception)
            {

            }
        }

        private DateTime ConvertToDate(string date, string time)
        {
            DateTime dt=new DateTime(1980,1,1,1,1,1);
            try
            {
                DateTime d = DateTime.Parse(date);
                DateTime t = DateTime.Parse(time);
                dt = new DateTime(d.Year, d.Month, d.Day, t.Hour, t.Minute, t.Second);
                return dt;
            }
            catch(Exception)
            {
                
            }
            return dt;
        }


        private int TryParseType(string typeString)
        {
            int type = -1;
            try
            {
                type = int.Parse(typeString);
            }
            catch(Exception)
            {
                
            }
            return type;
        }

        private bool ResetTable()
        {
            // Starts true, so a null connection counts as success and the reload still runs. The
            // inserts then build their own connection from settings.
            bool ok = true;
            try
            {
                if (sqlConnection != null)
                {
                    sqlCommmand = new SqlCommand();
                    sqlCommmand.CommandText = string.Format(deleteCommand, tableName);
                    sqlCommmand.Connection = sqlConnection;
                    if (sqlConnection.State == ConnectionState.Closed)
                    {
                        sqlConnection.Open();
                    }
                    sqlCommmand.ExecuteNonQuery();

                    // Closes after the delete; InsertEntry opens the connection again for each
                    // row.
                    sqlConnection.Close();
                    sqlCommmand = null;
                }
            }
            catch (Exception)
            {
                ok = false;
            }
            return ok;
        }
        
        public void InsertEntry(DateTime dt,int type,string info)
        {
            
            try
            {
                // Creates the connection on demand, so the first entry after construction or after
                // a null connection reads the connection settings again.
                if (sqlConnection == null)
                {
                    SetSqlconnection();
                }

                if (sqlConnection != null)
                {

                    // A fresh command with four typed parameters is built for every entry, so no
                    // parameters carry over from one row to the next.
                    sqlCommmand = new SqlCommand();
                    sqlCommmand.Connection = sqlConnection;
                    sqlCommmand.CommandText = string.Format(insertCommand, tableName);

                    SqlParameter dbparam = new SqlParameter("param1", SqlDbType.DateTime);
                    dbparam.Value = GetDate(dt);
                    sqlCommmand.Parameters.Add(dbparam);

                    dbparam = new SqlParameter("param2", SqlDbType.DateTime);
                    dbparam.Value = GetTime(dt);
                    sqlCommmand.Parameters.Add(dbparam);


                    dbparam = new SqlParameter("param3", SqlDbType.Int);
                    dbparam.Value = type;
                    sqlCommmand.Parameters.Add(dbparam);

                    dbparam = new SqlParameter("param4", SqlDbType.NVarChar,1024);
                    dbparam.Value = info;
                    sqlCommmand.Parameters.Add(dbparam);


                    if (sqlConnection.State == ConnectionState.Closed)
                    {
                        sqlConnection.Open();
                    }
                    sqlCommmand.ExecuteNonQuery();
                    sqlCommmand = null;
                    sqlConnection.Close();
                }
            }
            catch (Exception)
            {
                
            }
            
        }
    }
}
