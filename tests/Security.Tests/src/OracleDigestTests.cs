using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using digester;
using ODBCModuleWrapper;
using selmcrmi;
using selmcrmi.DbConnections;
using selmcrmi.FiltersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using selmcrmi.SQLServerAudit;
using selmcrmi.UsersSettings;
using Xunit;

namespace Security.Tests
{
	/// <summary>Runs in the installed copy's AppDomain: an Oracle server (the stand-in in the program folder) audited by OracleCollector through the host.</summary>
	public class OracleRunner : MarshalByRefObject
	{
		/// <summary>
		/// Random per AppDomain. The test gets the installed copy's value back through DbaId rather
		/// than by sharing the field.
		/// </summary>
		private static readonly Guid Dba = Guid.NewGuid();
		private string oraFile;
		private ServiceProvider sp;

		public void Setup(string server, string user, string password, string database)
		{
			// Points the installed copy at the test's database, where the settings, rules and
			// audit rows below are stored.
			SqlStandIn.UseDatabase(server, database);

			// The Oracle stand-in keeps the audited database in a file: the server's service name is its path.
			oraFile = Path.Combine(Path.GetTempPath(), "orastandin" + Guid.NewGuid().ToString("N") + ".db");
			AddAuditRow(5001, 1, DateTime.Now.AddMinutes(-6), 3);  // SELECT
			AddAuditRow(5001, 2, DateTime.Now.AddMinutes(-5), 7);  // DELETE: the rule's event

			ProfilesManager pm = new ProfilesManager();
			// The default profile is what rows without a matching rule fall under; they show as
			// "rule= level=0".
			pm.AddActionProfile(new ActionProfile { Name = "<!Unclassified!>", IsDefaultProfile = true, Archive = true });
			ActionProfile mail = new ActionProfile { Name = "Mail the DBA", Archive = true, SendEmailNotification = true };
			mail.EmailNotificationUsers.Add(Dba);
			pm.AddActionProfile(mail);
			// Looked up again by name, so ActionProfileId below is the id the manager stored.
			mail = pm.GetActionProfileByName("Mail the DBA");
			pm.AddProfileFolder(new ProfileFolder { Name = "Oracle folder", Type = ProfileType.Oracle, Priority = 1 });
			ProfileFolder folder = pm.GetFolderByName("Oracle folder", ProfileType.Oracle);
			pm.AddProfile(new Profile { Name = "Oracle rule set", Type = ProfileType.Oracle, Priority = 1 }, folder.Id);
			Profile set = pm.GetProfileByName("Oracle rule set", ProfileType.Oracle);
			Filter f = new Filter { IsRule = true };
			f.Lines.Add(new FilterLine { FieldName = "ACTION_NAME", SqlFieldName = "ACTION_NAME", FieldType = FieldType.String, FieldOperator = FieldOperator.Equal, Value = "DELETE" });
			new RulesManager().AddRule(new RuleInfo { Name = "Payroll delete", ProfileId = set.Id, Type = RuleType.Oracle, Importance = 4, Priority = 1,
				ActionType = (int)RuleInfo.ActionTypes.UseProfileAction, ActionProfileId = mail.Id, Filter = f, Enabled = true });

			// Scan interval 0: the collector's 2 s loop scans again as soon as a scan ends.
			SQLServerAuditSettings settings = new SQLServerAuditSettings();
			SQLGroupInfo group = new SQLGroupInfo { Name = "Oracle servers", SqlServerType = SQLServerType.Oracle, Enabled = true, Username = "esmaudit",
				Password = "Audit_pw1", SqlServerAuth = true, ArchiveAll = false, ScanIntervalInMinutes = 0, DeleteEventsOlderThanDays = 0,
				NormalOperationTime = new string('1', 7 * 24) };
			group.Servers.Add(new SQLServerInfo { Name = "127.0.0.1", Enabled = true, Port = 1521, IsSID = false, OracleSIDorServiceName = oraFile,
				InheritCredentials = true, InheritProcessing = true });
			// A second server of the group that cannot be reached: its scans fail beside the good one's.
			group.Servers.Add(new SQLServerInfo { Name = "oracle2.invalid", Enabled = true, Port = 1521, OracleSIDorServiceName = oraFile, InheritCredentials = true, InheritProcessing = true });
			settings.Groups.Add(group);
			SQLServerAuditSettingsMgr.SaveSettings(settings);

			// The host loads the collector and AlertRecorder from this list; AlertRecorder keeps
			// the alerts that Alerts() returns.
			File.WriteAllLines(Config.DataFolder + "\\oracle.dep", new[] { "OracleCollector.dll, OracleCollector", "Security.Tests.dll, Security.Tests.AlertRecorder" });
			sp = new ServiceProvider();
			sp.Initialize(Config.DataFolder + "\\oracle.dep");
			// Started after Initialize, so remoting clients reach a provider that has already been
			// set up.
			monitorop.MonitorDataManager.StartRemotingServer(sp);
		}

