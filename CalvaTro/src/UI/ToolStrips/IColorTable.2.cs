/*
 * Groups read-only Color properties, one per styled element, so an implementation supplies every
 * color in one place.
 */
using System.Drawing;

namespace CalvaTro.UI.ToolStrips
{
    public interface IColorTable
    {
        //tabstrip
        Color TabStripBorder { get; }
        Color TabStripBackground { get; }
        Color SelectedTabBackgroundBegin { get; }
        Color SelectedTabBackgroundEnd { get; }
        Color SelectedTabBackground { get; }
        Color FocusedTabBackground { get; }
        Color SelectedTabShadow { get; }

        //menustrip
        Color MenuStripFirstUnderline { get; }
        Color MenuStripSecondUnderline { get; }
        Color MenuStripBackground { get; }
        Color MenuStripImageMargin { get; }

        /// <summary>
        /// Secondary and find tool strips each get their own border and background.
        /// </summary>
        Color SecondaryToolStripBorder { get; }
        Color SecondaryToolStripBackground { get; }

        Color FindToolStripBorder { get; }
        Color FindToolStripBackground { get; }
        Color FindToolStripImageMargin { get; }
        Color MonitorPanelBackground { get; }

        /// <summary>
        /// Context menus get only an image margin color.
        /// </summary>
        Color ContextMenuImageMargin { get; }

        /// <summary>
        /// Shared text and border colors, plus separate text colors for tabs and the selected tab.
        /// </summary>
        Color Text { get; }
        Color TabText { get; }
        Color SelectedTabText { get; }
        Color Border { get; }
        Color BorderDark { get; }
    }
}
