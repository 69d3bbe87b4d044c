using System;
using System.Drawing;
using System.Windows.Forms;

namespace EventBrowserUtils.UI.Dialogs
{
    /// <summary>
    /// Asks which events of the selected log/query are backed up (moved to the backup database):
    /// all of them, or those older than a number of days. OlderThan is in hours (0 = all), as
    /// ImportExportSettings.CreateBackupJob takes it.
    /// </summary>
    public class DialogBackupEvents : Form
    {
        private RadioButton rbAll;
        private RadioButton rbOlder;
        private NumericUpDown numDays;
        private Label lblReadOnly;
        private Button btnOK;
        private Button btnCancel;
        private bool isReadOnly;

        public DialogBackupEvents()
        {
            Text = "Backup Events";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 150);

            Label lbl = new Label();
            lbl.Text = "Move events of the selected log to the backup database:";
            lbl.SetBounds(12, 12, 356, 20);
            rbAll = new RadioButton();
            rbAll.Text = "All events";
            rbAll.SetBounds(20, 36, 300, 20);
            rbOlder = new RadioButton();
            rbOlder.Text = "Events older than (days):";
            rbOlder.SetBounds(20, 60, 170, 20);
            // The dialog opens on "older than", which is why numDays starts out enabled.
            rbOlder.Checked = true;
            numDays = new NumericUpDown();
            // 1 to 3650 days gives OlderThan values of 24 to 87600 hours. This keeps 0 reserved
            // for "all events".
            numDays.Minimum = 1;
            numDays.Maximum = 3650;
            numDays.Value = 30;
            numDays.SetBounds(195, 60, 70, 20);
            // numDays only counts when rbOlder is checked, so it is disabled while "All events" is
            // chosen.
            rbOlder.CheckedChanged += delegate { numDays.Enabled = rbOlder.Checked; };
            lblReadOnly = new Label();
            lblReadOnly.Text = "You do not have the rights to back up events.";
            lblReadOnly.ForeColor = Color.DarkRed;
            lblReadOnly.SetBounds(12, 88, 356, 18);
            lblReadOnly.Visible = false;
            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(212, 115, 75, 23);
            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(293, 115, 75, 23);
            Controls.AddRange(new Control[] { lbl, rbAll, rbOlder, numDays, lblReadOnly, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                isReadOnly = value;
                // Disabling OK is the only block. Enter (the AcceptButton) then does nothing, and
                // Cancel still closes the dialog.
                btnOK.Enabled = !value;
                lblReadOnly.Visible = value;
            }
        }

        /// <summary>Age limit in hours; 0 = every event.</summary>
        public int OlderThan
        {
            // Example: 30 days gives 720 hours.
            get { return rbAll.Checked ? 0 : (int)numDays.Value * 24; }
        }
    }
}
