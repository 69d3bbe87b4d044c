namespace EnterpriseMaintenance.Controls {
	partial class DeleteJobControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.label1 = new System.Windows.Forms.Label();
			this.rbMainDatabase = new System.Windows.Forms.RadioButton();
			this.rbBackupDatabase = new System.Windows.Forms.RadioButton();
			this.maintenancePeriodControl = new EnterpriseMaintenance.Controls.MaintenancePeriodControl();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(-3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(286, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Specify from which database the events should be deleted:";
			// 
			// rbMainDatabase
			// 
			this.rbMainDatabase.AutoSize = true;
			this.rbMainDatabase.Checked = true;
			this.rbMainDatabase.Location = new System.Drawing.Point(12, 25);
			this.rbMainDatabase.Name = "rbMainDatabase";
			this.rbMainDatabase.Size = new System.Drawing.Size(95, 17);
			this.rbMainDatabase.TabIndex = 1;
			this.rbMainDatabase.TabStop = true;
			this.rbMainDatabase.Text = "&Main database";
			this.rbMainDatabase.UseVisualStyleBackColor = true;
			this.rbMainDatabase.CheckedChanged += new System.EventHandler(this.rbMainDatabase_CheckedChanged);
			// 
			// rbBackupDatabase
			// 
			this.rbBackupDatabase.AutoSize = true;
			this.rbBackupDatabase.Location = new System.Drawing.Point(12, 48);
			this.rbBackupDatabase.Name = "rbBackupDatabase";
			this.rbBackupDatabase.Size = new System.Drawing.Size(109, 17);
			this.rbBackupDatabase.TabIndex = 2;
			this.rbBackupDatabase.TabStop = true;
			this.rbBackupDatabase.Text = "&Backup database";
			this.rbBackupDatabase.UseVisualStyleBackColor = true;
			this.rbBackupDatabase.CheckedChanged += new System.EventHandler(this.rbBackupDatabase_CheckedChanged);
			// 
			// maintenancePeriodControl
			// 
			this.maintenancePeriodControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.maintenancePeriodControl.ControlsOffset = 13;
			this.maintenancePeriodControl.Description = "&Delete events older than the specified period:";
			this.maintenancePeriodControl.Hours = 168;
			this.maintenancePeriodControl.Location = new System.Drawing.Point(0, 79);
			this.maintenancePeriodControl.Name = "maintenancePeriodControl";
			this.maintenancePeriodControl.ShowDevider = true;
			this.maintenancePeriodControl.Size = new System.Drawing.Size(379, 61);
			this.maintenancePeriodControl.TabIndex = 3;
			this.maintenancePeriodControl.DataChanged += new System.EventHandler(this.maintenancePeriodControl_DataChanged);
			// 
			// DeleteJobControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.maintenancePeriodControl);
			this.Controls.Add(this.rbBackupDatabase);
			this.Controls.Add(this.rbMainDatabase);
			this.Controls.Add(this.label1);
			this.Name = "DeleteJobControl";
			this.Size = new System.Drawing.Size(379, 173);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton rbMainDatabase;
		private System.Windows.Forms.RadioButton rbBackupDatabase;
		private MaintenancePeriodControl maintenancePeriodControl;

	}
}
