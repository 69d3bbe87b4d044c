/*
 * Shows and edits one ComputerInfo (taken from DataObject) across four tabs: logon credentials,
 * Windows event logs, W3C log files and syslog, each with its own profile tree. On Load the pages
 * are filled from the object and enabled states are worked out. After that, every control change
 * goes through OnChange, which reruns UpdateDialog and sets IsDirty. The base class calls
 * ValidateData, which stops at the first page that fails, and then SaveData, which writes the
 * controls back. The caller must set IsW3CEnabled and IsSyslogsEnable before the dialog loads,
 * because they decide which panels appear and which pages are read and written.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.PropertyPage;
using selmcrmi;
using selmcrmi.Objects;
using selmcrmi.ProfilesSettings;
using selmcrmi.ComputersSettings;
using selmcrmi.DbStructure;
using GarreNo;
using CalvaTro.UI.ToolStrips;

namespace Computers
{
	/// <summary>
	/// Dialog to edit computer
	/// </summary>
	public class DComputerProperties : CommonUtils.PropertyPage.PropertyPageBase
	{
		private System.Windows.Forms.TabPage tabPageProfiles;
		private System.Windows.Forms.TabPage tabPageCredentials;
        private TabPage tabPageFolders;
		private PropertyPageHeader propertyPageHeader1;
        private PropertyPageHeader propertyPageHeader2;
        private PropertyPageHeader propertyPageHeader3;
        /// <summary>
        /// Shared by the three profile trees and both list views. Event log items use index 4 and
        /// folder items use index 0.
        /// </summary>
        private ImageList imageList;
        /// <summary>
        /// State images for the three profile trees. It is assigned to each tree's StateImageList.
        /// </summary>
        private ImageList imageListStates;
        private CheckBox chkInheritEventLogs;
        private CheckBox chkInheritCredentials;
        private TabPage tabPageSyslog;
        private PropertyPageHeader propertyPageHeader4;
        private TextBox edLogonPassword;
        private TextBox edLogonUserName;
        private Label lblLogonPassword;
        private Label lblLogonUserName;
        private CheckBox chkLogonCredentials;
        private Label lblLogonTopDescr;
        /// <summary>
        /// One of three ProfilesTree controls. All three use the same image lists and the same
        /// AfterCheck handler, profilesTree_AfterCheck.
        /// </summary>
        private ProfilesTree profilesTreeWin;
        private RadioButton rbProcessWin;
        private RadioButton rbArchiveAllWin;
        private CheckBox chkDeleteWin;
        private ListView lvEventLogs;
        private Label lblSelectLogs;
        private CheckBox chkInheritSyslog;
        private NoteControl noteControl1;
        private RadioButton rbProcessSyslog;
        private RadioButton rbArchiveSyslog;
        private CheckBox chkEnableSyslog;
        private ProfilesTree profilesTreeSyslog;
        private Label lblSyslogEnable;
        private Button btnRemoveEvtLog;
        private Button btnAddEvtLog;
        private ColumnHeader columnHeader2;
        private Label label2;
        private Label lblWinPostProcessing;
        private Label label10;
        private Label lblSyslogPostProcessing;
        private ContextMenuStrip contextMenuStripW3C;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private Panel panelW3C;
        private Label label1;
        private Label lblW3CPostProcessing;
        private ProfilesTree profilesTreeW3C;
        private RadioButton rbProcessW3C;
        private RadioButton rbArchiveW3C;
        private CheckBox chkDeleteW3C;
        private Button btnAdd;
        private Button btnRemove;
        private ListView lvFolders;
        private ColumnHeader columnHeader1;
        private Label lblSelectW3CFolders;
        private CheckBox chkInheritW3CLogs;
        private Panel panelSyslog;
        /// <summary>
        /// Shown in place of panelW3C when the W3C feature is off. DComputerProperties_Load
        /// switches the two, and featureDisabledSyslog does the same for panelSyslog.
        /// </summary>
        private FeatureDisabled featureDisabledW3C;
        private FeatureDisabled featureDisabledSyslog;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the two image lists and the context menu, because they were created
            // with it in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
		public DComputerProperties()
		{
			// InitializeComponent must run first because it creates contextMenuStripW3C. Setting
			// the renderer any earlier would dereference null.
			InitializeComponent();
            contextMenuStripW3C.Renderer = new ContextMenuStripRenderer();
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DComputerProperties));
            this.tabPageProfiles = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.lblWinPostProcessing = new System.Windows.Forms.Label();
            this.btnRemoveEvtLog = new System.Windows.Forms.Button();
            this.btnAddEvtLog = new System.Windows.Forms.Button();
            this.rbProcessWin = new System.Windows.Forms.RadioButton();
            this.rbArchiveAllWin = new System.Windows.Forms.RadioButton();
            this.chkDeleteWin = new System.Windows.Forms.CheckBox();
            this.profilesTreeWin = new Computers.ProfilesTree();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.imageListStates = new System.Windows.Forms.ImageList(this.components);
            this.lvEventLogs = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lblSelectLogs = new System.Windows.Forms.Label();
            this.chkInheritEventLogs = new System.Windows.Forms.CheckBox();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageCredentials = new System.Windows.Forms.TabPage();
            this.edLogonPassword = new System.Windows.Forms.TextBox();
            this.edLogonUserName = new System.Windows.Forms.TextBox();
            this.lblLogonPassword = new System.Windows.Forms.Label();
            this.lblLogonUserName = new System.Windows.Forms.Label();
            this.chkLogonCredentials = new System.Windows.Forms.CheckBox();
            this.lblLogonTopDescr = new System.Windows.Forms.Label();
            this.chkInheritCredentials = new System.Windows.Forms.CheckBox();
            this.propertyPageHeader2 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageFolders = new System.Windows.Forms.TabPage();
            this.panelW3C = new System.Windows.Forms.Panel();
            this.chkInheritW3CLogs = new System.Windows.Forms.CheckBox();
            this.lblSelectW3CFolders = new System.Windows.Forms.Label();
            this.lvFolders = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripW3C = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.chkDeleteW3C = new System.Windows.Forms.CheckBox();
            this.rbArchiveW3C = new System.Windows.Forms.RadioButton();
            this.rbProcessW3C = new System.Windows.Forms.RadioButton();
            this.profilesTreeW3C = new Computers.ProfilesTree();
            this.lblW3CPostProcessing = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.featureDisabledW3C = new CommonUtils.PropertyPage.FeatureDisabled();
            this.propertyPageHeader3 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageSyslog = new System.Windows.Forms.TabPage();
            this.panelSyslog = new System.Windows.Forms.Panel();
            this.chkInheritSyslog = new System.Windows.Forms.CheckBox();
            this.profilesTreeSyslog = new Computers.ProfilesTree();
            this.lblSyslogEnable = new System.Windows.Forms.Label();
            this.chkEnableSyslog = new System.Windows.Forms.CheckBox();
            this.rbArchiveSyslog = new System.Windows.Forms.RadioButton();
            this.rbProcessSyslog = new System.Windows.Forms.RadioButton();
            this.lblSyslogPostProcessing = new System.Windows.Forms.Label();
            this.noteControl1 = new CommonUtils.PropertyPage.NoteControl();
            this.label10 = new System.Windows.Forms.Label();
            this.featureDisabledSyslog = new CommonUtils.PropertyPage.FeatureDisabled();
            this.propertyPageHeader4 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabProperties.SuspendLayout();
            this.tabPageProfiles.SuspendLayout();
            this.tabPageCredentials.SuspendLayout();
            this.tabPageFolders.SuspendLayout();
            this.panelW3C.SuspendLayout();
            this.contextMenuStripW3C.SuspendLayout();
            this.tabPageSyslog.SuspendLayout();
            this.panelSyslog.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            resources.ApplyResources(this.tabProperties, "tabProperties");
            this.tabProperties.Controls.Add(this.tabPageCredentials);
            this.tabProperties.Controls.Add(this.tabPageProfiles);
            this.tabProperties.Controls.Add(this.tabPageFolders);
            this.tabProperties.Controls.Add(this.tabPageSyslog);
            this.tabProperties.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // tabPageProfiles
            // 
            this.tabPageProfiles.Controls.Add(this.label2);
            this.tabPageProfiles.Controls.Add(this.lblWinPostProcessing);
            this.tabPageProfiles.Controls.Add(this.btnRemoveEvtLog);
            this.tabPageProfiles.Controls.Add(this.btnAddEvtLog);
            this.tabPageProfiles.Controls.Add(this.rbProcessWin);
            this.tabPageProfiles.Controls.Add(this.rbArchiveAllWin);
            this.tabPageProfiles.Controls.Add(this.chkDeleteWin);
            this.tabPageProfiles.Controls.Add(this.profilesTreeWin);
            this.tabPageProfiles.Controls.Add(this.lvEventLogs);
            this.tabPageProfiles.Controls.Add(this.lblSelectLogs);
            this.tabPageProfiles.Controls.Add(this.chkInheritEventLogs);
            this.tabPageProfiles.Controls.Add(this.propertyPageHeader1);
            resources.ApplyResources(this.tabPageProfiles, "tabPageProfiles");
            this.tabPageProfiles.Name = "tabPageProfiles";
            this.tabPageProfiles.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblWinPostProcessing
            // 
            resources.ApplyResources(this.lblWinPostProcessing, "lblWinPostProcessing");
            this.lblWinPostProcessing.Name = "lblWinPostProcessing";
            // 
            // btnRemoveEvtLog
            // 
            resources.ApplyResources(this.btnRemoveEvtLog, "btnRemoveEvtLog");
            this.btnRemoveEvtLog.Name = "btnRemoveEvtLog";
            this.btnRemoveEvtLog.UseVisualStyleBackColor = true;
            this.btnRemoveEvtLog.Click += new System.EventHandler(this.btnRemoveEvtLog_Click);
            // 
            // btnAddEvtLog
            // 
            resources.ApplyResources(this.btnAddEvtLog, "btnAddEvtLog");
            this.btnAddEvtLog.Name = "btnAddEvtLog";
            this.btnAddEvtLog.UseVisualStyleBackColor = true;
            this.btnAddEvtLog.Click += new System.EventHandler(this.btnAddEvtLog_Click);
            // 
            // rbProcessWin
            // 
            resources.ApplyResources(this.rbProcessWin, "rbProcessWin");
            this.rbProcessWin.Name = "rbProcessWin";
            this.rbProcessWin.UseVisualStyleBackColor = true;
            this.rbProcessWin.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbArchiveAllWin
            // 
            resources.ApplyResources(this.rbArchiveAllWin, "rbArchiveAllWin");
            this.rbArchiveAllWin.Checked = true;
            this.rbArchiveAllWin.Name = "rbArchiveAllWin";
            this.rbArchiveAllWin.TabStop = true;
            this.rbArchiveAllWin.UseVisualStyleBackColor = true;
            this.rbArchiveAllWin.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // chkDeleteWin
            // 
            resources.ApplyResources(this.chkDeleteWin, "chkDeleteWin");
            this.chkDeleteWin.Name = "chkDeleteWin";
            this.chkDeleteWin.UseVisualStyleBackColor = true;
            this.chkDeleteWin.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // profilesTreeWin
            // 
            resources.ApplyResources(this.profilesTreeWin, "profilesTreeWin");
            this.profilesTreeWin.ImageList = this.imageList;
            this.profilesTreeWin.Name = "profilesTreeWin";
            this.profilesTreeWin.ProfilesList = null;
            this.profilesTreeWin.ShowNodeToolTips = true;
            this.profilesTreeWin.StateImageList = this.imageListStates;
            this.profilesTreeWin.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.profilesTree_AfterCheck);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "folder16.ico");
            this.imageList.Images.SetKeyName(1, "profilewin16.ico");
            this.imageList.Images.SetKeyName(2, "Pluginw3c16.ico");
            this.imageList.Images.SetKeyName(3, "PluginSyslog16.ico");
            this.imageList.Images.SetKeyName(4, "evt.ico");
            // 
            // imageListStates
            // 
            this.imageListStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStates.ImageStream")));
            this.imageListStates.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStates.Images.SetKeyName(0, "Uncheck.ico");
            this.imageListStates.Images.SetKeyName(1, "check.ico");
            this.imageListStates.Images.SetKeyName(2, "MiddleCheck.ico");
            // 
            // lvEventLogs
            // 
            this.lvEventLogs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.lvEventLogs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            resources.ApplyResources(this.lvEventLogs, "lvEventLogs");
            this.lvEventLogs.Name = "lvEventLogs";
            this.lvEventLogs.SmallImageList = this.imageList;
            this.lvEventLogs.UseCompatibleStateImageBehavior = false;
            this.lvEventLogs.View = System.Windows.Forms.View.Details;
            this.lvEventLogs.SelectedIndexChanged += new System.EventHandler(this.lvEventLogs_SelectedIndexChanged);
            this.lvEventLogs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvEventLogs_KeyDown);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // lblSelectLogs
            // 
            resources.ApplyResources(this.lblSelectLogs, "lblSelectLogs");
            this.lblSelectLogs.Name = "lblSelectLogs";
            // 
            // chkInheritEventLogs
            // 
            resources.ApplyResources(this.chkInheritEventLogs, "chkInheritEventLogs");
            this.chkInheritEventLogs.Checked = true;
            this.chkInheritEventLogs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInheritEventLogs.Name = "chkInheritEventLogs";
            this.chkInheritEventLogs.UseVisualStyleBackColor = true;
            this.chkInheritEventLogs.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // propertyPageHeader1
            // 
            resources.ApplyResources(this.propertyPageHeader1, "propertyPageHeader1");
            this.propertyPageHeader1.Image = global::Computers.Properties.Resources.icoEvent;
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.TabStop = false;
            // 
            // tabPageCredentials
            // 
            this.tabPageCredentials.Controls.Add(this.edLogonPassword);
            this.tabPageCredentials.Controls.Add(this.edLogonUserName);
            this.tabPageCredentials.Controls.Add(this.lblLogonPassword);
            this.tabPageCredentials.Controls.Add(this.lblLogonUserName);
            this.tabPageCredentials.Controls.Add(this.chkLogonCredentials);
            this.tabPageCredentials.Controls.Add(this.lblLogonTopDescr);
            this.tabPageCredentials.Controls.Add(this.chkInheritCredentials);
            this.tabPageCredentials.Controls.Add(this.propertyPageHeader2);
            resources.ApplyResources(this.tabPageCredentials, "tabPageCredentials");
            this.tabPageCredentials.Name = "tabPageCredentials";
            this.tabPageCredentials.UseVisualStyleBackColor = true;
            // 
            // edLogonPassword
            // 
            resources.ApplyResources(this.edLogonPassword, "edLogonPassword");
            this.edLogonPassword.Name = "edLogonPassword";
            this.edLogonPassword.UseSystemPasswordChar = true;
            this.edLogonPassword.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // edLogonUserName
            // 
            resources.ApplyResources(this.edLogonUserName, "edLogonUserName");
            this.edLogonUserName.Name = "edLogonUserName";
            this.edLogonUserName.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // lblLogonPassword
            // 
            resources.ApplyResources(this.lblLogonPassword, "lblLogonPassword");
            this.lblLogonPassword.Name = "lblLogonPassword";
            // 
            // lblLogonUserName
            // 
            resources.ApplyResources(this.lblLogonUserName, "lblLogonUserName");
            this.lblLogonUserName.Name = "lblLogonUserName";
            // 
            // chkLogonCredentials
            // 
            resources.ApplyResources(this.chkLogonCredentials, "chkLogonCredentials");
            this.chkLogonCredentials.Name = "chkLogonCredentials";
            this.chkLogonCredentials.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // lblLogonTopDescr
            // 
            resources.ApplyResources(this.lblLogonTopDescr, "lblLogonTopDescr");
            this.lblLogonTopDescr.Name = "lblLogonTopDescr";
            // 
            // chkInheritCredentials
            // 
            resources.ApplyResources(this.chkInheritCredentials, "chkInheritCredentials");
            this.chkInheritCredentials.Checked = true;
            this.chkInheritCredentials.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInheritCredentials.Name = "chkInheritCredentials";
            this.chkInheritCredentials.UseVisualStyleBackColor = true;
            this.chkInheritCredentials.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // propertyPageHeader2
            // 
            resources.ApplyResources(this.propertyPageHeader2, "propertyPageHeader2");
            this.propertyPageHeader2.Image = global::Computers.Properties.Resources.users32;
            this.propertyPageHeader2.Name = "propertyPageHeader2";
            this.propertyPageHeader2.TabStop = false;
            // 
            // tabPageFolders
            // 
            this.tabPageFolders.Controls.Add(this.panelW3C);
            this.tabPageFolders.Controls.Add(this.featureDisabledW3C);
            this.tabPageFolders.Controls.Add(this.propertyPageHeader3);
            resources.ApplyResources(this.tabPageFolders, "tabPageFolders");
            this.tabPageFolders.Name = "tabPageFolders";
            this.tabPageFolders.UseVisualStyleBackColor = true;
            // 
            // panelW3C
            // 
            this.panelW3C.Controls.Add(this.chkInheritW3CLogs);
            this.panelW3C.Controls.Add(this.lblSelectW3CFolders);
            this.panelW3C.Controls.Add(this.lvFolders);
            this.panelW3C.Controls.Add(this.btnRemove);
            this.panelW3C.Controls.Add(this.btnAdd);
            this.panelW3C.Controls.Add(this.chkDeleteW3C);
            this.panelW3C.Controls.Add(this.rbArchiveW3C);
            this.panelW3C.Controls.Add(this.rbProcessW3C);
            this.panelW3C.Controls.Add(this.profilesTreeW3C);
            this.panelW3C.Controls.Add(this.lblW3CPostProcessing);
            this.panelW3C.Controls.Add(this.label1);
            resources.ApplyResources(this.panelW3C, "panelW3C");
            this.panelW3C.Name = "panelW3C";
            // 
            // chkInheritW3CLogs
            // 
            resources.ApplyResources(this.chkInheritW3CLogs, "chkInheritW3CLogs");
            this.chkInheritW3CLogs.Checked = true;
            this.chkInheritW3CLogs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInheritW3CLogs.Name = "chkInheritW3CLogs";
            this.chkInheritW3CLogs.UseVisualStyleBackColor = true;
            this.chkInheritW3CLogs.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // lblSelectW3CFolders
            // 
            resources.ApplyResources(this.lblSelectW3CFolders, "lblSelectW3CFolders");
            this.lblSelectW3CFolders.Name = "lblSelectW3CFolders";
            // 
            // lvFolders
            // 
            this.lvFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvFolders.ContextMenuStrip = this.contextMenuStripW3C;
            this.lvFolders.FullRowSelect = true;
            this.lvFolders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvFolders.HideSelection = false;
            resources.ApplyResources(this.lvFolders, "lvFolders");
            this.lvFolders.Name = "lvFolders";
            this.lvFolders.ShowItemToolTips = true;
            this.lvFolders.SmallImageList = this.imageList;
            this.lvFolders.UseCompatibleStateImageBehavior = false;
            this.lvFolders.View = System.Windows.Forms.View.Details;
            this.lvFolders.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvFolders_MouseDoubleClick);
            this.lvFolders.SelectedIndexChanged += new System.EventHandler(this.lvFolders_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // contextMenuStripW3C
            // 
            resources.ApplyResources(this.contextMenuStripW3C, "contextMenuStripW3C");
            this.contextMenuStripW3C.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.editToolStripMenuItem,
            this.removeToolStripMenuItem});
            this.contextMenuStripW3C.Name = "contextMenuStripW3C";
            this.contextMenuStripW3C.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripW3C_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // chkDeleteW3C
            // 
            resources.ApplyResources(this.chkDeleteW3C, "chkDeleteW3C");
            this.chkDeleteW3C.Name = "chkDeleteW3C";
            this.chkDeleteW3C.UseVisualStyleBackColor = true;
            this.chkDeleteW3C.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbArchiveW3C
            // 
            resources.ApplyResources(this.rbArchiveW3C, "rbArchiveW3C");
            this.rbArchiveW3C.Checked = true;
            this.rbArchiveW3C.Name = "rbArchiveW3C";
            this.rbArchiveW3C.TabStop = true;
            this.rbArchiveW3C.UseVisualStyleBackColor = true;
            this.rbArchiveW3C.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbProcessW3C
            // 
            resources.ApplyResources(this.rbProcessW3C, "rbProcessW3C");
            this.rbProcessW3C.Name = "rbProcessW3C";
            this.rbProcessW3C.UseVisualStyleBackColor = true;
            this.rbProcessW3C.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // profilesTreeW3C
            // 
            resources.ApplyResources(this.profilesTreeW3C, "profilesTreeW3C");
            this.profilesTreeW3C.ImageList = this.imageList;
            this.profilesTreeW3C.Name = "profilesTreeW3C";
            this.profilesTreeW3C.ProfilesList = null;
            this.profilesTreeW3C.ShowNodeToolTips = true;
            this.profilesTreeW3C.StateImageList = this.imageListStates;
            this.profilesTreeW3C.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.profilesTree_AfterCheck);
            // 
            // lblW3CPostProcessing
            // 
            resources.ApplyResources(this.lblW3CPostProcessing, "lblW3CPostProcessing");
            this.lblW3CPostProcessing.Name = "lblW3CPostProcessing";
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // featureDisabledW3C
            // 
            resources.ApplyResources(this.featureDisabledW3C, "featureDisabledW3C");
            this.featureDisabledW3C.Name = "featureDisabledW3C";
            this.featureDisabledW3C.UpdateLicenseLinkClicked += new System.EventHandler(this.featureDisabledW3C_UpdateLicenseLinkClicked);
            this.featureDisabledW3C.MoreDetailsLinkClicked += new System.EventHandler(this.featureDisabledW3C_MoreDetailsLinkClicked);
            // 
            // propertyPageHeader3
            // 
            resources.ApplyResources(this.propertyPageHeader3, "propertyPageHeader3");
            this.propertyPageHeader3.Image = global::Computers.Properties.Resources.icoFolder;
            this.propertyPageHeader3.Name = "propertyPageHeader3";
            this.propertyPageHeader3.TabStop = false;
            // 
            // tabPageSyslog
            // 
            this.tabPageSyslog.Controls.Add(this.panelSyslog);
            this.tabPageSyslog.Controls.Add(this.featureDisabledSyslog);
            this.tabPageSyslog.Controls.Add(this.propertyPageHeader4);
            resources.ApplyResources(this.tabPageSyslog, "tabPageSyslog");
            this.tabPageSyslog.Name = "tabPageSyslog";
            this.tabPageSyslog.UseVisualStyleBackColor = true;
            // 
            // panelSyslog
            // 
            this.panelSyslog.Controls.Add(this.chkInheritSyslog);
            this.panelSyslog.Controls.Add(this.profilesTreeSyslog);
            this.panelSyslog.Controls.Add(this.lblSyslogEnable);
            this.panelSyslog.Controls.Add(this.chkEnableSyslog);
            this.panelSyslog.Controls.Add(this.rbArchiveSyslog);
            this.panelSyslog.Controls.Add(this.rbProcessSyslog);
            this.panelSyslog.Controls.Add(this.lblSyslogPostProcessing);
            this.panelSyslog.Controls.Add(this.noteControl1);
            this.panelSyslog.Controls.Add(this.label10);
            resources.ApplyResources(this.panelSyslog, "panelSyslog");
            this.panelSyslog.Name = "panelSyslog";
            // 
            // chkInheritSyslog
            // 
            resources.ApplyResources(this.chkInheritSyslog, "chkInheritSyslog");
            this.chkInheritSyslog.Checked = true;
            this.chkInheritSyslog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInheritSyslog.Name = "chkInheritSyslog";
            this.chkInheritSyslog.UseVisualStyleBackColor = true;
            this.chkInheritSyslog.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // profilesTreeSyslog
            // 
            resources.ApplyResources(this.profilesTreeSyslog, "profilesTreeSyslog");
            this.profilesTreeSyslog.ImageList = this.imageList;
            this.profilesTreeSyslog.Name = "profilesTreeSyslog";
            this.profilesTreeSyslog.ProfilesList = null;
            this.profilesTreeSyslog.ShowNodeToolTips = true;
            this.profilesTreeSyslog.StateImageList = this.imageListStates;
            this.profilesTreeSyslog.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.profilesTree_AfterCheck);
            // 
            // lblSyslogEnable
            // 
            this.lblSyslogEnable.AutoEllipsis = true;
            resources.ApplyResources(this.lblSyslogEnable, "lblSyslogEnable");
            this.lblSyslogEnable.Name = "lblSyslogEnable";
            // 
            // chkEnableSyslog
            // 
            resources.ApplyResources(this.chkEnableSyslog, "chkEnableSyslog");
            this.chkEnableSyslog.Name = "chkEnableSyslog";
            this.chkEnableSyslog.UseVisualStyleBackColor = true;
            this.chkEnableSyslog.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbArchiveSyslog
            // 
            resources.ApplyResources(this.rbArchiveSyslog, "rbArchiveSyslog");
            this.rbArchiveSyslog.Checked = true;
            this.rbArchiveSyslog.Name = "rbArchiveSyslog";
            this.rbArchiveSyslog.TabStop = true;
            this.rbArchiveSyslog.UseVisualStyleBackColor = true;
            this.rbArchiveSyslog.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbProcessSyslog
            // 
            resources.ApplyResources(this.rbProcessSyslog, "rbProcessSyslog");
            this.rbProcessSyslog.Name = "rbProcessSyslog";
            this.rbProcessSyslog.UseVisualStyleBackColor = true;
            this.rbProcessSyslog.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // lblSyslogPostProcessing
            // 
            resources.ApplyResources(this.lblSyslogPostProcessing, "lblSyslogPostProcessing");
            this.lblSyslogPostProcessing.Name = "lblSyslogPostProcessing";
            // 
            // noteControl1
            // 
            this.noteControl1.Image = ((System.Drawing.Image)(resources.GetObject("noteControl1.Image")));
            resources.ApplyResources(this.noteControl1, "noteControl1");
            this.noteControl1.Name = "noteControl1";
            // 
            // label10
            // 
            this.label10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // featureDisabledSyslog
            // 
            resources.ApplyResources(this.featureDisabledSyslog, "featureDisabledSyslog");
            this.featureDisabledSyslog.Name = "featureDisabledSyslog";
            this.featureDisabledSyslog.UpdateLicenseLinkClicked += new System.EventHandler(this.featureDisabledSyslog_UpdateLicenseLinkClicked);
            this.featureDisabledSyslog.MoreDetailsLinkClicked += new System.EventHandler(this.featureDisabledSyslog_MoreDetailsLinkClicked);
            // 
            // propertyPageHeader4
            // 
            resources.ApplyResources(this.propertyPageHeader4, "propertyPageHeader4");
            this.propertyPageHeader4.Image = global::Computers.Properties.Resources.syslog32;
            this.propertyPageHeader4.Name = "propertyPageHeader4";
            this.propertyPageHeader4.TabStop = false;
            // 
            // DComputerProperties
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Name = "DComputerProperties";
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DComputerProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DComputerProperties_ValidateData);
            this.Load += new System.EventHandler(this.DComputerProperties_Load);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.tabProperties, 0);
            this.tabProperties.ResumeLayout(false);
            this.tabPageProfiles.ResumeLayout(false);
            this.tabPageProfiles.PerformLayout();
            this.tabPageCredentials.ResumeLayout(false);
            this.tabPageCredentials.PerformLayout();
            this.tabPageFolders.ResumeLayout(false);
            this.panelW3C.ResumeLayout(false);
            this.panelW3C.PerformLayout();
            this.contextMenuStripW3C.ResumeLayout(false);
            this.tabPageSyslog.ResumeLayout(false);
            this.panelSyslog.ResumeLayout(false);
            this.panelSyslog.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion


        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// Get ComputerInfo object
		/// </summary>
        private ComputerInfo ComputerInfo {
            // This is null when DataObject is not a ComputerInfo.
            get { return DataObject as ComputerInfo; }
        }
        /// <summary>
        /// The getter returns the ids of every item in the list, not of the highlighted items,
        /// because the list itself is the chosen set. The setter rebuilds the list from a set of
        /// ids.
        /// </summary>
        private List<Guid> SelectedEvtLogs {
            get {
                // Every item must carry a Guid Tag. Both the setter and LoadLogsList store the log
                // id there.
                List<Guid> SelectedLogs = new List<Guid>();
                // A Tag that is not a Guid makes the unboxing cast throw InvalidCastException.
                foreach (ListViewItem Item in lvEventLogs.Items)
                    SelectedLogs.Add((Guid)Item.Tag);
                return SelectedLogs;
            }	
            set 
            {
                // The setter clears first, so any items added by LoadLogsList are thrown away
                // before the given ids are added.
                lvEventLogs.Items.Clear();

                foreach (Guid LogId in value)
                {
                    // A new DbStructureInfo is created for each id, and each name is looked up on
                    // its own.
                    DbStructureInfo Info = new DbStructureInfo();
                    string sLogName = Info.GetLogDisplayNameFromId(LogId);
                    // Ids with no display name are left out of the list. Because of that, they are
                    // also missing from the list written back on save.
                    if (!String.IsNullOrEmpty(sLogName))
                    {
                        ListViewItem Item = lvEventLogs.Items.Add(sLogName);
                        // Index 4 matches the icon that LoadLogsList gives its items.
                        Item.ImageIndex = 4;
                        Item.Tag = LogId;
                    }
                }
            }
        }


        private void DComputerProperties_Load(object sender, EventArgs e)
        {
            // Center dialog on parent
            StartPosition = FormStartPosition.CenterParent;
            
			// Load properties
			LoadProperties(ComputerInfo);

            // Enable/disable controls on the dialog
            UpdateDialog();

            // Filling the controls fires OnChange, which sets IsDirty. The flag is reset here so
            // that an unchanged dialog starts clean.
            IsDirty = false;
            // Resetting here means the flag reflects only logs added in this session through
            // btnAddEvtLog_Click.
            CustomLogAdded = false;
            // IsW3CEnabled and IsSyslogsEnable must be set before the dialog loads. They decide
            // both what is loaded and saved and which panel is shown.
            panelW3C.Visible = IsW3CEnabled;
            featureDisabledW3C.Visible = !IsW3CEnabled;
            panelSyslog.Visible = IsSyslogsEnable;
            featureDisabledSyslog.Visible = !IsSyslogsEnable;
        }

        /// <summary>
        /// DataObject must be a ComputerInfo. If the property returns null, reading Name throws
        /// before any page is filled.
        /// </summary>
        private void LoadProperties(ComputerInfo ComputerInfo)
		{
			// Set the caption
			Text = ComputerInfo.Name;

			// Credentials and event logs are always loaded. The two feature pages are loaded only
			// when their flags are set.
			LoadCredentialsPage(ComputerInfo);
			LoadEvtLogPage(ComputerInfo);
			// A disabled feature's page is neither loaded nor saved, so its settings on
			// ComputerInfo stay as they were.
			if (IsW3CEnabled)
				LoadW3CPage(ComputerInfo);
			if (IsSyslogsEnable)
				LoadSyslogPage(ComputerInfo);
		}

        /// <summary>
        /// Set from DSelectEvtLog.CustomLogAdded after each use of the Add button, and reset to
        /// false on Load.
        /// </summary>
        public bool CustomLogAdded
        {
            get
            {
                return customLogAdded;
            }

            set
            {
                customLogAdded = value;
            }
        }
        /// <summary>
        /// A plain flag with no side effects. Changing it after Load does not switch the panels or
        /// reload the page.
        /// </summary>
        public bool IsW3CEnabled
        {
            get
            {
                return isW3CEnabled;
            }

            set
            {
                isW3CEnabled = value;
            }
        }
        public bool IsSyslogsEnable
        {
            get
            {
                return isSyslogsEnable;
            }

            set
            {
                isSyslogsEnable = value;
            }
        }


        /// <summary>
        /// Reading InheritCredentials is outside the try, so an exception there reaches the Load
        /// handler.
        /// </summary>
        private void LoadCredentialsPage(ComputerInfo ComputerInfo)
		{
			chkInheritCredentials.Checked = ComputerInfo.InheritCredentials;
			try
			{
				// If reading the name throws, the error is logged and the checkbox keeps its
				// previous state.
				chkLogonCredentials.Checked = !String.IsNullOrEmpty(ComputerInfo.UserName);
			}
			
			catch (Exception ex)
			{
                LANDETROLog.LogError(ex.Message);
			}
			
			// The text fields are filled only when a user name exists. Otherwise both are emptied,
			// so no placeholder is left behind.
			if (chkLogonCredentials.Checked)
			{
				edLogonUserName.Text = ComputerInfo.UserName;
				// A placeholder is shown instead of the stored password. SaveCredentialsPage
				// compares against this same resource, so both places must use the same value.
				edLogonPassword.Text = Properties.Resources.DummyPassword;
			}
			else
			{
				edLogonUserName.Text = "";
				edLogonPassword.Text = "";
			}
		}

        /// <summary>
        /// Any exception is logged, and the page keeps whatever values had been set before the
        /// failure.
        /// </summary>
        private void LoadEvtLogPage(ComputerInfo ComputerInfo)
		{
			try
			{

                LoadLogsList();

                //Load Profiles
                profilesTreeWin.RefreshProfiles(ProfileType.Eventslog);
				
				//Events settings	
				chkInheritEventLogs.Checked = ComputerInfo.WindowsEventsInheritSettings;
				// This reads the property, not the parameter. Both refer to the same object when
				// called from LoadProperties.
				SelectedEvtLogs = this.ComputerInfo.WindowsEventsLogs;
				chkDeleteWin.Checked = ComputerInfo.WindowsPurgeEvents;
				// Both radio buttons are set explicitly from one flag, so exactly one of them ends
				// up checked.
				rbArchiveAllWin.Checked = ComputerInfo.WindowsArchiveAllEvents;
				rbProcessWin.Checked = !ComputerInfo.WindowsArchiveAllEvents;
				// All three trees receive the same ComputerInfo.Profiles list object.
				profilesTreeWin.ProfilesList = ComputerInfo.Profiles;
			}
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, ex.Message);
            }
		}

        /// <summary>
        /// Lists every event log table known to DbStructureInfo. Each item's Tag holds the table's
        /// id and StateImageIndex is set to 0.
        /// </summary>
        private void LoadLogsList()
        {
            // The list is filled only when it is empty. LoadEvtLogPage then replaces its contents
            // at once through the SelectedEvtLogs setter.
            if (lvEventLogs.Items.Count == 0)
            {
                DbStructureInfo Info = new DbStructureInfo();
                // Each element of the ArrayList is cast to LogTableInfo in the foreach. An element
                // of another type throws, and LoadEvtLogPage logs it.
                ArrayList LogsCollection = Info.GetLogTablesInfo(LogType.EventLog);

                foreach (LogTableInfo LogInfo in LogsCollection)
                {
                    ListViewItem Item = lvEventLogs.Items.Add(LogInfo.DisplayString);
                    Item.ImageIndex = 4;
                    Item.StateImageIndex = 0;
                    Item.Tag = LogInfo.Id;
                }
            }
        }

        private void LoadW3CPage(ComputerInfo ComputerInfo)
		{
			try
			{
				// Clearing first keeps a second load from duplicating folder rows.
				lvFolders.Items.Clear();
			    //Load Profiles
		        profilesTreeW3C.RefreshProfiles(ProfileType.W3CLog);

                // A null folder list is replaced with an empty one, so later code can enumerate it
                // and call Clear on it.
                if (ComputerInfo.W3CFolders == null)
                {
                    // With no stored folders the list stays empty, and SaveW3CPage will fill this
                    // new list.
                    ComputerInfo.W3CFolders = new List<string>();
                }
                else
                {
                    foreach (string sFolder in ComputerInfo.W3CFolders)
                    {
                        // The item key is the lower-cased path, so btnAdd_Click can find
                        // duplicates regardless of letter case. The text keeps the original
                        // casing.
                        ListViewItem Item = lvFolders.Items.Add(sFolder.ToLower(), sFolder, 0);
                        Item.ToolTipText = Item.Text;
                    }
                }

				//Events settings	
				chkInheritW3CLogs.Checked = ComputerInfo.W3cInheritSettings;
				chkDeleteW3C.Checked = ComputerInfo.W3cPurgeEvents;
				// As on the event log page, process is the inverse of archive-all.
				rbArchiveW3C.Checked = ComputerInfo.W3cArchiveAll;
				rbProcessW3C.Checked = !ComputerInfo.W3cArchiveAll;
				profilesTreeW3C.ProfilesList = ComputerInfo.Profiles;

			}
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, ex.Message);
            }
		}

        private void LoadSyslogPage(ComputerInfo ComputerInfo)
        {
            try
            {

                //Load Profiles
                profilesTreeSyslog.RefreshProfiles(ProfileType.SyslogProfile);

                //Events settings	
                chkInheritSyslog.Checked = ComputerInfo.SyslogInheritSettings;
                // This checkbox also serves as the "logs exist" condition for the syslog options
                // in UpdateDialog.
                chkEnableSyslog.Checked = ComputerInfo.SyslogProcessEvents;
                rbArchiveSyslog.Checked = ComputerInfo.SyslogArchiveAll;
                rbProcessSyslog.Checked = !ComputerInfo.SyslogArchiveAll;
                profilesTreeSyslog.ProfilesList = ComputerInfo.Profiles;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Save all computer properties
        /// </summary>
        private void DComputerProperties_SaveData(bool isNew, PropertyPageBase sender)
		{
			// The order matters. SaveEvtLogPage resets ComputerInfo.Profiles, and the W3C and
			// syslog saves add their trees' profiles after it.
			SaveCredentialsPage();
			// SaveCredentialsPage has no try block, so an exception from it leaves the other pages
			// unsaved.
			SaveEvtLogPage();
			// A disabled feature's settings and folders are left as they were loaded.
			if (IsW3CEnabled)
				SaveW3CPage();
			if (IsSyslogsEnable)
				SaveSyslogPage();
		}

        /// <summary>
        /// InheritCredentials is saved on its own. The user name is still written when the logon
        /// box is ticked, even if inheritance is on.
        /// </summary>
        private void SaveCredentialsPage()
		{
			ComputerInfo.InheritCredentials = chkInheritCredentials.Checked;
			if (chkLogonCredentials.Checked)
			{
				ComputerInfo.UserName = edLogonUserName.Text;
				// The stored password is replaced only when the field no longer holds the
				// placeholder written on load. Leaving the field untouched keeps the existing
				// password, because the real password is never put back into the dialog.
				if (edLogonPassword.Text != Properties.Resources.DummyPassword)
				{
					ComputerInfo.Password = edLogonPassword.Text;			
				}
			}
			else
			{
				// Unticking the logon box erases both the stored name and the password.
				ComputerInfo.UserName = "";
				ComputerInfo.Password = "";
			}
		}

        private void SaveEvtLogPage()
		{
			try
			{
				ComputerInfo.WindowsEventsInheritSettings = chkInheritEventLogs.Checked;
				// The getter builds a new list from the current items, so the object keeps no
				// reference to the ListView.
				ComputerInfo.WindowsEventsLogs = SelectedEvtLogs;
				ComputerInfo.WindowsPurgeEvents = chkDeleteWin.Checked;
				ComputerInfo.WindowsArchiveAllEvents = rbArchiveAllWin.Checked;
                // Profiles is cleared here and then filled from the Windows tree. SaveW3CPage and
                // SaveSyslogPage only append to it, so this method must run before them. Only the
                // profiles of a disabled feature stay, since its page is not saved.
                ProfilesManager profilesManager = new ProfilesManager();
                // This deletes unknown ids and every profile whose type is in use on this save.
                // For example, with W3C off and syslog on, a W3C profile gives (false || false) &&
                // ... = false and is kept, while a syslog profile and an event log profile both
                // give true and are removed.
                ComputerInfo.Profiles.RemoveAll(delegate(Guid id)
                {
                    Profile profile = profilesManager.GetProfileById(id);
                    return profile == null || (profile.Type != ProfileType.W3CLog || IsW3CEnabled) && (profile.Type != ProfileType.SyslogProfile || IsSyslogsEnable);
                });
                // Adds the Windows tree's checked profiles to what the predicate kept.
                ComputerInfo.Profiles.AddRange(profilesTreeWin.ProfilesList);
			}
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, ex.Message);
            }
		}

        /// <summary>
        /// Called only when IsW3CEnabled is true. The folder list, flags and profiles of this page
        /// are replaced from the controls.
        /// </summary>
        private void SaveW3CPage()
        {
            try
            {
                ComputerInfo.W3cInheritSettings = chkInheritW3CLogs.Checked;
                if (ComputerInfo.W3CFolders == null)
                {
                    ComputerInfo.W3CFolders = new List<string>();
                }
                else
                {
                    // The existing list is cleared in place rather than replaced, so other holders
                    // of the same list object see the new contents.
                    ComputerInfo.W3CFolders.Clear();
                }

                // Item.Text keeps the user's casing. The lower-cased key is used only for finding
                // duplicates.
                foreach (ListViewItem Item in lvFolders.Items)
                    ComputerInfo.W3CFolders.Add(Item.Text);

                ComputerInfo.W3cPurgeEvents = chkDeleteW3C.Checked;
                // A false value means "process", because the two radio buttons are exclusive.
                ComputerInfo.W3cArchiveAll = rbArchiveW3C.Checked;
                // This appends to the list that SaveEvtLogPage has just rebuilt. It does not clear
                // it.
                ComputerInfo.Profiles.AddRange(profilesTreeW3C.ProfilesList);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, ex.Message);
            }
        }

        private void SaveSyslogPage()
        {
            try
            {
                ComputerInfo.SyslogInheritSettings = chkInheritSyslog.Checked;
                // Stores the enable checkbox even when settings are inherited and the box is
                // disabled.
                ComputerInfo.SyslogProcessEvents = chkEnableSyslog.Checked;
                ComputerInfo.SyslogArchiveAll = rbArchiveSyslog.Checked;
                // This appends in the same way as the W3C page, after the Windows profiles and any
                // W3C profiles.
                ComputerInfo.Profiles.AddRange(profilesTreeSyslog.ProfilesList);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Validate all computer properties
        /// </summary>
        private bool DComputerProperties_ValidateData()
		{
			// The checks short-circuit. Only the first failing page is shown and focused, and
			// later pages are not checked.
			if (ValidateCredentialsPage() && 
				ValidateEventLogsPage() && 
                ValidateW3CPage() && ValidateSyslogPage())
			    return true;

		    // Reached as soon as one page fails, after that page has shown its message and taken
		    // focus.
		    return false;
		}

        /// <summary>
        /// Validate Credentials page
        /// </summary>
        private bool ValidateCredentialsPage()
		{
			// The user name is checked only when credentials are not inherited and the logon
			// checkbox is ticked.
			if (!chkInheritCredentials.Checked && chkLogonCredentials.Checked)
			{
				// The trimmed name is written back to the box. This raises TextChanged and marks
				// the dialog dirty.
				edLogonUserName.Text = edLogonUserName.Text.Trim();
				// An entry made only of spaces trims to empty and fails here.
				if (edLogonUserName.Text.Length == 0)
				{
					tabProperties.SelectedTab = tabPageCredentials;
					MsgBox.Show(this, Properties.Resources.InvalidUserName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					edLogonUserName.Focus();
					return false;
				}
			}
			return true;
		}

        /// <summary>
        /// Validate Event Logs page
        /// </summary>
        private bool ValidateEventLogsPage()
		{
            // A profile is required only when the tree is in use, meaning it is enabled and has
            // nodes. An empty tree passes.
            if (profilesTreeWin.Enabled && profilesTreeWin.Nodes.Count > 0 && profilesTreeWin.ProfilesList.Count == 0)
			{
				// The failing tab is brought forward before the message, so the user sees the tree
				// that needs a selection.
				tabProperties.SelectedTab = tabPageProfiles;
				MsgBox.Show(Properties.Resources.SelectProfiles, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                profilesTreeWin.Focus();
				return false;
			}
			return true;
		}

        /// <summary>
        /// Validate W3C page
        /// </summary>
        private bool ValidateW3CPage()
		{
            // This runs even when the W3C feature is off. In that case LoadW3CPage never refreshed
            // the tree in this dialog.
            if (profilesTreeW3C.Enabled && profilesTreeW3C.Nodes.Count > 0 && profilesTreeW3C.ProfilesList.Count == 0)
			{
				tabProperties.SelectedTab = tabPageFolders;
                MsgBox.Show(Properties.Resources.SelectProfiles, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                profilesTreeW3C.Focus();
				return false;
			}
			return true;
		}

        /// <summary>
        /// Validate Syslog page
        /// </summary>
        private bool ValidateSyslogPage()
        {
            // Same rule as the other profile trees. UpdateDialog enables this tree only when
            // syslog is enabled and set to process.
            if (profilesTreeSyslog.Enabled && profilesTreeSyslog.Nodes.Count > 0 && profilesTreeSyslog.ProfilesList.Count == 0)
            {
                tabProperties.SelectedTab = tabPageSyslog;
                MsgBox.Show(Properties.Resources.SelectProfiles, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                profilesTreeSyslog.Focus();
                return false;
            }
            return true;
        }


        /// <summary>
        /// The backing fields default to false, so if the caller sets nothing, both feature pages
        /// stay hidden and are neither loaded nor saved.
        /// </summary>
        private bool customLogAdded;
        private bool isW3CEnabled;
        private bool isSyslogsEnable;
        /// <summary>
        /// Enable/disable controls on a dialog
        /// </summary>
        private void UpdateDialog()
		{
            //Check if there any logs selected
			bool LogsExists = lvEventLogs.Items.Count > 0;
			
			//Credentials tab
			lblLogonTopDescr.Enabled = !chkInheritCredentials.Checked;
			// Inheriting credentials disables the logon checkbox, which in turn disables the name
			// and password fields below.
			chkLogonCredentials.Enabled = !chkInheritCredentials.Checked;
			// The user name and password fields are enabled only when the logon checkbox is both
			// ticked and enabled, that is, when credentials are not inherited.
			lblLogonUserName.Enabled = chkLogonCredentials.Checked && chkLogonCredentials.Enabled;
			edLogonUserName.Enabled = chkLogonCredentials.Checked && chkLogonCredentials.Enabled;
			lblLogonPassword.Enabled = chkLogonCredentials.Checked && chkLogonCredentials.Enabled;
			edLogonPassword.Enabled = chkLogonCredentials.Checked && chkLogonCredentials.Enabled;

			//Windows Log tab
			lblSelectLogs.Enabled = !chkInheritEventLogs.Checked;
            // The list is disabled while settings are inherited, so it cannot take selection or
            // Delete key input then.
            lvEventLogs.Enabled = !chkInheritEventLogs.Checked;
			lvEventLogs.Enabled = !chkInheritEventLogs.Checked;
			// The archive, process and purge options are usable only when the settings are not
			// inherited and at least one log is listed.
			rbArchiveAllWin.Enabled = chkInheritEventLogs.Checked ? false : LogsExists;
			// Example: not inherited and no logs listed gives LogsExists false, so all three
			// options are disabled.
			rbProcessWin.Enabled = chkInheritEventLogs.Checked ? false : LogsExists;
			chkDeleteWin.Enabled = chkInheritEventLogs.Checked ? false : LogsExists;
			// The tree is enabled only when "process" is chosen. The validation methods rely on
			// this Enabled state.
			profilesTreeWin.Enabled = !chkInheritEventLogs.Checked && LogsExists && rbProcessWin.Checked;
			// Remove needs at least one highlighted log. Add needs only that settings are not
			// inherited.
			btnRemoveEvtLog.Enabled = !chkInheritEventLogs.Checked && lvEventLogs.SelectedItems.Count > 0;
			btnAddEvtLog.Enabled = !chkInheritEventLogs.Checked;
			lblWinPostProcessing.Enabled = chkInheritEventLogs.Checked ? false : LogsExists;

            // The folder count plays the same part for the W3C options as LogsExists does for
            // event logs.
            bool bFoldersExists = lvFolders.Items.Count > 0;

            //Update W3C

			lblSelectW3CFolders.Enabled = !chkInheritW3CLogs.Checked;
            lvFolders.Enabled = !chkInheritW3CLogs.Checked;
            btnAdd.Enabled = !chkInheritW3CLogs.Checked;
			chkDeleteW3C.Enabled = !chkInheritW3CLogs.Checked;
			rbArchiveW3C.Enabled = chkInheritW3CLogs.Checked ? false : bFoldersExists;
			rbProcessW3C.Enabled = chkInheritW3CLogs.Checked ? false : bFoldersExists;
			chkDeleteW3C.Enabled = chkInheritW3CLogs.Checked ? false : bFoldersExists;
			// The W3C tree follows the same rule as the Windows tree: not inherited, at least one
			// folder, and process chosen.
			profilesTreeW3C.Enabled = !chkInheritW3CLogs.Checked && bFoldersExists && rbProcessW3C.Checked;
			// Remove needs a selection. The Add button stays available whenever settings are not
			// inherited.
			btnRemove.Enabled = !chkInheritW3CLogs.Checked && bFoldersExists && lvFolders.SelectedItems.Count > 0;
			// The label is dimmed together with the options it describes.
			lblW3CPostProcessing.Enabled = chkInheritW3CLogs.Checked ? false : bFoldersExists;

            //Update Syslog

            bool bSyslogLogsExists = chkEnableSyslog.Checked;
            // Syslog has no list of sources, so the enable checkbox takes the place of an item
            // count.
            lblSyslogEnable.Enabled = !chkInheritSyslog.Checked;
            chkEnableSyslog.Enabled = !chkInheritSyslog.Checked;
            rbArchiveSyslog.Enabled = chkInheritSyslog.Checked ? false : bSyslogLogsExists;
			rbProcessSyslog.Enabled = chkInheritSyslog.Checked ? false : bSyslogLogsExists;
			// Example: enabled and process chosen but inherited gives a disabled tree, so
			// ValidateSyslogPage skips it.
			profilesTreeSyslog.Enabled = !chkInheritSyslog.Checked && bSyslogLogsExists && rbProcessSyslog.Checked;
			lblSyslogPostProcessing.Enabled = chkInheritSyslog.Checked ? false : bSyslogLogsExists;
		}

        /// <summary>
        /// Called when something changes in the dialog
        /// </summary>
        private void OnChange(object sender, EventArgs e)
		{
			// Every checkbox, radio button and text box change comes through here, so the enabled
			// states are recomputed after each edit.
			UpdateDialog();
			IsDirty = true;
		}

        /// <summary>
        /// Shared by all three profile trees.
        /// </summary>
        private void profilesTree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Checking or unchecking any profile node marks the dialog dirty and refreshes the
			// enabled states.
			OnChange(sender, null);
		}

		/// <summary>
		/// Selection changes only the Remove button's state, so the dirty flag is not set.
		/// </summary>
		private void lvFolders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateDialog();
		}

		/// <summary>
		/// Acts only when exactly one folder is highlighted, as lvFolders_MouseDoubleClick does.
		/// </summary>
		private void lvFolders_DoubleClick(object sender, System.EventArgs e)
		{
            if (lvFolders.SelectedItems.Count == 1)
            {
                ListViewItem Item = lvFolders.SelectedItems[0];
                DlgBrowseW3Folder dlg = new DlgBrowseW3Folder();
                // The stored path is split into the browse dialog's folder and file boxes.
                dlg.edFolder.Text = System.IO.Path.GetDirectoryName(Item.Text);
                dlg.edFile.Text = System.IO.Path.GetFileName(Item.Text);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string sNewPath = dlg.edFolder.Text;
                    // Joined with a single backslash, as in btnAdd_Click.
                    if (!sNewPath.EndsWith("\\")) sNewPath += "\\";
                    sNewPath += dlg.edFile.Text;

                    Item.Text = sNewPath;
                    // Only OK marks the dialog dirty. The item key is not changed when the item is
                    // renamed.
                    OnChange(sender, null);
                }
            }
		}

		/// <summary>
		/// Shared by the Add button and the context menu's Add item.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			DlgBrowseW3Folder dlg = new DlgBrowseW3Folder();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string sPath = dlg.edFolder.Text;
				// Folder and file are joined with exactly one backslash. For example, "C:\logs"
				// and "ex.log" give "C:\logs\ex.log", and "C:\logs\" gives the same result.
				if (!sPath.EndsWith("\\")) sPath += "\\";
					// This line runs whether or not the backslash was added. Only the line above
					// depends on the condition.
					sPath += dlg.edFile.Text;

                // This is a case-insensitive duplicate check against the lower-cased keys. For
                // example, "C:\Logs\ex.log" matches an existing "c:\logs\EX.LOG", which is then
                // selected instead of being added again.
                ListViewItem[] Items = lvFolders.Items.Find(sPath.ToLower(), false);
                // The old selection is cleared so that only the added or matched item ends up
                // highlighted.
                lvFolders.SelectedItems.Clear();
                if (Items.Length == 0)
                {
                    // The key is lower-cased to match the keys set in LoadW3CPage.
                    ListViewItem Item = lvFolders.Items.Add(sPath.ToLower(), sPath, 0);
                    Item.ToolTipText = Item.Text;
                    Item.Selected = true;
                    Item.EnsureVisible();
                    // Only a real addition marks the dialog dirty. Picking a duplicate just
                    // selects it.
                    OnChange(sender, null);
                }
                else
                {
                    Items[0].Selected = true;
                    Items[0].EnsureVisible();
                }
			}
		}

		/// <summary>
		/// Shared by the Remove button and the context menu's Remove item.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, the dirty flag is not set.
			if (lvFolders.SelectedIndices.Count > 0)
			{
				foreach (ListViewItem Item in lvFolders.SelectedItems)
				{
					lvFolders.Items.Remove(Item);
				}
				// OnChange also updates the Remove button, which needs a selection.
				OnChange(sender, null);
			}
		}

        /// <summary>
        /// The Delete key does the same as the Remove button for event logs.
        /// </summary>
        private void lvEventLogs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                btnRemoveEvtLog_Click(sender, null);
            }
        }

        /// <summary>
        /// Updates the Remove button as the selection changes.
        /// </summary>
        private void lvEventLogs_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateDialog();		
		}

		private void btnAddEvtLog_Click(object sender, EventArgs e)
		{
			// The selector is given the current ids and returns a complete new set.
			DSelectEvtLog dlg = new DSelectEvtLog();

			// The current list is handed to the selector, and on OK the whole list is replaced by
			// the result.
			dlg.SelectedLogs = SelectedEvtLogs;

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Ids without a display name are dropped again by the setter.
				SelectedEvtLogs = dlg.SelectedLogs;
				// Setting IsDirty and then calling UpdateDialog has the same effect as OnChange.
				IsDirty = true;
				UpdateDialog();
			}
            // This is copied whether the dialog was confirmed or cancelled.
            CustomLogAdded = dlg.CustomLogAdded;
		}

		/// <summary>
		/// The dirty flag is set only if at least one item was removed.
		/// </summary>
		private void btnRemoveEvtLog_Click(object sender, EventArgs e)
		{
			// Items are removed from the last selected one backwards, because SelectedItems
			// shrinks as each item is removed.
			for(int i = lvEventLogs.SelectedItems.Count - 1; i >= 0; i--)
			{
				lvEventLogs.Items.Remove(lvEventLogs.SelectedItems[i]);
				IsDirty = true;
			}
			// UpdateDialog runs even when nothing was removed. It may disable the options if the
			// list is now empty.
			UpdateDialog();
		}

        /// <summary>
        /// Lets a single folder entry be edited in place. Selecting none or several does nothing.
        /// </summary>
        private void lvFolders_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lvFolders.SelectedItems.Count == 1)
            {
                ListViewItem Item = lvFolders.SelectedItems[0];
                DlgBrowseW3Folder dlg = new DlgBrowseW3Folder();
                // The stored path is split back into folder and file. For example,
                // "C:\logs\ex.log" becomes "C:\logs" and "ex.log".
                dlg.edFolder.Text = System.IO.Path.GetDirectoryName(Item.Text);
                dlg.edFile.Text = System.IO.Path.GetFileName(Item.Text);
                // Cancelling leaves the item and the dirty flag as they were.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string sNewPath = dlg.edFolder.Text;
                    if (!sNewPath.EndsWith("\\")) sNewPath += "\\";
                    sNewPath += dlg.edFile.Text;

                    Item.Text = sNewPath;
                    // The item text changes but its key stays the old lower-cased path, so the
                    // duplicate check in btnAdd_Click still uses the previous path.
                    OnChange(sender, null);
                }
            }
        }

        /// <summary>
        /// Edit from the context menu goes through the same double-click path, so it also needs
        /// exactly one selected item.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The handler does not read its event arguments, so null is passed.
            lvFolders_MouseDoubleClick(sender, null);
        }

        /// <summary>
        /// Opening fires before the menu is shown, so the item states match the current selection.
        /// </summary>
        private void contextMenuStripW3C_Opening(object sender, CancelEventArgs e)
        {
            // Edit and Remove need at least one selected folder. Add is always available.
            editToolStripMenuItem.Enabled = removeToolStripMenuItem.Enabled = lvFolders.SelectedIndices.Count > 0;
        }

        private void featureDisabledW3C_UpdateLicenseLinkClicked(object sender, EventArgs e)
        {
            // The same key is used for both pages' license links.
            ComputersPage.OpenExtraInfoHtml("UpdateLicense");
        }

        /// <summary>
        /// Each feature page has its own details key, while the license link key is shared.
        /// </summary>
        private void featureDisabledW3C_MoreDetailsLinkClicked(object sender, EventArgs e)
        {
            ComputersPage.OpenExtraInfoHtml("ComputersW3CLink");          
        }

        /// <summary>
        /// Uses the same key as the W3C page's license link.
        /// </summary>
        private void featureDisabledSyslog_UpdateLicenseLinkClicked(object sender, EventArgs e)
        {
            ComputersPage.OpenExtraInfoHtml("UpdateLicense");           
        }

        /// <summary>
        /// Opens the syslog details page, like the W3C details link does for W3C.
        /// </summary>
        private void featureDisabledSyslog_MoreDetailsLinkClicked(object sender, EventArgs e)
        {
            ComputersPage.OpenExtraInfoHtml("ComputersSyslogLink");
        }
    }
}
