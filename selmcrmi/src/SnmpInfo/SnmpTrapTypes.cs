using System.Collections.Generic;

namespace selmcrmi.SnmpInfo
{
	/// <summary>The specific trap types, by trap OID and then by number.</summary>
	public class SnmpTrapTypes
	{
		public Dictionary<string, Dictionary<int, SnmpTrapType>> TrapTypes { get; private set; }

		public SnmpTrapTypes()
		{
			TrapTypes = new Dictionary<string, Dictionary<int, SnmpTrapType>>();
		}

		public void AddTrapType(SnmpTrapType trapType)
		{
			Dictionary<int, SnmpTrapType> byValue;
			if (!TrapTypes.TryGetValue(trapType.TrapOid, out byValue))
			{
				byValue = new Dictionary<int, SnmpTrapType>();
				TrapTypes[trapType.TrapOid] = byValue;
			}
			byValue[trapType.Value] = trapType;
		}

		/// <summary>The trap type; null when the OID has no type of that number.</summary>
		public SnmpTrapType GetTrapType(string trapOid, int value)
		{
			Dictionary<int, SnmpTrapType> byValue;
			SnmpTrapType trapType;
			if (trapOid != null && TrapTypes.TryGetValue(trapOid, out byValue) && byValue.TryGetValue(value, out trapType))
				return trapType;
			return null;
		}

		/// <summary>ConfigSNMPTraps: removes the type of that OID and number, if any.</summary>
		public void RemoveTrapType(SnmpTrapType trapType)
		{
			Dictionary<int, SnmpTrapType> byValue;
			if (trapType.TrapOid != null && TrapTypes.TryGetValue(trapType.TrapOid, out byValue))
				byValue.Remove(trapType.Value);
		}
	}
}
