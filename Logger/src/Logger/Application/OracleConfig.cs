/*
 * Manages one Oracle connection and turns user choices into AUDIT and NOAUDIT statements that run
 * on it. It also runs queries that list users, objects and the current audit settings. The
 * constructor opens the connection, sets isInitialized and then detects the server version. If
 * opening fails it returns early, and every instance method afterwards logs an error and returns
 * an error string or null without using the connection. The audit methods check names, join
 * operation names with commas, turn underscores into spaces and add the BY user, BY ACCESS/SESSION
 * and WHENEVER clauses; they return an empty string on success and the exception message on
 * failure.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Logger.Application
{

/// <summary>
/// Member names become SQL text: ToString with underscores replaced gives "BY ACCESS" or "BY
/// SESSION" in the AUDIT statements, so renaming a member changes the emitted statement.
/// </summary>
public enum AuditTypes
{
	BY_ACCESS = 0,
	BY_SESSION = 1
}

/// <summary>
/// One row of ALL_OBJECTS as returned by GetObjectsFromServer; also used for the ANY_USER/DEFAULT
/// entry appended there.
/// </summary>
public class ObjectFromServer
{
	public string schema;
	public string objectName;
	public string objectType;
	
	/// <summary>
	/// Arguments come in name, type, schema order, unlike the field order, matching the call in
	/// GetObjectsFromServer.
	/// </summary>
	public ObjectFromServer(string _objectName, string _objectType, string _schema)
	{
		objectName = _objectName;
		objectType = _objectType;
		schema = _schema;
	}
}

/// <summary>
/// Each member name is written unchanged into AUDIT/NOAUDIT ... ON statements by AddObjectAudit and
/// RemoveObjectAudit, so names must stay valid Oracle object audit options.
/// </summary>
public enum ObjectAuditOperations
{
	ALL,
	ALTER,
	AUDIT,
	COMMENT,
	DELETE,
	EXECUTE,
	GRANT,
	INDEX,
	INSERT,
	LOCK,
	READ,
	RENAME,
	SELECT,
	UPDATE
}

public enum PureStatementAuditOperations
{
	ALL_STATEMENTS
}

public class OracleConfig
{
	/// <summary>
	/// Set only after the connection opens successfully.
	/// </summary>
	protected string serverName;
	/// <summary>
	/// Single connection opened by the constructor and shared by every audit and query method; it
	/// stays open until the finalizer closes it.
	/// </summary>
	protected OracleConnection connection;
	/// <summary>
	/// False when the constructor could not open the connection; each instance method checks it
	/// first and gives up without using the connection.
	/// </summary>
	public bool isInitialized;
	
	/// <summary>
	/// 10 or 11 when the V$VERSION banner names 10g or 11g, otherwise left at 0; it selects the
	/// extra statement options and the ORA-32595 hint.
	/// </summary>
	public int oracleVersion;

	/// <summary>
	/// Accepts one or more letters, digits, underscores, dollars, hashes or dots, which admits
	/// schema-qualified names such as HR.EMP but no spaces, quotes or semicolons.
	/// </summary>
	private static readonly Regex safeNameRegex = new Regex(@"^[A-Za-z0-9_$#.]+$");
	/// <summary>
	/// Operation names may also contain spaces (for example SELECT TABLE) but no dots or other
	/// punctuation.
	/// </summary>
	private static readonly Regex safeOperationRegex = new Regex(@"^[A-Za-z0-9_ ]+$");
	
	/// <summary>
	/// Builds a descriptor-style connection string for a dedicated server, choosing SERVICE_NAME or
	/// SID from _useSID, and uses OS authentication (User Id=/) when no user name is given. Any
	/// failure is logged and the object is left with isInitialized false.
	/// </summary>
	public OracleConfig(string _serverName, int _port, bool _useSID, string _sidOrServiceName, string _userName, string _password)
	{
		try
		{
			string oracleConnectingString = "";
			
			//connection with username and password
			if (string.IsNullOrEmpty(_userName) == false)
			{
				if (_useSID == false)
				{
					oracleConnectingString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME={2})));User Id={3};Password={4}",
                        _serverName, _port, _sidOrServiceName, _userName, _password);
				}
				else
				{
					oracleConnectingString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SID={2})));User Id={3};Password={4}",
                       _serverName, _port, _sidOrServiceName, _userName, _password);
				}

                // Cuts the string at ";Password=" so the logged text shows host, port, service and
                // user but not the password.
                string tempString = oracleConnectingString.Substring(0, oracleConnectingString.IndexOf(";Password="));
                LANDETROLog.LogInfo("Connecting to {0}", tempString);
			}
			else //use integrated auth
			{
				if (_useSID == false)
				{
					oracleConnectingString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME={2})));User Id=/",
						_serverName, _port, _sidOrServiceName);
				}
				else
				{
					oracleConnectingString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SID={2})));User Id=/",
						_serverName, _port, _sidOrServiceName);
				}

                LANDETROLog.LogInfo("Connecting to {0} integrated auth", _serverName);
			}

			connection = new OracleConnection(oracleConnectingString);
			connection.Open();
		} 
		catch(Exception exc)
		{
            LANDETROLog.LogError("Unexpected error opening connection to {2}: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "", _serverName);
			// Returning here leaves serverName null, isInitialized false and the version unread.
			return;
		}
		
		serverName = _serverName;
		// Must be set before GetOracleVersion, which returns immediately while isInitialized is
		// false.
		isInitialized = true;
        GetOracleVersion();
	}

    /// <summary>
    /// Opens and closes a separate connection with the same string-building rules as the
    /// constructor and changes no instance state. Returns "Test succeeded" or "Test failed with
    /// error: " plus the exception message.
    /// </summary>
    public static string TestConnection(string _serverName, int _port, bool _useSID, string _sidOrServiceName, string _userName, string _password)
    {
        string result = "Test succeeded";
        OracleConnection connection = null;

        try
        {
            string oracleConnectingString = "";

            //connection with username and password
            if (string.IsNullOrEmpty(_userName) == false)
            {
                if (_useSID == false)
                {
                    oracleConnectingString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME={2})));User Id={3};Password={4}",
                        _serverName, _port, _sidOrServiceName, _userName, _password);
                }
                else
                {
                    oracleConnectingString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SID={2})));User Id={3};Password={4}",
                       _serverName, _port, _sidOrServiceName, _userName, _password);
                }

                string tempString = oracleConnectingString.Substring(0, oracleConnectingString.IndexOf(";Password="));
                LANDETROLog.LogInfo("TEST Connecting to {0}", tempString);
            }
            else //use integrated auth
            {
                if (_useSID == false)
                {
                    oracleConnectingString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME={2})));User Id=/",
                        _serverName, _port, _sidOrServiceName);
                }
                else
                {
                    oracleConnectingString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SID={2})));User Id=/",
                        _serverName, _port, _sidOrServiceName);
                }

                LANDETROLog.LogInfo("TEST Connecting to {0} integrated auth", _serverName);
            }

            connection = new OracleConnection(oracleConnectingString);
            connection.Open();
        }
        catch (Exception exc)
        {
            LANDETROLog.LogError("Unexpected error opening connection to {2}: {0}, {1}", exc.Message,
                (exc.InnerException != null) ? exc.InnerException.Message : "", _serverName);

            result = string.Format("Test failed with error: {0}", exc.Message);
        }

        // Null when string building or the OracleConnection constructor failed; only a connection
        // in the Open state is closed.
        if (connection != null)
        {
            if (connection.State == ConnectionState.Open)
            {
                connection.Close();

                LANDETROLog.LogInfo("TEST Connection to server {0} closed", _serverName);
            }
        }

        return result;
    }
	
	/// <summary>
	/// Closes the shared connection when the instance is collected. It is guarded by isInitialized
	/// because connection may be null when the constructor failed, and close errors are swallowed
	/// because an exception escaping a finalizer ends the process.
	/// </summary>
	~OracleConfig()
	{
		if (isInitialized == true)
		{
			if (connection.State != ConnectionState.Closed)
			{
				try
				{
					connection.Close();
				}
				catch(Exception)
				{
				}
			}
			
			LANDETROLog.LogInfo("Connection to oracle server has closed");
		}
	}

	/// <summary>
	/// Null and empty names fail, because the pattern needs at least one allowed character.
	/// </summary>
	private static bool IsSafeName(string _name)
	{
		return _name != null && safeNameRegex.IsMatch(_name);
	}

	/// <summary>
	/// Rejects the list if any entry is null or has a character outside the operation pattern. An
	/// empty list passes; a null list throws, and the callers catch that inside their try blocks.
	/// </summary>
	private static bool AreSafeOperations(List<string> _operations)
	{
		foreach(string operation in _operations)
		{
			if (operation == null || safeOperationRegex.IsMatch(operation) == false)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Enum-based overload kept private. It builds the same statement shape as the public string
	/// overload but checks only the user name and does not log the command.
	/// </summary>
	string AddUserAudit(string _userName, List<StatementAuditOperations> _operations, AuditTypes _type, SuccessAuditoperations _successType)
	{
		string result = "";
		if (isInitialized==false)
		{
			LANDETROLog.LogError("object not initialized");
			return "Unspecified error";
		}
		
		try
		{
			// ALL USERS contains a space, which the name pattern rejects, so it is tested first
			// and later means no BY clause.
			if (_userName != "ALL USERS" && IsSafeName(_userName) == false)
			{
				LANDETROLog.LogError("Invalid user name");
				return "Invalid user name";
			}

			StringBuilder stringBuilder = new StringBuilder();
			
			int n;
			for(n=0; n < _operations.Count; n++)
			{
				stringBuilder.AppendFormat("{0},", _operations[n].ToString());
			}
			
			string operationsString = stringBuilder.ToString();
			operationsString =  operationsString.Substring(0, operationsString.Length-1);
			operationsString = operationsString.Replace('_',' ');
			
			
			string auditType = "";
			
			if (_successType == SuccessAuditoperations.SUCCESS)
			{
					auditType = "WHENEVER SUCCESSFUL";
			}
			else if(_successType == SuccessAuditoperations.FAILURE)
			{
				auditType = "WHENEVER NOT SUCCESSFUL";
			}
			
			string accessType = _type.ToString().Replace('_', ' ');
			
			string byUserString = " ";
			if (_userName != "ALL USERS")
			{
				byUserString = string.Format(" BY {0} ", _userName);
			}
			
			string commandString = string.Format("AUDIT {0}{1}{2} {3}",
					operationsString, byUserString, accessType, auditType);
			
			OracleCommand command = new OracleCommand(commandString, connection);
			
			command.ExecuteNonQuery();
			
            LANDETROLog.LogInfo("Added audit on user {0}" ,   _userName);
		} 
		catch(Exception exc)
		{
            LANDETROLog.LogError("Unexpected error adding oracle user ({2}) audit settings: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "",
				_userName);
			result = exc.Message;	
		}
		
		return result;
	}
	
	/// <summary>
	/// Private enum-based counterpart of the public RemoveUserAudit; it emits NOAUDIT without a BY
	/// ACCESS/SESSION clause.
	/// </summary>
	string RemoveUserAudit(string _userName, List<StatementAuditOperations> _operations, SuccessAuditoperations _successType)
	{
		string result = "";
		if (isInitialized==false)
		{
			LANDETROLog.LogError("object not initialized");
			return "Unspecified error";
		}
		
		try
		{
			if (_userName != "ALL USERS" && IsSafeName(_userName) == false)
			{
				LANDETROLog.LogError("Invalid user name");
				return "Invalid user name";
			}

			StringBuilder stringBuilder = new StringBuilder();
			
			int n;
			for(n=0; n < _operations.Count; n++)
			{
				stringBuilder.AppendFormat("{0},", _operations[n].ToString());
			}
			
			string operationsString = stringBuilder.ToString();
			operationsString =  operationsString.Substring(0, operationsString.Length-1);
			operationsString = operationsString.Replace('_',' ');
			
			
			string auditType = "";
			
			if (_successType == SuccessAuditoperations.SUCCESS)
			{
					auditType = "WHENEVER SUCCESSFUL";
			}
			else if(_successType == SuccessAuditoperations.FAILURE)
			{
				auditType = "WHENEVER NOT SUCCESSFUL";
			}
			
			string byUserString = " ";
			if (_userName != "ALL USERS")
			{
				byUserString = string.Format(" BY {0} ", _userName);
			}
			
			string commandString = string.Format("NOAUDIT {0}{1}{2}", operationsString, byUserString, auditType);
			
			OracleCommand command = new OracleCommand(commandString, connection);
			
			command.ExecuteNonQuery();
			
            LANDETROLog.LogInfo("Removed audit on user {0}" ,   _userName);
		} 
		catch(Exception exc)
		{

            LANDETROLog.LogError("Unexpected error removing oracle user ({2}) audit settings: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "",
				_userName);
	
			result = exc.Message;
		}
		
		return result;
	}
	
	/// <summary>
	/// Builds and runs AUDIT &lt;operations&gt;[ BY &lt;user&gt;] &lt;BY ACCESS|BY SESSION&gt;
	/// [WHENEVER [NOT] SUCCESSFUL]. Returns an empty string on success, a validation message, or
	/// the exception text.
	/// </summary>
	public string AddUserAudit(string _userName, List<string> _operations, AuditTypes _type, SuccessAuditoperations _successType)
	{
		string result = "";
		if (isInitialized==false)
		{
			LANDETROLog.LogError("object not initialized");
			return "Unspecified error";
		}
		
		try
		{
			// Validation returns before any SQL is built; the user name and every operation are
			// checked because both are pasted into the statement text.
			if ((_userName != "ALL USERS" && IsSafeName(_userName) == false) || AreSafeOperations(_operations) == false)
			{
				LANDETROLog.LogError("Invalid user name or audit operation");
				return "Invalid user name or audit operation";
			}

			StringBuilder stringBuilder = new StringBuilder();
			
			int n;
			for(n=0; n < _operations.Count; n++)
			{
				stringBuilder.AppendFormat("{0},", _operations[n]);
			}
			
			string operationsString = stringBuilder.ToString();
			// Removes the trailing comma. An empty list makes Length-1 equal -1, so Substring
			// throws and the catch returns that exception's message.
			operationsString =  operationsString.Substring(0, operationsString.Length-1);
			// Lets callers pass either SELECT_TABLE or SELECT TABLE; both end up as SELECT TABLE.
			operationsString = operationsString.Replace('_',' ');
			
			
			// Any success type other than SUCCESS or FAILURE leaves this empty, so the statement
			// carries no WHENEVER clause.
			string auditType = "";
			
			if (_successType == SuccessAuditoperations.SUCCESS)
			{
					auditType = "WHENEVER SUCCESSFUL";
			}
			else if(_successType == SuccessAuditoperations.FAILURE)
			{
				auditType = "WHENEVER NOT SUCCESSFUL";
			}
			
			string accessType = _type.ToString().Replace('_', ' ');
			
			string byUserString = " ";
			// The BY clause carries its own surrounding spaces; for ALL USERS a single space keeps
			// the access type apart from the operations.
			if (_userName != "ALL USERS")
			{
				byUserString = string.Format(" BY {0} ", _userName);
			}
			
			// Example: operations [SELECT_TABLE, INSERT TABLE], user APP_USER, BY_ACCESS and
			// SUCCESS give "AUDIT SELECT TABLE,INSERT TABLE BY APP_USER BY ACCESS WHENEVER
			// SUCCESSFUL"; with ALL USERS the result is "AUDIT SELECT TABLE,INSERT TABLE BY ACCESS
			// WHENEVER SUCCESSFUL".
			string commandString = string.Format("AUDIT {0}{1}{2} {3}",
					operationsString, byUserString, accessType, auditType);
			
			OracleCommand command = new OracleCommand(commandString, connection);
					
			LANDETROLog.LogInfo("Executing SQL command {0}", commandString);
			
			command.ExecuteNonQuery();

            LANDETROLog.LogInfo("Added audit on user {0}", _userName);
		} 
		catch(Exception exc)
		{
            LANDETROLog.LogError("Unexpected error adding oracle user ({2}) audit settings: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "",
				_userName);
			result = exc.Message;
			// Only when version 11 was detected is the ORA-32595 error message extended with a
			// hint for the caller.
			if (oracleVersion == 11 && exc.Message.Contains("ORA-32595"))
			{
				result += "\nDDL statements can be audited BY ACCESS only on this version of Oracle";
			}
		}
		
		return result;
	}

	/// <summary>
	/// Mirrors AddUserAudit but builds NOAUDIT, which takes no BY ACCESS/SESSION part, so there is
	/// no access type parameter.
	/// </summary>
	public string RemoveUserAudit(string _userName, List<string> _operations, SuccessAuditoperations _successType)
	{
		string result = "";
		if (isInitialized==false)
		{
			LANDETROLog.LogError("object not initialized");
			return "Unspecified error";
		}
		
		try
		{
			if ((_userName != "ALL USERS" && IsSafeName(_userName) == false) || AreSafeOperations(_operations) == false)
			{
				LANDETROLog.LogError("Invalid user name or audit operation");
				return "Invalid user name or audit operation";
			}

			StringBuilder stringBuilder = new StringBuilder();
			
			int n;
			for(n=0; n < _operations.Count; n++)
			{
				stringBuilder.AppendFormat("{0},", _operations[n]);
			}
			
			string operationsString = stringBuilder.ToString();
			operationsString =  operationsString.Substring(0, operationsString.Length-1);
			operationsString = operationsString.Replace('_',' ');
			
			
			string auditType = "";
			
			if (_successType == SuccessAuditoperations.SUCCESS)
			{
					auditType = "WHENEVER SUCCESSFUL";
			}
			else if(_successType == SuccessAuditoperations.FAILURE)
			{
				auditType = "WHENEVER NOT SUCCESSFUL";
			}
			
			string byUserString = " ";
			if (_userName != "ALL USERS")
			{
				byUserString = string.Format(" BY {0} ", _userName);
			}
			
			// Example: [SELECT TABLE], APP_USER and FAILURE give "NOAUDIT SELECT TABLE BY APP_USER
			// WHENEVER NOT SUCCESSFUL".
			string commandString = string.Format("NOAUDIT {0}{1}{2}", operationsString, byUserString, auditType);
			
			LANDETROLog.LogInfo("Executing SQL command {0}", commandString);
			
			OracleCommand command = new OracleCommand(commandString, connection);
			
			command.ExecuteNonQuery();
			
			LANDETROLog.LogInfo("Removed audit on user {0}",  _userName);
		} 
		catch(Exception exc)
		{

            LANDETROLog.LogError("Unexpected error removing oracle user ({2}) audit settings: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "",
				_userName);
	
			result = exc.Message;
			if (oracleVersion == 11 && exc.Message.Contains("ORA-32595"))
			{
				result += "\nDDL statements can be audited BY ACCESS only on this version of Oracle";
			}
		}
		
		return result;
	}

	/// <summary>
	/// Audits operations on a single object. The name is checked against the name pattern, so it
	/// may be schema-qualified, and the enum names are joined with commas.
	/// </summary>
	public string AddObjectAudit(string _objectName, List<ObjectAuditOperations> _operations, AuditTypes _type, SuccessAuditoperations _successType)
	{
		string result = "";
		if (isInitialized==false)
		{
			LANDETROLog.LogError("object not initialized");
			return "Unspecified error";
		}
		
		try
		{
			if (IsSafeName(_objectName) == false)
			{
				LANDETROLog.LogError("Invalid object name");
				return "Invalid object name";
			}

			StringBuilder stringBuilder = new StringBuilder();
			
			foreach(ObjectAuditOperations operation in _operations)
			{
				stringBuilder.AppendFormat("{0},", operation.ToString());
			}
			
			string operationsString = stringBuilder.ToString();
			operationsString =  operationsString.Substring(0, operationsString.Length-1);
			operationsString = operationsString.Replace('_',' ');
			
			
			string auditType = "";
			
			if (_successType == SuccessAuditoperations.SUCCESS)
			{
					auditType = "WHENEVER SUCCESSFUL";
			}
			else if(_successType == SuccessAuditoperations.FAILURE)
			{
				auditType = "WHENEVER NOT SUCCESSFUL";
			}
			
			string accessType = _type.ToString().Replace('_', ' ');
			
			
			// ANY_USER.DEFAULT is the schema.name form of the entry GetObjectsFromServer appends,
			// and it becomes ON DEFAULT. Example: [SELECT, UPDATE] on HR.EMP with BY_SESSION and
			// SUCCESS give "AUDIT SELECT,UPDATE ON HR.EMP BY SESSION WHENEVER SUCCESSFUL".
			string commandString = string.Format("AUDIT {0} ON {1} {2} {3}",
					operationsString, _objectName == "ANY_USER.DEFAULT" ? "DEFAULT" : _objectName , accessType, auditType);
			
			LANDETROLog.LogInfo("Performing audit command {0}", commandString);
			
			OracleCommand command = new OracleCommand(commandString, connection);
			
			command.ExecuteNonQuery();
			
			LANDETROLog.LogInfo("Added audit on {0}", _objectName);
		} 
		catch(Exception exc)
		{

            LANDETROLog.LogError("Unexpected error adding oracle object ({2}) audit settings: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "",
				_objectName);
	
			result = exc.Message;	
		}
		
		return result;
	}
	
	/// <summary>
	/// Removes object auditing with NOAUDIT ... ON, using the same DEFAULT mapping as
	/// AddObjectAudit and no access type.
	/// </summary>
	public string RemoveObjectAudit(string _objectName, List<ObjectAuditOperations> _operations, SuccessAuditoperations _successType)
	{
		string result = "";
		if (isInitialized==false)
		{
			LANDETROLog.LogError("object not initialized");
			return "Unspecified error";
		}
		
		try
		{
			if (IsSafeName(_objectName) == false)
			{
				LANDETROLog.LogError("Invalid object name");
				return "Invalid object name";
			}

			StringBuilder stringBuilder = new StringBuilder();
			
			foreach(ObjectAuditOperations operation in _operations)
			{
				stringBuilder.AppendFormat("{0},", operation.ToString());
			}
			
			string operationsString = stringBuilder.ToString();
			operationsString =  operationsString.Substring(0, operationsString.Length-1);
			operationsString = operationsString.Replace('_',' ');
			
			
			string auditType = "";
			
			if (_successType == SuccessAuditoperations.SUCCESS)
			{
					auditType = "WHENEVER SUCCESSFUL";
			}
			else if(_successType == SuccessAuditoperations.FAILURE)
			{
				auditType = "WHENEVER NOT SUCCESSFUL";
			}

			string commandString = string.Format("NOAUDIT {0} ON {1} {2}",
					operationsString, _objectName == "ANY_USER.DEFAULT" ? "DEFAULT" : _objectName, auditType);
			
			LANDETROLog.LogInfo("Executing SQL command {0}", commandString);
			
			OracleCommand command = new OracleCommand(commandString, connection);
			
			command.ExecuteNonQuery();
			
			LANDETROLog.LogInfo("Removed audit on {0}", _objectName);
		} 
		catch(Exception exc)
		{

            LANDETROLog.LogError("Unexpected error removing oracle object ({2}) audit settings: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "",
				_objectName);
	
			result = exc.Message;	
		}
		
		return result;
	}
	
	/// <summary>
	/// Reads the first V$VERSION row and sets oracleVersion from its 10g or 11g marker. Any other
	/// banner, no rows or a query error leaves the previous value, which is 0 after construction.
	/// </summary>
	protected void GetOracleVersion()
	{
		if (isInitialized==false)
		{
			LANDETROLog.LogError("object not initialized");
			return;
		}
		
		try
		{
			OracleDataAdapter versionDataAdaptor = new OracleDataAdapter("SELECT * FROM V$VERSION", connection); 
			
			DataTable versionTable = new DataTable();
			versionDataAdaptor.Fill(versionTable);
			
			if (versionTable.Rows.Count > 0)
			{
				// Only column 0 of the first row is read.
				string versionString = (string)versionTable.Rows[0][0];
				if (versionString.Contains("10g"))
				{
					oracleVersion = 10;
				}
				else if (versionString.Contains("11g"))
				{
					oracleVersion = 11;
				}
				LANDETROLog.LogInfo("Oracle version is {0}, set as {1}", versionString, oracleVersion);
			}
			else
			{
				LANDETROLog.LogWarning("No version rows found - setting to default version");
			}

		} 
		catch(Exception exc)
		{
            LANDETROLog.LogError("Unexpected error getting oracle version from server: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "");
		}
	}
	
	/// <summary>
	/// Needs no connection. Returns the 39 common audit options plus version extras: 41 for version
	/// 10, 42 for version 11, and 39 when no version was detected.
	/// </summary>
	public List<string> GetStatementsListFromServer()
	{
		string[] statemntsCommon = new string[] {
			"ALTER SEQUENCE",
			"ALTER TABLE",
			"CLUSTER",
			"COMMENT TABLE",
			"CONTEXT",
			"DATABASE LINK",
			"DELETE TABLE",
			"DIMENSION",
			"DIRECTORY",
			"EXECUTE PROCEDURE",
			"GRANT DIRECTORY",
			"GRANT PROCEDURE",
			"GRANT SEQUENCE",
			"GRANT TABLE",
			"GRANT TYPE",
			"INDEX",
			"INSERT TABLE",
			"LOCK TABLE",
			"NOT EXISTS",
			"PROCEDURE",
			"PROFILE",
			"PUBLIC DATABASE LINK",
			"PUBLIC SYNONYM",
			"ROLE",
			"ROLLBACK SEGMENT",
			"SELECT SEQUENCE",
			"SELECT TABLE",
			"SEQUENCE",
			"SESSION",
			"SYNONYM",
			"SYSTEM AUDIT",
			"SYSTEM GRANT",
			"TABLE",
			"TABLESPACE",
			"TRIGGER",
			"TYPE",
			"UPDATE TABLE",
			"USER",
			"VIEW"
		};

		string[] statemntsVersion10 = new string[] {
			"ALTER SYSTEM",
			"MATERIALIZED VIEW"
		};
		
		string[] statemntsVersion11 = new string[] {
			"ALTER SYSTEM",
			"MATERIALIZED VIEW",
			"OUTLINE"
		};
		
		List<string> statementsList = new List<string>();
		
		try
		{
			
			foreach(string statemnt in statemntsCommon)
			{
				statementsList.Add(statemnt);
			}
			
			// Versions other than 10 or 11, including the default 0, get no extras.
			switch(oracleVersion)
			{
			case 10:
				foreach(string statemnt in statemntsVersion10)
				{
					statementsList.Add(statemnt);
				}
				break;
			case 11:
				foreach(string statemnt in statemntsVersion11)
				{
					statementsList.Add(statemnt);
				}
				break;
			}

            LANDETROLog.LogInfo("Loaded {0} statements for version {1}", statementsList.Count, oracleVersion);
			
		} 
		catch(Exception exc)
		{
            LANDETROLog.LogError("Unexpected error getting statements map from server audit settings: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "");
		}
		
		return statementsList;
	}

    /// <summary>
    /// Lists the tables, views, packages, procedures, directories, functions and sequences visible
    /// to the connected user, then one extra entry. Returns null when not initialized or when the
    /// query fails.
    /// </summary>
    public List<ObjectFromServer> GetObjectsFromServer()
	{
		if (isInitialized==false)
		{
			LANDETROLog.LogError("object not initialized");
			return null;
		}
		
		List<ObjectFromServer> objectsList = null;
		
		try
		{
			OracleDataAdapter objectsDataAdaptor = new OracleDataAdapter("SELECT * FROM ALL_OBJECTS WHERE OBJECT_TYPE IN ('TABLE',  'VIEW', 'PACKAGE', 'PROCEDURE', 'DIRECTORY', 'FUNCTION', 'SEQUENCE')", connection); 
			
			DataTable objectsTable = new DataTable();
			objectsDataAdaptor.Fill(objectsTable);
			
			// Created only after Fill succeeds, so a query failure returns null; a failure while
			// converting rows returns the rows read so far, without the extra entry.
			objectsList = new List<ObjectFromServer>();
			
			ObjectFromServer nextObject = null;
			foreach(DataRow objectRow in objectsTable.Rows)
			{
				nextObject = new ObjectFromServer( (string)objectRow[objectsTable.Columns["OBJECT_NAME"]],
					(string)objectRow[objectsTable.Columns["OBJECT_TYPE"]], (string)objectRow[objectsTable.Columns["OWNER"]]);
				objectsList.Add(nextObject);
			}
			
			// Pseudo-object for default object auditing; AddObjectAudit and RemoveObjectAudit turn
			// ANY_USER.DEFAULT into ON DEFAULT.
			nextObject = new ObjectFromServer("DEFAULT", "ANY", "ANY_USER");
			objectsList.Add(nextObject);

            LANDETROLog.LogInfo("Loaded {0} objects from server", objectsList.Count);
			
		} 
		catch(Exception exc)
		{
            LANDETROLog.LogError("Unexpected error getting objects from server audit settings: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "");
		}
		
		return objectsList;
	}

    /// <summary>
    /// Returns all user names plus the ALL USERS entry, which the user audit methods treat as
    /// leaving out the BY clause; returns null when not initialized or when the query fails.
    /// </summary>
    public List<string> GetExistingUsersFromServer()
	{
		if (isInitialized==false)
		{
			LANDETROLog.LogError("object not initialized");
			return null;
		}
		
		List<string> usernameList = null;
		
		try
		{
			OracleDataAdapter usersDataAdaptor = new OracleDataAdapter("SELECT USERNAME FROM ALL_USERS", connection); 
			
			DataTable usersTable = new DataTable();
			usersDataAdaptor.Fill(usersTable);
			
			usernameList = new List<string>();
			
			string nextUsername;
			foreach(DataRow userRow in usersTable.Rows)
			{
				nextUsername = (string)userRow[usersTable.Columns["USERNAME"]];
				usernameList.Add(nextUsername);
			}
			usernameList.Add("ALL USERS");

            LANDETROLog.LogInfo("Loaded {0} users from server", usernameList.Count);
			
		} 
		catch(Exception exc)
		{
            LANDETROLog.LogError("Unexpected error getting users from server audit settings: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "");
		}
		
		return usernameList;
	}
	
	/// <summary>
	/// Returns DBA_OBJ_AUDIT_OPTS with owner and name joined as owner.name and display aliases for
	/// each option column. The table is created before Fill, so a failing Fill returns that table
	/// rather than null.
	/// </summary>
	public DataTable GetAuditedObjectsFromServer()
	{
        LANDETROLog.LogInfo("Getting audited objects from server");

        if (isInitialized == false)
		{
			LANDETROLog.LogError("object not initialized");
			return null;
		}
		
		DataTable auditedObjectsTable = null;
		
		try
		{
			OracleDataAdapter objectsDataAdaptor = new OracleDataAdapter(
				"SELECT OWNER || '.' || OBJECT_NAME AS \"Object name\", OBJECT_TYPE AS \"Object type\"" +
				", ALT AS \"Alter\" , AUD AS \"Audit\" , COM AS \"Comment\" , DEL AS \"Delete\", GRA AS \"Grant\"" + 
				", IND AS \"Index\", INS AS \"Insert\", LOC AS \"Lock\", REA AS \"Read\"" +
				", REN AS \"Rename\", SEL AS \"Select\", UPD AS \"Update\", EXE As \"Execute\" " +
				"FROM DBA_OBJ_AUDIT_OPTS", connection);
			
			auditedObjectsTable = new DataTable();
			objectsDataAdaptor.Fill(auditedObjectsTable);

            LANDETROLog.LogInfo("Loaded {0} audited objects from server", auditedObjectsTable.Rows.Count);
			
		} 
		catch(Exception exc)
		{
            LANDETROLog.LogError("Unexpected error getting objects from server audit settings: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "");
		}
		
		return auditedObjectsTable;
	}
	
	/// <summary>
	/// Reads statement auditing from SYS.DBA_STMT_AUDIT_OPTS with user, option, success and failure
	/// columns; as with objects, a failing Fill returns the created table rather than null.
	/// </summary>
	public DataTable GetAuditedUsersFromServer()
	{

        if (isInitialized == false)
		{
			LANDETROLog.LogError("object not initialized");
			return null;
		}
		
		DataTable auditedTable = null;
		
		try
		{
			OracleDataAdapter auditDataAdaptor = new OracleDataAdapter(
				"SELECT USER_NAME AS \"User name\", AUDIT_OPTION AS \"Audit option\", success AS \"Success\", FAILURE AS \"Failure\" FROM SYS.DBA_STMT_AUDIT_OPTS", connection);
			
			auditedTable = new DataTable();
			auditDataAdaptor.Fill(auditedTable);

            LANDETROLog.LogInfo("Loaded {0} audited user operations from server", auditedTable.Rows.Count);
			
		} 
		catch(Exception exc)
		{
            LANDETROLog.LogError("Unexpected error getting users from server audit settings: {0}, {1}", exc.Message,
				(exc.InnerException != null) ? exc.InnerException.Message : "");
		}
		
		return auditedTable;
	}
}

}//namespace
