using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using selmcrmi;
using selmcrmi.ComputersSettings;
using selmcrmi.DbConnections;
using selmcrmi.EvtScanStats;
using selmcrmi.FiltersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using ODBCModuleWrapper;
using Xunit;

namespace Security.Tests
{
	/// <summary>Takes the alerts that the collector hands to the host.</summary>
	public class AlertRecorder : IPluginInterface
	{
		/// <summary>
		/// Static so the test can read what the host delivered. It is wrapped because the
		/// collector's adds may come from threads other than the test's.
		/// </summary>
		public static ArrayList Alerts = ArrayList.Synchronized(new ArrayList());
		public string ImplementorName { get { return "AlertRecorder"; } }
		/// <summary>
		/// Adds "TextSendAlert" to the host's data protocols, so alerts sent under that name reach
		/// ProcessData.
		/// </summary>
		public ulong Initialize(object o) { ((AlveLix.ConfigurationObject)o).DataProtocols.Add("TextSendAlert"); return Globals.S_OK; }
		public ulong UnInitialize(object o) { return Globals.S_OK; }
		public object ProcessData(string p, object input, bool expectResults, string sender, bool sync)
		{
			Alerts.Add(input);
			return Globals.S_OK;
		}
	}

	/// <summary>Runs in the installed copy's AppDomain: settings, event log, host and WinCollectorProxy's collector.</summary>
	public class CollectorRunner : MarshalByRefObject
	{
		private const string Source = "CollTest";
		/// <summary>
		/// A new id each time the type loads. AdminId exposes it so the test can find the
		/// administrator in the alert text.
		/// </summary>
		private static readonly Guid Admin = Guid.NewGuid();
		private ServiceProvider sp;

		public void Setup(string server, string user, string password, string database, int smtpPort)
		{
			// The administrator the rule mails, always at work, and the alerting SMTP server.
			new selmcrmi.UsersSettings.UsersManager().AddUser(new selmcrmi.UsersSettings.User
			{
				Id = Admin, Name = "admin", EmailAddress = "admin@example.test", WorkingHours = new string('1', 7 * 24),
				SendEmailWorkingHours = true, SendEmailNotWorkingHours = true
			});
			// Points alerting at the SmtpListener on loopback, on the port the test passes in.
			NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers.C_Server smtp = new NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers.C_Server("127.0.0.1");
			smtp.Port = smtpPort;
			smtp.SenderEmail = "esm@example.test";
			smtp.LogonRequired = true;
			smtp.Username = "alerter";
			// The password is stored in encrypted form, as the other stored passwords are.
			smtp.Password = EncryptionModule.Encrypter.Encrypt("s3cret");

			// Must come before the managers below, so that the settings they write go to the test
			// database.
			SqlStandIn.UseDatabase(server, database);

			ComputersManager cm = new ComputersManager();
			ComputerGroupInfo g = new ComputerGroupInfo { Name = "Test Group", ScanFrequency = 60, WindowsArchiveAllEvents = false, AutoArchive = 0 };
			g.WindowsEventsLogs.Add(selmcrmi.DbStructure.DbStructureInfo.GetLogIdFromName("Application"));
			// The group is saved first because the computer takes g.Id from it.
			cm.UpdateGroup(g);
			cm.AddComputer(new ComputerInfo { Name = Environment.MachineName, GroupId = g.Id, Enabled = true, WindowsEventsInheritSettings = true });

			ProfilesManager pm = new ProfilesManager();
			pm.AddActionProfile(new ActionProfile { Name = "<!Unclassified!>", IsDefaultProfile = true, Archive = true });
			ActionProfile mail = new ActionProfile { Name = "Mail the admin", Archive = true, SendEmailNotification = true };
			mail.EmailNotificationUsers.Add(Admin);
			pm.AddActionProfile(mail);
			// Re-read by name so that mail.Id is the id of the stored profile, which the rule
			// links to.
			mail = pm.GetActionProfileByName("Mail the admin");
			pm.AddProfileFolder(new ProfileFolder { Name = "Test folder", Type = ProfileType.Windows, Priority = 1 });
			ProfileFolder folder = pm.GetFolderByName("Test folder", ProfileType.Windows);
			pm.AddProfile(new Profile { Name = "Test rule set", Type = ProfileType.Windows, Priority = 1 }, folder.Id);
			Profile set = pm.GetProfileByName("Test rule set", ProfileType.Windows);
			Filter f = new Filter { IsRule = true };
			// The rule matches only event 4242 from the CollTest source. Rows later shows its
			// importance 4 as level 4.
			f.Lines.Add(new FilterLine { FieldName = "EVENTID", SqlFieldName = "EVENTID", FieldType = FieldType.Numeric, FieldOperator = FieldOperator.Equal, Value = "4242" });
			f.Lines.Add(new FilterLine { FieldName = "SOURCE", SqlFieldName = "SOURCE", FieldType = FieldType.String, FieldOperator = FieldOperator.Equal, Value = Source });
			new RulesManager().AddRule(new RuleInfo { Name = "Test 4242", ProfileId = set.Id, Type = RuleType.Windows, Importance = 4, Priority = 1,
				ActionType = (int)RuleInfo.ActionTypes.UseProfileAction, ActionProfileId = mail.Id, Filter = f, Enabled = true });

			// CreateEventSource fails if the source already exists, so it is created only once per
			// log store.
			if (!EventLog.SourceExists(Source))
				EventLog.CreateEventSource(Source, "Application");
			// Event 4242 matches the rule, while event 7036 matches none and is archived
			// unclassified.
			EventLog.WriteEntry(Source, "Disk quota of user alice exceeded", EventLogEntryType.Warning, 4242, 3);
			EventLog.WriteEntry(Source, "Service started", EventLogEntryType.Information, 7036);

			// The plugins the host loads: the collector, the Alerter, and AlertRecorder, which
			// captures the alerts.
			System.IO.File.WriteAllLines(Config.DataFolder + "\\test.dep", new[] { "WinCollectorProxy.dll, WinCollectorProxy", "Alerter.dll, Alerter.AlerterPlugin", "Security.Tests.dll, Security.Tests.AlertRecorder" });
			sp = new ServiceProvider();
			sp.Initialize(Config.DataFolder + "\\test.dep");
		}

