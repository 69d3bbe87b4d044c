using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using selmcrmi;
using selmcrmi.ComputersSettings;
using selmcrmi.FiltersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using Xunit;

namespace Security.Tests
{
	/// <summary>Runs in an installed copy's AppDomain: makes the settings that the command-line tools read.</summary>
	public class ToolsSettings : MarshalByRefObject
	{
		/// <summary>A group of seven computers that use one Windows rule set of seven rules.</summary>
		public void MakeComputersAndRules()
		{
			ProfilesManager pm = new ProfilesManager();
			pm.AddProfileFolder(new ProfileFolder { Name = "Lab rules", Type = ProfileType.WindowsRuleSet, Priority = 1 });
			ProfileFolder folder = pm.GetFolderByName("Lab rules", ProfileType.WindowsRuleSet);
			pm.AddProfile(new Profile { Name = "Logon monitoring", Type = ProfileType.WindowsRuleSet, Priority = 1 }, folder.Id);
			Profile set = pm.GetProfileByName("Logon monitoring", ProfileType.WindowsRuleSet);
			Guid security = selmcrmi.DbStructure.DbStructureInfo.GetLogIdFromName("Security");
			// The seven rules match EVENTID 4620 to 4626. Rule i has priority i + 1.
			for (int i = 0; i < 7; i++)
			{
				Filter f = new Filter { IsRule = true };
				// Rule 1 matches 4621, which the export test looks for in the rule set page.
				f.Lines.Add(new FilterLine { FieldName = "EVENTID", SqlFieldName = "EVENTID", FieldType = FieldType.Numeric, FieldOperator = FieldOperator.Equal, Value = (4620 + i).ToString() });
				new RulesManager().AddRule(new RuleInfo { Name = "Rule " + i, ProfileId = set.Id, Type = RuleType.Windows, Importance = 2, Priority = i + 1,
					Filter = f, Enabled = true, EventsLogsIds = new List<Guid> { security } });
			}
			ComputersManager cm = new ComputersManager();
			ComputerGroupInfo g = new ComputerGroupInfo { Name = "Lab computers", ScanFrequency = 60 };
			// The group's Id is used below as each computer's GroupId.
			cm.UpdateGroup(g);
			for (int i = 0; i < 7; i++)
			{
				// The computers are named PC00 to PC06.
				ComputerInfo c = new ComputerInfo { Name = "PC0" + i, GroupId = g.Id, Enabled = true, WindowsEventsInheritSettings = false };
				c.Profiles = new List<Guid> { set.Id };
				cm.AddComputer(c);
			}
			ConfigMgr.FlushSettings();
		}

		/// <summary>Rule 1 (shown in full in the evaluation form) mails an action profile user who has since been deleted.</summary>
		public void MailRuleOneToADeletedUser()
		{
			ProfilesManager pm = new ProfilesManager();
			ActionProfile mail = new ActionProfile { Name = "Mail the admin", Archive = true, SendEmailNotification = true };
			// A new Guid is an id that no user has, which stands for the deleted user.
			mail.EmailNotificationUsers.Add(Guid.NewGuid());
			pm.AddActionProfile(mail);
			// The profile is read back by name, and the rule points to that Id.
			mail = pm.GetActionProfileByName("Mail the admin");
			RulesManager rm = new RulesManager();
			RuleInfo rule = rm.GetRulesForProfile(pm.GetProfileByName("Logon monitoring", ProfileType.WindowsRuleSet).Id).Find(r => r.Name == "Rule 1");
			rule.ActionType = (int)RuleInfo.ActionTypes.UseProfileAction;
			rule.ActionProfileId = mail.Id;
			rm.UpdateRule(rule);
			ConfigMgr.FlushSettings();
		}

		/// <summary>A group synchronized with the domain at 127.0.0.1 (workstations and servers); returns its sync file.</summary>
		public string MakeSyncedGroup()
		{
			ComputersManager cm = new ComputersManager();
			ComputerGroupInfo g = new ComputerGroupInfo { Name = "Lab domain", DomainName = "127.0.0.1", DomainSyncFlags = 3 };
			cm.UpdateGroup(g);
			ConfigMgr.FlushSettings();
			// The stored name uses backslashes. Replacing them with the platform separator lets
			// File.Exists find the file on Mono.
			return cm.GetGroupByName("Lab domain").SyncFileName.Replace('\\', Path.DirectorySeparatorChar);
		}

		public void Exclude(string computer)
		{
			ComputersManager.ExcludedComputers.Add(computer);
			ComputersManager.SaveExcludedComputers();
			ConfigMgr.FlushSettings();
		}

