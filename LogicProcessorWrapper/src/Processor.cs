using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security;
using System.Text;
using EvtMgrs;
using FilterModuleWrapper;
using LogicProcessorDP;
using ODBCModuleWrapper;
using selmcrmi;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using Alerting = NSGeneralSettings.NSAlertingOptions;

namespace LogicProcessorWrapper
{
	/// <summary>One logic processor: the rules, thresholds, templates and pending alerts of one log type.</summary>
	internal class Processor
	{
		/// <summary>
		/// These columns are written only when the row has them; SetInt and the RULE_NAME write
		/// skip a missing column.
		/// </summary>
		private const string AlertLevelColumn = "PC_ALERT_LEVEL";
		private const string RuleNameColumn = "RULE_NAME";
		private const string WorkHoursColumn = "IN_WORK_HOURS";

		private readonly ProcessorType type;
		private readonly ProfileType profileType;
		private readonly string computer;
		/// <summary>
		/// Alert XML texts, kept across ProcessEvents calls until TakeAlerts drains them.
		/// </summary>
		private readonly List<string> alerts = new List<string>();
		// Threshold: when each rule (mode 1) or rule and event (mode 0) last matched.
		private readonly Dictionary<string, List<DateTime>> occurrences = new Dictionary<string, List<DateTime>>();

		private string emailSubject = "";
		private string emailMessage = "";
		private bool emailHtml;
		private string netMessage = "";
		private string smsMessage = "";
		private string snmpMessage = "";

		public Processor(int processorType, string computer)
		{
			type = (ProcessorType)processorType;
			this.computer = computer ?? "";
			// Correlation shares the Syslog rules; any other value, including an undefined one,
			// falls to the Windows profile.
			switch (type)
			{
				case ProcessorType.Syslog:
				case ProcessorType.CORRELATION: profileType = ProfileType.Syslog; break;
				case ProcessorType.W3celff: profileType = ProfileType.W3C; break;
				case ProcessorType.MSSqlServer: profileType = ProfileType.SQLServer; break;
				case ProcessorType.SNMPTraps: profileType = ProfileType.SNMP; break;
				case ProcessorType.Oracle: profileType = ProfileType.Oracle; break;
				default: profileType = ProfileType.Windows; break;
			}
		}

		/// <summary>The alert texts of the alerting options (e-mail, network and SMS take the Windows ones).</summary>
		public void InitAlerts()
		{
			// Same lock as ProcessEvents and TakeAlerts, so a batch never reads half-updated
			// texts.
			lock (this)
			{
				emailSubject = Alerting.NSEmail.NSWindows.O_Windows.Subject;
				emailMessage = Alerting.NSEmail.NSWindows.O_Windows.Message;
				emailHtml = Alerting.NSEmail.NSWindows.O_Windows.HTMLFormat;
				netMessage = Alerting.NSNetwork.NSWindows.O_Windows.Message;
				smsMessage = Alerting.NSSMS.NSWindows.O_Windows.Message;
				// Oracle has no SNMP text of its own and takes the Windows one.
				switch (profileType)
				{
					case ProfileType.Syslog: snmpMessage = Alerting.NSSnmpAlerts.NSSyslog.O_Syslog.Message; break;
					case ProfileType.W3C: snmpMessage = Alerting.NSSnmpAlerts.NSW3C.O_W3C.Message; break;
					case ProfileType.SNMP: snmpMessage = Alerting.NSSnmpAlerts.NSSnmpTraps.O_SnmpTraps.Message; break;
					case ProfileType.SQLServer: snmpMessage = Alerting.NSSnmpAlerts.NSSqlAudit.O_SqlAudit.Message; break;
					default: snmpMessage = Alerting.NSSnmpAlerts.NSWindows.O_Windows.Message; break;
				}
			}
		}

