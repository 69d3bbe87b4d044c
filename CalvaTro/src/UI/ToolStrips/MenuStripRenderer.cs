using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CalvaTro.UI.ToolStrips
{
	/// <summary>
	/// Main menu renderer (FrmMain): flat menu strip background with two underlines, image
	/// margin of drop-downs from the shared colour table.
	/// </summary>
	public class MenuStripRenderer : ToolStripProfessionalRenderer
	{
		public MenuStripRenderer()
		{
			RoundedEdges = false;
		}

		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
		{
			if (e.ToolStrip is ToolStripDropDown)
			{
				base.OnRenderToolStripBackground(e);
			}
			else
			{
				using (SolidBrush brush = new SolidBrush(DisplayInformation.ColorTable.MenuStripBackground))
				{
					e.Graphics.FillRectangle(brush, e.AffectedBounds);
				}
			}
		}

		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
		{
			if (e.ToolStrip is ToolStripDropDown)
			{
				base.OnRenderToolStripBorder(e);
				return;
			}

			// Two lines at the bottom of the strip: the first underline above the second.
			int bottom = e.AffectedBounds.Height - 1;
			using (Pen first = new Pen(DisplayInformation.ColorTable.MenuStripFirstUnderline))
			{
				e.Graphics.DrawLine(first, 0, bottom - 1, e.AffectedBounds.Width, bottom - 1);
			}
			using (Pen second = new Pen(DisplayInformation.ColorTable.MenuStripSecondUnderline))
			{
				e.Graphics.DrawLine(second, 0, bottom, e.AffectedBounds.Width, bottom);
			}
		}

		protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(DisplayInformation.ColorTable.MenuStripImageMargin))
			{
				e.Graphics.FillRectangle(brush, e.AffectedBounds);
			}
		}
	}
}
