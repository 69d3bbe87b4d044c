namespace EventsManagerStatus.MonitorPanels
{
    partial class SyslogServerStatusMonitorPanel
    {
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyslogServerStatusMonitorPanel));
            this.panel = new System.Windows.Forms.Panel();
            this.lblPortValue = new System.Windows.Forms.LinkLabel();
            this.lblPlaceHolder = new System.Windows.Forms.Label();
            this.lblStartSyslogServer = new System.Windows.Forms.LinkLabel();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.lblLoading = new System.Windows.Forms.Label();
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEnableSyslogServer = new System.ComponentModel.BackgroundWorker();
            this.lblNotAvailable = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.Controls.Add(this.lblPortValue);
            this.panel.Controls.Add(this.lblPlaceHolder);
            this.panel.Controls.Add(this.lblStartSyslogServer);
            this.panel.Controls.Add(this.lblPort);
            this.panel.Controls.Add(this.lblStatus);
            this.panel.Controls.Add(this.pictureBox);
            this.panel.Name = "panel";
            // 
            // lblPortValue
            // 
            resources.ApplyResources(this.lblPortValue, "lblPortValue");
            this.lblPortValue.Name = "lblPortValue";
            this.lblPortValue.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPortValue_LinkClicked);
            // 
            // lblPlaceHolder
            // 
            resources.ApplyResources(this.lblPlaceHolder, "lblPlaceHolder");
            this.lblPlaceHolder.Name = "lblPlaceHolder";
            // 
            // lblStartSyslogServer
            // 
            resources.ApplyResources(this.lblStartSyslogServer, "lblStartSyslogServer");
            this.lblStartSyslogServer.Name = "lblStartSyslogServer";
            this.lblStartSyslogServer.TabStop = true;
            this.lblStartSyslogServer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblStartSyslogServer_LinkClicked);
            // 
            // lblPort
            // 
            resources.ApplyResources(this.lblPort, "lblPort");
            this.lblPort.Name = "lblPort";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // pictureBox
            // 
            this.pictureBox.Image = global::EventsManagerStatus.Properties.Resources.run;
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // lblLoading
            // 
            resources.ApplyResources(this.lblLoading, "lblLoading");
            this.lblLoading.Name = "lblLoading";
            // 
            // backgroundWorkerRefreshData
            // 
            this.backgroundWorkerRefreshData.WorkerSupportsCancellation = true;
            this.backgroundWorkerRefreshData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRefreshData_DoWork);
            this.backgroundWorkerRefreshData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRefreshData_RunWorkerCompleted);
            // 
            // backgroundWorkerEnableSyslogServer
            // 
            this.backgroundWorkerEnableSyslogServer.WorkerSupportsCancellation = true;
            this.backgroundWorkerEnableSyslogServer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEnableSyslogServer_DoWork);
            this.backgroundWorkerEnableSyslogServer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEnableSyslogServer_RunWorkerCompleted);
            // 
            // lblNotAvailable
            // 
            resources.ApplyResources(this.lblNotAvailable, "lblNotAvailable");
            this.lblNotAvailable.Name = "lblNotAvailable";
            // 
            // SyslogServerStatusMonitorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.lblLoading);
            this.Controls.Add(this.lblNotAvailable);
            this.Name = "SyslogServerStatusMonitorPanel";
            this.Title = "Syslog Server Status";
            this.TitleIcon = global::EventsManagerStatus.Properties.Resources.Services;
            this.Controls.SetChildIndex(this.lblNotAvailable, 0);
            this.Controls.SetChildIndex(this.lblLoading, 0);
            this.Controls.SetChildIndex(this.panel, 0);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.LinkLabel lblStartSyslogServer;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label lblPlaceHolder;
        private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEnableSyslogServer;
        private System.Windows.Forms.Label lblNotAvailable;
        private System.Windows.Forms.LinkLabel lblPortValue;
    }
}
