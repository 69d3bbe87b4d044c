namespace ConfigUsers
{
	partial class DUserProperties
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DUserProperties));
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.noteControl1 = new CommonUtils.PropertyPage.NoteControl();
            this.edNetMessage = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.edMobileNumber = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.edEmail = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.edDescription = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edUserName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageWorkingHours = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.calendarList = new CommonUtils.CalendarList();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.propertyPageHeader2 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageAlerts = new System.Windows.Forms.TabPage();
            this.dtpkSendTime = new System.Windows.Forms.DateTimePicker();
            this.lnkTellMeMore = new System.Windows.Forms.LinkLabel();
            this.chkReceiveDailyDigest = new System.Windows.Forms.CheckBox();
            this.ckNetSendOutsideWork = new System.Windows.Forms.CheckBox();
            this.ckNetSendWork = new System.Windows.Forms.CheckBox();
            this.ckSMSoutsideWork = new System.Windows.Forms.CheckBox();
            this.ckSMSWork = new System.Windows.Forms.CheckBox();
            this.ckEmailOutsideWork = new System.Windows.Forms.CheckBox();
            this.ckEmailWorkingHours = new System.Windows.Forms.CheckBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.propertyPageHeader3 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageGroups = new System.Windows.Forms.TabPage();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lvMembers = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.label9 = new System.Windows.Forms.Label();
            this.propertyPageHeader4 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageRights = new System.Windows.Forms.TabPage();
            this.rbReadOnlyRights = new System.Windows.Forms.RadioButton();
            this.rbFullRights = new System.Windows.Forms.RadioButton();
            this.noteControlRights = new CommonUtils.PropertyPage.NoteControl();
            this.lblAdministrativeGroup = new System.Windows.Forms.Label();
            this.lblRightsDescription = new System.Windows.Forms.Label();
            this.propertyPageHeader5 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.labelOldPass = new System.Windows.Forms.Label();
            this.labelNewPass = new System.Windows.Forms.Label();
            this.labelConfPass = new System.Windows.Forms.Label();
            this.textBoxOldPass = new System.Windows.Forms.TextBox();
            this.textBoxNewPass = new System.Windows.Forms.TextBox();
            this.textBoxConfPass = new System.Windows.Forms.TextBox();
            this.tabProperties.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageWorkingHours.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPageAlerts.SuspendLayout();
            this.tabPageGroups.SuspendLayout();
            this.tabPageRights.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageGeneral);
            this.tabProperties.Controls.Add(this.tabPageWorkingHours);
            this.tabProperties.Controls.Add(this.tabPageAlerts);
            this.tabProperties.Controls.Add(this.tabPageGroups);
            this.tabProperties.Controls.Add(this.tabPageRights);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.noteControl1);
            this.tabPageGeneral.Controls.Add(this.edNetMessage);
            this.tabPageGeneral.Controls.Add(this.label5);
            this.tabPageGeneral.Controls.Add(this.edMobileNumber);
            this.tabPageGeneral.Controls.Add(this.label4);
            this.tabPageGeneral.Controls.Add(this.edEmail);
            this.tabPageGeneral.Controls.Add(this.label3);
            this.tabPageGeneral.Controls.Add(this.edDescription);
            this.tabPageGeneral.Controls.Add(this.label2);
            this.tabPageGeneral.Controls.Add(this.edUserName);
            this.tabPageGeneral.Controls.Add(this.label1);
            this.tabPageGeneral.Controls.Add(this.propertyPageHeader1);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // noteControl1
            // 
            this.noteControl1.Image = global::ConfigUsers.Properties.Resources.info;
            resources.ApplyResources(this.noteControl1, "noteControl1");
            this.noteControl1.Name = "noteControl1";
            // 
            // edNetMessage
            // 
            resources.ApplyResources(this.edNetMessage, "edNetMessage");
            this.edNetMessage.Name = "edNetMessage";
            this.edNetMessage.TextChanged += new System.EventHandler(this.OnChange);
            this.edNetMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edNetMessage_KeyPress);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // edMobileNumber
            // 
            resources.ApplyResources(this.edMobileNumber, "edMobileNumber");
            this.edMobileNumber.Name = "edMobileNumber";
            this.edMobileNumber.TextChanged += new System.EventHandler(this.OnChange);
            this.edMobileNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edMobileNumber_KeyPress);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // edEmail
            // 
            resources.ApplyResources(this.edEmail, "edEmail");
            this.edEmail.Name = "edEmail";
            this.edEmail.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // edDescription
            // 
            resources.ApplyResources(this.edDescription, "edDescription");
            this.edDescription.Name = "edDescription";
            this.edDescription.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // edUserName
            // 
            this.edUserName.HideSelection = false;
            resources.ApplyResources(this.edUserName, "edUserName");
            this.edUserName.Name = "edUserName";
            this.edUserName.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // propertyPageHeader1
            // 
            resources.ApplyResources(this.propertyPageHeader1, "propertyPageHeader1");
            this.propertyPageHeader1.Image = global::ConfigUsers.Properties.Resources.User32;
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.TabStop = false;
            // 
            // tabPageWorkingHours
            // 
            this.tabPageWorkingHours.Controls.Add(this.label7);
            this.tabPageWorkingHours.Controls.Add(this.label6);
            this.tabPageWorkingHours.Controls.Add(this.calendarList);
            this.tabPageWorkingHours.Controls.Add(this.pictureBox3);
            this.tabPageWorkingHours.Controls.Add(this.pictureBox2);
            this.tabPageWorkingHours.Controls.Add(this.pictureBox1);
            this.tabPageWorkingHours.Controls.Add(this.propertyPageHeader2);
            resources.ApplyResources(this.tabPageWorkingHours, "tabPageWorkingHours");
            this.tabPageWorkingHours.Name = "tabPageWorkingHours";
            this.tabPageWorkingHours.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // calendarList
            // 
            resources.ApplyResources(this.calendarList, "calendarList");
            this.calendarList.Name = "calendarList";
            this.calendarList.Change += new System.EventHandler(this.OnChange);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::ConfigUsers.Properties.Resources.SUN16;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::ConfigUsers.Properties.Resources.MOON16;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ConfigUsers.Properties.Resources.MOON16;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // propertyPageHeader2
            // 
            resources.ApplyResources(this.propertyPageHeader2, "propertyPageHeader2");
            this.propertyPageHeader2.Image = global::ConfigUsers.Properties.Resources.User32;
            this.propertyPageHeader2.Name = "propertyPageHeader2";
            this.propertyPageHeader2.TabStop = false;
            // 
            // tabPageAlerts
            // 
            this.tabPageAlerts.Controls.Add(this.dtpkSendTime);
            this.tabPageAlerts.Controls.Add(this.lnkTellMeMore);
            this.tabPageAlerts.Controls.Add(this.chkReceiveDailyDigest);
            this.tabPageAlerts.Controls.Add(this.ckNetSendOutsideWork);
            this.tabPageAlerts.Controls.Add(this.ckNetSendWork);
            this.tabPageAlerts.Controls.Add(this.ckSMSoutsideWork);
            this.tabPageAlerts.Controls.Add(this.ckSMSWork);
            this.tabPageAlerts.Controls.Add(this.ckEmailOutsideWork);
            this.tabPageAlerts.Controls.Add(this.ckEmailWorkingHours);
            this.tabPageAlerts.Controls.Add(this.label27);
            this.tabPageAlerts.Controls.Add(this.label26);
            this.tabPageAlerts.Controls.Add(this.label25);
            this.tabPageAlerts.Controls.Add(this.label24);
            this.tabPageAlerts.Controls.Add(this.label23);
            this.tabPageAlerts.Controls.Add(this.label22);
            this.tabPageAlerts.Controls.Add(this.label21);
            this.tabPageAlerts.Controls.Add(this.label20);
            this.tabPageAlerts.Controls.Add(this.label19);
            this.tabPageAlerts.Controls.Add(this.label8);
            this.tabPageAlerts.Controls.Add(this.propertyPageHeader3);
            resources.ApplyResources(this.tabPageAlerts, "tabPageAlerts");
            this.tabPageAlerts.Name = "tabPageAlerts";
            this.tabPageAlerts.UseVisualStyleBackColor = true;
            // 
            // dtpkSendTime
            // 
            this.dtpkSendTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            resources.ApplyResources(this.dtpkSendTime, "dtpkSendTime");
            this.dtpkSendTime.Name = "dtpkSendTime";
            this.dtpkSendTime.ShowUpDown = true;
            this.dtpkSendTime.ValueChanged += new System.EventHandler(this.OnChange);
            // 
            // lnkTellMeMore
            // 
            resources.ApplyResources(this.lnkTellMeMore, "lnkTellMeMore");
            this.lnkTellMeMore.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkTellMeMore.Name = "lnkTellMeMore";
            this.lnkTellMeMore.TabStop = true;
            this.lnkTellMeMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTellMeMore_LinkClicked);
            // 
            // chkReceiveDailyDigest
            // 
            resources.ApplyResources(this.chkReceiveDailyDigest, "chkReceiveDailyDigest");
            this.chkReceiveDailyDigest.Name = "chkReceiveDailyDigest";
            this.chkReceiveDailyDigest.UseVisualStyleBackColor = true;
            this.chkReceiveDailyDigest.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // ckNetSendOutsideWork
            // 
            resources.ApplyResources(this.ckNetSendOutsideWork, "ckNetSendOutsideWork");
            this.ckNetSendOutsideWork.Name = "ckNetSendOutsideWork";
            this.ckNetSendOutsideWork.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // ckNetSendWork
            // 
            resources.ApplyResources(this.ckNetSendWork, "ckNetSendWork");
            this.ckNetSendWork.Name = "ckNetSendWork";
            this.ckNetSendWork.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // ckSMSoutsideWork
            // 
            resources.ApplyResources(this.ckSMSoutsideWork, "ckSMSoutsideWork");
            this.ckSMSoutsideWork.Name = "ckSMSoutsideWork";
            this.ckSMSoutsideWork.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // ckSMSWork
            // 
            resources.ApplyResources(this.ckSMSWork, "ckSMSWork");
            this.ckSMSWork.Name = "ckSMSWork";
            this.ckSMSWork.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // ckEmailOutsideWork
            // 
            resources.ApplyResources(this.ckEmailOutsideWork, "ckEmailOutsideWork");
            this.ckEmailOutsideWork.Name = "ckEmailOutsideWork";
            this.ckEmailOutsideWork.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // ckEmailWorkingHours
            // 
            resources.ApplyResources(this.ckEmailWorkingHours, "ckEmailWorkingHours");
            this.ckEmailWorkingHours.Name = "ckEmailWorkingHours";
            this.ckEmailWorkingHours.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // label24
            // 
            this.label24.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label23
            // 
            this.label23.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label22
            // 
            this.label22.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // label21
            // 
            this.label21.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // propertyPageHeader3
            // 
            resources.ApplyResources(this.propertyPageHeader3, "propertyPageHeader3");
            this.propertyPageHeader3.Image = global::ConfigUsers.Properties.Resources.User32;
            this.propertyPageHeader3.Name = "propertyPageHeader3";
            this.propertyPageHeader3.TabStop = false;
            // 
            // tabPageGroups
            // 
            this.tabPageGroups.Controls.Add(this.btnRemove);
            this.tabPageGroups.Controls.Add(this.btnAdd);
            this.tabPageGroups.Controls.Add(this.lvMembers);
            this.tabPageGroups.Controls.Add(this.label9);
            this.tabPageGroups.Controls.Add(this.propertyPageHeader4);
            resources.ApplyResources(this.tabPageGroups, "tabPageGroups");
            this.tabPageGroups.Name = "tabPageGroups";
            this.tabPageGroups.UseVisualStyleBackColor = true;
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
            // lvMembers
            // 
            this.lvMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvMembers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvMembers.HideSelection = false;
            resources.ApplyResources(this.lvMembers, "lvMembers");
            this.lvMembers.Name = "lvMembers";
            this.lvMembers.SmallImageList = this.imageList;
            this.lvMembers.UseCompatibleStateImageBehavior = false;
            this.lvMembers.View = System.Windows.Forms.View.Details;
            this.lvMembers.VirtualMode = true;
            this.lvMembers.SelectedIndexChanged += new System.EventHandler(this.lvMembers_SelectedIndexChanged);
            this.lvMembers.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvMembers_RetrieveVirtualItem);
            this.lvMembers.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvMembers_ItemSelectionChanged);
            this.lvMembers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvMembers_KeyDown);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Groups16.ico");
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // propertyPageHeader4
            // 
            resources.ApplyResources(this.propertyPageHeader4, "propertyPageHeader4");
            this.propertyPageHeader4.Image = global::ConfigUsers.Properties.Resources.User32;
            this.propertyPageHeader4.Name = "propertyPageHeader4";
            this.propertyPageHeader4.TabStop = false;
            // 
            // tabPageRights
            // 
            this.tabPageRights.Controls.Add(this.rbReadOnlyRights);
            this.tabPageRights.Controls.Add(this.rbFullRights);
            this.tabPageRights.Controls.Add(this.noteControlRights);
            this.tabPageRights.Controls.Add(this.lblAdministrativeGroup);
            this.tabPageRights.Controls.Add(this.lblRightsDescription);
            this.tabPageRights.Controls.Add(this.propertyPageHeader5);
            resources.ApplyResources(this.tabPageRights, "tabPageRights");
            this.tabPageRights.Name = "tabPageRights";
            this.tabPageRights.UseVisualStyleBackColor = true;
            // 
            // rbReadOnlyRights
            // 
            resources.ApplyResources(this.rbReadOnlyRights, "rbReadOnlyRights");
            this.rbReadOnlyRights.Name = "rbReadOnlyRights";
            this.rbReadOnlyRights.TabStop = true;
            this.rbReadOnlyRights.UseVisualStyleBackColor = true;
            this.rbReadOnlyRights.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbFullRights
            // 
            resources.ApplyResources(this.rbFullRights, "rbFullRights");
            this.rbFullRights.Name = "rbFullRights";
            this.rbFullRights.TabStop = true;
            this.rbFullRights.UseVisualStyleBackColor = true;
            this.rbFullRights.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // noteControlRights
            // 
            this.noteControlRights.Image = ((System.Drawing.Image)(resources.GetObject("noteControlRights.Image")));
            resources.ApplyResources(this.noteControlRights, "noteControlRights");
            this.noteControlRights.Name = "noteControlRights";
            // 
            // lblAdministrativeGroup
            // 
            resources.ApplyResources(this.lblAdministrativeGroup, "lblAdministrativeGroup");
            this.lblAdministrativeGroup.Name = "lblAdministrativeGroup";
            // 
            // lblRightsDescription
            // 
            resources.ApplyResources(this.lblRightsDescription, "lblRightsDescription");
            this.lblRightsDescription.Name = "lblRightsDescription";
            // 
            // propertyPageHeader5
            // 
            resources.ApplyResources(this.propertyPageHeader5, "propertyPageHeader5");
            this.propertyPageHeader5.Image = global::ConfigUsers.Properties.Resources.User32;
            this.propertyPageHeader5.Name = "propertyPageHeader5";
            this.propertyPageHeader5.TabStop = false;
            // 
            // labelOldPass
            // 
            resources.ApplyResources(this.labelOldPass, "labelOldPass");
            this.labelOldPass.Name = "labelOldPass";
            // 
            // labelNewPass
            // 
            resources.ApplyResources(this.labelNewPass, "labelNewPass");
            this.labelNewPass.Name = "labelNewPass";
            // 
            // labelConfPass
            // 
            resources.ApplyResources(this.labelConfPass, "labelConfPass");
            this.labelConfPass.Name = "labelConfPass";
            // 
            // textBoxOldPass
            // 
            resources.ApplyResources(this.textBoxOldPass, "textBoxOldPass");
            this.textBoxOldPass.Name = "textBoxOldPass";
            // 
            // textBoxNewPass
            // 
            resources.ApplyResources(this.textBoxNewPass, "textBoxNewPass");
            this.textBoxNewPass.Name = "textBoxNewPass";
            // 
            // textBoxConfPass
            // 
            resources.ApplyResources(this.textBoxConfPass, "textBoxConfPass");
            this.textBoxConfPass.Name = "textBoxConfPass";
            // 
            // DUserProperties
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Name = "DUserProperties";
            this.Load += new System.EventHandler(this.DUserProperties_Load);
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DUserProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DUserProperties_ValidateData);
            this.tabProperties.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabPageWorkingHours.ResumeLayout(false);
            this.tabPageWorkingHours.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPageAlerts.ResumeLayout(false);
            this.tabPageAlerts.PerformLayout();
            this.tabPageGroups.ResumeLayout(false);
            this.tabPageGroups.PerformLayout();
            this.tabPageRights.ResumeLayout(false);
            this.tabPageRights.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.TabPage tabPageWorkingHours;
		private System.Windows.Forms.TabPage tabPageAlerts;
		private System.Windows.Forms.TabPage tabPageGroups;
		private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;
		private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader2;
		private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader3;
		private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader4;
		private System.Windows.Forms.TextBox edDescription;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox edUserName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox edMobileNumber;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox edEmail;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox edNetMessage;
		private System.Windows.Forms.Label label5;
		private CommonUtils.PropertyPage.NoteControl noteControl1;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private CommonUtils.CalendarList calendarList;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox ckNetSendOutsideWork;
		private System.Windows.Forms.CheckBox ckNetSendWork;
		private System.Windows.Forms.CheckBox ckSMSoutsideWork;
		private System.Windows.Forms.CheckBox ckSMSWork;
		private System.Windows.Forms.CheckBox ckEmailOutsideWork;
		private System.Windows.Forms.CheckBox ckEmailWorkingHours;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ListView lvMembers;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.TabPage tabPageRights;
		private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader5;
		private System.Windows.Forms.Label lblRightsDescription;
		private System.Windows.Forms.Label lblAdministrativeGroup;
		private CommonUtils.PropertyPage.NoteControl noteControlRights;
		private System.Windows.Forms.RadioButton rbReadOnlyRights;
		private System.Windows.Forms.RadioButton rbFullRights;
		private System.Windows.Forms.Label labelOldPass;
		private System.Windows.Forms.Label labelNewPass;
		private System.Windows.Forms.Label labelConfPass;
		private System.Windows.Forms.TextBox textBoxOldPass;
		private System.Windows.Forms.TextBox textBoxNewPass;
		private System.Windows.Forms.TextBox textBoxConfPass;
		private System.Windows.Forms.CheckBox chkReceiveDailyDigest;
		private System.Windows.Forms.LinkLabel lnkTellMeMore;
		private System.Windows.Forms.DateTimePicker dtpkSendTime;
	}
}
