/*
 * Hosts the syslog settings page, whose task-pad item, common-task link and context-menu item all
 * open the syslog properties dialog. The dialog is opened read-only unless the user's rights allow
 * writing. Those rights are read from a framework shared object in OnSelect or in OnRequest, and
 * the dialog handler needs them to be loaded first. The help file, general topic and FAQ link are
 * read from an XML file in the data folder the first time a help or FAQ link is clicked. The
 * quick-launch links ask the "idComputers" page to start its wizard.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using EventsManagerAudit;
using CommonUtils;
using CommonUtils.Panels;
using CalvaTro;
using CalvaTro.UI;
using CalvaTro.UI.ToolStrips;
using CalvaTro.UI_Controls;

namespace ConfigSyslog
{
    /// <summary>
    /// Summary description for SyslogPage.
    /// </summary>
    [PagePart]
    public class SyslogPage : CalvaTro.UI.PageControl
    {
        /// <summary>
        /// Null until OnSelect or an OnRequest "properties" call loads it;
        /// actionEditOptions_LinkClicked reads it with no null check, so one of those must run
        /// first.
        /// </summary>
        private UserRightsPolicy userRights = null;

        // Help urls
        string helpTopicGeneral = null;
        string helpFile = null;
        string faqLink = null;

        private System.ComponentModel.IContainer components;
        private CalvaTro.UI.ActionsNavigationPanel navCommonTasks;
        private CalvaTro.UI.ActionLinkLabel actionEditOptions;
        private System.Windows.Forms.ContextMenuStrip menuTree;
        private System.Windows.Forms.ToolStripMenuItem mnuCreateGroup;
        private CalvaTro.UI.TaskPadItem taskPadItem;
        private HeaderPanelBorder headerPanelBorder;
        private TaskPadHeaderNoLine taskPadHeaderNoLine1;
        private ActionLinkLabel actionQuickLaunch;
        private ActionsNavigationPanelEx navHelp;
        private ActionLinkLabel actionLinkHelp;
        private ActionLinkLabel actionLinkFaq;

        public SyslogPage()
        {
            InitializeComponent();
            this.menuTree.Renderer = new ContextMenuStripRenderer();
        }

        private void actionEditOptions_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            DSyslogProperties dialog = new DSyslogProperties();
            // The masked compare is true only if every bit of Write is set for "Options.Syslog";
            // otherwise the dialog is read-only.
            dialog.IsReadOnly = !((userRights.GetRightPolicy("Options.Syslog") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
            // The unboxing cast requires the shared object to be a bool.
            dialog.IsSyslogsEnable = (bool)Framework.GetSharedObject("licHasSyslog");
            dialog.ShowDialog();
            
        }

        private void taskPadItem_Clicked()
        {
            // The arguments are passed as null because actionEditOptions_LinkClicked never reads
            // them.
            actionEditOptions_LinkClicked(null, null);
        }

        private void mnuCreateGroup_Click(object sender, System.EventArgs e)
        {
            actionEditOptions_LinkClicked(null, null);
        }

		public override object OnRequest(string senderId, string method, params object[] list) 
		{
			// Only a "select" request with a string first argument is handled; any other request
			// falls through and returns null.
			if(method == "select" && 
                list.Length > 0 && 
                list[0] is string)
			{
				string arg = list[0] as string;

				if(arg == "properties")
				{
                    // Rights are reloaded here because this request can arrive without OnSelect
                    // having run.
                    userRights = (UserRightsPolicy)this.Framework.GetSharedObject("loginUserRightsPolicy");
                    actionEditOptions_LinkClicked(null, null);
				}
			}
            return null;
        }

        public override void OnSelect()
        {
            Framework.SetStatusBar("", -1, false);
            AuditOperation.LogInfo( "Syslog : module selected");

            userRights = (UserRightsPolicy)this.Framework.GetSharedObject("loginUserRightsPolicy");

            base.OnSelect();
        }

        public override void OnLeave()
        {
            AuditOperation.LogInfo( "Syslog : module unselected");
            base.OnLeave();
        }

        #region Help links
        private void LaunchHelp(string topicId)
        {
            // Convert.ToInt32 is only a parse test. For example, "120" opens topic id 120,
            // "syslog" throws and is used as a keyword, and a null string converts to 0, so it
            // takes the topic-id path.
            bool bIsIntTopicId = true;
            try
            {
                Convert.ToInt32(topicId);
            }
            catch
            {
                bIsIntTopicId = false;
            }

            if (bIsIntTopicId)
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
            selmcrmi.GlobalConfig glbCfg = new selmcrmi.GlobalConfig();
            string xmlHelpFile = glbCfg.DataFolder + @"\toolcfg_helpTopics.xml";

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

            //try to load the XML file
            try
            {
                xmlDoc.Load(xmlHelpFile);
                // The HelpFile value is appended directly to HomeFolder, so it must carry its own
                // leading separator.
                this.helpFile = glbCfg.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");
                this.helpTopicGeneral = GetHelpTopicValue(xmlDoc, "SyslogServerTopicId");
                this.faqLink = GetHelpTopicValue(xmlDoc, "FaqLink");
            }
            catch (System.Exception ex)
            {
                // On failure all three fields stay as they were, so each later help click tries
                // the load again.
                LANDETROLog.LogError(ex.Message);
            }
        }

        private string GetHelpTopicValue(System.Xml.XmlDocument xmlDoc, string name)
        {
            System.Xml.XmlNode node = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
            // A missing node returns "", which callers treat the same as an empty link.
            return (node != null) ? node.InnerText : "";
        }

        /// <summary>
        /// Returns "" when the node is missing or the file fails to load; with isLocal the value
        /// becomes a path under DataFolder\Templates.
        /// </summary>
        private static string LoadExtraLink(string valueName, bool isLocal)
        {
            selmcrmi.GlobalConfig glbCfg = new selmcrmi.GlobalConfig();
            string xmlConfigFile = glbCfg.DataFolder + @"\toolcfg_extraInfo.xml";

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            string retVal = "";

            //try to load the XML file
            try
            {
                xmlDoc.Load(xmlConfigFile);

                System.Xml.XmlNode node =
                    xmlDoc.SelectSingleNode("/ExtraInfo/" + valueName);

                if (node != null)
                {
                    retVal = node.InnerText;
                    if (isLocal)
                        retVal = glbCfg.DataFolder + @"\Templates\" + retVal;
                }
            }
            catch (System.Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }

            return retVal;
        }

        internal static void OpenExtraInfoHtml(string id)
        {
            // The finally block restores the arrow cursor even if Process.Start throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string sUrl = ConfigSyslog.SyslogPage.LoadExtraLink(id, false);
                if (!String.IsNullOrEmpty(sUrl))
                    Process.Start(sUrl);
            }
            finally
            {
                Cursor.Current = Cursors.Arrow;
            }
        }
        #endregion

        private void qsdMinimizedButton_buttonClick(object sender, System.EventArgs e)
        {
            // Sends a "select" request from this module to "idComputers" with the "initWizard"
            // argument.
            Framework.SendRequest("idConfigSyslog", "idComputers", "select", false, "initWizard");
        }

        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            Framework.SendRequest("idConfigSyslog", "idComputers", "select", false, "initWizard");
        }

        private void actionQuickLaunch_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Reuses the header's quick-launch handler so both entry points send the same request.
            headerPanelBorder_ShowQLConsoleClick(sender, new System.EventArgs());
        }

        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            // Any exception from loading or showing help is swallowed, so a click that fails does
            // nothing visible.
            try
            {
                if (this.helpTopicGeneral == null)
                {
                    LoadHelpTopics();
                }
                LaunchHelp(helpTopicGeneral);
            }
            catch
            {
            }
        }

        private void actionLinkHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            headerPanelBorder_ShowHelpClick(sender, new System.EventArgs());
        }

        private void actionLinkFaq_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // LoadHelpTopics fills the help file and general topic as well, so the first FAQ click
            // also prepares the help links.
            if (this.faqLink == null)
            {
                LoadHelpTopics();
            }
            // An empty link, from a missing node or a failed load, starts no process.
            if (!String.IsNullOrEmpty(this.faqLink))
                Process.Start(this.faqLink);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns menuTree, so disposing it releases the context menu.
            if (disposing && components != null)
            {
                components.Dispose();
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyslogPage));
            this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
            this.actionEditOptions = new CalvaTro.UI.ActionLinkLabel();
            this.actionQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
            this.menuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCreateGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.taskPadItem = new CalvaTro.UI.TaskPadItem();
            this.taskPadHeaderNoLine1 = new CommonUtils.TaskPadHeaderNoLine();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.navHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
            this.actionLinkHelp = new CalvaTro.UI.ActionLinkLabel();
            this.actionLinkFaq = new CalvaTro.UI.ActionLinkLabel();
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
            this.panelPageContent.Controls.Add(this.taskPadItem);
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
            this.navCommonTasks.ActionsList.Add(this.actionEditOptions);
            this.navCommonTasks.ActionsList.Add(this.actionQuickLaunch);
            this.navCommonTasks.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navCommonTasks, "navCommonTasks");
            this.navCommonTasks.Name = "navCommonTasks";
            this.navCommonTasks.Title = "Common Tasks:";
            // 
            // actionEditOptions
            // 
            resources.ApplyResources(this.actionEditOptions, "actionEditOptions");
            this.actionEditOptions.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionEditOptions.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionEditOptions.Name = "actionEditOptions";
            this.actionEditOptions.StartsGroup = false;
            this.actionEditOptions.TabStop = true;
            this.actionEditOptions.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionEditOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionEditOptions_LinkClicked);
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
            // menuTree
            // 
            this.menuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCreateGroup});
            this.menuTree.Name = "menuList";
            resources.ApplyResources(this.menuTree, "menuTree");
            // 
            // mnuCreateGroup
            // 
            this.mnuCreateGroup.Name = "mnuCreateGroup";
            resources.ApplyResources(this.mnuCreateGroup, "mnuCreateGroup");
            this.mnuCreateGroup.Click += new System.EventHandler(this.mnuCreateGroup_Click);
            // 
            // taskPadItem
            // 
            this.taskPadItem.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.taskPadItem, "taskPadItem");
            this.taskPadItem.DescriptionColor = System.Drawing.Color.Black;
            this.taskPadItem.DescriptionFont = new System.Drawing.Font("Verdana", 8F);
            this.taskPadItem.HotTrack = false;
            this.taskPadItem.ImageMain = global::ConfigSyslog.Properties.Resources.syslog32;
            this.taskPadItem.MaximumDescriptionWidth = 800;
            this.taskPadItem.MinimumSize = new System.Drawing.Size(100, 50);
            this.taskPadItem.Name = "taskPadItem";
            this.taskPadItem.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.taskPadItem.TitleFont = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.taskPadItem.Clicked += new CalvaTro.UI.TaskPadItem.ClickedDelegate(this.taskPadItem_Clicked);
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
            // SyslogPage
            // 
            this.Caption = "SysLog Config";
            this.ContextMenuStrip = this.menuTree;
            this.ID = "idSyslog";
            this.Name = "SyslogPage";
            resources.ApplyResources(this, "$this");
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
