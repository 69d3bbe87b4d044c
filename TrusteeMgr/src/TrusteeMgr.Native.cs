using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.Principal;

/// <summary>
/// The missing half of TrusteeMgr: domain, PDC and local groups of a machine through
/// the Windows network API (netapi32). Off Windows the calls throw and the callers' catch runs.
/// </summary>
public partial class TrusteeMgr
{
    /// <summary>
    /// Field order and types follow the netapi32 structure. CharSet.Unicode reads the string fields
    /// as UTF-16 pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct WKSTA_INFO_100 { public int platform_id; public string computername; public string langroup; public int ver_major; public int ver_minor; }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct LOCALGROUP_INFO_0 { public string name; }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct LOCALGROUP_MEMBERS_INFO_2 { public IntPtr sid; public int sidusage; public string domainandname; }

    [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
    private static extern int NetWkstaGetInfo(string server, int level, out IntPtr buf);
    [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
    private static extern int NetGetDCName(string server, string domain, out IntPtr buf);
    [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
    private static extern int NetLocalGroupEnum(string server, int level, out IntPtr buf, int prefmaxlen, out int read, out int total, IntPtr resume);
    [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
    private static extern int NetLocalGroupGetMembers(string server, string group, int level, out IntPtr buf, int prefmaxlen, out int read, out int total, IntPtr resume);
    [DllImport("netapi32.dll")]
    private static extern int NetApiBufferFree(IntPtr buf);

    /// <summary>
    /// These are SID_NAME_USE values. Members of these kinds are added as nested groups, every
    /// other kind as users.
    /// </summary>
    private const int SidTypeGroup = 2, SidTypeWellKnownGroup = 5, SidTypeAlias = 4;

    /// <summary>Domain of the machine and its domain controller (remembered in m_MachinesPDC).</summary>
    protected void GetPDCAndDomainForMachine(string p_strMachine, ref string p_strPDC, ref string p_strDomain)
    {
        IntPtr buf;
        // A non-zero NET_API_STATUS leaves both ref arguments untouched.
        if (NetWkstaGetInfo(p_strMachine, 100, out buf) != 0)
            return;
        // PtrToStructure copies the strings out, so the buffer can be freed right after.
        WKSTA_INFO_100 info = (WKSTA_INFO_100)Marshal.PtrToStructure(buf, typeof(WKSTA_INFO_100));
        NetApiBufferFree(buf);
        p_strDomain = info.langroup;
        // A null server asks from the local machine. The name comes back as "\\DC1" and is stored
        // as "DC1", under the upper-cased machine name that IsUserAdmin looks up.
        if (NetGetDCName(null, p_strDomain, out buf) == 0)
        {
            p_strPDC = Marshal.PtrToStringUni(buf).TrimStart('\\');
            NetApiBufferFree(buf);
            m_MachinesPDC[p_strMachine.ToUpper(System.Globalization.CultureInfo.InvariantCulture)] = p_strPDC;
        }
    }

    /// <summary>Reads the machine's local groups and their members into m_Groups / m_Users.</summary>
    protected unsafe void RefreshGroupsForMachine(char* p_strMachine, string p_strPDC)
    {
        string machine = new string(p_strMachine);
        // Looked up by the name exactly as given. LoadDataForMachine passes it upper-cased after
        // creating both tables.
        Hashtable groups = (Hashtable)m_Groups[machine];
        Hashtable users = (Hashtable)m_Users[machine];
        IntPtr buf;
        int read, total;
        // prefmaxlen -1 (MAX_PREFERRED_LENGTH) returns all entries in one buffer, so no resume
        // handle is needed.
        if (NetLocalGroupEnum(machine, 0, out buf, -1, out read, out total, IntPtr.Zero) != 0)
            return;
        // Names are copied out before the buffer is freed.
        string[] names = new string[read];
        for (int i = 0; i < read; i++)
            names[i] = ((LOCALGROUP_INFO_0)Marshal.PtrToStructure(buf + i * Marshal.SizeOf(typeof(LOCALGROUP_INFO_0)), typeof(LOCALGROUP_INFO_0))).name;
        NetApiBufferFree(buf);

        foreach (string name in names)
        {
            string key = name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            GroupInfo group = new GroupInfo(groups, name, machine, machine, Rid(machine + "\\" + name));
            groups[key] = group;
            IntPtr members;
            if (NetLocalGroupGetMembers(machine, name, 2, out members, -1, out read, out total, IntPtr.Zero) != 0)
                continue;
            // read now holds this group's member count, reusing the variable from the group
            // enumeration.
            for (int i = 0; i < read; i++)
            {
                LOCALGROUP_MEMBERS_INFO_2 member = (LOCALGROUP_MEMBERS_INFO_2)Marshal.PtrToStructure(members + i * Marshal.SizeOf(typeof(LOCALGROUP_MEMBERS_INFO_2)), typeof(LOCALGROUP_MEMBERS_INFO_2));
                if (member.sidusage == SidTypeGroup || member.sidusage == SidTypeWellKnownGroup || member.sidusage == SidTypeAlias)
                    group.AddRemoveGroup(member.domainandname, Rid(member.domainandname), true);
                else
                    group.AddRemoveUser(member.domainandname, true, users);
            }
            NetApiBufferFree(members);
        }
    }

    private static int Rid(string account)
    {
        try
        {
            string sid = ((SecurityIdentifier)new NTAccount(account).Translate(typeof(SecurityIdentifier))).Value;
            // The RID is the last SID component, so "S-1-5-32-544" gives 544. A failed lookup or
            // parse gives 0.
            return int.Parse(sid.Substring(sid.LastIndexOf('-') + 1));
        }
        catch
        {
            return 0;
        }
    }
}
