/*
 * Supplies a dark-framed palette through IColorTable. The tab strip, menu strip and margins share
 * a dark gray, while the tabs and tool strips are light and the text colors are chosen to match.
 * Every getter builds its color from literals or SystemColors on each call, and no state is kept.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CalvaTro.UI.ToolStrips
{
    public class ZuneColorTable : IColorTable
    {
        #region Constructors

        public ZuneColorTable()
        {
        }

        #endregion

        #region IColorTable Members

        public Color TabStripBorder
        {
            get { return Color.FromArgb(190, 190, 190); }
        }

        public Color TabStripBackground
        {
            // 83 on every channel. The menu strip background, the menu and find image margins and
            // ContextMenuImageMargin repeat it as separate literals.
            get { return Color.FromArgb(83, 83, 83);  }
        }

        public Color SelectedTabBackgroundBegin
        { 
            get { return Color.FromArgb(247, 247, 247); }
        }

        public Color SelectedTabBackgroundEnd
        { 
            // The end value also serves as the secondary and find strip backgrounds and
            // MonitorPanelBackground, 226, 229, 232.
            get { return Color.FromArgb(226, 229, 232); }
        }

        public Color SelectedTabBackground
        { 
            get { return Color.FromArgb(237, 238, 240); }
        }

        public Color FocusedTabBackground
        {
            get { return Color.FromArgb(118, 110, 99); }
        }

        public Color SelectedTabShadow
        { 
            get { return Color.FromArgb(72, 72, 72); }
        }

        public Color MenuStripFirstUnderline
        {
            // The first underline, 42, 42, 43, is darker than the 83 gray background, and the
            // second, 138 per channel, is lighter.
            get { return Color.FromArgb(42, 42, 43); }
        }

        public Color MenuStripSecondUnderline
        {
            get { return Color.FromArgb(138, 138, 138); }
        }

        public Color MenuStripBackground
        {
            get { return Color.FromArgb(83, 83, 83); }
        }

        public Color MenuStripImageMargin
        {
            get { return Color.FromArgb(83, 83, 83); }
        }

        public Color SecondaryToolStripBorder
        {
            get { return Color.FromArgb(173, 175, 179); }
        }

        public Color SecondaryToolStripBackground
        { 
            get { return Color.FromArgb(226, 229, 232); }
        }

        public Color FindToolStripBorder
        {
            get { return Color.FromArgb(173, 175, 179); }
        }

        public Color FindToolStripBackground
        {
            get { return Color.FromArgb(226, 229, 232);  }
        }

        public Color FindToolStripImageMargin
        { 
            get { return Color.FromArgb(83, 83, 83); }
        }

        public Color MonitorPanelBackground
        { 
            get { return Color.FromArgb(226, 229, 232); }
        }

        public Color ContextMenuImageMargin
        { 
            get { return Color.FromArgb(83, 83, 83); }
        }

        public Color Text
        {
            // Unlike the other tables, Text and TabText use ControlLightLight rather than
            // ControlText, set against the 83 gray strips.
            get { return SystemColors.ControlLightLight; }
        }

        public Color TabText
        {
            get { return SystemColors.ControlLightLight; }
        }

        public Color SelectedTabText
        {
            // The selected tab keeps ControlText, set against its light background of 237, 238,
            // 240.
            get { return SystemColors.ControlText; }
        }

        #endregion

    }
}
