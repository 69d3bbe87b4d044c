// Stand-in for DevExpress.Utils.ToolTipController (third-party): ShowHint/HideHint with a plain ToolTip.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	/// <summary>Where the hint appears, relative to the control.</summary>
	public enum ToolTipLocation
	{
		LeftBottom
	}

	/// <summary>Shows one hint at a time next to a control.</summary>
	public class ToolTipController
	{
		private readonly ToolTip toolTip = new ToolTip();
		private Control shownOn;

		/// <summary>Shows text below the control's left edge (LeftBottom), replacing any hint shown.</summary>
		public void ShowHint(string text, Control control, ToolTipLocation location)
		{
			HideHint();
			shownOn = control;
			toolTip.Show(text, control, new Point(0, control.Height));
		}

		public void HideHint()
		{
			if (shownOn != null)
				toolTip.Hide(shownOn);
			shownOn = null;
		}
	}
}
