using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;


    /// <summary>
    /// Node of the membership tree. Groups are keyed by name in every table, so two groups with the
    /// same name on different machines would share one entry.
    /// </summary>
    public class GroupInfo
    {
        /// <summary>
        /// Table shared by every group of the tree and handed down to groups created in
        /// AddRemoveGroup, so that one name maps to one GroupInfo object.
        /// </summary>
        protected Hashtable m_GlobalGroups; 
        //Collection of UserInfo class pointers with memberships
        protected Hashtable m_UserMembers; 
        //Collection of Groups with memberships
        protected Hashtable m_GroupMembers;
        //Collection of groups which this group is member of
        protected Hashtable m_ParentGroups; 
        //group name
        protected String m_strGroupName;
        //machine name
        protected String m_strMachine;
        //Identification of a group used in SAM
        protected int m_dwGroupRid; 
        /// <summary>
        /// Cached admin flag. It is set from the RID at construction, overwritten by UpdateGroup
        /// and recomputed from the parents by UpdateIsAdmin.
        /// </summary>
        protected bool m_bIsAdmin;
        /// <summary>
        /// True for the RIDs of the built-in Administrators (544), Power Users (547) and
        /// Domain Admins (512) groups.
        /// </summary>
        private static bool IsAdminRid(int p_dwRid)
        {
            return p_dwRid == 544 || p_dwRid == 547 || p_dwRid == 512;
        }

        /// <summary>
        /// Builds a group whose admin flag comes only from its RID. p_strParent is used only in the
        /// log line.
        /// </summary>
        public GroupInfo(Hashtable p_globalGroups, String p_strGroupName, String p_strParent, String p_strMachine, int p_dwRid)
        {
            m_strGroupName = p_strGroupName;
            m_dwGroupRid = p_dwRid;
            m_strMachine = p_strMachine;
            m_GlobalGroups = p_globalGroups;
            // Only these three RIDs start a group as admin. Any other RID, including the 0 passed
            // on removals, starts as non admin until UpdateIsAdmin or UpdateGroup changes it.
            m_bIsAdmin = IsAdminRid(p_dwRid);
            // The member and parent tables are synchronized wrappers, so single Add and Remove
            // calls are thread safe. Enumeration over them still needs an outer lock to be safe.
            m_GroupMembers  = Hashtable.Synchronized(new Hashtable());
            m_UserMembers   = Hashtable.Synchronized(new Hashtable());
            m_ParentGroups  = Hashtable.Synchronized(new Hashtable());
            LANDETROLog.LogInfo("Added group {0} to {3}, rid {1}, is admin {2}", p_strGroupName, p_dwRid, m_bIsAdmin, p_strParent);
        }

        /// <summary>
        /// Builds a group whose admin flag is given directly rather than derived from the RID, for
        /// example when it is reloaded from a saved record.
        /// </summary>
        public GroupInfo(Hashtable p_globalGroups, String p_strGroupName, String p_strMachine, int p_dwRid, bool p_bIsAdmin)
        {
            m_strGroupName     = p_strGroupName;
            m_dwGroupRid       = p_dwRid;
            m_strMachine       = p_strMachine;
            m_bIsAdmin         = p_bIsAdmin;
            m_GlobalGroups     = p_globalGroups;
            m_GroupMembers     = Hashtable.Synchronized(new Hashtable());
            m_UserMembers      = Hashtable.Synchronized(new Hashtable());
            m_ParentGroups     = Hashtable.Synchronized(new Hashtable());
            LANDETROLog.LogInfo("Added group {0} , rid {1}, is admin {2}", p_strGroupName, p_dwRid, m_bIsAdmin);
        }

        /// <summary>
        /// Method <c>GetName</c> returns name of the group.
        /// </summary>
        /// <returns> string name of group</returns>
        public String GetName()
        {
            return m_strGroupName;
        }

        /// <summary>
        /// Method <c>UpdateGroup</c> allows updates RID and admin information.
        /// </summary>
        /// <returns> void</returns>
        public void UpdateGroup(bool p_bIsAdmin, int p_dwRid)
        { 
            // Only the cached values change here. Members and their admin flags are not
            // recomputed.
            m_bIsAdmin = p_bIsAdmin;
            m_dwGroupRid = p_dwRid;
        }

        /// <summary>
        /// Method <c>InsertMember</c> adds a new UserInfo or GroupInfo class pointer to the Hashtable of the group.
        /// </summary>
        /// <returns> void</returns>
        public void InsertMember(Object p_object, bool p_IsGroup)
        {
            // p_IsGroup must match the runtime type of p_object, otherwise the cast throws
            // InvalidCastException. Nothing catches it here, so it reaches the caller.
            if (p_IsGroup)
            {
                GroupInfo l_grpInfo = (GroupInfo)p_object;
                // A duplicate name only logs a warning and keeps the first object, because
                // Hashtable.Add would throw on a duplicate key. No parent link is set here; the
                // caller must set it.
                if (m_GroupMembers.ContainsKey(l_grpInfo.m_strGroupName))
                {
                    LANDETROLog.LogWarning("WARNING: group {0} already inserted in group {1}", l_grpInfo.m_strGroupName, m_strGroupName);
                }
                else
                {
                    m_GroupMembers.Add(l_grpInfo.m_strGroupName, l_grpInfo);
                }
            }
            else
            {
                UserInfo l_usrInfo = (UserInfo)p_object;
                if (m_UserMembers.ContainsKey(l_usrInfo.GetName()))
                {
                    LANDETROLog.LogWarning("WARNING: user {0} already inserted in group {1}", l_usrInfo.GetName(), m_strGroupName);
                }
                else
                {
                    m_UserMembers.Add(l_usrInfo.GetName(), l_usrInfo);
                }
            }
        }

        /// <summary>
        /// Method <c>AddParent</c> inserts a group el hashtable of parent, if there is a repeated entry it is updated with the latest information.
        /// </summary>
        /// <returns> void</returns>
        public void AddParent(GroupInfo p_Parent)
        {
            // Indexer assignment overwrites an existing entry of the same name, unlike
            // UserInfo.AddParent, which keeps the first.
            lock (m_ParentGroups) 
            {
                m_ParentGroups[p_Parent.m_strGroupName] = p_Parent;
            }
        }

        /// <summary>
        /// Method <c>RemoveParent</c> removes a group by name from hashtable of Parents.
        /// </summary>
        /// <returns> void</returns>
        public void RemoveParent(String p_Parent)
        {
            lock (m_ParentGroups) 
            {
                if (m_ParentGroups.ContainsKey(p_Parent))
                    m_ParentGroups.Remove(p_Parent);   //Remove a parent
            }
        }


        /// <summary>
        /// Method <c>RemoveSelf</c> remove itself and breaks links from parents and members.
        /// </summary>
        /// <returns> bool Indicating success or failure</returns>
        public bool RemoveSelf()
        {
            bool l_bReturn = false;
            try
            {
                // Unlinks this group both ways: from each parent's member table, from each child
                // group's parent table and from each user's parent table. The group stays in the
                // global table and keeps its own tables.
                IEnumerator    l_enum   = new ArrayList(m_ParentGroups.Values).GetEnumerator();
                while (l_enum.MoveNext())  //Group parent loop
                {
                    if (l_enum.Current != null)  //A parent exists
                    {
                        GroupInfo l_grp = (GroupInfo)l_enum.Current;
                        // AddRemoveGroup removes this group from the parent, then calls
                        // RemoveParent on the object found in the global table under this name.
                        // That call can modify m_ParentGroups, so this loop enumerates a copy of
                        // its values.
                        l_grp.AddRemoveGroup(m_strGroupName, 0, false); //Remove this group from the parent's members
                    }
                }
                //Remove self from children groups and children users
                l_enum = m_GroupMembers.Values.GetEnumerator();
                while (l_enum.MoveNext())  //Children groups loop
                {
                    if (l_enum.Current != null)  //A child of the group exists
                    {
                        GroupInfo l_grp = (GroupInfo)l_enum.Current;
                        l_grp.RemoveParent(m_strGroupName); //Remove this group from the child's parents
                    }
                }
                //Remove from members users
                l_enum = m_UserMembers.Values.GetEnumerator();
                UserInfo l_usr = null;
                while (l_enum.MoveNext())  //Children users
                {
                    if (l_enum.Current != null)  //A child user exists
                    {
                        l_usr = (UserInfo)l_enum.Current;
                        l_usr.RemoveParent(m_strGroupName); //Remove parent from user
                    }
                }
                // True only if all three loops finished without throwing.
                l_bReturn = true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error removing self group {0}, error: {1}", m_strGroupName, e.Message);
            }
            return l_bReturn;
        }

        /// <summary>
        /// Method <c>updateIsAdmin</c> Update the admin status based on the parent list
        /// </summary>
        /// <returns> bool TRUE the group is admin through one of its parent groups</returns> 
        public bool UpdateIsAdmin()
        {
            return UpdateIsAdmin(new Hashtable());
        }

        private bool UpdateIsAdmin(Hashtable p_visited)
        {
            if (p_visited.ContainsKey(this))
                return false;
            p_visited.Add(this, null);
            // A group is admin if any parent, followed recursively up the tree, is admin. A group
            // whose RID is an admin RID stays admin; any other group with no parents becomes non
            // admin here. Groups already visited in this walk are skipped, so a parent cycle ends.
            bool l_bIsAdmin = IsAdminRid(m_dwGroupRid); //Indicates if groups is administrator.
            IEnumerator l_GroupEnum = m_ParentGroups.Values.GetEnumerator();
            if (!l_bIsAdmin && l_GroupEnum.MoveNext())
            {
                do
                {
                 //Determine admin status based on parent group
                    if (l_GroupEnum.Current != null)
                    {
                        GroupInfo l_grp = (GroupInfo)l_GroupEnum.Current;
                        // This recursion overwrites the cached flag of every ancestor it visits.
                        // The loop stops at the first admin parent, so parents after it are not
                        // updated.
                        l_bIsAdmin = l_grp.UpdateIsAdmin(p_visited);
                        if (l_bIsAdmin)
                        {
                            LANDETROLog.LogInfo("Group {0} is admin due to its parent {1}", m_strGroupName, l_grp.m_strGroupName);
                            break;
                        }
                    }
                } while (l_GroupEnum.MoveNext());
            }
            
            if (!l_bIsAdmin)
            {
                LANDETROLog.LogInfo("Group {0} is not admin", m_strGroupName);
            }
            m_bIsAdmin = l_bIsAdmin;
            return l_bIsAdmin;
        }

        /// <summary>
        /// Method <c>IsUserInGroup</c>
        /// Checks if the user is a direct member of the group.
        /// </summary>
        /// <returns> bool TRUE User part of the group FALSE otherwise</returns> 
        public bool IsUserInGroup(String p_strUser)
        {
            bool l_bIsUser = false; //Flag telling when user is member of the group
            try
            {
                // Exact key match on the name as stored. Hashtable compares with case-sensitive
                // string equality. A null name throws ArgumentNullException, which is caught and
                // gives false.
                l_bIsUser = m_UserMembers.ContainsKey(p_strUser);   //Search for the user  
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected error checking for user {2}, error: {0}, {1}", e.Message, (e.InnerException != null) ? e.InnerException.Message : "", p_strUser);
            }
            return l_bIsUser;
        }

        /// <summary>
        /// Method <c>IsGroupAdmin</c>
        /// Returns the admin status of the group.
        /// </summary>
        /// <returns>bool TRUE Group is admin. FALSE Regular group.</returns> 
        public bool IsGroupAdmin()
        {
            return m_bIsAdmin;
        }

        /// <summary>
        /// Method <c>AddRemoveGroup</c>
        /// Adds or removes a group from the list of children for the group.
        /// Other extra tasks are to update the parent links of the child group.
        /// </summary>
        /// <returns>bool TRUE Group added or removed properly, FALSE error or group not found.</returns>
        public bool AddRemoveGroup(String p_strGroup, int p_dwRid, bool p_bAdd)
        {
            // p_dwRid is used only when the child group does not yet exist in the global table. An
            // existing group keeps its RID and admin flag.
            bool l_bSuccess = false;
            try
            {
                GroupInfo l_grp = null;


                if (p_bAdd)
                {
                    // The lock makes the check and the insert one step, so two threads adding the
                    // same new name cannot both create it.
                    lock (m_GlobalGroups)
                    {//add new group to the global group list, create if to store children
                        if (m_GlobalGroups.ContainsKey(p_strGroup))
                        {
                            l_grp = (GroupInfo)m_GlobalGroups[p_strGroup];
                        }
                        else
                        {
                            // The new child starts with an admin flag taken only from p_dwRid.
                            // Admin status inherited from this group is not applied until
                            // UpdateIsAdmin runs on the child.
                            l_grp = new GroupInfo(m_GlobalGroups, p_strGroup, m_strGroupName, m_strMachine, p_dwRid);
                            m_GlobalGroups.Add(p_strGroup, l_grp);
                        }
                    }//add new group to the global group list, create if to store children
                    // Indexer assignment, so re-adding an existing child is not an error and
                    // simply refreshes the link.
                    m_GroupMembers[p_strGroup] = l_grp;
                    l_grp.AddParent(this);
                    l_bSuccess = true;
                    LANDETROLog.LogInfo("Added group {0} to group {1}", p_strGroup, m_strGroupName);
                }
                else
                {
                    if (m_GroupMembers.ContainsKey(p_strGroup))
                    {
                        m_GroupMembers.Remove(p_strGroup);   //Remove children group
                        LANDETROLog.LogInfo("Removed group {0} from group {1}", p_strGroup, m_strGroupName);
                        // The child is found through the global table, not through the removed
                        // member entry, so the parent link is cleared on the object registered
                        // under that name.
                        if (m_GlobalGroups.ContainsKey(p_strGroup))
                        {
                            l_grp = (GroupInfo)m_GlobalGroups[p_strGroup];
                            l_grp.RemoveParent(m_strGroupName);
                            // The child may have lost its only admin path. Recomputing walks its
                            // remaining parents.
                            l_grp.UpdateIsAdmin();    //if the group lost elements as a parent its admin could change
                        }
                        l_bSuccess = true;
                    }
                    else
                    {
                        // Not a member gives false without logging. RemoveMember relies on this to
                        // fall back to users.
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected add/rem group to group admin for {2}, error: {0}, {1}", e.Message, (e.InnerException != null) ? e.InnerException.Message : "", p_strGroup);
            }

            return l_bSuccess;
        }

        /// <summary>
        /// Method <c>AddRemoveUser</c>
        /// Adds or remove a user from the list of children for the group. In case the user object doesn't exist in the global user list creates one
        /// </summary>
        /// <returns>bool TRUE User added or removed properly, FALSE error adding or removing user.</returns>
        public bool AddRemoveUser(String p_strUser, bool p_bAdd, Hashtable p_globalUsers)
        {
            bool l_bSuccess = false;
            try
            {
                UserInfo l_user = null;

                // Adding a user who is already a member counts as success and changes nothing,
                // including the admin flag.
                if (m_UserMembers.ContainsKey(p_strUser))
                {
                    if (!p_bAdd)
                    {
                        l_user = (UserInfo)m_UserMembers[p_strUser];
                        m_UserMembers.Remove(p_strUser);   //Remove children user
                        l_user.RemoveParent(m_strGroupName);   //Remove this group from the user's parents
                        l_user.UpdateIsAdmin();    //the user may have lost its only admin parent
                        LANDETROLog.LogInfo("Removed user {0} from group {1}", p_strUser, m_strGroupName);
                    }
                    l_bSuccess = true;
                }
                else if (p_bAdd)
                {
                    //search in global user list
                    if (p_globalUsers.ContainsKey(p_strUser))
                    {
                        l_user = (UserInfo)p_globalUsers[p_strUser];
                        // An existing user is only promoted, never demoted, because it can be
                        // admin through another group. Adding it to a non admin group leaves the
                        // flag as it is.
                        bool l_bIsAdmin = m_bIsAdmin;
                        // need to make sure that if the user is admin to not set it to false again
                        if (l_bIsAdmin)
                        {
                            l_user.SetUserAdmin(l_bIsAdmin);
                        }
                    }
                    else
                    {
                        l_user = new UserInfo(p_strUser);
                        l_user.SetUserAdmin(m_bIsAdmin);
                        // The global user table is locked only for the insert. The ContainsKey
                        // check above runs outside the lock, so two threads adding the same new
                        // name can both reach Add, and the second throws ArgumentException.
                        lock (p_globalUsers)
                        {
                            p_globalUsers.Add(p_strUser, l_user);
                        }
                    }
                    // Links are set both ways: the user records this group as a parent and the
                    // group records the user as a member.
                    l_user.AddParent(this);
                    m_UserMembers.Add(p_strUser, l_user);
                    LANDETROLog.LogInfo("Added user {0} to group {1}", p_strUser, m_strGroupName);
                }
                // Also reached when removing a user who is not a member, so a removal of an
                // unknown name still returns true.
                l_bSuccess = true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected add/rem user to group admin for {2}, error: {0}, {1}", e.Message, (e.InnerException != null) ? e.InnerException.Message : "", p_strUser);
            }

            return l_bSuccess;
        }

        /// <summary>
        /// Method <c>RemoveMember</c>
        /// Remove a child member from group and adjusts references to this group in parent structures
        /// </summary>
        /// <returns> bool if the member was removed from the group list </returns>
        public bool RemoveMember(String p_memberName)
        {
            // Group members are tried first. If a group and a user share a name, only the group is
            // removed.
            bool l_bRemove = AddRemoveGroup(p_memberName, 0,false);
            if (!l_bRemove)
            {
                // For a removal AddRemoveUser never reads the global user table, so null is
                // passed. AddRemoveUser also clears the user's parent link to this group.
                l_bRemove = AddRemoveUser(p_memberName, false,null);
            }
            return l_bRemove;
        }

        /// <summary>
        /// Method <c>SaveToFile</c>
        /// Save group information to a text file
        /// </summary>
        /// <returns> bool if the info was saved to the text file</returns>
        public bool SaveToFile(System.IO.StreamWriter p_stream)
        {
            bool l_bSave = false;
            try
            {
                StringBuilder l_strb = new StringBuilder();
                // Record layout: G@name@admin@rid@parents@groups@users@. Each list ends with a
                // comma, for example G@Ops@True@544@Root,@Sub,@bob,@. The @ and , separators are
                // not escaped, so names containing them cannot be told apart when the record is
                // read back.
                l_strb.Append(String.Format("G@{0}@{1}@{2}@", m_strGroupName, m_bIsAdmin, m_dwGroupRid));
                IEnumerator l_enum = null;
                String l_strUser = null;
                lock (m_ParentGroups)
                {
                l_enum = m_ParentGroups.Keys.GetEnumerator();
                while (l_enum.MoveNext())
                {                
                    l_strUser = (String)l_enum.Current;
                    if (l_strUser != null)
                    {
                        l_strb.AppendFormat("{0},", l_strUser);
                    }
                }
                }
                l_strb.Append("@");
                l_enum = m_GroupMembers.Keys.GetEnumerator();        
                while (l_enum.MoveNext())
                {                
                    l_strUser = (String)l_enum.Current;
                    if (l_strUser != null)
                    {
                        l_strb.AppendFormat("{0},", l_strUser);
                    }
                }
                l_strb.Append("@");
                l_enum = m_UserMembers.Keys.GetEnumerator();        
                while (l_enum.MoveNext())
                {                
                    l_strUser = (String)l_enum.Current;
                    if (l_strUser != null)
                    {
                        l_strb.AppendFormat("{0},", l_strUser);
                    }
                }
                l_strb.Append("@");
                // Locking the stream lets many objects write to one file at once without their
                // lines interleaving. Each record is one line, obscured as a whole.
                lock (p_stream)
                {
                    p_stream.WriteLine(TrusteeMgr.ObfuscateText(l_strb.ToString(), true));
                }
                l_bSave = true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected saving data error: {0}, {1}", e.Message,e.InnerException!= null? e.InnerException.Message : "");
            }
            return l_bSave;
        }
    }
