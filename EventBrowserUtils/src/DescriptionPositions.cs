using System.Diagnostics;
using System.Windows.Forms;
using CommonUtils;
using EventBrowserUtils.Formatting;

namespace EventBrowserUtils
{
    /// <summary>
    /// Predefined positions for the description field
    /// </summary>
    public enum DescriptionPositions
    {
        /// <summary>
        /// The description field is invisible
        /// </summary>
        None = -1,

        /// <summary>
        /// Switch the description dialog off
        /// </summary>
        Off = 0,

        /// <summary>
        /// The description field is placed on the right
        /// </summary>
        Right = 1,

        /// <summary>
        /// The description field is placed on the bottom
        /// </summary>
        Bottom = 2
    }

}