		public void ProcessEvents(ODBCRowSetWr rowSet)
		{
			lock (this)
			{
				// Settings and rules are reloaded per batch, so rule changes apply from the next
				// batch.
				ConfigMgr.RefreshSettings();
				List<RuleInfo> rules = LoadRules();
				List<FilterWr> filters = new List<FilterWr>();
				Dictionary<Guid, ActionProfile> byId = new Dictionary<Guid, ActionProfile>();
				Dictionary<string, ActionProfile> byName = new Dictionary<string, ActionProfile>();
				ProfilesManager pm = new ProfilesManager();
				// On a duplicate id or name the later profile wins.
				foreach (ActionProfile ap in pm.GetActionProfiles())
					byId[ap.Id] = ap;
				foreach (ActionProfile ap in pm.GetConfigActionProfiles())
					byName[ap.Name] = ap;
				// From here on, filters already built are disposed even when a filter or a row
				// throws.
				try
				{
					// filters[k] belongs to rules[k]; Classify relies on the two lists keeping the
					// same order.
					foreach (RuleInfo rule in rules)
					{
						FilterWr f = new FilterWr();
						f.CreateNewFilter();
						f.InitFilter(rule.Filter);
						filters.Add(f);
					}
					// Row indexes, not rows, are handed to InsertRows.
					List<int> archived = new List<int>();
					int count = rowSet.RowCount();
					for (int i = 0; i < count; i++)
					{
						using (ODBCRowWr row = rowSet.GetRowAt(i))
						{
							if (Classify(row, rules, filters, byId, byName))
								archived.Add(i);
						}
					}
					// Only logged: alerts from this batch stay queued either way.
					if (!rowSet.InsertRows(archived))
						LANDETROLog.LogError("Logic processor: archiving {0} events failed", archived.Count);
					LANDETROLog.LogInfo("Logic processor: {0} events processed, {1} archived, {2} alerts pending", count, archived.Count, alerts.Count);
				}
				finally
				{
					foreach (FilterWr f in filters)
						f.Dispose();
				}
			}
		}

		public string TakeAlerts()
		{
			lock (this)
			{
				// Empty string when no alert is pending.
				string text = string.Join("\n", alerts.ToArray());
				alerts.Clear();
				return text;
			}
		}

		/// <summary>The enabled rules of the log type: folders, then rule sets, then rules, each by priority.</summary>
		private List<RuleInfo> LoadRules()
		{
			List<RuleInfo> rules = new List<RuleInfo>();
			ProfilesManager pm = new ProfilesManager();
			RulesManager rm = new RulesManager();
			foreach (ProfileFolder folder in pm.GetProfileFoldersByType(profileType))
			{
				foreach (Profile profile in pm.GetProfiles(folder.Id))
				{
					foreach (RuleInfo rule in rm.GetRulesForProfile(profile.Id))
					{
						if (rule.Enabled)
							rules.Add(rule);
					}
				}
			}
			return rules;
		}

		/// <summary>Classifies one event, collects its alerts; true when it is to be archived.</summary>
		private bool Classify(ODBCRowWr row, List<RuleInfo> rules, List<FilterWr> filters,
			Dictionary<Guid, ActionProfile> byId, Dictionary<string, ActionProfile> byName)
		{
			RuleInfo rule = null;
			// First matching rule wins, so rule order decides classification.
			for (int k = 0; k < rules.Count; k++)
			{
				if (InTime(rules[k], row) && filters[k].IsMatch(row))
				{
					rule = rules[k];
					break;
				}
			}
			ActionProfile ap;
			// Unmatched events get level 0 and the default profile for importance 0; no such
			// profile means archive.
			if (rule == null)
			{
				SetInt(row, AlertLevelColumn, 0);
				byName.TryGetValue(RuleInfo.DefaultActionProfileName(0), out ap);
				return ap == null || ap.Archive;
			}
			SetInt(row, AlertLevelColumn, rule.Importance);
			int index = row.ColNameToIndex(RuleNameColumn);
			if (index >= 0)
				row.SetStringField(rule.Name, index);
			switch ((RuleInfo.ActionTypes)rule.ActionType)
			{
				// Ignored events skip threshold counting and alerts, and are not archived.
				case RuleInfo.ActionTypes.IgnoreEvent:
					return false;
				case RuleInfo.ActionTypes.UseDefaultAction:
					byName.TryGetValue(RuleInfo.DefaultActionProfileName(rule.Importance), out ap);
					break;
				default:
					byId.TryGetValue(rule.ActionProfileId, out ap);
					break;
			}
			// Threshold counts advance only when a profile was found.
			if (ap != null && ThresholdReached(rule, row))
				AddAlerts(ap, rule, row);
			bool archive = ap == null || ap.Archive;
			// Archived events of high or critical importance go to the graphics cache that the digest reads.
			if (archive && (rule.Importance == 3 || rule.Importance == 4))
				EvtManagers.GetGraphicsCacheMgr().AddImportantEvent(Field(row, "EVENTID").Length > 0 ? row.GetIntField("EVENTID") : 0, EventTime(row),
					Source(row), rule.Name, type.ToString(), rule.Importance);
			return archive;
		}

