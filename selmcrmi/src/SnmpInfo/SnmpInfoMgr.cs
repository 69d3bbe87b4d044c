using System;
using selmcrmi.ESMSettings.Data;
using System.IO;
using System.Xml.Serialization;

namespace selmcrmi.SnmpInfo
{
	/// <summary>Reads the MIB tree that alerts and the SNMP views name OIDs from (Data\snmpinfo.xml).</summary>
	public static class SnmpInfoMgr
	{
		/// <summary>The root node of the tree (parents not yet linked); null when the file cannot be read.</summary>
		public static SnmpOid LoadSnmpInfo()
		{
			string file = ConfigMgr.LocalPath(Config.DataFolder + "\\snmpinfo.xml");
			try
			{
				using (FileStream stream = File.OpenRead(file))
					return (SnmpOid)new XmlSerializer(typeof(SnmpOid)).Deserialize(stream);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Cannot read {0}: {1}", file, ex.Message);
				return null;
			}
		}

		/// <summary>ConfigSNMPTraps: writes the tree back to Data\snmpinfo.xml.</summary>
		public static void SaveSnmpInfo(SnmpOid root)
		{
			string file = ConfigMgr.LocalPath(Config.DataFolder + "\\snmpinfo.xml");
			try
			{
				using (FileStream stream = File.Create(file))
					new XmlSerializer(typeof(SnmpOid)).Serialize(stream, root);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Cannot write {0}: {1}", file, ex.Message);
			}
		}

		/// <summary>The tree read by CacheSNMPInfo (parents linked); null until then.</summary>
		public static SnmpOid CachedOids { get; private set; }

		public static void CacheSNMPInfo()
		{
			SnmpOid root = LoadSnmpInfo();
			if (root != null)
				root.AdjustParents();
			CachedOids = root;
		}

		/// <summary>
		/// The specific trap types, kept in the settings under "ESM Settings.SNMP Info.Trap Types"
		/// (one object per type; values TrapOid, Value, Name, Description).
		/// </summary>
		public static SnmpTrapTypes LoadSnmpTrapTypes()
		{
			SnmpTrapTypes types = new SnmpTrapTypes();
			try
			{
				foreach (DObj obj in ConfigMgr.LocObj("ESM Settings.SNMP Info.Trap Types").Objs.Values)
				{
					int value;
					if (string.IsNullOrEmpty(obj["TrapOid"]) || !int.TryParse(obj["Value"], out value))
						continue;
					SnmpTrapType t = new SnmpTrapType();
					t.TrapOid = obj["TrapOid"];
					t.Value = value;
					t.Name = obj["Name"] ?? "";
					t.Description = obj["Description"] ?? "";
					types.AddTrapType(t);
				}
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Cannot read the SNMP trap types: {0}", ex.Message);
			}
			return types;
		}

		/// <summary>ConfigSNMPTraps: replaces the stored trap types with these ones and writes the settings.</summary>
		public static void SaveSnmpTrapTypes(SnmpTrapTypes types)
		{
			DObj store = ConfigMgr.LocObj("ESM Settings.SNMP Info.Trap Types");
			store.Objs.Clear();
			foreach (var byValue in types.TrapTypes.Values)
			{
				foreach (SnmpTrapType t in byValue.Values)
				{
					DObj obj = new DObj(t.TrapOid + "." + t.Value);
					obj["TrapOid"] = t.TrapOid;
					obj["Value"] = t.Value.ToString();
					obj["Name"] = t.Name ?? "";
					obj["Description"] = t.Description ?? "";
					store.AddObj(obj);
				}
			}
			ConfigMgr.FlushSettings();
		}
	}
}
