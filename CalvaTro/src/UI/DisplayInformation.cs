using CalvaTro.UI.ToolStrips;

namespace CalvaTro.UI
{
    /// <summary>
    /// The name TabToolStripRenderer (and other CalvaTro.UI classes) use for
    /// CalvaTro.UI.ToolStrips.DisplayInformation; forwards to it.
    /// </summary>
    internal static class DisplayInformation
    {
        public static IColorTable ColorTable
        {
            get { return CalvaTro.UI.ToolStrips.DisplayInformation.ColorTable; }
        }
    }
}
