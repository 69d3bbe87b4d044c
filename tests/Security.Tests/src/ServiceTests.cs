using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using monitorop;
using monitorop.MonitorData;
using selmcrmi;
using selmcrmi.ComputersSettings;
using SelmProcessor;
using Xunit;

namespace Security.Tests
{
	/// <summary>A plug-in listed in the test's dependency file: it takes the names it is told and records the calls.</summary>
	public class RecordingPlugin : IPluginInterface
	{
		/// <summary>
		/// Synchronized because queued calls add to it from other threads. It is static so the test
		/// can read it after the host unloads the plug-in.
		/// </summary>
		public static ArrayList Received = ArrayList.Synchronized(new ArrayList());
		public string ImplementorName { get { return "RecordingPlugin"; } }
		public ulong Initialize(object o)
		{
			((AlveLix.ConfigurationObject)o).DataProtocols.Add("ScanOrder");
			((AlveLix.ConfigurationObject)o).DataProtocols.Add("Echo");
			return Globals.S_OK;
		}
		public ulong UnInitialize(object o) { Received.Add("UnInitialize"); return Globals.S_OK; }
		public object ProcessData(string protocol, object input, bool expectResults, string sender, bool sync)
		{
			if (protocol == "Echo")
			{
				// The thread is recorded with the call; the test only checks the "Echo queued"
				// prefix.
				Received.Add("Echo " + input + " on " + (Thread.CurrentThread.Name ?? "thread " + Thread.CurrentThread.ManagedThreadId));
				return "echo:" + input;
			}
			// Input that is not an ArrayList counts as no orders.
			foreach (object o in (input as ArrayList) ?? new ArrayList())
			{
				ScanOrder order = o as ScanOrder;
				if (order != null)
					Received.Add(protocol + " " + order.MachineName + " " + string.Join(",", (string[])order.JobIDs.ToArray(typeof(string))));
			}
			return Globals.S_OK;
		}
	}

	/// <summary>Takes the syslog server's start and stop orders in place of the syslog collector.</summary>
	public class SyslogRecorder : IPluginInterface
	{
		public static ArrayList Received = ArrayList.Synchronized(new ArrayList());
		public string ImplementorName { get { return "SyslogRecorder"; } }
		public ulong Initialize(object o)
		{
			((AlveLix.ConfigurationObject)o).DataProtocols.Add("SyslogStartServer");
			((AlveLix.ConfigurationObject)o).DataProtocols.Add("SyslogStopServer");
			return Globals.S_OK;
		}
		public ulong UnInitialize(object o) { return Globals.S_OK; }
		public object ProcessData(string protocol, object input, bool expectResults, string sender, bool sync)
		{
			Received.Add(protocol);
			return Globals.S_OK;
		}
	}

	public class TestObserver : MonitorDataObserverBase
	{
		public static ArrayList Jobs = ArrayList.Synchronized(new ArrayList());
		public override void OnMachineStats(MachineStats stats) { }
		public override void OnMessage(Message message) { }
		public override void OnJobInfo(JobInfo jobInfo) { Jobs.Add(jobInfo.TargetComputer + " " + jobInfo.JobId); }
		public override void OnMaintenanceJobInfo(MaintenanceJobInfo jobInfo) { }
		public override void OnSyslogMessagesInfo(ServerMessageInfo info) { }
		public override void OnResetMonitorData(string machine) { }
		public override void OnStopMonitor() { }
		/// <summary>
		/// A null lease keeps the remoting singleton alive for the whole test.
		/// </summary>
		public override object InitializeLifetimeService() { return null; }
	}

	/// <summary>Reaches the manager's protected schedule, as a test subclass may.</summary>
	public class TestScanOrderManager : ScanOrderManager
	{
		public TestScanOrderManager(SelmProc srv, ServiceProvider sp) : base(srv, sp) { }
		public void AddGroup(ScheduleGroup g)
		{
			// AcquireWriterLock throws if the lock is not free within 10 seconds.
			syncLock.AcquireWriterLock(10000);
			try { orderSchedule.Add(g); } finally { syncLock.ReleaseWriterLock(); }
		}
	}

	/// <summary>Runs inside the installed copy's AppDomain.</summary>
	public class ServiceRunner : MarshalByRefObject
	{
		/// <summary>
		/// Settings belong to the AppDomain, so this must run inside the installed copy's domain.
		/// </summary>
		public void UseDatabase(string server, string database)
		{
			SqlStandIn.UseDatabase(server, database);
		}

		private static string WriteDependencies(params string[] lines)
		{
			// Every call rewrites the same dependency file.
			string dep = Path.Combine(Path.GetDirectoryName(typeof(ServiceRunner).Assembly.Location), "Data", "test.dep");
			File.WriteAllLines(dep, lines);
			return dep;
		}

