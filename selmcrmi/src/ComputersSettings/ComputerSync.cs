using System;
using System.Collections.Generic;
using System.IO;

namespace selmcrmi.ComputersSettings
{
	/// <summary>
	/// Adds to each synchronized group (DomainSyncFlags set) the computers that the synchronizer
	/// listed in the group's SyncFileName ("name;isServer" lines) and that are neither monitored
	/// yet nor excluded. Each addition is written to LOG_NAME ("computer;group" lines), which the
	/// synchronizer mails and deletes.
	/// </summary>
	public static class ComputerSync
	{
		public static readonly string LOG_NAME = Config.DebugFolder + "\\last_synccomputers_log.csv";

		public static void SyncAll()
		{
			ComputersManager manager = new ComputersManager();
			List<string> added = new List<string>();
			foreach (ComputerGroupInfo group in ComputersManager.GetGroups())
			{
				string file = ConfigMgr.LocalPath(group.SyncFileName);
				if (group.DomainSyncFlags == 0 || !File.Exists(file))
					continue;
				foreach (string line in File.ReadAllLines(file))
				{
					string[] parts = line.Split(';');
					string name = parts[0].Trim();
					if (name.Length == 0 || manager.GetComputerByName(name) != null
						|| ComputersManager.ExcludedComputers.Exists(e => string.Equals(e, name, StringComparison.OrdinalIgnoreCase)))
						continue;
					ComputerInfo computer = new ComputerInfo();
					computer.Name = name;
					computer.GroupId = group.Id;
					if (parts.Length > 1 && parts[1].Trim().Length > 0)
					{
						computer.InheritIsServer = false;
						computer.IsServer = parts[1].Trim() == "1" || string.Equals(parts[1].Trim(), "true", StringComparison.OrdinalIgnoreCase);
					}
					manager.AddComputer(computer);
					added.Add(name + ";" + group.Name);
					LANDETROLog.LogInfo("Sync: added {0} to group {1}", name, group.Name);
				}
			}
			if (added.Count > 0)
			{
				string log = ConfigMgr.LocalPath(LOG_NAME);
				Directory.CreateDirectory(Path.GetDirectoryName(log));
				File.AppendAllText(log, string.Join("\n", added.ToArray()) + "\n");
			}
		}
	}
}
