/*
 * Builds a palette for IColorTable mostly from ProfessionalColors, so most surfaces follow the
 * colors that class reports for the current system theme. The three borders stay fixed literals,
 * and text comes from SystemColors. Nothing is stored and each getter reads its source on every
 * call, so a theme change shows up on the next read.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CalvaTro.UI.ToolStrips
{
    public class RoyaleColorTable : IColorTable
    {
        public RoyaleColorTable()
        {
        }

        #region IColorTable Members

        public Color TabStripBorder
        { 
            // A fixed gray rather than a ProfessionalColors value, so the border stays the same
            // whatever theme the surfaces pick up.
            get { return Color.FromArgb(190, 190, 190); }
        }

        public Color TabStripBackground
        { 
            // ImageMarginGradientMiddle is reused for the menu strip background, all three image
            // margins and MonitorPanelBackground, so these stay equal under any theme.
            get { return ProfessionalColors.ImageMarginGradientMiddle; }
        }

        public Color SelectedTabBackgroundBegin
        { 
            get { return ProfessionalColors.GripLight; }
        }

        public Color SelectedTabBackgroundEnd
        { 
            // ImageMarginGradientBegin also feeds MenuStripSecondUnderline and the secondary and
            // find strip backgrounds.
            get { return ProfessionalColors.ImageMarginGradientBegin; }
        }

        public Color SelectedTabBackground
        { 
            get { return ProfessionalColors.ImageMarginRevealedGradientMiddle; }
        }

        public Color FocusedTabBackground
        { 
            get { return ProfessionalColors.ButtonSelectedGradientBegin; }
        }

        public Color SelectedTabShadow
        { 
            // Same source as SelectedTabBackground, so the shadow and the selected background
            // always report equal colors.
            get { return ProfessionalColors.ImageMarginRevealedGradientMiddle; }
        }

        public Color MenuStripFirstUnderline
        { 
            get { return ProfessionalColors.MenuStripGradientBegin; }
        }

        public Color MenuStripSecondUnderline
        { 
            get { return ProfessionalColors.ImageMarginGradientBegin; }
        }

        public Color MenuStripBackground
        { 
            get { return ProfessionalColors.ImageMarginGradientMiddle; }
        }

        public Color MenuStripImageMargin
        { 
            get { return ProfessionalColors.ImageMarginGradientMiddle; }
        }

        public Color SecondaryToolStripBorder
        {
            // The secondary and find strip borders are both fixed at 188, 190, 192.
            get { return Color.FromArgb(188, 190, 192); }
        }

        public Color SecondaryToolStripBackground
        { 
            get { return ProfessionalColors.ImageMarginGradientBegin; }
        }

        public Color FindToolStripBorder
        {
            get { return Color.FromArgb(188, 190, 192); }
        }

        public Color FindToolStripBackground
        { 
            get { return ProfessionalColors.ImageMarginGradientBegin; }
        }

        public Color FindToolStripImageMargin
        { 
            get { return ProfessionalColors.ImageMarginGradientMiddle; }
        }

        public Color MonitorPanelBackground
        {
            get { return ProfessionalColors.ImageMarginGradientMiddle; }
        }

        public Color ContextMenuImageMargin
        { 
            get { return ProfessionalColors.ImageMarginGradientMiddle; }
        }

        public Color Text
        {
            // All three text colors come from SystemColors on each read.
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
