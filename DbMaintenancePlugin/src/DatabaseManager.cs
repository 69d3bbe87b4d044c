/*
 * Carries out database maintenance requests (type lookup, server version check, compact, create,
 * rename, detach, update, check, delete) by driving one shared DatabaseUpdater and packing each
 * outcome into a matching return object. Every operation opens a server connection from its
 * request, does its work and calls DisconnectFromServer on the success path before returning. Work
 * that reads from a named database first selects it with UseDatabase. Failures are reported
 * through ErrorEncountered and an ErrorType in the return object, and a failed connection always
 * yields ErrorType.Connection.
 */
using System;
using DbMaintenanceDataProtocols;

namespace DbMaintenancePlugin
{
    public class DatabaseManager
    {
        private DatabaseUpdater m_updater;
        private bool m_isInitialized;

        /// <summary>
        /// Creating the updater may throw. The exception is logged by its message only and
        /// swallowed, which leaves m_updater null and IsInitialized false, so the plug-in itself
        /// still constructs.
        /// </summary>
        public DatabaseManager()
        {
            try
            {
                m_updater = new DatabaseUpdater();
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
            }

            m_isInitialized = !(null == m_updater);
        }

        /// <summary>
        /// A missing database yields DatabaseNotExisting with Type left at its default. Otherwise
        /// the database is selected with UseDatabase before GetDatabaseType is called, because the
        /// type query has no database name of its own.
        /// </summary>
        public GetDatabaseTypeReturn GetDatabaseType(GetDatabaseType data)
        {
            GetDatabaseTypeReturn r = new GetDatabaseTypeReturn();
            if(m_updater.ConnectToServer(data))
            {
                if(m_updater.CheckIfDatabaseExists(data.DatabaseName))
                {
                    m_updater.UseDatabase(data.DatabaseName);
                    r.Type = m_updater.GetDatabaseType();
                }
                else
                {
                    r.ErrorEncountered = true;
                    r.ErrorType = ErrorType.DatabaseNotExisting;
                }

                m_updater.DisconnectFromServer();
            }
            else
            {
                r.ErrorEncountered = true;
                r.ErrorType = ErrorType.Connection;
            }

            return r;
        }

        /// <summary>
        /// Version carries the server's string unchanged. Support is decided on a separate,
        /// possibly padded copy of it.
        /// </summary>
        public GetSqlServerVersionReturn GetSQLServerVersion(GetSQLServerVersion data)
        {
            GetSqlServerVersionReturn r = new GetSqlServerVersionReturn();
            if(m_updater.ConnectToServer(data))
            {
                string version = m_updater.GetSqlServerVersion();
                r.Version = version;
                // A single-digit major version has its dot at index 1 and is padded so that a text
                // comparison orders it correctly. For example, "9.00.1399" becomes "09.00.1399"
                // and is supported, while "8.00.194" becomes "08.00.194" and is not. "10.50.1600"
                // is left as it is and compares above "09".
                if(version.IndexOf(".") == 1)
                {
                    version = "0" + version;
                }
                // CompareTo uses the current culture, which ProcessData sets to en-US for the
                // call.
                r.Supported = (version.CompareTo("09") >= 0);
                m_updater.DisconnectFromServer();
            }
            else
            {
                r.ErrorEncountered = true;
                r.ErrorType = ErrorType.Connection;
            }

            return r;
        }

        /// <summary>
        /// Compaction is attempted only on an existing database. A false result from the updater
        /// becomes CompactingFailed.
        /// </summary>
        public CompactDatabaseReturn CompactDatabase(CompactDatabase data)
        {
            CompactDatabaseReturn r = new CompactDatabaseReturn();
            if(m_updater.ConnectToServer(data))
            {
                if(m_updater.CheckIfDatabaseExists(data.DatabaseName))
                {
                    if(!m_updater.CompactDatabase(data.DatabaseName))
                    {
                        r.ErrorEncountered = true;
                        r.ErrorType = ErrorType.CompactingFailed;
                    }
                }
                else
                {
                    r.ErrorEncountered = true;
                    r.ErrorType = ErrorType.DatabaseNotExisting;
                }

                m_updater.DisconnectFromServer();
            }
            else
            {
                r.ErrorEncountered = true;
                r.ErrorType = ErrorType.Connection;
            }

            return r;
        }

