using System.Drawing;
using System.Windows.Forms;

namespace CalvaTro.UI.ToolStrips
{
	/// <summary>
	/// Renderer of context menus: square corners and the image margin from the shared colour table.
	/// </summary>
	public class ContextMenuStripRenderer : ToolStripProfessionalRenderer
	{
		public ContextMenuStripRenderer()
		{
			RoundedEdges = false;
		}

		protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(DisplayInformation.ColorTable.ContextMenuImageMargin))
			{
				e.Graphics.FillRectangle(brush, e.AffectedBounds);
			}
		}
	}
}
