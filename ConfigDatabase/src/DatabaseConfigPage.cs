/*
 * Page control for database options that opens two dialogs, the maintenance dialog and the archive
 * folder dialog, from link labels, task pad items, the context menu and framework requests. Each
 * dialog opens read-only unless the logged-in user's rights for Options.CustomEventLogs include
 * the Chg flag. For that reason the userRights field must already hold the framework's shared
 * "loginUserRightsPolicy" object, which OnSelect and OnRequest store, before either dialog opens.
 * The Help and FAQ links read their targets from toolcfg_helpTopics.xml in the data folder the
 * first time they are needed. The quick-launch actions forward a request to the page with ID
 * idComputers.
 */
namespace ConfigDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Windows.Forms;
    using System.Xml;

    using CommonUtils;
    using CommonUtils.Panels;
    using CommonUtils.ServiceDialog;

    using CalvaTro;
    using CalvaTro.UI.ToolStrips;
    using CalvaTro.UI_Controls;
    using CalvaTro.UI;
    using ConfigDatabase.Properties;
    using selmcrmi;
    using System.Drawing;
    using System.ComponentModel;

    using DbMaintenancePluginDataProtocols;

    [PagePart]
    public class DatabaseConfigPage : PageControl
    {
        #region Variables
        #region Class Member variables
        /// <summary>
        /// Rights of the logged-in user; null until OnSelect or OnRequest stores it, and read by
        /// both dialog-opening handlers.
        /// </summary>
        private CommonUtils.UserRightsPolicy userRights = null;
        /// <summary>
        /// These three stay null until LoadHelpTopics succeeds, and a null value is what triggers a
        /// load on the next help or FAQ click. A missing XML element gives an empty string instead,
        /// which does not trigger another load.
        /// </summary>
        private string helpTopicGeneral = null;
        private string helpFile = null;
        private string faqLink = null;
        #endregion
        #region Controls
        private System.ComponentModel.IContainer components;
        private CalvaTro.UI.ActionsNavigationPanel navCommonTasks;
        private CalvaTro.UI.ActionLinkLabel actionEdit;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem editMaintenaceOptionsToolStripMenuItem;
        private CalvaTro.UI.TaskPadItem taskPadItem;
        private CalvaTro.UI.ActionLinkLabel actionQuickLaunch;
        private CommonUtils.TaskPadHeaderNoLine taskPadHeaderNoLine1;
        private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
        private CalvaTro.UI_Controls.ActionsNavigationPanelEx navHelp;
        private CalvaTro.UI.ActionLinkLabel actionLinkHelp;
        private CalvaTro.UI.ActionLinkLabel actionLinkFAQ;
        private CalvaTro.UI.TaskPadItem taskPadItem1;
        private System.Windows.Forms.ToolStripMenuItem editChangefilesfolderBackend;
        private CalvaTro.UI.ActionLinkLabel actionFilesFolder;
        #endregion
        #endregion Variables
        #region Constructors and Destructors
        public DatabaseConfigPage()
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
            // Set the context menu strip renderer to the custom ContextMenuStripRenderer class.
            this.contextMenu.Renderer = new ContextMenuStripRenderer();
        }
        #endregion

        /// <summary>
        /// Chooses how to open the help file: a topic that parses as an integer, such as "1200", is
        /// opened by topic ID, while anything else, such as "db.htm", is passed to the overload
        /// that takes a keyword.
        /// </summary>
        private void LaunchHelp(String topicId){
            bool bNum = true;
            try{
                Convert.ToInt32(topicId);
            }
            catch {
                bNum = false;
            }
            if(bNum){
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
            }
            else{
                Help.ShowHelp(this, helpFile, topicId);
            }
        }

        /// <summary>
        /// Reads helpFile, helpTopicGeneral and faqLink from the XML file, where helpFile is
        /// HomeFolder with the HelpFile element's text appended. If loading or parsing throws, the
        /// error is logged and any field not yet assigned stays null.
        /// </summary>
        private void LoadHelpTopics(){
            GlobalConfig gc = new GlobalConfig();
            string xmlFile = gc.DataFolder + @"\toolcfg_helpTopics.xml";

            XmlDocument doc = new XmlDocument();
            try{
                doc.Load(xmlFile);
                helpFile = gc.HomeFolder+GetHelpTopicValue(doc,"HelpFile");
                helpTopicGeneral=GetHelpTopicValue(doc,"DatabaseConfigTopicId");
                faqLink = GetHelpTopicValue(doc,"FaqLink");
            }
            catch(Exception ex) {
                LANDETROLog.LogError(ex.Message);       
            }
        }

        private String GetHelpTopicValue(XmlDocument xmlDoc, String name){
            // Looks up a direct child of the HelpTopics root, for example name "FaqLink" selects
            // /HelpTopics/FaqLink, and returns its inner text or an empty string when the element
            // is absent.
            XmlNode xmlNode = xmlDoc.SelectSingleNode("/HelpTopics/"+name);
            if(xmlNode!=null){
                return xmlNode.InnerText;    
            }
            return "";
        }

        #region Evenements

        /// <summary>
        /// Edit de database backend clicked
        /// </summary>
        private void actionEdit_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            DDatabaseMaintenance dlg = new DDatabaseMaintenance();
            // ANDs the user's right flags with Chg, so the dialog is editable only when that bit
            // is set and read-only for any other combination. userRights must already be set when
            // this runs.
            dlg.IsReadOnly = !(((CommonUtils.UserRightsPolicy.RightFlag)this.userRights.GetRightPolicy("Options.CustomEventLogs") & UserRightsPolicy.RightFlag.Chg) == UserRightsPolicy.RightFlag.Chg);
            dlg.Framework = this.Framework;
            dlg.ShowDialog();
        }

        /// <summary>
        /// User selected te taskPadItem
        /// </summary>
        private void taskPadItem_Clicked()
        {
            this.actionEdit_LinkClicked(null, null);
        }

        #region Implementation of CalvaTro.PageControl

        /// <summary>
        /// Handles only the "select" method with a string first argument. "properties" opens the
        /// maintenance dialog and "openfilefolder", compared without regard to case, opens the
        /// archive folder dialog; rights are refreshed first in both cases. Returns null in every
        /// case.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            // So you can pick one of these options and go right to it.
            if (method == "select")
            {
                if (list.Length > 0 && list[0] is string)
                {
                    string whichPropertyPage = (string)list[0];

                    if (whichPropertyPage == "properties")
                    {
                        this.userRights = (UserRightsPolicy)base.Framework.GetSharedObject("loginUserRightsPolicy");
                        this.actionEdit_LinkClicked(null, null);
                    }
                     if (String.Compare(whichPropertyPage.ToLower(CultureInfo.InvariantCulture), "openfilefolder", true) == 0)
                    {
                        this.userRights = (UserRightsPolicy)base.Framework.GetSharedObject("loginUserRightsPolicy");
                        this.actionFilesFolder_LinkClicked(null, null);
                    }
                }
            }
            return (null);
        }

        /// <summary>
        /// Called when the PageControl is activated
        /// </summary>
        public override void OnSelect()
        {
            // Refreshes the user rights each time the page is activated, so the dialogs reflect
            // the current login.
            this.userRights = (UserRightsPolicy)base.Framework.GetSharedObject("loginUserRightsPolicy");
            EventsManagerAudit.AuditOperation.LogInfo("Database backend : module selected");
            base.OnSelect();
        }

        /// <summary>
        /// Called when the PageControl is left
        /// </summary>
        public override void OnLeave()
        {
            EventsManagerAudit.AuditOperation.LogInfo("Database backend : module unselected");
            base.OnLeave();
        }
        #endregion

        /// <summary>
        /// User selected edit database backend
        /// </summary>
        private void editMaintenaceOptionsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.actionEdit_LinkClicked(null, null);
        }
        /// <summary>
        /// Both quick-launch handlers send the same select request with "initWizard" to the
        /// idComputers page.
        /// </summary>
        private void qsdMinimizedButton_buttonClick(object sender, System.EventArgs e)
        {
            // Send a request to launch the QuickLaunch tool wizard
            base.Framework.SendRequest("idConfigDatabase", "idComputers", "select", false, "initWizard");
        }

        private void headerPanelBorder_ShowQLConsoleClick(object sender, System.EventArgs e)
        {
            // Send a request to launch the QuickLaunch tool wizard
            base.Framework.SendRequest("idConfigDatabase", "idComputers", "select", false, "initWizard");
        }

        private void actionQuickLaunch_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.headerPanelBorder_ShowQLConsoleClick(sender, new System.EventArgs());
        }

        /// <summary>
        /// Loads the help topics on first use. Any exception from loading or from showing help is
        /// swallowed, so a missing help file shows nothing.
        /// </summary>
        void headerPanelBorder_ShowHelpClick(Object sender, EventArgs e){
            try{
                if(helpTopicGeneral==null) LoadHelpTopics();
                LaunchHelp(helpTopicGeneral);
            }catch{}
        }

        void actionLinkHelp_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e){
            headerPanelBorder_ShowHelpClick(sender,new EventArgs());
        }

        void actionLinkFAQ_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e){
            // Starts the FAQ link with the shell only when it is non-empty, so nothing opens if
            // the XML file was missing or had no FaqLink element.
            if(faqLink==null) LoadHelpTopics();
            if(!String.IsNullOrEmpty(faqLink)) Process.Start(faqLink);
        }
        #region edit change database files folder

        /// <summary>
        /// User selected edit change files folder
        /// </summary>
        private void editChangefilesfolderBackend_Click(object sender, System.EventArgs e)
        {
            // Same rights test as the maintenance dialog; DArchiveFolder uses IsReadOnly to skip
            // its service restart prompt on save.
            DArchiveFolder dlg = new DArchiveFolder();
            dlg.IsReadOnly = !(((CommonUtils.UserRightsPolicy.RightFlag)this.userRights.GetRightPolicy("Options.CustomEventLogs") & UserRightsPolicy.RightFlag.Chg) == UserRightsPolicy.RightFlag.Chg);
            dlg.ShowDialog();
        }

        /// <summary>
        /// The task pad item, the Common Tasks link and the context menu item all route here, so
        /// the archive folder dialog has a single entry point.
        /// </summary>
        private void taskPadItem1_Click(object sender, EventArgs e)
        {
            this.editChangefilesfolderBackend_Click(null, null);
        }

        private void actionFilesFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.editChangefilesfolderBackend_Click(null, null);
        }
        #endregion

        #endregion
        #region Dispose
        /// <summary>
        /// Dispose of resources being used by the specified DisposableObject instance.
        /// </summary>
        /// <param name="disposing">A boolean value indicating whether managed resources should be released.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that holds the context menu created in InitializeComponent
            // before the base class releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseConfigPage));
            this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
            this.actionEdit = new CalvaTro.UI.ActionLinkLabel();
            this.actionFilesFolder = new CalvaTro.UI.ActionLinkLabel();
            this.actionQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editMaintenaceOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editChangefilesfolderBackend = new System.Windows.Forms.ToolStripMenuItem();
            this.taskPadItem = new CalvaTro.UI.TaskPadItem();
            this.taskPadHeaderNoLine1 = new CommonUtils.TaskPadHeaderNoLine();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.navHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
            this.actionLinkHelp = new CalvaTro.UI.ActionLinkLabel();
            this.actionLinkFAQ = new CalvaTro.UI.ActionLinkLabel();
            this.taskPadItem1 = new CalvaTro.UI.TaskPadItem();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.contextMenu.SuspendLayout();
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
            this.navCommonTasks.ActionsList.Add(this.actionEdit);
            this.navCommonTasks.ActionsList.Add(this.actionFilesFolder);
            this.navCommonTasks.ActionsList.Add(this.actionQuickLaunch);
            this.navCommonTasks.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navCommonTasks, "navCommonTasks");
            this.navCommonTasks.Name = "navCommonTasks";
            this.navCommonTasks.Title = "Common Tasks:";
            // 
            // actionEdit
            // 
            resources.ApplyResources(this.actionEdit, "actionEdit");
            this.actionEdit.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionEdit.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionEdit.Name = "actionEdit";
            this.actionEdit.StartsGroup = false;
            this.actionEdit.TabStop = true;
            this.actionEdit.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionEdit_LinkClicked);
            // 
            // actionFilesFolder
            // 
            resources.ApplyResources(this.actionFilesFolder, "actionFilesFolder");
            this.actionFilesFolder.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionFilesFolder.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionFilesFolder.Name = "actionFilesFolder";
            this.actionFilesFolder.StartsGroup = false;
            this.actionFilesFolder.TabStop = true;
            this.actionFilesFolder.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionFilesFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionFilesFolder_LinkClicked);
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
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editMaintenaceOptionsToolStripMenuItem,
            this.editChangefilesfolderBackend});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // editMaintenaceOptionsToolStripMenuItem
            // 
            this.editMaintenaceOptionsToolStripMenuItem.Name = "editMaintenaceOptionsToolStripMenuItem";
            resources.ApplyResources(this.editMaintenaceOptionsToolStripMenuItem, "editMaintenaceOptionsToolStripMenuItem");
            this.editMaintenaceOptionsToolStripMenuItem.Click += new System.EventHandler(this.editMaintenaceOptionsToolStripMenuItem_Click);
            // 
            // editChangefilesfolderBackend
            // 
            this.editChangefilesfolderBackend.Name = "editChangefilesfolderBackend";
            resources.ApplyResources(this.editChangefilesfolderBackend, "editChangefilesfolderBackend");
            this.editChangefilesfolderBackend.Click += new System.EventHandler(this.editChangefilesfolderBackend_Click);
            // 
            // taskPadItem
            // 
            this.taskPadItem.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.taskPadItem, "taskPadItem");
            this.taskPadItem.DescriptionColor = System.Drawing.Color.Black;
            this.taskPadItem.DescriptionFont = new System.Drawing.Font("Verdana", 8F);
            this.taskPadItem.HotTrack = false;
            this.taskPadItem.ImageMain = global::ConfigDatabase.Properties.Resources.db32;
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
            // taskPadItem1
            // 
            this.taskPadItem1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.taskPadItem1, "taskPadItem1");
            this.taskPadItem1.DescriptionColor = System.Drawing.Color.Black;
            this.taskPadItem1.DescriptionFont = new System.Drawing.Font("Verdana", 8F);
            this.taskPadItem1.HotTrack = false;
            this.taskPadItem1.ImageMain = global::ConfigDatabase.Properties.Resources.folder;
            this.taskPadItem1.MaximumDescriptionWidth = 800;
            this.taskPadItem1.MinimumSize = new System.Drawing.Size(100, 50);
            this.taskPadItem1.Name = "taskPadItem1";
            this.taskPadItem1.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.taskPadItem1.TitleFont = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.taskPadItem1.Click += new System.EventHandler(this.taskPadItem1_Click);
            // 
            // DatabaseConfigPage
            // 
            this.Caption = "Database Options";
            this.ContextMenuStrip = this.contextMenu;
            this.ID = "idDatabase";
            this.Name = "DatabaseConfigPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
