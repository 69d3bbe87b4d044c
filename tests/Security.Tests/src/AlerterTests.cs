using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers;
using NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination;
using selmcrmi;
using selmcrmi.UsersSettings;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// A small SMTP server on a free loopback port (AUTH LOGIN: Mono's SmtpClient sends no mail without
	/// credentials): keeps each mail's login, envelope recipients and text; or refuses every session.
	/// </summary>
	internal sealed class SmtpListener : IDisposable
	{
		public class Mail
		{
			public List<string> To = new List<string>();
			public string Login, Text = "";
			public string Header(string name)
			{
				foreach (string line in Text.Split(new[] { "\r\n" }, StringSplitOptions.None))
					if (line.StartsWith(name + ": "))
						return line.Substring(name.Length + 2);
				return null;
			}
			public string Body
			{
				get
				{
					string body = Text.Substring(Text.IndexOf("\r\n\r\n") + 4);
					return Header("Content-Transfer-Encoding") == "base64" ? Encoding.UTF8.GetString(Convert.FromBase64String(body)) : body;
				}
			}
		}

		/// <summary>
		/// Port 0 lets the system pick a free loopback port. Port reads the chosen one from
		/// LocalEndpoint once Start has run in the constructor.
		/// </summary>
		private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		private readonly bool refuse;
		public readonly List<Mail> Mails = new List<Mail>();
		public int Sessions;
		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		public SmtpListener(bool refuse = false)
		{
			this.refuse = refuse;
			listener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient c = listener.AcceptTcpClient();
						// Incremented on the accept thread and read from the test thread, so it is
						// interlocked. It counts every connection, including refused ones.
						Interlocked.Increment(ref Sessions);
						new Thread(() => Serve(c)) { IsBackground = true }.Start();
					}
				}
				catch (SocketException) { }
				catch (ObjectDisposedException) { }
			}) { IsBackground = true }.Start();
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				StreamReader r = new StreamReader(client.GetStream(), Encoding.ASCII);
				StreamWriter w = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
				// A refusing listener sends only a 554 greeting and closes without reading a line.
				w.WriteLine(refuse ? "554 no service here" : "220 test SMTP");
				Mail mail = new Mail();
				string line, login = null;
				while (!refuse && (line = r.ReadLine()) != null)
				{
					// Splitting on ':' as well as ' ' gives the verb of "MAIL FROM:<a>" and "RCPT
					// TO:<a>".
					string verb = line.Split(' ', ':')[0].ToUpperInvariant();
					if (verb == "QUIT")
						break;
					if (verb == "EHLO")
						w.WriteLine("250-test");
					if (verb == "AUTH")
					{
						// AUTH LOGIN sends two 334 prompts. Each is answered by one base64 line:
						// the user name, then the password.
						w.WriteLine("334 VXNlcm5hbWU6");
						string user = Encoding.UTF8.GetString(Convert.FromBase64String(r.ReadLine()));
						w.WriteLine("334 UGFzc3dvcmQ6");
						login = user + ":" + Encoding.UTF8.GetString(Convert.FromBase64String(r.ReadLine()));
						w.WriteLine("235 ok");
						// The 235 reply is already written, so the generic 250 below is skipped.
						continue;
					}
					if (verb == "RCPT")
						mail.To.Add(line.Substring(line.IndexOf(':') + 1).Trim(' ', '<', '>'));
					if (verb == "DATA")
					{
						w.WriteLine("354 end with .");
						StringBuilder text = new StringBuilder();
						// The text ends at a line holding only ".". Each line is kept with CRLF so
						// Header and Body can split on it.
						while ((line = r.ReadLine()) != null && line != ".")
							text.Append(line + "\r\n");
						mail.Text = text.ToString();
						mail.Login = login;
						lock (Mails)
							Mails.Add(mail);
						// A fresh Mail for the next message on the same connection. The login
						// carries over.
						mail = new Mail();
					}
					// Every other verb, known or not, gets a single 250.
					w.WriteLine(verb == "EHLO" ? "250 AUTH LOGIN" : "250 ok");
				}
				if (!refuse)
					w.WriteLine("221 bye");
			}
		}

		/// <summary>Waits up to timeoutMs for count mails.</summary>
		public List<Mail> WaitFor(int count, int timeoutMs)
		{
			// Polls every 100 ms. It returns what has arrived even when fewer than count mails
			// came, so the caller's asserts see the real number.
			for (int waited = 0; waited < timeoutMs; waited += 100)
			{
				lock (Mails)
					if (Mails.Count >= count)
						break;
				Thread.Sleep(100);
			}
			lock (Mails)
				return new List<Mail>(Mails);
		}

		public void Dispose()
		{
			// Stopping makes AcceptTcpClient throw, which ends the accept thread through the
			// catches above.
			listener.Stop();
		}
	}

	/// <summary>Runs inside the installed copy's AppDomain: the alerting settings, then the host with the Alerter.</summary>
	public class AlerterRunner : MarshalByRefObject
	{
		public void AddUser(Guid id, string name, string workingHours)
		{
			new UsersManager().AddUser(new User
			{
				Id = id, Name = name, EmailAddress = name + "@example.test", WorkingHours = workingHours,
				SendEmailWorkingHours = true, SendEmailNotWorkingHours = false
			});
			ConfigMgr.FlushSettings();
		}

		/// <summary>SMTP servers are tried in the order they are added.</summary>
		public void AddSmtpServer(string name, int port)
		{
			C_Server s = new C_Server(name);
			s.Port = port;
			s.SenderEmail = "esm@example.test";
			s.LogonRequired = true;
			s.Username = "alerter";
			// The password is stored encrypted. The mail test expects "alerter:s3cret" at the
			// listener.
			s.Password = EncryptionModule.Encrypter.Encrypt("s3cret");
			ConfigMgr.FlushSettings();
		}

		public void SetTrapDestination(int udpPort, string syslogTemplate)
		{
			O_Destination.IP = "127.0.0.1";
			O_Destination.UDPPort = udpPort;
			O_Destination.SendUDP = true;
			O_Destination.SendTCP = false;
			NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSSyslog.O_Syslog.Message = syslogTemplate;
			ConfigMgr.FlushSettings();
		}

		public void SendThroughHost(string alerts)
		{
			string dep = Path.Combine(Path.GetDirectoryName(typeof(AlerterRunner).Assembly.Location), "Data", "alerter.dep");
			// The dependency file names one plugin as "assembly, type" for
			// ServiceProvider.Initialize.
			File.WriteAllText(dep, "Alerter.dll, Alerter.AlerterPlugin\n");
			ServiceProvider sp = new ServiceProvider();
			sp.Initialize(dep);
			sp.ProcessData("TextSendAlert", alerts, false, "AlerterTests", true);
			sp.UnInitialize(null);
		}
	}

	public class AlerterTests
	{
		private static readonly Guid inside = Guid.NewGuid(), outside = Guid.NewGuid();

		/// <summary>What one general alert for both users, sent through the host, left at the listeners.</summary>
		private class Outcome
		{
			public List<SmtpListener.Mail> Mails;
			public int RefusedSessions;
			public byte[] Trap;
		}

		/// <summary>
		/// Lazy runs the whole send once and shares the Outcome with the mail test and the trap
		/// test. An exception in the factory is cached, so both tests fail on it.
		/// </summary>
		private static readonly Lazy<Outcome> sent = new Lazy<Outcome>(() =>
		{
			// Working hours as the console's editor keeps them: day 0 is Monday. "inside" works this
			// hour and the next (an hour may turn during the run), "outside" every other hour.
			char[] hours = new string('0', 7 * 24).ToCharArray();
			DateTime now = DateTime.Now;
			// DayOfWeek counts Sunday as 0, and +6 mod 7 makes Monday 0. For Sunday 23:00 the cell
			// is 6*24+23 = 167, and the next cell wraps to 0.
			int cell = (((int)now.DayOfWeek + 6) % 7) * 24 + now.Hour;
			hours[cell] = hours[(cell + 1) % hours.Length] = '1';
			string insideHours = new string(hours);
			// Swaps '1' and '0' through 'x'. Replacing directly would leave every hour the same.
			string outsideHours = insideHours.Replace('1', 'x').Replace('0', '1').Replace('x', '0');

			using (InstalledDomain installed = new InstalledDomain())
			using (SmtpListener refusing = new SmtpListener(refuse: true))
			using (SmtpListener smtp = new SmtpListener())
			using (UdpClient traps = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				AlerterRunner runner = installed.Create<AlerterRunner>();
				runner.AddUser(inside, "inside", insideHours);
				runner.AddUser(outside, "outside", outsideHours);
				// The refusing server is added first, so a mail can only arrive after failing over
				// to the second.
				runner.AddSmtpServer("localhost", refusing.Port);
				runner.AddSmtpServer("127.0.0.1", smtp.Port);
				runner.SetTrapDestination(((IPEndPoint)traps.Client.LocalEndPoint).Port, "%SOURCE_COMPUTER% %SEVERITY% %MESSAGE%");
				runner.SendThroughHost(
					"<alert type=\"general\"><users>" + inside + "," + outside + "</users><groups></groups>" +
					"<message_subject>ESM alert: host1 error</message_subject>" +
					"<body type=\"email\">Rule \"Syslog errors\" matched on host1.</body>" +
					"<body type=\"snmp\">Syslog error on host1</body>" +
					"<send_html_email>false</send_html_email>" +
					"<fields><field><name>source_computer</name><value>host1</value></field>" +
					"<field><name>severity</name><value>error</value></field>" +
					"<field><name>message</name><value>disk full</value></field>" +
					"<field><name>facility</name><value>kern</value></field></fields>" +
					"<logType>syslog</logType></alert>");
				// Without a timeout Receive would block forever if no trap came. The datagram
				// waits in the bound socket while mails are awaited.
				traps.Client.ReceiveTimeout = 5000;
				IPEndPoint from = null;
				return new Outcome { Mails = smtp.WaitFor(1, 5000), RefusedSessions = refusing.Sessions, Trap = traps.Receive(ref from) };
			}
		});

		[Fact]
		public void MailGoesToTheUserInWorkingHoursOnlyFailingOverToTheSecondServer()
		{
			Outcome o = sent.Value;
			// At least one session on the refusing server shows it was tried first.
			Assert.True(o.RefusedSessions > 0);
			SmtpListener.Mail mail = Assert.Single(o.Mails);
			Assert.Equal(new[] { "inside@example.test" }, mail.To.ToArray());
			Assert.Equal("alerter:s3cret", mail.Login);
			Assert.Equal("ESM alert: host1 error", mail.Header("Subject"));
			Assert.Equal("Rule \"Syslog errors\" matched on host1.", mail.Body.TrimEnd());
		}

		[Fact]
		public void GeneralAlertWithAnEmptyFieldValueIsStillMailed()
		{
			Guid user = Guid.NewGuid();
			using (InstalledDomain installed = new InstalledDomain())
			using (SmtpListener smtp = new SmtpListener())
			{
				AlerterRunner runner = installed.Create<AlerterRunner>();
				// All 168 hours are working hours, so the mail goes out whatever the run's time.
				runner.AddUser(user, "always", new string('1', 7 * 24));
				runner.AddSmtpServer("127.0.0.1", smtp.Port);
				runner.SendThroughHost(
					"<alert type=\"general\"><users>" + user + "</users><groups></groups>" +
					"<message_subject>ESM alert</message_subject>" +
					"<body type=\"email\">Rule matched on host1.</body>" +
					"<send_html_email>false</send_html_email>" +
					"<fields><field><name>source_computer</name><value>host1</value></field>" +
					"<field><name>message</name><value></value></field></fields>" +
					"<logType>syslog</logType></alert>");
				SmtpListener.Mail mail = Assert.Single(smtp.WaitFor(1, 5000));
				Assert.Equal(new[] { "always@example.test" }, mail.To.ToArray());
			}
		}

		private static byte[] Tlv(byte[] b, ref int pos, out int tag)
		{
			tag = b[pos++];
			int length = b[pos++];
			// Long-form BER length: the low 7 bits give how many length bytes follow. For example,
			// 0x82 0x01 0x2c is 1*256 + 44 = 300.
			if (length > 0x80)
			{
				int n = length & 0x7f;
				for (length = 0; n > 0; n--)
					length = length * 256 + b[pos++];
			}
			byte[] value = new byte[length];
			Array.Copy(b, pos, value, 0, length);
			pos += length;
			return value;
		}

		/// <summary>The (tag, content) items of a BER constructed value.</summary>
		private static List<KeyValuePair<int, byte[]>> Items(byte[] content)
		{
			List<KeyValuePair<int, byte[]>> items = new List<KeyValuePair<int, byte[]>>();
			for (int pos = 0, tag; pos < content.Length; )
			{
				byte[] value = Tlv(content, ref pos, out tag);
				items.Add(new KeyValuePair<int, byte[]>(tag, value));
			}
			return items;
		}

		private static string Oid(byte[] v)
		{
			// The first byte holds the first two arcs as 40*x + y; for example, 43 gives "1.3".
			StringBuilder s = new StringBuilder((v[0] / 40) + "." + (v[0] % 40));
			for (int i = 1, arc = 0; i < v.Length; i++)
			{
				// Base-128 arcs: a set high bit means more bytes follow. For example, 0x81 0x00 is
				// 128.
				arc = arc * 128 + (v[i] & 0x7f);
				if ((v[i] & 0x80) == 0)
				{
					s.Append("." + arc);
					arc = 0;
				}
			}
			return s.ToString();
		}

		[Fact]
		public void TrapIsAnSnmpV2cTrapCarryingTheMessageAndTheTemplatesFields()
		{
			KeyValuePair<int, byte[]> top = Assert.Single(Items(sent.Value.Trap));
			Assert.Equal(0x30, top.Key);
			List<KeyValuePair<int, byte[]>> message = Items(top.Value);
			Assert.Equal(new byte[] { 1 }, message[0].Value);                   // version 1 = v2c
			Assert.Equal("public", Encoding.ASCII.GetString(message[1].Value));
			Assert.Equal(0xa7, message[2].Key);                                  // SNMPv2-Trap-PDU
			List<KeyValuePair<int, byte[]>> pdu = Items(message[2].Value);
			List<string> oids = new List<string>(), values = new List<string>();
			// The fourth PDU item is the varbind list, after request-id, error-status and
			// error-index.
			foreach (KeyValuePair<int, byte[]> varBind in Items(pdu[3].Value))
			{
				List<KeyValuePair<int, byte[]>> pair = Items(varBind.Value);
				oids.Add(Oid(pair[0].Value));
				// Tag 4 is an OCTET STRING. Other types are recorded as "tag N", which is why
				// snmpTrapOID's value shows as "tag 6".
				values.Add(pair[1].Key == 4 ? Encoding.ASCII.GetString(pair[1].Value) : "tag " + pair[1].Key);
			}
			Assert.Equal("1.3.6.1.2.1.1.3.0", oids[0]);                          // sysUpTime.0
			Assert.Equal("1.3.6.1.6.3.1.1.4.1.0", oids[1]);                      // snmpTrapOID.0
			Assert.Equal("tag 6", values[1]);
			Assert.Equal("Syslog error on host1", values[2]);
			// One varbind per field the syslog template names; facility is not in it.
			List<string> fields = values.GetRange(3, values.Count - 3);
			// Sorted because the order of the field varbinds is not asserted.
			fields.Sort(StringComparer.Ordinal);
			Assert.Equal(new[] { "disk full", "error", "host1" }, fields.ToArray());
		}

		[Fact]
		public void WorkingHoursAreReadDayByDayFromMonday()
		{
			// Monday 09:00-17:59 and Sunday 23:00, as the console's calendar stores them.
			char[] week = new string('0', 7 * 24).ToCharArray();
			for (int h = 9; h < 18; h++)
				week[h] = '1';
			// Sunday 23:00 is cell 6*24+23 = 167.
			week[6 * 24 + 23] = '1';
			NormalOpTimeEncoder hours = new NormalOpTimeEncoder(new string(week));
			Assert.True(hours[0, 9]);
			Assert.True(hours[0, 17]);
			Assert.False(hours[0, 18]);
			Assert.False(hours[1, 9]);
			Assert.True(hours[6, 23]);
			// An hour past the end of a short string reads as false.
			Assert.False(new NormalOpTimeEncoder("1")[0, 1]);
		}
	}
}
