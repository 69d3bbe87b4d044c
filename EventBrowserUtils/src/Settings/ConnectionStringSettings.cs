/*
 * Holds the current database selection in static state: whether the main or backup connection is
 * active, its connection string, a display name and its DbConnInfo. RefreshConnection is the
 * central step. It reads a fresh DatabaseConfiguration, builds the connection string, and updates
 * ConnectionStringId, dbConnInfo, ConnectionString and DatbaseName together. The main and backup
 * ids come from DbConnsMgr and are cached on first use. ConnectionString and DbConnInfo fall back
 * to the main database when nothing has been set.
 */
using System;
using EventBrowserUtils;


namespace EventBrowserUtils.Settings
{
    public class ConnectionStringSettings
    {
        private static Guid mainDbId = Guid.Empty;
        private static Guid bkpDbId = Guid.Empty;
        /// <summary>
        /// Static initialisers run in textual order, so mainDbId is already Guid.Empty here, and
        /// MainDbId queries DbConnsMgr when the class is first initialised. An exception there
        /// would surface as a TypeInitializationException.
        /// </summary>
        private static Guid connectionStringId = MainDbId;
        private static string connectionString = null;
        private static string databaseName = null;
        private static selmcrmi.DbConnections.DbConnInfo dbConnInfo = null;

        public static Guid MainDbId
        {
            get
            {
                // Guid.Empty also means "not fetched", so if DbConnsMgr itself reports an empty
                // id, it is queried again on every read.
                if (mainDbId == Guid.Empty)
                {
                    mainDbId = selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection.Id;
                }
                return mainDbId;
            }
        }

        public static Guid BkpDbId
        {
            get
            {
                if (bkpDbId == Guid.Empty)
                {
                    bkpDbId = selmcrmi.DbConnections.DbConnsMgr.BackupDatabaseConnection.Id;
                }
                return bkpDbId;
            }
        }
        
        public static Guid ConnectionStringId
        {
            get { return connectionStringId; }
            set { connectionStringId = value; }
        }

