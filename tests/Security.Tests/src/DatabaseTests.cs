using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using DbMaintenanceDataProtocols;
using selmcrmi.FiltersSettings;
using Xunit;

namespace Security.Tests
{
	[Collection("database")]
	public class DatabaseTests
	{
		private readonly SqlStandIn sql;

		public DatabaseTests(SqlStandIn sql)
		{
			this.sql = sql;
		}

		private List<string> Databases()
		{
			List<string> names = new List<string>();
			// sp_databases lists the server's databases. It runs against master because the tested
			// ones come and go.
			using (SqlConnection c = new SqlConnection(sql.ConnectionString("master")))
			{
				c.Open();
				using (SqlDataReader r = new SqlCommand("sp_databases", c) { CommandType = System.Data.CommandType.StoredProcedure }.ExecuteReader())
					while (r.Read())
						names.Add(r.GetString(0));
			}
			return names;
		}

		/// <summary>
		/// Fills in the connection fields of any request. The password parameter lets a test force
		/// a refusal.
		/// </summary>
		private T Run<T>(MaintenanceDPBase request, string database, string password = SqlStandIn.Password) where T : MaintenanceDPReturnBase
		{
			request.ServerName = sql.Server;
			request.AuthenticationType = AuthenticationType.SqlServerAuthentication;
			request.UserName = SqlStandIn.User;
			request.Password = password;
			request.DatabaseName = database;
			// The protocol is named after the request's type. The test fails if the reply is not
			// of type T.
			object result = new DbMaintenancePlugin.DbMaintenancePlugin().ProcessData(request.GetType().Name, request, true, "test", false);
			return Assert.IsType<T>(result);
		}

		[Fact]
		public void SetupDbCreatesBothDatabasesAndAWrongPasswordResetsTheSettings()
		{
			string home = Programs.Install();
			int exit;
			// Each run gets 120000 ms to finish.
			string output = Programs.Run(home, "ImportSettings.exe", 120000, out exit,
				"/setupDb:" + sql.Server, "/dbUser:" + SqlStandIn.User, "/dbPass:" + SqlStandIn.Password);
			Assert.Equal(0, exit);
			Assert.Contains("Database configuration ok.", output);
			Assert.Contains("EventsManager", Databases());
			Assert.Contains("EventsManagerBkp", Databases());
			Assert.Contains(sql.Server, File.ReadAllText(Path.Combine(home, "Data", "toolcfg_databaseconnections.xml")));

			// The databases exist now: a second run makes a new pair beside them.
			int before = Databases().Count;
			Programs.Run(home, "ImportSettings.exe", 120000, out exit,
				"/setupDb:" + sql.Server, "/dbUser:" + SqlStandIn.User, "/dbPass:" + SqlStandIn.Password);
			Assert.Equal(0, exit);
			Assert.Equal(before + 2, Databases().Count);

			output = Programs.Run(home, "ImportSettings.exe", 120000, out exit,
				"/setupDb:" + sql.Server, "/dbUser:" + SqlStandIn.User, "/dbPass:wrong");
			// With a wrong password, the run exits with 3 and the server is dropped from the
			// connection settings.
			Assert.Equal(3, exit);
			Assert.Contains("reseting db settings", output);
			Assert.DoesNotContain(sql.Server, File.ReadAllText(Path.Combine(home, "Data", "toolcfg_databaseconnections.xml")));
			// Removes the installed copy that Programs.Install created.
			Directory.Delete(home, true);
		}

