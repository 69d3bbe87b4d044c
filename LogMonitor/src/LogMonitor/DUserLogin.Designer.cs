namespace LogMonitor
{
    partial class DUserLogin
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DUserLogin));
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.panel = new System.Windows.Forms.Panel();
            this.linkLabelRecover = new System.Windows.Forms.LinkLabel();
            this.chkRememberPassword = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.edPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.edUsername = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.backgroundWorkerSendMail = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // panel
            // 
            this.panel.Controls.Add(this.linkLabelRecover);
            this.panel.Controls.Add(this.chkRememberPassword);
            this.panel.Controls.Add(this.btnCancel);
            this.panel.Controls.Add(this.btnOK);
            this.panel.Controls.Add(this.edPassword);
            this.panel.Controls.Add(this.lblPassword);
            this.panel.Controls.Add(this.edUsername);
            this.panel.Controls.Add(this.lblUsername);
            this.panel.Controls.Add(this.lblDescription);
            resources.ApplyResources(this.panel, "panel");
            this.panel.Name = "panel";
            // 
            // linkLabelRecover
            // 
            resources.ApplyResources(this.linkLabelRecover, "linkLabelRecover");
            this.linkLabelRecover.Name = "linkLabelRecover";
            this.linkLabelRecover.TabStop = true;
            this.linkLabelRecover.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRecover_LinkClicked);
            // 
            // chkRememberPassword
            // 
            resources.ApplyResources(this.chkRememberPassword, "chkRememberPassword");
            this.chkRememberPassword.Name = "chkRememberPassword";
            this.chkRememberPassword.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            // None: Mono closes a dialog as soon as the button sets DialogResult, before btnOK_Click
            // validates; btnOK_Click sets OK once the login is valid.
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.None;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // edPassword
            // 
            resources.ApplyResources(this.edPassword, "edPassword");
            this.edPassword.Name = "edPassword";
            this.edPassword.UseSystemPasswordChar = true;
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // edUsername
            // 
            resources.ApplyResources(this.edUsername, "edUsername");
            this.edUsername.Name = "edUsername";
            this.edUsername.TextChanged += new System.EventHandler(this.edUsername_TextChanged);
            // 
            // lblUsername
            // 
            resources.ApplyResources(this.lblUsername, "lblUsername");
            this.lblUsername.Name = "lblUsername";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // backgroundWorkerSendMail
            // 
            this.backgroundWorkerSendMail.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSendMail_DoWork);
            this.backgroundWorkerSendMail.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSendMail_RunWorkerCompleted);
            // 
            // DUserLogin
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.pictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DUserLogin";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DUserLogin_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DUserLogin_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox edPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox edUsername;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckBox chkRememberPassword;
        private System.Windows.Forms.LinkLabel linkLabelRecover;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSendMail;
    }
}
