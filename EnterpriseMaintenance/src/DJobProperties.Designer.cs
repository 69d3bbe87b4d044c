using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EnterpriseMaintenance
{
    partial class DJobProperties
    {
        private System.Windows.Forms.TabPage tabPageImport;
        private System.Windows.Forms.TabPage tabPageData;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader2;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;
        private EnterpriseMaintenance.Controls.DataFilterControl dataFilterControl;
        private System.Windows.Forms.TabPage tabPageExportToFile;
        private System.Windows.Forms.TabPage tabPageExportToDb;
        private System.Windows.Forms.TabPage tabPageDeleteData;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader3;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader4;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader5;
        private Controls.ImportFromFileControl importFromFileControl;
        private Controls.ExportToFileControl exportToFileControl;
        private Controls.ExportToDatabaseControl exportToDatabaseControl;
        private Controls.DeleteJobControl deleteJobControl;
        private System.Windows.Forms.TabPage tabPageEncryption;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader6;
        private System.Windows.Forms.TabPage tabPageDecrypt;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader7;
        private EnterpriseMaintenance.Controls.EncryptDataControl encryptDataControl;
        private EnterpriseMaintenance.Controls.DecryptDataControl decryptDataControl;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DJobProperties));
            this.tabPageImport = new System.Windows.Forms.TabPage();
            this.importFromFileControl = new EnterpriseMaintenance.Controls.ImportFromFileControl();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageData = new System.Windows.Forms.TabPage();
            this.dataFilterControl = new EnterpriseMaintenance.Controls.DataFilterControl();
            this.propertyPageHeader2 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageExportToFile = new System.Windows.Forms.TabPage();
            this.exportToFileControl = new EnterpriseMaintenance.Controls.ExportToFileControl();
            this.propertyPageHeader3 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageExportToDb = new System.Windows.Forms.TabPage();
            this.exportToDatabaseControl = new EnterpriseMaintenance.Controls.ExportToDatabaseControl();
            this.propertyPageHeader4 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageDeleteData = new System.Windows.Forms.TabPage();
            this.deleteJobControl = new EnterpriseMaintenance.Controls.DeleteJobControl();
            this.propertyPageHeader5 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageEncryption = new System.Windows.Forms.TabPage();
            this.encryptDataControl = new EnterpriseMaintenance.Controls.EncryptDataControl();
            this.propertyPageHeader6 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageDecrypt = new System.Windows.Forms.TabPage();
            this.decryptDataControl = new EnterpriseMaintenance.Controls.DecryptDataControl();
            this.propertyPageHeader7 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabProperties.SuspendLayout();
            this.tabPageImport.SuspendLayout();
            this.tabPageData.SuspendLayout();
            this.tabPageExportToFile.SuspendLayout();
            this.tabPageExportToDb.SuspendLayout();
            this.tabPageDeleteData.SuspendLayout();
            this.tabPageEncryption.SuspendLayout();
            this.tabPageDecrypt.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageImport);
            this.tabProperties.Controls.Add(this.tabPageExportToFile);
            this.tabProperties.Controls.Add(this.tabPageExportToDb);
            this.tabProperties.Controls.Add(this.tabPageDeleteData);
            this.tabProperties.Controls.Add(this.tabPageData);
            this.tabProperties.Controls.Add(this.tabPageEncryption);
            this.tabProperties.Controls.Add(this.tabPageDecrypt);
            // 
            // tabPageImport
            // 
            this.tabPageImport.Controls.Add(this.importFromFileControl);
            this.tabPageImport.Controls.Add(this.propertyPageHeader1);
            this.tabPageImport.Location = new System.Drawing.Point(4, 22);
            this.tabPageImport.Name = "tabPageImport";
            this.tabPageImport.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageImport.Size = new System.Drawing.Size(373, 335);
            this.tabPageImport.TabIndex = 0;
            this.tabPageImport.Text = "General";
            this.tabPageImport.UseVisualStyleBackColor = true;
            // 
            // importFromFileControl
            // 
            this.importFromFileControl.FolderPath = "";
            this.importFromFileControl.Location = new System.Drawing.Point(10, 65);
            this.importFromFileControl.Name = "importFromFileControl";
            this.importFromFileControl.Size = new System.Drawing.Size(353, 87);
            this.importFromFileControl.TabIndex = 1;
            this.importFromFileControl.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // propertyPageHeader1
            // 
            this.propertyPageHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader1.Image = global::EnterpriseMaintenance.Properties.Resources.dbImportFromFile;
            this.propertyPageHeader1.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader1.TabIndex = 0;
            this.propertyPageHeader1.TabStop = false;
            this.propertyPageHeader1.Title = "Select the folder from which to import data";
            // 
            // tabPageData
            // 
            this.tabPageData.Controls.Add(this.dataFilterControl);
            this.tabPageData.Controls.Add(this.propertyPageHeader2);
            this.tabPageData.Location = new System.Drawing.Point(4, 22);
            this.tabPageData.Name = "tabPageData";
            this.tabPageData.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageData.Size = new System.Drawing.Size(373, 335);
            this.tabPageData.TabIndex = 1;
            this.tabPageData.Text = "Data";
            this.tabPageData.UseVisualStyleBackColor = true;
            // 
            // dataFilterControl
            // 
            this.dataFilterControl.JobFilters = null;
            this.dataFilterControl.Location = new System.Drawing.Point(10, 65);
            this.dataFilterControl.LogTypes = ((System.Collections.Generic.List<selmcrmi.DbStructure.LogType>)(resources.GetObject("dataFilterControl.LogTypes")));
            this.dataFilterControl.Name = "dataFilterControl";
            this.dataFilterControl.Size = new System.Drawing.Size(351, 265);
            this.dataFilterControl.TabIndex = 1;
            this.dataFilterControl.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // propertyPageHeader2
            // 
            this.propertyPageHeader2.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader2.Image = global::EnterpriseMaintenance.Properties.Resources.dbFilter;
            this.propertyPageHeader2.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader2.Name = "propertyPageHeader2";
            this.propertyPageHeader2.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader2.TabIndex = 0;
            this.propertyPageHeader2.TabStop = false;
            this.propertyPageHeader2.Title = "Select the data which should to be processed";
            // 
            // tabPageExportToFile
            // 
            this.tabPageExportToFile.Controls.Add(this.exportToFileControl);
            this.tabPageExportToFile.Controls.Add(this.propertyPageHeader3);
            this.tabPageExportToFile.Location = new System.Drawing.Point(4, 22);
            this.tabPageExportToFile.Name = "tabPageExportToFile";
            this.tabPageExportToFile.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExportToFile.Size = new System.Drawing.Size(373, 335);
            this.tabPageExportToFile.TabIndex = 2;
            this.tabPageExportToFile.Text = "General";
            this.tabPageExportToFile.UseVisualStyleBackColor = true;
            // 
            // exportToFileControl
            // 
            this.exportToFileControl.FolderPath = "";
            this.exportToFileControl.Hours = 168;
            this.exportToFileControl.Location = new System.Drawing.Point(10, 65);
            this.exportToFileControl.Name = "exportToFileControl";
            this.exportToFileControl.Size = new System.Drawing.Size(353, 136);
            this.exportToFileControl.TabIndex = 2;
            this.exportToFileControl.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // propertyPageHeader3
            // 
            this.propertyPageHeader3.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader3.Image = global::EnterpriseMaintenance.Properties.Resources.dbExportToFile;
            this.propertyPageHeader3.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader3.Name = "propertyPageHeader3";
            this.propertyPageHeader3.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader3.TabIndex = 1;
            this.propertyPageHeader3.TabStop = false;
            this.propertyPageHeader3.Title = "Select the folder in which to export data";
            // 
            // tabPageExportToDb
            // 
            this.tabPageExportToDb.Controls.Add(this.exportToDatabaseControl);
            this.tabPageExportToDb.Controls.Add(this.propertyPageHeader4);
            this.tabPageExportToDb.Location = new System.Drawing.Point(4, 22);
            this.tabPageExportToDb.Name = "tabPageExportToDb";
            this.tabPageExportToDb.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExportToDb.Size = new System.Drawing.Size(373, 335);
            this.tabPageExportToDb.TabIndex = 3;
            this.tabPageExportToDb.Text = "General";
            this.tabPageExportToDb.UseVisualStyleBackColor = true;
            // 
            // exportToDatabaseControl
            // 
            this.exportToDatabaseControl.DatabaseName = "EventsManagerBkp";
            this.exportToDatabaseControl.ExportToBackupDatabase = true;
            this.exportToDatabaseControl.Hours = 168;
            this.exportToDatabaseControl.Location = new System.Drawing.Point(10, 65);
            this.exportToDatabaseControl.Name = "exportToDatabaseControl";
            this.exportToDatabaseControl.Size = new System.Drawing.Size(356, 181);
            this.exportToDatabaseControl.TabIndex = 2;
            this.exportToDatabaseControl.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // propertyPageHeader4
            // 
            this.propertyPageHeader4.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader4.Image = global::EnterpriseMaintenance.Properties.Resources.dbExportToDb;
            this.propertyPageHeader4.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader4.Name = "propertyPageHeader4";
            this.propertyPageHeader4.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader4.TabIndex = 1;
            this.propertyPageHeader4.TabStop = false;
            this.propertyPageHeader4.Title = "Select the database in which the events will be moved";
            // 
            // tabPageDeleteData
            // 
            this.tabPageDeleteData.Controls.Add(this.deleteJobControl);
            this.tabPageDeleteData.Controls.Add(this.propertyPageHeader5);
            this.tabPageDeleteData.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeleteData.Name = "tabPageDeleteData";
            this.tabPageDeleteData.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeleteData.Size = new System.Drawing.Size(373, 335);
            this.tabPageDeleteData.TabIndex = 4;
            this.tabPageDeleteData.Text = "General";
            this.tabPageDeleteData.UseVisualStyleBackColor = true;
            // 
            // deleteJobControl
            // 
            this.deleteJobControl.Hours = 168;
            this.deleteJobControl.Location = new System.Drawing.Point(10, 65);
            this.deleteJobControl.Name = "deleteJobControl";
            this.deleteJobControl.Size = new System.Drawing.Size(353, 158);
            this.deleteJobControl.TabIndex = 2;
            this.deleteJobControl.UseBackupDb = false;
            this.deleteJobControl.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // propertyPageHeader5
            // 
            this.propertyPageHeader5.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader5.Image = global::EnterpriseMaintenance.Properties.Resources.dbDelete;
            this.propertyPageHeader5.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader5.Name = "propertyPageHeader5";
            this.propertyPageHeader5.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader5.TabIndex = 1;
            this.propertyPageHeader5.TabStop = false;
            this.propertyPageHeader5.Title = "Select the database from which to delete data";
            // 
            // tabPageEncryption
            // 
            this.tabPageEncryption.Controls.Add(this.encryptDataControl);
            this.tabPageEncryption.Controls.Add(this.propertyPageHeader6);
            this.tabPageEncryption.Location = new System.Drawing.Point(4, 22);
            this.tabPageEncryption.Name = "tabPageEncryption";
            this.tabPageEncryption.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEncryption.Size = new System.Drawing.Size(373, 335);
            this.tabPageEncryption.TabIndex = 5;
            this.tabPageEncryption.Text = "Data Protection";
            this.tabPageEncryption.UseVisualStyleBackColor = true;
            // 
            // encryptDataControl
            // 
            this.encryptDataControl.Location = new System.Drawing.Point(10, 65);
            this.encryptDataControl.Name = "encryptDataControl";
            this.encryptDataControl.Password = "";
            this.encryptDataControl.Size = new System.Drawing.Size(354, 210);
            this.encryptDataControl.TabIndex = 1;
            this.encryptDataControl.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // propertyPageHeader6
            // 
            this.propertyPageHeader6.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader6.Image = global::EnterpriseMaintenance.Properties.Resources.lock32;
            this.propertyPageHeader6.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader6.Name = "propertyPageHeader6";
            this.propertyPageHeader6.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader6.TabIndex = 0;
            this.propertyPageHeader6.TabStop = false;
            this.propertyPageHeader6.Title = "Specify data encryption options";
            // 
            // tabPageDecrypt
            // 
            this.tabPageDecrypt.Controls.Add(this.decryptDataControl);
            this.tabPageDecrypt.Controls.Add(this.propertyPageHeader7);
            this.tabPageDecrypt.Location = new System.Drawing.Point(4, 22);
            this.tabPageDecrypt.Name = "tabPageDecrypt";
            this.tabPageDecrypt.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDecrypt.Size = new System.Drawing.Size(373, 335);
            this.tabPageDecrypt.TabIndex = 6;
            this.tabPageDecrypt.Text = "Data Protection";
            this.tabPageDecrypt.UseVisualStyleBackColor = true;
            // 
            // decryptDataControl
            // 
            this.decryptDataControl.Location = new System.Drawing.Point(10, 65);
            this.decryptDataControl.Name = "decryptDataControl";
            this.decryptDataControl.Password = "";
            this.decryptDataControl.Size = new System.Drawing.Size(357, 210);
            this.decryptDataControl.TabIndex = 2;
            this.decryptDataControl.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // propertyPageHeader7
            // 
            this.propertyPageHeader7.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader7.Image = global::EnterpriseMaintenance.Properties.Resources.lock32;
            this.propertyPageHeader7.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader7.Name = "propertyPageHeader7";
            this.propertyPageHeader7.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader7.TabIndex = 1;
            this.propertyPageHeader7.TabStop = false;
            this.propertyPageHeader7.Title = "Specify data decryption options";
            // 
            // DJobProperties
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(399, 408);
            this.Name = "DJobProperties";
            this.Text = "Job Properties";
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DJobProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DJobProperties_ValidateData);
            this.Load += new System.EventHandler(this.DJobProperties_Load);
            this.tabProperties.ResumeLayout(false);
            this.tabPageImport.ResumeLayout(false);
            this.tabPageData.ResumeLayout(false);
            this.tabPageExportToFile.ResumeLayout(false);
            this.tabPageExportToDb.ResumeLayout(false);
            this.tabPageDeleteData.ResumeLayout(false);
            this.tabPageEncryption.ResumeLayout(false);
            this.tabPageDecrypt.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
