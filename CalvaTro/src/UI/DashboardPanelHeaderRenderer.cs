/*
 * A tool strip renderer for the dashboard panel header. It fills the strip background with
 * MonitorPanelBackground and outlines it with a one-pixel BorderDark rectangle. A selected button
 * gets a flat fill with a Border outline, and other buttons fall back to the professional
 * renderer's default drawing. RoundedEdges is turned off in the constructor so the strip corners
 * stay square.
 */
using System.Drawing;
using System.Windows.Forms;
using static CalvaTro.UI.ToolStrips.DisplayInformation;

namespace CalvaTro.UI
{
    class DashboardPanelHeaderRenderer : ToolStripProfessionalRenderer
    {
        public DashboardPanelHeaderRenderer()
        {
            RoundedEdges = false;
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (Brush backBrush = new SolidBrush(CalvaTro.UI.ToolStrips.DisplayInformation.ColorTable.MonitorPanelBackground))
                e.Graphics.FillRectangle(backBrush, e.AffectedBounds);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            using (Pen penBrush = new Pen(CalvaTro.UI.ToolStrips.DisplayInformation.ColorTable.BorderDark))
            {
                // Width and height are reduced by 1 so the right and bottom edges of the outline
                // fall inside the affected bounds.
                Rectangle boundsRect = new Rectangle(e.AffectedBounds.Left, e.AffectedBounds.Top, e.AffectedBounds.Width - 1, e.AffectedBounds.Height - 1);
                e.Graphics.DrawRectangle(penBrush, boundsRect);
            }
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // Selected is true while the pointer hovers the button, so this is the hover look.
            if (e.Item.Selected)
            {
                // Item-relative coordinates, inset so that the outline drawn over the fill stays
                // inside the item.
                Rectangle boundsRect = new Rectangle(0, 1, e.Item.Width - 2, e.Item.Height - 2);
                using (Brush backBrush = new SolidBrush(ProfessionalColors.ButtonSelectedGradientMiddle))
                    e.Graphics.FillRectangle(backBrush, boundsRect);

                using (Pen penBrush = new Pen(CalvaTro.UI.ToolStrips.DisplayInformation.ColorTable.Border))
                    e.Graphics.DrawRectangle(penBrush, boundsRect);
            }
            else
                base.OnRenderButtonBackground(e);
        }
    }

}
