using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.Panels
{
	/// <summary>
	/// Box at the right of an events browser header with the Export to HTML link.
	/// </summary>
	public class EventsHeaderExport : UserControl
	{
		private System.Windows.Forms.LinkLabel linkExportToHtml;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Raised when the user clicks Export to HTML.
		/// </summary>
		public event EventHandler ExportToHtmlEvent;

		public EventsHeaderExport()
		{
			InitializeComponent();
		}

		/// <summary>
		/// ExportToHtmlEvent is null when nobody subscribed. The sender is this control, not the
		/// link.
		/// </summary>
		private void linkExportToHtml_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (ExportToHtmlEvent != null)
				ExportToHtmlEvent(this, EventArgs.Empty);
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
			this.linkExportToHtml = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// linkExportToHtml
			// 
			this.linkExportToHtml.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.linkExportToHtml.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkExportToHtml.Location = new System.Drawing.Point(8, 13);
			this.linkExportToHtml.Name = "linkExportToHtml";
			this.linkExportToHtml.Size = new System.Drawing.Size(147, 17);
			this.linkExportToHtml.TabIndex = 0;
			this.linkExportToHtml.TabStop = true;
			this.linkExportToHtml.Text = "Export to HTML...";
			// Left-aligned: Mono's LinkLabel draws only the last word of a right-aligned link.
			this.linkExportToHtml.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkExportToHtml.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkExportToHtml_LinkClicked);
			// 
			// EventsHeaderExport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.linkExportToHtml);
			this.Dock = System.Windows.Forms.DockStyle.Right;
			this.Name = "EventsHeaderExport";
			this.Size = new System.Drawing.Size(163, 72);
			this.ResumeLayout(false);
		}
	}
}
