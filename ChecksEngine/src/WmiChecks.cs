/*
 * Three remote health checks share one calling contract: each takes the target host name as the
 * first input parameter, opens a connection for it through the connection manager, queries that
 * host, and returns either an alert result or null. Two checks read WMI classes, using stored
 * credentials when a lookup finds them. The third drives an interactive netsh session and parses
 * its text output. Each path that reaches the end of the method releases the connection it opened.
 * Early exits release it themselves when it was open.
 */
using System;
using Microsoft.VisualC;
using System.Collections;
using System.Data.Sql;
using System.Diagnostics;
using System.Text;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using EvtMgrs;

using System.Management;

using Selm.Common.SelmCrmi;
using SelmInt;
using GarreNo;

using landetroNFEncryptionModule;
namespace ChecksEngine
{
    /// <summary>
    /// Contract for a single check: a null result means no alert was raised, whether the host was
    /// healthy or the check could not run.
    /// </summary>
    public interface ICheckInterface
    {
        /// <summary>
        /// Implementations read the host name from inputParameters[0], so the list must hold at
        /// least one item.
        /// </summary>
        CheckResults ProcessCheck(CheckInfo check, List<string> inputParameters);
    }

    /// <summary>
    /// Volumes should not get above 90% full 
    /// </summary>
    public class VolumesGettingFull : ICheckInterface
    {
        #region ICheckInterface Members

