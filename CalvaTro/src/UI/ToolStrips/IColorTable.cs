/*
 * Contract for 23 read-only colors used to draw tab strips, menu and tool strips, panels, text and
 * borders. DefaultColorTable derives them from system colors; CustomColorTable loads them from XML
 * and falls back to the default table for each entry. A value read through this interface does not
 * show whether it came from XML or from the fallback.
 */
using System.Drawing;

namespace CalvaTro.UI.ToolStrips
{
    public interface IColorTable
    {
        #region Tool Strip Tab Strip
        Color TabStripBorder { get; }
        Color TabStripBackground { get; }
        Color SelectedTabBackgroundBegin { get; }
        Color SelectedTabBackgroundEnd { get; }
        Color SelectedTabBackground { get; }
        Color FocusedTabBackground { get; }
        Color SelectedTabShadow { get; }
        #endregion

        #region ToolStrip    
        Color MenuStripFirstUnderline { get; }
        Color MenuStripSecondUnderline { get; }
        Color MenuStripBackground { get; }
        Color MenuStripImageMargin { get; }
        
        /// <summary>
        /// Secondary and find tool strips each pair a border color with a background color.
        /// </summary>
        Color SecondaryToolStripBorder { get; }
        Color SecondaryToolStripBackground { get; }
        
        Color FindToolStripBorder { get; }
        Color FindToolStripBackground { get; }
        Color FindToolStripImageMargin { get; }

        Color MonitorPanelBackground { get; }

        Color ContextMenuImageMargin { get; }
        #endregion

        #region Text and Borders
        
        /// <summary>
        /// Text colors, kept separate from the tab text colors.
        /// </summary>
        Color Text { get; }        
        Color TabText { get; }
        Color SelectedTabText { get; }

        Color Border { get; }
        Color BorderDark { get; }
        #endregion
    }
}