		/// <summary>"name;isServer" of the group's computers as the settings now hold them.</summary>
		public string[] GroupComputers(string group)
		{
			// Settings are refreshed so that what SyncComputers.exe wrote in its own process is
			// seen here.
			ConfigMgr.RefreshSettings();
			ComputersManager cm = new ComputersManager();
			return cm.GetComputers(cm.GetGroupByName(group).Id)
				.Select(c => c.Name + ";" + (c.IsServer ? 1 : 0)).OrderBy(s => s).ToArray();
		}

		/// <summary>Synchronizer's engine, as the service runs it, until it has written the sync file (or the time is up).</summary>
		public void RunSyncEngine(string syncFile, int seconds)
		{
			Synchronizer.SyncEngine engine = new Synchronizer.SyncEngine(null);
			engine.StartSyncEngine();
			// seconds * 2 checks of 500 ms each come to seconds in all.
			for (int i = 0; i < seconds * 2 && !File.Exists(syncFile); i++)
				Thread.Sleep(500);
			// The file can exist before writing ends, so this waits a little longer before
			// stopping the engine.
			Thread.Sleep(500);
			engine.StopSyncEngine();
		}
	}

	/// <summary>The command-line tools, run as the user runs them, on an installed copy with settings made for each test.</summary>
	[Collection("database")]
	public class ToolsTests
	{
		private readonly SqlStandIn sql;

		public ToolsTests(SqlStandIn sql)
		{
			this.sql = sql;
		}

		private static string Text(string home, params string[] path)
		{
			return File.ReadAllText(Path.Combine(new[] { home }.Concat(path).ToArray()));
		}

		[Fact]
		public void SetCredentialsStoresThePairOnlyWithBothSwitchesAndPrintsItBack()
		{
			string home = Programs.Install();
			int exit;
			// Nothing is printed before any credentials are stored.
			Assert.Equal("", Programs.Run(home, "SetCredentials.exe", 60000, out exit, "/afiseaza").Trim());
			Programs.Run(home, "SetCredentials.exe", 60000, out exit, "/username:scanner@lab.local", "/password:Sc4n#2026");
			Assert.Equal(0, exit);
			Assert.Contains("scanner@lab.local", Text(home, "Data", "toolcfg_authentication.xml"));
			// One switch alone writes nothing.
			Programs.Run(home, "SetCredentials.exe", 60000, out exit, "/username:other");
			// Each printed line is trimmed so that a trailing "\r" does not break the comparison.
			string[] printed = Programs.Run(home, "SetCredentials.exe", 60000, out exit, "/afiseaza").Trim().Split('\n').Select(l => l.Trim()).ToArray();
			Assert.Equal(new[] { "scanner@lab.local", "Sc4n#2026" }, printed);
			Directory.Delete(home, true);
		}

		[Fact]
		public void ExportRulesWritesTheReportsInTheEvaluationForm()
		{
			using (InstalledDomain d = new InstalledDomain())
			{
				d.Create<ToolsSettings>().MakeComputersAndRules();
				string target = Path.Combine(d.Home, "reports");
				// The log read at the end goes in DebugLogs, so the folder is made first.
				Directory.CreateDirectory(Path.Combine(d.Home, "DebugLogs"));
				int exit;
				Programs.Run(d.Home, "ExportRules.exe", 120000, out exit, "/target:" + target);
				string reports = Assert.Single(Directory.GetDirectories(target, "Reports *"));
				// The folder name carries the date of the run in yyyy-MM-dd form.
				Assert.Equal("Reports " + DateTime.Now.ToString("yyyy-MM-dd"), Path.GetFileName(reports));

				// No licence key here: the evaluation form, five rows, rows 1 and 3 in full, the banner.
				string computers = Text(reports, "computers.html");
				// Five of the seven computers get a row.
				Assert.Equal(5, Regex.Matches(computers, "<tr><td>").Count);
				// Distinct is used because a computer's name may appear more than once in the
				// page.
				Assert.Equal(new[] { "PC01", "PC03" }, Regex.Matches(computers, "PC0\\d").Cast<Match>().Select(m => m.Value).Distinct().ToArray());
				Assert.Contains("Lab computers", computers);
				Assert.Contains("Limited output", computers);
				Assert.Contains("evaluation mode", computers);

				string ruleSet = Text(reports, "RuleSets", "Windows", "Lab rules", "Logon monitoring.html");
				// Five of the seven rules get a row, as on the computers page.
				Assert.Equal(5, Regex.Matches(ruleSet, "<tr><td class=\"ruleName\">").Count);
				Assert.Equal(new[] { "Rule 1", "Rule 3" }, Regex.Matches(ruleSet, "Rule \\d").Cast<Match>().Select(m => m.Value).Distinct().ToArray());
				Assert.Contains("4621", ruleSet);
				Assert.Contains("evaluation mode", ruleSet);
				Assert.True(File.Exists(Path.Combine(reports, "PC01-Rules.html")));
				Assert.True(File.Exists(Path.Combine(reports, "LANDETRO_EventsManager_logo-70.gif")));
				// The browser it opens at the end is absent here: its own error path, logged.
				Assert.Contains("Unexpected exception", Text(d.Home, "DebugLogs", "logExportRules.csv"));
			}
		}

