/*
 * Reads a pipe-delimited log file and resends each usable line as a single UDP syslog datagram.
 * Main takes the destination, the file and the type from the command line, and InitSender opens
 * the socket and resolves the endpoint. The file is then handed to the processing method for its
 * type. Each processing method rebuilds a line into a syslog message with a month-name timestamp
 * and passes it to SendMessage, which uses the socket and endpoint that InitSender stored.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CmdLineCommon;

namespace SyslogSender {

    internal class Program {
        /// <summary>
        /// Index 0 is a placeholder, so a parsed month number from 1 to 12 picks its name directly;
        /// a month of 0 yields "&lt;&gt;", and a month above 12 throws IndexOutOfRangeException.
        /// </summary>
        private static string[] MONTHS    = {"<>", "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"};
        private static string   DEFAULT_TYPE = "1";

        private static string        m_destination;
        /// <summary>
        /// The socket, endpoint and encoder are shared static state set only by InitSender, which
        /// must run before any call to SendMessage.
        /// </summary>
        private static Socket        m_sock;
        private static EndPoint      m_endPoint;
        private static ASCIIEncoding m_enc;

        private static void InitSender() {
            m_sock     = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Port 514 is the standard syslog UDP port. A host name is resolved to its first IPv4
            // address, the family of the socket, or else to its first address.
            IPAddress[] addresses = Dns.GetHostAddresses(m_destination);
            m_endPoint = new IPEndPoint(Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0], 514);
            m_enc      = new ASCIIEncoding();
        }

        /// <summary>
        /// Non-ASCII characters are encoded as '?' by ASCIIEncoding; the 10 ms pause after each
        /// datagram keeps sending to at most about 100 messages per second.
        /// </summary>
        private static void SendMessage(string message) {
            m_sock.SendTo(m_enc.GetBytes(message), m_endPoint);
            System.Threading.Thread.Sleep(10);
        }

        /// <summary>
        /// Expects six fields per line, with a date such as "03/07/2021 12:00:00" in field 1; lines
        /// with another field count are skipped without a message.
        /// </summary>
        private static void ProcessFileType1(string[] lines) {
            for (int i = 0; i < lines.Length; i++) {
                string temp = lines[i].Trim();
                if (temp.Length > 0){
                    string[] tempparts = temp.Split('|');
                    if (tempparts.Length == 6) {
                        // Priority 133 is facility local0 (16 × 8) plus severity notice (5).
                        string msg = "<133> ";
                        try {
                            // Trace: "03/07/2021 12:00:00" becomes "03/07", then "03 07", then
                            // month 3, then "Mar 07", giving "<133> Mar 07 12:00:00 HOST f0 f2 f3
                            // f4 f5".
                            string[] split = tempparts[1].Split(' ');
                            split[0] =  split[0].Substring(0, split[0].LastIndexOf("/")).Replace('/', ' ');
                            int month = int.Parse(split[0].Substring(0, split[0].LastIndexOf(" ")));
                            split[0] = MONTHS[month] + split[0].Substring(split[0].LastIndexOf(" "));
                            msg += split[0] + " " + split[1] + " " + Environment.MachineName + " ";
                            msg += tempparts[0].Trim() + " " + tempparts[2].Trim() + " " + tempparts[3].Trim() + " " + tempparts[4].Trim() + " " + tempparts[5].Trim();
                        } catch (SystemException) {
                            msg = null;
                        }
                        if (msg != null) {
                            SendMessage(msg);
                        }
                    }
                }
                // Index 0 is counted too, so progress is first printed before any line has been
                // sent.
                if (i % 100 == 0) {
                    Console.WriteLine("Processed {0} of {1} lines.", i, lines.Length);
                }
            }
        }

        /// <summary>
        /// Starts at index 1, so the first line of the file is never sent; a line without exactly
        /// seven fields is reported by its index.
        /// </summary>
        private static void ProcessFileType2(string[] lines) {
            for (int i = 1; i < lines.Length; i++) {
                string temp = lines[i].Trim();
                if (temp.Length > 0){
                    string[] tempparts = temp.Split('|');
                    if (tempparts.Length == 7) {
                        string msg = "<133> ";
                        // Trace: "2021-03-07 12:00:00.123" becomes "2021 03 07", with month "03",
                        // day "07" and time "12:00:00".
                        string[] split = tempparts[1].Split(' ');
                        split[0] = split[0].Replace('-', ' ');
                        string monthpart = split[0].Substring(split[0].IndexOf(" ") + 1, 2);
                        string day = split[0].Substring(split[0].LastIndexOf(" ") + 1, 2);
                        int month = int.Parse(monthpart);
                        string newdate = MONTHS[month] + " " + day;
                        string time = split[1];
                        // Drops the last four characters, such as ".123"; a time shorter than four
                        // characters throws.
                        time = time.Substring(0, time.Length - 4);
                        msg += newdate + " " + time + " ";
                        // There is no try block here, so any parse failure ends the whole file and
                        // is reported by the catch in Main.
                        msg += tempparts[3].Trim() + ": " + tempparts[2].Trim() + " " + tempparts[0].Trim() + " " + tempparts[4].Trim() + " " + tempparts[5].Trim() + " " + tempparts[6].Trim();
                        SendMessage(msg);
                    } else {
                        Console.WriteLine("Invalid line {0}", i);
                    }
                }
                if (i % 100 == 0) {
                    Console.WriteLine("Processed {0} of {1} lines.", i, lines.Length);
                }
            }
        }
        
        private static void Main(string[] args) {
            Params param = new Params(args);
            
            if (param.HasParameter("destination")) {
                m_destination = param.FetchParamValue("destination");
            } else {
                m_destination = "127.0.0.1";
            }
            
            // This runs before the file parameter is checked, so a destination that cannot be
            // resolved throws outside the try block.
            InitSender();

            if (param.HasParameter("file")) {
                try {
                    string[] lines = System.IO.File.ReadAllLines(param.FetchParamValue("file"));
                    Console.WriteLine("Processing {0} lines from file {1} ...", lines.Length, param.FetchParamValue("file"));
                    
                    string filetype;
                    if (param.HasParameter("type")) {
                        filetype = param.FetchParamValue("type");
                    } else {
                        filetype = DEFAULT_TYPE;
                    }
                    switch (filetype) {
                        case "1":
                            ProcessFileType1(lines);
                            break;
                        case "2":
                            ProcessFileType2(lines);
                            break;
                        // An unrecognised type sends nothing, yet "File processing completed." is
                        // still printed.
                        default:
                            break;
                    }
                    
                    Console.WriteLine("File processing completed.");
                } catch (Exception e) {
                    Console.WriteLine("Error: {0}", e.Message);
                }
            } else {
                Console.WriteLine("Syntax: \n syslogsender.exe /file:filename /type:type");
            }
        }
    }
}
