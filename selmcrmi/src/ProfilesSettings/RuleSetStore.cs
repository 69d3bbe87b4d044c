using System;
using System.Collections.Generic;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.ProfilesSettings
{
	/// <summary>
	/// Where the processing rules live in the settings tree (ESM Settings.Processing, file
	/// toolcfg_processing.xml):
	///   Rule Folders.&lt;id&gt;                          folders (Name, Type, Priority)
	///   Action Profiles.&lt;id&gt;                       action profiles
	///   Rule Sets.&lt;Type&gt; Rule Sets.&lt;id&gt;            rule sets (Name, Description, FolderId, Priority, Type);
	///        .Rules.&lt;id&gt;                         their rules, each with its Filter.Lines
	/// The "Rule Sets.&lt;Type&gt; Rule Sets" objects are the ones NSESMSettings.NSProcessing.NSRuleSets
	/// .NS&lt;Type&gt;RuleSets.O_&lt;Type&gt;RuleSets._DObj stands for: LookupObjectById(rule set id) finds the
	/// rule set there, and its LastModTime is the last change to it or its rules. Objects carry
	/// their item's id (DObj.Id) and are named by it.
	/// </summary>
	internal static class RuleSetStore
	{
		public const string ProcessingPath = "ESM Settings.Processing";
		public const string FoldersPath = ProcessingPath + ".Rule Folders";
		public const string ActionProfilesPath = ProcessingPath + ".Action Profiles";
		public const string RuleSetsPath = ProcessingPath + ".Rule Sets";
		public const string RulesObj = "Rules";

		public static readonly object Sync = new object();

		/// <summary>The "Rule Sets" child that keeps the rule sets of a log type.</summary>
		public static string RuleSetsName(ProfileType type)
		{
			switch (type)
			{
				case ProfileType.Windows: return "Windows Rule Sets";
				case ProfileType.W3C: return "W3C Rule Sets";
				case ProfileType.Syslog: return "Syslog Rule Sets";
				case ProfileType.SQLServer: return "SQL Rule Sets";
				case ProfileType.SNMP: return "SNMP Rule Sets";
				case ProfileType.Oracle: return "Oracle Rule Sets";
				default: return "Other Rule Sets";
			}
		}

		public static DObj RuleSets(ProfileType type)
		{
			return ConfigMgr.LocObj(RuleSetsPath + "." + RuleSetsName(type));
		}

		public static DObj Folders
		{
			get { return ConfigMgr.LocObj(FoldersPath); }
		}

		public static DObj ActionProfiles
		{
			get { return ConfigMgr.LocObj(ActionProfilesPath); }
		}

		/// <summary>Every rule set object of every log type.</summary>
		public static List<DObj> AllRuleSets()
		{
			List<DObj> result = new List<DObj>();
			foreach (DObj type in ConfigMgr.LocObj(RuleSetsPath).Objs.Values)
				result.AddRange(type.Objs.Values);
			return result;
		}

		public static DObj FindRuleSet(Guid id)
		{
			foreach (DObj type in ConfigMgr.LocObj(RuleSetsPath).Objs.Values)
			{
				DObj o;
				if (type.Objs.TryGetValue(id.ToString(), out o))
					return o;
			}
			return null;
		}

		/// <summary>The rule's object and (out) its rule set's; null when there is no such rule.</summary>
		public static DObj FindRule(Guid id, out DObj ruleSet)
		{
			foreach (DObj rs in AllRuleSets())
			{
				DObj rules;
				DObj o;
				if (rs.Objs.TryGetValue(RulesObj, out rules) && rules.Objs.TryGetValue(id.ToString(), out o))
				{
					ruleSet = rs;
					return o;
				}
			}
			ruleSet = null;
			return null;
		}

		/// <summary>Marks the rule set changed (the page's "last modified") and writes the settings.</summary>
		public static void Changed(DObj ruleSet)
		{
			if (ruleSet != null)
				ruleSet.LastModTime = DateTime.Now;
			ConfigMgr.FlushSettings();
		}
	}
}
