/*
 * A tool strip button that behaves as a tab. Clicking it sets TabSelected, which clears the flag
 * on every TabStripButton on the same parent strip before setting it on this one, so selecting
 * through the property leaves at most one selected tab per strip. It also widens its margins and
 * bounds. Hover changes, like selection changes made while the button is on a strip, invalidate
 * the parent strip so it redraws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalvaTro.UI.ToolStrips
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class TabStripButton : ToolStripButton
    {

        bool tabSelected = false;

        public TabStripButton()
        {
        }

        public bool TabSelected
        {
            get { return tabSelected; }
            set
            {
                // Assigning the current value does nothing, not even a repaint.
                if (tabSelected != value)
                {
                    ToolStrip parent = Parent;
                    if (parent != null)
                    {
                        for (int i = 0; i < parent.Items.Count; i++)
                        {
                            TabStripButton child = parent.Items[i] as TabStripButton;
                            if (child != null)
                            {
                                // Writes the field rather than the property, which avoids
                                // recursion and repeated invalidation.
                                child.tabSelected = false;
                            }
                        }
                        parent.Invalidate();
                    }
                    // Assigned after the loop, because the loop also cleared this button's own
                    // flag.
                    tabSelected = value;
                }
            }
        }

        /// <summary>
        /// Adds 7 pixels of horizontal margin on each side to the base default.
        /// </summary>
        protected override Padding DefaultMargin
        {
            get
            {
                return new Padding(base.DefaultMargin.Left + 7, base.DefaultMargin.Top,
                    base.DefaultMargin.Right + 7, base.DefaultMargin.Bottom);
            }
        }

        public override Rectangle Bounds
        {
            get
            {
                // Reports 10 pixels more width than the base bounds. For example, a base width of
                // 60 is reported as 70.
                return new Rectangle(base.Bounds.X, base.Bounds.Y, base.Bounds.Width + 10, base.Bounds.Height);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // Selection is updated before base.OnClick, so Click handlers already see the new
            // state.
            TabSelected = true;
            base.OnClick(e);
        }

        /// <summary>
        /// The whole strip is invalidated because the hover look is drawn by the strip's renderer.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            ToolStrip parent = Parent;
            if (parent != null)
                parent.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            ToolStrip parent = Parent;
            if (parent != null)
                parent.Invalidate();
            base.OnMouseLeave(e);
        }

    }
}
