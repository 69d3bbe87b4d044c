/*
 * Runs a plugin that periodically audits the Oracle servers listed in the SQL audit settings. Each
 * server has a ScheduledOrder in scheduledOrders, keyed by server name. CheckSettingsFromCRMI
 * rebuilds these orders from the settings, either when the main loop sees a new modification time
 * or when a "ReadSettingsAndScan" message arrives. MainThreadProc polls every two seconds, drops
 * orders marked for deletion and starts one ThreadProc per due server, up to THREADS_NO at a time.
 * serversUnderScan is shared by the loop and the scan threads and holds one entry for each running
 * scan.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Configuration;
using System.Collections;
using AlveLix;
using ODBCModuleWrapper;
using selmcrmi.SQLServerAudit;
using selmcrmi;
using LogicProcessorWrapper;


/// <summary>
/// Schedule state for one server: the order to run, when it was last scanned and maintained, and
/// its intervals.
/// </summary>
public class ScheduledOrder
{
    public OracleOrder  order  ;
    public selmcrmi.NormalOpTimeEncoder  notEncoder  ;

    /// <summary>
    /// The default lies far in the past, so the main loop finds a new order due on its first pass.
    /// </summary>
    public DateTime     lastExecutionTime = new DateTime(1980, 01, 01); //last time we scanned this Server
    public DateTime     lastMaintenanceTime = new DateTime(1980, 01, 01); //last time we ran maintenance for this Server

    /// <summary>
    /// The constructor and CheckSettingsFromCRMI overwrite this default.
    /// </summary>
    public int          scanIntervalInMinutes       = 65535;// how offen we should run the audit for this server; will be read from SELM     
    public int          maintenanceIntervalInDays   = -1; //how offen we should run the maintenance sp; will be read from SELM 
    public int          maintenanceCheckInMinutes   = 720; // check if there is maintenance to do: once every 12 hours.

    public ScheduledOrder(OracleOrder _order, int _scanIntervalInMinutes, selmcrmi.NormalOpTimeEncoder _notEncoder)
    {
        order = _order;
        scanIntervalInMinutes = _scanIntervalInMinutes;
        notEncoder = _notEncoder;
    }

    /// <summary>
    /// Set for every existing order at the start of a settings refresh; it is cleared only for
    /// servers that are still configured.
    /// </summary>
    public bool markedForDeletion;

    /// <summary>
    /// With _keepNewerDates, each timestamp is replaced only by a later one. For example, if this
    /// order last ran at 10:00 and the other at 09:00, 10:00 is kept. Every other field is copied
    /// as is, including markedForDeletion, which is how a refresh clears the mark on surviving
    /// orders.
    /// </summary>
    public void CopyFrom(ScheduledOrder _otherOrder, bool _keepNewerDates)
    {
         if (!_keepNewerDates || (_keepNewerDates && (_otherOrder.lastExecutionTime > this.lastExecutionTime)))
            this.lastExecutionTime = _otherOrder.lastExecutionTime;

        if (!_keepNewerDates || (_keepNewerDates && (_otherOrder.lastMaintenanceTime > this.lastMaintenanceTime)))
            this.lastMaintenanceTime = _otherOrder.lastMaintenanceTime;
        this.scanIntervalInMinutes = _otherOrder.scanIntervalInMinutes;
        this.maintenanceIntervalInDays = _otherOrder.maintenanceIntervalInDays;
        this.maintenanceCheckInMinutes = _otherOrder.maintenanceCheckInMinutes;
        this.order = _otherOrder.order;
        this.notEncoder = _otherOrder.notEncoder;
        this.markedForDeletion = _otherOrder.markedForDeletion;
   }
}

public class OracleCollector : IPluginInterface
{
    /// <summary>
    /// Maps a server name to null once a scan is booked, and to its OracleAuditEngine once the scan
    /// thread starts. Its count is compared with THREADS_NO.
    /// </summary>
    protected Hashtable serversUnderScan   = Hashtable.Synchronized( new Hashtable() );
    protected Hashtable scheduledOrders     = Hashtable.Synchronized( new Hashtable() );
    
    public string sqlServerLogName          = "Oracle Server";
    public DateTime lastConfigChange = DateTime.Now;
    private const string implementorName     = "OracleCollector";
    /// <summary>
    /// Maximum number of scans running at once; the main loop stops starting scans for the current
    /// pass when this count is reached.
    /// </summary>
    private const int    THREADS_NO = 10;
    
    private ConfigurationObject configurator;
    public selmcrmi.ResStrings resStrings  ;

    public bool stopListening               = false;

    public DBAccessWr connection            = null;

    public GlobalConfig configuration       = null;
    public IPluginInterface sp              = null;
    
    
    protected bool isStopped = false;
    
    protected LogicProcessorWr logicModule  = null;
    
    public string  ImplementorName
    {
        get { return implementorName; }
    }
    
    /// <summary>
    /// Returns 0 on success and 1 if any step throws. In that case the error is logged and the scan
    /// thread may not have been started.
    /// </summary>
    public UInt64 Initialize(object initializeObject) 
    {
        try
        {

            configurator = (ConfigurationObject)initializeObject;

           configurator.DataProtocols.Add("ReadSettingsAndScan");
           configurator.DataProtocols.Add("StopScan");

           // Differs from any other stored modification time, so in that case the main loop's
           // first pass loads the settings.
           this.lastConfigChange = new DateTime(1, 1, 1);


           this.sp = configurator.ServiceProvider;


           this.logicModule = new LogicProcessorWr();
           logicModule.InitLogicProcessor();

           this.connection = new DBAccessWr();

            //start the thread servicing the polling
           Thread scanThread = new Thread(MainThreadProc);
           // The polling thread runs until UnInitialize sets isStopped.
           scanThread.Start();  

            return 0;
        }
        catch (Exception exc)
        {
            LANDETROLog.LogError("Unepxected error initializing Oracle collector: {0}, {1}",exc.Message,
                              exc.InnerException != null ? exc.InnerException.Message : "");
        }

        return 1;
    }
    
    /// <summary>
    /// Builds a fresh set of orders from the settings and merges it into scheduledOrders. The
    /// existing ScheduledOrder objects are kept and updated in place, so a running scan that holds
    /// one sees the new values.
    /// </summary>
    protected void CheckSettingsFromCRMI()
    {
        // Recorded before loading, so if loading throws, the main loop will not try again until
        // the modification time changes again.
        this.lastConfigChange = SQLServerAuditSettingsMgr.GetLastModTime();

        try
        {
         
           SQLServerAuditSettingsMgr sqlMgr = new SQLServerAuditSettingsMgr();

           SQLServerAuditSettings sqlSettings = SQLServerAuditSettingsMgr.LoadSettings();

           Hashtable newServerList = new Hashtable();
           Hashtable newServerListSynced =  Hashtable.Synchronized(newServerList);

           //new list of servers
           foreach (SQLGroupInfo groupInfo in sqlSettings.Groups)
           {
               //if it's oracle and enabled (and has servers...)
               if (((int)groupInfo.SqlServerType == ((int)selmcrmi.selmcrmiConstants.DBMS.Oracle)) && (groupInfo.Enabled))
               {
                   // Only enabled servers in enabled Oracle groups get an order. Servers in any
                   // other group are left out of the new list and are then dropped as removed.
                   foreach ( SQLServerInfo serverInfo in groupInfo.Servers)
                   {
                       //a new order...
                       if ((groupInfo.Enabled) && (serverInfo.Enabled))
                       {
                           OracleOrder order       = new OracleOrder();
                           order.esmInstanceID     = NSESMSettings.NSAdvancedSettings.NSImportExport.O_ImportExport.EsmInstanceId;
                           // The interval of 5 is replaced a few lines below by the group's scan
                           // interval.
                           ScheduledOrder schOrder  = new ScheduledOrder(order, 5, new selmcrmi.NormalOpTimeEncoder(groupInfo.NormalOperationTime));
                           
                           order.oracleServer      = serverInfo.Name;
                           // Credentials come from the server unless it inherits them, in which
                           // case the group's are used. Archiving settings below follow the same
                           // rule through InheritProcessing.
                           if (!serverInfo.InheritCredentials)
                           {
                               order.password             = serverInfo.Password;
                               order.userName             = serverInfo.UserName;
                               order.useSQLAuthentication = serverInfo.SQLServerAuth;

                           }
                           else
                           {
                               order.password             = groupInfo.Password;
                               order.userName             = groupInfo.Username;
                               order.useSQLAuthentication = groupInfo.SqlServerAuth;
                           }

                           order.useSID     = serverInfo.IsSID;
                           order.port       = serverInfo.Port;
                           order.sidOrServiceName = serverInfo.OracleSIDorServiceName;

                           //proccesing...
                           if (!serverInfo.InheritProcessing)
                           {
                               order.archiveToFiles     = serverInfo.AutoArchive;
                               order.archiveOnly        = serverInfo.ArchiveAll;
                           }
                           else
                           {
                               order.archiveToFiles     = groupInfo.AutoArchive;
                               order.archiveOnly =  groupInfo.ArchiveAll;
                           
                           }
                           //scan interval
                           schOrder.scanIntervalInMinutes = groupInfo.ScanIntervalInMinutes;

                           //maintenance interval
                           schOrder.maintenanceIntervalInDays   =  groupInfo.DeleteEventsOlderThanDays;


                           //----------OK, we have the new order, now if we have an older one, use the newest of the 2 for execution times

                           // None of the groups should be really big => no contention on the lock
                           // the following 2 lines should be atomical... they aren't, but we shouldn't have problems. In the worst case scenario if we get
                           // an inexistent object, just move to the next server....
                           if (scheduledOrders.ContainsKey(serverInfo.Name))
                           {
                               lock (scheduledOrders)
                               {
                                   // Carries the known run times into the new order, so a settings
                                   // change does not make a server look never scanned.
                                   schOrder.lastExecutionTime     = ((ScheduledOrder)scheduledOrders[serverInfo.Name]).lastExecutionTime;
                                   schOrder.lastMaintenanceTime   = ((ScheduledOrder)scheduledOrders[serverInfo.Name]).lastMaintenanceTime;
                               }

                           }

                           // Hashtable.Add throws on a name already added. A server name that
                           // appears twice ends the whole refresh in the outer catch, before
                           // scheduledOrders is changed.
                           newServerListSynced.Add(serverInfo.Name, schOrder);


                        }
                   }
               }
           }


            // removed ones, mark for removal
            lock (scheduledOrders)
            {

                //mark all orders
                foreach (ScheduledOrder service in scheduledOrders.Values)
                {
                    // Marks every current order for deletion; copying in a new order below resets
                    // the flag to false for servers still present.
                    service.markedForDeletion = true;
                }


                foreach (String newServerName in newServerListSynced.Keys)
                {
                    if (scheduledOrders.ContainsKey(newServerName))
                    {
                        // Locks the order itself while it is overwritten field by field.
                        lock(scheduledOrders[newServerName])
                        {
                            ((ScheduledOrder)scheduledOrders[newServerName]).CopyFrom(((ScheduledOrder)newServerListSynced[newServerName]), true);
                        }
                    }
                    else
                    {
                        scheduledOrders.Add(newServerName, newServerListSynced[newServerName]);
                    }
                }
            }

             //clear temp collection
            newServerList.Clear();

            // The count logged includes orders still marked for deletion; the main loop removes
            // them on a later pass.
            LANDETROLog.LogInfo("{0} orders updated from crmi", scheduledOrders.Count);
            


        }
        catch (Exception exc)
        {
            LANDETROLog.LogException(exc);
        }
    }

    /// <summary>
    /// Each pass runs in this order: reload settings if their modification time changed; under the
    /// scheduledOrders lock, start due scans and collect marked orders; remove those orders; sleep
    /// two seconds.
    /// </summary>
    protected void MainThreadProc()
    {
      
        try
        {
            while (!isStopped)
            {

                if (lastConfigChange != SQLServerAuditSettingsMgr.GetLastModTime())
                {
                    LANDETROLog.LogInfo("Configuration changed, refreshing values..");
                    CheckSettingsFromCRMI();
                }


                // check if we have work to do ( need scanning, need cleanup)
                TimeSpan diffTime           = new TimeSpan();
                lock (scheduledOrders)
                {
                    // Removal is deferred to this list because a Hashtable cannot be changed while
                    // it is being enumerated.
                    List<string> markedForRemoval = new List<string>();

                    foreach (ScheduledOrder servOrder in scheduledOrders.Values)
                    {
                        // Leaving the loop here means the remaining orders, including marked ones,
                        // are only looked at in a later pass.
                        if (serversUnderScan.Count >= THREADS_NO)
                        {
                            LANDETROLog.LogInfo("We already have {0} servers under scan. Maximum limit is {1}. Waiting for at least 1 scan to finish", serversUnderScan.Count, THREADS_NO);
                            break;
                        }

                        if (servOrder.markedForDeletion)
                        {
                            markedForRemoval.Add(servOrder.order.oracleServer);
                            continue;
                        }
                      
                        
                        //scanning
                        diffTime                = DateTime.Now - servOrder.lastExecutionTime;
                        // The test is strictly greater. With a 5-minute interval and a last run at
                        // 10:00, a scan starts on the first pass after 10:05.
                        if ( (diffTime.TotalMinutes > servOrder.scanIntervalInMinutes) )
                        {
                            //if we're not already scanning it

                            lock (serversUnderScan)
                            {
                                // A scan still running from an earlier start is not started again,
                                // even if its interval has passed again.
                                if (serversUnderScan.ContainsKey(servOrder.order.oracleServer))
                                {
                                    LANDETROLog.LogInfo("Server {0} is already under scan", servOrder.order.oracleServer);
                                    continue;
                                }
                                // Registered before its thread starts, so the scans started in
                                // this pass count against THREADS_NO at once.
                                serversUnderScan.Add(servOrder.order.oracleServer, null);

                            }

                                // The time is set when the scan starts, not when it ends, so
                                // intervals are measured from start to start.
                                servOrder.lastExecutionTime = System.DateTime.Now;

                                Thread serviceThread        = new Thread(ThreadProc);
                                serviceThread.Start(servOrder);
                        }
                        
                    }


                    // remove marked orders
                    foreach (string removeOrderKey in markedForRemoval)
                    {
                        try
                        {
                                scheduledOrders.Remove(removeOrderKey);
                                LANDETROLog.LogInfo("Deleted order for server {0}", removeOrderKey);
                        }
                        catch (Exception exc)
                        {

                            LANDETROLog.LogError("Unexpexted error deleting order for server {0}, error: {1}, {2}", removeOrderKey, exc.Message,
                                           exc.InnerException != null ? exc.InnerException.Message : "");
                        }

                    }
                }
                    // Also limits how soon a stop takes effect: the loop checks isStopped about
                    // every two seconds.
                    Thread.Sleep(2000);
            }

            LANDETROLog.LogInfo("Main thread stopped");
        }
        catch (Exception exc)
        {
            LANDETROLog.LogError("Unepxected error in thread function: {0}, {1}",exc.Message,
                              exc.InnerException != null ? exc.InnerException.Message : "");
        }

    }
    /// <summary>
    /// Runs one audit scan on its own thread. The entry in serversUnderScan, keyed by server name
    /// and added by the main loop, is what it counts against THREADS_NO and checks to skip servers
    /// that are already being scanned; here it gets the scan's engine and is removed at the end.
    /// </summary>
    protected void ThreadProc(object param)
    {

       // Kept outside the try so the cleanup after the catch can remove this server's entry.
       string       currentServerName =  "";
       try
       {
           if (param == null)
           {
               LANDETROLog.LogError("ERROR: null oracle order. Audit aborted");
               return;
           }

           ScheduledOrder      servOrder   = (ScheduledOrder)param;
           currentServerName               = servOrder.order.oracleServer;



           LANDETROLog.LogInfo("Starting new scan for server {0}", currentServerName);



           TimeSpan diffTimeM          = System.DateTime.Now - servOrder.lastMaintenanceTime;

           OracleAuditEngine auditEngine = new OracleAuditEngine(servOrder, connection, this);

           lock ( serversUnderScan )
           {
               // Replaces the null placeholder with the running engine.
               serversUnderScan[currentServerName] = auditEngine;
           }
           // The audit runs to the end on this thread before the engine is uninitialized.
           auditEngine.AuditServer();
           auditEngine.UninitEngine();

       }
       catch (Exception exc)
       {
           LANDETROLog.LogError("Unepxected error in thread function: {0}, {1}",exc.Message,
                             exc.InnerException != null ? exc.InnerException.Message : "");
       }

       // Runs after both success and a caught error, which frees a slot under THREADS_NO and lets
       // the server be scheduled again.
       lock (serversUnderScan)
       {
           serversUnderScan.Remove(currentServerName);
       }

       LANDETROLog.LogInfo("Completed scanning for server {0}", currentServerName);
    }



    /// <summary>
    /// Stops the polling loop at its next check, disconnects the shared connection if connected and
    /// shuts down the logic processor. It always returns 0, and errors are only logged. Scan
    /// threads already started are not waited for.
    /// </summary>
    public UInt64 UnInitialize(object uninitializeObject)
    {
        isStopped = true;
        try
        {
            if (connection != null && connection.IsConnected())
            {
                connection.Disconnect();
            }

            logicModule.ShutDownLogicProcessor();
        }
        catch (Exception exc)
        {
            LANDETROLog.LogError("Unexpected error Uninitializing the plugin {0}", exc.Message);
        }
        return 0;
    }
    
    /// <summary>
    /// Handles the two protocols registered in Initialize and ignores any other. It always returns
    /// null, whatever expectResults is.
    /// </summary>
    public object ProcessData(string dataProtocol, object inputObject, bool expectResults, string senderName, bool sync)
    {
        if (dataProtocol == "ReadSettingsAndScan")
        {
            LANDETROLog.LogInfo("New settings available; re-reading information...");
            // Runs on the caller's thread, so it can run alongside a refresh started by the main
            // loop; both merge into scheduledOrders under its lock.
            CheckSettingsFromCRMI();
        }
        else if (dataProtocol == "StopScan")
        {
            LANDETROLog.LogInfo("Stop scan detected...");
             this.stopListening = true;
        }

        return null;
    }


}

/// <summary>
/// Serializable record for one server of the last timestamp and the last session and operation IDs.
/// </summary>
[Serializable]
public class OracleServerSetting
{
	public string serverName;
	public DateTime lastTimeStamp;
	public Int64   lastSessionID;
	public Int64   lastOperationID;
	public OracleServerSetting()
	{
		// A new instance starts at 1980-01-01 with both IDs zero.
		lastTimeStamp = new DateTime( 1980, 1, 1, 0, 0, 0 );
        lastSessionID = 0;
        lastOperationID = 0;
	}
}
