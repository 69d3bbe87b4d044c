using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ODBCModuleWrapper;

namespace LogicProcessorWrapper
{
	/// <summary>
	/// The logic processor (its native half is missing; this is its C# version): each
	/// processor classifies the events of one log type against the enabled rules of that type's
	/// rule sets (folders, rule sets and rules in priority order; the first rule that matches
	/// wins), sets PC_ALERT_LEVEL and RULE_NAME, archives the events its actions keep through the
	/// row set's record set, applies the rules' thresholds, and collects the alerts of the rules'
	/// action profiles for GetAlerts.
	/// </summary>
	public class LogicProcessorWr
	{
		private readonly Dictionary<int, Processor> processors = new Dictionary<int, Processor>();
		private int nextId;

		public LogicProcessorWr()
		{
		}

		/// <summary>0 on success.</summary>
		public int InitLogicProcessor()
		{
			lock (processors)
			{
				processors.Clear();
			}
			return 0;
		}

		/// <summary>A new processor for events of type (a LogicProcessorDP.ProcessorType) from computer; its id (≥ 0).</summary>
		public int CreateProcessor(int type, string computer)
		{
			lock (processors)
			{
				int id = nextId++;
				processors[id] = new Processor(type, computer);
				return id;
			}
		}

		/// <summary>Reads the alert templates (alerting options) the processor's alerts use.</summary>
		public void InitAlerts(int id, int type)
		{
			Get(id).InitAlerts();
		}

		/// <summary>Classifies the events of the row set, archives them and collects their alerts.</summary>
		public void ProcessEvents(int id, ODBCRowSetWr rowSet)
		{
			Get(id).ProcessEvents(rowSet);
		}

		/// <summary>
		/// A batch of events in the form the syslog collector (SyslogCollectorWr.GetReceivedEvents)
		/// hands over: data is GCHandle.ToIntPtr(GCHandle.Alloc(rowSet)) of an ODBCRowSetWr whose rows
		/// came from a record set of the log's table (DBAccessWr.CreateRecordSet("SELECT * FROM ...")
		/// .CreateRowSet()). The events are processed as by ProcessEvents(id, rowSet) and the handle is
		/// freed here; the row set itself is left to its maker.
		/// </summary>
		public void ProcessEvents(int id, IntPtr data)
		{
			if (data == IntPtr.Zero)
				return;
			GCHandle handle = GCHandle.FromIntPtr(data);
			try
			{
				ProcessEvents(id, (ODBCRowSetWr)handle.Target);
			}
			finally
			{
				handle.Free();
			}
		}

		/// <summary>
		/// The alerts collected since the last call, as the Alerter's "TextSendAlert" takes them:
		/// &lt;alert type="email|sms|network|snmp"&gt;...&lt;/alert&gt; documents one after the other,
		/// separated by a new line ("" when there are none).
		/// </summary>
		public string GetAlerts(int id)
		{
			return Get(id).TakeAlerts();
		}

		public void ReleaseProcessor(int id)
		{
			lock (processors)
			{
				processors.Remove(id);
			}
		}

		public void ShutDownLogicProcessor()
		{
			lock (processors)
			{
				processors.Clear();
			}
		}

		private Processor Get(int id)
		{
			lock (processors)
			{
				Processor p;
				if (!processors.TryGetValue(id, out p))
					throw new ArgumentException("No logic processor " + id);
				return p;
			}
		}
	}
}
