using System;
using selmcrmi.ComputersSettings;

namespace selmcrmi
{
	/// <summary>Counts of the monitored computers; a computer is a server by its own flag or, when it inherits, its group's.</summary>
	public static class ComputerTypes
	{
		public static int ComputersCount
		{
			get { return new ComputersManager().GetAllComputers().Count; }
		}

		public static int ServersCount
		{
			get
			{
				ComputersManager manager = new ComputersManager();
				int n = 0;
				foreach (ComputerInfo c in manager.GetAllComputers())
				{
					ComputerGroupInfo g = manager.GetGroup(c.GroupId);
					if (c.InheritIsServer ? (g != null && g.IsServer) : c.IsServer)
						n++;
				}
				return n;
			}
		}

		public static int WorkstationsCount
		{
			get { return ComputersCount - ServersCount; }
		}
	}
}
