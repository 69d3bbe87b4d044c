/*
 * Probes remote Windows machines over the network. GetOsVersion and GetMachineType open an
 * authenticated connection to the machine's IPC$ share with WNetAddConnection2, query
 * NetServerGetInfo at level 101, copy the result out of the unmanaged buffer, free it and cancel
 * the connection. GetMachineType turns the version and server-type bits into a small integer code.
 * LogonUser and LogoutUser share static impersonation fields, so a LogoutUser call only has
 * something to undo after a LogonUser. IsISAServer and IsExchangeServer scan the remote uninstall
 * registry entries for display names containing search words.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ComponentModel;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Globalization;

namespace Computers.Data
{
    class GetOSHelper
    {
        /// <summary>
        /// Keeps the low four bits of VersionMajor. For example, 0x16 &amp; 0x0F = 6, and only that
        /// value is compared against 4, 5 and 6 in GetMachineType.
        /// </summary>
        public const int MAJOR_VERSION_MASK = 0x0F;
        /// <summary>
        /// These fields are static, so they are shared by every caller and instance, and only one
        /// impersonation can be tracked at a time.
        /// </summary>
        public static WindowsIdentity newId = null;
        public static WindowsImpersonationContext impersonatedUser = null;

        /// <summary>
        /// Managed layout of the Win32 NETRESOURCE structure passed by reference to
        /// WNetAddConnection2. Because the layout is sequential, the field order must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct NETRESOURCE
        {
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        /// <summary>
        /// Managed copy of the level-101 record written by NetServerGetInfo. The field order must
        /// match the native record, and the strings are marshalled from pointers to text.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SERVER_INFO_101
        {
            public int PlatformId;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string Name;
            public int VersionMajor;
            public int VersionMinor;
            public SV_101_TYPES Type;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string Comment;
        }

        /// <summary>
        /// Bit flags for SERVER_INFO_101.Type, tested with bitwise AND. SV_TYPE_SERVER_UNIX has the
        /// same value as SV_TYPE_XENIX_SERVER, and SV_TYPE_ALL sets every bit.
        /// </summary>
        public enum SV_101_TYPES : uint
        {
            SV_TYPE_WORKSTATION = 0x00000001,
            SV_TYPE_SERVER = 0x00000002,
            SV_TYPE_SQLSERVER = 0x00000004,
            SV_TYPE_DOMAIN_CTRL = 0x00000008,
            SV_TYPE_DOMAIN_BAKCTRL = 0x00000010,
            SV_TYPE_TIME_SOURCE = 0x00000020,
            SV_TYPE_AFP = 0x00000040,
            SV_TYPE_NOVELL = 0x00000080,
            SV_TYPE_DOMAIN_MEMBER = 0x00000100,
            SV_TYPE_PRINTQ_SERVER = 0x00000200,
            SV_TYPE_DIALIN_SERVER = 0x00000400,
            SV_TYPE_XENIX_SERVER = 0x00000800,
            SV_TYPE_SERVER_UNIX = SV_TYPE_XENIX_SERVER,
            SV_TYPE_NT = 0x00001000,
            SV_TYPE_WFW = 0x00002000,
            SV_TYPE_SERVER_MFPN = 0x00004000,
            SV_TYPE_SERVER_NT = 0x00008000,
            SV_TYPE_POTENTIAL_BROWSER = 0x00010000,
            SV_TYPE_BACKUP_BROWSER = 0x00020000,
            SV_TYPE_MASTER_BROWSER = 0x00040000,
            SV_TYPE_DOMAIN_MASTER = 0x00080000,
            SV_TYPE_SERVER_OSF = 0x00100000,
            SV_TYPE_SERVER_VMS = 0x00200000,
            SV_TYPE_WINDOWS = 0x00400000,
            SV_TYPE_DFS = 0x00800000,
            SV_TYPE_CLUSTER_NT = 0x01000000,
            SV_TYPE_TERMINALSERVER = 0x02000000,
            SV_TYPE_CLUSTER_VS_NT = 0x04000000,
            SV_TYPE_DCE = 0x10000000,
            SV_TYPE_ALTERNATE_XPORT = 0x20000000,
            SV_TYPE_LOCAL_LIST_ONLY = 0x40000000,
            SV_TYPE_DOMAIN_ENUM = 0x80000000,
            SV_TYPE_ALL = 0xFFFFFFFF
        }

        /// <summary>
        /// Returns 0 on success or a Win32 error code, which the callers turn into readable text
        /// through Win32Exception.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetAddConnection2", CharSet = CharSet.Unicode)]
        public static extern int WNetAddConnection2(ref NETRESOURCE netResource, string password, string username, int flags);

        [DllImport("mpr.dll", EntryPoint = "WNetCancelConnection", CharSet = CharSet.Unicode)]
        public static extern int WNetCancelConnection(string remotename, int force);

        /// <summary>
        /// On a 0 result the system allocates the buffer written to pSERVER_INFO_XXX, and it must
        /// be released with NetApiBufferFree.
        /// </summary>
        [DllImport("Netapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern int NetServerGetInfo(String serverName, int level, out IntPtr pSERVER_INFO_XXX);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buf);

        /// <summary>
        /// When this returns false, SetLastError lets Marshal.GetLastWin32Error read the failure
        /// code.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        extern public static bool CloseHandle(IntPtr handle);

        [DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool DuplicateToken(IntPtr ExistingTokenHandle,
                        int SECURITY_IMPERSONATION_LEVEL, ref IntPtr DuplicateTokenHandle);

        /// <summary>
        /// Token from the most recent LogonUser call. It is reset to zero before each logon and
        /// closed by LogoutUser when nonzero.
        /// </summary>
        public static IntPtr tokenHandle = new IntPtr(0);

        /// <summary>
        /// Returns the raw VersionMajor for computername, without the mask, or -1 if either the
        /// IPC$ connection or the info query fails. Failures are only logged as warnings.
        /// </summary>
        public static int GetOsVersion(String computername, String username, String pass)
        {
            // Format string with slots for computer name, error text and error code. Each path
            // formats it at most once.
            string errMessage = "Couldn't get os for computer {0} . Error message : {1}({2})";
            NETRESOURCE nr = new NETRESOURCE();
            // Only lpRemoteName varies between calls; for example, computername "PC1" gives
            // \\PC1\IPC$.
            nr.dwScope = 2;
            nr.dwType = 1;
            nr.dwDisplayType = 3;
            nr.dwUsage = 1;
            nr.lpLocalName = "";
            nr.lpRemoteName = @"\\" + computername + @"\IPC$";
            nr.lpProvider = null;

            int machineType = -1;
            int flags = 0;
            // Opening IPC$ with these credentials first gives the NetServerGetInfo call below a
            // session to that machine under them.
            int result1 = WNetAddConnection2(ref nr, pass, username, flags);
            if (result1 == 0)
            {
                IntPtr bufptr;
                int result = NetServerGetInfo(@"\\" + computername, 101, out bufptr);
                if (result == 0)
                {
                    Type type = typeof(SERVER_INFO_101);
                    // PtrToStructure copies every field, strings included, into managed memory, so
                    // the buffer can be freed afterwards.
                    SERVER_INFO_101 info = (SERVER_INFO_101)Marshal.PtrToStructure(bufptr, type);
                    try
                    {
                        machineType = info.VersionMajor;
                    }
                    catch (Exception e)
                    {
                        errMessage = string.Format(errMessage, computername, e.Message, "0");
                        LANDETROLog.LogWarning(errMessage);
                    }
                    NetApiBufferFree(bufptr);
                }
                else
                {
                    errMessage = string.Format(errMessage, computername, new Win32Exception(result).Message, result.ToString());
                    LANDETROLog.LogWarning(errMessage);
                }
                WNetCancelConnection(nr.lpRemoteName, 1);
            }
            else
            {
                errMessage = string.Format(errMessage, computername, new Win32Exception(result1).Message, result1.ToString());
                LANDETROLog.LogWarning(errMessage);
            }
            return machineType;
        }

        /// <summary>
        /// Returns -1 when connecting or querying fails, and -2 when checkOS is true and the masked
        /// major version is above 5. Otherwise it returns 2 for a server, 3 for a server with a
        /// domain controller or domain master bit, and 1 for anything else. For example, major 6
        /// with SV_TYPE_SERVER_NT gives 2, adding SV_TYPE_DOMAIN_CTRL gives 3, and with checkOS
        /// true the same machine gives -2.
        /// </summary>
        public static int GetMachineType(String computername, String username, String pass, bool checkOS)
        {
            string errMessage = "Couldn't get os for computer {0} . Error message : {1}({2})";
            NETRESOURCE nr = new NETRESOURCE();
            nr.dwScope = 2;
            nr.dwType = 1;
            nr.dwDisplayType = 3;
            nr.dwUsage = 1;
            nr.lpLocalName = "";
            nr.lpRemoteName = @"\\" + computername + @"\IPC$";
            nr.lpProvider = null;

            int machineType = -1;
            int flags = 0;
            int result1 = WNetAddConnection2(ref nr, pass, username, flags);
            if (result1 == 0)
            {
                IntPtr bufptr;
                int result = NetServerGetInfo(@"\\" + computername, 101, out bufptr);

                if (result == 0)
                {
                    Type type = typeof(SERVER_INFO_101);
                    SERVER_INFO_101 info = (SERVER_INFO_101)Marshal.PtrToStructure(bufptr, type);
                    try
                    {
                        // This is the default once the info has been read; anything the checks
                        // below do not recognise stays 1.
                        machineType = 1;
                        int os = info.VersionMajor & MAJOR_VERSION_MASK;
                        // The OS check is tested before the type bits. With checkOS false, a major
                        // version above 5 is still classified normally.
                        if (checkOS && os > 5)
                        {
                            machineType = -2;   // wrong OS
                        }
                        else if ((info.Type & (SV_101_TYPES.SV_TYPE_DOMAIN_CTRL | SV_101_TYPES.SV_TYPE_DOMAIN_BAKCTRL |
                                SV_101_TYPES.SV_TYPE_SERVER_NT | SV_101_TYPES.SV_TYPE_DOMAIN_MASTER)) != 0)
                        {
                            // Server bits alone are not enough. Major 4 or 5 also needs a minor
                            // version other than 1 (5.2 gives 2, 5.1 stays 1), major 6 always
                            // qualifies, and any other major, such as 10, stays 1.
                            if (os == 4 || os == 5)
                            {
                                if (info.VersionMinor != 1)
                                    machineType = 2; // kind of machine: server
                            }
                            else if (os == 6)
                            {
                                machineType = 2; // kind of machine: server
                            }
                        }

                        // Promotion to 3 happens only after the server decision, so a controller
                        // bit on a machine that stayed 1 leaves it at 1.
                        if (machineType == 2) // kind of machine: server
                        {
                            if ((info.Type & (SV_101_TYPES.SV_TYPE_DOMAIN_CTRL | SV_101_TYPES.SV_TYPE_DOMAIN_BAKCTRL | SV_101_TYPES.SV_TYPE_DOMAIN_MASTER)) != 0)
                            {
                                machineType = 3;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        errMessage = string.Format(errMessage, computername, e.Message, "0");
                        LANDETROLog.LogWarning(errMessage);
                    }
                    // Reached on both the normal and the exception path of the try, because the
                    // catch does not rethrow.
                    NetApiBufferFree(bufptr);
                }

                else
                {
                    errMessage = string.Format(errMessage, computername, new Win32Exception(result).Message, result.ToString());
                    LANDETROLog.LogWarning(errMessage);
                }
                WNetCancelConnection(nr.lpRemoteName, 1);
            }
            else
            {
                errMessage = string.Format(errMessage, computername, new Win32Exception(result1).Message, result1.ToString());
                LANDETROLog.LogWarning(errMessage);
            }
            return machineType;
        }

        /// <summary>
        /// Logs username on in domain with logon type 2 and provider 0, then impersonates the
        /// resulting identity. It keeps the token, identity and context in the static fields for
        /// LogoutUser. It returns the LogonUser result, or false if any step throws.
        /// </summary>
        public static bool LogonUser(string domain, string username,
                                     string pass)
        {
            bool impersonatedOK = false;

            try
            {
                LANDETROLog.LogInfo("Start impersonation... >>");
                // Reset here so that a failed logon leaves zero rather than the previous token.
                tokenHandle = IntPtr.Zero;
                impersonatedOK = LogonUser(username, domain,
                      pass, 2, 0, ref tokenHandle);

                // A failed logon is only logged. Execution continues to WindowsIdentity, and any
                // exception thrown there or by Impersonate is turned into false by the catch.
                if (impersonatedOK == false)
                {
                    int err = Marshal.GetLastWin32Error();
                    LANDETROLog.LogInfo("LogonUser failed with error code : {0}", err);
                }

                newId = new WindowsIdentity(tokenHandle);
                // The impersonation stays active on the calling thread after this method returns,
                // until LogoutUser calls Undo.
                impersonatedUser = newId.Impersonate();
            }

            catch (Exception e)
            {
                LANDETROLog.LogWarning("Error on impersonation : " + e.Message);
                return false;
            }
            return impersonatedOK;
        }

        /// <summary>
        /// Undoes the impersonation, closes the stored token if nonzero and clears the static
        /// identity and context. If it is called without an active impersonation, Undo on the null
        /// context throws and the method returns false.
        /// </summary>
        public bool LogoutUser()
        {
            try
            {
                impersonatedUser.Undo();
                if (tokenHandle != IntPtr.Zero)
                    CloseHandle(tokenHandle);
                impersonatedUser = null;
                newId = null;
                return true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogInfo("Error on undo impersonate" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns true when any entry under the remote HKLM Uninstall key has a DisplayName
        /// containing "isa server" or "threat management gateway", compared in lower invariant
        /// case. It returns false when either key cannot be opened. Exceptions from opening the
        /// remote registry are not caught here and reach the caller.
        /// </summary>
        public static bool IsISAServer(string machineName)
        {
            LANDETROLog.LogInfo("Check if server has exchange or isa settings >>");
            string subApplication;
            List<string> searchedForSoftware;
            RegistryKey subApplicationInstalled = null;
            bool isIsaServer = false;

            subApplication = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";

            searchedForSoftware = new List<string>();

            searchedForSoftware.Add("ISA SERVER");
            searchedForSoftware.Add("THREAT MANAGEMENT GATEWAY");

            RegistryKey regMachine = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, machineName);
            if (regMachine == null)
            {
                LANDETROLog.LogError("ERROR: error getting the sub application keys");
                return false;
            }

            RegistryKey key = regMachine.OpenSubKey(subApplication);
            if (key == null)
            {
                LANDETROLog.LogError("ERROR: error getting the sub application keys");
                return false;
            }

            // Each subkey is one installed entry. A match sets the flag but the scan still visits
            // every remaining key.
            string[] subAppKeys = key.GetSubKeyNames();
            for (int i = 0; i < subAppKeys.Length; i++)
            {
                subApplicationInstalled = key.OpenSubKey(subAppKeys[i]);

                if (subApplicationInstalled != null)
                {

                    string appSoftwareDisplayName = null;
                    //Get DisplayNameValue

                    try
                    {
                        // A missing DisplayName gives null and is skipped. A value of another type
                        // fails the cast, the exception is swallowed, and the entry is skipped
                        // too.
                        appSoftwareDisplayName = (string)subApplicationInstalled.GetValue("DisplayName");
                    }
                    catch (Exception)
                    {
                    }

                    if (appSoftwareDisplayName != null)
                    {

                        //check if display name is in search list
                        foreach (string displayName in searchedForSoftware)
                        {
                            // This is a substring match, not equality: "Example ISA Server Tools"
                            // lowercases to "example isa server tools", which contains "isa
                            // server".
                            if (appSoftwareDisplayName.ToLower(CultureInfo.InvariantCulture).Contains(displayName.ToLower(CultureInfo.InvariantCulture)))
                            {
                                isIsaServer = true;
                            }
                        }
                    }
                }

                subApplicationInstalled.Close();
            }

            if (isIsaServer)
                LANDETROLog.LogInfo("Found ISA settings");
            else
                LANDETROLog.LogInfo("Not found ISA settings");

            LANDETROLog.LogInfo("<< End Getting Info");

            return isIsaServer;
        }

        /// <summary>
        /// Uses the same registry scan as IsISAServer with the single search word "exchange",
        /// matched in any case.
        /// </summary>
        public static bool IsExchangeServer(string machineName)
        {
            LANDETROLog.LogInfo("Check if server has exchange settings >>");
            string subApplication;
            List<string> searchedForSoftware;
            RegistryKey subApplicationInstalled = null;
            bool isExchangeServer = false;

            subApplication = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";

            searchedForSoftware = new List<string>();

            searchedForSoftware.Add("EXCHANGE");

            RegistryKey regMachine = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, machineName);
            if (regMachine == null)
            {
                LANDETROLog.LogError("ERROR: error getting the sub application keys");
                return false;
            }

            RegistryKey key = regMachine.OpenSubKey(subApplication);
            if (key == null)
            {
                LANDETROLog.LogError("ERROR: error getting the sub application keys");
                return false;
            }

            string[] subAppKeys = key.GetSubKeyNames();
            for (int i = 0; i < subAppKeys.Length; i++)
            {
                subApplicationInstalled = key.OpenSubKey(subAppKeys[i]);

                if (subApplicationInstalled != null)
                {

                    string appSoftwareDisplayName = null;
                    //Get DisplayNameValue

                    try
                    {
                        appSoftwareDisplayName = (string)subApplicationInstalled.GetValue("DisplayName");
                    }
                    catch (Exception)
                    {
                    }

                    if (appSoftwareDisplayName != null)
                    {

                        //check if display name is in search list
                        foreach (string displayName in searchedForSoftware)
                        {
                            // For example, "Data Exchange Utility" lowercases to "data exchange
                            // utility" and matches, so any entry with the word anywhere in its
                            // name returns true.
                            if (appSoftwareDisplayName.ToLower(CultureInfo.InvariantCulture).Contains(displayName.ToLower(CultureInfo.InvariantCulture)))
                            {
                                isExchangeServer = true;
                            }
                        }
                    }
                }

                subApplicationInstalled.Close();
            }
            if (isExchangeServer)
                LANDETROLog.LogInfo("Found exchange settings");
            else
                LANDETROLog.LogInfo("Not found exchange settings");
            LANDETROLog.LogInfo("<< End Getting Info");

            return isExchangeServer;
        }
    }
}
