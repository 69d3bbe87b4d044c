namespace EnterpriseMaintenance.Controls
{
    partial class ExportToDatabaseControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.edDatabase = new System.Windows.Forms.TextBox();
            this.rbBackupDatabase = new System.Windows.Forms.RadioButton();
            this.rbOtherDatabase = new System.Windows.Forms.RadioButton();
            this.maintenancePeriodControl = new MaintenancePeriodControl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "The events will be moved to:";
            // 
            // edDatabase
            // 
            this.edDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edDatabase.BackColor = System.Drawing.SystemColors.Window;
            this.edDatabase.Location = new System.Drawing.Point(19, 74);
            this.edDatabase.Name = "edDatabase";
            this.edDatabase.Size = new System.Drawing.Size(344, 20);
            this.edDatabase.TabIndex = 3;
            this.edDatabase.Text = "EventsManagerBkp";
            this.edDatabase.TextChanged += new System.EventHandler(this.edDatabase_TextChanged);
            // 
            // rbBackupDatabase
            // 
            this.rbBackupDatabase.AutoSize = true;
            this.rbBackupDatabase.Checked = true;
            this.rbBackupDatabase.Location = new System.Drawing.Point(0, 28);
            this.rbBackupDatabase.Name = "rbBackupDatabase";
            this.rbBackupDatabase.Size = new System.Drawing.Size(126, 17);
            this.rbBackupDatabase.TabIndex = 1;
            this.rbBackupDatabase.TabStop = true;
            this.rbBackupDatabase.Text = "&the backup database";
            this.rbBackupDatabase.UseVisualStyleBackColor = true;
            this.rbBackupDatabase.CheckedChanged += new System.EventHandler(this.rbBackupDatabase_CheckedChanged);
            // 
            // rbOtherDatabase
            // 
            this.rbOtherDatabase.AutoSize = true;
            this.rbOtherDatabase.Location = new System.Drawing.Point(0, 51);
            this.rbOtherDatabase.Name = "rbOtherDatabase";
            this.rbOtherDatabase.Size = new System.Drawing.Size(230, 17);
            this.rbOtherDatabase.TabIndex = 2;
            this.rbOtherDatabase.Text = "an&other database on the same SQL Server:";
            this.rbOtherDatabase.UseVisualStyleBackColor = true;
            this.rbOtherDatabase.CheckedChanged += new System.EventHandler(this.rbOtherDatabase_CheckedChanged);
            // 
            // maintenancePeriodControl
            // 
            this.maintenancePeriodControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.maintenancePeriodControl.ControlsOffset = 19;
            this.maintenancePeriodControl.Description = "&Move events older than the specified period:";
            this.maintenancePeriodControl.Hours = 168;
            this.maintenancePeriodControl.Location = new System.Drawing.Point(0, 111);
            this.maintenancePeriodControl.Name = "maintenancePeriodControl";
            this.maintenancePeriodControl.ShowDevider = true;
            this.maintenancePeriodControl.Size = new System.Drawing.Size(376, 61);
            this.maintenancePeriodControl.TabIndex = 4;
            this.maintenancePeriodControl.DataChanged += new System.EventHandler(this.maintenancePeriodControl_DataChanged);
            // 
            // ExportToDatabaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.maintenancePeriodControl);
            this.Controls.Add(this.rbOtherDatabase);
            this.Controls.Add(this.rbBackupDatabase);
            this.Controls.Add(this.edDatabase);
            this.Controls.Add(this.label1);
            this.Name = "ExportToDatabaseControl";
            this.Size = new System.Drawing.Size(379, 201);
            this.Load += new System.EventHandler(this.ExportToDatabaseControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edDatabase;
        private System.Windows.Forms.RadioButton rbBackupDatabase;
        private System.Windows.Forms.RadioButton rbOtherDatabase;
        private MaintenancePeriodControl maintenancePeriodControl;
    }
}
