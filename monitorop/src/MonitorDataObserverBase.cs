using System;
using System.Runtime.Remoting;

namespace monitorop
{
	
	/// <summary>
	/// Deriving from MarshalByRefObject makes remoting pass observers by reference, so the monitor
	/// calls back through a proxy into the observer's own AppDomain or process instead of into a
	/// copy. The default remoting lease still applies, so an idle observer can be disconnected
	/// unless a subclass overrides InitializeLifetimeService.
	/// </summary>
	public abstract class MonitorDataObserverBase: MarshalByRefObject
	{
		#region Public methods

		/// <summary>
		/// This method recevies notification of the machine stats. This callback
		/// is called on the thread belonging to the wellknown implementation.
		/// </summary>
		/// <param name="stats">Machine stats update</param>
		public abstract void OnMachineStats(monitorop.MonitorData.MachineStats stats);
		/// <summary>
		/// This method recevies notification of the event messages. This callback
		/// is called on the thread belonging to the wellknown implementation.
		/// </summary>
		/// <param name="message">Message update</param>
		public abstract void OnMessage(monitorop.MonitorData.Message message);

		/// <summary>
		/// This method recevies notification of the job info. This callback
		/// is called on the thread belonging to the wellknown implementation.
		/// </summary>
		/// <param name="jobInfo">Job info update</param>
		public abstract void OnJobInfo(monitorop.MonitorData.JobInfo jobInfo);

		/// <summary>
		/// This method recevies notification of the maintenance job info. This callback
		/// is called on the thread belonging to the wellknown implementation.
		/// </summary>
		/// <param name="jobInfo">Maintenance job info update</param>
		public abstract void OnMaintenanceJobInfo(monitorop.MonitorData.MaintenanceJobInfo jobInfo);

		/// <summary>
		/// This method recevies notification of the syslog messages info. This callback
		/// is called on the thread belonging to the wellknown implementation.
		/// </summary>
		/// <param name="syslogMessagesInfo">Syslog messages info update</param>
		public abstract void OnSyslogMessagesInfo(monitorop.MonitorData.ServerMessageInfo syslogMessagesInfo);

		public abstract void OnResetMonitorData(string machine);

		public abstract void OnStopMonitor();

		#endregion

	}
}
