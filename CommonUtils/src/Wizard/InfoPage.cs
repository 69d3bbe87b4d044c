using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.Wizard
{
	/// <summary>
	/// Welcome / completion page content: an image strip at the left, a large title and a text.
	/// </summary>
	public class InfoPage : WizardPage
	{
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblText;

		public InfoPage()
		{
			InitializeComponent();
		}

		[Category("Appearance"), Localizable(true)]
		public string PageTitle
		{
			get { return lblTitle.Text; }
			set { lblTitle.Text = value; }
		}

		[Category("Appearance"), Localizable(true)]
		public string PageText
		{
			get { return lblText.Text; }
			set { lblText.Text = value; }
		}

		[Category("Appearance"), Localizable(true)]
		public Image Image
		{
			get { return pictureBox.Image; }
			set { pictureBox.Image = value; }
		}

		private void InitializeComponent()
		{
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblText = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.pictureBox.Location = new System.Drawing.Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(164, 318);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(176, 16);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(317, 44);
			this.lblTitle.TabIndex = 1;
			// 
			// lblText
			// 
			this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblText.Location = new System.Drawing.Point(176, 68);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(317, 238);
			this.lblText.TabIndex = 2;
			// 
			// InfoPage
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.pictureBox);
			this.Name = "InfoPage";
			this.Size = new System.Drawing.Size(505, 318);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
