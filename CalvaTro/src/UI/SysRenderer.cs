/*
 * A ToolStrip renderer with square corners that can show selected or checked buttons through bold
 * text instead of a painted highlight. The bold behaviour is fixed at construction by one flag,
 * which both render overrides read.
 */
namespace CalvaTro.UI
{
    using System.Windows.Forms;

    /// <summary>
    /// Extended ToolStrip Render class that adds checked and mouse over functionality.
    /// </summary>
	public class SysRenderer : ToolStripProfessionalRenderer
	{
		public SysRenderer(bool boldSelection)
			: base()
		{
            RoundedEdges = false;

            this.boldSelection = boldSelection;
		}

		protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
		{
            // When the flag is on, a ToolStripButton that is hovered or checked skips the base
            // background, so no highlight box is drawn behind it.
            if (boldSelection)
            {
                if ((e.Item is ToolStripButton) && 
                    (e.Item.Selected || (e.Item as ToolStripButton).Checked))
                {
                    return;
                }
            }

            base.OnRenderButtonBackground(e);
		}

		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
            if (boldSelection)
            {
                // Bold marks hovered or checked buttons. Every other button is set back to
                // Regular, so a style carried by the item font does not make it look selected.
                if ((e.Item is ToolStripButton) &&
                    (e.Item.Selected || (e.Item as ToolStripButton).Checked))
                {
                    e.TextFont = new System.Drawing.Font(e.TextFont, System.Drawing.FontStyle.Bold);
                }
                else
                {
                    e.TextFont = new System.Drawing.Font(e.TextFont, System.Drawing.FontStyle.Regular);
                }
            }
            
			base.OnRenderItemText(e);
		}

        bool boldSelection;
    }
}
