/*
 * Shows a stored web archive about the WAN connector in an embedded browser, next to a help panel
 * that starts hidden. The constructor builds the controls first, then points the browser at a file
 * under the global data folder. Header clicks either show a no-help message or send a "select"
 * request to "idComputers".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CalvaTro;
using CalvaTro.UI;
using CalvaTro.UI_Controls;
using selmcrmi;
using CommonUtils;
using CommonUtils.Panels;

namespace ConfigWanConnector
{
    [PagePartAttribute]
    public class WanConnectorPage : PageControl
    {
        private IContainer components = null;
        private ActionsNavigationPanelEx actionsNavigationPanelExHelp;
        private ActionLinkLabel lblWanConnectorHelp;
        private WebBrowser webBrowser;
        HeaderPanelBorder headerPanelBorder;

        public WanConnectorPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates webBrowser.
            webBrowser.Navigate(LoadPagePath());
        }

        private string LoadPagePath()
        {
            GlobalConfig Config = new GlobalConfig();
            // A DataFolder of X yields X\Templates\wanConnector.mht.
            string path = Config.DataFolder + @"\Templates\wanConnector.mht";
            return path;
        }

        private void qsdMinimizedButton1_buttonClick(object sender, EventArgs e)
        {
            Framework.SendRequest(this.ID, "idComputers", "select", false, new object[] { "initWizard" });
        }

        /// <summary>
        /// Sends the same request with "initWizard" as its single argument.
        /// </summary>
        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            Framework.SendRequest(this.ID, "idComputers", "select", false, new object[] { "initWizard" });
        }

        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            CommonUtils.MsgBox.Show(ConfigWanConnector.Properties.Resources.NoHelp, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so only the base disposal runs here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WanConnectorPage));
            this.actionsNavigationPanelExHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
            this.lblWanConnectorHelp = new CalvaTro.UI.ActionLinkLabel();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.actionsNavigationPanelExHelp);
            this.navigationControl.Size = new System.Drawing.Size(232, 317);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.actionsNavigationPanelExHelp, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(this.webBrowser);
            this.panelPageContent.Controls.Add(this.headerPanelBorder);
            this.panelPageContent.Size = new System.Drawing.Size(397, 317);
            // 
            // splitter
            // 
            this.splitter.Size = new System.Drawing.Size(3, 317);
            // 
            // actionsNavigationPanelExHelp
            // 
            this.actionsNavigationPanelExHelp.ActionsList.Add(this.lblWanConnectorHelp);
            this.actionsNavigationPanelExHelp.BackColor = System.Drawing.SystemColors.Window;
            this.actionsNavigationPanelExHelp.Dock = System.Windows.Forms.DockStyle.Top;
            this.actionsNavigationPanelExHelp.Image = ((System.Drawing.Image)(resources.GetObject("actionsNavigationPanelExHelp.Image")));
            this.actionsNavigationPanelExHelp.Location = new System.Drawing.Point(0, 8);
            this.actionsNavigationPanelExHelp.Name = "actionsNavigationPanelExHelp";
            this.actionsNavigationPanelExHelp.Size = new System.Drawing.Size(232, 123);
            this.actionsNavigationPanelExHelp.TabIndex = 3;
            this.actionsNavigationPanelExHelp.Title = "Help:";
            this.actionsNavigationPanelExHelp.Visible = false;
            // 
            // lblWanConnectorHelp
            // 
            this.lblWanConnectorHelp.AutoSize = true;
            this.lblWanConnectorHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblWanConnectorHelp.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblWanConnectorHelp.Location = new System.Drawing.Point(10, 5);
            this.lblWanConnectorHelp.Name = "lblWanConnectorHelp";
            this.lblWanConnectorHelp.Size = new System.Drawing.Size(125, 13);
            this.lblWanConnectorHelp.StartsGroup = false;
            this.lblWanConnectorHelp.TabIndex = 0;
            this.lblWanConnectorHelp.TabStop = true;
            this.lblWanConnectorHelp.Text = "About WAN Connector...";
            this.lblWanConnectorHelp.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 28);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(397, 289);
            this.webBrowser.TabIndex = 0;
            // 
            // headerPanelBorder
            // 
            this.headerPanelBorder.BackColor = System.Drawing.Color.White;
            this.headerPanelBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanelBorder.Location = new System.Drawing.Point(0, 0);
            this.headerPanelBorder.Name = "headerPanelBorder";
            this.headerPanelBorder.Size = new System.Drawing.Size(397, 28);
            this.headerPanelBorder.TabIndex = 1;
            this.headerPanelBorder.ShowHelpClick += new System.EventHandler(this.headerPanelBorder_ShowHelpClick);
            this.headerPanelBorder.ShowQLConsoleClick += new System.EventHandler(this.headerPanelBorder_ShowQLConsoleClick);
            // 
            // WanConnectorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WanConnectorPage";
            this.Size = new System.Drawing.Size(632, 317);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