		[Fact]
		public void ExportRulesGoesOnPastARuleThatMailsADeletedUser()
		{
			using (InstalledDomain d = new InstalledDomain())
			{
				ToolsSettings settings = d.Create<ToolsSettings>();
				settings.MakeComputersAndRules();
				settings.MailRuleOneToADeletedUser();
				string target = Path.Combine(d.Home, "reports");
				// DebugLogs is made first, as in the export test above.
				Directory.CreateDirectory(Path.Combine(d.Home, "DebugLogs"));
				int exit;
				Programs.Run(d.Home, "ExportRules.exe", 120000, out exit, "/target:" + target);
				string reports = Assert.Single(Directory.GetDirectories(target, "Reports *"));
				// The deleted user drops out of the mail list; the rule set page is whole and the export goes on.
				string ruleSet = Text(reports, "RuleSets", "Windows", "Lab rules", "Logon monitoring.html");
				Assert.Contains("Rule 1", ruleSet);
				Assert.Contains("</table>", ruleSet);
				Assert.True(File.Exists(Path.Combine(reports, "computers.html")));
			}
		}

		[Fact]
		public void ImportSettingsImportsAnExportedDataFolderAndAMissingSourceGivesItsExitCode()
		{
			int exit;
			using (InstalledDomain source = new InstalledDomain())
			{
				source.Create<ToolsSettings>().MakeComputersAndRules();
				Programs.Run(source.Home, "SetCredentials.exe", 60000, out exit, "/username:scanner@lab.local", "/password:Sc4n#2026");
				// /id alone sets the instance id.
				Programs.Run(source.Home, "ImportSettings.exe", 60000, out exit, "/id:SOURCE-1");
				Assert.Equal(0, exit);
				Assert.Contains("SOURCE-1", Text(source.Home, "Data", "toolcfg_importexport.xml"));

				string home = Programs.Install();
				// setupDb writes this copy's database settings before any import.
				Programs.Run(home, "ImportSettings.exe", 120000, out exit, "/setupDb:" + sql.Server, "/dbUser:" + SqlStandIn.User, "/dbPass:" + SqlStandIn.Password);
				Assert.Equal(0, exit);
				string sourceData = Path.Combine(source.Home, "Data"), data = Path.Combine(home, "Data");

				// With no source given, the tool prints "Invalid parameters" and exits with 1. A
				// source that does not exist gives 2 below.
				string output = Programs.Run(home, "ImportSettings.exe", 60000, out exit, "/operation:importFolder", "/destination:" + data, "/id:X");
				Assert.Equal(1, exit);
				Assert.Contains("Invalid parameters", output);
				Programs.Run(home, "ImportSettings.exe", 60000, out exit, "/operation:importFolder", "/sourceFolder:" + Path.Combine(home, "nothing"), "/destination:" + data);
				Assert.Equal(2, exit);
				Programs.Run(home, "ImportSettings.exe", 60000, out exit, "/operation:importFile", "/sourceFile:" + Path.Combine(home, "nothing.xml"), "/destination:" + data);
				Assert.Equal(2, exit);
				// Neither failed import brought in the source's computers.
				Assert.DoesNotContain("PC01", Text(home, "Data", "toolcfg_eventsources.xml"));

				Programs.Run(home, "ImportSettings.exe", 120000, out exit, "/operation:importFolder", "/sourceFolder:" + sourceData, "/destination:" + data, "/id:DEST-7");
				Assert.Equal(0, exit);
				string sources = Text(home, "Data", "toolcfg_eventsources.xml");
				Assert.Contains("Lab computers", sources);
				Assert.Contains("PC06", sources);
				// No file is named for the rules, so the one holding "Rule 6" is found by content.
				Assert.Contains("Logon monitoring", File.ReadAllText(Directory.GetFiles(data, "toolcfg_*.xml").First(f => File.ReadAllText(f).Contains("Rule 6"))));
				Assert.Contains("DEST-7", Text(home, "Data", "toolcfg_importexport.xml"));
				// The imported folder brought over the credentials set on the source.
				Assert.Equal("scanner@lab.local", Programs.Run(home, "SetCredentials.exe", 60000, out exit, "/afiseaza").Trim().Split('\n')[0].Trim());
				// The database settings are this copy's own still: UpdateDatabase ran on them (exit 0 above).
				Assert.Contains(sql.Server, Text(home, "Data", "toolcfg_databaseconnections.xml"));
				Directory.Delete(home, true);
			}
		}

