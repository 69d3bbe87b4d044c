namespace Computers.Wizards
{
    partial class NewNetworkScan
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewNetworkScan));
            this.backgroundWorkerNetworkSearch = new System.ComponentModel.BackgroundWorker();
            this.contextMenuDelete = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.wizard = new CommonUtils.Wizard.Wizard();
            this.wizardPageComputerList = new CommonUtils.Wizard.WizardPage();
            this.lblEmptyList = new System.Windows.Forms.Label();
            this.headerCompList = new CommonUtils.Wizard.Header();
            this.noteControl = new CommonUtils.PropertyPage.NoteControl();
            this.lvEvSources = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.wizardPageScanning = new CommonUtils.Wizard.WizardPage();
            this.headerNetworkScan = new CommonUtils.Wizard.Header();
            this.lblStatus = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.treeView = new System.Windows.Forms.TreeView();
            this.wizardPageCredentials = new CommonUtils.Wizard.WizardPage();
            this.btnAddSet = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.lstBoxCredentials = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxPass = new System.Windows.Forms.TextBox();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.header2 = new CommonUtils.Wizard.Header();
            this.wizardPageInclusion = new CommonUtils.Wizard.WizardPage();
            this.checkedListBoxInclude = new System.Windows.Forms.CheckedListBox();
            this.label12 = new System.Windows.Forms.Label();
            this.header1 = new CommonUtils.Wizard.Header();
            this.wizardPageFirst = new CommonUtils.Wizard.WizardPage();
            this.panelInfoPage = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.infoPage1 = new CommonUtils.Wizard.InfoPage();
            this.wizardPageFinish = new CommonUtils.Wizard.WizardPage();
            this.chkBoxSyncDomain = new System.Windows.Forms.CheckBox();
            this.infoPage2 = new CommonUtils.Wizard.InfoPage();
            this.contextMenuDelete.SuspendLayout();
            this.wizard.SuspendLayout();
            this.wizardPageComputerList.SuspendLayout();
            this.wizardPageScanning.SuspendLayout();
            this.wizardPageCredentials.SuspendLayout();
            this.wizardPageInclusion.SuspendLayout();
            this.wizardPageFirst.SuspendLayout();
            this.panelInfoPage.SuspendLayout();
            this.wizardPageFinish.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorkerNetworkSearch
            // 
            this.backgroundWorkerNetworkSearch.WorkerReportsProgress = true;
            this.backgroundWorkerNetworkSearch.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerNetworkSearch_DoWork);
            this.backgroundWorkerNetworkSearch.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerNetworkSearch_RunWorkerCompleted);
            this.backgroundWorkerNetworkSearch.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerNetworkSearch_ProgressChanged);
            // 
            // contextMenuDelete
            // 
            this.contextMenuDelete.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.deleteAllToolStripMenuItem});
            this.contextMenuDelete.Name = "contextMenuDelete";
            resources.ApplyResources(this.contextMenuDelete, "contextMenuDelete");
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // deleteAllToolStripMenuItem
            // 
            this.deleteAllToolStripMenuItem.Name = "deleteAllToolStripMenuItem";
            resources.ApplyResources(this.deleteAllToolStripMenuItem, "deleteAllToolStripMenuItem");
            this.deleteAllToolStripMenuItem.Click += new System.EventHandler(this.deleteAllToolStripMenuItem_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "ComputerGroup16.ico");
            this.imageList.Images.SetKeyName(1, "Computer16.ico");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "runarrow.ico");
            this.imageList1.Images.SetKeyName(1, "check.ico");
            this.imageList1.Images.SetKeyName(2, "error.ico");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "db16.ico");
            // 
            // timer
            // 
            this.timer.Interval = 10000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.wizardPageCredentials);
            this.wizard.Controls.Add(this.wizardPageInclusion);
            this.wizard.Controls.Add(this.wizardPageFirst);
            this.wizard.Controls.Add(this.wizardPageFinish);
            this.wizard.Controls.Add(this.wizardPageComputerList);
            this.wizard.Controls.Add(this.wizardPageScanning);
            resources.ApplyResources(this.wizard, "wizard");
            this.wizard.IsDisableButtons = false;
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new CommonUtils.Wizard.WizardPage[] {
            this.wizardPageFirst,
            this.wizardPageInclusion,
            this.wizardPageCredentials,
            this.wizardPageScanning,
            this.wizardPageComputerList,
            this.wizardPageFinish});
            this.wizard.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.wizard_CloseFromCancel);
            // 
            // wizardPageComputerList
            // 
            this.wizardPageComputerList.Controls.Add(this.lblEmptyList);
            this.wizardPageComputerList.Controls.Add(this.headerCompList);
            this.wizardPageComputerList.Controls.Add(this.noteControl);
            this.wizardPageComputerList.Controls.Add(this.lvEvSources);
            this.wizardPageComputerList.Controls.Add(this.label1);
            resources.ApplyResources(this.wizardPageComputerList, "wizardPageComputerList");
            this.wizardPageComputerList.IsFinishPage = false;
            this.wizardPageComputerList.Name = "wizardPageComputerList";
            this.wizardPageComputerList.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageComputerList_CloseFromNext);
            // 
            // lblEmptyList
            // 
            resources.ApplyResources(this.lblEmptyList, "lblEmptyList");
            this.lblEmptyList.BackColor = System.Drawing.Color.White;
            this.lblEmptyList.Name = "lblEmptyList";
            // 
            // headerCompList
            // 
            this.headerCompList.BackColor = System.Drawing.SystemColors.Control;
            this.headerCompList.CausesValidation = false;
            resources.ApplyResources(this.headerCompList, "headerCompList");
            this.headerCompList.Image = global::Computers.Properties.Resources.Computer48;
            this.headerCompList.Name = "headerCompList";
            this.headerCompList.TabStop = false;
            // 
            // noteControl
            // 
            this.noteControl.Image = ((System.Drawing.Image)(resources.GetObject("noteControl.Image")));
            resources.ApplyResources(this.noteControl, "noteControl");
            this.noteControl.Name = "noteControl";
            // 
            // lvEvSources
            // 
            this.lvEvSources.CheckBoxes = true;
            this.lvEvSources.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvEvSources.FullRowSelect = true;
            resources.ApplyResources(this.lvEvSources, "lvEvSources");
            this.lvEvSources.MultiSelect = false;
            this.lvEvSources.Name = "lvEvSources";
            this.lvEvSources.SmallImageList = this.imageList;
            this.lvEvSources.UseCompatibleStateImageBehavior = false;
            this.lvEvSources.View = System.Windows.Forms.View.Details;
            this.lvEvSources.VirtualMode = true;
            this.lvEvSources.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listView1_RetrieveVirtualItem);
            this.lvEvSources.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // wizardPageScanning
            // 
            this.wizardPageScanning.Controls.Add(this.headerNetworkScan);
            this.wizardPageScanning.Controls.Add(this.lblStatus);
            this.wizardPageScanning.Controls.Add(this.progressBar);
            this.wizardPageScanning.Controls.Add(this.treeView);
            resources.ApplyResources(this.wizardPageScanning, "wizardPageScanning");
            this.wizardPageScanning.IsFinishPage = false;
            this.wizardPageScanning.Name = "wizardPageScanning";
            this.wizardPageScanning.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageScanning_CloseFromNext);
            // 
            // headerNetworkScan
            // 
            this.headerNetworkScan.BackColor = System.Drawing.SystemColors.Control;
            this.headerNetworkScan.CausesValidation = false;
            resources.ApplyResources(this.headerNetworkScan, "headerNetworkScan");
            this.headerNetworkScan.Image = global::Computers.Properties.Resources.Computer48;
            this.headerNetworkScan.Name = "headerNetworkScan";
            this.headerNetworkScan.TabStop = false;
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.ImageList = this.imageList1;
            this.treeView.Name = "treeView";
            // 
            // wizardPageCredentials
            // 
            this.wizardPageCredentials.Controls.Add(this.btnAddSet);
            this.wizardPageCredentials.Controls.Add(this.label6);
            this.wizardPageCredentials.Controls.Add(this.lstBoxCredentials);
            this.wizardPageCredentials.Controls.Add(this.label5);
            this.wizardPageCredentials.Controls.Add(this.textBoxPass);
            this.wizardPageCredentials.Controls.Add(this.textBoxUser);
            this.wizardPageCredentials.Controls.Add(this.label4);
            this.wizardPageCredentials.Controls.Add(this.label3);
            this.wizardPageCredentials.Controls.Add(this.label2);
            this.wizardPageCredentials.Controls.Add(this.header2);
            resources.ApplyResources(this.wizardPageCredentials, "wizardPageCredentials");
            this.wizardPageCredentials.IsFinishPage = false;
            this.wizardPageCredentials.Name = "wizardPageCredentials";
            this.wizardPageCredentials.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageCredentials_CloseFromNext);
            // 
            // btnAddSet
            // 
            resources.ApplyResources(this.btnAddSet, "btnAddSet");
            this.btnAddSet.Name = "btnAddSet";
            this.btnAddSet.UseVisualStyleBackColor = true;
            this.btnAddSet.Click += new System.EventHandler(this.btnAddSet_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // lstBoxCredentials
            // 
            this.lstBoxCredentials.ContextMenuStrip = this.contextMenuDelete;
            this.lstBoxCredentials.FormattingEnabled = true;
            resources.ApplyResources(this.lstBoxCredentials, "lstBoxCredentials");
            this.lstBoxCredentials.Name = "lstBoxCredentials";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBoxPass
            // 
            resources.ApplyResources(this.textBoxPass, "textBoxPass");
            this.textBoxPass.Name = "textBoxPass";
            // 
            // textBoxUser
            // 
            resources.ApplyResources(this.textBoxUser, "textBoxUser");
            this.textBoxUser.Name = "textBoxUser";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // header2
            // 
            this.header2.BackColor = System.Drawing.SystemColors.Control;
            this.header2.CausesValidation = false;
            resources.ApplyResources(this.header2, "header2");
            this.header2.Image = global::Computers.Properties.Resources.Computer48;
            this.header2.Name = "header2";
            this.header2.TabStop = false;
            // 
            // wizardPageInclusion
            // 
            this.wizardPageInclusion.Controls.Add(this.checkedListBoxInclude);
            this.wizardPageInclusion.Controls.Add(this.label12);
            this.wizardPageInclusion.Controls.Add(this.header1);
            resources.ApplyResources(this.wizardPageInclusion, "wizardPageInclusion");
            this.wizardPageInclusion.IsFinishPage = false;
            this.wizardPageInclusion.Name = "wizardPageInclusion";
            this.wizardPageInclusion.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageInclusion_CloseFromNext);
            // 
            // checkedListBoxInclude
            // 
            this.checkedListBoxInclude.FormattingEnabled = true;
            resources.ApplyResources(this.checkedListBoxInclude, "checkedListBoxInclude");
            this.checkedListBoxInclude.Name = "checkedListBoxInclude";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // header1
            // 
            this.header1.BackColor = System.Drawing.SystemColors.Control;
            this.header1.CausesValidation = false;
            resources.ApplyResources(this.header1, "header1");
            this.header1.Image = global::Computers.Properties.Resources.Computer48;
            this.header1.Name = "header1";
            this.header1.TabStop = false;
            // 
            // wizardPageFirst
            // 
            this.wizardPageFirst.Controls.Add(this.panelInfoPage);
            this.wizardPageFirst.Controls.Add(this.infoPage1);
            resources.ApplyResources(this.wizardPageFirst, "wizardPageFirst");
            this.wizardPageFirst.IsFinishPage = false;
            this.wizardPageFirst.Name = "wizardPageFirst";
            this.wizardPageFirst.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageFirst_CloseFromNext);
            // 
            // panelInfoPage
            // 
            this.panelInfoPage.BackColor = System.Drawing.Color.White;
            this.panelInfoPage.Controls.Add(this.label14);
            this.panelInfoPage.Controls.Add(this.label13);
            this.panelInfoPage.Controls.Add(this.label11);
            this.panelInfoPage.Controls.Add(this.label9);
            this.panelInfoPage.Controls.Add(this.label10);
            this.panelInfoPage.Controls.Add(this.label8);
            this.panelInfoPage.Controls.Add(this.label7);
            resources.ApplyResources(this.panelInfoPage, "panelInfoPage");
            this.panelInfoPage.Name = "panelInfoPage";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // infoPage1
            // 
            this.infoPage1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.infoPage1, "infoPage1");
            this.infoPage1.Image = ((System.Drawing.Image)(resources.GetObject("infoPage1.Image")));
            this.infoPage1.Name = "infoPage1";
            // 
            // wizardPageFinish
            // 
            this.wizardPageFinish.Controls.Add(this.chkBoxSyncDomain);
            this.wizardPageFinish.Controls.Add(this.infoPage2);
            resources.ApplyResources(this.wizardPageFinish, "wizardPageFinish");
            this.wizardPageFinish.IsFinishPage = true;
            this.wizardPageFinish.Name = "wizardPageFinish";
            this.wizardPageFinish.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageFinish_CloseFromNext);
            // 
            // chkBoxSyncDomain
            // 
            resources.ApplyResources(this.chkBoxSyncDomain, "chkBoxSyncDomain");
            this.chkBoxSyncDomain.BackColor = System.Drawing.Color.White;
            this.chkBoxSyncDomain.Name = "chkBoxSyncDomain";
            this.chkBoxSyncDomain.UseVisualStyleBackColor = false;
            // 
            // infoPage2
            // 
            this.infoPage2.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.infoPage2, "infoPage2");
            this.infoPage2.Image = ((System.Drawing.Image)(resources.GetObject("infoPage2.Image")));
            this.infoPage2.Name = "infoPage2";
            // 
            // NewNetworkScan
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NewNetworkScan";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.NewNetworkScan_Load);
            this.contextMenuDelete.ResumeLayout(false);
            this.wizard.ResumeLayout(false);
            this.wizardPageComputerList.ResumeLayout(false);
            this.wizardPageComputerList.PerformLayout();
            this.wizardPageScanning.ResumeLayout(false);
            this.wizardPageScanning.PerformLayout();
            this.wizardPageCredentials.ResumeLayout(false);
            this.wizardPageCredentials.PerformLayout();
            this.wizardPageInclusion.ResumeLayout(false);
            this.wizardPageInclusion.PerformLayout();
            this.wizardPageFirst.ResumeLayout(false);
            this.panelInfoPage.ResumeLayout(false);
            this.panelInfoPage.PerformLayout();
            this.wizardPageFinish.ResumeLayout(false);
            this.wizardPageFinish.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CommonUtils.Wizard.Wizard wizard;
        private CommonUtils.Wizard.WizardPage wizardPageComputerList;
        private CommonUtils.Wizard.WizardPage wizardPageScanning;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lvEvSources;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private CommonUtils.PropertyPage.NoteControl noteControl;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private CommonUtils.Wizard.WizardPage wizardPageFirst;
        private CommonUtils.Wizard.InfoPage infoPage1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerNetworkSearch;
        private CommonUtils.Wizard.Header headerNetworkScan;
        private CommonUtils.Wizard.Header headerCompList;
        private System.Windows.Forms.ImageList imageList;
        private CommonUtils.Wizard.WizardPage wizardPageCredentials;
        private System.Windows.Forms.Label label2;
        private CommonUtils.Wizard.Header header2;
        private System.Windows.Forms.TextBox textBoxPass;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnAddSet;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ListBox lstBoxCredentials;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ContextMenuStrip contextMenuDelete;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllToolStripMenuItem;
        private System.Windows.Forms.Panel panelInfoPage;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label11;
        private CommonUtils.Wizard.WizardPage wizardPageFinish;
        private CommonUtils.Wizard.InfoPage infoPage2;
        private System.Windows.Forms.CheckBox chkBoxSyncDomain;
        private System.Windows.Forms.Label lblEmptyList;
        private CommonUtils.Wizard.WizardPage wizardPageInclusion;
        private System.Windows.Forms.Label label12;
        private CommonUtils.Wizard.Header header1;
        private System.Windows.Forms.CheckedListBox checkedListBoxInclude;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
    }
}
