using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;


    /// <summary>
    /// Class <c>UserInfo</c>
    /// This class models a user from SAM or AD
    /// A user does not have an access level assigned; the user's admin 
    /// status is determined based on the groups that the user is a member of.
    /// In the file it is represented as
    /// U@name@admin@parents@
    /// U record type
    /// name name of the user
    /// admin True or False
    /// parents list of parent groups comma delimited
    /// </summary>
    public class UserInfo
    {
        protected Hashtable m_ParentGroups;
        protected String    m_strUserName;
        protected bool      m_bIsAdmin;


        /// <summary>
        /// Builds a user and links it to every group in p_lstGroups that already lists it as a
        /// direct member. Those groups are not changed.
        /// </summary>
        public UserInfo(String p_strUserName, Hashtable p_lstGroups)
        {
            m_strUserName = p_strUserName;
            m_bIsAdmin = false;
            // Synchronized wrapper. The explicit locks below also cover the check-then-add and
            // enumeration steps.
            m_ParentGroups   = Hashtable.Synchronized(new Hashtable());
            UpdateUser(p_lstGroups);
        }
        
        public UserInfo(String p_strUserName)
        {
            m_strUserName = p_strUserName;
            m_bIsAdmin = false;
            m_ParentGroups = Hashtable.Synchronized(new Hashtable());
        }

        /// <summary>
        /// Method <c>AddParent</c> inserts a group el hashtable of parent, if there is a repeated entry it is not updated.
        /// </summary>
        /// <returns> void</returns>
        public void AddParent(GroupInfo p_Parent)
        {
            lock(m_ParentGroups)
            {//Insert a group into the hashtable of parents 
                // The first registration of a name wins, unlike GroupInfo.AddParent, which
                // overwrites.
                if (!m_ParentGroups.ContainsKey(p_Parent.GetName()))
                {
                    m_ParentGroups.Add(p_Parent.GetName(), p_Parent);
                }
            }
        }

        /// <summary>
        /// Method <c>RemoveParent</c> removes a group by name from hashtable of Parents.
        /// </summary>
        /// <returns> void</returns>
        public void RemoveParent(String p_Parent)
        {
            lock(m_ParentGroups)
            {
                if(m_ParentGroups.ContainsKey(p_Parent))
                    m_ParentGroups.Remove(p_Parent);   //Remove a parent
            }
        }

        /// <summary>
        /// Method <c>UpdateUser</c>
        /// Updates the parent links, called first time to generate the initial membership
        /// </summary>
        /// <returns> bool TRUE - update successful. FALSE - Update failed</returns>
        public bool UpdateUser(Hashtable p_lstGroups)
        {
            bool l_bUpdateSuccess = false;

            // A null list only logs a warning. Enumeration then throws NullReferenceException,
            // which is caught below, so the result is false.
            if (p_lstGroups == null)
            {
                LANDETROLog.LogWarning("NULL group list in update user {0}", m_strUserName);
            }
            try
            {
                lock(m_ParentGroups)
                {
                    GroupInfo l_grup = null;
                    IEnumerator l_enum = p_lstGroups.Values.GetEnumerator();
                    while (l_enum.MoveNext()) //Searches for the parent groups of the user 
                    {
                        l_grup = (GroupInfo)l_enum.Current;
                        if (l_grup != null && l_grup.IsUserInGroup(m_strUserName))//the parent groups of the user
                        {
                            // Add throws ArgumentException if a parent of that name is already
                            // linked, which ends the update with false and the parents linked so
                            // far kept. Calling this twice over the same groups fails in this way.
                            m_ParentGroups.Add(l_grup.GetName(), l_grup);
                        }
                    }
                }
                l_bUpdateSuccess = true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected updating info for user {2}, error: {0}, {1}", e.Message, (e.InnerException != null) ? e.InnerException.Message : "", m_strUserName);
            }

            return l_bUpdateSuccess;
        }

        /// <summary>
        /// Method <c>updateIsAdmin</c>
        /// Update the admin status of the user
        /// Uses logical or for all the parent groups.
        /// </summary>
        /// <returns> bool TRUE User is admin through group membership. FALSE Regular user.</returns> 
        public bool UpdateIsAdmin()
        {
            // A user is admin if any direct parent's cached flag is set. Unlike
            // GroupInfo.UpdateIsAdmin, it reads the flag without recomputing ancestors, so it is
            // only current if the groups were updated first. A user with no parents becomes non
            // admin.
            bool l_bIsAdmin = false;
            lock (m_ParentGroups)
            {
            IEnumerator l_GroupEnum = m_ParentGroups.Values.GetEnumerator();
            if (l_GroupEnum.MoveNext())
            {
                do
                {
                    if (l_GroupEnum.Current != null)
                    {
                        GroupInfo l_grp = (GroupInfo)l_GroupEnum.Current;
                        l_bIsAdmin = l_grp.IsGroupAdmin();
                        if (l_bIsAdmin)
                        {
                            LANDETROLog.LogInfo("User {0} is admin due to its parent {1}", m_strUserName, l_grp.GetName());
                            break;
                        }
                    }
                } while (l_GroupEnum.MoveNext());
            }
            }
            if (!l_bIsAdmin)
            {
                LANDETROLog.LogInfo("User {0} is not admin", m_strUserName);
            }
            m_bIsAdmin = l_bIsAdmin;
            return l_bIsAdmin;
        }

       /// <summary>
       /// Method <c>IsUserAdmin</c>
       /// Returns the admin status of the user.
       /// </summary>
       /// <returns> bool TRUE User is admin through group membership. FALSE Regular user.</returns> 
        public bool IsUserAdmin()
        {
            return m_bIsAdmin;
        }

        /// <summary>
        /// Method <c>SetUserAdmin</c>
        /// Change the m_bIsAdmin member
        /// </summary>
        /// <returns> void</returns> 
        public void SetUserAdmin(bool p_bIsAdmin)
        {
            // Sets the flag directly and skips the parent check, so the value holds only until
            // UpdateIsAdmin runs.
            m_bIsAdmin = p_bIsAdmin;
        }

        /// <summary>
        /// Method <c>GetName</c> returns name of the user.
        /// </summary>
        /// <returns> string name of user</returns>
        public String GetName()
        {
            return m_strUserName;
        }

        /// <summary>
        /// Method <c>AddUserToGroup</c>
        /// Not supported, always fails.
        /// </summary>
        /// <returns> bool FALSE always.</returns> 
        public bool AddUserToGroup(String p_group)
        {
            return false;
        }

        /// <summary>
        /// Method <c>SaveToFile</c>
        /// save information to a text file, comma delimited.
        /// </summary>
        /// <returns> bool TRUE success FALSE failure.</returns> 
        public bool SaveToFile(System.IO.StreamWriter p_stream)
        {
            bool l_bSave = false;
            try
            {
                StringBuilder l_strb = new StringBuilder();
                // Record layout: U@name@admin@parents@, with each parent followed by a comma, for
                // example U@bob@True@Ops,Admins,@. The separators are not escaped.
                l_strb.Append(String.Format("U@{0}@{1}@", m_strUserName, m_bIsAdmin));
                lock (m_ParentGroups)
                {
                IEnumerator l_enum = m_ParentGroups.Keys.GetEnumerator();
                String l_strUser = null;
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
                // The shared stream is locked so each user line is written whole next to group
                // lines from other threads.
                lock (p_stream)
                {
                    p_stream.WriteLine(TrusteeMgr.ObfuscateText(l_strb.ToString(), true));
                }
                l_bSave = true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected saving data error: {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "");
            }
            return l_bSave;
        }
    }