		public string[] Routing()
		{
			ServiceProvider sp = new ServiceProvider();
			sp.Initialize(WriteDependencies("Security.Tests.dll, Security.Tests.RecordingPlugin",
				"DbMaintenancePlugin.dll, DbMaintenancePlugin.DbMaintenancePlugin", "NoSuchPlugin.dll, Nothing.Here"));
			List<string> seen = new List<string>();
			foreach (string p in sp.ConfigurationObject.DataProtocols)
				seen.Add("route " + p);
			// A synchronous call that expects results gives back the plug-ins' answers in an
			// ArrayList.
			ArrayList answers = sp.ProcessData("Echo", "a", true, "test", true) as ArrayList;
			seen.Add("answers " + (answers == null ? "none" : string.Join(",", answers.ToArray())));
			seen.Add("unknown " + (sp.ProcessData("NoSuchProtocol", null, true, "test", true) ?? "null"));
			// Asynchronous, with no result; the loop below waits for it.
			sp.ProcessData("Echo", "queued", false, "test", false);
			// Waits up to 5 s for the synchronous and the queued Echo.
			for (int i = 0; i < 50 && RecordingPlugin.Received.Count < 2; i++)
				Thread.Sleep(100);
			// This puts "UnInitialize" into Received, after the Echo entries.
			sp.UnInitialize(null);
			foreach (object r in RecordingPlugin.Received)
				seen.Add("plug-in " + r);
			return seen.ToArray();
		}

		/// <summary>Switches syslog on, then off, in the settings and lists what the settings check sent.</summary>
		public string[] SyslogFollowsTheSettings()
		{
			SelmProc srv = new SelmProc();
			ServiceProvider sp = new ServiceProvider();
			sp.Initialize(WriteDependencies("Security.Tests.dll, Security.Tests.SyslogRecorder"));
			ScanOrderManager manager = new ScanOrderManager(srv, sp);
			// Enabled is a string flag, "1" or "0". The loop waits up to 20 s for the settings
			// check to send the order.
			NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Enabled = "1";
			for (int i = 0; i < 200 && !SyslogRecorder.Received.Contains("SyslogStartServer"); i++)
				Thread.Sleep(100);
			NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Enabled = "0";
			NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TCPEnabled = false;
			for (int i = 0; i < 200 && !SyslogRecorder.Received.Contains("SyslogStopServer"); i++)
				Thread.Sleep(100);
			// The order loop and the maintenance timer stop before the plug-ins are uninitialized.
			manager.stopProcessingOrders = true;
			manager.maintenenceTimer.Enabled = false;
			sp.UnInitialize(null);
			MonitorDataManager.StopRemotingServer();
			return (string[])SyslogRecorder.Received.ToArray(typeof(string));
		}

		/// <summary>Leaves a scan-now request file with an empty line, starts the manager and gives the file's length after.</summary>
		public long ScanNowFileWithAnEmptyLine()
		{
			string reset = Path.Combine(Path.GetDirectoryName(typeof(ServiceRunner).Assembly.Location), "Data", "reset.dat");
			// An empty first line ahead of one request; the test expects the file emptied.
			File.WriteAllText(reset, "\nrWS01\n");
			SelmProc srv = new SelmProc();
			ServiceProvider sp = new ServiceProvider();
			sp.Initialize(WriteDependencies("Security.Tests.dll, Security.Tests.RecordingPlugin"));
			ScanOrderManager manager = new ScanOrderManager(srv, sp);
			manager.stopProcessingOrders = true;
			manager.maintenenceTimer.Enabled = false;
			sp.UnInitialize(null);
			MonitorDataManager.StopRemotingServer();
			return new FileInfo(reset).Length;
		}

