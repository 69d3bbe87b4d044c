using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using EvtMgrs;
using LogicProcessorDP;
using LogicProcessorWrapper;
using ODBCModuleWrapper;
using selmcrmi;
using selmcrmi.DbStructure;

/// <summary>
/// EvtExtractor.dll, the product's event-log extractor (its native module is missing),
/// with the functions WinCollectorEngine calls. A scan (InitScanMachine) reads one event log of a
/// computer through System.Diagnostics.EventLog after the resume point the collector passes; each
/// GetScannedEvents call turns the next events into rows of the log's table, classifies and
/// archives them through the logic processor (or archives them all), and hands back the alerts
/// and the new resume point. Strings handed out are freed with LMLocalFree / LMLocalLogicFree.
/// </summary>
public static class EvtExtractor
{
	private const uint SCAN_DONE = 0x02;
	private const uint CRITICAL_ERROR = 0x8000FFFD;
	private const uint ALREADY_SCANNING = 0xFFFFFFFF;
	private const int ARCHIVE_ALL_TO_DB = 0x01;
	private const int ARCHIVE_ALL_TO_FILES = 0x02;
	private const int PROCESS_THROUGH_RULES = 0x04;

	private static readonly object sync = new object();
	private static readonly Dictionary<uint, Scan> scans = new Dictionary<uint, Scan>();
	// Event ids without extended tags in extended_tags.xml (asked once each).
	private static readonly Dictionary<int, bool> eventsWithoutTags = new Dictionary<int, bool>();
	private static LogicProcessorWr logicProcessor;
	private static string esmInstanceId = "";
	private static int delay;
	private static uint nextKey = 1;
	private static int nextDescriptionId = 1;

	/// <summary>One log of one computer under scan.</summary>
	private class Scan
	{
		public string Machine, LogName, JobId, Table;
		public NormalOpTimeEncoder NormalOperationTime;
		public int Options, LastNEvents, ProcessorId = -1;
		public bool Purge, Remote, Done;
		public uint LastTime, LastIndex, Total;
		public EventLog Log;
		public int Position;
		public DBAccessWr Db;
		public ODBCRecordSetWr RecordSet;
	}

	/// <summary>
	/// Starts the extractor with "instance id+debug folder[+data folder]" (0 on success); a null
	/// parameter string stops it and ends every scan.
	/// </summary>
	public static int SetExtractorState(string p_strParams, int p_dwDebugEnabled, int p_dwMemoryLimit, int p_dwDelay)
	{
		lock (sync)
		{
			foreach (Scan scan in scans.Values)
				Release(scan);
			scans.Clear();
			if (logicProcessor != null)
			{
				logicProcessor.ShutDownLogicProcessor();
				logicProcessor = null;
			}
			if (p_strParams == null)
			{
				LANDETROLog.LogInfo("Event extractor stopped");
				return 0;
			}
			esmInstanceId = p_strParams.Split('+')[0];
			delay = p_dwDelay;
			LogicProcessorWr lp = new LogicProcessorWr();
			int result = lp.InitLogicProcessor();
			if (result == 0)
				logicProcessor = lp;
			LANDETROLog.LogInfo("Event extractor started ({0}), logic processor {1}", p_strParams, result);
			return result;
		}
	}

	/// <summary>
	/// Asked with "" for the resource names it wants translated (1 and a list "@module#name...");
	/// this extractor builds its texts without them: 0, nothing to translate.
	/// </summary>
	public static int GetStringValues(ref IntPtr p_strValueName, string p_strValue)
	{
		p_strValueName = IntPtr.Zero;
		return 0;
	}

	/// <summary>Frees a notification message handed out by GetScannedEvents.</summary>
	public static void LMLocalFree(IntPtr p_pPointer)
	{
		if (p_pPointer != IntPtr.Zero)
			Marshal.FreeHGlobal(p_pPointer);
	}

