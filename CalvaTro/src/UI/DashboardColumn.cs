/*
 * Describes one dashboard column: an id, a width, how that width is interpreted, and the panels
 * placed in it.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CalvaTro.UI
{
	internal class DashboardColumn
	{
		string id;
		int width;
		SizeType sizeType;

		List<DashboardPanel> panels;

		public DashboardColumn()
		{
			panels = new List<DashboardPanel>();
		}

		public DashboardColumn(string id, SizeType sizeType, int width)
		{
			panels = new List<DashboardPanel>();

			this.sizeType = sizeType;
			this.width = width;
			this.id = id;
		}
	
		public string ID
		{
			get { return id; }
		}
		
		/// <summary>
		/// EN cas absolut en pixels, en percentatge en tant per cent.
		/// </summary>
		public int Width
		{
			get { return width; }
			set { width = value; }
		}

		public SizeType SizeType
		{
			get { return sizeType; }
			set { sizeType = value; }
		}

		public List<DashboardPanel> Panels
		{	
			get { return panels; }
			set { panels = value; }
		}

		/// <summary>
		/// For Absolute the width is returned unchanged. For Percent it scales the given control
		/// width with integer division, so 25 with 800 gives 200. Any other size type yields 0.
		/// </summary>
		public int CalculateRealWidth(int controlWidth)
		{
			if (SizeType == SizeType.Absolute)
				return Width;
			else if (SizeType == SizeType.Percent)
				return (Width * controlWidth) / 100;

			return 0;
		}
	}
}