        /// <summary>
        /// Alerts when any lettered, non-optical volume has less than 10 percent free space.
        /// Returns null when no such volume is found, when the connection cannot be opened, or when
        /// the WMI query fails.
        /// </summary>
        public virtual CheckResults ProcessCheck(CheckInfo check, List<string> inputParameters)
        {
            CheckResults checkRes = null;
            ManagementObject mo;

            bool connectionOpen = false;
            try
            {
                LANDETROLog.LogInfo("Checking volume space on {0}..", inputParameters[0]);

                string toConvert;
                ConnectionsMgr connMgr = EvtManagers.GetConnectionsMgr();
                // The connection manager reports success as 0. The flag also decides whether the
                // connection is released at the end.
                connectionOpen = connMgr.OpenConnection(inputParameters[0], "", null) == 0;

                if (!connectionOpen)
                {
                    LANDETROLog.LogError("ERROR connecting to {0}. Aborting full volumes check", inputParameters[0]);
                    // Nothing was opened, so there is nothing to release before returning.
                    return checkRes;
                }

                string esmUserName = "";
                string esmUserPass = "";
                bool userFound = false;
                // Credentials count as found only when the lookup succeeds and yields a non-empty
                // user name. An empty name falls back to the caller's own identity.
                if (CredentialLookup.GetESMCredentials(inputParameters[0], ref esmUserName, ref esmUserPass) &&
                    esmUserName.Length > 0)
                    userFound = true;

                ManagementScope msc = new ManagementScope(string.Format(@"\\{0}\root\cimv2",
                    inputParameters[0]));

                ObjectQuery queryObj = new ObjectQuery("SELECT * FROM Win32_Volume");
                ManagementObjectSearcher searchingObj = new ManagementObjectSearcher(msc, queryObj);
                ManagementObjectCollection queryCollection = null;

                List<string> volumesGettingFull = new List<string>();

                // Without stored credentials, the query runs under the current identity. If it
                // throws, queryCollection stays null, so the connection is released and null is
                // returned.
                if (!userFound)
                {
                    try
                    {
                        queryCollection = searchingObj.Get();
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogWarning("ERROR getting connecting to WMI on computer to {0}, error {1}. Trying with ESM credentials..",
                            inputParameters[0], ex.Message);
                    }

                    if (queryCollection == null)
                    {
                        if (connectionOpen)
                            connMgr.ReleaseConnection(inputParameters[0], "", false, false);
                        return checkRes;
                    }
                }
                else
                {
                    // A new scope and searcher are built because the connection options are passed
                    // to the scope constructor.
                    ConnectionOptions co = new ConnectionOptions();
                    co.Username = esmUserName;
                    co.Password = esmUserPass;

                    msc = new ManagementScope(string.Format(@"\\{0}\root\cimv2",
                        inputParameters[0]), co);
                    queryObj = new ObjectQuery("SELECT * FROM Win32_Volume");
                    searchingObj = new ManagementObjectSearcher(msc, queryObj);
                    // This call is not guarded locally. A failure here goes to the outer catch,
                    // and the connection is then released after it.
                    queryCollection = searchingObj.Get();
                }

                IEnumerator mts = queryCollection.GetEnumerator();
                mo = null;

                long freeSpace = 0, capacity = 0;
                StringBuilder errMsg = new StringBuilder();

                // Keeps the scope and searcher reachable up to this point, after the query results
                // were obtained.
                System.GC.KeepAlive(msc);
                System.GC.KeepAlive(searchingObj);

                while (mts.MoveNext())
                {
                    mo = (ManagementObject)mts.Current;

                    try
                    {
                        // Skips any volume that lacks drive type, capacity, free space or drive
                        // letter, or has a null value for one of them. Volumes with no letter are
                        // never evaluated.
                        if (mo == null || mo.Properties["DriveType"] == null || mo.Properties["Capacity"] == null || mo.Properties["FreeSpace"] == null ||
                            mo.Properties["DriveLetter"] == null ||
                            mo.Properties["DriveType"].Value == null || mo.Properties["Capacity"].Value == null || mo.Properties["FreeSpace"].Value == null ||
                            mo.Properties["DriveLetter"].Value == null)
                            continue;

                        // Win32_Volume reports optical drives as drive type 5. These have no
                        // meaningful free space, so they are only logged.
                        if (mo.Properties["DriveType"].Value.ToString() == "5")
                        {
                            LANDETROLog.LogWarning("Volume {0} has 0 free space. CD/DVD identified", mo.Properties["DriveLetter"].Value.ToString());
                            continue;
                        }

                        toConvert = mo.Properties["Capacity"].Value.ToString();
                        // WMI values are converted through their string form. A value that does
                        // not parse skips only this volume.
                        if (!Int64.TryParse(toConvert, out capacity))
                        {
                            LANDETROLog.LogWarning("ERROR: cannot get capacity from {0}", toConvert);
                            continue;
                        }
                        toConvert = mo.Properties["FreeSpace"].Value.ToString();
                        if (!Int64.TryParse(toConvert, out freeSpace))
                        {
                            LANDETROLog.LogWarning("ERROR: cannot get free space from {0}", toConvert);
                            continue;
                        }

                        // Example: capacity 500,000,000,000 and free space 40,000,000,000 give
                        // 8.0, which is below 10, so the volume is reported. A zero capacity gives
                        // NaN or infinity, neither of which passes the test.
                        double percentage = (double)freeSpace / (double)capacity * 100;

                        LANDETROLog.LogInfo("Volume {0} has capacity of {1:N0}, free space of {2:N0} bytes, free space in percentage {3}",
                            mo.Properties["DriveLetter"].Value.ToString(), capacity, freeSpace, percentage);

                        if (percentage < 10.0)
                        {
                            toConvert = mo.Properties["DriveLetter"].Value.ToString();

                            // This list is used only to count affected volumes. The text that is
                            // actually returned comes from errMsg.
                            volumesGettingFull.Add(string.Format("Volume {0} of capacity {1:N0} has only {2:N0} free bytes",
                                toConvert, capacity, freeSpace));

                            // One line is added per affected volume. All lines end up in a single
                            // resultDetails entry.
                            errMsg.AppendLine(string.Format("Volume {0} of capacity {1:N0} has only {2:N0} free bytes",
                                toConvert, capacity, freeSpace));
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one volume is logged and the loop goes on to the next
                        // volume.
                        LANDETROLog.LogWarning("Ex 2 - error {0}, {1}",
                            ex.Message, (ex.InnerException == null) ? "" : ex.InnerException.Message);
                    }
                }

                if (volumesGettingFull.Count > 0)
                {
                    // A result object exists only when at least one volume crossed the threshold.
                    // Otherwise checkRes stays null.
                    checkRes = new EvtMgrs.CheckResults(check);
                    checkRes.checkResult = (int)AlertTypes.atAlert;
                    checkRes.resultDetails.Add(errMsg.ToString());
                }

            }
            catch (Exception ex)
            {
                // The host name is passed last but shown as placeholder {2}.
                LANDETROLog.LogError("ERROR: unexpected error in checking for volumes getting full on machine: {2}; error: {0}, {1}",
                    ex.Message, (ex.InnerException == null) ? "" : ex.InnerException.Message, inputParameters[0]);
            }

            // Reached after a normal finish or after the outer catch, so a connection opened
            // earlier is released in both cases.
            if (connectionOpen)
            {
                ConnectionsMgr connMgr = EvtManagers.GetConnectionsMgr();
                connMgr.ReleaseConnection(inputParameters[0], "", false, false);
            }

            return checkRes;
        }

        #endregion
    }


