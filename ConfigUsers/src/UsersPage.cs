/*
 * Shows the user accounts from a UsersManager in a virtual ListView, sorts them by the clicked
 * column, and lets the operator create, edit or delete users and change passwords through dialogs
 * that are built on first use. OnSelect builds a new manager, reads the shared rights policy,
 * reloads the list and refreshes the action links, so the other methods assume it has run or
 * create the manager themselves. Rights checks mask policy values against the two constants, and a
 * user's effective rights are the OR of the user's own rights and the rights of each of its
 * groups. Every save or delete writes audit entries, and help settings are read lazily from an XML
 * file in the data folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalvaTro;
using CommonUtils;
using CommonUtils.PropertyPage;
using selmcrmi;

namespace ConfigUsers
{
	/// <summary>
	/// Index i of usersList is always virtual item i of lvUsers, so any change to the list must be
	/// followed by setting VirtualListSize or calling Refresh.
	/// </summary>
	[PagePart]
	public class UsersPage : CalvaTro.UI.PageControl
	{
		// rights masks
		private const int							RightsModify = 3;
		/// <summary>
		/// The admin test is stricter: 3 &amp; 7 = 3 is not 7, so a policy of 3 may modify users
		/// but may not delete them.
		/// </summary>
		private const int							RightsAdmin = 7;

		/// <summary>
		/// Created in OnSelect, or lazily by the request handlers when a request arrives before the
		/// page was ever selected.
		/// </summary>
		private selmcrmi.UsersSettings.UsersManager	crmiUsers = null;
		/// <summary>
		/// Kept sorted by sortColumn and sortAscending, except for new users, which are appended at
		/// the end until the next sort.
		/// </summary>
		private List<selmcrmi.UsersSettings.User>	usersList = null;
		/// <summary>
		/// The three dialogs are created on first use and then reused for the life of the page.
		/// </summary>
		private DUserProperties						dlgUserProperties = null;
		private DChangeUserPassword					dlgChangeUserPassword = null;
		private DLoginSettings						dlgLoginSettings = null;

		// the current user's ID and roles
		private UserRightsPolicy						userRights = null;

		// help
		private string								helpTopicGeneral = null;
		private string								helpFile = null;
		private string								faqLink = null;

		// pessed button
		private int									sortColumn = 0;
		/// <summary>
		/// Holds a ListView column index; CompareUsers handles columns 0 to 4, and any other column
		/// compares every pair as equal.
		/// </summary>
		private bool								sortAscending = true;

		private System.Windows.Forms.ColumnHeader colHeaderName;
		private System.Windows.Forms.ColumnHeader colHeaderDescription;
		private System.Windows.Forms.ColumnHeader colHeaderEmail;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ColumnHeader colHeaderMobile;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem mnuDelete;
		private System.Windows.Forms.ToolStripSeparator mnuListSeparator;
		private System.Windows.Forms.ToolStripMenuItem mnuProperties;
		private System.Windows.Forms.ListView lvUsers;
		private System.Windows.Forms.ContextMenuStrip menuList;
		private System.Windows.Forms.ContextMenuStrip menuTree;
		private System.Windows.Forms.ToolStripMenuItem mnuCreateUser;
		private CalvaTro.UI.ActionLinkLabel actionEditUser;
		private CalvaTro.UI.ActionLinkLabel actionDeleteUser;
		private CalvaTro.UI.ActionLinkLabel actionCreateUser;
		private System.Windows.Forms.ToolStripMenuItem mnuListCreateUser;
		private System.Windows.Forms.ColumnHeader colHeaderComputers;
		private System.Windows.Forms.ColumnHeader colHeaderRights;
		private CalvaTro.UI.ActionsNavigationPanel navActions;
		private CalvaTro.UI.ActionsNavigationPanel navCommonTasks;
		private System.Windows.Forms.ToolStripMenuItem mnuChangePassword;
		private System.Windows.Forms.ToolStripSeparator mnuListSeparator1;
		private CalvaTro.UI.PageHeader pageHeader;
		private System.Windows.Forms.Panel panelMain;
        private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
        private CalvaTro.UI.ActionLinkLabel actionQuickLaunch;
        private CalvaTro.UI_Controls.ActionsNavigationPanelEx navHelp;
        private CalvaTro.UI.ActionLinkLabel actionLinkHelp;
        private CalvaTro.UI.ActionLinkLabel actionLinkFaq;

		public UsersPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// intialize the right click menus with the right renderer
			menuList.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
			menuTree.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();

			ListViewUtils.Initialize( lvUsers, imageList );
		}

		/// <summary>
		/// SaveData is subscribed only once, when the dialog is created, so the handler never runs
		/// twice for one save.
		/// </summary>
		private DUserProperties DlgUserProperties
		{
			get
			{
				if ( dlgUserProperties == null )
				{
					dlgUserProperties = new DUserProperties();
					dlgUserProperties.SaveData += new PropertyPageBase.SaveDataDelegate(this.dlgUserProperties_SaveData);
				}

				return dlgUserProperties;
			}
		}

		/// <summary>
		/// CrmiUsers and IsReadOnly are set only when the dialog is created, so a later OnSelect
		/// that replaces crmiUsers or userRights does not change an existing dialog.
		/// </summary>
		private DChangeUserPassword DlgChangeUserPassword
		{
			get
			{
				if ( dlgChangeUserPassword == null )
				{
					dlgChangeUserPassword = new DChangeUserPassword();

					dlgChangeUserPassword.CrmiUsers = crmiUsers;

					// if not full rights, can't modify users
					dlgChangeUserPassword.IsReadOnly = !( ( ( userRights.GetRightPolicy( "Options.Users" ) & RightsModify ) == RightsModify ) );
				}

				return dlgChangeUserPassword;
			}
		}

		/// <summary>
		/// Same pattern as the password dialog, but the read-only flag comes from the
		/// "Options.Login" policy.
		/// </summary>
		private DLoginSettings DlgLoginSettings
		{
			get
			{
				if ( dlgLoginSettings == null )
				{
					dlgLoginSettings = new DLoginSettings();
					dlgLoginSettings.SaveData += new PropertyPageBase.SaveDataDelegate( dlgLoginSettings_SaveData );
					// if not full rights, can't modify users
					dlgLoginSettings.IsReadOnly = !( ( ( userRights.GetRightPolicy( "Options.Login" ) & RightsModify ) == RightsModify ) );
				}

				return dlgLoginSettings;
			}
		}

	
		/// <summary>
		/// The manager and the rights policy must be set before LoadUsersList, because sorting by
		/// rights reads groups through crmiUsers.
		/// </summary>
		public override void OnSelect()
		{
			base.OnSelect();

			crmiUsers = new selmcrmi.UsersSettings.UsersManager();

			userRights = (UserRightsPolicy) Framework.GetSharedObject( "loginUserRightsPolicy" );
		
			EventsManagerAudit.AuditOperation.LogInfo( "Users : module selected" );

			LoadUsersList();
			UpdateState();
		}

		/// <summary>
		/// Three string actions are handled under "select", and each one re-reads the shared rights
		/// policy first, since the page may not have been selected yet; every call returns null.
		/// </summary>
		public override object OnRequest(string senderId, string method, params object[] list)
		{
			if ( method == "select" && list != null && list.Length > 0 && list[0] is string )
			{
				string action = ( string ) list[0];

				if ( action == "adminProperties" )
				{
					userRights = (UserRightsPolicy) Framework.GetSharedObject( "loginUserRightsPolicy" );
					EditAdminProperties();
				}
				else if ( action == "loginOptions" )
				{
					userRights = (UserRightsPolicy) Framework.GetSharedObject( "loginUserRightsPolicy" );
					ShowLoginOptions();
				}
				else if ( action == "changePassword" )
				{
					userRights = (UserRightsPolicy) Framework.GetSharedObject( "loginUserRightsPolicy" );
					ChangeAdminPasswordIfNull();
				}
			}
			else if ( method == "fullRefresh" )
			{
				// A full refresh reruns OnSelect, which also writes a new "module selected" audit
				// line.
				OnSelect();
			}
					
			return null;
		}

		public override void OnLeave()
		{
			EventsManagerAudit.AuditOperation.LogInfo( "Users : module unselected" );

			base.OnLeave ();
		}

		/// <summary>
		/// Sorts with the current column and direction, then resizes the virtual list so the
		/// ListView asks for items again up to the new count.
		/// </summary>
		private void LoadUsersList()
		{
			usersList = crmiUsers.GetUsers();
			usersList.Sort( new Comparison< selmcrmi.UsersSettings.User >( this.CompareUsers ) );
			lvUsers.VirtualListSize = usersList.Count;
		}

		/// <summary>
		/// Does nothing when no user has the administrator name; otherwise it opens the properties
		/// dialog as an edit, read-only unless the modify test passes.
		/// </summary>
		private void EditAdminProperties()
		{
			if ( crmiUsers == null )
			{
				crmiUsers = new selmcrmi.UsersSettings.UsersManager();
			}

			// check to see if user already exists
			selmcrmi.UsersSettings.User esmAdministratorUser = crmiUsers.GetUserByName( GetEsmAdministratorName() );

			if ( esmAdministratorUser != null )
			{
				// if not full rights, remove
				DlgUserProperties.Initialize( false, (( userRights.GetRightPolicy( "Options.Users" ) & RightsModify ) != RightsModify ), esmAdministratorUser );
				DlgUserProperties.ShowDialog();
			}
			
		}

		private string GetEsmAdministratorName()
		{
			return NSESMSettings.NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministrator;
		}

		/// <summary>
		/// Opens the password dialog only when the administrator account exists and its password is
		/// null or empty.
		/// </summary>
		private void ChangeAdminPasswordIfNull()
		{
			if ( crmiUsers == null )
			{
				crmiUsers = new selmcrmi.UsersSettings.UsersManager();
			}

			// check to see if user already exists
			selmcrmi.UsersSettings.User esmAdministratorUser = GetEsmAdministratorUser();
			if ( esmAdministratorUser != null && string.IsNullOrEmpty( esmAdministratorUser.Password ) )
			{
				ChangeUserPassword( esmAdministratorUser );
			}
		}

		/// <summary>
		/// Acts only when exactly one row is selected, and maps the selected virtual index straight
		/// into usersList.
		/// </summary>
		private void EditUser()
		{
			if ( lvUsers.SelectedIndices.Count == 1 )
			{
				// if not full rights, remove
				DlgUserProperties.Initialize( false, (( userRights.GetRightPolicy( "Options.Users" ) & RightsModify ) != RightsModify ), usersList[ lvUsers.SelectedIndices[0] ] );
				DlgUserProperties.ShowDialog();
			}
		}

		/// <summary>
		/// Confirmation defaults to No; CanRemoveUser checks only the first selected user, then
		/// every selected user is deleted and the list is reloaded from the manager.
		/// </summary>
		private void RemoveUser()
		{
			// check if there are more users in the selection
			if ( lvUsers.SelectedIndices.Count > 0 )
			{
				// check confirmation
				if ( MsgBox.Show( Properties.Resources.DeleteUserQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.Yes )
				{
					if ( CanRemoveUser( usersList[ lvUsers.SelectedIndices[0] ] ) )
					{
						// Collects "name, " for each deleted user, for example "alice, " for a
						// single deletion.
						string usersToDelete = "";
						foreach ( int i in lvUsers.SelectedIndices )
						{
							// write in the log the delete user(s) operation
							usersToDelete = usersToDelete + usersList[i].Name + ", ";
							// remove the user
							crmiUsers.DeleteUser( usersList[i] );
						
						}

						// update the display
						LoadUsersList();
						UpdateState();

						EventsManagerAudit.Audit.LogInfo( Properties.Resources.AuditDeleteUser, usersToDelete.Trim( ",".ToCharArray() ).Trim() );
						EventsManagerAudit.Audit.LogInfoDB( ( int ) EventsManagerAuditDB.AuditDB.ENUM_AUDITID.auUserDelete, string.Format(Properties.Resources.AuditDeleteUser, usersToDelete.Trim( ",".ToCharArray() ).Trim()) );
						// The operation log gets the untrimmed collected names with commas turned
						// into semicolons.
						EventsManagerAudit.AuditOperation.LogInfo( "Users : Delete users", usersToDelete.Replace(",", ";") );
					}
				}
			}
		}

		/// <summary>
		/// Opens the dialog in create mode with no user; the SaveData handler adds the result to
		/// the list.
		/// </summary>
		private void CreateUser()
		{
			// if not full rights, remove
			DlgUserProperties.Initialize( true, ((userRights.GetRightPolicy( "Options.Users" ) & RightsModify ) != RightsModify ), null );
			DlgUserProperties.ShowDialog();
		}

		/// <summary>
		/// User must be set before ShowDialog so that the dialog edits the right account.
		/// </summary>
		private void ChangeUserPassword(selmcrmi.UsersSettings.User user)
		{
			DlgChangeUserPassword.User = user;
			DlgChangeUserPassword.ShowDialog();
		}

		private void ShowLoginOptions()
		{
			if ( crmiUsers == null )
			{
				crmiUsers = new selmcrmi.UsersSettings.UsersManager();
			}
			DlgLoginSettings.ShowDialog();
		}

		/// <summary>
		/// Uses Convert.ToInt32 as a probe: "1200" opens by topic id, while a non-numeric value is
		/// passed as a topic inside helpFile; a null string converts to 0 and so counts as a
		/// number.
		/// </summary>
		private void LaunchHelp( string topicId )
		{
			// check is a number
			bool isNumber = true;
			try
			{
				Convert.ToInt32( topicId );
			}
			catch
			{
				isNumber = false;
			}
            // the general help issue helpfile, calling with either topicId or topicURL
            if ( isNumber )
                Help.ShowHelp( this, helpFile, HelpNavigator.TopicId, topicId );
            else
                Help.ShowHelp( this, helpFile, topicId );
		}

		/// <summary>
		/// XmlResolver is null, so the file is parsed without resolving external resources. Missing
		/// elements yield "", which makes the fields non-null and stops later reloads; on an
		/// exception the fields keep their old values and only the message is logged.
		/// </summary>
		private void LoadHelpTopics()
		{
            selmcrmi.GlobalConfig crmiConfig = new selmcrmi.GlobalConfig();
			string fileName = crmiConfig.DataFolder + @"\toolcfg_helpTopics.xml";
			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.Load( fileName );

                // HomeFolder and the configured value are joined with no separator, so the stored
                // value must supply its own leading path character if one is needed.
                helpFile = crmiConfig.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");
				helpTopicGeneral = GetHelpTopicValue( xmlDoc, "UsersTopicId" );
				faqLink = GetHelpTopicValue( xmlDoc, "FaqLink" );
			}
			catch ( Exception ex )
			{
				LANDETROLog.LogError( ex.Message );
			}
		}

		/// <summary>
		/// Reads the inner text of /HelpTopics/&lt;name&gt;, or returns "" when that element is
		/// absent.
		/// </summary>
		private string GetHelpTopicValue( System.Xml.XmlDocument xmlDoc, string name )
		{
			System.Xml.XmlNode node = xmlDoc.SelectSingleNode( "/HelpTopics/" + name );
			if ( node != null )
			{
				return node.InnerText;
			}
			else
			{
				return "";
			}
		}

		#region Can remove user
		/// <summary>
		/// Checks in this order: the operator may cancel deleting their own account (checked only
		/// when the current user id is not Guid.Empty), refuses if no other administrator would
		/// remain, then requires every RightsAdmin bit in the "Options.Users" policy.
		/// </summary>
		private bool CanRemoveUser( selmcrmi.UsersSettings.User user )
		{
			// check that we are not deleting ourselves
			if ( userRights.UserId != Guid.Empty && user.Id == userRights.UserId )
			{
				// warn the user
				if ( MsgBox.Show( string.Format(Properties.Resources.RemoveCurrentUser, user.Name ), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.No )
				{
					return false;
				}
			}

			if ( NoAdminUserRemains() )
			{
				MsgBox.Show( Properties.Resources.NoOtherAdminUser, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			if ( (userRights.GetRightPolicy( "Options.Users" ) & RightsAdmin ) != RightsAdmin )
			{
				MsgBox.Show( Properties.Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			return true;
		}

		// check if admin user remains without admin user
		private bool NoAdminUserRemains()
		{
			for ( int i = 0; i < usersList.Count; i++ )
			{
				// needs to be admin and not the selected user
				if ( i != lvUsers.SelectedIndices[0] && GetUserRights( usersList[i] ) == RightsAdmin )
				{
					return false;
				}
			}

			return true;
		}
		#endregion

		#region Update GUI
		/// <summary>
		/// Editing and deleting both require exactly one selected row.
		/// </summary>
		private void UpdateState()
		{
			actionDeleteUser.Enabled	= lvUsers.SelectedIndices.Count == 1;
			actionEditUser.Enabled		= lvUsers.SelectedIndices.Count == 1;
		}

		/// <summary>
		/// A new user is appended unsorted, and VirtualListSize grows by one. An edited user is
		/// already in usersList, so Refresh alone redraws the changed values.
		/// </summary>
		private void dlgUserProperties_SaveData( bool isNew, PropertyPageBase sender)
		{
			selmcrmi.UsersSettings.User user = sender.DataObject as selmcrmi.UsersSettings.User;

			if ( isNew )
			{
				usersList.Add( user );
				lvUsers.VirtualListSize = usersList.Count;

				EventsManagerAudit.Audit.LogInfo( Properties.Resources.AuditCreateUser, user.Name );
				EventsManagerAudit.Audit.LogInfoDB( ( int ) EventsManagerAuditDB.AuditDB.ENUM_AUDITID.auUserCreate, string.Format(Properties.Resources.AuditCreateUser, user.Name ) );
				EventsManagerAudit.AuditOperation.LogInfo( "Users: Create user", user.Name );
			}
			else
			{
				EventsManagerAudit.AuditOperation.LogInfo( "Users: Edit user", user.Name );
				EventsManagerAudit.Audit.LogInfo( Properties.Resources.AuditUpdateUser, user.Name );
				EventsManagerAudit.Audit.LogInfoDB( ( int ) EventsManagerAuditDB.AuditDB.ENUM_AUDITID.auUserUpdate, string.Format(Properties.Resources.AuditUpdateUser, user.Name ) );
			}
			
			// update GUI
			lvUsers.Refresh();
		}

		/// <summary>
		/// With authentication enabled, an administrator without a password is sent straight to the
		/// password dialog; the change is then audited as enabled or disabled.
		/// </summary>
		private void dlgLoginSettings_SaveData(bool isNew, PropertyPageBase sender)
		{
			// check if the user admin needs a password
			if ( selmcrmi.Authentication.AuthenticationSettings.AuthenticationEnabled )
			{
				selmcrmi.UsersSettings.User esmAdministratorUser = GetEsmAdministratorUser();
				if ( esmAdministratorUser != null && string.IsNullOrEmpty( esmAdministratorUser.Password ) )
				{
					ChangeUserPassword( esmAdministratorUser );
				}
			}

			EventsManagerAudit.Audit.LogInfo( Properties.Resources.AuditLoginOptionsChanged, selmcrmi.Authentication.AuthenticationSettings.AuthenticationEnabled ? Properties.Resources.Enabled : Properties.Resources.Disabled );
			EventsManagerAudit.Audit.LogInfoDB( ( int ) EventsManagerAuditDB.AuditDB.ENUM_AUDITID.auUserUpdate, string.Format(Properties.Resources.AuditLoginOptionsChanged, selmcrmi.Authentication.AuthenticationSettings.AuthenticationEnabled ? Properties.Resources.Enabled : Properties.Resources.Disabled ) );
		}
		#endregion

		#region List functions (sort)
		/// <summary>
		/// Strings use string.Compare, where null sorts first, and rights compare as the combined
		/// numbers. Descending order negates the result, so 1 becomes -1.
		/// </summary>
		private int CompareUsers( selmcrmi.UsersSettings.User x, selmcrmi.UsersSettings.User y )
		{
			int nRes = 0;
			switch ( sortColumn )
			{
				case 0:
					nRes = string.Compare( x.Name, y.Name );
					break;
				case 1:
					nRes = string.Compare( x.Description, y.Description );
					break;
				case 2:
					int userRights1 = GetUserRights( x );
					int userRights2 = GetUserRights( y );
					nRes = userRights1 == userRights2 ? 0 : userRights1 > userRights2 ? 1 : -1;
					break;
				case 3:
					nRes = string.Compare( x.EmailAddress, y.EmailAddress );
					break;
				case 4:
					nRes = string.Compare( x.MobileNumber, y.MobileNumber );
					break;
			}

			return sortAscending ? nRes : nRes * -1;
		}

		/// <summary>
		/// Header images are cleared before sortColumn changes, so only the active column shows an
		/// arrow.
		/// </summary>
		private void ClearListHeader()
		{
			if ( sortColumn != -1 )
			{
				ListViewUtils.ClearHeaderImages( lvUsers );
			}
		}

		private void UpdateListHeader()
		{
			if ( sortColumn != -1 )
			{
				// set the image for the pressed button
				ListViewUtils.SetHeaderImage( lvUsers.Columns[sortColumn], sortAscending ? 1 : 2 );
			}
		}

		/// <summary>
		/// Only a combined value of exactly RightsAdmin shows the administrative text; 3, for
		/// example, shows the read-only text.
		/// </summary>
		private string GetRightString( int right )
		{
			if ( right != RightsAdmin )
			{
				return Properties.Resources.HasReadOnlyRights;
			}
			return Properties.Resources.HasAdministrativeRights;
		}

		/// <summary>
		/// ORs in every group's rights; for example a user with 1 in a group with 6 gets 7 and
		/// counts as an administrator.
		/// </summary>
		private int GetUserRights( selmcrmi.UsersSettings.User user )
		{
			int nRet = user.Rights;

			// add also the groups
			for ( int i=0; i < user.GroupsIds.Count; ++i )
			{
				selmcrmi.UsersSettings.Group group;
				group = crmiUsers.GetGroupById( user.GroupsIds[i] );

				nRet = nRet | group.Rights;
			}

			return nRet;
		}
		#endregion

		/// <summary>
		/// Checks that the account exists, passing Guid.Empty as the id argument, before fetching
		/// it by name, and returns null otherwise.
		/// </summary>
		private selmcrmi.UsersSettings.User GetEsmAdministratorUser()
		{
			string adminName = GetEsmAdministratorName();
			if ( crmiUsers.CheckIfUserExists( adminName, Guid.Empty ) )
			{
				return crmiUsers.GetUserByName( GetEsmAdministratorName() );
			}
			return null;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsersPage));
			this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
			this.actionCreateUser = new CalvaTro.UI.ActionLinkLabel();
			this.actionQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
			this.navActions = new CalvaTro.UI.ActionsNavigationPanel();
			this.actionEditUser = new CalvaTro.UI.ActionLinkLabel();
			this.actionDeleteUser = new CalvaTro.UI.ActionLinkLabel();
			this.lvUsers = new System.Windows.Forms.ListView();
			this.colHeaderName = new System.Windows.Forms.ColumnHeader();
			this.colHeaderDescription = new System.Windows.Forms.ColumnHeader();
			this.colHeaderRights = new System.Windows.Forms.ColumnHeader();
			this.colHeaderEmail = new System.Windows.Forms.ColumnHeader();
			this.colHeaderMobile = new System.Windows.Forms.ColumnHeader();
			this.colHeaderComputers = new System.Windows.Forms.ColumnHeader();
			this.menuList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuChangePassword = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuListSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuListSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.mnuProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuListCreateUser = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.menuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCreateUser = new System.Windows.Forms.ToolStripMenuItem();
			this.pageHeader = new CalvaTro.UI.PageHeader();
			this.panelMain = new System.Windows.Forms.Panel();
			this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
			this.navHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
			this.actionLinkHelp = new CalvaTro.UI.ActionLinkLabel();
			this.actionLinkFaq = new CalvaTro.UI.ActionLinkLabel();
			this.navigationControl.SuspendLayout();
			this.panelPageContent.SuspendLayout();
			this.menuList.SuspendLayout();
			this.menuTree.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// navigationControl
			// 
			this.navigationControl.Controls.Add(this.navCommonTasks);
			this.navigationControl.Controls.Add(this.navActions);
			this.navigationControl.Controls.Add(this.navHelp);
			resources.ApplyResources(this.navigationControl, "navigationControl");
			this.navigationControl.Controls.SetChildIndex(panelPlaceHolder, 0);
			this.navigationControl.Controls.SetChildIndex(this.navHelp, 0);
			this.navigationControl.Controls.SetChildIndex(this.navActions, 0);
			this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
			// 
			// panelPageContent
			// 
			this.panelPageContent.Controls.Add(this.panelMain);
			this.panelPageContent.Controls.Add(this.pageHeader);
			this.panelPageContent.Controls.Add(this.headerPanelBorder);
			resources.ApplyResources(this.panelPageContent, "panelPageContent");
			// 
			// splitter
			// 
			resources.ApplyResources(this.splitter, "splitter");
			// 
			// navCommonTasks
			// 
			this.navCommonTasks.ActionsList.Add(this.actionCreateUser);
			this.navCommonTasks.ActionsList.Add(this.actionQuickLaunch);
			this.navCommonTasks.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.navCommonTasks, "navCommonTasks");
			this.navCommonTasks.Name = "navCommonTasks";
			this.navCommonTasks.Title = "Common Tasks:";
			// 
			// actionCreateUser
			// 
			resources.ApplyResources(this.actionCreateUser, "actionCreateUser");
			this.actionCreateUser.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionCreateUser.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionCreateUser.Name = "actionCreateUser";
			this.actionCreateUser.StartsGroup = false;
			this.actionCreateUser.TabStop = true;
			this.actionCreateUser.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionCreateUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionCreateUser_LinkClicked);
			// 
			// actionQuickLaunch
			// 
			resources.ApplyResources(this.actionQuickLaunch, "actionQuickLaunch");
			this.actionQuickLaunch.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionQuickLaunch.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionQuickLaunch.Name = "actionQuickLaunch";
			this.actionQuickLaunch.StartsGroup = true;
			this.actionQuickLaunch.TabStop = true;
			this.actionQuickLaunch.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionQuickLaunch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionQuickLaunch_LinkClicked);
			// 
			// navActions
			// 
			this.navActions.ActionsList.Add(this.actionEditUser);
			this.navActions.ActionsList.Add(this.actionDeleteUser);
			this.navActions.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.navActions, "navActions");
			this.navActions.Name = "navActions";
			this.navActions.Title = "Actions:";
			// 
			// actionEditUser
			// 
			resources.ApplyResources(this.actionEditUser, "actionEditUser");
			this.actionEditUser.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionEditUser.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionEditUser.Name = "actionEditUser";
			this.actionEditUser.StartsGroup = false;
			this.actionEditUser.TabStop = true;
			this.actionEditUser.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionEditUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionEditUser_LinkClicked);
			// 
			// actionDeleteUser
			// 
			resources.ApplyResources(this.actionDeleteUser, "actionDeleteUser");
			this.actionDeleteUser.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionDeleteUser.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionDeleteUser.Name = "actionDeleteUser";
			this.actionDeleteUser.StartsGroup = false;
			this.actionDeleteUser.TabStop = true;
			this.actionDeleteUser.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionDeleteUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionDeleteUser_LinkClicked);
			// 
			// lvUsers
			// 
			this.lvUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHeaderName,
            this.colHeaderDescription,
            this.colHeaderRights,
            this.colHeaderEmail,
            this.colHeaderMobile,
            this.colHeaderComputers});
			this.lvUsers.ContextMenuStrip = this.menuList;
			resources.ApplyResources(this.lvUsers, "lvUsers");
			this.lvUsers.FullRowSelect = true;
			this.lvUsers.HideSelection = false;
			this.lvUsers.MultiSelect = false;
			this.lvUsers.Name = "lvUsers";
			this.lvUsers.SmallImageList = this.imageList;
			this.lvUsers.UseCompatibleStateImageBehavior = false;
			this.lvUsers.View = System.Windows.Forms.View.Details;
			this.lvUsers.VirtualMode = true;
			this.lvUsers.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvUsers_MouseDoubleClick);
			this.lvUsers.SelectedIndexChanged += new System.EventHandler(this.lvUsers_SelectedIndexChanged);
			this.lvUsers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvUsers_ColumnClick);
			this.lvUsers.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvUsers_RetrieveVirtualItem);
			this.lvUsers.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvUsers_ItemSelectionChanged);
			this.lvUsers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvUsers_KeyDown);
			// 
			// colHeaderName
			// 
			resources.ApplyResources(this.colHeaderName, "colHeaderName");
			// 
			// colHeaderDescription
			// 
			resources.ApplyResources(this.colHeaderDescription, "colHeaderDescription");
			// 
			// colHeaderRights
			// 
			resources.ApplyResources(this.colHeaderRights, "colHeaderRights");
			// 
			// colHeaderEmail
			// 
			resources.ApplyResources(this.colHeaderEmail, "colHeaderEmail");
			// 
			// colHeaderMobile
			// 
			resources.ApplyResources(this.colHeaderMobile, "colHeaderMobile");
			// 
			// colHeaderComputers
			// 
			resources.ApplyResources(this.colHeaderComputers, "colHeaderComputers");
			// 
			// menuList
			// 
			this.menuList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuChangePassword,
            this.mnuListSeparator1,
            this.mnuDelete,
            this.mnuListSeparator,
            this.mnuProperties,
            this.mnuListCreateUser});
			this.menuList.Name = "menuList";
			resources.ApplyResources(this.menuList, "menuList");
			this.menuList.Opening += new System.ComponentModel.CancelEventHandler(this.menuList_Opening);
			// 
			// mnuChangePassword
			// 
			this.mnuChangePassword.Name = "mnuChangePassword";
			resources.ApplyResources(this.mnuChangePassword, "mnuChangePassword");
			this.mnuChangePassword.Click += new System.EventHandler(this.mnuChangePassword_Click);
			// 
			// mnuListSeparator1
			// 
			this.mnuListSeparator1.Name = "mnuListSeparator1";
			resources.ApplyResources(this.mnuListSeparator1, "mnuListSeparator1");
			// 
			// mnuDelete
			// 
			this.mnuDelete.Name = "mnuDelete";
			resources.ApplyResources(this.mnuDelete, "mnuDelete");
			this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
			// 
			// mnuListSeparator
			// 
			this.mnuListSeparator.Name = "mnuListSeparator";
			resources.ApplyResources(this.mnuListSeparator, "mnuListSeparator");
			// 
			// mnuProperties
			// 
			resources.ApplyResources(this.mnuProperties, "mnuProperties");
			this.mnuProperties.Name = "mnuProperties";
			this.mnuProperties.Click += new System.EventHandler(this.mnuProperties_Click);
			// 
			// mnuListCreateUser
			// 
			this.mnuListCreateUser.Name = "mnuListCreateUser";
			resources.ApplyResources(this.mnuListCreateUser, "mnuListCreateUser");
			this.mnuListCreateUser.Click += new System.EventHandler(this.mnuCreateUser_Click);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "User16.ico");
			this.imageList.Images.SetKeyName(1, "Icon17.ico");
			this.imageList.Images.SetKeyName(2, "Icon18.ico");
			// 
			// menuTree
			// 
			this.menuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCreateUser});
			this.menuTree.Name = "menuList";
			resources.ApplyResources(this.menuTree, "menuTree");
			// 
			// mnuCreateUser
			// 
			this.mnuCreateUser.Name = "mnuCreateUser";
			resources.ApplyResources(this.mnuCreateUser, "mnuCreateUser");
			this.mnuCreateUser.Click += new System.EventHandler(this.mnuCreateUser_Click);
			// 
			// pageHeader
			// 
			this.pageHeader.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.pageHeader, "pageHeader");
			this.pageHeader.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.pageHeader.ImageMain = global::ConfigUsers.Properties.Resources.User32;
			this.pageHeader.MinimumSize = new System.Drawing.Size(100, 50);
			this.pageHeader.Name = "pageHeader";
			this.pageHeader.TitleColor = System.Drawing.SystemColors.ControlText;
			this.pageHeader.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.lvUsers);
			resources.ApplyResources(this.panelMain, "panelMain");
			this.panelMain.Name = "panelMain";
			// 
			// headerPanelBorder
			// 
			this.headerPanelBorder.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.headerPanelBorder, "headerPanelBorder");
			this.headerPanelBorder.Name = "headerPanelBorder";
			this.headerPanelBorder.ShowHelpClick += new System.EventHandler(this.headerPanelBorder_ShowHelpClick);
			this.headerPanelBorder.ShowQLConsoleClick += new System.EventHandler(this.headerPanelBorder_ShowQLConsoleClick);
			// 
			// navHelp
			// 
			this.navHelp.ActionsList.Add(this.actionLinkHelp);
			this.navHelp.ActionsList.Add(this.actionLinkFaq);
			this.navHelp.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.navHelp, "navHelp");
			this.navHelp.Image = ((System.Drawing.Image)(resources.GetObject("navHelp.Image")));
			this.navHelp.Name = "navHelp";
			this.navHelp.TabStop = false;
			this.navHelp.Title = "Help:";
			// 
			// actionLinkHelp
			// 
			resources.ApplyResources(this.actionLinkHelp, "actionLinkHelp");
			this.actionLinkHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionLinkHelp.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkHelp.Name = "actionLinkHelp";
			this.actionLinkHelp.StartsGroup = false;
			this.actionLinkHelp.TabStop = true;
			this.actionLinkHelp.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkHelp_LinkClicked);
			// 
			// actionLinkFaq
			// 
			resources.ApplyResources(this.actionLinkFaq, "actionLinkFaq");
			this.actionLinkFaq.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionLinkFaq.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkFaq.Name = "actionLinkFaq";
			this.actionLinkFaq.StartsGroup = false;
			this.actionLinkFaq.TabStop = true;
			this.actionLinkFaq.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkFaq.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkFaq_LinkClicked);
			// 
			// UsersPage
			// 
			this.Caption = "Users and Groups";
			this.ContextMenuStrip = this.menuTree;
			this.ID = "idUsers";
			this.Name = "UsersPage";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.navigationControl, 0);
			this.Controls.SetChildIndex(this.splitter, 0);
			this.Controls.SetChildIndex(this.panelPageContent, 0);
			this.navigationControl.ResumeLayout(false);
			this.panelPageContent.ResumeLayout(false);
			this.menuList.ResumeLayout(false);
			this.menuTree.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion

        #region Events

        #region List events
        /// <summary>
        /// Builds each row on demand from usersList; the sub-items follow the column order:
        /// description, rights text, email, mobile, and NetworkMessage in the last column.
        /// </summary>
        private void lvUsers_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			e.Item = new ListViewItem();
			
			// title
			e.Item.Text = usersList[e.ItemIndex].Name;
			e.Item.ImageIndex = 0; // use first icon from list

			e.Item.SubItems.Add( usersList[e.ItemIndex].Description );
			e.Item.SubItems.Add( GetRightString( GetUserRights( usersList[e.ItemIndex] ) ) );
			e.Item.SubItems.Add( usersList[e.ItemIndex].EmailAddress );
			e.Item.SubItems.Add( usersList[e.ItemIndex].MobileNumber );
			e.Item.SubItems.Add( usersList[e.ItemIndex].NetworkMessage );
		}

		private void lvUsers_SelectedIndexChanged( object sender, EventArgs e)
		{
			UpdateState();
		}

		/// <summary>
		/// Both selection events refresh the action links, so their enabled state follows each
		/// selection change.
		/// </summary>
		private void lvUsers_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			UpdateState();
		}

		private void lvUsers_MouseDoubleClick( object sender, MouseEventArgs e)
		{
			EditUser();
		}

		private void lvUsers_KeyDown( object sender, KeyEventArgs e)
		{
			// Delete works only while the delete link is enabled, which means exactly one row is
			// selected; Return opens the editor.
			if ( e.KeyCode == Keys.Delete && actionDeleteUser.Enabled )
			{
				RemoveUser();
			}
			else if ( e.KeyCode == Keys.Return )
			{
				EditUser();
			}
		}

		/// <summary>
		/// Clicking the active column reverses the order; clicking another column clears the old
		/// arrow and starts ascending. The list is sorted in place, and Refresh makes the virtual
		/// rows read the new order.
		/// </summary>
		private void lvUsers_ColumnClick( object sender, ColumnClickEventArgs e)
		{
			if ( e.Column == sortColumn )
			{
				sortAscending = !sortAscending;
			}
			else 
			{
				// change the sort column
				ClearListHeader();
				sortColumn = e.Column;
				sortAscending = true;
			}

			UpdateListHeader();

			usersList.Sort( new Comparison< selmcrmi.UsersSettings.User >( this.CompareUsers ) );
			lvUsers.Refresh();
		}

        #endregion

        #region Menu events
        /// <summary>
        /// With no selection only "create user" is shown; with a selection the item actions appear,
        /// and delete and properties are enabled only for a single row.
        /// </summary>
        private void menuList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// menu set items for users list
			mnuListCreateUser.Visible = lvUsers.SelectedIndices.Count == 0;
			mnuChangePassword.Visible = lvUsers.SelectedIndices.Count > 0;
			mnuListSeparator1.Visible = lvUsers.SelectedIndices.Count > 0;
			mnuDelete.Visible = lvUsers.SelectedIndices.Count > 0;
			mnuProperties.Visible = lvUsers.SelectedIndices.Count > 0;
			mnuListSeparator.Visible = lvUsers.SelectedIndices.Count > 0;
			mnuDelete.Enabled = lvUsers.SelectedIndices.Count == 1;
			mnuProperties.Enabled = lvUsers.SelectedIndices.Count == 1;
            
			if ( lvUsers.SelectedIndices.Count > 0 && lvUsers.SelectedIndices[ 0 ] != -1 )
			{
				// Reading Items on a virtual list builds the row through RetrieveVirtualItem, and
				// the name test against the literal is case-insensitive.
				ListViewItem selectedItem = lvUsers.Items[ lvUsers.SelectedIndices[ 0 ] ];
				string lsItemTxt = selectedItem.Text;
				// check if the selected user is esmAdmin
				if ( 0 == string.Compare( "EventsManagerAdministrator", lsItemTxt, true ) )
				{
					// disable it for delete
					mnuDelete.Enabled = false;
				}
			}
        }

        #endregion

        #region Action link label events
        private void actionCreateUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			CreateUser();
		}

		private void actionDeleteUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			RemoveUser();
		}

		private void actionEditUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			EditUser();
		}
        #endregion

        #region Menu events
        private void mnuDelete_Click(object sender, EventArgs e)
		{
			RemoveUser();
		}

		private void mnuProperties_Click(object sender, EventArgs e)
		{
			EditUser();
		}

		private void mnuCreateUser_Click(object sender, EventArgs e)
		{
			CreateUser();
		}

		private void mnuChangePassword_Click(object sender, EventArgs e)
		{
			// Like editing, this needs exactly one selected row.
			if ( lvUsers.SelectedIndices.Count == 1 )
			{
				ChangeUserPassword( usersList[ lvUsers.SelectedIndices[ 0 ] ] );
			}
		}
        #endregion

        #region Header events
        private void qsdMinimizedButton_buttonClick(object sender, EventArgs e)
		{
		}
        #endregion

        #region Header border events
        private void headerPanelBorder_ShowQLConsoleClick(object sender, System.EventArgs e)
		{
			// launch the Quick Launch Deployment Wizard
			Framework.SendRequest("idConfigUsers", "idComputers", "select", false, new object[]{"initWizard"} );
		}

		private void actionQuickLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			headerPanelBorder_ShowQLConsoleClick( sender, new EventArgs() );
		}

        /// <summary>
        /// Help topics load on the first click; any exception while loading or showing help is
        /// ignored.
        /// </summary>
        void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            try
            {
                if (helpTopicGeneral == null)
                {
                    LoadHelpTopics();
                }

                LaunchHelp(helpTopicGeneral);
            }
            catch { }
        }
        #endregion

        #region Help Nav Panel events
        private void actionLinkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            headerPanelBorder_ShowHelpClick(sender, new EventArgs());
        }
        /// <summary>
        /// FAQ links are loaded lazily as well, and nothing opens when the configured link is
        /// empty.
        /// </summary>
        private void actionLinkFaq_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // load the latest topic
            if (faqLink == null)
            {
                LoadHelpTopics();
            }

            if (!string.IsNullOrEmpty(faqLink))
            {
                // Process.Start hands the link to the shell, which opens it with the program
                // registered for it.
                System.Diagnostics.Process.Start(faqLink);
            }
        }
        #endregion

        #endregion
    }
}
