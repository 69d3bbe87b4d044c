using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using DbImportExport;
using selmcrmi.DbConnections;
using selmcrmi.DbStructure;
using selmcrmi.ImportExportSettings;
using Xunit;

namespace Security.Tests
{
	/// <summary>Runs in the installed copy's AppDomain: a backup job saved in the settings, read back and run as SelmProcessor's timer runs it.</summary>
	public class JobSelectionRunner : MarshalByRefObject
	{
		public void Setup(string server, string user, string password, string database)
		{
			SqlStandIn.UseDatabase(server, database);
		}

		/// <summary>Saves a backup job (export to folder, purge the source) as EnterpriseMaintenance's page does, then runs the stored copy at now.</summary>
		public bool RunBackup(int olderThanHours, string folder, DateTime now)
		{
			ImpExpJob job = new ImpExpJob();
			job.Enabled = true;
			job.JobType = JobType.ExportToFolder;
			job.SourceLocType = LocationType.MainDatabase;
			job.DestinationLocation.LocationName = folder;
			job.BackupEventsOlderThanHours = olderThanHours;
			job.PurgeSource = true;
			job.LogTypes.Add(LogType.WindowsEvents);
			ImpExpSettingsMgr.SaveJob(job);

			ImpExpJob stored = ImpExpSettingsMgr.GetJobs().Find(j => j.Id == job.Id);
			ImpExpSettingsMgr.DeleteJob(job.Id);
			return JobRunner.RunJob(stored, now);
		}

		/// <summary>The Windows browser's Backup events on its Security log: the job EventBrowserUtils makes, run as DRunJob runs it.</summary>
		public bool RunBrowserBackup(string backupDatabase)
		{
			DbConnInfo backup = DbConnsMgr.BackupDatabaseConnection;
			backup.Server = DbConnsMgr.MainDatabaseConnection.Server;
			backup.DbName = backupDatabase;
			backup.UseWinAuth = false;
			backup.UserName = SqlStandIn.User;
			backup.Password = SqlStandIn.Password;
			DbConnsMgr.BackupDatabaseConnection = backup;
			Guid security = DbStructureInfo.GetLogTablesInfo(LogType.WindowsEvents).Find(l => l.LogName == "Security").Id;
			ImpExpJob job = EventBrowserUtils.Settings.ImportExportSettings.CreateBackupJob(DbConnsMgr.MainDatabaseConnection, 0, LogType.WindowsEvents, security, new List<selmcrmi.FiltersSettings.FilterLine>());
			return JobRunner.RunJob(job, "browser");
		}

		/// <summary>First and last event time in the footer of the folder's one archive.</summary>
		public DateTime[] ArchiveRange(string folder)
		{
			string[] files = Directory.GetFiles(folder, "*.exp");
			Assert.Single(files);
			ICompoundFile archive = CFUtils.OpenFile(files[0], CFUtils.CFAccessMode.Read, "");
			try
			{
				return new[] { archive.Footer.DateRangeFirst, archive.Footer.DateRangeLast };
			}
			finally
			{
				archive.CloseFile();
			}
		}
	}

	[Collection("database")]
	public class JobSelectionTests
	{
		private readonly SqlStandIn sql;

		public JobSelectionTests(SqlStandIn sql)
		{
			this.sql = sql;
		}

		private void Insert(string db, int id, DateTime t)
		{
			using (SqlConnection c = new SqlConnection(sql.ConnectionString(db)))
			{
				c.Open();
				SqlCommand cmd = new SqlCommand("INSERT INTO events (EVENTID, TYPE, COMPUTER, EVENT_DATE, EVENT_TIME, SOURCE, LOG_NAME, EXT_TAGS) VALUES (@e, 8, N'HOST', @d, @tm, N'Security', N'Security', N'')", c);
				cmd.Parameters.AddWithValue("@e", id);
				cmd.Parameters.AddWithValue("@d", t.Date);
				cmd.Parameters.AddWithValue("@tm", new DateTime(1900, 1, 1) + t.TimeOfDay);
				cmd.ExecuteNonQuery();
			}
		}

