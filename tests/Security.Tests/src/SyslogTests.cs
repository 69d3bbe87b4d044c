using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using NSESMSettings.NSAdvancedSettings.NSSyslogSettings;
using NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers;
using ODBCModuleWrapper;
using selmcrmi;
using selmcrmi.DbConnections;
using selmcrmi.FiltersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using selmcrmi.UsersSettings;
using Xunit;

namespace Security.Tests
{
	/// <summary>Runs inside the installed copy's AppDomain: the syslog listener alone, or the host with SyslogCollectorPlugin and the Alerter.</summary>
	public class SyslogRunner : MarshalByRefObject
	{
		private SyslogCollectorWr.SyslogCollectorWr collector;
		private ServiceProvider sp;

		public void UseDatabase(string server, string database)
		{
			SqlStandIn.UseDatabase(server, database);
		}

		public void StartCollector(int port)
		{
			collector = new SyslogCollectorWr.SyslogCollectorWr("TEST");
			collector.Initialize(port);
			collector.StartListening();
		}

		/// <summary>The batch GetReceivedEvents hands out for wanted, one line per row; null when it hands none.</summary>
		public unsafe string[] Take(int wanted)
		{
			// The collector reads wanted through the pointer. It returns null while fewer than
			// wanted messages wait.
			void* batch = collector.GetReceivedEvents(&wanted);
			if (batch == null)
				return null;
			// The batch is a GCHandle to the row set. It is freed once the target is held, so each
			// batch pointer can be read only once.
			GCHandle handle = GCHandle.FromIntPtr((IntPtr)batch);
			ODBCRowSetWr rows = (ODBCRowSetWr)handle.Target;
			handle.Free();
			List<string> result = new List<string>();
			for (int i = 0; i < rows.RowCount(); i++)
			{
				ODBCRowWr r = rows.GetRowAt(i);
				// The last field shows whether ESM_ID starts with the name given to the
				// collector's constructor.
				result.Add(string.Join("|", ((DateTime)r.GetFieldObject("DATE", FieldTypeWr.ftDate)).ToString("MM-dd"),
					((DateTime)r.GetFieldObject("TIME", FieldTypeWr.ftTime)).ToString("HH:mm:ss"), r.GetStringField("SOURCE_COMPUTER"),
					r.GetIntField("FACILITY"), r.GetIntField("SEVERITY"), r.GetStringField("SOURCE_PROCESS"), r.GetStringField("SOURCE_PID"),
					r.GetStringField("MESSAGE"), r.GetStringField("ESM_ID").StartsWith("TEST")));
			}
			return result.ToArray();
		}

		public void StopCollector()
		{
			collector.Dispose();
		}

