namespace ConfigAutoDiscoveryCredentials
{
    partial class ConfigADiscoveryCredentialsPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
            this.actionLinkEditADCredentials = new CalvaTro.UI.ActionLinkLabel();
            this.actionLinkQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
            this.taskPadItem = new CalvaTro.UI.TaskPadItem();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripEditAD = new System.Windows.Forms.ToolStripMenuItem();
            this.taskPadHeaderNoLine1 = new CommonUtils.TaskPadHeaderNoLine();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.navCommonTasks);
            this.navigationControl.Size = new System.Drawing.Size(232, 335);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(this.taskPadItem);
            this.panelPageContent.Controls.Add(this.taskPadHeaderNoLine1);
            this.panelPageContent.Controls.Add(this.headerPanelBorder);
            this.panelPageContent.Size = new System.Drawing.Size(565, 335);
            // 
            // splitter
            // 
            this.splitter.Size = new System.Drawing.Size(3, 335);
            // 
            // navCommonTasks
            // 
            this.navCommonTasks.ActionsList.Add(this.actionLinkEditADCredentials);
            this.navCommonTasks.ActionsList.Add(this.actionLinkQuickLaunch);
            this.navCommonTasks.BackColor = System.Drawing.SystemColors.Window;
            this.navCommonTasks.Dock = System.Windows.Forms.DockStyle.Top;
            this.navCommonTasks.Location = new System.Drawing.Point(0, 8);
            this.navCommonTasks.Name = "navCommonTasks";
            this.navCommonTasks.Size = new System.Drawing.Size(232, 126);
            this.navCommonTasks.TabIndex = 3;
            this.navCommonTasks.Title = "Common Tasks:";
            // 
            // actionLinkEditADCredentials
            // 
            this.actionLinkEditADCredentials.AutoSize = true;
            this.actionLinkEditADCredentials.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkEditADCredentials.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkEditADCredentials.Location = new System.Drawing.Point(10, 5);
            this.actionLinkEditADCredentials.Name = "actionLinkEditADCredentials";
            this.actionLinkEditADCredentials.Size = new System.Drawing.Size(157, 13);
            this.actionLinkEditADCredentials.StartsGroup = false;
            this.actionLinkEditADCredentials.TabIndex = 0;
            this.actionLinkEditADCredentials.TabStop = true;
            this.actionLinkEditADCredentials.Text = "Edit auto-discovery credentials..";
            this.actionLinkEditADCredentials.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkEditADCredentials.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkEditADCredentials_LinkClicked);
            // 
            // actionLinkQuickLaunch
            // 
            this.actionLinkQuickLaunch.AutoSize = true;
            this.actionLinkQuickLaunch.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkQuickLaunch.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkQuickLaunch.Location = new System.Drawing.Point(10, 25);
            this.actionLinkQuickLaunch.Name = "actionLinkQuickLaunch";
            this.actionLinkQuickLaunch.Size = new System.Drawing.Size(153, 13);
            this.actionLinkQuickLaunch.StartsGroup = true;
            this.actionLinkQuickLaunch.TabIndex = 1;
            this.actionLinkQuickLaunch.TabStop = true;
            this.actionLinkQuickLaunch.Text = "Open Quick Launch Console...";
            this.actionLinkQuickLaunch.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkQuickLaunch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkQuickLaunch_LinkClicked);
            // 
            // taskPadItem
            // 
            this.taskPadItem.BackColor = System.Drawing.Color.White;
            this.taskPadItem.Description = "Here you can edit the default auto-discovery credentials";
            this.taskPadItem.DescriptionColor = System.Drawing.Color.Black;
            this.taskPadItem.DescriptionFont = new System.Drawing.Font("Verdana", 8F);
            this.taskPadItem.Dock = System.Windows.Forms.DockStyle.Top;
            this.taskPadItem.HotTrack = false;
            this.taskPadItem.ImageMain = global::ConfigAutoDiscoveryCredentials.Properties.Resources.keymgr_100_1;
            this.taskPadItem.Location = new System.Drawing.Point(0, 78);
            this.taskPadItem.MaximumDescriptionWidth = 800;
            this.taskPadItem.MinimumSize = new System.Drawing.Size(100, 50);
            this.taskPadItem.Name = "taskPadItem";
            this.taskPadItem.Padding = new System.Windows.Forms.Padding(13);
            this.taskPadItem.Size = new System.Drawing.Size(565, 58);
            this.taskPadItem.TabIndex = 26;
            this.taskPadItem.Title = "Edit auto-discovery credentials...";
            this.taskPadItem.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.taskPadItem.TitleFont = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.taskPadItem.Clicked += new CalvaTro.UI.TaskPadItem.ClickedDelegate(this.taskPadItem_Clicked);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripEditAD});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(234, 26);
            // 
            // toolStripEditAD
            // 
            this.toolStripEditAD.Name = "toolStripEditAD";
            this.toolStripEditAD.Size = new System.Drawing.Size(233, 22);
            this.toolStripEditAD.Text = "&Edit auto-discovery credentials";
            this.toolStripEditAD.Click += new System.EventHandler(this.toolStripEditAD_Click);
            // 
            // taskPadHeaderNoLine1
            // 
            this.taskPadHeaderNoLine1.BackColor = System.Drawing.Color.White;
            this.taskPadHeaderNoLine1.Dock = System.Windows.Forms.DockStyle.Top;
            this.taskPadHeaderNoLine1.Location = new System.Drawing.Point(0, 28);
            this.taskPadHeaderNoLine1.Name = "taskPadHeaderNoLine1";
            this.taskPadHeaderNoLine1.Size = new System.Drawing.Size(565, 50);
            this.taskPadHeaderNoLine1.TabIndex = 25;
            this.taskPadHeaderNoLine1.TabStop = false;
            this.taskPadHeaderNoLine1.Title = "Auto-discovery credentials";
            // 
            // headerPanelBorder
            // 
            this.headerPanelBorder.BackColor = System.Drawing.Color.White;
            this.headerPanelBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanelBorder.Location = new System.Drawing.Point(0, 0);
            this.headerPanelBorder.Name = "headerPanelBorder";
            this.headerPanelBorder.Size = new System.Drawing.Size(565, 28);
            this.headerPanelBorder.TabIndex = 24;
            this.headerPanelBorder.ShowHelpClick += new System.EventHandler(this.headerPanelBorder_ShowHelpClick);
            this.headerPanelBorder.ShowQLConsoleClick += new System.EventHandler(this.headerPanelBorder_ShowQLConsoleClick);
            // 
            // ConfigADiscoveryCredentialsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Name = "ConfigADiscoveryCredentialsPage";
            this.Size = new System.Drawing.Size(800, 335);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CalvaTro.UI.TaskPadItem taskPadItem;
        private CommonUtils.TaskPadHeaderNoLine taskPadHeaderNoLine1;
        private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
        private CalvaTro.UI.ActionsNavigationPanel navCommonTasks;
        private CalvaTro.UI.ActionLinkLabel actionLinkEditADCredentials;
        private CalvaTro.UI.ActionLinkLabel actionLinkQuickLaunch;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripEditAD;
    }
}
