/*
 * A renderer that paints its own orange vertical gradient behind each ToolStripButton, on top of
 * whatever the base renderer drew. It passes false to SysRenderer, so the base never suppresses
 * the background or changes fonts. Only hover changes the look: the gradient direction flips and
 * an outline is added.
 */
namespace CalvaTro.UI
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Extended ToolStrip Render class that adds checked and mouse over functionality.
    /// </summary>
    internal class SysRendererEx : SysRenderer
    {
        public SysRendererEx()
            : base(false)
		{
		}

		protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
		{
			// The base drawing runs first so that the gradient below covers it.
			base.OnRenderButtonBackground(e);

            if (e.Item is ToolStripButton)
            {
                // The content area grows 2 pixels up and left and 1 pixel down and right. For
                // example, a content area of (10, 5, 20×16) becomes (8, 3, 23×19).
                Rectangle bounds = new Rectangle(
                    e.Item.ContentRectangle.Left - 2, e.Item.ContentRectangle.Top - 2,
                    e.Item.ContentRectangle.Width + 3, e.Item.ContentRectangle.Height + 3
                    );
                if (e.Item.Selected)
                {
                    // When hovered, the fill runs from the darker orange at the top to the lighter
                    // orange at the bottom, and a window-text colored outline is drawn.
                    using (LinearGradientBrush lgb = new LinearGradientBrush(
                        bounds,
                        Color.FromArgb(255, 171, 83),
                        Color.FromArgb(255, 220, 150),
                        LinearGradientMode.Vertical))
                    {
                        e.Graphics.FillRectangle(lgb, bounds);
                        e.Graphics.DrawRectangle(SystemPens.WindowText, bounds);
                    }
                }
                else
                {
                    // When not hovered, the gradient is reversed and no outline is drawn.
                    using (LinearGradientBrush lgb = new LinearGradientBrush(
                        bounds,
                        Color.FromArgb(255, 220, 150),
                        Color.FromArgb(255, 171, 83),
                        LinearGradientMode.Vertical))
                    {
                        e.Graphics.FillRectangle(lgb, bounds);
                    }
                }
            }
        }
    }
}
