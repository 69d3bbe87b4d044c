using System;
using System.Collections.Generic;
using System.Xml;
using selmcrmi.ESMSettings.Data;
using selmcrmi.RulesSettings;

namespace selmcrmi.ProfilesSettings
{
	/// <summary>
	/// Rule-set folders, rule sets and action profiles, kept in the settings tree (see
	/// RuleSetStore). Lower Priority numbers come first.
	/// </summary>
	public class ProfilesManager
	{
		/// <summary>
		/// Import does not check this root name; it only reads the root's child elements.
		/// </summary>
		private const string ExportElement = "ProcessingRulesExport";

		#region Folders

		public List<ProfileFolder> GetProfileFolders()
		{
			List<ProfileFolder> result = new List<ProfileFolder>();
			lock (RuleSetStore.Sync)
			{
				foreach (DObj o in RuleSetStore.Folders.Objs.Values)
					result.Add(ProfileFolder.Load(o));
			}
			// The sort runs on the loaded copies after the lock. Equal priorities have no fixed
			// order because List.Sort is not stable.
			result.Sort(delegate(ProfileFolder a, ProfileFolder b) { return a.Priority.CompareTo(b.Priority); });
			return result;
		}

		public List<ProfileFolder> GetProfileFoldersByType(ProfileType type)
		{
			return GetProfileFolders().FindAll(delegate(ProfileFolder f) { return f.Type == type; });
		}

		public ProfileFolder GetFolderById(Guid id)
		{
			return GetProfileFolders().Find(delegate(ProfileFolder f) { return f.Id == id; });
		}

		public ProfileFolder GetFolderByName(string name, ProfileType type)
		{
			return GetProfileFoldersByType(type).Find(delegate(ProfileFolder f) { return SameName(f.Name, name); });
		}

		public void AddProfileFolder(ProfileFolder folder)
		{
			lock (RuleSetStore.Sync)
			{
				if (folder.Id == Guid.Empty)
					folder.Id = Guid.NewGuid();
				// The settings object is named by the id string, which is how Update and Delete
				// find it.
				DObj o = new DObj(folder.Id.ToString(), folder.Id);
				folder.Save(o);
				RuleSetStore.Folders.AddObj(o);
				ConfigMgr.FlushSettings();
			}
		}

		public void UpdateProfileFolder(ProfileFolder folder)
		{
			lock (RuleSetStore.Sync)
			{
				DObj o;
				// An unknown id is ignored, and nothing is added.
				if (!RuleSetStore.Folders.Objs.TryGetValue(folder.Id.ToString(), out o))
					return;
				folder.Save(o);
				ConfigMgr.FlushSettings();
			}
		}

		/// <summary>Deletes the folder with its rule sets and their rules.</summary>
		public void DeleteProfileFolder(ProfileFolder folder)
		{
			lock (RuleSetStore.Sync)
			{
				// GetProfiles takes RuleSetStore.Sync again on this thread. C# lock is reentrant,
				// so this does not deadlock.
				foreach (Profile p in GetProfiles(folder.Id))
					RuleSetStore.RuleSets(p.Type).RemoveObj(p.Id.ToString());
				RuleSetStore.Folders.RemoveObj(folder.Id.ToString());
				ConfigMgr.FlushSettings();
			}
		}

		public int GetMaxPriorityForFolders(ProfileType type)
		{
			// Starting at 0 gives an empty type 0, so the first new folder gets priority 1.
			int max = 0;
			foreach (ProfileFolder f in GetProfileFoldersByType(type))
				max = Math.Max(max, f.Priority);
			return max;
		}

		/// <summary>True when another folder (id other than skipId) of that type has that name.</summary>
		public bool CheckIfRuleFolderExists(string name, ProfileType type, Guid skipId)
		{
			return GetProfileFoldersByType(type).Exists(delegate(ProfileFolder f) { return f.Id != skipId && SameName(f.Name, name); });
		}

		#endregion

		#region Rule sets

		/// <summary>The rule sets of a folder.</summary>
		public List<Profile> GetProfiles(Guid folderId)
		{
			return AllProfiles().FindAll(delegate(Profile p) { return p.FolderId == folderId; });
		}

		public Profile GetProfileById(Guid id)
		{
			lock (RuleSetStore.Sync)
			{
				DObj o = RuleSetStore.FindRuleSet(id);
				// Returns null when no rule set of any type has that id.
				return o == null ? null : Profile.Load(o);
			}
		}

