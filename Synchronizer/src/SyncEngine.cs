/*
 * Builds per-group computer lists from domains: it probes machines, assigns each machine to one
 * group by flag bits, writes each group's list to its sync file and emails the administrator when
 * a results log appears. The constructor starts 20 worker threads that take orders from
 * machineInfoQueue, call GetMachineInfo and append the results to each order's list.
 * SyncThreadFunc, started by StartSyncEngine, runs PerformSynchronization on a timer or when a
 * trigger file appears. That method starts one thread per domain, waits until domainInformation
 * has an entry for each, then matches computers to groups and saves the lists. The shared
 * stopSynchronization flag ends every loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using selmcrmi;
using selmcrmi.ComputersSettings;
using Microsoft.Win32;
using GarreNo;
using System.Collections;
using System.IO;
using System.Globalization;

namespace Synchronizer{
    public partial class SyncEngine {
        /// <summary>
        /// Host interface used only to hand the alert built in AlertOnSyncResults to ProcessData;
        /// when it is null, alerts are skipped with a warning.
        /// </summary>
        protected IPluginInterface spReference;
        /// <summary>
        /// Shared stop flag polled by the sync loop, the domain wait loop and all 20 worker
        /// threads. It is set by StopSyncEngine, or by a worker that hits an unexpected error, and
        /// every loop that checks it then exits.
        /// </summary>
        protected bool stopSynchronization;
        /// <summary>
        /// Created in the constructor but started only by StartSyncEngine; it runs SyncThreadFunc.
        /// </summary>
        protected Thread syncThread;
        /// <summary>
        /// Maps a computer group name to its DomainSyncFlags bit mask. It is rebuilt in
        /// PerformSynchronization only when the configuration activity time changes, and read when
        /// matching computer type bits to groups.
        /// </summary>
        protected Hashtable groupsFlagsToBeSynced;
        /// <summary>
        /// Maps a computer group name to its domain name; a null domain is kept here but skipped
        /// when domain threads are planned.
        /// </summary>
        protected Hashtable groupsDomainsToBeSynced;
        /// <summary>
        /// Filled per sync run, with domain names as keys and values read back as
        /// List&lt;ComputerSyncInfo&gt;. PerformSynchronization clears it at the start of each run
        /// and waits until it has at least one entry per started domain thread.
        /// </summary>
        protected Hashtable domainInformation;
        /// <summary>
        /// Work queue of ComputerInformationOrder items consumed by the worker threads; it is
        /// locked explicitly around each dequeue and around appends to an order's result list.
        /// </summary>
        protected Queue machineInfoQueue;
        /// <summary>
        /// Last seen ConfigMgr.LastUIActivity. It starts at a fixed constant, so the groups are
        /// reloaded on the first run unless LastUIActivity equals that constant.
        /// </summary>
        protected DateTime lastCRMIChangeDate;

        /// <summary>
        /// Builds the synchronized tables and the queue, and prepares but does not start the sync
        /// thread. It starts 20 worker threads at once; they begin polling machineInfoQueue
        /// immediately, before StartSyncEngine is called.
        /// </summary>
        public SyncEngine(IPluginInterface _spReference){
            stopSynchronization = false;
            groupsFlagsToBeSynced = Hashtable.Synchronized(new Hashtable());
            groupsDomainsToBeSynced = Hashtable.Synchronized(new Hashtable());
            domainInformation = Hashtable.Synchronized(new Hashtable());
            machineInfoQueue = Queue.Synchronized(new Queue());
            ThreadStart syncThreadFunc = new ThreadStart(this.SyncThreadFunc);
            syncThread = new Thread(syncThreadFunc);
            lastCRMIChangeDate = new DateTime(1980, 1, 1);
            spReference = _spReference;
            ThreadStart getMachineInfoThreadFunc = new ThreadStart(this.GetMachineInfoThreadFunc);
            // The worker threads are not stored and are foreground threads by default, so they
            // keep the process alive until stopSynchronization is set.
            for (int i = 0; i < 20; ++i) {
                Thread getInfoThread = new Thread(getMachineInfoThreadFunc);
                getInfoThread.Start();
            }
            LANDETROLog.LogInfo("Created machine info threads. Sync engine initialized");
        }

        /// <summary>
        /// A Thread object can be started only once, so this starts the sync loop on the first call
        /// and does nothing on later calls, including calls after StopSyncEngine. Errors are
        /// logged, not thrown.
        /// </summary>
        public void StartSyncEngine() {
            try {
                if (this.syncThread.ThreadState == ThreadState.Unstarted) {
                    this.stopSynchronization = false;
                    this.syncThread.Start();
                }
            } catch (Exception ex) {
                LANDETROLog.LogError("ERROR: unexpected error starting sync: {0}, {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }
        }

        /// <summary>
        /// Sets the shared flag, which also ends the worker threads, then gives the sync loop two
        /// seconds (its own sleep length) to exit on its own before aborting it. The abort covers a
        /// long PerformSynchronization call that keeps the loop from checking the flag.
        /// </summary>
        public void StopSyncEngine() {
            try {
                if (this.syncThread.ThreadState != ThreadState.Stopped) {
                    this.stopSynchronization = true;
                    Thread.Sleep(2000);
                    this.syncThread.Abort();
                } else {
                    LANDETROLog.LogWarning("Sync thread is already in state {0}", this.syncThread.ThreadState);
                }
            } catch (Exception ex) {
                LANDETROLog.LogError("ERROR: unexpected error stopping sync: {0}, {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }
        
        }

        /// <summary>
        /// Opens a connection to the machine for the given group and fills a ComputerSyncInfo with
        /// its functional type and, for servers only, installed-application flags, then releases
        /// the connection. It returns null when the connection cannot be opened. When a later step
        /// throws, the error is logged and the partly filled info is still returned.
        /// </summary>
        public ComputerSyncInfo GetMachineInfo(string _machineName, string _computerGroup) {
            ComputerSyncInfo info = null;
            EvtMgrs.ConnectionsMgr cm = null;
            cm = EvtMgrs.EvtManagers.GetConnectionsMgr();
            bool connectionOpened = false;
            try {
                int conRes = 0;
                conRes = cm.OpenConnection(_machineName, "", _computerGroup);
                // A nonzero result is an error code, logged in hex; no release is needed because
                // nothing was opened.
                if (conRes != 0) {
                    LANDETROLog.LogError("Could not open connection to machine {0}\\IPC$, error 0x{1:X}", _machineName, conRes);
                    return null;
                }
                else {
                    connectionOpened = true;
                    info = new ComputerSyncInfo();
                    info.machineName = _machineName;
                    // Must run first because it sets isServer, which decides whether the registry
                    // scan below runs.
                    GetFunctionalTypeOfMachine(info);
                    if (info.isServer) CheckServerApplications(info);

                }
            } catch (Exception ex) {
                LANDETROLog.LogError("ERROR: unexpected error in getting info for machine: {2}; error: {0}, {1}",
                    ex.Message, ex.InnerException != null ? ex.InnerException.Message : "",
                    _machineName);
            }
            // Runs after the catch and only when the open succeeded, so a probe that throws still
            // frees its connection.
            if (connectionOpened) cm.ReleaseConnection(_machineName, "", false, false);
            return info;
        }


        /// <summary>
        /// Reads the remote machine's uninstall registry entries. It ORs the mail-server flag into
        /// _info.type when an entry's name contains EXCHANGE, and the ISA flag when a name contains
        /// ISA SERVER or THREAT MANAGEMENT GATEWAY. Both flags can come from the same entry.
        /// Registry or access errors are logged, and any flags already set are kept.
        /// </summary>
        public static bool CheckServerApplications(ComputerSyncInfo _info) {
            bool result = false;
            if (_info == null) return false;
            RegistryKey remoteKey = null;
            RegistryKey pk = null;
            try {
                remoteKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, _info.machineName);
                pk = remoteKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
                RegistryKey tk = null;
                List<string> serverSpecificSubAppNames = new List<string>();
                List<string> isaSpecificSubAppNames = new List<string>();
                serverSpecificSubAppNames.Add(@"EXCHANGE");
                isaSpecificSubAppNames.Add(@"ISA SERVER");
                isaSpecificSubAppNames.Add(@"THREAT MANAGEMENT GATEWAY");
                if (pk == null) {
                    LANDETROLog.LogError("ERROR: error getting the sub application keys");
                    return false;
                }
                string[] subAppNames = pk.GetSubKeyNames();
                for (int i = 0; i < subAppNames.Length; i++) {
                    tk = pk.OpenSubKey(subAppNames[i], false);
                    if (tk == null) continue;
                    string subAppName = null;
                    try {
                        // DisplayName is preferred. A non-string value makes the cast throw; that
                        // exception is swallowed, so the subkey name is used instead. Example: an
                        // entry named "mail exchange helper" becomes "MAIL EXCHANGE HELPER", which
                        // contains EXCHANGE and sets the mail flag.
                        if (tk.GetValue("DisplayName") != null) subAppName = (string)tk.GetValue("DisplayName");
                    } catch (Exception) { }
                    if (subAppName == null) subAppName = subAppNames[i];
                    for (int j = 0; j < serverSpecificSubAppNames.Count; j++) {
                        // Invariant upper-casing makes the test case-insensitive regardless of the
                        // machine's culture. The break stops at the first keyword hit, since
                        // further hits would set the same bit.
                        if (subAppName.ToUpper(CultureInfo.InvariantCulture).Contains(serverSpecificSubAppNames[j])) {
                            LANDETROLog.LogInfo("Found mail application {0}", subAppName);
                            _info.type |= Constants.MACHINE_FLAG_MAIL_SERVER;
                            break;
                        }
                    }
                    for (int j = 0; j < isaSpecificSubAppNames.Count; j++) {
                        if (subAppName.ToUpper(CultureInfo.InvariantCulture).Contains(isaSpecificSubAppNames[j])) {
                            LANDETROLog.LogInfo("Found isa server application {0}", subAppName);
                            _info.type |= Constants.MACHINE_FLAG_ISA_SERVER;
                            break;
                        }
                    }
                    tk.Close();
                }
            } catch (Exception ex) {
                LANDETROLog.LogError("ERROR: unexpected error in getting functional info for machine: {2}; error: {0}, {1}",
                    ex.Message, ex.InnerException != null ? ex.InnerException.Message : "",
                    _info.machineName);
            }
            if (pk != null) pk.Close();
            if (remoteKey != null) remoteKey.Close();
            return result;
        }


        /// <summary>
        /// Performs one sync run. It reloads the group tables only when the configuration activity
        /// time has changed, then starts one SyncDomainThreadFunc thread per distinct domain and
        /// waits for domainInformation to fill. Finally it assigns each returned computer to at
        /// most one group and writes every examined group's list to its sync file. A stop request
        /// during the wait aborts the domain threads and returns without saving anything.
        /// </summary>
        protected void PerformSynchronization() {
            GarreNo.LANDETROLog.LogInfo("Start performing synchronization..");
            try {
                if (ConfigMgr.LastUIActivity != this.lastCRMIChangeDate) {
                    this.lastCRMIChangeDate = ConfigMgr.LastUIActivity;
                    List<ComputerGroupInfo> allGroups = ComputersManager.GetGroups();
                    ComputerGroupInfo ogroup = null;
                    GarreNo.LANDETROLog.LogInfo("Start performing synchronization 1..");
                    // Both locks are held so the two tables are cleared and refilled as a pair.
                    lock (groupsDomainsToBeSynced) {
                        lock (groupsFlagsToBeSynced) {
                            groupsFlagsToBeSynced.Clear();
                            groupsDomainsToBeSynced.Clear();
                            GarreNo.LANDETROLog.LogInfo("Start performing synchronization 2..");
                            for (int i = 0; i < allGroups.Count; i++) {
                                ogroup = allGroups[i];
                                // Groups with an empty domain name are left out entirely. A null
                                // domain name still gets entries here and is dropped later at the
                                // domain grouping step.
                                if (ogroup.DomainName != null && ogroup.DomainName.Length == 0) continue;
                                groupsFlagsToBeSynced[ogroup.Name] = ogroup.DomainSyncFlags;
                                groupsDomainsToBeSynced[ogroup.Name] = ogroup.DomainName;
                            }
                        }
                    }
                }
                LANDETROLog.LogInfo("Domains retrieved. Starting synchronization..");
                lock (domainInformation) {
                    domainInformation.Clear(); 
                }
                // Per-run local maps: one maps each domain to its started thread, the other maps
                // each domain to the names of all its groups.
                Hashtable threadsPerDomain = Hashtable.Synchronized(new Hashtable());
                Hashtable computerGroupsPerDomain = Hashtable.Synchronized(new Hashtable());
                IDictionaryEnumerator syncedGroupsByKey = groupsDomainsToBeSynced.GetEnumerator();
                string curDomain = null;
                List<string> curDomainGroups = null;
                while (syncedGroupsByKey.MoveNext()) {
                    // Several groups may share a domain; all of them are collected in
                    // computerGroupsPerDomain, but only the first group seen starts the thread.
                    // Example: groups A and B both in domain D give one thread started with "D;A"
                    // and the list [A, B]. Which group comes first depends on Hashtable
                    // enumeration order.
                    curDomain = (string)groupsDomainsToBeSynced[(string)syncedGroupsByKey.Key];
                    if (curDomain == null) continue;
                    if (!computerGroupsPerDomain.Contains(curDomain)) {
                        curDomainGroups = new List<string>();
                        computerGroupsPerDomain[curDomain] = curDomainGroups;
                    } else curDomainGroups = (List<string>)computerGroupsPerDomain[curDomain];
                    curDomainGroups.Add((string)syncedGroupsByKey.Key);
                    if (!threadsPerDomain.Contains(curDomain)) {
                        ParameterizedThreadStart syncDomainThreadFunc = new ParameterizedThreadStart(this.SyncDomainThreadFunc);
                        Thread syncDomainThread = new Thread(syncDomainThreadFunc);
                        lock (threadsPerDomain) {
                            threadsPerDomain[curDomain] = syncDomainThread;
                        }
                        string threadParam = string.Format("{0};{1}", curDomain, (string)syncedGroupsByKey.Key);
                        syncDomainThread.Start(threadParam);
                    }
                }
                LANDETROLog.LogInfo("Waiting for sync results..");
                // Completion is detected only by count, polling every 100 ms: the loop ends once
                // domainInformation holds at least as many entries as domain threads were started.
                // With no domain threads started, it ends immediately.
                while (domainInformation.Count < threadsPerDomain.Count) {
                    // A stop requested mid-run aborts every domain thread and returns, skipping
                    // result processing and file writes.
                    if (this.stopSynchronization) {
                        LANDETROLog.LogWarning("Sychronization should stop; aborting sync threads..");
                        IEnumerator syncThreadsEnum = threadsPerDomain.Values.GetEnumerator();
                        while (syncThreadsEnum.MoveNext()) {
                            try {
                                ((Thread)syncThreadsEnum.Current).Abort();
                            } catch (Exception gex) {
                                LANDETROLog.LogError("ERROR: error aborting sync thread {0}, {1}",
                                    gex.Message, gex.InnerException != null ? gex.InnerException.Message : "");
                            }
                        }
                        LANDETROLog.LogWarning("All sychronization threads aborted");
                        return;
                    }
                    Thread.Sleep(100);
                }
                LANDETROLog.LogInfo("Sync complete, processing results..");
                IEnumerator domainEnum = domainInformation.Keys.GetEnumerator();
                List<ComputerSyncInfo> computersForDomain = null;
                ComputerSyncInfo curComputer = null;
                Hashtable resultsPerGroup = Hashtable.Synchronized(new Hashtable());
                string curComputerGroup = null;
                StringBuilder curGroupResult = null;
                bool bMatched = false;
                string matchedGroup = null;
                // Reset for each computer, so a group chosen for one machine does not change
                // which rules apply to the next machine or to later domains.
                int prevMatchedFlags = 0;
                // For each domain with results, each computer is checked against every group in
                // that domain. Type bits shared with a group's flags count as a match, and a
                // precedence chain picks the single group the computer is written to.
                while (domainEnum.MoveNext()) {
                    curDomain = (string)domainEnum.Current;
                    computersForDomain = (List<ComputerSyncInfo>)domainInformation[curDomain];
                    if (computersForDomain == null || computersForDomain.Count == 0) {
                        LANDETROLog.LogWarning("Could not find any computer for domain {0}", curDomain);
                        continue;
                    }
                    curDomainGroups = (List<string>)computerGroupsPerDomain[curDomain];
                    if (curDomainGroups == null) {
                        LANDETROLog.LogWarning("Could not find any group to be synced with domain {0}", curDomain);
                        continue;
                    }
                    for (int i = 0; i < computersForDomain.Count; i++) {
                        curComputer = computersForDomain[i];
                        if (curComputer == null) continue;
                        matchedGroup = null;
                        bMatched = false;
                        prevMatchedFlags = 0;
                        for (int j = 0; j < curDomainGroups.Count; j++) {
                            curComputerGroup = curDomainGroups[j];
                            // Every examined group gets an entry in resultsPerGroup even when
                            // nothing matches it, so its sync file is still rewritten, with empty
                            // content.
                            int curGroupFlags = (int)groupsFlagsToBeSynced[curComputerGroup];
                            if (resultsPerGroup.Contains(curComputerGroup)) {
                                curGroupResult = (StringBuilder)resultsPerGroup[curComputerGroup];
                            }
                            else {
                                curGroupResult = new StringBuilder();
                                resultsPerGroup[curComputerGroup] = curGroupResult;
                            }
                            // A computer whose type shares any set bit with the group's flags
                            // matches; with no shared bits, the group is only logged as not
                            // matching.
                            if ((curGroupFlags & curComputer.type) > 0) {
                                bMatched = true;
                                // Cleared on each matching group. If none of the branches below
                                // assigns this group, the name stays empty, the lookup after the
                                // loop fails, and the computer is not added.
                                matchedGroup = "";
                                LANDETROLog.LogInfo("Machine matched {0};{1} to group {2};machine flags {3}", 
                                    curComputer.machineName, curComputer.isServer ? 1 : 0, curComputerGroup, curComputer.type);
                                resultsPerGroup[curComputerGroup] = curGroupResult;
                                // A group with bit 16 or the workstation flag wins outright: it is
                                // taken and no later group is checked.
                                if ((curGroupFlags & 16) != 0
                                    || (curGroupFlags & Constants.MACHINE_FLAG_WORKSTATION_OS) != 0){
                                    matchedGroup = curComputerGroup;
                                    prevMatchedFlags = curGroupFlags;
                                    break;
                                }
                                // The first matching group with any of the low 16 flag bits set is
                                // taken tentatively; later matching groups can still replace it.
                                if ((curGroupFlags & 0xFFFF) != 0 && prevMatchedFlags == 0) {
                                    matchedGroup = curComputerGroup;
                                    prevMatchedFlags = curGroupFlags;
                                    continue;
                                }
                                // A server-OS group replaces an earlier choice only when no choice
                                // was made yet or the earlier choice had low-16-bit flags.
                                if ((curGroupFlags & Constants.MACHINE_FLAG_SERVER_OS) != 0) {
                                    if (prevMatchedFlags == 0 || (prevMatchedFlags & 0xFFFF) != 0) {
                                        matchedGroup = curComputerGroup;
                                        prevMatchedFlags = curGroupFlags;
                                        continue;
                                    }
                                }
                                // When this point is reached, a mail or ISA group replaces any
                                // earlier choice; a group with none of the checked flags is logged
                                // as invalid.
                                if ((curGroupFlags & Constants.MACHINE_FLAG_MAIL_SERVER) != 0) {
                                    matchedGroup = curComputerGroup;
                                    prevMatchedFlags = curGroupFlags;
                                }
                                else if ((curGroupFlags & Constants.MACHINE_FLAG_ISA_SERVER) != 0) {
                                    matchedGroup = curComputerGroup;
                                    prevMatchedFlags = curGroupFlags;
                                }
                                else {
                                    LANDETROLog.LogError("Invalid flags {0} for checking machine {1}", 
                                        curGroupFlags, curComputer.machineName);
                                }
                            }
                            else {
                                LANDETROLog.LogInfo("Machine {0}, flags {2} doesn't match sync types for group {1}", 
                                    curComputer.machineName, curComputerGroup, curComputer.type);
                            }
                        }
                        // Only the final choice receives the computer, as a line with the machine
                        // name and 1 for servers or 0 otherwise, e.g. "HOST1;1\n". So each
                        // computer is written to at most one group file per domain pass.
                        if (bMatched) {
                            LANDETROLog.LogInfo("Adding {0};{1} to group {2};machine flags {3}",
                                curComputer.machineName, curComputer.isServer ? 1 : 0, 
                                matchedGroup, curComputer.type);
                            if (resultsPerGroup.Contains(matchedGroup)) {
                                curGroupResult = (StringBuilder)resultsPerGroup[matchedGroup];
                                curGroupResult.AppendFormat("{0};{1}\n", curComputer.machineName, 
                                    curComputer.isServer ? 1 : 0);
                            }
                            else LANDETROLog.LogError("Cannot find machine group {0}", matchedGroup);
                        }
                    }
                }
                // Runs only after all domains are processed, so an exception anywhere above skips
                // all file writes for this run.
                SaveResultsToSyncFiles(resultsPerGroup);
            } catch (Exception ex) {
                LANDETROLog.LogError("ERROR: unexpected error performing sync: {0}, {1}",
                    ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }
            GarreNo.LANDETROLog.LogInfo("Ended synchronization");
        }

        /// <summary>
        /// Sync thread body, looping every two seconds until stopSynchronization is set. Each pass
        /// runs PerformSynchronization when a trigger file was found or more than SyncInterval
        /// minutes have passed since the last run. It also watches the results log file and, after
        /// a countdown of about two minutes once the file changes, alerts on its contents and
        /// deletes it.
        /// </summary>
        protected void SyncThreadFunc(){
            string stopSyncFileName = null;
            string syncLogFileName = null;
            FileInfo stopSyncFile = null;
            FileInfo syncLogFile = null;
            try {
                // The early fixed start time makes the elapsed time on the first pass very large,
                // so a sync runs as soon as the thread starts unless SyncInterval exceeds that
                // span.
                DateTime lastSyncExecuted = new DateTime(1980, 1, 1);
                bool syncCalled = false;
                stopSyncFileName = string.Format (@"{0}\{1}",Config.DataFolder,"sync.dat");
                syncLogFileName = string.Format (@"{0}\{1}",Config.DebugFolder,"last_synccomputers_log.csv");
                // Starts at the current time, so a results log written before the thread started
                // is ignored until it is written again.
                DateTime lastGetINfosExec = DateTime.Now;
                // Counts down by 2000 per two-second pass: from 120000 it reaches zero after 60
                // passes. That is about two minutes, plus any sync time spent in those passes,
                // before the results are read.
                int timeLeftInSeconds = 120000;
                while (!this.stopSynchronization) {
                    try{
                        stopSyncFile = new FileInfo(stopSyncFileName);
                        // The trigger file requests an immediate run; deleting it makes each
                        // request run only once.
                        if (stopSyncFile.Exists) {
                            syncCalled = true;
                            stopSyncFile.Delete();
                        }
                    } catch (Exception gex){
                        LANDETROLog.LogError("ERROR: error checking if sync now called {0}, {1}", 
                            gex.Message, gex.InnerException != null ? gex.InnerException.Message : "");
                    }
                    TimeSpan ts = DateTime.Now - lastSyncExecuted;
                    // Compares fractional elapsed minutes: with SyncInterval 60, a run starts on
                    // the first pass after more than 60 minutes have passed.
                    if (syncCalled || ts.TotalMinutes > ComputersManager.SyncInterval) {
                        lastSyncExecuted = DateTime.Now;
                        PerformSynchronization();
                    }
                    syncCalled = false;
                    try {
                        syncLogFile = new FileInfo(syncLogFileName);
                        if (syncLogFile.Exists && syncLogFile.LastWriteTime > lastGetINfosExec) {
                            // Logged once, when a countdown begins.
                            if (timeLeftInSeconds == 120000) {
                                LANDETROLog.LogInfo("Waiting {0} seconds for sync results to be available for reading..",
                                    (timeLeftInSeconds / 1000));
                            }
                            timeLeftInSeconds -= 2000;
                            if (timeLeftInSeconds < 1) {
                                try {
                                    // The config mutex serializes results handling with other
                                    // holders of ConfigMgr.CfgMutex. The write time is recorded
                                    // first, so a log whose alert throws is not handled again
                                    // unless it is rewritten.
                                    ConfigMgr.CfgMutex.WaitOne();
                                    lastGetINfosExec = syncLogFile.LastWriteTime;
                                    // An empty log is neither alerted on nor deleted.
                                    if (syncLogFile.Length > 0) {
                                        LANDETROLog.LogInfo("Synchronization results are available..");
                                        AlertOnSyncResults(syncLogFileName);
                                        syncLogFile.Delete();
                                        LANDETROLog.LogInfo("Synchronization results processed. Deleted the results file");
                                    }
                                }
                                catch (Exception) { }
                                // Released after the catch, so the mutex is freed even when
                                // alerting or deletion throws; the countdown then restarts.
                                ConfigMgr.CfgMutex.Release();
                                timeLeftInSeconds = 120000;
                            }
                        }
                    } catch (Exception gex) {
                        LANDETROLog.LogError("ERROR: error checking if sync results are available {0}, {1}",
                            gex.Message, gex.InnerException != null ? gex.InnerException.Message : "");
                    }
                    Thread.Sleep(2000);
                }
                LANDETROLog.LogInfo("Sync thread stopped");
            } catch (Exception gex) {
                LANDETROLog.LogError("ERROR: unexpected error in syncthread: {0}, {1}",
                            gex.Message, gex.InnerException != null ? gex.InnerException.Message : "");
            }
        }

        /// <summary>
        /// Worker loop run by each of the 20 threads. Every 500 ms it takes one order from
        /// machineInfoQueue, probes the machine, and appends one ComputerSyncInfo to the order's
        /// infoList, even when the probe fails.
        /// </summary>
        protected void GetMachineInfoThreadFunc() {
            ComputerInformationOrder curInfoOrder = null;
            try {
                curInfoOrder = null;
                while (!stopSynchronization) {
                    Thread.Sleep(500);
                    curInfoOrder = null;
                    lock (machineInfoQueue) {
                        // The emptiness check and the dequeue share the lock, so two workers
                        // cannot both take the last item. The continue leaves the lock and returns
                        // to sleeping.
                        if (machineInfoQueue.Count>0) curInfoOrder = machineInfoQueue.Dequeue() as ComputerInformationOrder;
                        else continue;
                    }
                    if (curInfoOrder == null) {
                        LANDETROLog.LogWarning("Dequeued NULL info order");
                        continue;
                    }
                    ComputerSyncInfo curInfo = null;
                    try {
                        LANDETROLog.LogInfo("Processing machine {0}, group {1}..",
                            curInfoOrder.computerForWhichToGetInfo, curInfoOrder.computerGroup);
                        curInfo = GetMachineInfo(curInfoOrder.computerForWhichToGetInfo, curInfoOrder.computerGroup);
                    }
                    catch (Exception ex) {
                        LANDETROLog.LogError("ERROR: unexpected error in getting machine info error: {0}, {1}. Stopping synchronization",
                            ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                    }
                    // On failure, a placeholder with only the machine name is built. For orders
                    // marked as servers, the workstation bit is toggled with XOR and the server
                    // bit is set, so the computer can still match server groups.
                    if (curInfo == null) {
                        curInfo = new ComputerSyncInfo();
                        curInfo.machineName = curInfoOrder.computerForWhichToGetInfo;
                        if (curInfoOrder.isServer) {
                            curInfo.isServer = true;
                            curInfo.type = curInfo.type ^ Constants.MACHINE_FLAG_WORKSTATION_OS;
                            curInfo.type = curInfo.type | Constants.MACHINE_FLAG_SERVER_OS;
                        }
                    }
                    // Appends are serialized under the queue lock because several workers may add
                    // results at the same time.
                    lock (machineInfoQueue) {
                        curInfoOrder.infoList.Add(curInfo);   
                    }
                }
            }
            catch (Exception ex) {
                LANDETROLog.LogError("ERROR: unexpected error in getting machine info thread error: {0}, {1}. Stopping synchronization",
                            ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                // An error outside the per-machine try stops every worker and the sync loop, not
                // just this thread.
                stopSynchronization = true;
            }
        }

        /// <summary>
        /// Writes each group's accumulated text to the file named by that group's SyncFileName.
        /// Groups no longer found by name are skipped with an error, and an exception on one file
        /// stops the remaining groups.
        /// </summary>
        protected void SaveResultsToSyncFiles(Hashtable _resultsPerGroup) {
            string curGroupName = null;
            
            string fileName = null;
            ComputerGroupInfo groupInfo = null;
            try {
                if (_resultsPerGroup == null) {
                    LANDETROLog.LogError("ERROR: error null results groups");
                    return;
                }
                IEnumerator resultsByGroup = _resultsPerGroup.Keys.GetEnumerator();
                curGroupName = null;
                ComputersManager cm = new ComputersManager();
                while (resultsByGroup.MoveNext()) {
                    curGroupName = (string)resultsByGroup.Current;
                    groupInfo = cm.GetGroupByName(curGroupName);
                    if (groupInfo == null) {
                        LANDETROLog.LogError("ERROR: could not get group info from CRMI");
                        continue;
                    }
                    fileName = groupInfo.SyncFileName;
                    // A StreamWriter built from a path creates or overwrites the file, so an empty
                    // StringBuilder leaves an empty file.
                    System.IO.StreamWriter wr = new System.IO.StreamWriter(fileName);
                    StringBuilder sb = (StringBuilder)_resultsPerGroup[curGroupName];
                    wr.Write(sb.ToString());
                    wr.Close();
                    LANDETROLog.LogInfo("Saved sync data for group {0} in file {1}", curGroupName, fileName);
                }//end while enum
            }
            catch (Exception gex) {
                LANDETROLog.LogError("ERROR: unexpected saving sync results: {0}, {1}",
                    gex.Message, gex.InnerException != null ? gex.InnerException.Message : "");
            }
        
        }

        /// <summary>
        /// Runs only when sync email notification is enabled. It reads the results log line by
        /// line, puts the lines into the body template, and passes an XML email alert addressed to
        /// the events manager administrator to the host through ProcessData. Errors are logged, not
        /// thrown.
        /// </summary>
        protected void AlertOnSyncResults(string _logFileName) {
            try {
                if (ComputersManager.SyncEmailNotification) {
                    if (this.spReference == null) {
                        LANDETROLog.LogWarning("Could not send alerts as there is no valid sp reference");
                        return;
                    }
                    StreamReader logFileReader = new StreamReader(_logFileName);
                    List<string> contentsOfLogFile = new List<string>();
                    while (!logFileReader.EndOfStream) contentsOfLogFile.Add(logFileReader.ReadLine());
                    logFileReader.Close();
                    ResStrings rs = new ResStrings();
                    rs.SetModule("alerter");
                    string emailSubject = rs.GetString("IDS_SYNC_EMAIL_SUBJECT");
                    string emailBody = rs.GetString("IDS_SYNC_EMAIL_BODY");
                    StringBuilder logContents = new StringBuilder();
                    // Each log line becomes a tab, the line and an HTML break, e.g. "a,b" becomes
                    // "\ta,b<br>". The joined text fills placeholder {0} of the body template, so
                    // any other braces in the template must be escaped or string.Format throws.
                    for (int i = 0; i < contentsOfLogFile.Count; i++) logContents.AppendFormat("\t{0}<br>", contentsOfLogFile[i]);
                    string emailToSend = string.Format(emailBody, logContents.ToString());
                    LANDETROLog.LogInfo("Sending out notification email: {0}", emailToSend);
                    // The builder is emptied and reused for the alert XML.
                    logContents.Length = 0;
                    logContents.Append("<alert type=\"email\">\n");
                    UsersSettings.UsersManager um = new UsersSettings.UsersManager();
                    UsersSettings.User adminUser = um.GetUserByName(
                        NSESMSettings.NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministrator);
                    if (adminUser != null) {
                        // The alert names the administrator by user id, leaves groups empty, and
                        // wraps subject and body in CDATA so the HTML body is not parsed as XML.
                        logContents.Append("<users>" + adminUser.Id.ToString() + "</users>\n");
                        logContents.Append("<groups></groups>\n");
                        logContents.Append("<message_subject><![CDATA[" + emailSubject + "]]></message_subject>\n");
                        logContents.Append("<body><![CDATA[" + emailToSend + "]]></body>\n");
                        logContents.Append("<send_html_email>true</send_html_email>\n");
                        logContents.Append("</alert>");
                        if (logContents.Length > 0) {
                            // The host receives the alert as "TextSendAlert" data from
                            // "Synchronizer".
                            spReference.ProcessData("TextSendAlert", logContents.ToString(), false, "Synchronizer", false);
                        }
                    }
                    else LANDETROLog.LogError("ERROR: could not find the admin user");
                }//end email notify if
            } catch (Exception gex) {
                LANDETROLog.LogError("ERROR: unexpected alerting on sync results: {0}, {1}",
                    gex.Message, gex.InnerException != null ? gex.InnerException.Message : "");
            }
        }//end func 

    }//end class sync engine
}
