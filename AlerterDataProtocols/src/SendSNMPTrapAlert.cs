/*
 * Serializable data object for an SNMP trap alert: message text, a log type and a string key/value
 * field map, with no recipient lists.
 */
using System.Collections.Generic;

namespace AlerterDataProtocols
{
    [System.Serializable]
    public class SendSNMPTrapAlert
    {
        private string m_message;
        private string m_logType;
        private Dictionary<string, string> m_fields;

        /// <summary>
        /// The strings start as empty strings rather than null, so readers get "" until a value is
        /// set.
        /// </summary>
        public SendSNMPTrapAlert()
        {
            m_message = "";
            m_logType = "";
            m_fields = new Dictionary<string, string>();
        }

        public string MessageBody
        {
            get { return m_message; }
            set { m_message = value; }
        }

        public string LogType
        {
            get { return m_logType; }
            set { m_logType = value; }
        }

        public Dictionary<string, string> Fields
        {
            get { return m_fields; }
        }
    }
}
