using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Security.Tests
{
	public class LoggerTests
	{
		/// <summary>Runs in its own AppDomain, whose folder holds the logger and the crmiini.xml it reads.</summary>
		public class LogWriter : MarshalByRefObject
		{
			/// <summary>
			/// Runs in the separate domain, so the logger's static settings and LogFile start fresh
			/// there and are read from that domain's crmiini.xml.
			/// </summary>
			public string Write(int maxFileSize, int lines)
			{
				// Sixty lines of more than 200 characters come to over 12,000 bytes against a
				// 4096-byte limit, so the log rotates at least once.
				GarreNo.LANDETROLog.MaxFileSize = maxFileSize;
				for (int i = 0; i < lines; i++)
					GarreNo.LANDETROLog.LogError("line {0} {1}", i, new string('x', 200));
				GarreNo.LANDETROLog.LogException(new InvalidOperationException("boom"));
				return GarreNo.LANDETROLog.LogFile;
			}
		}

		[Fact]
		public void WritesCsvWhereCrmiiniPointsAndRotatesToGzip()
		{
			string home = Path.Combine(Path.GetTempPath(), "logtest" + Guid.NewGuid().ToString("N"));
			string debug = Path.Combine(home, "logs");
			Directory.CreateDirectory(debug);
			// The new domain loads assemblies from its ApplicationBase, so LogWriter and the
			// logger must be copied there.
			foreach (string f in new[] { "GarreNo.dll", "Security.Tests.dll", "xunit.core.dll", "xunit.assert.dll", "xunit.abstractions.dll" })
				if (File.Exists(Path.Combine(Programs.Folder, f)))
					File.Copy(Path.Combine(Programs.Folder, f), Path.Combine(home, f));
			File.WriteAllText(Path.Combine(home, "crmiini.xml"),
				"<Initialization><DebugFolder>%HOME_FOLDER%/logs</DebugFolder><Debug>1</Debug></Initialization>");

			AppDomainSetup setup = new AppDomainSetup { ApplicationBase = home };
			AppDomain domain = AppDomain.CreateDomain("logtest", null, setup);
			try
			{
				LogWriter writer = (LogWriter)domain.CreateInstanceAndUnwrap(typeof(LogWriter).Assembly.FullName, typeof(LogWriter).FullName);
				string logFile = writer.Write(4096, 60);
				Assert.StartsWith(debug, logFile.Replace('\\', '/'));
			}
			finally
			{
				// Unloading the domain releases its log files before they are read and deleted.
				AppDomain.Unload(domain);
			}
			string[] csv = Directory.GetFiles(debug, "*.csv");
			// Only the current log stays as .csv; the rotated ones are the non-.csv files checked
			// below.
			Assert.Single(csv);
			string text = File.ReadAllText(csv[0]);
			Assert.StartsWith("Date, Time,", text);
			Assert.Contains("Exception: System.InvalidOperationException: boom", text);
			Assert.NotEmpty(Directory.GetFiles(debug).Where(f => !f.EndsWith(".csv")));
			Directory.Delete(home, true);
		}
	}
}
