using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using NSESMSettings.NSAdvancedSettings.NSSyslogSettings;
using ODBCModuleWrapper;

namespace SyslogCollectorWr
{
    /// <summary>
    /// The syslog listener behind SyslogCollectorWr (its native half is missing): receives
    /// RFC 3164 messages on UDP (and on TCP, one message per line, when the syslog settings enable
    /// it), parses them and hands them out in batches as rows of syslog_messages of the main database.
    /// </summary>
    internal class SyslogCollector
    {
        /// <summary>One received message, parsed.</summary>
        internal class SyslogMessage
        {
            public DateTime Date;
            public string SourceComputer = "";
            /// <summary>
            /// Facility 1 and severity 5 (user.notice) stay when a message has no valid PRI.
            /// </summary>
            public int Facility = 1;
            public int Severity = 5;
            public string SourcePid = "";
            public string SourceProcess = "";
            public string Message = "";
            public string RawMessage = "";
        }

        /// <summary>
        /// The listener threads fill this queue and GetReceivedEvents drains it. Every access goes
        /// through lock(received).
        /// </summary>
        private readonly Queue<SyslogMessage> received = new Queue<SyslogMessage>();
        private int port;
        private Socket udpSocket;
        private TcpListener tcpListener;
        /// <summary>
        /// Volatile because StopListening and failing listener threads clear it while other threads
        /// poll it.
        /// </summary>
        private volatile bool listening;
        private DBAccessWr dbAccess;
        private ODBCRecordSetWr recordSet;
        /// <summary>
        /// Only changed through Interlocked.Increment, so concurrent batches never reuse a number.
        /// The first row gets 1.
        /// </summary>
        private long eventNumber;

        public string EsmInstanceId = "";
        /// <summary>
        /// 0 while all is well and 1 when a listening socket could not be opened. 2 after a
        /// database error or a failed UDP receive or TCP accept.
        /// </summary>
        public long LastError;

        public void Initialize(int port)
        {
            this.port = port;
            LastError = 0;
        }

