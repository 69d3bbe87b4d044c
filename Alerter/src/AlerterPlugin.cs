/*
 * Receives alert requests from a plug-in host and hands them to a MessageDispatcher. Initialize
 * registers six protocol names with the host configuration. ProcessData then handles each request
 * in one of two ways. A ready alert object is routed by its protocol name. For the text protocol,
 * it splits a string of <alert> XML elements and parses each one twice:
 * TextProtocolToObjectProtocol builds the object and GetProtocol picks its protocol name, and
 * ProcessDataObj then dispatches it. Results are 0 for success and uint.MaxValue widened to ulong
 * for failure, and ProcessData fails while no configuration is stored. DumpAlert appends alert
 * text to a debug file through static, lock-guarded state.
 */
using System;
using System.Collections.Generic;
using AlveLix;
using Logger;
using selmcrmi;
using System.Xml;
using AlerterDataProtocols;
using System.IO;

namespace Alerter
{
    public class AlerterPlugin : IPluginInterface
    {
        private const bool DUMP_ALERTS = false;

        private const string IMPLEMENTOR_NAME = "SELM 6 - Alerter plug-in";
        /// <summary>
        /// Static dump state shared by every instance: the folder under the configured debug
        /// folder, a file name fixed once per type load, the count of alerts written, and a writer
        /// opened on first use. DumpAlert reads and changes these only while holding its lock.
        /// </summary>
        internal static string m_dumpFolder;
        internal static string m_dumpFileName;
        internal static int m_dumpCount;
        internal static StreamWriter m_dumpStream;

        #region Fields

        private MessageDispatcher m_messageDispatcher;
        /// <summary>
        /// Holds the protocol name strings that Initialize registers and that GetProtocol and
        /// ProcessDataObj compare against.
        /// </summary>
        private DataProtocols m_dataProtocols;
        /// <summary>
        /// Set only when Initialize gets far enough to store it, and cleared by UnInitialize;
        /// ProcessData returns the failure code while it is null.
        /// </summary>
        private ConfigurationObject m_initData; 
        #endregion

        /// <summary>
        /// Runs once before the type is first used, so all instances share one dump file named by a
        /// fresh GUID.
        /// </summary>
        static AlerterPlugin()
        {
            m_dumpFolder = selmcrmi.Config.DebugFolder + "\\Alerts\\";
            m_dumpFileName = Guid.NewGuid().ToString();
            m_dumpCount = 0;
            m_dumpStream = null;
        }
        /// <summary>
        /// Each instance owns its dispatcher and protocol names; ProcessData stays unusable until
        /// Initialize stores a configuration.
        /// </summary>
        public AlerterPlugin()
        {
            m_messageDispatcher = new MessageDispatcher();
            m_dataProtocols = new DataProtocols();
            m_initData = null;
        }

        #region IPluginInterface Members

        public string ImplementorName
        {
            get
            {
                return IMPLEMENTOR_NAME;
            }
        }

        /// <summary>
        /// Appends the six protocol names to the host's DataProtocols list when that list exists;
        /// the configuration is stored even when the list is null. A null argument or one of
        /// another type throws inside the try, is logged, and yields 4294967295 with m_initData
        /// unchanged.
        /// </summary>
        public ulong Initialize(object initializeObject)
        {
            ulong retval = 0;
            try
            {
                ConfigurationObject initData = (ConfigurationObject)initializeObject;
                if (initData.DataProtocols != null)
                {
                    initData.DataProtocols.Add(m_dataProtocols.TEXT_SEND_ALERT_PROTOCOL);
                    initData.DataProtocols.Add(m_dataProtocols.SEND_ALERT_PROTOCOL);
                    initData.DataProtocols.Add(m_dataProtocols.SEND_EMAIL_ALERT_PROTOCOL);
                    initData.DataProtocols.Add(m_dataProtocols.SEND_NETWORK_ALERT_PROTOCOL);
                    initData.DataProtocols.Add(m_dataProtocols.SEND_SNMP_TRAP_ALERT_PROTOCOL);
                    initData.DataProtocols.Add(m_dataProtocols.SEND_SMS_ALERT_PROTOCOL);
                }

                m_initData = initData;
            }
            catch (Exception e)
            {
                LANDETROLog.LogWarning("Unexpected exception when initializing plug-in : {0}", e.Message);
                // Failure code used throughout: uint.MaxValue widened to ulong, not
                // ulong.MaxValue.
                retval = (ulong)(uint.MaxValue);
            }
            return retval;
        }