		/// <summary>The event's computer: COMPUTER, else SOURCE_COMPUTER, else the processor's computer.</summary>
		private string Source(ODBCRowWr row)
		{
			string source = Field(row, "COMPUTER");
			if (source.Length == 0)
				source = Field(row, "SOURCE_COMPUTER");
			return source.Length > 0 ? source : computer;
		}

		/// <summary>The event's date and time: EVENT_DATE and EVENT_TIME, else DATE and TIME.</summary>
		private static DateTime EventTime(ODBCRowWr row)
		{
			// EVENT_DATE's presence picks the prefix for both date and time.
			string prefix = row.ColNameToIndex("EVENT_DATE") >= 0 ? "EVENT_" : "";
			object date = row.GetFieldObject(prefix + "DATE", FieldTypeWr.ftDate), time = row.GetFieldObject(prefix + "TIME", FieldTypeWr.ftTime);
			// No date gives the current time; no time gives midnight of the date.
			return date == null ? DateTime.Now : ((DateTime)date).Date + (time == null ? TimeSpan.Zero : ((DateTime)time).TimeOfDay);
		}

		/// <summary>Normal operation time: work time needs IN_WORK_HOURS 1, non-work time 0.</summary>
		private static bool InTime(RuleInfo rule, ODBCRowWr row)
		{
			// Any other setting applies at all times.
			if (rule.NormalOperationalTime != NOTType.WorkTime && rule.NormalOperationalTime != NOTType.NonWorkTime)
				return true;
			int index = row.ColNameToIndex(WorkHoursColumn);
			// A missing or null IN_WORK_HOURS lets the rule apply.
			if (index < 0 || row.GetFieldObject(index, FieldTypeWr.ftInteger) == null)
				return true;
			bool inWork = row.GetIntField(index) != 0;
			return rule.NormalOperationalTime == NOTType.WorkTime ? inWork : !inWork;
		}

		/// <summary>
		/// Without a threshold every match alerts. With one, the match alerts when it is the
		/// ThresholdOccurrences-th within ThresholdInterval seconds (counting restarts then):
		/// mode 0 counts the same event (same id, source and computer fields), mode 1 any event of the rule.
		/// </summary>
		private bool ThresholdReached(RuleInfo rule, ODBCRowWr row)
		{
			// ThresholdOccurrences of 0 or 1 means no threshold.
			if (!rule.EnableThreshold || rule.ThresholdOccurrences <= 1)
				return true;
			// Mode 1 keys on the rule alone; mode 0 adds the event fields, a missing column adding
			// an empty part.
			string key = rule.Id.ToString();
			if (rule.ThresholdMode == 0)
			{
				foreach (string column in new string[] { "EVENTID", "SOURCE", "COMPUTER", "SOURCE_COMPUTER", "FACILITY", "SEVERITY", "TRAP_OID" })
					key += "|" + Field(row, column);
			}
			List<DateTime> times;
			if (!occurrences.TryGetValue(key, out times))
			{
				times = new List<DateTime>();
				// A key's list stays for the processor's life, emptied only by expiry or an alert.
				occurrences[key] = times;
			}
			DateTime now = DateTime.Now;
			// Example: 3 occurrences in 60 seconds. Matches at 0, 30 and 90 s: at 90 the entry
			// from 0 (90 s old) goes, the one from 30 (exactly 60 s) stays, count 2, no alert.
			times.RemoveAll(delegate(DateTime t) { return (now - t).TotalSeconds > rule.ThresholdInterval; });
			times.Add(now);
			if (times.Count < rule.ThresholdOccurrences)
				return false;
			// After an alert a full ThresholdOccurrences is needed again.
			times.Clear();
			return true;
		}