		/// <summary>The monitor's messages from the Oracle collector, where the console's operational history reads them.</summary>
		public string[] OracleMessages()
		{
			List<string> result = new List<string>();
			// Polls every 200 ms, at most 100 times (20 s), and stops at the first read that
			// returns any message.
			for (int i = 0; i < 100 && result.Count == 0; i++)
			{
				Thread.Sleep(200);
				DBAccessWr db = new DBAccessWr();
				db.Connect();
				ODBCRecordSetWr rs = db.CreateReadOnlyRecordSet("SELECT * FROM MESSAGES WHERE SOURCE = " + (int)monitorop.MonitorData.MessageSource.Oracle);
				int count = rs.GetRecordCount();
				ODBCRowSetWr rows = rs.CreateRowSet();
				// Fetch takes an inclusive range, so it is only called when there is at least one
				// row.
				if (count > 0)
					rs.Fetch(rows, 0, count - 1);
				for (int r = 0; r < rows.RowCount(); r++)
					result.Add(rows.GetRowAt(r).GetStringField("MACHINE") + " " + rows.GetRowAt(r).GetStringField("MESSAGE"));
				db.Disconnect();
			}
			return result.ToArray();
		}

		public void AddAuditRow(int session, int entry, DateTime time, int action)
		{
			using (OracleConnection c = new OracleConnection("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=127.0.0.1)(PORT=1521)))" +
				"(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME=" + oraFile + ")));User Id=esmaudit;Password=Audit_pw1"))
			{
				c.Open();
				new OracleCommand("INSERT INTO SYS.AUD$ (SESSIONID, ENTRYID, STATEMENT, TIMESTAMP#, USERID, USERHOST, TERMINAL, ACTION#, RETURNCODE, OBJ$CREATOR, OBJ$NAME, SPARE1) " +
					"VALUES (" + session + ", " + entry + ", 1, TO_DATE('" + time.ToString("yyyy-MM-dd HH:mm:ss") + "', 'YYYY-MM-DD HH24:MI:SS'), 'ESMAUDIT', 'dbhost', 'pts/1', " +
					action + ", 0, 'ESMAUDIT', 'PAYROLL', 'oracle')", c).ExecuteNonQuery();
			}
		}

		/// <summary>Waits for the server's resume file to name the given row; its content ("" when it never did).</summary>
		public string WaitForResumePoint(long session, long entry)
		{
			string path = Config.DataFolder + "\\Operational\\OracleData\\127.0.0.1.xml";
			// At most 120 tries 500 ms apart, about 60 s, before it gives up and returns "".
			for (int i = 0; i < 120; i++)
			{
				try
				{
					using (StreamReader r = new StreamReader(path))
					{
						OracleServerSetting s = (OracleServerSetting)new XmlSerializer(typeof(OracleServerSetting)).Deserialize(r);
						if (s.lastSessionID == session && s.lastOperationID == entry)
						{
							// The extra second lets the scan that wrote this resume point finish
							// before Rows and Alerts are read.
							Thread.Sleep(1000);
							return s.lastSessionID + "/" + s.lastOperationID + " " + s.lastTimeStamp.ToString("yyyy-MM-dd HH:mm:ss");
						}
					}
				}
				catch (Exception)
				{
					// not written yet, or being written
				}
				Thread.Sleep(500);
			}
			return "";
		}

