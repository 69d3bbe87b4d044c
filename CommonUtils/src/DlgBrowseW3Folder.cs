using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// Asks for a W3C log location: the folder (edFolder) and the log file name or pattern
	/// (edFile). Callers join them with a backslash.
	/// </summary>
	public class DlgBrowseW3Folder : Form
	{
		private System.Windows.Forms.Label lblFolder;
		/// <summary>
		/// Public so callers set the starting values and read the result directly. Setting Text
		/// fires OnTextChanged and so updates OK.
		/// </summary>
		public System.Windows.Forms.TextBox edFolder;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label lblFile;
		public System.Windows.Forms.TextBox edFile;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.ComponentModel.IContainer components = null;

		public DlgBrowseW3Folder()
		{
			InitializeComponent();
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			// The browser opens at the typed folder. Cancelling it keeps the text unchanged.
			folderBrowserDialog.SelectedPath = edFolder.Text;
			if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
				edFolder.Text = folderBrowserDialog.SelectedPath;
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			// OK needs only one field to be non-blank, so either value may be empty after OK.
			btnOK.Enabled = edFolder.Text.Trim().Length > 0 || edFile.Text.Trim().Length > 0;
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
			this.lblFolder = new System.Windows.Forms.Label();
			this.edFolder = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lblFile = new System.Windows.Forms.Label();
			this.edFile = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// lblFolder
			// 
			this.lblFolder.AutoSize = true;
			this.lblFolder.Location = new System.Drawing.Point(12, 15);
			this.lblFolder.Name = "lblFolder";
			this.lblFolder.TabIndex = 0;
			this.lblFolder.Text = "Log &folder:";
			// 
			// edFolder
			// 
			this.edFolder.Location = new System.Drawing.Point(12, 33);
			this.edFolder.Name = "edFolder";
			this.edFolder.Size = new System.Drawing.Size(300, 20);
			this.edFolder.TabIndex = 1;
			this.edFolder.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(318, 31);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "&Browse...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// lblFile
			// 
			this.lblFile.AutoSize = true;
			this.lblFile.Location = new System.Drawing.Point(12, 64);
			this.lblFile.Name = "lblFile";
			this.lblFile.TabIndex = 3;
			this.lblFile.Text = "Log file &name (wildcards allowed):";
			// 
			// edFile
			// 
			this.edFile.Location = new System.Drawing.Point(12, 82);
			this.edFile.Name = "edFile";
			this.edFile.Size = new System.Drawing.Size(381, 20);
			this.edFile.TabIndex = 4;
			this.edFile.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(237, 118);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(318, 118);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// DlgBrowseW3Folder
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(405, 153);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.edFile);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.edFolder);
			this.Controls.Add(this.lblFolder);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgBrowseW3Folder";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "W3C Log Location";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
