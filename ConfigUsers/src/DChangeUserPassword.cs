using System;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.PropertyPage;

namespace ConfigUsers
{
	/// <summary>
	/// Sets a user's password (UsersPage "changePassword": the administrator's password when it is
	/// empty and the login is on). The password is typed twice; saved through CrmiUsers.
	/// </summary>
	public class DChangeUserPassword : PropertyPageBase
	{
		private selmcrmi.UsersSettings.UsersManager crmiUsers;
		private selmcrmi.UsersSettings.User user;
		private TabPage tabPageGeneral;
		private Label lblUser;
		private Label lblPassword;
		private Label lblConfirm;
		private TextBox edPassword;
		private TextBox edConfirm;

		public DChangeUserPassword()
		{
			InitializeComponent();
		}

		public selmcrmi.UsersSettings.UsersManager CrmiUsers
		{
			get { return crmiUsers; }
			set { crmiUsers = value; }
		}

		/// <summary>The user whose password is set; the dialog starts empty for it. Opened as new,
		/// so that OK checks the password even when nothing was typed.</summary>
		public selmcrmi.UsersSettings.User User
		{
			get { return user; }
			// Opens the page as new so OK validates even when nothing was typed.
			set
			{
				user = value;
				Initialize(true, IsReadOnly, value);
				// Clears the fields now, since the page may already have loaded.
				DChangeUserPassword_Load(this, EventArgs.Empty);
			}
		}

		private void DChangeUserPassword_Load(object sender, EventArgs e)
		{
			lblUser.Text = "Set the password of user " + (user != null ? user.Name : "") + ".";
			edPassword.Text = "";
			edConfirm.Text = "";
			edPassword.Enabled = edConfirm.Enabled = !IsReadOnly;
			// Set after clearing the fields, because clearing raises TextChanged and marks the
			// page dirty.
			IsDirty = false;
		}

		private void OnChange(object sender, EventArgs e)
		{
			IsDirty = true;
		}

		private bool DChangeUserPassword_ValidateData()
		{
			// The text is not trimmed, so spaces count as a password.
			if (edPassword.Text.Length == 0)
			{
				MsgBox.Show("The password cannot be empty.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (edPassword.Text != edConfirm.Text)
			{
				MsgBox.Show("The passwords do not match.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private void DChangeUserPassword_SaveData(bool isNew, PropertyPageBase sender)
		{
			user.Password = edPassword.Text;
			(crmiUsers ?? new selmcrmi.UsersSettings.UsersManager()).UpdateUser(user);
			EventsManagerAudit.AuditOperation.LogInfo("Users : Change password", user.Name);
		}

		private void InitializeComponent()
		{
			this.tabPageGeneral = new TabPage();
			this.lblUser = new Label();
			this.lblPassword = new Label();
			this.lblConfirm = new Label();
			this.edPassword = new TextBox();
			this.edConfirm = new TextBox();
			this.tabProperties.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
			this.SuspendLayout();
			this.tabProperties.Controls.Add(this.tabPageGeneral);
			this.tabPageGeneral.Controls.Add(this.lblUser);
			this.tabPageGeneral.Controls.Add(this.lblPassword);
			this.tabPageGeneral.Controls.Add(this.edPassword);
			this.tabPageGeneral.Controls.Add(this.lblConfirm);
			this.tabPageGeneral.Controls.Add(this.edConfirm);
			this.tabPageGeneral.Text = "General";
			this.tabPageGeneral.UseVisualStyleBackColor = true;
			this.lblUser.Location = new Point(12, 16);
			this.lblUser.Size = new Size(340, 30);
			this.lblPassword.Location = new Point(12, 58);
			this.lblPassword.Size = new Size(110, 17);
			this.lblPassword.Text = "&New password:";
			this.edPassword.Location = new Point(128, 55);
			this.edPassword.Size = new Size(200, 20);
			this.edPassword.UseSystemPasswordChar = true;
			this.edPassword.TextChanged += new EventHandler(this.OnChange);
			this.lblConfirm.Location = new Point(12, 86);
			this.lblConfirm.Size = new Size(110, 17);
			this.lblConfirm.Text = "&Confirm password:";
			this.edConfirm.Location = new Point(128, 83);
			this.edConfirm.Size = new Size(200, 20);
			this.edConfirm.UseSystemPasswordChar = true;
			this.edConfirm.TextChanged += new EventHandler(this.OnChange);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.Text = "Change Password";
			this.Load += new EventHandler(this.DChangeUserPassword_Load);
			this.ValidateData += new PropertyPageBase.ValidateDataDelegate(this.DChangeUserPassword_ValidateData);
			this.SaveData += new PropertyPageBase.SaveDataDelegate(this.DChangeUserPassword_SaveData);
			this.tabPageGeneral.ResumeLayout(false);
			this.tabProperties.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
