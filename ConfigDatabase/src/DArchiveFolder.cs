/*
 * Dialog page where the user picks the folder and file name of the internal database connection
 * that stores archived events. On Load it calls DBaseMgr.AdjustDbPath, copies
 * DbConnsMgr.MainInternalDbConn into the two text boxes and clears the dirty flag. After that,
 * typing in either box or picking a folder with Browse marks the page dirty. When the base page
 * asks for validation, the folder must exist and the name must not be blank. On save, the edited
 * values are written back into the same connection object, which is reassigned to DbConnsMgr, and
 * a service restart prompt follows unless the page is read-only.
 */
namespace ConfigDatabase
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using CommonUtils;
    using DLib.Misc;
    using selmcrmi;
    using selmcrmi.DbConnections;

    public partial class DArchiveFolder : CommonUtils.PropertyPage.PropertyPageBase
    {
        /// <summary>
        /// Connection object taken from DbConnsMgr in Load and changed in SaveData, so Load has to
        /// run before any save.
        /// </summary>
        private DbConnInfo fileConnection;

        public DArchiveFolder()
          : base()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
        }

        private bool DArchiveFolder_ValidateData()
        {
            // The folder is checked before the name, so only the first failing field is reported
            // and given focus.
            if (!Directory.Exists(this.textBoxPath.Text.Trim()))
            {
                CommonUtils.MsgBox.Show(Properties.Resources.DirectoryDontExist, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                this.textBoxPath.Focus();
                return false;
            }

            if (this.textBoxFilename.Text.Trim() == string.Empty)
            {
                CommonUtils.MsgBox.Show(Properties.Resources.InvalidFileName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                this.textBoxFilename.Focus();
                return false;
            }

            return true;
        }

        private void DArchiveFolder_SaveData(bool isNew, CommonUtils.PropertyPage.PropertyPageBase sender)
        {
            this.fileConnection.DbName = this.textBoxFilename.Text;

            // Keeps the stored path ending in a backslash: C:\Archive is saved as C:\Archive\,
            // while C:\Archive\ is kept as typed.
            if (!this.textBoxPath.Text.EndsWith(@"\"))
            {
                this.fileConnection.Path = this.textBoxPath.Text + @"\";
            }
            else
            {
                this.fileConnection.Path = textBoxPath.Text;
            }

            DbConnsMgr.MainInternalDbConn = this.fileConnection;

            if (!this.IsReadOnly)
            {
                DRestartService dlg = new DRestartService();
                dlg.ShowDialog();
            }
        }

        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxPath.Text = this.folderBrowserDialog.SelectedPath;
            }
        }

        private void textBoxPath_TextChanged(object sender, System.EventArgs e)
        {
            this.IsDirty = true;
        }

        private void DArchiveFolder_Load(object sender, System.EventArgs e)
        {
            DBaseMgr.AdjustDbPath();

            this.fileConnection = DbConnsMgr.MainInternalDbConn;
            this.textBoxPath.Text = this.fileConnection.Path;
            this.textBoxFilename.Text = this.fileConnection.DbName;
            this.textBoxFilename.Focus();

            this.Text = ConfigDatabase.Properties.Resources.TitleArchive;
            // Cleared last because filling the text boxes above fires their TextChanged handlers,
            // which set the flag to true.
            this.IsDirty = false;
        }

        private void txtBoxFilename_TextChanged(object sender, System.EventArgs e)
        {
            this.IsDirty = true;
        }

        private System.Windows.Forms.TabPage tabPageGeneral;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader;
        private System.Windows.Forms.Label labelPath;

        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox textBoxPath;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxFilename;
    }
}