		public string[] Rows()
		{
			List<string> result = new List<string>();
			DBAccessWr db = new DBAccessWr();
			db.Connect();
			ODBCRecordSetWr rs = db.CreateReadOnlyRecordSet("SELECT * FROM oracle_audit");
			int count = rs.GetRecordCount();
			ODBCRowSetWr rows = rs.CreateRowSet();
			if (count > 0)
				rs.Fetch(rows, 0, count - 1);
			for (int i = 0; i < rows.RowCount(); i++)
			{
				ODBCRowWr r = rows.GetRowAt(i);
				result.Add(r.GetStringField("SESSIONID") + "/" + r.GetStringField("ENTRYID") + " " + r.GetStringField("ACTION_NAME") + " " + r.GetStringField("SOURCE_COMPUTER") +
					" rule=" + r.GetStringField("RULE_NAME") + " level=" + r.GetIntField("PC_ALERT_LEVEL"));
			}
			db.Disconnect();
			return result.ToArray();
		}

		public string[] Alerts()
		{
			// The static list lives in the installed domain; it is copied into an array that can
			// cross back to the test.
			return (string[])AlertRecorder.Alerts.ToArray(typeof(string));
		}

		public string DbaId { get { return Dba.ToString(); } }

		public void Stop()
		{
			// Scanning is stopped before the provider is uninitialized. Deleting the file is best
			// effort, because it may still be held open.
			sp.ProcessData("StopScan", null, false, "test", true);
			sp.UnInitialize(null);
			monitorop.MonitorDataManager.StopRemotingServer();
			try { File.Delete(oraFile); } catch (IOException) { }
		}
	}

	/// <summary>Reaches the engine's protected throttle and per-user record, as a test subclass may.</summary>
	public class TestDigestEngine : DigestEngine
	{
		public TestDigestEngine(IPluginInterface sp) : base(sp) { }
		/// <summary>
		/// A date far in the past, so the 10 s throttle never holds back the next check.
		/// </summary>
		public void ForgetThrottle() { lastDigestTime = new DateTime(1980, 1, 1); }
		/// <summary>
		/// Records the slot of the user's last digest. Today counts as already sent; yesterday
		/// leaves the user due again.
		/// </summary>
		public void Handled(Guid user, DateTime slot) { digestLastTimePerUser[user] = slot; }
	}

	/// <summary>Runs in the installed copy's AppDomain: users and digester's digest; with no critical events the chart is not drawn (no display needed).</summary>
	public class DigestRunner : MarshalByRefObject
	{
		// fixed: the test's AppDomain and the installed copy's must see the same ids
		public static readonly Guid Early = new Guid("d1000000-0000-0000-0000-000000000001"), Late = new Guid("d1000000-0000-0000-0000-000000000002"),
			NoDigest = new Guid("d1000000-0000-0000-0000-000000000003"), DoneToday = new Guid("d1000000-0000-0000-0000-000000000004"),
			DoneYesterday = new Guid("d1000000-0000-0000-0000-000000000005");
		private TestDigestEngine engine;

		public void Setup(string server, string user, string password, string database)
		{
			SqlStandIn.UseDatabase(server, database);

			UsersManager um = new UsersManager();
			um.AddUser(MakeUser(Early, "early", true, DateTime.Today));                        // 00:00:00: passed
			um.AddUser(MakeUser(Late, "late", true, DateTime.Today.AddSeconds(86399)));        // 23:59:59: not yet
			um.AddUser(MakeUser(NoDigest, "nodigest", false, DateTime.Today));
			um.AddUser(MakeUser(DoneToday, "donetoday", true, DateTime.Today));
			um.AddUser(MakeUser(DoneYesterday, "doneyesterday", true, DateTime.Today));
			// Flushed so that the engine created next reads these users from the database.
			ConfigMgr.FlushSettings();

			engine = new TestDigestEngine(new AlertRecorder());
			// Of the users with digests on, only Early and DoneYesterday remain due. Late's send
			// time is still to come (unless the test runs in the day's last second).
			engine.Handled(DoneToday, DateTime.Today);
			engine.Handled(DoneYesterday, DateTime.Today.AddDays(-1));
		}

		private static User MakeUser(Guid id, string name, bool digest, DateTime sendTime)
		{
			return new User { Id = id, Name = name, EmailAddress = name + "@example.test", ReceivesDailyDigests = digest, DailyDigestSendTime = sendTime };
		}

