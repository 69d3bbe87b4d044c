using System;
using System.Collections.Generic;
using selmcrmi.ESMSettings.Data;
using selmcrmi.ProfilesSettings;

namespace selmcrmi.RulesSettings
{
	/// <summary>
	/// The rules of the rule sets, kept inside their rule set's settings object (see RuleSetStore).
	/// Lower Priority numbers come first.
	/// </summary>
	public class RulesManager
	{
		public List<RuleInfo> GetRulesForProfile(Guid profileId)
		{
			List<RuleInfo> result = new List<RuleInfo>();
			lock (RuleSetStore.Sync)
			{
				DObj rs = RuleSetStore.FindRuleSet(profileId);
				DObj rules;
				if (rs == null || !rs.Objs.TryGetValue(RuleSetStore.RulesObj, out rules))
					return result;
				foreach (DObj o in rules.Objs.Values)
					result.Add(Load(o, profileId));
			}
			result.Sort(delegate(RuleInfo a, RuleInfo b) { return a.Priority.CompareTo(b.Priority); });
			return result;
		}

		public RuleInfo GetRuleById(Guid id)
		{
			lock (RuleSetStore.Sync)
			{
				DObj rs;
				DObj o = RuleSetStore.FindRule(id, out rs);
				return o == null ? null : Load(o, rs.Id);
			}
		}

		/// <summary>Adds the rule to its rule set (rule.ProfileId); a new id is given when it has none.</summary>
		public void AddRule(RuleInfo rule)
		{
			lock (RuleSetStore.Sync)
			{
				DObj rs = RuleSetStore.FindRuleSet(rule.ProfileId);
				if (rs == null)
				{
					LANDETROLog.LogError("Cannot add rule {0}: no rule set {1}", rule.Name, rule.ProfileId);
					return;
				}
				if (rule.Id == Guid.Empty)
					rule.Id = Guid.NewGuid();
				DObj o = new DObj(rule.Id.ToString(), rule.Id);
				rule.Save(o);
				rs.LookupOrCreateTLObjectByName(RuleSetStore.RulesObj).AddObj(o);
				RuleSetStore.Changed(rs);
			}
		}

		/// <summary>Stores the rule's values in place (its rule set stays the one it is in: MoveRule moves it).</summary>
		public void UpdateRule(RuleInfo rule)
		{
			lock (RuleSetStore.Sync)
			{
				DObj rs;
				DObj o = RuleSetStore.FindRule(rule.Id, out rs);
				if (o == null)
					return;
				rule.Save(o);
				o["ProfileId"] = rs.Id.ToString();
				RuleSetStore.Changed(rs);
			}
		}

		public void DeleteRule(RuleInfo rule)
		{
			lock (RuleSetStore.Sync)
			{
				DObj rs;
				DObj o = RuleSetStore.FindRule(rule.Id, out rs);
				if (o == null)
					return;
				rs.Objs[RuleSetStore.RulesObj].RemoveObj(o.Name);
				RuleSetStore.Changed(rs);
			}
		}

		/// <summary>Adds a copy of rule (new ids) named newName at the end of rule set profileId.</summary>
		public void DuplicateRule(Guid profileId, RuleInfo rule, string newName)
		{
			RuleInfo copy = Copy(rule);
			copy.Name = newName;
			copy.ProfileId = profileId;
			copy.Priority = GetMaxPriorityForProfile(profileId) + 1;
			AddRule(copy);
		}

		/// <summary>Moves the rule into rule set profileId.</summary>
		public void MoveRule(Guid ruleId, Guid profileId)
		{
			lock (RuleSetStore.Sync)
			{
				DObj from;
				DObj o = RuleSetStore.FindRule(ruleId, out from);
				DObj to = RuleSetStore.FindRuleSet(profileId);
				if (o == null || to == null || from == to)
					return;
				from.Objs[RuleSetStore.RulesObj].RemoveObj(o.Name);
				o["ProfileId"] = profileId.ToString();
				to.LookupOrCreateTLObjectByName(RuleSetStore.RulesObj).AddObj(o);
				RuleSetStore.Changed(from);
				RuleSetStore.Changed(to);
			}
		}

		/// <summary>The highest rule priority in the rule set, 0 when it has no rules.</summary>
		public int GetMaxPriorityForProfile(Guid profileId)
		{
			int max = 0;
			foreach (RuleInfo r in GetRulesForProfile(profileId))
				max = Math.Max(max, r.Priority);
			return max;
		}

		/// <summary>True when a rule of that type has that name (case-insensitive).</summary>
		public bool CheckIfRuleExists(RuleType type, string name)
		{
			lock (RuleSetStore.Sync)
			{
				foreach (DObj rs in RuleSetStore.AllRuleSets())
				{
					DObj rules;
					if (!rs.Objs.TryGetValue(RuleSetStore.RulesObj, out rules))
						continue;
					foreach (DObj o in rules.Objs.Values)
					{
						if (StoreUtil.GetInt(o, "Type", 0) == (int)type && string.Equals(o["Name"], name, StringComparison.OrdinalIgnoreCase))
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>A deep copy with new ids (rule, filter and lines).</summary>
		internal static RuleInfo Copy(RuleInfo rule)
		{
			DObj tmp = new DObj("copy");
			rule.Save(tmp);
			RuleInfo copy = RuleInfo.Load(tmp);
			copy.Id = Guid.NewGuid();
			copy.Filter.Id = Guid.NewGuid();
			foreach (FiltersSettings.FilterLine line in copy.Filter.Lines.Lines)
			{
				line.Id = Guid.NewGuid();
				line.IdFilter = copy.Filter.Id;
			}
			return copy;
		}

		private static RuleInfo Load(DObj o, Guid profileId)
		{
			RuleInfo r = RuleInfo.Load(o);
			r.ProfileId = profileId;
			return r;
		}
	}
}
