/*
 * Creates, checks, updates and maintains a SQL Server log database through one shared
 * SqlConnection in m_connection, which ConnectToServer opens and every other query method reuses,
 * so it has to succeed before any other call. The constructor loads named SQL scripts into
 * m_scripts and builds a map from schema type names to SQL types; tables come from the definitions
 * SchemaParser reads out of SchemaLoader.LogDatabaseSchema, while procedures and the view come
 * from the scripts. CreateDatabase makes an empty database, retrying with explicit file paths when
 * the plain create fails. CreateDatabaseStructure builds tables, indexes, tags, procedures and the
 * view, UpdateDatabaseStructure adds whatever is missing and recreates procedures and view, and
 * CheckDatabaseStructure reports whether all of them are present and match. Most methods catch and
 * log exceptions and report failure through a flag or code rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Data;
using System.Data.SqlClient;

using Selma.NSAdvancedSettings;
using Selma.LANDETRO.Log;
using selmcrmi.DbStructure;
using DbMaintenanceDataProtocols;

namespace DbMaintenancePlugin
{
  /// <summary>
  /// Database creation and updating.
  /// </summary>
  public class DatabaseUpdater
  {
    #region Private constants and members

    /// <summary>
    /// {0} is the table and {1} the column, so the index is named "&lt;column&gt;_index", the same
    /// name CreateIndexes and CheckIndexes compute; for table events and column USER this gives
    /// "create index [USER_index] on events ( [USER] )".
    /// </summary>
    const string SQL_QUERY_CREATE_INDEX =
      "create index [{1}_index] on {0} ( [{1}] )";

    /// <summary>
    /// The index name here is hard-coded and has to stay equal to DATE_TIME_INDEX_NAME, which
    /// CheckIndexes looks up; {1} and {2} are the date and time columns chosen by table family.
    /// </summary>
    const string SQL_QUERY_CREATE_DT_INDEX =
      "create index date_time_index on {0} ( {1}, {2} )";

    /// <summary>
    /// Counts sysindexes rows for table {0} with index name {1}; CheckIfIndexExists treats a count
    /// of exactly 1 as present.
    /// </summary>
    const string SQL_QUERY_CHECK_INDEX =
      "SELECT count(*) FROM sysindexes where ( id = OBJECT_ID( '{0}' ) ) AND ( NAME = '{1}' )";

    /// <summary>
    /// First attempt in CreateDatabase, letting the server pick default file locations; the
    /// collation is fixed to case-insensitive, accent-sensitive Latin1.
    /// </summary>
    const string SQL_QUERY_CREATE_DATABASE =
      "create database [{0}] COLLATE sql_latin1_general_cp1_ci_as";

    /// <summary>
    /// Fallback used by CreateDatabase: {1} and {3} are the logical names "&lt;db&gt;_dat" and
    /// "&lt;db&gt;_log", {2} and {4} the physical paths produced by GetDbDataAndLogFilePaths.
    /// </summary>
    const string SQL_QUERY_CREATE_DATABASE_WITH_FILES_SPECIFIED =
      "CREATE DATABASE [{0}] ON ( NAME = '{1}', FILENAME = '{2}') LOG ON ( NAME = '{3}', FILENAME = '{4}'  )";
    
    /// <summary>
    /// Applied by CreateDatabase right after a successful create, together with simple recovery.
    /// </summary>
    const string SQL_QUERY_DISABLE_AUTOSHRINK =
      "alter database [{0}] set auto_shrink off";

    const string SQL_QUERY_GET_EVENTS_TABLES =
      "select TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_TYPE='BASE TABLE' and TABLE_NAME like '%EVENTS'";

    const string SQL_QUERY_GET_TABLE =
      "select TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_TYPE='BASE TABLE' and TABLE_NAME = '{0}'";

    /// <summary>
    /// Run by CompactDatabase against the named database, which does not have to be the
    /// connection's current one.
    /// </summary>
    const string SQL_QUERY_SHRINK_DATABASE = "DBCC SHRINKDATABASE ([{0}])";

    const string SQL_QUERY_SET_SIMPLE_RECOVERY =
      "ALTER DATABASE [{0}] SET RECOVERY Simple";

    /// <summary>
    /// Returns the number of procedures with this name in the current database; CheckIfSpExists
    /// treats any nonzero count as present.
    /// </summary>
    const string SQL_QUERY_CHECK_IF_SP_EXISTS =
      "select count(*) from sysobjects where id = object_id(N'[{0}]') and OBJECTPROPERTY(id, N'IsProcedure') = 1";

    /// <summary>
    /// A definition stored in syscomments can span several rows, which is why GetSpDefinition
    /// concatenates every row it reads.
    /// </summary>
    const string SQL_QUERY_GET_SP_DEFINITION =
      "select text from dbo.syscomments c where c.id = object_id(N'[{0}]')";

    /// <summary>
    /// Counts syscomments rows for the named object; a long view spread over several rows still
    /// gives a nonzero count.
    /// </summary>
    const string SQL_QUERY_CHECK_IF_VIEW_EXISTS =
      "select count(*) from syscomments where id=object_id(N'[{0}]')";

    const string SQL_QUERY_GET_VIEW_DEFINITION =
      "select text from syscomments where id=object_id(N'[{0}]')";
    
    /// <summary>
    /// Returns one system type name such as "varchar"; UpdateDatabaseStructure compares it with
    /// "varchar" to decide whether the cache tables are dropped.
    /// </summary>
    const string SQL_QUERY_GET_COLUMN_TYPE =
      "SELECT top 1 TYPE_NAME(system_type_id) as type_name " +
      "FROM sys.tables AS t " +
      "INNER JOIN sys.columns c ON t.OBJECT_ID = c.OBJECT_ID " +
      "where c.name = '{0}' and t.name = '{1}'";

    /// <summary>
    /// Returns the server's product version; GetSqlServerVersion casts the scalar to string.
    /// </summary>
    const string SQL_QUERY_GET_VERSION =
      "SELECT  SERVERPROPERTY('productversion')";

    /// <summary>
    /// Procedure names are joined to script keys, so this one needs "Create_SP_Paging_Asc_Desc",
    /// its "_Unicode" variant and "Drop_SP_Paging_Asc_Desc" in m_scripts.
    /// </summary>
    const string SP_NAME_BROWSE_ALL = "Paging_Asc_Desc";

    /// <summary>
    /// Same key scheme: Create_SP_Paging_Cursor, Create_SP_Paging_Cursor_Unicode and
    /// Drop_SP_Paging_Cursor.
    /// </summary>
    const string SP_NAME_BROWSE = "Paging_Cursor";

    /// <summary>
    /// The view needs script keys Create_View_ALL_WINDOWS_EVENTS, its "_Unicode" variant and
    /// Drop_View_ALL_WINDOWS_EVENTS.
    /// </summary>
    const string VIEW_NAME_ALL_EVENTS = "ALL_WINDOWS_EVENTS";

    /// <summary>
    /// Looked up by CheckIndexes and has to match the name written into SQL_QUERY_CREATE_DT_INDEX.
    /// </summary>
    const string DATE_TIME_INDEX_NAME = "date_time_index";

    /// <summary>
    /// Lower-case names of tables whose date_time_index covers EVENT_DATE and EVENT_TIME; table
    /// names are lower-cased with the invariant culture before being compared against this list.
    /// </summary>
    string[] EVENTS_TABLE_NAMES     = {"events", "system_events", "application_events", "custom_logs", "file_replication_events", "dns_events", "directory_events" };

    /// <summary>
    /// Lower-case names of tables whose date_time_index covers DATE and TIME instead.
    /// </summary>
    string[] NON_EVENTS_TABLE_NAMES = {"w3celf_entries", "syslog_messages", "snmp_traps", "sql_server_audit", "oracle_audit" };

    //mapping from the ESMSPackature sql types to database types
    Dictionary<string, string> m_xmlToSqlTypeMap;
    //available scripts
    Dictionary<string, string> m_scripts; 

    /// <summary>
    /// Shared by every query method; it stays null until ConnectToServer runs, and its current
    /// database is whatever the last UseDatabase call selected.
    /// </summary>
    SqlConnection m_connection;
    #endregion

    #region Constructors, structure initialization

    /// <summary>
    /// Errors while building the map or loading scripts are only logged, so the object is still
    /// returned; m_scripts then holds the scripts added before the failure, or stays null if the
    /// failure came before the dictionary was created.
    /// </summary>
    public DatabaseUpdater()
    {
      try
      {
        InitXmlToSqlTypeMap();

        SqlScriptsManager manager = new SqlScriptsManager();
        List<SqlScriptData> scripts = manager.LoadSqlScripts();
        m_scripts = new Dictionary<string, string>();
        
        foreach (SqlScriptData script in scripts)
        {
          // The indexer replaces earlier entries, so a later script with a duplicate Name wins
          // instead of throwing.
          m_scripts[script.Name] = script.Sql;
          LANDETROLog.LogInfo("Script {0} added", script.Name);
        }
      }
      catch(Exception exception)
      {
        LANDETROLog.LogError("Unexpected exception: {0}", exception.Message);
      }
    }

    void InitXmlToSqlTypeMap()
    {
      // Only the exact value "1" selects nvarchar and ntext; any other value, including null or
      // empty, selects varchar and text. This decides the types of columns created here, while the
      // Unicode script variants are chosen from the live database through GetDatabaseType.
      bool isUnicode = (NSESMSettings.NSAdvancedSettings.NSDbMaintenance.O_DbMaintenance.UnicodeDatabase == "1");

      m_xmlToSqlTypeMap = new Dictionary<string, string>();
      // Keys are the SchemaTypeName values of column definitions; ID and int both become int, and
      // date, time and dateTime all become datetime.
      m_xmlToSqlTypeMap["ID"] = "int";
      m_xmlToSqlTypeMap["int"] = "int";
      m_xmlToSqlTypeMap["long"] = "bigint";
      m_xmlToSqlTypeMap["date"] = "datetime";
      m_xmlToSqlTypeMap["time"] = "datetime";
      m_xmlToSqlTypeMap["dateTime"] = "datetime";
      if (isUnicode)
      {
        m_xmlToSqlTypeMap["ShortString"] = "nvarchar";
        m_xmlToSqlTypeMap["LongString"] = "ntext";
      }
      else
      {
        m_xmlToSqlTypeMap["ShortString"] = "varchar";
        m_xmlToSqlTypeMap["LongString"] = "text";
      }
    }

    #endregion

    #region Public methods
    /// <summary>
    /// No database is named in the string, so the connection opens on the login's default database
    /// and callers switch with UseDatabase; the format arguments skip index {1}.
    /// </summary>
    string CreateConnectionString(MaintenanceDPBase data)
    {
      string connectionString;
      //we will use SQL Server authentification, user name and password must be provided
      if (data.AuthenticationType == AuthenticationType.SqlServer)
      {
        // For server S, user U and password P this yields "Data Source=S;User ID=U;Password=P".
        connectionString = string.Format(
          "Data Source={0};User ID={2};Password={3}",
          data.ServerName, data.DatabaseName, data.UserName, data.Password);
      }
      else //integrated security...
      {
        connectionString = string.Format(
          "Data Source={0};Integrated Security=SSPI;",
          data.ServerName, data.DatabaseName);
      }
      return connectionString;
    }

    /// <summary>
    /// Escapes a value placed inside a quoted sql string literal.
    /// </summary>
    static string EscapeLiteral(string value)
    {
      // Doubles single quotes so the value stays inside a '...' literal; "O'Neil" becomes
      // "O''Neil", and null is returned unchanged.
      return (value == null) ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Escapes a value placed inside a bracketed sql identifier.
    /// </summary>
    static string EscapeIdentifier(string value)
    {
      // Doubles closing brackets so the value stays inside [ ]; "a]b" becomes "a]]b", and null is
      // returned unchanged.
      return (value == null) ? value : value.Replace("]", "]]");
    }

    /// <summary>
    /// Connects to the database server specified in data.ServerName.
    /// </summary>
    /// <returns>True when successful, otherwise false.</returns>
    public bool ConnectToServer(MaintenanceDPBase data)
    {
      bool success = true;

      try
      {
        // Any failure, whether a bad server name or a rejected login, is logged and reported as
        // false instead of being thrown.
        m_connection = new SqlConnection(CreateConnectionString(data));
        m_connection.Open();
      }
      catch (Exception exception)
      {
        LANDETROLog.LogError("Unexpected exception: {0}", exception.Message);
        success = false;
      }

      return success;
    }

    /// <summary>
    /// Disconnects from the server.
    /// </summary>
    public void DisconnectFromServer()
    {
      // Closes the connection shared by all methods; later calls need a new ConnectToServer.
      m_connection.Close();
    }

    /// <summary>
    /// Runs the "use database" command on the server.
    /// </summary>
    public void UseDatabase(string databaseName)
    {
      // Switches the current database of the shared connection for every later command, so it has
      // to run before table, procedure, view and index work. A CommandTimeout of 0 means the
      // command waits without limit, as it does throughout this class.
      string queryUse = string.Format("use [{0}]", EscapeIdentifier(databaseName));
      SqlCommand commandUse = new SqlCommand(queryUse, m_connection);
      commandUse.CommandTimeout = 0;
      commandUse.ExecuteNonQuery();
    }

    /// <summary>
    /// Deletes the specified database.
    /// </summary>
    /// <returns>True when successful, otherwise false.</returns>
    public bool DeleteDatabase(string databaseName)
    {
      bool success = true;

      try
      {
        // SQL Server refuses to drop a database that is in use, including by this connection, so
        // the error is logged and false returned.
        string query = string.Format("DROP DATABASE [{0}]", EscapeIdentifier(databaseName));
        SqlCommand command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0;
        command.ExecuteNonQuery();
      }
      catch (Exception exception)
      {
        LANDETROLog.LogError("Unexpected exception:{0}", exception.Message);
        success = false;
      }

      return success;
    }

    /// <summary>
    /// Checks if a database with the specified name exists.
    /// </summary>
    public bool CheckIfDatabaseExists( string databaseName )
    {
      bool exists = false;
    	
      try
      {
        // Both sides are lower-cased with the invariant culture, so the comparison against
        // sp_databases' first column ignores case.
        databaseName = databaseName.ToLower( CultureInfo.InvariantCulture );

        SqlCommand command = new SqlCommand("sp_databases", m_connection);
        command.CommandTimeout = 0 ;
	      command.CommandType = CommandType.StoredProcedure;
        SqlDataReader reader = command.ExecuteReader();

        while (reader.Read())
        {
          // Stops at the first match; the reader is closed after the loop either way.
          if (reader.GetString(0).ToLower(CultureInfo.InvariantCulture) == databaseName)
          {
            exists = true;
            break;
          }
        }

        reader.Close();

        if (exists == false)
        {
          LANDETROLog.LogWarning("Database does not exist");
        }
      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
        exists = false;
      }

      return exists;
    }

    /// <summary>
    /// Gets the sql server version.
    /// </summary>
    /// <returns>Sql server version - empty string on exception.</returns>
    public string GetSqlServerVersion()
    {
      string version = "";

      try
      {
        SqlCommand command = new SqlCommand(SQL_QUERY_GET_VERSION, m_connection);
        command.CommandTimeout = 0 ;

        // On any error, including a scalar that is not a string, the catch returns an empty string
        // instead.
        version = (string)command.ExecuteScalar();

        LANDETROLog.LogInfo("Server version is {0}", version);
      }      
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
        version = "";
      }
        
      return version;
    }

    public bool DetachDatabase(string databaseName)
    {
      bool success = true;
      try
      {
        // The name goes into a quoted literal, so quotes are doubled rather than brackets.
        string query = string.Format("EXEC sp_detach_db @dbname  = '{0}'", EscapeLiteral(databaseName));
        SqlCommand command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0 ;
        command.ExecuteNonQuery();
      }
      catch(Exception exception )
      {
        LANDETROLog.LogError("Unexpected exception : {0}", exception.Message);
        success = false;
      }


      return success;

    }

    public bool RenameDatabase(string databaseName,string newName)
    {
      bool success = true;
      try
      {
        // Both names are passed as quoted literals to sp_renamedb; a failure such as a name
        // already taken is logged and gives false.
        string query = string.Format("EXEC sp_renamedb @dbname  = '{0}', @newname = '{1}'", EscapeLiteral(databaseName), EscapeLiteral(newName));
        SqlCommand command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0 ;
        command.ExecuteNonQuery();
      }
      catch(Exception exception )
      {
        LANDETROLog.LogError("Unexpected exception : {0}", exception.Message);
        success = false;
      }


      return success;

    }
    
    /// <summary>
    /// Checks if a table with the specified name exists.
    /// </summary>
    /// <returns>True when exists, otherwise false.</returns>
    public bool CheckIfTableExists(string tableName)
    {
      bool exists = false;

      try
      {
        // sp_tables returns one row per matching table, so being able to read a first row means
        // the table exists; on an exception the result stays false.
        string query = string.Format("EXEC sp_tables @table_name = '{0}'", EscapeLiteral(tableName));
        SqlCommand command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0 ;
        SqlDataReader reader = command.ExecuteReader();
        exists = reader.Read();
        if( exists == false )
        {
          LANDETROLog.LogWarning("Table {0} not exist", tableName);
        }
        reader.Close();
      }
      catch( Exception exception )
      {
        LANDETROLog.LogException(exception);
      }

      return exists;
    }

    /// <summary>
    /// Checks if a column with the specified name exists in the table.
    /// </summary>
    /// <returns>True when exists, otherwise false.</returns>
    public bool CheckIfColumnExists( string tableName, string columnName )
    {
      bool exists = false;

      try
      {
        string query = 
          string.Format("EXEC sp_columns @table_name = '{0}', @column_name='{1}'", 
                         EscapeLiteral(tableName), EscapeLiteral(columnName));

        SqlCommand command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0 ;
        SqlDataReader reader = command.ExecuteReader();
        // Same pattern as CheckIfTableExists: at least one row from sp_columns means the column
        // exists.
        exists = reader.Read();
        if ( exists == false )
        {
          LANDETROLog.LogWarning("Column {0} not exist", columnName);
        }
        reader.Close();
      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
      }

      return exists;
    }

    /// <summary>
    /// Checks if a stored procedure with the specified name exists.
    /// </summary>
    /// <returns>True when exists, otherwise false.</returns>
    public bool CheckIfSpExists(string spName)
    {
      bool exists = false;

      try
      {
        // ExecuteScalar returns the int count, and any nonzero value means present; errors are
        // logged and leave false.
        string query = string.Format(SQL_QUERY_CHECK_IF_SP_EXISTS, spName);
        SqlCommand command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0 ;

        exists = ((int)command.ExecuteScalar() != 0);
      }
      catch (Exception exception)
      {
        LANDETROLog.LogError("Unexpected exception: {0}", exception.Message);
      }

      return exists;
    }

    /// <summary>
    /// Creates the stored procedure with the specified name.
    /// If stored procedure already exists, deletes it then creates it.
    /// </summary>
    void CreateSp(string spName)
    {
      // Existing procedures are dropped first because CREATE PROCEDURE fails on an existing name;
      // a missing script key or a failing script is logged and ends the method without rethrowing.
      try
      {
        string query;
        SqlCommand command;

        if (CheckIfSpExists(spName))
        {
          query = m_scripts["Drop_SP_" + spName];
          command = new SqlCommand(query, m_connection);
          command.CommandTimeout = 0 ;
          command.ExecuteNonQuery();
        }

        // The Unicode choice reads events.ext_tags, so tables have to exist before this runs;
        // otherwise GetDatabaseType yields INVALID and the plain script is used. Example:
        // Paging_Cursor on an ntext database uses key "Create_SP_Paging_Cursor_Unicode".
        bool isUnicode = (GetDatabaseType() == DbMaintenanceDataProtocols.DatabaseType.UNICODE);
        string s = "Create_SP_" + spName;
        if (isUnicode)
        {
          s += "_Unicode";
        }
        query = m_scripts[ s ];

        command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0 ;
        command.ExecuteNonQuery();
      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
      }
    }

    /// <summary>
    /// Gets the definition of the stored procedure with the specified name - empty string if it does not exist.
    /// </summary>
    string GetSpDefinition(string spName)
    {      
      // Concatenates every syscomments row into one string; it is empty when the procedure is
      // missing or the query fails.
      string definition = "";
      try
      {
        string query = string.Format(SQL_QUERY_GET_SP_DEFINITION, spName);
        SqlCommand command = new SqlCommand(query, m_connection );
        command.CommandTimeout = 0 ;

        SqlDataReader reader = command.ExecuteReader();
        definition = "";
        while(reader.Read())
        {
          definition += (string)reader["text"];
        }

        reader.Close();
      }
      catch(Exception exception)
      {
        LANDETROLog.LogException(exception);
      }

      return definition;
    }

    /// <summary>
    /// Checks if the stored procedure with the specified name is correct one. 
    /// </summary>
    bool CheckSp(string spName)
    {
      // Valid only when the stored text equals the script exactly, character for character; a
      // missing script key throws and is reported as invalid.
      bool valid = false;

      try
      {
        bool isUnicode = (GetDatabaseType() == DbMaintenanceDataProtocols.DatabaseType.UNICODE);
        string definition = GetSpDefinition(spName);
        string key;
        if (isUnicode)
        {
          key = string.Format("Create_SP_{0}_Unicode", spName);
        } 
        else
        {
          key = string.Format("Create_SP_{0}", spName);
        }
        valid = (definition == m_scripts[key]) ;
      }
      catch (Exception exception)
      {
        valid = false;
        LANDETROLog.LogException(exception);
      }

      return valid;
    }

    /// <summary>
    /// Checks if database structure is complete.
    /// </summary>
    /// <returns>True when database structure is valid, otherwise false.</returns>
    public bool CheckDatabaseStructure()
    {
      // Checks against whatever database the connection currently uses. It stops at the first
      // missing table, index or column, then checks each procedure and the view only while
      // everything before passed.
      bool structureValid = true;
      try
      {
        SchemaParser parser = new SchemaParser();

        parser.Parse(SchemaLoader.LogDatabaseSchema);

        foreach (TableDefinition tableDefinition in parser.Tables)
        {
          // Check if table exists
          if (CheckIfTableExists(tableDefinition.Name) == false)
          {
            structureValid = false;
            break;
          }

          if (CheckIndexes(tableDefinition) == false)
          {
            structureValid = false;
            break;
          }

          // This break leaves only the column loop; the check after it leaves the table loop.
          foreach (ColumnDefinition columnDefinition in tableDefinition.Columns)
          {
            if (CheckIfColumnExists( tableDefinition.Name, columnDefinition.Name) == false)
            {
              structureValid = false;
              break;
            }
          }

          if (structureValid == false)
          {
            break;
          }
        }
        
        // && short-circuits, so once a check has failed no further queries are sent.
        structureValid = structureValid && CheckIfSpExists(SP_NAME_BROWSE_ALL);
        if (structureValid)
        {
          structureValid = structureValid && CheckSp(SP_NAME_BROWSE_ALL);
        }

        structureValid = structureValid && CheckIfSpExists(SP_NAME_BROWSE);
        if (structureValid)
        {
          structureValid = structureValid && CheckSp(SP_NAME_BROWSE);
        }

        structureValid = structureValid && CheckIfViewExists(VIEW_NAME_ALL_EVENTS);
        if (structureValid)
        {
          structureValid = structureValid && CheckView(VIEW_NAME_ALL_EVENTS);
        }
      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
        structureValid = false;
      }

      return structureValid;
    }

    /// <summary>
    /// Writes the SQL type into the definition; an unknown SchemaTypeName throws
    /// KeyNotFoundException, which CreateTable or UpdateTable turn into false. Example:
    /// "LongString" becomes "ntext" when the database is Unicode.
    /// </summary>
    void AdjustColumnDefinition(ColumnDefinition columnDefinition)
    {
      string databaseType = m_xmlToSqlTypeMap[columnDefinition.SchemaTypeName];
      columnDefinition.StringTypeCode = databaseType;
    }

    /// <summary>
    /// Creates the sql query for table creation.
    /// </summary>
    string BuildCreateTableQuery(TableDefinition tableDefinition)
    {
      // Builds one CREATE TABLE from the definitions in order; a column of type ID that is a
      // not-null primary key with seed 1 and step 1 becomes "[ID] int primary key identity(1,1)
      // not null ".
      StringBuilder queryBuilder = new StringBuilder();

      queryBuilder.Append("create table ");
      queryBuilder.Append(tableDefinition.Name);
      queryBuilder.Append(" (");
      for (int i = 0; i < tableDefinition.Columns.Count; i++)
      {
        ColumnDefinition columnDefinition = (ColumnDefinition)tableDefinition.Columns[i];
        AdjustColumnDefinition(columnDefinition);
        queryBuilder.Append( '[' + columnDefinition.Name + ']' );
        queryBuilder.Append(" ");
        // Only ShortString columns get a length, so a length of 255 produces "nvarchar(255) " or
        // "varchar(255) "; lengths on other types are ignored.
        if (columnDefinition.HasLength && (columnDefinition.SchemaTypeName == "ShortString"))
        {
          queryBuilder.Append(string.Format("{0}({1}) ",
            columnDefinition.StringTypeCode, columnDefinition.Length));
        }
        else
        {
          queryBuilder.Append(columnDefinition.StringTypeCode);
          queryBuilder.Append(" ");
        }
        if (columnDefinition.IsPrimaryKey)
        {
          queryBuilder.Append("primary key ");
        }
        if (columnDefinition.AutoIncrement)
        {
          queryBuilder.Append(
            string.Format("identity({0},{1}) ",
            columnDefinition.AutoIncrementSeed,
            columnDefinition.AutoIncrementStep));
        }
        if (columnDefinition.SupportsNullValues)
        {
          queryBuilder.Append("null ");
        }
        else
        {
          queryBuilder.Append("not null ");
        }
        // Commas go between columns, so none follows the last one before the closing parenthesis.
        if (i < tableDefinition.Columns.Count - 1)
        {
          queryBuilder.Append(",");
        }
      }
      queryBuilder.Append(")");

      return queryBuilder.ToString();
    }

    /// <summary>
    /// Creates the sql query for table update.
    /// Update table consists of adding new columns.
    /// </summary>
    string BuildUpdateTableQuery( TableDefinition tableDefinition, out bool runQuery )
    {
      // Collects every column missing from the live table into one ALTER TABLE ... ADD statement,
      // costing one sp_columns round trip per schema column; runQuery tells the caller whether
      // anything was added.
      StringBuilder queryBuilder = new StringBuilder();

      queryBuilder.Append("alter table ");
      queryBuilder.Append(tableDefinition.Name + " add ");
      runQuery = false;
      for (int i = 0; i < tableDefinition.Columns.Count; i++)
      {
        ColumnDefinition columnDefinition = (ColumnDefinition)tableDefinition.Columns[i];
        if (CheckIfColumnExists( tableDefinition.Name, columnDefinition.Name ) == false)
        {
          runQuery = true;
          AdjustColumnDefinition(columnDefinition);
          queryBuilder.Append("[" + columnDefinition.Name + "]");
          queryBuilder.Append(" ");
          if (columnDefinition.HasLength && (columnDefinition.SchemaTypeName == "ShortString"))
          {
            queryBuilder.Append(string.Format("{0}({1}) ",
              columnDefinition.StringTypeCode, columnDefinition.Length));
          }
          else
          {
            queryBuilder.Append(columnDefinition.StringTypeCode);
            queryBuilder.Append(" ");
          }
          if (columnDefinition.IsPrimaryKey)
          {
            queryBuilder.Append("primary key ");
          }
          if (columnDefinition.AutoIncrement)
          {
            queryBuilder.Append(
              string.Format("identity({0},{1}) ",
              columnDefinition.AutoIncrementSeed,
              columnDefinition.AutoIncrementStep));
          }
          if (columnDefinition.SupportsNullValues)
          {
            queryBuilder.Append("null ");
          }
          else
          {
            queryBuilder.Append("not null ");
          }
          // Each added column ends with a comma, and the trailing one is removed after the loop.
          queryBuilder.Append(",");
        }
      }
      // Drops the final character: for "alter table t add [A] int null ," it removes the comma.
      // With nothing added it trims a space instead, and that string is not run because runQuery
      // is false.
      queryBuilder.Remove(queryBuilder.Length - 1, 1);

      return queryBuilder.ToString();
    }

    /// <summary>
    /// Creates the table based on the SchemaPackature data.
    /// </summary>
    /// <returns>False in case of exception, otherwise true.</returns>
    bool CreateTable(TableDefinition tableDefinition)
    {
      try
      {
        // Runs in order: create the table, create its indexes, then any extra script whose key is
        // the lower-cased table name. Index errors are caught inside CreateIndexes and do not make
        // this return false.
        string query = BuildCreateTableQuery(tableDefinition);
        SqlCommand command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0 ;
        command.ExecuteNonQuery();
        //... create proper table indexes
        CreateIndexes(tableDefinition);
        string tableName = tableDefinition.Name.ToLower(CultureInfo.InvariantCulture);
        // ... if is existing specific script for the table, run it
        if (m_scripts.ContainsKey(tableName))
        {
          string scriptName = m_scripts[tableName];
          SqlCommand script= new SqlCommand(scriptName, m_connection);
          script.CommandTimeout = 0 ;
          script.ExecuteNonQuery();
        }
        return true;
      }
      catch (Exception exception)
      {
        LANDETROLog.LogError("Error creating table {0} : {1}.", tableDefinition.Name, exception.Message);
        return false;
      }
    }

    /// <summary>
    /// Fills the tags table with the extended tags of DataFolder\extended_tags.xml, one row per tag id.
    /// </summary>
    void FillTags()
    {
      // All tags are parsed before any insert, so a malformed file inserts nothing; an insert
      // failure part way through leaves the earlier rows in place. Errors are only logged.
      try
      {
        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
        document.Load(selmcrmi.Config.DataFolder + "\\extended_tags.xml");
        Dictionary<int, string> tags = new Dictionary<int, string>();
        foreach (System.Xml.XmlElement entry in document.SelectNodes("/TagList/entries/TagEntry"))
        {
          // Keying by id means a repeated tagID keeps the last name and is inserted once; a
          // non-numeric id or a missing child element throws and ends the method.
          tags[int.Parse(entry["tagID"].InnerText, CultureInfo.InvariantCulture)] = entry["tagName"].InnerText;
        }
        foreach (KeyValuePair<int, string> tag in tags)
        {
          // Values are passed as parameters, so tag names need no escaping.
          SqlCommand command = new SqlCommand("INSERT INTO tags (TAG_ID, NAME) VALUES (@id, @name)", m_connection);
          command.Parameters.AddWithValue("@id", tag.Key);
          command.Parameters.AddWithValue("@name", tag.Value);
          command.ExecuteNonQuery();
        }
      }
      catch (Exception exception)
      {
        LANDETROLog.LogError("Error filling the tags table : {0}.", exception.Message);
      }
    }

    /// <summary>
    /// Checks if the view with the specified name exists.
    /// </summary>
    /// <returns>True when exists, otherwise false.</returns>
    bool CheckIfViewExists(string viewName)
    {
      bool exists = false;

      try
      {
        // Any nonzero count of syscomments rows for the name counts as existing.
        string query = string.Format(SQL_QUERY_CHECK_IF_VIEW_EXISTS, viewName);
        SqlCommand command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0 ;
        exists = ((int)command.ExecuteScalar() != 0);
      }
      catch (Exception exception)
      {
        exists = true;
        LANDETROLog.LogException(exception);
      }

      return exists;
    }

    /// <summary>
    /// Checks if the view with the specified name is correct one.
    /// </summary>
    bool CheckView(string viewName)
    {
      bool valid = false;

      try
      {
        // Rebuilds the view text from all its syscomments rows and compares it exactly with the
        // expected script, which is chosen by Unicode type just as in CheckSp.
        string query = string.Format(SQL_QUERY_GET_VIEW_DEFINITION, viewName);
        SqlCommand command = new SqlCommand(query, m_connection );
        command.CommandTimeout = 0 ;

        SqlDataReader reader = command.ExecuteReader();
        string definition = "";
        while( reader.Read() )
        {
          definition += (string)reader["text"];
        }
        reader.Close();

        bool isUnicode = (GetDatabaseType() == DbMaintenanceDataProtocols.DatabaseType.UNICODE);
        string key = "Create_View_" + viewName;
        if (isUnicode)
        {
          key += "_Unicode";
        }
        valid = (m_scripts[key] == definition);
      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
      }

      return valid;
    }

    /// <summary>
    /// Creates the view with the specified name.
    /// If view already exists, deletes it then creates it.
    /// </summary>
    void CreateView(string viewName)
    {
      try
      {
        string query;
        string key;

        // Drops first because CREATE VIEW fails on an existing name; ExecuteScalar is used for the
        // DDL and its result is ignored.
        if (CheckIfViewExists(viewName))
        {
          key = "Drop_View_" + viewName;
          query = m_scripts[key];
          SqlCommand deleteCommand = new SqlCommand(query, m_connection);
          deleteCommand.CommandTimeout = 0 ;
          deleteCommand.ExecuteScalar();
        }

        // The Unicode test reads the events table, so the view has to be created after the tables,
        // as both structure methods do.
        bool isUnicode = (GetDatabaseType() == DbMaintenanceDataProtocols.DatabaseType.UNICODE);
        key = "Create_View_" + viewName;
        if (isUnicode)
        {
          key += "_Unicode";
        }
        query = m_scripts[key];

        SqlCommand command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0 ;
        command.ExecuteScalar();
      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
      }
    }

    /// <summary>
    /// Checks if the table index with the specified name exists.
    /// </summary>
    /// <returns>True when exists, otherwise false.</returns>
    bool CheckIfIndexExists( string tableName, string indexName )
    {
      bool exists = false;
      
      try
      {
        SqlCommand command = new SqlCommand(
          string.Format(SQL_QUERY_CHECK_INDEX, tableName, indexName), m_connection);
        command.CommandTimeout = 0 ;
        // Only a count of exactly 1 means present; a query error leaves false and also logs the
        // warning below.
        exists = (((int)command.ExecuteScalar() == 1) );
      }
      catch (Exception exception)
      {
        LANDETROLog.LogError("Unexpected exception: {0}", exception.Message);
      }

      if (exists == false)
      {
        LANDETROLog.LogWarning("Index {0} does not exists", indexName);
      }

      return exists;
    }

    /// <summary>
    /// Creates the indexes of the indexed columns and the date-time index for the table.
    /// </summary>
    void CreateIndexes(TableDefinition tableDefinition)
    {
      // Creates the missing per-column indexes first, then at most one date-time index chosen by
      // table family; a table in neither list gets only column indexes. Any exception stops the
      // remaining indexes and is only logged.
      try
      {
        SqlCommand command;
        string query;
        string indexName;
        foreach (ColumnDefinition columnDefinition in tableDefinition.Columns)
        {
          if (columnDefinition.Index == true)
          {
            // The name matches the one SQL_QUERY_CREATE_INDEX builds, so the existence check and
            // the create refer to the same index.
            indexName = string.Format("{0}_index", columnDefinition.Name);
            if (CheckIfIndexExists(tableDefinition.Name, indexName) == false)
            {
              query = string.Format(SQL_QUERY_CREATE_INDEX,
                              tableDefinition.Name,
                              columnDefinition.Name);

              command = new SqlCommand(query, m_connection);
              command.CommandTimeout = 0 ;
              command.ExecuteNonQuery();

              LANDETROLog.LogInfo("Index {0} created!", indexName);
            }
            else
            {
              LANDETROLog.LogInfo("Index {0} arleady exists!", indexName);
            }
          }
        }

        // Build the date-time index for the eventlog tables
        if (Array.IndexOf<string>(
              this.EVENTS_TABLE_NAMES, 
              tableDefinition.Name.ToLower( CultureInfo.InvariantCulture ) ) >= 0)
        {
          // Event-log tables get the index over EVENT_DATE and EVENT_TIME; the log message uses
          // the constant name, which matches the name in the query text.
          query = string.Format(SQL_QUERY_CREATE_DT_INDEX,
                                   tableDefinition.Name,
                                   "EVENT_DATE",
                                   "EVENT_TIME");

          command = new SqlCommand(query, m_connection);
          command.CommandTimeout = 0 ;
          command.ExecuteNonQuery();

          LANDETROLog.LogInfo("Index {0} created!", DATE_TIME_INDEX_NAME);
        }

        // Build the date-time index for the other log tables
        if (Array.IndexOf<string>(
              this.NON_EVENTS_TABLE_NAMES, 
              tableDefinition.Name.ToLower( CultureInfo.InvariantCulture ) ) >= 0)
        {
          // The other log tables store their timestamp as DATE and TIME, so those columns are
          // indexed instead.
          query = string.Format(SQL_QUERY_CREATE_DT_INDEX,
                                   tableDefinition.Name,
                                   "DATE",
                                   "TIME");

          command = new SqlCommand(query, m_connection);
          command.CommandTimeout = 0 ;
          command.ExecuteNonQuery();

          LANDETROLog.LogInfo("Index {0} created!", DATE_TIME_INDEX_NAME);
        }

      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
      }
    }

    /// <summary>
    /// Checks if all necessary indexes are created.
    /// </summary>
    bool CheckIndexes(TableDefinition tableDefinition)
    {
      // Starts true, so a table with no indexed columns and in neither list passes. Each indexed
      // column's "<column>_index" is checked, stopping at the first missing one.
      bool allIndexesOk = true;

      try
      {
        string indexName;
        foreach (ColumnDefinition columnDefinition in tableDefinition.Columns)
        {
          if (columnDefinition.Index == true)
          {
            indexName = string.Format("{0}_index", columnDefinition.Name);
            allIndexesOk = allIndexesOk && CheckIfIndexExists(tableDefinition.Name,
                                                              indexName);

            if (allIndexesOk == false)
            {
              break;
            }
          }
        }

        // Because allIndexesOk is && ed in again below, the date_time_index is queried only when
        // the column indexes passed and the table is in either list; for application_events with
        // all column indexes present, it is checked too.
        if ((allIndexesOk == true && Array.IndexOf<string>(
                                      this.EVENTS_TABLE_NAMES,
                                      tableDefinition.Name.ToLower( CultureInfo.InvariantCulture ) ) >= 0) ||
            Array.IndexOf<string>(
                this.NON_EVENTS_TABLE_NAMES,
                tableDefinition.Name.ToLower( CultureInfo.InvariantCulture ) ) >= 0)
        {
          allIndexesOk = allIndexesOk && CheckIfIndexExists(tableDefinition.Name,
                                                            DATE_TIME_INDEX_NAME);
        }
      }
      catch (Exception exception)
      {
        LANDETROLog.LogError("Unexpected exception: {0}", exception.Message);
      }

      return allIndexesOk;
    }

    /// <summary>
    /// Updates the table column names using the specified table definition.
    /// </summary>
    /// <returns>False in case of exceptions, otherwise true.</returns>
    bool UpdateTable(TableDefinition tableDefinition)
    {
      // Adds missing columns first, then recreates indexes only when CheckIndexes reports one
      // missing. CreateIndexes logs its own failures, so this still returns true in that case.
      try
      {
        //... and all database columns exist
        bool runQuery;
        string query = BuildUpdateTableQuery(tableDefinition, out runQuery);
        if (runQuery)
        {
          LANDETROLog.LogInfo("Running update table query: {0}", query);
          SqlCommand command = new SqlCommand(query, m_connection);
          command.CommandTimeout = 0 ;
          command.ExecuteNonQuery();
        }

        //... > check indexes...
        if (CheckIndexes(tableDefinition) == false)
        {
          CreateIndexes(tableDefinition);
        }

        return true;
      }
      catch (Exception exception)
      {
        LANDETROLog.LogError("Error updating table {0} : {1}.", tableDefinition.Name, exception.Message);
        return false;
      }
    }

    /// <summary>
    /// Creates the database with the specified name.
    /// </summary>
    /// <returns>0 when created successfully, (uint)-1 in case of abort.</returns>
    public ulong CreateDatabase(string databaseName)
    {
      // Returns 0 on success; unchecked((uint)-1) is 4294967295, which is widened to ulong and so
      // differs from ulong.MaxValue.
      ulong error = 0;

      try
      {
        string query;
        SqlCommand command;

        try
        {
          query = string.Format( SQL_QUERY_CREATE_DATABASE, EscapeIdentifier(databaseName) );
          command = new SqlCommand(query, m_connection);
          command.CommandTimeout = 0 ;
          command.ExecuteNonQuery();
        }
        catch (Exception exception)
        {
          // Create database query could fail because database files are
          // at non-default location.  We'll retry with explicit file paths.
          LANDETROLog.LogExceptionAsWarning(exception);

          string dataFilePath, logFilePath;
          // The new paths reuse the directories of the current database's files, with fresh unique
          // file names.
          if (GetDbDataAndLogFilePaths(databaseName, out dataFilePath, out logFilePath))
          {
            LANDETROLog.LogInfo("New SQL file paths: data path= '{0}', log path ='{1}'.", dataFilePath, logFilePath);
            query = string.Format( SQL_QUERY_CREATE_DATABASE_WITH_FILES_SPECIFIED,
                                   EscapeIdentifier(databaseName),
                                   EscapeLiteral(databaseName + "_dat"),
                                   EscapeLiteral(dataFilePath),
                                   EscapeLiteral(databaseName + "_log"),
                                   EscapeLiteral(logFilePath) );
            LANDETROLog.LogInfo("Executing query: {0}", query);
            command = new SqlCommand( query, m_connection );
            // The retry keeps the default command timeout; if it throws, the outer catch logs the
            // error and returns the failure code.
            command.ExecuteNonQuery();
          }
          else
          {
            LANDETROLog.LogError("Unable to determine needed information for database creation.");
            error = unchecked((uint)-1) ;
          }
        }

        if( 0 == error )
        {
          // Recovery and auto-shrink run only after one of the create attempts succeeded; both
          // name the database explicitly, so no UseDatabase is needed.
          query = string.Format(SQL_QUERY_SET_SIMPLE_RECOVERY, EscapeIdentifier(databaseName));
          command = new SqlCommand(query, m_connection);
          command.CommandTimeout = 0 ;
          command.ExecuteNonQuery();

          query = string.Format(SQL_QUERY_DISABLE_AUTOSHRINK, EscapeIdentifier(databaseName));
          command = new SqlCommand(query, m_connection);
          command.CommandTimeout = 0 ;
          command.ExecuteNonQuery();
        }
      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
        error = unchecked((uint)-1) ;
      }

      return error;
    }

    /// <summary>
    /// Creates the database structure using the Xml schema document.
    /// </summary>
    /// <returns>0 when created successfully, (uint)-1 in case of abort.</returns>
    public ulong CreateDatabaseStructure(string databaseName)
    {
      // Tables are created before the procedures and view because those pick their Unicode scripts
      // from the events table. CreateTable, FillTags, CreateSp and CreateView catch their own
      // errors, so only an exception outside them, such as one from schema parsing, returns
      // 4294967295.
      ulong error = 0;

      try
      {
        SchemaParser parser = new SchemaParser();

        parser.Parse(SchemaLoader.LogDatabaseSchema);

        foreach (TableDefinition tableDefinition in parser.Tables)
        {
          // The CreateTable result is not checked, so one failed table does not stop the others.
          CreateTable(tableDefinition);
        }
        //fill the extended tags dictionary
        FillTags();

        //create stored procedures for paging
        CreateSp(SP_NAME_BROWSE);
        CreateSp(SP_NAME_BROWSE_ALL);
        //create view for all events
        CreateView(VIEW_NAME_ALL_EVENTS);
      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
        error = unchecked((uint)-1) ;
      }

      return error;
    }

    /// <summary>
    /// Returns the list of event table prefixes.
    /// </summary>
    List<string> GetEventsTablePrefixes()
    {
      // Strips "EVENTS" and then underscores from each matching name: "SYSTEM_EVENTS" gives
      // "SYSTEM", and a table named exactly "EVENTS" gives an empty prefix that is still added.
      // Query errors are not caught here and reach the caller.
      string query = SQL_QUERY_GET_EVENTS_TABLES;
      SqlCommand command = new SqlCommand(query, m_connection);
      command.CommandTimeout = 0 ;
      SqlDataReader reader = command.ExecuteReader();
      List<string> tablePrefixes = new List<string>();
      while( reader.Read() )
      {
        string prefix = reader.GetString(0);
        prefix = prefix.Replace("EVENTS", "");
        if (prefix.Length != 0)
        {
          prefix = prefix.Replace("_", "");
        }
        tablePrefixes.Add(prefix);
      }
      reader.Close();

      return tablePrefixes;
    }
    /// <summary>
    /// Compacts the specified database.
    /// </summary>
    public bool CompactDatabase(string databaseName)
    {
      bool success = true;

      try
      {
        // Shrinking can take long, and the timeout of 0 lets it run to completion; failures are
        // logged and give false.
        string query = string.Format(SQL_QUERY_SHRINK_DATABASE, EscapeIdentifier(databaseName) );
        SqlCommand command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0 ;
        command.ExecuteNonQuery();
      }
      catch( Exception exception )
      {
        LANDETROLog.LogException(exception);
        success = false;
      }

      return success;
    }


    public void DropTable(string tableName)
    {
      try
      {
        // The name goes into the statement without brackets; errors such as a missing table are
        // only logged.
        string query = String.Format("drop table {0}",tableName);

        SqlCommand command = new SqlCommand(query, m_connection);
        command.CommandTimeout = 0 ;
        command.ExecuteNonQuery();
      }
      catch( Exception exception )
      {
        LANDETROLog.LogError("Unexpected exception: {0}", exception.Message);
      }
    }
    /// <summary>
    /// Updates the database structure using the Xml schema document.
    /// Updates existing tables, creates tables and columns if they do not exist,
    /// then recreates the stored procedures and the view.
    /// </summary>
    /// <returns>True when updated successfully, otherwise false.</returns>
    public bool UpdateDatabaseStructure(string databaseName)
    {
      bool success = true;
       
      try
      {
        bool isUnicode = (NSESMSettings.NSAdvancedSettings.NSDbMaintenance.O_DbMaintenance.UnicodeDatabase == "1");

        SchemaParser parser = new SchemaParser();

        // Drop Cache tables if they have old schema

        parser.Parse(SchemaLoader.LogDatabaseSchema);

        // All four cache tables must exist, and cache_netfiltering.port must still be varchar,
        // before the four are dropped; the table loop below then recreates any of them the schema
        // defines.
        if( (CheckIfTableExists("cache_critical_events"))  &&
            (CheckIfTableExists("cache_logons"))           &&
            (CheckIfTableExists("cache_netfiltering"))     &&
            (CheckIfTableExists("cache_services")) )
        {

          LANDETROLog.LogInfo( "Cache table present" );
          // GetColumnType returns an empty string on error and null when no row matches; neither
          // equals "varchar", so the tables are kept.
          if( "varchar" == GetColumnType( "port", "cache_netfiltering" ) )
          {
            LANDETROLog.LogInfo( "Droping cache tables" );
            DropTable("cache_critical_events");
            DropTable("cache_logons");
            DropTable("cache_netfiltering");
            DropTable("cache_services");
          }
        }


        
        // Existing tables get missing columns and indexes, and absent tables are created. The
        // first failure stops the loop and sets false, but the procedures and view below are still
        // recreated.
        foreach (TableDefinition tableDefinition in parser.Tables)
        {
          // Check if table exists
          if (CheckIfTableExists(tableDefinition.Name))
          {
           
            if (false == UpdateTable(tableDefinition))
            {
              success = false;
              break;
            }
          }
          else
          {
            success = CreateTable(tableDefinition);
            if (!success)
            {
              break;
            }
          }
        }

        // Procedures and the view are dropped and recreated on every update, whether or not they
        // already match their scripts.
        LANDETROLog.LogInfo("Updating stored procedures.");
        //update stored procedures
        CreateSp(SP_NAME_BROWSE);
        CreateSp(SP_NAME_BROWSE_ALL);
        //update view
        CreateView(VIEW_NAME_ALL_EVENTS);
      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
        success = false;
      }

      return success;
    }

    /// <summary>
    /// Indicates if the database is unicode or not.
    /// </summary>
    public DatabaseType GetDatabaseType()
    {
      // Judges the database by the type of events.ext_tags: ntext gives UNICODE. A missing table
      // or column, any other type, or an error leaves INVALID, which callers treat as non-Unicode
      // because they only compare with UNICODE.
      DatabaseType type = DatabaseType.INVALID;

      try
      {
        SqlCommand command = new SqlCommand(
          "exec sp_columns 'events', @column_name ='ext_tags'", 
          m_connection);
        command.CommandTimeout = 0 ;
        SqlDataReader reader = command.ExecuteReader();
        if (reader.Read() )
        {
          if ((string)reader["TYPE_NAME"] == "ntext")
          {
            type = DatabaseType.UNICODE;
          }
        }
        reader.Close();
      }
      catch (Exception exception)
      {
        LANDETROLog.LogError("Unexpected exception: {0}", exception.Message);
      }
      
      return type;
    }

    /// <summary>
    /// Gets the type of a column
    /// </summary>
    /// <param name="colName">Column name.</param>
    /// <param name="tableName">Table name.</param>
    public string GetColumnType( string colName, string tableName )
    {
      // Returns the system type name, null when no such column exists, and an empty string on
      // error.
      string type;

      try
      {
        SqlCommand command = new SqlCommand(
          string.Format( SQL_QUERY_GET_COLUMN_TYPE, EscapeLiteral(colName), EscapeLiteral(tableName) ), 
          m_connection);
        command.CommandTimeout = 0 ;
        type = (string)command.ExecuteScalar();
      }
      catch (Exception exception)
      {
        LANDETROLog.LogError("Unexpected exception: {0}", exception.Message);
        type = "";
      }
      
      return type;
    }

    /// <summary>
    /// Copies the reader's column names and types and all remaining rows into a new DataTable. On
    /// error it returns null, and the caller's Rows.Count access then throws into its own catch.
    /// </summary>
    private DataTable ConstructData( SqlDataReader reader )
    {
      try
      {
        DataTable schemaTable = new DataTable();

        for (int i = 0; i < reader.FieldCount; i++)
        {
          schemaTable.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
        }

        while (reader.Read())
        {
          Object[] rowData = new Object[reader.FieldCount];        
          reader.GetValues(rowData);      
          schemaTable.Rows.Add(rowData);
        }

        return schemaTable;
      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
        return null;
      }
    }

    /// <summary>
    /// Tries to determine the physical paths of the data and log files, appending unique
    /// string information to the directory paths.
    /// </summary>
    /// <param name="databaseName">in: database name</param>
    /// <param name="dataFilePath">out: new path for data files</param>
    /// <param name="logFilePath">out: new path for log files</param>
    /// <returns>True on success, false if parse of available info was unsuccessful.</returns>
    internal bool GetDbDataAndLogFilePaths(string databaseName, out string dataFilePath, out string logFilePath)
    {
      // Finds the current data and log file paths and derives new unique ones in the same
      // directories. It tries sys.master_files filtered by file names ending in "<db>_log.ldf" or
      // "<db>.mdf", then falls back to sysfiles, and needs exactly two rows either way.
      SqlDataReader reader = null;
      dataFilePath = "";
      logFilePath = "";

      try
      {
        // Query can (usually) be run from a db other than the subject 
        // db.  To acheive this, one needs to use the system "master_files" 
        // db param to make sure the proper db is queried.  First try has this 
        // secondary db filter; should database master_files not be accessible, 
        // second try is made.
        DataTable schemaTable = new System.Data.DataTable();
        string query = 
                  "SELECT name, physical_name as filename, file_id as fileid FROM sys.master_files where physical_name like '%{0}_log.ldf' or physical_name like '%{0}.mdf'";
        query = string.Format( query, EscapeLiteral(databaseName) );
        SqlCommand command = new SqlCommand(query, m_connection);

        reader = command.ExecuteReader();
        LANDETROLog.LogInfo("Query executed...");

        schemaTable = ConstructData(reader);
       
        reader.Close();

        LANDETROLog.LogInfo("Dtable constructed.");

        // Exactly two rows are required because the loop below reads rows 0 and 1 only; a database
        // with an extra file returns three and moves on to the fallback.
        if (2 != schemaTable.Rows.Count)
        {
          LANDETROLog.LogWarning("Unable to determine physical database data and log file paths, row count = {0}! Trying alternate method ...", schemaTable.Rows.Count);


        
          // sysfiles lists the files of the database the connection currently uses, so this
          // fallback does not filter by databaseName.
          query = "SELECT name, filename, fileid FROM sysfiles";
          command = new SqlCommand(query, m_connection);

          reader = command.ExecuteReader();
          LANDETROLog.LogInfo("Query executed...");

          schemaTable = ConstructData(reader);
       
          reader.Close();

          LANDETROLog.LogInfo("Dtable constructed.");

          if (2 != schemaTable.Rows.Count)
          {
            LANDETROLog.LogError("Unable to determine physical database data and log file paths, row count = {0} event with alternate method!", schemaTable.Rows.Count);
            return false;
          }
        }

        // File path strings from current database.
        // Schema: name, filename, fileid
        // name = "synthetic_dat" logical name
        // filename = full path of file
        // fileid = 1 for data, 2 for log

        for (int i = 0; i < 2; ++i)
        {
          // Comparing ToString results works whatever numeric type fileid arrives as; fileid 1 is
          // the data file and 2 the log.
          if( "1" == schemaTable.Rows[i]["fileid"].ToString() )
          {
            dataFilePath = schemaTable.Rows[i]["filename"].ToString().Trim();
          }
          if( "2" == schemaTable.Rows[i]["fileid"].ToString() )
          {
            logFilePath = schemaTable.Rows[i]["filename"].ToString().Trim();
          }
        }
        // If both rows carry the same fileid, one path stays empty and the method fails here.
        if ((string.Empty == dataFilePath) ||
            (string.Empty == logFilePath))
        {
          LANDETROLog.LogError("Unable to determine data file or log file info!");
          return false;
        }

        ////////////////////////////////////////
        // Make unique file path information  //
        ////////////////////////////////////////

        // Strip file name & extension
        int path_end = dataFilePath.LastIndexOf('\\');
        string base_file_path;
        // Without a backslash LastIndexOf returns -1, and the whole string is used as the base.
        if( 0 > path_end )
        {
          base_file_path = dataFilePath;
        }
        else
        {
          // Keeps the trailing backslash, so "X:\db\logs.mdf" gives the base "X:\db\".
          base_file_path  = dataFilePath.Substring( 0, path_end+1 );
        }

        // One GUID serves both files so they share a suffix; hyphens become underscores, giving
        // names like "logs_<guid>.mdf" and "logs_<guid>.ldf" that do not collide with the existing
        // files.
        Guid g1 = Guid.NewGuid();
        string hyphens = g1.ToString();
        hyphens = hyphens.Replace("-", "_");

        dataFilePath = base_file_path + databaseName + "_" + hyphens + ".mdf";

        // Strip file name & extension
        path_end = logFilePath.LastIndexOf('\\');
        if( 0 > path_end )
        {
          base_file_path = logFilePath;
        }
        else
        {
          base_file_path  = logFilePath.Substring( 0, path_end+1 );
        }

        logFilePath = base_file_path + databaseName + "_" + hyphens + ".ldf";

        return true;
      }
      catch (Exception exception)
      {
        LANDETROLog.LogException(exception);
        return false;
      }
      finally
      {
        // Closes a reader that an exception left open, since the early returns and the catch skip
        // the normal Close calls.
        if( null != reader )
        {
          if( false == reader.IsClosed )
          {
            reader.Close();
          }
        }
      }
    }
    #endregion
  }
}
