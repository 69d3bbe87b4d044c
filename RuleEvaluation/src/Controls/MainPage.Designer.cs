namespace RuleEvaluation.Controls
{
    partial class MainPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainPage));
            System.Windows.Forms.ListViewGroup listViewGroupFM = new System.Windows.Forms.ListViewGroup("Exact Matches", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroupPM = new System.Windows.Forms.ListViewGroup("Partial Matches", System.Windows.Forms.HorizontalAlignment.Left);
            this.pnlContent = new System.Windows.Forms.Panel();
            this.pnlHeader = new CommonUtils.Panels.HeaderPanelBorder();
            this.cmRules = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.goToTheRuleSetOfTheSelectedRuleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewRuleActionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblMatchingRulesPrompt = new System.Windows.Forms.Label();
            this.pbMathingRules = new System.Windows.Forms.PictureBox();
            this.pnlLogType = new CalvaTro.UI.NavigationPanel();
            this.pnlEvents = new CalvaTro.UI.NavigationPanel();
            this.pnlEventParameters = new System.Windows.Forms.Panel();
            this.btnEvaluate = new System.Windows.Forms.Button();
            this.pnlActions = new CalvaTro.UI.ActionsNavigationPanel();
            this.alEditRule = new CalvaTro.UI.ActionLinkLabel();
            this.alGoToRuleSet = new CalvaTro.UI.ActionLinkLabel();
            this.alViewRuleActions = new CalvaTro.UI.ActionLinkLabel();
            this.pnlHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
            this.cbLogType = new ComboBoxEx();
            this.lvRules = new ListViewEx();
            this.chRule = new System.Windows.Forms.ColumnHeader();
            this.chRuleSet = new System.Windows.Forms.ColumnHeader();
            this.chActions = new System.Windows.Forms.ColumnHeader();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.cmRules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbMathingRules)).BeginInit();
            this.pnlLogType.SuspendLayout();
            this.pnlEvents.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.AutoScroll = false;
            this.navigationControl.Controls.Add( this.pnlHelp );
            this.navigationControl.Controls.Add( this.pnlActions );
            this.navigationControl.Controls.Add( this.pnlEvents );
            this.navigationControl.Controls.Add( this.pnlLogType );
            this.navigationControl.MinimumSize = new System.Drawing.Size(420, 0);
            this.navigationControl.Size = new System.Drawing.Size(420, 600);
            this.navigationControl.Controls.SetChildIndex( this.panelPlaceHolder, 0 );
            this.navigationControl.Controls.SetChildIndex( this.pnlLogType, 0 );
            this.navigationControl.Controls.SetChildIndex( this.pnlEvents, 0 );
            this.navigationControl.Controls.SetChildIndex( this.pnlActions, 0 );
            this.navigationControl.Controls.SetChildIndex( this.pnlHelp, 0 );
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add( this.pnlContent );
            this.panelPageContent.Location = new System.Drawing.Point(423, 0);
            this.panelPageContent.Size = new System.Drawing.Size(377, 600);
            // 
            // panelPlaceHolder
            // 
            this.panelPlaceHolder.Size = new System.Drawing.Size(420, 8);
            // 
            // splitter
            // 
            this.splitter.Location = new System.Drawing.Point(420, 0);
            this.splitter.Size = new System.Drawing.Size(3, 600);
            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add( this.pnlHeader );
            this.pnlContent.Controls.Add( this.lvRules );
            this.pnlContent.Controls.Add( this.lblMatchingRulesPrompt );
            this.pnlContent.Controls.Add( this.pbMathingRules );
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(377, 600);
            this.pnlContent.TabIndex = 0;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(377, 36);
            this.pnlHeader.TabIndex = 19;
            this.pnlHeader.ShowHelpClick += new System.EventHandler(this.pnlHeader_ShowHelpClick);
            this.pnlHeader.ShowQLConsoleClick += new System.EventHandler(this.pnlHeader_ShowQLConsoleClick);
            // 
            // cmRules
            // 
            this.cmRules.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.goToTheRuleSetOfTheSelectedRuleToolStripMenuItem,
            this.viewRuleActionsToolStripMenuItem,
            this.toolStripMenuItem1,
            this.propertiesToolStripMenuItem} );
            this.cmRules.Name = "cmRules";
            this.cmRules.Size = new System.Drawing.Size(268, 76);
            this.cmRules.Opening += new System.ComponentModel.CancelEventHandler(this.cmRules_Opening);
            // 
            // goToTheRuleSetOfTheSelectedRuleToolStripMenuItem
            // 
            this.goToTheRuleSetOfTheSelectedRuleToolStripMenuItem.Name = "goToTheRuleSetOfTheSelectedRuleToolStripMenuItem";
            this.goToTheRuleSetOfTheSelectedRuleToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.goToTheRuleSetOfTheSelectedRuleToolStripMenuItem.Text = "&Go to the rule set of the selected rule";
            this.goToTheRuleSetOfTheSelectedRuleToolStripMenuItem.Click += new System.EventHandler(this.goToTheRuleSetOfTheSelectedRuleToolStripMenuItem_Click);
            // 
            // viewRuleActionsToolStripMenuItem
            // 
            this.viewRuleActionsToolStripMenuItem.Name = "viewRuleActionsToolStripMenuItem";
            this.viewRuleActionsToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.viewRuleActionsToolStripMenuItem.Text = "&View Rule Actions";
            this.viewRuleActionsToolStripMenuItem.Click += new System.EventHandler(this.viewRuleActionsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(264, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.propertiesToolStripMenuItem.Text = "&Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.editRuleToolStripMenuItem_Click);
            // 
            // lblMatchingRulesPrompt
            // 
            this.lblMatchingRulesPrompt.AutoSize = true;
            this.lblMatchingRulesPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMatchingRulesPrompt.Location = new System.Drawing.Point(55, 42);
            this.lblMatchingRulesPrompt.Name = "lblMatchingRulesPrompt";
            this.lblMatchingRulesPrompt.Size = new System.Drawing.Size(140, 24);
            this.lblMatchingRulesPrompt.TabIndex = 17;
            this.lblMatchingRulesPrompt.Text = "Matching Rules";
            // 
            // pbMathingRules
            // 
            this.pbMathingRules.Image = global::RuleEvaluation.Properties.Resources.SearchWindowsItems;
            this.pbMathingRules.Location = new System.Drawing.Point(16, 42);
            this.pbMathingRules.Name = "pbMathingRules";
            this.pbMathingRules.Size = new System.Drawing.Size(28, 31);
            this.pbMathingRules.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbMathingRules.TabIndex = 16;
            this.pbMathingRules.TabStop = false;
            // 
            // pnlLogType
            // 
            this.pnlLogType.BackColor = System.Drawing.SystemColors.Window;
            this.pnlLogType.Controls.Add( this.cbLogType );
            this.pnlLogType.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLogType.Location = new System.Drawing.Point(0, 8);
            this.pnlLogType.Name = "pnlLogType";
            this.pnlLogType.Size = new System.Drawing.Size(420, 64);
            this.pnlLogType.TabIndex = 15;
            this.pnlLogType.Title = "Log Type:";
            // 
            // pnlEvents
            // 
            this.pnlEvents.AutoScroll = true;
            this.pnlEvents.BackColor = System.Drawing.SystemColors.Window;
            this.pnlEvents.Controls.Add( this.pnlEventParameters );
            this.pnlEvents.Controls.Add( this.btnEvaluate );
            this.pnlEvents.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlEvents.Location = new System.Drawing.Point(0, 72);
            this.pnlEvents.Name = "pnlEvents";
            this.pnlEvents.Size = new System.Drawing.Size(420, 320);
            this.pnlEvents.TabIndex = 16;
            this.pnlEvents.Title = "Event Parameters:";
            // 
            // pnlEventParameters
            // 
            this.pnlEventParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlEventParameters.Location = new System.Drawing.Point(11, 31);
            this.pnlEventParameters.Name = "pnlEventParameters";
            this.pnlEventParameters.Size = new System.Drawing.Size(398, 254);
            this.pnlEventParameters.TabIndex = 5;
            // 
            // btnEvaluate
            // 
            this.btnEvaluate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEvaluate.Location = new System.Drawing.Point(322, 291);
            this.btnEvaluate.Name = "btnEvaluate";
            this.btnEvaluate.Size = new System.Drawing.Size(81, 23);
            this.btnEvaluate.TabIndex = 6;
            this.btnEvaluate.Text = "Evaluate";
            this.btnEvaluate.UseVisualStyleBackColor = true;
            this.btnEvaluate.Click += new System.EventHandler(this.btnEvaluate_Click);
            // 
            // pnlActions
            // 
            this.pnlActions.ActionsList.Add( this.alEditRule );
            this.pnlActions.ActionsList.Add( this.alGoToRuleSet );
            this.pnlActions.ActionsList.Add( this.alViewRuleActions );
            this.pnlActions.BackColor = System.Drawing.SystemColors.Window;
            this.pnlActions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlActions.Location = new System.Drawing.Point(0, 392);
            this.pnlActions.Name = "pnlActions";
            this.pnlActions.Size = new System.Drawing.Size(420, 80);
            this.pnlActions.TabIndex = 14;
            this.pnlActions.Title = "Actions:";
            // 
            // alEditRule
            // 
            this.alEditRule.AutoSize = true;
            this.alEditRule.Enabled = false;
            this.alEditRule.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.alEditRule.LinkColor = System.Drawing.Color.RoyalBlue;
            this.alEditRule.Location = new System.Drawing.Point(10, 5);
            this.alEditRule.Name = "alEditRule";
            this.alEditRule.Size = new System.Drawing.Size(59, 13);
            this.alEditRule.StartsGroup = false;
            this.alEditRule.TabIndex = 0;
            this.alEditRule.TabStop = true;
            this.alEditRule.Text = "Edit Rule...";
            this.alEditRule.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.alEditRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alEditRule_LinkClicked);
            // 
            // alGoToRuleSet
            // 
            this.alGoToRuleSet.AutoSize = true;
            this.alGoToRuleSet.Enabled = false;
            this.alGoToRuleSet.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.alGoToRuleSet.LinkColor = System.Drawing.Color.RoyalBlue;
            this.alGoToRuleSet.Location = new System.Drawing.Point(10, 20);
            this.alGoToRuleSet.Name = "alGoToRuleSet";
            this.alGoToRuleSet.Size = new System.Drawing.Size(181, 13);
            this.alGoToRuleSet.StartsGroup = false;
            this.alGoToRuleSet.TabIndex = 1;
            this.alGoToRuleSet.TabStop = true;
            this.alGoToRuleSet.Text = "Open the rule set of the selected rule";
            this.alGoToRuleSet.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.alGoToRuleSet.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alGoToRuleSet_LinkClicked);
            // 
            // alViewRuleActions
            // 
            this.alViewRuleActions.AutoSize = true;
            this.alViewRuleActions.Enabled = false;
            this.alViewRuleActions.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.alViewRuleActions.LinkColor = System.Drawing.Color.RoyalBlue;
            this.alViewRuleActions.Location = new System.Drawing.Point(10, 35);
            this.alViewRuleActions.Name = "alViewRuleActions";
            this.alViewRuleActions.Size = new System.Drawing.Size(102, 13);
            this.alViewRuleActions.StartsGroup = false;
            this.alViewRuleActions.TabIndex = 2;
            this.alViewRuleActions.TabStop = true;
            this.alViewRuleActions.Text = "View Rule Actions...";
            this.alViewRuleActions.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.alViewRuleActions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alViewRuleActions_LinkClicked);
            // 
            // pnlHelp
            // 
            this.pnlHelp.BackColor = System.Drawing.SystemColors.Window;
            this.pnlHelp.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHelp.Image = ((System.Drawing.Image)(resources.GetObject("pnlHelp.Image")));
            this.pnlHelp.Location = new System.Drawing.Point(0, 472);
            this.pnlHelp.Name = "pnlHelp";
            this.pnlHelp.Size = new System.Drawing.Size(420, 80);
            this.pnlHelp.TabIndex = 17;
            this.pnlHelp.Title = "Help";
            // 
            // cbLogType
            // 
            this.cbLogType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLogType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbLogType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogType.FormattingEnabled = true;
            this.cbLogType.Items.AddRange( new object[] {
            "Windows Events Logs",
            "W3C Logs",
            "Syslog",
            "SNMP Traps Logs",
            "Microsoft SQL Server Audit"} );
            this.cbLogType.Location = new System.Drawing.Point(11, 31);
            this.cbLogType.Name = "cbLogType";
            this.cbLogType.Size = new System.Drawing.Size(398, 21);
            this.cbLogType.TabIndex = 12;
            this.cbLogType.SelectedIndexChanged += new System.EventHandler(this.cbLogType_SelectedIndexChanged);
            // 
            // lvRules
            // 
            this.lvRules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvRules.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvRules.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.chRule,
            this.chRuleSet,
            this.chActions} );
            this.lvRules.ContextMenuStrip = this.cmRules;
            this.lvRules.FullRowSelect = true;
            listViewGroupFM.Header = "Exact Matches";
            listViewGroupFM.Name = "lvgFullMatches";
            listViewGroupPM.Header = "Partial Matches";
            listViewGroupPM.Name = "lvgPartialMatches";
            this.lvRules.Groups.AddRange( new System.Windows.Forms.ListViewGroup[] {
            listViewGroupFM,
            listViewGroupPM} );
            this.lvRules.HideSelection = false;
            this.lvRules.Location = new System.Drawing.Point(13, 88);
            this.lvRules.MultiSelect = false;
            this.lvRules.Name = "lvRules";
            this.lvRules.OwnerDraw = true;
            this.lvRules.ShowItemToolTips = true;
            this.lvRules.Size = new System.Drawing.Size(351, 499);
            this.lvRules.TabIndex = 18;
            this.lvRules.UseCompatibleStateImageBehavior = false;
            this.lvRules.View = System.Windows.Forms.View.Details;
            this.lvRules.SelectedIndexChanged += new System.EventHandler(this.lvRules_SelectedIndexChanged);
            this.lvRules.DoubleClick += new System.EventHandler(this.lvRules_DoubleClick);
            // 
            // chRule
            // 
            this.chRule.Text = "Rule";
            this.chRule.Width = 150;
            // 
            // chRuleSet
            // 
            this.chRuleSet.Text = "Rule set";
            this.chRuleSet.Width = 150;
            // 
            // chActions
            // 
            this.chActions.Text = "Actions";
            this.chActions.Width = 150;
            // 
            // MainPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MainPage";
            this.Size = new System.Drawing.Size(800, 600);
            this.SplitterPosition = 420;
            this.Resize += new System.EventHandler( this.MainPage_Resize );
            this.Controls.SetChildIndex( this.navigationControl, 0 );
            this.Controls.SetChildIndex( this.splitter, 0 );
            this.Controls.SetChildIndex( this.panelPageContent, 0 );
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.cmRules.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbMathingRules)).EndInit();
            this.pnlLogType.ResumeLayout(false);
            this.pnlLogType.PerformLayout();
            this.pnlEvents.ResumeLayout(false);
            this.pnlEvents.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.PictureBox pbMathingRules;
        private System.Windows.Forms.Label lblMatchingRulesPrompt;
        private ListViewEx lvRules;
        private System.Windows.Forms.ColumnHeader chRule;
        private System.Windows.Forms.ColumnHeader chRuleSet;
        private System.Windows.Forms.ColumnHeader chActions;
        private System.Windows.Forms.ContextMenuStrip cmRules;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goToTheRuleSetOfTheSelectedRuleToolStripMenuItem;
        private CommonUtils.Panels.HeaderPanelBorder pnlHeader;
        private CalvaTro.UI.NavigationPanel pnlEvents;
        private System.Windows.Forms.Panel pnlEventParameters;
        private CalvaTro.UI.NavigationPanel pnlLogType;
        private ComboBoxEx cbLogType;
        private CalvaTro.UI.ActionsNavigationPanel pnlActions;
        private CalvaTro.UI.ActionLinkLabel alEditRule;
        private CalvaTro.UI.ActionLinkLabel alGoToRuleSet;
        private CalvaTro.UI_Controls.ActionsNavigationPanelEx pnlHelp;
        private CalvaTro.UI.ActionLinkLabel alViewRuleActions;
        private System.Windows.Forms.ToolStripMenuItem viewRuleActionsToolStripMenuItem;
        private System.Windows.Forms.Button btnEvaluate;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    }
}
