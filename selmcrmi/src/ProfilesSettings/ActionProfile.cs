using System;
using System.Collections.Generic;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.ProfilesSettings
{
	/// <summary>
	/// What to do with an event a rule classifies: archive it, alert users and groups by e-mail,
	/// network message or SMS, send an SNMP trap, run a file. The default classification profiles
	/// are named "&lt;!Critical!&gt;", "&lt;!High!&gt;", "&lt;!Medium!&gt;", "&lt;!Low!&gt;",
	/// "&lt;!Unclassified!&gt;", "&lt;!Noise!&gt;" (IsDefaultProfile).
	/// </summary>
	public class ActionProfile
	{
		/// <summary>
		/// Id starts as Guid.Empty, and ProfilesManager.AddActionProfile gives it a new id then.
		/// </summary>
		public Guid Id { get; set; }
		public string Name { get; set; }
		public bool IsDefaultProfile { get; set; }
		public bool Archive { get; set; }
		public bool SendEmailNotification { get; set; }
		public List<Guid> EmailNotificationUsers { get; set; }
		public List<Guid> EmailNotificationGroups { get; set; }
		public bool SendNetMessage { get; set; }
		public List<Guid> NetMessageUsers { get; set; }
		public List<Guid> NetMessageGroups { get; set; }
		public bool SendSMSNotification { get; set; }
		public List<Guid> SmsMessageUsers { get; set; }
		public List<Guid> SmsMessageGroups { get; set; }
		public bool RunFile { get; set; }
		public string RunFilePath { get; set; }
		public bool SendSNMPTrapsAlert { get; set; }

		public ActionProfile()
		{
			Name = "";
			// A new profile archives by default, and Load also reads a missing Archive key as
			// true.
			Archive = true;
			// The id lists start empty rather than null.
			EmailNotificationUsers = new List<Guid>();
			EmailNotificationGroups = new List<Guid>();
			NetMessageUsers = new List<Guid>();
			NetMessageGroups = new List<Guid>();
			SmsMessageUsers = new List<Guid>();
			SmsMessageGroups = new List<Guid>();
			RunFilePath = "";
		}

		internal void Save(DObj o)
		{
			o.Id = Id;
			o["Name"] = Name ?? "";
			o["IsDefaultProfile"] = StoreUtil.Bool(IsDefaultProfile);
			o["Archive"] = StoreUtil.Bool(Archive);
			o["SendEmailNotification"] = StoreUtil.Bool(SendEmailNotification);
			o["EmailNotificationUsers"] = JoinIds(EmailNotificationUsers);
			o["EmailNotificationGroups"] = JoinIds(EmailNotificationGroups);
			o["SendNetMessage"] = StoreUtil.Bool(SendNetMessage);
			o["NetMessageUsers"] = JoinIds(NetMessageUsers);
			o["NetMessageGroups"] = JoinIds(NetMessageGroups);
			o["SendSMSNotification"] = StoreUtil.Bool(SendSMSNotification);
			o["SmsMessageUsers"] = JoinIds(SmsMessageUsers);
			o["SmsMessageGroups"] = JoinIds(SmsMessageGroups);
			o["RunFile"] = StoreUtil.Bool(RunFile);
			o["RunFilePath"] = RunFilePath ?? "";
			o["SendSNMPTrapsAlert"] = StoreUtil.Bool(SendSNMPTrapsAlert);
		}

		internal static ActionProfile Load(DObj o)
		{
			ActionProfile p = new ActionProfile();
			p.Id = o.Id;
			p.Name = o["Name"] ?? "";
			p.IsDefaultProfile = StoreUtil.GetBool(o, "IsDefaultProfile", false);
			p.Archive = StoreUtil.GetBool(o, "Archive", true);
			p.SendEmailNotification = StoreUtil.GetBool(o, "SendEmailNotification", false);
			p.EmailNotificationUsers = SplitIds(o["EmailNotificationUsers"]);
			p.EmailNotificationGroups = SplitIds(o["EmailNotificationGroups"]);
			p.SendNetMessage = StoreUtil.GetBool(o, "SendNetMessage", false);
			p.NetMessageUsers = SplitIds(o["NetMessageUsers"]);
			p.NetMessageGroups = SplitIds(o["NetMessageGroups"]);
			p.SendSMSNotification = StoreUtil.GetBool(o, "SendSMSNotification", false);
			p.SmsMessageUsers = SplitIds(o["SmsMessageUsers"]);
			p.SmsMessageGroups = SplitIds(o["SmsMessageGroups"]);
			p.RunFile = StoreUtil.GetBool(o, "RunFile", false);
			p.RunFilePath = o["RunFilePath"] ?? "";
			p.SendSNMPTrapsAlert = StoreUtil.GetBool(o, "SendSNMPTrapsAlert", false);
			return p;
		}

		/// <summary>Ids joined with "," (the form of the Alerter's users and groups elements).</summary>
		internal static string JoinIds(List<Guid> ids)
		{
			// A null list is stored as "", which SplitIds reads back as an empty list.
			if (ids == null)
				return "";
			List<string> s = new List<string>();
			foreach (Guid id in ids)
				s.Add(id.ToString());
			return string.Join(",", s.ToArray());
		}

		internal static List<Guid> SplitIds(string s)
		{
			List<Guid> ids = new List<Guid>();
			if (string.IsNullOrEmpty(s))
				return ids;
			// Accepts ';' as well as ',' and blanks around ids, so "a; b" gives two parts.
			foreach (string part in s.Split(';', ','))
			{
				string t = part.Trim();
				if (t.Length == 0)
					continue;
				// An id that does not parse is dropped, so the rest of the list still loads.
				try { ids.Add(new Guid(t)); }
				catch (FormatException) { }
			}
			return ids;
		}
	}
}
