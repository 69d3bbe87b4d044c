using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace selmcrmi.PannelSettings
{
	/// <summary>
	/// The status page's views and their panels, from DataFolder\toolcfg_monitorpannels.xml:
	/// &lt;MonitorPannels&gt;&lt;View id="1" name="General" cols="2" rows="3"&gt;
	/// &lt;Pannel name="..." status="1" height="165" column="0" row="0" columnSpan="1" rowSpan="1"/&gt;...
	/// An unknown view gives an empty grid (no panels).
	/// </summary>
	public class PannelManager
	{
		/// <summary>
		/// The file is read again on every call, so edits show up at the next call.
		/// </summary>
		private XmlDocument Load()
		{
			XmlDocument doc = new XmlDocument();
			string file = ConfigMgr.LocalPath(Config.DataFolder + "\\toolcfg_monitorpannels.xml");
			try
			{
				doc.Load(file);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Cannot read {0}: {1}", file, ex.Message);
				// A missing or broken file is logged and treated as having no views.
				doc.LoadXml("<MonitorPannels/>");
			}
			return doc;
		}

		private static int Int(XmlElement e, string name, int def)
		{
			int v;
			return int.TryParse(e.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def;
		}

		public ViewInfo GetViewInfo(string name)
		{
			// These are the defaults for a view that is not found: id -1, one column, no rows.
			ViewInfo info = new ViewInfo { Id = -1, Name = name, Cols = 1, Rows = 0 };
			foreach (XmlElement v in Load().SelectNodes("MonitorPannels/View"))
			{
				// Names match ignoring case, and the first match wins.
				if (string.Compare(v.GetAttribute("name"), name, true) == 0)
				{
					info.Id = Int(v, "id", -1);
					info.Cols = Int(v, "cols", 1);
					info.Rows = Int(v, "rows", 0);
					break;
				}
			}
			return info;
		}

		public List<PannelInfo> GetPannelInfosForView(int viewId)
		{
			List<PannelInfo> list = new List<PannelInfo>();
			foreach (XmlElement v in Load().SelectNodes("MonitorPannels/View"))
			{
				// The -2 default keeps views without an id from matching the -1 of an unknown
				// view.
				if (Int(v, "id", -2) != viewId)
					continue;
				foreach (XmlElement p in v.SelectNodes("Pannel"))
				{
					list.Add(new PannelInfo
					{
						Name = p.GetAttribute("name"),
						Status = p.GetAttribute("status"),
						Height = Int(p, "height", 150),
						Column = Int(p, "column", 0),
						Row = Int(p, "row", 0),
						ColumnSpan = Int(p, "columnSpan", 1),
						RowSpan = Int(p, "rowSpan", 1),
					});
				}
			}
			return list;
		}
	}
}
