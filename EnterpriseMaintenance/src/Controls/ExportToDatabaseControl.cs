using System;
using System.Windows.Forms;

namespace EnterpriseMaintenance.Controls
{
    /// <summary>
    /// Class of the "Export to Database" tab page UI.
    /// </summary>
    public partial class ExportToDatabaseControl : UserControl
    {
        public ExportToDatabaseControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets database name.
        /// </summary>
        /// <value>Database name.</value>
        public string DatabaseName
        {
            get
            {
                return edDatabase.Text.Trim();
            }
            set
            {
                edDatabase.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets hours.
        /// </summary>
        /// <value>Hours.</value>
        public int Hours
        {
            get
            {
                // The designer default of 168 hours is 7 × 24, one week.
                return maintenancePeriodControl.Hours;
            }
            set
            {
                maintenancePeriodControl.Hours = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether export to backup database.
        /// </summary>
        /// <value>
        /// <c>true</c> if export to backup database; otherwise, <c>false</c>.
        /// </value>
        public bool ExportToBackupDatabase
        {
            get
            {
                return rbBackupDatabase.Checked;
            }
            set
            {
                rbBackupDatabase.Checked = value;
                // Unchecking one radio button does not check the other, so both are set to keep
                // exactly one selected.
                rbOtherDatabase.Checked = !value;
            }
        }

        /// <summary>
        /// Handles the Load event of the ExportToDatabaseControl control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void ExportToDatabaseControl_Load(object sender, EventArgs e)
        {
            // DatabaseName is trimmed, so a whitespace-only name also falls back to the backup
            // database name.
            if (DatabaseName.Length == 0)
            {
                DatabaseName = EntMaintenancePage.BackupDatabaseName;
            }
            UpdateState();
        }

        public event EventHandler DataChanged;

        /// <summary>
        /// Updates the state.
        /// </summary>
        private void UpdateState()
        {
            // The name box is editable only while another database is chosen.
            edDatabase.Enabled = rbOtherDatabase.Checked;
        }

        /// <summary>
        /// Validates the data.
        /// </summary>
        /// <returns><c>true</c> if all fields are valid, else <c>false</c>.</returns>
        public bool ValidateData()
        {
            // Validate database name
            bool bValidated = !rbOtherDatabase.Checked || (DatabaseName.Length != 0);
            // A name is required only for another database; a whitespace-only entry fails because
            // it is trimmed.
            if (!bValidated)
            {
                CommonUtils.MsgBox.Show(Properties.Resources.InvalidDatabaseName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edDatabase.Focus();
                return false;
            }

            // Validate maintenance duration timespan
            bValidated = maintenancePeriodControl.ValidateData();
            // This runs only after the name check passes, so at most one warning is shown.
            if (!bValidated)
            {
                return false;
            }

            return true;
        }

        private void OnChange()
        {
            // Handlers receive null EventArgs and must not read it.
            if (DataChanged != null) DataChanged(this, null);
        }

        private void edDatabase_TextChanged(object sender, EventArgs e)
        {
            OnChange();
        }

        private void rbBackupDatabase_CheckedChanged(object sender, EventArgs e)
        {
            // Switching the choice raises CheckedChanged on both buttons, so DataChanged fires
            // twice.
            OnChange();
            UpdateState();
        }

        private void rbOtherDatabase_CheckedChanged(object sender, EventArgs e)
        {
            OnChange();
            UpdateState();
        }

        private void maintenancePeriodControl_DataChanged(object sender, EventArgs e)
        {
            OnChange();
        }
    }
}
