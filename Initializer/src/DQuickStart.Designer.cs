namespace Initializer
{
    partial class DQuickStart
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DQuickStart));
            this.lblStepOneDescription = new System.Windows.Forms.Label();
            this.linklblConfigureDatabase = new System.Windows.Forms.LinkLabel();
            this.lblDbStatus = new System.Windows.Forms.Label();
            this.lblSepStep1 = new System.Windows.Forms.Label();
            this.lblSepStep2 = new System.Windows.Forms.Label();
            this.lblAlertingOptStatus = new System.Windows.Forms.Label();
            this.linklblConfigureAlertingOptions = new System.Windows.Forms.LinkLabel();
            this.lblStepTwoDescription = new System.Windows.Forms.Label();
            this.lblSepStep3 = new System.Windows.Forms.Label();
            this.lblAdminAccounStatus = new System.Windows.Forms.Label();
            this.linklblConfigureAdmAccount = new System.Windows.Forms.LinkLabel();
            this.lblStepThreeDescription = new System.Windows.Forms.Label();
            this.lblReady = new System.Windows.Forms.Label();
            this.chkShowDialog = new System.Windows.Forms.CheckBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.pictureStep1 = new System.Windows.Forms.PictureBox();
            this.pictureStep2 = new System.Windows.Forms.PictureBox();
            this.pictureStep3 = new System.Windows.Forms.PictureBox();
            this.pictureStep4 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.linklblDbMoreInfo = new System.Windows.Forms.LinkLabel();
            this.linklblAdminMoreInfo = new System.Windows.Forms.LinkLabel();
            this.linklblAlertingMoreInfo = new System.Windows.Forms.LinkLabel();
            this.label14 = new System.Windows.Forms.Label();
            this.linklblEventSourceMoreInfo = new System.Windows.Forms.LinkLabel();
            this.lblSepStep4 = new System.Windows.Forms.Label();
            this.pictureDbStatus = new System.Windows.Forms.PictureBox();
            this.pictureAlertingOpStatus = new System.Windows.Forms.PictureBox();
            this.pictureAdminStatus = new System.Windows.Forms.PictureBox();
            this.pictureEvtSourcesStatus = new System.Windows.Forms.PictureBox();
            this.lblEventSourcesStatus = new System.Windows.Forms.Label();
            this.lblDbNotConfiguredWarning = new System.Windows.Forms.Label();
            this.panelStep1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelStep2 = new System.Windows.Forms.Panel();
            this.panelStep3 = new System.Windows.Forms.Panel();
            this.panelStep4 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStep1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStep2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStep3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStep4)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDbStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAlertingOpStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAdminStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEvtSourcesStatus)).BeginInit();
            this.panelStep1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelStep2.SuspendLayout();
            this.panelStep3.SuspendLayout();
            this.panelStep4.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblStepOneDescription
            // 
            resources.ApplyResources(this.lblStepOneDescription, "lblStepOneDescription");
            this.lblStepOneDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblStepOneDescription.Name = "lblStepOneDescription";
            // 
            // linklblConfigureDatabase
            // 
            this.linklblConfigureDatabase.ActiveLinkColor = System.Drawing.Color.DarkBlue;
            resources.ApplyResources(this.linklblConfigureDatabase, "linklblConfigureDatabase");
            this.linklblConfigureDatabase.BackColor = System.Drawing.Color.Transparent;
            this.linklblConfigureDatabase.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linklblConfigureDatabase.Name = "linklblConfigureDatabase";
            this.linklblConfigureDatabase.TabStop = true;
            this.linklblConfigureDatabase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblConfigureDatabase_LinkClicked);
            // 
            // lblDbStatus
            // 
            resources.ApplyResources(this.lblDbStatus, "lblDbStatus");
            this.lblDbStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblDbStatus.ForeColor = System.Drawing.Color.Red;
            this.lblDbStatus.Name = "lblDbStatus";
            // 
            // lblSepStep1
            // 
            resources.ApplyResources(this.lblSepStep1, "lblSepStep1");
            this.lblSepStep1.BackColor = System.Drawing.Color.Transparent;
            this.lblSepStep1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSepStep1.Name = "lblSepStep1";
            // 
            // lblSepStep2
            // 
            resources.ApplyResources(this.lblSepStep2, "lblSepStep2");
            this.lblSepStep2.BackColor = System.Drawing.Color.Transparent;
            this.lblSepStep2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSepStep2.Name = "lblSepStep2";
            // 
            // lblAlertingOptStatus
            // 
            resources.ApplyResources(this.lblAlertingOptStatus, "lblAlertingOptStatus");
            this.lblAlertingOptStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblAlertingOptStatus.ForeColor = System.Drawing.Color.Red;
            this.lblAlertingOptStatus.Name = "lblAlertingOptStatus";
            // 
            // linklblConfigureAlertingOptions
            // 
            this.linklblConfigureAlertingOptions.ActiveLinkColor = System.Drawing.Color.DarkBlue;
            resources.ApplyResources(this.linklblConfigureAlertingOptions, "linklblConfigureAlertingOptions");
            this.linklblConfigureAlertingOptions.BackColor = System.Drawing.Color.Transparent;
            this.linklblConfigureAlertingOptions.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linklblConfigureAlertingOptions.Name = "linklblConfigureAlertingOptions";
            this.linklblConfigureAlertingOptions.TabStop = true;
            this.linklblConfigureAlertingOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblConfigureAlertingOptions_LinkClicked);
            // 
            // lblStepTwoDescription
            // 
            resources.ApplyResources(this.lblStepTwoDescription, "lblStepTwoDescription");
            this.lblStepTwoDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblStepTwoDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblStepTwoDescription.Name = "lblStepTwoDescription";
            // 
            // lblSepStep3
            // 
            resources.ApplyResources(this.lblSepStep3, "lblSepStep3");
            this.lblSepStep3.BackColor = System.Drawing.Color.Transparent;
            this.lblSepStep3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSepStep3.Name = "lblSepStep3";
            // 
            // lblAdminAccounStatus
            // 
            resources.ApplyResources(this.lblAdminAccounStatus, "lblAdminAccounStatus");
            this.lblAdminAccounStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblAdminAccounStatus.ForeColor = System.Drawing.Color.Red;
            this.lblAdminAccounStatus.Name = "lblAdminAccounStatus";
            // 
            // linklblConfigureAdmAccount
            // 
            this.linklblConfigureAdmAccount.ActiveLinkColor = System.Drawing.Color.DarkBlue;
            resources.ApplyResources(this.linklblConfigureAdmAccount, "linklblConfigureAdmAccount");
            this.linklblConfigureAdmAccount.BackColor = System.Drawing.Color.Transparent;
            this.linklblConfigureAdmAccount.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linklblConfigureAdmAccount.Name = "linklblConfigureAdmAccount";
            this.linklblConfigureAdmAccount.TabStop = true;
            this.linklblConfigureAdmAccount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblConfigureAdmAccount_LinkClicked);
            // 
            // lblStepThreeDescription
            // 
            resources.ApplyResources(this.lblStepThreeDescription, "lblStepThreeDescription");
            this.lblStepThreeDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblStepThreeDescription.Name = "lblStepThreeDescription";
            // 
            // lblReady
            // 
            resources.ApplyResources(this.lblReady, "lblReady");
            this.lblReady.BackColor = System.Drawing.Color.Transparent;
            this.lblReady.Name = "lblReady";
            // 
            // chkShowDialog
            // 
            resources.ApplyResources(this.chkShowDialog, "chkShowDialog");
            this.chkShowDialog.Checked = true;
            this.chkShowDialog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowDialog.Name = "chkShowDialog";
            this.chkShowDialog.UseVisualStyleBackColor = true;
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // pictureStep1
            // 
            this.pictureStep1.Image = global::Initializer.Properties.Resources.bullet1_48;
            resources.ApplyResources(this.pictureStep1, "pictureStep1");
            this.pictureStep1.Name = "pictureStep1";
            this.pictureStep1.TabStop = false;
            // 
            // pictureStep2
            // 
            this.pictureStep2.Image = global::Initializer.Properties.Resources.bullet2_48;
            resources.ApplyResources(this.pictureStep2, "pictureStep2");
            this.pictureStep2.Name = "pictureStep2";
            this.pictureStep2.TabStop = false;
            // 
            // pictureStep3
            // 
            this.pictureStep3.Image = global::Initializer.Properties.Resources.bullet3_48;
            resources.ApplyResources(this.pictureStep3, "pictureStep3");
            this.pictureStep3.Name = "pictureStep3";
            this.pictureStep3.TabStop = false;
            // 
            // pictureStep4
            // 
            this.pictureStep4.Image = global::Initializer.Properties.Resources.bullet4_48;
            resources.ApplyResources(this.pictureStep4, "pictureStep4");
            this.pictureStep4.Name = "pictureStep4";
            this.pictureStep4.TabStop = false;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.pictureBox5);
            this.panel1.Controls.Add(this.label3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // pictureBox5
            // 
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Image = global::Initializer.Properties.Resources.qsw;
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Name = "label4";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // linklblDbMoreInfo
            // 
            this.linklblDbMoreInfo.ActiveLinkColor = System.Drawing.Color.DarkBlue;
            resources.ApplyResources(this.linklblDbMoreInfo, "linklblDbMoreInfo");
            this.linklblDbMoreInfo.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linklblDbMoreInfo.Name = "linklblDbMoreInfo";
            this.linklblDbMoreInfo.TabStop = true;
            this.linklblDbMoreInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblDbMoreInfo_LinkClicked);
            // 
            // linklblAdminMoreInfo
            // 
            this.linklblAdminMoreInfo.ActiveLinkColor = System.Drawing.Color.DarkBlue;
            resources.ApplyResources(this.linklblAdminMoreInfo, "linklblAdminMoreInfo");
            this.linklblAdminMoreInfo.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linklblAdminMoreInfo.Name = "linklblAdminMoreInfo";
            this.linklblAdminMoreInfo.TabStop = true;
            this.linklblAdminMoreInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblAdminMoreInfo_LinkClicked);
            // 
            // linklblAlertingMoreInfo
            // 
            this.linklblAlertingMoreInfo.ActiveLinkColor = System.Drawing.Color.DarkBlue;
            resources.ApplyResources(this.linklblAlertingMoreInfo, "linklblAlertingMoreInfo");
            this.linklblAlertingMoreInfo.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linklblAlertingMoreInfo.Name = "linklblAlertingMoreInfo";
            this.linklblAlertingMoreInfo.TabStop = true;
            this.linklblAlertingMoreInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblAlertingMoreInfo_LinkClicked);
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // linklblEventSourceMoreInfo
            // 
            this.linklblEventSourceMoreInfo.ActiveLinkColor = System.Drawing.Color.DarkBlue;
            resources.ApplyResources(this.linklblEventSourceMoreInfo, "linklblEventSourceMoreInfo");
            this.linklblEventSourceMoreInfo.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linklblEventSourceMoreInfo.Name = "linklblEventSourceMoreInfo";
            this.linklblEventSourceMoreInfo.TabStop = true;
            this.linklblEventSourceMoreInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblEventSourceMoreInfo_LinkClicked);
            // 
            // lblSepStep4
            // 
            resources.ApplyResources(this.lblSepStep4, "lblSepStep4");
            this.lblSepStep4.BackColor = System.Drawing.Color.Transparent;
            this.lblSepStep4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSepStep4.Name = "lblSepStep4";
            // 
            // pictureDbStatus
            // 
            this.pictureDbStatus.Image = global::Initializer.Properties.Resources.warning16;
            resources.ApplyResources(this.pictureDbStatus, "pictureDbStatus");
            this.pictureDbStatus.Name = "pictureDbStatus";
            this.pictureDbStatus.TabStop = false;
            // 
            // pictureAlertingOpStatus
            // 
            this.pictureAlertingOpStatus.Image = global::Initializer.Properties.Resources.warning16;
            resources.ApplyResources(this.pictureAlertingOpStatus, "pictureAlertingOpStatus");
            this.pictureAlertingOpStatus.Name = "pictureAlertingOpStatus";
            this.pictureAlertingOpStatus.TabStop = false;
            // 
            // pictureAdminStatus
            // 
            this.pictureAdminStatus.Image = global::Initializer.Properties.Resources.warning16;
            resources.ApplyResources(this.pictureAdminStatus, "pictureAdminStatus");
            this.pictureAdminStatus.Name = "pictureAdminStatus";
            this.pictureAdminStatus.TabStop = false;
            // 
            // pictureEvtSourcesStatus
            // 
            this.pictureEvtSourcesStatus.Image = global::Initializer.Properties.Resources.warning16;
            resources.ApplyResources(this.pictureEvtSourcesStatus, "pictureEvtSourcesStatus");
            this.pictureEvtSourcesStatus.Name = "pictureEvtSourcesStatus";
            this.pictureEvtSourcesStatus.TabStop = false;
            // 
            // lblEventSourcesStatus
            // 
            resources.ApplyResources(this.lblEventSourcesStatus, "lblEventSourcesStatus");
            this.lblEventSourcesStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblEventSourcesStatus.ForeColor = System.Drawing.Color.Red;
            this.lblEventSourcesStatus.Name = "lblEventSourcesStatus";
            // 
            // lblDbNotConfiguredWarning
            // 
            this.lblDbNotConfiguredWarning.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.lblDbNotConfiguredWarning, "lblDbNotConfiguredWarning");
            this.lblDbNotConfiguredWarning.Name = "lblDbNotConfiguredWarning";
            // 
            // panelStep1
            // 
            this.panelStep1.Controls.Add(this.pictureStep1);
            this.panelStep1.Controls.Add(this.lblDbNotConfiguredWarning);
            this.panelStep1.Controls.Add(this.lblStepOneDescription);
            this.panelStep1.Controls.Add(this.linklblConfigureDatabase);
            this.panelStep1.Controls.Add(this.lblDbStatus);
            this.panelStep1.Controls.Add(this.label12);
            this.panelStep1.Controls.Add(this.linklblDbMoreInfo);
            this.panelStep1.Controls.Add(this.pictureDbStatus);
            this.panelStep1.Controls.Add(this.lblSepStep1);
            resources.ApplyResources(this.panelStep1, "panelStep1");
            this.panelStep1.Name = "panelStep1";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.label10);
            this.panel3.Controls.Add(this.label11);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panelStep2
            // 
            this.panelStep2.Controls.Add(this.pictureStep2);
            this.panelStep2.Controls.Add(this.lblStepTwoDescription);
            this.panelStep2.Controls.Add(this.linklblConfigureAdmAccount);
            this.panelStep2.Controls.Add(this.lblAdminAccounStatus);
            this.panelStep2.Controls.Add(this.lblSepStep2);
            this.panelStep2.Controls.Add(this.label4);
            this.panelStep2.Controls.Add(this.pictureAdminStatus);
            this.panelStep2.Controls.Add(this.linklblAdminMoreInfo);
            resources.ApplyResources(this.panelStep2, "panelStep2");
            this.panelStep2.ForeColor = System.Drawing.Color.Red;
            this.panelStep2.Name = "panelStep2";
            // 
            // panelStep3
            // 
            this.panelStep3.Controls.Add(this.pictureStep3);
            this.panelStep3.Controls.Add(this.lblStepThreeDescription);
            this.panelStep3.Controls.Add(this.label9);
            this.panelStep3.Controls.Add(this.linklblConfigureAlertingOptions);
            this.panelStep3.Controls.Add(this.linklblAlertingMoreInfo);
            this.panelStep3.Controls.Add(this.lblSepStep3);
            this.panelStep3.Controls.Add(this.lblAlertingOptStatus);
            this.panelStep3.Controls.Add(this.pictureAlertingOpStatus);
            resources.ApplyResources(this.panelStep3, "panelStep3");
            this.panelStep3.Name = "panelStep3";
            // 
            // panelStep4
            // 
            this.panelStep4.Controls.Add(this.pictureStep4);
            this.panelStep4.Controls.Add(this.lblReady);
            this.panelStep4.Controls.Add(this.btnStart);
            this.panelStep4.Controls.Add(this.label13);
            this.panelStep4.Controls.Add(this.label14);
            this.panelStep4.Controls.Add(this.pictureEvtSourcesStatus);
            this.panelStep4.Controls.Add(this.linklblEventSourceMoreInfo);
            this.panelStep4.Controls.Add(this.lblEventSourcesStatus);
            this.panelStep4.Controls.Add(this.lblSepStep4);
            resources.ApplyResources(this.panelStep4, "panelStep4");
            this.panelStep4.Name = "panelStep4";
            // 
            // DQuickStart
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panelStep4);
            this.Controls.Add(this.panelStep3);
            this.Controls.Add(this.panelStep2);
            this.Controls.Add(this.panelStep1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.chkShowDialog);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DQuickStart";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DQuickStart_FormClosing);
            this.Load += new System.EventHandler(this.DQuickStart_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureStep1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStep2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStep3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStep4)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDbStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAlertingOpStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAdminStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEvtSourcesStatus)).EndInit();
            this.panelStep1.ResumeLayout(false);
            this.panelStep1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panelStep2.ResumeLayout(false);
            this.panelStep2.PerformLayout();
            this.panelStep3.ResumeLayout(false);
            this.panelStep3.PerformLayout();
            this.panelStep4.ResumeLayout(false);
            this.panelStep4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lblStepOneDescription;
        private System.Windows.Forms.LinkLabel linklblConfigureDatabase;
        private System.Windows.Forms.Label lblDbStatus;
        private System.Windows.Forms.Label lblSepStep1;
        private System.Windows.Forms.Label lblSepStep2;
        private System.Windows.Forms.Label lblAlertingOptStatus;
        private System.Windows.Forms.LinkLabel linklblConfigureAlertingOptions;
        private System.Windows.Forms.Label lblStepTwoDescription;
        private System.Windows.Forms.Label lblSepStep3;
        private System.Windows.Forms.Label lblAdminAccounStatus;
        private System.Windows.Forms.LinkLabel linklblConfigureAdmAccount;
        private System.Windows.Forms.Label lblStepThreeDescription;
        private System.Windows.Forms.Label lblReady;
        private System.Windows.Forms.CheckBox chkShowDialog;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.PictureBox pictureStep1;
        private System.Windows.Forms.PictureBox pictureStep2;
        private System.Windows.Forms.PictureBox pictureStep3;
        private System.Windows.Forms.PictureBox pictureStep4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.LinkLabel linklblDbMoreInfo;
        private System.Windows.Forms.LinkLabel linklblAdminMoreInfo;
        private System.Windows.Forms.LinkLabel linklblAlertingMoreInfo;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.LinkLabel linklblEventSourceMoreInfo;
        private System.Windows.Forms.Label lblSepStep4;
        private System.Windows.Forms.PictureBox pictureDbStatus;
        private System.Windows.Forms.PictureBox pictureAlertingOpStatus;
        private System.Windows.Forms.PictureBox pictureAdminStatus;
        private System.Windows.Forms.PictureBox pictureEvtSourcesStatus;
        private System.Windows.Forms.Label lblEventSourcesStatus;
        private System.Windows.Forms.Label lblDbNotConfiguredWarning;
        private System.Windows.Forms.Panel panelStep1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panelStep2;
        private System.Windows.Forms.Panel panelStep3;
        private System.Windows.Forms.Panel panelStep4;
    }
}
