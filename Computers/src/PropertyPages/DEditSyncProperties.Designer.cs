namespace Computers.PropertyPages
{
    partial class DEditSyncProperties
    {
        #region Members

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Tab page sync
        /// </summary>
        private System.Windows.Forms.TabPage tabPageSync;

        /// <summary>
        /// Tab page settings
        /// </summary>
        private System.Windows.Forms.TabPage tabPageSettings;

        /// <summary>
        /// Property page header sync
        /// </summary>
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeaderSync;

        /// <summary>
        /// Property page header settings
        /// </summary>
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeaderSettings;

        /// <summary>
        /// Label
        /// </summary>
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Combo bo with domains
        /// </summary>
        private System.Windows.Forms.ComboBox cbDomains;

        /// <summary>
        /// combo box with groups
        /// </summary>
        private System.Windows.Forms.ComboBox cbGroup;

        /// <summary>
        /// Label
        /// </summary>
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Label
        /// </summary>
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Combo box with source types
        /// </summary>
        private System.Windows.Forms.ComboBox cbSyncWith;

        /// <summary>
        /// list view with already synchronized groups and domains
        /// </summary>
        private System.Windows.Forms.ListView lvSync;

        /// <summary>
        /// Add sync button
        /// </summary>
        private System.Windows.Forms.Button btnAddSync;

        /// <summary>
        /// Delete sync button
        /// </summary>
        private System.Windows.Forms.Button btnRemoveSync;

        /// <summary>
        /// Combo box with referring to hour or days
        /// </summary>
        private System.Windows.Forms.ComboBox cbBoxTime;

        /// <summary>
        /// Label sync every
        /// </summary>
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// CheckBox notify by email
        /// </summary>
        private System.Windows.Forms.CheckBox chkNotifyByEmail;

        /// <summary>
        /// Background worker fill domains
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerFillDomains;

        /// <summary>
        /// Column header group
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeaderGroup;

        /// <summary>
        /// Column header domain
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeaderDomain;

        /// <summary>
        /// Column header source type
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeaderSyncWith;

        /// <summary>
        /// Text box to specify sync interval
        /// </summary>
        private System.Windows.Forms.TextBox txtBoxInterval;

        /// <summary>
        /// Label sync
        /// </summary>
        private System.Windows.Forms.Label label5;

        /// <summary>
        /// Tab page exclusions
        /// </summary>
        private System.Windows.Forms.TabPage tabPageExclusions;

        /// <summary>
        /// Label
        /// </summary>
        private System.Windows.Forms.Label label8;

        /// <summary>
        /// Property page header
        /// </summary>
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;

        /// <summary>
        /// Button remove
        /// </summary>
        private System.Windows.Forms.Button btnRemove;

        /// <summary>
        /// Button add event source
        /// </summary>
        private System.Windows.Forms.Button btnAdd;

        /// <summary>
        /// List view excluded event sources
        /// </summary>
        private System.Windows.Forms.ListView lvExclusions;

        /// <summary>
        /// Column header
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader1;

        /// <summary>
        /// Remove all button
        /// </summary>
        private System.Windows.Forms.Button btnRemoveAll;

        /// <summary>
        /// Label automatically excluded event sources
        /// </summary>
        private System.Windows.Forms.Label label9;

        /// <summary>
        /// Button to start sync manually
        /// </summary>
        private System.Windows.Forms.Button btnSyncNow;

        /// <summary>
        /// Label
        /// </summary>
        private System.Windows.Forms.Label label6;

        /// <summary>
        /// Label to visually separate synchronize now button
        /// </summary>
        private System.Windows.Forms.Label label7;

        /// <summary>
        /// Label
        /// </summary>
        private System.Windows.Forms.LinkLabel lnkLabelClickHere;

        /// <summary>
        /// Note for viewing the synchronization log
        /// </summary>
        private CommonUtils.PropertyPage.NoteControl noteControlShowSyncLog;

        /// <summary>
        /// Note for automatically excluding event sources
        /// </summary>
        private CommonUtils.PropertyPage.NoteControl noteControl1;

        #endregion

        #region Dispose

        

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
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DEditSyncProperties));
            this.tabPageSync = new System.Windows.Forms.TabPage();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.btnRemoveSync = new System.Windows.Forms.Button();
            this.lvSync = new System.Windows.Forms.ListView();
            this.columnHeaderGroup = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDomain = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSyncWith = new System.Windows.Forms.ColumnHeader();
            this.btnAddSync = new System.Windows.Forms.Button();
            this.cbSyncWith = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbGroup = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbDomains = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.propertyPageHeaderSync = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.lnkLabelClickHere = new System.Windows.Forms.LinkLabel();
            this.noteControlShowSyncLog = new CommonUtils.PropertyPage.NoteControl();
            this.btnSyncNow = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtBoxInterval = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbBoxTime = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.chkNotifyByEmail = new System.Windows.Forms.CheckBox();
            this.propertyPageHeaderSettings = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.backgroundWorkerFillDomains = new System.ComponentModel.BackgroundWorker();
            this.tabPageExclusions = new System.Windows.Forms.TabPage();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lvExclusions = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label8 = new System.Windows.Forms.Label();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.noteControl1 = new CommonUtils.PropertyPage.NoteControl();
            this.tabProperties.SuspendLayout();
            this.tabPageSync.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.tabPageExclusions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageSync);
            this.tabProperties.Controls.Add(this.tabPageExclusions);
            this.tabProperties.Controls.Add(this.tabPageSettings);
            // 
            // tabPageSync
            // 
            this.tabPageSync.Controls.Add(this.btnRemoveAll);
            this.tabPageSync.Controls.Add(this.label9);
            this.tabPageSync.Controls.Add(this.btnRemoveSync);
            this.tabPageSync.Controls.Add(this.lvSync);
            this.tabPageSync.Controls.Add(this.btnAddSync);
            this.tabPageSync.Controls.Add(this.cbSyncWith);
            this.tabPageSync.Controls.Add(this.label3);
            this.tabPageSync.Controls.Add(this.cbGroup);
            this.tabPageSync.Controls.Add(this.label2);
            this.tabPageSync.Controls.Add(this.cbDomains);
            this.tabPageSync.Controls.Add(this.label1);
            this.tabPageSync.Controls.Add(this.propertyPageHeaderSync);
            this.tabPageSync.Location = new System.Drawing.Point(4, 22);
            this.tabPageSync.Name = "tabPageSync";
            this.tabPageSync.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSync.Size = new System.Drawing.Size(373, 335);
            this.tabPageSync.TabIndex = 0;
            this.tabPageSync.Text = "General";
            this.tabPageSync.UseVisualStyleBackColor = true;
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Location = new System.Drawing.Point(261, 298);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveAll.TabIndex = 12;
            this.btnRemoveAll.Text = "R&emove All";
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(11, 58);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(342, 32);
            this.label9.TabIndex = 1;
            this.label9.Text = "Configure synchronization between LANDETRO EventsManager event sources and network dom" +
                "ains.";
            // 
            // btnRemoveSync
            // 
            this.btnRemoveSync.Location = new System.Drawing.Point(155, 298);
            this.btnRemoveSync.Name = "btnRemoveSync";
            this.btnRemoveSync.Size = new System.Drawing.Size(100, 23);
            this.btnRemoveSync.TabIndex = 11;
            this.btnRemoveSync.Text = "&Remove Selected";
            this.btnRemoveSync.UseVisualStyleBackColor = true;
            this.btnRemoveSync.Click += new System.EventHandler(this.btnRemoveSync_Click);
            // 
            // lvSync
            // 
            this.lvSync.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderGroup,
            this.columnHeaderDomain,
            this.columnHeaderSyncWith});
            this.lvSync.FullRowSelect = true;
            this.lvSync.Location = new System.Drawing.Point(14, 213);
            this.lvSync.MultiSelect = false;
            this.lvSync.Name = "lvSync";
            this.lvSync.Size = new System.Drawing.Size(322, 79);
            this.lvSync.TabIndex = 9;
            this.lvSync.UseCompatibleStateImageBehavior = false;
            this.lvSync.View = System.Windows.Forms.View.Details;
            this.lvSync.VirtualMode = true;
            this.lvSync.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvSync_RetrieveVirtualItem);
            // 
            // columnHeaderGroup
            // 
            this.columnHeaderGroup.Text = "Group";
            this.columnHeaderGroup.Width = 100;
            // 
            // columnHeaderDomain
            // 
            this.columnHeaderDomain.Text = "Domain";
            this.columnHeaderDomain.Width = 100;
            // 
            // columnHeaderSyncWith
            // 
            this.columnHeaderSyncWith.Text = "Source type ";
            this.columnHeaderSyncWith.Width = 100;
            // 
            // btnAddSync
            // 
            this.btnAddSync.Location = new System.Drawing.Point(261, 181);
            this.btnAddSync.Name = "btnAddSync";
            this.btnAddSync.Size = new System.Drawing.Size(75, 23);
            this.btnAddSync.TabIndex = 8;
            this.btnAddSync.Text = "&Add";
            this.btnAddSync.UseVisualStyleBackColor = true;
            this.btnAddSync.Click += new System.EventHandler(this.btnAddSync_Click);
            // 
            // cbSyncWith
            // 
            this.cbSyncWith.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSyncWith.FormattingEnabled = true;
            this.cbSyncWith.Items.AddRange(new object[] {
            "Workstations",
            "Generic Servers",
            "Exchange Servers",
            "ISA Servers",
            "Domain Controllers",
            "All Computers"});
            this.cbSyncWith.Location = new System.Drawing.Point(91, 154);
            this.cbSyncWith.Name = "cbSyncWith";
            this.cbSyncWith.Size = new System.Drawing.Size(245, 21);
            this.cbSyncWith.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 157);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Source type:";
            // 
            // cbGroup
            // 
            this.cbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGroup.FormattingEnabled = true;
            this.cbGroup.Location = new System.Drawing.Point(91, 124);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Size = new System.Drawing.Size(245, 21);
            this.cbGroup.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 127);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Group:";
            // 
            // cbDomains
            // 
            this.cbDomains.FormattingEnabled = true;
            this.cbDomains.Items.AddRange(new object[] {
            "Please wait while loading..."});
            this.cbDomains.Location = new System.Drawing.Point(91, 93);
            this.cbDomains.Name = "cbDomains";
            this.cbDomains.Size = new System.Drawing.Size(245, 21);
            this.cbDomains.TabIndex = 3;
            this.cbDomains.DropDown += new System.EventHandler(this.cbDomains_DropDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Domain :";
            // 
            // propertyPageHeaderSync
            // 
            this.propertyPageHeaderSync.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeaderSync.Image = global::Computers.Properties.Resources.compsync;
            this.propertyPageHeaderSync.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeaderSync.Name = "propertyPageHeaderSync";
            this.propertyPageHeaderSync.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeaderSync.TabIndex = 1;
            this.propertyPageHeaderSync.TabStop = false;
            this.propertyPageHeaderSync.Title = "Configure Synchronization options";
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.lnkLabelClickHere);
            this.tabPageSettings.Controls.Add(this.noteControlShowSyncLog);
            this.tabPageSettings.Controls.Add(this.btnSyncNow);
            this.tabPageSettings.Controls.Add(this.label6);
            this.tabPageSettings.Controls.Add(this.label7);
            this.tabPageSettings.Controls.Add(this.txtBoxInterval);
            this.tabPageSettings.Controls.Add(this.label5);
            this.tabPageSettings.Controls.Add(this.cbBoxTime);
            this.tabPageSettings.Controls.Add(this.label4);
            this.tabPageSettings.Controls.Add(this.chkNotifyByEmail);
            this.tabPageSettings.Controls.Add(this.propertyPageHeaderSettings);
            this.tabPageSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSettings.Size = new System.Drawing.Size(373, 335);
            this.tabPageSettings.TabIndex = 1;
            this.tabPageSettings.Text = "Schedule";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // lnkLabelClickHere
            // 
            this.lnkLabelClickHere.AutoSize = true;
            this.lnkLabelClickHere.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkLabelClickHere.Location = new System.Drawing.Point(32, 301);
            this.lnkLabelClickHere.Name = "lnkLabelClickHere";
            this.lnkLabelClickHere.Size = new System.Drawing.Size(54, 13);
            this.lnkLabelClickHere.TabIndex = 25;
            this.lnkLabelClickHere.TabStop = true;
            this.lnkLabelClickHere.Text = "Click here";
            this.lnkLabelClickHere.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLabelClickHere_LinkClicked);
            // 
            // noteControlShowSyncLog
            // 
            this.noteControlShowSyncLog.Image = ((System.Drawing.Image)(resources.GetObject("noteControlShowSyncLog.Image")));
            this.noteControlShowSyncLog.Location = new System.Drawing.Point(6, 287);
            this.noteControlShowSyncLog.Name = "noteControlShowSyncLog";
            this.noteControlShowSyncLog.Size = new System.Drawing.Size(359, 42);
            this.noteControlShowSyncLog.TabIndex = 24;
            this.noteControlShowSyncLog.Title = "Click here to view synchronization log.";
            // 
            // btnSyncNow
            // 
            this.btnSyncNow.Location = new System.Drawing.Point(232, 228);
            this.btnSyncNow.Name = "btnSyncNow";
            this.btnSyncNow.Size = new System.Drawing.Size(115, 23);
            this.btnSyncNow.TabIndex = 22;
            this.btnSyncNow.Text = "Synchronize now";
            this.btnSyncNow.UseVisualStyleBackColor = true;
            this.btnSyncNow.Click += new System.EventHandler(this.btnSyncNow_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 209);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 13);
            this.label6.TabIndex = 21;
            this.label6.Text = "Synchronize now";
            // 
            // label7
            // 
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(94, 217);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(250, 2);
            this.label7.TabIndex = 23;
            // 
            // txtBoxInterval
            // 
            this.txtBoxInterval.Location = new System.Drawing.Point(97, 102);
            this.txtBoxInterval.Name = "txtBoxInterval";
            this.txtBoxInterval.Size = new System.Drawing.Size(139, 20);
            this.txtBoxInterval.TabIndex = 18;
            this.txtBoxInterval.TextChanged += new System.EventHandler(this.txtBoxInterval_TextChanged);
            this.txtBoxInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxInterval_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(36, 105);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Interval :";
            // 
            // cbBoxTime
            // 
            this.cbBoxTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBoxTime.FormattingEnabled = true;
            this.cbBoxTime.ItemHeight = 13;
            this.cbBoxTime.Items.AddRange(new object[] {
            "hours",
            "days"});
            this.cbBoxTime.Location = new System.Drawing.Point(256, 101);
            this.cbBoxTime.Name = "cbBoxTime";
            this.cbBoxTime.Size = new System.Drawing.Size(91, 21);
            this.cbBoxTime.TabIndex = 4;
            this.cbBoxTime.SelectedIndexChanged += new System.EventHandler(this.cbBoxTime_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(11, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(347, 30);
            this.label4.TabIndex = 16;
            this.label4.Text = "Configure the schedule used to perform the synchronization operation and the email" +
                " notification.";
            // 
            // chkNotifyByEmail
            // 
            this.chkNotifyByEmail.Location = new System.Drawing.Point(14, 141);
            this.chkNotifyByEmail.Name = "chkNotifyByEmail";
            this.chkNotifyByEmail.Size = new System.Drawing.Size(333, 40);
            this.chkNotifyByEmail.TabIndex = 20;
            this.chkNotifyByEmail.Text = "Send an email to the administrator when settings are changed.";
            this.chkNotifyByEmail.UseVisualStyleBackColor = true;
            this.chkNotifyByEmail.CheckedChanged += new System.EventHandler(this.chkNotifyByEmail_CheckedChanged);
            // 
            // propertyPageHeaderSettings
            // 
            this.propertyPageHeaderSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeaderSettings.Image = global::Computers.Properties.Resources.compsync;
            this.propertyPageHeaderSettings.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeaderSettings.Name = "propertyPageHeaderSettings";
            this.propertyPageHeaderSettings.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeaderSettings.TabIndex = 1;
            this.propertyPageHeaderSettings.TabStop = false;
            this.propertyPageHeaderSettings.Title = "Configure Synchronization schedule";
            // 
            // backgroundWorkerFillDomains
            // 
            this.backgroundWorkerFillDomains.WorkerSupportsCancellation = true;
            this.backgroundWorkerFillDomains.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerFillDomains_DoWork);
            this.backgroundWorkerFillDomains.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerFillDomains_RunWorkerCompleted);
            // 
            // tabPageExclusions
            // 
            this.tabPageExclusions.Controls.Add(this.noteControl1);
            this.tabPageExclusions.Controls.Add(this.btnRemove);
            this.tabPageExclusions.Controls.Add(this.btnAdd);
            this.tabPageExclusions.Controls.Add(this.lvExclusions);
            this.tabPageExclusions.Controls.Add(this.label8);
            this.tabPageExclusions.Controls.Add(this.propertyPageHeader1);
            this.tabPageExclusions.Location = new System.Drawing.Point(4, 22);
            this.tabPageExclusions.Name = "tabPageExclusions";
            this.tabPageExclusions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExclusions.Size = new System.Drawing.Size(373, 335);
            this.tabPageExclusions.TabIndex = 2;
            this.tabPageExclusions.Text = "Exclusions";
            this.tabPageExclusions.UseVisualStyleBackColor = true;
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(268, 237);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 15;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(187, 237);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 14;
            this.btnAdd.Text = "&Add...";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lvExclusions
            // 
            this.lvExclusions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvExclusions.Location = new System.Drawing.Point(41, 100);
            this.lvExclusions.Name = "lvExclusions";
            this.lvExclusions.Size = new System.Drawing.Size(302, 131);
            this.lvExclusions.TabIndex = 13;
            this.lvExclusions.UseCompatibleStateImageBehavior = false;
            this.lvExclusions.View = System.Windows.Forms.View.Details;
            this.lvExclusions.VirtualMode = true;
            this.lvExclusions.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvExclusions_RetrieveVirtualItem);
            this.lvExclusions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvExclusions_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Event Source";
            this.columnHeader1.Width = 200;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 58);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(338, 31);
            this.label8.TabIndex = 3;
            this.label8.Text = "Configure the list of event sources to exclude from the synchronization operation" +
                ":";
            // 
            // propertyPageHeader1
            // 
            this.propertyPageHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader1.Image = global::Computers.Properties.Resources.compsync;
            this.propertyPageHeader1.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader1.TabIndex = 2;
            this.propertyPageHeader1.TabStop = false;
            this.propertyPageHeader1.Title = "Exclude event sources";
            // 
            // noteControl1
            // 
            this.noteControl1.Image = ((System.Drawing.Image)(resources.GetObject("noteControl1.Image")));
            this.noteControl1.Location = new System.Drawing.Point(15, 265);
            this.noteControl1.Name = "noteControl1";
            this.noteControl1.Size = new System.Drawing.Size(335, 51);
            this.noteControl1.TabIndex = 16;
            this.noteControl1.Title = "Event sources configured in non-synchronized groups will be automatically exclude" +
                "d.";
            // 
            // DEditSyncProperties
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(399, 408);
            this.Name = "DEditSyncProperties";
            this.Text = "Synchronization Properties";
            this.Load += new System.EventHandler(this.DEditSyncProperties_Load);
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DEditSyncProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DEditSyncProperties_ValidateData);
            this.tabProperties.ResumeLayout(false);
            this.tabPageSync.ResumeLayout(false);
            this.tabPageSync.PerformLayout();
            this.tabPageSettings.ResumeLayout(false);
            this.tabPageSettings.PerformLayout();
            this.tabPageExclusions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
