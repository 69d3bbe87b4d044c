using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Collections;
using System.Management;
using System.Runtime.InteropServices;

using LANDETROUtility;

using selmcrmi;

public partial class TrusteeMgr
{
    protected Hashtable m_Groups; // <"machineName.UPPER()","Hashtable (of groups)"> --> "Hashtable <"groupName.UPPER()","GroupInfo">"
    protected Hashtable m_Users; // <"machineName.UPPER()","Hashtable (of users)"> --> "Hashtable <"userName.UPPER()","UserInfo">"
    /// <summary>
    /// Keyed by upper-case machine name, set to 1 once a forced load has rebuilt the data by
    /// refresh instead of from file; the entry is removed when the machine's data is unloaded.
    /// </summary>
    protected Hashtable m_ListStatus;
    /// <summary>
    /// Load reference count per upper-case machine name: each successful LoadDataForMachine adds
    /// one, each UnloadDataForMachine takes one away, and a machine's tables are dropped only when
    /// its count reaches zero.
    /// </summary>
    protected Hashtable m_References;
    /// <summary>
    /// Maps an upper-case machine name to its PDC name, which IsUserAdmin consults when a user is
    /// not admin on the machine itself.
    /// </summary>
    protected Hashtable m_MachinesPDC;
    protected static string m_processorID = "128ABGfPro"; // obfuscation key - based on machine processor ID

    /// <summary>
    /// Looks up both levels with invariant upper-case keys, so callers may pass names in any case.
    /// Returns null when the machine has no table, the group is missing, or the lookup throws; the
    /// swallowed exception leaves no log entry.
    /// </summary>
    protected GroupInfo GetGroupForMachine(string p_machineName, string p_groupName)
    {
        GroupInfo grAdmin = null;
        try
        {
            Hashtable htGroups = null;
            if (m_Groups.ContainsKey(p_machineName.ToUpper(System.Globalization.CultureInfo.InvariantCulture)) == false)
            {
                LANDETROLog.LogInfo("WARNING: cannot find groups for machine {0}", p_machineName);
                return grAdmin;
            }

            htGroups = (Hashtable)m_Groups[p_machineName.ToUpper(System.Globalization.CultureInfo.InvariantCulture)];

            if (htGroups.ContainsKey(p_groupName.ToUpper(System.Globalization.CultureInfo.InvariantCulture)) == false)
            {
                LANDETROLog.LogWarning("WARNING: cannot find group {0} for deletion on machine {1}", new object[] { p_groupName, p_machineName });
                return grAdmin;
            }
            
            grAdmin = (GroupInfo)htGroups[p_groupName.ToUpper(System.Globalization.CultureInfo.InvariantCulture)];
        }
        catch (Exception) { }

        return grAdmin;
    }

