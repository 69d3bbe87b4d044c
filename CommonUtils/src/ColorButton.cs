using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// Button showing a colour. A click opens a menu with the Automatic entry (the window text
	/// colour), a set of colours and More Colors, which opens the colour dialog.
	/// </summary>
	public class ColorButton : Button
	{
		private static readonly Color[] colors = new Color[] {
			Color.Black, Color.Maroon, Color.Green, Color.Olive, Color.Navy, Color.Purple, Color.Teal, Color.Gray,
			Color.Silver, Color.Red, Color.Lime, Color.Yellow, Color.Blue, Color.Fuchsia, Color.Aqua, Color.White };

		private Color color = Color.Black;
		private string automatic = "Automatic";
		private string moreColors = "More Colors...";

		public ColorButton()
		{
		}

		[Category("Appearance")]
		public Color Color
		{
			get { return color; }
			set
			{
				color = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Text of the Automatic menu entry.
		/// </summary>
		[Category("Appearance"), Localizable(true)]
		public string Automatic
		{
			get { return automatic; }
			set { automatic = value; }
		}

		/// <summary>
		/// Text of the More Colors menu entry.
		/// </summary>
		[Category("Appearance"), Localizable(true)]
		public string MoreColors
		{
			get { return moreColors; }
			set { moreColors = value; }
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			ContextMenuStrip menu = new ContextMenuStrip();
			ToolStripMenuItem itemAutomatic = new ToolStripMenuItem(automatic, SwatchImage(SystemColors.WindowText));
			itemAutomatic.Click += delegate { Color = SystemColors.WindowText; };
			menu.Items.Add(itemAutomatic);
			menu.Items.Add(new ToolStripSeparator());
			foreach (Color c in colors)
			{
				Color itemColor = c;
				ToolStripMenuItem item = new ToolStripMenuItem(c.Name, SwatchImage(c));
				item.Click += delegate { Color = itemColor; };
				menu.Items.Add(item);
			}
			menu.Items.Add(new ToolStripSeparator());
			ToolStripMenuItem itemMore = new ToolStripMenuItem(moreColors);
			itemMore.Click += delegate
			{
				using (ColorDialog dlg = new ColorDialog())
				{
					dlg.Color = color;
					dlg.FullOpen = true;
					if (dlg.ShowDialog(this) == DialogResult.OK)
						Color = dlg.Color;
				}
			};
			menu.Items.Add(itemMore);
			menu.Show(this, new Point(0, Height));
		}

		private static Image SwatchImage(Color c)
		{
			Bitmap bmp = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bmp))
			using (Brush brush = new SolidBrush(c))
			{
				g.FillRectangle(brush, 1, 1, 14, 14);
				g.DrawRectangle(Pens.Gray, 1, 1, 13, 13);
			}
			return bmp;
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			// The colour swatch fills the button face, with room left for the drop-down arrow.
			Rectangle r = new Rectangle(5, 5, Math.Max(0, Width - 24), Math.Max(0, Height - 10));
			using (Brush brush = new SolidBrush(color))
				pevent.Graphics.FillRectangle(brush, r);
			pevent.Graphics.DrawRectangle(SystemPens.ControlDark, r);
			int x = Width - 14;
			int y = Height / 2 - 1;
			pevent.Graphics.FillPolygon(SystemBrushes.ControlText, new Point[] {
				new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
		}
	}
}
