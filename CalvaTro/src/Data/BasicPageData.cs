/*
 * Plain data holder with an identifier, a parent identifier, a caption and an icon.
 */
using System.Drawing;

namespace CalvaTro.Data
{
    class BasicPageData
    {
        public string ID;
        public string ParentID;
        public string Caption;
        public Icon Icon;
    }
}
