using System.Drawing;
using System.Windows.Forms;

namespace CalvaTro.UI.ToolStrips
{
	/// <summary>
	/// Renderer of the secondary tab bar (PagesControl inside a main page) and of page tool
	/// strips: flat background and a single bottom rule from the shared colour table.
	/// </summary>
	public class SecondaryToolStripRendered : ToolStripProfessionalRenderer
	{
		public SecondaryToolStripRendered()
		{
			RoundedEdges = false;
		}

		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
		{
			if (e.ToolStrip is ToolStripDropDown)
			{
				base.OnRenderToolStripBorder(e);
				return;
			}

			using (Pen p = new Pen(DisplayInformation.ColorTable.SecondaryToolStripBorder))
			{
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
				using (SolidBrush brush = new SolidBrush(DisplayInformation.ColorTable.SecondaryToolStripBackground))
				{
					e.Graphics.FillRectangle(brush, e.AffectedBounds);
				}
			}
		}
	}
}
