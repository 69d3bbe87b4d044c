namespace ConfigDatabase
{
	partial class DChangeDatabase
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DChangeDatabase));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.backgroundWorkerChangeDatabase = new System.ComponentModel.BackgroundWorker();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.tvStatus = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::ConfigDatabase.Properties.Resources.db32;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// lblStatus
			// 
			resources.ApplyResources(this.lblStatus, "lblStatus");
			this.lblStatus.AutoEllipsis = true;
			this.lblStatus.Name = "lblStatus";
			// 
			// backgroundWorkerChangeDatabase
			// 
			this.backgroundWorkerChangeDatabase.WorkerReportsProgress = true;
			this.backgroundWorkerChangeDatabase.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerChangeDatabase_DoWork);
			this.backgroundWorkerChangeDatabase.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerChangeDatabase_RunWorkerCompleted);
			this.backgroundWorkerChangeDatabase.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerChangeDatabase_ProgressChanged);
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// tvStatus
			// 
			resources.ApplyResources(this.tvStatus, "tvStatus");
			this.tvStatus.ImageList = this.imageList;
			this.tvStatus.Name = "tvStatus";
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "runarrow.ico");
			this.imageList.Images.SetKeyName(1, "check.ico");
			this.imageList.Images.SetKeyName(2, "error.ico");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "db16.ico");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Name = "label1";
			// 
			// DChangeDatabase
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tvStatus);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.pictureBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DChangeDatabase";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DChangeDatabase_FormClosing);
			this.Load += new System.EventHandler(this.DChangeDatabase_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblStatus;
		private System.ComponentModel.BackgroundWorker backgroundWorkerChangeDatabase;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.TreeView tvStatus;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ImageList imageList;
	}
}
