/*
 * Runs a syslog collector as a plug-in. A start request reads the syslogConfiguration settings and
 * launches a worker thread, and a stop request clears a shared flag that ends that thread. The
 * worker creates a correlation processor through the inner LogicProcessorPlugin, starts the
 * collector on the configured port, then polls it on a timer. It hands each batch of received
 * events to the processor by id and posts monitor messages about counts, overload and collector
 * errors. Every thousand polls it checks for settings changes and replaces the processor;
 * m_runThread and m_isThreadRunning are shared between callers and the worker and only touched
 * under lock(this).
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using monitorop;
using SyslogDataProtocols;
using LogicProcessorDP;

namespace SyslogCollectorPlugin
{

    /// <summary>
    /// Initialize must run before any start request or UnInitialize, since the worker and
    /// UnInitialize both use the logic processor it creates.
    /// </summary>
    public class SyslogCollectorPlugin : IPluginInterface
    {
        #region Local Variables

        /// <summary>
        /// Non-null from a start until the matching stop; start refuses a second worker while it is
        /// set, and stop clears it even when it does not wait for the worker to end.
        /// </summary>
        Thread m_thread;
        /// <summary>
        /// Loop-continue flag for the worker: set by start, cleared by stop or by the worker itself
        /// after a collector error, and read once per poll.
        /// </summary>
        bool m_runThread;
        /// <summary>
        /// True from the moment start claims the worker slot until the worker's finally block,
        /// which then pulses any start waiting on this object.
        /// </summary>
        bool m_isThreadRunning;
        SyslogCollectorWr.SyslogCollectorWr m_syslogCollectorWr;
        /// <summary>
        /// Id of the processor the worker sends events to; replaced whenever the rules are
        /// reloaded.
        /// </summary>
        Guid m_processorId;

        /*Configuration*/
        int m_syslogServerPort;
        /// <summary>
        /// In milliseconds, since the value goes straight to Thread.Sleep; it is also subtracted
        /// from the timeout countdown.
        /// </summary>
        int m_sleepTime;
        int m_timeOut;
        int m_eventsToProcess;
        int m_overloadWarning;

        /*Logic Processor with the rules applied*/
        LogicProcessorPlugin.LogicProcessorPlugin m_lp;

        #endregion
        #region Constructor/Destructor

        public SyslogCollectorPlugin()
        {
            m_thread = null;
        }

        #endregion

        #region IPluginInterface Members

        /// <summary>
        /// Casts the argument to ConfigurationObject, so any other type throws
        /// InvalidCastException. It adds both protocol names to its DataProtocols list, then
        /// initializes the inner logic processor with the same object; it always returns 0.
        /// </summary>
        public ulong Initialize(object initializeObject)
        {
            GarreNo.LANDETROLog.LogInfo("Initializing syslog plugin.");

            ConfigurationObject confObj = (ConfigurationObject)initializeObject;
            confObj.DataProtocols.Add(typeof(SyslogStartServer).Name);
            confObj.DataProtocols.Add(typeof(SyslogStopServer).Name);

            m_lp = new LogicProcessorPlugin.LogicProcessorPlugin();
            m_lp.Initialize(initializeObject);

            return 0;
        }

        public string ImplementorName
        {
            get 
            {
                return "Syslog collector plug-in";
            }
        }

        /// <summary>
        /// Forwards to the inner logic processor; m_lp is only set by Initialize, so calling this
        /// first throws NullReferenceException.
        /// </summary>
        public ulong UnInitialize(object uninitializeObject)
        {
            m_lp.UnInitialize(null);

            return 0;
        }

        /// <summary>
        /// Handles only the start and stop protocol names; any other name skips both checks and
        /// returns 0xFFFFFFFF, as do a caught exception and a start with the server disabled.
        /// Otherwise 0 means success and 1 means a start while a worker exists or a stop with none.
        /// </summary>
        public object ProcessData(string dataProtocol,
                                  object inputObject,
                                  bool expectResults,
                                  string senderName,
                                  bool sync)
        {
            //we assume error ...
            ulong retVal = 0xFFFFFFFF;

            selmcrmi.ResStrings resStrings = new selmcrmi.ResStrings();
            resStrings.SetModule("monitor");

            try
            {
                GarreNo.LANDETROLog.LogInfo("Syslog process data");
                /* handle start syslog */
                if (dataProtocol == (typeof(SyslogStartServer).Name))
                {
                    /* add an entry in the log */
                    string resString = resStrings.GetString("ID_SYSLOG_START_SERVER");
                    MonitorData.Message message = new MonitorData.Message();
                    message.JobId = "N/A";
                    message.LogName = "Syslog";
                    message.Machine = "N/A";
                    message.MessageText = resString;
                    message.Source = MonitorData.MessageSource.Other;
                    message.TimeStamp = DateTime.Now;
                    message.Type = MonitorData.MessageType.Information;
                    MonitorDataManager.AddNotificationObject(message);

                    /* get configuration values from database */
                    selmcrmi.ConfigNVPs configManager = new selmcrmi.ConfigNVPs();
                    // A missing key or non-numeric value throws here; the catch below logs it and
                    // the call returns 0xFFFFFFFF after the start message was already posted.
                    Dictionary<string, string> configValues = configManager.GetConfigNVPsForModule("syslogConfiguration");
                    int serverEnabled = int.Parse(configValues["enabled"]);
                    int serverPort = int.Parse(configValues["port"]);
                    // These are stored even when the server is disabled or a worker already
                    // exists, and the worker reads them live, so a repeated start changes a
                    // running worker's timing.
                    EventsToProcess = int.Parse(configValues["eventsToProcess"]);
                    TimeOut = int.Parse(configValues["timeOut"]);
                    SleepTime = int.Parse(configValues["timeToSleep"]);
                    OverloadWarning = int.Parse(configValues["overloadWarning"]);

                    // Only the value 1 starts the server; any other value leaves retVal at
                    // 0xFFFFFFFF.
                    if (1 == serverEnabled)
                    {
                        if (null == m_thread)
                        {
                            lock (this)
                            {
                                // A worker left behind by a stop request with sync false must
                                // finish before a new one shares the collector and processor.
                                while (m_isThreadRunning)
                                {
                                    Monitor.Wait(this);
                                }
                                // Both flags are set before the thread exists, so a stop arriving
                                // before the worker runs still ends it after its first poll and a
                                // sync stop still waits for it.
                                m_isThreadRunning = true;
                                m_runThread = true;
                            }
                            // Stored before Start so the worker reads this port when it
                            // initializes the collector.
                            SyslogServerPort = serverPort;
                            m_thread = new Thread(SyslogServerThread);
                            m_thread.Start();
                            retVal = 0;//succes              
                        }
                        else
                        {
                            retVal = 1;//this should never happen
                        }
                    }
                }

                /* handle stop syslog */
                if (dataProtocol == (typeof(SyslogStopServer).Name))
                {
                    /* add an entry in the log */
                    string resString = resStrings.GetString("ID_SYSLOG_STOP_SERVER");
                    MonitorData.Message message = new MonitorData.Message();
                    message.JobId = "N/A";
                    message.LogName = "Syslog";
                    message.Machine = "N/A";
                    message.MessageText = resString;
                    message.Source = MonitorData.MessageSource.Other;
                    message.TimeStamp = DateTime.Now;
                    message.Type = MonitorData.MessageType.Information;
                    MonitorDataManager.AddNotificationObject(message);

                    if (null != m_thread)
                    {
                        /* stop server thread */
                        lock (this)
                        {
                            m_runThread = false;
                        }

                        // With sync true the caller polls m_isThreadRunning under the lock until
                        // the worker's finally clears it; with sync false it returns at once while
                        // the worker may still be shutting down, which the next start waits out.
                        if (sync)
                        {
                            bool isRunning = true;
                            while (true == isRunning)
                            {
                                lock (this)
                                {
                                    isRunning = m_isThreadRunning;
                                }
                            }
                        }
                        // Cleared in both cases so a later start can create a new thread.
                        m_thread = null;
                        retVal = 0;
                    }
                    else
                    {
                        retVal = 1;//this should never happen
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are only logged; retVal keeps the value it had when the exception was
                // thrown.
                GarreNo.LANDETROLog.LogInfo("Unexpected exception on syslog process data: {0}", e.Message);
            }
           
            return retVal;
        }

        #endregion

        /* thread function */
        void SyslogServerThread()
        {
            /* used to create logic processor*/
            CreateLogicProcessorResults createLogicProcessorResult;
            CreateLogicProcessor createLogicProcessor;
            /* used for reading data be processed by the rule processor */
            IntPtr dataPtr;
            ReleaseLogicProcessor releaseLogicProcessor;

            /* setup thread variables */
            lock (this)
            {
                // Usually already true from start; the finally block clears it on every exit path,
                // normal or by exception.
                m_isThreadRunning = true;
            }

            try
            {
            // Null marks that no collector was built yet, so the catch skips shutting one down if
            // an earlier step throws.
            m_syslogCollectorWr = null;
            /* create processor to be used */
            createLogicProcessor = new CreateLogicProcessor();
            createLogicProcessor.Type = ProcessorType.CORRELATION;
            // Created synchronously because the returned id is needed before any events are sent.
            createLogicProcessorResult = (CreateLogicProcessorResults)m_lp.ProcessData(typeof(CreateLogicProcessor).Name, createLogicProcessor, true, ImplementorName, true);
            m_processorId = createLogicProcessorResult.ProcessorId;

            GarreNo.LANDETROLog.LogInfo("Initializing syslog collector; instance id is: {0}", selmcrmi.ImportExportSettings.ImpExpSettingsMgr.EsmInstanceId);
            /* Initialize collector */
            m_syslogCollectorWr = new SyslogCollectorWr.SyslogCollectorWr(selmcrmi.ImportExportSettings.ImpExpSettingsMgr.EsmInstanceId);

            /* start server */
            GarreNo.LANDETROLog.LogInfo("Initializing and starting server");
            m_syslogCollectorWr.Initialize(SyslogServerPort);
            m_syslogCollectorWr.StartListening();

            /* local variables */
            bool run;
            // Local countdown and batch size, restored from the properties after each batch the
            // collector returns.
            int localTimeOut = TimeOut;
            int localEventsToProcess = EventsToProcess;
            selmcrmi.ResStrings resStrings = new selmcrmi.ResStrings();
            resStrings.SetModule("monitor");
            /* Last known database and settings change times; if either *
             * moves forward the rules are reloaded.                    */
            DateTime changesMaxDate = DateTime.Now;
            DateTime dbMaxDate = DateTime.Now;
            // Counts polls between settings checks.
            Int64 iterationCount = 0;

            /* start loop */
            do
            {
                // Each pass sleeps first, so the first poll comes SleepTime milliseconds after
                // listening starts.
                Thread.Sleep(SleepTime);

                /* timeOut ticks true hour */
                localTimeOut -= SleepTime;

                // With TimeOut 5000 and SleepTime 100, the countdown reaches 0 on the 50th poll
                // without data; every later poll then passes 1 as the requested count until a
                // batch arrives and both values are reset.
                if (0 >= localTimeOut)
                {
                    /* process remaining unprocessed messages because the *
                     * collector TimeOut expired and we don't want to wait*
                     * longer for those messages */
                    localEventsToProcess = 1;
                }

                /* check the database for changes */
                iterationCount++;
                // With SleepTime 100 this check runs about every 100 seconds, plus the time spent
                // processing batches.
                if (1000 == iterationCount)
                {
                    iterationCount = 0;

                    DateTime currentDbTime = selmcrmi.ChangeTracking.ChangeInfoMgr.GetDbTimeStamp();
                    DateTime changeDbTime = selmcrmi.ChangeTracking.ChangeInfoMgr.GetLastChangeDate("toolcfg_alertingoptions", selmcrmi.ChangeTracking.ChangeType.UPDATED_TOOL_DATA);

                    // Both stored times start at the thread's start time, so earlier changes cause
                    // no reload; a reload stores both newly read values.
                    if ((currentDbTime > dbMaxDate) || (changeDbTime > changesMaxDate))
                    {
                        GarreNo.LANDETROLog.LogInfo("Settings changes detected ... recreating logic processor ...");
                        changesMaxDate = changeDbTime;
                        dbMaxDate = currentDbTime;
                        /* create a new logic processor with the new rules */
                        releaseLogicProcessor = new ReleaseLogicProcessor();
                        releaseLogicProcessor.ProcessorId = m_processorId;
                        // The old processor is released without waiting; the new one is created
                        // synchronously so m_processorId is valid before the next batch.
                        m_lp.ProcessData(typeof(ReleaseLogicProcessor).Name, releaseLogicProcessor, false, ImplementorName, false);

                        createLogicProcessor = new CreateLogicProcessor();
                        createLogicProcessor.Type = ProcessorType.CORRELATION;
                        createLogicProcessorResult = (CreateLogicProcessorResults)m_lp.ProcessData(typeof(CreateLogicProcessor).Name, createLogicProcessor, true, ImplementorName, true);
                        m_processorId = createLogicProcessorResult.ProcessorId;
                    }
                }

                /* check if we have any data to process */
                unsafe
                {
                    // The address of localEventsToProcess is passed in; after the call the code
                    // treats it as the number of events returned, reporting it and comparing it
                    // with OverloadWarning.
                    dataPtr = (IntPtr)m_syslogCollectorWr.GetReceivedEvents(&localEventsToProcess);
                }
                if (IntPtr.Zero != dataPtr)
                {
                    if (0 < localEventsToProcess)
                    {
                        string message = resStrings.GetFormatedString("ID_SYSLOG_MESSAGES_PROCESSED", localEventsToProcess);
                        MonitorData.Message messageObject = new MonitorData.Message();
                        messageObject.JobId = "N/A";
                        messageObject.LogName = "Syslog";
                        messageObject.Machine = "N/A";
                        messageObject.MessageText = message;
                        messageObject.Source = MonitorData.MessageSource.Other;
                        messageObject.TimeStamp = DateTime.Now;
                        messageObject.Type = MonitorData.MessageType.Information;
                        MonitorDataManager.AddNotificationObject(messageObject);
                    }
                    /* notify about overload conditions */
                    if (localEventsToProcess > OverloadWarning)
                    {
                        string message = resStrings.GetString("ID_SYSLOG_ERROR_OVERLOAD");
                        MonitorData.Message messageObject = new MonitorData.Message();
                        messageObject.JobId = "N/A";
                        messageObject.LogName = "Syslog";
                        messageObject.Machine = "N/A";
                        messageObject.MessageText = message;
                        messageObject.Source = MonitorData.MessageSource.Other;
                        messageObject.TimeStamp = DateTime.Now;
                        messageObject.Type = MonitorData.MessageType.Error;
                        MonitorDataManager.AddNotificationObject(messageObject);
                    }

                    /* reset timeOut */
                    localTimeOut = TimeOut;
                    localEventsToProcess = EventsToProcess;

                    /* process data received from collector */
                    ProcessEvents processEvents = new ProcessEvents();
                    processEvents.ProcessorId = m_processorId;
                    processEvents.Data = dataPtr;
                    m_lp.ProcessData(typeof(ProcessEvents).Name, processEvents, true, ImplementorName, true);
                }

                // Checked on every pass, with or without data; a nonzero code clears the run flag
                // so the loop ends after this pass.
                Int64 errorCode = m_syslogCollectorWr.GetLastError();
                /* if (errorCode != 0) then we have some sort of error => add a log entry *
                 * and stop the syslog collector */
                if (0 != errorCode)
                {
                    lock (this)
                    {
                        m_runThread = false;
                    }

                    // Code 1 selects the socket creation message; every other nonzero code gets
                    // the generic one.
                    string message;
                    /* get error message to be inserted into log */
                    if (errorCode == 1)
                    {
                        message = resStrings.GetString("ID_SYSLOG_ERROR_CREATING_SOCKET");
                    }
                    else
                    {
                        message = resStrings.GetString("ID_SYSLOG_ERROR_UNEXPECTED");
                    }

                    MonitorData.Message messageObject = new MonitorData.Message();
                    messageObject.JobId = "N/A";
                    messageObject.LogName = "Syslog";
                    messageObject.Machine = "N/A";
                    messageObject.MessageText = message;
                    messageObject.Source = MonitorData.MessageSource.Other;
                    messageObject.Type = MonitorData.MessageType.Critical;
                    MonitorDataManager.AddNotificationObject(messageObject);
                }

                /* check for exit thread flag */
                lock (this)
                {
                    // Read under the lock because stop and the error path above write it.
                    run = m_runThread;
                }
            } while (true == run);

            /* stop listenning, clean-up and exit */
            m_syslogCollectorWr.StopListening();
            m_syslogCollectorWr.ShutDown();

            /* release unmanaged logic processor */
            releaseLogicProcessor = new ReleaseLogicProcessor();
            // Reached only when the loop ends normally, after the collector has been stopped and
            // shut down.
            releaseLogicProcessor.ProcessorId = m_processorId;
            m_lp.ProcessData(typeof(ReleaseLogicProcessor).Name, releaseLogicProcessor, false, ImplementorName, false);
               
            }
            catch (Exception e)
            {
                GarreNo.LANDETROLog.LogInfo("Unexpected exception in syslog server thread: {0}", e.Message);
                // Null when the throw happened before the collector was constructed.
                if (null != m_syslogCollectorWr)
                {
                    m_syslogCollectorWr.StopListening();
                    m_syslogCollectorWr.ShutDown();
                }
            }
            finally
            {
                /* reset thread flag */
                lock (this)
                {
                    // PulseAll wakes any start request blocked in Monitor.Wait on this object so
                    // it can claim the worker slot.
                    m_isThreadRunning = false;
                    Monitor.PulseAll(this);
                }
            }
        }

        #region Properties

        /// <summary>
        /// Read by the worker once, when it initializes the collector.
        /// </summary>
        public int SyslogServerPort
        {
            get
            {
                return m_syslogServerPort;
            }
            set
            {
                m_syslogServerPort = value;
            }
        }

        /// <summary>
        /// Read on every poll, so a change takes effect on the next sleep.
        /// </summary>
        public int SleepTime
        {
            get
            {
                return m_sleepTime;
            }
            set
            {
                m_sleepTime = value;
            }
        }

        /// <summary>
        /// Countdown length in the same units as SleepTime; read at thread start and after each
        /// batch.
        /// </summary>
        public int TimeOut
        {
            get
            {
                return m_timeOut;
            }
            set 
            {
                m_timeOut = value;
            }
        }

        /// <summary>
        /// Requested batch size passed to the collector; read at thread start and after each batch.
        /// </summary>
        public int EventsToProcess
        {
            get
            {
                return m_eventsToProcess;
            }
            set
            {
                m_eventsToProcess = value;
            }
        }

        /// <summary>
        /// Threshold compared against each returned batch count.
        /// </summary>
        public int OverloadWarning
        {
            get
            {
                return m_overloadWarning;
            }
            set
            {
                m_overloadWarning = value;
            }
        }

        #endregion
    }
}
