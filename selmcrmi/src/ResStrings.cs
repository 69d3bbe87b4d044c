using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace selmcrmi
{
	/// <summary>
	/// Message texts by module and id, from DataFolder\toolcfg_resstrings.xml:
	/// &lt;ResStrings&gt;&lt;Module name="monitor"&gt;&lt;String id="IDS_..."&gt;text&lt;/String&gt;...
	/// An unknown id gives the id itself.
	/// </summary>
	public class ResStrings
	{
		/// <summary>
		/// Loaded once on first use and shared by every instance. Reads and the load itself run
		/// under sync.
		/// </summary>
		private static Dictionary<string, Dictionary<string, string>> modules;
		private static readonly object sync = new object();
		private string module = "";

		public void SetModule(string name)
		{
			// A null name becomes "" because GetModule looks the name up as a dictionary key, and
			// a null key would throw.
			module = name ?? "";
		}

		public string GetString(string id)
		{
			Dictionary<string, string> strings = GetModule(module);
			string text;
			// A null id, a module missing from the file, and an id missing from the module all
			// fall through to return the id itself.
			if (strings != null && id != null && strings.TryGetValue(id, out text))
				return text;
			return id;
		}

		public string GetFormatedString(string id, params object[] args)
		{
			string text = GetString(id);
			try
			{
				// Text with stray braces, or with more placeholders than args, throws
				// FormatException. The unformatted text is then returned.
				return args == null ? text : string.Format(text, args);
			}
			catch (FormatException)
			{
				return text;
			}
		}

		private static Dictionary<string, string> GetModule(string name)
		{
			lock (sync)
			{
				// This runs only once. A missing or unreadable file leaves an empty dictionary, so
				// every id returns itself until the process restarts.
				if (modules == null)
					Load();
				Dictionary<string, string> strings;
				modules.TryGetValue(name, out strings);
				return strings;
			}
		}

		private static void Load()
		{
			// Module names match without case. Ids inside a module use the default comparer, so
			// they are case-sensitive. With a duplicate id, the last one in the file wins.
			modules = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
			string file = ConfigMgr.LocalPath(Config.DataFolder + "\\toolcfg_resstrings.xml");
			try
			{
				if (!File.Exists(file))
					return;
				XmlDocument doc = new XmlDocument();
				doc.Load(file);
				foreach (XmlElement m in doc.SelectNodes("ResStrings/Module"))
				{
					Dictionary<string, string> strings = new Dictionary<string, string>();
					foreach (XmlElement s in m.SelectNodes("String"))
						strings[s.GetAttribute("id")] = s.InnerText;
					modules[m.GetAttribute("name")] = strings;
				}
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Cannot read {0}: {1}", file, ex.Message);
			}
		}
	}
}