        /// <summary>
        /// Only drops the configuration; the protocol names Initialize added are not removed, and
        /// later ProcessData calls return the failure code.
        /// </summary>
        public ulong UnInitialize(object uninitializeObject)
        {
            m_initData = null;
            return 0;
        }

        /// <summary>
        /// Maps an alert element's type word to a protocol name. The word is the first attribute,
        /// by position, of the document's first child node. Parse errors are logged and leave the
        /// word empty. An empty or unknown word maps to "", which matches no branch in
        /// ProcessDataObj. Example: &lt;alert type="sms"&gt; gives SEND_SMS_ALERT_PROTOCOL.
        /// </summary>
        private string GetProtocol(string text)
        {
            string realProtocol = "";

            try
            {
                // create xml
                XmlDocument document = new XmlDocument();

                // load node
                document.LoadXml(text);

                // get root itmem
                XmlNode root = document.FirstChild;

                // get protocol
                realProtocol = root.Attributes.Item(0).Value;
            }
            catch (Exception e)
            {
                LANDETROLog.LogWarning("Cannot extract protocol: {0}", e.Message);
            }

            // Keep these words in step with the switch in TextProtocolToObjectProtocol: this picks
            // the branch in ProcessDataObj, and that branch casts the object the other method
            // built.
            switch (realProtocol)
            {
                case "general":
                    return m_dataProtocols.SEND_ALERT_PROTOCOL;
                case "email":
                    return m_dataProtocols.SEND_EMAIL_ALERT_PROTOCOL;
                case "sms":
                    return m_dataProtocols.SEND_SMS_ALERT_PROTOCOL;
                case "network":
                    return m_dataProtocols.SEND_NETWORK_ALERT_PROTOCOL;
                case "snmp":
                    return m_dataProtocols.SEND_SNMP_TRAP_ALERT_PROTOCOL;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds the alert object for one &lt;alert&gt; XML string. Users and groups are read
        /// first as id lists. The type attribute, first by position, then picks which object to
        /// fill from the children. Each recognized top-level node replaces the result. Any
        /// exception from bad XML or a missing child or attribute is logged and gives null.
        /// </summary>
        private object TextProtocolToObjectProtocol(string text)
        {
            object retval = null;

            string alertType = "";
            try
            {
                // create xml
                XmlDocument document = new XmlDocument();

                // load node
                document.LoadXml(text);

                // collect alert type
                foreach (XmlNode root in document.ChildNodes)
                {
                    // get alert type
                    alertType = root.Attributes.Item(0).Value;

                    // collect users and groups
                    List<Guid> users = new List<Guid>();
                    List<Guid> groups = new List<Guid>();
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        // An empty users or groups element keeps the list empty instead of passing
                        // "" to the id parser.
                        if (node.Name == "users" && node.InnerText.Length != 0)
                        {
                            users = MessageDispatcher.ConvertStringIdsToList(node.InnerText);
                        }
                        if (node.Name == "groups" && node.InnerText.Length != 0)
                        {
                            groups = MessageDispatcher.ConvertStringIdsToList(node.InnerText);
                        }
                    }

                    // create object according to type
                    switch (alertType)
                    {
                        case "general":

                            SendAlert alertObj = new SendAlert();

                            alertObj.Users = users;
                            alertObj.Groups = groups;

                            foreach (XmlNode node in root.ChildNodes)
                            {
                                if (node.Name == "body")
                                {
                                    // Each body names its channel in its first attribute; a body
                                    // for any other channel is ignored. The text comes from the
                                    // body's first child, so an empty body throws and the whole
                                    // conversion returns null.
                                    string alert_type = node.Attributes.Item(0).Value;
                                    if (alert_type == "email")
                                    {
                                        alertObj.EmailMessage = node.FirstChild.Value;
                                    }
                                    if (alert_type == "sms")
                                    {
                                        alertObj.SmsMessage = node.FirstChild.Value;
                                    }
                                    if (alert_type == "network")
                                    {
                                        alertObj.NetworkMessage = node.FirstChild.Value;
                                    }
                                    if (alert_type == "snmp")
                                    {
                                        alertObj.SnmpMessage = node.FirstChild.Value;
                                    }
                                }

                                if (node.Name == "message_subject")
                                {
                                    alertObj.EmailSubject = node.FirstChild.Value;
                                }

                                if (node.Name == "send_html_email")
                                {
                                    // Only the exact lowercase text true turns HTML on; True, 1 or
                                    // an empty element give false.
                                    if ("true" == node.InnerText)
                                    {
                                        alertObj.SendHtmlEmail = true;
                                    }
                                    else
                                    {
                                        alertObj.SendHtmlEmail = false;
                                    }
                                }

                                if (node.Name == "fields")
                                {
                                    // get fields
                                    foreach (XmlNode field in node.ChildNodes)
                                    {
                                        // A field without a name child is stored under the key "",
                                        // and one without a value child gets "".
                                        string name = "";
                                        string value = "";

                                        foreach (XmlNode item in field.ChildNodes)
                                        {
                                            if (item.Name == "name")
                                            {
                                                name = item.InnerText;
                                            }
                                            if (item.Name == "value")
                                            {
                                                value = item.InnerText;
                                            }
                                        }

                                        alertObj.Fields[name] = value;
                                    }
                                }

                                if (node.Name == "logType")
                                {
                                    alertObj.LogType = node.FirstChild.Value;
                                }
                            } //foreach node in root children
                            retval = alertObj;
                            break;

                        case "email":
                            SendEmailAlert emailObj = new SendEmailAlert();

                            // Email, SMS and network alerts add the ids to lists the new object
                            // already holds, where the general alert assigns its lists.
                            emailObj.UsersIds.AddRange(users);
                            emailObj.GroupsIds.AddRange(groups);

                            foreach (XmlNode node in root.ChildNodes)
                            {
                                if (node.Name == "body")
                                {
                                    emailObj.MessageBody = node.FirstChild.Value;
                                }
                                if (node.Name == "message_subject")
                                {
                                    emailObj.MessageSubject = node.FirstChild.Value;
                                }

                                if (node.Name == "send_html_email")
                                {
                                    if ("true" == node.InnerText)
                                    {
                                        emailObj.SendHtmlEmail = true;
                                    }
                                    else
                                    {
                                        emailObj.SendHtmlEmail = false;
                                    }
                                }
                            }
                            retval = emailObj;
                            break;

                        case "sms":
                            SendSMSAlert smsObj = new SendSMSAlert();

                            smsObj.UsersIds.AddRange(users);
                            smsObj.GroupsIds.AddRange(groups);

                            foreach (XmlNode node in root.ChildNodes)
                            {
                                if (node.Name == "body")
                                {
                                    smsObj.MessageBody = node.FirstChild.Value;
                                }
                            }
                            retval = smsObj;
                            break;

                        case "network":
                            SendNetworkAlert networkObj = new SendNetworkAlert();

                            networkObj.UsersIds.AddRange(users);
                            networkObj.GroupsIds.AddRange(groups);

                            foreach (XmlNode node in root.ChildNodes)
                            {
                                if (node.Name == "body")
                                {
                                    networkObj.MessageBody = node.FirstChild.Value;
                                }
                            }
                            retval = networkObj;
                            break;

                        // The SNMP trap alert takes no users or groups; the lists read above are
                        // not applied to it.
                        case "snmp":
                            SendSNMPTrapAlert snmpObj = new SendSNMPTrapAlert();

                            foreach (XmlNode node in root.ChildNodes)
                            {
                                if (node.Name == "body")
                                {
                                    snmpObj.MessageBody = node.FirstChild.Value;
                                }

                                if (node.Name == "fields")
                                {
                                    // get fields
                                    foreach (XmlNode field in node.ChildNodes)
                                    {
                                        string name = "";
                                        string value = "";

                                        foreach (XmlNode item in field.ChildNodes)
                                        {
                                            if (item.Name == "name")
                                            {
                                                // InnerText gives "" for an empty element.
                                                name = item.InnerText;
                                            }
                                            if (item.Name == "value")
                                            {
                                                value = item.InnerText;
                                            }
                                        }

                                        snmpObj.Fields[name] = value;
                                    }
                                }

                                if (node.Name == "logType")
                                {
                                    snmpObj.LogType = node.FirstChild.Value;
                                }
                            }
                            retval = snmpObj;
                            break;

                        // An unknown type builds nothing, so the result stays whatever an earlier
                        // node produced, or null.
                        default:
                            break;
                    }
                } //for each root xmlnode
            }
            catch (Exception e)
            {
                LANDETROLog.LogWarning("Failed to create protocol object: {0}", e.Message);
                retval = null;
            }

            return retval;
        }

        /// <summary>
        /// Entry point for each request. Before Initialize or after UnInitialize it returns the
        /// failure code at once. The text protocol is handled here; any other protocol name goes
        /// with its object straight to ProcessDataObj.
        /// </summary>
        public object ProcessData(string dataProtocol, object inputObject, bool expectResults, string senderName, bool sync)
        {
            LANDETROLog.LogInfo("Processing protocol: {0}", dataProtocol);
            object retval = (ulong)0;
            if (null != m_initData)
            {
                try
                {
                    // Splitting on the closing tag removes it, so it is appended again before
                    // parsing. Example: <alert type="email">..</alert><alert type="sms">..</alert>
                    // gives two pieces, each routed on its own. Whitespace after the last closing
                    // tag trims to nothing and is skipped.
                    if (dataProtocol == m_dataProtocols.TEXT_SEND_ALERT_PROTOCOL)
                    {
                        // split input
                        string alerts = (string)inputObject;
                        if (alerts.Trim().Length > 0)
                        {
                            string[] splitter = { "</alert>" };
                            string[] alertStrings = alerts.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string str in alertStrings)
                            {
                                string currAlert = str.Trim();
                                if (currAlert.Length > 0)
                                {
                                    currAlert = str + "</alert>";
                                    if (currAlert.Trim().Length > 0)
                                    {
                                        // A piece that fails to parse gives a null object and an
                                        // empty protocol name, which ProcessDataObj matches to no
                                        // branch, so it returns 0.
                                        object protocolObject = TextProtocolToObjectProtocol(currAlert);
                                        dataProtocol = GetProtocol(currAlert);
                                        // Each alert overwrites retval, so the caller sees only
                                        // the result of the last alert in the string.
                                        retval = ProcessDataObj(protocolObject, dataProtocol);
                                    }
                                }
                            }
                        }
                        else
                        {
                            LANDETROLog.LogInfo("Empty xml, skipping ...");
                        }
                    }
                    else
                    {
                        string dataProt = dataProtocol;
                        object protocolObject = inputObject;
                        dataProtocol = dataProt;
                        // The object path returns the result of ProcessDataObj.
                        retval = ProcessDataObj(protocolObject, dataProtocol);
                    }
                }
                catch (Exception e)
                {
                    LANDETROLog.LogWarning("Unexpected exception when processing data : {0}", e.Message);
                    retval = (ulong)(uint.MaxValue);
                }
            }
            else
            {
                retval = (ulong)(uint.MaxValue);
            }
            return retval;
        }