        /// <summary>
        /// Both updater calls signal success with 0. The structure is built only after the database
        /// was created and selected, and each step maps a nonzero result to its own ErrorType.
        /// </summary>
        public CreateDatabaseReturn CreateDatabase(CreateDatabase data)
        {
            CreateDatabaseReturn r = new CreateDatabaseReturn();
            if(m_updater.ConnectToServer(data))
            {
                    if(m_updater.CreateDatabase(data.DatabaseName) != 0)
                    {
                        r.ErrorEncountered = true;
                        r.ErrorType = ErrorType.DatabaseCreationFailed;
                    }
                    else
                    {
                        m_updater.UseDatabase(data.DatabaseName);
                        if(m_updater.CreateDatabaseStructure(data.DatabaseName) != 0)
                        {
                            r.ErrorEncountered = true;
                            r.ErrorType = ErrorType.DatabaseStructureSetFailed;
                        }
                    }

                m_updater.DisconnectFromServer();
            }
            else
            {
                r.ErrorEncountered = true;
                r.ErrorType = ErrorType.Connection;
            }

            return r;
        }

        /// <summary>
        /// The rename's own result is not inspected, so ErrorEncountered stays false whenever the
        /// connection succeeds.
        /// </summary>
        public RenameDatabaseReturn RenameDatabase(RenameDatabase data)
        {
            RenameDatabaseReturn r = new RenameDatabaseReturn();
            if(m_updater.ConnectToServer(data))
            {
				m_updater.RenameDatabase(data.DatabaseName, data.NewName);
				m_updater.DisconnectFromServer();
            }
            else
            {
                r.ErrorEncountered = true;
                r.ErrorType = ErrorType.Connection;
            }

            return r;
        }

		/// <summary>
		/// As with RenameDatabase, the return object reflects only whether the connection
		/// succeeded.
		/// </summary>
		public DetachDatabaseReturn DetachDatabase ( DetachDatabase data )
		{
            DetachDatabaseReturn r = new DetachDatabaseReturn();
            if(m_updater.ConnectToServer(data))
            {
				m_updater.DetachDatabase(data.DatabaseName);
				m_updater.DisconnectFromServer();
            }
            else
            {
                r.ErrorEncountered = true;
                r.ErrorType = ErrorType.Connection;
            }

            return r;
		}

        /// <summary>
        /// The schema update runs only on an existing database, after it is selected. A false
        /// result becomes DatabaseUpdateFailed.
        /// </summary>
        public UpdateDatabaseReturn UpdateDatabase(UpdateDatabase data)
        {
            UpdateDatabaseReturn r = new UpdateDatabaseReturn();
            if (m_updater.ConnectToServer(data))
            {
                if (m_updater.CheckIfDatabaseExists(data.DatabaseName))
                {
                    m_updater.UseDatabase(data.DatabaseName);
                    if (!m_updater.UpdateDatabaseStructure(data.DatabaseName))
                    {
                        r.ErrorEncountered = true;
                        r.ErrorType = ErrorType.DatabaseUpdateFailed;
                    }
                }
                else
                {
                    r.ErrorEncountered = true;
                    r.ErrorType = ErrorType.DatabaseNotExisting;
                }

                m_updater.DisconnectFromServer();
            }
            else
            {
                r.ErrorEncountered = true;
                r.ErrorType = ErrorType.Connection;
            }

            return r;	
        }

        /// <summary>
        /// A missing database is not an error here: DatabaseExists is false, and StructureOk and
        /// DatabaseType keep their defaults. The structure check and type query run only after the
        /// database is selected.
        /// </summary>
        public CheckDatabaseReturn CheckDatabase(CheckDatabase data)
        {
            CheckDatabaseReturn r = new CheckDatabaseReturn();
            if (m_updater.ConnectToServer(data))
            {
                r.DatabaseExists = m_updater.CheckIfDatabaseExists(data.DatabaseName);
                if (r.DatabaseExists)
                {
                    m_updater.UseDatabase(data.DatabaseName);
                    r.StructureOk = m_updater.CheckDatabaseStructure();
                    r.DatabaseType = m_updater.GetDatabaseType();
                }

                m_updater.DisconnectFromServer();
            }
            else
            {
                r.ErrorEncountered = true;
                r.ErrorType = ErrorType.Connection;
            }

            return r;	
        }

        /// <summary>
        /// Deletion is attempted only when the database exists, and the updater's result is not
        /// examined.
        /// </summary>
        public DeleteDatabaseReturn DeleteDatabase(DeleteDatabase data)
        {
            DeleteDatabaseReturn r = new DeleteDatabaseReturn();
            if(m_updater.ConnectToServer(data))
            {
                if(m_updater.CheckIfDatabaseExists(data.DatabaseName))
                {
                    m_updater.DeleteDatabase(data.DatabaseName);
                }
                else
                {
                    r.ErrorEncountered = true;
                    r.ErrorType = ErrorType.DatabaseNotExisting;
                }

                m_updater.DisconnectFromServer();
            }
            else
            {
                r.ErrorEncountered = true;
                r.ErrorType = ErrorType.Connection;
            }

            return r;
        }

        /// <summary>
        /// False when the constructor could not create the updater. The operation methods call
        /// m_updater directly without consulting this flag.
        /// </summary>
        public bool IsInitialized
        {
            get { return m_isInitialized; }
        }
    }
}
