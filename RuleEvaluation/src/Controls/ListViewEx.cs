using System.Windows.Forms;

namespace RuleEvaluation.Controls
{
    /// <summary>
    /// The matching rules list of MainPage (owner-drawn in the designer): headers, items and
    /// sub-items are drawn the default way.
    /// </summary>
    public class ListViewEx : ListView
    {
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }
    }
}
