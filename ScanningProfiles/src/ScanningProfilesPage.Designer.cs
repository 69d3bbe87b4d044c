namespace ScanningProfiles {
    using System;
    
    
    /// <summary>
    ///    <para>
    ///       Summary description for ScanningProfilesPage.
    ///    </para>
    /// </summary>
    public partial class ScanningProfilesPage : CalvaTro.UI.PageControl {
        
        /// <summary>
        ///    <para>
        ///       Required method for Designer support - do not modify
        ///       the contents of this method with the code editor.
        ///    </para>
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanningProfilesPage));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node0");
            this.navActions = new CalvaTro.UI.ActionsNavigationPanel();
            this.actionDeleteGroup = new CalvaTro.UI.ActionLinkLabel();
            this.actionEditProfile = new CalvaTro.UI.ActionLinkLabel();
            this.actionDeleteProfile = new CalvaTro.UI.ActionLinkLabel();
            this.actionEditRule = new CalvaTro.UI.ActionLinkLabel();
            this.actionDeleteRules = new CalvaTro.UI.ActionLinkLabel();
            this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
            this.actionCreateProfileModule = new CalvaTro.UI.ActionLinkLabel();
            this.actionCreateProfile = new CalvaTro.UI.ActionLinkLabel();
            this.actionCreateRule = new CalvaTro.UI.ActionLinkLabel();
            this.actionFindRule = new CalvaTro.UI.ActionLinkLabel();
            this.actionQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
            this.navProfiles = new CalvaTro.UI.TreeNavigationPanel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lvRules = new System.Windows.Forms.ListView();
            this.columnHeaderRule = new System.Windows.Forms.ColumnHeader(resources.GetString("lvRules.Columns"));
            this.columnHeaderPriority = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderClassification = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderActions = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader(resources.GetString("lvRules.Columns1"));
            this.columnHeaderLastModDate = new System.Windows.Forms.ColumnHeader();
            this.contextMenuRuleEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuRule = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.enableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.increasePriorityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decreasePriorityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSepPriority = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lvProfiles = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader(resources.GetString("lvProfiles.Columns"));
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader(resources.GetString("lvProfiles.Columns1"));
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuProfileEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.adToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuProfile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCreateRule = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProfileSep = new System.Windows.Forms.ToolStripSeparator();
            this.menuRenameProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDeleteProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSepCollapse = new System.Windows.Forms.ToolStripSeparator();
            this.menuIncreasePriority = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDecreasePriority = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSortByName = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSortByPriority = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.lblEmptyList = new System.Windows.Forms.Label();
            this.contextMenuFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCreateNewProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuRenameFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDeleteFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFolderIncreasePriority = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFolderDecreasePriority = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFolderExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFolderCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFolderSortByName = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFolderSortByPriority = new System.Windows.Forms.ToolStripMenuItem();
            this.timerSortTree = new System.Windows.Forms.Timer(this.components);
            this.navHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
            this.actionHelp = new CalvaTro.UI.ActionLinkLabel();
            this.actionQuickGuide = new CalvaTro.UI.ActionLinkLabel();
            this.actionLinkFaq = new CalvaTro.UI.ActionLinkLabel();
            this.navLogType = new CalvaTro.UI.NavigationPanel();
            this.cbLogType = new System.Windows.Forms.ComboBox();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.pageHeader = new CalvaTro.UI.PageHeader();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.toolStripFind = new System.Windows.Forms.ToolStrip();
            this.tlblLookfor = new System.Windows.Forms.ToolStripLabel();
            this.tcbLook = new System.Windows.Forms.ToolStripComboBox();
            this.tlblLookin = new System.Windows.Forms.ToolStripLabel();
            this.tcbSource = new System.Windows.Forms.ToolStripComboBox();
            this.tbtnFindNext = new System.Windows.Forms.ToolStripButton();
            this.tbtnClose = new System.Windows.Forms.ToolStripButton();
            this.tbtnOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.tckMatchcase = new System.Windows.Forms.ToolStripMenuItem();
            this.tckWholeWord = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuFolderEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.timerUpdateActions = new System.Windows.Forms.Timer(this.components);
            this.timerExpandNode = new System.Windows.Forms.Timer(this.components);
            this.quickGuide = new CommonUtils.QSDMinimizeButton.QuickGuide();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.contextMenuRuleEmpty.SuspendLayout();
            this.contextMenuRule.SuspendLayout();
            this.contextMenuProfileEmpty.SuspendLayout();
            this.contextMenuProfile.SuspendLayout();
            this.contextMenuFolder.SuspendLayout();
            this.navLogType.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.toolStripFind.SuspendLayout();
            this.contextMenuFolderEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.Add(this.navHelp);
            this.navigationControl.Controls.Add(this.navActions);
            this.navigationControl.Controls.Add(this.navCommonTasks);
            this.navigationControl.Controls.Add(this.navProfiles);
            this.navigationControl.Controls.Add(this.navLogType);
            this.navigationControl.MinimumSize = new System.Drawing.Size(290, 0);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navLogType, 0);
            this.navigationControl.Controls.SetChildIndex(this.navProfiles, 0);
            this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
            this.navigationControl.Controls.SetChildIndex(this.navActions, 0);
            this.navigationControl.Controls.SetChildIndex(this.navHelp, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(this.panelRight);
            this.panelPageContent.Controls.Add(this.toolStripFind);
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
            // navActions
            // 
            this.navActions.ActionsList.Add(this.actionDeleteGroup);
            this.navActions.ActionsList.Add(this.actionEditProfile);
            this.navActions.ActionsList.Add(this.actionDeleteProfile);
            this.navActions.ActionsList.Add(this.actionEditRule);
            this.navActions.ActionsList.Add(this.actionDeleteRules);
            this.navActions.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navActions, "navActions");
            this.navActions.Name = "navActions";
            this.navActions.TabStop = false;
            this.navActions.Title = "Actions:";
            // 
            // actionDeleteGroup
            // 
            resources.ApplyResources(this.actionDeleteGroup, "actionDeleteGroup");
            this.actionDeleteGroup.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionDeleteGroup.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionDeleteGroup.Name = "actionDeleteGroup";
            this.actionDeleteGroup.StartsGroup = false;
            this.actionDeleteGroup.TabStop = true;
            this.actionDeleteGroup.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionDeleteGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionDeleteGroup_LinkClicked);
            // 
            // actionEditProfile
            // 
            resources.ApplyResources(this.actionEditProfile, "actionEditProfile");
            this.actionEditProfile.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionEditProfile.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionEditProfile.Name = "actionEditProfile";
            this.actionEditProfile.StartsGroup = false;
            this.actionEditProfile.TabStop = true;
            this.actionEditProfile.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionEditProfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionEditProfile_LinkClicked);
            // 
            // actionDeleteProfile
            // 
            resources.ApplyResources(this.actionDeleteProfile, "actionDeleteProfile");
            this.actionDeleteProfile.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionDeleteProfile.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionDeleteProfile.Name = "actionDeleteProfile";
            this.actionDeleteProfile.StartsGroup = false;
            this.actionDeleteProfile.TabStop = true;
            this.actionDeleteProfile.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionDeleteProfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionDeleteProfile_LinkClick);
            // 
            // actionEditRule
            // 
            resources.ApplyResources(this.actionEditRule, "actionEditRule");
            this.actionEditRule.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionEditRule.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionEditRule.Name = "actionEditRule";
            this.actionEditRule.StartsGroup = true;
            this.actionEditRule.TabStop = true;
            this.actionEditRule.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionEditRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionEditRule_LinkClicked);
            // 
            // actionDeleteRules
            // 
            resources.ApplyResources(this.actionDeleteRules, "actionDeleteRules");
            this.actionDeleteRules.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionDeleteRules.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionDeleteRules.Name = "actionDeleteRules";
            this.actionDeleteRules.StartsGroup = false;
            this.actionDeleteRules.TabStop = true;
            this.actionDeleteRules.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionDeleteRules.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionDeleteRules_LinkClicked);
            // 
            // navCommonTasks
            // 
            this.navCommonTasks.ActionsList.Add(this.actionCreateProfileModule);
            this.navCommonTasks.ActionsList.Add(this.actionCreateProfile);
            this.navCommonTasks.ActionsList.Add(this.actionCreateRule);
            this.navCommonTasks.ActionsList.Add(this.actionFindRule);
            this.navCommonTasks.ActionsList.Add(this.actionQuickLaunch);
            this.navCommonTasks.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navCommonTasks, "navCommonTasks");
            this.navCommonTasks.Name = "navCommonTasks";
            this.navCommonTasks.TabStop = false;
            this.navCommonTasks.Title = "Common Tasks:";
            // 
            // actionCreateProfileModule
            // 
            resources.ApplyResources(this.actionCreateProfileModule, "actionCreateProfileModule");
            this.actionCreateProfileModule.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionCreateProfileModule.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCreateProfileModule.Name = "actionCreateProfileModule";
            this.actionCreateProfileModule.StartsGroup = false;
            this.actionCreateProfileModule.TabStop = true;
            this.actionCreateProfileModule.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCreateProfileModule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionCreateProfileModule_LinkClicked);
            // 
            // actionCreateProfile
            // 
            resources.ApplyResources(this.actionCreateProfile, "actionCreateProfile");
            this.actionCreateProfile.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionCreateProfile.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCreateProfile.Name = "actionCreateProfile";
            this.actionCreateProfile.StartsGroup = false;
            this.actionCreateProfile.TabStop = true;
            this.actionCreateProfile.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCreateProfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionCreateProfile_LinkClicked);
            // 
            // actionCreateRule
            // 
            resources.ApplyResources(this.actionCreateRule, "actionCreateRule");
            this.actionCreateRule.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionCreateRule.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCreateRule.Name = "actionCreateRule";
            this.actionCreateRule.StartsGroup = false;
            this.actionCreateRule.TabStop = true;
            this.actionCreateRule.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionCreateRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionCreateRule_LinkClicked);
            // 
            // actionFindRule
            // 
            resources.ApplyResources(this.actionFindRule, "actionFindRule");
            this.actionFindRule.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionFindRule.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionFindRule.Name = "actionFindRule";
            this.actionFindRule.StartsGroup = true;
            this.actionFindRule.TabStop = true;
            this.actionFindRule.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionFindRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionFindRule_LinkClicked);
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
            // navProfiles
            // 
            this.navProfiles.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navProfiles, "navProfiles");
            this.navProfiles.HotTracking = true;
            this.navProfiles.Images = this.imageList;
            this.navProfiles.LabelEdit = true;
            this.navProfiles.Name = "navProfiles";
            treeNode1.Name = "Node0";
            resources.ApplyResources(treeNode1, "treeNode1");
            this.navProfiles.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.navProfiles.NodeSorter = null;
            this.navProfiles.SelectedNode = null;
            this.navProfiles.ShowLines = true;
            this.navProfiles.ShowRootLines = true;
            this.navProfiles.Title = "Rule Sets:";
            this.navProfiles.TreeContextMenu = null;
            this.navProfiles.TreeDragOver += new System.Windows.Forms.DragEventHandler(this.navProfiles_TreeDragOver);
            this.navProfiles.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.navProfiles_AfterCollapse);
            this.navProfiles.TreeItemDrag += new System.EventHandler(this.navProfiles_TreeItemDrag);
            this.navProfiles.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.navProfiles_AfterLabelEdit);
            this.navProfiles.TreeDragDrop += new System.Windows.Forms.DragEventHandler(this.navProfiles_TreeDragDrop);
            this.navProfiles.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.navProfiles_AfterSelect);
            this.navProfiles.TreeDragEnter += new System.Windows.Forms.DragEventHandler(this.navProfiles_TreeDragEnter);
            this.navProfiles.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.navProfiles_BeforeLabelEdit);
            this.navProfiles.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.navProfiles_AfterExpand);
            this.navProfiles.TreeDragLeave += new System.EventHandler(this.navProfiles_TreeDragLeave);
            this.navProfiles.TreeKeyDown += new System.Windows.Forms.KeyEventHandler(this.navProfiles_TreeKeyDown);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "dbRule16.ico");
            this.imageList.Images.SetKeyName(13, "profileSQL16.ico");
            this.imageList.Images.SetKeyName(14, "ruleSql16d.ico");
            this.imageList.Images.SetKeyName(15, "ruleSNMP16.ico");
            this.imageList.Images.SetKeyName(16, "ruleSNMP16d.ico");
            this.imageList.Images.SetKeyName(17, "profileSNMP16.ico");
            this.imageList.Images.SetKeyName(18, "profileOracle16.ico");
            this.imageList.Images.SetKeyName(19, "profileOracle16Disabled.ico");
            // 
            // lvRules
            // 
            this.lvRules.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderRule,
            this.columnHeaderPriority,
            this.columnHeaderClassification,
            this.columnHeaderActions,
            this.columnHeaderDescription,
            this.columnHeaderLastModDate});
            this.lvRules.ContextMenuStrip = this.contextMenuRuleEmpty;
            resources.ApplyResources(this.lvRules, "lvRules");
            this.lvRules.FullRowSelect = true;
            this.lvRules.HideSelection = false;
            this.lvRules.Name = "lvRules";
            this.lvRules.SmallImageList = this.imageList;
            this.lvRules.UseCompatibleStateImageBehavior = false;
            this.lvRules.View = System.Windows.Forms.View.Details;
            this.lvRules.VirtualMode = true;
            this.lvRules.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.lvRules_SearchForVirtualItem);
            this.lvRules.SelectedIndexChanged += new System.EventHandler(this.lvRules_SelectedIndexChanged);
            this.lvRules.DoubleClick += new System.EventHandler(this.lvRules_DoubleClick);
            this.lvRules.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvRules_ColumnClick);
            this.lvRules.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvRules_RetrieveVirtualItem);
            this.lvRules.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvRules_KeyDown);
            this.lvRules.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvRules_ItemDrag);
            // 
            // columnHeaderRule
            // 
            resources.ApplyResources(this.columnHeaderRule, "columnHeaderRule");
            // 
            // columnHeaderPriority
            // 
            resources.ApplyResources(this.columnHeaderPriority, "columnHeaderPriority");
            // 
            // columnHeaderClassification
            // 
            resources.ApplyResources(this.columnHeaderClassification, "columnHeaderClassification");
            // 
            // columnHeaderActions
            // 
            resources.ApplyResources(this.columnHeaderActions, "columnHeaderActions");
            // 
            // columnHeaderDescription
            // 
            resources.ApplyResources(this.columnHeaderDescription, "columnHeaderDescription");
            // 
            // columnHeaderLastModDate
            // 
            resources.ApplyResources(this.columnHeaderLastModDate, "columnHeaderLastModDate");
            // 
            // contextMenuRuleEmpty
            // 
            this.contextMenuRuleEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem8});
            this.contextMenuRuleEmpty.Name = "contextMenuProfileEmpty";
            resources.ApplyResources(this.contextMenuRuleEmpty, "contextMenuRuleEmpty");
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            this.toolStripMenuItem8.Click += new System.EventHandler(this.menuCreateRule_Click);
            // 
            // contextMenuRule
            // 
            this.contextMenuRule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enableToolStripMenuItem,
            this.disableToolStripMenuItem,
            this.enableAllToolStripMenuItem,
            this.disableAllToolStripMenuItem,
            this.toolStripMenuItem4,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem7,
            this.increasePriorityToolStripMenuItem,
            this.decreasePriorityToolStripMenuItem,
            this.toolStripMenuItemSepPriority,
            this.propertiesToolStripMenuItem});
            this.contextMenuRule.Name = "contextMenuRule";
            resources.ApplyResources(this.contextMenuRule, "contextMenuRule");
            this.contextMenuRule.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuRule_Opening);
            // 
            // enableToolStripMenuItem
            // 
            this.enableToolStripMenuItem.Name = "enableToolStripMenuItem";
            resources.ApplyResources(this.enableToolStripMenuItem, "enableToolStripMenuItem");
            this.enableToolStripMenuItem.Click += new System.EventHandler(this.enableToolStripMenuItem_Click);
            // 
            // disableToolStripMenuItem
            // 
            this.disableToolStripMenuItem.Name = "disableToolStripMenuItem";
            resources.ApplyResources(this.disableToolStripMenuItem, "disableToolStripMenuItem");
            this.disableToolStripMenuItem.Click += new System.EventHandler(this.disableToolStripMenuItem_Click);
            // 
            // enableAllToolStripMenuItem
            // 
            this.enableAllToolStripMenuItem.Name = "enableAllToolStripMenuItem";
            resources.ApplyResources(this.enableAllToolStripMenuItem, "enableAllToolStripMenuItem");
            this.enableAllToolStripMenuItem.Click += new System.EventHandler(this.enableToolStripMenuItem_Click);
            // 
            // disableAllToolStripMenuItem
            // 
            this.disableAllToolStripMenuItem.Name = "disableAllToolStripMenuItem";
            resources.ApplyResources(this.disableAllToolStripMenuItem, "disableAllToolStripMenuItem");
            this.disableAllToolStripMenuItem.Click += new System.EventHandler(this.disableToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // increasePriorityToolStripMenuItem
            // 
            this.increasePriorityToolStripMenuItem.Name = "increasePriorityToolStripMenuItem";
            resources.ApplyResources(this.increasePriorityToolStripMenuItem, "increasePriorityToolStripMenuItem");
            this.increasePriorityToolStripMenuItem.Click += new System.EventHandler(this.increasePriorityToolStripMenuItem_Click);
            // 
            // decreasePriorityToolStripMenuItem
            // 
            this.decreasePriorityToolStripMenuItem.Name = "decreasePriorityToolStripMenuItem";
            resources.ApplyResources(this.decreasePriorityToolStripMenuItem, "decreasePriorityToolStripMenuItem");
            this.decreasePriorityToolStripMenuItem.Click += new System.EventHandler(this.decreasePriorityToolStripMenuItem_Click);
            // 
            // toolStripMenuItemSepPriority
            // 
            this.toolStripMenuItemSepPriority.Name = "toolStripMenuItemSepPriority";
            resources.ApplyResources(this.toolStripMenuItemSepPriority, "toolStripMenuItemSepPriority");
            // 
            // propertiesToolStripMenuItem
            // 
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // lvProfiles
            // 
            this.lvProfiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvProfiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader1});
            this.lvProfiles.ContextMenuStrip = this.contextMenuProfileEmpty;
            resources.ApplyResources(this.lvProfiles, "lvProfiles");
            this.lvProfiles.FullRowSelect = true;
            this.lvProfiles.HideSelection = false;
            this.lvProfiles.MultiSelect = false;
            this.lvProfiles.Name = "lvProfiles";
            this.lvProfiles.SmallImageList = this.imageList;
            this.lvProfiles.UseCompatibleStateImageBehavior = false;
            this.lvProfiles.View = System.Windows.Forms.View.Details;
            this.lvProfiles.VirtualMode = true;
            this.lvProfiles.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.lvProfiles_SearchForVirtualItem);
            this.lvProfiles.SelectedIndexChanged += new System.EventHandler(this.lvProfiles_SelectedIndexChanged);
            this.lvProfiles.DoubleClick += new System.EventHandler(this.lvProfiles_DoubleClick);
            this.lvProfiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvProfiles_ColumnClick);
            this.lvProfiles.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvProfiles_RetrieveVirtualItem);
            this.lvProfiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvProfiles_KeyDown);
            this.lvProfiles.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvProfiles_ItemDrag);
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // contextMenuProfileEmpty
            // 
            this.contextMenuProfileEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.adToolStripMenuItem});
            this.contextMenuProfileEmpty.Name = "contextMenuProfileEmpty";
            resources.ApplyResources(this.contextMenuProfileEmpty, "contextMenuProfileEmpty");
            this.contextMenuProfileEmpty.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuProfileEmpty_Opening);
            // 
            // adToolStripMenuItem
            // 
            this.adToolStripMenuItem.Name = "adToolStripMenuItem";
            resources.ApplyResources(this.adToolStripMenuItem, "adToolStripMenuItem");
            this.adToolStripMenuItem.Click += new System.EventHandler(this.menuCreateNewProfile_Click);
            // 
            // contextMenuProfile
            // 
            this.contextMenuProfile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCreateRule,
            this.menuProfileSep,
            this.menuRenameProfile,
            this.menuDeleteProfile,
            this.toolStripMenuItem2,
            this.menuExpandAll,
            this.menuCollapseAll,
            this.menuSepCollapse,
            this.menuIncreasePriority,
            this.menuDecreasePriority,
            this.toolStripMenuItem6,
            this.menuSortByName,
            this.menuSortByPriority,
            this.toolStripMenuItem10,
            this.menuProperties});
            this.contextMenuProfile.Name = "contextMenuProfile";
            resources.ApplyResources(this.contextMenuProfile, "contextMenuProfile");
            this.contextMenuProfile.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuProfile_Opening);
            // 
            // menuCreateRule
            // 
            this.menuCreateRule.Name = "menuCreateRule";
            resources.ApplyResources(this.menuCreateRule, "menuCreateRule");
            this.menuCreateRule.Click += new System.EventHandler(this.menuCreateRule_Click);
            // 
            // menuProfileSep
            // 
            this.menuProfileSep.Name = "menuProfileSep";
            resources.ApplyResources(this.menuProfileSep, "menuProfileSep");
            // 
            // menuRenameProfile
            // 
            this.menuRenameProfile.Name = "menuRenameProfile";
            resources.ApplyResources(this.menuRenameProfile, "menuRenameProfile");
            this.menuRenameProfile.Click += new System.EventHandler(this.menuRenameFolder_Click);
            // 
            // menuDeleteProfile
            // 
            this.menuDeleteProfile.Name = "menuDeleteProfile";
            resources.ApplyResources(this.menuDeleteProfile, "menuDeleteProfile");
            this.menuDeleteProfile.Click += new System.EventHandler(this.menuDeleteProfile_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // menuExpandAll
            // 
            this.menuExpandAll.Name = "menuExpandAll";
            resources.ApplyResources(this.menuExpandAll, "menuExpandAll");
            this.menuExpandAll.Click += new System.EventHandler(this.menuExpandAll_Click);
            // 
            // menuCollapseAll
            // 
            this.menuCollapseAll.Name = "menuCollapseAll";
            resources.ApplyResources(this.menuCollapseAll, "menuCollapseAll");
            this.menuCollapseAll.Click += new System.EventHandler(this.menuCollapseAll_Click);
            // 
            // menuSepCollapse
            // 
            this.menuSepCollapse.Name = "menuSepCollapse";
            resources.ApplyResources(this.menuSepCollapse, "menuSepCollapse");
            // 
            // menuIncreasePriority
            // 
            this.menuIncreasePriority.Name = "menuIncreasePriority";
            resources.ApplyResources(this.menuIncreasePriority, "menuIncreasePriority");
            this.menuIncreasePriority.Click += new System.EventHandler(this.menuIncreasePriority_Click);
            // 
            // menuDecreasePriority
            // 
            this.menuDecreasePriority.Name = "menuDecreasePriority";
            resources.ApplyResources(this.menuDecreasePriority, "menuDecreasePriority");
            this.menuDecreasePriority.Click += new System.EventHandler(this.menuDecreasePriority_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // menuSortByName
            // 
            this.menuSortByName.Name = "menuSortByName";
            resources.ApplyResources(this.menuSortByName, "menuSortByName");
            this.menuSortByName.Click += new System.EventHandler(this.menuSortByName_Click);
            // 
            // menuSortByPriority
            // 
            this.menuSortByPriority.Name = "menuSortByPriority";
            resources.ApplyResources(this.menuSortByPriority, "menuSortByPriority");
            this.menuSortByPriority.Click += new System.EventHandler(this.menuFolderSortByPriority_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            // 
            // menuProperties
            // 
            resources.ApplyResources(this.menuProperties, "menuProperties");
            this.menuProperties.Name = "menuProperties";
            this.menuProperties.Click += new System.EventHandler(this.menuProperties_Click);
            // 
            // lblEmptyList
            // 
            resources.ApplyResources(this.lblEmptyList, "lblEmptyList");
            this.lblEmptyList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblEmptyList.Name = "lblEmptyList";
            // 
            // contextMenuFolder
            // 
            this.contextMenuFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCreateNewProfile,
            this.toolStripMenuItem1,
            this.menuRenameFolder,
            this.menuDeleteFolder,
            this.toolStripMenuItem9,
            this.menuFolderIncreasePriority,
            this.menuFolderDecreasePriority,
            this.toolStripMenuItem3,
            this.menuFolderExpandAll,
            this.menuFolderCollapseAll,
            this.toolStripSeparator1,
            this.menuFolderSortByName,
            this.menuFolderSortByPriority});
            this.contextMenuFolder.Name = "contextMenuFolder";
            resources.ApplyResources(this.contextMenuFolder, "contextMenuFolder");
            this.contextMenuFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuFolder_Opening);
            // 
            // menuCreateNewProfile
            // 
            this.menuCreateNewProfile.Name = "menuCreateNewProfile";
            resources.ApplyResources(this.menuCreateNewProfile, "menuCreateNewProfile");
            this.menuCreateNewProfile.Click += new System.EventHandler(this.menuCreateNewProfile_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // menuRenameFolder
            // 
            this.menuRenameFolder.Name = "menuRenameFolder";
            resources.ApplyResources(this.menuRenameFolder, "menuRenameFolder");
            this.menuRenameFolder.Click += new System.EventHandler(this.menuRenameFolder_Click);
            // 
            // menuDeleteFolder
            // 
            this.menuDeleteFolder.Name = "menuDeleteFolder";
            resources.ApplyResources(this.menuDeleteFolder, "menuDeleteFolder");
            this.menuDeleteFolder.Click += new System.EventHandler(this.menuDeleteFolder_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // menuFolderIncreasePriority
            // 
            this.menuFolderIncreasePriority.Name = "menuFolderIncreasePriority";
            resources.ApplyResources(this.menuFolderIncreasePriority, "menuFolderIncreasePriority");
            this.menuFolderIncreasePriority.Click += new System.EventHandler(this.menuFolderIncreasePriority_Click);
            // 
            // menuFolderDecreasePriority
            // 
            this.menuFolderDecreasePriority.Name = "menuFolderDecreasePriority";
            resources.ApplyResources(this.menuFolderDecreasePriority, "menuFolderDecreasePriority");
            this.menuFolderDecreasePriority.Click += new System.EventHandler(this.menuFolderDecreasePriority_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // menuFolderExpandAll
            // 
            this.menuFolderExpandAll.Name = "menuFolderExpandAll";
            resources.ApplyResources(this.menuFolderExpandAll, "menuFolderExpandAll");
            this.menuFolderExpandAll.Click += new System.EventHandler(this.menuExpandAll_Click);
            // 
            // menuFolderCollapseAll
            // 
            this.menuFolderCollapseAll.Name = "menuFolderCollapseAll";
            resources.ApplyResources(this.menuFolderCollapseAll, "menuFolderCollapseAll");
            this.menuFolderCollapseAll.Click += new System.EventHandler(this.menuCollapseAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuFolderSortByName
            // 
            this.menuFolderSortByName.Name = "menuFolderSortByName";
            resources.ApplyResources(this.menuFolderSortByName, "menuFolderSortByName");
            this.menuFolderSortByName.Click += new System.EventHandler(this.menuSortByName_Click);
            // 
            // menuFolderSortByPriority
            // 
            this.menuFolderSortByPriority.Name = "menuFolderSortByPriority";
            resources.ApplyResources(this.menuFolderSortByPriority, "menuFolderSortByPriority");
            this.menuFolderSortByPriority.Click += new System.EventHandler(this.menuFolderSortByPriority_Click);
            // 
            // timerSortTree
            // 
            this.timerSortTree.Interval = 1;
            this.timerSortTree.Tick += new System.EventHandler(this.timerSortTree_Tick);
            // 
            // navHelp
            // 
            this.navHelp.ActionsList.Add(this.actionHelp);
            this.navHelp.ActionsList.Add(this.actionQuickGuide);
            this.navHelp.ActionsList.Add(this.actionLinkFaq);
            this.navHelp.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navHelp, "navHelp");
            this.navHelp.Image = ((System.Drawing.Image)(resources.GetObject("navHelp.Image")));
            this.navHelp.Name = "navHelp";
            this.navHelp.TabStop = false;
            this.navHelp.Title = "Help:";
            // 
            // actionHelp
            // 
            resources.ApplyResources(this.actionHelp, "actionHelp");
            this.actionHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionHelp.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionHelp.Name = "actionHelp";
            this.actionHelp.StartsGroup = false;
            this.actionHelp.TabStop = true;
            this.actionHelp.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionHelp_LinkClicked);
            // 
            // actionQuickGuide
            // 
            resources.ApplyResources(this.actionQuickGuide, "actionQuickGuide");
            this.actionQuickGuide.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionQuickGuide.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionQuickGuide.Name = "actionQuickGuide";
            this.actionQuickGuide.StartsGroup = false;
            this.actionQuickGuide.TabStop = true;
            this.actionQuickGuide.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionQuickGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionQuickGuide_LinkClicked);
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
            // navLogType
            // 
            this.navLogType.BackColor = System.Drawing.SystemColors.Window;
            this.navLogType.Controls.Add(this.cbLogType);
            resources.ApplyResources(this.navLogType, "navLogType");
            this.navLogType.Name = "navLogType";
            this.navLogType.Title = "Log Type:";
            // 
            // cbLogType
            // 
            resources.ApplyResources(this.cbLogType, "cbLogType");
            this.cbLogType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbLogType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogType.FormattingEnabled = true;
            this.cbLogType.Items.AddRange(new object[] {
            resources.GetString("cbLogType.Items"),
            resources.GetString("cbLogType.Items1"),
            resources.GetString("cbLogType.Items2"),
            resources.GetString("cbLogType.Items3"),
            resources.GetString("cbLogType.Items4"),
            resources.GetString("cbLogType.Items5")});
            this.cbLogType.Name = "cbLogType";
            this.cbLogType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbLogType_DrawItem);
            this.cbLogType.SelectedIndexChanged += new System.EventHandler(this.cbLogType_SelectedIndexChanged);
            this.cbLogType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbLogType_KeyDown);
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.panelMain);
            this.panelRight.Controls.Add(this.pageHeader);
            this.panelRight.Controls.Add(this.headerPanelBorder);
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Name = "panelRight";
            this.panelRight.Resize += new System.EventHandler(this.panelRight_Resize);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.lblEmptyList);
            this.panelMain.Controls.Add(this.lvRules);
            this.panelMain.Controls.Add(this.webBrowser);
            this.panelMain.Controls.Add(this.lvProfiles);
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            // 
            // pageHeader
            // 
            this.pageHeader.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pageHeader, "pageHeader");
            this.pageHeader.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pageHeader.ImageMain = global::ScanningProfiles.Properties.Resources.icoFolder;
            this.pageHeader.MinimumSize = new System.Drawing.Size(100, 50);
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.TitleColor = System.Drawing.SystemColors.ControlText;
            this.pageHeader.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // headerPanelBorder
            // 
            this.headerPanelBorder.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.headerPanelBorder, "headerPanelBorder");
            this.headerPanelBorder.Name = "headerPanelBorder";
            this.headerPanelBorder.ShowHelpClick += new System.EventHandler(this.headerPanelBorder_ShowHelpClick);
            this.headerPanelBorder.ShowQLConsoleClick += new System.EventHandler(this.headerPanelBorder_ShowQLConsoleClick);
            // 
            // toolStripFind
            // 
            this.toolStripFind.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFind.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlblLookfor,
            this.tcbLook,
            this.tlblLookin,
            this.tcbSource,
            this.tbtnFindNext,
            this.tbtnClose,
            this.tbtnOptions});
            resources.ApplyResources(this.toolStripFind, "toolStripFind");
            this.toolStripFind.Name = "toolStripFind";
            // 
            // tlblLookfor
            // 
            this.tlblLookfor.Name = "tlblLookfor";
            resources.ApplyResources(this.tlblLookfor, "tlblLookfor");
            // 
            // tcbLook
            // 
            this.tcbLook.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.tcbLook.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.tcbLook.Name = "tcbLook";
            resources.ApplyResources(this.tcbLook, "tcbLook");
            this.tcbLook.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tcbLook_KeyDown);
            // 
            // tlblLookin
            // 
            this.tlblLookin.Name = "tlblLookin";
            resources.ApplyResources(this.tlblLookin, "tlblLookin");
            // 
            // tcbSource
            // 
            this.tcbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tcbSource.Name = "tcbSource";
            resources.ApplyResources(this.tcbSource, "tcbSource");
            this.tcbSource.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tcbSource_KeyDown);
            // 
            // tbtnFindNext
            // 
            this.tbtnFindNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tbtnFindNext, "tbtnFindNext");
            this.tbtnFindNext.Name = "tbtnFindNext";
            this.tbtnFindNext.Click += new System.EventHandler(this.tbtnFindNext_Click);
            // 
            // tbtnClose
            // 
            this.tbtnClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbtnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tbtnClose, "tbtnClose");
            this.tbtnClose.Image = global::ScanningProfiles.Properties.Resources.Close;
            this.tbtnClose.Name = "tbtnClose";
            this.tbtnClose.Click += new System.EventHandler(this.tbtnClose_Click);
            // 
            // tbtnOptions
            // 
            this.tbtnOptions.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbtnOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtnOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tckMatchcase,
            this.tckWholeWord});
            resources.ApplyResources(this.tbtnOptions, "tbtnOptions");
            this.tbtnOptions.Name = "tbtnOptions";
            // 
            // tckMatchcase
            // 
            this.tckMatchcase.CheckOnClick = true;
            this.tckMatchcase.Name = "tckMatchcase";
            resources.ApplyResources(this.tckMatchcase, "tckMatchcase");
            // 
            // tckWholeWord
            // 
            this.tckWholeWord.CheckOnClick = true;
            this.tckWholeWord.Name = "tckWholeWord";
            resources.ApplyResources(this.tckWholeWord, "tckWholeWord");
            // 
            // contextMenuFolderEmpty
            // 
            this.contextMenuFolderEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFolder});
            this.contextMenuFolderEmpty.Name = "contextMenuProfileEmpty";
            resources.ApplyResources(this.contextMenuFolderEmpty, "contextMenuFolderEmpty");
            // 
            // addFolder
            // 
            this.addFolder.Name = "addFolder";
            resources.ApplyResources(this.addFolder, "addFolder");
            this.addFolder.Click += new System.EventHandler(this.addFolder_Click);
            // 
            // timerUpdateActions
            // 
            this.timerUpdateActions.Interval = 10;
            this.timerUpdateActions.Tick += new System.EventHandler(this.timerUpdateActions_Tick);
            // 
            // timerExpandNode
            // 
            this.timerExpandNode.Interval = 1000;
            this.timerExpandNode.Tick += new System.EventHandler(this.timerExpandNode_Tick);
            // 
            // quickGuide
            // 
            this.quickGuide.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.quickGuide, "quickGuide");
            this.quickGuide.Name = "quickGuide";
            this.quickGuide.closeControl += new System.EventHandler(this.quickGuide_closeControl);
            // 
            // ScanningProfilesPage
            // 
            this.Caption = "&Scanning Profiles";
            this.Controls.Add(this.quickGuide);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ID = "idScanningProfiles";
            this.Name = "ScanningProfilesPage";
            resources.ApplyResources(this, "$this");
            this.SplitterPosition = 290;
            this.Load += new System.EventHandler(this.ScanningProfilesPage_Load);
            this.Resize += new System.EventHandler(this.ScanningProfilesPage_Resize);
            this.Controls.SetChildIndex(this.quickGuide, 0);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.panelPageContent.PerformLayout();
            this.contextMenuRuleEmpty.ResumeLayout(false);
            this.contextMenuRule.ResumeLayout(false);
            this.contextMenuProfileEmpty.ResumeLayout(false);
            this.contextMenuProfile.ResumeLayout(false);
            this.contextMenuFolder.ResumeLayout(false);
            this.navLogType.ResumeLayout(false);
            this.navLogType.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.toolStripFind.ResumeLayout(false);
            this.toolStripFind.PerformLayout();
            this.contextMenuFolderEmpty.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
