using System.ComponentModel;
using System.Windows.Forms;

namespace CalvaTro.UI
{
    /// <summary>
    /// A link of an ActionsNavigationPanel's ActionsList; StartsGroup puts a gap above it.
    /// </summary>
    [ToolboxItem(false)]
    public class ActionLinkLabel : LinkLabel
    {
        private bool startsGroup;

        [DefaultValue(false)]
        public bool StartsGroup
        {
            get { return startsGroup; }
            set { startsGroup = value; }
        }
    }
}
