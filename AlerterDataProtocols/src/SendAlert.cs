/*
 * Holds one alert request as a serializable data object: recipient user and group ids, message
 * texts for the email, SMS, network and SNMP channels, an HTML-email flag, a log type and a string
 * key/value field map. It has no behaviour, and every property reads or writes its backing field
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace AlerterDataProtocols
{
    [Serializable]
    public class SendAlert
    {
        private List<Guid> m_users;
        private List<Guid> m_groups;
        private string m_emailMessage;
        private string m_emailSubject;
        private bool m_sendHtmlEmail;
        private string m_smsMessage;
        private string m_networkMessage;
        private string m_snmpMessage;
        private Dictionary<string, string> m_fields;
        private string m_logType;

        /// <summary>
        /// Only the two id lists and the field map are created here, so the message strings and
        /// LogType stay null until a caller sets them, and SendHtmlEmail starts false.
        /// </summary>
        public SendAlert() 
        {
            m_users = new List<Guid>();
            m_groups = new List<Guid>();
            m_sendHtmlEmail = false;
            m_fields = new Dictionary<string, string>();
        }

        /// <summary>
        /// The setter stores the caller's list reference, so later edits to that list are visible
        /// here; assigning null leaves Users null.
        /// </summary>
        public List<Guid> Users
        {
            get { return m_users; }
            set { m_users = value; }
        }
        public List<Guid> Groups
        {
            get { return m_groups; }
            set { m_groups = value; }
        }

        public string EmailSubject
        {
            get { return m_emailSubject; }
            set { m_emailSubject = value; }
        }
        public string EmailMessage
        {
            get { return m_emailMessage; }
            set { m_emailMessage = value; }
        }
        public bool SendHtmlEmail
        {
            get { return m_sendHtmlEmail; }
            set { m_sendHtmlEmail = value; }
        }
        public string SmsMessage
        {
            get { return m_smsMessage; }
            set { m_smsMessage = value; }
        }
        public string NetworkMessage
        {
            get { return m_networkMessage; }
            set { m_networkMessage = value; }
        }
        public string SnmpMessage
        {
            get { return m_snmpMessage; }
            set { m_snmpMessage = value; }
        }
        /// <summary>
        /// With no setter, callers add entries to the dictionary made in the constructor rather
        /// than replacing it.
        /// </summary>
        public Dictionary<string,string> Fields
        {
            get { return m_fields; }
        }

        public string LogType
        {
            get { return m_logType; }
            set { m_logType = value; }
        }
    }
}