		public Profile GetProfileByName(string name, ProfileType type)
		{
			return AllProfiles().Find(delegate(Profile p) { return p.Type == type && SameName(p.Name, name); });
		}

		public void AddProfile(Profile profile, Guid folderId)
		{
			lock (RuleSetStore.Sync)
			{
				if (profile.Id == Guid.Empty)
					profile.Id = Guid.NewGuid();
				// The folderId argument replaces whatever profile.FolderId held.
				profile.FolderId = folderId;
				DObj o = new DObj(profile.Id.ToString(), profile.Id);
				profile.Save(o);
				// The rules child is created at once, so every added rule set has one.
				o.LookupOrCreateTLObjectByName(RuleSetStore.RulesObj);
				RuleSetStore.RuleSets(profile.Type).AddObj(o);
				RuleSetStore.Changed(o);
			}
		}

		public void UpdateProfile(Profile profile, Guid folderId)
		{
			lock (RuleSetStore.Sync)
			{
				DObj o = RuleSetStore.FindRuleSet(profile.Id);
				if (o == null)
					return;
				profile.FolderId = folderId;
				profile.Save(o);
				RuleSetStore.Changed(o);
			}
		}

		/// <summary>Deletes the rule set and its rules.</summary>
		public void DeleteProfile(Profile profile)
		{
			lock (RuleSetStore.Sync)
			{
				DObj o = RuleSetStore.FindRuleSet(profile.Id);
				if (o == null)
					return;
				// The rule set is removed from whatever parent holds it, so its type need not be
				// known.
				o.Parent.RemoveObj(o.Name);
				ConfigMgr.FlushSettings();
			}
		}

		/// <summary>Adds a copy of the rule set with copies of its rules, last in folder folderId.</summary>
		public void DuplicateProfile(Profile profile, Guid folderId)
		{
			RulesManager rm = new RulesManager();
			List<RuleInfo> rules = rm.GetRulesForProfile(profile.Id);
			Profile copy = new Profile();
			copy.Name = profile.Name;
			copy.Description = profile.Description;
			copy.Type = profile.Type;
			// With priorities 1, 2 and 5 in the folder, the copy gets 6 and lists last.
			copy.Priority = GetMaxPriorityForFolder(folderId) + 1;
			// AddProfile gives copy a new id, because its id is still empty, and the copied rules
			// then point to that id.
			AddProfile(copy, folderId);
			foreach (RuleInfo rule in rules)
			{
				RuleInfo r = RulesManager.Copy(rule);
				r.ProfileId = copy.Id;
				rm.AddRule(r);
			}
		}

		public void MoveProfile(Guid profileId, Guid folderId)
		{
			lock (RuleSetStore.Sync)
			{
				DObj o = RuleSetStore.FindRuleSet(profileId);
				if (o == null)
					return;
				// Only FolderId changes; the rule set keeps its Priority.
				o["FolderId"] = folderId.ToString();
				RuleSetStore.Changed(o);
			}
		}

		public int GetMaxPriorityForFolder(Guid folderId)
		{
			// An empty folder gives 0, so its first rule set gets 1.
			int max = 0;
			foreach (Profile p in GetProfiles(folderId))
				max = Math.Max(max, p.Priority);
			return max;
		}

		/// <summary>True when another rule set (id other than skipId) of that type has that name.</summary>
		public bool CheckIfRuleSetExists(string name, ProfileType type, Guid skipId)
		{
			return AllProfiles().Exists(delegate(Profile p) { return p.Type == type && p.Id != skipId && SameName(p.Name, name); });
		}

		private List<Profile> AllProfiles()
		{
			List<Profile> result = new List<Profile>();
			lock (RuleSetStore.Sync)
			{
				foreach (DObj o in RuleSetStore.AllRuleSets())
					result.Add(Profile.Load(o));
			}
			result.Sort(delegate(Profile a, Profile b) { return a.Priority.CompareTo(b.Priority); });
			return result;
		}

		#endregion

		#region Action profiles

		/// <summary>The action profiles rules can use (not the default classification ones).</summary>
		public List<ActionProfile> GetActionProfiles()
		{
			return AllActionProfiles().FindAll(delegate(ActionProfile p) { return !p.IsDefaultProfile; });
		}

		/// <summary>The default classification profiles ("&lt;!Critical!&gt;" ... "&lt;!Noise!&gt;").</summary>
		public List<ActionProfile> GetConfigActionProfiles()
		{
			return AllActionProfiles().FindAll(delegate(ActionProfile p) { return p.IsDefaultProfile; });
		}

