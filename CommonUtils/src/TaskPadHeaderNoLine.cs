using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// Task pad header with a title and no separator line.
	/// </summary>
	public class TaskPadHeaderNoLine : UserControl
	{
		private System.Windows.Forms.Label lblTitle;
		private System.ComponentModel.IContainer components = null;

		public TaskPadHeaderNoLine()
		{
			InitializeComponent();
		}

		[Category("Appearance"), Localizable(true)]
		public string Title
		{
			get { return lblTitle.Text; }
			set { lblTitle.Text = value; }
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
			this.lblTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblTitle.AutoEllipsis = true;
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(11, 13);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(370, 24);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "<Title>";
			// 
			// TaskPadHeaderNoLine
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.lblTitle);
			this.Dock = System.Windows.Forms.DockStyle.Top;
			this.Name = "TaskPadHeaderNoLine";
			this.Size = new System.Drawing.Size(392, 50);
			this.TabStop = false;
			this.ResumeLayout(false);
		}
	}
}
