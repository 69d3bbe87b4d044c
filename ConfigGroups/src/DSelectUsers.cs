/*
 * A modal picker listing every user from UsersManager except those passed in through
 * SelectedUsers. The caller must set SelectedUsers before showing the form, since Load builds the
 * candidate list from it. OK stays disabled until a row is selected. Confirming with OK or a
 * double-click replaces SelectedUsers with just the chosen rows, and the caller reads it back
 * after ShowDialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using selmcrmi.UsersSettings;

namespace ConfigGroups
{
	/// <summary>
	/// Summary description for DSelectUsers.
	/// </summary>
	public class DSelectUsers : Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ListView lvMembers;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.Label lblEmptyList;

		private UsersManager crmiUsers;
		/// <summary>
		/// Candidate users shown in the virtual list, indexed by row.
		/// </summary>
		private List<User> users;
		/// <summary>
		/// Id matched by the FindUser predicate; it is set before each Exists call.
		/// </summary>
		private Guid findUserId;
		private List<User> selectedUsers;

        private System.ComponentModel.IContainer components;

        public DSelectUsers(UsersManager crmiUsers)
        {
            InitializeComponent();
            this.crmiUsers = crmiUsers;
        }

		private void DSelectUsers_Load(object sender, EventArgs e)
		{
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			LoadUsers();
		}

		/// <summary>
		/// Rebuilds the candidates from all users, skipping any whose Id is already in
		/// selectedUsers. The empty-list label is shown when nothing is left to pick.
		/// </summary>
		private void LoadUsers()
		{
			List<User> allUsers = crmiUsers.GetUsers();
			if (users == null)
			{
				users = new List<User>();
			}
			else
			{
				users.Clear();
			}

			foreach (User user in allUsers)
			{
				findUserId = user.Id;
				if (!selectedUsers.Exists(FindUser))
				{
					users.Add(user);
				}
			}
			lvMembers.VirtualListSize = users.Count;

			btnOK.Enabled = lvMembers.SelectedIndices.Count > 0;
			lblEmptyList.Visible = users.Count == 0;
		}

		private bool FindUser(User user)
		{
			return (user.Id == findUserId);
		}

		public List<User> SelectedUsers
		{
			get
			{
				return selectedUsers;
			}
			// Copies the given users into this form's own list, so later changes here do not alter
			// the caller's list.
			set
			{
				if (selectedUsers == null)
				{
					selectedUsers = new List<User>();
				}
				else
				{
					selectedUsers.Clear();
				}
				foreach (User user in value)
				{
					selectedUsers.Add(user);
				}
			}
		}

		private void lvMembers_SelectedIndexChanged(object sender, EventArgs e)
		{
			btnOK.Enabled = lvMembers.SelectedIndices.Count > 0;
		}

		private void lvMembers_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			e.Item = new ListViewItem(users[e.ItemIndex].Name);
			e.Item.ImageIndex = 0;
		}

		private void lvMembers_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			btnOK.Enabled = lvMembers.SelectedIndices.Count > 0;
		}

		/// <summary>
		/// Maps the selected row indices back to users. The button's DialogResult of OK then closes
		/// the form.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			List<User> usersSelected = new List<User>();
			foreach (int itemIndex in lvMembers.SelectedIndices)
			{
				usersSelected.Add(users[itemIndex]);
			}
			SelectedUsers = usersSelected;
		}

		/// <summary>
		/// The double-click path runs the same collection step and sets DialogResult itself, since
		/// no button click closes the form.
		/// </summary>
		private void lvMembers_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (lvMembers.SelectedIndices.Count > 0)
			{
				btnOK_Click(sender, null);
                DialogResult = DialogResult.OK;			
			}
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSelectUsers));
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lvMembers = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lblEmptyList = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lvMembers
            // 
            resources.ApplyResources(this.lvMembers, "lvMembers");
            this.lvMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvMembers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvMembers.Name = "lvMembers";
            this.lvMembers.SmallImageList = this.imageList;
            this.lvMembers.UseCompatibleStateImageBehavior = false;
            this.lvMembers.View = System.Windows.Forms.View.Details;
            this.lvMembers.VirtualMode = true;
            this.lvMembers.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvMembers_MouseDoubleClick);
            this.lvMembers.SelectedIndexChanged += new System.EventHandler(this.lvMembers_SelectedIndexChanged);
            this.lvMembers.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvMembers_RetrieveVirtualItem);
            this.lvMembers.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvMembers_ItemSelectionChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "User16.ico");
            // 
            // lblEmptyList
            // 
            resources.ApplyResources(this.lblEmptyList, "lblEmptyList");
            this.lblEmptyList.BackColor = System.Drawing.SystemColors.Window;
            this.lblEmptyList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblEmptyList.Name = "lblEmptyList";
            // 
            // DSelectUsers
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblEmptyList);
            this.Controls.Add(this.lvMembers);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DSelectUsers";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DSelectUsers_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}
}
