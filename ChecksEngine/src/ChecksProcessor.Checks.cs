using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Management;
using EvtMgrs;
using landetroNFEncryptionModule;

/// <summary>
/// Check 1: local accounts of the machine (WinNT provider) not logged on for inputParameters[1]
/// days (or never). A result lists them; none, or the machine cannot be read: null.
/// </summary>
public partial class GetInactiveUsers
{
    public virtual CheckResults ProcessCheck(CheckInfo check, List<string> inputParameters)
    {
        CheckResults checkRes = null;
        try
        {
            // With no stored credentials, the directory is bound as the current process account.
            string user = "", pass = "";
            bool userFound = CredentialLookup.GetESMCredentials(inputParameters[0], ref user, ref pass);
            // A missing or non-numeric day count throws, and the check returns null. "90" sets the
            // limit to 90 days before now.
            DateTime limit = DateTime.Now.AddDays(-int.Parse(inputParameters[1]));
            using (DirectoryEntry machine = userFound ? new DirectoryEntry("WinNT://" + inputParameters[0] + ",computer", user, pass)
                                                      : new DirectoryEntry("WinNT://" + inputParameters[0] + ",computer"))
            {
                foreach (DirectoryEntry child in machine.Children)
                {
                    // Only User entries are checked; groups and other children of the computer are
                    // skipped.
                    if (child.SchemaClassName != "User")
                        continue;
                    object lastLogin = child.Properties.Contains("LastLogin") ? child.Properties["LastLogin"].Value : null;
                    // A user with no LastLogin counts as never logged on and is always listed.
                    if (lastLogin == null || (DateTime)lastLogin < limit)
                    {
                        // The result is created on the first match, so a machine with no matches
                        // gives null, the same as a failure.
                        if (checkRes == null)
                        {
                            checkRes = new CheckResults(check);
                            checkRes.checkResult = 0;
                        }
                        checkRes.resultDetails.Add(String.Format("{0} (last logon: {1})", child.Name, lastLogin == null ? "never" : lastLogin.ToString()));
                    }
                }
            }
        }
        catch (Exception e)
        {
            LANDETROLog.LogError("ERROR: error getting inactive users of machine {0}: {1}, {2}", inputParameters[0], e.Message, e.InnerException != null ? e.InnerException.Message : "");
            return null;
        }
        return checkRes;
    }
}

/// <summary>
/// Check 8: computer accounts of the domain the machine serves (LDAP) whose last logon is older
/// than inputParameters[1] days (30 when not given). A result lists them; none, or the directory
/// cannot be read: null.
/// </summary>
public partial class GetInactiveComputers
{
    public virtual CheckResults ProcessCheck(CheckInfo check, List<string> inputParameters)
    {
        CheckResults checkRes = null;
        try
        {
            string user = "", pass = "";
            bool userFound = CredentialLookup.GetESMCredentials(inputParameters[0], ref user, ref pass);
            // 30 applies only when the parameter is absent; an empty string throws and the check
            // returns null.
            int days = inputParameters.Count > 1 ? int.Parse(inputParameters[1]) : 30;
            // lastLogonTimestamp is a FILETIME of 100 ns ticks, so the limit is one too. For
            // example, 30 days is 25,920,000,000,000 ticks.
            long limit = DateTime.Now.AddDays(-days).ToFileTime();
            using (DirectoryEntry root = userFound ? new DirectoryEntry("LDAP://" + inputParameters[0], user, pass)
                                                   : new DirectoryEntry("LDAP://" + inputParameters[0]))
            using (DirectorySearcher searcher = new DirectorySearcher(root, "(objectCategory=computer)", new string[] { "name", "lastLogonTimestamp" }))
            {
                foreach (SearchResult found in searcher.FindAll())
                {
                    // A computer without the attribute gets 0, which is below any limit, so it is
                    // listed as "never".
                    long lastLogon = found.Properties["lastLogonTimestamp"].Count > 0 ? (long)found.Properties["lastLogonTimestamp"][0] : 0;
                    if (lastLogon < limit)
                    {
                        if (checkRes == null)
                        {
                            checkRes = new CheckResults(check);
                            checkRes.checkResult = 0;
                        }
                        checkRes.resultDetails.Add(String.Format("{0} (last logon: {1})", found.Properties["name"][0],
                            lastLogon == 0 ? "never" : DateTime.FromFileTime(lastLogon).ToString()));
                    }
                }
            }
        }
        catch (Exception e)
        {
            LANDETROLog.LogError("ERROR: error getting inactive computers from {0}: {1}, {2}", inputParameters[0], e.Message, e.InnerException != null ? e.InnerException.Message : "");
            return null;
        }
        return checkRes;
    }
}

/// <summary>
/// Check 5: audit policy categories of the machine (WMI RSOP_AuditPolicy) that audit neither
/// successes nor failures. A result lists them; all audited, or WMI cannot be read: null.
/// </summary>
public partial class AuditPolicyNotEnabled
{
    public virtual CheckResults ProcessCheck(CheckInfo check, List<string> inputParameters)
    {
        CheckResults checkRes = null;
        try
        {
            string user = "", pass = "";
            ConnectionOptions options = new ConnectionOptions();
            // Without stored credentials, WMI connects as the current account.
            if (CredentialLookup.GetESMCredentials(inputParameters[0], ref user, ref pass))
            {
                options.Username = user;
                options.Password = pass;
            }
            ManagementScope scope = new ManagementScope(string.Format(@"\\{0}\root\rsop\computer", inputParameters[0]), options);
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT Category, Success, Failure FROM RSOP_AuditPolicy")))
            {
                foreach (ManagementObject policy in searcher.Get())
                {
                    if (!(bool)policy["Success"] && !(bool)policy["Failure"])
                    {
                        if (checkRes == null)
                        {
                            checkRes = new CheckResults(check);
                            checkRes.checkResult = 0;
                        }
                        checkRes.resultDetails.Add((string)policy["Category"]);
                    }
                }
            }
        }
        catch (Exception e)
        {
            LANDETROLog.LogError("ERROR: error reading the audit policy of machine {0}: {1}, {2}", inputParameters[0], e.Message, e.InnerException != null ? e.InnerException.Message : "");
            return null;
        }
        return checkRes;
    }
}
