/*
 * Supplies a blue palette through IColorTable in the same shape as the other tables here. Each
 * getter returns a fresh opaque color from literals, no state is kept, and only the three text
 * properties defer to SystemColors.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CalvaTro.UI.ToolStrips
{
    public class LunaBlueColorTable : IColorTable
    {
        public LunaBlueColorTable()
        {
        }

        #region IColorTable Members

        public Color TabStripBorder
        {                       
            // Lower on every channel than the 191, 219, 255 shared by the tab strip, menu strip,
            // image margins and monitor panel, so the border is darker than that shared
            // background.
            get { return Color.FromArgb(141, 178, 227); }
        }

        public Color TabStripBackground
        { 
            get { return Color.FromArgb(191, 219, 255); }
        }

        public Color SelectedTabBackgroundBegin
        { 
            // Begin and SelectedTabBackground at 168 are equal. Only the end value, 235, 242, 252,
            // differs, and it matches the secondary and find tool strip backgrounds.
            get { return Color.FromArgb(234, 241, 250); }
        }

        public Color SelectedTabBackgroundEnd
        {                       
            get { return Color.FromArgb(235, 242, 252); }
        }

        public Color SelectedTabBackground
        { 
            get { return Color.FromArgb(234, 241, 250); }
        }

        public Color FocusedTabBackground
        {                        
            get { return Color.FromArgb(220, 226, 206); }
        }

        public Color SelectedTabShadow
        { 
            get { return Color.FromArgb(166, 191, 222); }
        }

        public Color MenuStripFirstUnderline
        { 
            get { return Color.FromArgb(168, 202, 246); }
        }

        public Color MenuStripSecondUnderline
        { 
            get { return Color.FromArgb(216, 229, 248); }
        }

        public Color MenuStripBackground
        {
            get { return Color.FromArgb(191, 219, 255); }
        }

        public Color MenuStripImageMargin
        {
            get { return Color.FromArgb(191, 219, 255); }
        }

        public Color SecondaryToolStripBorder
        {
            // The secondary and find tool strips share this border, which is far darker than their
            // 235, 242, 252 background.
            get { return Color.FromArgb(59, 97, 156); }
        }

        public Color SecondaryToolStripBackground
        { 
            get { return Color.FromArgb(235, 242, 252); }
        }

        public Color FindToolStripBorder
        {
            get { return Color.FromArgb(59, 97, 156); }
        }

        public Color FindToolStripBackground
        { 
            get { return Color.FromArgb(235, 242, 252); }
        }

        public Color FindToolStripImageMargin
        { 
            get { return Color.FromArgb(191, 219, 255); }
    }

        public Color MonitorPanelBackground
        {
            get { return Color.FromArgb(191, 219, 255); }
        }

        public Color ContextMenuImageMargin
        { 
            get { return Color.FromArgb(191, 219, 255); }
        }

        public Color Text
        {
            // Text colors come from SystemColors on each get, so they follow system settings
            // rather than the blue palette.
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