    /// <summary>
    /// No IPSec policy applied to endpoint
    /// </summary>
    public class NoIPsecPolicyActive : ICheckInterface
    {
        /// <summary>
        /// Prefixes of netsh output lines that carry policy information. Any line starting with one
        /// of the first six counts as evidence of a policy.
        /// </summary>
        protected static string __SOURCE_MACHINE = "Source Machine";
        protected static string __GPO_NAME = "GPO Name";
        protected static string __LOCAL_IPSEC_NAME = "Local IPsec Policy Name";
        protected static string __LOCAL_IPSEC_DN_NAME = "Local IPsec Policy DN";
        protected static string __AD_IPSEC_NAME = "AD IPsec Policy Name";
        protected static string __IPSEC_ASSIGNED = "IPsec Policy Assigned";
        /// <summary>
        /// Prefixes that mark a failed netsh run, but only when they appear before any policy line.
        /// </summary>
        protected static string __ACCESS_DENIED = "Access is denied";
        protected static string __WARNING = "WARNING:";

        /// <summary>
        /// Escapes a value so it can sit inside double quotes on a Windows command line.
        /// Backslashes that come before a quote are doubled and one more is added to escape the
        /// quote. Other backslashes stay as they are. Trailing backslashes are doubled so they do
        /// not escape the closing quote. Example: a\"b becomes a\\\"b, and dir\ becomes dir\\. Null
        /// becomes an empty string.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            if (value == null)
                return "";

            StringBuilder escaped = new StringBuilder();
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    // Backslashes are counted rather than written, because how many to emit
                    // depends on the character that follows them.
                    backslashes++;
                    continue;
                }

                if (c == '"')
                    escaped.Append('\\', backslashes * 2 + 1);
                else
                    escaped.Append('\\', backslashes);

