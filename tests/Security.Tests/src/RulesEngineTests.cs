using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using FilterModuleWrapper;
using LogicProcessorWrapper;
using ODBCModuleWrapper;
using selmcrmi.DbConnections;
using selmcrmi.FiltersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using Xunit;

namespace Security.Tests
{
	/// <summary>The rules as the console stores them, the filter module and the logic processor as the service runs them.</summary>
	[Collection("database")]
	public class RulesEngineTests
	{
		/// <summary>
		/// One random user for the whole run; the alert tests look for this id among the alert's
		/// users.
		/// </summary>
		private static readonly Guid adminUser = Guid.NewGuid();

		/// <summary>
		/// xUnit builds a new instance for every test, so this runs before each one. CreateDatabase
		/// only creates the database when it is missing.
		/// </summary>
		public RulesEngineTests(SqlStandIn sql)
		{
			sql.CreateDatabase("RulesTest");
			SqlStandIn.UseDatabase(sql.Server, "RulesTest");
		}

		private static FilterLine Line(string field, FieldType type, FieldOperator op, string value, bool not = false,
			LineLinkOperator link = LineLinkOperator.And, int open = 0, int close = 0)
		{
			// SqlFieldName repeats FieldName so the filter reads the row's column of that name.
			return new FilterLine { FieldName = field, SqlFieldName = field, FieldType = type, FieldOperator = op, Value = value,
				NotOperator = not, LineLinkOperator = link, OpenBracketsCount = open, ClosedBracketsCount = close };
		}

		private static Filter MakeFilter(params FilterLine[] lines)
		{
			Filter f = new Filter { IsRule = true };
			foreach (FilterLine l in lines)
				f.Lines.Add(l);
			return f;
		}

		/// <summary>A row shaped by the events table, as RuleEvaluation builds it through the ODBC module.</summary>
		private static ODBCRowWr EventRow(out ODBCRowSetWr rowSet)
		{
			DBAccessWr db = new DBAccessWr();
			Assert.True(db.Connect());
			// The row set takes its columns from the events table, so the database must already
			// exist.
			rowSet = db.CreateRecordSet("SELECT * FROM events").CreateRowSet();
			ODBCRowWr row = rowSet.AddRow();
			row.SetIntField(1000, "EVENTID");
			row.SetStringField("MyApp Service", "SOURCE");
			row.SetStringField("CORP\\alice", "USERNAME");
			row.SetDateField(DateTime.Now, "EVENT_DATE");
			// Only the time of day counts here: 14:30 is compared with 12:00:00.
			row.SetTimeField(new DateTime(2000, 1, 1, 14, 30, 0), "EVENT_TIME");
			// Each extended field sits between @NN@ and ~NN~; the last operator case reads field
			// 09 as 10.0.0.5.
			row.SetStringField("@07@logon~07~@09@10.0.0.5~09~", "EXT_TAGS");
			return row;
		}

		private static bool Matches(ODBCRowWr row, params FilterLine[] lines)
		{
			// A new filter per call, so one case's lines never carry into the next.
			FilterWr f = new FilterWr();
			f.CreateNewFilter();
			f.InitFilter(MakeFilter(lines));
			return f.IsMatch(row);
		}

