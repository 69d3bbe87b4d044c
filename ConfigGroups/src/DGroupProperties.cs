/*
 * Shows and edits one user group as a two-tab property page: the group's name, description and
 * members on one tab, and full or read-only rights on the other. On Load, the controls are filled
 * from the Group in DataObject, or cleared for a new group. Members are kept in the local users
 * list, which backs the virtual list view. Add and remove actions change only that list.
 * ValidateData then checks the name and rights, and SaveData writes the group and each changed
 * user's group ids through UsersManager. The ESM administrators group name setting is read to lock
 * that group's rights and is renamed along with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using selmcrmi.UsersSettings;
using CommonUtils.PropertyPage;

namespace ConfigGroups
{
    /// <summary>
    /// Summary description for DGroupProperties.
    /// </summary>
    public class DGroupProperties : PropertyPageBase
    {
        private System.Windows.Forms.TabPage tabPageGeneral;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;
        private System.Windows.Forms.TextBox edGroupName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edDescription;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView lvMembers;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.TabPage tabPageRights;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader2;
        private System.Windows.Forms.Label lblRightsDescription;
        private CommonUtils.PropertyPage.NoteControl noteControlRights;
        private System.Windows.Forms.RadioButton rbReadOnlyRights;
        private System.Windows.Forms.RadioButton rbFullRights;

        /// <summary>
        /// Working copy of the group's members. It feeds the virtual list by index and is written
        /// back only in SaveData, so its order must match the list view's indices.
        /// </summary>
        private List<User> users;
        private UsersManager crmiUsers;
        /// <summary>
        /// Shared input for the FindUser predicate; it is set just before each List.Exists call
        /// that uses FindUser.
        /// </summary>
        private Guid userIdToFind;

        private System.ComponentModel.IContainer components;

        public DGroupProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null unless DataObject is a Group.
        /// </summary>
        private Group GroupData
        {
            get { return DataObject as Group; }
        }


        public UsersManager CrmiUsers
        {
            get { return crmiUsers; }
            set { crmiUsers = value; }
        }

		/// <summary>
		/// Membership is loaded from the manager rather than from the Group object. Null entries
		/// are dropped backwards so that RemoveAt does not shift entries not yet checked.
		/// </summary>
		private void DGroupProperties_Load(object sender, EventArgs e)
		{
            CrmiUsers = new UsersManager();
            if (!IsNew)
            {
                Group group = DataObject as Group;

                edGroupName.Text = group.Name;
                edGroupName.SelectionStart = 0;
                edGroupName.SelectionLength = edGroupName.Text.Length;
                edDescription.Text = group.Description;

                // A Rights value of 7 checks the full-rights button; any other value selects
                // read-only.
                rbFullRights.Checked = group.Rights == 7;
                rbReadOnlyRights.Checked = !rbFullRights.Checked;

                users = CrmiUsers.GetUsersByGroup(group.Id);
                for (int i = users.Count - 1; i >= 0; i--)
                {
                    if (users[i] == null)
                        users.RemoveAt(i);
                }
                lvMembers.VirtualListSize = users.Count;

                // Filling the text boxes and radio buttons above fires OnChange, so the dirty flag
                // is cleared afterwards.
                IsDirty = false;

                Text = group.Name + " " + Properties.Resources.Properties;
            }
            else
            {
                edGroupName.Text = "";
                edDescription.Text = "";

                users = new List<User>();
                lvMembers.VirtualListSize = 0;
                rbFullRights.Checked = false;
                rbReadOnlyRights.Checked = !rbFullRights.Checked;
                Text = Properties.Resources.NewGroup;
            }
            UpdateDialog();
		}

		/// <summary>
		/// For a new group, the group is added and then fetched back by name, so the steps below
		/// use the manager's instance and its Id. Membership is then synced as a difference. For
		/// example, with stored members {A, B} and local list {B, C}, A loses the group id, C gains
		/// it and B is not updated.
		/// </summary>
		private void DGroupProperties_SaveData(bool isNew, PropertyPageBase sender)
		{
            Group group;
            if (isNew)
            {
                //create a new group
                group = new Group();
                group.Name = edGroupName.Text;

                Text = edGroupName.Text + " " + Properties.Resources.Properties;

                crmiUsers.AddGroup(group);
                group = crmiUsers.GetGroupByName(group.Name);
			}
            else
            {
                group = DataObject as Group;
            }

            // Update ESM Administrators group name.
            if (group.Name == GetEsmAdministratorsGroupName())
            {
                SetEsmAdministratorsGroupName(edGroupName.Text);
            }

            group.Name = edGroupName.Text;
            group.Description = edDescription.Text;
            // Full rights are saved as 7 and read-only as 1.
            group.Rights = rbFullRights.Checked ? 7 : 1;

            List<User> usersInGroup = crmiUsers.GetUsersByGroup(group.Id);

            foreach (User t_user in usersInGroup)
            {
                userIdToFind = t_user.Id;
                if (!users.Exists(FindUser))
                {
                    t_user.GroupsIds.Remove(group.Id);
                    crmiUsers.UpdateUser(t_user);
                }
            }

            foreach (User t_user in users)
            {
                userIdToFind = t_user.Id;
                if (usersInGroup.Exists(FindUser) == false)
                {
                    if (t_user.GroupsIds == null) t_user.GroupsIds = new List<Guid>();
                    t_user.GroupsIds.Add(group.Id);
                    crmiUsers.UpdateUser(t_user);
                }
            }


            crmiUsers.UpdateGroup(group);

            DataObject = group;
        }

		/// <summary>
		/// The name is trimmed in place first, so a name of only spaces fails as empty. The checks
		/// run in order (empty, duplicate, removing full rights from the last group that has them).
		/// Each failure switches to the tab holding the offending control and focuses it.
		/// </summary>
		private bool DGroupProperties_ValidateData()
		{
            edGroupName.Text = edGroupName.Text.Trim();
			if (edGroupName.Text.Length == 0)
			{
                tabProperties.SelectedTab = tabPageGeneral;
                CommonUtils.MsgBox.Show(Properties.Resources.InvalidGroupName,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				edGroupName.Focus();
				return false;
			}

            if (!ValidateGroupName(edGroupName.Text))
			{
                tabProperties.SelectedTab = tabPageGeneral;
                CommonUtils.MsgBox.Show(Properties.Resources.GroupExists,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				edGroupName.Focus();
				return false;
			}

            if (!IsNew && !rbFullRights.Checked && LastAdminGroup())
            {
                tabProperties.SelectedTab = tabPageRights;
                CommonUtils.MsgBox.Show(Properties.Resources.NoOtherAdminGroup,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                rbFullRights.Focus();
                return false;
            }
			return true;
		}

        private bool ValidateGroupName(string name)
		{
			// Passing the current group's Id lets it keep its own name; a new group passes
			// Guid.Empty.
			return !crmiUsers.CheckIfGroupExists(name, GroupData != null ? GroupData.Id : Guid.Empty);
		}

        private void UpdateDialog()
        {
            btnRemove.Enabled = lvMembers.SelectedIndices.Count > 0;

            string esmAdministratorsGroupName = GetEsmAdministratorsGroupName();
            // Rights cannot be changed while editing the group whose name matches the ESM
            // administrators setting, and the note then shows the text for that group.
            rbFullRights.Enabled = GroupData == null || (GroupData != null && esmAdministratorsGroupName != GroupData.Name);
            rbReadOnlyRights.Enabled = rbFullRights.Enabled;
            lblRightsDescription.Enabled = rbFullRights.Enabled;

            if (rbFullRights.Enabled)
                noteControlRights.Title = Properties.Resources.AdminGroupDescription;
            else
                noteControlRights.Title = Properties.Resources.ESMAdminGroupDescription;
        }

		private void RemoveUsers()
		{
			if (lvMembers.SelectedIndices.Count > 0)
			{
				// Removal walks the selection from its end, so with ascending indices each
				// RemoveAt leaves the lower selected indices still pointing at the same users.
				for (int i = lvMembers.SelectedIndices.Count - 1; i >= 0; i--)
				{
					users.RemoveAt(lvMembers.SelectedIndices[i]);
					IsDirty = true;
				}
				lvMembers.VirtualListSize = users.Count;
				lvMembers.SelectedIndices.Clear();
			}
		}


		/// <summary>
		/// Returns true when no group other than the one being edited has a Rights value of 7.
		/// </summary>
		private bool LastAdminGroup()
		{
			Group group = DataObject as Group;
			List<Group> groups = crmiUsers.GetGroups();

			for (int i = 0; i < groups.Count; i++)
			{
				if ((groups[i].Id != group.Id) && (groups[i].Rights == 7))
				{
					return false;
				}
			}

			return true;
		}

        private void SetEsmAdministratorsGroupName(string name)
        {
            NSESMSettings.NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministratorsGroup = name;
        }
        private string GetEsmAdministratorsGroupName()
        {
            return NSESMSettings.NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministratorsGroup;
        }

        private bool FindUser(User u)
        {
            return (u.Id == userIdToFind);
        }

        private void OnChange(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Called by the virtual list for each visible row; e.ItemIndex indexes users, so
        /// VirtualListSize must be reset whenever users changes. Image 0 is the only entry in
        /// imageList.
        /// </summary>
        private void lvMembers_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = new ListViewItem(users[e.ItemIndex].Name);
            e.Item.ImageIndex = 0;
        }

        /// <summary>
        /// The dialog gets the current members so it can leave them out of its choices. Chosen
        /// users are added only if their Id is not already present, and only a real addition marks
        /// the page dirty.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            DSelectUsers dlg = new DSelectUsers(CrmiUsers);

            dlg.SelectedUsers = users;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                List<User> selectedUsers = dlg.SelectedUsers;
                foreach (User user in selectedUsers)
                {
                    userIdToFind = user.Id;
                    if (!users.Exists(FindUser))
                    {
                        users.Add(user);
                        IsDirty = true;
                    }
                }
                lvMembers.VirtualListSize = users.Count;
            }
        }

        private void lvMembers_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            UpdateDialog();
        }

        private void lvMembers_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDialog();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            RemoveUsers();
        }

        private void lvMembers_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveUsers();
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

		/// <summary>
		/// Name, description and both radio buttons share OnChange for dirty tracking; the member
		/// list runs in virtual mode.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DGroupProperties));
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lvMembers = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.edDescription = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edGroupName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageRights = new System.Windows.Forms.TabPage();
            this.rbReadOnlyRights = new System.Windows.Forms.RadioButton();
            this.rbFullRights = new System.Windows.Forms.RadioButton();
            this.noteControlRights = new CommonUtils.PropertyPage.NoteControl();
            this.lblRightsDescription = new System.Windows.Forms.Label();
            this.propertyPageHeader2 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabProperties.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageRights.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageGeneral);
            this.tabProperties.Controls.Add(this.tabPageRights);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.btnRemove);
            this.tabPageGeneral.Controls.Add(this.btnAdd);
            this.tabPageGeneral.Controls.Add(this.lvMembers);
            this.tabPageGeneral.Controls.Add(this.label3);
            this.tabPageGeneral.Controls.Add(this.edDescription);
            this.tabPageGeneral.Controls.Add(this.label2);
            this.tabPageGeneral.Controls.Add(this.edGroupName);
            this.tabPageGeneral.Controls.Add(this.label1);
            this.tabPageGeneral.Controls.Add(this.propertyPageHeader1);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lvMembers
            // 
            this.lvMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvMembers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvMembers.HideSelection = false;
            resources.ApplyResources(this.lvMembers, "lvMembers");
            this.lvMembers.Name = "lvMembers";
            this.lvMembers.SmallImageList = this.imageList;
            this.lvMembers.UseCompatibleStateImageBehavior = false;
            this.lvMembers.View = System.Windows.Forms.View.Details;
            this.lvMembers.VirtualMode = true;
            this.lvMembers.SelectedIndexChanged += new System.EventHandler(this.lvMembers_SelectedIndexChanged);
            this.lvMembers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvMembers_KeyDown);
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
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // edDescription
            // 
            resources.ApplyResources(this.edDescription, "edDescription");
            this.edDescription.Name = "edDescription";
            this.edDescription.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // edGroupName
            // 
            this.edGroupName.HideSelection = false;
            resources.ApplyResources(this.edGroupName, "edGroupName");
            this.edGroupName.Name = "edGroupName";
            this.edGroupName.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // propertyPageHeader1
            // 
            resources.ApplyResources(this.propertyPageHeader1, "propertyPageHeader1");
            this.propertyPageHeader1.Image = global::ConfigGroups.Properties.Resources.Groups32;
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.TabStop = false;
            // 
            // tabPageRights
            // 
            this.tabPageRights.Controls.Add(this.rbReadOnlyRights);
            this.tabPageRights.Controls.Add(this.rbFullRights);
            this.tabPageRights.Controls.Add(this.noteControlRights);
            this.tabPageRights.Controls.Add(this.lblRightsDescription);
            this.tabPageRights.Controls.Add(this.propertyPageHeader2);
            resources.ApplyResources(this.tabPageRights, "tabPageRights");
            this.tabPageRights.Name = "tabPageRights";
            this.tabPageRights.UseVisualStyleBackColor = true;
            // 
            // rbReadOnlyRights
            // 
            resources.ApplyResources(this.rbReadOnlyRights, "rbReadOnlyRights");
            this.rbReadOnlyRights.Name = "rbReadOnlyRights";
            this.rbReadOnlyRights.TabStop = true;
            this.rbReadOnlyRights.UseVisualStyleBackColor = true;
            this.rbReadOnlyRights.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbFullRights
            // 
            resources.ApplyResources(this.rbFullRights, "rbFullRights");
            this.rbFullRights.Name = "rbFullRights";
            this.rbFullRights.TabStop = true;
            this.rbFullRights.UseVisualStyleBackColor = true;
            this.rbFullRights.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // noteControlRights
            // 
            this.noteControlRights.Image = ((System.Drawing.Image)(resources.GetObject("noteControlRights.Image")));
            resources.ApplyResources(this.noteControlRights, "noteControlRights");
            this.noteControlRights.Name = "noteControlRights";
            // 
            // lblRightsDescription
            // 
            resources.ApplyResources(this.lblRightsDescription, "lblRightsDescription");
            this.lblRightsDescription.Name = "lblRightsDescription";
            // 
            // propertyPageHeader2
            // 
            resources.ApplyResources(this.propertyPageHeader2, "propertyPageHeader2");
            this.propertyPageHeader2.Image = global::ConfigGroups.Properties.Resources.Groups32;
            this.propertyPageHeader2.Name = "propertyPageHeader2";
            this.propertyPageHeader2.TabStop = false;
            // 
            // DGroupProperties
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Name = "DGroupProperties";
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DGroupProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DGroupProperties_ValidateData);
            this.Load += new System.EventHandler(this.DGroupProperties_Load);
            this.tabProperties.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabPageRights.ResumeLayout(false);
            this.tabPageRights.PerformLayout();
            this.ResumeLayout(false);

		}
    }
}
