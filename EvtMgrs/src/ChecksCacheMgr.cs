/*
 * Keeps an in-memory table from check name to CheckInfo, filled from the selmcrmi check files and
 * extended on demand. Initialize links the graphics cache manager and loads every internal check;
 * it must run before AddCheckResults, which decodes agent result strings and forwards them to that
 * graphics cache. Event lookups scan the table for a header with a given event id and category.
 * GetChecksForComputer returns the checks assigned to one computer unless its audit threshold says
 * the last audit was too recent.
 */
using System;
using System.Collections.Generic;

using System.Collections;

namespace EvtMgrs
{
    public class ChecksCacheMgr
    {
        // hash of checkID to check name; this is used to parse the check data
        // from the agents
        protected Hashtable checkIDs;
        /// <summary>
        /// Set to false when GetChecksForComputer adds a check not seen before, and set back to
        /// true by UpdateCheckIDs or by a load from crmi.
        /// </summary>
        protected bool checkIDsUpToDate; // no need to lock this as writes are approximative anyway
        
        
        // graphics manager
        protected GraphicsCacheMgr cacheMgr;

        public ChecksCacheMgr()
        {
            checkIDs = Hashtable.Synchronized(new Hashtable());
        }

        /// <summary>
        /// The work runs once: later calls see cacheMgr already set and skip both the manager
        /// lookup and the reload.
        /// </summary>
        public void Initialize()
        {
            // start the managers
            if (cacheMgr == null)
            {
                cacheMgr = EvtManagers.GetGraphicsCacheMgr();

                // load the causes from the crmi module file instead; this way we also are able to parse
                // checks from agents recently added/imported

                LoadChecksFromCRMI();
            }
        }

        /// <summary>
        /// Returns true once every internal check file has loaded; names already in the table keep
        /// their existing entry. An exception from any one check file stops the loop, keeps earlier
        /// entries in place, and returns false.
        /// </summary>
        protected bool LoadChecksFromCRMI()
        {
            bool result = false;
            try
            {
                List<string> checkNames = selmcrmi.ChecksMgr.GetInternalChecks();
                selmcrmi.Check header;
                CheckInfo checkInfo;
                lock (checkIDs)
                {
                    foreach (string checkName in checkNames)
                    {
                        // parse the check and get its category; cached in crmi so no significant performance penalty
                        header = selmcrmi.ChecksMgr.LoadCheckFile(checkName, true);
                        checkInfo = new CheckInfo();
                        checkInfo.header = header;
                        checkInfo.checkName = checkName;
                        if (!checkIDs.ContainsKey(checkName))
                        {
                            checkIDs[checkName] = checkInfo;
                        }
                        checkIDsUpToDate = true;
                    }
                }

                LANDETROLog.LogInfo("Loaded {0} check names from crmi", checkIDs.Count);
                result = true;
                
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error loading check ids: {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "");
            }
            return result;
 
        }

        protected bool LoadCheckIDsFromDB()
        {
            return true;
        }

        /// <summary>
        /// Only marks the table as up to date and reports success.
        /// </summary>
        protected bool UpdateCheckIDs()
        {
            checkIDsUpToDate = true;
            return true;
        }

        /// <summary>
        /// Each value should start with 16 hex digits forming the 64-bit result mask, followed by
        /// optional detail text; e.g. "000000000000000Aabc" gives mask 10 and details "abc". Values
        /// that are not hex are logged and skipped. A value shorter than 16 characters throws, and
        /// the outer handler logs it and stops processing the remaining entries.
        /// </summary>
        public bool AddCheckResults(Hashtable _checkResults, string _computer, string _computerGroup, DateTime _checkTime)
        {
            bool result = false;

            try
            {
                // loop the check values and see where it needs to be added; add new categories as necessary
                ulong checkBitValues;
                string details;
                CheckInfo info;

                foreach (string keyCheckName in _checkResults.Keys)
                {
                    checkBitValues = 0;
                    details = (string)_checkResults[keyCheckName];
                    if (!UInt64.TryParse(details.Substring(0, 16), System.Globalization.NumberStyles.HexNumber, null, out checkBitValues))
                    {
                        // malformed check data? ignore this event
                        LANDETROLog.LogError("ERROR decoding results from {0}", details);
                        continue;
                    }

                    // process this event and add it to the db
                    // get the check ID from the file tag
                    info = GetCheckInfo(keyCheckName);
                    // Names with no cached CheckInfo are dropped without a log entry; cacheMgr
                    // must already be set by Initialize.
                    if (info != null)
                    {
                        cacheMgr.AddCheckData(info.header.checkID, checkBitValues, (int)info.header.setID,
                                                _checkTime, _computer, _computerGroup, details.Length > 16 ? details.Substring(16) : "");
                    }

                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error adding check results from machine {2}: {0}, {1}",
                                    e.Message, e.InnerException != null ? e.InnerException.Message : "",_computer);
                
            }
            return result;
        }

        public CheckInfo GetCheckInfo(string _checkName)
        {
            CheckInfo result = null;
            if (checkIDs.ContainsKey(_checkName))
            {
                result = (CheckInfo)checkIDs[_checkName];
            }
            return result;
        }