        /// <summary>
        /// Routes one alert object by comparing the protocol name with each registered name. The
        /// names are distinct, so at most one branch runs; an unmatched name, such as the text
        /// protocol or "", returns 0. An object of the wrong type fails its cast, and that or any
        /// dispatcher exception is logged and gives the failure code.
        /// </summary>
        private object ProcessDataObj(object inputObj, string protocol)
        {
            object retval = (ulong)0;
            LANDETROLog.LogInfo("Processing object protocol: {0}", protocol);

            try
            {
                if (protocol == m_dataProtocols.SEND_ALERT_PROTOCOL)
                {
                    AlerterDataProtocols.SendAlert alertObj = (AlerterDataProtocols.SendAlert)inputObj;
                    m_messageDispatcher.SendMessage(alertObj.Users,
                                                    alertObj.Groups,
                                                    alertObj.SmsMessage,
                                                    alertObj.EmailMessage,
                                                    alertObj.NetworkMessage,
                                                    alertObj.SnmpMessage,
                                                    alertObj.EmailSubject,
                                                    !alertObj.SendHtmlEmail,
                                                    alertObj.Fields, alertObj.LogType);

                }

                if (protocol == m_dataProtocols.SEND_EMAIL_ALERT_PROTOCOL)
                {
                    AlerterDataProtocols.SendEmailAlert alertObj = (AlerterDataProtocols.SendEmailAlert)inputObj;

                    m_messageDispatcher.SendEmailMessage(alertObj);
                }

                if (protocol == m_dataProtocols.SEND_SMS_ALERT_PROTOCOL)
                {
                    AlerterDataProtocols.SendSMSAlert alertObj = (AlerterDataProtocols.SendSMSAlert)inputObj;

                    m_messageDispatcher.SendSMSMessage(alertObj);
                }

                if (protocol == m_dataProtocols.SEND_NETWORK_ALERT_PROTOCOL)
                {
                    AlerterDataProtocols.SendNetworkAlert alertObj = (AlerterDataProtocols.SendNetworkAlert)inputObj;
                    m_messageDispatcher.SendNetworkMessage(alertObj);
                }

                if (protocol == m_dataProtocols.SEND_SNMP_TRAP_ALERT_PROTOCOL)
                {
                    AlerterDataProtocols.SendSNMPTrapAlert alertObj = (AlerterDataProtocols.SendSNMPTrapAlert)inputObj;
                    m_messageDispatcher.SendSnmpTrapMessage(alertObj);
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                retval = (ulong)(uint.MaxValue);
            }

            return retval;
        }

