/*
 * Builds in code a fixed-size modal dialog that asks whether the selected log's events are backed
 * up and then cleared, or cleared without a backup. The caller sets IsReadOnly before showing it
 * and reads Result once it closes. OK and Cancel close the dialog through their DialogResult
 * values, and Enter and Escape map to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EventBrowserUtils.UI.Dialogs
{
    /// <summary>
    /// Asks whether the events of the selected log/query are cleared, or backed up and then
    /// cleared (Result). Read-only users see the choice but cannot confirm it.
    /// </summary>
    public class DialogClearEvents : Form
    {
        /// <summary>
        /// Clear and ClearEvents share one value, so comparing Result with either name gives the
        /// same answer.
        /// </summary>
        public enum Action
        {
            /// <summary>Clear the events (without a backup).</summary>
            Clear,
            /// <summary>The name some browsers give Clear.</summary>
            ClearEvents = Clear,
            /// <summary>Back up the events, then clear them (no browser names it: their other branch).</summary>
            Backup
        }

        private RadioButton rbClear;
        private RadioButton rbBackup;
        private Label lblReadOnly;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Only the IsReadOnly setter updates the controls, so writing this field directly would
        /// leave OK enabled.
        /// </summary>
        private bool isReadOnly;

        public DialogClearEvents()
        {
            Text = "Clear Events";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 150);

            Label lbl = new Label();
            lbl.Text = "What do you want to do with the events of the selected log?";
            lbl.SetBounds(12, 12, 356, 20);
            rbBackup = new RadioButton();
            rbBackup.Text = "Back up the events to the backup database, then clear them";
            rbBackup.SetBounds(20, 36, 350, 20);
            // Backup starts checked, so a user who only presses Enter gets Backup.
            rbBackup.Checked = true;
            rbClear = new RadioButton();
            rbClear.Text = "Clear the events without a backup";
            rbClear.SetBounds(20, 60, 350, 20);
            lblReadOnly = new Label();
            lblReadOnly.Text = "You do not have the rights to clear events.";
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
            Controls.AddRange(new Control[] { lbl, rbBackup, rbClear, lblReadOnly, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                isReadOnly = value;
                // With OK disabled, a read-only user cannot close the dialog with an OK result.
                btnOK.Enabled = !value;
                lblReadOnly.Visible = value;
            }
        }

        public Action Result
        {
            // Any state other than Clear checked reports Backup, and Result is read from the radio
            // buttons even after Cancel.
            get { return rbClear.Checked ? Action.Clear : Action.Backup; }
        }
    }
}
