/*
 * Builds SNMPv2c trap packets from alert messages and sends them to a configured manager over UDP,
 * TCP or both. A static constructor loads the MIB once and keeps its landetro node for every
 * instance. Send reloads settings from NSGeneralSettings on each call, checks that a transport is
 * enabled and that the MIB node exists, then calls ComposeMessage. ComposeMessage picks the
 * template for the message's log type and uses ExtractFieldNames to keep only the fields whose
 * %NAME% placeholder appears in it. It encodes each kept field as a variable binding whose OID is
 * resolved by name under the landetro node. UserDefinition holds per-user delivery flags and
 * addresses, and BERSNMPType lists the tag bytes the encoder writes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using selmcrmi;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;
using Alerter;
using LANDETRO.ESM;

namespace Alerter
{
    /// <summary>
    /// Its fields are copies of NSGeneralSettings values. LoadSettings overwrites them at
    /// construction and again at the start of every Send, so configuration changes apply to the
    /// next alert without a new instance.
    /// </summary>
    internal class SNMPTrapMessageSender : IMessageSender
    {
        private string m_destAddress;
        private int m_destPortUDP;
        private int m_destPortTCP;

        private bool m_sendUDP;
        private bool m_sendTCP;

        /// <summary>
        /// Message templates per log type. ComposeMessage reads them only to find which %FIELD%
        /// placeholders are present, not to format the trap text.
        /// </summary>
        private string m_messageTemplate_Windows;
        private string m_messageTemplate_Syslog;
        private string m_messageTemplate_Snmp;
        private string m_messageTemplate_W3C;
        private string m_messageTemplate_SQL;

        private int m_snmpVersion;

        private bool m_encryptV3Messages;
        private string m_v3Password;

        /// <summary>
        /// Shared by all instances and set once in the static constructor. It is null when the MIB
        /// could not be loaded or has no landetro node, and then Send never composes a trap.
        /// </summary>
        private static SnmpInfo.SnmpOid m_landetroOID;
        
        /// <summary>
        /// Any failure here is only logged, so the type still initializes and m_landetroOID stays
        /// null.
        /// </summary>
        static SNMPTrapMessageSender()
        {
            try
            {
                LANDETROLog.LogInfo("Initializing SNMP traps sender.");

                // Load oids and set parents
                m_landetroOID = SnmpInfo.SnmpInfoMgr.LoadSnmpInfo();
                m_landetroOID.AdjustParents();

                // Get landetro oid
                m_landetroOID = m_landetroOID.LookupOidByFullName("iso.org.dod.internet.private.enterprises.landetro");
               
                // Remove landetro oid parent
                if (m_landetroOID != null)
                {
                    LANDETROLog.LogInfo("Landetro oid retreived.");
                    // Detaching the parent makes later lookups start at "landetro", so names such
                    // as "landetro.esm.snmpAlerts" resolve relative to this node.
                    m_landetroOID.ParentObj = null;
                }
                else
                {
                    LANDETROLog.LogWarning("Landetro oid not retreived, trap sending will be disabled.");
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SNMPTrapMessageSender()
        {
            // Load settings
            LoadSettings();
        }
        
        /// <summary>
        /// Loads settings.
        /// </summary>
        private void LoadSettings()
        {
            // A failure partway leaves the fields read so far updated and the rest at their
            // previous values, or at defaults on the first load. The exception is only logged, so
            // Send continues with that mix.
            try
            {
                m_destAddress   = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.IP;
                m_destPortUDP   = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.UDPPort;
                m_destPortTCP   = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.TCPPort;

                m_sendUDP       = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.SendUDP;
                m_sendTCP       = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.SendTCP;

                m_messageTemplate_Windows   = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSWindows.O_Windows.Message;
                m_messageTemplate_Syslog    = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSSyslog.O_Syslog.Message;
                m_messageTemplate_Snmp      = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSSnmpTraps.O_SnmpTraps.Message;
                m_messageTemplate_W3C       = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSW3C.O_W3C.Message;
                m_messageTemplate_SQL       = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSSqlAudit.O_SqlAudit.Message;

                m_snmpVersion = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.SNMPVersion;

                m_encryptV3Messages = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.EncryptV3Messages;
                m_v3Password        = NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination.O_Destination.V3MessagesPassword;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }
        
        /// <summary>
        /// Sends an alert using Snmp Traps to the configured destination
        /// </summary>
        /// <param name="message">The message to send</param>
        /// <returns >
        /// Returns the last error code.
        /// Value different than 0 indicates an error.
        /// </returns>
        public ulong Send(AlerterMsg message)
        {
            // Reloaded on every call so the enabled flags, destination and templates used below
            // are current.
            LoadSettings();

            // Checked against the flags from the settings just loaded. It returns 1, unlike the
            // UInt32.MaxValue returned for other failures.
            if (m_sendTCP == false && m_sendUDP == false)
            {
                LANDETROLog.LogWarning("SNMP altert will not be send because alerts are not enabled.");
                return 1;
            }

            Socket sck;
            // Becomes true as soon as one transport has sent, and alone decides the return value.
            bool result = false;
            
            byte[] msg;
            
            try
            {
                // Check if mib is loaded
                if (m_landetroOID != null)
                {
                    try
                    {
                        // SLEEPING FOR 10 ms NOT TO HAVE DUPLICATE ENTRIES
                        Thread.Sleep(10);

                        // create the message to be sent
                        LANDETROLog.LogInfo("Creating snmp message ...");

                        // A null result means composing failed and was logged. Nothing is sent and
                        // result stays false, so Send returns UInt32.MaxValue.
                        msg = ComposeMessage(message);
                        if (msg != null)
                        {
                            LANDETROLog.LogInfo("Snmp message created - size is: {0}", msg.Length);

                            // get the localhost IPEndPoint
                            IPHostEntry iphe = Dns.GetHostEntry(Dns.GetHostName());
                            // The sockets below take their address family from the destination,
                            // so an IPv4 or IPv6 manager is reached whatever the first local
                            // address is.
                            IPEndPoint ipepMyEndPoint = new IPEndPoint(iphe.AddressList[0], 0);

                            // create the destination IPEndPoints
                            IPEndPoint ipepDest = new IPEndPoint(IPAddress.Parse(m_destAddress), m_destPortUDP);

                            // UDP goes first. If SendTo or anything earlier throws, the catch
                            // skips the TCP send too. A TCP failure after a UDP success still
                            // returns 0, because result is already true.
                            if (m_sendUDP == true)
                            {
                                LANDETROLog.LogInfo("Attempting to send message on UDP ...");

                                // create the socket
                                sck = new Socket(ipepDest.Address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);

                                // send the snmp trap
                                sck.SendTo(msg, ipepDest);

                                // close the socket
                                sck.Close();
                                
                                LANDETROLog.LogInfo("UDP message sent ...");

                                result = true;
                            }

                            // Rebuilt with the TCP port. IPAddress.Parse accepts only a literal
                            // IPv4 or IPv6 address, so a host name throws, which is logged and
                            // yields UInt32.MaxValue.
                            ipepDest = new IPEndPoint(IPAddress.Parse(m_destAddress), m_destPortTCP);
                            // Each TCP alert opens a new connection, writes the encoded bytes once
                            // with no framing of its own, and closes.
                            if (m_sendTCP == true)
                            {
                                LANDETROLog.LogInfo("Attempting to send message on TCP ...");

                                // create the socket
                                sck = new Socket(ipepDest.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                                // connect
                                sck.Connect(ipepDest);

                                // send the snmp trap
                                sck.Send(msg);

                                // close the socket
                                sck.Close();

                                LANDETROLog.LogInfo("TCP message sent ...");

                                result = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogException(ex);
                    }
                }
                else
                {
                    LANDETROLog.LogWarning("Alert was not sent because mib was not found.");
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            
            // Example: UDP enabled and sent with TCP disabled gives 0. A missing MIB node or a
            // failed compose gives UInt32.MaxValue, which is 4294967295 as a ulong.
            if (result == true)
            {
                return 0;
            }
            else
            {
                return UInt32.MaxValue;
            }
        }

        /// <summary>
        /// Returns the keys of fields whose upper-cased name appears between percent signs in
        /// msgTemplate, in the dictionary's key order. The search is case-sensitive, so
        /// placeholders must be upper case: key "src_ip" matches "%SRC_IP%" but not "%src_ip%". A
        /// null template or dictionary throws; in ComposeMessage that is caught and the trap is
        /// dropped.
        /// </summary>
        public List<string> ExtractFieldNames(string msgTemplate, Dictionary<string, string> fields)
        {
            List<string> fieldNames = new List<string>();

            foreach (string field in fields.Keys)
            {
                if (msgTemplate.Contains("%" + field.ToUpper(CultureInfo.InvariantCulture) + "%") == true)
                    fieldNames.Add(field);
            }

            return fieldNames;
        }
        
        /// <summary>
        /// Compose message with byte structure
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private byte[] ComposeMessage(AlerterMsg message)
        {
            LANDETROLog.LogInfo("Composing message ...");

            byte[] bytes;

            try
            {
                ASCIIEncoding encoding = new ASCIIEncoding();

                LANDETROLog.LogInfo("Getting fields from message ...");

                List<string> fieldNames;
                string logTypeSpecificAbbrev;
                
                // LogType is matched case-sensitively. An unknown type gets no field bindings, so
                // the trap carries only the uptime, trap identity and message body.
                switch (message.LogType)
                {
                    // The abbreviation prefixes each field's OID name. It differs from LogType
                    // only for syslog: the name base below still uses "syslogSpecific", but fields
                    // are prefixed "sys-".
                    case "syslog":
                        fieldNames = ExtractFieldNames(m_messageTemplate_Syslog, message.Fields);
                        logTypeSpecificAbbrev = "sys";
                        break;
                    case "snmp":
                        fieldNames = ExtractFieldNames(m_messageTemplate_Snmp, message.Fields);
                        logTypeSpecificAbbrev = "snmp";
                        break;
                    case "w3c":
                        fieldNames = ExtractFieldNames(m_messageTemplate_W3C, message.Fields);
                        logTypeSpecificAbbrev = "w3c";
                        break;
                    case "evt":
                        fieldNames = ExtractFieldNames(m_messageTemplate_Windows, message.Fields);
                        logTypeSpecificAbbrev = "evt";
                        break;
                    case "sql":
                        fieldNames = ExtractFieldNames(m_messageTemplate_SQL, message.Fields);
                        logTypeSpecificAbbrev = "sql";
                        break;
                    default:
                        fieldNames = new List<string>();
                        logTypeSpecificAbbrev = "";
                        break;
                }

                LANDETROLog.LogInfo("Preparing main sequence ...");

                // The outer SNMP message holds version, community and then the PDU, in the order
                // they are added here.
                BERSequence mainSequence = new BERSequence();
                mainSequence.Type = BERSNMPType.BER_SNMP_TYPE_SEQUENCE;

                // The version value is fixed at 1, which in the SNMP message header denotes
                // SNMPv2c.
                BEREntity field_Entity = new BEREntity();
                field_Entity.Type = BERSNMPType.BER_SNMP_TYPE_INTEGER;
                field_Entity.Length = 1;
                field_Entity.Value.Add((byte)1);
                mainSequence.Entities.Add(field_Entity);
                
                BEREntity field_Community = new BEREntity();
                field_Community.Type = BERSNMPType.BER_SNMP_TYPE_OCTET_STRING;
                // The community string is always the literal "public"; no setting feeds it.
                field_Community.SetStringAsValue("public");
                mainSequence.Entities.Add(field_Community);

                // the trap pdu
                BERSequence trapSequence = new BERSequence();
                // 0xA7 is the SNMPv2-Trap PDU tag. Its contents are request id, error status,
                // error index and then the binding list, added in that order below.
                trapSequence.Type = BERSNMPType.BER_SNMP_TYPE_SNMP_V2_TRAP_PDU;

                BEREntity trap_Field = new BEREntity();
                trap_Field.Type = BERSNMPType.BER_SNMP_TYPE_INTEGER;
                trap_Field.Length = 1;
                // The request id comes from Environment.TickCount, so two traps composed in the
                // same tick share an id. The 10 ms sleep in Send spaces calls apart.
                trap_Field.SetIntAsValue(Environment.TickCount);
                trapSequence.Entities.Add(trap_Field);

                trap_Field = new BEREntity();
                trap_Field.Type = BERSNMPType.BER_SNMP_TYPE_INTEGER;
                trap_Field.Length = 1;
                // Error status and error index are both 0, since a trap reports no error.
                trap_Field.Value.Add((byte)0);
                trapSequence.Entities.Add(trap_Field);

                trap_Field = new BEREntity();
                trap_Field.Type = BERSNMPType.BER_SNMP_TYPE_INTEGER;
                trap_Field.Length = 1;
                trap_Field.Value.Add((byte)0);
                trapSequence.Entities.Add(trap_Field);

                // Binding list in which each binding is a two-entity sequence of OID then value.
                // SNMPv2 traps must start with the uptime and trap-identity bindings, so the first
                // two below must keep their order.
                BERSequence varBind = new BERSequence();
                varBind.Type = BERSNMPType.BER_SNMP_TYPE_SEQUENCE;

                BERSequence tempForOIDAndValue = new BERSequence();
                tempForOIDAndValue.Type = BERSNMPType.BER_SNMP_TYPE_SEQUENCE;

                // the 1st oid and value
                BEREntity trap_OID = new BEREntity();
                trap_OID.Type = BERSNMPType.BER_SNMP_TYPE_OBJECT_IDENTIFIER;
                trap_OID.SetOIDAsValue("43.6.1.2.1.1.3.0");
                                
                BEREntity trap_Value = new BEREntity();
                trap_Value.Type = BERSNMPType.BER_SNMP_TYPE_TIME_TICKS;
                // TimeTicks count hundredths of a second, so the millisecond TickCount is divided
                // by 10: 123456 ms becomes 12345.
                trap_Value.SetIntAsValue((Environment.TickCount / 10));

                tempForOIDAndValue.Entities.Add(trap_OID);
                tempForOIDAndValue.Entities.Add(trap_Value);
                varBind.Entities.Add(tempForOIDAndValue);

                // the 2nd oid and value
                tempForOIDAndValue = new BERSequence();
                tempForOIDAndValue.Type = BERSNMPType.BER_SNMP_TYPE_SEQUENCE;

                trap_OID = new BEREntity();
                trap_OID.Type = BERSNMPType.BER_SNMP_TYPE_OBJECT_IDENTIFIER;
                trap_OID.SetOIDAsValue("43.6.1.6.3.1.1.4.1.0");

                trap_Value = new BEREntity();
                trap_Value.Type = BERSNMPType.BER_SNMP_TYPE_OBJECT_IDENTIFIER;
                // The trap identity is the OID registered for landetro.esm.snmpAlerts. If that
                // name or the .msg name below is absent from the MIB, reading .Oid on the null
                // lookup throws, the exception is logged and ComposeMessage returns null.
                trap_Value.SetOIDAsValue(m_landetroOID.LookupOidByFullName("landetro.esm.snmpAlerts").Oid);

                tempForOIDAndValue.Entities.Add(trap_OID);
                tempForOIDAndValue.Entities.Add(trap_Value);
                varBind.Entities.Add(tempForOIDAndValue);

                LANDETROLog.LogInfo("Adding message to trap ...");

                // the 3rd oid and value
                tempForOIDAndValue = new BERSequence();
                tempForOIDAndValue.Type = BERSNMPType.BER_SNMP_TYPE_SEQUENCE;

                trap_OID = new BEREntity();
                trap_OID.Type = BERSNMPType.BER_SNMP_TYPE_OBJECT_IDENTIFIER;
                trap_OID.SetOIDAsValue(m_landetroOID.LookupOidByFullName("landetro.esm.snmpAlerts.msg").Oid);

                trap_Value = new BEREntity();
                trap_Value.Type = BERSNMPType.BER_SNMP_TYPE_OCTET_STRING;
                trap_Value.SetStringAsValue(message.MessageBody);

                tempForOIDAndValue.Entities.Add(trap_OID);
                tempForOIDAndValue.Entities.Add(trap_Value);
                varBind.Entities.Add(tempForOIDAndValue);

                // Field OIDs live under a per-log-type branch. LogType is used as is, so "evt"
                // gives "landetro.esm.snmpAlerts.fields.evtSpecific.".
                string oidNameBase = "landetro.esm.snmpAlerts.fields." + message.LogType + "Specific.";

                LANDETROLog.LogInfo("Oid name base is: {0}", oidNameBase);
                LANDETROLog.LogInfo("Adding fields to trap ...");

                foreach (string field in fieldNames)
                {
                    // Underscores and parentheses become hyphens, then the abbreviation is
                    // prefixed. Example: syslog field "host_name(1)" becomes "sys-host-name-1-"
                    // and is looked up as
                    // "landetro.esm.snmpAlerts.fields.syslogSpecific.sys-host-name-1-".
                    string oidName = field;
                    oidName = oidName.Replace('_', '-');
                    oidName = oidName.Replace('(', '-');
                    oidName = oidName.Replace(')', '-');
                    oidName = logTypeSpecificAbbrev + "-" + oidName;
                    oidName = oidNameBase + oidName;

                    LANDETROLog.LogInfo("Oid name is: {0}", oidName);

                    // A field without a matching MIB entry is skipped with a warning instead of
                    // failing the whole trap.
                    if (m_landetroOID.LookupOidByFullName(oidName) != null)
                    {
                        tempForOIDAndValue = new BERSequence();
                        tempForOIDAndValue.Type = BERSNMPType.BER_SNMP_TYPE_SEQUENCE;

                        trap_OID = new BEREntity();
                        trap_OID.Type = BERSNMPType.BER_SNMP_TYPE_OBJECT_IDENTIFIER;
                        trap_OID.SetOIDAsValue(m_landetroOID.LookupOidByFullName(oidName).Oid);

                        trap_Value = new BEREntity();
                        trap_Value.Type = BERSNMPType.BER_SNMP_TYPE_OCTET_STRING;

                        // The key is always found, since fieldNames holds only keys taken from
                        // message.Fields.
                        trap_Value.SetStringAsValue(message.Fields[field]);

                        tempForOIDAndValue.Entities.Add(trap_OID);
                        tempForOIDAndValue.Entities.Add(trap_Value);
                        varBind.Entities.Add(tempForOIDAndValue);
                    }
                    else
                    {
                        LANDETROLog.LogWarning("OID not found, skipping field: {0}", oidName);
                    }
                }

                trapSequence.Entities.Add(varBind);
                mainSequence.Entities.Add(trapSequence);

                
                // adjust length
                mainSequence.AdjustLength();

                // GetBytes returns a List<byte>. It is copied into an array because the socket
                // send calls take byte[].
                List<byte> messageBytes  = mainSequence.GetBytes();
                bytes = new byte[messageBytes.Count];
                messageBytes.CopyTo(bytes);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                // Any failure yields null, so Send skips both transports and reports
                // UInt32.MaxValue.
                bytes = null;
            }
         
            return bytes;
        }
    }

    /// <summary>
    /// Plain holder of three delivery flags and the matching SMS, e-mail and network addresses.
    /// Nothing is validated on set.
    /// </summary>
    public class UserDefinition
    {
        private bool m_sendSmsMessage;
        private bool m_sendEmailMessage;
        private bool m_sendNetworkMessage;

        private string m_smsAddress;	
	    private string m_emailAddress;
        private string m_networkAddress;

        public UserDefinition ()
        {
        }
        
        public bool SendSmsMessage
        {
            get { return m_sendSmsMessage; }
            set { m_sendSmsMessage = value; }
        }

        public bool SendEmailMessage
        {
            get { return m_sendEmailMessage; }
            set { m_sendEmailMessage = value; }
        }

        public bool SendNetworkMessage
        {
            get { return m_sendNetworkMessage; }
            set { m_sendNetworkMessage = value; }
        }

        public string SmsAddress
        {
            get { return m_smsAddress; }
            set { m_smsAddress = value; }
        }

        public string EmailAddress
        {
            get { return m_emailAddress; }
            set { m_emailAddress = value; }
        }

        public string NetworkAddress
        {
            get { return m_networkAddress; }
            set { m_networkAddress = value; }
        }
    }

    /// <summary>
    /// Tag bytes written at the start of each BER entity. 0x02 to 0x30 are universal ASN.1 tags,
    /// 0x40 to 0x47 are SNMP application types, and 0xA0 to 0xA7 are context-specific PDU tags.
    /// </summary>
    enum BERSNMPType
    {
        BER_SNMP_TYPE_NONE                  = 0x00,
        BER_SNMP_TYPE_INTEGER               = 0x02,
        BER_SNMP_TYPE_BIT_STRING            = 0x03,
        BER_SNMP_TYPE_OCTET_STRING          = 0x04,
        BER_SNMP_TYPE_NULL                  = 0x05,
        BER_SNMP_TYPE_OBJECT_IDENTIFIER     = 0x06,
        BER_SNMP_TYPE_SEQUENCE              = 0x30,
        BER_SNMP_TYPE_IP_ADDRESS            = 0x40,
        BER_SNMP_TYPE_COUNTER               = 0x41,
        BER_SNMP_TYPE_GAUGE                 = 0x42,
        BER_SNMP_TYPE_TIME_TICKS            = 0x43,
        BER_SNMP_TYPE_OPAQUE                = 0x44,
        BER_SNMP_TYPE_NSAP_ADDRESS          = 0x45,
        BER_SNMP_TYPE_COUNTER64             = 0x46,
        BER_SNMP_TYPE_UINTEGER32            = 0x47,
        BER_SNMP_TYPE_GET_REQUEST_PDU       = 0xA0,
        BER_SNMP_TYPE_GET_NEXT_REQUEST_PUD  = 0xA1,
        BER_SNMP_TYPE_GET_RESPONSE_PDU      = 0xA2,
        BER_SNMP_TYPE_SET_REQUEST_PDU       = 0xA3,
        BER_SNMP_TYPE_TRAP_PDU              = 0xA4,
        BER_SNMP_TYPE_GET_BULK_REQUEST_PDU  = 0xA5,
        BER_SNMP_TYPE_INFORM_REQUEST_PDU    = 0xA6,
        BER_SNMP_TYPE_SNMP_V2_TRAP_PDU      = 0xA7
    };
}