        #endregion

        internal static string DumpAlert(string alert)
        {
            try
            {
                // The stream, counter and file name are static, so locking on the type object
                // serializes callers across all instances.
                lock (typeof(AlerterPlugin))
                {
                    // With debugging off nothing is written and the counter stays put, yet an id
                    // is still returned.
                    if(Config.Debug)
                    {
                        if (!Directory.Exists(m_dumpFolder))
                        {
                            Directory.CreateDirectory(m_dumpFolder);
                        }
                        // The writer is opened on the first dumped alert and reused afterwards.
                        if (null == m_dumpStream)
                        {
                            m_dumpStream = new StreamWriter(m_dumpFolder + m_dumpFileName + ".alerts");
                        }
                        m_dumpStream.WriteLine("");
                        m_dumpStream.WriteLine("Alert number {0}", m_dumpCount);
                        m_dumpCount++;
                        m_dumpStream.Write(alert);
                        // Flushing after each alert puts it in the file at once instead of when
                        // the writer is closed.
                        m_dumpStream.Flush();
                    }

                    // The id uses the counter after the increment. The first alert is headed Alert
                    // number 0 but returned as <guid>:1, and with debugging off every call returns
                    // <guid>:0.
                    return m_dumpFileName + ":" + m_dumpCount;
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }

            // Reached only after a logged exception, so the caller still gets a string.
            return Guid.Empty.ToString();
        }
    }
}