        public void StartListening()
        {
            try
            {
                dbAccess = new DBAccessWr();
                // A failed Connect leaves recordSet null, so both failures end in the same check
                // below.
                if (dbAccess.Connect())
                {
                    recordSet = dbAccess.CreateRecordSet("SELECT * FROM syslog_messages");
                }
                if (recordSet == null)
                {
                    LANDETROLog.LogError("Syslog collector: cannot open syslog_messages in the main database.");
                    LastError = 2;
                    return;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Syslog collector: database error: {0}", ex.Message);
                LastError = 2;
                return;
            }
            try
            {
                // The database is opened first, so when it fails no socket is bound and no thread
                // starts.
                udpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                udpSocket.Bind(new IPEndPoint(IPAddress.Any, port));
                // A failure in either socket returns before listening is set, so no listener
                // thread runs.
                if (O_SyslogSettings.TCPEnabled)
                {
                    tcpListener = new TcpListener(IPAddress.Any, O_SyslogSettings.TCPPort);
                    tcpListener.Start();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Syslog collector: cannot open the listening sockets (UDP {0}): {1}", port, ex.Message);
                LastError = 1;
                return;
            }
            // Must be true before the threads start, or their loops end at once.
            listening = true;
            StartThread(UdpThread, "Syslog UDP listener");
            if (tcpListener != null)
            {
                StartThread(TcpAcceptThread, "Syslog TCP listener");
            }
            LANDETROLog.LogInfo("Syslog collector listening on UDP {0}{1}", port, tcpListener != null ? " and TCP " + O_SyslogSettings.TCPPort : "");
        }

        public void StopListening()
        {
            // Cleared before the sockets close, so the exception this raises in a blocked
            // ReceiveFrom or AcceptTcpClient is taken as shutdown and not logged. Open TCP clients
            // end only after their next line or when the peer closes.
            listening = false;
            if (udpSocket != null)
            {
                udpSocket.Close();
                udpSocket = null;
            }
            if (tcpListener != null)
            {
                tcpListener.Stop();
                tcpListener = null;
            }
        }

        public void ShutDown()
        {
            StopListening();
            if (dbAccess != null)
            {
                dbAccess.Disconnect();
                dbAccess = null;
            }
            // With recordSet null, GetReceivedEvents returns nothing after shutdown.
            recordSet = null;
        }

        /// <summary>Every waiting message once at least wanted (at least one) wait; IntPtr.Zero before.</summary>
        public IntPtr GetReceivedEvents(ref int wanted)
        {
            List<SyslogMessage> batch;
            lock (received)
            {
                // wanted is a threshold, not a limit. With wanted 10 and 7 waiting, nothing is
                // taken and wanted becomes 0. With 12 waiting, all 12 are taken and wanted becomes
                // 12. A wanted of 0 or less takes anything waiting.
                if (received.Count == 0 || received.Count < wanted || recordSet == null)
                {
                    wanted = 0;
                    return IntPtr.Zero;
                }
                // The queue is copied and cleared under the lock. Rows are built outside it, so
                // receivers are not held up by the database layer.
                batch = new List<SyslogMessage>(received);
                received.Clear();
            }
            ODBCRowSetWr rowSet = recordSet.CreateRowSet();
            foreach (SyslogMessage m in batch)
            {
                using (ODBCRowWr row = rowSet.AddRow())
                {
                    row.SetDateField(m.Date, "DATE");
                    row.SetTimeField(m.Date, "TIME");
                    row.SetStringField(m.SourceComputer, "SOURCE_COMPUTER");
                    row.SetIntField(m.Facility, "FACILITY");
                    row.SetIntField(m.Severity, "SEVERITY");
                    row.SetStringField(m.SourcePid, "SOURCE_PID");
                    row.SetStringField(m.SourceProcess, "SOURCE_PROCESS");
                    row.SetStringField(m.Message, "MESSAGE");
                    row.SetStringField(m.RawMessage, "RAW_MESSAGE");
                    // The instance id is followed directly by the counter, so "A7" and counter 3
                    // give "A73".
                    row.SetStringField(EsmInstanceId + Interlocked.Increment(ref eventNumber), "ESM_ID");
                }
            }
            wanted = batch.Count;
            // The GCHandle keeps the row set alive until that handle is freed. wanted reports how
            // many rows it holds.
            return GCHandle.ToIntPtr(GCHandle.Alloc(rowSet));
        }

        private static void StartThread(ThreadStart start, string name)
        {
            Thread thread = new Thread(start);
            thread.Name = name;
            // Background threads do not keep the process alive.
            thread.IsBackground = true;
            thread.Start();
        }

        private void Add(string text, string sender)
        {
            // The receive time is taken before parsing, and parsing runs outside the lock.
            SyslogMessage message = Parse(text, sender, DateTime.Now);
            lock (received)
            {
                received.Enqueue(message);
            }
        }

        private void UdpThread()
        {
            // 65536 bytes hold any UDP datagram, so ReceiveFrom never truncates.
            byte[] buffer = new byte[65536];
            while (listening)
            {
                try
                {
                    // A fresh IPv4 endpoint is used for each call, and ReceiveFrom fills it with
                    // the sender.
                    EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    int n = udpSocket.ReceiveFrom(buffer, ref from);
                    // Invalid UTF-8 becomes replacement characters rather than failing.
                    Add(Encoding.UTF8.GetString(buffer, 0, n), ((IPEndPoint)from).Address.ToString());
                }
                catch (Exception ex)
                {
                    // After StopListening the exception is expected and ignored. Otherwise the
                    // failure clears listening, which also ends the TCP accept loop and the client
                    // loops at their next check.
                    if (listening)
                    {
                        LANDETROLog.LogError("Syslog collector: UDP receive failed: {0}", ex.Message);
                        LastError = 2;
                        listening = false;
                    }
                }
            }
        }

        private void TcpAcceptThread()
        {
            while (listening)
            {
                try
                {
                    TcpClient client = tcpListener.AcceptTcpClient();
                    // One thread per connection. The client is captured so each thread closes its
                    // own.
                    StartThread(delegate { TcpClientThread(client); }, "Syslog TCP client");
                }
                catch (Exception ex)
                {
                    if (listening)
                    {
                        LANDETROLog.LogError("Syslog collector: TCP accept failed: {0}", ex.Message);
                        LastError = 2;
                        listening = false;
                    }
                }
            }
        }

        /// <summary>One message per line (LF or NUL ends it) until the peer closes.</summary>
        private void TcpClientThread(TcpClient client)
        {
            try
            {
                string sender = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                {
                    string line;
                    // ReadLine splits at CR, LF or CRLF. listening is only checked between lines.
                    while (listening && (line = reader.ReadLine()) != null)
                    {
                        // Several NUL-terminated messages may share a line. Blank pieces are
                        // dropped.
                        foreach (string text in line.Split('\0'))
                        {
                            if (text.Trim().Length > 0)
                            {
                                Add(text, sender);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Syslog collector: TCP client: {0}", ex.Message);
            }
            finally
            {
                client.Close();
            }
        }

        /// <summary>
        /// RFC 3164: "&lt;PRI&gt;Mmm dd hh:mm:ss HOST TAG[PID]: text". Without PRI: user.notice; without
        /// a timestamp: the receive time and the sender's address; a TAG counts only when ":" or
        /// "[pid]" follows it.
        /// </summary>
        internal static SyslogMessage Parse(string raw, string sender, DateTime received)
        {
            SyslogMessage m = new SyslogMessage();
            // Trailing CR, LF and NUL are removed before anything is matched. RawMessage keeps the
            // rest unchanged.
            m.RawMessage = raw.TrimEnd('\r', '\n', '\0');
            m.Date = received;
            m.SourceComputer = sender;
            string rest = m.RawMessage;

            int close = rest.IndexOf('>');
            int pri;
            // PRI is one to three digits up to 191 (facility 23, severity 7), so "<34>" gives
            // facility 4 and severity 2. Anything else leaves the defaults and keeps the text.
            if (rest.StartsWith("<") && close > 1 && close <= 4 && int.TryParse(rest.Substring(1, close - 1), out pri) && pri <= 191)
            {
                m.Facility = pri / 8;
                m.Severity = pri % 8;
                rest = rest.Substring(close + 1);
            }
            // Leading spaces go whether or not a PRI was found.
            rest = rest.TrimStart(' ');

            DateTime date;
            // The day may be padded with spaces, as in "Oct  5 22:14:15". The time must be
            // followed by a space or the end.
            Match stamp = Regex.Match(rest, @"^([A-Za-z]{3}) +(\d{1,2}) (\d\d:\d\d:\d\d)(?: |$)");
            // Month names are matched in the invariant culture. An unknown month or day fails, and
            // the text stays in the message.
            if (stamp.Success && DateTime.TryParseExact(stamp.Groups[1].Value + " " + stamp.Groups[2].Value + " " + stamp.Groups[3].Value,
                "MMM d HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                // The stamp carries no year, so the receive year is used.
                date = new DateTime(received.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
                // A stamp more than a day ahead is taken as last year's. Received Jan 1 00:05 with
                // "Dec 31 23:59:50" first becomes Dec 31 of the new year, then moves back one
                // year. The day of slack allows for sender clocks running ahead.
                m.Date = date > received.AddDays(1) ? date.AddYears(-1) : date;
                rest = rest.Substring(stamp.Length).TrimStart(' ');
                string host = FirstWord(rest);
                // A HOST is looked for only after a valid timestamp. A first word ending in ":" or
                // holding "[" is the TAG, so the sender's address stays.
                if (host.Length > 0 && !host.EndsWith(":") && host.IndexOf('[') < 0)
                {
                    m.SourceComputer = host;
                    rest = rest.Substring(host.Length).TrimStart(' ');
                }
            }

            string tag = FirstWord(rest);
            int bracket = tag.IndexOf('[');
            // "sshd[123]:" gives process "sshd" and pid "123", and "cron:" gives process "cron". A
            // "[" at the start, or with no "]" after it, does not count.
            if (tag.EndsWith(":") || (bracket > 0 && tag.IndexOf(']') > bracket))
            {
                m.SourceProcess = bracket > 0 ? tag.Substring(0, bracket) : tag.TrimEnd(':');
                if (bracket > 0)
                {
                    m.SourcePid = tag.Substring(bracket + 1, tag.IndexOf(']') - bracket - 1);
                }
                // The whole tag goes, including its ":".
                rest = rest.Substring(tag.Length).TrimStart(' ');
            }
            // Whatever no earlier step took is the message, or the whole text if nothing matched.
            m.Message = rest;
            return m;
        }

        private static string FirstWord(string text)
        {
            int space = text.IndexOf(' ');
            // Returns everything up to the first space, the whole text when there is none, and an
            // empty string for empty text.
            return space < 0 ? text : text.Substring(0, space);
        }
    }
}
