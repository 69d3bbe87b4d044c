/*
 * Fills import/export locations with the server, database and credentials from
 * DbEngineBase.Settings, and turns a location into an ADO.NET-style connection string.
 * FillDefaultLocation picks the database by location type, while FillDefaultServerToLocation sets
 * only the server and credentials. GenerateConnectionString picks its format from UseWinAuth,
 * which both fill methods derive from whether Settings.User is empty.
 */
using selmcrmi;

namespace DbImportExport
{
    public static class LocationManager
    {
        /// <summary>
        /// Placeholder {0} is the server and {1} the database; with Windows authentication no user
        /// or password goes into the string.
        /// </summary>
        private const string CONNECTION_STRING_WIN_AUTH = "Data Source={0};Initial Catalog={1};Integrated Security=SSPI";
        /// <summary>
        /// Adds {2} user name and {3} password, which are taken from the location as they stand.
        /// </summary>
        private const string CONNECTION_STRING_SQL_AUTH = "Data Source={0};Initial Catalog={1};User ID={2};Password={3}";

        public static void FillDefaultLocation(ImportExportSettings.Location location, ImportExportSettings.LocationType type)
        {
            // A type other than Live or Backup leaves the location unchanged.
            switch (type)
            {
                case ImportExportSettings.LocationType.Live:
                    location.MachineName = DbEngineBase.Settings.Server;
                    location.LocationName = DbEngineBase.Settings.DbName;
                    // A null or empty user selects Windows authentication, and then UserName and
                    // Password keep whatever values they already had.
                    if (string.IsNullOrEmpty(DbEngineBase.Settings.User))
                        location.UseWinAuth = true;
                    else
                    {
                        location.UseWinAuth = false;
                        location.UserName = DbEngineBase.Settings.User;
                        location.Password = DbEngineBase.Settings.Pass;
                    }
                    break;
                case ImportExportSettings.LocationType.Backup:
                    location.MachineName = DbEngineBase.Settings.Server;
                    // Backup differs from Live only in taking the backup database name from
                    // settings.
                    location.LocationName = DbEngineBase.Settings.BackupDatabaseName;
                    if (string.IsNullOrEmpty(DbEngineBase.Settings.User))
                        location.UseWinAuth = true;
                    else
                    {
                        location.UseWinAuth = false;
                        location.UserName = DbEngineBase.Settings.User;
                        location.Password = DbEngineBase.Settings.Pass;
                    }
                    break;
            }
        }
        /// <summary>
        /// Just takes Server and credentials. Should be used when a new location must be created.
        /// </summary>
        /// <param name="location"></param>
        public static void FillDefaultServerToLocation(ImportExportSettings.Location location)
        {
            // LocationName is not set here, so the caller must supply the database of the new
            // location.
            location.MachineName = DbEngineBase.Settings.Server;
            if (string.IsNullOrEmpty(DbEngineBase.Settings.User))
                location.UseWinAuth = true;
            else
            {
                location.UseWinAuth = false;
                location.UserName = DbEngineBase.Settings.User;
                location.Password = DbEngineBase.Settings.Pass;
            }
        }
        public static string GenerateConnectionString(ImportExportSettings.Location location)
        {
            string connectionString;
            // For example, UseWinAuth true with server S1 and database D1 gives "Data
            // Source=S1;Initial Catalog=D1;Integrated Security=SSPI".
            if (location.UseWinAuth)
                connectionString = string.Format(CONNECTION_STRING_WIN_AUTH, location.MachineName,
                                                 location.LocationName);
            else
                connectionString = string.Format(CONNECTION_STRING_SQL_AUTH,
                                                 location.MachineName, location.LocationName,
                                                 location.UserName, location.Password);
            return connectionString;
        }
    }
}
