/*
 * Runs the auto-discovery credentials page. The task pad item, the "Edit" link, the context menu
 * item and a "properties" select request all open the DADiscoveryCredentials dialog through
 * EditAutoDiscoverySettings. That method makes the dialog read-only unless the logged-in user's
 * policy grants write on "Options.Audit". The policy is taken from the framework's shared objects
 * when the page is selected. The quick-launch link and the header button both send the same select
 * request to another page.
 */
using System;
using System.Windows.Forms;

using CalvaTro;
using CalvaTro.UI;
using CalvaTro.Navigation;
using CommonUtils;
using CommonUtils.PropertyPage;

namespace ConfigAutoDiscoveryCredentials
{
    [PagePart]
    public partial class ConfigADiscoveryCredentialsPage : PageControl
    {
        /// <summary>
        /// Filled by OnSelect or by a "properties" request. EditAutoDiscoverySettings reads it, so
        /// one of these must run before the dialog opens.
        /// </summary>
        private UserRightsPolicy userRights;


        public ConfigADiscoveryCredentialsPage()
        {
            InitializeComponent();
        }

        #region Events
        private void actionLinkEditADCredentials_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EditAutoDiscoverySettings();
        }
        #endregion

        #region Methods
        public override void OnSelect()
        {
            Framework.SetStatusBar("", -1, false);
            userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
            base.OnSelect();
        }
        /// <summary>
        /// Acts only when method is "select" and the first argument is the string "properties".
        /// Every other request is ignored, and null is always returned.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            if (method == "select")
            {
                if (list.Length > 0 && list[0] is string)
                {
                    string cmd = list[0] as string;
                    if (cmd == "properties")
                    {
                        // Reads the policy again here so the rights check has a value even if this
                        // request arrives without OnSelect having run.
                        userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
                        EditAutoDiscoverySettings();
                    }
                }
            }
            return null;
        }
        public override void OnLeave()
        {
            base.OnLeave();
        }

        #region Change of auto-discovery settings
        private void EditAutoDiscoverySettings()
        {
            DADiscoveryCredentials f = new DADiscoveryCredentials();
            // Read-only unless the Write bit is set in the "Options.Audit" rights. Masking with
            // Write leaves Write only when that bit is present, so a policy holding Write plus
            // other bits is still editable.
            f.IsReadOnly = ((userRights.GetRightPolicy("Options.Audit") & CalvaTro.RightOptions.Write) != CalvaTro.RightOptions.Write);
            f.ShowDialog();
        }
        #endregion
        #endregion

        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
        }

        #region Quick-launch console
        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            Framework.SendRequest("idConfigAudit", "idComputers", "select", false, "initWizard");
        }
        #endregion


        private void taskPadItem_Clicked()
        {
            EditAutoDiscoverySettings();
        }

        private void actionLinkQuickLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reuses the header button's handler so both entry points send the same request.
            headerPanelBorder_ShowQLConsoleClick(sender, new EventArgs());
        }

        private void toolStripEditAD_Click(object sender, EventArgs e)
        {
            EditAutoDiscoverySettings();
        }

    }
}
