using System;
using System.Collections.Generic;

namespace selmcrmi.ServiceState
{
	/// <summary>Machines the service has left out (value "1" under the machine's id).</summary>
	public static class ComputersInfo
	{
		public static int DisabledMachinesCount
		{
			get
			{
				int n = 0;
				foreach (KeyValuePair<string, string> v in StateValues.Obj("DisabledComputers").Vals)
				{
					if (v.Value == "1")
						n++;
				}
				return n;
			}
		}

		public static bool GetIsDisabled(Guid computerId)
		{
			return StateValues.Obj("DisabledComputers")[computerId.ToString()] == "1";
		}
	}
}
