using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.PropertyPage
{
	/// <summary>
	/// Header at the top of a property page: an image, a title beside it and a separator line
	/// below.
	/// </summary>
	public class PropertyPageHeader : UserControl
	{
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label separator;
		private System.ComponentModel.IContainer components = null;

		public PropertyPageHeader()
		{
			InitializeComponent();
		}

		[Category("Appearance"), Localizable(true)]
		public string Title
		{
			get { return lblTitle.Text; }
			set { lblTitle.Text = value; }
		}

		[Category("Appearance"), Localizable(true)]
		public Image Image
		{
			get { return pictureBox.Image; }
			set { pictureBox.Image = value; }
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
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.separator = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Location = new System.Drawing.Point(6, 6);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(36, 36);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblTitle.AutoEllipsis = true;
			this.lblTitle.Location = new System.Drawing.Point(50, 6);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(311, 36);
			this.lblTitle.TabIndex = 1;
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// separator
			// 
			this.separator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.separator.Location = new System.Drawing.Point(6, 48);
			this.separator.Name = "separator";
			this.separator.Size = new System.Drawing.Size(355, 2);
			this.separator.TabIndex = 2;
			// 
			// PropertyPageHeader
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.separator);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.pictureBox);
			this.Dock = System.Windows.Forms.DockStyle.Top;
			this.Name = "PropertyPageHeader";
			this.Size = new System.Drawing.Size(367, 52);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
