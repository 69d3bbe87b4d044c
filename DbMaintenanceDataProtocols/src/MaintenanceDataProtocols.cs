/*
 * Plain data objects passed in and out of database maintenance operations. Each operation has a
 * request class that extends MaintenanceDPBase, which carries server, login and database settings,
 * and a reply class that extends MaintenanceDPReturnBase, which carries an error flag and error
 * kind plus any results for that operation. The enums give both sides one set of codes, with extra
 * names mapped onto the same numbers. There is no logic beyond properties that read and write
 * private fields.
 */
using System;

namespace DbMaintenanceDataProtocols 
{
	/// <summary>
	/// Connection and target settings shared by every request type. No value is checked here, so
	/// null or empty strings pass through unchanged to whatever reads them.
	/// </summary>
	[Serializable]
	public class MaintenanceDPBase
	{
		private string m_serverName;

		public string ServerName 
		{ 
			get { return m_serverName; }
			set { m_serverName = value; }
		}

		private AuthenticationType m_authenticationType;
		
		public AuthenticationType AuthenticationType 
		{ 
			get { return m_authenticationType; }
			set { m_authenticationType = value; }
		}

		/// <summary>
		/// UserName and Password are kept as given, and nothing in this class ties them to
		/// AuthenticationType.
		/// </summary>
		private string m_userName;

		public string UserName 
		{ 
			get { return m_userName; }
			set { m_userName = value; }
		}

		private string m_password;

		public string Password 
		{ 
			get { return m_password; }
			set { m_password = value; }
		}

		private string m_databaseName;

		public string DatabaseName 
		{ 
			get { return m_databaseName; }
			set { m_databaseName = value; }
		}

	}


	public class CheckDatabase : MaintenanceDPBase
	{

	}

	/// <summary>
	/// Result fields shared by every reply type. ErrorType defaults to 0, which is
	/// CannotConnectToServer, so it only means something when ErrorEncountered is true.
	/// </summary>
	[Serializable]
	public class MaintenanceDPReturnBase
	{
		private bool m_errorEncountered;

		/// <summary>
		/// The field is already false by default; either way, a new reply reports success until a
		/// handler sets the flag.
		/// </summary>
		public MaintenanceDPReturnBase()
		{
			m_errorEncountered = false;
		}

		public bool ErrorEncountered 
		{ 
			get { return m_errorEncountered; }
			set { m_errorEncountered = value; }
		}

		private ErrorType m_errorType;

		public ErrorType ErrorType 
		{ 
			get { return m_errorType; }
			set { m_errorType = value; }
		}

	}

	public class CheckDatabaseReturn : MaintenanceDPReturnBase 
	{
		/// <summary>
		/// A reply that is never filled in reads DatabaseType asciiDatabase (0), with both flags
		/// false.
		/// </summary>
		private DatabaseType m_databaseType;
		private bool m_databaseExists;
		private bool m_structureOk;

		public bool DatabaseExists 
		{ 
			get { return m_databaseExists; }
			set { m_databaseExists = value; }
		}

		public bool StructureOk 
		{ 
			get { return m_structureOk; }
			set { m_structureOk = value; }
		}

		public DatabaseType DatabaseType 
		{ 
			get { return m_databaseType; }
			set { m_databaseType = value; }
		}

	}

	[Serializable]
	public class CompactDatabase : MaintenanceDPBase
	{
	}

	[Serializable]
	public class CompactDatabaseReturn : MaintenanceDPReturnBase
	{
	}

	[Serializable]
	public class CreateDatabase : MaintenanceDPBase
	{
	}

	[Serializable]
	public class CreateDatabaseReturn : MaintenanceDPReturnBase
	{
	}

	[Serializable]
	public class DeleteDatabase : MaintenanceDPBase
	{
	}

	[Serializable]
	public class DeleteDatabaseReturn : MaintenanceDPReturnBase
	{
	}

	[Serializable]
	public class DetachDatabase : MaintenanceDPBase
	{
	}

	[Serializable]
	public class DetachDatabaseReturn : MaintenanceDPReturnBase
	{
	}