		#region Alerts

		private void AddAlerts(ActionProfile ap, RuleInfo rule, ODBCRowWr row)
		{
			// Fields are read once and shared by every alert type.
			Dictionary<string, string> fields = Fields(row);
			string source = Source(row);
			string summary = string.Format("{0} event from {1} (rule \"{2}\")", LevelName(rule.Importance), source, rule.Name);

			if (ap.SendEmailNotification)
			{
				StringBuilder body = new StringBuilder();
				// Without a template the body is the summary plus every field.
				if (emailMessage.Length > 0)
					body.Append(Fill(emailMessage, fields));
				else
				{
					body.AppendLine(summary + ".");
					foreach (KeyValuePair<string, string> f in fields)
						body.AppendLine(f.Key + ": " + f.Value);
				}
				string subject = Fill(emailSubject.Length > 0 ? emailSubject : "EventsManager alert", fields);
				alerts.Add("<alert type=\"email\">\n" + Recipients(ap.EmailNotificationUsers, ap.EmailNotificationGroups)
					+ Element("message_subject", subject) + Element("body", body.ToString())
					+ Element("send_html_email", emailHtml ? "true" : "false") + "</alert>");
			}
			if (ap.SendSMSNotification)
			{
				alerts.Add("<alert type=\"sms\">\n" + Recipients(ap.SmsMessageUsers, ap.SmsMessageGroups)
					+ Element("body", smsMessage.Length > 0 ? Fill(smsMessage, fields) : summary) + "</alert>");
			}
			if (ap.SendNetMessage)
			{
				alerts.Add("<alert type=\"network\">\n" + Recipients(ap.NetMessageUsers, ap.NetMessageGroups)
					+ Element("body", netMessage.Length > 0 ? Fill(netMessage, fields) : summary) + "</alert>");
			}
			if (ap.SendSNMPTrapsAlert)
			{
				StringBuilder sb = new StringBuilder("<alert type=\"snmp\">\n");
				sb.Append(Element("body", snmpMessage.Length > 0 ? Fill(snmpMessage, fields) : summary));
				sb.Append("<fields>");
				foreach (KeyValuePair<string, string> f in fields)
					sb.Append("<field>" + Element("name", f.Key.ToLowerInvariant()) + Element("value", f.Value) + "</field>");
				sb.Append("</fields>\n");
				sb.Append(Element("logType", SnmpLogType()));
				sb.Append("</alert>");
				alerts.Add(sb.ToString());
			}
			// A failing start is logged; alerts already queued for this event stay.
			if (ap.RunFile && !string.IsNullOrEmpty(ap.RunFilePath))
			{
				try
				{
					Process.Start(ap.RunFilePath);
				}
				catch (Exception ex)
				{
					LANDETROLog.LogWarning("Rule {0}: cannot run {1}: {2}", rule.Name, ap.RunFilePath, ex.Message);
				}
			}
		}

		private static string Recipients(List<Guid> users, List<Guid> groups)
		{
			return "<users>" + Ids(users) + "</users>\n<groups>" + Ids(groups) + "</groups>\n";
		}

		/// <summary>Ids joined by "," (the Alerter's form).</summary>
		private static string Ids(List<Guid> ids)
		{
			List<string> s = new List<string>();
			// A null list gives an empty element.
			if (ids != null)
				foreach (Guid id in ids)
					s.Add(id.ToString());
			return string.Join(",", s.ToArray());
		}

		/// <summary>An element with escaped text; never empty (the Alerter reads its first child).</summary>
		private static string Element(string name, string text)
		{
			if (string.IsNullOrEmpty(text))
				text = " ";
			// SecurityElement.Escape turns <, >, &, " and ' into entities.
			return "<" + name + ">" + SecurityElement.Escape(text) + "</" + name + ">\n";
		}