		[Fact]
		public void SyncComputersAddsTheSyncFilesComputersToTheGroupAndLogsThem()
		{
			using (InstalledDomain d = new InstalledDomain())
			{
				ToolsSettings settings = d.Create<ToolsSettings>();
				string syncFile = settings.MakeSyncedGroup();
				// WS03 is excluded, so it is kept out of the group even though the sync file lists
				// it.
				settings.Exclude("WS03");
				// As Synchronizer writes it: "name;isServer" lines.
				File.WriteAllText(syncFile, "WS01;0\nSRV01;1\nWS03;0\n");
				int exit;
				Programs.Run(d.Home, "SyncComputers.exe", 60000, out exit);
				Assert.Equal(0, exit);
				// GroupComputers sorts the lines, so the server comes first.
				Assert.Equal(new[] { "SRV01;1", "WS01;0" }, settings.GroupComputers("Lab domain"));
				string log = Text(d.Home, "DebugLogs", "last_synccomputers_log.csv");
				Assert.Contains("WS01;Lab domain", log);
				Assert.Contains("SRV01;Lab domain", log);
				Assert.DoesNotContain("WS03", log);
			}
		}

		[Fact]
		public void SyncFillsAGroupFromTheDomainStandIn()
		{
			string folder = Path.Combine(Path.GetTempPath(), "ldapstandin" + Guid.NewGuid().ToString("N"));
			// ReadToEnd returns only when the script's output streams close, so start.sh has to
			// return once slapd is started. It leaves slapd's pid in the folder.
			ProcessStartInfo psi = new ProcessStartInfo("sh", "\"" + Path.Combine(Programs.Folder, "..", "stubs", "Ldap", "start.sh") + "\" \"" + folder + "\" 389");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			string started;
			using (Process p = Process.Start(psi))
			{
				started = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
				p.WaitForExit();
			}
			try
			{
				Assert.Contains("listening on 127.0.0.1:389", started);
				using (InstalledDomain d = new InstalledDomain())
				{
					ToolsSettings settings = d.Create<ToolsSettings>();
					string syncFile = settings.MakeSyncedGroup();
					Directory.CreateDirectory(Path.Combine(d.Home, "DebugLogs"));
					settings.RunSyncEngine(syncFile, 180);
					// The stand-in's computers; SRV01's operatingSystem names a server.
					Assert.Equal(new[] { "SRV01;1", "WS01;0", "WS02;0" }, File.ReadAllLines(syncFile).Where(l => l.Length > 0).OrderBy(l => l).ToArray());
					int exit;
					Programs.Run(d.Home, "SyncComputers.exe", 60000, out exit);
					Assert.Equal(new[] { "SRV01;1", "WS01;0", "WS02;0" }, settings.GroupComputers("Lab domain"));
					Assert.Contains("WS02;Lab domain", Text(d.Home, "DebugLogs", "last_synccomputers_log.csv"));
				}
			}
			finally
			{
				string pid = Path.Combine(folder, "slapd.pid");
				if (File.Exists(pid))
					using (Process kill = Process.Start("kill", File.ReadAllText(pid).Trim()))
						kill.WaitForExit();
				// A failed delete of the temp folder does not fail the test.
				try { Directory.Delete(folder, true); } catch (IOException) { }
			}
		}

		[Fact]
		public void EsmhelperWithABadArgumentLogsAndExits()
		{
			string home = Programs.Install();
			Directory.CreateDirectory(Path.Combine(home, "DebugLogs"));
			int exit;
			// Both calls, one with an argument not of the accepted form and one with none, must
			// only log.
			Programs.Run(home, "esmhelper.exe", 30000, out exit, "1234");
			Programs.Run(home, "esmhelper.exe", 30000, out exit);
			string log = Text(home, "DebugLogs", "logesmhelper.csv");
			Assert.Contains("Wrong parameters 1234", log);
			Assert.Contains("Wrong parameters no args", log);
			// Neither bad call reaches the service stop.
			Assert.DoesNotContain("Stopping service", log);
			// "00" + pid: the service stop is tried; Mono has no service manager, its error path is logged.
			Programs.Run(home, "esmhelper.exe", 30000, out exit, "00" + int.MaxValue);
			log = Text(home, "DebugLogs", "logesmhelper.csv");
			Assert.Contains("Stopping service with id " + int.MaxValue, log);
			Assert.Contains("EXCEPTION stopping service", log);
			Directory.Delete(home, true);
		}
	}
}
