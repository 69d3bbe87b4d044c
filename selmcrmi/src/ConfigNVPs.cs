using System;
using System.Collections.Generic;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi
{
	/// <summary>
	/// Name/value settings of a module: the values of "ESM Settings.Advanced Settings.&lt;module&gt;".
	/// "syslogConfiguration" is the object behind NSSyslogSettings.O_SyslogSettings, so its
	/// "enabled"/"port" are that object's Enabled/Port (one place for both versions of the syslog
	/// settings); its other keys have defaults here.
	/// </summary>
	public class ConfigNVPs
	{
		private const string ParentPath = "ESM Settings.Advanced Settings.";

		// module -> (name -> key in the object)
		private static readonly Dictionary<string, Dictionary<string, string>> keyNames = new Dictionary<string, Dictionary<string, string>>
		{
			{ "syslogConfiguration", new Dictionary<string, string> { { "enabled", "Enabled" }, { "port", "Port" } } },
		};

		// module -> (name -> default value)
		private static readonly Dictionary<string, Dictionary<string, string>> defaults = new Dictionary<string, Dictionary<string, string>>
		{
			{ "syslogConfiguration", new Dictionary<string, string>
				{
					{ "enabled", "1" }, { "port", "514" }, { "eventsToProcess", "1000" },
					{ "timeOut", "5000" }, { "timeToSleep", "100" }, { "overloadWarning", "10000" }
				}
			},
			{ "versionInfo", new Dictionary<string, string>() },
		};

		/// <summary>Every value of the module (defaults first, stored values over them).</summary>
		public Dictionary<string, string> GetConfigNVPsForModule(string module)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			Dictionary<string, string> d;
			if (defaults.TryGetValue(module, out d))
			{
				foreach (KeyValuePair<string, string> p in d)
					result[p.Key] = p.Value;
			}
			DObj obj = ConfigMgr.LocObj(ParentPath + module);
			foreach (KeyValuePair<string, string> v in obj.Vals)
				result[NameOf(module, v.Key)] = v.Value;
			return result;
		}

		public void SetValue(string module, string name, string value)
		{
			ConfigMgr.LocObj(ParentPath + module)[KeyOf(module, name)] = value;
			ConfigMgr.FlushSettings();
		}

		private static string KeyOf(string module, string name)
		{
			Dictionary<string, string> map;
			string key;
			if (keyNames.TryGetValue(module, out map) && map.TryGetValue(name, out key))
				return key;
			return name;
		}

		private static string NameOf(string module, string key)
		{
			Dictionary<string, string> map;
			if (keyNames.TryGetValue(module, out map))
			{
				foreach (KeyValuePair<string, string> p in map)
				{
					if (p.Value == key)
						return p.Key;
				}
			}
			return key;
		}
	}
}
