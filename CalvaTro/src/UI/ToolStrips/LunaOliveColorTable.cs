/*
 * Supplies an olive palette through IColorTable. Every getter returns an opaque color built from
 * literals, the class holds no state, and callers may read properties in any order. Only the text
 * entries come from the system.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CalvaTro.UI.ToolStrips
{
    public class LunaOliveColorTable : IColorTable
    {
        public LunaOliveColorTable()
        {
        }

        #region IColorTable Members

        public Color TabStripBorder
        {
            get { return Color.FromArgb(150, 168, 103); }
        }

        public Color TabStripBackground
        { 
            // 206, 220, 167 is the base surface. SelectedTabBackground, the menu strip background,
            // all three image margins and MonitorPanelBackground repeat it as separate literals,
            // so each must be edited on its own.
            get { return Color.FromArgb(206, 220, 167); }
        }

        public Color SelectedTabBackgroundBegin
        { 
            // Begin is near white. The end value at 290 equals MenuStripSecondUnderline and both
            // the secondary and find tool strip backgrounds, 255, 255, 237.
            get { return Color.FromArgb(255, 255, 250); }
        }

        public Color SelectedTabBackgroundEnd
        { 
            get { return Color.FromArgb(255, 255, 237); }
        }

        public Color SelectedTabBackground
        { 
            // Unlike the blue and silver tables, the selected tab here reuses the strip's own
            // background color rather than a lighter one.
            get { return Color.FromArgb(206, 220, 167); }
        }

        public Color FocusedTabBackground
        { 
            get { return Color.FromArgb(220, 226, 206); }
        }

        public Color SelectedTabShadow
        { 
            get { return Color.FromArgb(167, 182, 128); }
        }

        public Color MenuStripFirstUnderline
        { 
            get { return Color.FromArgb(194, 209, 152); }
        }

        public Color MenuStripSecondUnderline
        { 
            get { return Color.FromArgb(255, 255, 237); }
        }

        public Color MenuStripBackground
        {
            get { return Color.FromArgb(206, 220, 167); }
        }

        public Color MenuStripImageMargin
        {
            get { return Color.FromArgb(206, 220, 167); }
        }

        public Color SecondaryToolStripBorder
        {
            // The secondary and find strip borders share 96, 128, 88, which is lower on every
            // channel than TabStripBorder.
            get { return Color.FromArgb(96, 128, 88); }
        }

        public Color SecondaryToolStripBackground
        { 
            get { return Color.FromArgb(255, 255, 237); }
        }

        public Color FindToolStripBorder
        {
            get { return Color.FromArgb(96, 128, 88); }
        }

        public Color FindToolStripBackground
        { 
            get { return Color.FromArgb(255, 255, 237); }
        }

        public Color FindToolStripImageMargin
        { 
            get { return Color.FromArgb(206, 220, 167); }
        }

        public Color MonitorPanelBackground
        {
            get { return Color.FromArgb(206, 220, 167); }
        }

        public Color ContextMenuImageMargin
        { 
            get { return Color.FromArgb(206, 220, 167); }
        }

        public Color Text
        {
            // Read from SystemColors on each get, so the three text colors track system settings.
            get { return SystemColors.ControlText; }
        }

        public Color TabText
        {
            get { return SystemColors.ControlText; }
        }

        public Color SelectedTabText
        {
            get { return SystemColors.ControlText; }
        }        

        #endregion

    }
}
