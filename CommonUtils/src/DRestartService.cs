using System;
using System.ComponentModel;
using System.Drawing;
using System.ServiceProcess;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// Tells the user that the new settings take effect when the service restarts and offers to
	/// restart it now (the service named by the branding's ServiceName).
	/// </summary>
	public class DRestartService : Form
	{
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Button btnRestart;
		private System.Windows.Forms.Button btnLater;
		private System.ComponentModel.IContainer components = null;

		public DRestartService()
		{
			InitializeComponent();
			pictureBox.Image = SystemIcons.Information.ToBitmap();
		}

		private void btnRestart_Click(object sender, EventArgs e)
		{
			// Both buttons stay disabled while the restart runs so it cannot be started twice or
			// the dialog closed midway. They are turned back on only in the catch.
			btnRestart.Enabled = false;
			btnLater.Enabled = false;
			Cursor = Cursors.WaitCursor;
			try
			{
				string serviceName = new selmcrmi.Branding().GetProperty("ServiceName");
				using (ServiceController service = new ServiceController(serviceName))
				{
					// Stop is skipped when the service is already stopped. Start then runs in
					// either case.
					if (service.Status != ServiceControllerStatus.Stopped)
					{
						lblStatus.Text = "Stopping the service...";
						// The handler blocks the UI thread until the restart ends, so the label is
						// repainted now or the text would never show.
						lblStatus.Refresh();
						service.Stop();
						// If the status is not reached within 60 seconds, WaitForStatus throws a
						// TimeoutException, which ends in the catch below.
						service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
					}
					lblStatus.Text = "Starting the service...";
					lblStatus.Refresh();
					service.Start();
					service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(60));
				}
				// Setting DialogResult closes the dialog with OK, and this happens only after the
				// service reports Running.
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
				// The wait cursor is cleared before the message box opens, not only in finally.
				Cursor = Cursors.Default;
				lblStatus.Text = "";
				MsgBox.Show(this, "The service could not be restarted: " + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				btnRestart.Enabled = true;
				btnLater.Enabled = true;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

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
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.btnRestart = new System.Windows.Forms.Button();
			this.btnLater = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Location = new System.Drawing.Point(12, 12);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(32, 32);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(56, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(300, 44);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.Text = "The new settings take effect after the service is restarted. Do you want to restart the service now?";
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(56, 60);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(300, 16);
			this.lblStatus.TabIndex = 2;
			// 
			// btnRestart
			// 
			this.btnRestart.Location = new System.Drawing.Point(180, 86);
			this.btnRestart.Name = "btnRestart";
			this.btnRestart.Size = new System.Drawing.Size(85, 23);
			this.btnRestart.TabIndex = 3;
			this.btnRestart.Text = "&Restart now";
			this.btnRestart.UseVisualStyleBackColor = true;
			this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
			// 
			// btnLater
			// 
			this.btnLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnLater.Location = new System.Drawing.Point(271, 86);
			this.btnLater.Name = "btnLater";
			this.btnLater.Size = new System.Drawing.Size(85, 23);
			this.btnLater.TabIndex = 4;
			this.btnLater.Text = "&Later";
			this.btnLater.UseVisualStyleBackColor = true;
			// 
			// DRestartService
			// 
			this.AcceptButton = this.btnRestart;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnLater;
			this.ClientSize = new System.Drawing.Size(368, 121);
			this.Controls.Add(this.btnLater);
			this.Controls.Add(this.btnRestart);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.pictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DRestartService";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Restart Service";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