		[Fact]
		public void FilterOperatorsCompareTheRowsFields()
		{
			ODBCRowSetWr rs;
			ODBCRowWr row = EventRow(out rs);
			FieldType N = FieldType.Numeric, S = FieldType.String;
			Assert.True(Matches(row, Line("EVENTID", N, FieldOperator.Equal, "1000")));
			Assert.False(Matches(row, Line("EVENTID", N, FieldOperator.Equal, "999")));
			// String equality ignores case: "myapp service" matches "MyApp Service".
			Assert.True(Matches(row, Line("SOURCE", S, FieldOperator.Equal, "myapp service")));
			Assert.True(Matches(row, Line("EVENTID", N, FieldOperator.GreaterThan, "999")));
			// Greater is strict: 1000 is not greater than 1000.
			Assert.False(Matches(row, Line("EVENTID", N, FieldOperator.Greater, "1000")));
			Assert.True(Matches(row, Line("EVENTID", N, FieldOperator.LessThan, "1001")));
			Assert.True(Matches(row, Line("SOURCE", S, FieldOperator.Contains, "app")));
			// Like matches the pattern inside the value, with * spanning "MyApp Ser".
			Assert.True(Matches(row, Line("SOURCE", S, FieldOperator.Like, "App*vice")));
			// StrictLike needs the whole value: "alice" does not match "CORP\alice".
			Assert.False(Matches(row, Line("USERNAME", S, FieldOperator.StrictLike, "alice")));
			Assert.True(Matches(row, Line("SOURCE", S, FieldOperator.BeginsWith, "MyApp")));
			// InSet takes a semicolon-separated list.
			Assert.True(Matches(row, Line("EVENTID", N, FieldOperator.InSet, "5;1000;7")));
			// EVENT_DATE was set to DateTime.Now when the row was built.
			Assert.True(Matches(row, Line("EVENT_DATE", FieldType.Date, FieldOperator.Occured, "Today")));
			Assert.True(Matches(row, Line("EVENT_TIME", FieldType.Time, FieldOperator.GreaterThan, "12:00:00")));
			// An extended line reads field 09 out of the EXT_TAGS column, not a column of its own.
			Assert.True(Matches(row, new FilterLine { SqlFieldName = "EXT_TAGS", ExtendedFieldName = "09", IsExtended = true, FieldType = S, FieldOperator = FieldOperator.Equal, Value = "10.0.0.5" }));
		}

		[Fact]
		public void NotLinksAndBracketsCombineTheLines()
		{
			ODBCRowSetWr rs;
			ODBCRowWr row = EventRow(out rs);
			FieldType N = FieldType.Numeric, S = FieldType.String;
			Assert.False(Matches(row, Line("EVENTID", N, FieldOperator.Equal, "1000", not: true)));
			// With the default And link, one false line fails the filter.
			Assert.False(Matches(row, Line("EVENTID", N, FieldOperator.Equal, "1000"), Line("SOURCE", S, FieldOperator.Contains, "xyz")));
			Assert.True(Matches(row, Line("EVENTID", N, FieldOperator.Equal, "1", link: LineLinkOperator.Or), Line("SOURCE", S, FieldOperator.Contains, "App")));
			// AndNot negates the next line: true AND NOT false.
			Assert.True(Matches(row, Line("EVENTID", N, FieldOperator.Equal, "1000", link: LineLinkOperator.AndNot), Line("SOURCE", S, FieldOperator.Contains, "xyz")));
			// A OR B AND C: AND binds first; (A OR B) AND C: the brackets decide.
			Assert.True(Matches(row, Line("EVENTID", N, FieldOperator.Equal, "1000", link: LineLinkOperator.Or),
				Line("EVENTID", N, FieldOperator.Equal, "5"), Line("SOURCE", S, FieldOperator.Contains, "xyz")));
			// Brackets open on the first line and close on the second: (true OR false) AND false.
			Assert.False(Matches(row, Line("EVENTID", N, FieldOperator.Equal, "1000", link: LineLinkOperator.Or, open: 1),
				Line("EVENTID", N, FieldOperator.Equal, "5", close: 1), Line("SOURCE", S, FieldOperator.Contains, "xyz")));
			// A column the row lacks fails the line without throwing.
			Assert.False(Matches(row, Line("NO_SUCH", S, FieldOperator.Equal, "x")));
		}

