using System;
using System.Windows.Forms;

namespace EnterpriseMaintenance.Controls {
    /// <summary>
    /// Control for specifying parameters of DeleteEvents job.
    /// </summary>
    public partial class DeleteJobControl : UserControl {
        public DeleteJobControl() {
            InitializeComponent();
        }
        /// <summary>
        /// Gets or sets whether to delete events from backup database.
        /// </summary>
        public bool UseBackupDb {
            // A false value means events are deleted from the main database.
            get { return rbBackupDatabase.Checked; }
            set { rbBackupDatabase.Checked = value; }
        }

        /// <summary>
        /// Fires when any settings are changed.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Gets or sets number of hours.
        /// </summary>
        public int Hours {
            get { return maintenancePeriodControl.Hours; }
            set { maintenancePeriodControl.Hours = value; }
        }

        /// <summary>
        /// DataChanged is raised with null event args, so handlers must not read e.
        /// </summary>
        private void OnChange() {
            if (DataChanged != null) DataChanged(this, null);
        }


        /// <summary>
        /// Validates input data.
        /// </summary>
        /// <returns>True if data is valid; otherwise false.</returns>
        public bool ValidateData() {
            return maintenancePeriodControl.ValidateData();
        }

        /// <summary>
        /// Switching databases raises CheckedChanged on both radio buttons, one unchecking and one
        /// checking, so subscribers receive DataChanged twice for a single switch.
        /// </summary>
        private void rbMainDatabase_CheckedChanged(object sender, EventArgs e) {
            OnChange();
        }

        private void rbBackupDatabase_CheckedChanged(object sender, EventArgs e) {
            OnChange();
        }

        private void maintenancePeriodControl_DataChanged(object sender, EventArgs e) {
            OnChange();
        }
    }
}
