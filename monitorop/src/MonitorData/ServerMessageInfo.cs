/*
 * Defines the serializable notification payload that carries per-machine message counters, plus
 * the enums that tag notifications by job state, source and severity. A ServerMessageInfo queued
 * through MonitorDataManager.AddNotificationObject is forwarded by the processing thread to each
 * registered observer's OnSyslogMessagesInfo, and is never handed to the XML or database writers.
 */
using System;
using System.Xml.Serialization;

namespace monitorop.MonitorData
{
	[Serializable]
	public class ServerMessageInfo
	{
		private DateTime m_timeStamp;
		private string m_machine;
		private int m_messagesRejected;
		private int m_messagesCount;
		private int m_archivedMessagesCount;
		private MessageSource m_source;

		public DateTime TimeStamp
		{
			get {return m_timeStamp;}
			set {m_timeStamp= value;}
		}
		public string Machine
		{
			get {return m_machine;}
			set {m_machine= value;}
		}
		public int MessagesRejected
		{
			get {return m_messagesRejected;}
			set {m_messagesRejected= value;}
		}
		public int MessagesCount
		{
			get {return m_messagesCount;}
			set {m_messagesCount= value;}
		}
		public int ArchivedMessagesCount
		{
			get {return m_archivedMessagesCount;}
			set {m_archivedMessagesCount= value;}
		}
		public MessageSource Source
		{
			get {return m_source;}
			set {m_source= value;}
		}
	}

	[Serializable]
	public enum JobState
	{
		Running,
		Finished,
		Queued
	}

	public enum MessageSource
	{
		ProcessorService,
		DatabaseModule,
		EvtCollector,
		W3CCollector,
		SyslogCollector,
        EnterpriseMaintenance,
        OracleAuditCollector,
        SqlServerAuditCollector,
        SNMPTrapsServer,
        // names other parts use; stored as ints, so new members stay at the end
        Other,
        Engine,
        Oracle,
        Scanner,
        SystemEvent,
        Database,
        EventCollector,
        Maintenance
	}

	/// <summary>
	/// The processing thread checks only for Error here. An Error from DatabaseModule or
	/// EnterpriseMaintenance is queued for email. Information and Info are distinct values and
	/// compare unequal.
	/// </summary>
	public enum MessageType
	{
		Error,
		Warning,
		Information,
		Critical,
		Info
	}
}
