namespace EnterpriseMaintenance
{
    partial class DNewJobWizard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DNewJobWizard));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.wizardNewJob = new CommonUtils.Wizard.Wizard();
            this.wizardPageJobType = new CommonUtils.Wizard.WizardPage();
            this.lblLicenseImport = new System.Windows.Forms.Label();
            this.lblLicenseExport = new System.Windows.Forms.Label();
            this.headerJobType = new CommonUtils.Wizard.Header();
            this.rbExportToDatabase = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.rbImport = new System.Windows.Forms.RadioButton();
            this.lblImportFromFile = new System.Windows.Forms.Label();
            this.rbExportToFile = new System.Windows.Forms.RadioButton();
            this.lblExportToFile = new System.Windows.Forms.Label();
            this.rbDeleteData = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.wizardPageWelcome = new CommonUtils.Wizard.WizardPage();
            this.infoPage1 = new CommonUtils.Wizard.InfoPage();
            this.wizardPageFinish = new CommonUtils.Wizard.WizardPage();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.rbRunNow = new System.Windows.Forms.RadioButton();
            this.rbSchedule = new System.Windows.Forms.RadioButton();
            this.infoPage2 = new CommonUtils.Wizard.InfoPage();
            this.wizardPageFilter = new CommonUtils.Wizard.WizardPage();
            this.dataFilterControl = new EnterpriseMaintenance.Controls.DataFilterControl();
            this.header2 = new CommonUtils.Wizard.Header();
            this.wizardPageDecrypt = new CommonUtils.Wizard.WizardPage();
            this.decryptDataControl = new EnterpriseMaintenance.Controls.DecryptDataControl();
            this.header7 = new CommonUtils.Wizard.Header();
            this.wizardPageEncrypt = new CommonUtils.Wizard.WizardPage();
            this.encryptDataControl = new EnterpriseMaintenance.Controls.EncryptDataControl();
            this.header6 = new CommonUtils.Wizard.Header();
            this.wizardPageDelete = new CommonUtils.Wizard.WizardPage();
            this.deleteJobControl = new EnterpriseMaintenance.Controls.DeleteJobControl();
            this.header5 = new CommonUtils.Wizard.Header();
            this.wizardPageExportToFile = new CommonUtils.Wizard.WizardPage();
            this.exportToFileControl = new EnterpriseMaintenance.Controls.ExportToFileControl();
            this.header4 = new CommonUtils.Wizard.Header();
            this.wizardPageExportToDatabase = new CommonUtils.Wizard.WizardPage();
            this.exportToDatabaseControl = new EnterpriseMaintenance.Controls.ExportToDatabaseControl();
            this.header3 = new CommonUtils.Wizard.Header();
            this.wizardPageImportFromFile = new CommonUtils.Wizard.WizardPage();
            this.importFromFileControl = new EnterpriseMaintenance.Controls.ImportFromFileControl();
            this.header1 = new CommonUtils.Wizard.Header();
            this.wizardNewJob.SuspendLayout();
            this.wizardPageJobType.SuspendLayout();
            this.wizardPageWelcome.SuspendLayout();
            this.wizardPageFinish.SuspendLayout();
            this.wizardPageFilter.SuspendLayout();
            this.wizardPageDecrypt.SuspendLayout();
            this.wizardPageEncrypt.SuspendLayout();
            this.wizardPageDelete.SuspendLayout();
            this.wizardPageExportToFile.SuspendLayout();
            this.wizardPageExportToDatabase.SuspendLayout();
            this.wizardPageImportFromFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "evt.ico");
            this.imageList.Images.SetKeyName(1, "rulew3c16.ico");
            this.imageList.Images.SetKeyName(2, "ruleSyslog.ico");
            // 
            // wizardNewJob
            // 
            this.wizardNewJob.Controls.Add(this.wizardPageJobType);
            this.wizardNewJob.Controls.Add(this.wizardPageWelcome);
            this.wizardNewJob.Controls.Add(this.wizardPageFinish);
            this.wizardNewJob.Controls.Add(this.wizardPageFilter);
            this.wizardNewJob.Controls.Add(this.wizardPageDecrypt);
            this.wizardNewJob.Controls.Add(this.wizardPageEncrypt);
            this.wizardNewJob.Controls.Add(this.wizardPageDelete);
            this.wizardNewJob.Controls.Add(this.wizardPageExportToFile);
            this.wizardNewJob.Controls.Add(this.wizardPageExportToDatabase);
            this.wizardNewJob.Controls.Add(this.wizardPageImportFromFile);
            this.wizardNewJob.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardNewJob.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizardNewJob.Location = new System.Drawing.Point(0, 0);
            this.wizardNewJob.Name = "wizardNewJob";
            this.wizardNewJob.Pages.AddRange(new CommonUtils.Wizard.WizardPage[] {
            this.wizardPageWelcome,
            this.wizardPageJobType,
            this.wizardPageImportFromFile,
            this.wizardPageExportToDatabase,
            this.wizardPageExportToFile,
            this.wizardPageDelete,
            this.wizardPageEncrypt,
            this.wizardPageDecrypt,
            this.wizardPageFilter,
            this.wizardPageFinish});
            this.wizardNewJob.Size = new System.Drawing.Size(505, 366);
            this.wizardNewJob.TabIndex = 0;
            this.wizardNewJob.Load += new System.EventHandler(this.wizardNewJob_Load);
            // 
            // wizardPageJobType
            // 
            this.wizardPageJobType.Controls.Add(this.lblLicenseImport);
            this.wizardPageJobType.Controls.Add(this.lblLicenseExport);
            this.wizardPageJobType.Controls.Add(this.headerJobType);
            this.wizardPageJobType.Controls.Add(this.rbExportToDatabase);
            this.wizardPageJobType.Controls.Add(this.label3);
            this.wizardPageJobType.Controls.Add(this.rbImport);
            this.wizardPageJobType.Controls.Add(this.lblImportFromFile);
            this.wizardPageJobType.Controls.Add(this.rbExportToFile);
            this.wizardPageJobType.Controls.Add(this.lblExportToFile);
            this.wizardPageJobType.Controls.Add(this.rbDeleteData);
            this.wizardPageJobType.Controls.Add(this.label8);
            this.wizardPageJobType.Controls.Add(this.label1);
            this.wizardPageJobType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageJobType.IsFinishPage = false;
            this.wizardPageJobType.Location = new System.Drawing.Point(0, 0);
            this.wizardPageJobType.Name = "wizardPageJobType";
            this.wizardPageJobType.Size = new System.Drawing.Size(505, 318);
            this.wizardPageJobType.TabIndex = 5;
            this.wizardPageJobType.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageJobType_CloseFromNext);
            this.wizardPageJobType.ShowFromNext += new System.EventHandler(this.wizardPageJobType_ShowFromNext);
            // 
            // lblLicenseImport
            // 
            this.lblLicenseImport.AutoSize = true;
            this.lblLicenseImport.BackColor = System.Drawing.SystemColors.Control;
            this.lblLicenseImport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenseImport.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblLicenseImport.Location = new System.Drawing.Point(189, 221);
            this.lblLicenseImport.Name = "lblLicenseImport";
            this.lblLicenseImport.Size = new System.Drawing.Size(99, 13);
            this.lblLicenseImport.TabIndex = 20;
            this.lblLicenseImport.Text = "[License restricted]";
            this.lblLicenseImport.Visible = false;
            // 
            // lblLicenseExport
            // 
            this.lblLicenseExport.AutoSize = true;
            this.lblLicenseExport.BackColor = System.Drawing.SystemColors.Control;
            this.lblLicenseExport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenseExport.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblLicenseExport.Location = new System.Drawing.Point(189, 157);
            this.lblLicenseExport.Name = "lblLicenseExport";
            this.lblLicenseExport.Size = new System.Drawing.Size(99, 13);
            this.lblLicenseExport.TabIndex = 19;
            this.lblLicenseExport.Text = "[License restricted]";
            this.lblLicenseExport.Visible = false;
            // 
            // headerJobType
            // 
            this.headerJobType.BackColor = System.Drawing.SystemColors.Control;
            this.headerJobType.CausesValidation = false;
            this.headerJobType.Description = "Select the job type";
            this.headerJobType.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerJobType.Image = ((System.Drawing.Image)(resources.GetObject("headerJobType.Image")));
            this.headerJobType.Location = new System.Drawing.Point(0, 0);
            this.headerJobType.Name = "headerJobType";
            this.headerJobType.Size = new System.Drawing.Size(505, 64);
            this.headerJobType.TabIndex = 18;
            this.headerJobType.Title = "Job Type";
            // 
            // rbExportToDatabase
            // 
            this.rbExportToDatabase.AutoSize = true;
            this.rbExportToDatabase.BackColor = System.Drawing.SystemColors.Control;
            this.rbExportToDatabase.Checked = true;
            this.rbExportToDatabase.Location = new System.Drawing.Point(48, 101);
            this.rbExportToDatabase.Name = "rbExportToDatabase";
            this.rbExportToDatabase.Size = new System.Drawing.Size(112, 17);
            this.rbExportToDatabase.TabIndex = 12;
            this.rbExportToDatabase.TabStop = true;
            this.rbExportToDatabase.Text = "&Move to database";
            this.rbExportToDatabase.UseVisualStyleBackColor = false;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.Location = new System.Drawing.Point(65, 121);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(411, 31);
            this.label3.TabIndex = 13;
            this.label3.Text = "Move events from the primary EventsManager database to another database on the s" +
                "ame SQL Server in order to reduce the load on the primary database.";
            // 
            // rbImport
            // 
            this.rbImport.AutoSize = true;
            this.rbImport.BackColor = System.Drawing.SystemColors.Control;
            this.rbImport.Location = new System.Drawing.Point(48, 219);
            this.rbImport.Name = "rbImport";
            this.rbImport.Size = new System.Drawing.Size(99, 17);
            this.rbImport.TabIndex = 10;
            this.rbImport.Text = "&Import from file";
            this.rbImport.UseVisualStyleBackColor = false;
            // 
            // lblImportFromFile
            // 
            this.lblImportFromFile.BackColor = System.Drawing.SystemColors.Control;
            this.lblImportFromFile.Location = new System.Drawing.Point(65, 239);
            this.lblImportFromFile.Name = "lblImportFromFile";
            this.lblImportFromFile.Size = new System.Drawing.Size(411, 31);
            this.lblImportFromFile.TabIndex = 11;
            this.lblImportFromFile.Text = "Import data as part of the data centralization process. The file to import from " +
                "needs to be created by the \"Export to file\" job.";
            // 
            // rbExportToFile
            // 
            this.rbExportToFile.AutoSize = true;
            this.rbExportToFile.BackColor = System.Drawing.SystemColors.Control;
            this.rbExportToFile.Location = new System.Drawing.Point(48, 155);
            this.rbExportToFile.Name = "rbExportToFile";
            this.rbExportToFile.Size = new System.Drawing.Size(87, 17);
            this.rbExportToFile.TabIndex = 16;
            this.rbExportToFile.Text = "E&xport to file";
            this.rbExportToFile.UseVisualStyleBackColor = false;
            // 
            // lblExportToFile
            // 
            this.lblExportToFile.BackColor = System.Drawing.SystemColors.Control;
            this.lblExportToFile.Location = new System.Drawing.Point(65, 175);
            this.lblExportToFile.Name = "lblExportToFile";
            this.lblExportToFile.Size = new System.Drawing.Size(411, 41);
            this.lblExportToFile.TabIndex = 17;
            this.lblExportToFile.Text = "Export data from this instance to files, in order to import them at another locat" +
                "ion as part of the data centralization process. You can also burn the exported f" +
                "iles for safekeeping.";
            // 
            // rbDeleteData
            // 
            this.rbDeleteData.AutoSize = true;
            this.rbDeleteData.BackColor = System.Drawing.SystemColors.Control;
            this.rbDeleteData.Location = new System.Drawing.Point(48, 273);
            this.rbDeleteData.Name = "rbDeleteData";
            this.rbDeleteData.Size = new System.Drawing.Size(81, 17);
            this.rbDeleteData.TabIndex = 14;
            this.rbDeleteData.Text = "&Delete data";
            this.rbDeleteData.UseVisualStyleBackColor = false;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.SystemColors.Control;
            this.label8.Location = new System.Drawing.Point(65, 293);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(381, 16);
            this.label8.TabIndex = 15;
            this.label8.Text = "Clear old or unnecessary information from the EventsManager database.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Location = new System.Drawing.Point(23, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(298, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Please select the type of action that this job should perform:";
            // 
            // wizardPageWelcome
            // 
            this.wizardPageWelcome.Controls.Add(this.infoPage1);
            this.wizardPageWelcome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageWelcome.IsFinishPage = false;
            this.wizardPageWelcome.Location = new System.Drawing.Point(0, 0);
            this.wizardPageWelcome.Name = "wizardPageWelcome";
            this.wizardPageWelcome.Size = new System.Drawing.Size(505, 318);
            this.wizardPageWelcome.TabIndex = 2;
            // 
            // infoPage1
            // 
            this.infoPage1.BackColor = System.Drawing.SystemColors.Window;
            this.infoPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoPage1.Image = ((System.Drawing.Image)(resources.GetObject("infoPage1.Image")));
            this.infoPage1.Location = new System.Drawing.Point(0, 0);
            this.infoPage1.Name = "infoPage1";
            this.infoPage1.PageText = "This wizard will guide you through the steps required to configure a new maintena" +
                "nce job.";
            this.infoPage1.PageTitle = "Welcome to the New Job Wizard";
            this.infoPage1.Size = new System.Drawing.Size(505, 318);
            this.infoPage1.TabIndex = 1;
            // 
            // wizardPageFinish
            // 
            this.wizardPageFinish.Controls.Add(this.label6);
            this.wizardPageFinish.Controls.Add(this.label5);
            this.wizardPageFinish.Controls.Add(this.label4);
            this.wizardPageFinish.Controls.Add(this.rbRunNow);
            this.wizardPageFinish.Controls.Add(this.rbSchedule);
            this.wizardPageFinish.Controls.Add(this.infoPage2);
            this.wizardPageFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageFinish.IsFinishPage = false;
            this.wizardPageFinish.Location = new System.Drawing.Point(0, 0);
            this.wizardPageFinish.Name = "wizardPageFinish";
            this.wizardPageFinish.Size = new System.Drawing.Size(505, 318);
            this.wizardPageFinish.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.SystemColors.Window;
            this.label6.Location = new System.Drawing.Point(190, 103);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(303, 31);
            this.label6.TabIndex = 18;
            this.label6.Text = "The job will be saved and executed according to the Enterprise Maintenance schedu" +
                "le options.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.SystemColors.Window;
            this.label5.Location = new System.Drawing.Point(190, 157);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(176, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "The job will be executed only once.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.SystemColors.Window;
            this.label4.Location = new System.Drawing.Point(171, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(203, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Select when the job should be executed:";
            // 
            // rbRunNow
            // 
            this.rbRunNow.AutoSize = true;
            this.rbRunNow.BackColor = System.Drawing.SystemColors.Window;
            this.rbRunNow.Location = new System.Drawing.Point(173, 137);
            this.rbRunNow.Name = "rbRunNow";
            this.rbRunNow.Size = new System.Drawing.Size(104, 17);
            this.rbRunNow.TabIndex = 15;
            this.rbRunNow.Text = "&Run the job now";
            this.rbRunNow.UseVisualStyleBackColor = false;
            // 
            // rbSchedule
            // 
            this.rbSchedule.AutoSize = true;
            this.rbSchedule.BackColor = System.Drawing.SystemColors.Window;
            this.rbSchedule.Checked = true;
            this.rbSchedule.Location = new System.Drawing.Point(173, 83);
            this.rbSchedule.Name = "rbSchedule";
            this.rbSchedule.Size = new System.Drawing.Size(92, 17);
            this.rbSchedule.TabIndex = 16;
            this.rbSchedule.TabStop = true;
            this.rbSchedule.Text = "&Scheduled job";
            this.rbSchedule.UseVisualStyleBackColor = false;
            // 
            // infoPage2
            // 
            this.infoPage2.BackColor = System.Drawing.Color.White;
            this.infoPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoPage2.Image = ((System.Drawing.Image)(resources.GetObject("infoPage2.Image")));
            this.infoPage2.Location = new System.Drawing.Point(0, 0);
            this.infoPage2.Name = "infoPage2";
            this.infoPage2.PageText = "";
            this.infoPage2.PageTitle = "Completing the \"New Job\" Wizard";
            this.infoPage2.Size = new System.Drawing.Size(505, 318);
            this.infoPage2.TabIndex = 0;
            // 
            // wizardPageFilter
            // 
            this.wizardPageFilter.Controls.Add(this.dataFilterControl);
            this.wizardPageFilter.Controls.Add(this.header2);
            this.wizardPageFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageFilter.IsFinishPage = false;
            this.wizardPageFilter.Location = new System.Drawing.Point(0, 0);
            this.wizardPageFilter.Name = "wizardPageFilter";
            this.wizardPageFilter.Size = new System.Drawing.Size(505, 318);
            this.wizardPageFilter.TabIndex = 4;
            this.wizardPageFilter.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageFilter_CloseFromNext);
            this.wizardPageFilter.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageFilter_CloseFromBack);
            // 
            // dataFilterControl
            // 
            this.dataFilterControl.JobFilters = null;
            this.dataFilterControl.Location = new System.Drawing.Point(23, 78);
            this.dataFilterControl.LogTypes = ((System.Collections.Generic.List<selmcrmi.DbStructure.LogType>)(resources.GetObject("dataFilterControl.LogTypes")));
            this.dataFilterControl.Name = "dataFilterControl";
            this.dataFilterControl.Size = new System.Drawing.Size(459, 262);
            this.dataFilterControl.TabIndex = 2;
            // 
            // header2
            // 
            this.header2.BackColor = System.Drawing.SystemColors.Control;
            this.header2.CausesValidation = false;
            this.header2.Description = "Select the data which should to be processed";
            this.header2.Dock = System.Windows.Forms.DockStyle.Top;
            this.header2.Image = ((System.Drawing.Image)(resources.GetObject("header2.Image")));
            this.header2.Location = new System.Drawing.Point(0, 0);
            this.header2.Name = "header2";
            this.header2.Size = new System.Drawing.Size(505, 64);
            this.header2.TabIndex = 1;
            this.header2.Title = "Data";
            // 
            // wizardPageDecrypt
            // 
            this.wizardPageDecrypt.Controls.Add(this.decryptDataControl);
            this.wizardPageDecrypt.Controls.Add(this.header7);
            this.wizardPageDecrypt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageDecrypt.IsFinishPage = false;
            this.wizardPageDecrypt.Location = new System.Drawing.Point(0, 0);
            this.wizardPageDecrypt.Name = "wizardPageDecrypt";
            this.wizardPageDecrypt.Size = new System.Drawing.Size(505, 318);
            this.wizardPageDecrypt.TabIndex = 11;
            this.wizardPageDecrypt.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageDecrypt_CloseFromNext);
            this.wizardPageDecrypt.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageDecrypt_CloseFromBack);
            // 
            // decryptDataControl
            // 
            this.decryptDataControl.Location = new System.Drawing.Point(23, 78);
            this.decryptDataControl.Name = "decryptDataControl";
            this.decryptDataControl.Password = "";
            this.decryptDataControl.Size = new System.Drawing.Size(459, 210);
            this.decryptDataControl.TabIndex = 4;
            // 
            // header7
            // 
            this.header7.BackColor = System.Drawing.SystemColors.Control;
            this.header7.CausesValidation = false;
            this.header7.Description = "Decrypt the protected data";
            this.header7.Dock = System.Windows.Forms.DockStyle.Top;
            this.header7.Image = ((System.Drawing.Image)(resources.GetObject("header7.Image")));
            this.header7.Location = new System.Drawing.Point(0, 0);
            this.header7.Name = "header7";
            this.header7.Size = new System.Drawing.Size(505, 64);
            this.header7.TabIndex = 3;
            this.header7.Title = "Data protection";
            // 
            // wizardPageEncrypt
            // 
            this.wizardPageEncrypt.Controls.Add(this.encryptDataControl);
            this.wizardPageEncrypt.Controls.Add(this.header6);
            this.wizardPageEncrypt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageEncrypt.IsFinishPage = false;
            this.wizardPageEncrypt.Location = new System.Drawing.Point(0, 0);
            this.wizardPageEncrypt.Name = "wizardPageEncrypt";
            this.wizardPageEncrypt.Size = new System.Drawing.Size(505, 318);
            this.wizardPageEncrypt.TabIndex = 10;
            this.wizardPageEncrypt.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageEncrypt_CloseFromNext);
            this.wizardPageEncrypt.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageEncrypt_CloseFromBack);
            // 
            // encryptDataControl
            // 
            this.encryptDataControl.Location = new System.Drawing.Point(23, 78);
            this.encryptDataControl.Name = "encryptDataControl";
            this.encryptDataControl.Password = "";
            this.encryptDataControl.Size = new System.Drawing.Size(459, 197);
            this.encryptDataControl.TabIndex = 3;
            // 
            // header6
            // 
            this.header6.BackColor = System.Drawing.SystemColors.Control;
            this.header6.CausesValidation = false;
            this.header6.Description = "Password protect the exported data";
            this.header6.Dock = System.Windows.Forms.DockStyle.Top;
            this.header6.Image = ((System.Drawing.Image)(resources.GetObject("header6.Image")));
            this.header6.Location = new System.Drawing.Point(0, 0);
            this.header6.Name = "header6";
            this.header6.Size = new System.Drawing.Size(505, 64);
            this.header6.TabIndex = 2;
            this.header6.Title = "Data protection";
            // 
            // wizardPageDelete
            // 
            this.wizardPageDelete.Controls.Add(this.deleteJobControl);
            this.wizardPageDelete.Controls.Add(this.header5);
            this.wizardPageDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageDelete.IsFinishPage = false;
            this.wizardPageDelete.Location = new System.Drawing.Point(0, 0);
            this.wizardPageDelete.Name = "wizardPageDelete";
            this.wizardPageDelete.Size = new System.Drawing.Size(505, 318);
            this.wizardPageDelete.TabIndex = 8;
            this.wizardPageDelete.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageDelete_CloseFromNext);
            this.wizardPageDelete.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageDelete_CloseFromBack);
            // 
            // deleteJobControl
            // 
            this.deleteJobControl.Hours = 168;
            this.deleteJobControl.Location = new System.Drawing.Point(23, 78);
            this.deleteJobControl.Name = "deleteJobControl";
            this.deleteJobControl.Size = new System.Drawing.Size(459, 180);
            this.deleteJobControl.TabIndex = 2;
            this.deleteJobControl.UseBackupDb = false;
            // 
            // header5
            // 
            this.header5.BackColor = System.Drawing.SystemColors.Control;
            this.header5.CausesValidation = false;
            this.header5.Description = "Select the database from which to delete data";
            this.header5.Dock = System.Windows.Forms.DockStyle.Top;
            this.header5.Image = ((System.Drawing.Image)(resources.GetObject("header5.Image")));
            this.header5.Location = new System.Drawing.Point(0, 0);
            this.header5.Name = "header5";
            this.header5.Size = new System.Drawing.Size(505, 64);
            this.header5.TabIndex = 1;
            this.header5.Title = "Delete data";
            // 
            // wizardPageExportToFile
            // 
            this.wizardPageExportToFile.Controls.Add(this.exportToFileControl);
            this.wizardPageExportToFile.Controls.Add(this.header4);
            this.wizardPageExportToFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageExportToFile.IsFinishPage = false;
            this.wizardPageExportToFile.Location = new System.Drawing.Point(0, 0);
            this.wizardPageExportToFile.Name = "wizardPageExportToFile";
            this.wizardPageExportToFile.Size = new System.Drawing.Size(505, 318);
            this.wizardPageExportToFile.TabIndex = 7;
            this.wizardPageExportToFile.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageExportToFile_CloseFromNext);
            this.wizardPageExportToFile.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageExportToFile_CloseFromBack);
            // 
            // exportToFileControl
            // 
            this.exportToFileControl.FolderPath = "";
            this.exportToFileControl.Hours = 168;
            this.exportToFileControl.Location = new System.Drawing.Point(23, 78);
            this.exportToFileControl.Name = "exportToFileControl";
            this.exportToFileControl.Size = new System.Drawing.Size(459, 141);
            this.exportToFileControl.TabIndex = 2;
            // 
            // header4
            // 
            this.header4.BackColor = System.Drawing.SystemColors.Control;
            this.header4.CausesValidation = false;
            this.header4.Description = "Select the folder in which to save exported files";
            this.header4.Dock = System.Windows.Forms.DockStyle.Top;
            this.header4.Image = ((System.Drawing.Image)(resources.GetObject("header4.Image")));
            this.header4.Location = new System.Drawing.Point(0, 0);
            this.header4.Name = "header4";
            this.header4.Size = new System.Drawing.Size(505, 64);
            this.header4.TabIndex = 1;
            this.header4.Title = "Export data to file";
            // 
            // wizardPageExportToDatabase
            // 
            this.wizardPageExportToDatabase.Controls.Add(this.exportToDatabaseControl);
            this.wizardPageExportToDatabase.Controls.Add(this.header3);
            this.wizardPageExportToDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageExportToDatabase.IsFinishPage = false;
            this.wizardPageExportToDatabase.Location = new System.Drawing.Point(0, 0);
            this.wizardPageExportToDatabase.Name = "wizardPageExportToDatabase";
            this.wizardPageExportToDatabase.Size = new System.Drawing.Size(505, 318);
            this.wizardPageExportToDatabase.TabIndex = 6;
            this.wizardPageExportToDatabase.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageExportToDatabase_CloseFromNext);
            this.wizardPageExportToDatabase.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageExportToDatabase_CloseFromBack);
            // 
            // exportToDatabaseControl
            // 
            this.exportToDatabaseControl.DatabaseName = "EventsManagerBkp";
            this.exportToDatabaseControl.ExportToBackupDatabase = true;
            this.exportToDatabaseControl.Hours = 168;
            this.exportToDatabaseControl.Location = new System.Drawing.Point(23, 78);
            this.exportToDatabaseControl.Name = "exportToDatabaseControl";
            this.exportToDatabaseControl.Size = new System.Drawing.Size(459, 186);
            this.exportToDatabaseControl.TabIndex = 2;
            // 
            // header3
            // 
            this.header3.BackColor = System.Drawing.SystemColors.Control;
            this.header3.CausesValidation = false;
            this.header3.Description = "Select the database in which the events will be moved";
            this.header3.Dock = System.Windows.Forms.DockStyle.Top;
            this.header3.Image = ((System.Drawing.Image)(resources.GetObject("header3.Image")));
            this.header3.Location = new System.Drawing.Point(0, 0);
            this.header3.Name = "header3";
            this.header3.Size = new System.Drawing.Size(505, 64);
            this.header3.TabIndex = 1;
            this.header3.Title = "Move data";
            // 
            // wizardPageImportFromFile
            // 
            this.wizardPageImportFromFile.Controls.Add(this.importFromFileControl);
            this.wizardPageImportFromFile.Controls.Add(this.header1);
            this.wizardPageImportFromFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageImportFromFile.IsFinishPage = false;
            this.wizardPageImportFromFile.Location = new System.Drawing.Point(0, 0);
            this.wizardPageImportFromFile.Name = "wizardPageImportFromFile";
            this.wizardPageImportFromFile.Size = new System.Drawing.Size(505, 318);
            this.wizardPageImportFromFile.TabIndex = 3;
            this.wizardPageImportFromFile.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageImportFromFile_CloseFromNext);
            this.wizardPageImportFromFile.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageImportFromFile_CloseFromBack);
            // 
            // importFromFileControl
            // 
            this.importFromFileControl.FolderPath = "";
            this.importFromFileControl.Location = new System.Drawing.Point(23, 78);
            this.importFromFileControl.Name = "importFromFileControl";
            this.importFromFileControl.Size = new System.Drawing.Size(459, 74);
            this.importFromFileControl.TabIndex = 1;
            // 
            // header1
            // 
            this.header1.BackColor = System.Drawing.SystemColors.Control;
            this.header1.CausesValidation = false;
            this.header1.Description = "Select the folder from which to import data";
            this.header1.Dock = System.Windows.Forms.DockStyle.Top;
            this.header1.Image = ((System.Drawing.Image)(resources.GetObject("header1.Image")));
            this.header1.Location = new System.Drawing.Point(0, 0);
            this.header1.Name = "header1";
            this.header1.Size = new System.Drawing.Size(505, 64);
            this.header1.TabIndex = 0;
            this.header1.Title = "Import data";
            // 
            // DNewJobWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 366);
            this.Controls.Add(this.wizardNewJob);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DNewJobWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New job wizard...";
            this.Load += new System.EventHandler(this.DNewJobWizard_Load);
            this.wizardNewJob.ResumeLayout(false);
            this.wizardPageJobType.ResumeLayout(false);
            this.wizardPageJobType.PerformLayout();
            this.wizardPageWelcome.ResumeLayout(false);
            this.wizardPageFinish.ResumeLayout(false);
            this.wizardPageFinish.PerformLayout();
            this.wizardPageFilter.ResumeLayout(false);
            this.wizardPageDecrypt.ResumeLayout(false);
            this.wizardPageEncrypt.ResumeLayout(false);
            this.wizardPageDelete.ResumeLayout(false);
            this.wizardPageExportToFile.ResumeLayout(false);
            this.wizardPageExportToDatabase.ResumeLayout(false);
            this.wizardPageImportFromFile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CommonUtils.Wizard.Wizard wizardNewJob;
        private CommonUtils.Wizard.WizardPage wizardPageWelcome;
        private CommonUtils.Wizard.InfoPage infoPage1;
        private CommonUtils.Wizard.WizardPage wizardPageImportFromFile;
        private CommonUtils.Wizard.Header header1;
        private CommonUtils.Wizard.WizardPage wizardPageFilter;
        private CommonUtils.Wizard.Header header2;
        private System.Windows.Forms.ImageList imageList;
        private CommonUtils.Wizard.WizardPage wizardPageJobType;
        private CommonUtils.Wizard.Header headerJobType;
        private System.Windows.Forms.RadioButton rbExportToDatabase;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbImport;
        private System.Windows.Forms.Label lblImportFromFile;
        private System.Windows.Forms.RadioButton rbExportToFile;
        private System.Windows.Forms.Label lblExportToFile;
        private System.Windows.Forms.RadioButton rbDeleteData;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label1;
        private CommonUtils.Wizard.WizardPage wizardPageDelete;
        private CommonUtils.Wizard.WizardPage wizardPageExportToFile;
        private CommonUtils.Wizard.WizardPage wizardPageExportToDatabase;
        private CommonUtils.Wizard.Header header4;
        private CommonUtils.Wizard.Header header3;
        private CommonUtils.Wizard.Header header5;
        private CommonUtils.Wizard.WizardPage wizardPageFinish;
        private CommonUtils.Wizard.InfoPage infoPage2;
        private EnterpriseMaintenance.Controls.ImportFromFileControl importFromFileControl;
        private EnterpriseMaintenance.Controls.ExportToDatabaseControl exportToDatabaseControl;
        private EnterpriseMaintenance.Controls.ExportToFileControl exportToFileControl;
        private EnterpriseMaintenance.Controls.DeleteJobControl deleteJobControl;
        private EnterpriseMaintenance.Controls.DataFilterControl dataFilterControl;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rbRunNow;
        private System.Windows.Forms.RadioButton rbSchedule;
        private CommonUtils.Wizard.WizardPage wizardPageDecrypt;
        private CommonUtils.Wizard.WizardPage wizardPageEncrypt;
        private CommonUtils.Wizard.Header header6;
        private EnterpriseMaintenance.Controls.EncryptDataControl encryptDataControl;
        private CommonUtils.Wizard.Header header7;
        private EnterpriseMaintenance.Controls.DecryptDataControl decryptDataControl;
        private System.Windows.Forms.Label lblLicenseImport;
        private System.Windows.Forms.Label lblLicenseExport;
    }
}
