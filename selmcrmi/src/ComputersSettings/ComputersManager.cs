using System;
using System.Collections.Generic;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.ComputersSettings
{
	/// <summary>
	/// Computer groups and their computers ("ESM Settings.Event Sources.Computer Groups.&lt;group&gt;.&lt;computer&gt;",
	/// each object's Id the group's or computer's) and the sync options
	/// ("ESM Settings.Advanced Settings.computers"). Getters return copies; Add/Update save at once.
	/// Names compare without case.
	/// </summary>
	public class ComputersManager
	{
		private const string GroupsPath = "ESM Settings.Event Sources.Computer Groups";
		private const string OptionsPath = "ESM Settings.Advanced Settings.computers";
		private static List<string> excludedComputers;

		private static DObj Groups
		{
			get { return ConfigMgr.LocObj(GroupsPath); }
		}

		private static DObj Options
		{
			get { return ConfigMgr.LocObj(OptionsPath); }
		}

		public bool HasComputers()
		{
			return GetAllComputers().Count > 0;
		}

		public List<ComputerInfo> GetAllComputers()
		{
			List<ComputerInfo> list = new List<ComputerInfo>();
			foreach (DObj g in Groups.Objs.Values)
			{
				foreach (DObj c in g.Objs.Values)
					list.Add(ReadComputer(c));
			}
			return list;
		}

		public List<ComputerInfo> GetComputers(Guid groupId)
		{
			List<ComputerInfo> list = new List<ComputerInfo>();
			DObj g = FindGroup(groupId);
			if (g != null)
			{
				foreach (DObj c in g.Objs.Values)
					list.Add(ReadComputer(c));
			}
			return list;
		}

		public List<string> GetComputerNames()
		{
			return GetAllComputers().ConvertAll(c => c.Name);
		}

		public List<ComputerGroupInfo> GetComputersGroups()
		{
			return GetGroups();
		}

		public static List<ComputerGroupInfo> GetGroups()
		{
			List<ComputerGroupInfo> list = new List<ComputerGroupInfo>();
			foreach (DObj g in Groups.Objs.Values)
				list.Add(ReadGroup(g));
			return list;
		}

		/// <summary>The group of that id; null if none.</summary>
		public ComputerGroupInfo GetGroup(Guid id)
		{
			DObj g = FindGroup(id);
			return g != null ? ReadGroup(g) : null;
		}

		public ComputerGroupInfo GetGroupByName(string name)
		{
			return GetGroups().Find(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The computer of that name; null if none.</summary>
		public ComputerInfo GetComputerByName(string name)
		{
			DObj c = FindComputer(cObj => string.Equals(cObj.Name, name, StringComparison.OrdinalIgnoreCase));
			return c != null ? ReadComputer(c) : null;
		}

		/// <summary>Adds the computer to its group (GroupId).</summary>
		public void AddComputer(ComputerInfo computer)
		{
			UpdateComputer(computer);
		}

		/// <summary>Writes the computer under its group (GroupId), moving it there if it was elsewhere.</summary>
		public void UpdateComputer(ComputerInfo computer)
		{
			DObj group = FindGroup(computer.GroupId);
			if (group == null)
			{
				LANDETROLog.LogError("Computer {0}: no group {1}", computer.Name, computer.GroupId);
				return;
			}
			DObj old = FindComputer(c => c.Id == computer.Id);
			if (old != null)
				old.Parent.RemoveObj(old.Name);
			DObj o = new DObj(computer.Name, computer.Id);
			group.AddObj(o);
			PropertyStore.Write(computer, o);
			ConfigMgr.FlushSettings();
		}

		/// <summary>Writes the group's settings (a new group is added); its computers stay.</summary>
		public void UpdateGroup(ComputerGroupInfo group)
		{
			DObj o = FindGroup(group.Id);
			if (o == null)
			{
				o = new DObj(group.Name, group.Id);
				Groups.AddObj(o);
			}
			else if (o.Name != group.Name)
			{
				Groups.RemoveObj(o.Name);
				o.Name = group.Name;
				Groups.AddObj(o);
			}
			PropertyStore.Write(group, o);
			ConfigMgr.FlushSettings();
		}

		/// <summary>Rule set ids of the group.</summary>
		public List<Guid> getProfilesIdsForGroup(ComputerGroupInfo group)
		{
			return group != null ? new List<Guid>(group.Profiles) : new List<Guid>();
		}

		/// <summary>Rule set ids of the computer's own settings.</summary>
		public List<Guid> GetProfilesIdsForComputer(ComputerInfo computer)
		{
			return computer != null && computer.Profiles != null ? new List<Guid>(computer.Profiles) : new List<Guid>();
		}

		/// <summary>
		/// Names of the checks to run on the computer: the group's when it inherits them, else its
		/// own; none when checks are off. Null when the computer is unknown.
		/// </summary>
		public static List<string> GetChecksForComputer(string computerName)
		{
			ComputersManager manager = new ComputersManager();
			ComputerInfo computer = manager.GetComputerByName(computerName);
			if (computer == null)
				return null;
			if (computer.InheritChecks)
			{
				ComputerGroupInfo group = manager.GetGroup(computer.GroupId);
				return group != null && group.ChecksEnabled ? new List<string>(group.Checks) : new List<string>();
			}
			return computer.ChecksEnabled ? new List<string>(computer.Checks) : new List<string>();
		}

		/// <summary>The group new computers go to; Guid.Empty when none is set.</summary>
		public static Guid DefaultGroupId
		{
			get
			{
				string s = Options["DefaultGroupId"];
				return string.IsNullOrEmpty(s) ? Guid.Empty : new Guid(s);
			}
			set
			{
				Options["DefaultGroupId"] = value.ToString();
				ConfigMgr.FlushSettings();
			}
		}

		/// <summary>Computers the domain sync must not add (edited in place, then SaveExcludedComputers).</summary>
		public static List<string> ExcludedComputers
		{
			get
			{
				if (excludedComputers == null)
					excludedComputers = new List<string>((Options["ExcludedComputers"] ?? "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
				return excludedComputers;
			}
		}

		public static void SaveExcludedComputers()
		{
			Options["ExcludedComputers"] = string.Join("\n", ExcludedComputers.ToArray());
			ConfigMgr.FlushSettings();
		}

		/// <summary>Mail the sync results to the administrator.</summary>
		public static bool SyncEmailNotification
		{
			get { return Options["SyncEmailNotification"] == "1"; }
			set
			{
				Options["SyncEmailNotification"] = value ? "1" : "0";
				ConfigMgr.FlushSettings();
			}
		}

		/// <summary>Minutes between domain syncs (default one day).</summary>
		public static int SyncInterval
		{
			get
			{
				int i;
				return int.TryParse(Options["SyncInterval"], out i) ? i : 1440;
			}
			set
			{
				Options["SyncInterval"] = value.ToString();
				ConfigMgr.FlushSettings();
			}
		}

		private static DObj FindGroup(Guid id)
		{
			foreach (DObj g in Groups.Objs.Values)
			{
				if (g.Id == id)
					return g;
			}
			return null;
		}

		private static DObj FindComputer(Predicate<DObj> match)
		{
			foreach (DObj g in Groups.Objs.Values)
			{
				foreach (DObj c in g.Objs.Values)
				{
					if (match(c))
						return c;
				}
			}
			return null;
		}

		private static ComputerInfo ReadComputer(DObj o)
		{
			ComputerInfo c = new ComputerInfo();
			c.Id = o.Id;
			c.Name = o.Name;
			c.GroupId = o.Parent.Id;
			PropertyStore.Read(c, o);
			return c;
		}

		private static ComputerGroupInfo ReadGroup(DObj o)
		{
			ComputerGroupInfo g = new ComputerGroupInfo();
			g.Id = o.Id;
			g.Name = o.Name;
			PropertyStore.Read(g, o);
			return g;
		}
	}
}
