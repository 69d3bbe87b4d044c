/*
 * Edits one user record across five tab pages. Load creates a UsersManager, uses the User in
 * DataObject (a new User with an empty password when IsNew), fills each page from it and fills the
 * groups list that backs the virtual list view. The ValidateData handler checks the name, the
 * e-mail addresses, name uniqueness and that someone else keeps full rights; the SaveData handler
 * copies every page back into the User before adding or updating it through the manager. Adding or
 * removing groups reloads the rights page, because effective rights OR the user's own bits with
 * those of its groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Mail;

using selmcrmi;
using selmcrmi.UsersSettings;
using CommonUtils;
using LANDETRO.IAM.API.Logger;

namespace ConfigUsers
{
	public partial class DUserProperties : CommonUtils.PropertyPage.PropertyPageBase
	{
		/// <summary>
		/// Effective rights are compared to AllRights after OR-ing user and group values, so full
		/// rights means all three low bits (binary 111) are set.
		/// </summary>
		private const int AllRights = 7;
		private const int ReadOnlyRights = 1;

		/// <summary>
		/// Created in Load; every lookup, duplicate check and save goes through it, so nothing that
		/// uses it may run before Load.
		/// </summary>
		UsersManager crmiUsers;
		/// <summary>
		/// Working copy of the user's groups: lvMembers reads it by index, and SaveGroupsPage
		/// writes its Ids back to the user.
		/// </summary>
		List<Group> groups;
		/// <summary>
		/// Set just before each groups.Exists(FindGroup) call, since the predicate has no parameter
		/// for the Id.
		/// </summary>
		Guid groupIdToFind;
		/// <summary>
		/// Filled by LoadHelpTopics; they stay null if the topics file was never read.
		/// </summary>
		String helpFile;
		String helpTopicGeneral;

		public DUserProperties()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Null when DataObject holds something other than a User.
		/// </summary>
		private User UserData
		{
			get { return DataObject as User; }
		}

		#region Dialog

		/// <summary>
		/// LoadGroupsPage must run before LoadRightsPage, which reads this.groups. IsDirty is set
		/// last because filling the controls fires OnChange, which marks the dialog dirty.
		/// </summary>
		private void DUserProperties_Load(object sender, EventArgs e)
		{
			crmiUsers = new UsersManager();
			if (IsNew)
			{
				User administrator = new User();
				administrator.Password = "";
				DataObject = administrator;
				Text = Properties.Resources.NewUser;
			}
			else
			{
				Text = UserData.Name + " " + Properties.Resources.Properties;
			}

			LoadGeneralPage();
			LoadWorkingHoursPage();
			LoadAlertingOptionsPage();
			LoadGroupsPage();
			LoadRightsPage();
			UpdateDialog();

			IsDirty = IsNew;
		}

		private void LoadGeneralPage()
		{
			edUserName.Text = UserData.Name;
            // Selecting the whole name lets the first keystroke replace it.
            edUserName.SelectionStart = 0;
            edUserName.SelectionLength = edUserName.Text.Length;
			edDescription.Text = UserData.Description;
			edEmail.Text = UserData.EmailAddress;
			edMobileNumber.Text = UserData.MobileNumber;
			edNetMessage.Text = UserData.NetworkMessage;
		}

		private void LoadWorkingHoursPage()
		{
			// A null WorkingHours is treated as an empty string, and the 7 by 24 grid is copied
			// one cell at a time.
			NormalOpTimeEncoder timeEnc = new NormalOpTimeEncoder(UserData.WorkingHours != null ? UserData.WorkingHours : "");
			for (short day = 0; day < 7; day++)
			{
				for (short hour = 0; hour < 24; hour++)
				{
					calendarList[day, hour] = timeEnc[day, hour];
				}
			}
		}

		private void LoadAlertingOptionsPage()
		{
			ckEmailOutsideWork.Checked = UserData.SendEmailNotWorkingHours;
			ckEmailWorkingHours.Checked = UserData.SendEmailWorkingHours;
			ckNetSendOutsideWork.Checked = UserData.NetSendNotWorkingHours;
			ckNetSendWork.Checked = UserData.NetSendWorkingHours;
			ckSMSoutsideWork.Checked = UserData.SendSMSNotWorkingHours;
			ckSMSWork.Checked = UserData.SendSMSWorkingHours;
			chkReceiveDailyDigest.Checked = UserData.ReceivesDailyDigests;
			// If the stored time can't be assigned to the picker, it falls back to noon; only the
			// time of day is kept on save.
			try
			{
				dtpkSendTime.Value = UserData.DailyDigestSendTime;
			}
			catch (Exception)
			{
				dtpkSendTime.Value = new DateTime(1980, 1,1,12,0,0);
			}
		}

		private void LoadGroupsPage()
		{
			groups = new List<Group>();
			// Ids whose group no longer exists are skipped, so the next save drops them from the
			// user.
			if (UserData.GroupsIds != null)
			{
				foreach (Guid g in UserData.GroupsIds)
				{
					Group grp = crmiUsers.GetGroupById(g);
					if (grp != null)
					{
						groups.Add(grp);
					}
				}
			}

			// Must equal groups.Count, because RetrieveVirtualItem indexes groups directly.
			lvMembers.VirtualListSize = groups.Count;
		}

		private void LoadRightsPage()
		{
			bool isFromAdminGroup;
			// For example, own rights 1 plus a group with rights 7 gives 7, so full rights is
			// checked and both radios are disabled.
			int rights = GetUserRights(UserData, out isFromAdminGroup);
			rbFullRights.Checked = (rights == AllRights);
			rbFullRights.Enabled = !isFromAdminGroup;
			rbReadOnlyRights.Checked = !rbFullRights.Checked;
			rbReadOnlyRights.Enabled = rbFullRights.Enabled;
			lblRightsDescription.Enabled = !isFromAdminGroup;
			noteControlRights.Title = isFromAdminGroup ? Properties.Resources.UserFromAdminGroup : Properties.Resources.UserNotFromAdminGroup;
		}

		#endregion

		#region SaveData

		/// <summary>
		/// Every page is copied into UserData before the single AddUser or UpdateUser call. The
		/// title is then rebuilt in case the name changed.
		/// </summary>
		private void DUserProperties_SaveData(bool isNew, CommonUtils.PropertyPage.PropertyPageBase sender)
		{
			SaveGeneralPage();
			SaveWorkingHoursPage();
			SaveAlertingOptionsPage();
			SaveGroupsPage();
			SaveRightsPage();
			if (isNew)
			{
				crmiUsers.AddUser(UserData);
			}
			else
			{
				crmiUsers.UpdateUser(UserData);
			}

			Text = UserData.Name + " " + Properties.Resources.Properties;
		}

		private void SaveGeneralPage()
		{
			// Compares the old name, so it must run before Name is overwritten; the administrator
			// setting then follows the rename.
			if (UserData.Name == GetEsmAdministratorName())
				SetEsmAdministratorName(edUserName.Text);
			
			UserData.Name = edUserName.Text;
			UserData.Description = edDescription.Text;
			UserData.EmailAddress = edEmail.Text;
			UserData.MobileNumber = edMobileNumber.Text;
			UserData.NetworkMessage = edNetMessage.Text;
		}

		private void SaveWorkingHoursPage()
		{
			// Starts from an empty encoder and fills every cell from the grid.
			NormalOpTimeEncoder timeEnc = new NormalOpTimeEncoder("");
			for (short day = 0; day < 7; day++)
			{
				for (short hour = 0; hour < 24; hour++)
				{
					timeEnc[day, hour] = calendarList[day, hour];
				}
			}
			UserData.WorkingHours = timeEnc.ToString();
		}

		private void SaveAlertingOptionsPage()
		{
			UserData.SendEmailNotWorkingHours = ckEmailOutsideWork.Checked;
			UserData.SendEmailWorkingHours = ckEmailWorkingHours.Checked;
			UserData.NetSendNotWorkingHours = ckNetSendOutsideWork.Checked;
			UserData.NetSendWorkingHours = ckNetSendWork.Checked;
			UserData.SendSMSNotWorkingHours = ckSMSoutsideWork.Checked;
			UserData.SendSMSWorkingHours = ckSMSWork.Checked;
			UserData.ReceivesDailyDigests = chkReceiveDailyDigest.Checked;
			// Only hour, minute and second are kept, on the fixed date 1980-01-01 that Load also
			// uses as its fallback.
			UserData.DailyDigestSendTime = new System.DateTime(1980, 1, 1, dtpkSendTime.Value.Hour, dtpkSendTime.Value.Minute , dtpkSendTime.Value.Second);
		}

		private void SaveGroupsPage()
		{
			// The existing list is cleared rather than replaced, and its order follows groups.
			if (UserData.GroupsIds == null)
			{
				UserData.GroupsIds = new List<Guid>();
			}
			else
			{
				UserData.GroupsIds.Clear();
			}
			foreach (Group g in groups)
			{
				UserData.GroupsIds.Add(g.Id);
			}
		}

		private void SaveRightsPage()
		{
			// A member of a full-rights group gets read-only rights of its own; it still has full
			// rights through the OR with its groups.
			if (rbFullRights.Enabled)
			{
				UserData.Rights = rbFullRights.Checked ? AllRights : ReadOnlyRights;
			}
			else
			{
				UserData.Rights = ReadOnlyRights;
			}
		}

		private void SetEsmAdministratorName(string name)
		{
			NSESMSettings.NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministrator = name;
		}

		private string GetEsmAdministratorName()
		{
			return NSESMSettings.NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministrator;		
		}

		/// <summary>
		/// Short-circuits, so the rights check and its store query run only after the general page
		/// passes.
		/// </summary>
		private bool DUserProperties_ValidateData()
		{
			if (ValidateGeneralPage() && ValidateRightsPage())
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private bool ValidateGeneralPage()
		{
			// The trimmed text is written back to the boxes, so the saved values are trimmed too.
			edUserName.Text = edUserName.Text.Trim();
			edEmail.Text = edEmail.Text.Trim();
			if (edUserName.Text.Length == 0)
			{
				tabProperties.SelectedTab = tabPageGeneral;
				MsgBox.Show(Properties.Resources.InvalidUserName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				edUserName.Focus();
				return false;
			}
			else if (edEmail.Text.Length == 0)
			{
				tabProperties.SelectedTab = tabPageGeneral;
				MsgBox.Show(Properties.Resources.NoEmail, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				edEmail.Focus();
				return false;
			}
			else if (!ValidateUser(edUserName.Text))
			{
				tabProperties.SelectedTab = tabPageGeneral;
				MsgBox.Show(Properties.Resources.UserExists, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				edUserName.Focus();
				return false;
			}
			else if (!ValidateEmailAddress())
			{
				tabProperties.SelectedTab = tabPageGeneral;
				MsgBox.Show(Properties.Resources.InvalidEmail, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				edEmail.Focus();
				return false;
			}
			else
			{
				return true;
			}
		}

		private bool ValidateUser(String name)
		{
			// Passing the user's own Id keeps an unchanged name from clashing with itself.
			return !crmiUsers.CheckIfUserExists(name, UserData != null ? UserData.Id : Guid.Empty);
		}

		private bool ValidateEmailAddress()
		{
			// Empty = valid: notifications may be sent in SMS messages
			if (edEmail.Text.Trim().Length == 0)
				return true;

			String[] addresses = edEmail.Text.Trim().Split(";".ToCharArray());
			bool validationPassed = true;
			int i=0;
			foreach (String address in addresses)
			{
				if (!ValidateEmail(address))
					validationPassed = false;
				else
					i++;
			}
			return validationPassed && i > 0;			
		}

		bool ValidateEmail(String text)
		{
			try
			{
				// The constructor throws on malformed text; any exception is turned into false.
				new MailAddress(text);
			}
			catch
			{
				return false;
			}
			
			return true;
		}

		private bool ValidateRightsPage()
		{
			// Applies only to an existing user whose radios are enabled and set to read-only;
			// LastAdminUser then checks whether another user still has full rights.
			if (!IsNew && rbFullRights.Enabled && !rbFullRights.Checked && LastAdminUser())
			{
				tabProperties.SelectedTab = tabPageRights;
				MsgBox.Show(Properties.Resources.NoOtherAdminUser, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		#endregion

		#region Groups Membership Page

		private bool FindGroup(Group g)
		{
			if (g.Id == groupIdToFind)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private void AddGroups()
		{
			DSelectGroups dlg = new DSelectGroups(crmiUsers);
			dlg.SelectedGroups = groups;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				List<Group> grps = dlg.SelectedGroups;
				foreach (Group g in grps)
				{
					// Duplicates are detected by Id, not by reference, since the dialog may return
					// different Group instances.
					groupIdToFind = g.Id;
					if (!groups.Exists(FindGroup))
					{
						groups.Add(g);
						IsDirty = true;
					}
				}

				lvMembers.VirtualListSize = groups.Count;
				// A newly added group may grant full rights, so the radios and the note are
				// recomputed.
				LoadRightsPage();
			}
		}

		private void RemoveGroups()
		{
			if (lvMembers.SelectedIndices.Count > 0)
			{
				// Removes from the highest selected index down, so earlier removals don't shift
				// later ones; with 1 and 3 selected, 3 goes first, then 1.
				for (int i = lvMembers.SelectedIndices.Count - 1; i >= 0; i--)
				{
					groups.RemoveAt(lvMembers.SelectedIndices[i]);
					IsDirty = true;
				}

				lvMembers.VirtualListSize = groups.Count;
				// The old indices now point at different groups.
				lvMembers.SelectedIndices.Clear();
				LoadRightsPage();
			}
		}

		private void UpdateDialog()
		{
			btnRemove.Enabled = (lvMembers.SelectedIndices.Count > 0);
		}

		#endregion

		#region Rights management logic

		/// <summary>
		/// Looks up another user's groups in the store, unlike the overload below that uses this
		/// dialog's unsaved list.
		/// </summary>
		private int GetUserRights(User user)
		{
			bool isFromAdminGroup;
			List<Group> groups = new List<Group>();
			
			if (user.GroupsIds != null)
			{
				for (int i = 0; i < user.GroupsIds.Count; i++)
				{
					Group grp = crmiUsers.GetGroupById(user.GroupsIds[i]);
					if (grp != null)
						groups.Add(grp);
				}
			}
			return GetUserRights(user, groups, out isFromAdminGroup);
		}

		private int GetUserRights(User user, out bool belongsToAdminGroup)
		{
			return GetUserRights(user, this.groups, out belongsToAdminGroup);
		}

		/// <summary>
		/// Sets belongsToAdminGroup only when a single group has exactly AllRights. Own rights 1
		/// with groups 2 and 4 gives 7, but the flag stays false.
		/// </summary>
		private int GetUserRights(User user, List<Group> groups, out bool belongsToAdminGroup)
		{
			belongsToAdminGroup = false;
			int userRights = user.Rights;
			for (int i = 0; i < groups.Count; i++)
			{
				Group grp = groups[i];
				if (grp.Rights == AllRights)
					belongsToAdminGroup = true;

				userRights |= grp.Rights;
			}

			return userRights;
		}

		/// <summary>
		/// Checks other users as stored, leaving out the user being edited.
		/// </summary>
		private bool LastAdminUser()
		{
			List<User> users = crmiUsers.GetUsers();
			for (int i = 0; i < users.Count; i++)
			{
				if (users[i].Id != UserData.Id)
				{
					if (GetUserRights(users[i]) == AllRights)
						return false;
				}
			}

			return true; // can't remove full rights if this is the only user left with them
		}

		#endregion

		#region Events

		private void lvMembers_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			// Every row uses image 0, the only image in the list.
			e.Item = new ListViewItem(groups[e.ItemIndex].Name);
			e.Item.ImageIndex = 0;
		}

		private void OnChange(object sender, EventArgs e)
		{
			IsDirty = true;
			// Keeps the time picker in step with the digest checkbox after any change.
			dtpkSendTime.Enabled = chkReceiveDailyDigest.Checked;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			AddGroups();
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			RemoveGroups();
		}

		private void lvMembers_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				RemoveGroups();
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

		//Allow only digits and the characters '(', ')', '+' and '*' in the mobile number
		private void edMobileNumber_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Codes at or below 31, such as Backspace, pass, so editing keys still work.
			if(e.KeyChar > 31 &&
				(e.KeyChar < '0'  || e.KeyChar > '9') &&
				("()+*".IndexOf(e.KeyChar) == -1))
			{
				e.Handled = true ;
				MsgBox.MessageBeep(int.MaxValue) ;
			}
		}
		private void edNetMessage_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Control keys aren't in this set, so they pass.
			String invalidChars = "`~!@#$^&*()=+[]{}\\|:'\",<>/?%";
			if(invalidChars.IndexOf(e.KeyChar) != -1)
			{
				e.Handled = true ;
				MsgBox.MessageBeep(int.MaxValue) ;
			}
		}

		private void lnkTellMeMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{			
			// The topics file is read again on each click.
			LoadHelpTopics();
			LaunchHelp(helpTopicGeneral);
		}

		private void LaunchHelp(string topicId)
		{
			// A numeric topic is opened by topic Id; any other text is passed to Help.ShowHelp as
			// a keyword.
			bool isNumeric = true;
			try
			{
				Convert.ToInt32(topicId);
			}
			catch
			{
				isNumeric = false;
			}
			if (isNumeric)
			{
				Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
			}
			else
			{
				Help.ShowHelp(this, helpFile, topicId);
			}
		}	


		private void LoadHelpTopics()
		{
			GlobalConfig gcfg = new GlobalConfig();
			// The topics file is under DataFolder, and the help file path it names is prefixed
			// with HomeFolder.
			string helpTopicsFile = gcfg.DataFolder + @"\toolcfg_helpTopics.xml";
			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			try
			{
				xmlDoc.Load(helpTopicsFile);
				helpFile = gcfg.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");
				helpTopicGeneral = GetHelpTopicValue(xmlDoc, "UsersDailyDigestTopicId");
			}
			catch (Exception ex)
			{
				// On failure the error is logged and both help fields keep their earlier values.
				LANDETROLog.LogError(ex.Message);
			}
		}
		private string GetHelpTopicValue(System.Xml.XmlDocument xmlDoc, string name)
		{
			// Looks up the /HelpTopics/<name> element; a missing element gives an empty string.
			System.Xml.XmlNode topicXmlNode = xmlDoc.SelectSingleNode(@"/HelpTopics/" + name);
			if (topicXmlNode != null)
			{
				return topicXmlNode.InnerText;
			}
			else
			{
				return "";
			}
		}
		#endregion
	}
}
