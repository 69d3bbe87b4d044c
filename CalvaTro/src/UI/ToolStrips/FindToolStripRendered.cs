/*
 * Tool strip renderer that fills the strip with one theme color and draws only a bottom border
 * line. Drop-down menus keep the default professional background. The image margin is filled with
 * the menu margin color.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CalvaTro.UI.ToolStrips
{
	public class FindToolStripRendered : ToolStripProfessionalRenderer
	{
		public FindToolStripRendered()
		{
			RoundedEdges = false;
		}

		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
		{
			using (Pen p = new Pen(DisplayInformation.ColorTable.FindToolStripBorder))
			{
				// Only the bottom edge is drawn, one pixel up from AffectedBounds.Height so the
				// line stays inside the bounds.
				e.Graphics.DrawLine(p, 0, e.AffectedBounds.Height - 1, e.AffectedBounds.Width, e.AffectedBounds.Height - 1);
			}
		}

		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
		{
			if (e.ToolStrip is ToolStripDropDown)
			{
				base.OnRenderToolStripBackground(e);
			}
			else
			{
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				LinearGradientMode gradientMode = LinearGradientMode.Horizontal;
				// Both gradient stops use the same color, so the brush paints a flat fill.
				using (LinearGradientBrush bckGroundGradient = new LinearGradientBrush(e.AffectedBounds,
					DisplayInformation.ColorTable.FindToolStripBackground,
					DisplayInformation.ColorTable.FindToolStripBackground,
					gradientMode))
				{
					e.Graphics.FillRectangle(bckGroundGradient, e.AffectedBounds);
				}
			}
		}

		protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			LinearGradientMode gradientMode = LinearGradientMode.Horizontal;
			using (LinearGradientBrush bckGroundGradient =
				new LinearGradientBrush(e.AffectedBounds, DisplayInformation.ColorTable.MenuStripImageMargin,
				DisplayInformation.ColorTable.MenuStripImageMargin, gradientMode))
			{
				e.Graphics.FillRectangle(bckGroundGradient, e.AffectedBounds);
			}

		}
	}
}