		private static RuleInfo AddRule(RulesManager rm, Guid ruleSet, string name, ActionProfile profile, params FilterLine[] lines)
		{
			RuleInfo rule = new RuleInfo { Name = name, ProfileId = ruleSet, Type = RuleType.Windows, Importance = 3,
				ActionType = (int)RuleInfo.ActionTypes.UseProfileAction, ActionProfileId = profile.Id, Filter = MakeFilter(lines) };
			// Max + 1 puts each new rule last; the read-back order relies on it.
			rule.Priority = rm.GetMaxPriorityForProfile(ruleSet) + 1;
			rm.AddRule(rule);
			return rule;
		}

		private static Profile AddRuleSet(ProfilesManager pm, Guid folder, string name)
		{
			Profile set = new Profile { Name = name, Type = ProfileType.Windows };
			// Max + 1 puts each new rule set last in its folder.
			set.Priority = pm.GetMaxPriorityForFolder(folder) + 1;
			pm.AddProfile(set, folder);
			// Read back by name to get the stored set with its Id.
			return pm.GetProfileByName(name, ProfileType.Windows);
		}

		[Fact]
		public void RuleSetsAndRulesAreStoredInPriorityOrderCopiedMovedAndImported()
		{
			// The database outlives a single test, so names carry a unique tag.
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			ProfilesManager pm = new ProfilesManager();
			RulesManager rm = new RulesManager();
			ActionProfile mail = new ActionProfile { Name = "Mail " + tag, Archive = true, SendEmailNotification = true };
			mail.EmailNotificationUsers.Add(adminUser);
			pm.AddActionProfile(mail);
			// Read back to get the Id the store gave the action profile.
			mail = pm.GetActionProfileByName("Mail " + tag);
			pm.AddProfileFolder(new ProfileFolder { Name = "Folder " + tag, Type = ProfileType.Windows, Priority = pm.GetMaxPriorityForFolders(ProfileType.Windows) + 1 });
			ProfileFolder folder = pm.GetFolderByName("Folder " + tag, ProfileType.Windows);
			Profile set = AddRuleSet(pm, folder.Id, "Set " + tag);
			AddRule(rm, set.Id, "First " + tag, mail, Line("EVENTID", FieldType.Numeric, FieldOperator.Equal, "1000"));
			AddRule(rm, set.Id, "Second " + tag, mail, Line("SOURCE", FieldType.String, FieldOperator.Contains, "x"));

			// Read back through new managers, from the stored settings.
			List<RuleInfo> rules = new RulesManager().GetRulesForProfile(set.Id);
			Assert.Equal(new[] { "First " + tag, "Second " + tag }, rules.ConvertAll(r => r.Name).ToArray());
			Assert.Equal("1000", rules[0].Filter.Lines.GetAt(0).Value);
			Assert.Equal(mail.Id, rules[0].ActionProfile.Id);
			// The lookup ignores case: the upper-cased name still finds the rule.
			Assert.True(rm.CheckIfRuleExists(RuleType.WindowsRule, ("first " + tag).ToUpper()));

			Profile other = AddRuleSet(pm, folder.Id, "Other " + tag);
			rm.DuplicateRule(other.Id, rules[0], "Copy " + tag);
			RuleInfo copy = rm.GetRulesForProfile(other.Id)[0];
			Assert.NotEqual(rules[0].Id, copy.Id);
			rm.MoveRule(copy.Id, set.Id);
			Assert.Empty(rm.GetRulesForProfile(other.Id));
			// The two originals plus the moved copy.
			Assert.Equal(3, rm.GetRulesForProfile(set.Id).Count);

			// Exported while Other still exists, so the import brings it back.
			string export = pm.ExportEveryting();
			pm.DeleteProfile(other);
			List<ConfirmType> asked = new List<ConfirmType>();
			// Only the folder conflict is answered Yes. Set already exists and is asked about, and
			// Other returns: two sets in the folder.
			pm.ImportEverything(export, delegate(ConfirmType t, string n) { asked.Add(t); return t == ConfirmType.eConfirmFolderExists ? ActionType.Yes : ActionType.No; });
			Assert.Contains(ConfirmType.eConfirmRuleSetExists, asked);
			Assert.Equal(2, pm.GetProfiles(folder.Id).Count);
		}