	/// <summary>
	/// Opens a scan of one log from the collector's newline-separated parameters: machine, log,
	/// job id, normal operation time, options, purge (Y/N), last event time, last event index,
	/// "user;password", last N events, log id, archive unclassified (Y/N), "Y", the alert templates
	/// joined by "~!" (the logic processor reads the same alerting options in InitAlerts).
	/// Returns the scan key, or 0xFFFFFFFF when that log of that machine is already under scan.
	/// </summary>
	public static uint InitScanMachine(string p_strInitParams, ref uint p_dwOSType)
	{
		string[] p = p_strInitParams.Split('\n');
		Scan scan = new Scan();
		scan.Machine = p[0];
		scan.LogName = p[1];
		scan.JobId = p[2];
		scan.NormalOperationTime = new NormalOpTimeEncoder(p[3]);
		scan.Options = ToInt(p[4]);
		scan.Purge = p[5] == "Y";
		scan.LastTime = (uint)ToLong(p[6]);
		scan.LastIndex = (uint)ToLong(p[7]);
		scan.LastNEvents = ToInt(p[9]);
		Guid logId = new Guid(p[10]);
		p_dwOSType = 0;

		uint key;
		lock (sync)
		{
			foreach (Scan other in scans.Values)
			{
				if (string.Equals(other.Machine, scan.Machine, StringComparison.OrdinalIgnoreCase) &&
					string.Equals(other.LogName, scan.LogName, StringComparison.OrdinalIgnoreCase))
				{
					return ALREADY_SCANNING;
				}
			}
			key = nextKey++;
			scans[key] = scan;
		}

		try
		{
			Open(scan, logId);
		}
		catch (Exception e)
		{
			LANDETROLog.LogError("Cannot scan log {0} of {1}: {2}", scan.LogName, scan.Machine, e.Message);
			scan.Done = true;
		}
		return key;
	}

	/// <summary>Ends the scans of the machine and releases its connection.</summary>
	public static void UnInitScanMachine(string p_strInitParams)
	{
		lock (sync)
		{
			List<uint> ended = new List<uint>();
			foreach (KeyValuePair<uint, Scan> s in scans)
			{
				if (string.Equals(s.Value.Machine, p_strInitParams, StringComparison.OrdinalIgnoreCase))
					ended.Add(s.Key);
			}
			foreach (uint key in ended)
			{
				Release(scans[key]);
				scans.Remove(key);
			}
		}
	}

	/// <summary>
	/// Reads, archives and classifies the next p_dwEventsCount events of the scan. Returns the alert
	/// text of the batch (free it with LMLocalLogicFree), 0 when the batch raised none, 0x02 when the
	/// log has been read to its end, 0x8000FFFD on a critical error. p_pstrNotificationMessage gets
	/// "last event time\nlast event index\ntotal events\nignored events" (free it with LMLocalFree).
	/// </summary>
	public static IntPtr GetScannedEvents(uint p_dwScanKey, uint p_dwEventsCount, ref IntPtr p_pstrNotificationMessage)
	{
		Scan scan;
		lock (sync)
		{
			if (!scans.TryGetValue(p_dwScanKey, out scan))
			{
				LANDETROLog.LogError("No scan {0} in the event extractor", p_dwScanKey);
				return new IntPtr(unchecked((int)CRITICAL_ERROR));
			}
		}
		if (scan.Done)
		{
			Finish(p_dwScanKey, scan);
			return new IntPtr(SCAN_DONE);
		}

		try
		{
			if (delay > 0)
				Thread.Sleep(delay);

			ODBCRowSetWr rowSet = scan.RecordSet.CreateRowSet();
			int count = scan.Log.Entries.Count;
			int read = 0;
			while (scan.Position < count && read < p_dwEventsCount)
			{
				EventLogEntry entry = scan.Log.Entries[scan.Position++];
				if (!IsNew(scan, entry))
					continue;
				AddRow(scan, rowSet.AddRow(), entry);
				scan.LastIndex = (uint)entry.Index;
				scan.LastTime = ToTime(entry.TimeGenerated);
				read++;
			}
			if (scan.Position >= count)
				scan.Done = true;

			string alerts = "";
			if (read > 0)
			{
				EvtManagers.GetDescriptionsMgr().SynchronizeDescriptions();
				if (!scan.Db.IsConnected())
				{
					LANDETROLog.LogError("Lost the database connection while archiving {0} of {1}", scan.LogName, scan.Machine);
					return new IntPtr(unchecked((int)CRITICAL_ERROR));
				}
				if ((scan.Options & PROCESS_THROUGH_RULES) != 0)
				{
					// The processor's batch form (LogicProcessorWr.ProcessEvents frees the handle).
					logicProcessor.ProcessEvents(scan.ProcessorId, GCHandle.ToIntPtr(GCHandle.Alloc(rowSet)));
					alerts = logicProcessor.GetAlerts(scan.ProcessorId);
				}
				else if (!scan.RecordSet.Insert(rowSet))
				{
					LANDETROLog.LogError("Cannot archive the events of {0} of {1}", scan.LogName, scan.Machine);
					return new IntPtr(unchecked((int)CRITICAL_ERROR));
				}
				scan.Total += (uint)read;
			}
			rowSet.Cleanup();

			if (scan.Done && scan.Purge && !scan.Remote)
			{
				scan.Log.Clear();
				LANDETROLog.LogInfo("Cleared log {0} after collection", scan.LogName);
			}

			// Ignored events: the logic processor does not count the ones its rules drop, so 0.
			p_pstrNotificationMessage = Marshal.StringToHGlobalAuto(string.Format(CultureInfo.InvariantCulture,
				"{0}\n{1}\n{2}\n0", scan.LastTime, scan.LastIndex, scan.Total));
			LANDETROLog.LogInfo("Scan {0}: {1} events of {2} on {3} (job {4})", p_dwScanKey, read, scan.LogName, scan.Machine, scan.JobId);
			return alerts.Length > 0 ? Marshal.StringToHGlobalAuto(alerts) : IntPtr.Zero;
		}
		catch (Exception e)
		{
			LANDETROLog.LogError("Error scanning {0} of {1}: {2}", scan.LogName, scan.Machine, e.ToString());
			return new IntPtr(unchecked((int)CRITICAL_ERROR));
		}
	}

