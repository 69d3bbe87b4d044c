/*
 * A dialog that runs one import/export maintenance job on a BackgroundWorker thread while showing
 * a picture for the job type, a status label and a progress bar. On load it subscribes to the
 * JobRunner OnJobInfo and OnMessage events and starts the worker, whose DoWork calls
 * JobRunner.RunJob and keeps the boolean result. Status text reaches the UI thread through Invoke,
 * and progress reaches it through ReportProgress. When the worker finishes, a result message is
 * shown and the form closes. FormClosing keeps the form open while the job may still run, and
 * btnCancel.Enabled serves as the flag that no cancel has been requested yet.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using selmcrmi;
using DbImportExport;
using GarreNo;
using monitorop.MonitorData;
using EnterpriseMaintenance.Properties;

namespace EnterpriseMaintenance
{
	public class DRunJob : System.Windows.Forms.Form
	{
		#region Construction/Destruction
		public DRunJob(selmcrmi.ImportExportSettings.ImpExpJob maintenanceJob)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			MaintenanceJob = maintenanceJob;
		}
		#endregion	// Construction/Destruction
		
		#region Properties

		private selmcrmi.ImportExportSettings.ImpExpJob MaintenanceJob
		{
			get{ return maintenanceJob; }
			set{ maintenanceJob = value; }
		}
		#endregion	// Properties

		#region Private methods

		private void DRunJob_Load(object sender, System.EventArgs e)
		{

			UpdateImage();
			LANDETROLog.LogInfo("Start running job...");

			// Subscribing before RunWorkerAsync means no event raised at the very start of the job
			// is missed; DRunJob_FormClosed removes both handlers.
			JobRunner.OnJobInfo += new DbImportExport.JobRunner.OnJobInfoEvent(JobRunner_OnJobInfo);
			JobRunner.OnMessage += new DbImportExport.JobRunner.OnMessageEvent(JobRunner_OnMessage);
			backgroundWorker.RunWorkerAsync();
		}
		
		private void UpdateImage()
		{
			// A job type without a case keeps the default db32 image set in InitializeComponent.
			switch(MaintenanceJob.JobType)
			{
				case selmcrmi.ImportExportSettings.JobType.importFromFileToDb:
					pictureBox.Image = Resources.dbImportFromFile;
				break;
				case selmcrmi.ImportExportSettings.JobType.exportFromDbToFile:
					pictureBox.Image = Resources.dbExportToFile;
				break;
				case selmcrmi.ImportExportSettings.JobType.exportFromDbToDb:
					pictureBox.Image = Resources.dbExportToDb;
				break;
				case selmcrmi.ImportExportSettings.JobType.deleteData:
					pictureBox.Image = Resources.dbDelete;
				break;
			}
		}

		private void JobRunner_OnMessage(monitorop.MonitorData.Message message)
		{
			LANDETROLog.LogInfo(String.Format("Status message received...'{0}', {1}, {2}, {3}, {4}, {5} ",
				message.MessageText, message.JobId, message.LogName, message.Machine, message.Source, message.Type.ToString()));

			// Invoke moves the label update onto the UI thread and blocks the raising thread until
			// ChangeStatus has run.
			this.Invoke(new ReportStatusDelegate(ChangeStatus), new object[]{message.MessageText});

		}

		private void JobRunner_OnJobInfo(MaintenanceJobInfo jobInfo)
		{
			LANDETROLog.LogInfo("Progress changed..." + jobInfo.PercentCompleted.ToString());
			// ReportProgress raises ProgressChanged on the UI thread, so the progress bar is only
			// touched there.
			backgroundWorker.ReportProgress((int)jobInfo.PercentCompleted);
		}
		
		private void ChangeStatus(string message)
		{
			lblStatus.Text = message;
		}
		
		private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// The second argument is the hash of the job id written as uppercase hex, for example
			// 255 becomes "FF" and -1 becomes "FFFFFFFF".
			jobResult = JobRunner.RunJob(MaintenanceJob, MaintenanceJob.Id.GetHashCode().ToString("X") );
		}
		
		private void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			pbProgress.Value = e.ProgressPercentage;
		}
		
		private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			if(btnCancel.Enabled)
			{
				//The job was not canceled by the user, so we need to display the message
				if(jobResult)
					CommonUtils.MsgBox.Show(this, Resources.JobCompletedSuccessfully, MessageBoxButtons.OK, MessageBoxIcon.Information);
				else
					CommonUtils.MsgBox.Show(this, Resources.JobFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				// With the button disabled, the Close call below skips the cancel question in
				// FormClosing and reaches the IsRunning check.
				btnCancel.Enabled = false;
			}
			else
				CommonUtils.MsgBox.Show(this, Resources.JobCanceled, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			Close();
		}

		private void DRunJob_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			JobRunner.OnJobInfo -= new DbImportExport.JobRunner.OnJobInfoEvent(JobRunner_OnJobInfo);
			JobRunner.OnMessage -= new DbImportExport.JobRunner.OnMessageEvent(JobRunner_OnMessage);
		}

		private void DRunJob_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(btnCancel.Enabled)
			{
				// If the user pressed X instead of Cancel we need to stop the job
				if(CommonUtils.MsgBox.Show(this, Resources.QstCancelJob, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					LANDETROLog.LogInfo("User canceled the job.");
					JobRunner.StopJob = true;
					btnCancel.Enabled = false;
				}
				// The form stays open even after Yes, so the job can stop on its own.
				// RunWorkerCompleted then shows JobCanceled and calls Close again, and this time
				// it goes through the else branch.
				e.Cancel = true;
			}
			else
			{
				// A close request made after cancelling is refused while the runner still reports
				// it is running.
				if(JobRunner.IsRunning)
				{
					LANDETROLog.LogInfo("The RunJobDialog can't close until the running thread completes its work.");
					e.Cancel = true;
				}
				else
				{
					LANDETROLog.LogInfo("RunJobDialog closed.");
					e.Cancel = false;
				}
			}
		}
		#endregion	// Private methods


		#region Designer generated code
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ProgressBar pbProgress;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.ComponentModel.BackgroundWorker backgroundWorker;
		/// <summary>
		/// This is written on the worker thread in DoWork. It is read only in RunWorkerCompleted,
		/// after that work has finished.
		/// </summary>
		private bool jobResult;
		private selmcrmi.ImportExportSettings.ImpExpJob maintenanceJob;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DRunJob));
			this.lblStatus = new System.Windows.Forms.Label();
			this.pbProgress = new System.Windows.Forms.ProgressBar();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			resources.ApplyResources(this.lblStatus, "lblStatus");
			this.lblStatus.AutoEllipsis = true;
			this.lblStatus.Name = "lblStatus";
			// 
			// pbProgress
			// 
			resources.ApplyResources(this.pbProgress, "pbProgress");
			this.pbProgress.Name = "pbProgress";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// pictureBox
			// 
			this.pictureBox.Image = global::EnterpriseMaintenance.Properties.Resources.db32;
			resources.ApplyResources(this.pictureBox, "pictureBox");
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.TabStop = false;
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.WorkerSupportsCancellation = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			// 
			// DRunJob
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.pbProgress);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DRunJob";
			this.ShowInTaskbar = false;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DRunJob_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DRunJob_FormClosing);
			this.Load += new System.EventHandler(this.DRunJob_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#endregion

		private System.ComponentModel.IContainer components = null;
		private delegate void ReportStatusDelegate(string message);
	}
}
