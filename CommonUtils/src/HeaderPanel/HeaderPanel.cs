using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.HeaderPanel
{
	/// <summary>
	/// Plain white strip at the top of a console page with a border line at the bottom.
	/// </summary>
	public class HeaderPanel : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		public HeaderPanel()
		{
			InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Height - 1 is the last visible pixel row. A line at Height would be clipped.
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The line's position depends on Height, so the whole control is repainted. Otherwise
			// the old line would stay in place.
			Invalidate();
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
			this.SuspendLayout();
			// 
			// HeaderPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Dock = System.Windows.Forms.DockStyle.Top;
			this.DoubleBuffered = true;
			this.Name = "HeaderPanel";
			this.Size = new System.Drawing.Size(400, 28);
			this.ResumeLayout(false);
		}
	}
}