    /// <summary>
    /// Applies one user record already split on '@'. Field 1 is the user name, used as the key
    /// exactly as written, and field 2 is the admin flag, true only for the text TRUE in any case.
    /// A user already created as a placeholder by a group record is reused and only its admin flag
    /// is set, so user and group records may come in either order. A record without exactly five
    /// fields is rejected with a warning and false.
    /// </summary>
    protected bool LoadUser(string p_machineName, string[] p_entities, Hashtable p_Users)
    {
        bool bResult = false;
        string strUserName;
        UserInfo usrAdmin;
        try
        {
            if (p_entities.Length != 5)
            {
                LANDETROLog.LogWarning("Cannot load user for machine {0} sa number of parsed entities is  {1}", new object[] { p_machineName, p_entities.Length });
                return false;
            }

            strUserName = p_entities[1];
            bool bIsAdmin = (p_entities[2].ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "TRUE");

            // The lock makes the ContainsKey and Add pair one step for other code locking the same
            // table; the synchronized wrapper only guards each call on its own, and two threads
            // adding the same name would make Add throw.
            lock (p_Users)
            {
                if (p_Users.ContainsKey(strUserName))
                {
                    usrAdmin = (UserInfo)p_Users[strUserName];
                }
                else // the user was not listed (was not a member of the group)
                {
                    usrAdmin = new UserInfo(strUserName);
                    p_Users.Add(strUserName, usrAdmin);
                }
                usrAdmin.SetUserAdmin(bIsAdmin);
            }

            bResult = true;
        }
        catch (Exception e)
        {
            LANDETROLog.LogError("ERROR: unexpected loading user error: {0}, {1}", new object[] { e.Message, e.InnerException != null ? e.InnerException.Message : "" });
        }

        return bResult;
    }
    protected bool LoadGroup(string p_machineName, string[] p_entities, Hashtable p_Users, Hashtable p_Groups)
    {
        bool bResult = false;
        string strName;
        string[] strSubEntities, strSeparator = new string[1] { "," };
        GroupInfo grAdmin;
        try
        {
            if (p_entities.Length != 8)
            {
                LANDETROLog.LogWarning("Cannot load group for machine {0} sa number of parsed entities is  {1}", new object[] { p_machineName, p_entities.Length });
                return false;
            }

            strName = p_entities[1];
            bool bIsAdmin = (p_entities[2].ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "TRUE");
            int iMemberCount = 0;
            // A count that does not parse leaves 0 instead of failing the record.
            int.TryParse(p_entities[3], out iMemberCount);
            lock (p_Groups)
            {
                if (p_Groups.ContainsKey(strName))
                {
                    grAdmin = (GroupInfo)p_Groups[strName];
                    grAdmin.UpdateGroup(bIsAdmin, iMemberCount);
                }
                else
                {
                    grAdmin = new GroupInfo(p_Groups, strName, p_machineName, iMemberCount, bIsAdmin);
                    p_Groups.Add(strName, grAdmin);
                }
            }
            // Pass 0 reads field 4 and pass 1 reads field 5; RemoveEmptyEntries means an empty
            // field or stray commas add no names.
            for (int i = 0; i < 2; i++) // two members
            {
                strSubEntities = p_entities[4 + i].Split(strSeparator, StringSplitOptions.RemoveEmptyEntries);
                GroupInfo grParent;

                for (int j = 0; j < strSubEntities.Length; j++)
                {
                    strName = strSubEntities[j];
                    lock (p_Groups)
                    {
                        if (p_Groups.ContainsKey(strName))
                        {
                            grParent = (GroupInfo)p_Groups[strName];
                        }
                        else
                        {
                            grParent = new GroupInfo(p_Groups, strName, p_machineName, 0, false);
                            p_Groups.Add(strName, grParent);
                        }
                    }

                    if (i == 0) // member groups
                        grAdmin.AddParent(grParent); // this group list contains all the group that the current group is a member of (parent groups)
                    else if (i == 1) // member users
                        grAdmin.InsertMember(grParent, true); // this group list contains all the group members 
                }
            }

            // Each user named in field 6 is found or created in the machine's user table, then
            // linked from both sides: the user gets this group as a parent and the group lists the
            // user as a member.
            strSubEntities = p_entities[6].Split(strSeparator, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < strSubEntities.Length; j++)
            {
                strName = strSubEntities[j];
                UserInfo usrAdmin;
                lock (p_Users)
                {
                    if (p_Users.ContainsKey(strName))
                    {
                        usrAdmin = (UserInfo)p_Users[strName];
                    }
                    else
                    {
                        usrAdmin = new UserInfo(strName);
                        p_Users.Add(strName, usrAdmin);
                    }
                }
                usrAdmin.AddParent(grAdmin); // this user is a member of the current group
                grAdmin.InsertMember(usrAdmin, false); // and the user is listed as a member of this group
            }

            bResult = true;
        }
        catch (Exception e)
        {
            LANDETROLog.LogError("ERROR: unexpected loading group error: {0}, {1}", new object[] { e.Message, e.InnerException != null ? e.InnerException.Message : "" });
        }
        
        return bResult;
    }

