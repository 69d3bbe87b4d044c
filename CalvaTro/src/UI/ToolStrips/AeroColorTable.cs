/*
 * Supplies one fixed palette through IColorTable. Every getter builds its color from literals on
 * each call, and the class keeps no fields, so instances are interchangeable and need no setup or
 * call order. Only the text colors come from the system.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CalvaTro.UI.ToolStrips
{
    public class AeroColorTable : IColorTable
    {
        public AeroColorTable()
        {
        }

        #region IColorTable Members

        public Color TabStripBorder
        {
            // Three-argument FromArgb takes red, green and blue in that order and sets alpha to
            // 255, so every literal color in this table is opaque.
            get { return Color.FromArgb(148, 150, 165); }
        }

        public Color TabStripBackground
        {
            get { return Color.FromArgb(231, 235, 247); }
        }

        public Color SelectedTabBackgroundBegin
        { 
            // Pure white, 255 on each channel. The end value at 36 repeats
            // SecondaryToolStripBackground and FindToolStripBackground.
            get { return Color.FromArgb(255, 255, 255); }
        }

        public Color SelectedTabBackgroundEnd
        { 
            get { return Color.FromArgb(222, 231, 247); }
        }

        public Color SelectedTabBackground
        { 
            get { return Color.FromArgb(247, 251, 255); }
        }

        public Color FocusedTabBackground
        { 
            get { return Color.FromArgb(198, 227, 255); }
        }

        public Color SelectedTabShadow
        { 
            get { return Color.FromArgb(167, 194, 230); }
        }

        public Color MenuStripFirstUnderline
        { 
            get { return Color.FromArgb(173, 190, 214); }
        }

        public Color MenuStripSecondUnderline
        { 
            get { return Color.FromArgb(255, 255, 255); }
        }

        public Color MenuStripBackground
        {
            // This has the same RGB as TabStripBackground, both image margins,
            // MonitorPanelBackground and ContextMenuImageMargin. Each getter holds its own
            // literal, so a change here touches only this property.
            get { return Color.FromArgb(231, 235, 247); }
        }

        public Color MenuStripImageMargin
        {
            get { return Color.FromArgb(231, 235, 247); }
        }

        public Color SecondaryToolStripBorder
        {
            // Same border value as FindToolStripBorder. The secondary and find backgrounds also
            // share one value, 222, 231, 247.
            get { return Color.FromArgb(165, 162, 165); }
        }

        public Color SecondaryToolStripBackground
        {
            get { return Color.FromArgb(222, 231, 247); }
        }

        public Color FindToolStripBorder
        {
            get { return Color.FromArgb(165, 162, 165); }
        }

        public Color FindToolStripBackground
        { 
            get { return Color.FromArgb(222, 231, 247); }
        }

        public Color FindToolStripImageMargin
        { 
            get { return Color.FromArgb(231, 235, 247); }
        }

        public Color MonitorPanelBackground
        {
            get { return Color.FromArgb(231, 235, 247); }
        }

        public Color ContextMenuImageMargin
        { 
            get { return Color.FromArgb(231, 235, 247); }
        }

        public Color Text
        {
            // SystemColors is read on each get, so all three text colors follow the current system
            // setting instead of this palette.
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
