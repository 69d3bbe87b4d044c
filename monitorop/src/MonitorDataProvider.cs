/*
 * Remote endpoint and fan-out point for monitor notifications. Clients call RegisterObserver with
 * the URL of their own MonitorDataObserverBase, and the provider keeps a proxy per URL in a static
 * table. MonitorDataManager's processing thread calls the static Notify methods, which invoke the
 * matching callback on every registered observer. An observer whose callback throws is logged and
 * removed, and gets nothing more until it registers again. ResetMachineStats routes a reset
 * request back through the manager's queue.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Threading;
using NSESMSettings;

namespace monitorop
{
	[System.Serializable]
	public class MonitorDataProvider: MarshalByRefObject
	{
		/// <summary>
		/// Keyed by observer URL with remoting proxies as values. It is shared by all instances and
		/// changed only under the typeof(MonitorDataManager) lock.
		/// </summary>
		private static Hashtable m_observers;
		static MonitorDataProvider()
		{
			m_observers= new Hashtable();
		}
		#region Public methods

		/// <summary>
		/// A URL already in the table is ignored. For a new one it requests a flush and polls
		/// FlushCompleted every 100 ms, giving up after 49 sleeps (about 4.9 seconds) and
		/// continuing either way.
		/// </summary>
		public void RegisterObserver(string observerUrl)
		{
            LANDETROLog.LogInfo("Entering lock for regobs");
			lock(typeof(MonitorDataManager))
			{
                LANDETROLog.LogInfo("Entered lock for regobs");
				MonitorDataObserverBase newObserver;
				if(!m_observers.ContainsKey(observerUrl))
				{
					LANDETROLog.LogInfo("New observer in regobs");
					MonitorDataManager.FlushData();

					LANDETROLog.LogInfo("Waiting for data to be flushed");
					int count = 0;
					while(MonitorDataManager.FlushCompleted == false)
					{
						++count;
						if(50 == count)
						{
							break;
						}
						Thread.Sleep(100);
					}

					LANDETROLog.LogInfo("Wait completed.");

					LANDETROLog.LogInfo("Creating observer in regobs");
					try
					{
						LANDETROLog.LogInfo("Observer url is: {0}", observerUrl);
						// Activator.GetObject only builds a proxy, so an unreachable URL usually
						// shows up on the first callback, which then unregisters it.
						newObserver= (MonitorDataObserverBase) 
							Activator.GetObject(typeof(MonitorDataObserverBase), observerUrl);
					}
					catch(System.Exception ex)
					{
						LANDETROLog.LogException(ex);
						return;
					}

					LANDETROLog.LogInfo("Adding observer in regobs");
					m_observers[observerUrl]= newObserver;
					LANDETROLog.LogInfo("Observer count is: {0}", m_observers.Count);
				}
				LANDETROLog.LogInfo("Leaving lock in regobs");
			}
		}

		public void UnregisterObserver(string observerUrl)
		{
			UnregObserver(observerUrl);
		}

		/// <summary>
		/// Static so that the Notify methods can drop failed observers; an absent URL leaves the
		/// table unchanged.
		/// </summary>
		private static void UnregObserver(string observerUrl)
		{
			try
			{
				lock(typeof(MonitorDataManager))
				{
					if(m_observers.ContainsKey(observerUrl))
					{
						m_observers.Remove(observerUrl);
					}
				}
			}
			catch(Exception ex)
			{
				LANDETROLog.LogException(ex);
			}
		}

		#endregion


		#region Notification methods

		public static void NotifyMachineStatsReceived(monitorop.MonitorData.MachineStats stats)
		{
			// Ping observers
			MonitorDataObserverBase observer;
			
			// Iterating over a copy of the keys lets UnregObserver remove entries during the loop
			// without breaking the enumeration.
			foreach (string observerUrl in new ArrayList(m_observers.Keys))
			{
				try
				{
					observer = (MonitorDataObserverBase) m_observers[observerUrl];
					observer.OnMachineStats(stats);
				} 
				catch(Exception ex)
				{
					LANDETROLog.LogExceptionAsWarning(ex);
					// Only this observer is removed; the remaining ones are still notified in this
					// loop.
					UnregObserver(observerUrl);
				}
			}
		}

		public static void NotifyMessageRecevied(monitorop.MonitorData.Message message)
		{
			LANDETROLog.LogInfo("Sending one message : {0}, {1} to {2} observers", message.TimeStamp.ToString(),
				message.MessageText, m_observers.Count);
			
			// Ping observers
			MonitorDataObserverBase observer;
			
			foreach (string observerUrl in new ArrayList(m_observers.Keys))
			{
				try
				{
					observer = (MonitorDataObserverBase) m_observers[observerUrl];
					observer.OnMessage(message);
				} 
				catch(Exception ex)
				{
					LANDETROLog.LogExceptionAsWarning(ex);
					UnregObserver(observerUrl);
				}
			}
			LANDETROLog.LogInfo("Sent one message : {0}, {1}", message.TimeStamp.ToString(),
				message.MessageText);
		}	

		public static void NotifySyslogMessagesInfoRecevied(monitorop.MonitorData.ServerMessageInfo syslogMessagesInfo)
		{
			
			// Ping observers
			MonitorDataObserverBase observer;
			
			foreach (string observerUrl in new ArrayList(m_observers.Keys))
			{
				try
				{
					observer = (MonitorDataObserverBase) m_observers[observerUrl];
					observer.OnSyslogMessagesInfo(syslogMessagesInfo);
				} 
				catch(Exception ex)
				{
					LANDETROLog.LogExceptionAsWarning(ex);
					UnregObserver(observerUrl);
				}
			}
		}

		public static void NotifyJobInfoRecevied(monitorop.MonitorData.JobInfo jobInfo)
		{
			// Ping observers
			MonitorDataObserverBase observer;
			
			foreach (string observerUrl in new ArrayList(m_observers.Keys))
			{
				try
				{
					observer = (MonitorDataObserverBase) m_observers[observerUrl];
					observer.OnJobInfo(jobInfo);
				} 
				catch(Exception ex)
				{
					LANDETROLog.LogExceptionAsWarning(ex);
					UnregObserver(observerUrl);
				}
			}
		}

		public static void NotifyMaintenanceJobInfoReceived(monitorop.MonitorData.MaintenanceJobInfo jobInfo)
		{
			// Ping observers
			MonitorDataObserverBase observer;
			
			foreach (string observerUrl in new ArrayList(m_observers.Keys))
			{
				try
				{
					observer = (MonitorDataObserverBase) m_observers[observerUrl];
					observer.OnMaintenanceJobInfo(jobInfo);
                    // Logged after the callback, so the entry appears only for observers that
                    // accepted the update.
                    LANDETROLog.LogInfo("Sent maintenance job info: {0}-{1}-{2}-{3}", jobInfo.JobId, jobInfo.PercentCompleted, jobInfo.StartTime, jobInfo.State);
				} 
				catch(Exception ex)
				{
					LANDETROLog.LogExceptionAsWarning(ex);
					UnregObserver(observerUrl);
				}
			}
		}

		/// <summary>
		/// Runs on the caller's remoting thread. The string is handled later by the processing
		/// thread, which resets both writers and drops pending stats for that machine, or for every
		/// machine when the name is "%". It is discarded if the server is not running.
		/// </summary>
		public void ResetMachineStats(string machine)
		{
			LANDETROLog.LogInfo("Reseting machine stats for '{0}'", machine);
			MonitorDataManager.AddNotificationObject(machine);
		}

		/// <summary>
		/// The outer try matters because this runs after the processing loop, where an escaping
		/// exception would skip the writer shutdown.
		/// </summary>
		public static void NotifyStopMonitor()
		{
			try
			{
				// Ping observers
				MonitorDataObserverBase observer;
			
				foreach (string observerUrl in new ArrayList(m_observers.Keys))
				{
					try
					{
						observer = (MonitorDataObserverBase) m_observers[observerUrl];
						observer.OnStopMonitor();
					} 
					catch(Exception ex)
					{
						LANDETROLog.LogExceptionAsWarning(ex);
						UnregObserver(observerUrl);
					}
				}			
			}
			catch(Exception ex)
			{
				LANDETROLog.LogException(ex);
			}				
		}

		#endregion

	}
}
