/*
 * Runs the service's scan scheduling, license checks and timed database maintenance. The
 * constructor wires everything up: a watcher on the licensing file, a 30-second maintenance timer,
 * the pending scan-now requests read from reset.dat, two named events, and a background thread
 * that runs TimerElapsed(null). That thread loops every five seconds under syncLock. At most every
 * 15 seconds it calls CheckCRMIValues, which reloads settings, starts or stops the syslog and SNMP
 * listeners and rebuilds orderSchedule. Each due ScheduleGroup's orders then go through
 * serviceProvider.ProcessData. License failures or the computer limit set serviceClosing, which
 * ends the loop and stops the service.
 */
namespace SelmProcessor
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using System.Threading;
	using System.Timers;
	
	using Logger;
	using selmcrmi;
	using selmcrmi.ComputersSettings;
	using General;
	using VistaDP;

	/// <summary>
	/// This class manages the list of jobs to scan
	/// Scheduler class manages the timer
	/// </summary>
	public class ScanOrderManager
	{
		/// <summary>
		/// Interval in seconds to check the CRMI every time
		/// </summary>
		protected const int INTERVAL_OF_CRMI_CHECK = 15;

		/// <summary>
		/// Interval in seconds to check if a maintenance is required
		/// </summary>
		protected const int INTERVAL_OF_MAINTENANCE_CHECK = 30;

		/// <summary>
		/// Name of the UI executable
		/// </summary>
		protected const string UI_MODULE_NAME = "esmui.exe";

		/// <summary>
		/// Interface to the dispatcher
		/// </summary>
		public ServiceProvider serviceProvider;

		/// <summary>
		///  the selmproc object
		///  - is needed to call the sp methods
		/// </summary>
		public SelmProc service;

		/// <summary>
		/// Main timer for generating events
		/// </summary>
		public System.Timers.Timer timer;

		/// <summary>
		/// Second timer for checking maintenance time
		/// </summary>
		public System.Timers.Timer maintenenceTimer;

		/// <summary>
		/// Name of the reset event opened or created by InitEvent in the constructor; the Global\
		/// prefix puts the kernel object in the global namespace, so processes in other sessions
		/// can reach it.
		/// </summary>
		protected const string ewhName = "Global\\LMResetEvent";
		
		/// <summary>
		/// List of scan orders
		/// </summary>
		protected ArrayList orderSchedule;

		/// <summary>
		/// Keep track of the time when we checked the CRMI last
		/// </summary>
		protected DateTime lastCRMICheck;

		/// <summary>
		/// Keep track of the time when the crmi has been modified
		/// </summary>
		protected DateTime lastCRMIModification;

		/// <summary>
		/// Keep track of the time when the last notification has been sent out
		/// </summary>
		protected DateTime lastNotification;
		
		/// <summary>
		/// Keep track of the interval elapsed
		/// </summary>
		protected TimeSpan timeInterval;

		/// <summary>
		/// Name of the event that resets the CRMI
		/// </summary>
		protected const string ewMonEvtName = "Global\\ESMMonEvent";

		/// <summary>
		/// Handler of the event that resets the CRMI cache
		/// </summary>
		public EventWaitHandle resetEvent;

		/// <summary>
		/// Informs the moninitor that a change monitor item has changed
		/// </summary>
		public EventWaitHandle monitorEvent;

		/// <summary>
		/// Object to synchronize multithreading in the check of CRMI values
		/// </summary>
		protected ReaderWriterLock syncLock;

		/// <summary>
		/// Writer lock taken with a one-second timeout by MaintenanceTimerElapsed; System.Timers
		/// ticks run on pool threads, so a tick that arrives while jobs are still running times out
		/// and skips instead of running the jobs twice.
		/// </summary>
		protected ReaderWriterLock syncLockMaintenance;

		/// <summary>
		/// Interface to the CRMI settings
		/// </summary>
		private ComputersManager compManager;

		/// <summary>
		/// Name of the file containing the updated list of computes ids to scan now
		/// </summary>
		protected string resetFileName;

		/// <summary>
		/// List of computer ids to scan now
		/// </summary>
		protected Hashtable lstComputerIDsToScanNow;

		/// <summary>
		/// List of logs to store in the correspondence messages
		/// </summary>
		protected Hashtable logCorrespondenceTable;
		
		/// <summary>
		/// List of maintenance hours / days for each computer
		/// </summary>
		protected Hashtable lstMaintenanceHours;

		/// <summary>
		/// Job server flags
		/// </summary>
		public bool syslogServerStarted = false;
		/// <summary>
		/// UDP port the syslog listener was last started on, kept as a string to compare with the
		/// settings value; "0" until the first start.
		/// </summary>
		protected string syslogPort = "0";
		/// <summary>
		/// Set after SNMPTrapsStartListening is dispatched and cleared after
		/// SNMPTrapsStopListening, so CheckCRMIValues can tell a start from a restart or stop.
		/// </summary>
		public bool snmpServerStarted = false;
		/// <summary>
		/// UDP port the SNMP listener was last started on, compared as a string with the settings
		/// port to detect a needed restart.
		/// </summary>
		protected string snmplogPort = "0";
		/// <summary>
		/// TCP port last used for the syslog listener; a difference from the settings value makes
		/// CheckCRMIValues restart the listener.
		/// </summary>
		protected int syslogTCPPort;
		/// <summary>
		/// TCP port last used for the SNMP listener; a difference from the settings value triggers
		/// a restart.
		/// </summary>
		protected int snmplogTCPPort;
		
		/// <summary>
		/// License check
		/// </summary>
		private LicenseValidator licenseValidator;
		/// <summary>
		/// Key last accepted by CheckLicense. The constructor does not set it, so it stays null
		/// until the licensing file first changes, and that first check always counts as a new key.
		/// </summary>
		public string currentLicKey;

		/// <summary>
		/// True when the service is closing down and closes all threads
		/// </summary>
		protected bool serviceClosing = false;

		/// <summary>
		/// True to stop processing orders
		/// </summary>
		public bool stopProcessingOrders = false;

		/// <summary>
		/// Text shown in a service notification box when the scan loop ends because serviceClosing
		/// is set; if it stays empty, the service stops without a box.
		/// </summary>
		protected string licenseMessage;
		
		/// <summary>
		/// Current maintenance schedule settings
		/// </summary>
		protected ImportExportSettings.Schedule maintenanceSchedule;
        /// <summary>
        /// Scheduled slot of the last maintenance run, loaded from and written back to
        /// DbOpsStateVars.LastRun; it advances by whole intervals, not to the actual run time.
        /// </summary>
        protected DateTime lastMaintenanceTime;
        /// <summary>
        /// Schedule start date seen at the last maintenance tick; starts at year 1, so the first
        /// tick always counts as a change and reloads lastMaintenanceTime.
        /// </summary>
        protected DateTime lastMaintenanceStartTime;
        /// <summary>
        /// One flag shared by several maintenance info messages (disabled, start date not reached,
        /// interval not elapsed), so only the first of them is logged until import/export is seen
        /// enabled again.
        /// </summary>
        private bool errorAlreadyLogged = false;


        /// <summary>
        /// Chooses the dispatch name for Windows scan orders: ScanOrder when false, VistaProtocols
        /// when true.
        /// </summary>
        private bool currentMachineIsVista;

		/// <summary>
		/// Watches only toolcfg_licensing.xml in the data folder and calls OnLicenseFileChanged on
		/// each Changed event.
		/// </summary>
		private System.IO.FileSystemWatcher licenseWatcher;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="srv">The service calling all the methods</param>
		public ScanOrderManager(SelmProc srv, ServiceProvider sp)
		{
			// Holds the ScheduleGroup objects that CheckCRMIValues rebuilds and the scan loop
			// walks.
			this.orderSchedule = new ArrayList();
			this.syncLock = new ReaderWriterLock();
			this.syncLockMaintenance = new ReaderWriterLock();

			this.service = srv;
            logCorrespondenceTable = new Hashtable();
            lstMaintenanceHours = new Hashtable();

			// The watcher is enabled before the rest of the setup, so a license change can fire
			// CheckLicense on a pool thread while the constructor is still running.
			licenseWatcher = new System.IO.FileSystemWatcher();
			licenseWatcher.Path = sp.ConfigurationObject.GlobalConfig.DataFolder;
			licenseWatcher.Filter = "toolcfg_licensing.xml";

			licenseWatcher.Changed += new System.IO.FileSystemEventHandler(OnLicenseFileChanged);

			licenseWatcher.EnableRaisingEvents = true;

			licenseMessage = "";

            //maintenance settings
            lastMaintenanceTime = selmcrmi.ServiceState.DbOpsStateVars.LastRun;
            lastMaintenanceStartTime = new DateTime(1, 1, 1);

            maintenanceSchedule = selmcrmi.ImportExportSettings.ImpExpSettingsMgr.Schedule;			
            
            // Timer fires every INTERVAL_OF_MAINTENANCE_CHECK seconds (30 s = 30000 ms) and
            // repeats because AutoReset is true.
            maintenenceTimer = new System.Timers.Timer(INTERVAL_OF_MAINTENANCE_CHECK*1000);			
			maintenenceTimer.Elapsed += new ElapsedEventHandler(MaintenanceTimerElapsed);
			maintenenceTimer.AutoReset = true;
			maintenenceTimer.Enabled = true;

			// Year 1 works as a never-checked marker, so the scan loop's first pass always sees
			// more than 15 seconds elapsed.
			this.lastCRMICheck = new DateTime(1, 1, 1);
			// With lastCRMIModification at year 1, any real LastUIActivity differs from it, so the
			// first CheckCRMIValues always reloads settings and builds the schedule.
			this.lastCRMIModification = new DateTime(1, 1, 1);
			
			serviceProvider = sp;

			// Must exist before FillComputersToScanNow runs below and before the scan thread
			// starts.
			lstComputerIDsToScanNow = new Hashtable();

			compManager = new ComputersManager();

			/*
			 * check the license validity
			 */
			Licensing lic = new Licensing();
			if (null == lic)
			{
				LANDETROLog.LogWarning("License key cannot be refreshed");
				lic = srv.currentLicense;
			}
			else
			{
				srv.currentLicense = lic;
			}
			licenseValidator = new LicenseValidator(lic.LicenseKey);

            GlobalConfig gc = new GlobalConfig();
			// Scan-now requests are read from reset.dat in the data folder; see
			// FillComputersToScanNow for the line format.
			resetFileName = gc.DataFolder + "\\" + "reset.dat";

			if (null == serviceProvider)
			{
				LANDETROLog.LogInfo("null sp", serviceProvider);
			}

			// Windows scan orders go as "ScanOrder": WinCollectorProxy, the only Windows collector, registers that name.
			this.currentMachineIsVista = false;

			Thread t;

			// Pending scan-now requests in reset.dat are read before the scan thread starts, so
			// the first CRMI check can honour them.
			this.FillComputersToScanNow();

			/*
			 * Init name event to reset reload CRMI
			 */
			this.resetEvent = InitEvent(ewhName);
			if (null != this.resetEvent)
			{
				this.resetEvent.Reset();
			}

			/*
			 * Init name event to inform ESM monitor it should reload monitor info
			 */
			this.monitorEvent = InitEvent(ewMonEvtName);
			if (null != this.monitorEvent)
			{
				this.monitorEvent.Reset();
			}
			
			// Passing a null sender selects the endless mode of TimerElapsed; a non-null sender
			// makes it run one pass and return.
			t = new Thread( new ParameterizedThreadStart(TimerElapsed));
			t.Start(null);
		}

		/// <summary>
		/// Callback when the license file has changed
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void OnLicenseFileChanged(object source, System.IO.FileSystemEventArgs e)
		{
			// Runs on a FileSystemWatcher pool thread; a single save can raise Changed more than
			// once, and CheckLicense ignores repeats when the key is unchanged.
			LANDETROLog.LogInfo("License key has changed");

			// Shares lock(this) with the CheckCRMIValues call in the scan loop, so
			// licenseValidator is not replaced in the middle of a schedule rebuild.
			lock (this)
			{
				try
				{
					CheckLicense();
				}
				catch (System.Exception exc)
				{
					// Exceptions are logged and swallowed so the watcher keeps raising later
					// events.
					LANDETROLog.LogError("Exception in fchanged {0}, {1}", exc.Message, exc.StackTrace == null ? "" : exc.StackTrace);
				}
			}
		}


		/// <summary>
		/// Check the license value
		/// </summary>
		protected void CheckLicense()
		{
			/*
			 * check the license validity
			 */
			Licensing lic = new Licensing();
			if (null == lic)
			{
				LANDETROLog.LogWarning("Cannot refresh license key");
				lic = service.currentLicense;
			}
			else
			{
				service.currentLicense = lic;
			}

			// Repeated Changed events for the same key end here without new alerts or a new
			// SetLicensingInfo dispatch.
			if (this.currentLicKey == lic.LicenseKey)
			{
				LANDETROLog.LogInfo("No license key value change");
				return;
			}
			
			LANDETROLog.LogInfo("New license key is {0}", lic.LicenseKey);

			// Replacing the validator changes what CheckCRMIValues allows on its next run (syslog,
			// SNMP, SQL audit, W3C, computer limit).
			licenseValidator = new LicenseValidator(lic.LicenseKey);

			// An invalid key is handled before expiry, so an invalid and expired key only gets the
			// invalid-key alert and message.
			if (false == licenseValidator.IsValid)
			{
				LANDETROLog.LogError("License key {0} is invalid. Service will stop", lic.LicenseKey);
				licenseMessage = "License key is invalid.";
				service.AlertOnLicense(5, licenseValidator);
				Thread.Sleep(2000);
				this.serviceClosing = true;
				return;
			}

			if (licenseValidator.IsExpired)
			{                 
				LANDETROLog.LogError("License key {0} is expired. Service will stop", lic.LicenseKey);
				licenseMessage = "License key is expired.";
				// Expired keys send a different alert code for evaluation and non-evaluation
				// licenses; licenseMessage is the same for both.
				if (false == licenseValidator.IsEvaluation)
				{
					service.AlertOnLicense(1, licenseValidator);
				}
				else
				{
					service.AlertOnLicense(2, licenseValidator);
				}
				Thread.Sleep(2000);
				this.serviceClosing = true;
				return;
			}

			// These checks only log; the features are actually gated in CheckCRMIValues, which
			// reads the validator.
			if (false == licenseValidator.HasW3CLogs)
            {
                LANDETROLog.LogInfo("License key {0} excludes W3C from scanning", lic.LicenseKey);
            }
            if (false == licenseValidator.HasSyslog)
            {
                LANDETROLog.LogInfo("License key {0} excludes syslog from scanning", lic.LicenseKey);
            }
            if (false == licenseValidator.HasSNMPTraps)
            {
                LANDETROLog.LogInfo("License key {0} excludes snmp from scanning", lic.LicenseKey);
            }

            if (false == licenseValidator.HasSQLAudit)
            {				
                LANDETROLog.LogInfo("License key {0} excludes sql from scanning", lic.LicenseKey);
            }

			if (licenseValidator.IsEvaluation)
			{
				service.AlertOnLicense(4, licenseValidator);
			}
			else
			{
				int days = licenseValidator.EvaluationDays;
			}

			// The key is stored only once it is valid and unexpired, so a rejected key is checked
			// again on the next file change.
			this.currentLicKey = lic.LicenseKey;

			// Hands the key and the allowed server and workstation counts to the
			// "SetLicensingInfo" handler through the dispatcher.
			LicenseInfo lInfo = new LicenseInfo();
			lInfo.licenseKey = lic.LicenseKey;
			lInfo.serverNo = licenseValidator.ServersAllowed;
			lInfo.workstationNo = licenseValidator.WorkstationsAllowed;

			serviceProvider.ProcessData("SetLicensingInfo", lInfo, false, "Main", false);
		}


		/// <summary>
		/// Read the reset file and fill the list of computer ids
		/// </summary>
		private void FillComputersToScanNow()
		{
			try
			{
				// FileShare.None opens the file exclusively; if reset.dat is missing or another
				// process holds it, the catch below logs the error and no requests are added.
				using (System.IO.FileStream fileStream = new System.IO.FileStream(resetFileName, System.IO.FileMode.Open,
																					System.IO.FileAccess.ReadWrite, System.IO.FileShare.None))
				{ 
					fileStream.Seek(0, System.IO.SeekOrigin.Begin);	
					string line;

					System.IO.StreamReader reader = new System.IO.StreamReader(fileStream);					

					char action;

					// Each line is an action character followed by the computer id; for example
					// "r42" stores id "42" with action 'r', which later makes CheckCRMIValues
					// rescan without resuming from the last collected event.
					while ((line = reader.ReadLine()) != null)
					{
						// The first character of each line is the action and the rest is the
						// computer id. Empty lines are skipped.
						if (line.Length == 0)
						{
							continue;
						}
						action = line[0];
						line = line.Substring(1);

						// A repeat id with any action other than 'r' keeps its first entry; a
						// later 'r' line replaces it, so 'r' wins over other actions for the same
						// id.
						if (lstComputerIDsToScanNow.ContainsKey(line))
						{
							// an existing entry is only overwritten by a rescan request
							if (action != 'r')
							{
								continue;
							}
							lstComputerIDsToScanNow[line] = action;
						}
						else
						{
							lstComputerIDsToScanNow.Add(line, action);
						}
						LANDETROLog.LogInfo("Computer ID to scan now {0}, entry{1}", line, action);
					}
					// Truncating the file after reading consumes the requests, so each one is
					// applied once; the exclusive share mode keeps writers out between the read
					// and the truncation.
					fileStream.SetLength(0);					
					fileStream.Flush();						
					reader.Close();
					fileStream.Close();
				}               
				LANDETROLog.LogInfo("Parsed the list of computer ids");
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Exception filling computers to scan now {0}, {1}", ex.Message, ex.StackTrace == null ? "" : ex.StackTrace);
			}
		}

		/// <summary>
		/// Create the event that is used to reset the array of computers in CRMI
		/// </summary>
		/// <param name="eventName"></param>
		/// <returns></returns>
		private EventWaitHandle InitEvent(string eventName)
		{
			// Opens the named event, or creates it with an access list built on the well-known
			// Everyone SID if it does not exist. If opening fails with access denied, it reopens
			// the event with permission rights, adds an allow rule for Everyone and opens it
			// again. It returns null only when opening is refused and changing permissions also
			// fails.
			bool createdDefaultWinEvts = false;

			bool createdNew = false;
			bool accessDenied = false;

			EventWaitHandle ewh = null;

			try
			{
				// Plain open first, so an event created by another process is shared rather than
				// replaced.
				ewh = EventWaitHandle.OpenExisting(eventName);
			}
			catch (WaitHandleCannotBeOpenedException)
			{
				LANDETROLog.LogInfo("Named event does not exist.");
				createdNew = true;
			}
			catch (UnauthorizedAccessException ue)
			{
				LANDETROLog.LogInfo("Unauthorized access: {0}", ue.Message);
				accessDenied = true;
			}

			if (createdNew)
			{
				// A new event denies Everyone the right to read or change its permissions, but
				// allows Modify and Synchronize, so any process can signal and wait on it.
				System.Security.Principal.SecurityIdentifier sid = new System.Security.Principal.SecurityIdentifier("S-1-1-0");
				System.Security.AccessControl.EventWaitHandleSecurity ewhSec = new System.Security.AccessControl.EventWaitHandleSecurity();
				System.Security.AccessControl.EventWaitHandleAccessRule ewhRule = new System.Security.AccessControl.EventWaitHandleAccessRule(sid,
					System.Security.AccessControl.EventWaitHandleRights.ReadPermissions | System.Security.AccessControl.EventWaitHandleRights.ChangePermissions,
					System.Security.AccessControl.AccessControlType.Deny);
				ewhSec.AddAccessRule(ewhRule);

				ewhRule = new System.Security.AccessControl.EventWaitHandleAccessRule(sid, System.Security.AccessControl.EventWaitHandleRights.Modify | System.Security.AccessControl.EventWaitHandleRights.Synchronize,
					System.Security.AccessControl.AccessControlType.Allow);

				ewhSec.AddAccessRule(ewhRule);

				// Auto-reset and initially non-signalled: each Set releases a single waiter and
				// then clears.
				ewh = new EventWaitHandle(false, System.Threading.EventResetMode.AutoReset, eventName, out createdDefaultWinEvts, ewhSec);

				if (createdDefaultWinEvts)
				{
					LANDETROLog.LogInfo("Created the named event.");
				}
				else
				{
					// If another process created the event between the failed open and this call,
					// the constructor opens that event and reports createdNew as false; the handle
					// is returned all the same.
					LANDETROLog.LogInfo("Unable to create the event.");
					return ewh;
				}
			}
			else if (accessDenied)
			{
				try
				{
					// Opens with only ReadPermissions and ChangePermissions, which is enough to
					// add the allow rule, then opens again with default rights to get a usable
					// handle.
					ewh = EventWaitHandle.OpenExisting(eventName,
						System.Security.AccessControl.EventWaitHandleRights.ReadPermissions |
						System.Security.AccessControl.EventWaitHandleRights.ChangePermissions);
					System.Security.AccessControl.EventWaitHandleSecurity ewhSec = ewh.GetAccessControl();
					System.Security.Principal.SecurityIdentifier sid = new System.Security.Principal.SecurityIdentifier("S-1-1-0");

					System.Security.AccessControl.EventWaitHandleAccessRule ewhRule = new System.Security.AccessControl.EventWaitHandleAccessRule(sid,
						System.Security.AccessControl.EventWaitHandleRights.Modify | System.Security.AccessControl.EventWaitHandleRights.Synchronize,
						System.Security.AccessControl.AccessControlType.Allow);
					ewhSec.AddAccessRule(ewhRule);
					ewh.SetAccessControl(ewhSec);
					LANDETROLog.LogInfo("Updated event security.");

					ewh = EventWaitHandle.OpenExisting(eventName);
					LANDETROLog.LogInfo("Opened existing reset event");

				}
				catch (UnauthorizedAccessException ue)
				{
					// On failure ewh keeps whatever the earlier steps left, which can be null;
					// callers check for null before calling Reset.
					LANDETROLog.LogError("Unable to change permissions to the reset event: {0}", ue.Message);
				}
			}
			return ewh;
		}


		/// <summary>
		/// Event fired up every n seconds to do maintenance work on database
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void MaintenanceTimerElapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            // Called every 30 seconds. It first sends, at most once a day, a digest email listing
            // machines from licensing-limit notifications. It then runs the enabled import/export
            // jobs when the schedule interval has passed and the current hour falls inside the
            // allowed weekly time frame.
            LANDETROLog.LogInfo("Maintenance called");
			LANDETROLog.LogInfo("TTSD {0}", GlobalConfig.TimeToSendDigests.TimeOfDay.ToString());

            // Fires on ticks in the configured hour at or after its minute, on a day other than
            // that of the last sent digest. For example, with 09:15 set, the ticks from 09:15 to
            // 09:59 qualify until one of them sends mail.
            if (DateTime.Now.Day != this.lastNotification.Day && DateTime.Now.Hour == GlobalConfig.TimeToSendDigests.Hour && DateTime.Now.Minute >= GlobalConfig.TimeToSendDigests.Minute)
            {
				// Fetches pending notifications through the dispatcher; only LicenseInfo items
				// that carry a machine list are used.
				ArrayList notifications = (ArrayList)serviceProvider.ProcessData("GetNotification", null, true, "Main", true);
				string machineList = "";
				ResStrings res = new ResStrings();
				res.SetModule("alerter");
				string subject = res.GetString("IDS_LICENSING_LIMIT_SUBJECT");
				try
				{
					for (int i = 0; i < notifications.Count; i++)
					{
						if (notifications[i] != null && notifications[i].GetType() == typeof(LicenseInfo))
						{
							LicenseInfo li = (LicenseInfo)notifications[i];
							if (li.machineList != null && li.machineList.Length > 0)
							{
								// Joins the machine lists with ", ", so two notifications "A" and
								// "B, C" give "A, B, C".
								machineList += machineList.Length > 0 ? ", " + li.machineList : li.machineList;
							}
						}
					}
				}
				catch (Exception ex)
				{
					LANDETROLog.LogError("Exception getting machine notifications {0}, {1}", ex.Message, ex.StackTrace);
				}
				LANDETROLog.LogInfo("TTSD machine list {0}", machineList);
				string message;
				if (machineList.Length > 0)
				{
					// Any comma in the joined list selects the multi-machine body text; no comma
					// selects the single-machine text.
					if (machineList.IndexOf(',') < 0)
					{
						message = String.Format(res.GetString("IDS_LICENSING_LIMIT_1MACHINE_BODY"), machineList);
					}
					else
					{
						message = String.Format(res.GetString("IDS_LICENSING_LIMIT_XMACHINES_BODY"), machineList);
					}
										
					// Builds the XML alert for the TextSendAlert handler, addressed to the
					// events-manager administrator user, with subject and body in CDATA so message
					// text cannot break the markup.
					System.Text.StringBuilder msg = new System.Text.StringBuilder();

					msg.Append("<alert type=\"email\">\n");

					UsersSettings.UsersManager um = new UsersSettings.UsersManager();
					UsersSettings.User emUser = um.GetUserByName(NSESMSettings.NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministrator);

					msg.Append("<users>" + emUser.Id.ToString() + "</users>\n");

					msg.Append("<groups></groups>\n");

					msg.Append("<message_subject>" + "<![CDATA[" + subject + "]]>" + "</message_subject>\n");
					msg.Append("<body>" + "<![CDATA[" + message + "]]>" + "</body>\n");
					msg.Append("<send_html_email>false</send_html_email>\n");
					msg.Append("</alert>");
            

					if (msg.Length > 0)
					{
						serviceProvider.ProcessData("TextSendAlert", msg.ToString(), false, "Main", false);
						// lastNotification is set only after a digest is actually dispatched; with
						// an empty machine list it stays unchanged, and later ticks in the same
						// hour query again.
						lastNotification = DateTime.Now;
					}
				}				
            }

			// Settings are reloaded on every tick, so enabling or disabling import/export takes
			// effect within 30 seconds.
			ImportExportSettings.ImpExpSettingsMgr.ReloadData();
            if (!ImportExportSettings.ImpExpSettingsMgr.ImportExportEnabled)
            {
				if (!errorAlreadyLogged)
				{
					LANDETROLog.LogInfo("ImportExport disabled");
					errorAlreadyLogged = true;
				}
                return;
            }
			else
			{
				if (errorAlreadyLogged)
				{
					LANDETROLog.LogInfo("ImportExport enabled");
					errorAlreadyLogged = false;
				}
			}
            maintenanceSchedule = ImportExportSettings.ImpExpSettingsMgr.Schedule;
            // A new schedule start date reloads the last-run slot from persisted state, so the
            // interval is measured against the stored run and not against the previous schedule.
            if (maintenanceSchedule.StartDate != lastMaintenanceStartTime)
            {
                this.lastMaintenanceTime = selmcrmi.ServiceState.DbOpsStateVars.LastRun;
                lastMaintenanceStartTime = maintenanceSchedule.StartDate;
				LANDETROLog.LogInfo("Start dates reset");
            }
			LANDETROLog.LogInfo("Current start date {0}, interval {1}, last run {2} ; {3}", maintenanceSchedule.StartDate.ToString(), maintenanceSchedule.Interval, lastMaintenanceTime, selmcrmi.ServiceState.DbOpsStateVars.LastRun);
            // Nothing runs before the schedule's start date.
            if (maintenanceSchedule.StartDate > DateTime.Now)
            {
				if (!errorAlreadyLogged)
				{
					LANDETROLog.LogInfo("Start date not reached yet {0}", maintenanceSchedule.StartDate.Date);
					errorAlreadyLogged = true;
				}
                return;
            }

            // Schedule.Interval is in hours; for example 24 gives a one-day TimeSpan.
            TimeSpan maint_interval = new TimeSpan(maintenanceSchedule.Interval, 0, 0);
            DateTime dt = DateTime.Now;

			bool needRerun = false;

            try
            {
                // Throws ApplicationException if another tick holds the lock for more than a
                // second; the catch at the end logs that maintenance is already pending.
                syncLockMaintenance.AcquireWriterLock(1000);
                // Due once the stored slot plus one interval has passed; for example a slot of
                // 02:00 with a 24-hour interval is due from 02:00 the next day.
                if (this.lastMaintenanceTime + maint_interval <= DateTime.Now)
                {
                    NormalOpTimeEncoder encodedTimeFrame = new NormalOpTimeEncoder(maintenanceSchedule.TimeFrame);
                    // The time frame is indexed by a Monday-first weekday and the hour: DayOfWeek
                    // is 0 for Sunday, so (0+6)%7 gives 6 for Sunday and (1+6)%7 gives 0 for
                    // Monday.
                    if (encodedTimeFrame[((int)DateTime.Now.DayOfWeek + 6) % 7, DateTime.Now.Hour] == true)
                    {
                        LANDETROLog.LogInfo("Performing data maintenance...");

                        try
                        {
                            LANDETROLog.LogInfo("Starting data maintenance...");
							List<ImportExportSettings.ImpExpJob> jobs = ImportExportSettings.ImpExpSettingsMgr.GetJobs();
							// Jobs run in the order GetJobs returns them, all stamped with the
							// same dt. The first enabled job that fails stops the rest and records
							// LastRunState 0; disabled jobs are only logged.
							foreach (ImportExportSettings.ImpExpJob job in jobs)
							{
								if (job.Enabled && DbImportExport.JobRunner.RunJob(job, dt))
								{
									LANDETROLog.LogInfo("Job maintenance {0} has been successfully processed", job.Id.GetHashCode().ToString("X"));
								}
								else
								{
									if (job.Enabled)
									{
										LANDETROLog.LogError("Job maintenance {0} has failed. Aborting the rest of maintenance jobs...", job.Id.GetHashCode().ToString("X"));
										needRerun = true;
										break;
									}
									else
									{
										LANDETROLog.LogInfo("Job maintenance {0} disabled", job.Id.GetHashCode().ToString("X"));
									}
								}
							}

							// The schedule is re-read after the jobs, so the slot below is
							// advanced using an interval changed during the run.
							maintenanceSchedule = ImportExportSettings.ImpExpSettingsMgr.Schedule;
							LANDETROLog.LogInfo("Data maintenance ended");
							
							maint_interval = new TimeSpan(maintenanceSchedule.Interval, 0, 0);	
							
                            // Year 1 means there is no recorded run. The slot is then the latest
                            // start date plus a whole number of intervals still before now. For
                            // example, start day 1 08:00, 24 hours and now day 3 10:00 gives day 3
                            // 08:00.
                            if (this.lastMaintenanceTime.Year == 1)
                            {
                                this.lastMaintenanceTime = DateTime.Now;
                                DateTime newInterval = maintenanceSchedule.StartDate;
                                while (newInterval + maint_interval < DateTime.Now)
                                {
                                    newInterval = newInterval + maint_interval;
                                }
                                this.lastMaintenanceTime = newInterval;
								LANDETROLog.LogInfo("Last maintenance time (1): {0}", lastMaintenanceTime);
                            }
                            else
                            {
                                // Advances by exactly one interval rather than to now, so after
                                // several missed intervals later ticks keep finding maintenance
                                // due and run once per tick until the slot catches up, as long as
                                // the time frame allows.
                                this.lastMaintenanceTime = this.lastMaintenanceTime + maint_interval;
								LANDETROLog.LogInfo("Last maintenance time (2): {0}", lastMaintenanceTime);
                            }
                            // Persisting the slot lets a restarted service resume from it via the
                            // constructor.
                            selmcrmi.ServiceState.DbOpsStateVars.LastRun = this.lastMaintenanceTime;

							// LastRunState records 1 when every enabled job succeeded and 0 when
							// one failed; the slot advances in both cases.
							if (false == needRerun)
							{
								selmcrmi.ServiceState.DbOpsStateVars.LastRunState = 1;
							}
							else
							{
								selmcrmi.ServiceState.DbOpsStateVars.LastRunState = 0;
							}
                        }
                        catch (Exception ex)
                        {
                            //service is not likely to work properly
							LANDETROLog.LogInfo("ERROR performing data maintenance {0}, {1}", ex.Message, ex.StackTrace != null ? ex.StackTrace : "");
                        }//end try-catch block
                    }//end if time frame allows maintenance
					else
					{
						LANDETROLog.LogInfo("Data maintenance not allowed now {0}", DateTime.Now.ToString());
					}
                }//end if lastMaintenanceTime + maint_interval <= DateTime.Now
				else
				{
					if (!errorAlreadyLogged)
					{
						LANDETROLog.LogInfo("Interval not elapsed yet {0}", lastMaintenanceTime + maint_interval);
						errorAlreadyLogged = true;
					}
				}

                syncLockMaintenance.ReleaseWriterLock();
            }
            catch (ApplicationException)
            {
                LANDETROLog.LogInfo("Maintenance already pending..");
            }
            return;
        }


		/// <summary>
		/// The System.Timers signature has an empty body.
		/// </summary>
		public void TimerElapsed(Object sender, System.Timers.ElapsedEventArgs e)
		{
			
		}

		/// <summary>
		/// Check if there are new orders to process
		/// </summary>
		public void TimerElapsed(Object sender)
		{
			// Runs the scan loop. Each pass takes syncLock, reloads the schedule through
			// CheckCRMIValues at most every 15 seconds, and dispatches the orders of every group
			// whose nextScan has passed. It then releases the lock and sleeps five seconds. With a
			// non-null sender it also reads scan-now requests first and returns after one pass.
			// When serviceClosing ends the loop, it may show licenseMessage and then stops the
			// service.
			DateTime now = DateTime.Now;

			this.lastCRMICheck = new DateTime(1, 1, 1);

			while (!serviceClosing)
			{
				now = DateTime.Now;
				try
				{
                    LANDETROLog.LogInfo("Check settings");
					// only one thread can hold the lock at a given time
					if (syncLock.IsWriterLockHeld)
					{
						LANDETROLog.LogInfo("Lock already held. Returning...");
					}
					try
					{
						// Throws if the lock is not obtained within one second; the pass is then
						// retried after a one-second pause, and the finally below releases
						// nothing.
						syncLock.AcquireWriterLock(1000);
					}
					catch (Exception except)
					{
						LANDETROLog.LogWarning(except.Message);
						Thread.Sleep(1000);
						continue;
					}

					LANDETROLog.LogInfo("Check the lock");
					if (false == syncLock.IsWriterLockHeld)
					{
						LANDETROLog.LogInfo("Lock not held");
						Thread.Sleep(1000);
						continue;
					}

					// Returning here ends the thread without calling service.Stop; the finally
					// still releases the lock.
					if (stopProcessingOrders)
					{
						LANDETROLog.LogInfo("Service closes and doesn't process orders anymore");
						return;
					}

					// Only one-shot calls re-read reset.dat here; the looping thread reads it only
					// once, in the constructor.
					if (sender != null)
					{
						this.FillComputersToScanNow();
						LANDETROLog.LogInfo("SCAN NOW CALLED");
					}

					timeInterval = now - lastCRMICheck;

					// For example, with lastCRMICheck at 10:00:00, passes at 10:00:05 and 10:00:10
					// skip the check and the one at 10:00:15 runs it.
					if (timeInterval.TotalSeconds >= INTERVAL_OF_CRMI_CHECK)
					{
						lastCRMICheck = now;
						LANDETROLog.LogInfo("CHECKING CRMI...");
						// CheckCRMIValues does no locking of its own; syncLock keeps other passes
						// out and lock(this) keeps it apart from CheckLicense. Its exceptions are
						// logged so the loop keeps running.
						lock (this)
						{
							try
							{
								CheckCRMIValues();
							}
							catch (Exception exc)
							{
								LANDETROLog.LogInfo("Exception checking crmi {0}, {1}", exc.Message, exc.StackTrace == null ? "" : exc.StackTrace);
							}
						}
					}

					LANDETROLog.LogInfo("list of scan now cleared");
					// Cleared on every pass, including passes where the 15-second check was
					// skipped, so a scan-now request only takes effect if it is present when
					// CheckCRMIValues runs.
					lstComputerIDsToScanNow.Clear();

					if (null == serviceProvider)
					{
						LANDETROLog.LogWarning("NULL SP");
						serviceClosing = true;
						return;
					}
					
					// get next scan times for the computer groups

					GroupStats.GroupStatsMgr gstat = new GroupStats.GroupStatsMgr();
					// The persisted next-scan times are loaded once per pass and written back in
					// the finally below as groups are rescheduled.
					Dictionary<string, DateTime> dict = gstat.GetGroupInfos();

					/*
					* Goes through the scan schedule, if it need to run then 
					* issues a selm command (using the dispatcher object)
					*/

					LANDETROLog.LogInfo("ISSUING ORDERS...");

					foreach (ScheduleGroup group in orderSchedule)
					{
						// Real-time groups start with nextScan at now, so they run on the first
						// pass after each rebuild.
						if (DateTime.Now > group.nextScan)
						{
                            try
                            {
                                ArrayList orders = new ArrayList();
                                bool winEnded = false;
                                bool w3Ended = false;
                                int iOrder = 0;

                                // Walks the Windows orders and the W3C orders side by side with
                                // one index until both run out. For example, 3 Windows orders and
                                // 1 W3C order take three rounds: the W3C order goes out in round
                                // one and the three Windows copies go out together after the loop.
                                IEnumerator winEnum = group.scanOrders.Values.GetEnumerator();
                                winEnum.Reset();

                                IEnumerator w3Enum = group.scanW3COrders.Values.GetEnumerator();
                                w3Enum.Reset();

                                while (!winEnded || !w3Ended)
                                {
                                    // Returning here still runs both finally blocks, so the group
                                    // is rescheduled and the lock is released.
                                    if (stopProcessingOrders)
                                    {
                                        LANDETROLog.LogInfo("Service closes current orders aborted");
                                        return;
                                    }
                                    if (iOrder >= group.scanOrders.Values.Count)
                                    {
                                        winEnded = true;
                                    }
                                    else
                                    {
                                        winEnum.MoveNext();

                                        ScanOrder order = (ScanOrder)winEnum.Current;
                                        // Each run sends a fresh copy with new job ids, so the
                                        // stored template in the schedule is never dispatched
                                        // itself. The copy always resumes from the last collected
                                        // event, even if a scan-now 'r' request cleared that flag
                                        // on the template.
                                        ScanOrder newOrder = new ScanOrder();
                                        newOrder.MachineName = order.MachineName;
                                        newOrder.RealtimeScanRequired = order.RealtimeScanRequired;
                                        newOrder.NumberOfEventsToCollect = order.NumberOfEventsToCollect;
                                        newOrder.ArchiveAll = order.ArchiveAll;
                                        newOrder.ArchiveToFiles = order.ArchiveToFiles;
                                        newOrder.DeleteEventAfterCollection = order.DeleteEventAfterCollection;
                                        newOrder.ResumeFromTheLastCollectedEvent = true;

                                        newOrder.ScanLogs = new ArrayList();
                                        newOrder.JobIDs = new ArrayList();
                                        for (int k = 0; k < order.ScanLogs.Count; k++)
                                        {
                                            monitorop.MonitorData.JobInfo job = new monitorop.MonitorData.JobInfo();
                                            newOrder.ScanLogs.Add(order.ScanLogs[k]);
                                            // Job ids are the hash of a new GUID string written in
                                            // hex, so each has at most eight hex digits; one
                                            // monitor notification is registered per log before
                                            // the order is dispatched.
                                            job.JobId = System.Guid.NewGuid().ToString().GetHashCode().ToString("X");
                                            newOrder.JobIDs.Add(job.JobId);
                                            job.Progress = 0;
                                            job.Started = false;
                                            job.StartTime = System.DateTime.Now;
                                            job.TargetComputer = order.MachineName;
                                            job.TargetLog = (string)order.ScanLogs[k];
                                            monitorop.MonitorDataManager.AddNotificationObject(job);
                                        }
                                        LANDETROLog.LogInfo("Start processing win events for {0}, first jobID {1}", newOrder.MachineName, ((newOrder.JobIDs.Count>0) ? (string)newOrder.JobIDs[0] : "N/A"));
                                        orders.Add(newOrder);
                                    }

                                    if (iOrder >= group.scanW3COrders.Values.Count)
                                    {
                                        w3Ended = true;
                                    }
                                    else
                                    {
                                        // Unlike Windows orders, each W3C copy is dispatched at
                                        // once with its own job id and notification; only
                                        // ChunkSize and ComputerName are copied from the template.
                                        w3Enum.MoveNext();
                                        W3celffDP.W3celffScanStart w3ss = (W3celffDP.W3celffScanStart)w3Enum.Current;
                                        W3celffDP.W3celffScanStart w3ssNew = new W3celffDP.W3celffScanStart();

                                        w3ssNew.ChunkSize = w3ss.ChunkSize;
                                        w3ssNew.ComputerName = w3ss.ComputerName;
                                        LANDETROLog.LogInfo("Start processing W3C events for {0}", w3ss.ComputerName);
                                        monitorop.MonitorData.JobInfo job = new monitorop.MonitorData.JobInfo();
                                        job.JobId = System.Guid.NewGuid().ToString().GetHashCode().ToString("X");
                                        w3ssNew.JobId = job.JobId;
                                        job.Progress = 0;
                                        job.Started = false;
                                        job.StartTime = System.DateTime.Now;
                                        job.TargetComputer = w3ss.ComputerName;
                                        job.TargetLog = "W3C";
                                        monitorop.MonitorDataManager.AddNotificationObject(job);
                                        serviceProvider.ProcessData(typeof(W3celffDP.W3celffScanStart).Name, w3ssNew, false, "Main", false);
                                    }
                                    ++iOrder;
                                }

                                // Windows orders for the whole group go to the dispatcher as one
                                // list. With currentMachineIsVista false, as the constructor sets
                                // it, they are sent under the ScanOrder name.
                                if (orders.Count > 0)
                                {
                                    if (false == this.currentMachineIsVista)
                                    {
                                        serviceProvider.ProcessData(typeof(ScanOrder).Name, orders, false, "Main", false);
                                    }
                                    else
                                    {
                                        serviceProvider.ProcessData(typeof(VistaProtocols).Name, orders, false, "Main", false);
                                    }
                                }
                            }
                            finally
                            {
                                // Runs even if building or dispatching fails, so a failing group
                                // is retried one interval later rather than on every pass.
                                // scanInterval is in seconds, so 300 means five minutes.
                                group.nextScan = DateTime.Now.AddSeconds(group.scanInterval);

								// A group missing from the persisted table is added with its new
								// time; a real-time group (5 seconds or less) is added but not
								// saved by itself.
								if (!dict.ContainsKey(group.computerGroup.Name))
								{
									dict.Add(group.computerGroup.Name, group.nextScan);
								}

								// Only scheduled groups save their next time, and the whole table
								// is written once per due group, so a restart can resume their
								// timing.
								if (group.scanInterval > 5)
								{
                                    dict[group.computerGroup.Name] = group.nextScan;
                                    gstat.SetGroupInfos(dict);
                                }
							}
                        }						
					}					
				}
				finally
				{
					// Runs on every path out of the pass, including continue and return, so
					// syncLock is never left held.
					LANDETROLog.LogInfo("Releasing lock, held {0}", syncLock.IsWriterLockHeld ? "Yes" : "No");
					if (syncLock.IsWriterLockHeld)
					{
						syncLock.ReleaseWriterLock();
					}
				}

				// Scheduling logic
				if (null != sender) return;

				Thread.Sleep(5000);
            }
			if (serviceClosing)
			{
				// Shown as a service notification so the message reaches the interactive desktop
				// from a service; an empty message means a stop without a box.
				if (licenseMessage.Length > 0)
				{
				    System.Windows.Forms.MessageBox.Show(licenseMessage + " Service will stop. Please contact sales at www.vendor.example for a new license.",
						"EventsManager Processor Service", System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1,
						System.Windows.Forms.MessageBoxOptions.ServiceNotification);
				}
				// Reached only when serviceClosing ended the loop (license check, computer limit
				// or a null dispatcher), not after stopProcessingOrders.
				service.Stop();
            }
		}

		/// <summary>
		/// Check the crmi values and update the order schedule
		/// NOTE: this function doesn't care about multithreading this should be handled by outer code
		/// </summary>
		private void CheckCRMIValues()
		{
			// cnt marks how far the rebuild got and is written into the error log if an exception
			// escapes; cntComps counts enabled computers across all groups for the license limit.
			long cnt = 1L;
			long cntComps = 0L;

			try
			{

				// check if CRMI has changed and if not return
				DateTime dt = ConfigMgr.LastUIActivity;

				if (dt == this.lastCRMIModification)
				{
					if (this.lstComputerIDsToScanNow.Count <= 0)
					{
						return;
					}
					// Scan-now requests force a refresh and a rebuild even without a UI change,
					// since the orders for those computers are issued while the schedule is
					// rebuilt.
					ConfigMgr.RefreshSettings();
					dt = ConfigMgr.LastUIActivity;
					if (dt != this.lastCRMIModification)
					{
						LANDETROLog.LogInfo("CRMI CHANGE AND SCAN NOW DETECTED {0}", dt.ToLongTimeString());
					}
					else
					{
						LANDETROLog.LogInfo("ONLY COMPUTERS TO SCAN NOW DETECTED");
					}
				}
				else
				{
					LANDETROLog.LogInfo("CRMI CHANGE DETECTED {0}", dt.ToLongTimeString());
					ConfigMgr.RefreshSettings();
				}
				
				cnt = 2L;
				
				// Recorded before the rebuild, so a failure later in this method is not retried
				// until LastUIActivity changes again or a scan-now request arrives.
				lastCRMIModification = dt;
				
				ResStrings rs = new ResStrings();
				rs.SetModule("selmcrmi");

            
				cnt = 3L;
				// Listener state machine: a running syslog server is stopped if both UDP and TCP
				// are disabled or the license lacks syslog, and restarted if either port changed.
				// A stopped one is started when either transport is enabled and the license allows
				// it. The SNMP block below follows the same rules.
				if (syslogServerStarted) 
				{
                    if ((NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Enabled != "1" &&
                        !NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TCPEnabled) ||
						false == licenseValidator.HasSyslog)
					{
						LANDETROLog.LogInfo("Stopping syslog server");
						// The stop is dispatched with the last flag set to true while the starts
						// pass false, so the stop goes through differently from the start.
						serviceProvider.ProcessData(typeof(SyslogDataProtocols.SyslogStopServer).Name, "x", false, "Main", true);
						syslogServerStarted = false;
					}
					else if (syslogPort != NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Port ||
                            this.syslogTCPPort != NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TCPPort)
					{
						//Restart
						serviceProvider.ProcessData(typeof(SyslogDataProtocols.SyslogStopServer).Name, "x", false, "Main", true);
						serviceProvider.ProcessData(typeof(SyslogDataProtocols.SyslogStartServer).Name, "x", false, "Main", false);
						syslogPort = NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Port;
                        LANDETROLog.LogInfo("Restarted syslog server on port udp {0}, {1}", syslogPort, this.syslogTCPPort);
                    }					
				}
				else if (NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Enabled == "1" || NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TCPEnabled)
				{
					//start syslog
					if (licenseValidator.HasSyslog)
					{
						syslogPort = NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Port;
                        this.syslogTCPPort = NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TCPPort;
                        LANDETROLog.LogInfo("Starting syslog server on port udp {0}, {1}", syslogPort, this.syslogTCPPort);
						serviceProvider.ProcessData(typeof(SyslogDataProtocols.SyslogStartServer).Name, "x", false, "Main", false);
						syslogServerStarted = true;
					}
				}

				//// snmp			
				if (snmpServerStarted) 
				{
                    if ((NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.Enabled != "1" &&
                        !NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.TcpEnabled) ||
						false == licenseValidator.HasSNMPTraps)
					{
						LANDETROLog.LogInfo("Stopping snmp server");
						serviceProvider.ProcessData("SNMPTrapsStopListening", null, false, "Main", false);
						snmpServerStarted = false;
					}
					else if (this.snmplogPort != NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.Port || 
                            this.snmplogTCPPort != NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.TcpPort)
					{
						//Restart
						serviceProvider.ProcessData("SNMPTrapsStopListening", null, false, "Main", false);
						serviceProvider.ProcessData("SNMPTrapsStartListening", null, false, "Main", false);
						snmplogPort = NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.Port;
                        snmplogTCPPort = NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.TcpPort;
						LANDETROLog.LogInfo("Restarted snmp server on ports {0}, {1}", this.snmplogPort, this.snmplogTCPPort);
					}
				}
                else if (
                    NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.Enabled == "1" ||
                    NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.TcpEnabled
                    )
				{
					//start snmp
					if (licenseValidator.HasSNMPTraps)
					{
						snmplogPort = NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.Port;
                        this.snmplogTCPPort = NSESMSettings.NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.TcpPort;
						LANDETROLog.LogInfo("Starting snmp server on ports {0}, {1} ", this.snmplogPort, this.snmplogTCPPort);
						serviceProvider.ProcessData("SNMPTrapsStartListening", null, false, "Main", false);
						snmpServerStarted = true;
					}
				}

				// Sent on every refresh: "StopScan" without the SQL audit feature, otherwise
				// "ReadSettingsAndScan".
				if (false == licenseValidator.HasSQLAudit)
				{
					serviceProvider.ProcessData("StopScan", null, false, "Main", false);
				}
				else
				{
					serviceProvider.ProcessData("ReadSettingsAndScan", null, false, "Main", false);
				}
                  
				// The schedule is rebuilt from scratch, so a group or computer removed in the
				// settings stops being scanned; if an exception stops the rebuild, only the groups
				// finished so far remain.
				orderSchedule.Clear();
				cnt = 4L;

				RulesSettings.RulesManager rmgr = new RulesSettings.RulesManager();
					
				GroupStats.GroupStatsMgr gstat = new GroupStats.GroupStatsMgr();
				Dictionary<string, DateTime> dict = gstat.GetGroupInfos();
				
				foreach (ComputerGroupInfo cg in compManager.GetComputersGroups())
				{
					// Disabled groups get no ScheduleGroup, so none of their computers are scanned
					// or counted against the license.
					if (cg.Enabled == false)
					{
						LANDETROLog.LogInfo("Group {0} is DISABLED", cg.Name);
						continue;
					}
	
					cnt = 5L;

						ScheduleGroup group = new ScheduleGroup();

						group.scanInterval = cg.ScanFrequency;

						// ScanFrequency of 5 or less marks real-time scanning with nextScan at
						// now. Longer intervals take the persisted next-scan time, so a settings
						// change does not reset the group's timing; a group with no saved time
						// runs at once.
						if (cg.ScanFrequency <= 5)
						{
							LANDETROLog.LogInfo("Group {0} requires real time scanning", cg.Name);
							group.realTimeScanning = true;
							group.nextScan = DateTime.Now;
						}
						else
						{
							group.realTimeScanning = false;

							if (dict.ContainsKey(cg.Name))
							{
								group.nextScan = dict[cg.Name];
							}
							else
							{
								group.nextScan = DateTime.Now;
								LANDETROLog.LogWarning("Cannot retrieve the next scan date time for machine {0}", cg.Name);
							}
						}
						cnt = 6L;
						group.computerGroup = cg;

						List<ComputerInfo> computers = compManager.GetComputers(cg.Id);

						cnt = 7L;
						ProfilesSettings.ProfilesManager pmg = new ProfilesSettings.ProfilesManager();
					
						cnt = 8L;
						// Builds one ScanOrder per enabled computer. The log list, purge, archive
						// and W3C folder settings come from the computer, or from its group when
						// the computer inherits them.
						foreach (ComputerInfo comp in computers)
						{
							// Create a scan order for eachcomputer
							cnt = 9L;
							// Gets the order only when the computer is in the scan-now list, and
							// is then dispatched right away at the end of this iteration.
							ArrayList machineOrders = new ArrayList();
							if (comp.Enabled == true)
							{
                                if (false == this.licenseValidator.IsUnlimited)
                                {
                                    // Enabled computers are counted across all groups. For
                                    // example, with 10 allowed, the 11th sets licenseMessage and
                                    // serviceClosing and returns; the current group is then left
                                    // out of orderSchedule.
                                    if (++cntComps > licenseValidator.ComputersAllowed)
                                    {
										LANDETROLog.LogWarning("Computer limit ({0})reached; no further computer will be scanned", licenseValidator.ComputersAllowed);
										this.licenseMessage = "Number of computers allowed to be scanned (" + licenseValidator.ComputersAllowed.ToString() + ") exceeded.";
										serviceClosing = true;
										return;
                                    }
                                }
                                cnt = 10L;
								LANDETROLog.LogInfo("COMPUTER {0}, real time scanning requested: {1}", comp.Name, group.realTimeScanning);
                                //create a common scan order
                                ScanOrder machineOrder = new ScanOrder();
                                machineOrder.RealtimeScanRequired = group.realTimeScanning;
                                machineOrder.DeleteEventAfterCollection = comp.WindowsPurgeEvents;

                                machineOrder.MachineName = comp.Name;

                                machineOrder.ScanLogs = new ArrayList();
                                machineOrder.JobIDs = new ArrayList();

								machineOrder.ArchiveAll = comp.WindowsArchiveAllEvents;
							
								// Bit 0 of AutoArchive turns on archiving to files: 3 & 1 gives
								// true, 2 & 1 gives false.
								machineOrder.ArchiveToFiles = (comp.AutoArchive & 1) > 0;

								List<Guid> cg_log = comp.WindowsEventsLogs;

								cnt = 11L;
                                List<string> comp_folders = comp.W3CFolders;

								cnt = 12L;
								// Inheriting Windows event settings replaces the purge, archive
								// and file-archive flags and the log list with the group's values.
								if (comp.WindowsEventsInheritSettings)
								{
									machineOrder.DeleteEventAfterCollection = cg.WindowsPurgeEvents;
									machineOrder.ArchiveAll = cg.WindowsArchiveAllEvents;
									machineOrder.ArchiveToFiles = (cg.AutoArchive & 1) > 0;
									cg_log = cg.WindowsEventsLogs;
								}
								cnt = 13L;
								if (comp.W3CInheritSettings)
								{
									comp_folders = cg.W3CFolders;
								}
								cnt = 14L;

								machineOrder.ResumeFromTheLastCollectedEvent = true;

								string machine_log_name = "";
								
								// Each log GUID is turned into its name; a name already listed is
								// skipped. ScanLogs and JobIDs grow together, so JobIDs[i] always
								// belongs to ScanLogs[i], which the scan-now block relies on.
								foreach (Guid machine_log in cg_log)
                                {
									cnt = 15L;
									machine_log_name = DbStructure.DbStructureInfo.GetLogNameFromId(machine_log);

                                    LANDETROLog.LogInfo("COMPUTER {0}, LOG {1}", comp.Name, machine_log_name);
                                   
                                    if (machineOrder.ScanLogs.IndexOf(machine_log_name) != -1)
                                    {
                                        LANDETROLog.LogInfo("COMPUTER {0}, {1} already added", comp.Name, machine_log_name);
                                        continue;
                                    }

									cnt = 16L;

                                    machineOrder.ScanLogs.Add(machine_log_name);
                                    machineOrder.JobIDs.Add(System.Guid.NewGuid().ToString().GetHashCode().ToString("X"));
                                    cnt = 17L;
								}// end of foreachLog

								cnt = 18L;

								// check W3celff
                                if (comp_folders.Count > 0 && this.licenseValidator.HasW3CLogs)
								{
                                   LANDETROLog.LogInfo("W3C list count {0}", comp_folders.Count);
                                    
									// Keyed by computer name, so a second enabled computer with
									// the same name in this group keeps the first order.
									if (!group.scanW3COrders.ContainsKey(comp.Name))
									{
										// create a new order
										W3celffDP.W3celffScanStart w3ss = new W3celffDP.W3celffScanStart();
										w3ss.StopScanIfRunning = true;
										w3ss.ComputerName = comp.Name;
                                        w3ss.JobId = System.Guid.NewGuid().ToString().GetHashCode().ToString("X");
										
										group.scanW3COrders.Add(comp.Name, w3ss);
                                        
										LANDETROLog.LogInfo("W3C ORDER FOR MACHINE {0} SCHEDULED TO RUN AT {1} {2}", comp.Name, group.nextScan.ToShortDateString(), group.nextScan.ToLongTimeString());
							
										// A scan-now request sends this W3C order at once, with a
										// monitor notification using the order's own job id.
										if (lstComputerIDsToScanNow.ContainsKey(comp.Id.ToString()))
                                        {
                                            LANDETROLog.LogInfo("Start processing W3C events for {0}", w3ss.ComputerName);
                                            monitorop.MonitorData.JobInfo job = new monitorop.MonitorData.JobInfo();
                                            job.JobId = w3ss.JobId;
                                            job.Progress = 0;
                                            job.Started = false;
                                            job.StartTime = System.DateTime.Now;
                                            job.TargetComputer = w3ss.ComputerName;
                                            job.TargetLog = "W3C";
                                            monitorop.MonitorDataManager.AddNotificationObject(job);
                                            LANDETROLog.LogInfo("SCAN NOW : Start processing W3C events for {0}, job id {1}", w3ss.ComputerName, job.JobId);
                                            serviceProvider.ProcessData(typeof(W3celffDP.W3celffScanStart).Name, w3ss, false, "Main", false);

                                        }
									}
								}

								cnt = 19L;

								// Computers with no logs get no Windows order.
								if (machineOrder.ScanLogs.Count > 0)
								{
									// Hashtable.Add throws if another computer in this group with
									// logs has the same name; the outer catch then logs cnt 19 and
									// the rebuild stops at this point.
									group.scanOrders.Add(comp.Name, machineOrder);
									
									LANDETROLog.LogInfo("EVT ORDER FOR MACHINE {0} SCHEDULED TO RUN AT {1} {2}", comp.Name, group.nextScan.ToShortDateString(), group.nextScan.ToLongTimeString());
									
									LANDETROLog.LogInfo("Computer id {0}, current count on list of machines to be scanned now {1}", 
													comp.Id.ToString(), this.lstComputerIDsToScanNow.Count);
									// if it's a single machine request append it with high priority
									if (lstComputerIDsToScanNow.ContainsKey(comp.Id.ToString()))
									{
										// This changes the object stored in group.scanOrders, so
										// later scheduled copies of this order also carry
										// RealtimeScanRequired true.
										machineOrder.RealtimeScanRequired = true;
                                        for (int i = 0; i < machineOrder.ScanLogs.Count; i++)
                                        {
                                            monitorop.MonitorData.JobInfo job = new monitorop.MonitorData.JobInfo();
                                            job.JobId = (string)machineOrder.JobIDs[i];
                                            job.Progress = 0;
                                            job.Started = false;
                                            job.StartTime = System.DateTime.Now;
                                            job.TargetComputer = machineOrder.MachineName;
                                            job.TargetLog = (string)machineOrder.ScanLogs[i];
                                            monitorop.MonitorDataManager.AddNotificationObject(job);
                                        }
                                        // An 'r' request makes this immediate scan start over
                                        // instead of resuming from the last collected event;
                                        // scheduled copies made in TimerElapsed set resuming back
                                        // on.
                                        if ((char)lstComputerIDsToScanNow[comp.Id.ToString()] == 'r')
                                        {
                                            machineOrder.ResumeFromTheLastCollectedEvent = false;
                                        }
										machineOrders.Add(machineOrder);
										LANDETROLog.LogInfo("SCAN NOW : Start processing win events for {0}, first job id {1}", machineOrder.MachineName, machineOrder.JobIDs[0]);
									}
								}
								else
								{
									LANDETROLog.LogInfo("COMPUTER {0} - no logs to scan", comp.Name);
								}

								cnt = 20L;
							}
							else
							{
								LANDETROLog.LogInfo("Computer {0} is DISABLED", comp.Name);
							}

							// The one-order list is sent at once, outside the group's schedule,
							// under the same dispatch name as scheduled orders.
							if (machineOrders.Count > 0)
							{
                                if (false == this.currentMachineIsVista)
                                {
                                    serviceProvider.ProcessData(typeof(ScanOrder).Name, machineOrders, false, "Main", false);
                                }
                                else
                                {
                                    serviceProvider.ProcessData(typeof(VistaProtocols).Name, machineOrders, false, "Main", false);
                                }
							}
						}// end for each computer in the group
						// A group is added only after all its computers are processed, so an early
						// return or an exception leaves it out.
						orderSchedule.Add(group);
				}
			}
            catch (Exception ex)
            {
				// cnt in the message shows the last step reached, for example 15 for a failure
				// while resolving a log name.
				LANDETROLog.LogError("Unexpected error checking CRMI values {0}, error check {1}, {2}", ex.ToString(), cnt, ex.StackTrace != null ? ex.StackTrace : "");
			}
		}
	}
}
