namespace EnterpriseMaintenance.Controls
{
    partial class ExportToFileControl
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
            this.btnExportBrowse = new System.Windows.Forms.Button();
            this.edExportFolder = new System.Windows.Forms.TextBox();
            this.lblFolder = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.maintenancePeriodControl = new EnterpriseMaintenance.Controls.MaintenancePeriodControl();
            this.SuspendLayout();
            // 
            // btnExportBrowse
            // 
            this.btnExportBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExportBrowse.Location = new System.Drawing.Point(304, 42);
            this.btnExportBrowse.Name = "btnExportBrowse";
            this.btnExportBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnExportBrowse.TabIndex = 2;
            this.btnExportBrowse.Text = "&Browse...";
            this.btnExportBrowse.UseVisualStyleBackColor = true;
            this.btnExportBrowse.Click += new System.EventHandler(this.btnExportBrowse_Click);
            // 
            // edExportFolder
            // 
            this.edExportFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edExportFolder.Location = new System.Drawing.Point(0, 16);
            this.edExportFolder.Name = "edExportFolder";
            this.edExportFolder.Size = new System.Drawing.Size(379, 20);
            this.edExportFolder.TabIndex = 1;
            this.edExportFolder.TextChanged += new System.EventHandler(this.edExportFolder_TextChanged);
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(-3, 0);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(178, 13);
            this.lblFolder.TabIndex = 0;
            this.lblFolder.Text = "&Save the exported files to this folder:";
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.Description = "Save the exported files to this folder";
            // 
            // maintenancePeriodControl
            // 
            this.maintenancePeriodControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.maintenancePeriodControl.ControlsOffset = 0;
            this.maintenancePeriodControl.Description = "&Export events older than the specified period:";
            this.maintenancePeriodControl.Hours = 168;
            this.maintenancePeriodControl.Location = new System.Drawing.Point(0, 79);
            this.maintenancePeriodControl.Name = "maintenancePeriodControl";
            this.maintenancePeriodControl.ShowDevider = true;
            this.maintenancePeriodControl.Size = new System.Drawing.Size(379, 61);
            this.maintenancePeriodControl.TabIndex = 3;
            this.maintenancePeriodControl.DataChanged += new System.EventHandler(this.maintenancePeriodControl_DataChanged);
            // 
            // ExportToFileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.maintenancePeriodControl);
            this.Controls.Add(this.btnExportBrowse);
            this.Controls.Add(this.edExportFolder);
            this.Controls.Add(this.lblFolder);
            this.Name = "ExportToFileControl";
            this.Size = new System.Drawing.Size(379, 191);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnExportBrowse;
        private System.Windows.Forms.TextBox edExportFolder;
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private MaintenancePeriodControl maintenancePeriodControl;
    }
}
