namespace CalvaTro.UI.ToolStrips
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Draws toolbar buttons that are TabStripButton items as tabs. A tab with TabSelected set is
    /// painted as the active tab, and one that is only hovered (Selected) is painted as the focused
    /// tab. Other items fall back to the professional renderer.
    /// </summary>
    public class TabToolStripRenderer : ToolStripProfessionalRenderer
    {
        public TabToolStripRenderer()
            : base()
        {
            // Square strip corners keep the baseline drawn in OnRenderToolStripBorder continuous
            // from edge to edge.
            RoundedEdges = false;
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Render the line ACROSS the entire tool strip at the bottom to provide a foundation
            // for the tabs to sit on top of.
            System.Drawing.Pen borderPen = new System.Drawing.Pen(CalvaTro.UI.DisplayInformation.ColorTable.TabStripBorder);
            using (borderPen)
            {
                // The baseline sits on the last pixel row (Height - 1). Every tab adjustment below
                // paints over this row or the two rows above it, so it must be drawn first.
                e.Graphics.DrawLine(borderPen, 0, e.AffectedBounds.Height - 1, e.AffectedBounds.Width, e.AffectedBounds.Height - 1);

                for (int i = 0; i < e.ToolStrip.Items.Count; ++i)
                {
                    TabStripButton tab = e.ToolStrip.Items[i] as TabStripButton;

                    if (tab != null && tab.TabSelected)
                    {
                        System.Drawing.Pen selectedPen = new System.Drawing.Pen(CalvaTro.UI.DisplayInformation.ColorTable.SelectedTabBackgroundEnd);

                        using (selectedPen)
                        {
                            // Extend the highlighted color from the tab in the normal manner.
                            e.Graphics.DrawLine(selectedPen, tab.Bounds.Left - 1, e.AffectedBounds.Height - 1, tab.Bounds.Right, e.AffectedBounds.Height - 1);
                            // Rows Height - 2 and Height - 3 are one pixel narrower than the
                            // baseline row. This leaves the corner arcs below visible at both
                            // ends.
                            e.Graphics.DrawLine(selectedPen, tab.Bounds.Left, e.AffectedBounds.Height - 2, tab.Bounds.Right - 1, e.AffectedBounds.Height - 2);
                            e.Graphics.DrawLine(selectedPen, tab.Bounds.Left, e.AffectedBounds.Height - 3, tab.Bounds.Right - 1, e.AffectedBounds.Height - 3);
                        }

                        System.Drawing.Pen shadowPen = new System.Drawing.Pen(CalvaTro.UI.DisplayInformation.ColorTable.SelectedTabShadow);

                        using (shadowPen)
                        {
                            // Render a vertical line along the right hand side to create a shadow for the tab.
                            e.Graphics.DrawLine(shadowPen, tab.Bounds.Right, e.AffectedBounds.Y + 3, tab.Bounds.Right, e.AffectedBounds.Height - 4);
                        }

                        // Render an arc on the bottom left to provide a rounded corner for
                        // the tab.
                        e.Graphics.DrawArc(borderPen, tab.Bounds.Left - 1, e.AffectedBounds.Height - 3, 2, 2, 180, 90);

                        // Render an arc on the bottom right to provide a rounded corner for
                        // the tab.
                        e.Graphics.DrawArc(borderPen, tab.Bounds.Right - 2, e.AffectedBounds.Height - 3, 2, 2, 270, 90);
                    }
                    else if (tab != null && tab.Selected)
                    {
                        // Aliasing is turned off so that the one-pixel lines below land exactly on
                        // whole rows. The setting stays in effect for the rest of the loop and for
                        // later drawing on this Graphics.
                        e.Graphics.SmoothingMode = SmoothingMode.Default;

                        // Draw a border line underneath the selected tab - this line is only visible between
                        // the top of the focused tab and the first visible tab to the left in the tab strip.
                        e.Graphics.DrawLine(
                            borderPen,
                            tab.Bounds.Left,
                            e.AffectedBounds.Height - 2,
                            tab.Bounds.Right - 1,
                            e.AffectedBounds.Height - 2);

                        // Render a line across the bottom of the focused tab that colors in the same
                        // color as the tab and hides the border line that separates the focused tab
                        // from the other tabs.
                        System.Drawing.Pen backgroundPen = new System.Drawing.Pen(
                            CalvaTro.UI.DisplayInformation.ColorTable.FocusedTabBackground);

                        using (backgroundPen)
                        {
                            // The fill runs inset by one pixel at each end (Left + 1 to Right -
                            // 2), so the border pixels drawn just above stay visible at the tab
                            // edges.
                            e.Graphics.DrawLine(
                                backgroundPen,
                                tab.Bounds.Left + 1,
                                e.AffectedBounds.Height - 2,
                                tab.Bounds.Right - 2,
                                e.AffectedBounds.Height - 2);
                        }
                    }
                }
            }
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // Both gradient colors are the same, so this paints a solid TabStripBackground. The
            // mode has no visible effect.
            LinearGradientMode mode = LinearGradientMode.Horizontal;

            using (LinearGradientBrush brush = new LinearGradientBrush(e.AffectedBounds, CalvaTro.UI.DisplayInformation.ColorTable.TabStripBackground, CalvaTro.UI.DisplayInformation.ColorTable.TabStripBackground, mode))
            {
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
            }
        }

        /// <summary>
        /// Coordinates start at 0,0 because item rendering is relative to the item. The border
        /// rectangle is one pixel smaller than the bounds so the right and bottom edges fall inside
        /// the item. For example, a 60x25 item gives a border from (0,0) to (59,24).
        /// </summary>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            TabStripButton toolPage = e.Item as TabStripButton;

            if (toolPage != null && toolPage.TabSelected)
            {
                // The rectangle doesn't really matter here, we're going to change it to whatever we need.
                int top = 0;
                int left = 0;
                int width = toolPage.Bounds.Width - 1;
                int height = toolPage.Bounds.Height - 1;

                Rectangle tabBorder = new Rectangle(left, top, width, height);

                using (GraphicsPath outerPath = new GraphicsPath())
                {
                    // Draw a rounded rectangle for the tab.
                    outerPath.AddLine(tabBorder.Left, tabBorder.Bottom, tabBorder.Left, tabBorder.Top + 2);
                    // The 2x2 arcs round the top corners. The straight edges start two pixels in
                    // from each corner so they meet the arcs.
                    outerPath.AddArc(tabBorder.Left, tabBorder.Top + 1, 2, 2, 180, 90);
                    outerPath.AddLine(tabBorder.Left + 2, tabBorder.Top, tabBorder.Right - 2, tabBorder.Top);
                    outerPath.AddArc(tabBorder.Right - 2, tabBorder.Top + 1, 2, 2, 270, 90);
                    outerPath.AddLine(tabBorder.Right, tabBorder.Top + 2, tabBorder.Right, tabBorder.Bottom);

                    System.Drawing.Pen borderPen = new System.Drawing.Pen(CalvaTro.UI.DisplayInformation.ColorTable.TabStripBorder);

                    using (borderPen)
                    {
                        e.Graphics.DrawPath(borderPen, outerPath);
                    }
                }

                System.Drawing.Pen tabPen = new System.Drawing.Pen(CalvaTro.UI.DisplayInformation.ColorTable.SelectedTabBackground);

                using (tabPen)
                {
                    // Overpainting the column just inside each side softens the anti-aliased
                    // border against the tab fill.
                    e.Graphics.DrawLine(
                        tabPen,
                        tabBorder.Left + 1,
                        tabBorder.Bottom,
                        tabBorder.Left + 1,
                        tabBorder.Top + 2);

                    e.Graphics.DrawLine(
                        tabPen,
                        tabBorder.Right - 1,
                        tabBorder.Top + 2,
                        tabBorder.Right - 1,
                        tabBorder.Bottom);
                }

                e.Graphics.SmoothingMode = SmoothingMode.Default;

                // Create a linear gradient effect for the tab - only render the stuff near the top for gradient.
                LinearGradientMode mode = LinearGradientMode.Vertical;
                // Only a 4-pixel band starting one pixel above the content is a gradient. The
                // solid fill starts at Y + 3, overlapping the band by one row so no gap shows
                // between them.
                Rectangle gradientTabBackground = new Rectangle(e.Item.ContentRectangle.X, e.Item.ContentRectangle.Y - 1, e.Item.ContentRectangle.Width, 4);

                using (LinearGradientBrush brush = new LinearGradientBrush(
                            gradientTabBackground,
                            CalvaTro.UI.DisplayInformation.ColorTable.SelectedTabBackgroundBegin,
                            CalvaTro.UI.DisplayInformation.ColorTable.SelectedTabBackgroundEnd,
                            mode))
                {
                    e.Graphics.FillRectangle(brush, gradientTabBackground);
                }

                // The height is Height - 2, so with the Y + 3 offset the fill reaches one pixel
                // past the content bottom.
                Rectangle solidTabBackground = new Rectangle(e.Item.ContentRectangle.X, e.Item.ContentRectangle.Y + 3, e.Item.ContentRectangle.Width, e.Item.ContentRectangle.Height - 2);

                using (Brush solidTabColor = new SolidBrush(CalvaTro.UI.DisplayInformation.ColorTable.SelectedTabBackgroundEnd))
                {
                    // Fill in the solid color for the tab.
                    e.Graphics.FillRectangle(solidTabColor, solidTabBackground);
                }
            }
            else if (toolPage != null && toolPage.Selected)
            {
                // The fill extends one pixel left, one pixel up and two pixels wider than the
                // content area, and four pixels taller. For example, a 50x20 content area gives a
                // 52x24 fill. This covers the space between the content and the outline drawn
                // next.
                e.Graphics.SmoothingMode = SmoothingMode.Default;

                // Fill the background of the focused tab.
                Rectangle gradientTabBackground = new Rectangle(
                    e.Item.ContentRectangle.X - 1,
                    e.Item.ContentRectangle.Y - 1,
                    e.Item.ContentRectangle.Width + 2,
                    e.Item.ContentRectangle.Height + 4);

                using (Brush solidTabColor = new SolidBrush(CalvaTro.UI.DisplayInformation.ColorTable.FocusedTabBackground))
                {
                    // Fill in the solid color for the tab.
                    e.Graphics.FillRectangle(solidTabColor, gradientTabBackground);
                }

                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                // The rectangle doesn't really matter here, we're going to change it to whatever we need.
                int top = 0;
                int left = 0;
                int width = toolPage.Bounds.Width - 1;
                int height = toolPage.Bounds.Height - 1;

                Rectangle tabBorder = new Rectangle(left, top, width, height);

                using (GraphicsPath outerPath = new GraphicsPath())
                {
                    // Draw a rounded rectangle for the tab.
                    outerPath.AddLine(tabBorder.Left, tabBorder.Bottom + 2, tabBorder.Left, tabBorder.Top + 2);
                    outerPath.AddArc(tabBorder.Left, tabBorder.Top + 1, 2, 2, 180, 90);
                    outerPath.AddLine(tabBorder.Left + 2, tabBorder.Top, tabBorder.Right - 2, tabBorder.Top);
                    outerPath.AddArc(tabBorder.Right - 2, tabBorder.Top + 1, 2, 2, 270, 90);
                    outerPath.AddLine(tabBorder.Right, tabBorder.Top + 2, tabBorder.Right, tabBorder.Bottom + 2);

                    System.Drawing.Pen borderPen = new System.Drawing.Pen(CalvaTro.UI.DisplayInformation.ColorTable.TabStripBorder);
                    using (borderPen)
                    {
                        e.Graphics.DrawPath(borderPen, outerPath);
                    }
                }
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            TabStripButton toolPage = e.Item as TabStripButton;

            // If the tab is already selected, then it doesn't matter if it's highlighted or not - it's still
            // the tab that needs to be drawn in the selected color.
            if (toolPage != null && toolPage.TabSelected)
                e.TextColor = CalvaTro.UI.DisplayInformation.ColorTable.SelectedTabText;

            // If the tab is just highlighted, but not selected, draw it in the normal color.
            else if (toolPage != null && toolPage.TabSelected == false)
                e.TextColor = CalvaTro.UI.DisplayInformation.ColorTable.TabText;

            // This pads the render rectangle out a little more because if tab text doesn't fit in the
            // tab, instead of adding ellipses, it renders the tab as blank.
            e.TextRectangle = new Rectangle(e.TextRectangle.X, e.TextRectangle.Y, e.TextRectangle.Width + 3, e.TextRectangle.Height);

            base.OnRenderItemText(e);
        }
    }
}
