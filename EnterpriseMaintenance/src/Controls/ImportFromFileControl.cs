using System;
using System.IO;
using System.Windows.Forms;
using EnterpriseMaintenance.Properties;

namespace EnterpriseMaintenance.Controls
{
    /// <summary>
    /// The folder whose archives an import job reads (DNewJobWizard, DJobProperties); the
    /// counterpart of ExportToFileControl.
    /// </summary>
    public class ImportFromFileControl : UserControl
    {
        private Label lblFolder;
        private TextBox edImportFolder;
        private Button btnImportBrowse;
        private FolderBrowserDialog folderBrowserDialog;

        public ImportFromFileControl()
        {
            InitializeComponent();
        }

        public string FolderPath
        {
            // Trimmed, so spaces typed around a path do not make Directory.Exists fail; the setter
            // stores the text as given.
            get { return edImportFolder.Text.Trim(); }
            set { edImportFolder.Text = value; }
        }

        public event EventHandler DataChanged;

        public bool ValidateData()
        {
            // An empty or blank path fails too: the user is warned and the field gets focus.
            if (!Directory.Exists(FolderPath))
            {
                CommonUtils.MsgBox.Show(this, Resources.PathDoesntExist, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edImportFolder.Focus();
                return false;
            }
            return true;
        }

        private void OnChange()
        {
            if (DataChanged != null)
                DataChanged(this, null);
        }

        private void btnImportBrowse_Click(object sender, EventArgs e)
        {
            // The browser opens at the folder typed so far; an OK choice goes through FolderPath
            // and so raises DataChanged.
            folderBrowserDialog.SelectedPath = FolderPath;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                FolderPath = folderBrowserDialog.SelectedPath;
        }

        private void edImportFolder_TextChanged(object sender, EventArgs e)
        {
            OnChange();
        }

        private void InitializeComponent()
        {
            this.lblFolder = new Label();
            this.edImportFolder = new TextBox();
            this.btnImportBrowse = new Button();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.SuspendLayout();
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(-3, 0);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.TabIndex = 0;
            this.lblFolder.Text = "&Import the archive files (*.exp) of this folder:";
            this.edImportFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edImportFolder.Location = new System.Drawing.Point(0, 16);
            this.edImportFolder.Name = "edImportFolder";
            this.edImportFolder.Size = new System.Drawing.Size(379, 20);
            this.edImportFolder.TabIndex = 1;
            this.edImportFolder.TextChanged += new EventHandler(this.edImportFolder_TextChanged);
            this.btnImportBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnImportBrowse.Location = new System.Drawing.Point(304, 42);
            this.btnImportBrowse.Name = "btnImportBrowse";
            this.btnImportBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnImportBrowse.TabIndex = 2;
            this.btnImportBrowse.Text = "&Browse...";
            this.btnImportBrowse.UseVisualStyleBackColor = true;
            this.btnImportBrowse.Click += new EventHandler(this.btnImportBrowse_Click);
            this.folderBrowserDialog.Description = "Import the archive files of this folder";
            this.folderBrowserDialog.ShowNewFolderButton = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnImportBrowse);
            this.Controls.Add(this.edImportFolder);
            this.Controls.Add(this.lblFolder);
            this.Name = "ImportFromFileControl";
            this.Size = new System.Drawing.Size(379, 74);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
