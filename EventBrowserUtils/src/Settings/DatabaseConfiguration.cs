/*
 * Takes a snapshot of the main database connection settings from DbConnsMgr, plus only the backup
 * database's name, when constructed and again on each Refresh. Refresh first resets every field to
 * an empty string and Windows authentication, so a failure while reading leaves those defaults.
 * The static IsDatabaseConfigured flag is shared by all instances and is updated by each Refresh
 * that reaches its last step.
 */
using selmcrmi.DbConnections;

using System;


using EventBrowserUtils;

namespace EventBrowserUtils.Settings
{
    public class DatabaseConfiguration
    {
        private string serverName;
        private string userName;
        private string password;

        private string databaseName;
        private string backupDatabaseName;

        private static bool isDatabaseConfigured;

        private bool useWinAuth;

        public string ServerName
        {
            get { return serverName; }
        }

        public string UserName
        {
            get { return userName; }
        }

        public string Password
        {
            get { return password; }
        }

        public string DatabaseName
        {
            get { return databaseName; }
        }

        public string BackupDatabaseName
        {
            get { return backupDatabaseName; }
        }

        public static bool IsDatabaseConfigured
        {
            get { return isDatabaseConfigured; }
            set { isDatabaseConfigured = value; }
        }

        public bool UseWinAuth
        {
            get { return useWinAuth; }
            set { useWinAuth = value; }
        }

        public DatabaseConfiguration()
        {
            Refresh();
        }

        /// <summary>
        /// The reset happens outside the try, so values left over from an earlier call never
        /// survive a failed read.
        /// </summary>
        public void Refresh()
        {
            serverName = "";
            userName = "";
            databaseName = "";
            backupDatabaseName = "";
            password = "";
            useWinAuth = true;
            try
            {
                DbConnInfo connInfo = DbConnsMgr.MainDatabaseConnection;
                DbConnInfo bkpConnInfo = DbConnsMgr.BackupDatabaseConnection;

                serverName = connInfo.Server;
                userName = connInfo.UserName;
                databaseName = connInfo.DbName;
                // Only the database name is taken from the backup connection; server and
                // credentials come from the main connection.
                backupDatabaseName = bkpConnInfo.DbName;
                password = connInfo.Password;
                useWinAuth = connInfo.UseWinAuth;


                // If Server or DbName is null, Trim throws and the catch swallows it. Fields
                // already assigned keep their new values, and the static flag keeps its previous
                // value.
                isDatabaseConfigured = (serverName.Trim().Length != 0 && databaseName.Trim().Length != 0);
            }
            catch {
            }

        }
    }
    
}
