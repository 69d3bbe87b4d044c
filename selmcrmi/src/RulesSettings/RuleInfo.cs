using System;
using System.Collections.Generic;
using selmcrmi.ESMSettings.Data;
using selmcrmi.FiltersSettings;
using selmcrmi.ProfilesSettings;

namespace selmcrmi.RulesSettings
{
	/// <summary>
	/// A processing rule of a rule set: the filter an event must match, the classification it then
	/// gets (Importance = PC_ALERT_LEVEL: 1 low, 2 medium, 3 high, 4 critical, 5 noise), the actions
	/// (ActionType) and the threshold.
	/// </summary>
	public class RuleInfo
	{
		/// <summary>Values of ActionType.</summary>
		public enum ActionTypes
		{
			IgnoreEvent = 0,
			UseDefaultAction = 1,
			UseProfileAction = 2
		}

		internal const string FilterObj = "Filter";

		public Guid Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public Guid ProfileId { get; set; }
		public int Priority { get; set; }
		public bool Enabled { get; set; }
		public int Importance { get; set; }
		/// <summary>An ActionTypes value.</summary>
		public int ActionType { get; set; }
		public Guid ActionProfileId { get; set; }

		/// <summary>
		/// The actions the rule takes: null when it ignores the event, the default classification
		/// profile of its Importance ("&lt;!Critical!&gt;" ...) for default actions, else its own profile.
		/// </summary>
		public ActionProfile ActionProfile
		{
			get
			{
				ProfilesManager pm = new ProfilesManager();
				switch ((ActionTypes)ActionType)
				{
					case ActionTypes.IgnoreEvent:
						return null;
					case ActionTypes.UseDefaultAction:
						return pm.GetActionProfileByName(DefaultActionProfileName(Importance));
					default:
						return pm.GetActionProfileById(ActionProfileId);
				}
			}
		}

		/// <summary>The default classification profile of an importance (PC_ALERT_LEVEL).</summary>
		public static string DefaultActionProfileName(int importance)
		{
			switch (importance)
			{
				case 4: return "<!Critical!>";
				case 3: return "<!High!>";
				case 2: return "<!Medium!>";
				case 1: return "<!Low!>";
				case 5: return "<!Noise!>";
				default: return "<!Unclassified!>";
			}
		}
		public NOTType NormalOperationalTime { get; set; }
		public bool EnableThreshold { get; set; }
		/// <summary>Seconds.</summary>
		public int ThresholdInterval { get; set; }
		public int ThresholdOccurrences { get; set; }
		/// <summary>0: occurrences of the same event; 1: occurrences of any event the rule matches.</summary>
		public int ThresholdMode { get; set; }
		public Filter Filter { get; set; }
		/// <summary>The rule editor's own form of the condition (serialized).</summary>
		public string Tag { get; set; }
		public List<Guid> EventsLogsIds { get; set; }
		public List<string> W3CFolders { get; set; }
		public RuleType Type { get; set; }

		public RuleInfo()
		{
			Name = "";
			Description = "";
			Enabled = true;
			Filter = new Filter();
			Tag = "";
			EventsLogsIds = new List<Guid>();
			W3CFolders = new List<string>();
		}

		internal void Save(DObj o)
		{
			o.Id = Id;
			o["Name"] = Name ?? "";
			o["Description"] = Description ?? "";
			o["ProfileId"] = ProfileId.ToString();
			o["Priority"] = Priority.ToString();
			o["Enabled"] = StoreUtil.Bool(Enabled);
			o["Importance"] = Importance.ToString();
			o["ActionType"] = ActionType.ToString();
			o["ActionProfileId"] = ActionProfileId.ToString();
			o["NormalOperationalTime"] = ((int)NormalOperationalTime).ToString();
			o["EnableThreshold"] = StoreUtil.Bool(EnableThreshold);
			o["ThresholdInterval"] = ThresholdInterval.ToString();
			o["ThresholdOccurrences"] = ThresholdOccurrences.ToString();
			o["ThresholdMode"] = ThresholdMode.ToString();
			o["Tag"] = Tag ?? "";
			o["EventsLogsIds"] = ActionProfile.JoinIds(EventsLogsIds);
			o["W3CFolders"] = W3CFolders == null ? "" : string.Join("\n", W3CFolders.ToArray());
			o["Type"] = ((int)Type).ToString();
			o.RemoveObj(FilterObj);
			if (Filter != null)
			{
				DObj fo = new DObj(FilterObj, Filter.Id);
				Filter.Save(fo);
				o.AddObj(fo);
			}
		}

		internal static RuleInfo Load(DObj o)
		{
			RuleInfo r = new RuleInfo();
			r.Id = o.Id;
			r.Name = o["Name"] ?? "";
			r.Description = o["Description"] ?? "";
			r.ProfileId = StoreUtil.GetGuid(o, "ProfileId");
			r.Priority = StoreUtil.GetInt(o, "Priority", 0);
			r.Enabled = StoreUtil.GetBool(o, "Enabled", true);
			r.Importance = StoreUtil.GetInt(o, "Importance", 0);
			r.ActionType = StoreUtil.GetInt(o, "ActionType", 0);
			r.ActionProfileId = StoreUtil.GetGuid(o, "ActionProfileId");
			r.NormalOperationalTime = (NOTType)StoreUtil.GetInt(o, "NormalOperationalTime", 0);
			r.EnableThreshold = StoreUtil.GetBool(o, "EnableThreshold", false);
			r.ThresholdInterval = StoreUtil.GetInt(o, "ThresholdInterval", 0);
			r.ThresholdOccurrences = StoreUtil.GetInt(o, "ThresholdOccurrences", 0);
			r.ThresholdMode = StoreUtil.GetInt(o, "ThresholdMode", 0);
			r.Tag = o["Tag"] ?? "";
			r.EventsLogsIds = ActionProfile.SplitIds(o["EventsLogsIds"]);
			string folders = o["W3CFolders"];
			r.W3CFolders = string.IsNullOrEmpty(folders) ? new List<string>() : new List<string>(folders.Split('\n'));
			r.Type = (RuleType)StoreUtil.GetInt(o, "Type", 0);
			DObj fo;
			if (o.Objs.TryGetValue(FilterObj, out fo))
				r.Filter = Filter.Load(fo);
			return r;
		}
	}
}
