namespace ScanningProfiles.Wizards
{
    partial class NewRuleWizardBase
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewRuleWizardBase));
            this.wizard = new CommonUtils.Wizard.Wizard();
            this.wizardPageFinish = new CommonUtils.Wizard.WizardPage();
            this.label6 = new System.Windows.Forms.Label();
            this.infoPageFinish = new CommonUtils.Wizard.InfoPage();
            this.wizardPageActions = new CommonUtils.Wizard.WizardPage();
            this.cbActionProfile = new CommonUtils.ActionsCombo();
            this.rbUseDefaults = new System.Windows.Forms.RadioButton();
            this.btnEditActions = new System.Windows.Forms.Button();
            this.rbUseActionProfile = new System.Windows.Forms.RadioButton();
            this.rbIgnoreEvent = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.header1 = new CommonUtils.Wizard.Header();
            this.wizardPageEventOccurance = new CommonUtils.Wizard.WizardPage();
            this.headerOccurancePage = new CommonUtils.Wizard.Header();
            this.cbClasifications = new System.Windows.Forms.ComboBox();
            this.cbNormalOpTime = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.lblClassification = new System.Windows.Forms.Label();
            this.wizardPageWelcome = new CommonUtils.Wizard.WizardPage();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.edDescription = new System.Windows.Forms.TextBox();
            this.edName = new System.Windows.Forms.TextBox();
            this.infoPageWelcome = new CommonUtils.Wizard.InfoPage();
            this.wizard.SuspendLayout();
            this.wizardPageFinish.SuspendLayout();
            this.wizardPageActions.SuspendLayout();
            this.wizardPageEventOccurance.SuspendLayout();
            this.wizardPageWelcome.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.wizardPageFinish);
            this.wizard.Controls.Add(this.wizardPageActions);
            this.wizard.Controls.Add(this.wizardPageEventOccurance);
            this.wizard.Controls.Add(this.wizardPageWelcome);
            resources.ApplyResources(this.wizard, "wizard");
            this.wizard.IsDisableButtons = false;
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new CommonUtils.Wizard.WizardPage[] {
            this.wizardPageWelcome,
            this.wizardPageEventOccurance,
            this.wizardPageActions,
            this.wizardPageFinish});
            // 
            // wizardPageFinish
            // 
            this.wizardPageFinish.Controls.Add(this.label6);
            this.wizardPageFinish.Controls.Add(this.infoPageFinish);
            resources.ApplyResources(this.wizardPageFinish, "wizardPageFinish");
            this.wizardPageFinish.IsFinishPage = false;
            this.wizardPageFinish.Name = "wizardPageFinish";
            this.wizardPageFinish.ShowFromNext += new System.EventHandler(this.wizardPageFinish_ShowFromNext);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.SystemColors.Window;
            this.label6.Name = "label6";
            // 
            // infoPageFinish
            // 
            this.infoPageFinish.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.infoPageFinish, "infoPageFinish");
            this.infoPageFinish.Image = ((System.Drawing.Image)(resources.GetObject("infoPageFinish.Image")));
            this.infoPageFinish.Name = "infoPageFinish";
            // 
            // wizardPageActions
            // 
            this.wizardPageActions.Controls.Add(this.cbActionProfile);
            this.wizardPageActions.Controls.Add(this.rbUseDefaults);
            this.wizardPageActions.Controls.Add(this.btnEditActions);
            this.wizardPageActions.Controls.Add(this.rbUseActionProfile);
            this.wizardPageActions.Controls.Add(this.rbIgnoreEvent);
            this.wizardPageActions.Controls.Add(this.label7);
            this.wizardPageActions.Controls.Add(this.header1);
            resources.ApplyResources(this.wizardPageActions, "wizardPageActions");
            this.wizardPageActions.IsFinishPage = false;
            this.wizardPageActions.Name = "wizardPageActions";
            this.wizardPageActions.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageActions_CloseFromNext);
            this.wizardPageActions.ShowFromNext += new System.EventHandler(this.wizardPageActions_ShowFromNext);
            // 
            // cbActionProfile
            // 
            this.cbActionProfile.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbActionProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbActionProfile.FormattingEnabled = true;
            resources.ApplyResources(this.cbActionProfile, "cbActionProfile");
            this.cbActionProfile.Name = "cbActionProfile";
            this.cbActionProfile.SelectedIndexChanged += new System.EventHandler(this.cbActionProfile_SelectedIndexChanged);
            // 
            // rbUseDefaults
            // 
            resources.ApplyResources(this.rbUseDefaults, "rbUseDefaults");
            this.rbUseDefaults.Checked = true;
            this.rbUseDefaults.Name = "rbUseDefaults";
            this.rbUseDefaults.TabStop = true;
            this.rbUseDefaults.UseVisualStyleBackColor = true;
            this.rbUseDefaults.CheckedChanged += new System.EventHandler(this.ActionsPage_SelectionChange);
            // 
            // btnEditActions
            // 
            resources.ApplyResources(this.btnEditActions, "btnEditActions");
            this.btnEditActions.Name = "btnEditActions";
            this.btnEditActions.UseVisualStyleBackColor = true;
            this.btnEditActions.Click += new System.EventHandler(this.btnEditActions_Click);
            // 
            // rbUseActionProfile
            // 
            resources.ApplyResources(this.rbUseActionProfile, "rbUseActionProfile");
            this.rbUseActionProfile.Name = "rbUseActionProfile";
            this.rbUseActionProfile.UseVisualStyleBackColor = true;
            this.rbUseActionProfile.CheckedChanged += new System.EventHandler(this.ActionsPage_SelectionChange);
            // 
            // rbIgnoreEvent
            // 
            resources.ApplyResources(this.rbIgnoreEvent, "rbIgnoreEvent");
            this.rbIgnoreEvent.Name = "rbIgnoreEvent";
            this.rbIgnoreEvent.UseVisualStyleBackColor = true;
            this.rbIgnoreEvent.CheckedChanged += new System.EventHandler(this.ActionsPage_SelectionChange);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // header1
            // 
            this.header1.BackColor = System.Drawing.SystemColors.Control;
            this.header1.CausesValidation = false;
            resources.ApplyResources(this.header1, "header1");
            this.header1.Image = global::ScanningProfiles.Properties.Resources.ieframe48;
            this.header1.Name = "header1";
            this.header1.TabStop = false;
            // 
            // wizardPageEventOccurance
            // 
            this.wizardPageEventOccurance.Controls.Add(this.headerOccurancePage);
            this.wizardPageEventOccurance.Controls.Add(this.cbClasifications);
            this.wizardPageEventOccurance.Controls.Add(this.cbNormalOpTime);
            this.wizardPageEventOccurance.Controls.Add(this.label9);
            this.wizardPageEventOccurance.Controls.Add(this.lblClassification);
            resources.ApplyResources(this.wizardPageEventOccurance, "wizardPageEventOccurance");
            this.wizardPageEventOccurance.IsFinishPage = false;
            this.wizardPageEventOccurance.Name = "wizardPageEventOccurance";
            this.wizardPageEventOccurance.ShowFromNext += new System.EventHandler(this.wizardPageEventOccurance_ShowFromNext);
            // 
            // headerOccurancePage
            // 
            this.headerOccurancePage.BackColor = System.Drawing.SystemColors.Control;
            this.headerOccurancePage.CausesValidation = false;
            resources.ApplyResources(this.headerOccurancePage, "headerOccurancePage");
            this.headerOccurancePage.Image = global::ScanningProfiles.Properties.Resources.ieframe48;
            this.headerOccurancePage.Name = "headerOccurancePage";
            this.headerOccurancePage.TabStop = false;
            // 
            // cbClasifications
            // 
            this.cbClasifications.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbClasifications, "cbClasifications");
            this.cbClasifications.Items.AddRange(new object[] {
            resources.GetString("cbClasifications.Items"),
            resources.GetString("cbClasifications.Items1"),
            resources.GetString("cbClasifications.Items2"),
            resources.GetString("cbClasifications.Items3"),
            resources.GetString("cbClasifications.Items4")});
            this.cbClasifications.Name = "cbClasifications";
            // 
            // cbNormalOpTime
            // 
            this.cbNormalOpTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNormalOpTime.FormattingEnabled = true;
            this.cbNormalOpTime.Items.AddRange(new object[] {
            resources.GetString("cbNormalOpTime.Items"),
            resources.GetString("cbNormalOpTime.Items1"),
            resources.GetString("cbNormalOpTime.Items2")});
            resources.ApplyResources(this.cbNormalOpTime, "cbNormalOpTime");
            this.cbNormalOpTime.Name = "cbNormalOpTime";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // lblClassification
            // 
            resources.ApplyResources(this.lblClassification, "lblClassification");
            this.lblClassification.Name = "lblClassification";
            // 
            // wizardPageWelcome
            // 
            this.wizardPageWelcome.Controls.Add(this.lblDescription);
            this.wizardPageWelcome.Controls.Add(this.lblName);
            this.wizardPageWelcome.Controls.Add(this.edDescription);
            this.wizardPageWelcome.Controls.Add(this.edName);
            this.wizardPageWelcome.Controls.Add(this.infoPageWelcome);
            resources.ApplyResources(this.wizardPageWelcome, "wizardPageWelcome");
            this.wizardPageWelcome.IsFinishPage = false;
            this.wizardPageWelcome.Name = "wizardPageWelcome";
            this.wizardPageWelcome.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageWelcome_CloseFromNext);
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // lblName
            // 
            this.lblName.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // edDescription
            // 
            resources.ApplyResources(this.edDescription, "edDescription");
            this.edDescription.Name = "edDescription";
            // 
            // edName
            // 
            resources.ApplyResources(this.edName, "edName");
            this.edName.Name = "edName";
            // 
            // infoPageWelcome
            // 
            this.infoPageWelcome.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.infoPageWelcome, "infoPageWelcome");
            this.infoPageWelcome.Image = ((System.Drawing.Image)(resources.GetObject("infoPageWelcome.Image")));
            this.infoPageWelcome.Name = "infoPageWelcome";
            this.infoPageWelcome.TabStop = false;
            // 
            // NewRuleWizardBase
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.wizard);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewRuleWizardBase";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.NewRuleWizardBase_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NewRuleWizardBase_FormClosed);
            this.wizard.ResumeLayout(false);
            this.wizardPageFinish.ResumeLayout(false);
            this.wizardPageFinish.PerformLayout();
            this.wizardPageActions.ResumeLayout(false);
            this.wizardPageActions.PerformLayout();
            this.wizardPageEventOccurance.ResumeLayout(false);
            this.wizardPageEventOccurance.PerformLayout();
            this.wizardPageWelcome.ResumeLayout(false);
            this.wizardPageWelcome.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CommonUtils.Wizard.InfoPage infoPageWelcome;
        protected CommonUtils.Wizard.Wizard wizard;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox edName;
        private System.Windows.Forms.Label lblName;
        private CommonUtils.Wizard.Header headerOccurancePage;
        private System.Windows.Forms.ComboBox cbClasifications;
        private System.Windows.Forms.ComboBox cbNormalOpTime;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblClassification;
        private System.Windows.Forms.RadioButton rbUseDefaults;
        private System.Windows.Forms.Button btnEditActions;
        private System.Windows.Forms.RadioButton rbUseActionProfile;
        private System.Windows.Forms.RadioButton rbIgnoreEvent;
        private System.Windows.Forms.Label label7;
        private CommonUtils.Wizard.Header header1;
        private CommonUtils.Wizard.InfoPage infoPageFinish;
        private System.Windows.Forms.Label label6;
        protected CommonUtils.Wizard.WizardPage wizardPageActions;
        protected CommonUtils.Wizard.WizardPage wizardPageWelcome;
        protected CommonUtils.Wizard.WizardPage wizardPageEventOccurance;
        protected CommonUtils.Wizard.WizardPage wizardPageFinish;
        private CommonUtils.ActionsCombo cbActionProfile;
        public System.Windows.Forms.TextBox edDescription;
    }
}