		public ActionProfile GetActionProfileById(Guid id)
		{
			return AllActionProfiles().Find(delegate(ActionProfile p) { return p.Id == id; });
		}

		public ActionProfile GetActionProfileByName(string name)
		{
			// The first match wins. This list is not sorted, so the order is that of the settings
			// tree.
			return AllActionProfiles().Find(delegate(ActionProfile p) { return SameName(p.Name, name); });
		}

		public void AddActionProfile(ActionProfile profile)
		{
			lock (RuleSetStore.Sync)
			{
				if (profile.Id == Guid.Empty)
					profile.Id = Guid.NewGuid();
				DObj o = new DObj(profile.Id.ToString(), profile.Id);
				profile.Save(o);
				RuleSetStore.ActionProfiles.AddObj(o);
				ConfigMgr.FlushSettings();
			}
		}

		public void UpdateActionProfile(ActionProfile profile)
		{
			lock (RuleSetStore.Sync)
			{
				DObj o;
				// An unknown id is ignored, and nothing is added.
				if (!RuleSetStore.ActionProfiles.Objs.TryGetValue(profile.Id.ToString(), out o))
					return;
				profile.Save(o);
				ConfigMgr.FlushSettings();
			}
		}

		private List<ActionProfile> AllActionProfiles()
		{
			List<ActionProfile> result = new List<ActionProfile>();
			lock (RuleSetStore.Sync)
			{
				foreach (DObj o in RuleSetStore.ActionProfiles.Objs.Values)
					result.Add(ActionProfile.Load(o));
			}
			return result;
		}

		#endregion

		#region Export and import

		/// <summary>
		/// Every folder with its rule sets and rules as XML: &lt;ProcessingRulesExport&gt; holding the
		/// folders' settings objects, each with its rule sets' objects inside.
		/// </summary>
		public string ExportEveryting()
		{
			return Export(GetProfileFolders(), null);
		}

		/// <summary>The folder at that position of GetProfileFolders().</summary>
		public string ExportProfileFolder(int folderIndex)
		{
			List<ProfileFolder> folders = GetProfileFolders();
			// An out-of-range index gives "" rather than an exception.
			if (folderIndex < 0 || folderIndex >= folders.Count)
				return "";
			return Export(folders.GetRange(folderIndex, 1), null);
		}

		/// <summary>The rule set at that position of all rule sets (folder by folder), in its folder.</summary>
		public string ExportProfile(int profileIndex)
		{
			// Positions run folder by folder in priority order. For example, with 2 sets in the
			// first folder, index 2 is the first set of the second folder.
			int i = 0;
			foreach (ProfileFolder f in GetProfileFolders())
			{
				foreach (Profile p in GetProfiles(f.Id))
				{
					if (i++ == profileIndex)
						return Export(new List<ProfileFolder>(new ProfileFolder[] { f }), p.Id);
				}
			}
			return "";
		}

		public void ImportEverything(string xml, ConfirmationCallback callback)
		{
			// -1 means no index filter: every folder and every rule set is imported.
			Import(xml, callback, -1, -1);
		}

		/// <summary>Imports the folder at that position of the export.</summary>
		public void ImportProfileFolder(string xml, ConfirmationCallback callback, int folderIndex)
		{
			Import(xml, callback, folderIndex, -1);
		}

		/// <summary>Imports the rule set at position profileIndex of the export's folder folderIndex.</summary>
		public void ImportProfile(string xml, ConfirmationCallback callback, int folderIndex, int profileIndex)
		{
			Import(xml, callback, folderIndex, profileIndex);
		}

		private string Export(List<ProfileFolder> folders, Guid? onlyProfile)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement top = doc.CreateElement(ExportElement);
			doc.AppendChild(top);
			lock (RuleSetStore.Sync)
			{
				foreach (ProfileFolder f in folders)
				{
					DObj fo = new DObj(f.Id.ToString(), f.Id);
					f.Save(fo);
					foreach (Profile p in GetProfiles(f.Id))
					{
						if (onlyProfile.HasValue && p.Id != onlyProfile.Value)
							continue;
						fo.AddObj(RuleSetStore.FindRuleSet(p.Id).Clone());
					}
					top.AppendChild(fo.ToXmlElement(doc));
				}
			}
			return doc.OuterXml;
		}