	[Serializable]
	public class GetDatabaseType : MaintenanceDPBase
	{
	}

	[Serializable]
	public class GetDatabaseTypeReturn : MaintenanceDPReturnBase
	{
		private DatabaseType m_type;

		public DatabaseType Type 
		{ 
			get { return m_type; }
			set { m_type = value; }
		}

	}
	public class GetSQLServerVersion : MaintenanceDPBase
	{
	}

	public class GetSqlServerVersionReturn : MaintenanceDPReturnBase
	{
		/// <summary>
		/// Version stays null and Supported stays false until a handler sets them.
		/// </summary>
		private string m_version;
		private bool m_supported;

		public bool Supported 
		{ 
			get { return m_supported; }
			set { m_supported = value; }
		}

		public string Version 
		{ 
			get { return m_version; }
			set { m_version = value; }
		}

	}

	[Serializable]
	public class RenameDatabase : MaintenanceDPBase
	{
		/// <summary>
		/// NewName is the name to rename to, while DatabaseName from the base class names the
		/// current database.
		/// </summary>
		private string m_newName;

		public string NewName 
		{ 
			get { return m_newName; }
			set { m_newName = value; }
		}

	}

	[Serializable]
	public class RenameDatabaseReturn : MaintenanceDPReturnBase
	{
	}

	[Serializable]
	public class UpdateDatabase : MaintenanceDPBase
	{
	}

	[Serializable]
	public class UpdateDatabaseReturn : MaintenanceDPReturnBase
	{
	}

	/// <summary>
	/// Several names share each number, so Enum.Parse accepts any of them, but ToString on a shared
	/// value may return any of its names. Compare values, not names.
	/// </summary>
	public enum ErrorType
	{
		CannotConnectToServer = 0,
		DatabaseNotFound = 1,
		CannotDeleteDatabase = 2,
		CannotCreateDatabase = 3,
		CannotCreateDatabaseStructure = 4,
		CannotCreateTable = 5,
		CannotUpdateTable = 6,
		CannotCompactDatabase = 7,
		CannotDetachDatabase = 8,
		SourceDatabaseArleadyExists = 9,
		SqlAuthLoginFailed = 10,
		// Names the plug-in (DbMaintenancePlugin) and the console (EventBrowserUtils, ConfigDatabase) use for the same errors.
		Connection = CannotConnectToServer,
		ErrorConnection = CannotConnectToServer,
		unableToConnect = CannotConnectToServer,
		DatabaseNotExisting = DatabaseNotFound,
		DatabaseCreationFailed = CannotCreateDatabase,
		DatabaseStructureSetFailed = CannotCreateDatabaseStructure,
		DatabaseUpdateFailed = CannotUpdateTable,
		ErrorUpdatingDatabase = CannotUpdateTable,
		CompactingFailed = CannotCompactDatabase
	}

	/// <summary>
	/// None is 0, so a request whose AuthenticationType is never set carries None. Some aliases
	/// differ only by case, because Enum.Parse is case-sensitive by default.
	/// </summary>
	public enum AuthenticationType
	{
		None = 0,
		SQLServer = 1,
		Windows = 2,
		// Names the plug-in (DbMaintenancePlugin), ImportSettings, ConfigDatabase and ImportExport use for the same two kinds.
		SqlServer = SQLServer,
		SqlServerAuthentication = SQLServer,
		SQLAuthentication = SQLServer,
		SQLAUTHENTICATION = SQLServer,
		WindowsAuthentication = Windows,
		WINDOWSAUTHENTICATION = Windows
	}

	[Serializable]
	public enum DatabaseType
	{
		/// <summary>
		/// Unicode and UNICODE both equal unicodeDatabase (1), while INVALID is a separate third
		/// value, 2.
		/// </summary>
		asciiDatabase = 0,
		unicodeDatabase = 1,
		UNICODE = unicodeDatabase,
		Unicode = unicodeDatabase,
		/// <summary>The plug-in's answer when the events table holds no Unicode ext_tags column.</summary>
		INVALID = 2
	}
}
