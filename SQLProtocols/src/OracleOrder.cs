using System;

/// <summary>
/// Holds monitoring probe settings for connection to an Oracle database.
/// </summary>
public class OracleOrder 
{
	/// <remarks>Notes: Leave blank to default to localhost to the database system</remarks>
	public String oracleServer;

	/// <summary>
	/// 1521 is the standard Oracle listener port, used unless another port is set.
	/// </summary>
	public int port = 1521;

	public String userName;
	public String password;

	/// <remarks>Notes: Usually either SID or Service name but not both</remarks>
	public bool useSID = false;
 
	
	public String sidOrServiceName = "";

	/// <remarks>Notes: Leave blank to default to DefaultGroup</remarks>
	public String groupName;
	
	/// <remarks>Notes: Leave blank to default to auto-detected ESM instance</remarks>
	public String esmInstanceID;

	public bool useSQLAuthentication = false;

	/// <remarks>Notes: Need to archive only - Only retrieve the redo logs to disk and do not parse out the individual events.</remarks>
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
	/// Each new order gets its own baseID, and it starts enabled and writing to the ESM rather than
	/// to files.
	/// </summary>
	public OracleOrder()
	{
		// The GUID text is hashed to a 32-bit int and written in hex without leading zeros, so a
		// hash of 255 gives "FF" and -1 gives "FFFFFFFF".
		baseID = System.Guid.NewGuid().ToString().GetHashCode().ToString("X");
		enabled = true;
		archiveToFiles = false;
	}
}
