using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EventsManagerStatus.DatabaseModel;
using EventsManagerStatus.Properties;
using GarreNo;

namespace EventsManagerStatus.MonitorPanels
{
    /// <summary>
    /// State of the events database: server, database and whether it answers
    /// (DatabaseGateway.TryConnect). Other panels ask it "isConnected"; when the answer changes it
    /// tells the page ("dbConnectionStateChanged") and reloads the operational history.
    /// </summary>
    public class DatabaseBackendMonitorPanel : MonitorPanel
    {
        private DatabaseGateway databaseGateway = new DatabaseGateway();
        private bool isConnected;
        /// <summary>
        /// False until the first check completes, so the first result always counts as a change and
        /// is announced to the page and the history panel.
        /// </summary>
        private bool stateKnown;
        private string refreshArgument = "";

        public DatabaseBackendMonitorPanel()
        {
            InitializeComponent();
        }

        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread. TryConnect is never attempted while the database is not
            // configured.
            e.Result = DatabaseGateway.IsDatabaseConfigured && databaseGateway.TryConnect();
        }

        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The short-circuit matters: reading e.Result rethrows when DoWork threw. A failed
                // check counts as disconnected.
                bool connected = e.Error == null && (bool)e.Result;
                bool changed = !stateKnown || connected != isConnected;
                isConnected = connected;
                stateKnown = true;
                SetNewData();

                if (changed)
                {
                    PanelsCreator.SendRequest(Name, "", "dbConnectionStateChanged", connected);
                }
                // History reloads on a state change or after a connection refresh, and gets
                // "refreshConnection" passed on in the second case.
                if (changed || refreshArgument.Length > 0)
                {
                    PanelsCreator.SendRequest(Name, "OperationalHistoryMonitorPanel", "refreshData", refreshArgument);
                }
                // Cleared only after forwarding, so a routine refresh that follows does not reload
                // the history again.
                refreshArgument = "";
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        private void SetNewData()
        {
            lblLoading.Hide();
            panel.Show();
            // An empty server or database name shows the NA text rather than a blank label.
            lblServerValue.Text = String.IsNullOrEmpty(DatabaseGateway.ServerName) ? Resources.NA : DatabaseGateway.ServerName;
            lblDatabaseValue.Text = String.IsNullOrEmpty(DatabaseGateway.DatabaseName) ? Resources.NA : DatabaseGateway.DatabaseName;
            if (isConnected)
            {
                pictureBox.Image = Resources.run;
                lblStatus.Text = Resources.databseRunning;
                lblStatus.Font = new Font(lblStatus.Font, FontStyle.Regular);
                lblStatus.ForeColor = SystemColors.ControlText;
            }
            else
            {
                pictureBox.Image = Resources.Error16Xp;
                // When disconnected, "not configured" is reported apart from "stopped", because
                // DoWork never tries to connect in the first case.
                lblStatus.Text = DatabaseGateway.IsDatabaseConfigured ? Resources.databaseStopped : Resources.databaseNotConfigured;
                lblStatus.Font = new Font(lblStatus.Font, FontStyle.Bold);
                lblStatus.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// refreshData (list[0] "refreshConnection" after the database settings changed),
        /// isConnected (bool), cancelWorker. Method names are compared ignoring case.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            try
            {
                if (String.Compare(method, "refreshData", true) == 0)
                {
                    // list[0] as string is null for non-string arguments, and null never equals
                    // "refreshConnection", so only the exact string triggers the reconnect.
                    if (list != null && list.Length > 0 && String.Compare(list[0] as string, "refreshConnection", true) == 0)
                    {
                        databaseGateway.RefreshConnection();
                        // Kept until the running or next check completes, then handed to the
                        // history panel.
                        refreshArgument = "refreshConnection";
                    }
                    // A refresh that arrives during a running check starts no second check. Its
                    // refreshConnection still reaches the history, because refreshArgument is read
                    // on completion.
                    if (!backgroundWorkerRefreshData.IsBusy)
                    {
                        backgroundWorkerRefreshData.RunWorkerAsync();
                    }
                }
                else if (String.Compare(method, "isConnected", true) == 0)
                {
                    return isConnected;
                }
                else if (String.Compare(method, "cancelWorker", true) == 0)
                {
                    if (backgroundWorkerRefreshData.IsBusy)
                    {
                        backgroundWorkerRefreshData.CancelAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
            return null;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.Label lblServerValue;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.Label lblDatabaseValue;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
            this.lblLoading = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.lblServerValue = new System.Windows.Forms.Label();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.lblDatabaseValue = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorkerRefreshData
            // 
            this.backgroundWorkerRefreshData.WorkerSupportsCancellation = true;
            this.backgroundWorkerRefreshData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRefreshData_DoWork);
            this.backgroundWorkerRefreshData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRefreshData_RunWorkerCompleted);
            // 
            // lblLoading
            // 
            this.lblLoading.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoading.Location = new System.Drawing.Point(2, 37);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(373, 22);
            this.lblLoading.Text = "Loading...";
            this.lblLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Controls.Add(this.pictureBox);
            this.panel.Controls.Add(this.lblStatus);
            this.panel.Controls.Add(this.lblServer);
            this.panel.Controls.Add(this.lblServerValue);
            this.panel.Controls.Add(this.lblDatabase);
            this.panel.Controls.Add(this.lblDatabaseValue);
            this.panel.Location = new System.Drawing.Point(2, 27);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(375, 80);
            this.panel.Visible = false;
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(6, 8);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(16, 16);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(23, 10);
            this.lblStatus.Name = "lblStatus";
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(32, 35);
            this.lblServer.Name = "lblServer";
            this.lblServer.Text = "Server:";
            // 
            // lblServerValue
            // 
            this.lblServerValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblServerValue.AutoEllipsis = true;
            this.lblServerValue.Location = new System.Drawing.Point(115, 35);
            this.lblServerValue.Name = "lblServerValue";
            this.lblServerValue.Size = new System.Drawing.Size(258, 13);
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new System.Drawing.Point(32, 58);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Text = "Database:";
            // 
            // lblDatabaseValue
            // 
            this.lblDatabaseValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDatabaseValue.AutoEllipsis = true;
            this.lblDatabaseValue.Location = new System.Drawing.Point(115, 58);
            this.lblDatabaseValue.Name = "lblDatabaseValue";
            this.lblDatabaseValue.Size = new System.Drawing.Size(258, 13);
            // 
            // DatabaseBackendMonitorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.lblLoading);
            this.Name = "DatabaseBackendMonitorPanel";
            this.Size = new System.Drawing.Size(379, 110);
            this.Title = "Database Backend Status";
            this.TitleIcon = Resources.OleDbSrc_201;
            this.Controls.SetChildIndex(this.lblLoading, 0);
            this.Controls.SetChildIndex(this.panel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