		[Fact]
		public void LogicProcessorClassifiesMatchingEventsAndBuildsTheAlertTheAlerterReads()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			ProfilesManager pm = new ProfilesManager();
			RulesManager rm = new RulesManager();
			ActionProfile mail = new ActionProfile { Name = "Alert " + tag, Archive = true, SendEmailNotification = true };
			mail.EmailNotificationUsers.Add(adminUser);
			pm.AddActionProfile(mail);
			mail = pm.GetActionProfileByName("Alert " + tag);
			pm.AddProfileFolder(new ProfileFolder { Name = "Engine " + tag, Type = ProfileType.Windows, Priority = pm.GetMaxPriorityForFolders(ProfileType.Windows) + 1 });
			Profile set = AddRuleSet(pm, pm.GetFolderByName("Engine " + tag, ProfileType.Windows).Id, "Engine set " + tag);
			AddRule(rm, set.Id, "Rule " + tag, mail, Line("EVENTID", FieldType.Numeric, FieldOperator.Equal, "4242"),
				Line("SOURCE", FieldType.String, FieldOperator.Contains, tag));

			ODBCRowSetWr rs;
			ODBCRowWr e1 = EventRow(out rs);
			e1.SetIntField(int.Parse("4242"), "EVENTID");
			e1.SetStringField("Src " + tag, "SOURCE");
			// Both rows carry the computer name the processor is created for.
			e1.SetStringField("HOST1", "COMPUTER");
			ODBCRowWr e2 = rs.AddRow();
			e2.SetIntField(7036, "EVENTID");
			e2.SetStringField("Service Control Manager", "SOURCE");
			e2.SetStringField("HOST1", "COMPUTER");

			LogicProcessorWr lp = new LogicProcessorWr();
			// 0 means the processor started.
			Assert.Equal(0, lp.InitLogicProcessor());
			int id = lp.CreateProcessor((int)LogicProcessorDP.ProcessorType.Windows, "HOST1");
			lp.InitAlerts(id, (int)LogicProcessorDP.ProcessorType.Windows);
			// The native side gets the managed row set through a handle. The handle is freed once
			// ProcessEvents returns, and the rows are classified by then.
			GCHandle h = GCHandle.Alloc(rs);
			lp.ProcessEvents(id, GCHandle.ToIntPtr(h));
			h.Free();
			// 3 is the Importance AddRule gives every rule.
			Assert.Equal(3, e1.GetIntField("PC_ALERT_LEVEL"));
			Assert.Equal("Rule " + tag, e1.GetStringField("RULE_NAME"));
			Assert.Equal("", e2.GetStringField("RULE_NAME"));

			string alerts = lp.GetAlerts(id);
			XmlDocument doc = new XmlDocument();
			// GetAlerts returns <alert> elements back to back, not one document, so only the first
			// is parsed. Its first attribute is the type.
			doc.LoadXml(alerts.Split(new[] { "</alert>" }, StringSplitOptions.RemoveEmptyEntries)[0] + "</alert>");
			Assert.Equal("email", doc.DocumentElement.Attributes.Item(0).Value);
			Assert.Contains(adminUser.ToString(), doc.DocumentElement["users"].InnerText, StringComparison.OrdinalIgnoreCase);
			// A second call is empty: reading the alerts takes them.
			Assert.Equal("", lp.GetAlerts(id));
			lp.ReleaseProcessor(id);
			lp.ShutDownLogicProcessor();
		}

		private static ODBCRowWr AddEvent(ODBCRowSetWr rs, int id, string source)
		{
			ODBCRowWr row = rs.AddRow();
			row.SetIntField(id, "EVENTID");
			row.SetStringField(source, "SOURCE");
			row.SetStringField("HOST1", "COMPUTER");
			return row;
		}