		[Fact]
		public void MaintenanceProtocolsCreateCheckUpdateCompactAndDelete()
		{
			const string db = "MaintTest";
			// Order matters: the database must be absent before CreateDatabase, and the first
			// check after creation keeps the DatabaseType compared below.
			Assert.True(Run<GetSqlServerVersionReturn>(new GetSQLServerVersion(), db).Supported);
			Assert.False(Run<CheckDatabaseReturn>(new CheckDatabase(), db).DatabaseExists);
			Assert.False(Run<CreateDatabaseReturn>(new CreateDatabase(), db).ErrorEncountered);
			CheckDatabaseReturn check = Run<CheckDatabaseReturn>(new CheckDatabase(), db);
			Assert.True(check.DatabaseExists);
			Assert.True(check.StructureOk);

			using (SqlConnection c = new SqlConnection(sql.ConnectionString(db)))
			{
				c.Open();
				// Rule Evaluation evaluates only when the new database's tags and W3C extra fields are filled.
				foreach (string table in new[] { "tags", "w3celf_extra_fields" })
					Assert.NotEqual(0, Convert.ToInt32(new SqlCommand("SELECT COUNT(0) FROM " + table, c).ExecuteScalar()));
				// A column dropped from a table makes the structure fail the check; the update adds it back.
				new SqlCommand("DROP VIEW ALL_WINDOWS_EVENTS", c).ExecuteNonQuery();
			}
			Assert.False(Run<CheckDatabaseReturn>(new CheckDatabase(), db).StructureOk);
			Assert.False(Run<UpdateDatabaseReturn>(new UpdateDatabase(), db).ErrorEncountered);
			Assert.True(Run<CheckDatabaseReturn>(new CheckDatabase(), db).StructureOk);

			// Both protocols must report the same type.
			Assert.Equal(check.DatabaseType, Run<GetDatabaseTypeReturn>(new GetDatabaseType(), db).Type);
			Assert.False(Run<CompactDatabaseReturn>(new CompactDatabase(), db).ErrorEncountered);
			Assert.False(Run<DeleteDatabaseReturn>(new DeleteDatabase(), db).ErrorEncountered);
			Assert.DoesNotContain(db, Databases());

			// After the delete, a wrong password must fail as a connection error, not as a missing
			// database.
			CheckDatabaseReturn refused = Run<CheckDatabaseReturn>(new CheckDatabase(), db, "wrong");
			Assert.True(refused.ErrorEncountered);
			Assert.Equal(ErrorType.Connection, refused.ErrorType);
		}

		[Fact]
		public void FilterLinesBecomeTheWhereClauseThatSelectsTheirEvents()
		{
			const string db = "FilterTest";
			Run<CreateDatabaseReturn>(new CreateDatabase(), db);
			using (SqlConnection c = new SqlConnection(sql.ConnectionString(db)))
			{
				c.Open();
				SqlCommand ins = new SqlCommand("insert into events (EVENTID, TYPE, COMPUTER, EVENT_DATE, EVENT_TIME, SOURCE, USERNAME, EXT_TAGS) values (@e, 8, @pc, @d, @t, N'Security', @u, @x)", c);
				ins.Parameters.AddWithValue("@e", 0);
				ins.Parameters.AddWithValue("@pc", "");
				// Noon today, so every row falls on today's date. Only the time part of EVENT_TIME
				// is used, hence its fixed 1980 date.
				ins.Parameters.AddWithValue("@d", DateTime.Today.AddHours(12));
				ins.Parameters.AddWithValue("@t", new DateTime(1980, 1, 1, 8, 0, 0));
				ins.Parameters.AddWithValue("@u", "");
				ins.Parameters.AddWithValue("@x", "");
				// Rows: 4624/PC1/alice, 4625/PC2/bob, 4634/SRV1/o'neil. Each EXT_TAGS holds
				// extended field 01.
				foreach (object[] r in new[] { new object[] { 4624, "PC1", "alice", "@01@alice~01~" }, new object[] { 4625, "PC2", "bob", "@01@bob~01~" }, new object[] { 4634, "SRV1", "o'neil", "@01@carol~01~" } })
				{
					ins.Parameters["@e"].Value = r[0];
					ins.Parameters["@pc"].Value = r[1];
					ins.Parameters["@u"].Value = r[2];
					ins.Parameters["@x"].Value = r[3];
					ins.ExecuteNonQuery();
				}
				// Counts the events matching the lines. In the first case, EVENTID > 4624 AND
				// COMPUTER begins with PC leaves only 4625 on PC2.
				Func<FilterLine[], int> rows = lines =>
				{
					FilterLineCollection col = new FilterLineCollection();
					foreach (FilterLine l in lines)
						col.Add(l);
					// '%' is SQL Server's LIKE wildcard.
					string where = DbEngineBase.SqlHelper.ConvertFilterLines(col, '%');
					// The clause is concatenated into the SQL, so the o'neil case checks that the
					// generator quotes apostrophes.
					return Convert.ToInt32(new SqlCommand("SELECT COUNT(0) FROM events WHERE " + where, c).ExecuteScalar());
				};
				// two lines as the query builder adds them (a new line links with AND)
				Assert.Equal(1, rows(new[] {
					new FilterLine { SqlFieldName = "EVENTID", FieldType = FieldType.Number, FieldOperator = FieldOperator.Greater, Value = "4624" },
					new FilterLine { SqlFieldName = "COMPUTER", FieldType = FieldType.String, FieldOperator = FieldOperator.BeginsWith, Value = "PC*" } }));
				// NOT contains "o" leaves only alice, since bob and o'neil both contain "o".
				Assert.Equal(1, rows(new[] { new FilterLine { SqlFieldName = "USERNAME", FieldType = FieldType.String, FieldOperator = FieldOperator.Contains, Value = "o", NotOperator = true } }));
				// (EVENTID in 4624 or 4634) AND NOT COMPUTER = SRV1 drops 4634 on SRV1 and leaves
				// 4624.
				Assert.Equal(1, rows(new[] {
					new FilterLine { SqlFieldName = "EVENTID", FieldType = FieldType.Number, FieldOperator = FieldOperator.Multiple, Value = "4624;4634", OpenBracketsCount = 1, LineLinkOperator = LineLinkOperator.AndNot },
					new FilterLine { SqlFieldName = "COMPUTER", FieldType = FieldType.String, FieldOperator = FieldOperator.Equal, Value = "SRV1", ClosedBracketsCount = 1 } }));
				// Matches extended field 01 equal to bob, which only bob's row has.
				Assert.Equal(1, rows(new[] { new FilterLine { SqlFieldName = "EXT_TAGS", IsExtended = true, ExtendedFieldName = "01", FieldOperator = FieldOperator.Equal, Value = "bob" } }));
				Assert.Equal(1, rows(new[] { new FilterLine { SqlFieldName = "USERNAME", FieldType = FieldType.String, FieldOperator = FieldOperator.Equal, Value = "o'neil" } }));
				// All three rows were inserted with today's date.
				Assert.Equal(3, rows(new[] { new FilterLine { SqlFieldName = "EVENT_DATE", FieldType = FieldType.Date, FieldOperator = FieldOperator.Equal, Value = DateTime.Today.ToString("d") } }));
			}
		}

