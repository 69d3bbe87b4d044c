/*
 * Panel that paints its own background and a one-pixel outer border. When Border is Valid or Error
 * it adds a two-pixel inner frame drawn with the matching pen. Changing Border or resizing the
 * panel calls Refresh, so the frame is redrawn at the current size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro.UI.ToolStrips;

namespace CalvaTro.UI
{
	public class BorderedPanel : Panel
	{
		private Pen penBorder;
		private Pen penError;
		private Pen penValid;
		private BorderType border;
		private System.ComponentModel.IContainer components = null;

		public BorderedPanel()
		{
			InitializeComponent();

            Resize += new EventHandler(BorderedPanel_Resize);

            // Double buffering keeps the full repaint on every resize from flickering.
            DoubleBuffered = true;

			border = BorderType.Simple;

			penBorder = new Pen(DisplayInformation.ColorTable.Border);

			penValid = new Pen(Color.FromArgb(234, 255, 234));
			penValid.Width = 2;
			penError = new Pen(Color.FromArgb(255, 225, 226));
			penError.Width = 2;
		}


		[Category("Appearance")]
		public BorderType Border
		{
			get { return border; }
			set
			{
				border = value;
				Refresh();
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// Width - 1 and Height - 1 keep the outline's right and bottom edges inside the client
			// area, since DrawRectangle covers width + 1 pixels.
			Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
			Rectangle rectinside = new Rectangle(2, 2, Width - 4, Height - 4);

			pe.Graphics.FillRectangle(new SolidBrush(BackColor), rect);
			pe.Graphics.DrawRectangle(penBorder, rect);

			if (border == BorderType.Valid)
			{
				pe.Graphics.DrawRectangle(penValid, rectinside);
			}
			else if (border == BorderType.Error)
			{
				pe.Graphics.DrawRectangle(penError, rectinside);
			}
		}

		private void BorderedPanel_Resize(object sender, EventArgs e)
		{
			Refresh();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{ 
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

	}
}
