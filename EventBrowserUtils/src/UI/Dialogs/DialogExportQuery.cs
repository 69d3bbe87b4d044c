using System;
using System.Drawing;
using System.Windows.Forms;

namespace EventBrowserUtils.UI.Dialogs
{
    /// <summary>
    /// Asks for the CSV file that the current query's events are exported to (Filename; "" when
    /// none was given). DialogRunExport then writes it.
    /// </summary>
    public class DialogExportQuery : Form
    {
        private TextBox txtFile;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        public DialogExportQuery()
        {
            Text = "Export Query";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 100);

            Label lbl = new Label();
            lbl.Text = "Export the events of the current query to file (CSV):";
            lbl.SetBounds(12, 12, 396, 18);
            txtFile = new TextBox();
            txtFile.SetBounds(12, 34, 315, 20);
            btnBrowse = new Button();
            btnBrowse.Text = "Browse...";
            btnBrowse.SetBounds(333, 32, 75, 23);
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            btnOK = new Button();
            btnOK.Text = "Export";
            // Export closes with OK even when the box is empty. The caller has to check Filename
            // for "".
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(252, 68, 75, 23);
            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(333, 68, 75, 23);
            Controls.AddRange(new Control[] { lbl, txtFile, btnBrowse, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public string Filename
        {
            // Trimmed, so a box holding only spaces reads as "".
            get { return txtFile.Text.Trim(); }
            set { txtFile.Text = value; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                // DefaultExt adds .csv when the chosen name has no extension.
                dlg.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                dlg.DefaultExt = "csv";
                // The current text seeds the save dialog. The box changes only when the user
                // confirms.
                dlg.FileName = txtFile.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dlg.FileName;
            }
        }
    }
}
