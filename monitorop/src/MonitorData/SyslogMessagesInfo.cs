/*
 * Carries one machine's Syslog counts at one moment as a serializable record whose properties read
 * and write the backing fields directly, with no validation.
 */
using System;

namespace monitorop.MonitorData
{
	/// <summary>
	/// SyslogMessagesInfo holds Syslog message counts for a machine at a given time.
	/// </summary>
	[Serializable]
	public class SyslogMessagesInfo
	{
		/// <summary>
		/// Stays DateTime.MinValue, and Machine stays null, until assigned.
		/// </summary>
		private System.DateTime m_timeStamp;
		private string m_machine;
		/// <summary>
		/// Counts start at zero, and nothing checks their sign or how they relate to each other.
		/// </summary>
		private int m_messagesRejected;
		private int m_messagesCount;
		private int m_archivedMessagesCount;
		public DateTime TimeStamp {get {return m_timeStamp;} set {m_timeStamp=value;}}
		public string Machine {get {return m_machine;} set {m_machine=value;}}
		public int MessagesRejected {get {return m_messagesRejected;} set {m_messagesRejected=value;}}
		public int MessagesCount {get {return m_messagesCount;} set {m_messagesCount=value;}}
		public int ArchivedMessagesCount {get {return m_archivedMessagesCount;} set {m_archivedMessagesCount=value;}}
	}
}
