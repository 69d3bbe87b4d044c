/*
 * Fallback color table that maps each entry to a ProfessionalColors or SystemColors value, read
 * again on every property access, so the colors follow the current system colors and visual style.
 * CustomColorTable copies these values only when its Load runs. Text entries use ControlText,
 * borders use Control and ControlDark, and the strip and panel backgrounds reuse the image-margin
 * gradient colors.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CalvaTro.UI.ToolStrips
{
    public class DefaultColorTable : IColorTable
    {
        public DefaultColorTable() : base()
        { 
        }

        #region IColorTable Members

        /// <summary>
        /// The border takes the end color of the image-margin gradient, while the background below
        /// takes its middle color.
        /// </summary>
        public Color TabStripBorder
        {
            get { return ProfessionalColors.ImageMarginGradientEnd; }
        }

        /// <summary>
        /// The same middle color also serves MenuStripBackground, MenuStripImageMargin,
        /// FindToolStripImageMargin, MonitorPanelBackground and ContextMenuImageMargin.
        /// </summary>
        public Color TabStripBackground
        {
            get { return ProfessionalColors.ImageMarginGradientMiddle; }
        }

        public Color SelectedTabBackgroundBegin
        {
            get { return ProfessionalColors.GripLight; }
        }

        public Color SelectedTabBackgroundEnd
        {
            get { return ProfessionalColors.ImageMarginGradientBegin; }
        }

        /// <summary>
        /// SelectedTabShadow returns this same color.
        /// </summary>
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
            get { return ProfessionalColors.ImageMarginRevealedGradientMiddle; }
        }

        /// <summary>
        /// The two underlines use different colors, the menu strip gradient start and the
        /// image-margin gradient start.
        /// </summary>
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

        /// <summary>
        /// The secondary and find tool strips share both their border and their background colors.
        /// </summary>
        public Color SecondaryToolStripBorder
        {
            get { return ProfessionalColors.ToolStripBorder; }
        }

        public Color SecondaryToolStripBackground
        {
            get { return ProfessionalColors.ImageMarginGradientBegin; }
        }

        public Color FindToolStripBorder
        {
            get { return ProfessionalColors.ToolStripBorder; }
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

        /// <summary>
        /// Text, TabText and SelectedTabText all return ControlText, so by default the selected tab
        /// text looks the same as other tab text.
        /// </summary>
        public Color Text
        {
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

        /// <summary>
        /// Border uses the control face color and BorderDark the darker control shade.
        /// </summary>
        public Color Border
        {
            get { return SystemColors.Control; }
        }

        public Color BorderDark
        {
            get { return SystemColors.ControlDark; }
        }

        #endregion
    }
}