		public void WriteEvent(int id)
		{
			EventLog.WriteEntry(Source, "Event " + id, EventLogEntryType.Information, id);
		}

		/// <summary>Sends this machine's order as SelmProcessor builds it and waits for the scan's resume point to move.</summary>
		public bool Scan()
		{
			// The scan counts as done once this snapshot of resume points changes.
			string before = ResumePoint();
			ScanOrder order = new ScanOrder { MachineName = Environment.MachineName, ArchiveAll = false, ResumeFromTheLastCollectedEvent = true,
				ScanLogs = new ArrayList { "Application" }, JobIDs = new ArrayList { "JOB1" } };
			sp.ProcessData("ScanOrder", new ArrayList { order }, false, "test", true);
			// Polls at most 120 times, 500 ms apart, so it waits up to 60 s.
			for (int i = 0; i < 120 && ResumePoint() == before; i++)
				Thread.Sleep(500);
			Thread.Sleep(1000);
			return ResumePoint() != before;
		}

		private static string ResumePoint()
		{
			// Refreshed on every poll so the scan stats are read again rather than from a stale
			// copy.
			ConfigMgr.RefreshSettings();
			List<string> l = new List<string>();
			foreach (KeyValuePair<string, ulong> kv in new EvtScanStatsManager().GetScanInfosForComputer(Environment.MachineName))
				l.Add(kv.Key + "=" + kv.Value);
			// Example result: "Application=17". Any change in any log's position marks a finished
			// scan.
			return string.Join(",", l.ToArray());
		}

		public string[] Rows()
		{
			List<string> result = new List<string>();
			DBAccessWr db = new DBAccessWr();
			db.Connect();
			ODBCRecordSetWr rs = db.CreateReadOnlyRecordSet("SELECT * FROM application_events");
			int count = rs.GetRecordCount();
			ODBCRowSetWr rows = rs.CreateRowSet();
			// Fetches rows 0 to count-1, which is every row.
			rs.Fetch(rows, 0, count - 1);
			for (int i = 0; i < rows.RowCount(); i++)
			{
				ODBCRowWr r = rows.GetRowAt(i);
				result.Add(r.GetIntField("EVENTID") + " rule=" + r.GetStringField("RULE_NAME") + " level=" + r.GetIntField("PC_ALERT_LEVEL"));
			}
			db.Disconnect();
			return result.ToArray();
		}

		public string[] Alerts()
		{
			// ToArray(typeof(string)) throws if any recorded input is not a string.
			return (string[])AlertRecorder.Alerts.ToArray(typeof(string));
		}

