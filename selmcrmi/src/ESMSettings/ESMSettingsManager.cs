using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using selmcrmi.ComputersSettings;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.ESMSettings
{
	/// <summary>
	/// Settings of another installation (a data folder or an export file) as a flat list: every
	/// object keyed by its full name ("ESM Settings.Advanced Settings.monitor"), ready for
	/// ConfigMgr.MergeObjects.
	/// </summary>
	public static class ESMSettingsManager
	{
		private const string DatabaseOperationsPrefix = "ESM Settings.Database Operations.";

		/// <summary>"8.1" for a data folder with the older database-operations settings, else "8.2".</summary>
		public static string GetVersionFromDataFolder(string dataFolder)
		{
			string version = "8.2";
			foreach (string key in (LoadObjectsListFromFolder(dataFolder) ?? new Dictionary<string, DObj>()).Keys)
			{
				if (key.StartsWith(DatabaseOperationsPrefix, StringComparison.Ordinal))
				{
					version = "8.1";
					break;
				}
			}
			LANDETROLog.LogInfo("Settings in {0} are version {1}", dataFolder, version);
			return version;
		}

		/// <summary>The objects of the settings files (toolcfg_*.xml) of a data folder; null when there is no such folder.</summary>
		public static Dictionary<string, DObj> LoadObjectsListFromFolder(string folder)
		{
			Dictionary<string, DObj> objs = new Dictionary<string, DObj>();
			string dir = ConfigMgr.LocalPath(folder);
			if (!Directory.Exists(dir))
			{
				LANDETROLog.LogError("Cannot read settings folder {0}: it does not exist", folder);
				return null;
			}
			foreach (string file in Directory.GetFiles(dir, "toolcfg_*.xml"))
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(file);
					AddConfigObject(doc.DocumentElement, objs);
				}
				catch (Exception ex)
				{
					LANDETROLog.LogWarning("Skipping {0}: {1}", file, ex.Message);
				}
			}
			return objs;
		}

		/// <summary>
		/// The objects of an export file: &lt;ConfigObjects&gt; holding ConfigObject elements of the
		/// settings files' form (a single settings file reads as well). Null when it cannot be read.
		/// </summary>
		public static Dictionary<string, DObj> LoadObjectsList(string file)
		{
			try
			{
				Dictionary<string, DObj> objs = new Dictionary<string, DObj>();
				XmlDocument doc = new XmlDocument();
				doc.Load(ConfigMgr.LocalPath(file));
				if (doc.DocumentElement.Name == "ConfigObject")
					AddConfigObject(doc.DocumentElement, objs);
				else
					foreach (XmlElement e in doc.DocumentElement.SelectNodes("ConfigObject"))
						AddConfigObject(e, objs);
				return objs;
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Cannot read settings file {0}: {1}", file, ex.Message);
				return null;
			}
		}

		/// <summary>The licence key kept in a data folder (toolcfg_licensing.xml); "" when none.</summary>
		public static string LoadLicenseKey(string folder)
		{
			DObj licensing;
			Dictionary<string, DObj> objs = LoadObjectsListFromFolder(folder);
			if (objs != null && objs.TryGetValue("General Settings.Licensing", out licensing))
				return licensing["LicenseKey"] ?? "";
			return "";
		}

		/// <summary>
		/// Settings from before 8.2 did not tell servers from workstations. With an 8.2 key each
		/// computer becomes a server or a workstation by its machine type (1 server, 8 default
		/// server); with an older key every computer counts as a server.
		/// </summary>
		public static void AdjustServerFlagsAfterImport(bool is82Key)
		{
			ComputersManager mgr = new ComputersManager();
			foreach (ComputerInfo c in mgr.GetAllComputers())
			{
				int function = c.MachineFunctionalType & 0xFFFF;
				c.InheritIsServer = false;
				c.IsServer = is82Key ? (function & (1 | 8)) != 0 : true;
				mgr.UpdateComputer(c);
			}
		}

		/// <summary>Turns workstations into servers until no more than workstationsAllowed are left.</summary>
		public static void WorkstationsToServers(int workstationsAllowed)
		{
			ComputersManager mgr = new ComputersManager();
			int workstations = ComputerTypes.WorkstationsCount;
			foreach (ComputerInfo c in mgr.GetAllComputers())
			{
				if (workstations <= workstationsAllowed)
					break;
				ComputerGroupInfo g = mgr.GetGroup(c.GroupId);
				bool isServer = c.InheritIsServer ? (g != null && g.IsServer) : c.IsServer;
				if (isServer)
					continue;
				c.InheritIsServer = false;
				c.IsServer = true;
				mgr.UpdateComputer(c);
				workstations--;
			}
		}

		/// <summary>Adds the objects of one ConfigObject element (Root attribute + Obj tree), keyed by full name.</summary>
		private static void AddConfigObject(XmlElement configObject, Dictionary<string, DObj> objs)
		{
			string rootName = configObject.GetAttribute("Root");
			XmlElement objElem = configObject[DObj.XmlElementName];
			if (string.IsNullOrEmpty(rootName) || objElem == null)
				return;
			DObj root = new DObj(rootName);
			DObj obj = DObj.FromXmlElement(objElem, root);
			root.AddObj(obj);
			AddTree(obj, objs);
		}

		#region Import/export wizard (ImportExport)

		private static ConfirmationCallback confirmationCallback;

		/// <summary>Asked by ConfigMgr.MergeObjects for each imported object that exists here already.</summary>
		public static void SetConfimationCallback(ConfirmationCallback callback)
		{
			confirmationCallback = callback;
		}

		/// <summary>The callback's answer for an existing object; Merge when no callback is set.</summary>
		internal static ActionType Confirm(string fullName)
		{
			ConfirmationCallback callback = confirmationCallback;
			return callback != null ? callback(fullName) : ActionType.Merge;
		}

		/// <summary>The topmost objects of a flat list (those whose parent is not in it), by full name.</summary>
		public static Dictionary<string, DObj> TreeFromDictionary(Dictionary<string, DObj> objs)
		{
			Dictionary<string, DObj> tree = new Dictionary<string, DObj>();
			if (objs == null)
				return tree;
			foreach (KeyValuePair<string, DObj> p in objs)
			{
				if (!HasAncestorIn(p.Key, objs))
					tree[p.Key] = p.Value;
			}
			return tree;
		}

		/// <summary>Every object of the given trees and all objects below them, by full name.</summary>
		public static Dictionary<string, DObj> DictionaryFromTree(Dictionary<string, DObj> tree)
		{
			Dictionary<string, DObj> objs = new Dictionary<string, DObj>();
			foreach (DObj obj in tree.Values)
				AddTree(obj, objs);
			return objs;
		}

		/// <summary>The objects of configurations that the imported list holds too.</summary>
		public static Dictionary<string, DObj> RemoveUnneededObjects(Dictionary<string, DObj> configurations, Dictionary<string, DObj> importObjects)
		{
			Dictionary<string, DObj> objs = new Dictionary<string, DObj>();
			foreach (KeyValuePair<string, DObj> p in configurations)
			{
				if (importObjects.ContainsKey(p.Key))
					objs[p.Key] = p.Value;
			}
			return objs;
		}

		/// <summary>
		/// Writes an export file that LoadObjectsList reads: &lt;ConfigObjects&gt; with one
		/// ConfigObject (Root = the parent's full name) per topmost object of the list.
		/// </summary>
		public static void SaveObjectsList(Dictionary<string, DObj> objs, string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlElement list = doc.CreateElement("ConfigObjects");
			doc.AppendChild(list);
			foreach (KeyValuePair<string, DObj> p in TreeFromDictionary(objs))
			{
				int dot = p.Key.LastIndexOf('.');
				if (dot < 0)
					continue;
				XmlElement configObject = doc.CreateElement("ConfigObject");
				configObject.SetAttribute("Root", p.Key.Substring(0, dot));
				configObject.AppendChild(p.Value.ToXmlElement(doc));
				list.AppendChild(configObject);
			}
			doc.Save(ConfigMgr.LocalPath(file));
		}

		/// <summary>True when an object above fullName is in the list too.</summary>
		internal static bool HasAncestorIn(string fullName, Dictionary<string, DObj> objs)
		{
			for (int dot = fullName.LastIndexOf('.'); dot > 0; dot = fullName.LastIndexOf('.', dot - 1))
			{
				if (objs.ContainsKey(fullName.Substring(0, dot)))
					return true;
			}
			return false;
		}

		#endregion

		private static void AddTree(DObj obj, Dictionary<string, DObj> objs)
		{
			objs[obj.GetFullName()] = obj;
			foreach (DObj child in obj.Objs.Values)
				AddTree(child, objs);
		}
	}
}
