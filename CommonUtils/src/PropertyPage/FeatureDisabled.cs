using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.PropertyPage
{
	/// <summary>
	/// Shown in place of a page whose feature the licence does not include: a description, a
	/// link to update the licence and a link to more information.
	/// </summary>
	public class FeatureDisabled : UserControl
	{
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.LinkLabel linkUpdateLicense;
		private System.Windows.Forms.LinkLabel linkMoreDetails;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Raised when the user clicks the link to update the licence.
		/// </summary>
		public event EventHandler UpdateLicenseLinkClicked;

		/// <summary>
		/// Raised when the user clicks the link to more information (MoreInformation).
		/// </summary>
		public event EventHandler MoreDetailsLinkClicked;

		public FeatureDisabled()
		{
			InitializeComponent();
		}

		[Category("Appearance"), Localizable(true)]
		public string Description
		{
			get { return lblDescription.Text; }
			set { lblDescription.Text = value; }
		}

		[Category("Appearance"), Localizable(true)]
		public string MoreInformation
		{
			get { return linkMoreDetails.Text; }
			set { linkMoreDetails.Text = value; }
		}

		private void linkUpdateLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (UpdateLicenseLinkClicked != null)
				UpdateLicenseLinkClicked(this, EventArgs.Empty);
		}

		private void linkMoreDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (MoreDetailsLinkClicked != null)
				MoreDetailsLinkClicked(this, EventArgs.Empty);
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
			this.lblDescription = new System.Windows.Forms.Label();
			this.linkUpdateLicense = new System.Windows.Forms.LinkLabel();
			this.linkMoreDetails = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblDescription.Location = new System.Drawing.Point(7, 7);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(353, 90);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "This feature is not available with the current license.";
			// 
			// linkUpdateLicense
			// 
			this.linkUpdateLicense.Dock = System.Windows.Forms.DockStyle.Top;
			this.linkUpdateLicense.Location = new System.Drawing.Point(7, 97);
			this.linkUpdateLicense.Name = "linkUpdateLicense";
			this.linkUpdateLicense.Size = new System.Drawing.Size(353, 24);
			this.linkUpdateLicense.TabIndex = 1;
			this.linkUpdateLicense.TabStop = true;
			this.linkUpdateLicense.Text = "Update license";
			this.linkUpdateLicense.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkUpdateLicense_LinkClicked);
			// 
			// linkMoreDetails
			// 
			this.linkMoreDetails.Dock = System.Windows.Forms.DockStyle.Top;
			this.linkMoreDetails.Location = new System.Drawing.Point(7, 121);
			this.linkMoreDetails.Name = "linkMoreDetails";
			this.linkMoreDetails.Size = new System.Drawing.Size(353, 24);
			this.linkMoreDetails.TabIndex = 2;
			this.linkMoreDetails.TabStop = true;
			this.linkMoreDetails.Text = "More information";
			this.linkMoreDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkMoreDetails_LinkClicked);
			// 
			// FeatureDisabled
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.linkMoreDetails);
			this.Controls.Add(this.linkUpdateLicense);
			this.Controls.Add(this.lblDescription);
			this.Name = "FeatureDisabled";
			this.Padding = new System.Windows.Forms.Padding(7);
			this.Size = new System.Drawing.Size(367, 277);
			this.ResumeLayout(false);
		}
	}
}
