using EventBrowserUtils.Formatting;
namespace WindowsEventsBrowser
{
    partial class WinEventsBrowserView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WinEventsBrowserView));
            EventBrowserUtils.Formatting.DefaultDataFormatter defaultDataFormatter1 = new EventBrowserUtils.Formatting.DefaultDataFormatter();
            EventBrowserUtils.Formatting.DefaultDataFormatter defaultDataFormatter2 = new EventBrowserUtils.Formatting.DefaultDataFormatter();
            this.findToolbar = new EventBrowserUtils.UI.Controls.FindToolbar();
            this.panelMain = new System.Windows.Forms.Panel();
            this.browserView = new EventBrowserUtils.UI.Controls.BrowserView();
            this.imageListView = new System.Windows.Forms.ImageList(this.components);
            this.navigationBar = new EventBrowserUtils.UI.Controls.NavigationBar();
            this.pageHeader = new CalvaTro.UI.PageHeader();
            this.navQueries = new CalvaTro.UI.TreeNavigationPanel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
            this.lblSwitchDatabase = new CalvaTro.UI.ActionLinkLabel();
            this.lblCreateQuery = new CalvaTro.UI.ActionLinkLabel();
            this.lblCustomizeView = new CalvaTro.UI.ActionLinkLabel();
            this.actionQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
            this.navActions = new CalvaTro.UI.ActionsNavigationPanel();
            this.lblClearAllEvents = new CalvaTro.UI.ActionLinkLabel();
            this.lblBackupEvents = new CalvaTro.UI.ActionLinkLabel();
            this.lblFindEvents = new CalvaTro.UI.ActionLinkLabel();
            this.lblExportQuery = new CalvaTro.UI.ActionLinkLabel();
            this.lblEditQuery = new CalvaTro.UI.ActionLinkLabel();
            this.lblDeleteQuery = new CalvaTro.UI.ActionLinkLabel();
            this.navHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
            this.lblHelp = new CalvaTro.UI.ActionLinkLabel();
            this.actionLinkFAQ = new CalvaTro.UI.ActionLinkLabel();
            this.contextMenuStripNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.clearAllEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportQueryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemMoveLogUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMoveLogDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripFilterNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createQueryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.clearAllEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.backupEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.findEventsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportQueryMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.editQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerLoadDescriptions = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerLoadCategories = new System.ComponentModel.BackgroundWorker();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.timerAutorefresh = new System.Windows.Forms.Timer(this.components);
            this.eventsHeaderExport = new CommonUtils.Panels.EventsHeaderExport();
            this.panelHeaderExport = new System.Windows.Forms.Panel();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.contextMenuStripNode.SuspendLayout();
            this.contextMenuStripFilterNode.SuspendLayout();
            this.panelHeaderExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.Add(this.navHelp);
            this.navigationControl.Controls.Add(this.navActions);
            this.navigationControl.Controls.Add(this.navCommonTasks);
            this.navigationControl.Controls.Add(this.navQueries);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navQueries, 0);
            this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
            this.navigationControl.Controls.SetChildIndex(this.navActions, 0);
            this.navigationControl.Controls.SetChildIndex(this.navHelp, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(this.panelMain);
            this.panelPageContent.Controls.Add(this.panelHeaderExport);
            this.panelPageContent.Controls.Add(this.findToolbar);
            this.panelPageContent.Controls.Add(this.headerPanelBorder);
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            // 
            // findToolbar
            // 
            this.findToolbar.ColumnsList = null;
            resources.ApplyResources(this.findToolbar, "findToolbar");
            this.findToolbar.FilterLines = null;
            this.findToolbar.HasExtendedGroup = false;
            this.findToolbar.LogType = selmcrmi.DbStructure.LogType.WindowsEvents;
            this.findToolbar.Name = "findToolbar";
            this.findToolbar.Close += new System.EventHandler(this.findToolbar_Close);
            this.findToolbar.Find += new System.EventHandler(this.findToolbar_Find);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.browserView);
            this.panelMain.Controls.Add(this.navigationBar);
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // browserView
            // 
            this.browserView.DataFormatter = defaultDataFormatter1;
            this.browserView.DbValues = null;
            this.browserView.DescriptionFormatter = defaultDataFormatter2;
            resources.ApplyResources(this.browserView, "browserView");
            this.browserView.HasExtendedGroup = false;
            this.browserView.Images = this.imageListView;
            this.browserView.ListUtils = null;
            this.browserView.LogType = selmcrmi.DbStructure.LogType.WindowsLogs;
            this.browserView.Name = "browserView";
            this.browserView.ShowCustomizeView = true;
            this.browserView.SortColumn = null;
            this.browserView.ColumnsChanged += new EventBrowserUtils.UI.Controls.BrowserView.DelgateColumnsListChanged(this.browserView_ColumnsChanged);
            this.browserView.ColorsChanged += new System.EventHandler(this.browserView_ColorsChanged);
            this.browserView.CreateQuery += new System.EventHandler(this.browserView_CreateQuery);
            this.browserView.FindEvents += new System.EventHandler(this.browserView_FindEvents);
            this.browserView.RefreshListData += new System.EventHandler(this.browserView_RefreshListData);
            this.browserView.CreateRule += new System.EventHandler(this.browserView_CreateRule);
            this.browserView.ColumnsSort += new System.EventHandler(this.browserView_ColumnsSort);
            // 
            // imageListView
            // 
            this.imageListView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListView.ImageStream")));
            this.imageListView.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListView.Images.SetKeyName(0, "Error.ico");
            this.imageListView.Images.SetKeyName(1, "Warning.ico");
            this.imageListView.Images.SetKeyName(2, "Information.ico");
            this.imageListView.Images.SetKeyName(3, "SuccessAudit.ico");
            this.imageListView.Images.SetKeyName(4, "FailureAudit.ico");
            this.imageListView.Images.SetKeyName(5, "");
            this.imageListView.Images.SetKeyName(6, "");
            this.imageListView.Images.SetKeyName(7, "");
            // 
            // navigationBar
            // 
            this.navigationBar.Count = 0;
            resources.ApplyResources(this.navigationBar, "navigationBar");
            this.navigationBar.IsEnabled = false;
            this.navigationBar.ListUtils = null;
            this.navigationBar.Name = "navigationBar";
            this.navigationBar.PageSize = 1000;
            this.navigationBar.Position = 0;
            this.navigationBar.StopQuery += new System.EventHandler(this.navigationBar_StopQuery);
            this.navigationBar.AutorefreshQuery += new System.EventHandler(this.navigationBar_AutorefreshQuery);
            this.navigationBar.PositionChanged += new System.EventHandler(this.navigationBar_PositionChanged);
            // 
            // pageHeader
            // 
            this.pageHeader.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pageHeader, "pageHeader");
            this.pageHeader.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pageHeader.ImageMain = global::WindowsEventsBrowser.Properties.Resources.EventLog32;
            this.pageHeader.MinimumSize = new System.Drawing.Size(100, 50);
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.TitleColor = System.Drawing.SystemColors.ControlText;
            this.pageHeader.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // navQueries
            // 
            this.navQueries.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navQueries, "navQueries");
            this.navQueries.HotTracking = true;
            this.navQueries.Images = this.imageList;
            this.navQueries.LabelEdit = true;
            this.navQueries.Name = "navQueries";
            this.navQueries.NodeSorter = null;
            this.navQueries.SelectedNode = null;
            this.navQueries.ShowLines = true;
            this.navQueries.ShowRootLines = true;
            this.navQueries.Title = "Queries:";
            this.navQueries.TreeContextMenu = null;
            this.navQueries.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.navQueries_AfterCollapse);
            this.navQueries.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.navQueries_AfterLabelEdit);
            this.navQueries.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.navQueries_BeforeExpand);
            this.navQueries.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.navQueries_AfterSelect);
            this.navQueries.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.navQueries_BeforeLabelEdit);
            this.navQueries.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.navQueries_AfterExpand);
            this.navQueries.TreeKeyDown += new System.Windows.Forms.KeyEventHandler(this.navQueries_TreeKeyDown);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "EventLog16.ico");
            this.imageList.Images.SetKeyName(1, "EventLogFilter16.ico");
            this.imageList.Images.SetKeyName(2, "Icon17.ico");
            this.imageList.Images.SetKeyName(3, "Icon18.ico");
            // 
            // navCommonTasks
            // 
            this.navCommonTasks.ActionsList.Add(this.lblSwitchDatabase);
            this.navCommonTasks.ActionsList.Add(this.lblCreateQuery);
            this.navCommonTasks.ActionsList.Add(this.lblCustomizeView);
            this.navCommonTasks.ActionsList.Add(this.actionQuickLaunch);
            this.navCommonTasks.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navCommonTasks, "navCommonTasks");
            this.navCommonTasks.Name = "navCommonTasks";
            this.navCommonTasks.TabStop = false;
            this.navCommonTasks.Title = "Common Tasks:";
            // 
            // lblSwitchDatabase
            // 
            resources.ApplyResources(this.lblSwitchDatabase, "lblSwitchDatabase");
            this.lblSwitchDatabase.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblSwitchDatabase.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblSwitchDatabase.Name = "lblSwitchDatabase";
            this.lblSwitchDatabase.StartsGroup = false;
            this.lblSwitchDatabase.TabStop = true;
            this.lblSwitchDatabase.Tag = "0";
            this.lblSwitchDatabase.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblSwitchDatabase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSwitchDatabase_LinkClicked);
            // 
            // lblCreateQuery
            // 
            resources.ApplyResources(this.lblCreateQuery, "lblCreateQuery");
            this.lblCreateQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblCreateQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCreateQuery.Name = "lblCreateQuery";
            this.lblCreateQuery.StartsGroup = false;
            this.lblCreateQuery.TabStop = true;
            this.lblCreateQuery.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCreateQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCreateQuery_LinkClicked);
            // 
            // lblCustomizeView
            // 
            resources.ApplyResources(this.lblCustomizeView, "lblCustomizeView");
            this.lblCustomizeView.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblCustomizeView.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCustomizeView.Name = "lblCustomizeView";
            this.lblCustomizeView.StartsGroup = false;
            this.lblCustomizeView.TabStop = true;
            this.lblCustomizeView.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblCustomizeView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCustomizeView_LinkClicked);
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
            // navActions
            // 
            this.navActions.ActionsList.Add(this.lblClearAllEvents);
            this.navActions.ActionsList.Add(this.lblBackupEvents);
            this.navActions.ActionsList.Add(this.lblFindEvents);
            this.navActions.ActionsList.Add(this.lblExportQuery);
            this.navActions.ActionsList.Add(this.lblEditQuery);
            this.navActions.ActionsList.Add(this.lblDeleteQuery);
            this.navActions.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navActions, "navActions");
            this.navActions.Name = "navActions";
            this.navActions.TabStop = false;
            this.navActions.Title = "Actions:";
            // 
            // lblClearAllEvents
            // 
            resources.ApplyResources(this.lblClearAllEvents, "lblClearAllEvents");
            this.lblClearAllEvents.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblClearAllEvents.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblClearAllEvents.Name = "lblClearAllEvents";
            this.lblClearAllEvents.StartsGroup = false;
            this.lblClearAllEvents.TabStop = true;
            this.lblClearAllEvents.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblClearAllEvents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblClearAllEvents_LinkClicked);
            // 
            // lblBackupEvents
            // 
            resources.ApplyResources(this.lblBackupEvents, "lblBackupEvents");
            this.lblBackupEvents.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblBackupEvents.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblBackupEvents.Name = "lblBackupEvents";
            this.lblBackupEvents.StartsGroup = false;
            this.lblBackupEvents.TabStop = true;
            this.lblBackupEvents.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblBackupEvents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblBackupEvents_LinkClicked);
            // 
            // lblFindEvents
            // 
            resources.ApplyResources(this.lblFindEvents, "lblFindEvents");
            this.lblFindEvents.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblFindEvents.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblFindEvents.Name = "lblFindEvents";
            this.lblFindEvents.StartsGroup = false;
            this.lblFindEvents.TabStop = true;
            this.lblFindEvents.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblFindEvents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblFindEvents_LinkClicked);
            // 
            // lblExportQuery
            // 
            resources.ApplyResources(this.lblExportQuery, "lblExportQuery");
            this.lblExportQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblExportQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblExportQuery.Name = "lblExportQuery";
            this.lblExportQuery.StartsGroup = false;
            this.lblExportQuery.TabStop = true;
            this.lblExportQuery.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblExportQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblExportQuery_LinkClicked);
            // 
            // lblEditQuery
            // 
            resources.ApplyResources(this.lblEditQuery, "lblEditQuery");
            this.lblEditQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblEditQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblEditQuery.Name = "lblEditQuery";
            this.lblEditQuery.StartsGroup = true;
            this.lblEditQuery.TabStop = true;
            this.lblEditQuery.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblEditQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblEditQuery_LinkClicked);
            // 
            // lblDeleteQuery
            // 
            resources.ApplyResources(this.lblDeleteQuery, "lblDeleteQuery");
            this.lblDeleteQuery.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblDeleteQuery.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblDeleteQuery.Name = "lblDeleteQuery";
            this.lblDeleteQuery.StartsGroup = false;
            this.lblDeleteQuery.TabStop = true;
            this.lblDeleteQuery.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblDeleteQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDeleteQuery_LinkClicked);
            // 
            // navHelp
            // 
            this.navHelp.ActionsList.Add(this.lblHelp);
            this.navHelp.ActionsList.Add(this.actionLinkFAQ);
            this.navHelp.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navHelp, "navHelp");
            this.navHelp.Image = ((System.Drawing.Image)(resources.GetObject("navHelp.Image")));
            this.navHelp.Name = "navHelp";
            this.navHelp.TabStop = false;
            this.navHelp.Title = "Help:";
            // 
            // lblHelp
            // 
            resources.ApplyResources(this.lblHelp, "lblHelp");
            this.lblHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblHelp.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.StartsGroup = false;
            this.lblHelp.TabStop = true;
            this.lblHelp.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.lblHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHelp_LinkClicked);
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
            // contextMenuStripNode
            // 
            this.contextMenuStripNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createQueryToolStripMenuItem,
            this.toolStripSeparator5,
            this.clearAllEventsToolStripMenuItem,
            this.backupEventsToolStripMenuItem,
            this.findEventsToolStripMenuItem,
            this.exportQueryMenuItem,
            this.toolStripSeparator4,
            this.toolStripMenuItemMoveLogUp,
            this.toolStripMenuItemMoveLogDown,
            this.toolStripSeparator7,
            this.refreshToolStripMenuItem});
            this.contextMenuStripNode.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStripNode, "contextMenuStripNode");
            // 
            // createQueryToolStripMenuItem
            // 
            this.createQueryToolStripMenuItem.Name = "createQueryToolStripMenuItem";
            resources.ApplyResources(this.createQueryToolStripMenuItem, "createQueryToolStripMenuItem");
            this.createQueryToolStripMenuItem.Click += new System.EventHandler(this.createQueryToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // clearAllEventsToolStripMenuItem
            // 
            this.clearAllEventsToolStripMenuItem.Name = "clearAllEventsToolStripMenuItem";
            resources.ApplyResources(this.clearAllEventsToolStripMenuItem, "clearAllEventsToolStripMenuItem");
            this.clearAllEventsToolStripMenuItem.Click += new System.EventHandler(this.clearAllEventsToolStripMenuItem_Click);
            // 
            // backupEventsToolStripMenuItem
            // 
            this.backupEventsToolStripMenuItem.Name = "backupEventsToolStripMenuItem";
            resources.ApplyResources(this.backupEventsToolStripMenuItem, "backupEventsToolStripMenuItem");
            this.backupEventsToolStripMenuItem.Click += new System.EventHandler(this.backupEventsToolStripMenuItem_Click);
            // 
            // findEventsToolStripMenuItem
            // 
            this.findEventsToolStripMenuItem.Name = "findEventsToolStripMenuItem";
            resources.ApplyResources(this.findEventsToolStripMenuItem, "findEventsToolStripMenuItem");
            this.findEventsToolStripMenuItem.Click += new System.EventHandler(this.findEventsToolStripMenuItem_Click);
            // 
            // exportQueryMenuItem
            // 
            this.exportQueryMenuItem.Name = "exportQueryMenuItem";
            resources.ApplyResources(this.exportQueryMenuItem, "exportQueryMenuItem");
            this.exportQueryMenuItem.Click += new System.EventHandler(this.exportQueryMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripMenuItemMoveLogUp
            // 
            this.toolStripMenuItemMoveLogUp.Name = "toolStripMenuItemMoveLogUp";
            resources.ApplyResources(this.toolStripMenuItemMoveLogUp, "toolStripMenuItemMoveLogUp");
            this.toolStripMenuItemMoveLogUp.Click += new System.EventHandler(this.toolStripMenuItemMoveLogUp_Click);
            // 
            // toolStripMenuItemMoveLogDown
            // 
            this.toolStripMenuItemMoveLogDown.Name = "toolStripMenuItemMoveLogDown";
            resources.ApplyResources(this.toolStripMenuItemMoveLogDown, "toolStripMenuItemMoveLogDown");
            this.toolStripMenuItemMoveLogDown.Click += new System.EventHandler(this.toolStripMenuItemMoveLogDown_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // contextMenuStripFilterNode
            // 
            this.contextMenuStripFilterNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createQueryToolStripMenuItem1,
            this.deleteQueryToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.toolStripSeparator2,
            this.clearAllEventsToolStripMenuItem1,
            this.backupEventsToolStripMenuItem1,
            this.findEventsToolStripMenuItem1,
            this.exportQueryMenuItem1,
            this.toolStripSeparator1,
            this.toolStripMenuItemMoveUp,
            this.toolStripMenuItemMoveDown,
            this.toolStripSeparator3,
            this.refreshToolStripMenuItem11,
            this.toolStripSeparator6,
            this.editQueryToolStripMenuItem});
            this.contextMenuStripFilterNode.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStripFilterNode, "contextMenuStripFilterNode");
            // 
            // createQueryToolStripMenuItem1
            // 
            this.createQueryToolStripMenuItem1.Name = "createQueryToolStripMenuItem1";
            resources.ApplyResources(this.createQueryToolStripMenuItem1, "createQueryToolStripMenuItem1");
            this.createQueryToolStripMenuItem1.Click += new System.EventHandler(this.createQueryToolStripMenuItem_Click);
            // 
            // deleteQueryToolStripMenuItem
            // 
            this.deleteQueryToolStripMenuItem.Name = "deleteQueryToolStripMenuItem";
            resources.ApplyResources(this.deleteQueryToolStripMenuItem, "deleteQueryToolStripMenuItem");
            this.deleteQueryToolStripMenuItem.Click += new System.EventHandler(this.deleteQueryToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            resources.ApplyResources(this.renameToolStripMenuItem, "renameToolStripMenuItem");
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // clearAllEventsToolStripMenuItem1
            // 
            this.clearAllEventsToolStripMenuItem1.Name = "clearAllEventsToolStripMenuItem1";
            resources.ApplyResources(this.clearAllEventsToolStripMenuItem1, "clearAllEventsToolStripMenuItem1");
            this.clearAllEventsToolStripMenuItem1.Click += new System.EventHandler(this.clearAllEventsToolStripMenuItem_Click);
            // 
            // backupEventsToolStripMenuItem1
            // 
            this.backupEventsToolStripMenuItem1.Name = "backupEventsToolStripMenuItem1";
            resources.ApplyResources(this.backupEventsToolStripMenuItem1, "backupEventsToolStripMenuItem1");
            this.backupEventsToolStripMenuItem1.Click += new System.EventHandler(this.backupEventsToolStripMenuItem_Click);
            // 
            // findEventsToolStripMenuItem1
            // 
            this.findEventsToolStripMenuItem1.Name = "findEventsToolStripMenuItem1";
            resources.ApplyResources(this.findEventsToolStripMenuItem1, "findEventsToolStripMenuItem1");
            this.findEventsToolStripMenuItem1.Click += new System.EventHandler(this.findEventsToolStripMenuItem_Click);
            // 
            // exportQueryMenuItem1
            // 
            this.exportQueryMenuItem1.Name = "exportQueryMenuItem1";
            resources.ApplyResources(this.exportQueryMenuItem1, "exportQueryMenuItem1");
            this.exportQueryMenuItem1.Click += new System.EventHandler(this.exportQueryMenuItem1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItemMoveUp
            // 
            this.toolStripMenuItemMoveUp.Name = "toolStripMenuItemMoveUp";
            resources.ApplyResources(this.toolStripMenuItemMoveUp, "toolStripMenuItemMoveUp");
            this.toolStripMenuItemMoveUp.Click += new System.EventHandler(this.toolStripMenuItemMoveUp_Click);
            // 
            // toolStripMenuItemMoveDown
            // 
            this.toolStripMenuItemMoveDown.Name = "toolStripMenuItemMoveDown";
            resources.ApplyResources(this.toolStripMenuItemMoveDown, "toolStripMenuItemMoveDown");
            this.toolStripMenuItemMoveDown.Click += new System.EventHandler(this.toolStripMenuItemMoveDown_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // refreshToolStripMenuItem11
            // 
            this.refreshToolStripMenuItem11.Name = "refreshToolStripMenuItem11";
            resources.ApplyResources(this.refreshToolStripMenuItem11, "refreshToolStripMenuItem11");
            this.refreshToolStripMenuItem11.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // editQueryToolStripMenuItem
            // 
            resources.ApplyResources(this.editQueryToolStripMenuItem, "editQueryToolStripMenuItem");
            this.editQueryToolStripMenuItem.Name = "editQueryToolStripMenuItem";
            this.editQueryToolStripMenuItem.Click += new System.EventHandler(this.editQueryToolStripMenuItem_Click);
            // 
            // backgroundWorkerRefreshData
            // 
            this.backgroundWorkerRefreshData.WorkerSupportsCancellation = true;
            this.backgroundWorkerRefreshData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRefreshData_DoWork);
            this.backgroundWorkerRefreshData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRefreshData_RunWorkerCompleted);
            // 
            // backgroundWorkerLoadDescriptions
            // 
            this.backgroundWorkerLoadDescriptions.WorkerSupportsCancellation = true;
            this.backgroundWorkerLoadDescriptions.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLoadDescriptions_DoWork);
            this.backgroundWorkerLoadDescriptions.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLoadDescriptions_RunWorkerCompleted);
            // 
            // backgroundWorkerLoadCategories
            // 
            this.backgroundWorkerLoadCategories.WorkerSupportsCancellation = true;
            this.backgroundWorkerLoadCategories.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLoadCategories_DoWork);
            // 
            // headerPanelBorder
            // 
            this.headerPanelBorder.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.headerPanelBorder, "headerPanelBorder");
            this.headerPanelBorder.Name = "headerPanelBorder";
            this.headerPanelBorder.ShowHelpClick += new System.EventHandler(this.headerPanelBorder_ShowHelpClick);
            this.headerPanelBorder.ShowQLConsoleClick += new System.EventHandler(this.headerPanelBorder_ShowQLConsoleClick);
            // 
            // timerAutorefresh
            // 
            this.timerAutorefresh.Tick += new System.EventHandler(this.timerAutorefresh_Tick);
            // 
            // eventsHeaderExport
            // 
            resources.ApplyResources(this.eventsHeaderExport, "eventsHeaderExport");
            this.eventsHeaderExport.Name = "eventsHeaderExport";
            this.eventsHeaderExport.ExportToHtmlEvent += new System.EventHandler(this.eventsHeaderExport_ExportToHtmlEvent);
            // 
            // panelHeaderExport
            // 
            this.panelHeaderExport.Controls.Add(this.pageHeader);
            this.panelHeaderExport.Controls.Add(this.eventsHeaderExport);
            resources.ApplyResources(this.panelHeaderExport, "panelHeaderExport");
            this.panelHeaderExport.Name = "panelHeaderExport";
            // 
            // WinEventsBrowserView
            // 
            this.Name = "WinEventsBrowserView";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.WinEventsBrowserView_Load);
            this.Resize += new System.EventHandler(this.WinEventsBrowserView_Resize);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.contextMenuStripNode.ResumeLayout(false);
            this.contextMenuStripFilterNode.ResumeLayout(false);
            this.panelHeaderExport.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelMain;
        private CalvaTro.UI_Controls.ActionsNavigationPanelEx navHelp;
        private CalvaTro.UI.ActionsNavigationPanel navActions;
        private CalvaTro.UI.ActionsNavigationPanel navCommonTasks;
        private CalvaTro.UI.TreeNavigationPanel navQueries;
        private EventBrowserUtils.UI.Controls.BrowserView browserView;
        private EventBrowserUtils.UI.Controls.NavigationBar navigationBar;
        private System.Windows.Forms.ImageList imageListView;
        private System.Windows.Forms.ImageList imageList;
        private CalvaTro.UI.ActionLinkLabel lblSwitchDatabase;
        private CalvaTro.UI.ActionLinkLabel lblCreateQuery;
        private CalvaTro.UI.ActionLinkLabel lblCustomizeView;
        private CalvaTro.UI.ActionLinkLabel lblHelp;
        private CalvaTro.UI.ActionLinkLabel lblClearAllEvents;
        private CalvaTro.UI.ActionLinkLabel lblBackupEvents;
        private CalvaTro.UI.ActionLinkLabel lblFindEvents;
        private CalvaTro.UI.ActionLinkLabel lblEditQuery;
        private CalvaTro.UI.ActionLinkLabel lblDeleteQuery;
        private EventBrowserUtils.UI.Controls.FindToolbar findToolbar;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripNode;
        private System.Windows.Forms.ToolStripMenuItem createQueryToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem clearAllEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFilterNode;
        private System.Windows.Forms.ToolStripMenuItem createQueryToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deleteQueryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem clearAllEventsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem backupEventsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem findEventsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem editQueryToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoadDescriptions;
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoadCategories;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveDown;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveLogUp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMoveLogDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private CalvaTro.UI.PageHeader pageHeader;
        private CalvaTro.UI.ActionLinkLabel lblExportQuery;
        private System.Windows.Forms.ToolStripMenuItem exportQueryMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportQueryMenuItem1;
        private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
        private CalvaTro.UI.ActionLinkLabel actionQuickLaunch;
        private CalvaTro.UI.ActionLinkLabel actionLinkFAQ;
        private System.Windows.Forms.Timer timerAutorefresh;
        private CommonUtils.Panels.EventsHeaderExport eventsHeaderExport;
        private System.Windows.Forms.Panel panelHeaderExport;

    }
}