	/// <summary>The log, the table and the logic processor of a new scan.</summary>
	private static void Open(Scan scan, Guid logId)
	{
		LogTableInfo table = DbStructureInfo.GetLogTablesInfo(LogType.WindowsEvents).Find(delegate(LogTableInfo t) { return t.Id == logId; });
		if (table == null)
			throw new Exception("no table for log id " + logId);
		scan.Table = table.TableName;

		string machine = scan.Machine;
		bool remote = !(string.Equals(machine, Environment.MachineName, StringComparison.OrdinalIgnoreCase) ||
			machine == "." || string.Equals(machine, "localhost", StringComparison.OrdinalIgnoreCase));
		if (remote)
		{
			// A remote log is read over the machine's IPC$ session (the computer's credentials).
			if (EvtManagers.GetConnectionsMgr().OpenConnection(machine, "", "") != ConnectionsMgr.NO_ERROR)
				throw new Exception("cannot open a session to " + machine);
			scan.Remote = true;
		}
		if (!EventLog.Exists(scan.LogName, remote ? machine : "."))
			throw new Exception("no such event log");
		scan.Log = new EventLog(scan.LogName, remote ? machine : ".");

		scan.Db = new DBAccessWr();
		if (!scan.Db.Connect())
			throw new Exception("cannot connect to the database");
		scan.RecordSet = scan.Db.CreateRecordSet("SELECT * FROM " + scan.Table + " WHERE 1 = 0");
		if (scan.RecordSet == null)
			throw new Exception("cannot open table " + scan.Table);

		if ((scan.Options & PROCESS_THROUGH_RULES) != 0)
		{
			lock (sync)
			{
				if (logicProcessor == null)
					throw new Exception("the logic processor is not started");
				scan.ProcessorId = logicProcessor.CreateProcessor((int)ProcessorType.Windows, machine);
				logicProcessor.InitAlerts(scan.ProcessorId, (int)ProcessorType.Windows);
			}
		}

		if ((scan.Options & ARCHIVE_ALL_TO_FILES) != 0)
			LANDETROLog.LogWarning("Archiving events to files is not done by this extractor ({0} of {1})", scan.LogName, machine);

		// Start after the resume point; the first scan of a log takes its last N events when set.
		EventLogEntryCollection entries = scan.Log.Entries;
		int count = entries.Count;
		if (scan.LastIndex == 0 && scan.LastTime == 0 && scan.LastNEvents > 0 && count > scan.LastNEvents)
		{
			scan.Position = count - scan.LastNEvents;
		}
		else if (count > 0 && (uint)entries[count - 1].Index >= scan.LastIndex)
		{
			scan.Position = count;
			while (scan.Position > 0 && (uint)entries[scan.Position - 1].Index > scan.LastIndex)
				scan.Position--;
		}
		LANDETROLog.LogInfo("Scanning {0} of {1} into {2} from record {3} (time {4}): {5} of {6} records",
			scan.LogName, machine, scan.Table, scan.LastIndex, scan.LastTime, count - scan.Position, count);
	}

	/// <summary>
	/// A record after the resume point. Records numbered below it mean the log was cleared since:
	/// then the ones written after the last event time are new.
	/// </summary>
	private static bool IsNew(Scan scan, EventLogEntry entry)
	{
		if ((uint)entry.Index > scan.LastIndex)
			return true;
		return scan.LastTime != UInt32.MaxValue && ToTime(entry.TimeGenerated) > scan.LastTime;
	}

