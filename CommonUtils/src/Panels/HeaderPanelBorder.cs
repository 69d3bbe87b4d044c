using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.Panels
{
	/// <summary>
	/// Strip at the top of a console page with the Help and Quick Launch Console links and a
	/// border line at the bottom.
	/// </summary>
	public class HeaderPanelBorder : UserControl
	{
		private System.Windows.Forms.LinkLabel linkQLConsole;
		private System.Windows.Forms.LinkLabel linkHelp;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Raised when the user clicks Help.
		/// </summary>
		public event EventHandler ShowHelpClick;

		/// <summary>
		/// Raised when the user clicks Quick Launch Console.
		/// </summary>
		public event EventHandler ShowQLConsoleClick;

		public HeaderPanelBorder()
		{
			InitializeComponent();
		}

		private void linkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (ShowHelpClick != null)
				ShowHelpClick(this, EventArgs.Empty);
		}

		private void linkQLConsole_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (ShowQLConsoleClick != null)
				ShowQLConsoleClick(this, EventArgs.Empty);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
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
			this.linkQLConsole = new System.Windows.Forms.LinkLabel();
			this.linkHelp = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// linkQLConsole
			// 
			this.linkQLConsole.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkQLConsole.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkQLConsole.Location = new System.Drawing.Point(185, 7);
			this.linkQLConsole.Name = "linkQLConsole";
			this.linkQLConsole.Size = new System.Drawing.Size(160, 15);
			this.linkQLConsole.TabIndex = 0;
			this.linkQLConsole.TabStop = true;
			this.linkQLConsole.Text = "Quick Launch Console";
			this.linkQLConsole.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkQLConsole_LinkClicked);
			// 
			// linkHelp
			// 
			this.linkHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkHelp.Location = new System.Drawing.Point(351, 7);
			this.linkHelp.Name = "linkHelp";
			this.linkHelp.Size = new System.Drawing.Size(40, 15);
			this.linkHelp.TabIndex = 1;
			this.linkHelp.TabStop = true;
			this.linkHelp.Text = "Help";
			this.linkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
			// 
			// HeaderPanelBorder
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.linkHelp);
			this.Controls.Add(this.linkQLConsole);
			this.Dock = System.Windows.Forms.DockStyle.Top;
			this.DoubleBuffered = true;
			this.Name = "HeaderPanelBorder";
			this.Size = new System.Drawing.Size(400, 28);
			this.ResumeLayout(false);
		}
	}
}