		public string AdminId { get { return Admin.ToString(); } }

		/// <summary>The critical events of the table the daily digest counts (the graphics cache saves its rows every 30 s).</summary>
		public long CriticalEvents()
		{
			long count = 0;
			// Up to 80 polls of 500 ms (40 s), longer than the 30 s interval between the cache's
			// saves.
			for (int i = 0; i < 80 && count == 0; i++)
			{
				Thread.Sleep(500);
				DBAccessWr db = new DBAccessWr();
				db.Connect();
				count = db.ExecuteScalarQuery("SELECT COUNT(0) FROM cache_critical_events WHERE PC_ALERT_LEVEL = 4");
				db.Disconnect();
			}
			return count;
		}

		public void Stop()
		{
			// Unloads the plugins so the collector stops before the AppDomain is disposed.
			sp.UnInitialize(null);
		}
	}

	[Collection("database")]
	public class CollectorTests
	{
		private readonly SqlStandIn sql;

		public CollectorTests(SqlStandIn sql)
		{
			this.sql = sql;
		}

		[Fact]
		public void ScanArchivesTheLogClassifiesByTheRuleAlertsAndResumesAfterIt()
		{
			// Mono's own event-log store stands in for the Windows event log service; a new one for this scan.
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eventlog" + Guid.NewGuid().ToString("N")));
			sql.CreateDatabase("CollectorTest");
			using (InstalledDomain installed = new InstalledDomain())
			using (SmtpListener smtp = new SmtpListener())
			{
				CollectorRunner run = installed.Create<CollectorRunner>();
				run.Setup(sql.Server, SqlStandIn.User, SqlStandIn.Password, "CollectorTest", smtp.Port);
				Assert.True(run.Scan());
				string[] rows = run.Rows();
				Assert.Contains("4242 rule=Test 4242 level=4", rows);
				// The event that matched no rule has an empty rule name and level 0.
				Assert.Contains("7036 rule= level=0", rows);
				string[] alerts = run.Alerts();
				// Only the matched event raises an alert.
				Assert.Single(alerts);
				Assert.Contains("<alert type=\"email\">", alerts[0]);
				Assert.Contains(run.AdminId, alerts[0]);
				// The Alerter mails the rule's alert to the administrator.
				SmtpListener.Mail mail = Assert.Single(smtp.WaitFor(1, 20000));
				Assert.Equal(new[] { "admin@example.test" }, mail.To.ToArray());

				// The second scan resumes after the first, so only event 1000 is new. That gives
				// three rows (4242, 7036, 1000) and still a single alert.
				run.WriteEvent(1000);
				Assert.True(run.Scan());
				rows = run.Rows();
				Assert.Equal(3, rows.Length);
				Assert.Single(Array.FindAll(rows, r => r.StartsWith("4242 ")));
				Assert.Single(run.Alerts());
				// The archived critical event is counted in the daily digest.
				Assert.Equal(1L, run.CriticalEvents());
				run.Stop();
			}
		}

		[Fact]
		public void AdminGroupTreeKeepsItsRootAndUnlinksRemovedMembers()
		{
			// The collector's trustee tree: Administrators (RID 544) is admin by its RID, its member groups and users through it.
			Hashtable groups = new Hashtable(), users = new Hashtable();
			// 544 is the well-known RID of the built-in Administrators group. That RID alone makes
			// this node admin.
			GroupInfo admins = new GroupInfo(groups, "Administrators", "PC1", "PC1", 544);
			groups["Administrators"] = admins;
			Assert.True(admins.AddRemoveGroup("Ops", 0, true));
			GroupInfo ops = (GroupInfo)groups["Ops"];
			// Ops is admin only through its membership in Administrators.
			Assert.True(ops.UpdateIsAdmin());
			Assert.True(admins.IsGroupAdmin());

			Assert.True(admins.AddRemoveUser("bob", true, users));
			UserInfo bob = (UserInfo)users["bob"];
			Assert.True(bob.IsUserAdmin());
			Assert.True(admins.RemoveMember("bob"));
			// Removing bob unlinks him from the tree, so he loses admin status.
			Assert.False(bob.IsUserAdmin());

			Assert.True(ops.RemoveSelf());
			// Once Ops has removed itself, it has no admin parent left.
			Assert.False(ops.UpdateIsAdmin());
		}
	}
}
