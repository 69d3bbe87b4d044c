using System;
using System.Collections;

/// <summary>
/// Holds monitoring probe settings for connection to a SQL Server and which database events should be retrieved.
/// </summary>
public class SQLOrder 
{
	/// <remarks>Notes: Leave blank to default to localhost to the database system</remarks>
	public String sqlServer;
	public String userName;
	public String password;

	/// <remarks>Notes: Leave blank to default to DefaultGroup</remarks>
	public String groupName;

	/// <remarks>Notes: Leave blank to default to auto-detected ESM instance</remarks>
	public String esmInstanceID;
	
    /// <summary>
    /// Untyped list, so no element type is enforced here. The constructor sets it to an empty list,
    /// so a new order never starts with null.
    /// </summary>
    public System.Collections.ArrayList databasesToScan;
    
	/// <remarks>Notes: USE SQL AUTHENTICATION - Use SQL Server standard authentication when logging transactions. <b>Use UserName and Password to define the login name and password.</b></remarks>
	public bool useSQLAuthentication = false;
    


	/// <remarks>Notes: SCAN for SECURITY ONLY - Scan for and pass only transactions associated with the creation or modification of users or their security privileges.</remarks>
	public bool scanSecurityOnly = false;

	public bool scanDatabaseEvents = false; 
	/// <remarks>Notes: SCAN ALL EVENTS - Queue all events in the database log for retrieval</remarks>
	public bool scanAllEvents = false;
	/// <remarks>Notes: Need to archive only - Only retrieve the logs to disk and do not parse out the individual events.</remarks>
	public bool archiveOnly = false;
	
	/// <remarks>Notes: ENABLED - Start monitoring events when the Monitoring Probe starts up.</remarks>
	public bool enabled = true;

	/// <remarks>Notes: Scan to a file - Scan and write events to disk instead of writing to the ESM.</remarks>
	public bool archiveToFiles = false;

	/// <summary>
	/// DO NOT CHANGE - Used by the Order Manager to identify which Order instance needs an update.
	/// </summary>
	public string baseID;

	/// <summary>
	/// Each new order gets its own baseID and starts enabled, with every scan option off and events
	/// going to the ESM.
	/// </summary>
	public SQLOrder()
	{
		databasesToScan = new ArrayList();
		
		// Same scheme as OracleOrder: the GUID text is hashed to a 32-bit int and written as at
		// most eight hex digits.
		baseID = System.Guid.NewGuid().ToString().GetHashCode().ToString("X");
		enabled = true;
		scanDatabaseEvents = false;
		scanAllEvents = false;
		archiveToFiles = false;
		scanSecurityOnly = false;
	}
}
