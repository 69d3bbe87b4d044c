using System;
using System.Collections.Generic;
using FilterModuleWrapper;
using ODBCModuleWrapper;
using ScanningProfiles;
using selmcrmi.FiltersSettings;
using selmcrmi.RulesSettings;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// ScanningProfiles' rule conditions: the Filter lines that WindowsEventsParser and SyslogEventsParser build
	/// from the dialog's texts (what the engine runs), and the condition kept in RuleInfo.Tag.
	/// </summary>
	public class RuleConditionTests
	{
		/// <summary>
		/// Checks one built line; bracket counts default to 0 when no bracket opens or closes
		/// there.
		/// </summary>
		private static void AssertLine(FilterLine line, string sqlField, FieldOperator op, string value,
			LineLinkOperator link, int open = 0, int close = 0)
		{
			Assert.Equal(sqlField, line.SqlFieldName);
			Assert.Equal(op, line.FieldOperator);
			Assert.Equal(value, line.Value);
			Assert.Equal(link, line.LineLinkOperator);
			Assert.Equal(open, line.OpenBracketsCount);
			Assert.Equal(close, line.ClosedBracketsCount);
		}

		[Fact]
		public void WindowsIdsRangesSourcesAndTypes()
		{
			WindowsEventsParser parser = new WindowsEventsParser();
			// A single id becomes one Equal line. A range becomes a bracketed >= / <= pair inside
			// the group's own bracket, so 540 opens one more and 550 closes both.
			parser.AddEvents("528, 540-550");
			parser.AddSources("Security");
			// Empty texts add no lines, so categories and the admin flag are absent below.
			parser.AddCategories("");
			parser.AddUsers("bob, alice");
			parser.AddEventRefersAdmin("");
			parser.AddEventTypes(new EventTypes(false, false, false, false, true));
			parser.AddExtended(new List<WindowsFilterLine>());
			Filter filter = parser.GetFilter(null);

			Assert.True(filter.IsRule);
			List<FilterLine> lines = filter.Lines.Lines;
			// 7 lines: 3 for the ids, 1 for the source, 2 for the users and 1 for the type.
			Assert.Equal(7, lines.Count);
			// (EVENTID = 528 OR (EVENTID >= 540 AND EVENTID <= 550)) AND
			AssertLine(lines[0], "EVENTID", FieldOperator.Equal, "528", LineLinkOperator.Or, open: 1);
			AssertLine(lines[1], "EVENTID", FieldOperator.GreaterThanEqual, "540", LineLinkOperator.And, open: 1);
			AssertLine(lines[2], "EVENTID", FieldOperator.LessThanEqual, "550", LineLinkOperator.And, close: 2);
			Assert.Equal(FieldType.Numeric, lines[0].FieldType);
			// SOURCE LIKE Security AND
			AssertLine(lines[3], "SOURCE", FieldOperator.Like, "Security", LineLinkOperator.And);
			Assert.Equal(FieldType.String, lines[3].FieldType);
			// (USERNAME LIKE bob OR USERNAME LIKE alice) AND
			AssertLine(lines[4], "USERNAME", FieldOperator.Like, "bob", LineLinkOperator.Or, open: 1);
			AssertLine(lines[5], "USERNAME", FieldOperator.Like, "alice", LineLinkOperator.And, close: 1);
			// Failure is the fifth flag: TYPE = 16
			AssertLine(lines[6], "TYPE", FieldOperator.Equal, "16", LineLinkOperator.And);
			foreach (FilterLine l in lines)
			{
				Assert.False(l.NotOperator);
				Assert.False(l.IsExtended);
			}
		}

		[Fact]
		public void WindowsTypesAdminFlagAndReusedFilter()
		{
			Filter existing = new Filter();
			existing.Lines.Add(new FilterLine { SqlFieldName = "OLD", Value = "x" });

			WindowsEventsParser parser = new WindowsEventsParser();
			parser.AddEvents("4625");
			parser.AddSources("");
			parser.AddCategories("Logon");
			parser.AddUsers("");
			parser.AddEventRefersAdmin("1");
			parser.AddEventTypes(new EventTypes(true, true, false, false, false));
			Filter filter = parser.GetFilter(existing);

			// The given filter is filled in place, and its OLD line does not survive: the count
			// below has only the new lines.
			Assert.Same(existing, filter);
			List<FilterLine> lines = filter.Lines.Lines;
			Assert.Equal(5, lines.Count);
			AssertLine(lines[0], "EVENTID", FieldOperator.Equal, "4625", LineLinkOperator.And);
			AssertLine(lines[1], "CATEGORY", FieldOperator.Like, "Logon", LineLinkOperator.And);
			// Error (1) or warning (2)
			AssertLine(lines[2], "TYPE", FieldOperator.Equal, "1", LineLinkOperator.Or, open: 1);
			AssertLine(lines[3], "TYPE", FieldOperator.Equal, "2", LineLinkOperator.And, close: 1);
			// An admin text of "1" adds OPCODE = 1.
			AssertLine(lines[4], "OPCODE", FieldOperator.Equal, "1", LineLinkOperator.And);
		}

		[Fact]
		public void WindowsNoTypeOrAllTypesAddNoTypeLine()
		{
			// Neither no flags nor all flags narrow the events, so neither adds a TYPE line.
			foreach (bool all in new[] { false, true })
			{
				WindowsEventsParser parser = new WindowsEventsParser();
				parser.AddEvents("1");
				parser.AddEventTypes(new EventTypes(all, all, all, all, all));
				List<FilterLine> lines = parser.GetFilter(null).Lines.Lines;
				Assert.Single(lines);
				Assert.Equal("EVENTID", lines[0].SqlFieldName);
			}
		}

		[Fact]
		public void WindowsBadEventIdsThrow()
		{
			// Non-numeric ids and a range with more than one dash are rejected.
			Assert.Throws<FormatException>(() => new WindowsEventsParser().AddEvents("12a"));
			Assert.Throws<FormatException>(() => new WindowsEventsParser().AddEvents("1-2-3"));
		}

		[Fact]
		public void WindowsExtendedLinesKeepTheUsersOperatorsInOneBracket()
		{
			List<WindowsFilterLine> extended = new List<WindowsFilterLine>
			{
				new WindowsFilterLine
				{
					// A field with a HashCode and IsExtended is matched inside EXT_TAGS under that
					// hash; a field with a SqlFieldName uses that column directly.
					Field = new WindowsLogField { HashCode = "00000001", IsExtended = true, Name = "User Name", Type = FieldType.String },
					FieldOperator = FieldOperator.Equal, LineOperator = LineLinkOperator.Or, Value = "admin"
				},
				new WindowsFilterLine
				{
					Field = new WindowsLogField { Position = 3, SqlFieldName = "COMPUTER", Name = "Computer", Type = FieldType.String },
					FieldOperator = FieldOperator.Like, LineOperator = LineLinkOperator.Or, Not = true, Value = "DC*"
				}
			};
			WindowsEventsParser parser = new WindowsEventsParser();
			parser.AddEvents("4624");
			parser.AddExtended(extended);
			List<FilterLine> lines = parser.GetFilter(null).Lines.Lines;

			Assert.Equal(3, lines.Count);
			AssertLine(lines[0], "EVENTID", FieldOperator.Equal, "4624", LineLinkOperator.And);
			// (EXT_TAGS[00000001] = admin OR NOT COMPUTER LIKE DC*) AND
			AssertLine(lines[1], "EXT_TAGS", FieldOperator.Equal, "admin", LineLinkOperator.Or, open: 1);
			Assert.True(lines[1].IsExtended);
			Assert.Equal("00000001", lines[1].ExtendedFieldName);
			Assert.Equal("User Name", lines[1].FieldName);
			// The user's Or on the last extended line becomes And, because it closes the bracket
			// and links to what follows.
			AssertLine(lines[2], "COMPUTER", FieldOperator.Like, "DC*", LineLinkOperator.And, close: 1);
			Assert.True(lines[2].NotOperator);
			Assert.False(lines[2].IsExtended);
		}

		[Fact]
		public void SyslogGroupsAndNumericFields()
		{
			SyslogEventsParser parser = new SyslogEventsParser();
			parser.AddMessages("failed, denied");
			parser.AddProcesses("sshd");
			// Blank items are skipped, so this adds no computer line.
			parser.AddComputers(" , ");
			parser.AddFacility(4);
			// Severity -1 adds no line; facility 4 becomes a numeric Equal line.
			parser.AddSeverity(-1);
			Filter filter = parser.GetFilter(null);

			Assert.True(filter.IsRule);
			List<FilterLine> lines = filter.Lines.Lines;
			Assert.Equal(4, lines.Count);
			AssertLine(lines[0], "RAW_MESSAGE", FieldOperator.Like, "failed", LineLinkOperator.Or, open: 1);
			AssertLine(lines[1], "RAW_MESSAGE", FieldOperator.Like, "denied", LineLinkOperator.And, close: 1);
			AssertLine(lines[2], "SOURCE_PROCESS", FieldOperator.Like, "sshd", LineLinkOperator.And);
			AssertLine(lines[3], "FACILITY", FieldOperator.Equal, "4", LineLinkOperator.And);
			Assert.Equal(FieldType.Numeric, lines[3].FieldType);
		}

		[Fact]
		public void SyslogDefaultsFilterOnFacilityAndSeverityZeroAndExtendedLast()
		{
			// Facility and severity are never set here, so both filter on their default of 0.
			// Extended lines come after them.
			SyslogEventsParser parser = new SyslogEventsParser();
			parser.AddExtended(new List<WindowsFilterLine>
			{
				new WindowsFilterLine
				{
					Field = new WindowsLogField { SqlFieldName = "SOURCE_COMPUTER", Name = "Computer", Type = FieldType.String },
					FieldOperator = FieldOperator.Like, LineOperator = LineLinkOperator.Or, Value = "fw1"
				}
			});
			List<FilterLine> lines = parser.GetFilter(null).Lines.Lines;

			Assert.Equal(3, lines.Count);
			AssertLine(lines[0], "FACILITY", FieldOperator.Equal, "0", LineLinkOperator.And);
			AssertLine(lines[1], "SEVERITY", FieldOperator.Equal, "0", LineLinkOperator.And);
			AssertLine(lines[2], "SOURCE_COMPUTER", FieldOperator.Like, "fw1", LineLinkOperator.And);
		}

		[Fact]
		public void WindowsConditionRoundTripsThroughRuleTag()
		{
			WindowsRuleCondition condition = new WindowsRuleCondition();
			condition.EventIds = "528, 540-550";
			condition.Source = "Security";
			condition.Category = "Logon";
			condition.Users = "bob";
			condition.EventRefersAdmin = "1";
			condition.Type = new EventTypes(false, false, false, true, true);
			condition.ExtendedFilters = new List<WindowsFilterLine>
			{
				new WindowsFilterLine
				{
					Field = new WindowsLogField { HashCode = "00000002", Position = 8, IsExtended = true, SqlFieldName = "EXT_TAGS", Name = "Account Name", Type = FieldType.String },
					FieldOperator = FieldOperator.Like, LineOperator = LineLinkOperator.Or, Not = true, OpenBrackets = 1, CloseBrackets = 1, Value = "svc_*"
				}
			};

			RuleInfo rule = new RuleInfo();
			// The condition is kept as UTF-16 XML in the rule's Tag.
			rule.Tag = RuleCondition.Serialize(condition, typeof(WindowsRuleCondition));
			Assert.Contains("<WindowsRuleCondition", rule.Tag);
			Assert.Contains("utf-16", rule.Tag);

			WindowsRuleCondition back = RuleCondition.Deserialize(rule.Tag, typeof(WindowsRuleCondition)) as WindowsRuleCondition;
			Assert.NotNull(back);
			Assert.Equal("528, 540-550", back.EventIds);
			Assert.Equal("Security", back.Source);
			Assert.Equal("Logon", back.Category);
			Assert.Equal("bob", back.Users);
			Assert.Equal("1", back.EventRefersAdmin);
			Assert.False(back.Type.IsError);
			Assert.False(back.Type.IsWarning);
			Assert.False(back.Type.IsInformation);
			Assert.True(back.Type.IsSuccess);
			Assert.True(back.Type.IsFailure);
			WindowsFilterLine line = Assert.Single(back.ExtendedFilters);
			Assert.Equal("00000002", line.Field.HashCode);
			Assert.Equal(8, line.Field.Position);
			Assert.True(line.Field.IsExtended);
			Assert.Equal("EXT_TAGS", line.Field.SqlFieldName);
			Assert.Equal("Account Name", line.Field.Name);
			Assert.Equal(FieldType.String, line.Field.Type);
			Assert.Equal(FieldOperator.Like, line.FieldOperator);
			Assert.Equal(LineLinkOperator.Or, line.LineOperator);
			Assert.True(line.Not);
			Assert.Equal(1, line.OpenBrackets);
			Assert.Equal(1, line.CloseBrackets);
			Assert.Equal("svc_*", line.Value);

			// The form state read back builds the same filter as the original.
			Filter a = Parse(condition), b = Parse(back);
			Assert.Equal(a.Lines.Count, b.Lines.Count);
			for (int i = 0; i < a.Lines.Count; i++)
				AssertLine(b.Lines.GetAt(i), a.Lines.GetAt(i).SqlFieldName, a.Lines.GetAt(i).FieldOperator, a.Lines.GetAt(i).Value,
					a.Lines.GetAt(i).LineLinkOperator, a.Lines.GetAt(i).OpenBracketsCount, a.Lines.GetAt(i).ClosedBracketsCount);
		}

		private static Filter Parse(WindowsRuleCondition c)
		{
			WindowsEventsParser parser = new WindowsEventsParser();
			parser.AddEvents(c.EventIds);
			parser.AddSources(c.Source);
			parser.AddCategories(c.Category);
			parser.AddUsers(c.Users);
			parser.AddEventRefersAdmin(c.EventRefersAdmin);
			parser.AddEventTypes(c.Type);
			parser.AddExtended(c.ExtendedFilters);
			return parser.GetFilter(null);
		}

		[Fact]
		public void ConditionListsShowTheOperatorTheConditionDialogStores()
		{
			// DFilterCondition stores GreaterThan, Contains and Like; the W3C, SQL Server, Oracle and
			// Windows condition lists show each through this function.
			Assert.Equal(">", DW3CRuleProperties.FieldOperatorToString(FieldOperator.GreaterThan, false));
			Assert.Equal("CONTAINS", DW3CRuleProperties.FieldOperatorToString(FieldOperator.Contains, false));
			Assert.Equal("IS LIKE", DW3CRuleProperties.FieldOperatorToString(FieldOperator.Like, false));
		}

		[Fact]
		public void SyslogConditionRoundTripsAndEmptyTagIsNull()
		{
			SyslogCondition condition = new SyslogCondition();
			condition.Message = "failed";
			condition.Process = "sshd";
			condition.Computer = "fw1";
			condition.Severity = 3;
			condition.Facility = 4;
			condition.ExtendedFilters = new List<WindowsFilterLine>();

			string tag = RuleCondition.Serialize(condition, typeof(SyslogCondition));
			SyslogCondition back = RuleCondition.Deserialize(tag, typeof(SyslogCondition)) as SyslogCondition;
			Assert.NotNull(back);
			Assert.Equal("failed", back.Message);
			Assert.Equal("sshd", back.Process);
			Assert.Equal("fw1", back.Computer);
			Assert.Equal(3, back.Severity);
			Assert.Equal(4, back.Facility);

			// An empty or null tag yields null rather than a default condition.
			Assert.Null(RuleCondition.Deserialize("", typeof(WindowsRuleCondition)));
			Assert.Null(RuleCondition.Deserialize(null, typeof(SyslogCondition)));
		}
	}

	/// <summary>A condition on the SNMP fields of the shipped rule columns, as the SNMP dialog makes it, against a trap row.</summary>
	[Collection("database")]
	public class SnmpRuleConditionTests
	{
		public SnmpRuleConditionTests(SqlStandIn sql)
		{
			// xUnit builds a new instance for each test, so the database is created and selected
			// before every test.
			sql.CreateDatabase("SnmpRuleTest");
			SqlStandIn.UseDatabase(sql.Server, "SnmpRuleTest");
		}

		[Fact]
		public void DateAndTimeFieldsMatchTheTrap()
		{
			DBAccessWr db = new DBAccessWr();
			Assert.True(db.Connect());
			ODBCRowWr row = db.CreateRecordSet("SELECT * FROM snmp_traps").CreateRowSet().AddRow();
			DateTime at = new DateTime(2024, 3, 5, 14, 30, 0);
			row.SetDateField(at, "DATE");
			row.SetTimeField(at, "TIME");
			// The dialog's date and time pickers give ToShortDateString and ToLongTimeString.
			Filter filter = new Filter { IsRule = true };
			// Field types come from the shipped rule columns for SNMP traps, not from this test.
			foreach (RuleColumnInfo c in RulesConfigMgr.GetColumnsInfo(RuleType.snmpTraps))
			{
				if (c.SqlFieldName == "DATE" || c.SqlFieldName == "TIME")
					filter.Lines.Add(new FilterLine { SqlFieldName = c.SqlFieldName, FieldType = c.FieldType, FieldOperator = FieldOperator.Equal,
						Value = c.SqlFieldName == "DATE" ? at.ToShortDateString() : at.ToLongTimeString() });
			}
			Assert.Equal(2, filter.Lines.Count);
			FilterWr f = new FilterWr();
			f.CreateNewFilter();
			f.InitFilter(filter);
			Assert.True(f.IsMatch(row));
		}
	}
}
