using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// Holds panels at the same place and shows one of them: Panels[PanelIndex] (none for -1).
	/// </summary>
	public class OverlappedControl : UserControl
	{
		private List<Panel> panels = new List<Panel>();
		private int panelIndex = -1;

		public OverlappedControl()
		{
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<Panel> Panels
		{
			get { return panels; }
		}

		[DefaultValue(-1)]
		public int PanelIndex
		{
			get { return panelIndex; }
			set
			{
				// Any index, including one out of range, is stored as it is. -1 or an index past
				// the end hides every panel.
				panelIndex = value;
				for (int i = 0; i < panels.Count; i++)
				{
					// Only panels already in Panels are hidden. One added later stays visible
					// until PanelIndex is set again.
					if (i != panelIndex)
						panels[i].Visible = false;
				}
				if (panelIndex >= 0 && panelIndex < panels.Count)
				{
					panels[panelIndex].Visible = true;
					// The panels share one place, so the shown one is moved to the top of the
					// z-order.
					panels[panelIndex].BringToFront();
				}
			}
		}
	}
}
