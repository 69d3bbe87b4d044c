/*
 * Runs the checks configured for one computer and turns their outcomes into saved results and
 * monitor notifications. ProcessChecks claims the computer in a static table shared by all
 * instances, so a second batch for the same machine returns at once. It then loads the checks from
 * the cache manager into a synchronized queue and drains it with one extra thread plus the calling
 * thread, both running CheckThread. When the shared threadsRunning counter falls to zero, it saves
 * the collected results. ExecuteCheck sends each check either to a programmed check class picked
 * by eventID or to ExecutePSCheck; a check class returns a CheckResults with checkResult 0 when it
 * finds a problem and null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Threading;
using System.ComponentModel;

using ODBCModule;
using ODBCModuleWrapper;
using selmcrmi;
using EvtMgrs;
using GarreNo;
using Alerter;

namespace ChecksEngine
{    
    public partial class ChecksProcessor
    {
        #region Constructor/Destructor

        /// <summary>
        /// Takes the computer name used as the key everywhere below and builds the synchronized
        /// queue and result table that CheckThread workers share; threadsRunning starts at zero.
        /// </summary>
        public ChecksProcessor(string _computer, string _computerIP)
        {
            mgr = EvtManagers.GetChecksCacheMgr();

            checkQueue = Queue.Synchronized(new Queue());

            computer = _computer;
            computerIP = _computerIP;

            resStrings = new selmcrmi.ResStrings();

            results = Hashtable.Synchronized(new Hashtable());

            threadsRunning = 0;
        }

        #endregion
        #region Public Members

        /// <summary>
        /// Runs one full batch for this computer and blocks until every queued check has run.
        /// Errors are logged and swallowed, so the computer is always taken out of
        /// computersCurrentlyUnderCheck at the end unless the batch was refused at the start.
        /// </summary>
        public void ProcessChecks()
        {
            Exception err = null;
            Hashtable checks = null;

            try
            {    
                // For the time being, keep one instance of the checks processor running per machine
                // in the future a different approach could be used.

                // Check if we need to start processing ..

                lock (computersCurrentlyUnderCheck)
                {
                    // The table value is unused; only the presence of the computer name as a key
                    // marks a running batch. Returning here leaves the entry in place for the
                    // batch that owns it.
                    if (computersCurrentlyUnderCheck.ContainsKey(computer) == true)
                    {
                        LANDETROLog.LogInfo("Checks already running for machine {0}", computer);
                        return;
                    }
                    else
                    {         
                        // Put the computer in the hash table and let the start program
                        computersCurrentlyUnderCheck.Add(computer, null);
                    }
                }

                // A non-empty queue means this instance still holds work from another batch. The
                // parameterless Exception carries the framework's default message, so the catch
                // below logs it.
                if (checkQueue.Count != 0)
                {
                    LANDETROLog.LogError("Checks in queue already running for machine {0}", computer);
                    throw new Exception();
                }                

                LANDETROLog.LogInfo("Executing checks on machine {0}..", computer);

                // Clears results so the count logged after the run covers this batch only.
                results.Clear();

                // Get all checks to be performed on this computer                
                checks = mgr.GetChecksForComputer(computer);
                // The empty message makes the catch below skip its error log, so a computer with
                // no checks ends quietly after this info line.
                if (checks == null)
                {
                    LANDETROLog.LogInfo("Found no checks for machine {0}", computer);
                    throw new Exception("");
                }

                SendToMonitor("Start executing checks on machine {0}..", "N/A", monitorop.MonitorData.MessageType.Info, computer);

                LANDETROLog.LogInfo("Found {0} checks for machine {1}..", checks.Count, computer);

                // Records the audit time only when at least one check is about to run.
                if (checks.Count > 0)
                {
                    ComputersSettings.ComputersManager compMan = new ComputersSettings.ComputersManager();
                    ComputersSettings.ComputerInfo compInfo = compMan.GetComputerByName(computer);                                                                                
                    
                    DateTime timestamp = DateTime.Now;
                    selmcrmi.ServiceState.ServiceStateVars.SetLastAuditTime(compInfo.Id, timestamp);
                }

                // Put all checks in queue

                // Needs threads to process this queue
                IEnumerator enumerator = checks.Values.GetEnumerator();
                // The queue is filled completely before any worker starts, so a worker that finds
                // it empty can take that to mean all work is handed out.
                lock (checkQueue)
                {
                    while (enumerator.MoveNext() == true)
                    {
                        checkQueue.Enqueue(enumerator.Current);
                    }
                }

                // The loop runs once, so one background worker is started. Each started worker
                // adds one to threadsRunning here, and CheckThread removes it on exit.
                for (int i = 0; i < 1; i++) 
                {                    
                    Thread chThr = new Thread(new ParameterizedThreadStart(CheckThread));
                    chThr.Start(computer);

                    Interlocked.Increment(ref threadsRunning);
                }

                // The calling thread also works as a consumer, counted like the others; with the
                // one background thread the counter reaches 2. The loop below polls every 100 ms
                // until both have decremented.
                Interlocked.Increment(ref threadsRunning);
                CheckThread(computer);

                // check when all threads finished and then save the results                
                while (threadsRunning > 0)
                {
                    Thread.Sleep(100);
                }

                // Runs only after every worker has exited, so results is no longer being written.
                SaveChecksResultsToEvents(results);

                LANDETROLog.LogInfo("Executed {0} checks on machine {1}", results.Count, computer);

                SendToMonitor("Executed {0} checks on machine {1}", "N/A", monitorop.MonitorData.MessageType.Info, results.Count, computer);
            }
            catch (System.Exception e)
            {                
                // Skips logging for exceptions with an empty message, which is how the no-checks
                // path exits without an error line.
                if (e != null && e.Message != null && e.Message.Length > 0)
                {                    
                    LANDETROLog.LogError("ERROR: unexpected error processing checks {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "");
                }
            }      

            // Runs on every path past the claim above, because the catch never rethrows; another
            // batch for this computer can then start.
            lock (computersCurrentlyUnderCheck)
            {
                // Remove the computer to allow the start program to start another ChecksProcessor for the same machine
                computersCurrentlyUnderCheck.Remove(computer);
            }
        }

        public virtual void UnInitialize()
        {
            stopProcessing = true;
        }

        /// <summary>
        /// Picks a programmed check class by check.header.eventID and runs it with inputParameters,
        /// whose first entry is the target computer name. Returns null for an unknown eventID, when
        /// the check finds nothing, or when it throws; exceptions are logged here and not passed
        /// on.
        /// </summary>
        public static CheckResults ExecuteProgrammedCheck(CheckInfo check, List<string> inputParameters)
        {
            ICheckInterface checkObj = null;

            try
            {
                switch (check.header.eventID)
                {
                    // This case changes the caller's list: for a list holding only the computer
                    // name it becomes [computer, "30"] before the check runs.
                    case 1:
                        {                            
                            // The default for prog checks is empty - add 30 days as default input parameters to the check
                            inputParameters.Add("30");
                            checkObj = new GetInactiveUsers();
                        } break;
                    case 2:
                        {
                            checkObj = new MSFirewallNotEnabled();
                        } break;
                    case 3:
                        {
                            checkObj = new VolumesGettingFull();
                        } break;
                    case 4:
                        {
                            checkObj = new LocalFirewallInstalled();
                        } break;
                    case 5:
                        {
                            checkObj = new AuditPolicyNotEnabled();
                        } break;
                    case 6:
                        {
                            checkObj = new NoIPsecPolicyActive();
                        } break;
                    case 7:
                        {
                            checkObj = new VolumesNotEncryptedByMS();
                        } break;
                    case 8:
                        {
                            checkObj = new GetInactiveComputers();
                        } break;
                    case 9:
                        {
                            checkObj = new MachineSlow();
                        } break;
                    // Unmatched IDs leave checkObj null, so the method falls through to return
                    // null without running anything.
                    default:
                        {
                            checkObj = null;
                        } break;
                }

                if (checkObj != null)
                {
                    return checkObj.ProcessCheck(check, inputParameters);
                }
            }
            catch (System.Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected executing programmed check {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "");
            }

            return null;
        }

        #endregion
        #region Protected Members

        /// <summary>
        /// Chooses how to run a check: a non-null but empty checkBody marks a programmed check, and
        /// any other body, including a null one, goes to ExecutePSCheck with a null input list.
        /// Returns null for a missing header or on any exception.
        /// </summary>
        protected CheckResults ExecuteCheck(CheckInfo info, string computer)
        {
            List<string> input = null;
            CheckResults res = null;

            try
            {
                if (info == null || info.header == null)
                {
                    LANDETROLog.LogWarning("Info for check on machine {0} empty", computer);
                    return null;
                }

                input = null;

                // if the check text is "" then it is a programmed check..
                if (info.header.checkBody != null && info.header.checkBody.Length == 0)
                {                    
                    // A programmed check reads its target from input[0], so the computer name must
                    // be the first entry.
                    input = new List<string>();

                    if (input != null)
                    {
                        input.Add(computer);
                    }
                    
                    res = ExecuteProgrammedCheck(info, input);
                }
                else
                {                                                            
                    res = ExecutePSCheck(computer, info, input);                    
                }
                                              
                return res;
            }
            catch (System.Exception err)
            {
                LANDETROLog.LogError("ERROR:  unexpected error in Execute thread {0}, {1}", err.Message, err.InnerException != null ? err.InnerException.Message : "");
            }            

            return res;
        }
        /// <summary>
        /// Runs one check looked up by event ID and category outside the batch flow: it does not
        /// use the per-computer claim or the shared results table. The local results table shadows
        /// the field and is saved only when the check returned a non-null result.
        /// </summary>
        public void ExecuteCheck(int _eventID, int _eventCategory)
        {            
            Exception err = null;
            CheckInfo checkInfo = null;
            CheckResults res = null;            
            Hashtable results = null;            
            
            try
            {                
                checkInfo = mgr.GetCheckInfo(_eventID, _eventCategory);
                if (checkInfo != null)
                {
                    res = ExecuteCheck(checkInfo, computer);
                    // A null result, meaning nothing found or a failure, saves nothing.
                    if (res != null)
                    {
                        results = new Hashtable();
                        results[checkInfo.checkName] = res;

                        SaveChecksResultsToEvents(results);
                    }
                }                

            }
            catch (System.Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error executing check {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "");
            }            
        }
        /// <summary>
        /// Same one-off path as the event ID overload, with the check looked up by name; the result
        /// is saved under checkInfo.checkName.
        /// </summary>
        public void ExecuteCheck(string _checkName)
        {            
            Exception err = null;
            CheckInfo checkInfo = null;
            CheckResults res = null;            
            Hashtable results = null;            
            
            try
            {
                checkInfo = mgr.GetCheckInfo(_checkName);
                if (checkInfo != null)
                {
                    res = ExecuteCheck(checkInfo, computer);
                    if (res != null)
                    {
                        results = new Hashtable();
                        results[checkInfo.checkName] = res;

                        SaveChecksResultsToEvents(results);
                    }
                }                

            }
            catch (System.Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error executing check {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "");
            }            
        }

        /// <summary>
        /// Sends a progress notification for a job on this computer. StartTime is stamped on every
        /// call, so it holds the time of the latest progress update rather than the job's start.
        /// </summary>
        protected void SendStatusToMonitor(string jobID, int progress)
        {
            // Prepare notification to be sent to the monitor
            monitorop.MonitorData.JobInfo currentJobInfo = null;
            currentJobInfo = new monitorop.MonitorData.JobInfo();

            currentJobInfo.JobId = jobID;

            currentJobInfo.Progress = progress;
            currentJobInfo.Started = true;
            currentJobInfo.StartTime = DateTime.Now;

            currentJobInfo.TargetComputer = computer;
            currentJobInfo.TargetLog = "LANDETRO EventsManager";

            // Add this to be dispatched by the modules
            monitorop.MonitorDataManager.AddNotificationObject(currentJobInfo);

            // The placeholders are numbered out of order so the computer fills {0} and the
            // progress fills {1}, though the progress value appears first in the text.
            LANDETROLog.LogInfo("Updated check progress {1} for machine {0}", computer, progress);
        }

        /// <summary>
        /// Sends a formatted text message to the monitor. A messageID containing "IDS_" anywhere is
        /// treated as a resource key and looked up in the monitor module; any other value is used
        /// as the format string itself. For example, "Executed {0} checks on machine {1}" with 5
        /// and "PC1" gives "Executed 5 checks on machine PC1".
        /// </summary>
        protected void SendToMonitor(string messageID, string jobID, monitorop.MonitorData.MessageType importanceLevel, params object[] param)
        {                  
            monitorop.MonitorData.Message msgToSend = null;
            string message = null;
            
            message = "";

            // Prepare notification to be sent to the monitor
            msgToSend = new monitorop.MonitorData.Message();

            msgToSend.JobId = jobID;
            msgToSend.LogName = "LANDETRO EventsManager";

            msgToSend.Machine = computer;

            // Determine if this is an actual message, or an "IDS_" string
            if (messageID.Contains("IDS_") == true)
            {                
                // Get the string from the resources
                lock (this)
                {
                    // SetModule and GetString are two steps on the same shared ResStrings, so the
                    // lock keeps another thread from switching the module between them.
                    resStrings.SetModule("monitor");
                    message = resStrings.GetString(messageID);
                }                
            }
            else
            {                
                message = messageID;
            } 

            // If the format string and arguments do not match, String.Format throws; the message
            // is then dropped with a warning instead of being sent half-built.
            try
            {
                // Format the message                    
                msgToSend.MessageText = String.Format(message, param);

                LANDETROLog.LogInfo("notification message {0} - {1}", msgToSend.MessageText, message);
            }
            catch (Exception e)
            {
                LANDETROLog.LogWarning("Failed to compose notification message {0}", e.Message);
                return;
            }                    
            
            msgToSend.TimeStamp = DateTime.Now;
            msgToSend.Type      = importanceLevel;

            msgToSend.Source = monitorop.MonitorData.MessageSource.Engine;

            // Send the result to the monitor
            monitorop.MonitorDataManager.AddNotificationObject(msgToSend);
        }

        #endregion
        #region Private Members

        /// <summary>
        /// Worker loop run by the background thread and by the calling thread. It takes checks from
        /// the shared queue one at a time until the queue is empty, runs each and stores its result
        /// under the check name. It decrements threadsRunning exactly once on every exit path,
        /// including after an exception, which ProcessChecks depends on to stop waiting.
        /// </summary>
        protected void CheckThread(object _computer)
        {            
            CheckInfo active_check = null;
            string lcomputer = null;

            lcomputer = (string)_computer;

            // This early return happens before the counter is decremented.
            if (lcomputer == null)
            {
                LANDETROLog.LogError("ERROR: computer NULL in check thread. Checks will be aborted");                
                return;
            }

            try
            {                                
                active_check = null;
        
                // The count test and the Dequeue are in the same lock, so two workers cannot both
                // see one item left and both try to take it.
                do
                {                    
                    lock (checkQueue)
                    {
                        // If no checks to do, leave this thread
                        if (checkQueue.Count < 1)
                        {                            
                            break;
                        }
                        else
                        {       
                            // Get a check, guaranteed to get one, since we're in a lock
                            active_check = (CheckInfo)checkQueue.Dequeue();                            
                        }
                    }

                    // Execute the active check, if any
                    if (active_check != null && active_check.header != null)
                    {
                        // Runs outside the queue lock, so the other worker can take the next check
                        // while this one runs.
                        CheckResults checkResults = ExecuteCheck(active_check, lcomputer);
                        
                        // Add the check results
                        lock (results)
                        {
                            // Null results are stored too, so results.Count counts checks run, not
                            // problems found; checks sharing a name overwrite each other and give
                            // a lower count.
                            results[active_check.checkName] = checkResults;
                        }
                    }
                }
                while(active_check != null);
            }
            catch (System.Exception e)
            {
                LANDETROLog.LogError("ERROR: unexpected error in check thread. Error: {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "");
            }

            // Pairs with the Interlocked.Increment made for this worker in ProcessChecks.
            Interlocked.Decrement(ref threadsRunning);
        }

        #endregion


        #region State
        
        /// <summary>
        /// Static, so it is shared by every ChecksProcessor in the process; keys are computer
        /// names, values are null.
        /// </summary>
        protected static Hashtable computersCurrentlyUnderCheck = Hashtable.Synchronized(new Hashtable());

        protected ConfigurationObject configurator;        
        protected EvtMgrs.ChecksCacheMgr mgr;
        protected bool stopProcessing;                
        /// <summary>
        /// Synchronized wrapper; CheckThread still locks it so the count test and Dequeue happen as
        /// one step.
        /// </summary>
        protected Queue checkQueue;
        protected string computer;
        protected string computerIP;

        protected selmcrmi.ResStrings resStrings;

        /// <summary>
        /// Maps check name to the CheckResults of the current batch; written by every worker and
        /// read after all have finished.
        /// </summary>
        protected Hashtable results;
        
        /// <summary>
        /// Number of threads launched to process checks --> Used to syncronize when to save the check results.
        /// </summary>
        protected int threadsRunning;
        #endregion
    }
}

public partial class GetInactiveUsers : ICheckInterface
{
    #region Construct/Destruct
    public GetInactiveUsers()
    {
    }
    #endregion
}
public partial class GetInactiveComputers : ICheckInterface
{
    #region Construct/Destruct
    public GetInactiveComputers()
    {
    }
    #endregion
}
public partial class AuditPolicyNotEnabled : ICheckInterface
{
    #region Construct/Destruct
    public AuditPolicyNotEnabled()
    {
    }
    #endregion
}

public class MSFirewallNotEnabled : ICheckInterface
{
    #region Construct/Destruct
    public MSFirewallNotEnabled()
    {
    }
    #endregion


    #region ICheckInterface Implementation
    /// <summary>
    /// Reports a problem when the firewall is not enabled in both the domain and the standard
    /// profile registry keys of the remote machine. inputParameters[0] is the machine name. Returns
    /// null when both are enabled, when the connection fails, or when an exception is caught.
    /// </summary>
    public virtual CheckResults ProcessCheck(CheckInfo check, List<string> inputParameters)
    {
        Microsoft.Win32.RegistryKey domainRegKey = null;
        Microsoft.Win32.RegistryKey remoteKey = null;

        Microsoft.Win32.RegistryKey standardRegKey = null;
        object fwEnabled = null;
        CheckResults checkRes = null;
        Exception err = null;
        EvtMgrs.ConnectionsMgr connMgr = null;
        bool connected = false;

        remoteKey = null;
        domainRegKey = null;
        fwEnabled = null;
        checkRes = null;

        try
        {
            connMgr = EvtManagers.GetConnectionsMgr();

            // Opens a connection through the connections manager before reading the remote
            // registry; the connected flag controls the release at the end.
            connected = connMgr.OpenConnection(inputParameters[0], "", null) == ConnectionsMgr.ErrorCodes.eccSuccess;
            if(!connected)
            {
                LANDETROLog.LogError("ERROR connecting to {0}. Aborting MS firewall enabled check", inputParameters[0]);
                return null;
            }

            remoteKey = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, inputParameters[0]);

            // The value of 1 indicates the firewall is enabled for the domain profile.
            // 0 - firewall disabled.
            int standardFWEnabled = 0;
            int domainFWEnabled = 0;

            // If a key or value cannot be read, its flag stays 0, which counts as disabled. When
            // the domain key cannot be opened, the standard key is never read, so both stay 0 and
            // a problem is reported.
            if (remoteKey != null)
            {
                domainRegKey = remoteKey.OpenSubKey("SYSTEM\\CurrentControlSet\\services\\SharedAccess\\Parameters\\FirewallPolicy\\DomainProfile");
                fwEnabled = null;
                if (domainRegKey != null)
                {
                    fwEnabled = domainRegKey.GetValue("EnableFirewall");
                    // The cast expects a DWORD value; a value of another type throws, is caught
                    // below and leaves the method returning null.
                    if (fwEnabled != null)
                        domainFWEnabled = (int)fwEnabled;
                    else
                        domainFWEnabled = 0;

                    domainRegKey.Close();

                    standardRegKey = remoteKey.OpenSubKey("SYSTEM\\CurrentControlSet\\services\\SharedAccess\\Parameters\\FirewallPolicy\\StandardProfile");
                    if (standardRegKey != null)
                    {
                        fwEnabled = standardRegKey.GetValue("EnableFirewall");
                        if (fwEnabled != null) 
                            standardFWEnabled = (int)fwEnabled;
                        else
                            standardFWEnabled = 0;
                    }
                    else
                    {
                        LANDETROLog.LogWarning("Could not open FW Standard reg on machine {0}, error {1}", inputParameters[0], new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).Message);
                    }
                }
                else
                {
                    LANDETROLog.LogWarning("Could not open FW Domain reg on machine {0}, error {1}", inputParameters[0], new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).Message);
                }
            }
            else
            {
                LANDETROLog.LogWarning("Could not open remote reg on machine {0}, error {1}", inputParameters[0], new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error()).Message);
            }


            // Both profiles must be non-zero to pass. For example, domain 1 with standard 0 gives
            // a result with checkResult 0.
            if (standardFWEnabled != 0 && domainFWEnabled != 0)
            {
                LANDETROLog.LogInfo("MS Firewall enabled on machine {0}", inputParameters[0]);
            }
            else
            {
                LANDETROLog.LogInfo("MS Firewall NOT enabled on machine {0}; standard {1}, domain {2}", inputParameters[0], standardFWEnabled, domainFWEnabled);

                checkRes = new CheckResults(check);
                checkRes.checkResult = 0;
            }
        }
        catch (System.Exception e)
        {
            err = e;
            LANDETROLog.LogError("ERROR: error checking if MS Firewall is on {0}, {1}", err.Message, err.InnerException != null ? err.InnerException.Message : "");
        }


        // Keys and the connection are released after the try, so they are also closed when an
        // exception was caught.
        if (domainRegKey != null)
        {
            domainRegKey.Close();
        }
        if (standardRegKey != null)
        {
            standardRegKey.Close();
        }
        if (remoteKey != null)
        {
            remoteKey.Close();
        }

        if (connected)
        {
            connMgr.ReleaseConnection(inputParameters[0], "", false, false);
        }

        return checkRes;
    }
    #endregion
}

public class MachineNotAlive : ICheckInterface
{
    #region ICheckInterface Implementation

    /// <summary>
    /// Pings inputParameters[0] once and returns a result with checkResult 0 when no successful
    /// reply comes back, whether from a timeout, another failure status or an exception from Send.
    /// A successful reply returns null.
    /// </summary>
    public virtual CheckResults ProcessCheck(CheckInfo check, List<string> inputParameters)
    {
        Exception err = null;
        CheckResults checkRes = null;
        System.Net.NetworkInformation.Ping pingSender = null;
        System.Net.NetworkInformation.PingReply reply = null;
        Exception pingExc = null;
        checkRes = null;        

        pingSender = null;
        reply = null;
        pingExc = null;


        EvtMgrs.ConnectionsMgr connMgr = null;
        bool connected = false;

        try
        {                
            LANDETROLog.LogInfo("Pinging machine to see if it is alive {0}..", inputParameters[0]);

            pingSender = new System.Net.NetworkInformation.Ping();

            bool reached = false;
            try
            {
                // An exception from Send is caught here and only leaves reached false, so an
                // unknown host is reported the same way as a silent one.
                reply = pingSender.Send(inputParameters[0]);
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    reached = true;
                }
            }
            catch(Exception pingEx)
            {
                pingExc = pingEx;
                LANDETROLog.LogWarning("Could not ping machine, error: {0}", pingExc.Message);
            }

            if (!reached)
            {
                checkRes = new CheckResults(check);
                checkRes.checkResult = 0;
            }

            // keep the ping running while we need it
            GC.KeepAlive(pingSender);
        }
        catch (System.Exception e)
        {
            err = e;
            LANDETROLog.LogError("ERROR: error pinging machine is on {0}, {1}", err.Message, err.InnerException != null ? err.InnerException.Message : "");
        }

        return checkRes;
    }
    #endregion
}

/// <summary>
/// Issues a ping... If there is no reply or the round trip takes more than 500 ms, it triggers an event.
/// </summary>
public class MachineSlow : ICheckInterface
{
    #region ICheckInterface Implementation

    /// <summary>
    /// Like the liveness ping, but also reports a reply that took more than 500 ms, and adds the
    /// round-trip time or "NO reply" to resultDetails.
    /// </summary>
    public virtual CheckResults ProcessCheck(CheckInfo check, List<string> inputParameters)
    {
        CheckResults checkRes = null;
        Exception err = null;
        long timeRoundTrip = 0;

        System.Net.NetworkInformation.Ping pingSender = null;
        System.Net.NetworkInformation.PingReply reply = null;
        Exception pingExc = null;
        pingSender = null;
        reply = null;
        pingExc = null;


        EvtMgrs.ConnectionsMgr connMgr = null;
        bool connected = false;

        try
        {
            LANDETROLog.LogInfo("Pinging machine to check slowness {0}..", inputParameters[0]);

            pingSender = new System.Net.NetworkInformation.Ping();

            bool reached = false;
            try
            {
                reply = pingSender.Send(inputParameters[0]);
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    timeRoundTrip = reply.RoundtripTime;
                    reached = true;
                }
            }
            catch(Exception pingEx)
            {
                pingExc = pingEx;
                LANDETROLog.LogWarning("Could not ping machine, error: {0}", pingExc.Message);
            }

            // For example, a reply in 620 ms gives a result with "620 milliseconds"; a reply in
            // 120 ms returns null. timeRoundTrip stays 0 when there is no reply, so the !reached
            // test is what reports that case.
            if (!reached || timeRoundTrip > 500)
            {
                checkRes = new CheckResults(check);
                checkRes.checkResult = 0;

                if (reached == true)
                    checkRes.resultDetails.Add(String.Format("{0} milliseconds", timeRoundTrip));
                else
                    checkRes.resultDetails.Add(String.Format("NO reply", timeRoundTrip));
            }

            // keep the ping running while we need it
            GC.KeepAlive(pingSender);
        }
        catch (System.Exception e)
        {
            err = e;
            LANDETROLog.LogError("ERROR: error pinging machine is on {0}, {1}", err.Message, err.InnerException != null ? err.InnerException.Message : "");
        }

        return checkRes;
    }

    #endregion
}

public class LocalFirewallInstalled : ICheckInterface
{
    #region ICheckInterface Implementation
    /// <summary>
    /// Reports a problem only when no firewall product is found on the remote machine. It first
    /// searches the Uninstall registry entries for names containing known firewall keywords, then,
    /// if none matches, checks whether the SharedAccess service key exists. Returns null when a
    /// firewall is found or when the check cannot run.
    /// </summary>
    public virtual CheckResults ProcessCheck(CheckInfo check, List<string> inputParameters)
    {            

        List<string> fwApplications;
        Microsoft.Win32.RegistryKey remoteKey = null;
        Microsoft.Win32.RegistryKey uninstallKey = null;
        Microsoft.Win32.RegistryKey appKey = null;
        string curAppName = null;
        Exception serviceException = null;

        CheckResults checkRes = null;
        bool fwFound = false;
        Exception err = null;

        EvtMgrs.ConnectionsMgr connMgr = null;
        bool connected = false;

        string[] appKeyNames;

        remoteKey = null;
        uninstallKey = null;
        appKey = null;
        fwApplications = null;
        appKeyNames = null;
        curAppName = null;
        serviceException = null;
        err = null;

        checkRes = null;
        fwFound = false;
        connMgr = null;
        connected = false;

        try
        {
            // Check to see if other Firewall application is installed on the machine
            // * Check all the subkeys on the "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall"
            // subkey and if the subkey name contains a FW application keyname then a FW application exist.

            connMgr = EvtManagers.GetConnectionsMgr();

            // inputParameters[0] is the target machine name, used for the connection, the remote
            // registry and the logs.
            connected = connMgr.OpenConnection(inputParameters[0], "", null) == ConnectionsMgr.ErrorCodes.eccSuccess;
            if(!connected)
            {
                LANDETROLog.LogError("ERROR connecting to {0}. Aborting local firewalls check", inputParameters[0]);
                return null;
            }

            remoteKey = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, inputParameters[0]);

            uninstallKey = remoteKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
            appKey = null;

            // Get the FW keywords
            fwApplications = new List<string>();

            // Keywords are upper case because each application name is upper-cased before
            // matching. "ISA " keeps its trailing space, so it matches only where ISA is followed
            // by a space.
            fwApplications.Add("ISA ");
            fwApplications.Add("THREAT MANAGEMENT GATEWAY");
            fwApplications.Add("INTERNET SECURITY");
            fwApplications.Add("ONLINE ARMOR");
            fwApplications.Add("FIREWALL");

            // Without the Uninstall key the check cannot decide, so it releases the connection and
            // returns null instead of reporting a problem.
            if (uninstallKey == null)
            {
                LANDETROLog.LogError("ERROR: error getting the sub application keys");

                if (connected)
                {
                    connMgr.ReleaseConnection(inputParameters[0], "", false, false);
                }

                return null;
            }

            // Each subkey stands for one installed application; the search stops at the first
            // match.
            appKeyNames = uninstallKey.GetSubKeyNames();

            for (int fwIdx = 0 ; fwIdx < appKeyNames.Length; fwIdx++)
            {
                appKey = uninstallKey.OpenSubKey(appKeyNames[fwIdx], false);

                if(appKey != null)
                {
                    curAppName = null;

                    // Get the display name
                    try
                    {
                        // A DisplayName that is not a string makes the cast throw; the empty catch
                        // then leaves curAppName null and the key name is used instead.
                        if ( appKey.GetValue("DisplayName") != null)
                        {
                            curAppName = (string)appKey.GetValue("DisplayName");
                        }
                    }
                    catch(Exception)
                    {}

                    if (curAppName == null)
                    {
                        // Try with the key name. That doesn't have to be the application name
                        curAppName = appKeyNames[fwIdx];
                    }

                    for (int fwIdx2 = 0; fwIdx2 < fwApplications.Count; fwIdx2++)
                    {
                        // Match is by substring in the invariant upper case, so a DisplayName of
                        // "Example Firewall Suite" becomes "EXAMPLE FIREWALL SUITE" and matches
                        // "FIREWALL".
                        if (curAppName.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains(fwApplications[fwIdx2]))
                        {
                            LANDETROLog.LogInfo("Found fw application {0}", curAppName);
                            
                            fwFound = true;                            
                            break;
                        }
                    }

                    appKey.Close();

                    // Leaves the outer loop at the first matching application.
                    if (fwFound)
                        break;
                }
            }

            // If we haven't found a FW installed, check also for the services - this machine may be using 
            // a service account that can't read the HKLM key, but it has a company config FW service installed 
            // that is not part of the list of known FW: http://support.microsoft.com/?scid=kb%3Ben-us%3B839701&x=10&y=16
            if (!fwFound)
            {
                // uninstallKey is reused for the service key, so it is closed and cleared first;
                // the close after the try then handles whichever key it holds.
                uninstallKey.Close();
                uninstallKey = null;
                try
                {
                    uninstallKey = remoteKey.OpenSubKey("SYSTEM\\CurrentControlSet\\services\\SharedAccess");
                }
                catch(Exception svcException)
                {
                    serviceException = svcException;

                    LANDETROLog.LogWarning("WARNING: cannot look for MS FW on machine: {2}; error: {0}, {1}", serviceException.Message, serviceException.InnerException != null ? serviceException.InnerException.Message : "", inputParameters[0]);
                }

                // The SharedAccess key merely existing counts as a firewall found; no value inside
                // it is read.
                if (uninstallKey != null)
                {
                    fwFound = true;

                    LANDETROLog.LogInfo("MS FW service found on machine {0}", inputParameters[0]);
                }
            }                                                
            
            // Reaching here with nothing found produces the problem result; every other outcome
            // leaves checkRes null.
            if (!fwFound)
            {
                checkRes = new CheckResults(check);
                checkRes.checkResult = 0;
            }
        }
        catch (System.Exception e)
        {
            err = e;
            LANDETROLog.LogError("ERROR: unexpected error in checking on firewall applications onf machine: {2}; error: {0}, {1}", err.Message, err.InnerException != null ? err.InnerException.Message : "", inputParameters[0]);
        }

        if(appKey != null)
        {
            appKey.Close();
        }

        if (uninstallKey != null)
        {
            uninstallKey.Close();
        }

        // Runs after the try, so the connection is released even after a caught exception.
        if (connected)
        {
            connMgr.ReleaseConnection(inputParameters[0], "", false, false);
        }

        return checkRes;
    }
    #endregion
}
