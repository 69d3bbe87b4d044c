/*
 * Runs the monitor's remoting server and a background loop that turns queued notification objects
 * into observer callbacks, statistics writes and email alerts. Producers call
 * AddNotificationObject. StartRemotingServer registers a TCP channel that exposes
 * MonitorDataProvider as a singleton and starts the loop. Every 200 ms the loop swaps out the
 * queue, applies machine-reset requests, dispatches the rest by type and performs any flush
 * requested through FlushData. StopRemotingServer clears the running flag, after which the loop
 * tells observers to stop and shuts the writers down. Shared state is guarded by locking
 * typeof(MonitorDataManager), the same lock MonitorDataProvider uses for its observer table.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using NSESMSettings;

namespace monitorop
{
	/// <summary>
	/// Collects monitor notifications and dispatches them to the remote observers.
	/// </summary>
	public class MonitorDataManager
	{
		#region Fields

		/// <summary>
		/// This defines the URI of the server object.
		/// </summary>
		public static string MONITOR_DATA_PROVIDER_URI = "MonitorDataProviderUri";
		/// <summary>
		/// Default port, which the static constructor replaces with the configured server port when
		/// that setting parses as an integer.
		/// </summary>
		public static int MONITOR_DATA_PROVIDER_PORT	= 7787;

		/// <summary>
		/// This is the ipc channel on which we are broadcasting event info
		/// </summary>
		private static TcpChannel m_channel = null; // TCP: the console (EventsManagerStatus) connects tcp://localhost:port and takes callbacks on TCP

		/// <summary>
		/// Messages to be processed
		/// </summary>
		private static Queue m_messages;

		private static Thread m_dataProcessingThread;

		/// <summary>
		/// Set after the server starts and cleared by StopRemotingServer. AddNotificationObject
		/// discards objects while it is false, and the processing thread exits when it reads false.
		/// </summary>
		private static bool m_serverRunning = false;

		/// <summary>
		/// Set by FlushData and consumed at the end of the processing thread's next cycle. Repeated
		/// requests before then collapse into a single flush.
		/// </summary>
		private static bool m_flushData = false;
		/// <summary>
		/// Cleared by FlushData; RegisterObserver polls it through FlushCompleted while waiting for
		/// a flush.
		/// </summary>
		private static bool m_flushCompleted;

		#endregion

		/// <summary>
		/// Runs before the class is first used, so the port is resolved before StartRemotingServer
		/// builds the channel. Any exception while reading or parsing the setting is logged and
		/// leaves the default 7787 in place.
		/// </summary>
		static MonitorDataManager()
		{
			m_messages = new Queue();

			try
			{
				LANDETROLog.LogInfo("Attemting to get port from settings");
				int nPort= Int32.Parse(NSESMSettings.NSAdvancedSettings.NSMonitor.O_Monitor.ServerPort);
                MONITOR_DATA_PROVIDER_PORT= nPort;
				LANDETROLog.LogInfo("Fetched port {0} from crmi.", nPort);
			}
			catch(Exception exc)
			{
				LANDETROLog.LogException(exc);
			}
		}
		private static ServiceProvider m_sp;

		/// <summary>
		/// Does nothing if the server is already running. A failure while registering the channel
		/// or service is only logged: the processing thread still starts and the running flag is
		/// still set, so notifications keep reaching the writers even without remote observers.
		/// </summary>
		public static void StartRemotingServer(ServiceProvider sp)
		{
			try
			{
				if(!m_serverRunning)
				{
					m_sp = sp;
	 
					try 
					{
						// parameters for ipc channel
						IDictionary parameters = new Hashtable();
						parameters["name"] = "Server1";
						parameters["port"] = MONITOR_DATA_PROVIDER_PORT;
						// Only connections from the local machine are accepted on this channel.
						parameters["rejectRemoteRequests"] = true;
						parameters["includeVersions"] = false;
						parameters["strictBinding"] = false;
						parameters["secure"] = false;
						parameters["authorizedGroup"] = "Everyone";

						
						// register new channel
						LANDETROLog.LogInfo("Registering channel");
						// Null sink providers leave the channel with its default formatter sinks,
						// while the name and port come from the dictionary above.
						m_channel = new TcpChannel(parameters, null, null);
						ChannelServices.RegisterChannel(m_channel, false);

						// Register the server object.
						LANDETROLog.LogInfo("Registering service");
						// Singleton mode makes every client share one MonitorDataProvider
						// instance; its observer table is static either way.
						RemotingConfiguration.RegisterWellKnownServiceType(
							typeof(MonitorDataProvider), 
							MONITOR_DATA_PROVIDER_URI, 
							WellKnownObjectMode.Singleton);
					}
					catch(Exception exc)
					{
						LANDETROLog.LogException(exc);
					}

					LANDETROLog.LogInfo("Starting processing thread");
					StartDataProcessingThread();
					LANDETROLog.LogInfo("Start remoting server completed");

					m_serverRunning = true;
				}
			}
			catch(Exception exc)
			{
				LANDETROLog.LogException(exc);
			}
		}

		/// <summary>
		/// Clearing the running flag under the lock is what ends the processing thread, which
		/// notices it within about 200 ms. This method does not wait for the thread, so the stop
		/// notification and writer shutdown happen later on that thread.
		/// </summary>
		public static void StopRemotingServer()
		{
			lock(typeof(MonitorDataManager))
			{
				// stop listening
				LANDETROLog.LogInfo("Stop listening");
				m_channel.StopListening(null);
			
				// unregister the Channel. 
				ChannelServices.UnregisterChannel(m_channel);
				LANDETROLog.LogInfo("Stop listening ok");
				// nuke it
				m_channel = null;
				m_serverRunning= false;
			}
		}

		/// <summary>
		/// This method sets up the data processing thread.
		/// </summary>

		private static void StartDataProcessingThread()
		{
			try
			{
				m_dataProcessingThread= new Thread(new ThreadStart(DataProcessingThread));
				m_dataProcessingThread.Name= "Monitor data processing thread";
				m_dataProcessingThread.Start();


			}
			catch(Exception exc)
			{
				LANDETROLog.LogException(exc);
			}
		}

		/// <summary>
		/// A string is a machine-reset request. Message, JobInfo, MaintenanceJobInfo, MachineStats
		/// and ServerMessageInfo are dispatched by the processing thread, and any other type is
		/// dequeued and ignored there.
		/// </summary>
		public static void AddNotificationObject(object notificationObject)
		{
			try
			{
				LANDETROLog.LogInfo("Adding notification message");
				lock(typeof(MonitorDataManager))
				{
					LANDETROLog.LogInfo("Lock aquired.");
					if(m_serverRunning == true)
					{
						Messages.Enqueue(notificationObject);
					}
					if(notificationObject is string)
					{
						LANDETROLog.LogInfo("Added string notification object '{0}'", notificationObject);
					}
					if(notificationObject is monitorop.MonitorData.Message)
					{
						monitorop.MonitorData.Message message =
							notificationObject as monitorop.MonitorData.Message;

						LANDETROLog.LogInfo("Added message notification object: {0}", message.MessageText);
						LANDETROLog.LogInfo("There are now {0} messages.", Messages.Count);
					}
					if(notificationObject is monitorop.MonitorData.JobInfo)
					{
						monitorop.MonitorData.JobInfo job =
							notificationObject as monitorop.MonitorData.JobInfo;
						
						LANDETROLog.LogInfo("Added JobInfo notification object: {0} {1} {2} {3} {4}",
							job.JobId, job.Progress, job.StartTime, job.TargetComputer, job.TargetLog);

					}


				}
				LANDETROLog.LogInfo("Notification message added");

			}
			catch(Exception exc)
			{
				LANDETROLog.LogException(exc);
			}
		}

		/// <summary>
		/// Signals the processing thread to flush the collected data.
		/// </summary>

		public static void FlushData()
		{
			lock(typeof(MonitorDataManager))
			{
				// Both flags change under the shared lock, so a new request and the reset of the
				// completion flag are seen together.
				m_flushData= true;
				m_flushCompleted= false;
			}
		}

		public static bool FlushCompleted
		{
			get {return m_flushCompleted;}
			set {m_flushCompleted= value;}
		}

		/// <summary>
		/// The XML writer, database writer and email sender are locals of this method, so only this
		/// thread ever uses them.
		/// </summary>
		private static void DataProcessingThread()
		{
			XMLStatisticsWriter xmlWriter = new XMLStatisticsWriter(true);
			DbWriter dbWriter = new DbWriter(); // the console (EventsManagerStatus) reads MESSAGES, LOG_STATS and LOG_STATS_RT, which DbWriter keeps
			MessageSender sender;
			bool continueWork = true;
			sender = new MessageSender(m_sp);
			while(continueWork == true)
			{
			
				// The 200 ms pause bounds both notification latency and how quickly a stop or
				// flush request is noticed.
				Thread.Sleep(200);
				Queue messages, tempMessages;
				List<string> removedMachines;

				lock(typeof(MonitorDataManager))
				{

					continueWork = m_serverRunning;
					if(continueWork == false)
					{
						LANDETROLog.LogInfo("Stopping processing thread ");
						break;
					}
					// Swapping in a fresh queue under the lock lets producers keep enqueueing
					// while this batch is processed outside the lock.
					messages = Messages;
					m_messages = new Queue();
				}

				tempMessages = new Queue();
				removedMachines = new List<string>();
				// First pass: each string resets that machine in both writers and is remembered,
				// so stale stats for it in this same batch can be dropped below.
				foreach (object messageObject in messages)
				{
					if(messageObject is string)
					{
						LANDETROLog.LogInfo("Reseting machine stats for '{0}'", messageObject);
						xmlWriter.ResetMachineStats((string) messageObject);
						dbWriter.ResetMachineStats((string) messageObject);
						removedMachines.Add((string) messageObject);
					}
					else
					{
						tempMessages.Enqueue(messageObject);
					}
				}

				messages = tempMessages;
				tempMessages = new Queue();
				if(messages.Count > 0)
				{
					LANDETROLog.LogInfo("Processing {0} notifications.", messages.Count);
				}
				// Example: a batch of "hostA", stats for hostA and stats for hostB keeps only the
				// hostB stats, while a "%" request drops every MachineStats in the batch. Stats
				// arriving in later batches are unaffected.
				foreach (object messageObject in messages)
				{
					if(messageObject is monitorop.MonitorData.MachineStats)
					{
						monitorop.MonitorData.MachineStats stats =
							(monitorop.MonitorData.MachineStats) messageObject;

						if(!removedMachines.Contains(stats.Machine) && !removedMachines.Contains("%"))
						{
							tempMessages.Enqueue(messageObject);
						}
					}
					else
					{
						tempMessages.Enqueue(messageObject);
					}
				}

				if(tempMessages.Count > 0)
				{
					LANDETROLog.LogInfo("{0} notifications remaining.", tempMessages.Count);
				}
				// Dispatches in queue order. Messages and MachineStats go to observers and both
				// writers, whereas job infos and ServerMessageInfo only reach observers.
				foreach (object messageObject in tempMessages)
				{
					if(messageObject is monitorop.MonitorData.Message)
					{
						monitorop.MonitorData.Message message =
							(monitorop.MonitorData.Message) messageObject;	


						MonitorDataProvider.NotifyMessageRecevied(message);
						xmlWriter.AddMessage(messageObject);
						dbWriter.AddMessage(messageObject);
                        // The sender is processed once per cycle below, whether or not anything
                        // was added to it in this batch.
                        if(message.Type == MonitorData.MessageType.Error && (message.Source ==			MonitorData.MessageSource.DatabaseModule || message.Source == MonitorData.MessageSource.EnterpriseMaintenance))
						{
							LANDETROLog.LogInfo("Error message queued for sending by email ...");
							sender.AddMessage(message);
						}
					}
					else if(messageObject is monitorop.MonitorData.JobInfo)
					{
						monitorop.MonitorData.JobInfo jobInfo =
							(monitorop.MonitorData.JobInfo) messageObject;

						MonitorDataProvider.NotifyJobInfoRecevied(jobInfo);
					}
					else if(messageObject is monitorop.MonitorData.MaintenanceJobInfo)
					{
						monitorop.MonitorData.MaintenanceJobInfo jobInfo =
							(monitorop.MonitorData.MaintenanceJobInfo) messageObject;

						MonitorDataProvider.NotifyMaintenanceJobInfoReceived(jobInfo);
					}
					else if(messageObject is monitorop.MonitorData.MachineStats)
					{
						monitorop.MonitorData.MachineStats stats =
							(monitorop.MonitorData.MachineStats) messageObject;
						MonitorDataProvider.NotifyMachineStatsReceived(stats);
						xmlWriter.AddMessage(messageObject);
						dbWriter.AddMessage(messageObject);
					}
					else if(messageObject is monitorop.MonitorData.ServerMessageInfo)
					{
						monitorop.MonitorData.ServerMessageInfo syslogMessagesInfo =
							(monitorop.MonitorData.ServerMessageInfo) messageObject;

						MonitorDataProvider.NotifySyslogMessagesInfoRecevied(syslogMessagesInfo);
					}
				}
				sender.ProcessMessages();

				{
					// The flush runs after this batch has been written, so its data is included;
					// m_flushCompleted is not changed here.
					lock(typeof(MonitorDataManager))
					{
						if(m_flushData == true)
						{
							m_flushData= false;
							xmlWriter.FlushData();
							dbWriter.FlushData();
						}
					}
				}
			} // while(continueWork == true)
			// Reached only once the running flag is seen false. Observers are told to stop before
			// the writers shut down.
			MonitorDataProvider.NotifyStopMonitor();
			LANDETROLog.LogInfo("Shutting down db writter.");
			xmlWriter.ShutDown();
			dbWriter.ShutDown();
		}


		#region Properties

		/// <summary>
		/// Reads the field under the shared lock; callers already inside that lock, such as
		/// AddNotificationObject, get the queue the next cycle will take.
		/// </summary>
		public static Queue Messages
		{
			get
			{
				Queue messages;
				lock(typeof(MonitorDataManager))
				{
					messages = m_messages;
				}

				return messages;
			}
		}


		#endregion
	}
}
