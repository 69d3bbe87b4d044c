/*
 * Supplies a gray palette through IColorTable. Each getter builds an opaque color from literals on
 * every call and nothing is stored, so no setup or call order is needed. Only the text colors come
 * from SystemColors.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CalvaTro.UI.ToolStrips
{
    public class LunaSilverColorTable : IColorTable
    {
        public LunaSilverColorTable()
        {
        }

        #region IColorTable Members

        public Color TabStripBorder
        {
            // A neutral gray with equal channels. The same 190, 190, 190 is TabStripBorder in the
            // Royale and Zune tables.
            get { return Color.FromArgb(190, 190, 190); }
        }

        public Color TabStripBackground
        {
            // 208, 212, 221 recurs as separate literals in the menu strip background, all three
            // image margins and MonitorPanelBackground.
            get { return Color.FromArgb(208, 212, 221); }
        }

        public Color SelectedTabBackgroundBegin
        { 
            get { return Color.FromArgb(246, 247, 248); }
        }

        public Color SelectedTabBackgroundEnd
        { 
            // The end value equals both the secondary and find tool strip backgrounds, 239, 244,
            // 248.
            get { return Color.FromArgb(239, 244, 248); }
        }

        public Color SelectedTabBackground
        { 
            get { return Color.FromArgb(236, 237, 237); }
        }

        public Color FocusedTabBackground
        { 
            // Here the blue channel, 233, stands well above the red, 190, unlike the near-even
            // grays around it.
            get { return Color.FromArgb(190, 206, 233); }
        }

        public Color SelectedTabShadow
        { 
            get { return Color.FromArgb(181, 185, 192); }
        }

        public Color MenuStripFirstUnderline
        { 
            get { return Color.FromArgb(172, 175, 183); }
        }

        public Color MenuStripSecondUnderline
        { 
            get { return Color.FromArgb(233, 238, 247); }
        }

        public Color MenuStripBackground
        { 
            get { return Color.FromArgb(208, 212, 221); }
        }

        public Color MenuStripImageMargin
        { 
            get { return Color.FromArgb(208, 212, 221); }
        }

        public Color SecondaryToolStripBorder
        {
            // The secondary and find strip borders share 188, 190, 192. This is close to
            // TabStripBorder's 190 gray but kept as separate literals.
            get { return Color.FromArgb(188, 190, 192); }
        }

        public Color SecondaryToolStripBackground
        { 
            get { return Color.FromArgb(239, 244, 248); }
        }

        public Color FindToolStripBorder
        {
            get { return Color.FromArgb(188, 190, 192); }
        }

        public Color FindToolStripBackground
        { 
            get { return Color.FromArgb(239, 244, 248); }
        }

        public Color FindToolStripImageMargin
        { 
            get { return Color.FromArgb(208, 212, 221); }
        }

        public Color MonitorPanelBackground
        {
            get { return Color.FromArgb(208, 212, 221); }
        }

        public Color ContextMenuImageMargin
        { 
            get { return Color.FromArgb(208, 212, 221); }
        }

        public Color Text
        {
            // SystemColors is read on each get, so the text color follows the system setting.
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
