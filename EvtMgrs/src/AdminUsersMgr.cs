/*
 * Decides whether the user named in a Windows event is an administrator on a given machine or
 * domain. The constructor reads a slash-separated config file that maps event ids to pairs of tag
 * positions, one for the user name and one for the domain. IsUserAdmin(int, ...) pulls those tags
 * out of an event's extended tags, builds "DOMAIN\USER" strings and passes each one to
 * IsUserAdmin(string, string). That overload asks the native CheckAdmin export and caches every
 * answer in a two-level table keyed first by machine or domain and then by account name.
 * ResetCache clears that table entirely or for one key.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using selmcrmi;
using System.Globalization;

namespace EvtMgrs
{
    public class AdminUsersMgr
    {
        /// <summary>
        /// Native check called with an account name, a "\\NAME" machine or domain string and a
        /// pointer to a 32-bit buffer; after the call the code reads an error value from that
        /// buffer and treats nonzero as "could not determine".
        /// </summary>
        [DllImport("CheckAdmin.dll", CharSet = CharSet.Auto,
        CallingConvention = CallingConvention.StdCall, SetLastError=true)]
        private static extern bool CheckAdmin(string p_strUserName,
            string p_strMachine, System.IntPtr p_pdwLastError);

        /// <summary>
        /// Opened from selmcrmi.Config.DataFolder; each line is an event id followed by tag
        /// positions, all separated by '/'.
        /// </summary>
        protected const string USER_IS_ADMIN_CONFIG_FILE = "toolcfg_customEvt.dat";
 
        // hash of computers or domains with their accounts with cached admin status
        protected Hashtable computerDomainList;

        // hash of custom events to be processed with the location of the tags
        protected Hashtable customEventProcessingList;

        public AdminUsersMgr()
        {
            // computerDomainList maps an upper-case "\\NAME" key to an inner synchronized
            // Hashtable of upper-case account name to bool; customEventProcessingList maps an
            // event id to its List<int> of tag positions.
            computerDomainList = Hashtable.Synchronized(new Hashtable());
            customEventProcessingList = Hashtable.Synchronized(new Hashtable());

            List<int> currentArgList =null;
            // read the custom events identifiers from config file
            try
            {
                // A missing or unreadable file lands in the catch below, which logs and leaves the
                // event table empty, so IsUserAdmin(int, ...) then returns false for every event.
                StreamReader streamReader = new StreamReader(selmcrmi.Config.DataFolder + "\\" + USER_IS_ADMIN_CONFIG_FILE);
                string[] split;
                string readLine="";
                char[] splitter = new char[] { '/' };
                int eventID=0,tag = 0;
                bool incompleteList;
                int i;

                LANDETROLog.LogInfo("Reading event entries from {0}",selmcrmi.Config.DataFolder + "\\" + USER_IS_ADMIN_CONFIG_FILE);

                while (!streamReader.EndOfStream)
                {
                    // Set to false when a tag fails to parse; only lines that keep it true are
                    // stored.
                    incompleteList = true;

                    readLine = streamReader.ReadLine();
                    split = readLine.Split(splitter);
                    // A line needs a numeric event id and at least one more field, e.g.
                    // "100/3/4/7/8" gives event 100 with tag positions [3, 4, 7, 8], read as the
                    // pairs (3,4) and (7,8); a bare "100" or a non-numeric first field is skipped.
                    if (split.Length > 1 && Int32.TryParse(split[0], out eventID))
                    {
                        // read the argument tag list
                        currentArgList = new List<int>();
                        for (i = 1; i < split.Length; i++)
                        {
                            // A non-numeric tag such as in "100/3/x" abandons the line; the
                            // partial list still reaches the even-count test but is then dropped
                            // by the incompleteList check.
                            if (!Int32.TryParse(split[i], out tag))
                            {
                                // malformed line, skip it
                                incompleteList = false;
                                break;
                            }
                            // add it
                            currentArgList.Add(tag);
                        }

                        // tag lists should always have even number of entries (we need two tags, one for domain, one for username
                        if (currentArgList.Count % 2 == 0) {
                            // and one is populated fully
                            if (incompleteList)
                            {
                                // Odd-length lists such as "100/3/4/7" never get here.
                                // Hashtable.Add throws on a repeated event id, which sends control
                                // to the catch: lines before it stay loaded and later lines are
                                // not read.
                                customEventProcessingList.Add(eventID, currentArgList);
                                LANDETROLog.LogInfo("Added {0} entries for event id {1}", currentArgList.Count,eventID);
                            }
                        }                        
                    }                    
                }
                streamReader.Close();             
            }
            catch(Exception e)
            {
                // Logs only; the constructor still completes, keeping any entries added before the
                // failure.
                LANDETROLog.LogError("ERROR: error reading the custom event file {0}, {1}", e.Message,e.InnerException!=null ? e.InnerException.Message : "");
                return;
            }         
        }

        /// <summary>
        /// Keys are stored the way IsUserAdmin(string, string) builds them, an upper-case name
        /// prefixed by two backslashes such as "\\PC1", so a per-key reset only matches that exact
        /// form. "*" drops every machine/domain table and each inner table it held, and keys that
        /// are not present are ignored.
        /// </summary>
        public void ResetCache(string computerDomain)
        {
            if (computerDomain == null || computerDomain.Length == 0)
            {
                // operation aborted, should had at least one char with the resetting mode:
                // '*' for reseting everything, or a domain/computer for reseting that particular domain/computer
                return;
            }

            if (computerDomain == "*")
            {
                // delete everything in cache
                lock (computerDomainList)
                {
                    foreach (Hashtable h in computerDomainList.Values)
                    {
                        h.Clear();
                    }
                    computerDomainList.Clear();
                }
            }
            else if (computerDomainList.ContainsKey(computerDomain))
            {
                // delete this entry
                lock (computerDomainList)
                {
                    ((Hashtable)computerDomainList[computerDomain]).Clear();
                    computerDomainList.Remove(computerDomain);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any configured (user, domain) pair in the event belongs to an
        /// admin. Returns false for unlisted events, when no pair matches, or when anything throws.
        /// Even positions in the tag list give the user name and odd ones the domain, so the admin
        /// check runs once per completed pair.
        /// </summary>
        public bool IsUserAdmin(int _eventID, string _machineName, string _extTags)
        {
            bool isUserAdmin = false;
            string userName="";
            string userDomain = "";
            string username = "";
            try
            {
                if (!customEventProcessingList.ContainsKey(_eventID))
                {
                    // cannot process this event
                    return isUserAdmin;
                }

                List<int> currentEventArgList =(List<int>)customEventProcessingList[_eventID];

                if (currentEventArgList == null)
                {
                    LANDETROLog.LogError("ERROR: null tag position list for event {0}", _eventID);
                    return isUserAdmin;
                }

                for(int i=0;i<currentEventArgList.Count;i++)
                {
                    if (i % 2 == 0)
                    {
                        // first position, user name
                        userName = ProcessMgr.GetTagByIndex(_extTags, currentEventArgList[i]);
                        if (_eventID == 673 || _eventID == 674)
                        {
                            // user login fails under XP/2003, username provided in the event has the logging domain appended with @
                            int atPosition = userName.IndexOf('@');
                            if (atPosition > 0)
                            {
                                // remove the computer name after @ character
                                userName = userName.Substring(0, atPosition);
                            }
                            LANDETROLog.LogInfo(" 673 - tags {0}, username {1}", _extTags, userName);
                        }                        
                    }
                    else
                    {
                        // second position, the user domain
                        userDomain = ProcessMgr.GetTagByIndex(_extTags, currentEventArgList[i]);
                        // e.g. "DOM.LOCAL" becomes "DOM" and "A.B.C" becomes "A.B"; a name without
                        // a dot, or with a dot only at the start, is kept.
                        if (_eventID == 673 || _eventID == 674)
                        {
                            // drop everything after the last '.'
                            int atPos = userDomain.LastIndexOf('.');
                            if (atPos > 0)
                            {
                                userDomain = userDomain.Substring(0, atPos);
                            }
                        }

                        // combine them and check if we are the admin
                        if (userDomain.Length > 0)
                        {
                            // Both parts are upper-cased with the invariant culture, e.g. user
                            // "user1" in domain "dom" gives "DOM\USER1"; an empty domain leaves
                            // just "USER1".
                            username = userDomain.ToUpper(CultureInfo.InvariantCulture) + @"\" + userName.ToUpper(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            username = userName.ToUpper(CultureInfo.InvariantCulture);
                        }

                        // The callee uses _machineName, when it is non-null, as the cache key and
                        // lookup target in place of the domain inside username.
                        isUserAdmin = this.IsUserAdmin(username,_machineName);
                        LANDETROLog.LogInfo("Eevent {0}, username {1}, is admin {2}", _eventID, username,isUserAdmin);
                        if (isUserAdmin)
                        {
                            return isUserAdmin;
                        }
                    }
                    
                }
               
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error checking if user is admin for event {2}, error: {0}, {1}",
                                    e.Message, e.InnerException != null ? e.InnerException.Message : "",_eventID);
            }
            return isUserAdmin;
        }

        /// <summary>
        /// Gets the admin flag for one account from the cache when present; otherwise it calls
        /// CheckAdmin and stores the answer. A null or empty username returns false without a
        /// lookup, and any exception is logged and yields false.
        /// </summary>
        public bool IsUserAdmin(string username,string machineName)
        {
            bool isUserAdmin = false;
            IntPtr dwLastError = IntPtr.Zero;
            string userDomain = "";
            string systemDomain = "";

            try
            {
                if (username == null || username.Length == 0)
                {
                    LANDETROLog.LogWarning("NULL params in u:{0}",username);
                    return isUserAdmin;
                }

                if (machineName != null)
                {
                    // A non-null machine name selects the lookup target, e.g. "pc1" gives "\\PC1";
                    // an empty string gives just "\\".
                    systemDomain = @"\\" + machineName.ToUpper(CultureInfo.InvariantCulture);
                }
                
                
                // get the table holding admin information for this specific domain/machine

                int charPos = username.IndexOf(@"\");

                string accountName = username.ToUpper(CultureInfo.InvariantCulture);
                // Only a backslash after the first character splits the name: "DOM\USER1" gives
                // domain "\\DOM" and account "USER1", while "\USER1" or "USER1" keep the whole
                // upper-cased string as the account.
                if (charPos > 0)
                {
                    
                    userDomain =  @"\\" + username.Substring(0, charPos);
                    accountName = username.Substring(charPos+1).ToUpper(CultureInfo.InvariantCulture);
                    
                }

                // With no machine name the user's domain becomes the target, e.g. "\\DOM"; if the
                // username had no domain either, the key is the empty string.
                if (systemDomain.Length==0)
                {
                    // provide the local domain name
                    systemDomain = userDomain.ToUpper(CultureInfo.InvariantCulture);
                }

                LANDETROLog.LogInfo("user {0}, domain {1}", accountName, systemDomain);

                Hashtable domainEntry = null;

                if (computerDomainList.ContainsKey(systemDomain))
                {
                    domainEntry = (Hashtable)computerDomainList[systemDomain];                    
                }
                
                // Each target gets its own inner synchronized table, created on first use and
                // registered under the outer lock.
                if (domainEntry == null)
                {
                    domainEntry = Hashtable.Synchronized(new Hashtable());
                    lock (computerDomainList)
                    {
                        computerDomainList.Add(systemDomain, domainEntry);
                    }

                }

                // The numbered log lines trace how far the method got: "1.1" marks a fresh
                // CheckAdmin call and "1.2" marks a cache hit.
                LANDETROLog.LogInfo("1");

                // get info for this account, populated if necessary
                if (!domainEntry.ContainsKey(accountName))
                {
                    LANDETROLog.LogInfo("1.1");
                    // call the library function to determine if user is admin

                    dwLastError = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int32)));

                    // The buffer is freed after the try block, so it is released even when
                    // CheckAdmin or the logging throws.
                    isUserAdmin = CheckAdmin(accountName, systemDomain, dwLastError);

                    // The answer is cached whatever the error value, so an account whose status
                    // could not be determined keeps that result until ResetCache removes its
                    // machine/domain table.
                    if (Marshal.ReadInt32(dwLastError) != 0)
                    {
                        LANDETROLog.LogWarning("Cannot determine if user {0}\\{2} is admin. Eror 0x{1:X}", accountName, Marshal.ReadInt32(dwLastError),systemDomain);
                    }
                    else
                    {
                        LANDETROLog.LogInfo("User {0} on machine/domain {1} is admin: {2}", username, userDomain, isUserAdmin);
                    }

                    LANDETROLog.LogInfo("1.1.1");
                    lock (domainEntry)
                    {
                        domainEntry.Add(accountName, isUserAdmin);
                    }
                }
                else
                {
                    LANDETROLog.LogInfo("1.2");
                    isUserAdmin = ((bool)domainEntry[accountName]);
                }
                LANDETROLog.LogInfo("2");
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error checking if user is admin {0}, {1}",
                                    e.Message, e.InnerException != null ? e.InnerException.Message : "");
                
            }
            if (dwLastError != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(dwLastError);
            }
            return isUserAdmin;
        }
        
    }
}
