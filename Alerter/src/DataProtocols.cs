/*
 * Supplies the protocol name strings the plug-in registers and routes on.
 */
using AlerterDataProtocols;

namespace Alerter
{
    public class DataProtocols
    {
        //static protocols
        public string SEND_ALERT_PROTOCOL;
        public string SEND_EMAIL_ALERT_PROTOCOL;
        public string SEND_SMS_ALERT_PROTOCOL;
        public string SEND_NETWORK_ALERT_PROTOCOL;
        public string SEND_SNMP_TRAP_ALERT_PROTOCOL;

        //static text send alert
        public string TEXT_SEND_ALERT_PROTOCOL;



        public DataProtocols()
        {
            InitDataProtocolStrings();
        }

        private void InitDataProtocolStrings()
        {
            // Each object protocol name is the simple name of its alert type, e.g. SendEmailAlert,
            // so renaming a type changes the string hosts must send; only the text protocol is a
            // literal.
            SEND_ALERT_PROTOCOL = typeof(SendAlert).Name;
            TEXT_SEND_ALERT_PROTOCOL = "TextSendAlert";
            SEND_EMAIL_ALERT_PROTOCOL = typeof(SendEmailAlert).Name;
            SEND_SMS_ALERT_PROTOCOL = typeof(SendSMSAlert).Name;
            SEND_NETWORK_ALERT_PROTOCOL = typeof(SendNetworkAlert).Name;
            SEND_SNMP_TRAP_ALERT_PROTOCOL = typeof(SendSNMPTrapAlert).Name;
        }
    }
}
