/*
 * Provides the Defaults page of the framework, which opens the DEditDefaults dialog and shows
 * help. Selecting the page loads the login user's rights policy and writes an audit entry. The
 * page links, the context menu, the task pad item and an external "select" request with
 * "properties" all open the dialog. The dialog opens read-only unless the user has both Modify and
 * View rights. Help settings are read from an XML file on first use. Quick-launch sends a select
 * request with "initWizard" to the page with id idComputers.
 */
using System;
using CalvaTro;
using CalvaTro.UI;
using System.Windows.Forms;
using selmcrmi;
using CommonUtils;
using CalvaTro.UI.ToolStrips;
using System.Xml;
using EventsManagerAudit;

namespace ConfigDefaultArchiving
{
    [PagePart]
    public partial class DefaultPage : PageControl
    {

        /// <summary>
        /// Set in OnSelect or OnRequest. actionEditDefaults_LinkClicked reads it, so one of those
        /// must run before the dialog is opened.
        /// </summary>
        UserRightsPolicy userRights;

        private string helpTopicGeneral;
        private string helpFile;
        private string faqLink;

        public DefaultPage()
        {
            InitializeComponent();
            menuTree.Renderer = new ContextMenuStripRenderer();
        }

        public override void OnSelect()
        {
            userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
            AuditOperation.LogInfo("Default classification: module selected");
 
            base.OnSelect();
        }

        public override object OnRequest(string senderId, string method, params object[] list)
        {
            if (method == "select" && list.Length > 0 && list[0] is string)
            {
                string toEdit = list[0] as string;
                switch (toEdit)
                {
                    case "properties":
                        // Loads the rights here as well, because this request can arrive before
                        // OnSelect has run.
                        userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
                        actionEditDefaults_LinkClicked(null, null);
                        break;

                }
            }
            return null;
        }

        public override void OnLeave()
        {
            AuditOperation.LogInfo("Default classification: module unselected");
 
            base.OnLeave();
        }

        #region Actions events

        private void actionEditDefaults_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DEditDefaults dgDefaults = new DEditDefaults();

            // The page is editable only when both flags survive the mask. For example, View alone
            // gives View, which does not equal Modify|View, so the dialog opens read-only.
            dgDefaults.IsReadOnly = !((userRights.GetRightPolicy("Options.DefaultClassificationActions") & (UserRightsPolicy.RightPolicy.Modify | UserRightsPolicy.RightPolicy.View)) == (UserRightsPolicy.RightPolicy.Modify | UserRightsPolicy.RightPolicy.View));
            dgDefaults.ShowDialog();
        }
        
        private void mnuEdit_Click(object sender, EventArgs e)
        {
            actionEditDefaults_LinkClicked(sender, null);

        }
        
        private void taskPadItem_Clicked()
        {
            actionEditDefaults_LinkClicked(null, null);
        }

        #endregion

        #region Help

        private void LaunchHelp(string topicId)
        {
            bool numberId = true;
            try
            {
                // Any topic that does not parse as an integer throws, which selects the keyword
                // overload. For example, "1200" is opened as a topic id, while "intro.htm" is
                // passed as a keyword.
                int tmp = Convert.ToInt32(topicId);
            }
            catch
            {
                numberId = false;
            }
            if (numberId)
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
            else
                Help.ShowHelp(this, helpFile, topicId);
        }

        private void LoadHelpTopics()
        {
            GlobalConfig config = new GlobalConfig();
            string xmlFileName = config.DataFolder + "\\" + "toolcfg_helpTopics.xml";
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external references in the file are not fetched while it loads.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(xmlFileName);
                
                // HomeFolder and the stored value are joined directly, with no separator added.
                helpFile = config.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");
                helpTopicGeneral = GetHelpTopicValue(xmlDoc, "DefaultClassificationId");
                faqLink = GetHelpTopicValue(xmlDoc, "FaqLink");
                            
            }
            catch (Exception e)
            {
                // On failure the fields keep their earlier values. A null topic or FAQ link causes
                // the next click to try loading again.
                LANDETROLog.LogError(e.Message);
            }
        }

        private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
        {
            XmlNode node = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
            if (node != null)
                return node.InnerText;
            else
                return "";
        }

        #endregion

        private void qsdMinimizedButton_buttonClick(object sender, EventArgs e)
        {
            Framework.SendRequest("idConfigCustomLogs", "idComputers", "select", false, new object[] { "initWizard" });
        }

        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            // Sends the same request as the minimized-button handler above.
            Framework.SendRequest("idConfigCustomLogs", "idComputers", "select", false, new object[] { "initWizard" });
        }

        private void actionQuickLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            headerPanelBorder_ShowQLConsoleClick(sender, new EventArgs());
        }

        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            try
            {
                // Loads the help settings lazily on the first request. Any exception from loading
                // or showing help is discarded.
                if (helpTopicGeneral == null)
                    LoadHelpTopics();
                LaunchHelp(helpTopicGeneral);
            }
            catch
            {
            }
        }

        private void actionLinkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            headerPanelBorder_ShowHelpClick(sender, new EventArgs());
        }

        private void actionLinkFAQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (faqLink == null)
                LoadHelpTopics();
            // An empty link, whether from a missing element or a failed load, opens nothing.
            if (!string.IsNullOrEmpty(faqLink))
                System.Diagnostics.Process.Start(faqLink);
        }
  
    }
}
