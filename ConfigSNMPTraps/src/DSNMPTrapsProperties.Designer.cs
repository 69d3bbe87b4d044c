namespace ConfigSNMPTraps
{
    partial class DSNMPTrapsProperties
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSNMPTrapsProperties));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Building SNMP Traps OID\'s tree");
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.panelSyslog = new System.Windows.Forms.Panel();
            this.chkEnableUdp = new System.Windows.Forms.CheckBox();
            this.edPortUdp = new System.Windows.Forms.TextBox();
            this.chkEnableTcp = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.edPortTcp = new System.Windows.Forms.TextBox();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.featureDisabled = new CommonUtils.PropertyPage.FeatureDisabled();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageAdvanced = new System.Windows.Forms.TabPage();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.propertyPageHeader2 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.treeView = new System.Windows.Forms.TreeView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.treeViewBuilding = new System.Windows.Forms.TreeView();
            this.backgroundWorkerBuildTree = new System.ComponentModel.BackgroundWorker();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.backgroundWorkerImport = new System.ComponentModel.BackgroundWorker();
            this.tabPageSpecific = new System.Windows.Forms.TabPage();
            this.btnSpecificAdd = new System.Windows.Forms.Button();
            this.btnSpecificEdit = new System.Windows.Forms.Button();
            this.btnSpecificRemove = new System.Windows.Forms.Button();
            this.lvSpecificTypes = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripTrapType = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.propertyPageHeader3 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.backgroundWorkerLoadSpecific = new System.ComponentModel.BackgroundWorker();
            this.tabProperties.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.panelSyslog.SuspendLayout();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.tabPageAdvanced.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.tabPageSpecific.SuspendLayout();
            this.contextMenuStripTrapType.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageGeneral);
            this.tabProperties.Controls.Add(this.tabPageAdvanced);
            this.tabProperties.Controls.Add(this.tabPageSpecific);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.panelSyslog);
            this.tabPageGeneral.Controls.Add(this.featureDisabled);
            this.tabPageGeneral.Controls.Add(this.propertyPageHeader1);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(373, 335);
            this.tabPageGeneral.TabIndex = 1;
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // panelSyslog
            // 
            this.panelSyslog.Controls.Add(this.chkEnableUdp);
            this.panelSyslog.Controls.Add(this.edPortUdp);
            this.panelSyslog.Controls.Add(this.chkEnableTcp);
            this.panelSyslog.Controls.Add(this.label1);
            this.panelSyslog.Controls.Add(this.edPortTcp);
            this.panelSyslog.Controls.Add(this.groupBox);
            this.panelSyslog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSyslog.Location = new System.Drawing.Point(3, 55);
            this.panelSyslog.Name = "panelSyslog";
            this.panelSyslog.Size = new System.Drawing.Size(367, 277);
            this.panelSyslog.TabIndex = 1;
            // 
            // chkEnableUdp
            // 
            this.chkEnableUdp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkEnableUdp.Location = new System.Drawing.Point(9, 89);
            this.chkEnableUdp.Name = "chkEnableUdp";
            this.chkEnableUdp.Size = new System.Drawing.Size(271, 17);
            this.chkEnableUdp.TabIndex = 5;
            this.chkEnableUdp.Text = "Enable in-built SNMP Traps server on the &UDP port:";
            this.chkEnableUdp.UseVisualStyleBackColor = true;
            this.chkEnableUdp.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // edPortUdp
            // 
            this.edPortUdp.Location = new System.Drawing.Point(280, 87);
            this.edPortUdp.MaxLength = 5;
            this.edPortUdp.Name = "edPortUdp";
            this.edPortUdp.Size = new System.Drawing.Size(76, 20);
            this.edPortUdp.TabIndex = 6;
            this.edPortUdp.TextChanged += new System.EventHandler(this.OnChange);
            this.edPortUdp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edPortUdp_KeyPress);
            // 
            // chkEnableTcp
            // 
            this.chkEnableTcp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkEnableTcp.Location = new System.Drawing.Point(9, 63);
            this.chkEnableTcp.Name = "chkEnableTcp";
            this.chkEnableTcp.Size = new System.Drawing.Size(271, 17);
            this.chkEnableTcp.TabIndex = 0;
            this.chkEnableTcp.Text = "Enable in-built SNMP Traps server on the &TCP port:";
            this.chkEnableTcp.UseVisualStyleBackColor = true;
            this.chkEnableTcp.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // label1
            // 
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(6, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(354, 46);
            this.label1.TabIndex = 1;
            this.label1.Text = "To receive messages from SNMP Traps clients, enable the LANDETRO EventsManager SNMP Tra" +
                "ps server and specify the port on which the server will run.";
            // 
            // edPortTcp
            // 
            this.edPortTcp.Location = new System.Drawing.Point(280, 61);
            this.edPortTcp.MaxLength = 5;
            this.edPortTcp.Name = "edPortTcp";
            this.edPortTcp.Size = new System.Drawing.Size(76, 20);
            this.edPortTcp.TabIndex = 1;
            this.edPortTcp.TextChanged += new System.EventHandler(this.OnChange);
            this.edPortTcp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edPort_KeyPress);
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.lblDescription);
            this.groupBox.Controls.Add(this.pictureBox);
            this.groupBox.Location = new System.Drawing.Point(9, 165);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(351, 102);
            this.groupBox.TabIndex = 4;
            this.groupBox.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.AutoEllipsis = true;
            this.lblDescription.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDescription.Location = new System.Drawing.Point(30, 14);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(317, 85);
            this.lblDescription.TabIndex = 5;
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
            // 
            // pictureBox
            // 
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox.Location = new System.Drawing.Point(8, 14);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(16, 16);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox.TabIndex = 7;
            this.pictureBox.TabStop = false;
            // 
            // featureDisabled
            // 
            this.featureDisabled.Description = resources.GetString("featureDisabled.Description");
            this.featureDisabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.featureDisabled.Location = new System.Drawing.Point(3, 55);
            this.featureDisabled.Margin = new System.Windows.Forms.Padding(7);
            this.featureDisabled.MoreInformation = "Discover more about Syslog messages management";
            this.featureDisabled.Name = "featureDisabled";
            this.featureDisabled.Padding = new System.Windows.Forms.Padding(7);
            this.featureDisabled.Size = new System.Drawing.Size(367, 277);
            this.featureDisabled.TabIndex = 5;
            // 
            // propertyPageHeader1
            // 
            this.propertyPageHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader1.Image = global::ConfigSNMPTraps.Properties.Resources.SNMPTraps;
            this.propertyPageHeader1.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader1.TabIndex = 0;
            this.propertyPageHeader1.TabStop = false;
            this.propertyPageHeader1.Title = "Configure the in-build SNMP Traps server options";
            // 
            // tabPageAdvanced
            // 
            this.tabPageAdvanced.Controls.Add(this.btnImport);
            this.tabPageAdvanced.Controls.Add(this.btnDelete);
            this.tabPageAdvanced.Controls.Add(this.btnEdit);
            this.tabPageAdvanced.Controls.Add(this.btnAdd);
            this.tabPageAdvanced.Controls.Add(this.propertyPageHeader2);
            this.tabPageAdvanced.Controls.Add(this.treeView);
            this.tabPageAdvanced.Controls.Add(this.treeViewBuilding);
            this.tabPageAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tabPageAdvanced.Name = "tabPageAdvanced";
            this.tabPageAdvanced.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAdvanced.Size = new System.Drawing.Size(373, 335);
            this.tabPageAdvanced.TabIndex = 2;
            this.tabPageAdvanced.Text = "Advanced";
            this.tabPageAdvanced.UseVisualStyleBackColor = true;
            // 
            // btnImport
            // 
            this.btnImport.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnImport.Location = new System.Drawing.Point(289, 302);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 18;
            this.btnImport.Text = "&Import...";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDelete.Location = new System.Drawing.Point(289, 121);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 17;
            this.btnDelete.Text = "&Remove";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Enabled = false;
            this.btnEdit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnEdit.Location = new System.Drawing.Point(289, 91);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 16;
            this.btnEdit.Text = "&Edit...";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Enabled = false;
            this.btnAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAdd.Location = new System.Drawing.Point(289, 61);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 15;
            this.btnAdd.Text = "A&dd...";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // propertyPageHeader2
            // 
            this.propertyPageHeader2.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader2.Image = global::ConfigSNMPTraps.Properties.Resources.SNMPTraps;
            this.propertyPageHeader2.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader2.Name = "propertyPageHeader2";
            this.propertyPageHeader2.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader2.TabIndex = 1;
            this.propertyPageHeader2.TabStop = false;
            this.propertyPageHeader2.Title = "Configure the SNMP Traps object identifiers";
            // 
            // treeView
            // 
            this.treeView.ContextMenuStrip = this.contextMenuStrip;
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageListTree;
            this.treeView.Location = new System.Drawing.Point(10, 61);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(273, 264);
            this.treeView.TabIndex = 19;
            this.treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeExpand);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.editToolStripMenuItem,
            this.toolStripSeparator1,
            this.removeToolStripMenuItem,
            this.toolStripSeparator2,
            this.importToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(130, 104);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.addToolStripMenuItem.Text = "&Add...";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.editToolStripMenuItem.Text = "&Edit...";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(126, 6);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.removeToolStripMenuItem.Text = "&Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(126, 6);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.importToolStripMenuItem.Text = "&Import...";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // imageListTree
            // 
            this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
            this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTree.Images.SetKeyName(0, "folder16.ico");
            this.imageListTree.Images.SetKeyName(1, "Template.ico");
            // 
            // treeViewBuilding
            // 
            this.treeViewBuilding.Enabled = false;
            this.treeViewBuilding.Location = new System.Drawing.Point(10, 61);
            this.treeViewBuilding.Name = "treeViewBuilding";
            treeNode1.Name = "Node0";
            treeNode1.Text = "Building SNMP Traps OID\'s tree";
            this.treeViewBuilding.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeViewBuilding.Size = new System.Drawing.Size(273, 264);
            this.treeViewBuilding.TabIndex = 20;
            // 
            // backgroundWorkerBuildTree
            // 
            this.backgroundWorkerBuildTree.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerBuildTree_DoWork);
            this.backgroundWorkerBuildTree.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerBuildTree_RunWorkerCompleted);
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.Description = "Select the folder to import from:";
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.DesktopDirectory;
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // backgroundWorkerImport
            // 
            this.backgroundWorkerImport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerImport_DoWork);
            this.backgroundWorkerImport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerImport_RunWorkerCompleted);
            // 
            // tabPageSpecific
            // 
            this.tabPageSpecific.Controls.Add(this.btnSpecificAdd);
            this.tabPageSpecific.Controls.Add(this.btnSpecificEdit);
            this.tabPageSpecific.Controls.Add(this.btnSpecificRemove);
            this.tabPageSpecific.Controls.Add(this.lvSpecificTypes);
            this.tabPageSpecific.Controls.Add(this.propertyPageHeader3);
            this.tabPageSpecific.Location = new System.Drawing.Point(4, 22);
            this.tabPageSpecific.Name = "tabPageSpecific";
            this.tabPageSpecific.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSpecific.Size = new System.Drawing.Size(373, 335);
            this.tabPageSpecific.TabIndex = 3;
            this.tabPageSpecific.Text = "Specific Trap Type";
            this.tabPageSpecific.UseVisualStyleBackColor = true;
            // 
            // btnSpecificAdd
            // 
            this.btnSpecificAdd.Location = new System.Drawing.Point(118, 295);
            this.btnSpecificAdd.Name = "btnSpecificAdd";
            this.btnSpecificAdd.Size = new System.Drawing.Size(75, 23);
            this.btnSpecificAdd.TabIndex = 6;
            this.btnSpecificAdd.Text = "&Add";
            this.btnSpecificAdd.UseVisualStyleBackColor = true;
            this.btnSpecificAdd.Click += new System.EventHandler(this.btnSpecificAdd_Click);
            // 
            // btnSpecificEdit
            // 
            this.btnSpecificEdit.Location = new System.Drawing.Point(199, 295);
            this.btnSpecificEdit.Name = "btnSpecificEdit";
            this.btnSpecificEdit.Size = new System.Drawing.Size(75, 23);
            this.btnSpecificEdit.TabIndex = 5;
            this.btnSpecificEdit.Text = "&Edit";
            this.btnSpecificEdit.UseVisualStyleBackColor = true;
            this.btnSpecificEdit.Click += new System.EventHandler(this.btnSpecificEdit_Click);
            // 
            // btnSpecificRemove
            // 
            this.btnSpecificRemove.Location = new System.Drawing.Point(280, 295);
            this.btnSpecificRemove.Name = "btnSpecificRemove";
            this.btnSpecificRemove.Size = new System.Drawing.Size(75, 23);
            this.btnSpecificRemove.TabIndex = 4;
            this.btnSpecificRemove.Text = "&Remove";
            this.btnSpecificRemove.UseVisualStyleBackColor = true;
            this.btnSpecificRemove.Click += new System.EventHandler(this.btnSpecificRemove_Click);
            // 
            // lvSpecificTypes
            // 
            this.lvSpecificTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvSpecificTypes.ContextMenuStrip = this.contextMenuStripTrapType;
            this.lvSpecificTypes.FullRowSelect = true;
            this.lvSpecificTypes.Location = new System.Drawing.Point(6, 61);
            this.lvSpecificTypes.MultiSelect = false;
            this.lvSpecificTypes.Name = "lvSpecificTypes";
            this.lvSpecificTypes.Size = new System.Drawing.Size(349, 220);
            this.lvSpecificTypes.TabIndex = 3;
            this.lvSpecificTypes.UseCompatibleStateImageBehavior = false;
            this.lvSpecificTypes.View = System.Windows.Forms.View.Details;
            this.lvSpecificTypes.VirtualMode = true;
            this.lvSpecificTypes.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvSpecificTypes_RetrieveVirtualItem);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Trap OID";
            this.columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "SpecificTrap Type ID";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Specific Trap Type Name";
            this.columnHeader3.Width = 140;
            // 
            // contextMenuStripTrapType
            // 
            this.contextMenuStripTrapType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem1,
            this.editToolStripMenuItem1,
            this.removeToolStripMenuItem1});
            this.contextMenuStripTrapType.Name = "contextMenuStripTrapType";
            this.contextMenuStripTrapType.Size = new System.Drawing.Size(125, 70);
            // 
            // addToolStripMenuItem1
            // 
            this.addToolStripMenuItem1.Name = "addToolStripMenuItem1";
            this.addToolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.addToolStripMenuItem1.Text = "&Add";
            this.addToolStripMenuItem1.Click += new System.EventHandler(this.addToolStripMenuItem1_Click);
            // 
            // editToolStripMenuItem1
            // 
            this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
            this.editToolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.editToolStripMenuItem1.Text = "&Edit";
            this.editToolStripMenuItem1.Click += new System.EventHandler(this.editToolStripMenuItem1_Click);
            // 
            // removeToolStripMenuItem1
            // 
            this.removeToolStripMenuItem1.Name = "removeToolStripMenuItem1";
            this.removeToolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.removeToolStripMenuItem1.Text = "&Remove";
            this.removeToolStripMenuItem1.Click += new System.EventHandler(this.removeToolStripMenuItem1_Click);
            // 
            // propertyPageHeader3
            // 
            this.propertyPageHeader3.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader3.Image = global::ConfigSNMPTraps.Properties.Resources.SNMPTraps;
            this.propertyPageHeader3.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader3.Name = "propertyPageHeader3";
            this.propertyPageHeader3.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader3.TabIndex = 2;
            this.propertyPageHeader3.TabStop = false;
            this.propertyPageHeader3.Title = "Configure the Specific SNMP Trap types .";
            // 
            // backgroundWorkerLoadSpecific
            // 
            this.backgroundWorkerLoadSpecific.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLoadSpecific_DoWork);
            this.backgroundWorkerLoadSpecific.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLoadSpecific_RunWorkerCompleted);
            // 
            // DSNMPTrapsProperties
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(399, 408);
            this.Name = "DSNMPTrapsProperties";
            this.Text = "SNMP Traps Options";
            this.Load += new System.EventHandler(this.DSNMPTrapsProperties_Load);
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DSNMPTrapsProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DSNMPTrapsProperties_ValidateData);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.tabProperties, 0);
            this.tabProperties.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.panelSyslog.ResumeLayout(false);
            this.panelSyslog.PerformLayout();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.tabPageAdvanced.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.tabPageSpecific.ResumeLayout(false);
            this.contextMenuStripTrapType.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.Panel panelSyslog;
        private System.Windows.Forms.CheckBox chkEnableTcp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edPortTcp;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.PictureBox pictureBox;
        private CommonUtils.PropertyPage.FeatureDisabled featureDisabled;
        private System.Windows.Forms.CheckBox chkEnableUdp;
        private System.Windows.Forms.TextBox edPortUdp;
        private System.Windows.Forms.TabPage tabPageAdvanced;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader2;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.TreeView treeView;
        private System.ComponentModel.BackgroundWorker backgroundWorkerBuildTree;
        private System.Windows.Forms.TreeView treeViewBuilding;
        private System.Windows.Forms.ImageList imageListTree;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.ComponentModel.BackgroundWorker backgroundWorkerImport;
        private System.Windows.Forms.TabPage tabPageSpecific;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader3;
        private System.Windows.Forms.ListView lvSpecificTypes;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button btnSpecificEdit;
        private System.Windows.Forms.Button btnSpecificRemove;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button btnSpecificAdd;
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoadSpecific;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTrapType;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem1;


    }
}