	/// <summary>The event as a row of the log's table.</summary>
	private static void AddRow(Scan scan, ODBCRowWr row, EventLogEntry entry)
	{
		int eventId = (int)(entry.InstanceId & 0xFFFF);
		DateTime time = entry.TimeGenerated;
		row.SetIntField(eventId, "EVENTID");
		row.SetIntField((int)entry.EntryType, "TYPE");
		row.SetStringField(string.IsNullOrEmpty(entry.MachineName) ? scan.Machine : entry.MachineName, "COMPUTER");
		row.SetDateField(time, "EVENT_DATE");
		row.SetTimeField(time, "EVENT_TIME");
		row.SetStringField(entry.Category ?? "", "CATEGORY");
		row.SetStringField(entry.Source ?? "", "SOURCE");
		row.SetStringField(entry.UserName ?? "", "USERNAME");
		row.SetStringField(scan.LogName, "LOG_NAME");
		row.SetIntField(0, "PC_ALERT_LEVEL");
		row.SetIntField(scan.NormalOperationTime[((int)time.DayOfWeek + 6) % 7, time.Hour] ? 1 : 0, "IN_WORK_HOURS");
		row.SetStringField(esmInstanceId, "ESM_ID");

		// The description keeps the message with its insertion strings as %1..%n; the strings go
		// to EXT_TAGS (by extended tag id where extended_tags.xml names one) and REL_EXT_TAGS
		// (by position), as "%@id@value~id~%".
		string[] strings = entry.ReplacementStrings ?? new string[0];
		string template = entry.Message ?? "";
		int from = 0;
		StringBuilder tags = new StringBuilder(), relTags = new StringBuilder();
		for (int i = 0; i < strings.Length; i++)
		{
			string value = strings[i] ?? "";
			string position = (i + 1).ToString("00");
			relTags.AppendFormat("%@{0}@{1}~{0}~%", position, value);
			tags.AppendFormat("%@{0}@{1}~{0}~%", TagId(eventId, i) ?? position, value);
			int at = value.Length > 0 ? template.IndexOf(value, from, StringComparison.Ordinal) : -1;
			if (at >= 0)
			{
				string marker = "%" + (i + 1);
				template = template.Substring(0, at) + marker + template.Substring(at + value.Length);
				from = at + marker.Length;
			}
		}
		row.SetStringField(tags.ToString(), "EXT_TAGS");
		row.SetStringField(relTags.ToString(), "REL_EXT_TAGS");
		if (template.Length > 0)
			row.SetIntField(DescriptionId(eventId, entry.CategoryNumber, entry.Source ?? "", template), "DESCRIPTION_ID");
	}

	/// <summary>The id of the description (added to the descriptions when new).</summary>
	private static int DescriptionId(int eventId, int category, string source, string template)
	{
		// The hash covers the source and the message template: the same event id of a source may
		// carry different texts here, where no message files give one template per event.
		string hash;
		using (MD5 md5 = MD5.Create())
			hash = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(source + "\n" + template))).Replace("-", "");
		DescriptionsMgr descriptions = EvtManagers.GetDescriptionsMgr();
		lock (sync)
		{
			int id;
			if (descriptions.DoesDescriptionExist(eventId, category, hash, out id))
				return id;
			id = nextDescriptionId;
			if (descriptions.AddDescription(ref id, eventId, category, hash, template, ""))
				nextDescriptionId = id + 1;
			return id;
		}
	}

	/// <summary>The extended tag id of the index-th insertion string of the event; null when none.</summary>
	private static string TagId(int eventId, int index)
	{
		lock (sync)
		{
			if (eventsWithoutTags.ContainsKey(eventId))
				return null;
		}
		Version v = Environment.OSVersion.Version;
		string tag = EvtManagers.GetExtTagsMgr().GetTag(eventId, v.Major + "." + v.Minor, index);
		if (tag == null && index == 0)
		{
			lock (sync)
				eventsWithoutTags[eventId] = true;
		}
		return tag;
	}

	/// <summary>Seconds since 1970 (UTC), the event log's time.</summary>
	private static uint ToTime(DateTime time)
	{
		return (uint)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}

	private static void Finish(uint key, Scan scan)
	{
		lock (sync)
		{
			Release(scan);
			scans.Remove(key);
		}
	}

	private static void Release(Scan scan)
	{
		if (scan.ProcessorId >= 0 && logicProcessor != null)
			logicProcessor.ReleaseProcessor(scan.ProcessorId);
		scan.ProcessorId = -1;
		if (scan.Log != null)
			scan.Log.Dispose();
		scan.Log = null;
		if (scan.Db != null)
			scan.Db.Disconnect();
		scan.Db = null;
		if (scan.Remote)
			EvtManagers.GetConnectionsMgr().ReleaseConnection(scan.Machine, "", true, false);
		scan.Remote = false;
	}

	private static int ToInt(string s)
	{
		int v;
		return int.TryParse(s, out v) ? v : 0;
	}

	private static long ToLong(string s)
	{
		long v;
		return long.TryParse(s, out v) ? v : 0;
	}
}
