/*
 * Buffers security, network, service and check events as rows in five database-backed caches and
 * keeps those tables trimmed. The constructor opens one shared database connection, creates a
 * GraphicsCacheObject per table name and starts a thread running MaintainCaches. Callers push data
 * through the Add* methods, each of which looks up its cache by table name, appends a row and
 * fills it. The thread calls SaveEventsIntoDB on every cache about every 30 seconds and, every six
 * hours, deletes rows older than seven days. StopCache ends the thread loop, does a final save and
 * disconnects, sharing a lock on cacheObjects with the periodic save so the two never overlap.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Threading;

namespace EvtMgrs
{
    /// <summary>
    /// Manages the cache for graphics computation.
    /// </summary>
    public class GraphicsCacheMgr
    {
        /// <summary>
        /// Seconds between purges; MaintainCaches compares elapsed seconds against it, and the
        /// first loop pass always purges because lastMaintenanceTime starts far in the past.
        /// </summary>
        protected const int MAINTENANCE_INTERVAL = 21600; // 3600 * 6 seconds -> 6 hours
        /// <summary>
        /// Age limit in days: the purge cutoff is the current time minus this many days, and rows
        /// whose EVENT_DATE falls before it are deleted.
        /// </summary>
        protected const int MAINTENANCE_TIMEFRAME = 7; // delete events older than 7 days
        /// <summary>
        /// Seconds after which GetComputerGroupForComputer stops answering from its cache and
        /// re-queries the computer manager for every cached computer.
        /// </summary>
        protected const int CRMI_CACHE_REFRESH_INTERVAL = 60; // refresh computer->group info every 60 seconds
        /// <summary>
        /// Purge template: {0} takes the table name and {1} the cutoff as text, which SQL Server
        /// style 120 reads as year-month-day hour:minute:second.
        /// </summary>
        protected const string SQL_MAINTENANCE = "DELETE FROM {0} WHERE EVENT_DATE < CONVERT(datetime, '{1}', 120)";
        /// <summary>
        /// Values written to the FLAGS column by AddServiceEvent; 7036 yields STARTED or STOPPED,
        /// and the other handled IDs yield one of the remaining three.
        /// </summary>
        protected const int SERVICE_STARTED = 1;
        protected const int SERVICE_FAILED_TO_START = 2;
        protected const int SERVICE_STOPPED = 3;
        protected const int SERVICE_STOPPED_UNEXPECTEDLY = 4;
        protected const int SERVICE_HUNG_ON_START = 5;
        /// <summary>
        /// One connection shared by all five cache objects, the purge queries and the final
        /// disconnect in StopCache.
        /// </summary>
        protected ODBCModuleWrapper.DBAccessWr connection;
        /// <summary>
        /// Maps table name to GraphicsCacheObject; the synchronized wrapper is also the lock object
        /// that keeps the periodic save and StopCache apart.
        /// </summary>
        protected Hashtable cacheObjects;
        /// <summary>
        /// Maps upper-cased computer name to group name; entries are only added, and only non-empty
        /// group names are stored.
        /// </summary>
        protected Hashtable cacheComputerGroupInfo;
        protected bool maintainCache = true;
        protected DateTime lastMaintenanceTime = new DateTime(1980, 1, 1);
        /// <summary>
        /// Static, so one refresh timer is shared by every instance of this class; it is set to the
        /// current time when a refresh starts.
        /// </summary>
        protected static DateTime lastCRMICheck = new DateTime(1980, 1, 1);
        private selmcrmi.ComputersSettings.ComputersManager computerMgr = new selmcrmi.ComputersSettings.ComputersManager();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GraphicsCacheMgr()
        {
            // The connection is opened before the cache objects are built because each of them is
            // handed this connection.
            connection = new ODBCModuleWrapper.DBAccessWr();
            connection.Connect();

            // The synchronized wrappers make single reads and writes thread-safe, but enumerating
            // them still needs the explicit locks used further down.
            cacheObjects = Hashtable.Synchronized(new Hashtable());
            cacheComputerGroupInfo = Hashtable.Synchronized(new Hashtable());

            // Keys double as table names: the Add* methods and the purge queries in MaintainCaches
            // refer to these same five strings.
            cacheObjects["cache_logons"] = new GraphicsCacheObject("cache_logons", connection);
            cacheObjects["cache_critical_events"] = new GraphicsCacheObject("cache_critical_events", connection);
            cacheObjects["cache_netfiltering"] = new GraphicsCacheObject("cache_netfiltering", connection);
            cacheObjects["cache_services"] = new GraphicsCacheObject("cache_services", connection);
            cacheObjects["cache_checks"] = new GraphicsCacheObject("cache_checks", connection);

            LANDETROLog.LogInfo("Cache rowsets created");

            // Started last, after all caches exist, because its first pass purges and then saves
            // every entry in cacheObjects; as a default foreground thread it keeps the process
            // alive until StopCache clears maintainCache.
            Thread maintainThread = new Thread(new ThreadStart(MaintainCaches));
            maintainThread.Start();

            LANDETROLog.LogInfo("Maintenance thread created. Initialization done.");
        }

        /// <summary>
        /// Gets the group a computer belongs to.
        /// </summary>
        /// <param name="_computer">Computer name.</param>
        /// <returns>Computer group if any.</returns>
        protected string GetComputerGroupForComputer(string _computer)
        {
            // Three paths: after more than 60 s since the last refresh, every cached name is
            // re-queried and the fresh value for the requested computer is returned, falling back
            // to its cached value if the query gives nothing; otherwise a cache hit returns
            // directly, and a miss queries the computer manager and caches a non-empty answer.
            // During a refresh a name that is not cached yields an empty string. Exceptions are
            // logged and also yield the empty string.
            string group = "";
            try
            {
                // Timer check: a call 61 s after the last refresh takes this branch even when the
                // computer is already cached.
                if ((DateTime.Now - lastCRMICheck).TotalSeconds > CRMI_CACHE_REFRESH_INTERVAL)
                {
                    string val = "";
                    // Stamped before the loop, so calls during the next 60 s take the cache path
                    // while this refresh is still running.
                    lastCRMICheck = DateTime.Now;
                    // Locked because enumerating a synchronized Hashtable is not itself
                    // thread-safe; the write below takes the same lock.
                    lock (cacheComputerGroupInfo)
                    {
                        foreach (string key in cacheComputerGroupInfo.Keys)
                        {
                            // Queried for every key, not only the requested one, so one refresh
                            // costs one lookup per cached computer.
                            val = GetComputerInfoFromCRMI(key);
                            // Keys are stored upper-cased, so the argument is upper-cased to
                            // compare; e.g. 'ws01' matches the key 'WS01'.
                            if (key == _computer.ToUpper())
                            {
                                group = val;
                                if (String.IsNullOrEmpty(val))
                                {
                                    group = (string)cacheComputerGroupInfo[key];
                                }
                            }
                        }
                    }
                }
                else if (cacheComputerGroupInfo.ContainsKey(_computer.ToUpper()))
                {
                    return (string)cacheComputerGroupInfo[_computer.ToUpper()];
                }
                else
                {
                    // The lookup uses the name exactly as given; only the cache key is
                    // upper-cased.
                    group = GetComputerInfoFromCRMI(_computer);
                    // Empty answers are not cached, so a computer without a resolvable group is
                    // looked up again on every call.
                    if (!String.IsNullOrEmpty(group))
                    {
                        lock (cacheComputerGroupInfo)
                        {
                            cacheComputerGroupInfo[_computer.ToUpper()] = group;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return group;
        }

        /// <summary>
        /// Gets the group of a target computer using internal CRMI mechanism
        /// </summary>
        /// <param name="computer">Name of the computer to be used</param>
        protected string GetComputerInfoFromCRMI(string computer)
        {
            string group = "";
            try
            {
                // Two lookups: the computer record by name, then its group by GroupId; a missing
                // record or group, or a logged exception, leaves the empty string as the result.
                selmcrmi.ComputersSettings.ComputerInfo computerInfo = computerMgr.GetComputerByName(computer);
                if (computerInfo != null)
                {
                    selmcrmi.ComputersSettings.ComputerGroupInfo computerGroup = computerMgr.GetGroup(computerInfo.GroupId);
                    if (computerGroup != null)
                    {
                        return computerGroup.Name;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return group;
        }

        /// <summary>
        /// Adds a logon event into the logon cache.
        /// </summary>
        /// <param name="_eventID">EventID of logon event.</param>
        /// <param name="_eventTime">Event time.</param>
        /// <param name="_computer">Computer that generated the event.</param>
        /// <param name="_inWorkHours">Flag to indicate if the event was in working hours or not.</param>
        /// <param name="_extTags">Extended tags containing event information.</param>
        public bool AddLogonEvent(int _eventID, DateTime _eventTime, string _computer, bool _inWorkHours, string _extTags)
        {
            bool result = false;

            try
            {
                // A missing cache entry is logged as a warning and the event is dropped instead of
                // throwing.
                GraphicsCacheObject logonCache = (GraphicsCacheObject)cacheObjects["cache_logons"];
                if (logonCache == null)
                {
                    LANDETROLog.LogWarning("Cannot get cache for logons");
                    return false;
                }

                LANDETROLog.LogInfo("Processing logon event {0}", _eventID);

                bool success = false;
                string userName = "";
                string domain = "";

                // 538 lies inside the 528–540 range handled below, so it has to be filtered out
                // before that range is checked.
                if (_eventID == 538)
                {
                    // remember only logon - not for logoff or others
                    return result;
                }

                // For IDs 528–540 the user name is tag 0 and the domain tag 1; only 528 and 540
                // set success, so e.g. 529 is stored with CATEGORY 0.
                if (_eventID >= 528 && _eventID <= 540)
                {
                    userName = ProcessMgr.GetTagByIndex(_extTags, 0);
                    domain = ProcessMgr.GetTagByIndex(_extTags, 1);

                    switch (_eventID)
                    {
                        case 528:
                        case 540:
                            {
                                success = true;
                                break;
                            }
                    }
                }
                else if (_eventID == 4624)
                {
                    // 4624 and 4625 carry the user and domain in tags 5 and 6; 4624 counts as
                    // success and 4625 does not.
                    userName = ProcessMgr.GetTagByIndex(_extTags, 5);
                    domain = ProcessMgr.GetTagByIndex(_extTags, 6);
                    success = true;
                }
                else if (_eventID == 4625)
                {
                    userName = ProcessMgr.GetTagByIndex(_extTags, 5);
                    domain = ProcessMgr.GetTagByIndex(_extTags, 6);
                }
                else
                {
                    // remember only logon events
                    return result;
                }

                if (domain.Length > 0)
                {
                    userName = domain + "\\" + userName;
                }

                ODBCModuleWrapper.ODBCRowWr row = logonCache.AddRow();
                row.SetIntField(_eventID, "EVENTID");
                row.SetIntField((_inWorkHours ? 1 : 0), "IN_WORK_HOURS");
                row.SetIntField((success ? 1 : 0), "CATEGORY");
                row.SetStringField(_computer, "SCANNED_COMPUTER");
                // An empty user name is stored as 'N/A' so the column always receives text.
                if (userName.Length > 0)
                {
                    row.SetStringField(userName, "USERNAME");
                }
                else
                {
                    row.SetStringField("N/A", "USERNAME");
                }

                // Date and time are stored separately: EVENT_DATE keeps the day with the time
                // forced to 12:00, and EVENT_TIME keeps the time of day on a fixed placeholder
                // day. For example, an event at 14:05:30 gives 12:00:00 on the same day plus
                // 14:05:30. Every Add* method repeats this split, and EVENT_DATE is the column the
                // purge compares against.
                DateTime eventDate = new DateTime(_eventTime.Year, _eventTime.Month, _eventTime.Day, 12, 0, 0);
                DateTime eventTime = new DateTime(1980, 1, 1, _eventTime.Hour, _eventTime.Minute, _eventTime.Second);
                row.SetDateField(eventDate, "EVENT_DATE");
                row.SetTimeField(eventTime, "EVENT_TIME");
            }
            catch (Exception ex)
            {
                // Errors are logged with the inner exception's message when there is one and are
                // not rethrown.
                LANDETROLog.LogError("ERROR: unexpected error adding logon event to cache {0}, {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }

            return result;
        }

        /// <summary>
        /// Adds a generic event into the cache that shows when event appear on status bar.
        /// </summary>
        /// <param name="_eventID">Event ID.</param>
        /// <param name="_eventTime">Event time.</param>
        /// <param name="_computer">Event generator computer</param>
        /// <param name="_ruleName">Name of rule that generated the event.</param>
        /// <param name="_tableSource">Table that's the source of the event (baseline, patching, viruscheck, webstats, etc.).</param>
        /// <param name="_securityLevel">The security level in the source table.</param>
        public bool AddImportantEvent(int _eventID, DateTime _eventTime, string _computer, string _ruleName, string _tableSource, int _securityLevel)
        {
            bool result = false;

            try
            {
                GraphicsCacheObject importantCache = (GraphicsCacheObject)cacheObjects["cache_critical_events"];
                if (importantCache == null)
                {
                    LANDETROLog.LogWarning("Cannot get cache for important events");
                    return false;
                }

                LANDETROLog.LogInfo("Processing critical event {0}", _eventID);

                ODBCModuleWrapper.ODBCRowWr row = importantCache.AddRow();
                row.SetIntField(_eventID, "EVENTID");
                row.SetIntField(_securityLevel, "PC_ALERT_LEVEL");
                int offset = _computer.IndexOf('.');
                if (offset < 0)
                {
                    row.SetStringField(_computer, "COMPUTER_NAME");
                }
                else
                {
                    IPAddress parsedIP;
                    if (!IPAddress.TryParse(_computer, out parsedIP))
                    {
                        row.SetStringField(_computer.Substring(0, offset), "COMPUTER_NAME");
                    }
                    else
                    {
                        row.SetStringField(_computer, "COMPUTER_NAME");
                    }
                }
                row.SetStringField(_tableSource, "TABLE_SOURCE");
                row.SetStringField(_ruleName, "RULE_NAME");
                row.SetStringField("N/A", "COMPUTER_GROUP");
                // The group lookup uses the full computer string, not the shortened name written
                // to COMPUTER_NAME above.
                row.SetStringField(GetComputerGroupForComputer(_computer), "COMPUTER_GROUP");

                DateTime eventDate = new DateTime(_eventTime.Year, _eventTime.Month, _eventTime.Day, 12, 0, 0);
                DateTime eventTime = new DateTime(1980, 1, 1, _eventTime.Hour, _eventTime.Minute, _eventTime.Second);
                row.SetDateField(eventDate, "EVENT_DATE");
                row.SetTimeField(eventTime, "EVENT_TIME");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: unexpected error adding important event to cache {0}, {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }

            return result;
        }

        /// <summary>
        /// Adds a network event into the network cache that shows direction and other traffic related information.
        /// </summary>
        /// <param name="_eventID">Event ID.</param>
        /// <param name="_eventTime">Event time.</param>
        /// <param name="_computer">Event generator computer</param>
        /// <param name="_userName">User name.</param>
        /// <param name="_relExtTags">Extended event tags.</param>
        public bool AddNetworkEvent(int _eventID, DateTime _eventTime, string _computer, string _userName, string _relExtTags)
        {
            bool result = false;

            // Only ID 5156 is cached; any other ID returns before the cache is looked up or
            // anything is logged.
            if (_eventID != 5156)
            {
                return result;
            }

            try
            {
                GraphicsCacheObject netCache = (GraphicsCacheObject)cacheObjects["cache_netfiltering"];
                if (netCache == null)
                {
                    LANDETROLog.LogWarning("Cannot get cache for network events");
                    return false;
                }

                LANDETROLog.LogInfo("Processing network event {0}", _eventID);

                ODBCModuleWrapper.ODBCRowWr row = netCache.AddRow();
                int port = 0;
                row.SetIntField(_eventID, "EVENTID");
                // Tag 2 decides DIRECTION: a value starting with 'I' gives 0, and any other value
                // gives 1.
                row.SetIntField((ProcessMgr.GetTagByIndex(_relExtTags, 2).StartsWith("I") ? 0 : 1), "DIRECTION");
                // TryParse writes 0 on failure, so a missing or non-numeric tag stores 0; the same
                // variable is then reused for the protocol from tag 7.
                int.TryParse(ProcessMgr.GetTagByIndex(_relExtTags, 6), out port);
                row.SetIntField(port, "PORT");
                int.TryParse(ProcessMgr.GetTagByIndex(_relExtTags, 7), out port);
                row.SetIntField(port, "PROTOCOL");

                row.SetStringField(_computer, "COMPUTER");

                row.SetStringField(_userName, "USERNAME");
                // Source address comes from tag 3, destination from tag 5 and the application name
                // from tag 1.
                row.SetStringField(ProcessMgr.GetTagByIndex(_relExtTags, 3), "SOURCEADDR");
                row.SetStringField(ProcessMgr.GetTagByIndex(_relExtTags, 5), "DESTADDR");
                row.SetStringField(ProcessMgr.GetTagByIndex(_relExtTags, 1), "APPNAME");

                DateTime eventDate = new DateTime(_eventTime.Year, _eventTime.Month, _eventTime.Day, 12, 0, 0);
                DateTime eventTime = new DateTime(1980, 1, 1, _eventTime.Hour, _eventTime.Minute, _eventTime.Second);
                row.SetDateField(eventDate, "EVENT_DATE");
                row.SetTimeField(eventTime, "EVENT_TIME");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: unexpected error adding network event to cache {0}, {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }

            return result;
        }

        /// <summary>
        /// Adds a service operation into the services cache.
        /// </summary>
        /// <param name="_eventID">Event ID.</param>
        /// <param name="_eventTime">Event time.</param>
        /// <param name="_computer">Event generator computer</param>
        /// <param name="_relExtTags">Extended event tags.</param>
        public bool AddServiceEvent(int _eventID, DateTime _eventTime, string _computer, string _relExtTags)
        {
            LANDETROLog.LogInfo("Processing service event {0}", _eventID);

            bool result = false;

            try
            {
                GraphicsCacheObject servicesCache = (GraphicsCacheObject)cacheObjects["cache_services"];
                if (servicesCache == null)
                {
                    LANDETROLog.LogWarning("Cannot get cache for service events");
                    return false;
                }

                int flags = 0;
                string serviceName = "";

                // Maps the service event ID to a FLAGS value and takes the service name from tag
                // 0; unlisted IDs and the IDs in the last group leave the name empty, so no row is
                // added for them.
                switch (_eventID)
                {
                    case 7000: // servicename failed to start due to error.
                    case 7001: // servicename depends on servicename which failed to start.
                    case 7002: // servicename depends on servicename
                    case 7003: // servicename depends on servicename
                    case 7019: // SCM encountered a communication error while sending a request to the service.  ^String ^ErrorCode ^ServiceName ^Request Code (Event)
                    case 7020: // 7020 when a service was disabled.
                    case 7038: // 7038 when a service logon refused because wrong pass.
                    case 7039: // 7039 when a service could not start and was starterd with minimal boot.
                    case 7041: // 7041 when a service was required to start on windows startup, user logged on and service must stop.
                        serviceName = ProcessMgr.GetTagByIndex(_relExtTags, 0);
                        flags = SERVICE_FAILED_TO_START;
                        LANDETROLog.LogInfo("Service {0} failed to start", serviceName);
                        break;
                    case 7023: // servicename terminated with the following error:
                    case 7024: // servicename terminated with service-specific error %%%%^.
                    case 7031: // servicename terminated unexpectedly.  It has done this %%% time(s).
                    case 7034: // servicename terminated unexpectedly.
                        serviceName = ProcessMgr.GetTagByIndex(_relExtTags, 0);
                        flags = SERVICE_STOPPED_UNEXPECTEDLY;
                        LANDETROLog.LogInfo("Service {0} failed to start", serviceName);
                        break;
                    case 7022: // hung on starting service servicename.
                        serviceName = ProcessMgr.GetTagByIndex(_relExtTags, 0);
                        flags = SERVICE_HUNG_ON_START;
                        break;
                    case 7036: // servicename entered the state running or stopped
                        serviceName = ProcessMgr.GetTagByIndex(_relExtTags, 0);
                        // 7036 also reads tag 1: a state that starts with 'R' in any letter case
                        // (e.g. 'running') means SERVICE_STARTED, and any other state means
                        // SERVICE_STOPPED.
                        string state = ProcessMgr.GetTagByIndex(_relExtTags, 1);
                        LANDETROLog.LogInfo("Got service name {0}, state {1} from {2}", serviceName, state, _relExtTags);
                        if (state.ToUpper(CultureInfo.InvariantCulture).StartsWith("R"))
                        {
                            flags = SERVICE_STARTED;
                        }
                        else
                        {
                            flags = SERVICE_STOPPED;
                        }
                        break;
                    case 7021: // 7021 when a service is marked for deletion.
                    case 7032: // startadapter X failed to fix service servicename.
                    case 7033: // endadapter X failed to fix service servicename.
                    case 7035: // A service was sent control X which was not supported. For previous behavior, use sc.exe.
                    case 7037: // An instance of the service is already running.
                    case 7040: // The servicename service was changed from disabled to X.
                        {
                            break;
                        }
                }

                // A row is added only when a service name was found, so an empty tag 0 also drops
                // the event.
                if (serviceName.Length > 0)
                {
                    ODBCModuleWrapper.ODBCRowWr row = servicesCache.AddRow();
                    row.SetIntField(_eventID, "EVENTID");
                    row.SetIntField(flags, "FLAGS");
                    row.SetStringField(_computer, "SCANNED_COMPUTER");
                    row.SetStringField(serviceName, "SERVICENAME");

                    DateTime eventDate = new DateTime(_eventTime.Year, _eventTime.Month, _eventTime.Day, 12, 0, 0);
                    DateTime eventTime = new DateTime(1980, 1, 1, _eventTime.Hour, _eventTime.Minute, _eventTime.Second);
                    row.SetDateField(eventDate, "EVENT_DATE");
                    row.SetTimeField(eventTime, "EVENT_TIME");
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: unexpected error adding service event to cache {0}, {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }

            return result;
        }

        /// <summary>
        /// Adds the data related to a check to the check cache.
        /// </summary>
        /// <param name="_checks">Determines if a certain check was executed.</param>
        /// <param name="_checksResults">Determines the check results, at the corresponding offsets.</param>
        /// <param name="_flags">Check result flags.</param>
        /// <param name="_checkTime">Time(UTC) of the check.</param>
        /// <param name="_computer">Computer where the check was executed.</param>
        /// <param name="_computerGroup">Group of the computer where the check was executed.</param>
        /// <param name="_extTags">Extended check result tags.</param>
        public bool AddCheckData(UInt64 _checks, UInt64 _checksResults, int _flags, DateTime _checkTime, string _computer, string _computerGroup, string _extTags)
        {
            bool result = false;

            try
            {
                GraphicsCacheObject checkCache = (GraphicsCacheObject)cacheObjects["cache_checks"];
                if (checkCache == null)
                {
                    LANDETROLog.LogWarning("Cannot get cache for checks");
                    return false;
                }
                ODBCModuleWrapper.ODBCRowWr row = checkCache.AddRow();
                // The unsigned masks are cast to signed 64-bit; in the default unchecked context
                // the bits are kept, so a mask with its top bit set is stored as a negative
                // number.
                row.SetInt64Field((Int64)_checks, "CHECKS_EXECUTED");
                row.SetInt64Field((Int64)_checksResults, "CHECKS_RESULT");
                row.SetIntField(_flags, "FLAGS");
                row.SetStringField(_computer, "COMPUTER");
                // The group is supplied by the caller here, whereas AddImportantEvent resolves the
                // group itself.
                row.SetStringField(_computerGroup, "COMPUTER_GROUP");

                DateTime eventDate = new DateTime(_checkTime.Year, _checkTime.Month, _checkTime.Day, 12, 0, 0);
                DateTime eventTime = new DateTime(1980, 1, 1, _checkTime.Hour, _checkTime.Minute, _checkTime.Second);
                row.SetDateField(eventDate, "EVENT_DATE");
                row.SetTimeField(eventTime, "EVENT_TIME");

                // Set only after every field has been filled; any exception above leaves it false.
                result = true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: unexpected error adding checks {0}, {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }

            return result;
        }

        /// <summary>
        /// Saves events into db.
        /// </summary>
        protected bool SaveEventsIntoDB()
        {
            bool result = false;

            try
            {
                // Saves each cache in turn in Hashtable order; an exception from one SaveData
                // skips the remaining caches in this pass, and the next pass tries all of them
                // again. Both callers hold the cacheObjects lock around this call.
                foreach (GraphicsCacheObject cache in cacheObjects.Values)
                {
                    cache.SaveData();
                }
                LANDETROLog.LogInfo("Saved data for all caches");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: unexpected error saving event into db, error: {0}, {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }

            return result;
        }

        /// <summary>
        /// Performs cache maintenance.
        /// </summary>
        protected void MaintainCaches()
        {
            // Runs until StopCache clears maintainCache. Each pass either purges, once six hours
            // have passed since the last purge, or saves all caches and sleeps 30 s; a purge pass
            // does not sleep, so a save follows straight after it.
            while (maintainCache)
            {
                try
                {
                    if ((DateTime.Now - lastMaintenanceTime).TotalSeconds >= MAINTENANCE_INTERVAL)
                    {
                        LANDETROLog.LogInfo("Performing maintenance - last time was on {0}", lastMaintenanceTime.ToLongTimeString());

                        // Updated before the queries run, so if a query throws, the next purge
                        // attempt still waits the full six hours.
                        lastMaintenanceTime = DateTime.Now;
                        // One cutoff, the purge time minus seven days, is used for all five tables
                        // in this pass.
                        DateTime maintenanceEventsBefore = lastMaintenanceTime.AddDays(-MAINTENANCE_TIMEFRAME);

                        string sql = SQL_MAINTENANCE;
                        // The cutoff text is built from unpadded numbers, e.g. 9:05:07 becomes
                        // '9:5:7'; the same expression is repeated for each table.
                        sql = String.Format(sql, "cache_logons", String.Format("{0}-{1}-{2} {3}:{4}:{5}", maintenanceEventsBefore.Year, maintenanceEventsBefore.Month, maintenanceEventsBefore.Day, maintenanceEventsBefore.Hour, maintenanceEventsBefore.Minute, maintenanceEventsBefore.Second));
                        // Purge queries run on the shared connection without taking the
                        // cacheObjects lock.
                        connection.ExecuteQuery(sql);

                        LANDETROLog.LogInfo("Performing maintenance - done with logons, {0}", sql);

                        sql = SQL_MAINTENANCE;
                        sql = String.Format(sql, "cache_critical_events", String.Format("{0}-{1}-{2} {3}:{4}:{5}", maintenanceEventsBefore.Year, maintenanceEventsBefore.Month, maintenanceEventsBefore.Day, maintenanceEventsBefore.Hour, maintenanceEventsBefore.Minute, maintenanceEventsBefore.Second));
                        connection.ExecuteQuery(sql);

                        LANDETROLog.LogInfo("Performing maintenance - done with criticals");

                        sql = SQL_MAINTENANCE;
                        sql = String.Format(sql, "cache_netfiltering", String.Format("{0}-{1}-{2} {3}:{4}:{5}", maintenanceEventsBefore.Year, maintenanceEventsBefore.Month, maintenanceEventsBefore.Day, maintenanceEventsBefore.Hour, maintenanceEventsBefore.Minute, maintenanceEventsBefore.Second));
                        connection.ExecuteQuery(sql);

                        LANDETROLog.LogInfo("Performing maintenance - done with netfiltering");

                        sql = SQL_MAINTENANCE;
                        sql = String.Format(sql, "cache_services", String.Format("{0}-{1}-{2} {3}:{4}:{5}", maintenanceEventsBefore.Year, maintenanceEventsBefore.Month, maintenanceEventsBefore.Day, maintenanceEventsBefore.Hour, maintenanceEventsBefore.Minute, maintenanceEventsBefore.Second));
                        connection.ExecuteQuery(sql);

                        sql = SQL_MAINTENANCE;
                        sql = String.Format(sql, "cache_checks", String.Format("{0}-{1}-{2} {3}:{4}:{5}", maintenanceEventsBefore.Year, maintenanceEventsBefore.Month, maintenanceEventsBefore.Day, maintenanceEventsBefore.Hour, maintenanceEventsBefore.Minute, maintenanceEventsBefore.Second));
                        connection.ExecuteQuery(sql);

                        LANDETROLog.LogInfo("Performing maintenance - done with checks");
                    }
                    else
                    {
                        // Takes the same lock as StopCache; rechecking maintainCache inside it
                        // stops a save from starting after StopCache has saved and disconnected.
                        lock (cacheObjects)
                        {
                            if (maintainCache)
                            {
                                SaveEventsIntoDB();
                            }
                        }
                        // Sleeping outside the lock lets StopCache take it without waiting up to
                        // 30 s.
                        Thread.Sleep(30 * 1000);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged and the loop keeps running.
                    LANDETROLog.LogError("ERROR: unexpected maintaining cache, error: {0}, {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                }
            }

            LANDETROLog.LogInfo("Maintenance thread finished");
        }

        /// <summary>
        /// Stops the cache manager.
        /// </summary>
        public void StopCache()
        {
            // Clears maintainCache so the loop ends on its next check, then saves pending rows and
            // disconnects.
            maintainCache = false;
            lock (cacheObjects)
            {
            // The save and disconnect happen only while a connection exists and reports itself
            // connected.
            if (connection != null)
            {
                if (connection.IsConnected())
                {
                    SaveEventsIntoDB();
                    connection.Disconnect();

                    LANDETROLog.LogInfo("Connection disconnected");
                }
            }
            }
        }

        /// <summary>
        /// Destructor - stops cache manager.
        /// </summary>
        ~GraphicsCacheMgr()
        {
            // Runs on the finalizer thread and performs the same shutdown as an explicit StopCache
            // call.
            StopCache();
        }
    }
}
