using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace selmcrmi
{
	/// <summary>
	/// The checks shipped with the product: one file per check in DataFolder\Checks, &lt;name&gt;.xml:
	/// &lt;Check checkID=".." setID=".." eventID=".." eventCategory=".." CheckCategory=".."
	/// eventDescription=".."&gt;body&lt;/Check&gt; (ids in decimal, or hex with 0x).
	/// </summary>
	public static class ChecksMgr
	{
		private static readonly Dictionary<string, Check> cache = new Dictionary<string, Check>(StringComparer.OrdinalIgnoreCase);

		private static string ChecksFolder
		{
			get { return ConfigMgr.LocalPath(Config.DataFolder + "\\Checks"); }
		}

		/// <summary>The names of the checks (file names without extension); none when the folder is missing.</summary>
		public static List<string> GetInternalChecks()
		{
			List<string> names = new List<string>();
			if (!Directory.Exists(ChecksFolder))
				return names;
			foreach (string file in Directory.GetFiles(ChecksFolder, "*.xml"))
				names.Add(Path.GetFileNameWithoutExtension(file));
			names.Sort(StringComparer.OrdinalIgnoreCase);
			return names;
		}

		/// <summary>Reads the check's file (useCache: a check read before is not read again).</summary>
		public static Check LoadCheckFile(string name, bool useCache)
		{
			lock (cache)
			{
				Check check;
				if (useCache && cache.TryGetValue(name, out check))
					return check;
				XmlDocument doc = new XmlDocument();
				doc.Load(Path.Combine(ChecksFolder, name + ".xml"));
				XmlElement e = doc.DocumentElement;
				check = new Check();
				check.checkID = ParseULong(e.GetAttribute("checkID"));
				check.setID = (uint)ParseULong(e.GetAttribute("setID"));
				check.eventID = (int)ParseULong(e.GetAttribute("eventID"));
				check.eventCategory = (int)ParseULong(e.GetAttribute("eventCategory"));
				check.CheckCategory = e.GetAttribute("CheckCategory");
				check.eventDescription = e.GetAttribute("eventDescription");
				check.checkBody = e.InnerText.Trim();
				cache[name] = check;
				return check;
			}
		}

		private static ulong ParseULong(string s)
		{
			if (string.IsNullOrEmpty(s))
				return 0;
			if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				return ulong.Parse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			return ulong.Parse(s, CultureInfo.InvariantCulture);
		}
	}
}
