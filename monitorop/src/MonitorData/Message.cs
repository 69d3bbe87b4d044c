/*
 * Holds one event-log entry as a serializable data object. The constructor sets the text, machine,
 * log name and job id to empty strings and the timestamp to now, so a fresh instance carries no
 * null strings into the database row built from it.
 */
using System;

namespace monitorop.MonitorData
{
	//
	//Represents a message in the the application/system event log
	//
	[Serializable]
	public class Message
	{
		DateTime	m_timeStamp;
		MessageType	m_type;		//warning,error,info
		MessageSource m_source;	
		string		m_jobId;
		string		m_machine;
		string		m_messageText;
		string		m_logName;

		public  Message()
		{
			MessageText = "";
			Machine = "";
			LogName = "";
			JobId = "";
			TimeStamp = DateTime.Now;
		}

		public DateTime TimeStamp
		{
			set
			{
				m_timeStamp = value;
			}
			get
			{
				return m_timeStamp;
			}
		}

		public MessageType Type
		{
			set
			{
				m_type = value;
			}
			get
			{
				return m_type;
			}
		}

		public MessageSource Source
		{
			set
			{
				m_source = value;
			}
			get
			{
				return m_source;
			}
		}

		public string JobId
		{
			set
			{
				m_jobId = value;
			}
			get
			{
				return m_jobId;
			}
		}

		public string Machine
		{
			set
			{
				m_machine = value;
			}
			get
			{
				return m_machine;
			}
        }

		public string MessageText
		{
			set
			{
				m_messageText = value;
			}
			get
			{
				return m_messageText;
			}
		}

		public string LogName
		{
			set
			{
				m_logName = value;
			}
			get
			{
				return m_logName;
			}
		}
		/// <summary>
		/// Each of these helpers sets type, text and a new current timestamp in one call, so the
		/// timestamp records when the text was set and overwrites any value assigned earlier.
		/// </summary>
		public void	SetErrorText(string text)
		{
			Type = MessageType.Error;
			TimeStamp = DateTime.Now;
			MessageText = text;
		}

		public void SetWarningText(string text)
		{
			Type = MessageType.Warning;
			TimeStamp = DateTime.Now;
			MessageText = text;
		}

		public void SetInfoText(string text)
		{
			Type = MessageType.Information;
			TimeStamp = DateTime.Now;
			MessageText = text;
		}
	}
}
