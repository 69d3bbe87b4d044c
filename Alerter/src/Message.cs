/*
 * Holds one outgoing message's recipients, subject, body, delivery kind and plain-text flag, with
 * no sending logic of its own.
 */
using System;
using System.Collections;

namespace Alerter
{
	public class Message
	{

		#region MessageType enum

		public enum MessageType : int
		{
			/// <summary>
			/// The later members count on as 1 and 2, and an unset Type defaults to mtEmail.
			/// </summary>
			mtEmail = 0,
			mtNetwork,
			mtSMS
		}

		#endregion

		public Message()
		{
			m_recipientList = new ArrayList();
			// A new message counts as plain text until IsPlainText is set otherwise.
			m_isPlainText = true;
		}

		public ArrayList RecipientList
		{
			get
			{
				return m_recipientList;
			}
			set
			{
				// Assigning null stores an empty list, so the getter never returns null.
				m_recipientList = value != null ? value : new ArrayList();
			}
		}

		
		public String MessageBody
		{
			get
			{
				return m_messageBody;
			}
			set
			{
				m_messageBody = value;
			}
		}
		
		public MessageType Type
		{
			get
			{
				return m_type;
			}
			set
			{
				m_type = value;
			}
		}

		public String MessageSubject
		{
			get
			{
				return m_messageSubject;
			}
			set
			{
				m_messageSubject = value;
			}
		}

		public bool IsPlainText
		{
			get
			{
				return m_isPlainText;
			}
			set
			{
				m_isPlainText = value;
			}
		}

		private ArrayList m_recipientList;
		private String m_messageBody;
		private String m_messageSubject;
		private MessageType m_type;
		private bool m_isPlainText;		
	}
}