		[Fact]
		public void LastMonthFilterKeepsTheEventsOfTheMonthsLastDay()
		{
			const string db = "LastMonthTest";
			Run<CreateDatabaseReturn>(new CreateDatabase(), db);
			// The first day of the current month. The day before it is last month's last day.
			DateTime monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			using (SqlConnection c = new SqlConnection(sql.ConnectionString(db)))
			{
				c.Open();
				SqlCommand ins = new SqlCommand("insert into events (EVENTID, TYPE, COMPUTER, EVENT_DATE, EVENT_TIME, SOURCE, USERNAME, EXT_TAGS) values (@e, 8, N'PC1', @d, @t, N'Security', N'alice', N'')", c);
				ins.Parameters.AddWithValue("@e", 4624);
				ins.Parameters.AddWithValue("@d", monthStart.AddDays(-1).AddHours(12));   // noon of last month's last day
				ins.Parameters.AddWithValue("@t", new DateTime(1980, 1, 1, 12, 0, 0));
				ins.ExecuteNonQuery();
				ins.Parameters["@e"].Value = 4625;
				ins.Parameters["@d"].Value = monthStart.AddHours(1);                     // this month
				ins.ExecuteNonQuery();
				FilterLineCollection col = new FilterLineCollection();
				col.Add(new FilterLine { SqlFieldName = "EVENT_DATE", FieldType = FieldType.Date, FieldOperator = FieldOperator.OccuredDuring, Value = "Last month" });
				string where = DbEngineBase.SqlHelper.ConvertFilterLines(col, '%');
				// Only 4624 counts: "Last month" must cover last month's final day through noon,
				// and it excludes 4625 from this month.
				Assert.Equal(1, Convert.ToInt32(new SqlCommand("SELECT COUNT(0) FROM events WHERE " + where, c).ExecuteScalar()));
			}
		}
	}
}
