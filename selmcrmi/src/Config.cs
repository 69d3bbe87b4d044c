using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace selmcrmi
{
	/// <summary>
	/// The program's folders and the few values every part reads. Paths are joined with "\" like
	/// the callers do (the program runs with MONO_IOMAP=all).
	/// </summary>
	public static class Config
	{
		private const string CrmiIniFile = "crmiini.xml";

		/// <summary>The folder of the selmcrmi assembly (the program's folder).</summary>
		public static string HomeFolder
		{
			get { return Path.GetDirectoryName(typeof(Config).Assembly.Location); }
		}

		public static string DataFolder
		{
			get { return HomeFolder + "\\Data"; }
		}

		public static string GeneralFolder
		{
			get { return HomeFolder; }
		}

		public static string DataFolder_Operational
		{
			get { return DataFolder + "\\Operational"; }
		}

		public static string DataFolder_OperationalEVTScanData
		{
			get { return DataFolder_Operational + "\\EVTScanData"; }
		}

		/// <summary>crmiini.xml Initialization/DebugFolder (%HOME_FOLDER% replaced), else HomeFolder\DebugLogs.</summary>
		public static string DebugFolder
		{
			get
			{
				string folder = ReadIniValue("DebugFolder");
				if (string.IsNullOrEmpty(folder))
					return HomeFolder + "\\DebugLogs";
				return folder.Replace("%HOME_FOLDER%", HomeFolder);
			}
		}

		public static bool Debug
		{
			get { return ReadIniValue("Debug") == "1"; }
		}

		/// <summary>Made once and kept in the initializer settings.</summary>
		public static string InstallationGuid
		{
			get
			{
				ESMSettings.Data.DObj obj = ConfigMgr.LocObj("ESM Settings.Advanced Settings.initializer");
				string id = obj["InstallationGuid"];
				if (string.IsNullOrEmpty(id))
				{
					id = Guid.NewGuid().ToString("B").ToUpper();
					obj["InstallationGuid"] = id;
					ConfigMgr.FlushSettings();
				}
				return id;
			}
		}

		/// <summary>The same value as NSDbMaintenance.O_DbMaintenance.UnicodeDatabase (default "1").</summary>
		public static bool UseUnicodeDb
		{
			get { return (ConfigMgr.LocObj("ESM Settings.Advanced Settings.dbmaintenance")["UnicodeDatabase"] ?? "1") == "1"; }
		}

		/// <summary>A value under Initialization in crmiini.xml (program folder); null when absent.</summary>
		internal static string ReadIniValue(string name)
		{
			try
			{
				string file = HomeFolder + "\\" + CrmiIniFile;
				if (!File.Exists(file))
					return null;
				XmlDocument doc = new XmlDocument();
				doc.Load(file);
				XmlNode node = doc.SelectSingleNode("Initialization/" + name);
				return node != null ? node.InnerText : null;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