		/// <summary>CheckDigest past its 10 s throttle; the alerts it handed to the host.</summary>
		public string[] CheckDigest()
		{
			AlertRecorder.Alerts.Clear();
			engine.ForgetThrottle();
			engine.CheckDigest();
			return (string[])AlertRecorder.Alerts.ToArray(typeof(string));
		}

		public DateTime LastDigestDate { get { return selmcrmi.ServiceState.ServiceStateVars.LastDigestDate; } }
	}

	[Collection("database")]
	public class OracleDigestTests
	{
		private readonly SqlStandIn sql;

		public OracleDigestTests(SqlStandIn sql)
		{
			this.sql = sql;
		}

		[Fact]
		public void OracleScanArchivesTheAuditRowsAlertsByTheRuleAndResumesAfterTheLastRow()
		{
			sql.CreateDatabase("OracleTest");
			using (InstalledDomain installed = new InstalledDomain())
			{
				OracleRunner run = installed.Create<OracleRunner>();
				run.Setup(sql.Server, SqlStandIn.User, SqlStandIn.Password, "OracleTest");
				try
				{
					Assert.StartsWith("5001/2 ", run.WaitForResumePoint(5001, 2));
					string[] rows = run.Rows();
					Assert.Equal(new[] { "5001/1 SELECT 127.0.0.1 rule= level=0", "5001/2 DELETE 127.0.0.1 rule=Payroll delete level=4" }, rows);
					// Empty strings among the recorded alerts are dropped before counting.
					string[] alerts = Array.FindAll(run.Alerts(), a => a.Length > 0);
					Assert.Single(alerts);
					Assert.Contains("<alert type=\"email\">", alerts[0]);
					Assert.Contains(run.DbaId, alerts[0]);
					Assert.Contains("ACTION_NAME: DELETE", alerts[0]);
					Assert.Contains(run.OracleMessages(), m => m.StartsWith("127.0.0.1 ") && m.Contains("server 127.0.0.1"));
					Assert.Contains(run.OracleMessages(), m => m == "oracle2.invalid Cannot initialize scanning on server oracle2.invalid");

					// A new audit row: the next scan takes it alone and moves the resume point to it.
					DateTime t = DateTime.Now.AddMinutes(-1);
					// No rule matches this row, so the count of non-empty alerts must stay at one.
					run.AddAuditRow(5002, 1, t, 100);
					Assert.Equal("5002/1 " + t.ToString("yyyy-MM-dd HH:mm:ss"), run.WaitForResumePoint(5002, 1));
					rows = run.Rows();
					Assert.Equal(3, rows.Length);
					Assert.Equal("5002/1 LOGON 127.0.0.1 rule= level=0", rows[2]);
					Assert.Single(Array.FindAll(run.Alerts(), a => a.Length > 0));
				}
				finally
				{
					run.Stop();
				}
			}
		}

		[Fact]
		public void DigestGoesOncePerDayToTheUsersWhoseSendTimeHasPassed()
		{
			sql.CreateDatabase("DigestTest");
			using (InstalledDomain installed = new InstalledDomain())
			{
				DigestRunner run = installed.Create<DigestRunner>();
				run.Setup(sql.Server, SqlStandIn.User, SqlStandIn.Password, "DigestTest");
				// One second earlier, so a LastDigestDate stored with coarser precision still
				// counts as after this point.
				DateTime before = DateTime.Now.AddSeconds(-1);

				string[] alerts = run.CheckDigest();
				Assert.Single(alerts);
				// 7 is the length of "<users>".
				string users = alerts[0].Substring(alerts[0].IndexOf("<users>") + 7);
				users = users.Substring(0, users.IndexOf("</users>"));
				string[] ids = users.Split(',');
				Array.Sort(ids);
				string[] expected = { DigestRunner.Early.ToString(), DigestRunner.DoneYesterday.ToString() };
				Array.Sort(expected);
				Assert.Equal(expected, ids);
				Assert.Contains("<send_html_email>true</send_html_email>", alerts[0]);
				Assert.Contains("<tr><td>Critical events</td><td><b>0</b></td></tr>", alerts[0]);
				// No critical or high events: no chart, its image is commented out.
				Assert.Contains("<!--img src=\"esmGraph.jpg\"", alerts[0]);
				Assert.True(run.LastDigestDate >= before);

				// Later the same day: everyone who was due has had it.
				Assert.Empty(run.CheckDigest());
			}
		}
	}
}
