namespace ConfigDefaultArchiving
{
    partial class DEditDefaults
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DEditDefaults));
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.noteControl1 = new CommonUtils.PropertyPage.NoteControl();
            this.label1 = new System.Windows.Forms.Label();
            this.actionsControl = new ScanningProfiles.ActionsControl();
            this.cbProfiles = new System.Windows.Forms.ComboBox();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tabProperties.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageGeneral);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.noteControl1);
            this.tabPageGeneral.Controls.Add(this.label1);
            this.tabPageGeneral.Controls.Add(this.actionsControl);
            this.tabPageGeneral.Controls.Add(this.cbProfiles);
            this.tabPageGeneral.Controls.Add(this.propertyPageHeader1);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // noteControl1
            // 
            this.noteControl1.Image = ((System.Drawing.Image)(resources.GetObject("noteControl1.Image")));
            resources.ApplyResources(this.noteControl1, "noteControl1");
            this.noteControl1.Name = "noteControl1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // actionsControl
            // 
            this.actionsControl.Archive = true;
            this.actionsControl.EmailGroups = ((System.Collections.Generic.List<System.Guid>)(resources.GetObject("actionsControl.EmailGroups")));
            this.actionsControl.EmailUsers = ((System.Collections.Generic.List<System.Guid>)(resources.GetObject("actionsControl.EmailUsers")));
            this.actionsControl.FileToExecute = null;
            resources.ApplyResources(this.actionsControl, "actionsControl");
            this.actionsControl.Name = "actionsControl";
            this.actionsControl.NetMessageGroups = ((System.Collections.Generic.List<System.Guid>)(resources.GetObject("actionsControl.NetMessageGroups")));
            this.actionsControl.NetMessageUsers = ((System.Collections.Generic.List<System.Guid>)(resources.GetObject("actionsControl.NetMessageUsers")));
            this.actionsControl.RunFile = false;
            this.actionsControl.SendEmail = false;
            this.actionsControl.SendNetMessage = false;
            this.actionsControl.SendSMSMessage = false;
            this.actionsControl.ShowHeader = true;
            this.actionsControl.SmsGroups = ((System.Collections.Generic.List<System.Guid>)(resources.GetObject("actionsControl.SmsGroups")));
            this.actionsControl.SmsUsers = ((System.Collections.Generic.List<System.Guid>)(resources.GetObject("actionsControl.SmsUsers")));
            this.actionsControl.DataChanged += new System.EventHandler(this.actionsControl_DataChanged);
            // 
            // cbProfiles
            // 
            this.cbProfiles.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProfiles.FormattingEnabled = true;
            resources.ApplyResources(this.cbProfiles, "cbProfiles");
            this.cbProfiles.Items.AddRange(new object[] {
            resources.GetString("cbProfiles.Items"),
            resources.GetString("cbProfiles.Items1"),
            resources.GetString("cbProfiles.Items2"),
            resources.GetString("cbProfiles.Items3"),
            resources.GetString("cbProfiles.Items4"),
            resources.GetString("cbProfiles.Items5")});
            this.cbProfiles.Name = "cbProfiles";
            this.cbProfiles.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbProfiles_DrawItem);
            this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
            // 
            // propertyPageHeader1
            // 
            resources.ApplyResources(this.propertyPageHeader1, "propertyPageHeader1");
            this.propertyPageHeader1.Image = global::ConfigDefaultArchiving.Properties.Resources.profile32;
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.TabStop = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Critical.ico");
            this.imageList.Images.SetKeyName(1, "High.ico");
            this.imageList.Images.SetKeyName(2, "Medium.ico");
            this.imageList.Images.SetKeyName(3, "Low.ico");
            this.imageList.Images.SetKeyName(4, "Unclassified.ico");
            // 
            // DEditDefaults
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Name = "DEditDefaults";
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DEditDefaults_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DEditDefaults_ValidateData);
            this.Load += new System.EventHandler(this.DEditDefaults_Load);
            this.tabProperties.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabPage tabPageGeneral;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;
        private ScanningProfiles.ActionsControl actionsControl;
        private System.Windows.Forms.ComboBox cbProfiles;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label label1;
        private CommonUtils.PropertyPage.NoteControl noteControl1;
    }
}
