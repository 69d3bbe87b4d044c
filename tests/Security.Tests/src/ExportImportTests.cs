using System;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using Xunit;

namespace Security.Tests
{
	/// <summary>The database operations tools: ExportData backs events up into an archive, ImportData brings them back.</summary>
	[Collection("database")]
	public class ExportImportTests
	{
		private readonly SqlStandIn sql;

		public ExportImportTests(SqlStandIn sql)
		{
			this.sql = sql;
		}

		private static string DbName(string home, string which)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(home, "Data", "toolcfg_databaseconnections.xml"));
			// Picks the Obj with the given Name and, inside it, the V whose K is DbName; a missing
			// entry makes SelectSingleNode return null and InnerText throw.
			return doc.SelectSingleNode("//Obj[@Name='" + which + "']/V[@K='DbName']").InnerText;
		}

		private int Count(string db, string table)
		{
			using (SqlConnection c = new SqlConnection(sql.ConnectionString(db)))
			{
				c.Open();
				return Convert.ToInt32(new SqlCommand("SELECT COUNT(0) FROM " + table, c).ExecuteScalar());
			}
		}

		[Fact]
		public void ExportArchivesOldEventsDeleteRemovesThemAndImportNeedsThePassword()
		{
			string home = Programs.Install();
			int exit;
			Programs.Run(home, "ImportSettings.exe", 120000, out exit, "/setupDb:" + sql.Server, "/dbUser:" + SqlStandIn.User, "/dbPass:" + SqlStandIn.Password);
			Assert.Equal(0, exit);
			string main = DbName(home, "Main"), backup = DbName(home, "Backup");
			using (SqlConnection c = new SqlConnection(sql.ConnectionString(main)))
			{
				c.Open();
				DateTime now = DateTime.Now;
				for (int i = 0; i < 5; i++)
				{
					// Three events ten days old, two from the last hour.
					DateTime t = i < 3 ? now.AddDays(-10).AddMinutes(i) : now.AddHours(-1).AddMinutes(i);
					SqlCommand cmd = new SqlCommand("INSERT INTO events (EVENTID, TYPE, COMPUTER, EVENT_DATE, EVENT_TIME, SOURCE, LOG_NAME, EXT_TAGS) VALUES (@e, 8, N'HOST', @d, @tm, N'Security', N'Security', @x)", c);
					cmd.Parameters.AddWithValue("@e", 4624 + i);
					cmd.Parameters.AddWithValue("@d", t.Date);
					cmd.Parameters.AddWithValue("@tm", new DateTime(1900, 1, 1) + t.TimeOfDay);
					// The non-ASCII tag is read back after import to check that the text survives
					// the archive.
					cmd.Parameters.AddWithValue("@x", "tag-" + i + " ünïcode");
					cmd.ExecuteNonQuery();
				}
			}
			string archive = Path.Combine(home, "archive");
			Directory.CreateDirectory(archive);

			Programs.Run(home, "ExportData.exe", 120000, out exit, "/folder:" + archive, "/password:p", "/period:24");
			// Without /delete an archive is expected but all five rows stay; the folder is then
			// emptied so the imports below read only the /delete run's archive.
			Assert.NotEmpty(Directory.GetFiles(archive));
			Assert.Equal(5, Count(main, "events"));
			foreach (string f in Directory.GetFiles(archive))
				File.Delete(f);
			Programs.Run(home, "ExportData.exe", 120000, out exit, "/folder:" + archive, "/password:p", "/period:24", "/delete");
			// With /delete the three events older than 24 hours leave the main database; the two
			// from the last hour stay.
			Assert.Equal(2, Count(main, "events"));

			string output = Programs.Run(home, "ImportData.exe", 120000, out exit, "/folder:" + archive, "/password:wrong", "/dbname:" + backup);
			// A wrong password must be reported in the output and import nothing.
			Assert.Contains("password is wrong", output);
			Assert.Equal(0, Count(backup, "events"));
			Programs.Run(home, "ImportData.exe", 120000, out exit, "/folder:" + archive, "/password:p", "/dbname:" + backup);
			Assert.Equal(3, Count(backup, "events"));
			using (SqlConnection c = new SqlConnection(sql.ConnectionString(backup)))
			{
				c.Open();
				Assert.Equal("tag-0 ünïcode", new SqlCommand("SELECT EXT_TAGS FROM events WHERE EVENTID = 4624", c).ExecuteScalar());
			}

			// Without a password the archive is only compressed: the rest of the events go and come back.
			string plain = Path.Combine(home, "plain");
			Directory.CreateDirectory(plain);
			// /period:0 with /delete takes the remaining two; imported without /password, they
			// bring backup from 3 to 5.
			Programs.Run(home, "ExportData.exe", 120000, out exit, "/folder:" + plain, "/period:0", "/delete");
			Assert.Equal(0, Count(main, "events"));
			Programs.Run(home, "ImportData.exe", 120000, out exit, "/folder:" + plain, "/dbname:" + backup);
			Assert.Equal(5, Count(backup, "events"));
			Directory.Delete(home, true);
		}

		[Fact]
		public void ArchiveOfTheFirstFormatWithAPasswordReadsBack()
		{
			// the first format has no header and an unencrypted footer after the encrypted data
			string file = Path.GetTempFileName();
			byte[] events = System.Text.Encoding.ASCII.GetBytes("events of an archive written before the header was added");
			// OpenFile gets only path, mode and password, so it must recognise the first format by
			// itself.
			DbImportExport.CompoundFile_v1 old = new DbImportExport.CompoundFile_v1(file, DbImportExport.CFUtils.CFAccessMode.Write, "p");
			old.AddDataBlock(new DbImportExport.CFDataBlock { Data = events }, new DbImportExport.CFDataBlockInfo());
			Assert.True(old.WriteAndCloseFile());
			DbImportExport.ICompoundFile archive = DbImportExport.CFUtils.OpenFile(file, DbImportExport.CFUtils.CFAccessMode.Read, "p");
			Assert.Equal(events, archive.ReadDataBlock(0).Data);
			archive.CloseFile();
			File.Delete(file);
		}
	}
}
