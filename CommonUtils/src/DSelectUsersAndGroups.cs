using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using selmcrmi.UsersSettings;

namespace CommonUtils
{
	/// <summary>
	/// Lets the user check the groups and users that receive an alert. SelectedGroups and
	/// SelectedUsers hold their ids; set them before showing the dialog, read them after OK.
	/// </summary>
	public class DSelectUsersAndGroups : Form
	{
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.ListView lvRecipients;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ColumnHeader columnDescription;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The lists given through the setters are only read here, never modified. OK swaps in new
		/// lists.
		/// </summary>
		private List<Guid> selectedGroups = new List<Guid>();
		private List<Guid> selectedUsers = new List<Guid>();

		public DSelectUsersAndGroups()
		{
			InitializeComponent();
		}

		public List<Guid> SelectedGroups
		{
			get { return selectedGroups; }
			// Null becomes an empty list, so the Contains calls in Load never see null.
			set { selectedGroups = value != null ? value : new List<Guid>(); }
		}

		public List<Guid> SelectedUsers
		{
			get { return selectedUsers; }
			set { selectedUsers = value != null ? value : new List<Guid>(); }
		}

		private void DSelectUsersAndGroups_Load(object sender, EventArgs e)
		{
			lvRecipients.Items.Clear();
			UsersManager usersManager = new UsersManager();
			// Groups first, then users; the tag tells one from the other.
			foreach (Group group in usersManager.GetGroups())
			{
				// Groups[0] is "Groups" and Groups[1] is "Users", following the AddRange order in
				// InitializeComponent. Reordering that list swaps the sections.
				ListViewItem item = new ListViewItem(new string[] { group.Name, group.Description }, lvRecipients.Groups[0]);
				item.Tag = group;
				// An id with no matching group is not listed, so it is dropped on OK.
				item.Checked = selectedGroups.Contains(group.Id);
				lvRecipients.Items.Add(item);
			}
			foreach (User user in usersManager.GetUsers())
			{
				ListViewItem item = new ListViewItem(new string[] { user.Name, user.Description }, lvRecipients.Groups[1]);
				item.Tag = user;
				item.Checked = selectedUsers.Contains(user.Id);
				lvRecipients.Items.Add(item);
			}
		}

		/// <summary>
		/// Runs before btnOK's DialogResult closes the form. Cancel leaves both lists as they were
		/// set.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			List<Guid> groups = new List<Guid>();
			List<Guid> users = new List<Guid>();
			foreach (ListViewItem item in lvRecipients.Items)
			{
				if (!item.Checked)
					continue;
				// The tag's type decides which list the id goes to. An item with any other tag is
				// ignored.
				if (item.Tag is Group)
					groups.Add(((Group)item.Tag).Id);
				else if (item.Tag is User)
					users.Add(((User)item.Tag).Id);
			}
			selectedGroups = groups;
			selectedUsers = users;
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
			System.Windows.Forms.ListViewGroup listViewGroupGroups = new System.Windows.Forms.ListViewGroup("Groups", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroupUsers = new System.Windows.Forms.ListViewGroup("Users", System.Windows.Forms.HorizontalAlignment.Left);
			this.lblDescription = new System.Windows.Forms.Label();
			this.lvRecipients = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnDescription = new System.Windows.Forms.ColumnHeader();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(12, 9);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(381, 18);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "Select the groups and users to notify:";
			// 
			// lvRecipients
			// 
			this.lvRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvRecipients.CheckBoxes = true;
			this.lvRecipients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnName,
			this.columnDescription});
			this.lvRecipients.FullRowSelect = true;
			listViewGroupGroups.Name = "listViewGroupGroups";
			listViewGroupUsers.Name = "listViewGroupUsers";
			this.lvRecipients.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
			listViewGroupGroups,
			listViewGroupUsers});
			this.lvRecipients.HideSelection = false;
			this.lvRecipients.Location = new System.Drawing.Point(12, 30);
			this.lvRecipients.Name = "lvRecipients";
			this.lvRecipients.Size = new System.Drawing.Size(381, 240);
			this.lvRecipients.TabIndex = 1;
			this.lvRecipients.UseCompatibleStateImageBehavior = false;
			this.lvRecipients.View = System.Windows.Forms.View.Details;
			// 
			// columnName
			// 
			this.columnName.Text = "Name";
			this.columnName.Width = 190;
			// 
			// columnDescription
			// 
			this.columnDescription.Text = "Description";
			this.columnDescription.Width = 185;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(237, 280);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(318, 280);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// DSelectUsersAndGroups
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(405, 315);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lvRecipients);
			this.Controls.Add(this.lblDescription);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "DSelectUsersAndGroups";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Users and Groups";
			this.Load += new System.EventHandler(this.DSelectUsersAndGroups_Load);
			this.ResumeLayout(false);
		}
	}
}
