/*
 * Color table read from XML: a ColorTable root element with one child element per color, each
 * holding a hexadecimal ARGB value. A missing element, or one whose text does not parse, falls
 * back to the matching DefaultColorTable color. Until Load runs, every property returns
 * Color.Empty, the default value of the fields, rather than a default-table color.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Globalization;

namespace CalvaTro.UI.ToolStrips
{
	public class CustomColorTable : IColorTable
	{
		/// <summary>
		/// Source of fallback colors; its values are read when Load runs.
		/// </summary>
		private DefaultColorTable defaultColors;

		private Color tabStripBorder;
		private Color tabStripBackground;
		private Color selectedTabBackgroundBegin;
		private Color selectedTabBackgroundEnd;
		private Color selectedTabBackground;
		private Color focusedTabBackground;
		private Color selectedTabShadow;

		private Color menuStripFirstUnderline;
		private Color menuStripSecondUnderline;
		private Color menuStripBackground;
		private Color menuStripImageMargin;

		private Color secondaryToolStripBorder;
		private Color secondaryToolStripBackground;

		private Color findToolStripBorder;
		private Color findToolStripBackground;
		private Color findToolStripImageMargin;

		private Color monitorPanelBackground;

		private Color contextMenuImageMargin;

		private Color text;
		private Color tabText;
		private Color selectedTabText;

		private Color border;
		private Color borderDark;


		public CustomColorTable()
			: base()
		{
			this.defaultColors = new DefaultColorTable();
		}


		/// <summary>
		/// Each call resets all 23 colors. If the XML is malformed, LoadXml throws before any field
		/// is assigned, so the previous colors stay.
		/// </summary>
		public void Load(string xml)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while parsing.
			doc.XmlResolver = null;
			doc.LoadXml(xml);

			this.contextMenuImageMargin = LoadColor(doc, "ContextMenuImageMargin", this.defaultColors.ContextMenuImageMargin);
			this.findToolStripBackground = LoadColor(doc, "FindToolStripBackground", this.defaultColors.FindToolStripBackground);
			this.findToolStripBorder = LoadColor(doc, "FindToolStripBorder", this.defaultColors.FindToolStripBorder);
			this.findToolStripImageMargin = LoadColor(doc, "FindToolStripImageMargin", this.defaultColors.FindToolStripImageMargin);
			this.focusedTabBackground = LoadColor(doc, "FocusedTabBackground", this.defaultColors.FocusedTabBackground);
			this.menuStripBackground = LoadColor(doc, "MenuStripBackground", this.defaultColors.MenuStripBackground);
			this.menuStripFirstUnderline = LoadColor(doc, "MenuStripFirstUnderline", this.defaultColors.MenuStripFirstUnderline);
			this.menuStripImageMargin = LoadColor(doc, "MenuStripImageMargin", this.defaultColors.MenuStripImageMargin);
			this.menuStripSecondUnderline = LoadColor(doc, "MenuStripSecondUnderline", this.defaultColors.MenuStripSecondUnderline);
			this.monitorPanelBackground = LoadColor(doc, "MonitorPanelBackground", this.defaultColors.MonitorPanelBackground);
			this.secondaryToolStripBackground = LoadColor(doc, "SecondaryToolStripBackground", this.defaultColors.SecondaryToolStripBackground);
			this.secondaryToolStripBorder = LoadColor(doc, "SecondaryToolStripBorder", this.defaultColors.SecondaryToolStripBorder);
			this.selectedTabBackground = LoadColor(doc, "SelectedTabBackground", this.defaultColors.SelectedTabBackground);
			this.selectedTabBackgroundBegin = LoadColor(doc, "SelectedTabBackgroundBegin", this.defaultColors.SelectedTabBackgroundBegin);
			this.selectedTabBackgroundEnd = LoadColor(doc, "SelectedTabBackgroundEnd", this.defaultColors.SelectedTabBackgroundEnd);
			this.selectedTabShadow = LoadColor(doc, "SelectedTabShadow", this.defaultColors.SelectedTabShadow);
			this.selectedTabText = LoadColor(doc, "SelectedTabText", this.defaultColors.SelectedTabText);
			this.tabStripBackground = LoadColor(doc, "TabStripBackground", this.defaultColors.TabStripBackground);
			this.tabStripBorder = LoadColor(doc, "TabStripBorder", this.defaultColors.TabStripBorder);
			this.tabText = LoadColor(doc, "TabText", this.defaultColors.TabText);
			this.text = LoadColor(doc, "Text", this.defaultColors.Text);
			this.border = LoadColor(doc, "Border", this.defaultColors.Border);
			this.borderDark = LoadColor(doc, "BorderDark", this.defaultColors.BorderDark);
			
		}


		private Color LoadColor(XmlDocument doc, string name, Color defaultColor)
		{
			// Matches only a child of a root element named ColorTable, and names are
			// case-sensitive; with any other root element, every color keeps its default.
			XmlNode node = doc.SelectSingleNode("ColorTable/" + name);
			Color color = defaultColor;
			if (node != null)
			{
				// Any parse failure, such as bad digits, empty text or more than eight digits, is
				// ignored and leaves the default color.
				try
				{
					// The text must be bare hex digits, without a 0x prefix. Example: FF336699
					// gives alpha FF and RGB 33, 66, 99, while a six-digit 336699 gives alpha 0,
					// which is fully transparent.
					int value = Int32.Parse(node.InnerText, NumberStyles.HexNumber);
					color = Color.FromArgb(value);
				}
				catch { }
			}

			return color;
		}

		
		#region IColorTable Members

		/// <summary>
		/// Each property returns the value set by the most recent Load.
		/// </summary>
		public Color TabStripBorder
		{
			get { return this.tabStripBorder; }
		}

		public Color TabStripBackground
		{
			get { return this.tabStripBackground; }
		}

		public Color SelectedTabBackgroundBegin
		{
			get { return this.selectedTabBackgroundBegin; }
		}

		public Color SelectedTabBackgroundEnd
		{
			get { return this.selectedTabBackgroundEnd; }
		}

		public Color SelectedTabBackground
		{
			get { return this.selectedTabBackground; }
		}

		public Color FocusedTabBackground
		{
			get { return this.focusedTabBackground; }
		}

		public Color SelectedTabShadow
		{
			get { return this.selectedTabShadow; }
		}

		public Color MenuStripFirstUnderline
		{
			get { return this.menuStripFirstUnderline; }
		}

		public Color MenuStripSecondUnderline
		{
			get { return this.menuStripSecondUnderline; }
		}
		
		public Color MenuStripBackground
		{
			get { return this.menuStripBackground; }
		}

		public Color MenuStripImageMargin
		{
			get { return this.menuStripImageMargin; }
		}

		public Color SecondaryToolStripBorder
		{
			get { return this.secondaryToolStripBorder; }
		}

		public Color SecondaryToolStripBackground
		{
			get { return this.secondaryToolStripBackground; }
		}

		public Color FindToolStripBorder
		{
			get { return this.findToolStripBorder; }
		}

		public Color FindToolStripBackground
		{
			get { return this.findToolStripBackground; }
		}

		public Color FindToolStripImageMargin
		{
			get { return this.findToolStripImageMargin; }
		}

		public Color MonitorPanelBackground
		{
			get { return this.monitorPanelBackground; }
		}

		public Color ContextMenuImageMargin
		{
			get { return this.contextMenuImageMargin ;}
		}

		public Color Text
		{
			get { return this.text; }
		}

		public Color TabText
		{
			get { return this.tabText; }
		}

		public Color SelectedTabText
		{
			get { return this.selectedTabText; }
		}

		public Color Border
		{
			get { return this.border; }
		}

		public Color BorderDark
		{
			get { return this.borderDark; }
		}

		#endregion
	}
}
