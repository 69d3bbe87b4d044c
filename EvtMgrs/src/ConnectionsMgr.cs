/*
 * Keeps a shared table of Windows network sessions to remote machines, keyed by UNC path, so that
 * many callers can share one session per share. OpenConnection first checks whether a cached entry
 * is still usable by probing a path on the machine. If there is no usable entry, it looks up
 * credentials for the machine or its group, opens the session through mpr.dll, turns on a logging
 * value in the remote registry and records the new entry. Each successful OpenConnection adds a
 * reference that ReleaseConnection later drops. The session is cancelled when a caller closes an
 * entry that is no longer used, when a caller forces the close, or when CloseIdleConnections finds
 * the entry an hour past its last reference and no longer in use. Steps that check the table and
 * then change it run under lock(connections).
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using DLib;
using Microsoft.Win32;
using selmcrmi.ComputersSettings;

namespace EvtMgrs
{

    public class ConnectionsMgr
    {
        /// <summary>
        /// Win32 NETRESOURCE values for a generic, connectable resource of any type, so the same
        /// structure serves both the IPC$ path and named disk shares.
        /// </summary>
        static int RESOURCEDISPLAYTYPE_GENERIC = 0x00000000;
        static int RESOURCEUSAGE_CONNECTABLE = 0x00000001;

        static int RESOURCETYPE_ANY = 0x00000000;

        /// <summary>
        /// NO_ERROR and 1219 are Win32 results of WNetAddConnection2. E_FAIL (-1) is this class's
        /// own value, used as the starting result of both public methods.
        /// </summary>
        public static int NO_ERROR = 0;
        public static int ERROR_SESSION_CREDENTIAL_CONFLICT = 1219;
        public static int E_FAIL = -1;

        /// <summary>OpenConnection's result codes as ChecksEngine's checks name them.</summary>
        public static class ErrorCodes
        {
            /// <summary>
            /// Equals NO_ERROR. Reused, newly opened and credential-conflict connections therefore
            /// all compare equal to it.
            /// </summary>
            public const int eccSuccess = 0;
        }

        /// <summary>
        /// Compared with &gt;= in CloseIdleConnections, so an entry whose last reference is exactly
        /// 60 minutes old already qualifies.
        /// </summary>
        static int MINUTES_TO_IDLE = 60; //an hour at least

        /// <summary>
        /// The Unicode entry point is bound by name so strings marshal as UTF-16. Callers pass
        /// dwFlags 0, so the connection is not remembered for later logons.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetAddConnection2W", CharSet = CharSet.Unicode)]
        static extern int WNetAddConnection2(ref NETRESOURCE lpNetResource, string lpPassword, string lpUsername, int dwFlags);

        /// <summary>
        /// Always called with fForce true, so the session is cancelled even if files are open on
        /// it.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        static extern int WNetCancelConnection2(string lpName, int dwFlags, bool fForce);

        /// <summary>
        /// Maps a full UNC path (\\machine\IPC$ or \\machine\share) to its ConnectionInfo.
        /// Check-then-add sequences still lock it, because the synchronized wrapper makes only
        /// single calls atomic.
        /// </summary>
        protected Hashtable connections = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Opens a session to a remote network share using the credentials associated with the specified machine.
        /// If shareName is given instead of share name IPC$, the connection requested is specific for that share.
        /// If the machine is not known and computerGroup is given, the credentials of that group are used.
        /// </summary>
        public int OpenConnection(string _machine, string _shareName, string _computerGroup)
        {
            // Stays -1 until a cached entry passes the probe or the API returns a code. An
            // exception thrown before either of these is therefore reported as -1.
            int returnCode = E_FAIL;
            string remoteShareName = string.Format(@"\\{0}\IPC$", _machine);
            try
            {
                // An empty share name keeps the IPC$ path. A null share name throws here, is
                // logged by the outer catch, and the method returns -1.
                if (_shareName.Length > 0)
                {
                    remoteShareName = string.Format(@"\\{0}\{1}", _machine, _shareName);
                }

                // The lock is held across the probe and a possible forced release.
                // ReleaseConnection takes the same lock again, which Monitor allows on the same
                // thread.
                lock (connections)
                {
                    if (connections.ContainsKey(remoteShareName) == true)
                    {
                        ConnectionInfo connection = (ConnectionInfo)connections[remoteShareName];
                        returnCode = NO_ERROR;
                        // The reference is counted before the probe. If the probe fails, the
                        // forced release below removes the whole entry regardless of its count.
                        connection.AddReference();

                        //perform a quick test to see if the connection is not broken somehow, i.e. gone 
                        try
                        {
                            // For the default path this turns \\srv\IPC$ into \\srv\C$, the
                            // administrative drive share. The existence of that share is taken as
                            // proof that the session still works. A share path without "IPC" in it
                            // is probed unchanged.
                            string tmpName = remoteShareName.Replace("IPC", "C");
                            DirectoryInfo dir = new DirectoryInfo(tmpName);
                            if (dir.Exists == false)
                            {
                                LANDETROLog.LogWarning("Share doesn't exist anymore {0}. Connection will be reset",
                                                  remoteShareName);
                                returnCode = E_FAIL;
                            }
                            else
                            {
                                LANDETROLog.LogInfo("{0} is accessible", remoteShareName);
                            }
                        }
                        catch (Exception ex)
                        {
                            LANDETROLog.LogWarning(
                                "Could not connect to the share anymore {0}, error: {1}. Connection will be reset",
                                remoteShareName, ex.Message);
                            returnCode = E_FAIL;
                        }

                        // A broken entry is force-closed and removed, so control falls through to
                        // the fresh connect below with returnCode still non-zero.
                        if (returnCode != NO_ERROR)
                        {
                            //connection is broken so rebuild it (e.g. not accessible anymore)
                            ReleaseConnection(remoteShareName, true, true);
                        }
                    }
                }

                // Reached when nothing was cached or the cached entry failed its probe. The lock
                // is not held during the network call that follows.
                if (returnCode != NO_ERROR)
                {
                    // Only lpRemoteName matters for this connection. A null local name means no
                    // drive letter is mapped.
                    NETRESOURCE netResource = new NETRESOURCE();
                    netResource.lpRemoteName = remoteShareName;
                    netResource.dwUsage = RESOURCEUSAGE_CONNECTABLE;
                    netResource.dwDisplayType = RESOURCEDISPLAYTYPE_GENERIC;
                    netResource.dwType = RESOURCETYPE_ANY;
                    netResource.lpProvider = null;
                    netResource.lpComment = null;
                    netResource.lpLocalName = null;

                    string username = "";
                    string password = "";

                    ComputersManager computerMgr = new ComputersManager();

                    // Credentials come from the machine's own record, from its group when it
                    // inherits them, or from the named group only when the machine is unknown.
                    // When none are found, username and password stay empty.
                    ComputerInfo comp = computerMgr.GetComputerByName(_machine);
                    if (comp == null)
                    {
                        if (_computerGroup != null && _computerGroup.Length > 0)
                        {
                            ComputerGroupInfo group = computerMgr.GetGroupByName(_computerGroup);
                            if (group != null)
                            {
                                username = group.UserName;
                                password = group.Password;
                            }
                        }
                    }
                    else
                    {
                        username = comp.UserName;
                        password = comp.Password;
                        // With InheritCredentials set, the group's values replace the machine's
                        // own values read just above.
                        if (comp.InheritCredentials)
                        {
                            ComputerGroupInfo group = computerMgr.GetGroup(comp.GroupId);
                            username = group.UserName;
                            password = group.Password;
                        }
                    }

                    // Splits "user@domain". Example: "scan@corp" gives domain "corp" and user
                    // "scan", which becomes "corp\scan". A plain "scan" becomes "<machine>\scan",
                    // and a name already holding a backslash is left as is. Because the test is
                    // atIndex > 0, a leading '@' is not treated as a separator.
                    int atIndex = username.IndexOf('@');
                    string domain = _machine;
                    if (atIndex > 0)
                    {
                        if (atIndex < username.Length)
                            domain = username.Substring(atIndex + 1);
                        username = username.Substring(0, atIndex);
                    }
                    if (username.Length > 0 && username.IndexOf('\\') == -1)
                    {
                        username = string.Format(@"{0}\{1}",domain, username);
                    }
                    // Empty strings are passed as null, so with no stored credentials Windows uses
                    // those of the calling process.
                    returnCode = WNetAddConnection2(ref netResource, password.Length > 0 ? password : null, username.Length > 0 ? username : null, 0);

                    // 1219 means the machine already has a session under other credentials. It is
                    // accepted, and that existing session is cached and used.
                    if (returnCode == NO_ERROR || returnCode == ERROR_SESSION_CREDENTIAL_CONFLICT)
                    {
                        LANDETROLog.LogInfo("Connection opened to {0}, return code {1}", remoteShareName, returnCode);

                        // Called only for newly opened sessions, never when a cached entry is
                        // reused. Its failures are logged inside it and do not change the result.
                        EnableLANguardLogging(_machine);

                        ConnectionInfo connection = new ConnectionInfo(remoteShareName);

                        // Another thread may have cached the same path between the two locked
                        // blocks. Only the first entry stored is kept.
                        lock (connections)
                        {
                            if (connections.ContainsKey(remoteShareName) == false)
                            {
                                connections[remoteShareName] = connection;
                            }
                            else
                            {
                                //oops. someone else opened a connection now, should close this one and use existing one as report will fail otherwise
                                LANDETROLog.LogInfo("Another thread already opened a connection to  {0}", remoteShareName);
                                // Recursing sends control through the cached-entry branch above,
                                // which adds a reference to the winning entry and probes it. The
                                // session this call opened is not added to the table.
                                return OpenConnection(_machine, _shareName, _computerGroup);
                            }
                        }
                        returnCode = NO_ERROR;//make sure code is noerror even if fall into 'error_session..' branch 
                    }
                    else
                    {
                        // Win32Exception is used only to turn the code into text for the log. It
                        // is never thrown, and the raw code is returned.
                        Win32Exception ex = new Win32Exception(returnCode);
                        LANDETROLog.LogError("ERROR: error opening connection to {0}, error {1}", remoteShareName,
                                        ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR:unexpected error openning connection to {2}. error: {0}, {1}",
                                ex.Message, ex.InnerException != null ? ex.InnerException.Message : "",remoteShareName);
            }
            return returnCode;
        }

        /// <summary>
        /// Builds the key exactly as OpenConnection does, so a release matches the open made with
        /// the same machine and share name.
        /// </summary>
        public int ReleaseConnection(string _machine, string _shareName, bool _closeIfNotUsedAnymore, bool _forceClosingConnection)
        {
            string remoteShareName = string.Format(@"\\{0}\IPC$", _machine);
            if (_shareName.Length > 0)
            {
                remoteShareName = string.Format(@"\\{0}\{1}", _machine, _shareName);
            }
            return ReleaseConnection(remoteShareName, _closeIfNotUsedAnymore, _forceClosingConnection);
        }

        //_closeIfNotUsedAnymore will check the usage of the connection and if no one aggregating on it will close
        //it - basically the caller specifies that he needs ist no more
        //_forceClosingConnection will simply close the session without checking the usage of it.
        public int ReleaseConnection(string _fullShareName, bool _closeIfNotUsedAnymore, bool _forceClosingConnection)
        {
            // Returns NO_ERROR when only a reference was dropped or the path was unknown, and
            // otherwise the result of WNetCancelConnection2. It returns -1 only if an exception
            // occurs first.
            int returnCode = E_FAIL;
            string remoteShareName = _fullShareName;
            try
            {
                // closeConnection starts from the force flag, so a forced close cancels the
                // session even when the path is not in the table.
                bool closeConnection = _forceClosingConnection;
                ConnectionInfo connection = null;
                lock (connections)
                {
                    if (connections.ContainsKey(remoteShareName) == true)
                    {
                        if (_forceClosingConnection)
                        {
                            connections.Remove(remoteShareName);
                        }
                        else
                        {
                            connection = (ConnectionInfo)connections[remoteShareName];
                            // Release comes before the usage check. A caller passing
                            // _closeIfNotUsedAnymore drops its own reference and closes only if it
                            // held the last one.
                            connection.Release();
                            if (_closeIfNotUsedAnymore && !connection.IsInUse())
                            {
                                closeConnection = true;
                                connections.Remove(remoteShareName);
                            }
                        }
                    }
                }

                // The API call runs after the entry has already been removed, so a concurrent
                // OpenConnection finds nothing cached and connects afresh.
                if (closeConnection)
                {
                    returnCode = WNetCancelConnection2(remoteShareName, 0, true);
                    Win32Exception ex = new Win32Exception(returnCode);
                    LANDETROLog.LogInfo("Closed connection to {0}, result {1}", remoteShareName, ex.Message);
                }
                else
                {
                    LANDETROLog.LogInfo("Released reference of connection to {0}", remoteShareName);
                    returnCode = NO_ERROR;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR:unexpected error releasing connection to {2}. error: {0}, {1}",
                                ex.Message, ex.InnerException != null ? ex.InnerException.Message : "", _fullShareName);
            }
            return returnCode;
        }

        //try to close connections that were not referenced for 60 minutes
        public void CloseIdleConnections()
        {
            try
            {
                lock (connections)
                {
                    // Iterates over a copy because ReleaseConnection removes entries from the
                    // table. ReleaseConnection re-enters the lock held here, which keeps other
                    // threads out for the whole sweep.
                    foreach (ConnectionInfo connection in new ArrayList(connections.Values))
                    {
                        // Example: an entry last referenced 61 minutes ago passes this test. The
                        // release call then drops one reference, as any caller's would, and closes
                        // the session only if the entry is left unused.
                        if ((DateTime.Now - connection.lastReferenceTime).TotalMinutes >= MINUTES_TO_IDLE)
                        {
                            LANDETROLog.LogInfo("Connection to {0} possible idled", connection.RemoteName);
                            ReleaseConnection(connection.RemoteName, true, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR:unexpected error closing idle connections. error: {0}, {1}",
                                ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }
        }

        /// <summary>
        /// To enable LANguard logging. Will change the reg key to get alerts
        /// </summary>
        protected void EnableLANguardLogging(string machine)
        {
            // All three keys are closed at the end of the method on every path, since each
            // exception is caught before that point.
            RegistryKey reg = null;
            RegistryKey remoteReg = null;
            RegistryKey landetroReg = null;
            try
            {
                // Connects to the target's HKEY_LOCAL_MACHINE through the remote registry service.
                remoteReg = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, machine);

                if (remoteReg == null)
                {
                    LANDETROLog.LogError("ERROR opening remote registry on machine {0} to check for LNSS", machine);
                    return;
                }

                try
                {
                    landetroReg = remoteReg.OpenSubKey(@"SOFTWARE\LANDETRO");
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogInfo("LANDETRO reg key not accessible on machine {0}, err {1}", machine, ex.Message);
                    // An exception with an empty message is a silent exit. The catch below logs
                    // only non-empty messages, so cases already logged here are not reported
                    // twice.
                    throw new Exception("");
                }

                if (landetroReg == null)
                {
                    LANDETROLog.LogInfo("LANDETRO reg key not present on machine {0}", machine);
                    throw new Exception("");
                }
                string[] landetroSubkeys = landetroReg.GetSubKeyNames();
                string lnssKeyStrName = "";
                // The first subkey whose name contains the marker text is chosen, and any later
                // matches are ignored.
                foreach (string subKey in landetroSubkeys)
                {
                    if (subKey.Contains("LNSS"))
                    {
                        lnssKeyStrName = subKey;
                        break;
                    }
                }

                if (lnssKeyStrName.Length == 0)
                {
                    LANDETROLog.LogInfo("LNSS reg key not present on machine {0}", machine);
                    throw new Exception("");
                }

                LANDETROLog.LogInfo("Found LNSS reg key {1} on machine {0}", machine,
                               string.Format(@"SOFTWARE\LANDETRO\{0}\Config", lnssKeyStrName));

                // Opened writable. SetValue with an int stores a REG_DWORD, so EventLog becomes
                // DWORD 1.
                reg = remoteReg.OpenSubKey(string.Format(@"SOFTWARE\LANDETRO\{0}\Config", lnssKeyStrName), true);
                if (reg != null)
                {
                    reg.SetValue("EventLog", 1);
                    LANDETROLog.LogInfo("LNSS logging enabled on machine {0}", machine);
                }
                else
                {
                    LANDETROLog.LogWarning("Could not open the LNSS key on machine {0}", machine);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                {
                    LANDETROLog.LogError("ERROR: unexpected error opening remote registry on {2} to check if" +
                                    " LNSS is present, {0}, {1}", ex.Message,
                                    ex.InnerException != null ? ex.InnerException.Message : "", machine);
                }
            }

            if (landetroReg != null)
            {
                landetroReg.Close();
            }
            if (reg != null)
            {
                reg.Close();
            }
            if (remoteReg != null)
            {
                remoteReg.Close();
            }
        }
    }

}
