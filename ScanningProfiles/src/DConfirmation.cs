/*
 * Shows a modal four-way confirmation (yes, yes to all, no, no to all) with an info line and a
 * question line, and returns the chosen action. Show builds a new dialog, fills both labels
 * through write-only properties, and reads DialogResultEx once ShowDialog returns. The button
 * handlers are the only writers of that value, and each closes the form as it stores its choice.
 * The window title comes from the product branding when the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using selmcrmi;
using ProfilesSettings = selmcrmi.ProfilesSettings;

namespace ScanningProfiles	
{
	public class DConfirmation : Form
	{		
		private System.ComponentModel.IContainer components = null;	
		private ProfilesSettings.ActionType dialogResultEx;
		private PictureBox pictureBox1;
		private Button btnNoToAll;
		private Button btnYes;
		private Button btnNo;
		private Button btnYesToAll;
		private Label lblInfo;
		private Label lblQuestion;
		
		public DConfirmation()
		{
			this.InitializeComponent();
		}		
		
		/// <summary>
		/// Setting the result also closes the form, so each button both records the choice and ends
		/// ShowDialog.
		/// </summary>
		private ProfilesSettings.ActionType DialogResultEx{
			get { return dialogResultEx; } 
			set { dialogResultEx= value; this.Close();}
		}
		/// <summary>
		/// Write-only. Both labels use AutoEllipsis, so text longer than a label is cut off with an
		/// ellipsis.
		/// </summary>
		private string InfoMessage{
			set { this.lblInfo.Text= value;}
		}
		private string QuestionMessage{
			set { this.lblQuestion.Text= value;}
		}
		
		void DConfirmation_Load(object sender, EventArgs e)
		{			
			Branding b= new Branding();
			this.Text=b.GetProperty("ProductNameLong");
			this.AcceptButton= this.btnYes;
			// Escape presses No. Closing by the title bar leaves the field at its default value.
			this.CancelButton= this.btnNo;
		}

		private void btnYes_Click(object sender, EventArgs e)
		{
			this.DialogResultEx= ProfilesSettings.ActionType.Yes;
		}
		
		private void btnYesToAll_Click(object sender, EventArgs e)
		{
			this.DialogResultEx= ProfilesSettings.ActionType.YesToAll;
		}
		
		private void btnNo_Click(object sender, EventArgs e)
		{
			this.DialogResultEx= ProfilesSettings.ActionType.No;
		}

		private void btnNoToAll_Click(object sender, EventArgs e)
		{
			this.DialogResultEx= ProfilesSettings.ActionType.NoToAll;
		}
		/// <summary>
		/// Blocks until the dialog closes and returns the action chosen.
		/// </summary>
		public static ProfilesSettings.ActionType Show(string infoMessage, string questionMessage){
			// A new instance is made per call, so no earlier choice carries over into this one.
			DConfirmation dc= new DConfirmation();		
			dc.InfoMessage= infoMessage;
			dc.QuestionMessage= questionMessage;			
			dc.ShowDialog();
			return dc.DialogResultEx;			
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DConfirmation));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnNoToAll = new System.Windows.Forms.Button();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnYesToAll = new System.Windows.Forms.Button();
			this.lblInfo = new System.Windows.Forms.Label();
			this.lblQuestion = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::ScanningProfiles.Properties.Resources.question32;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// btnNoToAll
			// 
			resources.ApplyResources(this.btnNoToAll, "btnNoToAll");
			this.btnNoToAll.Name = "btnNoToAll";
			this.btnNoToAll.UseVisualStyleBackColor = true;
			this.btnNoToAll.Click += new System.EventHandler(this.btnNoToAll_Click);
			// 
			// btnYes
			// 
			resources.ApplyResources(this.btnYes, "btnYes");
			this.btnYes.Name = "btnYes";
			this.btnYes.UseVisualStyleBackColor = true;
			this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
			// 
			// btnNo
			// 
			resources.ApplyResources(this.btnNo, "btnNo");
			this.btnNo.Name = "btnNo";
			this.btnNo.UseVisualStyleBackColor = true;
			this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
			// 
			// btnYesToAll
			// 
			resources.ApplyResources(this.btnYesToAll, "btnYesToAll");
			this.btnYesToAll.Name = "btnYesToAll";
			this.btnYesToAll.UseVisualStyleBackColor = true;
			this.btnYesToAll.Click += new System.EventHandler(this.btnYesToAll_Click);
			// 
			// lblInfo
			// 
			this.lblInfo.AutoEllipsis = true;
			resources.ApplyResources(this.lblInfo, "lblInfo");
			this.lblInfo.Name = "lblInfo";
			// 
			// lblQuestion
			// 
			this.lblQuestion.AutoEllipsis = true;
			resources.ApplyResources(this.lblQuestion, "lblQuestion");
			this.lblQuestion.Name = "lblQuestion";
			// 
			// DConfirmation
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblQuestion);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.btnYesToAll);
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.btnNoToAll);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DConfirmation";
			this.Load += new System.EventHandler(this.DConfirmation_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

}
