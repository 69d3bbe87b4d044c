/*
 * Hosts a tree of configuration entries and shows the page part whose ID matches the selected
 * node's string tag. When a node is selected, the part is fetched from Framework.GetPagePart, its
 * content panel is embedded in this page's content area, and its navigation panels are moved into
 * this page's navigation area. The previously active part is notified and hidden first. The panel
 * cache is created in Load before the first selection, because that selection already triggers
 * AfterSelect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CalvaTro;
using CalvaTro.UI;

namespace Configurations
{
	[CalvaTro.PageAttribute]
	public class ConfigurationsPage : PageControl
	{
		#region Global Variables

		private CalvaTro.UI.TreeNavigationPanel navConfigurations;
		private System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// The part whose content is currently shown; null when the selected node maps to no part.
		/// </summary>
		private PageControl activePagePart = null;
		/// <summary>
		/// Navigation panels keyed by part ID, collected once per part and reused on later
		/// selections.
		/// </summary>
		private Dictionary<String, List<Control>> navigationPanels;

		#endregion

		#region Global Constructor and Destructor

		public ConfigurationsPage()
		{
			// Required designer InitializeComponent() call
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Designer Generated Code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationsPage));
			TreeNode treeNode2 = new TreeNode("Default Classification Actions", 0, 0);
			TreeNode treeNode3 = new TreeNode("Groups", 1, 1);
			TreeNode treeNode4 = new TreeNode("Users", 2, 2);
			TreeNode treeNode1 = new TreeNode("Users and Groups", 0, 0, new TreeNode[] {
            treeNode3,
            treeNode4});
			TreeNode treeNode5 = new TreeNode("Alerting Options");
			TreeNode treeNode6 = new TreeNode("Syslog Server Options", 0, 0);
			TreeNode treeNode7 = new TreeNode("Database Backend", 0, 0);
			TreeNode treeNode8 = new TreeNode("WAN Connector");
			TreeNode treeNode9 = new TreeNode("Database Operations", 0, 0);
			TreeNode treeNode10 = new TreeNode("Custom Event Logs", 0, 0);
			TreeNode treeNode11 = new TreeNode("SNMP Traps Server Options", 0, 0);
			TreeNode treeNode12 = new TreeNode("Audit", 0, 0);
			TreeNode treeNode13 = new TreeNode("Security Options", 0, 0);
			TreeNode treeNode14 = new TreeNode("Auto-discovery Credentials", 0, 0);
			this.navConfigurations = new CalvaTro.UI.TreeNavigationPanel();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.navigationControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// navigationControl
			// 
			this.navigationControl.Controls.Add(this.navConfigurations);
			resources.ApplyResources(this.navigationControl, "navigationControl");
			this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
			this.navigationControl.Controls.SetChildIndex(this.navConfigurations, 0);
			// 
			// panelPageContent
			// 
			resources.ApplyResources(this.panelPageContent, "panelPageContent");
			// 
			// panelPlaceHolder
			// 
			resources.ApplyResources(this.panelPlaceHolder, "panelPlaceHolder");
			// 
			// splitter
			// 
			resources.ApplyResources(this.splitter, "splitter");
			// 
			// navConfigurations
			// 
			this.navConfigurations.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.navConfigurations, "navConfigurations");
			this.navConfigurations.HotTracking = true;
			this.navConfigurations.Images = this.imageList;
			this.navConfigurations.LabelEdit = false;
			this.navConfigurations.Name = "navConfigurations";
			resources.ApplyResources(treeNode2, "treeNode1");
			treeNode2.Name = "nodeDefault";
			treeNode2.Tag = "idConfigDefaults";
			resources.ApplyResources(treeNode3, "treeNode2");
			treeNode3.Name = "nodeGroups";
			treeNode3.Tag = "idConfigGroups";
			resources.ApplyResources(treeNode4, "treeNode3");
			treeNode4.Name = "nodeUsers";
			treeNode4.Tag = "idConfigUsers";
			resources.ApplyResources(treeNode1, "treeNode4");
			treeNode1.Name = "nodeUsersAndGroups";
			treeNode1.Tag = "idConfigUsersAndGroups";
			treeNode5.Name = "nodeAlertingOptions";
			treeNode5.Tag = "idConfigAlerts";
			resources.ApplyResources(treeNode5, "treeNode5");
			resources.ApplyResources(treeNode6, "treeNode6");
			treeNode6.Name = "nodeSyslog";
			treeNode6.Tag = "idConfigSyslog";
			resources.ApplyResources(treeNode7, "treeNode7");
			treeNode7.Name = "nodeDatabase";
			treeNode7.Tag = "idConfigDatabase";
			treeNode8.Name = "NodeWanConnector";
			treeNode8.Tag = "idConfigWanConnector";
			resources.ApplyResources(treeNode8, "treeNode8");
			resources.ApplyResources(treeNode9, "treeNode9");
			treeNode9.Name = "nodeEnterpriseMaintenance";
			treeNode9.Tag = "idConfigEntMaintenace";
			resources.ApplyResources(treeNode10, "treeNode10");
			treeNode10.Name = "Node0";
			treeNode10.Tag = "idConfigCustomLogs";
			treeNode11.Name = "nodeSNMPTraps";
			treeNode11.Tag = "idConfigSNMPTraps";
			treeNode12.Name = "nodeAudit";
			treeNode12.Tag = "idConfigAudit";
			treeNode13.Name = "nodeSecurityOptions";
			treeNode13.Tag = "idConfigSecurityOptions";
			treeNode14.Name = "nodeAutoDiscoveryCredentials";
			treeNode14.Tag = "idConfigAutoDiscoveryCredentials";
			this.navConfigurations.Nodes.AddRange(new TreeNode[] {
            treeNode2,
            treeNode1,
            treeNode5,
            treeNode6,
            treeNode11,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode10});
			this.navConfigurations.NodeSorter = null;
			this.navConfigurations.SelectedNode = null;
			this.navConfigurations.ShowLines = true;
			this.navConfigurations.ShowRootLines = true;
			this.navConfigurations.Title = "Configurations:";
			this.navConfigurations.TreeContextMenu = null;
			this.navConfigurations.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.navConfigurations_AfterSelect);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "configitem.ico");
			this.imageList.Images.SetKeyName(1, "nsm_groups.ico");
			this.imageList.Images.SetKeyName(2, "nsm_users.ico");
			// 
			// ConfigurationsPage
			// 
			this.Caption = "C&onfigurations";
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ID = "idConfigurations";
			this.Name = "ConfigurationsPage";
			resources.ApplyResources(this, "$this");
			this.SplitterPosition = 249;
			this.Load += new System.EventHandler(this.ConfigurationsPage_Load);
			this.navigationControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Private Methods

		private void ConfigurationsPage_Load(object sender, System.EventArgs e)
		{
			// Must exist before SelectedNode is set below, since that raises AfterSelect, which
			// reads this cache.
			navigationPanels = new Dictionary<string, List<Control>>();
			// Index 1 is "Users and Groups" in the AddRange order, and index 0 is "Default
			// Classification Actions".
			navConfigurations.Nodes[1].Expand();
			navConfigurations.SelectedNode = navConfigurations.Nodes[0];
		}

		private void AddNavigationPanels(PageControl pagePart)
		{
			List<Control> panels = null;
			if (navigationPanels.ContainsKey(pagePart.ID))
			{
				panels = navigationPanels[pagePart.ID];
			}
			else
			{
				panels = new List<Control>();
				// Adding a control to navigationControl removes it from the part's own collection,
				// so a second scan would find nothing; hence the cache.
				foreach (Control control in pagePart.navigationControl.Controls)
				{
					if (control is NavigationPanel)
					{
						panels.Add(control);
					}
				}
				navigationPanels.Add(pagePart.ID, panels);
			}
		
			
			foreach (Control control in panels)
			{
				// On first use the panel is moved in; on later selections it was only hidden by
				// ClearCustomPanels.
				if(!navigationControl.Controls.Contains(control))
                    navigationControl.Controls.Add(control);                
				else
					control.Show();
				control.BringToFront();
			}
		}

		private void ClearCustomPanels()
		{
			foreach (Control control in navigationControl.Controls)
			{
				// The tree itself is skipped so it stays visible.
				if (control is NavigationPanel && control != navConfigurations)
				{
					control.Hide();
				}
			}
		}


		#endregion
		#region Event Handlers
		
		private void navConfigurations_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			string pagePartId = GetPagePartId();
            PageControl pagePart = this.Framework.GetPagePart(pagePartId);

			if(pagePart != null)
			{
				navigationControl.SuspendLayout();
				this.panelPageContent.SuspendLayout();

				navConfigurations.ContextMenuStrip = pagePart.ContextMenuStrip;
		
				// The content panel is added on first selection only; after that it is reshown.
				if (!panelPageContent.Contains(pagePart.panelPageContent))
				{
					panelPageContent.Controls.Add(pagePart.panelPageContent);
				}
				else
				{
					pagePart.panelPageContent.Show();
					pagePart.panelPageContent.BringToFront();
				}

				if (activePagePart != null)
				{
					activePagePart.OnLeave();
					activePagePart.panelPageContent.Hide();
				
					ClearCustomPanels();
				}

				// The part is notified before its navigation panels are attached.
				pagePart.OnSelect();  
            
				AddNavigationPanels(pagePart);
                
				activePagePart = pagePart;
				navigationControl.ResumeLayout();
				panelPageContent.ResumeLayout();
			}
			else
			{
				if (activePagePart != null)
				{
					activePagePart.OnLeave();
					activePagePart.panelPageContent.Hide();
				
					ClearCustomPanels();
				}
				activePagePart = null;
				navConfigurations.ContextMenuStrip = null;
			}
		}

		private string GetPagePartId()
		{
			// Nodes without a string tag yield an empty ID, and GetPagePart's result for it
			// decides which branch AfterSelect takes.
			if (navConfigurations.SelectedNode.Tag != null && (navConfigurations.SelectedNode.Tag is string))
			{
				return navConfigurations.SelectedNode.Tag as string;
			}
			return "";
		}

		#endregion

		#region Public Methods

		public override bool ContainsPagePart(string id)
		{
			return (SelectPageHelper(id, navConfigurations.Nodes) != null);
		}

		public override void SelectPagePart(string id)
		{
			TreeNode node = SelectPageHelper(id, navConfigurations.Nodes);

			if (node != null)
			{
				// Raises AfterSelect, which loads and shows the part.
				navConfigurations.SelectedNode = node;
			}

			base.SelectPagePart(id);
		}

		private TreeNode SelectPageHelper(string id, TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				// The search is depth-first with parents before children, so "idConfigUsers" is
				// found inside "Users and Groups". When tags repeat, the first match wins.
				if (node.Tag as string == id)
				{
					return node;
				}
				else
				{
					TreeNode tempNode = SelectPageHelper(id, node.Nodes);
					if (tempNode != null)
					{
						return tempNode;
					}
				}
			}

			return null;
		}

		public override void OnSelect()
		{
			base.OnSelect();

			// Propagate this to the active page part
			if (activePagePart != null) activePagePart.OnSelect();
		}

		#endregion
	}
}
