/*
 * Shows a modal picker of the groups returned by the users manager, leaving out any whose Id is
 * already in SelectedGroups. The list view runs in virtual mode and draws its rows from the
 * filtered groups list. Choosing OK or double-clicking a row appends the highlighted groups to
 * SelectedGroups, so callers set that property before showing the dialog and read it afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using selmcrmi.UsersSettings;

namespace ConfigUsers {
	public class DSelectGroups : Form {
		private UsersManager crmiUsers;

		private List<Group> groups;
		/// <summary>
		/// Id that the FindGroup predicate compares against; LoadGroups sets it before each Exists
		/// call.
		/// </summary>
		private Guid findGroupId;
		private List<Group> selectedGroups;

		private IContainer components;
		private Label label1;
		private Button btnCancel;
		private Button btnOK;
		private ListView lvGroups;
		private ColumnHeader columnHeader1;
		private ImageList imageList;
		private Label lblEmptyList;

		public DSelectGroups(UsersManager crmiUsers) {
			InitializeComponent();
			this.crmiUsers = crmiUsers;
		}
		private void DSelectUsers_Load(object sender, EventArgs e) {
			AcceptButton = btnOK;
			CancelButton = btnCancel;

			LoadGroups();
		}

		private void LoadGroups() {
			List<Group> allGroups = crmiUsers.GetGroups();


			if(groups == null) {
				groups = new List<Group>();
			} else {
				groups.Clear();
			}

			foreach(Group group in allGroups) {
				findGroupId = group.Id;
				//if this group isn't already in the selected groups list then
				//add it to the groups list
				if(!SelectedGroups.Exists(FindGroup)) {
					groups.Add(group);
				}
			}
			// Virtual mode asks RetrieveVirtualItem only for indexes below this size, and that
			// handler reads them straight from groups, so the two must stay equal.
			lvGroups.VirtualListSize = groups.Count;
			btnOK.Enabled = lvGroups.SelectedIndices.Count > 0;
			lblEmptyList.Visible = groups.Count == 0;
		}

		private bool FindGroup(Group group) {
			return group.Id == findGroupId;
		}

		public List<Group> SelectedGroups {
			get {
				if(selectedGroups == null) {
					selectedGroups = new List<Group>();
				}

				return selectedGroups;
			}
			// Appends to the existing list rather than replacing it; for example, two preset
			// groups plus one picked on OK leave three.
			set {
				foreach(Group group in value) {
					SelectedGroups.Add(group);
				}
			}
		}

		private void lvGroups_SelectedIndexChanged(object sender, EventArgs e) {
			btnOK.Enabled = lvGroups.SelectedIndices.Count > 0;
		}
		private void lvGroups_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
			e.Item = new ListViewItem(groups[e.ItemIndex].Name);
			e.Item.ImageIndex = 0;
		}

		private void lvGroups_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
			btnOK.Enabled = lvGroups.SelectedIndices.Count > 0;
		}

		private void btnOK_Click(object sender, EventArgs e) {
			List<Group> newSelectedGroups = new List<Group>();
			foreach(int i in lvGroups.SelectedIndices) {
				newSelectedGroups.Add(groups[i]);
			}
			SelectedGroups = newSelectedGroups;
		}

		private void lvGroups_MouseDoubleClick(object sender, MouseEventArgs e) {
			if(lvGroups.SelectedIndices.Count > 0) {
				// A double-click does not pass through the OK button, so the selection is copied
				// and the dialog closed here.
				btnOK_Click(sender, null);
				DialogResult = DialogResult.OK;
			}
		}

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DSelectGroups));
			label1 = new Label();
			btnCancel = new Button();
			btnOK = new Button();
			lvGroups = new ListView();
			columnHeader1 = new ColumnHeader();
			imageList = new ImageList(components);
			lblEmptyList = new Label();
			SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// btnCancel
			// 
			resources.ApplyResources(btnCancel, "btnCancel");
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Name = "btnCancel";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			resources.ApplyResources(btnOK, "btnOK");
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Name = "btnOK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// lvGroups
			// 
			resources.ApplyResources(lvGroups, "lvGroups");
			lvGroups.Columns.AddRange(new ColumnHeader[] {
				columnHeader1});
			lvGroups.HeaderStyle = ColumnHeaderStyle.None;
			lvGroups.Name = "lvGroups";
			lvGroups.SmallImageList = imageList;
			lvGroups.UseCompatibleStateImageBehavior = false;
			lvGroups.View = View.Details;
			lvGroups.VirtualMode = true;
			lvGroups.MouseDoubleClick += new MouseEventHandler(lvGroups_MouseDoubleClick);
			lvGroups.SelectedIndexChanged += new EventHandler(lvGroups_SelectedIndexChanged);
			lvGroups.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(lvGroups_RetrieveVirtualItem);
			lvGroups.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(lvGroups_ItemSelectionChanged);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(columnHeader1, "columnHeader1");
			// 
			// imageList
			// 
			imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
			imageList.TransparentColor = Color.Transparent;
			imageList.Images.SetKeyName(0, "Groups16.ico");
			// 
			// lblEmptyList
			// 
			resources.ApplyResources(lblEmptyList, "lblEmptyList");
			lblEmptyList.BackColor = SystemColors.Window;
			lblEmptyList.ForeColor = SystemColors.ControlText;
			lblEmptyList.Name = "lblEmptyList";
			// 
			// DSelectGroups
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(lblEmptyList);
			Controls.Add(lvGroups);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			Controls.Add(label1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DSelectGroups";
			ShowInTaskbar = false;
			Load += new EventHandler(DSelectUsers_Load);
			ResumeLayout(false);
			PerformLayout();
		}

	}
}
