using System;
using System.IO;
using System.Xml;

namespace selmcrmi
{
	/// <summary>
	/// The SMS transport settings file DataFolder\LandetroComms.xml:
	/// &lt;Options&gt;&lt;Option name="selectedservice" value="..."/&gt;...&lt;/Options&gt;.
	/// </summary>
	public class LandetroComms
	{
		public LandetroComms()
		{
			Configuration = new OptionsCursor(GetXMLPath());
		}

		public OptionsCursor Configuration { get; private set; }

		public string GetXMLPath()
		{
			return Config.DataFolder + "\\LandetroComms.xml";
		}

		/// <summary>A cursor over the Option elements of the file.</summary>
		public class OptionsCursor
		{
			private readonly XmlDocument doc;
			private XmlElement current;

			public OptionsCursor(string file)
			{
				try
				{
					string local = ConfigMgr.LocalPath(file);
					if (File.Exists(local))
					{
						doc = new XmlDocument();
						doc.Load(local);
					}
				}
				catch (Exception ex)
				{
					LANDETROLog.LogError("Cannot read {0}: {1}", file, ex.Message);
					doc = null;
				}
			}

			/// <summary>Moves to the option of that name; false when there is none.</summary>
			public bool MoveToOptionByName(string name)
			{
				current = null;
				if (doc == null)
					return false;
				foreach (XmlElement e in doc.SelectNodes("//Option"))
				{
					if (e.GetAttribute("name") == name)
					{
						current = e;
						return true;
					}
				}
				return false;
			}

			public string GetOptionAttribute(string attribute)
			{
				return current != null ? current.GetAttribute(attribute) : "";
			}
		}
	}
}
