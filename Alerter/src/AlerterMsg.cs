/*
 * Carries one alert: its recipients, subject, body, a channel kind from MessageType, a plain-text
 * flag, a string-keyed field map and a log type, all exposed as properties. NetMessageSender and
 * SMSSender read only RecipientList and MessageBody from it.
 */
#define TRACE
using System;
using System.Collections.Generic;
namespace Alerter
{
    #region Alerter Message
    //
    //  AlerterMsg
    //
    public class AlerterMsg
    {
        /// <summary>
        /// No constructor sets Type, so a new message starts as mtEmail (0).
        /// </summary>
        public enum MessageType
        {
            mtEmail = 0,
            mtNetwork = 1,
            mtSMS = 2,
            mtSNMPTrap = 3
        };
        #region Members
        private List<Recipient> m_recipientList;
        private string m_messageBody;
        private string m_messageSubject;
        private MessageType m_type;
        private bool m_isPlainText;
        private Dictionary<string, string> m_fields;
        private string m_logType;
        #endregion
        /// <summary>
        /// Both collections are created here and never replaced, so callers can add to them at
        /// once; IsPlainText starts as true.
        /// </summary>
        public AlerterMsg()
        {
            m_recipientList = new List<Recipient>();
            m_fields = new Dictionary<string, string>();
            m_isPlainText = true;
        }
        #region Properties
        public List<Recipient> RecipientList { get { return m_recipientList; } }
        public string MessageBody { get { return m_messageBody; } set { m_messageBody = value; } }
        public MessageType Type { get { return m_type; } set { m_type = value; } }
        public string MessageSubject { get { return m_messageSubject; } set { m_messageSubject = value; } }
        public bool IsPlainText { get { return m_isPlainText; } set { m_isPlainText = value; } }
        public Dictionary<string, string> Fields {get {return m_fields;}}
        public string LogType {get{return m_logType;} set{m_logType = value;}}
        #endregion
    }
    #endregion
}
