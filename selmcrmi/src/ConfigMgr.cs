using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi
{
	/// <summary>
	/// The settings tree. Roots are "ESM Settings", "General Settings" (and "Service State" for the
	/// service's own counters). Each object right below a root is kept in its own file
	/// DataFolder\toolcfg_&lt;name in lower case without spaces&gt;.xml (General Settings.Licensing
	/// is toolcfg_licensing.xml). The files are read on first use, FlushSettings writes the ones
	/// that changed, RefreshSettings rereads the ones another process changed.
	/// </summary>
	public static class ConfigMgr
	{
		private const string FileElement = "ConfigObject";
		internal const string ServiceStateRoot = "Service State";
		private const string UIActivityFile = "crmi_uiactivity.dat";
		private const string ServiceActivityFile = "crmi_serviceactivity.dat";

		private class Unit
		{
			public string File;
			public string SavedText;
			public DateTime FileTime;
		}

		private static readonly object sync = DObj.TreeLock;
		private static Dictionary<string, DObj> roots;
		// key: "<root>.<name>"
		private static Dictionary<string, Unit> units = new Dictionary<string, Unit>();
		private static SafeMutex cfgMutex;

		/// <summary>Local path form of a "\"-joined path (Mono on Linux wants "/").</summary>
		internal static string LocalPath(string path)
		{
			return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
		}

		private static string DataDir
		{
			get { return LocalPath(Config.DataFolder); }
		}

		/// <summary>The lock that the configuration writers share across processes.</summary>
		public static SafeMutex CfgMutex
		{
			get
			{
				lock (sync)
				{
					if (cfgMutex == null)
						cfgMutex = new SafeMutex("selmcrmi_ConfigMgr");
					return cfgMutex;
				}
			}
		}

		/// <summary>The object at "A.B.C" (or "A/B/C"), made on demand.</summary>
		public static DObj LocObj(string path)
		{
			lock (sync)
			{
				EnsureLoaded();
				string[] parts = path.IndexOf('/') >= 0 ? path.Split('/') : path.Split('.');
				DObj cur = GetRoot(parts[0]);
				for (int i = 1; i < parts.Length; i++)
					cur = cur.LookupOrCreateTLObjectByName(parts[i]);
				return cur;
			}
		}

		/// <summary>Writes every kept object that changed since it was read or last written.</summary>
		public static void FlushSettings()
		{
			lock (sync)
			{
				if (roots == null)
					return;
				bool uiChange = false;
				HashSet<string> present = new HashSet<string>();
				foreach (DObj root in roots.Values)
				{
					foreach (DObj obj in new List<DObj>(root.Objs.Values))
					{
						string key = root.Name + "." + obj.Name;
						present.Add(key);
						string text = Serialize(root.Name, obj);
						Unit unit;
						if (!units.TryGetValue(key, out unit))
						{
							if (IsEmpty(obj))
								continue;
							unit = new Unit();
							unit.File = FileFor(root.Name, obj.Name);
							units[key] = unit;
						}
						if (unit.SavedText == text)
							continue;
						if (MergeFromDisk(root.Name, obj, unit))
						{
							text = Serialize(root.Name, obj);
							if (unit.SavedText == text)
								continue;
						}
						try
						{
							Directory.CreateDirectory(DataDir);
							File.WriteAllText(unit.File, text, Encoding.UTF8);
							unit.SavedText = text;
							unit.FileTime = File.GetLastWriteTimeUtc(unit.File);
							if (root.Name != ServiceStateRoot)
								uiChange = true;
						}
						catch (Exception ex)
						{
							LANDETROLog.LogError("Cannot write {0}: {1}", unit.File, ex.Message);
						}
					}
				}
				// Objects removed from their root lose their file.
				foreach (string key in new List<string>(units.Keys))
				{
					if (present.Contains(key))
						continue;
					try { File.Delete(units[key].File); }
					catch (Exception) { }
					units.Remove(key);
					uiChange = true;
				}
				if (uiChange)
					WriteTimestamp(UIActivityFile, DateTime.Now);
			}
		}

		/// <summary>Rereads the files that another process changed (objects with unsaved changes here are kept).</summary>
		public static void RefreshSettings()
		{
			lock (sync)
			{
				if (roots == null)
				{
					EnsureLoaded();
					return;
				}
				if (!Directory.Exists(DataDir))
					return;
				foreach (string file in Directory.GetFiles(DataDir, "toolcfg_*.xml"))
				{
					Unit known = null;
					foreach (Unit u in units.Values)
					{
						if (string.Equals(u.File, file, StringComparison.OrdinalIgnoreCase))
						{
							known = u;
							break;
						}
					}
					if (known != null && known.FileTime == File.GetLastWriteTimeUtc(file))
						continue;
					LoadFile(file);
				}
			}
		}

		/// <summary>
		/// Copies the data files of another data folder that are not settings objects (they are
		/// merged instead): extended_tags.xml, *.dat, other toolcfg_ data files ...
		/// </summary>
		public static void CopyAuxSettingsFiles(string sourceFolder)
		{
			string src = LocalPath(sourceFolder);
			if (!Directory.Exists(src) || string.Equals(Path.GetFullPath(src).TrimEnd('/', '\\'), Path.GetFullPath(DataDir).TrimEnd('/', '\\'), StringComparison.Ordinal))
				return;
			Directory.CreateDirectory(DataDir);
			foreach (string file in Directory.GetFiles(src))
			{
				try
				{
					if (file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) && IsSettingsFile(file))
						continue;
					File.Copy(file, Path.Combine(DataDir, Path.GetFileName(file)), true);
				}
				catch (Exception ex)
				{
					LANDETROLog.LogError("Cannot copy {0}: {1}", file, ex.Message);
				}
			}
		}

		/// <summary>The objects of these full names (made on demand), by full name.</summary>
		public static Dictionary<string, DObj> FetchObjects(List<string> names)
		{
			Dictionary<string, DObj> result = new Dictionary<string, DObj>();
			foreach (string name in names)
				result[name] = LocObj(name);
			return result;
		}

		/// <summary>
		/// Merges each object into the one of the same full name here: its values are set, and its
		/// children merged the same way (children only here stay). Then the settings are saved.
		/// </summary>
		public static void MergeObjects(Dictionary<string, DObj> objs)
		{
			MergeObjects(objs, false, false);
		}

		public static void MergeObjects(Dictionary<string, DObj> objs, bool unused1, bool unused2)
		{
			lock (sync)
			{
				foreach (KeyValuePair<string, DObj> p in objs)
				{
					// An object below another one of the list is merged with it.
					if (ESMSettings.ESMSettingsManager.HasAncestorIn(p.Key, objs))
						continue;
					DObj target = LocObj(p.Key);
					// ImportExport's import asks what to do with an object that exists here already.
					ESMSettings.ActionType action = target.Vals.Count > 0 || target.Objs.Count > 0
						? ESMSettings.ESMSettingsManager.Confirm(p.Key) : ESMSettings.ActionType.Merge;
					if (action == ESMSettings.ActionType.Ignore)
						continue;
					if (action == ESMSettings.ActionType.Overwrite)
					{
						target.Vals.Clear();
						target.Objs.Clear();
					}
					MergeInto(target, p.Value);
				}
			}
			FlushSettings();
		}

		/// <summary>Each object here is replaced by the given one of the same full name (factory settings). Then the settings are saved.</summary>
		public static void MergeFactorySettingsObjects(Dictionary<string, DObj> objs)
		{
			lock (sync)
			{
				foreach (KeyValuePair<string, DObj> p in objs)
				{
					DObj target = LocObj(p.Key);
					target.Vals.Clear();
					target.Objs.Clear();
					MergeInto(target, p.Value);
				}
			}
			FlushSettings();
		}

		/// <summary>
		/// ImportExport, after factory settings: the SNMP OID tree is read again from its data file
		/// (Data\snmpinfo.xml, SnmpInfoMgr), so the cached OIDs are those of the restored install.
		/// </summary>
		public static void RestoreSNMPOids()
		{
			SnmpInfo.SnmpInfoMgr.CacheSNMPInfo();
		}

		private static void MergeInto(DObj target, DObj source)
		{
			if (target == source)
				return;
			foreach (KeyValuePair<string, string> v in source.Vals)
				target.Vals[v.Key] = v.Value;
			foreach (DObj child in source.Objs.Values)
			{
				DObj t;
				if (target.Objs.TryGetValue(child.Name, out t))
					MergeInto(t, child);
				else
					target.AddObj(child.Clone());
			}
			target.LastModTime = DateTime.Now;
		}

		/// <summary>When settings were last changed by the console (or any tool writing settings).</summary>
		public static DateTime LastUIActivity
		{
			get { return ReadTimestamp(UIActivityFile); }
		}

		/// <summary>When the service last ran; kept for the other processes.</summary>
		public static DateTime LastServiceActivity
		{
			get { return ReadTimestamp(ServiceActivityFile); }
			set { WriteTimestamp(ServiceActivityFile, value); }
		}

		private static DObj GetRoot(string name)
		{
			DObj root;
			if (!roots.TryGetValue(name, out root))
			{
				root = new DObj(name);
				roots[name] = root;
			}
			return root;
		}

		private static void EnsureLoaded()
		{
			if (roots != null)
				return;
			roots = new Dictionary<string, DObj>();
			try
			{
				if (!Directory.Exists(DataDir))
					return;
				foreach (string file in Directory.GetFiles(DataDir, "toolcfg_*.xml"))
					LoadFile(file);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Cannot read the settings: {0}", ex.Message);
			}
		}

		/// <summary>
		/// Reads one settings file; other toolcfg_ files (help topics, ...) are skipped. An object
		/// already in memory is filled again in place, so references to it stay good.
		/// </summary>
		private static void LoadFile(string file)
		{
			try
			{
				if (!IsSettingsFile(file))
					return;
				XmlDocument doc = new XmlDocument();
				doc.Load(file);
				string rootName = doc.DocumentElement.GetAttribute("Root");
				XmlElement objElem = doc.DocumentElement[DObj.XmlElementName];
				if (string.IsNullOrEmpty(rootName) || objElem == null)
					return;
				DObj root = GetRoot(rootName);
				DObj loaded = DObj.FromXmlElement(objElem, root);
				string key = rootName + "." + loaded.Name;
				Unit unit;
				DObj existing;
				if (root.Objs.TryGetValue(loaded.Name, out existing))
				{
					if (units.TryGetValue(key, out unit) && Serialize(rootName, existing) != unit.SavedText)
					{
						// changed here and not yet written: take theirs and put our changes on top
						MergeFromDisk(rootName, existing, unit);
						return;
					}
					existing.Vals.Clear();
					foreach (KeyValuePair<string, string> v in loaded.Vals)
						existing.Vals[v.Key] = v.Value;
					existing.Objs.Clear();
					foreach (DObj child in loaded.Objs.Values)
						existing.AddObj(child);
					existing.Id = loaded.Id;
					existing.LastModTime = loaded.LastModTime;
					loaded = existing;
				}
				else
				{
					root.Objs[loaded.Name] = loaded;
				}
				if (!units.TryGetValue(key, out unit))
				{
					unit = new Unit();
					units[key] = unit;
				}
				unit.File = file;
				unit.SavedText = Serialize(rootName, loaded);
				unit.FileTime = File.GetLastWriteTimeUtc(file);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Cannot read settings file {0}: {1}", file, ex.Message);
			}
		}

		/// <summary>True when the file's document element is a ConfigObject.</summary>
		private static bool IsSettingsFile(string file)
		{
			using (XmlReader r = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
			{
				try
				{
					return r.MoveToContent() == XmlNodeType.Element && r.Name == FileElement;
				}
				catch (XmlException)
				{
					return false;
				}
			}
		}

		private static bool IsEmpty(DObj obj)
		{
			return obj.Vals.Count == 0 && obj.Objs.Count == 0;
		}

		internal static string Serialize(string rootName, DObj obj)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement top = doc.CreateElement(FileElement);
			top.SetAttribute("Root", rootName);
			top.AppendChild(obj.ToXmlElement(doc));
			doc.AppendChild(top);
			RemoveEmptyObjects(top);
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings ws = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
			using (XmlWriter w = XmlWriter.Create(sb, ws))
				doc.Save(w);
			return sb.ToString();
		}

		/// <summary>
		/// Objects with no values and no children are not written: reading a setting that was
		/// never set makes such objects, and they must not count as a change.
		/// </summary>
		private static bool RemoveEmptyObjects(XmlElement e)
		{
			foreach (XmlNode n in new List<XmlNode>(ToList(e.ChildNodes)))
			{
				XmlElement c = n as XmlElement;
				if (c != null && c.Name == DObj.XmlElementName && RemoveEmptyObjects(c))
					e.RemoveChild(c);
			}
			return e.Name == DObj.XmlElementName && !e.HasChildNodes;
		}

		private static List<XmlNode> ToList(XmlNodeList nodes)
		{
			List<XmlNode> list = new List<XmlNode>();
			foreach (XmlNode n in nodes)
				list.Add(n);
			return list;
		}

		/// <summary>
		/// When another process wrote the object's file after we read it, our changes since then
		/// (set/removed values, added/removed objects) are put on top of the file's content, which
		/// becomes the object's content (in place). False when the file is as we left it.
		/// </summary>
		private static bool MergeFromDisk(string rootName, DObj obj, Unit unit)
		{
			try
			{
				if (unit.File == null || !File.Exists(unit.File) || File.GetLastWriteTimeUtc(unit.File) == unit.FileTime)
					return false;
				string diskText = File.ReadAllText(unit.File, Encoding.UTF8);
				DObj theirs = ParseUnit(diskText, null);
				if (theirs == null)
					return false;
				Dictionary<string, string> baseFlat = Flatten(unit.SavedText != null ? ParseUnit(unit.SavedText, null) : null);
				Dictionary<string, string> ours = Flatten(obj);
				// removals first (an object removed here goes with its values), then sets
				foreach (KeyValuePair<string, string> b in baseFlat)
				{
					if (!ours.ContainsKey(b.Key))
						ApplyFlat(theirs, b.Key, null);
				}
				foreach (KeyValuePair<string, string> o in ours)
				{
					string bv;
					if (!baseFlat.TryGetValue(o.Key, out bv) || bv != o.Value)
						ApplyFlat(theirs, o.Key, o.Value);
				}
				obj.Vals.Clear();
				foreach (KeyValuePair<string, string> v in theirs.Vals)
					obj.Vals[v.Key] = v.Value;
				obj.Objs.Clear();
				foreach (DObj child in new List<DObj>(theirs.Objs.Values))
					obj.AddObj(child);
				obj.Id = theirs.Id;
				obj.LastModTime = theirs.LastModTime;
				unit.SavedText = Serialize(rootName, ParseUnit(diskText, null));
				unit.FileTime = File.GetLastWriteTimeUtc(unit.File);
				return true;
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Cannot merge {0}: {1}", unit.File, ex.Message);
				return false;
			}
		}

		private static DObj ParseUnit(string text, DObj parent)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(text);
			XmlElement e = doc.DocumentElement[DObj.XmlElementName];
			return e != null ? DObj.FromXmlElement(e, parent) : null;
		}

		// Keys: "O" + path of names below obj (joined by \u0001) -> id; "V" + path + \u0002 + key -> value.
		private static Dictionary<string, string> Flatten(DObj obj)
		{
			Dictionary<string, string> flat = new Dictionary<string, string>();
			if (obj != null)
				Flatten(obj, "", flat);
			return flat;
		}

		private static void Flatten(DObj o, string path, Dictionary<string, string> flat)
		{
			foreach (KeyValuePair<string, string> v in o.Vals)
				flat["V" + path + "\u0002" + v.Key] = v.Value;
			foreach (DObj c in o.Objs.Values)
			{
				string cp = path + "\u0001" + c.Name;
				if (c.Vals.Count == 0 && c.Objs.Count == 0)
					continue;
				flat["O" + cp] = c.Id.ToString();
				Flatten(c, cp, flat);
			}
		}

		/// <summary>Sets (value not null) or removes one flattened entry in target.</summary>
		private static void ApplyFlat(DObj target, string flatKey, string value)
		{
			bool isObj = flatKey[0] == 'O';
			string rest = flatKey.Substring(1);
			string valueKey = null;
			if (!isObj)
			{
				int k = rest.LastIndexOf('\u0002');
				valueKey = rest.Substring(k + 1);
				rest = rest.Substring(0, k);
			}
			string[] names = rest.Split(new char[] { '\u0001' }, StringSplitOptions.RemoveEmptyEntries);
			DObj cur = target;
			for (int i = 0; i < names.Length; i++)
			{
				DObj next;
				if (!cur.Objs.TryGetValue(names[i], out next))
				{
					if (value == null)
						return;
					next = new DObj(names[i]);
					cur.AddObj(next);
				}
				if (isObj && i == names.Length - 1)
				{
					if (value == null)
						cur.RemoveObj(names[i]);
					else
						next.Id = new Guid(value);
					return;
				}
				cur = next;
			}
			if (!isObj)
				cur[valueKey] = value;
		}

		/// <summary>DataFolder\toolcfg_&lt;name&gt;.xml; another root's object of the same name gets the root's name added.</summary>
		private static string FileFor(string rootName, string name)
		{
			string file = Path.Combine(DataDir, "toolcfg_" + FileNamePart(name) + ".xml");
			foreach (KeyValuePair<string, Unit> u in units)
			{
				if (string.Equals(u.Value.File, file, StringComparison.OrdinalIgnoreCase))
					return Path.Combine(DataDir, "toolcfg_" + FileNamePart(rootName) + "_" + FileNamePart(name) + ".xml");
			}
			return file;
		}

		private static string FileNamePart(string name)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in name.ToLowerInvariant())
			{
				if (char.IsLetterOrDigit(c) || c == '_' || c == '-')
					sb.Append(c);
			}
			return sb.ToString();
		}

		private static DateTime ReadTimestamp(string fileName)
		{
			try
			{
				string file = Path.Combine(DataDir, fileName);
				if (File.Exists(file))
					return new DateTime(long.Parse(File.ReadAllText(file).Trim(), CultureInfo.InvariantCulture));
			}
			catch (Exception)
			{
			}
			return DateTime.MinValue;
		}

		private static void WriteTimestamp(string fileName, DateTime value)
		{
			try
			{
				Directory.CreateDirectory(DataDir);
				File.WriteAllText(Path.Combine(DataDir, fileName), value.Ticks.ToString(CultureInfo.InvariantCulture));
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Cannot write {0}: {1}", fileName, ex.Message);
			}
		}
	}
}
