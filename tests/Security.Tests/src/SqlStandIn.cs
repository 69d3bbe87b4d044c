using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Security.Tests
{
	/// <summary>Starts the SQL Server stand-in (stubs/SqlServer) on a free loopback port for the tests that need a database.</summary>
	public sealed class SqlStandIn : IDisposable
	{
		public const string User = "sa", Password = "Test_pw1";
		private readonly Process process;
		public int Port { get; private set; }
		public string DataFolder { get; private set; }
		public string Server { get { return "127.0.0.1," + Port; } }

		public SqlStandIn()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			DataFolder = Path.Combine(Path.GetTempPath(), "sqlstandin" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataFolder);
			ProcessStartInfo psi = new ProcessStartInfo("mono",
				string.Format("\"{0}\" --port {1} --data \"{2}\" --user {3} --password {4}",
					Path.Combine(Programs.Folder, "SqlServerStandIn.exe"), Port, DataFolder, User, Password));
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			process = Process.Start(psi);
			string line;
			while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on"))
			{
			}
			Assert.NotNull(line);
			new Thread(() => process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
		}

		public string ConnectionString(string database)
		{
			return string.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3}", Server, database, User, Password);
		}

		/// <summary>An event database made through the maintenance plug-in, as the console makes it; once per name.</summary>
		public void CreateDatabase(string database)
		{
			DbMaintenanceDataProtocols.CheckDatabase check = new DbMaintenanceDataProtocols.CheckDatabase();
			DbMaintenanceDataProtocols.CreateDatabase create = new DbMaintenanceDataProtocols.CreateDatabase();
			foreach (DbMaintenanceDataProtocols.MaintenanceDPBase request in new DbMaintenanceDataProtocols.MaintenanceDPBase[] { check, create })
			{
				request.ServerName = Server;
				request.AuthenticationType = DbMaintenanceDataProtocols.AuthenticationType.SqlServerAuthentication;
				request.UserName = User;
				request.Password = Password;
				request.DatabaseName = database;
			}
			DbMaintenancePlugin.DbMaintenancePlugin plugin = new DbMaintenancePlugin.DbMaintenancePlugin();
			// The database is created only when the check finds it missing.
			if (!((DbMaintenanceDataProtocols.CheckDatabaseReturn)plugin.ProcessData("CheckDatabase", check, true, "test", false)).DatabaseExists)
				Assert.False(((DbMaintenanceDataProtocols.CreateDatabaseReturn)plugin.ProcessData("CreateDatabase", create, true, "test", false)).ErrorEncountered);
		}

		/// <summary>Points the main database connection of the settings of the AppDomain that calls it at a stand-in database.</summary>
		public static void UseDatabase(string server, string database)
		{
			selmcrmi.DbConnections.DbConnInfo main = selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection;
			main.Server = server;
			main.DbName = database;
			main.UseWinAuth = false;
			main.UserName = User;
			main.Password = Password;
			selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection = main;
		}

		public void Dispose()
		{
			// Kill throws InvalidOperationException when the process has already exited.
			try { process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
			// The folder may still be locked; leaving it behind does not fail the run.
			try { Directory.Delete(DataFolder, true); } catch (IOException) { }
		}
	}

	[CollectionDefinition("database")]
	public class DatabaseCollection : ICollectionFixture<SqlStandIn>
	{
	}
}