		/// <summary>A row set of the events table with no event in it yet.</summary>
		private static ODBCRowSetWr EmptyEvents()
		{
			ODBCRowSetWr rs;
			// The row EventRow adds stays in the set. An EVENTID of 0 and an empty SOURCE keep
			// every rule of these tests from matching it.
			ODBCRowWr unused = EventRow(out rs);
			unused.SetIntField(0, "EVENTID");
			unused.SetStringField("", "SOURCE");
			return rs;
		}

		private static string Process(ODBCRowSetWr rs)
		{
			LogicProcessorWr lp = new LogicProcessorWr();
			lp.InitLogicProcessor();
			int id = lp.CreateProcessor((int)LogicProcessorDP.ProcessorType.Windows, "HOST1");
			lp.InitAlerts(id, (int)LogicProcessorDP.ProcessorType.Windows);
			GCHandle h = GCHandle.Alloc(rs);
			lp.ProcessEvents(id, GCHandle.ToIntPtr(h));
			h.Free();
			string alerts = lp.GetAlerts(id);
			lp.ReleaseProcessor(id);
			lp.ShutDownLogicProcessor();
			return alerts;
		}

		[Fact]
		public void TheFirstMatchingRuleByPriorityWinsAndAThresholdAlertsOnItsNthOccurrence()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			ProfilesManager pm = new ProfilesManager();
			RulesManager rm = new RulesManager();
			ActionProfile mail = new ActionProfile { Name = "Prio " + tag, Archive = true, SendEmailNotification = true };
			mail.EmailNotificationUsers.Add(adminUser);
			pm.AddActionProfile(mail);
			mail = pm.GetActionProfileByName("Prio " + tag);
			pm.AddProfileFolder(new ProfileFolder { Name = "Prio " + tag, Type = ProfileType.Windows, Priority = pm.GetMaxPriorityForFolders(ProfileType.Windows) + 1 });
			Profile set = AddRuleSet(pm, pm.GetFolderByName("Prio " + tag, ProfileType.Windows).Id, "Prio set " + tag);
			RuleInfo first = AddRule(rm, set.Id, "High " + tag, mail, Line("SOURCE", FieldType.String, FieldOperator.Equal, tag));
			RuleInfo second = AddRule(rm, set.Id, "Any " + tag, mail, Line("SOURCE", FieldType.String, FieldOperator.Equal, tag));

			ODBCRowSetWr rs = EmptyEvents();
			ODBCRowWr e = AddEvent(rs, 5555, tag);
			// The classification is written onto the row, so the returned alerts are not needed
			// here.
			Process(rs);
			Assert.Equal("High " + tag, e.GetStringField("RULE_NAME"));

			// Swapped priorities: the other rule classifies the event now.
			first.Priority = second.Priority + 1;
			rm.UpdateRule(first);
			rs = EmptyEvents();
			e = AddEvent(rs, 5555, tag);
			Process(rs);
			Assert.Equal("Any " + tag, e.GetStringField("RULE_NAME"));

			// Three occurrences within a minute: one alert, on the third; a different event counts apart.
			second.EnableThreshold = true;
			second.ThresholdOccurrences = 3;
			second.ThresholdInterval = 60;
			second.ThresholdMode = 0;
			rm.UpdateRule(second);
			rs = EmptyEvents();
			AddEvent(rs, 5555, tag);
			AddEvent(rs, 5555, tag);
			// Two 5555 events and one 6666: below three of the same event, so no alert.
			AddEvent(rs, 6666, tag);
			Assert.DoesNotContain("<alert", Process(rs));
			rs = EmptyEvents();
			AddEvent(rs, 5555, tag);
			AddEvent(rs, 5555, tag);
			AddEvent(rs, 5555, tag);
			string alerts = Process(rs);
			// A split into two pieces means exactly one email alert.
			Assert.Equal(2, alerts.Split(new[] { "<alert type=\"email\">" }, StringSplitOptions.None).Length);
		}
	}
}
