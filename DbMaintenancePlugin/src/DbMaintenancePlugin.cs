/*
 * Exposes the database maintenance operations to a plug-in host through IPluginInterface.
 * Initialize adds the accepted protocol names, which are the type names of the request classes, to
 * the host's configuration list. ProcessData later matches an incoming protocol name against those
 * same strings, casts the input to the matching request type and hands it to DatabaseManager. Each
 * call runs under the en-US culture, and any exception becomes a logged error and the value
 * 0xFFFFFFFF instead of propagating.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Threading;

namespace DbMaintenancePlugin
{
	/// <summary>
	/// The protocol identifiers come from Type.Name, the class name without its namespace, so
	/// renaming a request class changes its protocol string.
	/// </summary>
	internal class DataProtocols
	{
		public string CHECK_DATABASE;
		public string CREATE_DATABASE;
		public string UPDATE_DATABASE;
		public string DELETE_DATABASE;
		public string COMPACT_DATABASE;
        public string GET_DATABASE_TYPE;
        public string GET_SQL_SERVER_VERSION;

		public DataProtocols ()
		{
			CHECK_DATABASE = typeof(DbMaintenanceDataProtocols.CheckDatabase).Name;
			CREATE_DATABASE = typeof(DbMaintenanceDataProtocols.CreateDatabase).Name;
			UPDATE_DATABASE = typeof(DbMaintenanceDataProtocols.UpdateDatabase).Name;
			DELETE_DATABASE = typeof(DbMaintenanceDataProtocols.DeleteDatabase).Name;
			COMPACT_DATABASE = typeof(DbMaintenanceDataProtocols.CompactDatabase).Name;
            GET_DATABASE_TYPE = typeof(DbMaintenanceDataProtocols.GetDatabaseType).Name;
            GET_SQL_SERVER_VERSION = typeof(DbMaintenanceDataProtocols.GetSQLServerVersion).Name;
		}

		/// <summary>
		/// Appends all seven names in a fixed order. A null list is skipped rather than thrown on.
		/// </summary>
		public void GetDataProtocols( ArrayList protocols )
		{
			if(protocols != null)
			{
				protocols.Add(CHECK_DATABASE);
				protocols.Add(CREATE_DATABASE);
				protocols.Add(UPDATE_DATABASE);
				protocols.Add(DELETE_DATABASE);
				protocols.Add(COMPACT_DATABASE);
                protocols.Add(GET_DATABASE_TYPE);
                protocols.Add(GET_SQL_SERVER_VERSION);
			}
		}
	}

	public class DbMaintenancePlugin : IPluginInterface
	{
		#region private members
		private DataProtocols m_dataProtocols;
		private DatabaseManager m_databaseManager;
		#endregion

        #region constructor
		/// <summary>
		/// DatabaseManager catches its own construction failure, so building the plug-in succeeds
		/// even when the updater could not be created.
		/// </summary>
		public DbMaintenancePlugin()
		{
			m_dataProtocols = new DataProtocols();
			m_databaseManager = new DatabaseManager();
		}
        #endregion

        #region properties

        public string ImplementorName
		{
			get
			{
				return "Database Maintenance plug-in";
			}
		}
        #endregion

        #region public methods

        /// <summary>
        /// The argument is cast to ConfigurationObject, so any other type throws
        /// InvalidCastException here. Once the names are registered, 0 is returned.
        /// </summary>
        public ulong Initialize( object initializeObject )
		{
			ConfigurationObject confObj = (ConfigurationObject) initializeObject;
			m_dataProtocols.GetDataProtocols(confObj.DataProtocols);

			return 0;
		}

		public object ProcessData( string dataProtocol,  object inputObject, bool expectResults, string senderName, bool sync )
		{
            // The culture is forced to en-US for the whole dispatch, which fixes the
            // culture-sensitive comparison of server versions. The saved culture is restored on
            // both the normal path and the exception path.
            CultureInfo currentActiveCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            try
            {
                // A protocol that matches none of the checks below yields null.
                object retVal = null;

                // String == compares ordinally. A matched protocol with an input of the wrong type
                // throws InvalidCastException, which the catch below handles.
                if (dataProtocol == m_dataProtocols.CHECK_DATABASE)
                {
                    DbMaintenanceDataProtocols.CheckDatabase protocolObject = (DbMaintenanceDataProtocols.CheckDatabase)inputObject;
                    retVal = m_databaseManager.CheckDatabase(protocolObject);
                }
                if (dataProtocol == m_dataProtocols.CREATE_DATABASE)
                {
                    DbMaintenanceDataProtocols.CreateDatabase protocolObject = (DbMaintenanceDataProtocols.CreateDatabase)inputObject;
                    retVal = m_databaseManager.CreateDatabase(protocolObject);
                }
                if (dataProtocol == m_dataProtocols.UPDATE_DATABASE)
                {
                    DbMaintenanceDataProtocols.UpdateDatabase protocolObject = (DbMaintenanceDataProtocols.UpdateDatabase)inputObject;
                    retVal = m_databaseManager.UpdateDatabase(protocolObject);
                }
                if (dataProtocol == m_dataProtocols.DELETE_DATABASE)
                {
                    DbMaintenanceDataProtocols.DeleteDatabase protocolObject = (DbMaintenanceDataProtocols.DeleteDatabase)inputObject;
                    retVal = m_databaseManager.DeleteDatabase(protocolObject);
                }
                if (dataProtocol == m_dataProtocols.COMPACT_DATABASE)
                {
                    DbMaintenanceDataProtocols.CompactDatabase protocolObject = (DbMaintenanceDataProtocols.CompactDatabase)inputObject;
                    retVal = m_databaseManager.CompactDatabase(protocolObject);
                }
                if (dataProtocol == m_dataProtocols.GET_DATABASE_TYPE)
                {
                    DbMaintenanceDataProtocols.GetDatabaseType protocolObject = (DbMaintenanceDataProtocols.GetDatabaseType)inputObject;
                    retVal = m_databaseManager.GetDatabaseType(protocolObject);
                }
                if (dataProtocol == m_dataProtocols.GET_SQL_SERVER_VERSION)
                {
                    DbMaintenanceDataProtocols.GetSQLServerVersion protocolObject = (DbMaintenanceDataProtocols.GetSQLServerVersion)inputObject;
                    retVal = m_databaseManager.GetSQLServerVersion(protocolObject);
                }

                Thread.CurrentThread.CurrentCulture = currentActiveCulture;

                return retVal;
            }
            catch(Exception e)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
                Thread.CurrentThread.CurrentCulture = currentActiveCulture;
                // The error code is returned boxed as a ulong, so a caller can tell it apart from
                // a return object by its type.
                return 0xfffffffful;
            }
		}

		/// <summary>
		/// Only logs the shutdown and reports 0. No manager or updater state is touched.
		/// </summary>
		public ulong UnInitialize( object uninitializeObject )
		{
			LANDETROLog.LogInfo("{0} shutdown.", ImplementorName);	

			return 0;
        }

        #endregion
    }
}
