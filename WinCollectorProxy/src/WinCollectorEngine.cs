/*
 * Runs Windows event-log collection. Initialize starts the extractor, resolves branding strings
 * and starts two pools of worker threads: one drains a normal order queue and a smaller one drains
 * a real-time queue. ProcessData receives lists of ScanOrder objects, lets only one order per
 * machine in at a time through currentScannedMachines, and enqueues them. Each worker dequeues an
 * order and runs ScanMachine, which builds a newline-separated request per log, pulls result text
 * from the extractor and forwards it as alerts through the plugin service provider. Per-log
 * progress is loaded before each machine scan and saved after it, so resumed scans continue from
 * the last collected event. Initialize must run before ProcessData, and UnInitialize sets the flag
 * that ends the worker loops.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Collections;
using System.ServiceModel;
using System.Data;
using System.Data.Common;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Runtime.Serialization.Formatters.Soap;
using System.Collections.Generic;
using System.Diagnostics;

using monitorop;
using collectorprotocols;
using selmcrmi;
using alvelix;
using NSContainer = NSESMSettings.NSAdvancedSettings.NSEvtExtractor;
using selmcrmi.MboxKey;

using EvtStats;
using selmcrmi.PlannedDownTime;
using selmcrmi.EvtScanStats;
using EvtMgrs;
using selmcrmi.DbStructure;
using Timer= System.Windows.Forms.Timer;
using NSESMSettings;
using System.Net.NetworkInformation;
using selmcrmi.ProfilesSettings;

using selmcrmi.ComputersSettings;
using EvtProtos;

using selmcrmi.ImportExportSettings;
using Logger;

public class WinCollectorEngine
{

	public LicenseInfo licenseInfo;
	protected string implementorName = "Collector";
	/// <summary>
	/// Service provider taken from the configuration object in Initialize; ParseAndSendResults
	/// sends every batch of scan results through it.
	/// </summary>
	protected IPluginInterface sp;
	protected ConfigurationObject configurator;

	/// <summary>
	/// Set by UnInitialize. Worker loops exit once they see it, ProcessData refuses new orders, and
	/// ScanMachine stops before starting its next log.
	/// </summary>
	protected bool isInstanceClosing;

	/// <summary>
	/// Maps each machine with a queued or running order to null for an ordinary scan, or to the
	/// first job ID of a reset scan that has claimed the machine. ProcessData adds entries,
	/// ThreadProc removes them after each scan, and all writes happen under lock(this).
	/// </summary>
	protected Hashtable currentScannedMachines = null;

	protected const uint ERROR_LICENSE_MISSMATCH = 0xFFFFFFFE;

	protected const int UNKNOWN_OS = 0;
	protected const int WIN_OS_SERVER =			0x01;
	protected const int WIN_OS_WORKSTATION =	0x02;
	protected const int NON_WIN_OS =			0x04;
	protected const int DEFAULT_SERVER =		0x08;
	
		
	/// <summary>
	/// Bit flags summed into the options line of the request. For example, ArchiveAll plus
	/// ArchiveToFiles gives 1 + 2 = 3, neither gives 4, and files only gives 4 + 2 = 6.
	/// </summary>
	protected const int ARCHIVE_ALL_TO_DB		= 0x01;
	protected const int ARCHIVE_ALL_TO_FILES	= 0x02;
	
	protected const int PROCESS_THROUGH_RULES	= 0x04;

	/// <summary>
	/// Caches the Guid looked up from the database structure for each log name, so each name is
	/// looked up once per engine instance.
	/// </summary>
	protected Hashtable logCorrespondenceTable = null;

	/// <summary>
	/// Shared resource lookup whose current module is switched by SetModule. Every
	/// SetModule/GetString pair runs under lock(this) so that concurrent callers don't read from
	/// each other's module.
	/// </summary>
	protected ResStrings resStrings = new ResStrings();

	/// <summary>
	/// Both queues are synchronized wrappers. Code in this class also locks the wrapper object
	/// itself so that a Count check and the following Dequeue happen as one step.
	/// </summary>
	protected Queue orderQueue;
	protected Queue realTimeOrderQueue;

	/// <summary>
	/// Size of the normal worker pool. For example, a setting of 8 gives 8/2 + 1 = 5 normal threads
	/// and 5/2 + 1 = 3 real-time threads, and 3 is also the real-time queue limit in ProcessData.
	/// </summary>
	protected int NUMBER_OF_THREADS = (NSAdvancedSettings.NSPerformance.O_Performance.WinW3CScannThreads / 2) + 1;

	/// <summary>
	/// True only after SetExtractorState returned 0. ThreadProc clears it after a critical scan
	/// result, and ProcessData then reinitializes lazily.
	/// </summary>
	protected bool isExtractorInitialized = false;

	protected string debugFolder;
	protected GlobalConfig config;

	/// <summary>
	/// Copied from the LastNEvents setting in Initialize and sent on each scan request; it stays 0
	/// if the setting can't be converted.
	/// </summary>
	protected uint lastEventsNo = 0;

	/// <summary>
	/// Running total of the character lengths of all result strings sent, used only for logging.
	/// </summary>
	protected int totalSizeOfSentAlerts;

	#region kernel32
	
	[DllImport("kernel32.dll", SetLastError = true)]
	static extern IntPtr LocalFree(IntPtr hMem);
    #endregion

	#region EvtExtractor.dll

	// EvtExtractor.dll and EvtLogic.dll are the product's own modules, written in C# (EvtExtractor.cs,
	// EvtLogic.cs): these lines call them in place of the native imports.

	//[DllImport("EvtExtractor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
	private static int GetStringValues(ref IntPtr p_strValueName, [MarshalAs(UnmanagedType.LPWStr)]  string p_strValue) { return EvtExtractor.GetStringValues(ref p_strValueName, p_strValue); }

	//[DllImport("EvtExtractor.dll", CharSet = CharSet.Unicode, SetLastError = true,CallingConvention=CallingConvention.StdCall)]
	private static int SetExtractorState([MarshalAs(UnmanagedType.LPWStr)]  string p_strParams, int p_dwDebugEnabled,int p_dwMemoryLimit, int p_dwDelay) { return EvtExtractor.SetExtractorState(p_strParams, p_dwDebugEnabled, p_dwMemoryLimit, p_dwDelay); }

	//[DllImport("EvtExtractor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
	private static void LMLocalFree(IntPtr p_pPointer) { EvtExtractor.LMLocalFree(p_pPointer); }

	//[DllImport("EvtExtractor.dll", CharSet= CharSet.Unicode, SetLastError= true)]
	private static uint InitScanMachine([MarshalAs(UnmanagedType.LPWStr)] string p_strInitParams,ref uint p_dwOSType) { return EvtExtractor.InitScanMachine(p_strInitParams, ref p_dwOSType); }

	//[DllImport("EvtExtractor.dll", CharSet= CharSet.Unicode, SetLastError= true)]
	private static void UnInitScanMachine([MarshalAs(UnmanagedType.LPWStr)] string p_strInitParams) { EvtExtractor.UnInitScanMachine(p_strInitParams); }

	//[DllImport("EvtExtractor.dll", CharSet = CharSet.Unicode, SetLastError= true)]
	private static IntPtr GetScannedEvents(uint p_dwScanKey, uint p_dwEventsCount,ref IntPtr p_pstrNotificationMessage) { return EvtExtractor.GetScannedEvents(p_dwScanKey, p_dwEventsCount, ref p_pstrNotificationMessage); }

	#endregion


	#region EvtLogic.dll

	//[DllImport("EvtLogic.dll", CharSet= CharSet.Unicode, SetLastError= true)]
	private static void LMLocalLogicFree(IntPtr p_pPointer) { EvtLogic.LMLocalLogicFree(p_pPointer); }

	#endregion

	public string ImplementorName
    {
        get
        {
			return this.implementorName;
        }
    } 

		
	/// <summary>
	/// Returns 1 for a null argument and 0xFFFFFFFF on any exception or branding failure. Otherwise
	/// it returns SetExtractorState's result, so a nonzero value can come back even though the
	/// worker threads were started.
	/// </summary>
	public ulong Initialize(object initializeObject)
	{

		if(initializeObject == null)
		{
			return 1;
		}

		string initParams;
		ulong initResult;

		try
		{
			LANDETROLog.LogInfo("Initializing engine...");
		
			configurator = (ConfigurationObject)initializeObject;
			this.sp = configurator.ServiceProvider;
		
			this.logCorrespondenceTable = new Hashtable();

			orderQueue= Queue.Synchronized(new Queue());
			realTimeOrderQueue = Queue.Synchronized(new Queue());

			this.config = new GlobalConfig();
			debugFolder = config.DebugFolder;
			// The three init parts are joined with '+'.
			initParams = ImpExpSettingsMgr.EsmInstanceId + "+" +debugFolder + "+" + config.DataFolder;

			LANDETROLog.LogInfo("Params for extractor {0}, thread number {1}, delay value {2}", initParams, NUMBER_OF_THREADS, GlobalConfig.DelayValue);

			// The memory-limit argument is 327680 * 1024 = 335544320.
			initResult = (ulong) SetExtractorState(initParams,config.Debug?1:0,327680 * 1024, GlobalConfig.DelayValue);
			isExtractorInitialized = (initResult == 0)?true:false;

			IntPtr strPtr = IntPtr.Zero;

			// Called with an empty string to obtain the list of branding value names; a return of
			// 1 means strPtr now points at that list.
			int cc = GetStringValues(ref strPtr, "");
			
			string allStrings = "";
			bool readValues =false;
			bool readModule = false;
			string moduleName = "";
			string valueName = "";
 
			if (cc == 1)
			{
				string all = System.Runtime.InteropServices.Marshal.PtrToStringAuto(strPtr);

				try
				{
					// Holds lock(this) because SetModule changes resStrings state that
					// SendToMonitor also switches.
					lock(this)
					{
						// The text is a series of '@module' and '#value' markers. A name is
						// resolved only when the next '@' or '#' is read. For example, "@m#a#b#"
						// sets module m and appends "#" plus the lookup of a, then "#" plus the
						// lookup of b.
						foreach(char c in all)
                        {
							if (c=='@')
                            {
								readModule = true;
								moduleName ="";

								if(readValues)
                                {
									allStrings += "#"+resStrings.GetString(valueName);
									valueName = "";
                                }
								readValues =false;
                            }

							else if(c=='#')
                            {
								if (readModule)
                                {
									resStrings.SetModule(moduleName);
                                }
								readModule = false;

								if(readValues)
                                {
									allStrings += "#"+resStrings.GetString(valueName);
									valueName = "";
                                }
								readValues =true;
                            }

							else  if (readModule)
                            {
								moduleName += c;
                            }

							else if (readValues)
                            {
								valueName += c;
                            }

                        }
                    }
				}
				catch (Exception e)
                {
					LANDETROLog.LogError("Exception getting branding values {0}", e.Message);
					return 0xFFFFFFFF;
                }
				
			}

			// The closing '#' ends the resolved list, which is then handed back to the extractor.
			// When the first call did not return 1, only "#" is sent.
			allStrings+="#";
			GetStringValues(ref strPtr, allStrings);

			try
            {
				// A setting that fails to convert leaves lastEventsNo at 0.
				lastEventsNo = Convert.ToUInt32(NSContainer.O_EvtExtractor.LastNEvents);
            }
			catch(Exception)
            {
				//do nothing
            }

			currentScannedMachines = new Hashtable();

			Thread th = null;
			// Each thread gets its queue as the start argument and polls it until
			// isInstanceClosing is set.
			for (int i=0; i<NUMBER_OF_THREADS; i++)
			{
				th = new Thread(ThreadProc);
				th.Start(orderQueue);

			}

			for (int i=0; i<(NUMBER_OF_THREADS/2)+1; i++)
			{
				th = new Thread(ThreadProc);
				th.Start(realTimeOrderQueue);

			}

			LANDETROLog.LogInfo("Initialized {0} normal threads and {1} real time threads", NUMBER_OF_THREADS, (NUMBER_OF_THREADS/2) + 1);
						
			LANDETROLog.LogInfo("Collector initialized");

		}
		catch(Exception e)
		{
			LANDETROLog.LogError("Unexpected error : {0}", e.ToString());
			return 0xFFFFFFFF;
		}

		return initResult;
	}
	/// <summary>
	/// Builds a monitor notification and hands it to MonitorDataManager. messageID is either a
	/// resource key (anything containing "IDS_") or a literal format string, and param supplies the
	/// format arguments.
	/// </summary>
	public  void SendToMonitor( string messageID,
		string jobID,
		string logName, 
		string machineName,
		
		MonitorData.MessageType importanceLevel,
		params object[] param
		)
    {
		string notificationMessage;
		MonitorData.Message message = new MonitorData.Message();

		message.JobId = jobID;
		message.LogName = logName;
		message.Machine = machineName;
		
		if ( messageID.Contains("IDS_"))
		{
            lock(this)
            {
				// Resource keys are looked up in the "monitor" module under lock(this), because
				// Initialize switches modules on the same resStrings object.
				resStrings.SetModule("monitor");
				notificationMessage = resStrings.GetString(messageID);
            }

			
		}
		else
		{
			notificationMessage = messageID;
		}


		try
		{
			// A format string whose placeholders don't match param throws here, and then nothing
			// is sent.
			message.MessageText = String.Format(notificationMessage, param);
			LANDETROLog.LogInfo("notification message {0} - {1}",message.MessageText,notificationMessage);
		
		}
		catch(Exception e)
		{
			LANDETROLog.LogWarning("Failed to compose notification message {0}", e.Message);
			return;
		}

		message.TimeStamp = DateTime.Now;
		message.Type = importanceLevel;
		
		message.Source = MonitorData.MessageSource.Scanner;
		MonitorDataManager.AddNotificationObject(message);
		
    }

	#region ICollectorEngine Members

	/// <summary>
	/// The argument is not used. Returns 0, or 0xFFFFFFFF if shutting down the extractor or the
	/// cache throws.
	/// </summary>
	public  ulong UnInitialize(object uninitializeObject)
	{

		try
		{
			// Set first, so worker threads and ProcessData stop taking work before the extractor
			// is shut down.
			this.isInstanceClosing = true;
			SetExtractorState(null,0,0,0);
			// The graphics cache's thread would keep the process alive (a reset keeps it running).
			EvtMgrs.EvtManagers.GetGraphicsCacheMgr().StopCache();
		
		}
		catch(Exception e)
		{
			LANDETROLog.LogError("Unexpected error : {0}", e.ToString());
			return 0xFFFFFFFF;
		}

		return 0;
	}


	// the queue entries are of ScanOrder type
	public void ThreadProc(Object inputObject)
	{
		// Worker loop for one queue. It dequeues a ScanOrder, scans it, reports or handles the
		// result, and then releases the machine so ProcessData can admit the next order for it. A
		// per-item exception is logged and the loop goes on.
		Queue internalQueue = null;
		if (inputObject == null)
		{
			LANDETROLog.LogError("NULL QUEUE - SCAN CANNOT BE PERFORMED");
			return;
		}

		internalQueue = (Queue)inputObject;

		while(!isInstanceClosing)
		{

			try
			{
		
			ScanOrder elementToScan = null;

			// Count and Dequeue must happen under one lock; otherwise two workers could both see
			// one item and one of them would dequeue from an empty queue.
			lock(internalQueue)
			{
				if (internalQueue.Count > 0)
				{
					elementToScan = (ScanOrder)internalQueue.Dequeue();
				}
				
			}
			
			if (elementToScan == null)
			{
				// Idle workers poll every 200 ms instead of blocking.
				Thread.Sleep(200);
				continue;
			}

			LANDETROLog.LogInfo("Current queue count {0}",internalQueue.Count);
			object result = ScanMachine(elementToScan);

			// Null means ScanMachine skipped the machine (no settings, disabled, or no logs).
			// Every job in the order is then reported at 100% so the monitor doesn't keep it open.
			if (result == null)
			{
				for (int i=0; i< elementToScan.JobIDs.Count; i++)
				{
					MonitorData.JobInfo jobInfo = new MonitorData.JobInfo();

					jobInfo.JobId=(string)elementToScan.JobIDs[i];
					jobInfo.Progress = 100;
					jobInfo.Started = true;
					jobInfo.StartTime = DateTime.Now;
					jobInfo.TargetComputer = elementToScan.MachineName;
					jobInfo.TargetLog = (string)elementToScan.ScanLogs[i];
					MonitorDataManager.AddNotificationObject(jobInfo);
				}

				LANDETROLog.LogInfo("Ended the jobs for machine {0}",elementToScan.MachineName);
			}
			else
			{

				// 0x02 is ScanMachine's default result and is treated as success.
				if ((ulong)result == 0x02 )
				{
					result = (ulong)0;

				}
				else if ((ulong)result == 0x8000FFFD )
				{
					lock(this)
					{
						LANDETROLog.LogInfo("Reseting the extractor");
						if(isExtractorInitialized)
						{
							SetExtractorState(null,0,0,0);
							isExtractorInitialized = false;
						}
					}

					LANDETROLog.LogWarning("Critical error detected while processing events; the extractor is closed");

				}
			}

			// Removing the entry frees the machine. A reset order waiting in ProcessData sees the
			// key disappear and proceeds.
			lock(this)
			{
				if(currentScannedMachines.ContainsKey(elementToScan.MachineName))
				{
					currentScannedMachines.Remove(elementToScan.MachineName);
				}
			}
			} //openning try
			
			catch (Exception e)
			{
				LANDETROLog.LogError("Unexpected error : {0}", e.ToString());
			}
		} // closing while


	}

	/// <summary>
	/// Admits a list of ScanOrder objects and queues each one; the scans themselves run later on
	/// worker threads. Returns 1 when the input is null, when closing, or when reinitialization
	/// fails, and null if closing during a wait. Returns 0xFFFFFFFF on the first exception, leaving
	/// the remaining orders unprocessed, and 0 otherwise.
	/// </summary>
	public  object  ProcessData(string dataProtocol, object inputObject, bool expectResults, string senderName, bool sync)
	{
		
		LANDETROLog.LogInfo("Processing data...");

		if (inputObject == null || isInstanceClosing)
		{
			return 0x00000001UL;
		}

		if (!isExtractorInitialized)
		{
			// Checked again under the lock so only one caller reinitializes the extractor.
			lock(this)
			{
                if(!isExtractorInitialized)
                {
					LANDETROLog.LogInfo("Reinitializing the extractor...");
					
					ulong initResult = (ulong) SetExtractorState(ImpExpSettingsMgr.EsmInstanceId + "+"+ debugFolder,config.Debug?1:0,327680 * 1024,GlobalConfig.DelayValue);
					isExtractorInitialized = (initResult == 0)?true:false;


					if (!isExtractorInitialized)
					{
						LANDETROLog.LogInfo("Reinitializing failed");
						return 0x01UL;
					}
					else
					{
						LANDETROLog.LogInfo("Reinitializing succeeded");
					}

				}
			}



		}

		ArrayList orders = (ArrayList)inputObject;

		ScanOrder currentOrder=null;
		string machineName;
		


		LANDETROLog.LogInfo("Number of orders to process {0}",orders.Count);
		for(int i=0; i< orders.Count;i++)
		{
			try
			{
			
				currentOrder = (ScanOrder)orders[i];

			if (currentOrder == null)
			{
				LANDETROLog.LogInfo("No order on item {0}", i);
				continue;
			}

			if (currentOrder.JobIDs.Count == 0)
			{
				LANDETROLog.LogInfo("No job in  this task for machine {0} to finish", currentOrder.MachineName);
				continue;
			}
			
			machineName = currentOrder.MachineName;
			int k=0;
			
			// A busy machine is handled by the order type. A resume order skips straight to the
			// admission check below, where it is reported finished and dropped. A reset order may
			// claim the machine and wait for it.
			if (currentScannedMachines.ContainsKey(machineName ))
			{
				bool exit = false;

				if (!currentOrder.ResumeFromTheLastCollectedEvent)
				{
					lock(this)
					{
						if (currentScannedMachines.ContainsKey(machineName))
						{
							// Null means an ordinary scan holds the machine. The reset order then
							// writes its first job ID there, and ScanMachine sees that mark and
							// aborts the remaining logs of the running resume scan. A non-null
							// value means another reset already claimed it.
							if (currentScannedMachines[machineName] == null)
							{
								currentScannedMachines[machineName] = currentOrder.JobIDs[0];

							}
							else
							{
								exit = true;
							}
						}
					} //closing lock

					if(!exit)
					{
						LANDETROLog.LogInfo("Waiting for the previous task on machine {0} to finish",machineName);
						// Waits at most 60 one-second rounds for ThreadProc to remove the entry.
						// If it is still there afterwards, the admission check below reports the
						// jobs finished and skips the order.
						while(!exit && currentScannedMachines.ContainsKey(machineName)&& k<60)
						{
							// A different mark means another reset order took over the machine.
							// The job IDs are compared by reference, as stored.
							if ( currentScannedMachines[machineName] != currentOrder.JobIDs[0])
							{
								LANDETROLog.LogInfo("Machine {0} already under a reset scan",machineName);
							

								for (int j=0; j< currentOrder.JobIDs.Count; j++)
								{
									MonitorData.JobInfo jobInfo = new MonitorData.JobInfo();

									jobInfo.JobId=(string)currentOrder.JobIDs[j];
									jobInfo.Progress = 100;
									jobInfo.Started = true;
									jobInfo.StartTime = DateTime.Now;
									jobInfo.TargetComputer = currentOrder.MachineName;
									jobInfo.TargetLog = (string)currentOrder.ScanLogs[j];
									MonitorDataManager.AddNotificationObject(jobInfo);
								}

								break;
							}
							else
							{
								if (isInstanceClosing)
								{
									return null;
								}

								Thread.Sleep(1000);
								k++;

							}

						}
					}
					else
					{
						LANDETROLog.LogInfo("Previous reset task already pending on machine {0} ",machineName);
					}
				} //closing if
			}
				
			// Admission check. It adds a null entry for a free machine; an occupied machine gets
			// all its jobs reported at 100% and the order is dropped.
			lock(this)
			{
				if (!currentScannedMachines.ContainsKey(machineName))
				{
					currentScannedMachines.Add(machineName,null);
					LANDETROLog.LogInfo("Previous task finished, adding a new scan task for machine {0}", machineName);

				}
				else
				{
					LANDETROLog.LogInfo("Machine {0} already under scan",currentOrder.MachineName);
					for (int j=0; j< currentOrder.JobIDs.Count; j++)
					{
						MonitorData.JobInfo jobInfo = new MonitorData.JobInfo();

						jobInfo.JobId=(string)currentOrder.JobIDs[j];
						jobInfo.Progress = 100;
						jobInfo.Started = true;
						jobInfo.StartTime = DateTime.Now;
						jobInfo.TargetComputer = currentOrder.MachineName;
						jobInfo.TargetLog = (string)currentOrder.ScanLogs[j];
						MonitorDataManager.AddNotificationObject(jobInfo);
					}
					
					continue;
				}
			}


			// Real-time orders go to their own queue only while it holds fewer than
			// NUMBER_OF_THREADS/2 + 1 orders; otherwise they fall back to the normal queue.
			if(currentOrder.RealtimeScanRequired && realTimeOrderQueue.Count < (NUMBER_OF_THREADS/2)+1)
			{
				lock(realTimeOrderQueue)
				{
					realTimeOrderQueue.Enqueue(currentOrder);
               }
				LANDETROLog.LogInfo("new order enqueued in real time, current count {0}", realTimeOrderQueue.Count);
			}
			else
			{
				lock(orderQueue)
				{
					orderQueue.Enqueue(currentOrder);
				}

				if(currentOrder.RealtimeScanRequired)
				{
					LANDETROLog.LogInfo("Real time queue already full - new order enqueued in normal queue, current count {0}",orderQueue.Count);
				}
				else
				{
					LANDETROLog.LogInfo("new order enqueued, current count {0}",orderQueue.Count);
				}
			}
			} // close try
			catch (Exception e)
			{
				LANDETROLog.LogError("Unexpected error : {0}", e.ToString());
				return 0xFFFFFFFFUL;
			}
		} //closing for




				

	
		return 0UL;
	}


	/// <summary>
	/// Forwards one block of extractor result text to the service provider under the
	/// "TextSendAlert" protocol, named with ImplementorName. Exceptions are logged and swallowed so
	/// the scan loop keeps reading.
	/// </summary>
	public void ParseAndSendResults(string strResults)
	{
	

		try
		{
			totalSizeOfSentAlerts += strResults.Length;
			LANDETROLog.LogWarning("SENDING NOTIFICATIONS. TOTAL SIZE OF ALERTS SENT SO FAR: {0}", totalSizeOfSentAlerts);
			sp.ProcessData("TextSendAlert", strResults,false,ImplementorName, false);
		
		}
		catch(Exception e)
		{
			LANDETROLog.LogError(e.ToString());
		}
	}
	#endregion

	/// <summary>
	/// Reports jobs from nIndex onward as finished (100%) without scanning. With a non-empty jobID
	/// only the entry holding that same reference is reported; ScanMachine passes the entry it read
	/// from JobIDs. A named log stops after the first report, while an empty name becomes "N/A" and
	/// every remaining qualifying job is reported.
	/// </summary>
	protected void AbortOrder(ScanOrder scanOrder, int nIndex, string logName, string jobID)
	{
		if(logName.Length == 0)
		{
			logName = "N/A";
		}

		for (int j=nIndex; j< scanOrder.ScanLogs.Count; j++)
		{
			if ((jobID.Length>0) && scanOrder.JobIDs[j]!=(object)jobID) 
				continue;
			LANDETROLog.LogInfo("Aborting task {0}, log {1}, on machine {2}", (string)scanOrder.JobIDs[j], logName, scanOrder.MachineName);

			MonitorData.JobInfo jobInfo = new MonitorData.JobInfo();

			jobInfo.JobId=(string)scanOrder.JobIDs[j];
			jobInfo.Progress = 100;
			jobInfo.Started = true;
			jobInfo.StartTime = DateTime.Now;
			jobInfo.TargetComputer = scanOrder.MachineName;
			jobInfo.TargetLog = logName;
			MonitorDataManager.AddNotificationObject(jobInfo);

			if( logName != "N/A")
				break;
		}
	}


	/// <summary>
	/// Scans every log of one order in sequence against the extractor and saves the updated
	/// progress. Returns null when the machine is skipped, 0x02 on normal completion, 0x8000FFFD on
	/// a critical extractor result, and 0xFFFFFFFF on an outer exception.
	/// </summary>
	protected object ScanMachine(ScanOrder scanOrder)
	{

		
		object result = 0x02UL;
		
		EvtScanStatsManager esm = new EvtScanStatsManager();
		Dictionary<string, ulong> scanState = null;

		ComputersManager cm = new ComputersManager();
		ComputerInfo computerInfo = null;


		DateTime startingTime = DateTime.Now;

		try
		{

			LANDETROLog.LogInfo("Start scanning machine {0}", scanOrder.MachineName);
			

			computerInfo = cm.GetComputerByName(scanOrder.MachineName);

			if(computerInfo == null )
			{
				LANDETROLog.LogWarning("Could not get settings for machine {0}", scanOrder.MachineName);
				return null;
			}

			if (computerInfo.Enabled == false || scanOrder.ScanLogs.Count == 0 )
			{
				LANDETROLog.LogWarning("Win events scanning on machine {0} is disabled ", scanOrder.MachineName);
				return null;
			}
						
			// Progress map: logName holds the last event number and logName + "#TST" holds the
			// last scan time. A missing map starts empty, so every log is scanned from the
			// beginning.
			scanState = esm.GetScanInfosForComputer(computerInfo.Name);
			if (scanState == null)
			{
				scanState = new Dictionary<string, ulong>();
			}

			uint totalEvents = 0;
			uint ignoredEvents = 0;

			StringBuilder sb = new StringBuilder();
					
			// Seven alert fields, each followed by "~!". The fourth repeats the email message only
			// when HTML format is on, and is empty otherwise.
			sb.AppendFormat("{0}~!{1}~!{2}~!{3}~!{4}~!{5}~!{6}~!",
				"NOT_USED_ANYMORE",
				NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.Subject,
				NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.Message,
				NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.HTMLFormat?NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.Message:"",
				NSGeneralSettings.NSAlertingOptions.NSNetwork.NSWindows.O_Windows.Message,
				NSGeneralSettings.NSAlertingOptions.NSSMS.NSWindows.O_Windows.Message,
				NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSWindows.O_Windows.Message
				);

			string alertOptions = sb.ToString();
			LANDETROLog.LogInfo("Alerting options {0}",alertOptions);
			
			selmcrmi.ProfilesSettings.ProfilesManager prm = new ProfilesManager();
			// The Archive flag of this profile becomes one of the request lines below.
			selmcrmi.ProfilesSettings.ActionProfile unclassifiedActionProfile = prm.GetActionProfileByName ("<!Unclassified!>");
			
			LANDETROLog.LogInfo("Archive unclassified {0}", unclassifiedActionProfile.Archive?"Yes" : "No");


			bool starting = false;
			bool firstgroup = false;
			bool wasLoaded = false;

			for(int i=0; i< scanOrder.ScanLogs.Count && ! starting; i++)
			{

				if (isInstanceClosing)
					break;

				string logName = (string)scanOrder.ScanLogs[i];
				string jobID = (string)scanOrder.JobIDs[i];

				totalEvents = 0;


				// A non-null mark means a reset order has claimed this machine, so this resume
				// scan reports the current log's job as finished instead of scanning it.
				if (scanOrder.ResumeFromTheLastCollectedEvent && currentScannedMachines[scanOrder.MachineName] != null)
				{
					AbortOrder( scanOrder, 0, logName, jobID);
					continue;
				}
				uint lastScanTime = 0;
				uint lastEventNumber = 0;
				bool updatingInfo = false;

                // Resume continues from stored progress. When an event number is stored but no
                // time, the time becomes UInt32.MaxValue. A reset starts from 0/0 and marks the
                // machine with its first job ID.
                if (scanOrder.ResumeFromTheLastCollectedEvent)
				{
					if ( scanState.ContainsKey(logName) )
					{
						lastEventNumber = (uint)scanState[logName];
						updatingInfo = true;

					}
					if ( scanState.ContainsKey(logName+"#TST") )
					{
						lastScanTime = (uint)scanState[logName + "#TST"];

					}
					else if ( updatingInfo)
					{
						lastScanTime = UInt32.MaxValue;
					}
				}
				else
				{
					LANDETROLog.LogInfo("Resetting scan..");

					lastScanTime = 0;
					lock(this)
					{
						if (currentScannedMachines.ContainsKey(scanOrder.MachineName) )
						{
							currentScannedMachines[scanOrder.MachineName] = scanOrder.JobIDs[0];
						}
					}
				}

				try
				{

					LANDETROLog.LogInfo("Beginning scanning from last event time {0} for log {1}, jobid {2}",lastScanTime,logName, jobID );

					Guid logMboxKey;
					// Read without the lock, then checked again and added under lock(this), so
					// each name is looked up once.
					if (!logCorrespondenceTable.ContainsKey(logName))
					{
						lock(this)
						{
							if (!logCorrespondenceTable.ContainsKey(logName))
							{
								logMboxKey = DbStructureInfo.GetLogIdFromName(logName);
								logCorrespondenceTable.Add(logName, logMboxKey);
							}
						}
					}

					logMboxKey = (Guid)logCorrespondenceTable[logName];


					// message to send to the collector
					// contains: computerName, logname, jobID, groupTimeCredentials, options, lastevents

					string evtData = scanOrder.MachineName + '\n';
					evtData += logName + '\n';
					evtData += jobID + '\n';
	
					evtData += cm.GetGroup(computerInfo.GroupId).NormalOperationTime + '\n';

					int options=0;

					if (scanOrder.ArchiveAll)
						options += ARCHIVE_ALL_TO_DB;
					else
						options += PROCESS_THROUGH_RULES;
					
					if(scanOrder.ArchiveToFiles)
						options += ARCHIVE_ALL_TO_FILES;

					evtData += options.ToString() + '\n';
					evtData += (scanOrder.DeleteEventAfterCollection?"Y":"N")+ '\n';
					evtData += lastScanTime.ToString() + '\n';
					evtData += lastEventNumber.ToString() + '\n';


					ComputerGroupInfo  cgInfo  = cm.GetGroup(computerInfo.GroupId);
					// Credentials come from the computer unless it inherits them from its group.
					if (!computerInfo.InheritCredentials)
						evtData += computerInfo.UserName +';' + computerInfo.Password +'\n';
					else
						evtData += cgInfo.UserName + ';' + cgInfo.Password +'\n';

					evtData += lastEventsNo.ToString() +'\n';
					evtData += logMboxKey.ToString() +'\n';
				
					evtData += unclassifiedActionProfile.Archive ? "Y": "N";
					evtData += '\n';

					evtData += "Y";
					evtData += '\n';
					evtData += alertOptions;

					// The start notification is sent once per call, before the first log's
					// request, with the machine name as format argument {0}. Level 1 maps to
					// Information, 2 to Warning and any other value to Error.
					if(firstgroup == false)
                    {
                        if (scanOrder.OnStartScanningNotification.Length >0 )
                        {
							switch(scanOrder.OnStartScanningNotificationLevel)
							{
								case 1:
                                {
									SendToMonitor(scanOrder.OnStartScanningNotification, "", "",scanOrder.MachineName,MonitorData.MessageType.Information,scanOrder.MachineName);
									break;
                                }
								case 2:
                                {
									SendToMonitor(scanOrder.OnStartScanningNotification, "", "",scanOrder.MachineName,MonitorData.MessageType.Warning,scanOrder.MachineName);
									break;
                                }

								default:
                                {
									SendToMonitor(scanOrder.OnStartScanningNotification, "", "",scanOrder.MachineName,MonitorData.MessageType.Error,scanOrder.MachineName);
									break;
                                }

							}

                        }
						firstgroup = true;
                    }

					uint osType = 0;
					// Returns the key used by GetScannedEvents; 0xFFFFFFFF means the log is
					// already being scanned, and that log's progress is left unchanged.
					uint initResult = InitScanMachine(evtData,ref osType);
					if (initResult == 0xFFFFFFFF)
					{
						LANDETROLog.LogInfo("Log already under scanning \n ");
						
						continue;
					}

					IntPtr pData = IntPtr.Zero;
					IntPtr pNDMessage = IntPtr.Zero;
					string ndMessage="";

					startingTime = DateTime.Now;

					// Machine data is loaded once for the whole call and unloaded after the loop.
					if(wasLoaded == false)
                    {
                        EvtManagers.LoadDataForMachine(scanOrder.MachineName);
						LANDETROLog.LogInfo("Loaded data for machine {0}",scanOrder.MachineName);
						wasLoaded = true;
                    }

					// Each call asks for at most 1000 events. A return of 0x02 ends the log and
					// 0x8000FFFD aborts the scan. Any other nonzero value points to result text,
					// which is copied, freed with the logic module's free routine and sent on.
					// Only the last notification message is kept.
					while((pData = GetScannedEvents(initResult,1000,ref pNDMessage)).ToInt64() != 0x02)
					{

						if (pNDMessage!=IntPtr.Zero)
						{
							ndMessage = Marshal.PtrToStringAuto(pNDMessage);
							// Notification text is freed with the extractor's own free routine,
							// and result text with the logic module's.
							LMLocalFree(pNDMessage);
							pNDMessage = IntPtr.Zero;
						}


						//check last result for success
						LANDETROLog.LogInfo("Returned result {0:X}", pData.ToInt64());
							
						if ((uint)pData.ToInt64() == 0x8000FFFD)
						{
							LANDETROLog.LogError("Scan failed with critical error");
							return 0x8000FFFDUL;
						}

						if (pData!=IntPtr.Zero)
						{

							string resValue = Marshal.PtrToStringAuto(pData);
							LMLocalLogicFree(pData);
							pData = IntPtr.Zero;
							ParseAndSendResults(resValue);

						}

					}
					


					if (ndMessage.Length > 0)
					{
						
						string [] ndInfo = null;
						string sep = "\n";
						char[] charSep = sep.ToCharArray();

						// Fields are last time, last event number, total and ignored. For example,
						// "1200\n57\n300\n20" sets time 1200, event 57, and counts 300 and 20;
						// "-1" as the time becomes UInt32.MaxValue. A field that fails to convert
						// keeps its earlier value.
						ndInfo = ndMessage.Split(charSep);

						if ((ulong)ndInfo.Length >1)
						{
							try
							{
								if (ndInfo[0]!="-1")
								{
									lastScanTime = Convert.ToUInt32( ndInfo[0]);
								}
								else
								{
									lastScanTime = UInt32.MaxValue;
								}

							}
							catch(Exception e)
							{
								LANDETROLog.LogError("Error getting last event time from {0} on machine {1}, error {2}", ndInfo[0], scanOrder.MachineName, e.ToString());
							}



							try
							{
								lastEventNumber = Convert.ToUInt32( ndInfo[1]);

							}
							catch(Exception e)
							{
								LANDETROLog.LogError("Error getting last event idx from {0} on machine {1}, error {2}", ndInfo[1], scanOrder.MachineName, e.ToString());
							}
						}

						if ((ulong)ndInfo.Length >3)
						{
							try
							{
								totalEvents = Convert.ToUInt32( ndInfo[2]);
								ignoredEvents = Convert.ToUInt32( ndInfo[3]);
							}

							catch(Exception e)
							{
								LANDETROLog.LogError("Error getting last event numbers on machine {0}, error {1}", scanOrder.MachineName, e.ToString());
							}

						}
					

						LANDETROLog.LogInfo("Log {0} total events {1}, ignored events {2}",logName, totalEvents, ignoredEvents);

					
						
					}
				
					else
					{
						LANDETROLog.LogWarning("Could not get message for scanned events for log {0}", logName);
					}

					// Both keys are inserted or overwritten, so the next resume scan starts from
					// these values.
					if (!scanState.ContainsKey(logName))
					{
						scanState.Add(logName,(ulong)lastEventNumber);
					}
					else
					{
						scanState[logName] = (ulong)lastEventNumber;
					}

					if( scanState.ContainsKey(logName+"#TST"))
					{
						scanState[logName +"#TST"] = (ulong)lastScanTime;
					}
					else
					{
						scanState.Add(logName+"#TST",(ulong)lastScanTime);
					}

					LANDETROLog.LogWarning("After collection: updated settings for machine {0}",scanOrder.MachineName);

					TimeSpan dur = DateTime.Now - startingTime;
					// Minutes and Seconds are components of the duration, so times beyond an hour
					// show only their remainder.
					LANDETROLog.LogInfo("Machine: "+scanOrder.MachineName+" Log: "+logName+"  no ev in total: "+totalEvents.ToString()+" ignored : "+ignoredEvents.ToString()+" Duration Min : "+dur.Minutes.ToString()+" sec: "+dur.Seconds);



				}
				catch(Exception e)
				{
					LANDETROLog.LogError("Error scanning machine " + scanOrder.MachineName +" error: "+e.ToString());
				}


			}

			// Called once per machine after all logs, using the machine name rather than a per-log
			// key.
			UnInitScanMachine(scanOrder.MachineName);
			if (wasLoaded)
			{
				EvtManagers.UnloadDataForMachine(scanOrder.MachineName);
				LANDETROLog.LogInfo("Data unloaded for machine {0}",scanOrder.MachineName);
			}

			LANDETROLog.LogInfo("Scan state saving {0}, {1}", scanOrder.MachineName, scanState.Count);
			// Progress for every scanned log is saved in one call at the end of the machine scan.
			esm.SetScanInfosForComputer(scanOrder.MachineName, scanState);

			LANDETROLog.LogInfo("Scan ENDED");

		}
		catch(Exception e)
		{
			LANDETROLog.LogError(e.ToString());
			result = 0xFFFFFFFFUL;
		}

		return result;
		
	}



} //end class
