/*
 * Hosts a navigation tree, a help link and a web browser inside a page control. Choosing a tree
 * node points the browser at one of two web pages. On load the page selects the first node and
 * reads the help file path and topic from an XML file in the data folder. The help link then opens
 * that topic, so it depends on values stored by that load step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

using CalvaTro.TraceLog;
using CalvaTro.UI;
using CalvaTro;
using CalvaTro.UI_Controls;

using CommonUtils.HeaderPanel;

namespace Reporter
{
	[CalvaTro.Page]
	public class ReporterPage : CalvaTro.UI.PageControl
	{
		private System.Windows.Forms.WebBrowser webBrowser;
		private CalvaTro.UI_Controls.ActionsNavigationPanelEx actionsNavigationPanelEx1;
		private CalvaTro.UI.ActionLinkLabel actionHelp;
		private CalvaTro.UI.TreeNavigationPanel navReportCenter;
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components=null;

		private CommonUtils.HeaderPanel.HeaderPanel headerPanel1;
		private string helpFile;
		private string helpTopicGeneral;

		public ReporterPage()
		{
			// This is required for the Windows Form designer
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("EventsManager ReportPack");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Report Center", 0, 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReporterPage));
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.navReportCenter = new CalvaTro.UI.TreeNavigationPanel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.actionsNavigationPanelEx1 = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
            this.actionHelp = new CalvaTro.UI.ActionLinkLabel();
            this.headerPanel1 = new CommonUtils.HeaderPanel.HeaderPanel();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.actionsNavigationPanelEx1);
            this.navigationControl.Controls.Add(this.navReportCenter);
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navReportCenter, 0);
            this.navigationControl.Controls.SetChildIndex(this.actionsNavigationPanelEx1, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(this.webBrowser);
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            // 
            // navReportCenter
            // 
            this.navReportCenter.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navReportCenter, "navReportCenter");
            this.navReportCenter.HotTracking = true;
            this.navReportCenter.Images = this.imageList;
            this.navReportCenter.LabelEdit = false;
            this.navReportCenter.Name = "navReportCenter";
            treeNode1.Name = "nodeEventsManagerReportPack";
            resources.ApplyResources(treeNode1, "treeNode1");
            resources.ApplyResources(treeNode2, "treeNode2");
            treeNode2.Name = "nodeReportCenter";
            this.navReportCenter.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.navReportCenter.NodeSorter = null;
            this.navReportCenter.SelectedNode = null;
            this.navReportCenter.ShowLines = true;
            this.navReportCenter.ShowRootLines = false;
            this.navReportCenter.Title = "LANDETRO Report Center:";
            this.navReportCenter.TreeContextMenu = null;
            this.navReportCenter.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.navReportCenter_AfterSelect);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "xplore.ico");
            // 
            // actionsNavigationPanelEx1
            // 
            this.actionsNavigationPanelEx1.ActionsList.Add(this.actionHelp);
            this.actionsNavigationPanelEx1.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.actionsNavigationPanelEx1, "actionsNavigationPanelEx1");
            this.actionsNavigationPanelEx1.Image = ((System.Drawing.Image)(resources.GetObject("actionsNavigationPanelEx1.Image")));
            this.actionsNavigationPanelEx1.Name = "actionsNavigationPanelEx1";
            this.actionsNavigationPanelEx1.Title = "Help:";
            // 
            // actionHelp
            // 
            resources.ApplyResources(this.actionHelp, "actionHelp");
            this.actionHelp.Name = "actionHelp";
            this.actionHelp.StartsGroup = false;
            this.actionHelp.TabStop = true;
            this.actionHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionHelp_LinkClicked);
            // 
            // headerPanel1
            // 
            resources.ApplyResources(this.headerPanel1, "headerPanel1");
            this.headerPanel1.Name = "headerPanel1";
            this.Controls.Add(this.headerPanel1);
            // 
            // Reporter
            // 
            this.Name = "ReporterPage";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ReporterPage_Load);
            this.Controls.SetChildIndex(this.headerPanel1, 0);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion

		private void ReporterPage_Load(object sender, System.EventArgs e)
		{
			// Selects the first node so the page opens on it.
			navReportCenter.SelectedNode = navReportCenter.Nodes[0];
			LoadHelpTopics();
		}
		private void navReportCenter_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Only the first node has its own page, and every other node opens the second page.
			if(e.Node == navReportCenter.Nodes[0])
			{
				webBrowser.Navigate("http://www.landetro.com/eventsmanager/esmreportpack.htm");
			}
			else
			{
				//navigate to Report Center web page
				webBrowser.Navigate("http://www.landetro.com/reportcenter/");
			}

		}

		#region HelpFile

		private void LaunchHelp(string topicId)
		{

			// Numeric topic ids are shown by topic id, all others
			// are passed on to the help file as urls.

			bool bNumeric = true;

			try
			{
				// The conversion only tests the format. "1200" counts as numeric, while
				// "intro.htm" or an out-of-range value throws and takes the URL overload. A null
				// id converts to 0 and counts as numeric.
				int h = System.Convert.ToInt32(topicId);		// ignore type, just converting...
			}
			catch
			{
				bNumeric = false;
			}
			
			if(bNumeric)
				Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
			else
				Help.ShowHelp(this,helpFile, topicId);

		}

		/// <summary>
		///   Load the help file and the reporting help topic from the help topics configuration
		/// </summary>
		private void LoadHelpTopics()
		{
			selmcrmi.GlobalConfig config = new selmcrmi.GlobalConfig();
			string configPath		= config.DataFolder + @"\toolcfg_helpTopics.xml";
			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			// A null resolver keeps the load from fetching external resources such as DTDs.
			xmlDoc.XmlResolver = null;

			try
			{
				xmlDoc.Load(configPath);
				// Plain concatenation, so any separator between HomeFolder and the stored file
				// name must come from one of them.
				helpFile			= config.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");
				helpTopicGeneral	= GetHelpTopicValue(xmlDoc, "ReportingTopicId");
				
			}
			catch(Exception err)
			{
				// Only the message is logged, and the help fields keep their earlier values, which
				// are null on first load.
				GarreNo.LANDETROLog.LogError(err.Message);
			}
		}

		private string GetHelpTopicValue(System.Xml.XmlDocument xmlDoc, string name)
		{
			string str = "";
			// For example, "HelpFile" selects /HelpTopics/HelpFile. A missing element yields the
			// empty string.
			System.Xml.XmlNode topicNode = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
			if(topicNode != null)
				str = topicNode.InnerText;

			return str;
		}
		private void actionHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			LaunchHelp(helpTopicGeneral);
		}
		#endregion

	}
}