		/// <summary>
		/// The syslog server on port; a user always at work; the SMTP server; the e-mail template; and a
		/// syslog rule whose action profile mails that user for messages containing "Failed password".
		/// </summary>
		public void Configure(int port, int smtpPort)
		{
			O_SyslogSettings.Enabled = "1";
			O_SyslogSettings.Port = port.ToString();
			// 7 * 24 = 168 ones, one per hour of the week, so no hour falls outside working hours.
			User ops = new User { Name = "ops", EmailAddress = "ops@example.test", WorkingHours = new string('1', 7 * 24), SendEmailWorkingHours = true };
			new UsersManager().AddUser(ops);
			C_Server smtp = new C_Server("127.0.0.1");
			smtp.Port = smtpPort;
			smtp.SenderEmail = "esm@example.test";
			smtp.LogonRequired = true;
			smtp.Username = "alerter";
			// The password is stored encrypted, not in plain text.
			smtp.Password = EncryptionModule.Encrypter.Encrypt("s3cret");
			NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.Subject = "Syslog alert from %SOURCE_COMPUTER%";
			NSGeneralSettings.NSAlertingOptions.NSEmail.NSWindows.O_Windows.Message = "%SOURCE_PROCESS%: %MESSAGE%";

			ProfilesManager pm = new ProfilesManager();
			ActionProfile mail = new ActionProfile { Name = "Mail ops", Archive = true, SendEmailNotification = true };
			mail.EmailNotificationUsers.Add(ops.Id);
			pm.AddActionProfile(mail);
			pm.AddProfileFolder(new ProfileFolder { Name = "Syslog folder", Type = ProfileType.Syslog, Priority = 1 });
			pm.AddProfile(new Profile { Name = "Syslog set", Type = ProfileType.Syslog, Priority = 1 }, pm.GetFolderByName("Syslog folder", ProfileType.Syslog).Id);
			Filter f = new Filter { IsRule = true };
			f.Lines.Add(new FilterLine { FieldName = "MESSAGE", SqlFieldName = "MESSAGE", FieldType = FieldType.String, FieldOperator = FieldOperator.Contains, Value = "Failed password" });
			new RulesManager().AddRule(new RuleInfo { Name = "Failed logons", ProfileId = pm.GetProfileByName("Syslog set", ProfileType.Syslog).Id,
				Type = RuleType.Syslog, Importance = 4, Priority = 1, ActionType = (int)RuleInfo.ActionTypes.UseProfileAction,
				ActionProfileId = pm.GetActionProfileByName("Mail ops").Id, Filter = f });
			// The settings are flushed here so the host started later reads them.
			ConfigMgr.FlushSettings();
		}

		public object StartServer()
		{
			string dep = Path.Combine(Path.GetDirectoryName(typeof(SyslogRunner).Assembly.Location), "Data", "syslog.dep");
			// The dep file names the plugins that ServiceProvider loads, one "dll, type" pair per
			// line.
			File.WriteAllText(dep, "Alerter.dll, Alerter.AlerterPlugin\nSyslogCollectorPlugin.dll, SyslogCollectorPlugin.SyslogCollectorPlugin\n");
			sp = new ServiceProvider();
			sp.Initialize(dep);
			return sp.ProcessData("SyslogStartServer", "", false, "SyslogTests", true);
		}

		public object StopServer()
		{
			object result = sp.ProcessData("SyslogStopServer", "", false, "SyslogTests", true);
			// UnInitialize runs only after the stop request has returned.
			sp.UnInitialize(null);
			return result;
		}
	}

	[Collection("database")]
	public class SyslogTests
	{
		private readonly SqlStandIn sql;

		public SyslogTests(SqlStandIn sql)
		{
			this.sql = sql;
		}

		private SyslogRunner Runner(InstalledDomain installed, string database)
		{
			sql.CreateDatabase(database);
			SyslogRunner runner = installed.Create<SyslogRunner>();
			runner.UseDatabase(sql.Server, database);
			return runner;
		}

		/// <summary>
		/// Port 0 lets the OS choose an unused port. The probe is closed on return so the collector
		/// can bind that port.
		/// </summary>
		private static int FreeUdpPort()
		{
			using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
				return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
		}

		private static void Send(int port, params string[] messages)
		{
			using (UdpClient client = new UdpClient())
				foreach (string m in messages)
					client.Send(Encoding.UTF8.GetBytes(m), Encoding.UTF8.GetByteCount(m), new IPEndPoint(IPAddress.Loopback, port));
		}

		private static bool Listening(int port)
		{
			return Array.Exists(IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners(), e => e.Port == port);
		}

