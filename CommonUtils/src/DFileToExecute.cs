using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// Asks for the file an action runs and its parameters.
	/// </summary>
	public class DFileToExecute : Form
	{
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.TextBox edFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label lblParameters;
		private System.Windows.Forms.TextBox edParameters;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// The dialog does not require an existing file, so any path typed or picked is accepted.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.ComponentModel.IContainer components = null;

		public DFileToExecute()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Path of the file to run ("" for none).
		/// </summary>
		public string SelectedFile
		{
			// Whitespace-only input reads as "".
			get { return edFile.Text.Trim(); }
			set { edFile.Text = value; }
		}

		public string SelectedFileParameters
		{
			get { return edParameters.Text.Trim(); }
			set { edParameters.Text = value; }
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			// Opens at the path already typed.
			openFileDialog.FileName = edFile.Text;
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				edFile.Text = openFileDialog.FileName;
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
			this.lblFile = new System.Windows.Forms.Label();
			this.edFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lblParameters = new System.Windows.Forms.Label();
			this.edParameters = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// lblFile
			// 
			this.lblFile.AutoSize = true;
			this.lblFile.Location = new System.Drawing.Point(12, 15);
			this.lblFile.Name = "lblFile";
			this.lblFile.TabIndex = 0;
			this.lblFile.Text = "&File to execute:";
			// 
			// edFile
			// 
			this.edFile.Location = new System.Drawing.Point(12, 33);
			this.edFile.Name = "edFile";
			this.edFile.Size = new System.Drawing.Size(300, 20);
			this.edFile.TabIndex = 1;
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
			// lblParameters
			// 
			this.lblParameters.AutoSize = true;
			this.lblParameters.Location = new System.Drawing.Point(12, 64);
			this.lblParameters.Name = "lblParameters";
			this.lblParameters.TabIndex = 3;
			this.lblParameters.Text = "&Parameters:";
			// 
			// edParameters
			// 
			this.edParameters.Location = new System.Drawing.Point(12, 82);
			this.edParameters.Name = "edParameters";
			this.edParameters.Size = new System.Drawing.Size(381, 20);
			this.edParameters.TabIndex = 4;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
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
			// openFileDialog
			// 
			this.openFileDialog.CheckFileExists = false;
			this.openFileDialog.Filter = "Programs (*.exe;*.bat;*.cmd)|*.exe;*.bat;*.cmd|All files (*.*)|*.*";
			// 
			// DFileToExecute
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(405, 153);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.edParameters);
			this.Controls.Add(this.lblParameters);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.edFile);
			this.Controls.Add(this.lblFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DFileToExecute";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "File to Execute";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