		private List<int> Remaining(string db)
		{
			List<int> ids = new List<int>();
			using (SqlConnection c = new SqlConnection(sql.ConnectionString(db)))
			{
				c.Open();
				using (SqlDataReader r = new SqlCommand("SELECT EVENTID FROM events ORDER BY EVENTID", c).ExecuteReader())
					while (r.Read())
						ids.Add(r.GetInt32(0));
			}
			return ids;
		}

		[Fact]
		public void BackupTakesTheEventsOlderThanTheHoursCountedBackFromTheRunTime()
		{
			const string db = "JobSelectionTest";
			sql.CreateDatabase(db);

			// Run at 15 March 12:00, 30 hours back: the limit is 14 March 06:00. The database picks
			// the rows up to the end of that day; the time of day decides within it.
			DateTime now = new DateTime(2024, 3, 15, 12, 0, 0);
			Insert(db, 1, new DateTime(2024, 3, 5, 8, 0, 0));     // ten days old: taken
			Insert(db, 2, new DateTime(2024, 3, 13, 23, 59, 0));  // the day before the limit's day: taken
			Insert(db, 3, new DateTime(2024, 3, 14, 5, 59, 0));   // a minute before the limit: taken
			Insert(db, 4, new DateTime(2024, 3, 14, 6, 1, 0));    // a minute after it, same day: kept
			Insert(db, 5, new DateTime(2024, 3, 14, 23, 0, 0));   // later that day: kept
			Insert(db, 6, new DateTime(2024, 3, 15, 11, 0, 0));   // an hour before the run: kept

			using (InstalledDomain installed = new InstalledDomain())
			{
				string folder = Path.Combine(installed.Home, "backup");
				JobSelectionRunner runner = installed.Create<JobSelectionRunner>();
				runner.Setup(sql.Server, SqlStandIn.User, SqlStandIn.Password, db);

				Assert.True(runner.RunBackup(30, folder, now));
				Assert.Equal(new List<int> { 4, 5, 6 }, Remaining(db));
				DateTime[] range = runner.ArchiveRange(folder);
				Assert.Equal(new DateTime(2024, 3, 5, 8, 0, 0), range[0]);
				Assert.Equal(new DateTime(2024, 3, 14, 5, 59, 0), range[1]);

				// Half a day later the same job takes the two rows of 14 March that have aged past the limit.
				foreach (string f in Directory.GetFiles(folder))
					File.Delete(f);
				Assert.True(runner.RunBackup(30, folder, now.AddHours(18)));
				Assert.Equal(new List<int> { 6 }, Remaining(db));
				range = runner.ArchiveRange(folder);
				Assert.Equal(new DateTime(2024, 3, 14, 6, 1, 0), range[0]);
				Assert.Equal(new DateTime(2024, 3, 14, 23, 0, 0), range[1]);
			}
		}

		[Fact]
		public void BrowserBackupMovesTheLogsEventsToTheBackupDatabase()
		{
			sql.CreateDatabase("BrowserBackupMain");
			sql.CreateDatabase("BrowserBackupBkp");
			Insert("BrowserBackupMain", 4625, new DateTime(2024, 3, 5, 8, 0, 0));
			using (InstalledDomain installed = new InstalledDomain())
			{
				JobSelectionRunner runner = installed.Create<JobSelectionRunner>();
				runner.Setup(sql.Server, SqlStandIn.User, SqlStandIn.Password, "BrowserBackupMain");
				Assert.True(runner.RunBrowserBackup("BrowserBackupBkp"));
			}
			Assert.Empty(Remaining("BrowserBackupMain"));
			Assert.Equal(new List<int> { 4625 }, Remaining("BrowserBackupBkp"));
		}
	}
}