    /// <summary>
    /// Only a name starting with BUILTIN\ is changed, but Replace then rewrites every occurrence of
    /// BUILTIN in it. For example, machine HOST1 with BUILTIN\Administrators gives
    /// HOST1\Administrators, and a name without the prefix is returned unchanged.
    /// </summary>
    protected string ProcessBuiltin(string p_machineName, string p_targetName)
    {
        string strResult = p_targetName;
        if (p_targetName.StartsWith("BUILTIN\\"))
        {
            strResult = p_targetName.Replace("BUILTIN", p_machineName);
        }
        return strResult;
    }

    /// <summary>
    /// Creates the five per-machine tables as synchronized wrappers, then tries to replace the
    /// static key with the ProcessorId of the first processor reported by WMI; if that ID is null
    /// or empty, or the query throws, the earlier key stays.
    /// </summary>
    public TrusteeMgr()
    {
        m_Groups = Hashtable.Synchronized(new Hashtable());
        m_Users = Hashtable.Synchronized(new Hashtable());
        m_ListStatus = Hashtable.Synchronized(new Hashtable());
        m_References = Hashtable.Synchronized(new Hashtable());
        m_MachinesPDC = Hashtable.Synchronized(new Hashtable());

        // retrieving processor ID
        // WMI can be missing (Mono's System.Management throws NotImplementedException): the ID stays unset, logged.
        try
        {
        ManagementObjectSearcher mo = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_Processor");
        ManagementObjectCollection moc = mo.Get();
        // Only the first processor object is looked at: the loop breaks after it whether or not it
        // was null or had an ID.
        if (moc.Count > 0)
        {
            foreach (ManagementObject obj in moc)
            {
                if (obj != null)
                {
                    string strPID = (string)obj.GetPropertyValue("ProcessorId");
                    if (!string.IsNullOrEmpty(strPID))
                    {
                        m_processorID = strPID;
                    }
                    LANDETROLog.LogInfo("PID : {0}", m_processorID);
                }
                break;
            }
        }
        }
        catch (Exception ex)
        {
            LANDETROLog.LogError("ERROR: could not read the processor ID through WMI: {0}", ex.Message);
        }
        LANDETROLog.LogInfo("Manager has been created");
    }

    /// <summary>
    /// Returns the user table stored under the exact name given, creating and registering an empty
    /// synchronized one if none exists. Other methods key these tables by invariant upper-case
    /// names, so callers must pass the name in that form to share the same table.
    /// </summary>
    public Hashtable GetUsersForMachine(string machineName)
    {
        if (m_Users.ContainsKey(machineName))
        {
            return (Hashtable)m_Users[machineName];
        }
        lock (m_Groups)
        {
            Hashtable re = Hashtable.Synchronized(new Hashtable());
            m_Users.Add(machineName, re);
            return re;
        }
    }
    
