/*
 * Shows a property page with one checkbox that turns the login system on or off. On Load, the page
 * copies AuthenticationSettings.AuthenticationEnabled into the checkbox, and any later checkbox
 * change marks the page dirty through OnChange. InitializeComponent wires the validate and save
 * handlers to the base page's ValidateData and SaveData events. Validation can refuse to enable
 * login until a mail server exists and a lone user has an email address and a password. Saving
 * writes the flag back and logs the new state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils.PropertyPage;
using selmcrmi.Authentication;

namespace ConfigSecurityOptions
{
	public class DLoginSettings : PropertyPageBase
	{
		#region Constructors

		public DLoginSettings()
		{
			InitializeComponent();
		}

		#endregion

		#region Private Methods

		private void DLoginSettings_Load(object sender, EventArgs e)
		{
			chkEnable.Checked = AuthenticationSettings.AuthenticationEnabled;
			// Clearing the flag must come after setting Checked, because the assignment can raise
			// CheckedChanged, and OnChange would then mark an untouched page as modified.
			IsDirty = false;
		}

		private void DLoginSettings_SaveData(bool isNew, PropertyPageBase sender)
		{
			AuthenticationSettings.AuthenticationEnabled = chkEnable.Checked;
			EventsManagerAudit.AuditOperation.LogInfo("Security Options : Login system", chkEnable.Checked ? "Enabled" : "Diasabled");
		}

		/// <summary>
		/// Turning login off always passes. Turning it on stops at the first failed check, shows
		/// its warning and returns false.
		/// </summary>
		private bool DLoginSettings_ValidateData()
		{
			if (chkEnable.Checked)
			{
				if (NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers.O_Servers._DObj.Objs.Keys.Count == 0)
				{
					CommonUtils.MsgBox.Show(Properties.Resources.NotMailServerSet,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				selmcrmi.UsersSettings.UsersManager crmiUsers = new selmcrmi.UsersSettings.UsersManager();

				// The email and password checks apply only when exactly one user exists. With two
				// users, the first having an empty email, validation still returns true.
				if (crmiUsers.GetUsers().Count == 1)
				{
                    List<selmcrmi.UsersSettings.User> users = crmiUsers.GetUsers();
					if (users[0].EmailAddress == "")
					{
						CommonUtils.MsgBox.Show(Properties.Resources.NoMailDefaultUser,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
					if (users[0].Password == "")
					{
						CommonUtils.MsgBox.Show(Properties.Resources.NoPassword,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}
			}

			return true;
		}
		#endregion

		#region Event Handlers
		private void OnChange(object sender, EventArgs e)
		{
			this.IsDirty = true;
		}
		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.Panel panelLoginOptions;
		private System.Windows.Forms.CheckBox chkEnable;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.PictureBox pictureBox;
		private CommonUtils.PropertyPage.FeatureDisabled featureDisabled;
		private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DLoginSettings));
			this.tabPageGeneral = new System.Windows.Forms.TabPage();
			this.panelLoginOptions = new System.Windows.Forms.Panel();
			this.chkEnable = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.featureDisabled = new CommonUtils.PropertyPage.FeatureDisabled();
			this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
			this.tabProperties.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
			this.panelLoginOptions.SuspendLayout();
			this.groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// tabProperties
			// 
			this.tabProperties.Controls.Add(this.tabPageGeneral);
			// 
			// tabPageGeneral
			// 
			this.tabPageGeneral.Controls.Add(this.panelLoginOptions);
			this.tabPageGeneral.Controls.Add(this.featureDisabled);
			this.tabPageGeneral.Controls.Add(this.propertyPageHeader1);
			resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.UseVisualStyleBackColor = true;
			// 
			// panelLoginOptions
			// 
			this.panelLoginOptions.Controls.Add(this.chkEnable);
			this.panelLoginOptions.Controls.Add(this.label1);
			this.panelLoginOptions.Controls.Add(this.groupBox);
			resources.ApplyResources(this.panelLoginOptions, "panelLoginOptions");
			this.panelLoginOptions.Name = "panelLoginOptions";
			// 
			// chkEnable
			// 
			resources.ApplyResources(this.chkEnable, "chkEnable");
			this.chkEnable.Name = "chkEnable";
			this.chkEnable.UseVisualStyleBackColor = true;
			this.chkEnable.CheckedChanged += new System.EventHandler(this.OnChange);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.lblDescription);
			this.groupBox.Controls.Add(this.pictureBox);
			resources.ApplyResources(this.groupBox, "groupBox");
			this.groupBox.Name = "groupBox";
			this.groupBox.TabStop = false;
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.AutoEllipsis = true;
			this.lblDescription.Name = "lblDescription";
			// 
			// pictureBox
			// 
			resources.ApplyResources(this.pictureBox, "pictureBox");
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.TabStop = false;
			// 
			// featureDisabled
			// 
			resources.ApplyResources(this.featureDisabled, "featureDisabled");
			this.featureDisabled.Name = "featureDisabled";
			// 
			// propertyPageHeader1
			// 
			resources.ApplyResources(this.propertyPageHeader1, "propertyPageHeader1");
			this.propertyPageHeader1.Image = Properties.Resources.keymgr_100;
			this.propertyPageHeader1.Name = "propertyPageHeader1";
			this.propertyPageHeader1.TabStop = false;
			// 
			// DLoginSettings
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Name = "DLoginSettings";
			this.Load += new System.EventHandler(this.DLoginSettings_Load);
			this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DLoginSettings_SaveData);
			this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DLoginSettings_ValidateData);
			this.tabProperties.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.panelLoginOptions.ResumeLayout(false);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

	}
}
