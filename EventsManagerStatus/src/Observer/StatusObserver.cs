/*
 * Turns the monitor callbacks of MonitorDataObserverBase into static events the UI can subscribe
 * to. Each override raises its event only when a handler is attached. Because the events are
 * static, handlers receive data from every observer instance and stay attached until they are
 * removed. Syslog data is the one case that is converted: it arrives as ServerMessageInfo and is
 * raised as a new SyslogMessagesInfo.
 */
using monitorop;
using monitorop.MonitorData;

namespace EventsManagerStatus.Observer
{
    class StatusObserver : MonitorDataObserverBase
    {
        #region Notifications

        public delegate void MachineStatsReceived(MachineStats stats);
        public delegate void MessageReceived(Message message);
        public delegate void JobInfoReceived(JobInfo jobInfo);
        public delegate void SyslogMessagesInfoReceived(SyslogMessagesInfo syslogMessagesInfo);
        public delegate void MaintenanceJobInfoReceived(MaintenanceJobInfo jobInfo);
        public delegate void ResetMonitorDataReceived(string machine);
        public delegate void StopMonitorReceived();

        /// <summary>
        /// A handler added to any of these events stays for the process's lifetime unless it is
        /// removed explicitly.
        /// </summary>
        public static event MachineStatsReceived OnMachineStatsReceive;
        public static event MessageReceived OnMessageReceived;
        public static event JobInfoReceived OnJobInfoReceived;
        public static event SyslogMessagesInfoReceived OnSyslogMessagesInfoReceived;
        public static event MaintenanceJobInfoReceived OnMaintenanceJobInfoReceived;
        public static event ResetMonitorDataReceived OnResetMonitorDataReceived;
        public static event StopMonitorReceived OnStopMonitorReceived;

        #endregion

        public override void OnMachineStats(MachineStats stats)
        {
            // The null check matters because invoking an event with no handlers would throw
            // NullReferenceException. The same guard appears in each override below.
            if (OnMachineStatsReceive != null)
            {
                OnMachineStatsReceive(stats);
            }
        }
        public override void OnMessage(Message message)
        {
            if (OnMessageReceived != null)
            {
                OnMessageReceived(message);
            }

        }
        public override void OnJobInfo(JobInfo jobInfo)
        {
            if (OnJobInfoReceived != null)
            {
                OnJobInfoReceived(jobInfo);
            }
        }
        public override void OnSyslogMessagesInfo(ServerMessageInfo syslogMessagesInfo)
        {
            if (OnSyslogMessagesInfoReceived != null)
            {
                // Only TimeStamp, Machine, MessagesRejected, MessagesCount and
                // ArchivedMessagesCount are copied into the new object.
                OnSyslogMessagesInfoReceived(new SyslogMessagesInfo { TimeStamp = syslogMessagesInfo.TimeStamp, Machine = syslogMessagesInfo.Machine, MessagesRejected = syslogMessagesInfo.MessagesRejected, MessagesCount = syslogMessagesInfo.MessagesCount, ArchivedMessagesCount = syslogMessagesInfo.ArchivedMessagesCount });
            }
        }
        public override void OnResetMonitorData(string machine)
        {
            if (OnResetMonitorDataReceived != null)
            {
                // The machine string is passed on unchanged, including null or empty values.
                OnResetMonitorDataReceived(machine);
            }
        }
        public override void OnStopMonitor()
        {
            if (OnStopMonitorReceived != null)
            {
                OnStopMonitorReceived();
            }
        }

        public override void OnMaintenanceJobInfo(MaintenanceJobInfo jobInfo)
        {
            if (OnMaintenanceJobInfoReceived != null)
            {
                OnMaintenanceJobInfoReceived(jobInfo);
            }
        }
    }
}