    /// <summary>
    /// Both arguments are null-terminated native strings, copied and upper-cased before lookup. The
    /// answer is the stored flag of that user on that machine, and a machine or user that is not
    /// loaded gives false. When the user is not admin locally and the name does not start with the
    /// machine name, the check is repeated against the machine's PDC entry. A true answer there is
    /// then cached on the local user through SetUserAdmin.
    /// </summary>
    public unsafe bool IsUserAdmin(
        char* p_strMachine,
        char* p_strUserName)
    {
        bool bResult = false;
        if(p_strMachine != null && p_strUserName != null)
        {
            string strMachine = (new string(p_strMachine)).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            string strUserName = (new string(p_strUserName)).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            try
            {          
                UserInfo usrInfo = null;
                if (m_Users.ContainsKey(strMachine))
                {
                    Hashtable users = (Hashtable)m_Users[strMachine];
                    if (users.ContainsKey(strUserName))
                    {                        
                        usrInfo = (UserInfo)users[strUserName];
                        bResult = usrInfo.IsUserAdmin();

                        // Example: on machine HOST1, the user HOST1\ADMIN skips this branch, while
                        // DOMAIN\BOB goes on to the PDC check.
                        if (!bResult && !strUserName.StartsWith(strMachine)) // check for admin rights on PDC of the target machine
                        {
                            if (m_MachinesPDC.ContainsKey(strMachine)) // there should be an entry for the current machine
                            {
                                string strPDCName = (string)m_MachinesPDC[strMachine];

                                if (strPDCName != null)
                                {
                                    LANDETROLog.LogInfo("Getting admin for user {0} from pdc {1}", new object[] { strUserName, strPDCName });
                                    // The PDC name is copied into unmanaged memory because the
                                    // nested call takes a native string; the original user pointer
                                    // is passed on so the name is read again unchanged.
                                    IntPtr ptrPDC = Marshal.StringToHGlobalAuto(strPDCName);
                                    bResult = IsUserAdmin((char*)ptrPDC.ToPointer(),p_strUserName);
                                    if (bResult)
                                        usrInfo.SetUserAdmin(bResult);

                                    Marshal.FreeHGlobal(ptrPDC);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                LANDETROLog.LogError("ERROR checking if user {0} is admin on machine {1}, error: {2}, {3}", new object[] {
                    new string(p_strUserName),
                    new string(p_strMachine), 
                    e.Message, 
                    e.InnerException != null ? e.InnerException.Message : "" });
            }
            
            LANDETROLog.LogInfo("User {0} on machine {1} is admin {2}", new object[] { strUserName, strMachine, bResult });
            return bResult;
        }
        LANDETROLog.LogWarning("ERROR NULL param in check user for machine");
        return false;
    }
    
    /// <summary>
    /// Resolves a BUILTIN\ prefix to the machine name, finds the group, unlinks it through
    /// RemoveSelf and removes it from the machine's group table by the name GetName returns.
    /// Returns false for null arguments, a missing group or any exception.
    /// </summary>
    public unsafe bool RemoveGroup(
       char* p_strMachine,
        char* p_strGroupName)
    {
        bool bResult = false;
        if(p_strMachine != null && p_strGroupName != null)
        {
            try
            {
                GroupInfo grAdmin = null;
                string strMachine = new string(p_strMachine);
                string strName = new string(p_strGroupName);
                strName = ProcessBuiltin(strMachine, strName);
                
                grAdmin = GetGroupForMachine(strMachine, strName);
                if (grAdmin == null)
                {
                    LANDETROLog.LogWarning("WARNING: cannot find group {0} for deletion on machine {1}", new object[] { strName, strMachine });
                    return false;
                }

                // The admin flag is read before RemoveSelf runs, so the decision to recompute uses
                // the group's state while it was still linked.
                bool bIsGroupAdmin = grAdmin.IsGroupAdmin();
                grAdmin.RemoveSelf();
                Hashtable htGroups = (Hashtable)m_Groups[strMachine.ToUpper(System.Globalization.CultureInfo.InvariantCulture)];
                lock (htGroups)
                {
                    htGroups.Remove(grAdmin.GetName());
                }
                LANDETROLog.LogInfo("Successfully removed group {0} from machine {1}, admin : {2}", new object[] { strName, strMachine, bIsGroupAdmin });

                //update admin settings for current machine if the group was administrator
                if (bIsGroupAdmin)
                {
                    LANDETROLog.LogInfo("Updating admin settings for machine {0} after removing group {1}...", new object[] { strMachine, strName });
                    UpdateIsAdmin(p_strMachine);
                }
                bResult = true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR checking if user {0} is admin on machine {1}, error: {2}, {3}", new object[] {
                    new string(p_strGroupName),
                    new string(p_strMachine), 
                    ex.Message, 
                    ex.InnerException != null ? ex.InnerException.Message : "" });
            }
            
            return bResult;
        }
        LANDETROLog.LogWarning("ERROR NULL param in check user for machine");
        return false;  
    }
    
    /// <summary>
    /// Recomputes admin flags for one machine: every group through its UpdateIsAdmin first, then
    /// every user, so each user is updated after all groups are. The name is upper-cased here, so
    /// RemoveGroup can pass its raw pointer. Returns true once the groups are done even if the
    /// machine has no user table. Returns false for null input, a machine with no group table, or
    /// any exception.
    /// </summary>
    public unsafe bool UpdateIsAdmin(
       char* p_strMachine)
    {
        bool bResult = false;        
        try
        {
            if (p_strMachine == null)
            {
                LANDETROLog.LogWarning("ERROR NULL param in check user for machine");
                return false;
            }
            
            string strMachine = new string(p_strMachine).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            if (m_Groups.ContainsKey(strMachine) == false)
            {
                LANDETROLog.LogWarning("WARNING no trustees to update for machine {0}", new object[] { strMachine });
                return false;
            }

            Hashtable htGroups = (Hashtable)m_Groups[strMachine];
            IEnumerator enumerator = htGroups.Values.GetEnumerator();
            GroupInfo group = null;
            while (enumerator.MoveNext())
            {
                group = (GroupInfo)enumerator.Current;
                if (group != null)
                {
                    group.UpdateIsAdmin();
                }
            }
            bResult = true;

            if (m_Users.ContainsKey(strMachine) == false)
            {
                LANDETROLog.LogWarning("WARNING no users to update for machine {0}", new object[] { strMachine });
                return bResult;
            }

            Hashtable htUsers = (Hashtable)m_Users[strMachine];
            enumerator = htUsers.Values.GetEnumerator();
            UserInfo user = null;
            while (enumerator.MoveNext())
            {
                user = (UserInfo)enumerator.Current;
                if (user != null)
                {
                    user.UpdateIsAdmin();
                }
            }
        }
        catch (Exception e)
        {
            LANDETROLog.LogError("ERROR updating is admin on machine {0}, error: {1}, {2}", new object[] { 
                    new string(p_strMachine),
                    e.Message, 
                    e.InnerException != null ? e.InnerException.Message : "" });
            bResult = false;
        }

        return bResult;
    }

    /// <summary>
    /// Fills a machine's tables and counts one reference to them. It first fetches the machine's
    /// PDC and domain names and, when a domain name comes back, loads that domain's data without
    /// forcing, which counts a reference for the domain as well. Without force, an existing group
    /// table means the data is already loaded and only the count rises. Otherwise records come from
    /// the saved file, or, when forced and no file opens, from a refresh.
    /// </summary>
    public unsafe bool LoadDataForMachine(string p_strMachine, bool p_bForceLoad)
    {
        bool bResult = false;
        string strMachineUpper = p_strMachine.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        System.IO.StreamReader streamFile = null;
        string s;
        string[] strEntities, strSeparator = new string[1] { "," };
        string[] strAt = new string[1] { "@" };
        Hashtable htGroups = null, htUsers = null;
        Exception e = null;
        string strPDCName = null, strDomainName = null;

        try{
            LANDETROLog.LogInfo("Loading data for machine {0}...", new object[] { strMachineUpper });
            GetPDCAndDomainForMachine(p_strMachine, ref strPDCName, ref strDomainName);

            if (strDomainName != null)
            {
                LANDETROLog.LogInfo("Loading data for machine pdc {0} of machine {1}", new object[] { strDomainName, p_strMachine });
                LoadDataForMachine(strDomainName, false);
            }

            // A forced load first releases one reference, and the tables are dropped only if that
            // brings the count to zero. Example: with count 1, the unload drops it to 0 and
            // removes the tables, the block below creates fresh ones, and the count ends at 1
            // again. With count 2 the old tables stay and the file's records are applied onto
            // them.
            if (p_bForceLoad)
            {
                UnloadDataForMachine(p_strMachine);
            }

            // Finding or creating both tables under one lock keeps a concurrent load of the same
            // machine from adding the same key twice.
            lock (m_Groups)
            {
                if (m_Groups.ContainsKey(strMachineUpper))
                {
                    htGroups = (Hashtable)m_Groups[strMachineUpper];
                    if (p_bForceLoad == false)
                        bResult = true; // already loaded
                }
                else
                {
                    htGroups = Hashtable.Synchronized(new Hashtable());
                    m_Groups.Add(strMachineUpper, htGroups);
                }

                if (m_Users.ContainsKey(strMachineUpper))
                {
                    htUsers = (Hashtable)m_Users[strMachineUpper];
                }
                else
                {
                    htUsers = Hashtable.Synchronized(new Hashtable());
                    m_Users.Add(strMachineUpper, htUsers);
                }
            }
            if (bResult) // already loaded
            {
                int iRef = 0;
                lock (m_References)
                {
                    if (m_References.ContainsKey(strMachineUpper))
                    {
                        iRef = (int)m_References[strMachineUpper];
                    }
                    iRef++;
                    m_References[strMachineUpper] = iRef;
                }
                return bResult;
            }

            try
            {
                // The file is <DataFolder>\<MACHINE>_UGdata.dat under the upper-case name; a
                // missing or unreadable file is only logged and routes to the branch below.
                streamFile = new StreamReader(string.Format("{0}\\{1}_UGdata.dat", global::selmcrmi.Config.DataFolder_OperationalEVTScanData, strMachineUpper));
            }
            catch(Exception ex)
            {
                e = ex;
                LANDETROLog.LogWarning("Cannot load data for machine {0}, error: {1}, {2}",new object[]{
                                                                                                    p_strMachine,
                                                                                                    e.Message,
                                                                                                    e.InnerException!=null?e.InnerException.Message:""
                                                                                                    });
                streamFile = null;
            }

            if (streamFile == null) // no previously obtained data -> refresh it 
            {
                if (p_bForceLoad)
                {
                    // RefreshGroupsForMachine takes the machine name as a native string, so the
                    // name is copied into unmanaged memory for the call and freed right after.
                    IntPtr ptrMachine = Marshal.StringToHGlobalAuto(strMachineUpper);
                    RefreshGroupsForMachine((char*)ptrMachine.ToPointer(), strPDCName);
                    Marshal.FreeHGlobal(ptrMachine);

                    // Saving right away writes the file that later non-forced loads read, so they
                    // do not need a refresh.
                    SaveDataForMachine(strMachineUpper);
                    lock (m_ListStatus)
                    {
                        m_ListStatus[strMachineUpper] = 1;
                    }
                    bResult = true;
                }
                else
                {
                    // The empty group table added above is removed, so a later call does not treat
                    // the machine as already loaded; the user table stays in m_Users and no
                    // reference is counted.
                    lock (m_Groups)
                    {
                        m_Groups.Remove(strMachineUpper);
                    }
                }
            }
            else // load previously obtained data
            {
                // Each line is decoded with the current key and split on '@' keeping empty fields,
                // so the exact field counts checked by LoadUser and LoadGroup hold. An empty line
                // decodes to an empty string and is skipped, as is any line whose first field is
                // neither U nor G. A rejected record is logged in its decoded form.
                while (streamFile.EndOfStream == false)
                {
                    s = streamFile.ReadLine();
                    s = ObfuscateText(s, false); // de-obfuscate the data loaded
                    strEntities = s.Split(strAt, System.StringSplitOptions.None);

                    if (strEntities[0] == "U")
                    {
                        LANDETROLog.LogInfo("Loading user {0} for machine {1}", new object[] { s, strMachineUpper });
                        if (LoadUser(strMachineUpper, strEntities, htUsers) == false)
                        {
                            LANDETROLog.LogWarning(s);
                        }
                    }
                    else if (strEntities[0] == "G")
                    {
                        LANDETROLog.LogInfo("Loading group {0} for machine {1}", new object[] { s, strMachineUpper });
                        if (LoadGroup(strMachineUpper, strEntities, htUsers, htGroups) == false)
                        {
                            LANDETROLog.LogWarning(s);
                        }
                    }
                }
                streamFile.Close();
                bResult = true;
            }

            // Only a load that returns true counts a reference, so each true return should be
            // matched by one UnloadDataForMachine.
            if (bResult)
            {
                int iRef = 0;
                lock (m_References)
                {
                    if (m_References.ContainsKey(strMachineUpper))
                    {
                        iRef = (int)m_References[strMachineUpper];
                    }
                    iRef++;
                    m_References[strMachineUpper] = iRef;
                }            
            }
        }
        catch(Exception ex)
        {
            e = ex;
            LANDETROLog.LogError("ERROR: unexpected error loading data for machine {0}, error: {1}, {2}",new object[]{
                                                                                                                p_strMachine,
                                                                                                                e.Message,
                                                                                                                e.InnerException!=null?e.InnerException.Message:""
                                                                                                                });    
        }

        return bResult;
    }

    /// <summary>
    /// Releases one reference to the machine's data: the count goes down by one and its entry is
    /// removed at zero. The tables in m_Groups and m_Users and the m_ListStatus entry are removed
    /// only when no references remain. A machine with no reference entry counts as zero, so its
    /// tables are removed at once. Example: after two loads, the first unload leaves 1 and keeps
    /// the data, and the second removes it.
    /// </summary>
    public bool UnloadDataForMachine(string p_strMachine)
    {
        bool bResult = false;
        int iRef = 0;
        try
        {
            string strMachineUpper = p_strMachine.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            LANDETROLog.LogInfo("Unloading data for machine {0}", new object[] { strMachineUpper });

            lock (m_References)
            {
                if (m_References.ContainsKey(strMachineUpper))
                {
                    iRef = (int)m_References[strMachineUpper];
                    iRef--;
                    if (iRef > 0)
                    {
                        m_References[strMachineUpper] = iRef;
                    }
                    else
                    {
                        m_References.Remove(strMachineUpper);
                    }
                }
            }

            // The count is read again under m_Groups because a load may have raised it between the
            // two locks, and loads create the tables under this same lock.
            lock (m_Groups)
            {
                if (m_References.ContainsKey(strMachineUpper))
                {
                    iRef = (int)m_References[strMachineUpper];
                }
                if (iRef != 0)
                {
                    LANDETROLog.LogInfo("Data for machine {0} cannot be unloaded now as there are still {1} references", new object[] { strMachineUpper, iRef });
                    return bResult;
                }
                if (m_Groups.ContainsKey(strMachineUpper))
                {
                    m_Groups.Remove(strMachineUpper);
                }

                if (m_Users.ContainsKey(strMachineUpper))
                {
                    m_Users.Remove(strMachineUpper);
                }
            }

            lock (m_ListStatus)
            {
                if (m_ListStatus.ContainsKey(strMachineUpper))
                {
                    m_ListStatus.Remove(strMachineUpper);
                }
            }
        }
        catch (Exception e)
        {
            LANDETROLog.LogError("ERROR: unexpected error UNloading data for machine {0}, error: {1}, {2}", new object[] { p_strMachine,
                                                                                                            e.Message,
                                                                                                            e.InnerException!=null?e.InnerException.Message:""
                                                                                                            });
        }

        return bResult;
    }

    /// <summary>
    /// Writes the machine's groups and then its users through each object's SaveToFile into
    /// &lt;DataFolder&gt;\&lt;name&gt;_UGdata.dat, replacing any earlier file. The name is used as
    /// given both for the file and as the table key, so it must already be upper case to find
    /// tables loaded by LoadDataForMachine. The file is created before the lookup, so a machine
    /// with no tables gets an empty file.
    /// </summary>
    public bool SaveDataForMachine(string p_strMachine)
    {
        bool bResult = false;
        System.IO.StreamWriter streamFile = null;
        Exception e = null;
        IEnumerator enumValues;
        GroupInfo grOu;
        UserInfo usrOu;
        Hashtable htOU, htUsers;

        try
        {
            htOU = null;
            htUsers = null;
            enumValues = null;
            grOu = null;
            usrOu = null;

            streamFile = new System.IO.StreamWriter(string.Format("{0}\\{1}_UGdata.dat", global::selmcrmi.Config.DataFolder_OperationalEVTScanData, p_strMachine));
            if (m_Groups.ContainsKey(p_strMachine))
            {
                htOU = (Hashtable)m_Groups[p_strMachine];
            }
            // Holding the m_Groups lock keeps loads and unloads, which add and remove machine
            // tables under the same lock, from doing so while this machine is written.
            lock (m_Groups)
            {
                if (htOU != null)
                {
                    enumValues = htOU.Values.GetEnumerator();

                    while (enumValues.MoveNext())
                    {
                        grOu = (GroupInfo)enumValues.Current;
                        if (grOu != null)
                        {
                            grOu.SaveToFile(streamFile);
                        }
                    }
                }

                if (m_Users.ContainsKey(p_strMachine))
                {
                    htUsers = (Hashtable)m_Users[p_strMachine];
                }

                if (htUsers != null)
                {
                    enumValues = htUsers.Values.GetEnumerator();

                    while (enumValues.MoveNext())
                    {
                        usrOu = (UserInfo)enumValues.Current;
                        if (usrOu != null)
                        {
                            usrOu.SaveToFile(streamFile);
                        }
                    }
                }
            }
            streamFile.Close();
            bResult = true;
        }
        catch (Exception ex)
        {
            e = ex;
            LANDETROLog.LogError("ERROR: unexpected error saving data for machine {0}, error: {1}, {2}", new object[] { p_strMachine,
                                                                                                            e.Message,
                                                                                                            e.InnerException!=null?e.InnerException.Message:""
                                                                                                            });
        }
        return bResult;
    }

    /// <summary>
    /// Saves every machine that has a group table, holding the m_Groups lock for the whole pass so
    /// machines are not added or removed mid-enumeration. SaveDataForMachine takes the same lock
    /// again, which a Monitor allows on the same thread. A machine that fails to save is logged
    /// inside SaveDataForMachine and does not stop the loop or change the result.
    /// </summary>
    public bool SaveData()
    {
        bool bResult = false;

        try
        {
            lock (m_Groups)
            {
                IEnumerator arrKeys = m_Groups.Keys.GetEnumerator();
                string p_strMachine = null;
                while (arrKeys.MoveNext())
                {
                    p_strMachine = (string)arrKeys.Current;
                    if (p_strMachine != null)
                    {
                        SaveDataForMachine(p_strMachine);
                    }
                }
                bResult = true;
            }
        }
        catch (Exception e)
        {
            LANDETROLog.LogError("ERROR: unexpected saving data error: {0}, {1}", new object[] { e.Message, e.InnerException != null ? e.InnerException.Message : "" });
        }

        return bResult;
    }

    //HELPERS
    public static string ObfuscateText(string p_strText, bool p_bObfuscate)
    //while the function name is obfuscate text it can also deobfuscate the text
    {
        string strResult = "";
        System.Text.StringBuilder strBuilder = null;
        Exception e = null;

        try
        {
            if ((p_strText == null) || (p_strText.Length == 0))
            {
                return strResult;
            }
            int len = m_processorID.Length;
            
            strBuilder = new System.Text.StringBuilder();

            for (int i = 0; i < p_strText.Length; i++)
            {
                char c;
                if (p_bObfuscate == true)
                {
                    // Example: with a 10-character key, text characters 3, 13 and 23 are all
                    // shifted by key character 3.
                    int numberOrdinal = Convert.ToInt32(m_processorID[ i % len]);
                    // In the default unchecked context the char cast keeps only the low 16 bits.
                    // The wrap happens the same way in both directions, so a shifted value past
                    // the char range still decodes back to the original character.
                    c = (char)((int)p_strText[i] + numberOrdinal);
                }
                else
                {
                    int numberOrdinal = Convert.ToInt32(m_processorID[ i % len]);
                    c = (char)((int)p_strText[i] - numberOrdinal);
                }
                strBuilder.Append(c);
            }

            strResult = strBuilder.ToString();
        }
        catch (Exception ex)
        {
            e = ex;
            LANDETROLog.LogError("ERROR: unexpected error obfuscating text:{2}, error: {0}, {1}", new object[] { e.Message, 
                                                                                                e.InnerException!=null?e.InnerException.Message:"",
                                                                                                p_strText!=null?p_strText:"" 
                                                                                                });
        }
        return strResult;
    }
}