		public string[] ScanLoop()
		{
			ComputersManager cm = new ComputersManager();
			ComputerGroupInfo g = new ComputerGroupInfo();
			g.Name = "Test Group";
			g.ScanFrequency = 60;
			g.WindowsEventsLogs.Add(selmcrmi.DbStructure.DbStructureInfo.GetLogIdFromName("Security"));
			cm.UpdateGroup(g);
			cm.AddComputer(new ComputerInfo { Name = "WS01", GroupId = g.Id, Enabled = true, WindowsEventsInheritSettings = true });

			// No console activity since the start: CheckCRMIValues leaves the schedule alone.
			File.Delete(Path.Combine(Path.GetDirectoryName(typeof(ServiceRunner).Assembly.Location), "Data", "crmi_uiactivity.dat"));
			SelmProc srv = new SelmProc();
			ServiceProvider sp = new ServiceProvider();
			sp.Initialize(WriteDependencies("Security.Tests.dll, Security.Tests.RecordingPlugin"));
			Hashtable props = new Hashtable();
			props["name"] = "TestObserverChannel";
			// The observer listens on 7788; the provider is reached on 7787.
			props["port"] = 7788;
			TcpChannel channel = new TcpChannel(props, null, null);
			ChannelServices.RegisterChannel(channel, false);
			RemotingConfiguration.RegisterWellKnownServiceType(typeof(TestObserver), "TestObserver", WellKnownObjectMode.Singleton);
			MonitorDataProvider provider = (MonitorDataProvider)Activator.GetObject(typeof(MonitorDataProvider), "tcp://localhost:7787/" + MonitorDataManager.MONITOR_DATA_PROVIDER_URI);
			provider.RegisterObserver("tcp://localhost:7788/TestObserver");

			// Without a key the licence allows no computer, so CheckCRMIValues schedules none: the test
			// hands the manager the group as CheckCRMIValues builds it, due now.
			TestScanOrderManager manager = new TestScanOrderManager(srv, sp);
			// Due now, so the loop's first pass sends the order.
			ScheduleGroup group = new ScheduleGroup { scanInterval = g.ScanFrequency, nextScan = DateTime.Now, computerGroup = g };
			ScanOrder order = new ScanOrder { MachineName = "WS01", ScanLogs = new ArrayList { "Security" }, JobIDs = new ArrayList { "JOB42" } };
			group.scanOrders.Add("WS01", order);
			manager.AddGroup(group);

			// Up to 30 s for both the plug-in call and the observer's report.
			for (int i = 0; i < 300 && (RecordingPlugin.Received.Count == 0 || TestObserver.Jobs.Count == 0); i++)
				Thread.Sleep(100);
			manager.stopProcessingOrders = true;
			manager.maintenenceTimer.Enabled = false;
			sp.UnInitialize(null);
			MonitorDataManager.StopRemotingServer();
			// The observer's port is released before the domain goes.
			ChannelServices.UnregisterChannel(channel);
			List<string> seen = new List<string>();
			foreach (object r in RecordingPlugin.Received)
				seen.Add("plug-in " + r);
			foreach (object j in TestObserver.Jobs)
				seen.Add("observer " + j);
			return seen.ToArray();
		}
	}

	[Collection("database")]
	public class ServiceTests
	{
		private readonly SqlStandIn sql;

		public ServiceTests(SqlStandIn sql)
		{
			// Kept so the server address can be passed into the installed domain.
			this.sql = sql;
			sql.CreateDatabase("ServiceTest");
		}

		[Fact]
		public void HostLoadsListedPluginsRoutesTheirProtocolsAndQueuesAsyncCalls()
		{
			using (InstalledDomain installed = new InstalledDomain())
			{
				string[] seen = installed.Create<ServiceRunner>().Routing();
				Assert.Contains("route ScanOrder", seen);
				Assert.Contains("route CreateDatabase", seen);
				Assert.Contains("answers echo:a", seen);
				Assert.Contains("unknown null", seen);
				Assert.Contains(seen, s => s.StartsWith("plug-in Echo queued"));
				Assert.Contains("plug-in UnInitialize", seen);
			}
		}

		[Fact]
		public void SettingsCheckStartsAndStopsTheSyslogServerAsTheOptionsSay()
		{
			using (InstalledDomain installed = new InstalledDomain())
			{
				ServiceRunner run = installed.Create<ServiceRunner>();
				// the service's monitor keeps its messages and statistics in the main database
				run.UseDatabase(sql.Server, "ServiceTest");
				string[] sent = run.SyslogFollowsTheSettings();
				Assert.Equal(new[] { "SyslogStartServer", "SyslogStopServer" }, sent);
			}
		}

		[Fact]
		public void AnEmptyLineInTheScanNowFileDoesNotKeepTheFileFromBeingConsumed()
		{
			using (InstalledDomain installed = new InstalledDomain())
			{
				ServiceRunner run = installed.Create<ServiceRunner>();
				// the service's monitor keeps its messages and statistics in the main database
				run.UseDatabase(sql.Server, "ServiceTest");
				// Length 0 means the manager consumed the file.
				Assert.Equal(0L, run.ScanNowFileWithAnEmptyLine());
			}
		}

		[Fact]
		public void ScanLoopSendsTheDueOrderAndReportsTheJobToTheMonitor()
		{
			using (InstalledDomain installed = new InstalledDomain())
			{
				ServiceRunner run = installed.Create<ServiceRunner>();
				// the service's monitor keeps its messages and statistics in the main database
				run.UseDatabase(sql.Server, "ServiceTest");
				string[] seen = run.ScanLoop();
				// The loop gives each pass its own job id; the monitor reports the job of the order sent.
				string order = Array.Find(seen, s => s.StartsWith("plug-in ScanOrder WS01 "));
				Assert.NotNull(order);
				// The observer must report the same job id the plug-in received.
				Assert.Contains("observer WS01 " + order.Substring("plug-in ScanOrder WS01 ".Length), seen);
			}
		}
	}
}
