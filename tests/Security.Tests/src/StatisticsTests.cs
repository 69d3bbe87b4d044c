using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// In an installed copy's AppDomain: the "Windows Events Count By Event Log" panel's own RefreshData (with its
	/// GetLogNames over the shipped log tables) on an object made without its constructor, which needs a display.
	/// </summary>
	public class WinLogChartRunner : MarshalByRefObject
	{
		public double[] Bars(string[] logs, int[] counts)
		{
			Type panel = typeof(EventsManagerStatus.MonitorPanels.WinEvtCountByEvtLog);
			object chart = FormatterServices.GetUninitializedObject(panel);
			FieldInfo yval = panel.GetField("yval", BindingFlags.NonPublic | BindingFlags.Instance);
			yval.SetValue(chart, new double[7]);
			List<monitorop.MonitorData.MachineStats> stats = new List<monitorop.MonitorData.MachineStats>();
			for (int i = 0; i < logs.Length; i++)
				stats.Add(new monitorop.MonitorData.MachineStats { Machine = "WS01", LogName = logs[i], ScannedMessages = counts[i] });
			panel.GetMethod("RefreshData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chart, new object[] { stats });
			return (double[])yval.GetValue(chart);
		}
	}

	/// <summary>In an installed copy's AppDomain: the service monitor's database writer (monitorop DbWriter, internal) on a stand-in database.</summary>
	public class DbWriterRunner : MarshalByRefObject
	{
		/// <summary>SCANNED_MESSAGES of WS01's LOG_STATS rows after: stats written, the machine reset, new stats written.</summary>
		public string TotalsAfterResetAndNewStats(string server, string database, string connection)
		{
			SqlStandIn.UseDatabase(server, database);
			using (SqlConnection c = new SqlConnection(connection))
			{
				c.Open();
				new SqlCommand("DELETE FROM LOG_STATS", c).ExecuteNonQuery();
			}
			Type type = typeof(monitorop.MonitorDataManager).Assembly.GetType("monitorop.DbWriter");
			object writer = Activator.CreateInstance(type);
			MethodInfo write = type.GetMethod("WriteMachineStats", BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				write.Invoke(writer, new object[] { new monitorop.MonitorData.MachineStats { Machine = "WS01", LogName = "Security", ScannedMessages = 5, TimeStamp = DateTime.Now, LastScanDate = DateTime.Now } });
				type.GetMethod("ResetMachineStats").Invoke(writer, new object[] { "WS01" });
				write.Invoke(writer, new object[] { new monitorop.MonitorData.MachineStats { Machine = "WS01", LogName = "Security", ScannedMessages = 7, TimeStamp = DateTime.Now, LastScanDate = DateTime.Now } });
			}
			finally
			{
				type.GetMethod("ShutDown").Invoke(writer, null);
			}
			List<string> totals = new List<string>();
			using (SqlConnection c = new SqlConnection(connection))
			{
				c.Open();
				using (SqlDataReader r = new SqlCommand("SELECT SCANNED_MESSAGES FROM LOG_STATS WHERE MACHINE = 'WS01'", c).ExecuteReader())
					while (r.Read())
						totals.Add(r.GetInt32(0).ToString());
			}
			return string.Join(",", totals.ToArray());
		}
	}

	/// <summary>
	/// The status page's (EventsManagerStatus) statistics: its own queries over LOG_STATS and LOG_STATS_RT, read from the
	/// panels' constants (no control is made, so no display is needed), run against the stand-in database
	/// with the arguments the panels give them.
	/// </summary>
	[Collection("database")]
	public class StatisticsTests
	{
		private const string Db = "StatisticsTest";
		private readonly SqlStandIn sql;

		public StatisticsTests(SqlStandIn sql)
		{
			this.sql = sql;
			sql.CreateDatabase(Db);
		}

		private static string Query(Type panel)
		{
			return (string)panel.GetField("query", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
		}

		/// <summary>Empties both tables and puts in rows: machine, log, scanned, critical, high, medium, low, unclassified, noise, time.</summary>
		private SqlConnection Fill(params object[][] rows)
		{
			SqlConnection c = new SqlConnection(sql.ConnectionString(Db));
			c.Open();
			foreach (string table in new[] { "LOG_STATS", "LOG_STATS_RT" })
			{
				new SqlCommand("DELETE FROM " + table, c).ExecuteNonQuery();
				SqlCommand ins = new SqlCommand("INSERT INTO " + table + " (MACHINE, LOG_NAME, SCANNED_MESSAGES, CRITICAL_SEC_MSGS, HIGH_SEC_MSGS, MEDIUM_SEC_MSGS, LOW_SEC_MSGS, UNCLASSIFIED_MSGS, NOISE_MSGS, TIME_STAMP) VALUES (@m, @l, @n, @cr, @hi, @me, @lo, @un, @no, @ts)", c);
				foreach (string p in new[] { "@m", "@l", "@n", "@cr", "@hi", "@me", "@lo", "@un", "@no", "@ts" })
					ins.Parameters.Add(new SqlParameter(p, null));
				foreach (object[] r in rows)
				{
					for (int i = 0; i < r.Length; i++)
						ins.Parameters[i].Value = r[i];
					ins.ExecuteNonQuery();
				}
			}
			return c;
		}

		private static object[] Row(string machine, string log, int scanned, DateTime time)
		{
			// classification: a tenth critical, a fifth high, the rest unclassified
			return new object[] { machine, log, scanned, scanned / 10, scanned / 5, 0, 0, scanned - scanned / 10 - scanned / 5, 0, time };
		}

		[Fact]
		public void TodaysChartSumsLogStatsRtInFifteenMinuteBucketsFromMidnight()
		{
			DateTime today = DateTime.Today;
			using (SqlConnection c = Fill(
				Row("WS01", "Security", 10, today.AddMinutes(5)),
				Row("WS01", "Security", 20, today.AddMinutes(14)),
				Row("WS01", "Security", 40, today.AddMinutes(20)),
				Row("WS01", "System", 7, today.AddMinutes(20)),
				Row("SRV01", "Syslog", 5, today.AddHours(1).AddMinutes(5)),
				Row("WS01", "Security", 1000, today.AddMinutes(-10))))
			{
				// TodayEventsCountMonitorPanel.RefreshData: midnight and the 15 minute interval as SQL
				// Server day counts, plain numbers with ten decimals.
				NumberFormatInfo formatInfo = new NumberFormatInfo { NumberGroupSizes = new[] { 9 }, NumberDecimalDigits = 10 };
				string beginOfDayOffset = (today.ToOADate() - 2).ToString("N", formatInfo);
				string oaInterval = (today.AddMinutes(15).ToOADate() - 2).ToString("N", formatInfo);
				oaInterval = "0" + oaInterval.Substring(oaInterval.IndexOf("."));
				Assert.Equal("0.0104166667", oaInterval);

				string text = string.Format(Query(typeof(EventsManagerStatus.MonitorPanels.TodayEventsCountMonitorPanel)), beginOfDayOffset, oaInterval);
				List<string> rows = new List<string>();
				using (SqlDataReader r = new SqlCommand(text, c).ExecuteReader())
					while (r.Read())
						// read as GetStats reads them: INTERVAL a decimal, SUM_EVTS an int
						rows.Add(string.Format("{0}/{1} #{2} {3}", r.GetString(0), r.GetString(1), (int)(decimal)r.GetSqlDecimal(2), r.GetInt32(3)));
				rows.Sort(StringComparer.Ordinal);
				// yesterday's row is left out; 00:05 and 00:14 share bucket 1, 00:20 is in 2, 01:05 in 5
				Assert.Equal(new[] { "SRV01/Syslog #5 5", "WS01/Security #1 30", "WS01/Security #2 40", "WS01/System #2 7" }, rows.ToArray());
			}
		}

		[Fact]
		public void MachineStatsSumEveryCounterPerMachineAndLogWithTheLatestTime()
		{
			DateTime today = DateTime.Today;
			using (SqlConnection c = Fill(
				Row("WS01", "Security", 100, today.AddHours(1)),
				Row("WS01", "Security", 50, today.AddHours(3)),
				Row("WS01", "Application", 30, today.AddHours(2)),
				Row("SRV01", "W3C", 20, today.AddHours(4))))
			{
				// EventsManagerStatusView.query: what the Activity Overview, the events-by-log-type and the
				// per-log charts are built from.
				Dictionary<string, string> rows = new Dictionary<string, string>();
				using (SqlDataReader r = new SqlCommand(Query(typeof(EventsManagerStatus.EventsManagerStatusView)), c).ExecuteReader())
					while (r.Read())
					{
						List<string> v = new List<string>();
						for (int i = 2; i < 9; i++)
							v.Add(r.GetInt32(i).ToString());
						rows[r.GetString(0) + "/" + r.GetString(1)] = string.Join(",", v.ToArray()) + " " + r.GetDateTime(9).ToString("HH:mm");
					}
				Assert.Equal(3, rows.Count);
				Assert.Equal("150,15,30,0,0,105,0 03:00", rows["WS01/Security"]);
				Assert.Equal("30,3,6,0,0,21,0 02:00", rows["WS01/Application"]);
				Assert.Equal("20,2,4,0,0,14,0 04:00", rows["SRV01/W3C"]);
			}
		}

		[Fact]
		public void TwoUpdatesForANewLogWithinOneTickAreQueuedAsTheyCameAndSummedInTheList()
		{
			// the page's StatusObserver handler, on an object made without its constructor, which needs a display
			Type view = typeof(EventsManagerStatus.EventsManagerStatusView);
			object page = FormatterServices.GetUninitializedObject(view);
			List<monitorop.MonitorData.MachineStats> queue = new List<monitorop.MonitorData.MachineStats>(), list = new List<monitorop.MonitorData.MachineStats>();
			view.GetField("machineStatsLock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new object());
			view.GetField("machineStatsQueue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, queue);
			view.GetField("machineStatsList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, list);
			MethodInfo receive = view.GetMethod("StatusObserver_OnMachineStatsReceive", BindingFlags.NonPublic | BindingFlags.Instance);
			receive.Invoke(page, new object[] { new monitorop.MonitorData.MachineStats { Machine = "WS01", LogName = "Security", ScannedMessages = 5 } });
			receive.Invoke(page, new object[] { new monitorop.MonitorData.MachineStats { Machine = "WS01", LogName = "Security", ScannedMessages = 7 } });
			Assert.Equal(new[] { 5, 7 }, queue.ConvertAll(s => s.ScannedMessages).ToArray());
			Assert.Equal(12, Assert.Single(list).ScannedMessages);
		}

		[Fact]
		public void WindowsEventsByLogChartPutsEachLogsCountOnItsOwnBar()
		{
			using (InstalledDomain installed = new InstalledDomain())
				// the bars in the order of the chart's labels: security, application, system, directory, DNS, file replication, others
				Assert.Equal(new double[] { 3, 7, 30, 0, 0, 0, 0 },
					installed.Create<WinLogChartRunner>().Bars(new[] { "Security", "System", "Application" }, new[] { 3, 30, 7 }));
		}

		[Fact]
		public void MonitorWriterStartsNewTotalsForAMachineAfterItsReset()
		{
			using (InstalledDomain installed = new InstalledDomain())
				// the reset drops the 5 scanned before it; the 7 after it are a new row
				Assert.Equal("7", installed.Create<DbWriterRunner>().TotalsAfterResetAndNewStats(sql.Server, Db, sql.ConnectionString(Db)));
		}

		[Fact]
		public void ClassificationAndLogTypeTotalsComeFromLogStats()
		{
			DateTime today = DateTime.Today;
			using (SqlConnection c = Fill(
				Row("WS01", "Security", 100, today.AddHours(1)),
				Row("WS01", "System", 50, today.AddHours(2)),
				Row("SRV01", "W3C", 30, today.AddHours(3)),
				Row("SRV01", "Syslog", 40, today.AddHours(4)),
				Row("SRV01", "Syslog", 60, today.AddHours(5))))
			{
				// GlobalEventsCountClasiffMonitorPanel: one row per machine, six sums
				Dictionary<string, string> byMachine = new Dictionary<string, string>();
				using (SqlDataReader r = new SqlCommand(Query(typeof(EventsManagerStatus.MonitorPanels.GlobalEventsCountClasiffMonitorPanel)), c).ExecuteReader())
					while (r.Read())
						byMachine[r.GetString(0)] = string.Join(",", new[] { r.GetInt32(1), r.GetInt32(2), r.GetInt32(3), r.GetInt32(4), r.GetInt32(5), r.GetInt32(6) });
				Assert.Equal("15,30,0,0,105,0", byMachine["WS01"]);
				Assert.Equal("13,26,0,0,91,0", byMachine["SRV01"]);

				// GlobalEventCountMonitorPanel: totals of the Windows, W3C and syslog logs, the lists in
				// ListToString's form
				string text = string.Format(Query(typeof(EventsManagerStatus.MonitorPanels.GlobalEventCountMonitorPanel)),
					"N'Security',N'System',N'Application'", "N'W3C'", "N'Syslog'");
				using (SqlDataReader r = new SqlCommand(text, c).ExecuteReader())
				{
					Assert.True(r.Read());
					Assert.Equal(new[] { 150, 30, 100 }, new[] { r.GetInt32(0), r.GetInt32(1), r.GetInt32(2) });
					Assert.False(r.Read());
				}
			}
		}
	}
}