		private void Import(string xml, ConfirmationCallback callback, int folderIndex, int profileIndex)
		{
			XmlDocument doc = new XmlDocument();
			// Malformed XML throws before anything is imported.
			doc.LoadXml(xml);
			Answers answers = new Answers(callback);
			RulesManager rm = new RulesManager();
			int fi = -1;
			// Only element children count toward folderIndex, so comments or whitespace do not
			// shift positions.
			foreach (XmlNode n in doc.DocumentElement.ChildNodes)
			{
				XmlElement e = n as XmlElement;
				if (e == null)
					continue;
				fi++;
				if (folderIndex >= 0 && fi != folderIndex)
					continue;
				DObj fo = DObj.FromXmlElement(e, null);
				ProfileFolder folder = ProfileFolder.Load(fo);
				// Folders match by trimmed, case-insensitive name within the same type.
				ProfileFolder existing = GetFolderByName(folder.Name, folder.Type);
				if (existing != null)
				{
					// A No answer skips the folder together with all its rule sets.
					if (!answers.Ask(ConfirmType.eConfirmFolderExists, folder.Name))
						continue;
					// A Yes answer merges into the existing folder. Its id and priority are kept,
					// and the imported folder's own settings are dropped.
					folder = existing;
				}
				else
				{
					// A fresh id avoids reusing the exported id, which may belong to a folder with
					// another name.
					folder.Id = Guid.NewGuid();
					folder.Priority = GetMaxPriorityForFolders(folder.Type) + 1;
					AddProfileFolder(folder);
				}
				// profileIndex counts the folder's child objects in the order Objs.Values gives
				// them.
				List<DObj> sets = new List<DObj>(fo.Objs.Values);
				for (int pi = 0; pi < sets.Count; pi++)
				{
					if (profileIndex >= 0 && pi != profileIndex)
						continue;
					ImportRuleSet(sets[pi], folder, answers, rm);
				}
			}
		}

		private void ImportRuleSet(DObj o, ProfileFolder folder, Answers answers, RulesManager rm)
		{
			Profile p = Profile.Load(o);
			// The rule set takes the type of the folder it is imported into.
			p.Type = folder.Type;
			// The name match spans all folders of that type, not only the target folder.
			Profile existing = GetProfileByName(p.Name, p.Type);
			if (existing != null)
			{
				if (!answers.Ask(ConfirmType.eConfirmRuleSetExists, p.Name))
					return;
				// The existing rule set and its rules are deleted, then re-added under the same id
				// in the target folder. This can move it to another folder.
				DeleteProfile(existing);
				p.Id = existing.Id;
			}
			else
			{
				p.Id = Guid.NewGuid();
			}
			// The priority is computed after the delete and places the set last in the target
			// folder.
			p.Priority = GetMaxPriorityForFolder(folder.Id) + 1;
			AddProfile(p, folder.Id);
			DObj rules;
			if (o.Objs.TryGetValue(RuleSetStore.RulesObj, out rules))
			{
				foreach (DObj ro in rules.Objs.Values)
				{
					RuleInfo r = RulesManager.Copy(RuleInfo.Load(ro));
					r.ProfileId = p.Id;
					rm.AddRule(r);
				}
			}
			// Notify goes through the same callback, and its answer is ignored.
			answers.Notify(ConfirmType.eImportedRuleSet, p.Name);
		}

		/// <summary>The user's answers during one import; YesToAll / NoToAll stand for the rest of it.</summary>
		private class Answers
		{
			private readonly ConfirmationCallback callback;
			private readonly Dictionary<ConfirmType, bool> forAll = new Dictionary<ConfirmType, bool>();

			public Answers(ConfirmationCallback callback)
			{
				this.callback = callback;
			}

			/// <summary>True to overwrite (merge into) the existing item.</summary>
			public bool Ask(ConfirmType type, string name)
			{
				bool all;
				// Once YesToAll or NoToAll is given for a type, later questions of that type are
				// not asked.
				if (forAll.TryGetValue(type, out all))
					return all;
				// Without a callback every question answers No, so nothing existing is
				// overwritten.
				ActionType a = callback == null ? ActionType.No : callback(type, name);
				if (a == ActionType.YesToAll || a == ActionType.NoToAll)
					forAll[type] = a == ActionType.YesToAll;
				return a == ActionType.Yes || a == ActionType.YesToAll;
			}

			public void Notify(ConfirmType type, string name)
			{
				if (callback != null)
					callback(type, name);
			}
		}

		#endregion

		private static bool SameName(string a, string b)
		{
			// Null counts as "", and case and outer spaces are ignored, so " Main " equals "main".
			return string.Equals((a ?? "").Trim(), (b ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
		}
	}
}