        /// <summary>
        /// A null value means "not built": reading it then calls RefreshConnection for the main
        /// database. Assigning null forces a rebuild on the next read.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                if (connectionString == null)
                {
                    RefreshConnection();
                }
                return connectionString;
            }
            set
            {
                connectionString = value;
            }
        }

        /// <summary>
        /// value is used only when the active id is neither main nor backup; those two always get
        /// their resource names. A null or empty value gives the NA resource. RefreshConnection
        /// passes null because it always selects main or backup.
        /// </summary>
        public static string DatbaseName
        {
            set
            {
                if ((ConnectionStringId == MainDbId))
                {
                    databaseName = Properties.Resources.MainDatabase;
                }
                else if (ConnectionStringId == BkpDbId)
                {
                    databaseName = Properties.Resources.BackupDatabase;
                }
                else
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        databaseName = Properties.Resources.NA;
                    }
                    else
                    {
                        databaseName = value;
                    }
                }
            }
            get
            {
                return databaseName;
            }
        }

        /// <summary>
        /// The lazy default is the main connection's info. ConnectionStringId is left unchanged.
        /// </summary>
        public static selmcrmi.DbConnections.DbConnInfo DbConnInfo
        {
            get
            {
                if (dbConnInfo == null)
                {
                    dbConnInfo = GetMainDbConnInfo();
                }
                return dbConnInfo;
            }
            set
            {
                dbConnInfo = value;
            }
        }

        public static bool IsDatabaseConfigured
        {
            get
            {
                // Server and DbName must be non-null here; names that are blank after trimming
                // count as not configured.
                return (DbConnInfo.Server.Trim().Length != 0 && DbConnInfo.DbName.Trim().Length != 0);
            }
        }
        /// <summary>
        /// Copies field by field into a new DbConnInfo, so assigning properties on the copy leaves
        /// the source object unchanged.
        /// </summary>
        public static selmcrmi.DbConnections.DbConnInfo CloneDbConnInfo(selmcrmi.DbConnections.DbConnInfo connInfo)
        {
            selmcrmi.DbConnections.DbConnInfo backupConn = new selmcrmi.DbConnections.DbConnInfo();
            backupConn.Id = connInfo.Id;
            backupConn.DbName = connInfo.DbName;
            backupConn.Server = connInfo.Server;
            backupConn.UseWinAuth = connInfo.UseWinAuth;
            backupConn.UserName = connInfo.UserName;
            backupConn.Password = connInfo.Password;
            backupConn.IsUnicode = connInfo.IsUnicode;

            return backupConn;
        }

        public static string RefreshConnection()
        {
            return RefreshConnection(false);
        }


        /// <summary>
        /// ConnectionStringId must be set before DatbaseName = null, because the setter compares
        /// against it. For example, true gives BkpDbId, the backup connection info and the
        /// BackupDatabase resource name.
        /// </summary>
        public static string RefreshConnection(bool useBackupDatabase)
        {
            ConnectionStringConfiguration connConfig;
            DatabaseConfiguration dbSettings = new DatabaseConfiguration();
            // The authentication mode here comes from dbSettings.UseWinAuth. GetMainDbConnInfo and
            // GetBkpDbConnInfo instead set UseWinAuth by whether UserName is empty.
            if (dbSettings.UseWinAuth)
            {
                // Main and backup share the same server and credentials; only the database name
                // differs.
                connConfig = new ConnectionStringConfiguration(dbSettings.ServerName, (useBackupDatabase) ? dbSettings.BackupDatabaseName : dbSettings.DatabaseName);
            }
            else
            {
                connConfig = new ConnectionStringConfiguration(dbSettings.ServerName, (useBackupDatabase) ? dbSettings.BackupDatabaseName : dbSettings.DatabaseName, dbSettings.UserName, dbSettings.Password);
            }
            ConnectionStringId = (useBackupDatabase) ? BkpDbId : MainDbId;
            dbConnInfo = (useBackupDatabase) ? GetBkpDbConnInfo() : GetMainDbConnInfo();
            
            ConnectionString = connConfig.ConnectionString;
            DatbaseName = null;
            return ConnectionString;
        }
                
        /// <summary>
        /// Each call reads a fresh DatabaseConfiguration. IsUnicode is left at its default.
        /// </summary>
        public static selmcrmi.DbConnections.DbConnInfo GetMainDbConnInfo()
        {
            DatabaseConfiguration dbSettings = new DatabaseConfiguration();
            selmcrmi.DbConnections.DbConnInfo dbMainConnInfo = new selmcrmi.DbConnections.DbConnInfo();
            dbMainConnInfo.DbName = dbSettings.DatabaseName;
            dbMainConnInfo.Server = dbSettings.ServerName;
            dbMainConnInfo.UseWinAuth = (string.IsNullOrEmpty(dbSettings.UserName));
            dbMainConnInfo.UserName = dbSettings.UserName;
            dbMainConnInfo.Password = dbSettings.Password;
            dbMainConnInfo.Id = MainDbId;

            return dbMainConnInfo;
        }

        /// <summary>
        /// Uses the same server and credentials as the main connection, with the backup database
        /// name and BkpDbId.
        /// </summary>
        public static selmcrmi.DbConnections.DbConnInfo GetBkpDbConnInfo()
        {
            DatabaseConfiguration dbSettings = new DatabaseConfiguration();
            selmcrmi.DbConnections.DbConnInfo dbBkpConnInfo = new selmcrmi.DbConnections.DbConnInfo();
            dbBkpConnInfo.DbName = dbSettings.BackupDatabaseName;
            dbBkpConnInfo.Server = dbSettings.ServerName;
            dbBkpConnInfo.UseWinAuth = (string.IsNullOrEmpty(dbSettings.UserName));
            dbBkpConnInfo.UserName = dbSettings.UserName;
            dbBkpConnInfo.Password = dbSettings.Password;
            dbBkpConnInfo.Id = BkpDbId;

            return dbBkpConnInfo;
        }
    }
}
