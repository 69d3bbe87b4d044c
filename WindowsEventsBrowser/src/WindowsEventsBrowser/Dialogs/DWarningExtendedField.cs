using System;
using System.Drawing;
using System.Windows.Forms;
using NSESMSettings.NSAdvancedSettings.NSEventBrowsers;

namespace WindowsEventsBrowser.Dialogs
{
    /// <summary>
    /// Warns that a query whose every condition is on an extended field searches the text of
    /// every event and can be slow. "Do not show this again" sets the ShowWarnQueryExtended
    /// setting to "0".
    /// </summary>
    public class DWarningExtendedField : Form
    {
        private CheckBox chkDontShow;

        public DWarningExtendedField()
        {
            Text = "Query on Extended Fields";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 130);

            PictureBox icon = new PictureBox();
            icon.Image = SystemIcons.Warning.ToBitmap();
            icon.SetBounds(12, 12, 32, 32);
            Label lbl = new Label();
            lbl.Text = "Every condition of this query is on an extended field. Extended fields are searched in the text of each event, so the query can take a long time on a large database.";
            lbl.SetBounds(54, 12, 334, 56);
            chkDontShow = new CheckBox();
            chkDontShow.Text = "Do not show this message again";
            chkDontShow.SetBounds(54, 72, 300, 20);
            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(313, 98, 75, 23);
            Controls.AddRange(new Control[] { icon, lbl, chkDontShow, btnOK });
            AcceptButton = btnOK;
            // Esc closes through the same OK button, and FormClosed runs on every way of closing,
            // so the checkbox is honoured however the dialog is dismissed.
            CancelButton = btnOK;
            FormClosed += new FormClosedEventHandler(DWarningExtendedField_FormClosed);
        }

        /// <summary>
        /// Runs after any close, including the title-bar close box, not only after OK.
        /// </summary>
        private void DWarningExtendedField_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (chkDontShow.Checked)
            {
                O_EventBrowsers._DObj["ShowWarnQueryExtended"] = "0";
                // The flush follows the assignment so that the flushed settings already carry "0".
                selmcrmi.ConfigMgr.FlushSettings();
            }
        }
    }
}