        /// <summary>
        /// Returns the first entry, in the table's enumeration order, whose header matches both
        /// event id and category. Returns null when none matches or the scan throws; entries with a
        /// null header are skipped with a warning.
        /// </summary>
        public CheckInfo GetCheckInfo(int _eventID, int _category)
        {
            try
            {
                // linearly search for the event id
                lock (checkIDs)
                {
                    foreach (CheckInfo info in checkIDs.Values)
                    {
                        if (info == null || info.header == null)
                        {
                            LANDETROLog.LogWarning("Found null check info");
                            continue;
                        }
                        if (info.header.eventCategory == _category && info.header.eventID == _eventID)
                        {
                            return info;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error getting cache info for category {0}, {1}, {2}",_category,e.Message,e.InnerException!=null ? e.InnerException.Message : "");
            }
            return null;
        }

        /// <summary>
        /// Returns a new empty list; no parameters are looked up.
        /// </summary>
        public List<string> GetCheckInputParams(string _checkName, string _computer)
        {
            List<string> result = new List<string>();
            try
            {
                // this makes sense for checks.exe; not performance related tests (for now)
            }
            catch(Exception e)
            {
            }
            return result;            
        }
        
        /// <summary>
        /// Returns a table of check name to CheckInfo for the computer's assigned checks. Returns
        /// null when the assigned list is unavailable, when the audit threshold blocks the call, or
        /// when any step throws.
        /// </summary>
        public Hashtable GetChecksForComputer(string _computer)
        {
            List<string> checksList;
            selmcrmi.ComputersSettings.ComputersManager computerMgr;
            selmcrmi.ComputersSettings.ComputerInfo compInfo;
            selmcrmi.ComputersSettings.ComputerGroupInfo compGroupInfo;
            int triggerThresholdInterval=-1;
            DateTime lastAuditTime;
            TimeSpan auditDiff;

            try
            {
                checksList = selmcrmi.ComputersSettings.ComputersManager.GetChecksForComputer(_computer);

                if (checksList == null)
                {
                    LANDETROLog.LogError("ERROR: error getting checks for computer {0}", _computer);
                    return null;
                }

                computerMgr = new selmcrmi.ComputersSettings.ComputersManager();
                compInfo = computerMgr.GetComputerByName(_computer);
                
                // A computer that inherits checks takes its threshold from its group, otherwise
                // from its own settings; the value stays -1, meaning no limit, when the relevant
                // threshold is disabled.
                if (compInfo.InheritChecks)
                {
                    // get the audit settings in the settings data for this computer
                    compGroupInfo = computerMgr.GetGroup(compInfo.GroupId);

                    if (compGroupInfo.AuditThresholdEnabled)
                    {
                        // set up checks
                        triggerThresholdInterval = compGroupInfo.AuditThresholdInterval;
                    }

                }
                else if (compInfo.AuditThresholdEnabled)
                {
                    triggerThresholdInterval = compInfo.AuditThresholdInterval;
                    
                }

                if (triggerThresholdInterval >= 0)
                {
                    lastAuditTime = selmcrmi.ServiceState.ServiceStateVars.GetLastAuditTime(compInfo.Id);
                    // get the time difference
                    auditDiff = DateTime.Now - lastAuditTime;

                    // e.g. with an interval of 300 seconds and a last audit 120 seconds ago the
                    // method returns null; at 300 seconds or more it goes on.
                    if (auditDiff.TotalSeconds < triggerThresholdInterval)
                    {
                        LANDETROLog.LogInfo("Audit cannot be triggered yet as threshold is set to {0} seconds; last audit happened {1} seconds ago",
                            triggerThresholdInterval,auditDiff.TotalSeconds);
                        return null;
                    }
                }


                Hashtable checkInfoList = Hashtable.Synchronized(new Hashtable());
                CheckInfo checkInfo;
                foreach (string checkName in checksList)
                {
                    checkInfo = null;
                    lock (checkIDs)
                    {
                        if (checkIDs.ContainsKey(checkName))
                        {
                            checkInfo = (CheckInfo)checkIDs[checkName];
                        }
                        else
                        {
                            // check not in cache; add it by parsing the file                            
                            try
                            {
                                // A check not yet cached is parsed from its file and added with
                                // existsInBD false. If parsing throws, the check is left out of
                                // both tables and the loop moves on.
                                checkInfo = new CheckInfo();
                                checkInfo.header = selmcrmi.ChecksMgr.LoadCheckFile(checkName, true);
                                checkInfo.existsInBD = false;
                                checkIDs.Add(checkName, checkInfo);
                                checkIDsUpToDate = false; // new check has been added; check ids should be updated
                                LANDETROLog.LogInfo("Added a new check to check names {0}",checkName);
                            }
                            catch (Exception e)
                            {
                                LANDETROLog.LogError("ERROR getting check info from {0}, {1}",  e.Message, e.InnerException != null ? e.InnerException.Message : "");
                                continue;
                            }
                        }
                    }

                    if (checkInfo != null)
                    {
                        // A check name listed twice makes Add throw, and the outer handler then
                        // returns null for the whole call.
                        checkInfoList.Add(checkName, checkInfo);
                    }
                }

                if (!checkIDsUpToDate)
                {
                    UpdateCheckIDs();
                }

                LANDETROLog.LogInfo("Returned {0} checks info for machine {1}", checkInfoList.Count, _computer);

                return checkInfoList;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected getting check info for computer {2}: {0}, {1}",
                                    e.Message, e.InnerException != null ? e.InnerException.Message : "",_computer);
            }

            return null;
        }
    }
}
