/*
 * Command-line tool that either creates the main and backup databases on a given server, or logs
 * in, imports settings objects from a folder or file into the current instance and then updates
 * both databases. The setupDb path configures DbConnsMgr's two connections, gives both databases a
 * shared random suffix when either name already exists, and creates them. The import path merges
 * the loaded objects through ConfigMgr, adjusts server flags and workstation counts from the
 * license keys, flushes, and runs the database update. Every database step sends request objects
 * to DbMaintenancePlugin, built from the stored connection info, so the connections must be saved
 * before those helpers run. Exit code 1 means bad parameters, 2 means no settings were loaded, and
 * 3 means a database step failed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CmdLineCommon;
using selmcrmi;
using selmcrmi.Authentication;
using selmcrmi.ESMSettings;
using selmcrmi.ImportExportSettings;
using DbMaintenanceDataProtocols;
using DbMaintenancePlugin;
using selmcrmi.DbConnections;
using System.Globalization;

namespace ImportSettings
{	
	class Program
	{
		
		static int Main(string[] args)
		{
			ResStrings Res = new ResStrings();
			Res.SetModule("importSettings");

			Params prms = new Params(args);

			bool okParams = false;

			LANDETROLog.LogInfo("Authentication enabled: {0}", AuthenticationSettings.AuthenticationEnabled);

			//
			//Check if the user wants to setup the databases
			//
			if(prms.HasParameter("setupDb") == true)
			{
				// The setupDb branch returns before the login check below, and ends the run with 0
				// or 3 whatever other parameters are given.
				try
				{
					System.Console.WriteLine("Configuring databases.");

					// The setupDb value is the server name; both databases are placed on that
					// server.
					string dbServer = prms.FetchParamValue("setupDb");

					string dbUser ="";
					string dbPass="";

					// dbPass is read only together with dbUser; without dbUser both stay empty and
					// Windows authentication is chosen below.
					if(prms.HasParameter("dbUser") == true)
					{
						dbUser = prms.FetchParamValue("dbUser");
						dbPass = prms.FetchParamValue("dbPass");
					}


					// The connection is read, changed and written back through the setter, so
					// DbConnsMgr stores the new server, name and credentials.
					DbConnInfo dbInfo = DbConnsMgr.MainDatabaseConnection;

					dbInfo.Server = dbServer;
					dbInfo.DbName = "EventsManager";

					if(prms.HasParameter("dbUser") == true)
					{
						dbInfo.UseWinAuth = false;
						dbInfo.UserName = dbUser;
						dbInfo.Password = dbPass;
					}
					else
					{
						dbInfo.UseWinAuth = true;
					}

					DbConnsMgr.MainDatabaseConnection = dbInfo;

					dbInfo = DbConnsMgr.BackupDatabaseConnection;

					dbInfo.Server = dbServer;
					dbInfo.DbName = "EventsManagerBkp";

					if(prms.HasParameter("dbUser") == true)
					{
						dbInfo.UseWinAuth = false;
						dbInfo.UserName = dbUser;
						dbInfo.Password = dbPass;
					}
					else
					{
						dbInfo.UseWinAuth = true;
					}

					DbConnsMgr.BackupDatabaseConnection = dbInfo;

					
					System.Console.WriteLine("Attempting to create databases ...");

                    // If either name is already in use on the server, both connections get one
                    // shared random suffix, and CreateDatabases then works on the suffixed names.
                    if (CheckIfDatabasesExists() == true)
                    {
                        string dbGuidt = Guid.NewGuid().ToString();

                        dbGuidt = dbGuidt.Replace("{", "");
                        dbGuidt = dbGuidt.Replace("}", "");
                        // Guid.ToString() gives 32 hex digits in hyphen-separated groups with no
                        // braces, so this leaves 32 lowercase hex digits. The main database
                        // becomes EventsManager_ plus those digits, and the backup gets the same
                        // name with Bkp appended.
                        dbGuidt = dbGuidt.Replace("-", "").ToLower(CultureInfo.InvariantCulture).Trim();
                        dbGuidt = "_" + dbGuidt;

                        dbInfo = DbConnsMgr.MainDatabaseConnection;

                        dbInfo.DbName = dbInfo.DbName + dbGuidt;

                        DbConnsMgr.MainDatabaseConnection = dbInfo;

                        dbInfo = DbConnsMgr.BackupDatabaseConnection;

                        dbInfo.DbName = "EventsManager" + dbGuidt + "Bkp";

                        DbConnsMgr.BackupDatabaseConnection = dbInfo;
                    }

                    if (Config.UseUnicodeDb)
                    {
                        NSESMSettings.NSAdvancedSettings.NSDbMaintenance.O_DbMaintenance.UnicodeDatabase = "1";
                    }

					// On failure ResetDbSettings blanks both stored connections, so neither the
					// new names nor the suffixed names are kept.
					if(CreateDatabases() != true)
					{
						System.Console.WriteLine("Databases configuration failed ... reseting db settings ...");
						ResetDbSettings();

						return 3;
					}

					System.Console.WriteLine("Database configuration ok.");

					return 0;

				}
				catch(Exception ex)
				{
					LANDETROLog.LogException(ex);
					return 3;
				}

			}

			
			//
			//Check if the user is authenticated
			//
			string user;
			string pass;

			if(prms.HasParameter("user") == true)
			{
				user = prms.FetchParamValue("user");
				if(prms.HasParameter("pass") == true)
				{
					pass = prms.FetchParamValue("pass");
				}
				else
				{
					pass = AuthenticationSettings.DefaultPass;
				}
			}
			else
			{
				user = AuthenticationSettings.DefaultUser;
				pass = AuthenticationSettings.DefaultPass;
			}

            // To go on, the login must succeed and Rights must equal exactly 7; a failed check
            // prints the message and ends the run.
            bool auth = AuthenticationSettings.LoginUser(user, pass);

            if (auth == true)
            {
                auth = auth && (AuthenticationSettings.Rights == 7);
            }

            if (auth == false)
            {
                Console.WriteLine(Res.GetString("IDS_INVALID_AUTHENTICATION"));
                return 0;
            }

			//
			//Check for all the other necessary parameters
			//
			if(args.Length == 1)
			{
				// A single argument is read as an id-only run. Because args.Length counts raw
				// arguments, a run with exactly two arguments, or any run missing the needed
				// parameters, ends with exit code 1.
				okParams = prms.HasParameter("id");
			}
			else if(args.Length >= 3) 
			{
                okParams = prms.HasParameter("operation");
				okParams &= prms.HasParameter("destination");
				// Three or more arguments need operation, destination, and one of sourceFolder or
				// sourceFile.
				okParams &= (prms.HasParameter("sourceFolder") || prms.HasParameter("sourceFile"));

				
			}

			if(okParams == false)
			{
				Console.WriteLine(Res.GetString("IDS_ERR_PARAMETERS"));
				return 1;
			}

			//
			//Check for the only esm instance id changed case
			//
			if(args.Length == 1)
			{
				LANDETROLog.LogInfo("Only esm instance id will be set.");

				// The id-only run stores the new instance id, flushes, and skips loading, merging
				// and all database work.
				ImpExpSettingsMgr.EsmInstanceId = prms.FetchParamValue("id");

				LANDETROLog.LogInfo("Esm instance id was set to: {0}", ImpExpSettingsMgr.EsmInstanceId);

				ConfigMgr.FlushSettings();

				LANDETROLog.LogInfo("Settings saved");

				return 0;
			}

			//
			//Process parameters
			//
			string esmInstanceId = "";

			// When id is present as a simple parameter but HasParameter reports it as absent, the
			// stored instance id is reused. Without any id, esmInstanceId stays empty and the
			// stored id is left untouched further down.
			if(prms.HasSimpleParam("id") == true)
			{
				if(prms.HasParameter("id") != false)
				{
					esmInstanceId = prms.FetchParamValue("id");
				}
				else
				{
					esmInstanceId = ImpExpSettingsMgr.EsmInstanceId;
				}
			}
			//
			//Load settings
			//
			Dictionary<string, selmcrmi.ESMSettings.Data.DObj> objsCol = null;

			// Any operation other than importFolder is treated as a file import from sourceFile.
			if(prms.FetchParamValue("operation") == "importFolder")
			{
                string srcDataFolder;
               
                srcDataFolder = prms.FetchParamValue("sourceFolder");

                ESMSettingsManager.GetVersionFromDataFolder(Config.DataFolder);
                ESMSettingsManager.GetVersionFromDataFolder(srcDataFolder);
               
				LANDETROLog.LogInfo("Loading settings from folder");

                objsCol = ESMSettingsManager.LoadObjectsListFromFolder(prms.FetchParamValue("sourceFolder"));
			}
			else
			{
				LANDETROLog.LogInfo("Loading settings from file");

				objsCol = ESMSettingsManager.LoadObjectsList(prms.FetchParamValue("sourceFile"));
			}

			// A null collection from either loader ends the run with exit code 2, before anything
			// is merged or flushed.
			if(objsCol != null)
			{
                ConfigMgr.RefreshSettings();

				LANDETROLog.LogInfo("Merging settings into current instance.");

                bool merge8_1Settings = false;

                // A single key under the Database Operations prefix is enough; the existing
                // database operations objects are then cleared before MergeObjects runs.
                foreach (string path in objsCol.Keys)
                {
                    if (path.StartsWith("ESM Settings.Database Operations."))
                    {
                        merge8_1Settings = true;
                        break;
                    }
                }


                if (merge8_1Settings == true)
                {
                    NSESMSettings.NSDatabaseOperations.O_DatabaseOperations._DObj.Objs.Clear();
                     
                }

				ConfigMgr.MergeObjects(objsCol, false, false);

				//
				//Copy aux files
				//
				if(prms.FetchParamValue("operation") == "importFolder")
				{
					ConfigMgr.CopyAuxSettingsFiles(prms.FetchParamValue("sourceFolder"));
				}

				// This is set after the merge, so a non-empty command-line id is the value that
				// gets flushed.
				if(!string.IsNullOrEmpty(esmInstanceId))
				{
					ImpExpSettingsMgr.EsmInstanceId = esmInstanceId;
				}

				ConfigMgr.FlushSettings();

				if(prms.FetchParamValue("operation") == "importFolder")
				{
					// License keys are read from the source folder and from the destination; their
					// Is82Key flags decide whether the server flags are adjusted.
					string src_LicKey = ESMSettingsManager.LoadLicenseKey(prms.FetchParamValue("sourceFolder"));
					string dest_LicKey = ESMSettingsManager.LoadLicenseKey(prms.FetchParamValue("destination"));

                    General.LicenseValidator licManager = new General.LicenseValidator(src_LicKey);
                    bool src_key_82 = licManager.Is82Key;

                    licManager = new General.LicenseValidator(dest_LicKey);
                    bool dest_key_82 = licManager.Is82Key;

                    //
                    //must we adjust server settings?
                    //
                    if (src_key_82 == true && dest_key_82 == true)
                    {
                        LANDETROLog.LogInfo("Import from 8.2 to 8.2, leaving server flags unaltered");
                    }
                    else if (src_key_82 == false)
                    {
                        // Server flags are adjusted only when the source key is not 8.2-style, and
                        // the argument tells AdjustServerFlagsAfterImport whether the destination
                        // key is. An 8.2 source with a non-8.2 destination matches neither branch,
                        // so its flags are also left unaltered.
                        LANDETROLog.LogInfo("Importing from lower than 8.2 version");

                        if (dest_key_82 == true)
                        {
                            LANDETROLog.LogInfo("With 8.2 license key");

                            ESMSettingsManager.AdjustServerFlagsAfterImport(true);
                        }
                        else
                        {
                            LANDETROLog.LogInfo("With 8.1 license key");

                            ESMSettingsManager.AdjustServerFlagsAfterImport(false);
                        }
                    }

                    if (dest_key_82 == true)
                    {
                        // licManager now holds the destination key, so both limits come from the
                        // destination license.
                        int workstationsAllowed = licManager.WorkstationsAllowed;
                        int allowedComputers = licManager.ComputersAllowed;

                        // Only one of the two checks can act: when this test holds, the
                        // workstation adjustment below is skipped. For example, with 10 computers
                        // allowed and a ComputersCount of 8, only the warning is logged.
                        if (allowedComputers > ComputerTypes.ComputersCount)
                        {
                            LANDETROLog.LogWarning("There are more computers that allowed by license.");
                        }
                        else if (workstationsAllowed > ComputerTypes.WorkstationsCount)
                        {
                            LANDETROLog.LogWarning("There are more workstations that allowed by license, adjusting ...");
                            // WorkstationsToServers receives the allowed workstation count taken
                            // from the destination license.
                            ESMSettingsManager.WorkstationsToServers(workstationsAllowed);
                        }
                    }
				}

				// Flushed again because the server-flag and workstation changes above come after
				// the first flush.
				ConfigMgr.FlushSettings();

				LANDETROLog.LogInfo("Settings saved");

			}
			else
			{
				return 2;
			}

            // The Unicode flag is set before UpdateDatabases, as the setupDb path does before
            // CreateDatabases.
            if (Config.UseUnicodeDb)
            {
                NSESMSettings.NSAdvancedSettings.NSDbMaintenance.O_DbMaintenance.UnicodeDatabase = "1";
            }

			// A failed update blanks the stored connections through ResetDbSettings and exits with
			// 3; the merged settings were already flushed above.
			if(UpdateDatabases() != true)
			{
				ResetDbSettings();

				return 3;
			}

            ConfigMgr.FlushSettings();

			return 0;
		}

		/// <summary>
		/// Sends one UpdateDatabase request per database through the plugin. It reuses the same
		/// request and changes only DatabaseName, so the backup is reached with the main
		/// connection's server and credentials. Both requests are always sent, and the result is
		/// true only if neither reports ErrorEncountered.
		/// </summary>
		private static bool UpdateDatabases()
		{
			
			UpdateDatabase updDb = new UpdateDatabase();
			updDb.DatabaseName = DbConnsMgr.MainDatabaseConnection.DbName;
			updDb.ServerName = DbConnsMgr.MainDatabaseConnection.Server;
			
			if(DbConnsMgr.MainDatabaseConnection.UseWinAuth)
			{
				updDb.AuthenticationType = AuthenticationType.WindowsAuthentication;
			}
			else
			{
				updDb.AuthenticationType = AuthenticationType.SqlServerAuthentication;
				updDb.UserName = DbConnsMgr.MainDatabaseConnection.UserName;
				updDb.Password = DbConnsMgr.MainDatabaseConnection.Password;
			}

			bool ok = true;

			DbMaintenancePlugin.DbMaintenancePlugin plgMgr = new DbMaintenancePlugin.DbMaintenancePlugin();

			UpdateDatabaseReturn ret;

			ret = (UpdateDatabaseReturn) plgMgr.ProcessData(updDb.GetType().Name, updDb, false, "ImportSettings", false);
			ok = ok && (ret.ErrorEncountered == false);

			updDb.DatabaseName = DbConnsMgr.BackupDatabaseConnection.DbName;
			ret = (UpdateDatabaseReturn) plgMgr.ProcessData(updDb.GetType().Name, updDb, false, "ImportSettings", false);
			ok = ok && (ret.ErrorEncountered == false);

			return ok;

		}

		/// <summary>
		/// Follows the same pattern as UpdateDatabases with CreateDatabase requests: both requests
		/// are sent, and both must report no error.
		/// </summary>
		private static bool CreateDatabases()
		{
			
			CreateDatabase crtDb = new CreateDatabase();
			crtDb.DatabaseName = DbConnsMgr.MainDatabaseConnection.DbName;
			crtDb.ServerName = DbConnsMgr.MainDatabaseConnection.Server;
			
			if(DbConnsMgr.MainDatabaseConnection.UseWinAuth)
			{
				crtDb.AuthenticationType = AuthenticationType.WindowsAuthentication;
			}
			else
			{
				crtDb.AuthenticationType = AuthenticationType.SqlServerAuthentication;
				crtDb.UserName = DbConnsMgr.MainDatabaseConnection.UserName;
				crtDb.Password = DbConnsMgr.MainDatabaseConnection.Password;
			}

			bool ok = true;

			DbMaintenancePlugin.DbMaintenancePlugin plgMgr = new DbMaintenancePlugin.DbMaintenancePlugin();

			CreateDatabaseReturn ret;

			ret = (CreateDatabaseReturn) plgMgr.ProcessData(crtDb.GetType().Name, crtDb, false, "ImportSettings", false);
			ok = ok && (ret.ErrorEncountered == false);

			crtDb.DatabaseName = DbConnsMgr.BackupDatabaseConnection.DbName;
			ret = (CreateDatabaseReturn) plgMgr.ProcessData(crtDb.GetType().Name, crtDb, false, "ImportSettings", false);
			ok = ok && (ret.ErrorEncountered == false);

			return ok;
		}

        /// <summary>
        /// Returns true when either database exists. Both names are checked with the main
        /// connection's server and credentials, and both checks always run.
        /// </summary>
        private static bool CheckIfDatabasesExists()
        {

            CheckDatabase crtDb = new CheckDatabase();
            crtDb.DatabaseName = DbConnsMgr.MainDatabaseConnection.DbName;
            crtDb.ServerName = DbConnsMgr.MainDatabaseConnection.Server;

            if (DbConnsMgr.MainDatabaseConnection.UseWinAuth)
            {
                crtDb.AuthenticationType = AuthenticationType.WindowsAuthentication;
            }
            else
            {
                crtDb.AuthenticationType = AuthenticationType.SqlServerAuthentication;
                crtDb.UserName = DbConnsMgr.MainDatabaseConnection.UserName;
                crtDb.Password = DbConnsMgr.MainDatabaseConnection.Password;
            }

            bool ok = false;

            DbMaintenancePlugin.DbMaintenancePlugin plgMgr = new DbMaintenancePlugin.DbMaintenancePlugin();

            CheckDatabaseReturn ret;

            ret = (CheckDatabaseReturn)plgMgr.ProcessData(crtDb.GetType().Name, crtDb, false, "ImportSettings", false);
            ok = ok || (ret.DatabaseExists);

            crtDb.DatabaseName = DbConnsMgr.BackupDatabaseConnection.DbName;
            ret = (CheckDatabaseReturn)plgMgr.ProcessData(crtDb.GetType().Name, crtDb, false, "ImportSettings", false);
            ok = ok || (ret.DatabaseExists);

            return ok;
        }

		/// <summary>
		/// Blanks the server, name, user and password of both connections, sets ShowAtStartup to 1
		/// and flushes; UseWinAuth is left as it was. Exceptions are logged and not rethrown, so
		/// the caller still goes on to return exit code 3.
		/// </summary>
		private static void ResetDbSettings()
		{
			try
			{
				NSESMSettings.NSAdvancedSettings.NSInitializer.O_Initializer.ShowAtStartup = "1";

				DbConnInfo dbInfo = DbConnsMgr.MainDatabaseConnection;

				dbInfo.Server = "";
				dbInfo.DbName = "";
				dbInfo.UserName = "";
				dbInfo.Password = "";

				DbConnsMgr.MainDatabaseConnection = dbInfo;

				dbInfo = DbConnsMgr.BackupDatabaseConnection;

				dbInfo.Server = "";
				dbInfo.DbName = "";
				dbInfo.UserName = "";
				dbInfo.Password = "";

				DbConnsMgr.BackupDatabaseConnection = dbInfo;

				ConfigMgr.FlushSettings();
			}
			catch(Exception ex)
			{
				LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
			}
		}
	}
}
