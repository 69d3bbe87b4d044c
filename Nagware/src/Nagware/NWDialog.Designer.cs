namespace Nagware
{
    partial class NWDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.panelData = new System.Windows.Forms.Panel();
            this.borderedPanel = new CalvaTro.UI.BorderedPanel();
            this.pnlInvalidKey = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.lnkInvalidKey = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.lblCriticalSecurity = new System.Windows.Forms.Label();
            this.lblNoiseEvents = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblTotalEvAchived = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblCompScanned = new System.Windows.Forms.Label();
            this.lblEvalDays = new System.Windows.Forms.Label();
            this.btnBuyNow = new System.Windows.Forms.Button();
            this.btnExtendEval = new System.Windows.Forms.Button();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.panelEvalKey = new System.Windows.Forms.Panel();
            this.linkResellExpired = new System.Windows.Forms.LinkLabel();
            this.linkResselerLinkNotExpired = new System.Windows.Forms.LinkLabel();
            this.rchTextBoxEval = new System.Windows.Forms.RichTextBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.panelData.SuspendLayout();
            this.borderedPanel.SuspendLayout();
            this.pnlInvalidKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.panelEvalKey.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Name = "label2";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackColor = System.Drawing.SystemColors.Window;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // panelData
            // 
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Controls.Add(this.borderedPanel);
            this.panelData.Name = "panelData";
            // 
            // borderedPanel
            // 
            resources.ApplyResources(this.borderedPanel, "borderedPanel");
            this.borderedPanel.Border = CalvaTro.UI.BorderType.None;
            this.borderedPanel.Controls.Add(this.pnlInvalidKey);
            this.borderedPanel.Controls.Add(this.lblCriticalSecurity);
            this.borderedPanel.Controls.Add(this.lblNoiseEvents);
            this.borderedPanel.Controls.Add(this.label3);
            this.borderedPanel.Controls.Add(this.label8);
            this.borderedPanel.Controls.Add(this.label4);
            this.borderedPanel.Controls.Add(this.lblTotalEvAchived);
            this.borderedPanel.Controls.Add(this.label5);
            this.borderedPanel.Controls.Add(this.label6);
            this.borderedPanel.Controls.Add(this.lblCompScanned);
            this.borderedPanel.Controls.Add(this.lblEvalDays);
            this.borderedPanel.ForeColor = System.Drawing.Color.White;
            this.borderedPanel.Name = "borderedPanel";
            // 
            // pnlInvalidKey
            // 
            resources.ApplyResources(this.pnlInvalidKey, "pnlInvalidKey");
            this.pnlInvalidKey.Controls.Add(this.label9);
            this.pnlInvalidKey.Controls.Add(this.lnkInvalidKey);
            this.pnlInvalidKey.Controls.Add(this.label7);
            this.pnlInvalidKey.Name = "pnlInvalidKey";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Name = "label9";
            // 
            // lnkInvalidKey
            // 
            resources.ApplyResources(this.lnkInvalidKey, "lnkInvalidKey");
            this.lnkInvalidKey.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkInvalidKey.Name = "lnkInvalidKey";
            this.lnkInvalidKey.TabStop = true;
            this.lnkInvalidKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkInvalidKey_LinkClicked);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            // 
            // lblCriticalSecurity
            // 
            resources.ApplyResources(this.lblCriticalSecurity, "lblCriticalSecurity");
            this.lblCriticalSecurity.ForeColor = System.Drawing.Color.Red;
            this.lblCriticalSecurity.Name = "lblCriticalSecurity";
            // 
            // lblNoiseEvents
            // 
            resources.ApplyResources(this.lblNoiseEvents, "lblNoiseEvents");
            this.lblNoiseEvents.ForeColor = System.Drawing.Color.Red;
            this.lblNoiseEvents.Name = "lblNoiseEvents";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            // 
            // lblTotalEvAchived
            // 
            resources.ApplyResources(this.lblTotalEvAchived, "lblTotalEvAchived");
            this.lblTotalEvAchived.ForeColor = System.Drawing.Color.Red;
            this.lblTotalEvAchived.Name = "lblTotalEvAchived";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            // 
            // lblCompScanned
            // 
            resources.ApplyResources(this.lblCompScanned, "lblCompScanned");
            this.lblCompScanned.ForeColor = System.Drawing.Color.Red;
            this.lblCompScanned.Name = "lblCompScanned";
            // 
            // lblEvalDays
            // 
            resources.ApplyResources(this.lblEvalDays, "lblEvalDays");
            this.lblEvalDays.ForeColor = System.Drawing.Color.Red;
            this.lblEvalDays.Name = "lblEvalDays";
            // 
            // btnBuyNow
            // 
            resources.ApplyResources(this.btnBuyNow, "btnBuyNow");
            this.btnBuyNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBuyNow.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnBuyNow.FlatAppearance.BorderSize = 0;
            this.btnBuyNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnBuyNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnBuyNow.ForeColor = System.Drawing.Color.White;
            this.btnBuyNow.Image = global::Nagware.Properties.Resources.buynow;
            this.btnBuyNow.Name = "btnBuyNow";
            this.btnBuyNow.UseVisualStyleBackColor = true;
            this.btnBuyNow.Click += new System.EventHandler(this.btnBuyNow_Click);
            // 
            // btnExtendEval
            // 
            resources.ApplyResources(this.btnExtendEval, "btnExtendEval");
            this.btnExtendEval.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExtendEval.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnExtendEval.FlatAppearance.BorderSize = 0;
            this.btnExtendEval.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnExtendEval.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnExtendEval.ForeColor = System.Drawing.Color.White;
            this.btnExtendEval.Image = global::Nagware.Properties.Resources.extendeval;
            this.btnExtendEval.Name = "btnExtendEval";
            this.btnExtendEval.UseVisualStyleBackColor = true;
            this.btnExtendEval.Click += new System.EventHandler(this.btnExtendEval_Click);
            // 
            // pictureBoxLogo
            // 
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            this.pictureBoxLogo.BackColor = System.Drawing.Color.White;
            this.pictureBoxLogo.Image = global::Nagware.Properties.Resources.esm2011nagware;
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.TabStop = false;
            // 
            // panelEvalKey
            // 
            resources.ApplyResources(this.panelEvalKey, "panelEvalKey");
            this.panelEvalKey.Controls.Add(this.linkResellExpired);
            this.panelEvalKey.Controls.Add(this.linkResselerLinkNotExpired);
            this.panelEvalKey.Controls.Add(this.rchTextBoxEval);
            this.panelEvalKey.Name = "panelEvalKey";
            // 
            // linkResellExpired
            // 
            resources.ApplyResources(this.linkResellExpired, "linkResellExpired");
            this.linkResellExpired.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkResellExpired.Name = "linkResellExpired";
            this.linkResellExpired.TabStop = true;
            this.linkResellExpired.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkResellExpired_LinkClicked);
            // 
            // linkResselerLinkNotExpired
            // 
            resources.ApplyResources(this.linkResselerLinkNotExpired, "linkResselerLinkNotExpired");
            this.linkResselerLinkNotExpired.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkResselerLinkNotExpired.Name = "linkResselerLinkNotExpired";
            this.linkResselerLinkNotExpired.TabStop = true;
            this.linkResselerLinkNotExpired.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkResselerLinkNotExpired_LinkClicked);
            // 
            // rchTextBoxEval
            // 
            resources.ApplyResources(this.rchTextBoxEval, "rchTextBoxEval");
            this.rchTextBoxEval.BackColor = System.Drawing.Color.White;
            this.rchTextBoxEval.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rchTextBoxEval.Cursor = System.Windows.Forms.Cursors.Default;
            this.rchTextBoxEval.Name = "rchTextBoxEval";
            this.rchTextBoxEval.ReadOnly = true;
            this.rchTextBoxEval.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rchTextBoxEval_MouseMove);
            this.rchTextBoxEval.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rchTextBoxEval_MouseDown);
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // NWDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.panelEvalKey);
            this.Controls.Add(this.btnBuyNow);
            this.Controls.Add(this.btnExtendEval);
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBoxLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NWDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.NWDialog_Load);
            this.panelData.ResumeLayout(false);
            this.borderedPanel.ResumeLayout(false);
            this.borderedPanel.PerformLayout();
            this.pnlInvalidKey.ResumeLayout(false);
            this.pnlInvalidKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.panelEvalKey.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel panelData;
        private System.Windows.Forms.Button btnExtendEval;
        private System.Windows.Forms.Button btnBuyNow;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblCompScanned;
        private System.Windows.Forms.Label lblEvalDays;
        private System.Windows.Forms.Label lblTotalEvAchived;
        private System.Windows.Forms.Label lblCriticalSecurity;
        private System.Windows.Forms.Panel panelEvalKey;
        private System.Windows.Forms.RichTextBox rchTextBoxEval;
        private System.Windows.Forms.Label labelStatus;
        public LicenseData licenseData;
        private System.Windows.Forms.LinkLabel linkResselerLinkNotExpired;
        private System.Windows.Forms.LinkLabel linkResellExpired;
        private System.Windows.Forms.Label lblNoiseEvents;
        private System.Windows.Forms.Label label8;
        private CalvaTro.UI.BorderedPanel borderedPanel;
        private System.Windows.Forms.Panel pnlInvalidKey;
        private System.Windows.Forms.LinkLabel lnkInvalidKey;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
    }
}
