/*
 * Hosts a page with three navigation trees: a general tree whose two nodes switch between a
 * version-information page and a licensing page, and link and support trees whose nodes carry
 * address tags that an embedded browser opens. The two sub-pages are created lazily by LoadPages,
 * both on Load and at the start of every OnRequest. They must exist before the UserRights setter
 * runs, because it pushes read-only flags into them. The host framework drives the page through
 * OnRequest commands, OnSelect and OnLeave, and selectedTree and lastNodeSelected carry the
 * selection from a leave to the next select. Each tree handler clears the other two trees'
 * selections, so the selection stays in one tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.UI;
using CommonUtils;
using EventsManagerAudit;

namespace General
{
	/// <summary>
	/// Represents the "General" page. It contains the version information,
	/// the licensing and the links to the support resources.
	/// </summary>
	[PageAttribute]
	public class GeneralPage : PageControl
	{
		#region Variables

		/// <summary>
		/// Created on demand by LoadPages. Both pages are docked to fill panelPageContent alongside
		/// webBrowser, and BringToFront decides which of them is visible.
		/// </summary>
		private VersionInfoPage versionInfoPage = null;
		private LicensingPage licensingPage = null;

		/// <summary>
		/// Node selected most recently in any of the three trees, set by every AfterSelect handler.
		/// OnSelect restores it, and the link and support handlers compare against it so the same
		/// page is not navigated to again.
		/// </summary>
		private TreeNode lastNodeSelected;
		/// <summary>
		/// Which tree held the selection when the page was left: 1 for general, 2 for links, 3 for
		/// support. OnLeave writes it, OnSelect reads it, and it starts at 1.
		/// </summary>
		private int selectedTree;

		private UserRightsPolicy userRights;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Setting the policy recomputes the read-only state of both sub-pages, so versionInfoPage
        /// and licensingPage must already have been created by LoadPages.
        /// </summary>
        public UserRightsPolicy UserRights
        {
            get { return userRights; }
            set 
            { 
                // A page is editable only when both low bits of its right value are set. For
                // example, 3 or 7 gives 3 after the mask and leaves the page editable, while 1 or
                // 2 makes it read-only.
                userRights = value;
                // update page rights
                versionInfoPage.IsReadOnly = (((int)UserRights.GetRightPolicy("CheckForUpdates")
                & 3) != 3);

                licensingPage.IsReadOnly = (((int)UserRights.GetRightPolicy("Licensing")
                & 3) != 3);
                
            }
        }
		#endregion

		#region Constructors
		/// <summary>
		/// Only builds the controls and menu renderers; the sub-pages are added later by LoadPages.
		/// selectedTree starts at 1, so the first OnSelect opens the general tree.
		/// </summary>
		public GeneralPage()
		{
			InitializeComponent();

			// Sets the context menus renderers
			menuLicensing.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
			menuVersionInformation.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();

			// Sets the selected tree on start to tree general
			selectedTree = 1;
		}
		#endregion

		#region Events Handlers

		/// <summary>
		/// Handles the Load event of the General page
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GeneralPage_Load(object sender, EventArgs e)
		{
			LoadPages();
		}

        /// <summary>
        /// Sets the licensing page and the version info page only when necessary, making the plug-in fast on startup
        /// </summary>
        private void LoadPages()
        {
            // Each null check lets LoadPages be called repeatedly from Load and OnRequest while
            // adding each page to the panel only once.
            if (licensingPage == null)
            {
                licensingPage = new LicensingPage();
                licensingPage.Dock = DockStyle.Fill;
                licensingPage.Framework = Framework;
                this.panelPageContent.Controls.Add(licensingPage);
            }
            if (versionInfoPage == null)
            {
                // The version page also receives the update-checking service from the framework's
                // service manager; the as cast yields null when the lookup returns something of
                // another type.
                versionInfoPage = new VersionInfoPage();
                versionInfoPage.Dock = DockStyle.Fill;
                // set the check for updates service reference
                versionInfoPage.UpdatesCheckingService = this.Framework.ServicesManager.GetService(typeof(CalvaTro.Services.CheckForUpdatesService))
                    as CalvaTro.Services.CheckForUpdatesService;
                versionInfoPage.Framework = Framework;
                this.panelPageContent.Controls.Add(versionInfoPage);
            }
        }
		#endregion

		#region OnRequest
        /// <summary>
        /// Updates the framework licence information
        /// </summary>
        private void UpdateFrameworkLicenseInformation()
        {
            // Reads the stored license key, validates it, and publishes the expiry and feature
            // flags as framework shared objects under fixed keys for other code to read. The
            // fullRefresh request calls this.
            selmcrmi.Licensing selmLicensing = new selmcrmi.Licensing();
            LicenseValidator val = new LicenseValidator(selmLicensing.LicenseKey);
            Framework.SetSharedObject("licIsExpired", val.IsExpired);
            Framework.SetSharedObject("licHasSyslog", val.HasSyslog);
            Framework.SetSharedObject("licHasW3C", val.HasW3CLogs);
            Framework.SetSharedObject("licHasConnector", val.HasConnector);
        }

        /// <summary>
        /// This method returns the desired information on demand
        /// </summary>
        /// <param name="senderId">The sender of the request</param>
        /// <param name="method">The request method</param>
        /// <param name="list">The arguments of the method</param>
        /// <returns>An object containing the response</returns>
		public override object OnRequest(string senderId, string method, params object[] list)
		{
            // Make sure the pages are loaded
            LoadPages();
			// Check to see if a command has been issued to select a tree node
			if (list != null && list.Length > 0 && string.Compare(method, "warnlicenseuser", true) != 0) 
			{
				// The first argument names a navigation command. The warnlicenseuser method is
				// kept out of this block because its arguments are two integers, not a command
				// string.
				string command = list[0] as string;
				if (string.Compare(command, "checkNewVersion", true) == 0)
				{
					// Each tree-selecting command first reloads the login user's rights, so the
					// pages' read-only state matches the shared policy before a node is shown.
					UserRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
					// Selects the version information
					treeGeneral.SelectedNode = treeGeneral.Nodes[0];
				}
				else if (string.Compare(command, "updateLic", true) == 0)
				{
					UserRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
					// Selects the licensing
					treeGeneral.SelectedNode = treeGeneral.Nodes[1];
					// updateLic also opens the license editor right after selecting the licensing
					// node, which is at index 1.
					licensingPage.EditLicense();
				}
				else if (string.Compare(command, "versionInfo", true) == 0)
				{
					UserRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
					// Selects the version information
					treeGeneral.SelectedNode = treeGeneral.Nodes[0];
				}
                else if (string.Compare(command, "showInvalidLicenseLink", true) == 0)
                {
                    licensingPage.LaunchKBaseArticle();
                }
				else
				{
					// Any other command that starts with beta is matched case-insensitively
					// against the names below; a command with no match does nothing.
					if (command.StartsWith("beta"))
					{
						string[] betaOptions = { "betaLatestNews", "betaHome", "betaCommunityResources", "betaDownloads", "betaFAQ", "betaReportBug", "betaFeedback" };
						foreach (String temp in betaOptions)
						{
							if (string.Compare(temp, command, true) == 0)
							{
								// The position in betaOptions doubles as the support node index.
								// With four support nodes, betaLatestNews through betaDownloads (0
								// to 3) select a node, while betaFAQ (4), betaReportBug (5) and
								// betaFeedback (6) fail the bound check and select nothing.
								int nodeIndex = Array.IndexOf(betaOptions, temp);
								if (nodeIndex < treeSupport.Nodes.Count)
									treeSupport.SelectedNode = treeSupport.Nodes[nodeIndex];
								break;
							}
						}
					}
				}
			}

            // The method name is handled after any command above. licenseExpired is compared
            // case-sensitively and the other methods case-insensitively. Only checkstatuslicense
            // returns a value; every other path returns null.
            if (method == "licenseExpired")
            {
                licensingPage.LicenceExpired();
            }
            // check the license to see if we are non-compliant (in terms of # of computers only) 
            // If so, we return false
            else if (string.Compare(method, "checkstatuslicense", true) == 0)
            {
                selmcrmi.Licensing selmLicensing = new selmcrmi.Licensing();
                LicenseValidator val = new LicenseValidator(selmLicensing.LicenseKey);

                // The computer count is checked against the license limit, and equality still
                // counts as compliant. For example, 12 computers against 10 allowed returns false,
                // while 10 against 10 returns true.
                if (selmcrmi.ComputerTypes.ComputersCount > val.ComputersAllowed)
                    return false;
                else return true;
            }
            else if (string.Compare(method, "warnlicenseuser", true) == 0)
            {
                    if (list != null) 
                    {
                        // The arguments are the alert source and the alert level, in that order,
                        // each as a boxed int.
                        int alertSource = (int)list[0];
                        int alertLevel = (int)list[1];
                        licensingPage.ShowLicenseWarning(alertSource, alertLevel);
                    }
            }
            else if (string.Compare(method, "fullRefresh", true) == 0)
            {
                // The shared license flags are republished before the licensing page reloads its
                // display.
                UpdateFrameworkLicenseInformation();
                licensingPage.RefreshData();
            }
			return null;
		}
		#endregion

		#region OnSelect
		/// <summary>
		/// This method is called when the page is selected.
		/// </summary>
		public override void OnSelect()
		{
			// Rights are reloaded on every selection, so the read-only state follows whatever
			// policy is shared at that moment.
			this.UserRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
			// Deselect the nodes of all the other trees
			treeGeneral.SelectedNode = null;
			treeLinks.SelectedNode = null;
			treeSupport.SelectedNode = null;

			// Restores the tree recorded by OnLeave, falling back to its first node when nothing
			// was selected before. For example, leaving on the licensing node stores selectedTree
			// 1 and lastNodeSelected Nodes[1], so returning reselects that node and refreshes the
			// licensing data.
			switch (selectedTree)
			{
				case 1:  
					treeGeneral.SelectedNode = lastNodeSelected == null ? treeGeneral.Nodes[0] : lastNodeSelected;
					if (lastNodeSelected == treeGeneral.Nodes[1]) // the licensing node
					{
						licensingPage.RefreshData();
					}
					treeGeneral.Focus();
					break;
				case 2:  
					treeLinks.SelectedNode = lastNodeSelected == null ? treeLinks.Nodes[0] : lastNodeSelected;
					treeLinks.Focus();
					break;
				case 3: 
                    treeSupport.SelectedNode = lastNodeSelected == null ? treeSupport.Nodes[0] : lastNodeSelected;
					treeSupport.Focus();
					break;
			}

			EventsManagerAudit.AuditOperation.LogInfo("General module : module selected");
		}
		#endregion

		#region OnLeave
		/// <summary>
		/// This method is called when the page is left.
		/// </summary>
		public override void OnLeave()
		{
			// Saves the last selected tree
			if (treeGeneral.SelectedNode != null)
			{
				// Trees are checked in the order general, links, support. If no tree has a
				// selection, selectedTree keeps its previous value.
				selectedTree = 1;
			}
			else if (treeLinks.SelectedNode != null)
			{
				selectedTree = 2;
			}else if (treeSupport.SelectedNode != null)
            {
                selectedTree = 3;
            }
			EventsManagerAudit.AuditOperation.LogInfo("General module : module unselected");
		}
		#endregion

		#region Links Trees Node Selection
		/// <summary>
		/// Handles the AfterSelect event of the tree links
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeLinks_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Deselects the nodes of all the other trees
			treeGeneral.SelectedNode = null;
			treeSupport.SelectedNode = null;

			// The browser navigates only for a string tag on a node other than lastNodeSelected,
			// so when OnSelect reselects the same link the page is not reloaded.
			if (e.Node.Tag != null && e.Node.Tag is string && e.Node != lastNodeSelected)
			{
				webBrowser.BringToFront();
				webBrowser.Navigate(e.Node.Tag as string);
			}
			lastNodeSelected = e.Node;
		}

        /// <summary>
        /// Handles the AfterSelect event of the general tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void treeGeneral_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Deselects the nodes of all the other trees
			treeLinks.SelectedNode = null;
			treeSupport.SelectedNode = null;
			

			// Node 0 shows version information and node 1 shows licensing. Each case also swaps
			// the tree's context menu to the commands for that node.
			if (treeGeneral.SelectedNode == treeGeneral.Nodes[0])
			{
				versionInfoPage.BringToFront();
				// Set the treenode context menu for the version information node
				treeGeneral.TreeContextMenu = this.menuVersionInformation;
			}
			else if (treeGeneral.SelectedNode == treeGeneral.Nodes[1])
			{
				licensingPage.BringToFront();
				// Set the treenode context menu for the licensing node
				treeGeneral.TreeContextMenu = this.menuLicensing;
			}
			lastNodeSelected = e.Node;
		}

        /// <summary> 
        /// Handles the AfterSelect event of the support tree
        /// </summary> 
        private void treeBeta_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Deselects the nodes of all the other trees
			treeGeneral.SelectedNode = null;
			treeLinks.SelectedNode = null;

			// Same rule as the links tree: only a newly selected node with a string tag navigates.
			if (e.Node.Tag != null && e.Node.Tag is string && e.Node != lastNodeSelected)
			{
				webBrowser.BringToFront();
				webBrowser.Navigate(e.Node.Tag as string);
			}
			lastNodeSelected = e.Node;
		}
		#endregion

		#region Context Menu
		/// <summary>
		/// Handles the Click event of the edit license key menu item if the 
		/// context menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void editLicenseKeyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			licensingPage.EditLicense();
		}

		/// <summary>
		/// Handles the Click event of the check for newer builds menu item of the 
		/// context menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkForNewerBuildsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			versionInfoPage.CheckLatestVersion();
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer-owned components, such as the image list and context menus, are disposed
			// only on an explicit dispose.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralPage));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Version Information", 0, 0);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Licensing", 1, 1);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("LANDETRO EventsManager homepage", 2, 2);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("How to purchase", 2, 2);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Other LANDETRO Products", 2, 2);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Support Center", 2, 2);
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Knowledge Base", 2, 2);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("LANDETRO Forums", 2, 2);
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Submit feedback", 2, 2);
            treeGeneral = new CalvaTro.UI.TreeNavigationPanel();
            imageList = new System.Windows.Forms.ImageList(this.components);
            treeLinks = new CalvaTro.UI.TreeNavigationPanel();
            menuVersionInformation = new System.Windows.Forms.ContextMenuStrip(this.components);
            checkForNewerBuildsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            menuLicensing = new System.Windows.Forms.ContextMenuStrip(this.components);
            editLicenseKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            treeSupport = new CalvaTro.UI.TreeNavigationPanel();
            headerPanel = new CommonUtils.HeaderPanel.HeaderPanel();
            webBrowser = new System.Windows.Forms.WebBrowser();
            navigationControl.SuspendLayout();
            panelPageContent.SuspendLayout();
            menuVersionInformation.SuspendLayout();
            menuLicensing.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(treeLinks);
            this.navigationControl.Controls.Add(treeSupport);
            this.navigationControl.Controls.Add(treeGeneral);
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(treeGeneral, 0);
            this.navigationControl.Controls.SetChildIndex(treeSupport, 0);
            this.navigationControl.Controls.SetChildIndex(treeLinks, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(this.webBrowser);
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            resources.ApplyResources(this.splitter, "splitter");
            // 
            // treeGeneral
            // 
            this.treeGeneral.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.treeGeneral, "treeGeneral");
            this.treeGeneral.HotTracking = true;
            this.treeGeneral.Images = this.imageList;
            this.treeGeneral.LabelEdit = false;
            this.treeGeneral.Name = "treeGeneral";
            resources.ApplyResources(treeNode1, "treeNode10");
            treeNode1.Name = "Node0";
            resources.ApplyResources(treeNode2, "treeNode11");
            treeNode2.Name = "Node1";
            this.treeGeneral.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.treeGeneral.NodeSorter = null;
            this.treeGeneral.SelectedNode = null;
            this.treeGeneral.ShowLines = true;
            this.treeGeneral.ShowRootLines = false;
            this.treeGeneral.Title = "General:";
            this.treeGeneral.TreeContextMenu = null;
            this.treeGeneral.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeGeneral_AfterSelect);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "versionInformation.ico");
            this.imageList.Images.SetKeyName(1, "licenseInformation.ico");
            this.imageList.Images.SetKeyName(2, "xplore.ico");
            // 
            // treeLinks
            // 
            this.treeLinks.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.treeLinks, "treeLinks");
            this.treeLinks.HotTracking = true;
            this.treeLinks.Images = this.imageList;
            this.treeLinks.LabelEdit = false;
            this.treeLinks.Name = "treeLinks";
            resources.ApplyResources(treeNode3, "treeNode4");
            treeNode3.Name = "Node1";
            treeNode3.Tag = "http://www.vendor.example/eventsmanager  ";
            resources.ApplyResources(treeNode4, "treeNode5");
            treeNode4.Name = "Node0";
            treeNode4.Tag = "http://www.vendor.example/pages/purchasing.htm";
            resources.ApplyResources(treeNode5, "treeNode6");
            treeNode5.Name = "Node3";
            treeNode5.Tag = "http://www.vendor.example";
            this.treeLinks.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode4,
            treeNode5});
            this.treeLinks.NodeSorter = null;
            this.treeLinks.SelectedNode = null;
            this.treeLinks.ShowLines = true;
            this.treeLinks.ShowRootLines = false;
            this.treeLinks.Title = "Links:";
            this.treeLinks.TreeContextMenu = null;
            this.treeLinks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeLinks_AfterSelect);
            // 
            // menuVersionInformation
            // 
            this.menuVersionInformation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForNewerBuildsToolStripMenuItem});
            this.menuVersionInformation.Name = "menuVersionInformation";
            resources.ApplyResources(this.menuVersionInformation, "menuVersionInformation");
            // 
            // checkForNewerBuildsToolStripMenuItem
            // 
            this.checkForNewerBuildsToolStripMenuItem.Name = "checkForNewerBuildsToolStripMenuItem";
            resources.ApplyResources(this.checkForNewerBuildsToolStripMenuItem, "checkForNewerBuildsToolStripMenuItem");
            this.checkForNewerBuildsToolStripMenuItem.Click += new System.EventHandler(this.checkForNewerBuildsToolStripMenuItem_Click);
            // 
            // menuLicensing
            // 
            this.menuLicensing.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editLicenseKeyToolStripMenuItem});
            this.menuLicensing.Name = "menuLicensing";
            resources.ApplyResources(this.menuLicensing, "menuLicensing");
            // 
            // editLicenseKeyToolStripMenuItem
            // 
            this.editLicenseKeyToolStripMenuItem.Name = "editLicenseKeyToolStripMenuItem";
            resources.ApplyResources(this.editLicenseKeyToolStripMenuItem, "editLicenseKeyToolStripMenuItem");
            this.editLicenseKeyToolStripMenuItem.Click += new System.EventHandler(this.editLicenseKeyToolStripMenuItem_Click);
            // 
            // treeSupport
            // 
            this.treeSupport.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.treeSupport, "treeSupport");
            this.treeSupport.HotTracking = true;
            this.treeSupport.Images = this.imageList;
            this.treeSupport.LabelEdit = false;
            this.treeSupport.Name = "treeSupport";
            resources.ApplyResources(treeNode6, "treeNode8");
            treeNode6.Name = "Node0";
            treeNode6.Tag = "http://support.vendor.example";
            resources.ApplyResources(treeNode7, "treeNode9");
            treeNode7.Name = "Node1";
            treeNode7.Tag = "http://kbase.vendor.example";
            resources.ApplyResources(treeNode8, "treeNode12");
            treeNode8.Name = "Node2";
            treeNode8.Tag = "http://forums.vendor.example/LANDETRO_EventsManager/forumid_23/tt.htm";
            resources.ApplyResources(treeNode9, "treeNode13");
            treeNode9.Name = "Node3";
            treeNode9.Tag = "http://support.vendor.example/supportrequestform.asp ";
            this.treeSupport.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9});
            this.treeSupport.NodeSorter = null;
            this.treeSupport.SelectedNode = null;
            this.treeSupport.ShowLines = true;
            this.treeSupport.ShowRootLines = false;
            this.treeSupport.Title = "Support:";
            this.treeSupport.TreeContextMenu = null;
            this.treeSupport.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeBeta_AfterSelect);
            // 
            // headerPanel
            // 
            resources.ApplyResources(this.headerPanel, "headerPanel");
            this.headerPanel.Name = "headerPanel";
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            // 
            // GeneralPage
            // 
            this.Caption = "&General";
            this.Controls.Add(this.headerPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ID = "idGeneral";
            this.Name = "GeneralPage";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.GeneralPage_Load);
            this.Controls.SetChildIndex(this.headerPanel, 0);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.menuVersionInformation.ResumeLayout(false);
            this.menuLicensing.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		/// <summary>
		/// Nodes 0 (version information) and 1 (licensing) are addressed by index in OnRequest,
		/// OnSelect and treeGeneral_AfterSelect, so their order must be kept.
		/// </summary>
		private CalvaTro.UI.TreeNavigationPanel treeGeneral;
        private System.Windows.Forms.ImageList imageList;
        private CalvaTro.UI.TreeNavigationPanel treeLinks;
        private System.Windows.Forms.ContextMenuStrip menuVersionInformation;
        private System.Windows.Forms.ToolStripMenuItem checkForNewerBuildsToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip menuLicensing;
        private System.Windows.Forms.ToolStripMenuItem editLicenseKeyToolStripMenuItem;
        /// <summary>
        /// Node order matches the first entries of betaOptions in OnRequest, so reordering the
        /// nodes changes which beta command selects which node.
        /// </summary>
        private CalvaTro.UI.TreeNavigationPanel treeSupport;
		#endregion
private CommonUtils.HeaderPanel.HeaderPanel headerPanel;
        /// <summary>
        /// Shares panelPageContent with the two sub-pages; the link and support handlers bring it
        /// to front before navigating.
        /// </summary>
        private System.Windows.Forms.WebBrowser webBrowser;
		#endregion
	}
}
