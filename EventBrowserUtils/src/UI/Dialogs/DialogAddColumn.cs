using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EventBrowserUtils.UI.Dialogs
{
    /// <summary>
    /// Names a new report column of an HTML template, or renames OldColumn. A name already in
    /// Columns (other than OldColumn) is refused.
    /// </summary>
    public class DialogAddColumn : Form
    {
        private TextBox txtName;
        private Button btnOK;
        private Button btnCancel;
        private List<string> columns = new List<string>();
        private string oldColumn = "";

        public DialogAddColumn()
        {
            Text = "Report Column";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 95);

            Label lbl = new Label();
            lbl.Text = "Column name:";
            lbl.SetBounds(12, 15, 90, 18);
            txtName = new TextBox();
            txtName.SetBounds(105, 12, 203, 20);
            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.SetBounds(152, 60, 75, 23);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(233, 60, 75, 23);
            Controls.AddRange(new Control[] { lbl, txtName, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public List<string> Columns
        {
            get { return columns; }
            // A null list is replaced by an empty one, so the check on OK always has a list to
            // walk.
            set { columns = value ?? new List<string>(); }
        }

        public string OldColumn
        {
            get { return oldColumn; }
            set { oldColumn = value ?? ""; }
        }

        public string ColumnName
        {
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = ColumnName;
            // An empty or blank name does nothing and the dialog stays open.
            if (name.Length == 0)
                return;
            foreach (string column in columns)
            {
                // Case-insensitive; a name equal to OldColumn passes, so a rename that changes
                // only case is accepted, e.g. "Host" to "host".
                if (string.Compare(column, name, true) == 0 && string.Compare(column, oldColumn, true) != 0)
                {
                    CommonUtils.MsgBox.Show(this, "A column with this name already exists.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // Setting DialogResult closes the modal form; the OK button has no DialogResult of its
            // own so a refused name keeps the dialog open.
            DialogResult = DialogResult.OK;
        }
    }
}
