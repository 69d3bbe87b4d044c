using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using EventBrowserUtils;
using EventBrowserUtils.Formatting;
using EventBrowserUtils.Settings;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// Runs in an installed copy of the program folder: the pages' formatters read the display values
	/// of coded fields from its Data\toolcfg_defaultValues.xml. The pages themselves are WinForms
	/// controls (they need a display), so only their non-visual parts are used here: the page's own
	/// sort string and table, EventBrowserUtils' filter conversion and DataLayer (the page's ISQLProvider is
	/// the object that DataLayer reads CommandText/CountCommand from), and the page's DataFormatter.
	/// </summary>
	public class BrowserRunner : MarshalByRefObject, ISQLProvider
	{
		/// <summary>
		/// Query sets both before it builds its DataLayer, which reads them through the
		/// ISQLProvider interface, so they must hold the current commands before GetCount and
		/// GetData run.
		/// </summary>
		public string CommandText { get; private set; }
		public string CountCommand { get; private set; }

		/// <summary>
		/// Builds the commands as the pages' BuildCommand does (PAGING_CURSOR over the page's table
		/// with the find/query filter, sorted by one column, first page of two rows; COUNT with the
		/// same filter), runs them through DataLayer and returns "count|first column values of the page".
		/// </summary>
		public string Query(string pageType, string table, string sortColumn, string sortOrder, string filterField,
			int filterValue, string readColumn, string connectionString)
		{
			// One numeric equality condition on filterField; in the Windows test this is TYPE =
			// 16, the FailureAudit value of EventLogEntryType, which three of the four inserted
			// rows carry.
			FilterLine line = new FilterLine { SqlFieldName = filterField, FieldType = FieldType.Number, FieldOperator = FieldOperator.Equal, Value = filterValue.ToString() };
			string filter = FiltersUtils.ConvertFilterLinesToSQL(new List<FilterLine> { line });
			// The page's own sort pattern (a private const of the page class).
			string sortPattern = (string)Type.GetType(pageType, true).GetField("sortFieldString", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
			// The pattern's {0} takes the column and {1} the order. Type.GetType throws if the
			// page type does not load, because of its true argument; a page without that field
			// makes GetField return null and the chained call throw NullReferenceException.
			string sort = string.Format(sortPattern, sortColumn, sortOrder);
			// PAGING_CURSOR gets, in order: table, key column ID, sort clause, start 0, page size
			// 2, column list * and the filter. The filter sits inside an N'' literal, so its
			// single quotes are doubled; CountCommand inlines the filter directly and leaves them
			// as they are.
			CommandText = string.Format("EXEC PAGING_CURSOR N'{0}', N'{1}', N'{2}', {3}, {4}, N'{5}', N'{6}'",
				table, "ID", sort, 0, 2, "*", filter.Replace("'", "''"));
			CountCommand = string.Format("SELECT COUNT(0) FROM {0} WHERE {1}", table, filter);

			// This runner is passed in as the ISQLProvider, so DataLayer runs the two commands
			// just built against connectionString.
			DataLayer dataLayer = new DataLayer(this, connectionString);
			int count = dataLayer.GetCount();
			DataTable data = dataLayer.GetData();
			List<string> values = new List<string>();
			foreach (DataRow row in data.Rows)
				values.Add(row[readColumn].ToString());
			// Example from the Windows test: three rows have TYPE 16 (EVENTID 4625, 4634, 4672);
			// sorted by EVENTID DESC the first page holds 4672 and 4634, so the result is
			// "3|4672,4634".
			return count + "|" + string.Join(",", values);
		}

		/// <summary>The page's DataFormatter (with the default values the page gives it) formats one column of a row.</summary>
		public string Format(string formatterType, LogType logType, string[] columns, object[] values, string columnId)
		{
			// Column types come from the runtime types of values, so columns and values must have
			// the same length and no value may be null, since GetType would throw.
			DataTable table = new DataTable();
			for (int i = 0; i < columns.Length; i++)
				table.Columns.Add(columns[i], values[i].GetType());
			DataRow row = table.Rows.Add(values);
			// The formatter is built through its constructor that takes one int; a type without
			// such a constructor makes CreateInstance throw MissingMethodException.
			DefaultDataFormatter formatter = (DefaultDataFormatter)Activator.CreateInstance(Type.GetType(formatterType, true), 100);
			// DefaultValues is looked up on the formatter's runtime type; if that type has no such
			// property, GetProperty returns null and SetValue throws NullReferenceException.
			formatter.GetType().GetProperty("DefaultValues").SetValue(formatter, new FieldDefaultValues(logType));
			// columnId picks the column to format; for example TYPE 16 under LogType.WindowsLogs
			// is expected to give "Audit Failure".
			return formatter.FormatData(row, columnId);
		}

		/// <summary>The icon (Image: 0 error, 2 information) that the page's DataFormatter shows for a row of that TYPE.</summary>
		public int Image(string formatterType, int type)
		{
			// Only a TYPE column is supplied and no DefaultValues are set, unlike Format; the
			// tests expect icon 0 for TYPE 1 (EventLogEntryType.Error) and 2 for TYPE 4
			// (Information).
			DataTable table = new DataTable();
			table.Columns.Add("TYPE", typeof(int));
			DataRow row = table.Rows.Add(type);
			return ((DefaultDataFormatter)Activator.CreateInstance(Type.GetType(formatterType, true), 100)).GetImage(row);
		}

		/// <summary>The event XML that the Windows page rebuilds from an event's SYS_TAGS value.</summary>
		public string EventXml(string sysTags)
		{
			// GetXML is static, so Invoke gets null as its target; the three further arguments are
			// empty strings. The type is resolved by assembly-qualified name, so
			// WindowsEventsBrowser must load from the installed copy's folder, which is the
			// domain's ApplicationBase.
			return (string)Type.GetType("XMLComposer, WindowsEventsBrowser", true).GetMethod("GetXML").Invoke(null, new object[] { sysTags, "", "", "" });
		}

		/// <summary>The page's DataFormatter formats an extended column (one tag of the EXT_TAGS field) of a row.</summary>
		public string FormatTag(string formatterType, object extTags, string tagId)
		{
			// extTags is an object so a test can pass DBNull.Value, for an event without tags, as
			// well as a string.
			DataTable table = new DataTable();
			table.Columns.Add("EXT_TAGS", typeof(string));
			DataRow row = table.Rows.Add(extTags);
			DefaultDataFormatter formatter = (DefaultDataFormatter)Activator.CreateInstance(Type.GetType(formatterType, true), 100);
			// The header marks the column as extended, with tagId as its Id and EXT_TAGS as the
			// field holding the tags.
			return formatter.FormatData(row, new ColumnHeaderItem { Id = tagId, SqlFieldName = "EXT_TAGS", IsExtended = true });
		}

		/// <summary>The stored values that the find bar searches for a display value typed in one column of the page.</summary>
		public string FindValues(LogType logType, string columnId, string displayValue)
		{
			// Find returns null when logType has no column with that Id, and the next line then
			// throws NullReferenceException. The stored values come back joined with commas; TYPE
			// with "Audit Failure" for WindowsEvents is expected to give "16".
			ColumnHeaderItem column = ColumnsConfiguration.LoadColumns(logType).Find(c => c.Id == columnId);
			return string.Join(",", new FieldDefaultValues(logType).GetValues(column.Id, displayValue, column.FieldType, FieldOperator.Equal));
		}
	}

	/// <summary>
	/// xUnit runs the classes of the "database" collection one at a time and hands each of them the
	/// same SqlStandIn through its constructor.
	/// </summary>
	[Collection("database")]
	public class BrowserTests
	{
		private readonly SqlStandIn sql;

		public BrowserTests(SqlStandIn sql)
		{
			this.sql = sql;
		}

		/// <summary>A new event database (schema, view and paging procedures) with the given rows in one table.</summary>
		private string Database(string db, string insert, IEnumerable<object[]> rows)
		{
			sql.CreateDatabase(db);
			using (SqlConnection c = new SqlConnection(sql.ConnectionString(db)))
			{
				c.Open();
				foreach (object[] r in rows)
				{
					// A new command per row; parameters are named @p0, @p1, ... by their position
					// in the row, so the insert text must use those names in the order of the
					// row's values, while values fixed for every row are written into the text as
					// literals.
					SqlCommand cmd = new SqlCommand(insert, c);
					for (int i = 0; i < r.Length; i++)
						cmd.Parameters.AddWithValue("@p" + i, r[i]);
					cmd.ExecuteNonQuery();
				}
			}
			return sql.ConnectionString(db);
		}

		/// <summary>
		/// Lets a test write its rows inline as params arrays; Database enumerates the same array
		/// once.
		/// </summary>
		private static IEnumerable<object[]> Rows(params object[][] rows)
		{
			return rows;
		}

		[Fact]
		public void WindowsPagePagesSortsFiltersAndFormatsEvents()
		{
			// TYPE 8 and 16 are EventLogEntryType.SuccessAudit and FailureAudit; EVENT_TIME
			// carries only a time of day, on the date 1 January 1900, while EVENT_DATE carries the
			// day.
			string conn = Database("BrowserWin",
				"INSERT INTO EVENTS (EVENTID, TYPE, COMPUTER, EVENT_DATE, EVENT_TIME, SOURCE, LOG_NAME, EXT_TAGS, PC_ALERT_LEVEL) VALUES (@p0, @p1, N'WKS1', @p2, @p3, N'Security', N'Security', N'', 4)",
				Rows(new object[] { 4624, 8, DateTime.Today, new DateTime(1900, 1, 1, 9, 0, 0) },
					new object[] { 4625, 16, DateTime.Today, new DateTime(1900, 1, 1, 10, 0, 0) },
					new object[] { 4634, 16, DateTime.Today, new DateTime(1900, 1, 1, 11, 0, 0) },
					new object[] { 4672, 16, DateTime.Today, new DateTime(1900, 1, 1, 12, 0, 0) }));
			using (InstalledDomain installed = new InstalledDomain())
			{
				BrowserRunner runner = installed.Create<BrowserRunner>();
				Assert.Equal("3|4672,4634", runner.Query("WindowsEventsBrowser.WinEventsBrowserView, WindowsEventsBrowser", "EVENTS", "EVENTID", "DESC", "TYPE", 16, "EVENTID", conn));
				Assert.Equal("Audit Failure", runner.Format("WindowsEventsBrowser.DataFormatter, WindowsEventsBrowser", LogType.WindowsLogs,
					new[] { "TYPE", "EVENTID" }, new object[] { 16, 4625 }, "TYPE"));
				// (int)EventLogEntryType.Error is 1, so this checks a second coded TYPE value
				// besides 16.
				Assert.Equal("Error", runner.Format("WindowsEventsBrowser.DataFormatter, WindowsEventsBrowser", LogType.WindowsLogs,
					new[] { "TYPE", "EVENTID" }, new object[] { (int)System.Diagnostics.EventLogEntryType.Error, 1000 }, "TYPE"));
				Assert.Equal(new[] { 0, 2 }, new[] { runner.Image("WindowsEventsBrowser.DataFormatter, WindowsEventsBrowser", 1),
					runner.Image("WindowsEventsBrowser.DataFormatter, WindowsEventsBrowser", 4) });
			}
		}

		[Fact]
		public void WindowsEventXmlPutsActivityInCorrelationAndUserInSecurity()
		{
			// Nineteen positional values: the test expects index 11 ("A1B2") to land in
			// Correlation's ActivityID and index 17 ("S-1-5-18") in Security's UserSID, so the
			// order of this array is part of what is checked.
			string[] values = { "Provider", "5a1b", "", "4624", "", "0", "12544", "0", "0x8020", "2014-03-07T10:11:12Z", "77",
				"A1B2", "", "", "", "Security", "WKS1", "S-1-5-18", "2" };
			string sysTags = "";
			foreach (string value in values)
				sysTags += "%@t@" + value + "~";
			using (InstalledDomain installed = new InstalledDomain())
			{
				string xml = installed.Create<BrowserRunner>().EventXml(sysTags);
				Assert.Contains("<Correlation ActivityID=\"A1B2\"/>", xml);
				Assert.Contains("<Security UserSID=\"S-1-5-18\"/>", xml);
			}
		}

		[Fact]
		public void FindInCodedColumnSearchesTheStoredValueOfTheDisplayedText()
		{
			// No database is needed: the display text "Audit Failure" is expected to map back to
			// the stored TYPE value 16.
			using (InstalledDomain installed = new InstalledDomain())
				Assert.Equal("16", installed.Create<BrowserRunner>().FindValues(LogType.WindowsEvents, "TYPE", "Audit Failure"));
		}

		[Fact]
		public void SqlServerPagePagesSortsFiltersAndFormatsEvents()
		{
			// EVENT_CLASS 14 holds the rows with SPID 51, 53 and 54; sorted by SPID ASC the
			// two-row page is 51, 53.
			string conn = Database("BrowserSql",
				"INSERT INTO SQL_SERVER_AUDIT (DATE, TIME, SERVER, EVENT_CLASS, TEXT_DATA, SPID, PC_ALERT_LEVEL) VALUES (@p0, @p1, N'SQL01', @p2, N'select 1', @p3, 4)",
				Rows(new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 0, 0), 14, 51 },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 5, 0), 15, 52 },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 10, 0), 14, 53 },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 15, 0), 14, 54 }));
			using (InstalledDomain installed = new InstalledDomain())
			{
				BrowserRunner runner = installed.Create<BrowserRunner>();
				Assert.Equal("3|51,53", runner.Query("SQLServerEventsBrowser.SQLSEventsBrowserView, SQLServerEventsBrowser", "SQL_SERVER_AUDIT", "SPID", "ASC", "EVENT_CLASS", 14, "SPID", conn));
				// The expected text shows the CR LF inside TEXT_DATA turned into a single space.
				Assert.Equal("select * from t where a = 1", runner.Format("SQLServerEventsBrowser.Data.DataFormatter, SQLServerEventsBrowser", LogType.SQLServer,
					new[] { "TEXT_DATA" }, new object[] { "select * from t\r\nwhere a = 1" }, "TEXT_DATA"));
				// PC_ALERT_LEVEL 4 is expected to display as "Critical".
				Assert.Equal("Critical", runner.Format("SQLServerEventsBrowser.Data.DataFormatter, SQLServerEventsBrowser", LogType.SQLServer,
					new[] { "PC_ALERT_LEVEL" }, new object[] { 4 }, "PC_ALERT_LEVEL"));
			}
		}

		[Fact]
		public void SqlServerExtendedColumnOfAnEventWithoutTagsIsEmpty()
		{
			using (InstalledDomain installed = new InstalledDomain())
			{
				BrowserRunner runner = installed.Create<BrowserRunner>();
				// A tag is written as @USER@bob~USER~ inside % delimiters; for DBNull.Value, an
				// event with no tags, the formatter is expected to return null rather than an
				// empty string.
				Assert.Equal("bob", runner.FormatTag("SQLServerEventsBrowser.Data.DataFormatter, SQLServerEventsBrowser", "%@USER@bob~USER~%", "USER"));
				Assert.Null(runner.FormatTag("SQLServerEventsBrowser.Data.DataFormatter, SQLServerEventsBrowser", DBNull.Value, "USER"));
			}
		}

		[Fact]
		public void W3CPagePagesSortsFiltersAndFormatsEvents()
		{
			// Hyphenated column names are bracketed in the insert, and every row gets W3CELF_ID 1.
			// SC-STATUS 404 keeps ports 80, 82 and 83, so S-PORT DESC gives the page 83, 82.
			string conn = Database("BrowserW3C",
				"INSERT INTO W3CELF_ENTRIES (W3CELF_ID, DATE, TIME, COMPUTER, [S-PORT], [SC-STATUS], [CS-URI-STEM], PC_ALERT_LEVEL) VALUES (1, @p0, @p1, N'WEB01', @p2, @p3, N'/a', 4)",
				Rows(new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 0, 0), 80, 404 },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 1, 0), 81, 200 },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 2, 0), 82, 404 },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 3, 0), 83, 404 }));
			using (InstalledDomain installed = new InstalledDomain())
			{
				BrowserRunner runner = installed.Create<BrowserRunner>();
				Assert.Equal("3|83,82", runner.Query("W3CEventsBrowser.W3CEventsBrowserView, W3CEventsBrowser", "W3CELF_ENTRIES", "S-PORT", "DESC", "SC-STATUS", 404, "S-PORT", conn));
				// ToShortDateString follows the current culture, so the expectation holds under
				// whatever culture the test runs.
				DateTime day = new DateTime(2026, 12, 13);
				Assert.Equal(day.ToShortDateString(), runner.Format("W3CEventsBrowser.Data.DataFormatter, W3CEventsBrowser", LogType.W3C,
					new[] { "DATE" }, new object[] { day }, "DATE"));
			}
		}

		[Fact]
		public void W3CExtendedFieldsWithARepeatedIdAreAllRead()
		{
			// FormatExtended runs on a pool thread so that, if it never returns, the test fails
			// after ten seconds instead of hanging. Id 7 appears twice and both its values are
			// expected, in input order, around the value of id 8.
			System.Threading.Tasks.Task<string> t = System.Threading.Tasks.Task.Run(() =>
				W3CEventsBrowser.Data.DataFormatter.FormatExtended("@7@abc~7~@8@x~8~@7@def~7~"));
			Assert.True(t.Wait(10000), "FormatExtended did not end");
			Assert.Equal("abc, x, def", t.Result);
		}

		[Fact]
		public void SyslogPagePagesSortsFiltersAndFormatsEvents()
		{
			// SEVERITY 0 matches m2, m3 and m4; MESSAGE ASC gives the page m2, m3.
			string conn = Database("BrowserSyslog",
				"INSERT INTO SYSLOG_MESSAGES (DATE, TIME, SOURCE_COMPUTER, FACILITY, SEVERITY, MESSAGE, PC_ALERT_LEVEL) VALUES (@p0, @p1, N'router', 4, @p2, @p3, 4)",
				Rows(new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 0, 0), 3, "m1" },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 1, 0), 0, "m2" },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 2, 0), 0, "m3" },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 3, 0), 0, "m4" }));
			using (InstalledDomain installed = new InstalledDomain())
			{
				BrowserRunner runner = installed.Create<BrowserRunner>();
				Assert.Equal("3|m2,m3", runner.Query("SyslogEventsBrowser.SyslogEventBrowserView, SyslogEventsBrowser", "SYSLOG_MESSAGES", "MESSAGE", "ASC", "SEVERITY", 0, "MESSAGE", conn));
				// Severity 0 is expected to display as "Emergency".
				Assert.Equal("Emergency", runner.Format("SyslogEventsBrowser.Data.DataFormatter, SyslogEventsBrowser", LogType.SystemSyslog,
					new[] { "SEVERITY" }, new object[] { 0 }, "SEVERITY"));
			}
		}

		[Fact]
		public void SyslogDescriptionShowsARuleNameWithBraces()
		{
			// Runs in the test's own domain with a hand-built row: every column is a string and
			// Rows.Add fills them in the order of the names, so RULE_NAME is "Login {admin}
			// failed" and PC_ALERT_LEVEL is "4"; the braces must come through as typed inside the
			// red-coloured part.
			DataTable table = new DataTable();
			foreach (string c in new[] { "RULE_NAME", "PC_ALERT_LEVEL", "RAW_MESSAGE", "MESSAGE", "DATE", "TIME", "SOURCE_COMPUTER",
				"SOURCE_PID", "SOURCE_PROCESS", "FACILITY", "SEVERITY", "ESM_ID", "IN_WORK_HOURS" })
				table.Columns.Add(c, typeof(string));
			DataRow row = table.Rows.Add("Login {admin} failed", "4", "raw", "m", "", "", "h", "1", "p", "4", "3", "9", "1");
			Assert.Contains("@redcolor@4: Login {admin} failed~redcolor~", new SyslogEventsBrowser.Data.DataFormatter(100).FormatDescription(row));
		}

		[Fact]
		public void SnmpTrapsPagePagesSortsFiltersAndFormatsEvents()
		{
			// TYPE_GENERIC 2 keeps t1, t2 and t4; TEXT_DATA DESC gives the page t4, t2.
			string conn = Database("BrowserSnmp",
				"INSERT INTO SNMP_TRAPS (DATE, TIME, SOURCE_COMPUTER, TRAP_OID, TYPE_GENERIC, TEXT_DATA, PC_ALERT_LEVEL) VALUES (@p0, @p1, N'switch', N'1.3.6.1.6.3.1.1.5.3', @p2, @p3, 4)",
				Rows(new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 0, 0), 2, "t1" },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 1, 0), 2, "t2" },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 2, 0), 3, "t3" },
					new object[] { DateTime.Today, new DateTime(1900, 1, 1, 9, 3, 0), 2, "t4" }));
			using (InstalledDomain installed = new InstalledDomain())
			{
				BrowserRunner runner = installed.Create<BrowserRunner>();
				Assert.Equal("3|t4,t2", runner.Query("SNMPTrapsEventsBrowser.SNMPTrapsEventsBrowserView, SNMPTrapsEventsBrowser", "SNMP_TRAPS", "TEXT_DATA", "DESC", "TYPE_GENERIC", 2, "TEXT_DATA", conn));
				// The stored OID text is expected to come back unchanged.
				Assert.Equal("1.3.6.1.6.3.1.1.5.3", runner.Format("SNMPTrapsEventsBrowser.Data.DataFormatter, SNMPTrapsEventsBrowser", LogType.snmp,
					new[] { "TRAP_OID" }, new object[] { "1.3.6.1.6.3.1.1.5.3" }, "TRAP_OID"));
			}
		}
	}
}