		/// <summary>%NAME% of each field (upper case) replaced by its value.</summary>
		private static string Fill(string template, Dictionary<string, string> fields)
		{
			// Replacement is case-sensitive; placeholders with no field stay as they are. Example:
			// "%COMPUTER% down" with COMPUTER = SRV1 gives "SRV1 down".
			foreach (KeyValuePair<string, string> f in fields)
				template = template.Replace("%" + f.Key.ToUpperInvariant() + "%", f.Value);
			return template;
		}

		private Dictionary<string, string> Fields(ODBCRowWr row)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (string column in FieldNames())
			{
				int index = row.ColNameToIndex(column);
				// Absent or null columns are left out, so their placeholders stay unreplaced.
				if (index >= 0 && row.GetFieldObject(index, FieldTypeWr.ftString) != null)
					fields[column] = row.GetStringField(index);
			}
			return fields;
		}

		/// <summary>The columns of the log type's events that alerts show.</summary>
		private string[] FieldNames()
		{
			switch (profileType)
			{
				case ProfileType.Syslog:
					return new string[] { "SOURCE_COMPUTER", "FACILITY", "SEVERITY", "SOURCE_PROCESS", "MESSAGE", "RAW_MESSAGE", "DATE", "TIME", "RULE_NAME", "PC_ALERT_LEVEL" };
				case ProfileType.W3C:
					return new string[] { "SOURCE_COMPUTER", "DATE", "TIME", "EXTRA_FIELDS", "RULE_NAME", "PC_ALERT_LEVEL" };
				case ProfileType.SQLServer:
					return new string[] { "SOURCE_COMPUTER", "TEXT_DATA", "START_TIME", "DATE", "TIME", "RULE_NAME", "PC_ALERT_LEVEL" };
				case ProfileType.SNMP:
					return new string[] { "SOURCE_COMPUTER", "TRAP_OID", "COMMUNITY_STRING", "SNMP_VERSION", "TYPE_GENERIC", "TYPE_SPECIFIC", "TRAP_DATA", "DATE", "TIME", "RULE_NAME", "PC_ALERT_LEVEL" };
				case ProfileType.Oracle:
					return new string[] { "SOURCE_COMPUTER", "OS_USERNAME", "USERNAME", "TERMINAL", "USERHOST", "ACTION_NAME", "RETURNCODE", "OBJ_NAME", "TIMESTAMP", "RULE_NAME", "PC_ALERT_LEVEL" };
				default:
					return new string[] { "COMPUTER", "LOG_NAME", "EVENTID", "SOURCE", "CATEGORY", "TYPE", "USERNAME", "EVENT_DATE", "EVENT_TIME", "RULE_NAME", "PC_ALERT_LEVEL" };
			}
		}

		/// <summary>The Alerter's SNMP log type names.</summary>
		private string SnmpLogType()
		{
			switch (profileType)
			{
				case ProfileType.Syslog: return "syslog";
				case ProfileType.W3C: return "w3c";
				case ProfileType.SQLServer: return "sql";
				case ProfileType.SNMP: return "snmp";
				case ProfileType.Oracle: return "oracle";
				default: return "evt";
			}
		}

		private static string LevelName(int importance)
		{
			switch (importance)
			{
				case 1: return "Low";
				case 2: return "Medium";
				case 3: return "High";
				case 4: return "Critical";
				case 5: return "Noise";
				// Importance 0 and any value outside 1–5 show as Unclassified.
				default: return "Unclassified";
			}
		}

		#endregion

		private static string Field(ODBCRowWr row, string column)
		{
			int index = row.ColNameToIndex(column);
			// A missing column reads as an empty string.
			return index < 0 ? "" : row.GetStringField(index);
		}

		private static void SetInt(ODBCRowWr row, string column, int value)
		{
			int index = row.ColNameToIndex(column);
			if (index >= 0)
				row.SetIntField(value, index);
		}
	}
}
