/*
 * Provides the security options module page, whose task pad item, link, context menu and
 * "select"/"properties" requests all open the login settings dialog. That dialog is built once,
 * and its read-only state comes from the shared user-rights policy, which OnSelect and OnRequest
 * fetch beforehand. When the dialog saves, this page also handles SaveData: it asks the users
 * module to change the password if login is now enabled, and it writes audit entries. Help and FAQ
 * links read their targets lazily from an XML file in the data folder. The quick-launch actions
 * send "initWizard" to the computers module.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;

using CalvaTro;
using CalvaTro.UI.ToolStrips;

using selmcrmi;
using selmcrmi.Authentication;
using selmcrmi.UsersSettings;

using CommonUtils;

namespace ConfigSecurityOptions
{
	[PagePart]
    public class SecurityOptionsPage : CalvaTro.UI.PageControl
	{
		#region Private Properties
	
		/// <summary>
		/// The dialog is created on first access and reused afterwards, so userRights must be set
		/// before that first access. Later changes to the rights do not alter IsReadOnly.
		/// </summary>
		private DLoginSettings DlgLoginSettings
		{
			get
			{
				if (dlgLoginSettings == null)
				{
					dlgLoginSettings = new DLoginSettings();
					// This subscription comes after the one the dialog adds in its own
					// constructor, so the dialog's handler runs first and saves the flag before
					// dlgLoginSettings_SaveData reads it.
					dlgLoginSettings.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(dlgLoginSettings_SaveData);

					// The dialog is writable only if every bit of RIGHT_READ_WRITE is present in
					// the "Options.Login" policy; if any bit is missing, it opens read-only.
					dlgLoginSettings.IsReadOnly = !((userRights.GetRightPolicy("Options.Login") & UserRights.RIGHT_READ_WRITE) == UserRights.RIGHT_READ_WRITE);
					dlgLoginSettings.IsDirty = false;
				}

				return dlgLoginSettings;
			}
		}

		#endregion

        #region Private Fields
        private CommonUtils.UserRightsPolicy userRights;
		private UsersManager crmiUsers;

		// Property pages
		private DLoginSettings dlgLoginSettings;

		//Help support
		private string helpTopicGeneral, helpFile;
		private string faqLink;

		#endregion

		#region Constructors
		public SecurityOptionsPage()
		{
			InitializeComponent();

			// The renderer is assigned after InitializeComponent because menuTree only exists from
			// that point.
			this.menuTree.Renderer = new ContextMenuStripRenderer();
		}
		#endregion

		#region Overrides

		public override void OnSelect()
		{
			base.OnSelect();
			EventsManagerAudit.AuditOperation.LogInfo("Security Options : module selected", "");

            // The policy is re-read on each selection. A non-policy object stored under this key
            // would make the cast throw.
            userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
		}

		public override object OnRequest(string senderId, string method, params object[] list)
		{
			// Only a "select" request whose first argument is a string is acted on; every other
			// request returns null.
			if (method == "select" && list.Length > 0 && list[0] is string)
			{
				string menuName = list[0] as string;
				switch (menuName)
				{
					case "properties":

                        // The policy is refreshed here because the request can arrive before
                        // OnSelect, and the dialog reads userRights when it is first created.
                        userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
						ShowLoginOptions();
						break;

					default:
						// Do nothing
						break;
				}
			}

			return null;
		}

		public override void OnLeave()
		{
			EventsManagerAudit.AuditOperation.LogInfo("Security Options : module unselected", "");

			base.OnLeave();
		}

		#endregion

		#region Help 
		/// <summary>
		/// A numeric id such as "1200" opens through HelpNavigator.TopicId, and any other string is
		/// passed as a keyword. Convert.ToInt32(null) returns 0 without throwing, so a null id
		/// takes the TopicId path.
		/// </summary>
		private void LaunchHelp(string topicId)
		{
			bool bTopic = true;
			try
			{
				System.Convert.ToInt32(topicId);
			}
			catch
			{
				bTopic = false;
			}

			if (bTopic)
				Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
			else
				Help.ShowHelp(this, helpFile, topicId);
		}

		/// <summary>
		/// If the file is missing or the XML is invalid, the error is only logged and the fields
		/// stay null, so the next help or FAQ click retries the load. Setting XmlResolver to null
		/// stops external resources from being resolved during Load.
		/// </summary>
		private void LoadHelpTopics()
		{
			GlobalConfig globalConfig = new GlobalConfig();
			string helpTopicsFile = globalConfig.DataFolder + "\\toolcfg_helpTopics.xml";
			XmlDocument helpFiles = new XmlDocument();
			helpFiles.XmlResolver = null;

			try
			{
				//Load the help topics.
				helpFiles.Load(helpTopicsFile);
				
                // HomeFolder and the stored value are joined directly, so a missing HelpFile
                // element leaves just the home folder.
                helpFile = globalConfig.HomeFolder + GetHelpTopicValue(helpFiles, "HelpFile");
				helpTopicGeneral = GetHelpTopicValue(helpFiles, "SecurityOptionsTopicId");
				faqLink = GetHelpTopicValue(helpFiles, "FaqLink");
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError(ex.Message);
			}
		}

		/// <summary>
		/// A missing element returns "" rather than null, so after a successful load the click
		/// handlers' null checks no longer reload the file.
		/// </summary>
		private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
		{
			XmlNode node = xmlDoc.SelectSingleNode("/HelpTopics/" + name);

			if (node != null)
			{
				return node.InnerText;
			}
			else
			{
				return "";
			}
		}
		#endregion

		#region Private Methods

        /// <summary>
        /// crmiUsers is assigned only here, and GetEsmAdministratorUser dereferences it, so that
        /// method depends on this one having run.
        /// </summary>
        private void ShowLoginOptions()
		{
			if (crmiUsers == null)
				crmiUsers = new UsersManager();

			DlgLoginSettings.ShowDialog();
		}

		/// <summary>
		/// Returns null when no user with the administrator name exists; otherwise it fetches that
		/// user by name.
		/// </summary>
		private User GetEsmAdministratorUser()
		{
			string esmUser = GetEsmAdministratorName();

			if (crmiUsers.CheckIfUserExists(esmUser, Guid.Empty))
			{
				return crmiUsers.GetUserByName(GetEsmAdministratorName());
			}
			else
			{
				return null;
			}
		}

		private string GetEsmAdministratorName()
		{
            return NSESMSettings.NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministrator;
		}
		
		#endregion

		#region Event Handles

		/// <summary>
		/// When login is enabled, the users module is asked to open its "changePassword" view. In
		/// either case the new state goes both to the audit log and to the audit database.
		/// </summary>
		private void dlgLoginSettings_SaveData(bool isNew, CommonUtils.PropertyPage.PropertyPageBase sender)
		{
			if (AuthenticationSettings.AuthenticationEnabled)
			{
				Framework.SendRequest("idConfigSecurityOptions", "idConfigUsers", "select", false, "changePassword");
			}

			EventsManagerAudit.Audit.LogInfo(Properties.Resources.AuditLoginOptionsChanged, AuthenticationSettings.AuthenticationEnabled ? Properties.Resources.Enabled : Properties.Resources.Disabled);
			EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update, String.Format(Properties.Resources.AuditLoginOptionsChanged, AuthenticationSettings.AuthenticationEnabled ? Properties.Resources.Enabled : Properties.Resources.Disabled));
		}

		private void taskPadItem1_Clicked()
		{
			ShowLoginOptions();
		}

		private void actionLinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			taskPadItem1_Clicked();
		}

		private void toolStripMenu_Click(object sender, EventArgs e)
		{
			taskPadItem1_Clicked();
		}

		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			taskPadItem1_Clicked();
		}

		private void qsdMinimizedButton_buttonClick(object sender, EventArgs e)
		{
			Framework.SendRequest("idConfigSecurityOptions", "idComputers", "select", false, new object[] { "initWizard" });
		}

		private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
		{
			Framework.SendRequest("idConfigSecurityOptions", "idComputers", "select", false, new object[] { "initWizard" });
		}

		private void actionQuickLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			headerPanelBorder_ShowQLConsoleClick(sender, new EventArgs());
		}

		private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
		{
			//Refresh the help topics.
			try
			{
				// helpTopicGeneral stays null until a load succeeds. Any exception from loading or
				// showing help is swallowed, so a failure does nothing visible.
				if (helpTopicGeneral == null)
				{
					LoadHelpTopics();
				}
				LaunchHelp(helpTopicGeneral);
			}
			catch{};
		}

		private void actionLinkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			headerPanelBorder_ShowHelpClick(sender, new EventArgs());
		}

		private void actionLinkFAQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			//Refresh the help topics.
			if (faqLink == null)
			{
				LoadHelpTopics();
			}

			// An empty or missing FAQ entry makes the click do nothing.
			if (!String.IsNullOrEmpty(faqLink))
				Process.Start(faqLink);
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// This container owns menuTree, and Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private CalvaTro.UI.ActionsNavigationPanel navCommonTasks;
		private CalvaTro.UI.ActionLinkLabel actionLinkLabel1;
		private CalvaTro.UI.TaskPadItem taskPadItem1;
		private System.Windows.Forms.ContextMenuStrip menuTree;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private CommonUtils.TaskPadHeaderNoLine taskPadHeaderNoLine1;
		private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
		private CalvaTro.UI.ActionLinkLabel actionQuickLaunch;
		private CalvaTro.UI_Controls.ActionsNavigationPanelEx navHelp;
		private CalvaTro.UI.ActionLinkLabel actionLinkHelp;
		private CalvaTro.UI.ActionLinkLabel actionLinkFAQ;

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecurityOptionsPage));
			this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
			this.actionLinkLabel1 = new CalvaTro.UI.ActionLinkLabel();
			this.actionQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
			this.taskPadItem1 = new CalvaTro.UI.TaskPadItem();
			this.menuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.taskPadHeaderNoLine1 = new CommonUtils.TaskPadHeaderNoLine();
			this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
			this.navHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
			this.actionLinkHelp = new CalvaTro.UI.ActionLinkLabel();
			this.actionLinkFAQ = new CalvaTro.UI.ActionLinkLabel();
			this.navigationControl.SuspendLayout();
			this.panelPageContent.SuspendLayout();
			this.menuTree.SuspendLayout();
			this.SuspendLayout();
			// 
			// navigationControl
			// 
			this.navigationControl.Controls.Add(this.navCommonTasks);
			this.navigationControl.Controls.Add(this.navHelp);
			resources.ApplyResources(this.navigationControl, "navigationControl");
			this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
			this.navigationControl.Controls.SetChildIndex(this.navHelp, 0);
			this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
			// 
			// panelPageContent
			// 
			this.panelPageContent.Controls.Add(this.taskPadItem1);
			this.panelPageContent.Controls.Add(this.taskPadHeaderNoLine1);
			this.panelPageContent.Controls.Add(this.headerPanelBorder);
			resources.ApplyResources(this.panelPageContent, "panelPageContent");
			// 
			// splitter
			// 
			resources.ApplyResources(this.splitter, "splitter");
			// 
			// navCommonTasks
			// 
			this.navCommonTasks.ActionsList.Add(this.actionLinkLabel1);
			this.navCommonTasks.ActionsList.Add(this.actionQuickLaunch);
			this.navCommonTasks.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.navCommonTasks, "navCommonTasks");
			this.navCommonTasks.Name = "navCommonTasks";
			this.navCommonTasks.Title = "Common Tasks";
			// 
			// actionLinkLabel1
			// 
			resources.ApplyResources(this.actionLinkLabel1, "actionLinkLabel1");
			this.actionLinkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionLinkLabel1.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkLabel1.Name = "actionLinkLabel1";
			this.actionLinkLabel1.StartsGroup = false;
			this.actionLinkLabel1.TabStop = true;
			this.actionLinkLabel1.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkLabel1_LinkClicked);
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
			// taskPadItem1
			// 
			this.taskPadItem1.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.taskPadItem1, "taskPadItem1");
			this.taskPadItem1.DescriptionColor = System.Drawing.Color.Black;
			this.taskPadItem1.DescriptionFont = new System.Drawing.Font("Verdana", 8F);
			this.taskPadItem1.HotTrack = false;
			this.taskPadItem1.ImageMain = Properties.Resources.keymgr_100;
			this.taskPadItem1.MaximumDescriptionWidth = 800;
			this.taskPadItem1.MinimumSize = new System.Drawing.Size(100, 50);
			this.taskPadItem1.Name = "taskPadItem1";
			this.taskPadItem1.TitleColor = System.Drawing.Color.FromArgb(0, 102, 204);
			this.taskPadItem1.TitleFont = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
			this.taskPadItem1.Clicked += new CalvaTro.UI.TaskPadItem.ClickedDelegate(this.taskPadItem1_Clicked);
			// 
			// menuTree
			// 
			this.menuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripMenuItem1});
			this.menuTree.Name = "menuTree";
			resources.ApplyResources(this.menuTree, "menuTree");
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// taskPadHeaderNoLine1
			// 
			this.taskPadHeaderNoLine1.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.taskPadHeaderNoLine1, "taskPadHeaderNoLine1");
			this.taskPadHeaderNoLine1.Name = "taskPadHeaderNoLine1";
			this.taskPadHeaderNoLine1.TabStop = false;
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
			this.navHelp.ActionsList.Add(this.actionLinkFAQ);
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
			// actionLinkFAQ
			// 
			resources.ApplyResources(this.actionLinkFAQ, "actionLinkFAQ");
			this.actionLinkFAQ.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionLinkFAQ.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkFAQ.Name = "actionLinkFAQ";
			this.actionLinkFAQ.StartsGroup = false;
			this.actionLinkFAQ.TabStop = true;
			this.actionLinkFAQ.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkFAQ.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkFAQ_LinkClicked);
			// 
			// SecurityOptionsPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ContextMenuStrip = this.menuTree;
			this.Name = "SecurityOptionsPage";
			this.Controls.SetChildIndex(this.navigationControl, 0);
			this.Controls.SetChildIndex(this.splitter, 0);
			this.Controls.SetChildIndex(this.panelPageContent, 0);
			this.navigationControl.ResumeLayout(false);
			this.panelPageContent.ResumeLayout(false);
			this.menuTree.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

	}
}
