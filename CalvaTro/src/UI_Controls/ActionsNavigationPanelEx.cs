/*
 * Adds a picture box to ActionsNavigationPanel; it defaults to the help resource image and can be
 * replaced through Image.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro.UI;

namespace CalvaTro.UI_Controls
{
	public class ActionsNavigationPanelEx : CalvaTro.UI.ActionsNavigationPanel
    {
		private PictureBox pictureBox;
		private System.ComponentModel.IContainer components = null;

		public ActionsNavigationPanelEx()
        {
			InitializeComponent();
        }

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

		#region Codi generat pel disseny de Windows Forms

		/// <summary>
		/// The SetChildIndex calls leave navigationPanel frontmost in z-order, then pictureBox,
		/// then labelTitle.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionsNavigationPanelEx));
			this.pictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			resources.ApplyResources(this.labelTitle, "labelTitle");
			// 
			// pictureBox
			// 
			this.pictureBox.Image = global::CalvaTro.Properties.Resources.help;
			resources.ApplyResources(this.pictureBox, "pictureBox");
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.TabStop = false;
			this.Controls.Add(this.pictureBox);
			// 
			// ActionsNavigationPanelEx
			// 
			this.Name = "ActionsNavigationPanelEx";
			this.Controls.SetChildIndex(this.labelTitle, 0);
			this.Controls.SetChildIndex(this.pictureBox, 0);
			this.Controls.SetChildIndex(this.navigationPanel, 0);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