                backslashes = 0;
                escaped.Append(c);
            }
            escaped.Append('\\', backslashes * 2);
            return escaped.ToString();
        }

        #region ICheckInterface Members

        /// <summary>
        /// Runs netsh against the remote host, optionally with stored credentials, and asks it for
        /// IPsec state. Alerts only when the output is readable and contains no policy line. A
        /// failed or unreadable run returns null.
        /// </summary>
        public virtual CheckResults ProcessCheck(CheckInfo check, List<string> inputParameters)
        {
            CheckResults checkRes = null;
            Process p = null;
            ProcessStartInfo psi = null;
            List<string> outPut = null;
            StringBuilder sb = null;
            string esmUser = null, esmUserPass = null;

            bool failed = false, connectionOpen = false;
            try
            {
                ConnectionsMgr connMgr = EvtManagers.GetConnectionsMgr();
                connectionOpen = connMgr.OpenConnection(inputParameters[0], "", null) == 0;

                if (!connectionOpen)
                {
                    LANDETROLog.LogError("ERROR connecting to {0}. Aborting ipsec check", inputParameters[0]);
                    return checkRes;
                }

                esmUser = esmUserPass = "";
                // The lookup's return value is ignored. The user name's length alone decides
                // whether -u and -p are passed.
                CredentialLookup.GetESMCredentials(inputParameters[0], ref esmUser, ref esmUserPass);
                p = new Process();
                psi = new ProcessStartInfo("netsh");

                LANDETROLog.LogInfo("user name found: {0}, len {1}", esmUser, esmUser.Length);
                // Each value is escaped and wrapped in quotes, so spaces or quotes in the host,
                // user or password stay inside one argument.
                if (esmUser.Length > 0)
                    psi.Arguments = string.Format(@"-r ""{0}"" -u ""{1}"" -p ""{2}""", EscapeArgument(inputParameters[0]), EscapeArgument(esmUser), EscapeArgument(esmUserPass));
                else
                    psi.Arguments = string.Format(@"-r ""{0}""", EscapeArgument(inputParameters[0]));
                // Commands are written to netsh's standard input instead of being passed as
                // arguments, so stdin must be redirected.
                psi.RedirectStandardInput = true;
                psi.RedirectStandardOutput = true;
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo = psi;

                outPut = new List<string>();
                // Lines arrive on a separate thread as netsh writes them. A null Data value marks
                // the end of the stream and is not stored.
                p.OutputDataReceived += (sender, e) => { if (e.Data != null) outPut.Add(e.Data); };

                p.Start();
                p.BeginOutputReadLine();
                // The query is typed into the interactive session, followed by exit commands so
                // that netsh terminates.
                p.StandardInput.WriteLine(@"ipsec dynamic show all");
                System.Threading.Thread.Sleep(100);
                p.StandardInput.WriteLine("exit");
                p.StandardInput.WriteLine("exit");

                // Allows 10 seconds. A process that has not exited by then is killed, and whatever
                // output was gathered is still parsed.
                if (!p.WaitForExit(10000))
                {
                    p.Kill();
                    LANDETROLog.LogInfo("Terminated ipsec check on {0}", inputParameters[0]);
                }

                // With asynchronous output reading, only the parameterless wait also waits for the
                // output events to finish. Without it, outPut could be incomplete.
                p.WaitForExit();

                p.Close();
                sb = new StringBuilder();

                // Fewer than two output lines is treated as a failed run. A single line is logged
                // as the likely error text.
                if (outPut.Count < 2)
                {
                    failed = true;
                    LANDETROLog.LogInfo("IPSEC check failed: {0}", (outPut.Count == 1) ? outPut[0] : "");
                }
                else
                {
                    // Collects every policy line. A warning or access-denied line counts as
                    // failure only if no policy line has been collected yet. After that, such
                    // lines are ignored.
                    for (int i = 0; i < outPut.Count; i++)
                    {
                        if (outPut[i].StartsWith(__SOURCE_MACHINE) ||
                            outPut[i].StartsWith(__GPO_NAME) ||
                            outPut[i].StartsWith(__LOCAL_IPSEC_NAME) ||
                            outPut[i].StartsWith(__LOCAL_IPSEC_DN_NAME) ||
                            outPut[i].StartsWith(__AD_IPSEC_NAME) ||
                            outPut[i].StartsWith(__IPSEC_ASSIGNED))
                            sb.AppendLine(outPut[i]);
                        else
                            // these are ok
                            if (sb.Length == 0)
                                // but only at the beginning
                                if (outPut[i].StartsWith(__WARNING) || outPut[i].StartsWith(__ACCESS_DENIED))
                                {
                                    failed = true;
                                    break;
                                }
                    }
                }

                // A clean run with no policy lines at all is what raises the alert. Finding policy
                // information leaves the result null.
                if (!failed)
                {
                    if (sb.Length > 0)
                        LANDETROLog.LogInfo("Found ipsec policy info {0}", sb.ToString());
                    else
                    {
                        LANDETROLog.LogInfo("Found NO assigned ipsec policy on machine {0}", inputParameters[0]);

                        checkRes = new EvtMgrs.CheckResults(check);
                        checkRes.checkResult = (int)AlertTypes.atAlert;
                    }
                }
                else
                {
                    // inpout was not as expected
                    for (int i = 0; i < ((outPut.Count < 3) ? outPut.Count : 3); i++)
                        sb.AppendLine(outPut[i]);

                    // Besides any policy lines gathered before the failure, the message also
                    // includes up to the first three output lines.
                    LANDETROLog.LogWarning("Failed to execute IPSec check on machine {0}, message {1}", inputParameters[0], sb.ToString());
                }
            }
            catch (Exception exx)
            {
                LANDETROLog.LogError("ERROR: unexpected error in checking for ipsec policies on machine: {2}; error: {0}, {1}",
                    exx.Message, (exx.InnerException == null) ? "" : exx.InnerException.Message, inputParameters[0]);
            }

            if (connectionOpen)
            {
                ConnectionsMgr connMgr = EvtManagers.GetConnectionsMgr();
                connMgr.ReleaseConnection(inputParameters[0], "", false, false);                
            }

            return checkRes;
        }

        #endregion
    }


    /// <summary>
    /// Volumes should be encrypted by MS default mechanism on all managed endpoints
    /// </summary>
    public class VolumesNotEncryptedByMS : ICheckInterface
    {
        #region ICheckInterface Members

        /// <summary>
        /// Alerts unless at least one lettered volume reports a non-zero protection status from the
        /// volume encryption WMI provider. Unlike the free-space check, a failed query also
        /// produces an alert.
        /// </summary>
        public virtual CheckResults ProcessCheck(CheckInfo check, List<string> inputParameters)
        {
            CheckResults checkRes = null;
            ManagementObject mo;

            bool connectionOpen = false;
            try
            {
                ConnectionsMgr connMgr = EvtManagers.GetConnectionsMgr();
                connectionOpen = connMgr.OpenConnection(inputParameters[0], "", null) == 0;

                if (!connectionOpen)
                {
                    LANDETROLog.LogError("ERROR connecting to {0}. Aborting encrypted volumes check", inputParameters[0]);
                    return checkRes;
                }

                LANDETROLog.LogInfo("Checking if there are encrypted volumes on machine {0}..", inputParameters[0]);

                string esmUserName = "";
                string esmUserPass = "";
                bool userFound = false;
                if (CredentialLookup.GetESMCredentials(inputParameters[0], ref esmUserName, ref esmUserPass) &&
                    esmUserName.Length > 0)
                    userFound = true;

                // Win32_EncryptableVolume lives in its own namespace under cimv2, not in
                // root\cimv2 itself.
                ManagementScope msc = new ManagementScope(string.Format(@"\\{0}\root\cimv2\Security\MicrosoftVolumeEncryption",
                    inputParameters[0]));

                ObjectQuery queryObj = new ObjectQuery("SELECT * FROM Win32_EncryptableVolume");
                ManagementObjectSearcher searchingObj = new ManagementObjectSearcher(msc, queryObj);
                ManagementObjectCollection queryCollection = null;

                // With stored credentials this attempt is skipped. queryCollection then stays
                // null, which sends control to the credential branch below.
                if (!userFound)
                {
                    try
                    {
                        queryCollection = searchingObj.Get();
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogWarning("Could not connect to WMI on computer to {0}, error {1}. Trying with ESM credentials..",
                            inputParameters[0], ex.Message);
                    }
                }

                // A null collection means either the anonymous query failed or credentials are to
                // be used.
                if (queryCollection == null)
                {
                    if (!userFound)
                    {
                        // With no credentials to fall back on, a failed query is reported as an
                        // alert, not as null.
                        CheckResults chRes = new CheckResults(check);
                        chRes.checkResult = (int)AlertTypes.atAlert;
                        LANDETROLog.LogWarning("Could not find WMI entries for encrypted volumes on {0}. Check Failed", inputParameters[0]);

                        if (connectionOpen)
                            connMgr.ReleaseConnection(inputParameters[0], "", false, false);
                        return chRes;
                    }


                    ConnectionOptions connOpt = new ConnectionOptions();
                    connOpt.Username = esmUserName;
                    connOpt.Password = esmUserPass;

                    try
                    {
                        msc = new ManagementScope(string.Format(@"\\{0}\root\cimv2\Security\MicrosoftVolumeEncryption",
                            inputParameters[0]), connOpt);
                        queryObj = new ObjectQuery("SELECT * FROM Win32_EncryptableVolume");
                        searchingObj = new ManagementObjectSearcher(msc, queryObj);
                        // If this query throws, checkRes is set to an alert before the exception
                        // is rethrown. The outer catch only logs, so that alert is still returned.
                        queryCollection = searchingObj.Get();
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogWarning("Could not check for encrypted volumes on {0}, error {1}. Check Failed",
                            inputParameters[0], ex.Message);
                        checkRes = new CheckResults(check);
                        checkRes.checkResult = (int)AlertTypes.atAlert;

                        throw ex;
                    }
                }

                System.GC.KeepAlive(msc);
                System.GC.KeepAlive(searchingObj);

                bool encrVol = false;

                if (queryCollection != null)
                {
                    IEnumerator mts = queryCollection.GetEnumerator();
                    mo = null;

                    while (mts.MoveNext())
                    {
                        mo = (ManagementObject)mts.Current;

                        // Volumes with no drive letter or no protection status are skipped, so
                        // they can never count as encrypted.
                        if (mo == null || mo.Properties["ProtectionStatus"] == null || mo.Properties["ProtectionStatus"].Value == null ||
                            mo.Properties["DriveLetter"] == null ||
                            mo.Properties["DriveLetter"].Value == null)
                            continue;

                        try
                        {
                            string protection = mo.Properties["ProtectionStatus"].Value.ToString();
                            // Any status other than "0" counts, including the unknown status. The
                            // first such volume ends the search.
                            if (protection != "0" /*"0" = Protection OFF || "1"=Protection ON || "2" == unknown */)
                            {
                                encrVol = true;
                                break;
                            }

                            // Logged only for unprotected volumes, since a protected one breaks
                            // out of the loop before this line.
                            LANDETROLog.LogInfo("Volume {0} has protection {1} on machine {2}", mo.Properties["DriveLetter"].Value.ToString(), protection, inputParameters[0]);
                        }
                        catch (Exception ex)
                        {
                            LANDETROLog.LogWarning("Problem found while checking encrypted volumes on {0}, err {1}", inputParameters[0], ex.Message);
                        }
                    }
                }

                // An empty collection, or one where every usable volume reports "0", leaves
                // encrVol false and raises the alert.
                if (!encrVol)
                {
                    // MS encrypted volumes not found
                    checkRes = new EvtMgrs.CheckResults(check);
                    checkRes.checkResult = (int)AlertTypes.atAlert;
                }
            }
            catch (Exception ex)
            {
                // The connection is still released below after an error. Any alert set before the
                // rethrow is kept.
                LANDETROLog.LogError("ERROR: unexpected error in checking for encrypted volumes on machine: {2}; error: {0}, {1}",
                    ex.Message, (ex.InnerException == null) ? "" : ex.InnerException.Message, inputParameters[0]);
            }

            if (connectionOpen)
            {
                ConnectionsMgr connMgr = EvtManagers.GetConnectionsMgr();
                // The result is null when a protected volume was found, and also when the
                // connection could not be opened at all.
                connMgr.ReleaseConnection(inputParameters[0], "", false, false);                
            }

            return checkRes;
        }

        #endregion
    }
}
