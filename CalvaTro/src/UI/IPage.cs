/*
 * Declares what a page exposes: identity, captions, icon, splitter position, selection hooks and
 * page part selection.
 */
using System;
using System.Drawing;

namespace CalvaTro.UI
{
    internal interface IPage
    {
        string ID { get; set; }
        string Caption { get; set; }
        string ToolTipText { get; set; }
        string MainPageCaption { get; set; }
        string MainPageId { get; set; }
        Icon Icon { get; set; }
        /// <summary>
        /// Links the page to the framework for requests and shared objects.
        /// </summary>
        IFramework Framework { get; set; }
        int SplitterPosition { get; set; }

        void OnSelect();
        void OnLeave();
        [Obsolete]
        bool ContainsPagePart(string id);
        void SelectPagePart(string id);
    }
}
