/*
 * Shows the alerting-options page: task pad items, navigation links, a header with help and
 * quick-launch buttons, and a context menu. Most edit entry points funnel into
 * taskPadItem_Clicked, which opens DAlertingProperties as read-only or editable from the login
 * user's rights policy and then notifies the computers page. The policy is a framework shared
 * object, read again in OnSelect and in OnRequest. Help topics and the FAQ link are read from an
 * XML file in the data folder on the first help or FAQ click. Quick-launch actions send an
 * initWizard request to idComputers, and the users item moves the host to the users page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.UI;
using ConfigAlerts.PropertyPages;
using selmcrmi;
using CommonUtils;
using System.ComponentModel.Design;

namespace ConfigAlerts
{
    [PagePart()]
    public class AlertsPage : PageControl
    {
        /// <summary>
        /// Stays null until OnSelect or a "properties" request reads the shared login policy.
        /// </summary>
        private UserRightsPolicy userRights = null;
        /// <summary>
        /// Null means the topics file has not been loaded yet. After a load it holds the element
        /// text, or "" if the element is missing.
        /// </summary>
        private string helpTopicGeneral;
        /// <summary>
        /// HomeFolder followed by the HelpFile element text. This is the file that both branches of
        /// LaunchHelp open.
        /// </summary>
        private string helpFile;
        /// <summary>
        /// Passed to Process.Start on an FAQ click. When it is empty, nothing is started.
        /// </summary>
        private string faqLink;

        /// <summary>
        /// Holds the edit-options, recipient-settings and quick-launch links. Quick launch starts
        /// its own group.
        /// </summary>
        private ActionsNavigationPanel navCommonTasks;
        private ActionLinkLabel actionEditOptions;
        private ActionLinkLabel actionLinkLabelRecSettings;
        private ActionLinkLabel actionOpenQuickLaunch;

        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem editAlertingOptionsToolStripMenuItem;
        private TaskPadItem taskPadItem;
        private TaskPadHeaderNoLine taskPadHeaderNoLine;
        private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
        private ToolStripMenuItem editRecipientsSettingsToolStripMenuItem;
        /// <summary>
        /// Holds the help and FAQ links. Both of them load the help topics on first use.
        /// </summary>
        private CalvaTro.UI_Controls.ActionsNavigationPanelEx navHelp;
        private ActionLinkLabel actionLinkHelp;
        private ActionLinkLabel actionLinkFaq;
        /// <summary>
        /// Unlike the other task pad item, this one switches pages instead of opening the alerting
        /// dialog.
        /// </summary>
        private TaskPadItem taskPadItemUsers;

        public AlertsPage()
        {
            // Creates the controls and wires every event handler used below.
            InitializeComponent();
            // The renderer is set after InitializeComponent because the strip only exists once
            // that has run.
            contextMenuStrip.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
        }

        /// <summary>
        /// Numeric topics open by topic ID, and anything else is passed as a topic path.
        /// Convert.ToInt32 turns null into 0, so a null topic takes the ID branch.
        /// </summary>
        private void LaunchHelp(string topicId)
        {
            // For example, "1024" parses and opens by topic ID. "alerts.htm" throws
            // FormatException, and "99999999999" throws OverflowException, so both of those are
            // passed as a topic path.
            bool integralId = true;
            try
            {
                System.Convert.ToInt32(topicId);
            }
            catch
            {
                integralId = false;
            }

            if (integralId)
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
            else
                Help.ShowHelp(this, helpFile, topicId);
        }

        /// <summary>
        /// Read errors are only logged. The fields then stay null, so the next help or FAQ click
        /// tries the load again.
        /// </summary>
        private void LoadHelpTopics()
        {
            GlobalConfig cfg = new GlobalConfig();
            // The literal starts with a backslash, so DataFolder is expected to have no trailing
            // separator.
            string strFilePath = cfg.DataFolder + @"\toolcfg_helpTopics.xml";

            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                // A missing or malformed file throws here, before any field is assigned, so all
                // three fields keep their previous values.
                xmlDoc.Load(strFilePath);

                // The HelpFile value is added directly onto HomeFolder, so the file must supply
                // any path separator it needs.
                helpFile = cfg.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");
                helpTopicGeneral = GetHelpTopicValue(xmlDoc, "AlertingOptionsTopicId");
                faqLink = GetHelpTopicValue(xmlDoc, "FaqLink");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }

        }

        /// <summary>
        /// A missing element gives "" rather than null, so the callers' null checks won't reload
        /// the file for it.
        /// </summary>
        private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
        {
            // This is an absolute path under the HelpTopics root element. Only the first matching
            // element is read.
            XmlNode node = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
            if (node != null)
            {
                return node.InnerText;
            }

            return "";
        }

        private void editAlertingOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            taskPadItem_Clicked();    
        }


        /// <summary>
        /// Only "select" with the "properties" key is handled. The base handler is always called
        /// and the result is always null.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            // Any other method, or any other key, goes straight to the base handler.
            if (method == "select")
            {
                if (list != null && list.Length > 0 && list[0] is string)
                {
                    string key = (list[0] as string);

                    if (key == "properties")
                    {
                        // Rights are read again here because this request can arrive before
                        // OnSelect has set them.
                        userRights = Framework.GetSharedObject("loginUserRightsPolicy") as UserRightsPolicy;
                        if (list.Length > 1 && list[1] != null && list[1] is string)
                        {
                            string str = (list[1] as string);
                            // A case-insensitive "showSnmpTab" opens the dialog on the SNMP tab.
                            // Any other or missing second argument opens the plain dialog.
                            if (String.Compare(str, "showSnmpTab", true) == 0)
                            {
                                // This branch builds its own dialog instead of calling
                                // taskPadItem_Clicked. As a result, no closealertingnotification
                                // request is sent after the SNMP-tab dialog closes.
                                DAlertingProperties dlg = new DAlertingProperties();
                                dlg.SelectSnmpTab = true;
                                // The dialog is read-only unless the Write bit is set for
                                // Options.AlertingOptions.
                                dlg.IsReadOnly = !((userRights.GetRightPolicy("Options.AlertingOptions") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                                dlg.ShowDialog();
                            }
                            else
                            {
                                taskPadItem_Clicked();
                            }
                        }
                        else
                        {
                            taskPadItem_Clicked();
                        }
                    }
                }
            }

            // Runs only after any dialog above has closed, because ShowDialog blocks.
            base.OnRequest(senderId, method, list);

            return null;
        }

         
        public override void OnSelect()
        {

            // Pairs with the "unselected" audit entry written in OnLeave.
            EventsManagerAudit.AuditOperation.LogInfo("Alerting : module selected", "");

            // Rights are refreshed on every selection, so a changed login policy applies the next
            // time the page is shown.
            userRights = Framework.GetSharedObject("loginUserRightsPolicy") as UserRightsPolicy;

            base.OnSelect();
        }

        public override void OnLeave()
        {
            EventsManagerAudit.AuditOperation.LogInfo("Alerting : module unselected", "");
            base.OnLeave();
        }

        /// <summary>
        /// All edit links and menu items end up here, including the recipient ones. userRights must
        /// already be set by OnSelect or OnRequest.
        /// </summary>
        private void taskPadItem_Clicked()
        {
            DAlertingProperties dlg = new  DAlertingProperties();
            // Read-only unless the Write bit is set. For example, a policy value of 0 gives 0 &
            // Write = 0, which is not equal to Write, so IsReadOnly is true.
            dlg.IsReadOnly = !((userRights.GetRightPolicy("Options.AlertingOptions") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
            dlg.ShowDialog();
            // The computers page is told after the dialog closes; ShowDialog blocks until then.
            Framework.SendRequest("idConfigAlerts", "idComputers", "select", false, new object[] { "closealertingnotification" });
        }

        private void actionEditOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            taskPadItem_Clicked();
        }


        private void qsdMinimizedButton_buttonClick(object sender, EventArgs e)
        {
            // Sends the same initWizard request as the header's quick-launch button.
            Framework.SendRequest("idConfigAlerts", "idComputers", "select", false, new object[] { "initWizard" });

        }
        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            // The quick-launch link in the navigation panel also reaches this handler.
            Framework.SendRequest("idConfigAlerts", "idComputers", "select", false, new object[] { "initWizard" });            
        }

        private void actionOpenQuickLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            headerPanelBorder_ShowQLConsoleClick(sender, new EventArgs());
        }

        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            // Help failures are swallowed, so a missing help file shows nothing.
            try
            {
                if (helpTopicGeneral == null)
                {
                    LoadHelpTopics();
                }
                LaunchHelp(helpTopicGeneral);
            }
            catch
            {
                // no need to report
            }
        }

        private void actionLinkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reusing the header handler gives the link the same lazy loading and the same
            // swallowed failures.
            headerPanelBorder_ShowHelpClick(sender, new EventArgs());
        }

        private void actionLinkFaq_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Topics load on the first click, like help does.
            if (faqLink == null)
            {
                LoadHelpTopics();
            }
            // A missing FaqLink element gives "", so the click does nothing. Unlike help, this
            // call is not inside a try block.
            if (!String.IsNullOrEmpty(faqLink))
                Process.Start(faqLink);
        }

        private void taskPadItemUsers_Clicked()
        {
            // Moves to the users page rather than opening a dialog.
            Framework.SendRequest("idConfigAlerts", "idConfigUsers", "select", true, null);
        }

        private void actionLinkLabelRecSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            taskPadItem_Clicked();
        }

        private void editRecipientsSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            taskPadItem_Clicked();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // contextMenuStrip was created with components, so disposing the container
                // disposes the strip as well.
                if(components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertsPage));
            this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
            this.actionEditOptions = new CalvaTro.UI.ActionLinkLabel();
            this.actionLinkLabelRecSettings = new CalvaTro.UI.ActionLinkLabel();
            this.actionOpenQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editAlertingOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editRecipientsSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.taskPadItem = new CalvaTro.UI.TaskPadItem();
            this.taskPadHeaderNoLine = new CommonUtils.TaskPadHeaderNoLine();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.navHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
            this.actionLinkHelp = new CalvaTro.UI.ActionLinkLabel();
            this.actionLinkFaq = new CalvaTro.UI.ActionLinkLabel();
            this.taskPadItemUsers = new CalvaTro.UI.TaskPadItem();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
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
            this.panelPageContent.Controls.Add(this.taskPadItemUsers);
            this.panelPageContent.Controls.Add(this.taskPadItem);
            this.panelPageContent.Controls.Add(this.taskPadHeaderNoLine);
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
            this.navCommonTasks.ActionsList.Add(this.actionLinkLabelRecSettings);
            this.navCommonTasks.ActionsList.Add(this.actionOpenQuickLaunch);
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
            // actionLinkLabelRecSettings
            // 
            resources.ApplyResources(this.actionLinkLabelRecSettings, "actionLinkLabelRecSettings");
            this.actionLinkLabelRecSettings.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkLabelRecSettings.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelRecSettings.Name = "actionLinkLabelRecSettings";
            this.actionLinkLabelRecSettings.StartsGroup = false;
            this.actionLinkLabelRecSettings.TabStop = true;
            this.actionLinkLabelRecSettings.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelRecSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkLabelRecSettings_LinkClicked);
            //
            // actionOpenQuickLaunch
            // 
            resources.ApplyResources(this.actionOpenQuickLaunch, "actionOpenQuickLaunch");
            this.actionOpenQuickLaunch.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionOpenQuickLaunch.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionOpenQuickLaunch.Name = "actionOpenQuickLaunch";
            this.actionOpenQuickLaunch.StartsGroup = true;
            this.actionOpenQuickLaunch.TabStop = true;
            this.actionOpenQuickLaunch.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionOpenQuickLaunch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionOpenQuickLaunch_LinkClicked);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editAlertingOptionsToolStripMenuItem,
            this.editRecipientsSettingsToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // editAlertingOptionsToolStripMenuItem
            // 
            this.editAlertingOptionsToolStripMenuItem.Name = "editAlertingOptionsToolStripMenuItem";
            resources.ApplyResources(this.editAlertingOptionsToolStripMenuItem, "editAlertingOptionsToolStripMenuItem");
            this.editAlertingOptionsToolStripMenuItem.Click += new System.EventHandler(this.editAlertingOptionsToolStripMenuItem_Click);
            // 
            // editRecipientsSettingsToolStripMenuItem
            // 
            this.editRecipientsSettingsToolStripMenuItem.Name = "editRecipientsSettingsToolStripMenuItem";
            resources.ApplyResources(this.editRecipientsSettingsToolStripMenuItem, "editRecipientsSettingsToolStripMenuItem");
            this.editRecipientsSettingsToolStripMenuItem.Click += new System.EventHandler(this.editRecipientsSettingsToolStripMenuItem_Click);
            // 
            // taskPadItem
            // 
            this.taskPadItem.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.taskPadItem , "taskPadItem");
           this.taskPadItem.DescriptionColor = System.Drawing.Color.Black;
            this.taskPadItem.DescriptionFont = new System.Drawing.Font("Verdana", 8F);
            this.taskPadItem.HotTrack = false;
            this.taskPadItem.ImageMain = ((System.Drawing.Bitmap)(resources.GetObject("taskPadItem.ImageMain")));
            this.taskPadItem.MaximumDescriptionWidth = 800;
            this.taskPadItem.MinimumSize = new System.Drawing.Size(100, 50);
            this.taskPadItem.Name = "taskPadItem";
            this.taskPadItem.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.taskPadItem.TitleFont = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.taskPadItem.Clicked += new CalvaTro.UI.TaskPadItem.ClickedDelegate(this.taskPadItem_Clicked);
            // 
            // taskPadHeaderNoLine
            // 
            this.taskPadHeaderNoLine.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.taskPadHeaderNoLine ,  "taskPadHeaderNoLine");
            this.taskPadHeaderNoLine.Name = "taskPadHeaderNoLine";
            this.taskPadHeaderNoLine.TabStop = false;
            // 
            // headerPanelBorder
            // 
            this.headerPanelBorder.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.headerPanelBorder  ,  "headerPanelBorder");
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
            // taskPadItemUsers
            // 
            this.taskPadItemUsers.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.taskPadItemUsers , "taskPadItemUsers");
            this.taskPadItemUsers.DescriptionColor = System.Drawing.Color.Black;
            this.taskPadItemUsers.DescriptionFont = new System.Drawing.Font("Verdana", 8F);
            this.taskPadItemUsers.HotTrack = false;
            this.taskPadItemUsers.ImageMain = ConfigAlerts.Properties.Resources.User32;
            this.taskPadItemUsers.MaximumDescriptionWidth = 800;
            this.taskPadItemUsers.MinimumSize = new System.Drawing.Size(100, 50);
            this.taskPadItemUsers.Name = "taskPadItemUsers";
            this.taskPadItemUsers.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.taskPadItemUsers.TitleFont = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.taskPadItemUsers.Clicked += new CalvaTro.UI.TaskPadItem.ClickedDelegate(this.taskPadItemUsers_Clicked);
            // 
            // AlertsPage
            // 
            this.Caption = "Alerting Options";
            this.ContextMenuStrip = this.contextMenuStrip;
            this.ID = "idAlerts";
            this.Name = "AlertsPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
