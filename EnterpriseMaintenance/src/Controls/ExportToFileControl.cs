/*
 * Collects an export folder and an event age period, checks both in ValidateData, and merges
 * changes from the text box, the browse dialog and the nested period control into one DataChanged
 * event. Callers read FolderPath and Hours once ValidateData returns true.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EnterpriseMaintenance.Properties;

namespace EnterpriseMaintenance.Controls
{
    public partial class ExportToFileControl : UserControl
    {
        public ExportToFileControl()
        {
            InitializeComponent();
        }

        public string FolderPath
        {
            // The text is trimmed on read, so spaces the user typed never reach Directory.Exists
            // or callers; the setter stores the value as given.
            get { return edExportFolder.Text.Trim(); }
            set { edExportFolder.Text = value; }
        }

        public int Hours
        {
            get { return maintenancePeriodControl.Hours; }
            set { maintenancePeriodControl.Hours = value; }
        }

        public bool ValidateData()
        {
            // The folder is checked first, and a failure here returns early, so the user sees at
            // most one warning.
            if (!Directory.Exists(FolderPath))
            {
                CommonUtils.MsgBox.Show(this, Resources.PathDoesntExist, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edExportFolder.Focus();
                return false;
            }

            if (!maintenancePeriodControl.ValidateData())
                return false;
            
            return true;
        }

        private void btnExportBrowse_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.SelectedPath = FolderPath;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                FolderPath = folderBrowserDialog.SelectedPath;
                // Assigning FolderPath also raises TextChanged when the text differs, so
                // subscribers may get DataChanged twice.
                OnChange();
            }
        }

        public event EventHandler DataChanged;
        void OnChange()
        {
            if (DataChanged != null)
                DataChanged(this, null);
        }

        private void edExportFolder_TextChanged(object sender, EventArgs e)
        {
            OnChange();
        }

        private void maintenancePeriodControl_DataChanged(object sender, EventArgs e)
        {
            OnChange();
        }
    }
}