		[Fact]
		public void ListenerHandsTheWaitingMessagesAsOneBatchOfParsedRows()
		{
			using (InstalledDomain installed = new InstalledDomain())
			{
				SyslogRunner runner = Runner(installed, "SyslogBatch");
				int port = FreeUdpPort();
				runner.StartCollector(port);
				Send(port, "<133>Dec 13 10:00:01 vm sshd[412]: Accepted password for alice",
					"<11>Jan  5 23:59:59 web01 kernel: eth0 link is up");
				// This gives both datagrams time to arrive before the first Take.
				Thread.Sleep(500);
				Assert.Null(runner.Take(3));                 // two wait: not yet a batch of three
				Send(port, "no header at all");
				string[] rows = null;
				// This polls up to 50 × 100 ms = 5 s for the batch of three.
				for (int i = 0; i < 50 && rows == null; i++, Thread.Sleep(100))
					rows = runner.Take(3);
				Assert.Equal(3, rows.Length);
				// PRI 133 = 16 * 8 + 5, so facility 16 and severity 5. For the next row, 11 = 1 *
				// 8 + 3.
				Assert.Equal("12-13|10:00:01|vm|16|5|sshd|412|Accepted password for alice|True", rows[0]);
				Assert.Equal("01-05|23:59:59|web01|1|3|kernel||eth0 link is up|True", rows[1]);
				Assert.EndsWith("|127.0.0.1|1|5|||no header at all|True", rows[2]);     // no PRI: user.notice; no header: the sender
				// The batch of three was taken, so nothing is left waiting.
				Assert.Null(runner.Take(1));
				runner.StopCollector();
			}
		}

		[Fact]
		public void ServerStartedThroughTheHostArchivesMessagesAlertsOnTheSyslogRuleAndStopFreesThePort()
		{
			using (InstalledDomain installed = new InstalledDomain())
			using (SmtpListener smtp = new SmtpListener())
			{
				SyslogRunner runner = Runner(installed, "SyslogHost");
				int port = FreeUdpPort();
				runner.Configure(port, smtp.Port);
				Assert.Equal(0UL, runner.StartServer());
				// This waits up to 100 × 100 ms = 10 s for the server to bind the port.
				for (int i = 0; i < 100 && !Listening(port); i++)
					Thread.Sleep(100);
				// PRI 38 = 4 * 8 + 6 and 78 = 9 * 8 + 6. Only the second message contains "Failed
				// password".
				Send(port, "<38>Dec 13 10:00:01 vm sshd[412]: Accepted password for alice",
					"<38>Dec 13 10:00:02 vm sshd[413]: Failed password for bob",
					"<78>Dec 13 10:00:03 vm cron[99]: job backup finished");

				// SyslogCollectorPlugin hands the batch over after its timeOut (5 s); the logic processor archives and alerts.
				List<string> rows = new List<string>();
				using (SqlConnection c = new SqlConnection(sql.ConnectionString("SyslogHost")))
				{
					c.Open();
					// This polls up to 300 × 100 ms = 30 s. rows is cleared each pass, so the
					// count covers one query only.
					for (int i = 0; i < 300 && rows.Count < 3; i++, Thread.Sleep(100))
					{
						rows.Clear();
						using (SqlDataReader r = new SqlCommand("SELECT SOURCE_PROCESS, MESSAGE, PC_ALERT_LEVEL, RULE_NAME FROM syslog_messages ORDER BY ID", c).ExecuteReader())
							while (r.Read())
								rows.Add(r[0] + "|" + r[1] + "|" + r[2] + "|" + r[3]);
					}
				}
				// Only the matching message carries alert level 4, the rule's Importance, and the
				// rule's name. The others have 0 and no rule.
				Assert.Equal(new[] { "sshd|Accepted password for alice|0|", "sshd|Failed password for bob|4|Failed logons", "cron|job backup finished|0|" }, rows.ToArray());
				SmtpListener.Mail mail = Assert.Single(smtp.WaitFor(1, 20000));
				Assert.Equal(new[] { "ops@example.test" }, mail.To.ToArray());
				// %SOURCE_COMPUTER% in the subject template becomes "vm", the host named in the
				// message header.
				Assert.Equal("Syslog alert from vm", mail.Header("Subject"));
				Assert.Equal("sshd: Failed password for bob", mail.Body.TrimEnd());

				Assert.Equal(0UL, runner.StopServer());
				// Binding the port again throws if the stopped server still holds it. The empty
				// block is the check.
				using (new UdpClient(new IPEndPoint(IPAddress.Any, port)))
				{
				}
			}
		}
	}
}
