/*
 * Runs as a Windows service. At start it validates a license key, checks configured machine counts
 * against the licensed limits and verifies the main database. It then starts a polling worker
 * thread, a scan order manager, a health-check thread and a synchronizer. The polling thread
 * reacts to the manager's reset event and runs periodic digest checks; the health thread watches
 * the manager's monitor event, the working set and the database, and launches a helper executable
 * to restart the service on failure. Both threads loop until OnStop sets closeDetected, after
 * which OnStop tears down the manager's listeners, the service provider, remoting, the
 * synchronizer, native licensing and the databases in turn.
 */
namespace SelmProcessor 
{
	using System;
	using System.Diagnostics;
	using System.Security.Principal;
	using System.Security.AccessControl;
	using System.Runtime.InteropServices;
	using System.Collections;
	using System.Text;
	using System.ComponentModel;
	using System.Threading;
	using System.Windows.Forms;
	using System.ServiceProcess;
	using ODBCModuleWrapper;
	using monitorop;
	using EvtMgrs;
	using DLib;
	using digester;
	using monitorop.MonitorData;
	using Message = monitorop.MonitorData.Message;
	using selmcrmi;
	using Synchronizer;
	using logger;
	using NSESMSettings;
	
	/// <summary>
	/// Summary description for EventsManager (NWPalManEngine).
	/// </summary>
	public class SelmProc : System.ServiceProcess.ServiceBase
	{
		#region members

		/// <summary>
		/// Alert levels passed to AlertOnLicense and stored as LastLicenseState; the switch there
		/// matches the invalid-key level by the literal 5, so ALERT_INVALID_KEY has to stay 5.
		/// </summary>
		public const int ALERT_KEY_EXPIRED = 1; 
		public const int ALERT_KEY_TRIAL_EXPIRED = 2; 
		public const int ALERT_KEY_NOT_EXPIRED = 3; 
		public const int ALERT_KEY_TRIAL_NOT_EXPIRED = 4; 
		public const int ALERT_INVALID_KEY = 5; 
		/// <summary>
		/// Minimum gap in minutes between main-database checks in CheckForUnusualErrors; since each
		/// pass of that loop sleeps at least 2 seconds, a check happens at most once every 60
		/// passes.
		/// </summary>
		public const int DB_CHECK_TIME_INTERVAL_IN_MINS = 2;

		private System.ComponentModel.Container components;
		private ServiceProvider serviceProvider = null;
		private Branding branding = null;
		protected ResStrings resString = null;
		/// <summary>
		/// Assigned to ServiceBase.ServiceName in the constructor, so it must match the name the
		/// service is installed under.
		/// </summary>
		private string serviceName = "EventsManager Processor Service"; 
		/// <summary>
		/// Created in OnStart only after the license and database checks pass; both worker loops
		/// test it for null on each pass because the polling thread starts before it is assigned.
		/// </summary>
		protected ScanOrderManager manager = null;
		/// <summary>
		/// Holds only the most recently started thread: OnStart assigns the polling thread and then
		/// overwrites it with the health-check thread.
		/// </summary>
		protected Thread workerThread = null;
		protected ThreadStart threadDelegate = null;
		/// <summary>
		/// Shared stop flag: OnStop sets it, and DoWork and CheckForUnusualErrors leave their loops
		/// when they next test it.
		/// </summary>
		protected bool closeDetected = false;
		protected SyncEngine syncEngine = null;
		/// <summary>
		/// Handle from Initialize in plmodlop.dll; zero stops the service in OnStart, and OnStop
		/// passes whatever value it holds to Uninitialize, including zero when start ended early.
		/// </summary>
		protected int hLicense = 0;
		public Licensing currentLicense = null;
		/// <summary>
		/// Working-set ceiling read from advanced settings when the object is built; it is compared
		/// directly with WorkingSet64, so it is in bytes.
		/// </summary>
		public long WORKING_SET_LIMIT = (long) NSAdvancedSettings.NSPerformance.O_Performance.MaxWorkingSet;

		#endregion members

		#region init

		/// <summary>
		/// Native licensing entry points: Initialize takes the evaluation day count and returns a
		/// handle that OnStart treats as failed when zero.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("plmodlop.dll")]
		private static extern int Initialize(int p_nDaysTotal);
		[System.Runtime.InteropServices.DllImport("plmodlop.dll")]
		private static extern void Uninitialize(int p_handle); 
		/// <summary>
		/// Milliseconds since system start as a 32-bit value; OnStart uses it to detect a boot less
		/// than a minute old.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
		private static extern Int32		GetTickCount();

		/// <summary>
		/// Sets up branding, resource strings and the service name, and starts the monitor remoting
		/// server with a new service provider. The provider itself is only initialized later in
		/// OnStart with its dependency file, so remoting runs before the provider is ready.
		/// </summary>
		public SelmProc() 
		{

			Process p = Process.GetCurrentProcess();
			LANDETROLog.LogInfo("Current processor affinity {0:X}, optimizing for all the processors..", p.ProcessorAffinity);
			
			branding = new Branding();

			resString = new ResStrings();

			LANDETROLog.LogInfo(branding.ToString());
			LANDETROLog.LogInfo("Initializing sp..");

			ServiceName = serviceName; //this is the service name
			serviceProvider = new ServiceProvider();

			LANDETROLog.LogInfo("Initializing sp done");

			// Remoting is started here, before OnStart, and is stopped only in OnStop.
			MonitorDataManager.StartRemotingServer(serviceProvider);
		}

		/// <summary>
		/// Hands a single SelmProc instance to the service control manager; ServiceBase.Run blocks
		/// until the service stops.
		/// </summary>
		static void Main() 
		{
			ServiceBase[] ServicesToRun;
			ServicesToRun = new ServiceBase[] { new SelmProc() };

			ServiceBase.Run(ServicesToRun);
		}
		
		// InitializeComponent
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Queues a monitor notification. An ID containing "IDS_" is looked up in the monitor
		/// resource module, anything else is used as the format pattern itself, and param fills its
		/// placeholders. If formatting throws, for example a pattern with {2} given only two
		/// arguments, a warning is logged and nothing is queued.
		/// </summary>
		public void SendToMonitor(string messageID, MessageType importanceLevel, params object[] param)
		{
			string msgPattern;

			Message message = new Message();

			// Job, log and machine always get the fixed text N/A; only the text, time, type and
			// source vary per notification.
			message.JobId = "N/A";
			message.LogName = "N/A";
			message.Machine = "N/A";
			
			// Contains rather than StartsWith, so text with "IDS_" anywhere in it is treated as a
			// resource key.
			if(messageID.Contains("IDS_"))
			{
				// SetModule changes the shared resString instance, so later users of resString see
				// the monitor module selected.
				resString.SetModule("monitor");
				msgPattern = resString.GetString(messageID);
			}
			else
			{
				msgPattern = messageID;
			}

			try
			{
				message.MessageText = String.Format(msgPattern, param);
				LANDETROLog.LogInfo("notification message {0} - {1}", message.MessageText, msgPattern);
			}
			catch (Exception e)
			{
				LANDETROLog.LogWarning("Failed to compose notification message {0}, {1}", e.Message, (e.StackTrace != null) ? e.StackTrace : "" );
				return;
			}

			message.TimeStamp = DateTime.Now;
			message.Type = importanceLevel;
			message.Source = MonitorData.MessageSource.SystemEvent;

			// Queued with the monitor data manager; the source is always SystemEvent for these
			// messages.
			MonitorDataManager.AddNotificationObject(message);

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion init

		#region functionaliy checks

		/// <summary>
		/// Health-check loop run on its own thread. Each pass waits up to one second on the
		/// manager's monitorEvent, where a signal counts as a hang, then checks the working set,
		/// logs process statistics periodically, and checks the main database once the interval has
		/// passed. Any failure either launches the restart helper or stops the service, and then
		/// leaves the loop.
		/// </summary>
		public void CheckForUnusualErrors()
		{
			LANDETROLog.LogInfo("Check for unusual situations started");

			// remember the last db check

			DateTime lastDBCheck_time = new DateTime(1980,1,1);
			// The post-decrement tests the old value, so starting at 30 the statistics print on
			// every 31st pass.
			int counter = 30;

			while (!closeDetected)
			{
				if (manager != null && manager.monitorEvent != null)
				{
					// wait for the events and time to detect hangs
					if (manager.monitorEvent.WaitOne(1000, true))
					{
						// WaitOne returning true means monitorEvent was signalled within the
						// second; that signal is what this loop treats as a hang.
						LANDETROLog.LogError("Hang detected");

						// RestartService only launches the helper process; the break ends this
						// loop so no second launch follows.
						RestartService();

						break;
					}
				}
				

				// check the memory
				Process p = Process.GetCurrentProcess();
				// The same process object is reused below for the periodic statistics.
				if (p.WorkingSet64 > WORKING_SET_LIMIT)
				{
					LANDETROLog.LogError("Working set {0} exceeding threshold limit {1}. Restarting the service", p.WorkingSet64, WORKING_SET_LIMIT);

					RestartService();

					break;
				}

				//debug print all this every 30 loops, at +/- start
				if (counter-- == 0)
				{
					LANDETROLog.LogInfo("Current pb: {0}, ws: {1}, threads: {2}, handles {3}", p.PrivateMemorySize64,
						p.WorkingSet64, p.Threads.Count, p.HandleCount);
					counter = 30;
				}

 				// check the database connection
                
				if (DateTime.Now - lastDBCheck_time >= TimeSpan.FromMinutes(DB_CHECK_TIME_INTERVAL_IN_MINS))
				{
					// The 1980 start value makes the first pass check at once; CheckDBConnectivity
					// stamps the time through ref before trying, so the next check comes two
					// minutes after this one began, whether it succeeded or not.
					bool isConnectedToDb = CheckDBConnectivity(ref lastDBCheck_time);

					if (!isConnectedToDb)
					{
                        LANDETROLog.LogError("Main database server {0}",DbConnections.DbConnsMgr.MainDatabaseConnection.Server);
						// An empty server name is handled by Stop rather than a restart, since a
						// restarted service would meet the same empty setting.
						if (DbConnections.DbConnsMgr.MainDatabaseConnection.Server == null || DbConnections.DbConnsMgr.MainDatabaseConnection.Server.Length == 0)
						{
							LANDETROLog.LogError("Main database not configured. Service will stop");

							Stop();

							break;
						}
						else
						{
							LANDETROLog.LogError("ERROR connecting to the main database. Service will be restarted");

							RestartService();

							break;
						}
					}
				}

				// Paces the loop: about 3 seconds per pass when the monitor wait times out, 2
				// seconds while there is no manager.
				Thread.Sleep(2000);
			}

			LANDETROLog.LogInfo("Error Worker thread terminated");
		}

		/// <summary>
		/// Returns true only when a new connection opens and the extended tags manager reports its
		/// tags loaded; a failed Connect, unloaded tags or any exception gives false. The
		/// last-check time is set before the attempt, so a slow or failing check still counts as
		/// the latest one.
		/// </summary>
		private static bool CheckDBConnectivity(ref DateTime lastDBCheckTime)
		{
			bool result = false;

			lastDBCheckTime = DateTime.Now;

			try
			{
				DBAccessWr connection = new DBAccessWr();

				if (connection.Connect())
				{
					//first connection established
					result = true;

					//load the extended tags repository
					ExtTagsMgr extMgr = EvtManagers.GetExtTagsMgr();

					// Overwrites the result, so a working connection with unloaded tags still
					// counts as a failed check.
					result = extMgr.TagsAreLoaded;

					if (!result)
					{
						LANDETROLog.LogInfo("Error loading the extended tags from the database. Service will restart");                
					}					

					connection.Disconnect();
				}
			}
			catch (Exception e)
			{
                LANDETROLog.LogError("Unexpected error checking connectivity to the main database {0}, {1}", e.Message,
                    (e.InnerException != null) ? e.InnerException.Message : "");
			}

			return result;
		}

		/// <summary>
		/// Launches esmhelper.exe from the home folder with "00" followed by this process id as its
		/// argument, e.g. "001234" for process 1234. This method does not stop the service itself,
		/// and a failed launch is only logged.
		/// </summary>
		private static void RestartService()
		{
			try
			{
				ProcessStartInfo info = new ProcessStartInfo();

				info.FileName = Config.HomeFolder + "\\esmhelper.exe";
				// With UseShellExecute false the file is started directly, so FileName has to name
				// the executable itself.
				info.UseShellExecute = false;

				info.Arguments = "00" + Process.GetCurrentProcess().Id;

				LANDETROLog.LogInfo("Starting {0} {1}", info.FileName, info.Arguments);

				Process.Start(info);

			}
			catch (Exception e)
			{
				LANDETROLog.LogInfo("Exception invoking esmhelper {0}, {1}", e.Message, e.StackTrace);
			}

		}
		#endregion functionaliy checks

		#region Polling
		/// <summary>
		/// Polling loop on its own thread. Each pass waits up to a second for the manager's
		/// resetEvent and runs TimerElapsed when it is signalled. The counter i goes 10, 8, 6, 4,
		/// 2, 0, so the digest check runs on every sixth pass, about every 12 to 18 seconds
		/// depending on the waits.
		/// </summary>
		public void DoWork()
		{
			LANDETROLog.LogInfo("Worker thread started");

			// The digest engine is created and used only on this thread.
			DigestEngine digest = new DigestEngine(serviceProvider);
			int i = 10;
			
			while (!closeDetected)
			{
				// manager is assigned in OnStart after this thread starts, so the null checks
				// cover the first passes.
				if (manager != null && manager.resetEvent != null && manager.resetEvent.WaitOne(1000, true))
				{
					LANDETROLog.LogInfo("Reset event detected");

					manager.TimerElapsed(this);
				}
				
				if (i == 0)
				{
					digest.CheckDigest();
					i = 10;
				}
				else
					i -= 2;
				

				//the time here affects only the cpu impact
				System.Threading.Thread.Sleep(2000);
			}

			LANDETROLog.LogInfo("Worker thread terminated");

		}

		#endregion Polling

		/// <summary>
		/// Runs, in order: license validation, a short wait after a fresh boot, handling of invalid
		/// or expired keys, machine-count limits, native license init, database configuration and
		/// connectivity, provider init, and then the polling thread, manager, health-check thread
		/// and synchronizer. Each check below that fails calls Stop or RestartService and returns
		/// before any thread is started.
		/// </summary>
		protected override void OnStart(string[] args)
		{
			Licensing license = new Licensing();
			if(license != null)
			{
				currentLicense = license;
			}

			GlobalConfig _globalConfig;

			bool deploy = false;

			LANDETROLog.LogInfo("License validator {0}", license.LicenseKey);

			General.LicenseValidator licenseValidator = new General.LicenseValidator(license.LicenseKey);
			LANDETROLog.LogInfo("License validator 1");

			LicenseInfo licenseInfo = new LicenseInfo();

			LANDETROLog.LogInfo("License for {0} servers and {1} workstations", licenseValidator.ServersAllowed, licenseValidator.WorkstationsAllowed);

			// Seconds to sleep when GetTickCount shows the system has been up for less than 60000
			// ms, that is one minute.
			int waitTime = 10;
			// kernel32 can be missing (Mono: EntryPointNotFoundException): no uptime wait, logged.
			try
			{
			if(GetTickCount() < 60000)
			{
				System.Threading.Thread.Sleep(waitTime * 1000);
				LANDETROLog.LogInfo("System reset. Waited a bit.. {0}", GetTickCount());
			}
			}
			catch (Exception e)
			{
				LANDETROLog.LogWarning("Cannot read the system uptime: {0}", e.Message);
			}
		
			// Invalid or expired keys initialize the service provider first, because
			// AlertOnLicense sends its email through the provider.
			if (licenseValidator.IsExpired || !licenseValidator.IsValid)
			{
				deploy = true;
				
				_globalConfig = new GlobalConfig();
				// if the SP is not initialized all logging will get lost
				serviceProvider.Initialize(_globalConfig.DataFolder + "\\opspdependencies.dep");

				// An invalid key takes precedence over expiry; an expired key gets the
				// trial-expired alert when it is an evaluation key.
				if (!licenseValidator.IsValid)
				{
					AlertOnLicense(ALERT_INVALID_KEY, licenseValidator);
				} 
				else if (!licenseValidator.IsEvaluation)
				{
					AlertOnLicense(ALERT_KEY_EXPIRED, licenseValidator);
				}
				else
				{
					AlertOnLicense(ALERT_KEY_TRIAL_EXPIRED, licenseValidator);
				}
			}
		
			// deploy is set only on the invalid-or-expired path above.
			if (deploy)
			{
				// ServiceNotification lets a service show this box on the active desktop.
				// With no desktop (Mono without X) Windows Forms throws: logged, the service still stops.
				try
				{
				MessageBox.Show("The license key is invalid or has expired. Service will stop. Please contact sales at www.vendor.example for a new license.", "EventsManager Processor Service", 
					MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
				}
				catch (Exception e)
				{
					LANDETROLog.LogWarning("Cannot show the licence message: {0}", e.Message);
				}
				
				LANDETROLog.LogError("License key {0} is invalid or has expired. Service will stop", license.LicenseKey);
				Stop();
				return;

			}

			//update licensing server for license key
			licenseInfo.licenseKey = license.LicenseKey;

			//update the licensing limitations
			licenseInfo.serverNo = licenseValidator.ServersAllowed;
			licenseInfo.workstationNo = licenseValidator.WorkstationsAllowed;

			// All configured computers must fit within servers plus workstations allowed; e.g. 12
			// machines against 5 servers and 5 workstations stops the service, reported as
			// exceeded by 2.
			if(ComputerTypes.ComputersCount > licenseInfo.serverNo + licenseInfo.workstationNo)
			{
				//too many machines configured we kill the service
				SendToMonitor("IDS_LICENSE_EXCEEDED", MonitorData.MessageType.Error);
				LANDETROLog.LogError("Licensing limit exceeded");
				MessageBox.Show("License key is exceeded by " + (ComputerTypes.ComputersCount - licenseInfo.serverNo - licenseInfo.workstationNo).ToString() + " machines. Service will stop. Remove exceeding machines from configuration or upgrade the license key.", "EventsManager Processor Service", 
					MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
				
				LANDETROLog.LogError("License key is exceeded by {0} machines. Service will stop", ComputerTypes.ComputersCount - licenseInfo.serverNo - licenseInfo.workstationNo);
				Stop();
				return;
			}
			// Servers are counted net of disabled machines; e.g. 7 servers with 2 disabled against
			// 5 allowed passes, while 7 with 1 disabled stops the service.
			if((ComputerTypes.ServersCount) -  (ServiceState.ComputersInfo.DisabledMachinesCount) > licenseInfo.serverNo)
			{
				LANDETROLog.LogError("Licensing limit exceeded. Too many servers configured.");
				MessageBox.Show("License key is exceeded by " + (ComputerTypes.ServersCount - licenseInfo.serverNo).ToString() + " servers. Service will stop. Remove exceeding machines from configuration or upgrade the license key.", "EventsManager Processor Service", 
					MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
				
				LANDETROLog.LogError("License key is exceeded by {0} servers. Service will stop", ComputerTypes.ComputersCount - licenseInfo.serverNo);
				Stop();
				return;
			}

			//load licensing information
			if (licenseValidator != null)
			{
				// The native licensing library gets the evaluation day count; a zero handle stops
				// the service.
				hLicense = Initialize(licenseValidator.EvaluationDays);
				if (hLicense == 0)
				{
					LANDETROLog.LogError("Unable to process licensing");
					MessageBox.Show("The license key could not be processed. Service will stop. Please contact support.", "EventsManager Processor Service", 
						MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
				
					LANDETROLog.LogError("License key {0} is invalid or has expired. Service will stop", license.LicenseKey);
					Stop();
					return;
				}
			}
            // A missing server name stops the service, whereas an unreachable configured server
            // below leads to a restart.
            if(DbConnections.DbConnsMgr.MainDatabaseConnection.Server == null || DbConnections.DbConnsMgr.MainDatabaseConnection.Server.Length == 0)
            {
                LANDETROLog.LogError("Main database not configured. Service will stop");

                Stop();

                return;
            }

			DateTime lastDBCheckTime = DateTime.Now;
			
			// CheckDBConnectivity also requires the extended tags to be loaded, so a reachable
			// server whose tags fail to load also triggers a restart.
			if (!CheckDBConnectivity(ref lastDBCheckTime))
			{
				LANDETROLog.LogError("ERROR connecting to the main databae. Service will be restarted.");

				RestartService();

				return;
			}

			// On this path the provider is initialized here for the first time; the
			// invalid-or-expired path initializes it earlier and then stops.
			_globalConfig = new GlobalConfig();
			// if the SP is not initialized all logging will get lost
			serviceProvider.Initialize(_globalConfig.DataFolder + "\\opspdependencies.dep");

			LANDETROLog.LogInfo("Starting poll..");

			// The polling thread starts before manager is created; DoWork tolerates the null
			// manager until then.
			threadDelegate = new ThreadStart(DoWork);
			workerThread = new Thread(threadDelegate);
			workerThread.Start();

			// The manager gets this service and the provider; OnStop later reads its timer and its
			// syslog and SNMP flags.
			manager = new ScanOrderManager(this, serviceProvider);

			manager.currentLicKey = license.LicenseKey;
			//the current order manager will have the license key updated
			//to let the cm.dll check for key changes

			serviceProvider.ProcessData("SetLicensingInfo", licenseInfo, false, "Main", false);
				
			LANDETROLog.LogInfo("Starting functional check thread...");

			// Reusing workerThread drops the reference to the polling thread; both threads end
			// through closeDetected, not through this field.
			threadDelegate = new ThreadStart(CheckForUnusualErrors);
			workerThread = new Thread(threadDelegate);
			workerThread.Start();

			// The null guard means only one synchronizer is created even if OnStart runs again on
			// the same instance.
			if (syncEngine == null)
			{
				syncEngine = new SyncEngine(serviceProvider);
				syncEngine.StartSyncEngine();

				LANDETROLog.LogInfo("Synchronizer started");
			}

			LANDETROLog.LogInfo("Service initialization done, working set threshold {0}", WORKING_SET_LIMIT);
		}

		/// <summary>
		/// Sets closeDetected so both loops exit on their next test, then stops manager order
		/// processing, its maintenance timer, the syslog and SNMP listeners if they were started,
		/// and the scan. It then uninitializes the provider, waits two seconds, stamps the last
		/// activity time, and stops remoting, the synchronizer, native licensing and SQL audit
		/// preservation before closing all databases. The worker threads are not joined.
		/// </summary>
		protected override void OnStop()
		{
			LANDETROLog.LogInfo("CLOSE DETECTED");
			closeDetected = true;
			if(manager != null)
			{
				LANDETROLog.LogInfo("Closing timers..");
				//(1) kill timers
				manager.stopProcessingOrders = true;

				manager.maintenenceTimer.Enabled = false;
				manager.maintenenceTimer.Close();

				if (manager.syslogServerStarted)
				{
					LANDETROLog.LogInfo("Closing syslog server...");
					// The syslog stop request is routed by the type name of SyslogStopServer, with
					// "x" as its payload.
					serviceProvider.ProcessData(typeof(SyslogDataProtocols.SyslogStopServer).Name, "x", false, "Main-Close", false);
				}

				if (manager.snmpServerStarted)
				{
					LANDETROLog.LogInfo("Closing snmmp server...");
					serviceProvider.ProcessData("SNMPTrapsStopListening", null, false, "Main-Close", false);
				}

				LANDETROLog.LogInfo("Closing sql audit server...");
				serviceProvider.ProcessData("StopScan", null, false, "Main-Close", false);
			}
			LANDETROLog.LogInfo("Uninitializing sp..");
			if (serviceProvider != null)
				serviceProvider.UnInitialize(null);
			
			// Pause after provider teardown, the same length as the sleep in each pass of the
			// worker loops.
			Thread.Sleep(2000);

			//(2) set the last service activity timestamp
			selmcrmi.ConfigMgr.LastServiceActivity = System.DateTime.Now;
			//(3) stop monitor remoting server
			MonitorDataManager.StopRemotingServer();
			//(4) stop Synchronizer
			if (syncEngine != null)
			{
				syncEngine.StopSyncEngine();
				LANDETROLog.LogInfo("Synchronizer stopped");
			}

			// Runs even when OnStart returned before licensing, in which case hLicense is still 0.
			Uninitialize(hLicense);

			//(5) stop SQLServerAudit traces
			SQLServerCli.StopDataPreserveThread();

			//close the databases defined like frontend.exe/LDIFData::UnInitialize

			DLib.Misc.DBaseMgr.CloseAllDbs();
			
			LANDETROLog.LogInfo("Close done");
		}

		#region license alerts - code still lives here doe to licensing registration
		
		/// <summary>
		/// Builds a license email for the given level and sends it to the administrator user as an
		/// XML alert through the provider. Apart from the invalid-key case, it sends at most once
		/// per calendar day, tracked by LastNagwareEmailDate. Expired alerts go out when the
		/// previous state was the matching not-expired state, or repeat when the days since the
		/// last email are a multiple of 7. Not-expired alerts go out only in the last five days.
		/// Date and state are updated only when a message is built.
		/// </summary>
		public void AlertOnLicense(int level, General.LicenseValidator licenseValidator)
		{
			string messageToSend = "";
			string subjectToSend = "";
			StringBuilder alertSb = new StringBuilder();
			
			long eventsProcessed = 0;
			long machinesScanned = 0;
			long noiseEvents = 0;
			long criticalEvents = 0;
		


			try
			{
				ResStrings resStrings = new ResStrings();
				resStrings.SetModule("alerter");

				switch (level)
				{
					// The literal 5 equals ALERT_INVALID_KEY; this case has no once-a-day check
					// and updates no state.
					case 5:
						subjectToSend = resStrings.GetString("IDS_NAGWARE_INVALID_LIC_EMAIL_SUBJECT");
						messageToSend = resStrings.GetString("IDS_NAGWARE_INVALID_LIC_EMAIL_BODY");
						break;
					case ALERT_KEY_EXPIRED:
						// Days past the evaluation period, held as hours; e.g. DaysPassed 40 and
						// EvaluationDays 30 give 240 hours, so now minus this span is the expiry
						// moment.
						TimeSpan expiredTime = new TimeSpan((licenseValidator.DaysPassed - licenseValidator.EvaluationDays)*24, 0, 0);
						if (ServiceState.NagwareStateVars.LastNagwareEmailDate.Date < DateTime.Now.Date)
						{
							// Measured from midnight of the last email day; e.g. an email on the
							// 1st checked at noon on the 8th gives 7 days and 12 hours, Days is 7,
							// and 7 % 7 == 0 sends again.
							TimeSpan diff = DateTime.Now - ServiceState.NagwareStateVars.LastNagwareEmailDate.Date;
							LANDETROLog.LogInfo("Key Expired mail sent on {0} at {1}, days {2}, {3}", ServiceState.NagwareStateVars.LastNagwareEmailDate.ToLongDateString(), 
								ServiceState.NagwareStateVars.LastNagwareEmailDate.ToShortTimeString(), diff.Days.ToString(), diff.Days % 7);

							if (ServiceState.NagwareStateVars.LastLicenseState == ALERT_KEY_NOT_EXPIRED || 
								(ServiceState.NagwareStateVars.LastLicenseState == ALERT_KEY_EXPIRED && diff.Days%7 == 0))
							{
								// first message or next message
								subjectToSend = resStrings.GetString("IDS_NAGWARE_AFTER_EMAIL_SUBJECT");
								messageToSend = resStrings.GetString("IDS_NAGWARE_AFTER_EMAIL_BODY");
							
								// The subject uses the expiry moment and the body uses today's
								// midnight minus the same span; both print as long dates.
								subjectToSend = String.Format(subjectToSend, (DateTime.Now - expiredTime).ToLongDateString());
							
								GetScanOverview(out machinesScanned, out eventsProcessed, out noiseEvents , out criticalEvents);

								messageToSend = String.Format(messageToSend, (DateTime.Now.Date - expiredTime).ToLongDateString(), 
									machinesScanned, eventsProcessed, criticalEvents, noiseEvents );

								// Stamping date and state here is what throttles the next calls
								// for this key.
								ServiceState.NagwareStateVars.LastNagwareEmailDate = DateTime.Now;
								ServiceState.NagwareStateVars.LastLicenseState = ALERT_KEY_EXPIRED;
							}
						}
						else
						{
							LANDETROLog.LogInfo("Key Expired email already sent on {0} at {1}", ServiceState.NagwareStateVars.LastNagwareEmailDate.ToLongDateString(),
								ServiceState.NagwareStateVars.LastNagwareEmailDate.ToShortTimeString());

							return;
						}
						break;
					case ALERT_KEY_TRIAL_EXPIRED:
						expiredTime = new TimeSpan((licenseValidator.DaysPassed - licenseValidator.EvaluationDays)*24, 0, 0);
						if (ServiceState.NagwareStateVars.LastNagwareEmailDate.Date < DateTime.Now.Date)
						{
							TimeSpan diff = DateTime.Now - ServiceState.NagwareStateVars.LastNagwareEmailDate.Date;
							LANDETROLog.LogInfo("Key Trial Expired mail sent on {0} at {1}, days {2}, %7 {3}", ServiceState.NagwareStateVars.LastNagwareEmailDate.ToLongDateString(), 
								ServiceState.NagwareStateVars.LastNagwareEmailDate.ToShortTimeString(), diff.Days.ToString(), diff.Days % 7);

							if (ServiceState.NagwareStateVars.LastLicenseState == ALERT_KEY_TRIAL_NOT_EXPIRED || 
								(ServiceState.NagwareStateVars.LastLicenseState == ALERT_KEY_TRIAL_EXPIRED && diff.Days%7 == 0))
							{
								// first message or next message
								subjectToSend = resStrings.GetString("IDS_NAGWARE_AFTER_TRIAL_EMAIL_SUBJECT");
								messageToSend = resStrings.GetString("IDS_NAGWARE_AFTER_TRIAL_EMAIL_BODY");
							
								subjectToSend = String.Format(subjectToSend, (DateTime.Now - expiredTime).ToLongDateString());
							
								GetScanOverview(out machinesScanned, out eventsProcessed, out noiseEvents , out criticalEvents);

								messageToSend = String.Format(messageToSend, (DateTime.Now.Date - expiredTime).ToLongDateString(), 
									machinesScanned, eventsProcessed, criticalEvents, noiseEvents );
							
								ServiceState.NagwareStateVars.LastNagwareEmailDate = DateTime.Now;
								ServiceState.NagwareStateVars.LastLicenseState = ALERT_KEY_TRIAL_EXPIRED;
							}
						}
						else
						{
							LANDETROLog.LogInfo("Trial Expired email already sent on {0} at {1}", ServiceState.NagwareStateVars.LastNagwareEmailDate.ToLongDateString(),
								ServiceState.NagwareStateVars.LastNagwareEmailDate.ToShortTimeString());

							return;
						}
						break;
					case ALERT_KEY_NOT_EXPIRED:
						// Days left is EvaluationDays minus DaysPassed; e.g. 30 - 26 = 4 sends,
						// while 30 - 20 = 10 returns without a message. Zero or negative values
						// also pass this test.
						if (licenseValidator.EvaluationDays - licenseValidator.DaysPassed <= 5)
						{
							//send this message only for the last 5 days
							if (ServiceState.NagwareStateVars.LastNagwareEmailDate.Date < DateTime.Now.Date)
							{
								subjectToSend = resStrings.GetString("IDS_NAGWARE_BEFORE_EMAIL_SUBJECT");
								messageToSend = resStrings.GetString("IDS_NAGWARE_BEFORE_EMAIL_BODY");

								subjectToSend = String.Format(subjectToSend, licenseValidator.EvaluationDays - licenseValidator.DaysPassed);
							
								GetScanOverview(out machinesScanned, out eventsProcessed, out noiseEvents , out criticalEvents);
							
								messageToSend = String.Format(messageToSend, (licenseValidator.EvaluationDays - licenseValidator.DaysPassed),
									machinesScanned, eventsProcessed, criticalEvents, noiseEvents );
								
								ServiceState.NagwareStateVars.LastNagwareEmailDate = DateTime.Now;
								ServiceState.NagwareStateVars.LastLicenseState = ALERT_KEY_NOT_EXPIRED;
							}
							else
							{
								LANDETROLog.LogInfo("Key Not Expired email already sent on {0} at {1}", ServiceState.NagwareStateVars.LastNagwareEmailDate.ToLongDateString(),
									ServiceState.NagwareStateVars.LastNagwareEmailDate.ToShortTimeString());

								return;
							}
						}
						else
						{
							return;
						}
						break;
					case ALERT_KEY_TRIAL_NOT_EXPIRED:
						if (licenseValidator.EvaluationDays - licenseValidator.DaysPassed <= 5)
						{
							if (ServiceState.NagwareStateVars.LastNagwareEmailDate.Date < DateTime.Now.Date)
							{
								LANDETROLog.LogInfo("Test12");
								subjectToSend = resStrings.GetString("IDS_NAGWARE_BEFORE_TRIAL_EMAIL_SUBJECT");
								messageToSend = resStrings.GetString("IDS_NAGWARE_BEFORE_TRIAL_EMAIL_BODY");

								subjectToSend = String.Format(subjectToSend, licenseValidator.EvaluationDays - licenseValidator.DaysPassed);
							
								GetScanOverview(out machinesScanned, out eventsProcessed, out noiseEvents , out criticalEvents);

								messageToSend = String.Format(messageToSend, (licenseValidator.EvaluationDays - licenseValidator.DaysPassed),
									machinesScanned, eventsProcessed, criticalEvents, noiseEvents );

								ServiceState.NagwareStateVars.LastNagwareEmailDate = DateTime.Now;
								ServiceState.NagwareStateVars.LastLicenseState = ALERT_KEY_TRIAL_NOT_EXPIRED;
							}
							else
							{
								LANDETROLog.LogInfo("Trial Not Expired email already sent on {0} at {1}", ServiceState.NagwareStateVars.LastNagwareEmailDate.ToLongDateString(),
									ServiceState.NagwareStateVars.LastNagwareEmailDate.ToShortTimeString());

								return;
							}
						}
						else
						{
							return;
						}
						break;
					default:
						return;
				}

				// An empty message means the expired branch chose not to send on this day, so no
				// alert is built.
				if (messageToSend.Length > 0)
				{
					alertSb.Append("<alert type=\"email\">\n");
					UsersSettings.UsersManager conn = new UsersSettings.UsersManager();
					UsersSettings.User user = conn.GetUserByName(NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministrator);
					alertSb.Append("<users>"+user.Id.ToString()+"</users>\n");
					alertSb.Append("<groups></groups>\n");
					// Subject and body are wrapped in CDATA, so HTML in the resource texts passes
					// through unescaped.
					alertSb.Append("<message_subject><![CDATA["+subjectToSend+"]]></message_subject>\n");
					alertSb.Append("<body><![CDATA["+messageToSend+"]]></body>\n");
					alertSb.Append("<send_html_email>true</send_html_email>\n");
					alertSb.Append("</alert>");
                
					if (alertSb.Length > 0)
					{                    
						serviceProvider.ProcessData("TextSendAlert", alertSb.ToString(), false, "Main", false);
					}
				}
				
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("Exception on AoL {0}, {1}", e.Message, (e.StackTrace != null) ? e.StackTrace : "");
			}
		}

		/// <summary>
		/// Fills four totals, each starting at zero. Sources are all configured computers plus the
		/// servers in every SQL audit group, and the event counts are sums over LOG_STATS. A
		/// failing source count leaves sources at zero, and a failing query yields -1, which is
		/// clamped to 0.
		/// </summary>
		public void GetScanOverview
			(out long sourcesScanned, out long eventsProcessed, out long noiseEvents, out long criticalEvents)
		{
			sourcesScanned = 0;
			eventsProcessed = 0;
			noiseEvents = 0;
			criticalEvents = 0;
			
			//find the number of components monitored
			try
			{
				ComputersSettings.ComputersManager computerConnection = new ComputersSettings.ComputersManager();
				int scansPeru = computerConnection.GetAllComputers().Count;

				int scansSql = 0;
            
				SQLServerAudit.SQLServerAuditSettings sqlAuditSettings = SQLServerAudit.SQLServerAuditSettingsMgr.LoadSettings();

				for (int i = 0; i < sqlAuditSettings.Groups.Count; i++)
				{
					scansSql += sqlAuditSettings.Groups[i].Servers.Count;
				}

				sourcesScanned = scansSql + scansPeru;
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("Unexpected error getting number of sources {0}, {1}", e.Message, 
					(e.StackTrace != null) ? e.StackTrace : "" );
			}

			//execute command (SELECT SUM(SCANNED_MESSAGES) FROM LOG_STATS AS EXP1)
			DBAccessWr conn = null;
			conn = new DBAccessWr();

			// Connects only when the new wrapper reports it is not already connected.
			if (!conn.IsConnected())
			{
				conn.Connect();
			}
			
			LANDETROLog.LogInfo("Opened the connection to the database");

			eventsProcessed = GetEventsCount(conn, "SELECT SUM(SCANNED_MESSAGES) FROM LOG_STATS AS EXP1");
			criticalEvents = GetEventsCount(conn, "SELECT SUM(CRITICAL_SEC_MSGS) FROM LOG_STATS AS EXP1");
			noiseEvents = GetEventsCount(conn, "SELECT SUM(NOISE_MSGS) FROM LOG_STATS AS EXP1");		

			// Turns the -1 error value from GetEventsCount into 0.
			if (eventsProcessed < 0)
			{
				eventsProcessed = 0;
			}
			if (criticalEvents < 0)
			{
				criticalEvents = 0;
			}
			if (noiseEvents < 0)
			{
				noiseEvents = 0;
			}
		}
		/// <summary>
		/// Runs a scalar query and returns its value, or -1 for a null connection or when the query
		/// throws; GetScanOverview treats any negative result as zero.
		/// </summary>
		public long GetEventsCount(DBAccessWr connection, string query)
		{
			long iCount = -1;

			try
			{
				if (connection == null)
				{
					LANDETROLog.LogError("NULL DB connection");
					return -1;
				}

				iCount = connection.ExecuteScalarQuery(query);

				LANDETROLog.LogInfo("result: {0}", iCount);
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("Unexpected error getting events count {0}, {1}, {2}", query , e.Message, 
					(e.StackTrace != null) ? e.StackTrace : "" );
			}

			return iCount;
		}
		#endregion license alerts - code still lives here doe to licensing registration
	}
	#region ScheduleGroup

	/// <summary>
	/// Scan schedule for one computer group: an interval in seconds, a real-time flag, the next
	/// scan time, a reset flag and two order tables, scanOrders and scanW3COrders. It holds data
	/// only, with defaults set in the constructor.
	/// </summary>
	public class ScheduleGroup
	{
		public int scanInterval;//in seconds
		public bool realTimeScanning;
		/// <summary>
		/// Not set by the constructor, so it starts at DateTime.MinValue.
		/// </summary>
		public DateTime nextScan;
		public Hashtable scanOrders;
		public Hashtable scanW3COrders;
		public bool groupReset;
		/// <summary>
		/// Starts null; the constructor does not assign a group.
		/// </summary>
		public ComputersSettings.ComputerGroupInfo computerGroup = null;

		public ScheduleGroup()
		{
			groupReset = false;
			scanInterval = -1; //poll immediate
			scanOrders = new Hashtable();
			scanW3COrders = new Hashtable();
			realTimeScanning = false;
		}
	}
	
	#endregion
}
