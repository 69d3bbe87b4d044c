using System;
using System.Drawing;
using System.Windows.Forms;
using RuleEvaluation.Helpers;

namespace RuleEvaluation.Forms
{
    /// <summary>
    /// Asks for an SNMP OID to use as an extended tag of a trap (ExtendedTagsControl adds it to
    /// its list): the OID is both the tag's name and its id.
    /// </summary>
    public class SnmpOidForm : Form
    {
        private Label lblOid;
        private TextBox tbOid;
        private Button btnOK;
        private Button btnCancel;

        public SnmpOidForm()
        {
            this.lblOid = new Label();
            this.tbOid = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.lblOid.AutoSize = true;
            this.lblOid.Location = new Point(12, 15);
            this.lblOid.Text = "OID:";
            this.tbOid.Location = new Point(60, 12);
            this.tbOid.Size = new Size(240, 20);
            this.btnOK.Location = new Point(144, 44);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(225, 44);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // btnOK has no DialogResult of its own, so Enter and clicks both go through
            // btnOK_Click and its empty-OID check.
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(314, 78);
            this.Controls.Add(this.lblOid);
            this.Controls.Add(this.tbOid);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SNMP OID";
        }

        /// <summary>
        /// Builds a new item from the trimmed text on every read, with the same OID as name and id.
        /// Read it after the dialog returns OK.
        /// </summary>
        public ExtendedTagItem ExtendedTagItem
        {
            get
            {
                string oid = tbOid.Text.Trim();
                return new ExtendedTagItem { TagName = oid, TagID = oid };
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty: the dialog stays open and focus goes back to
            // the box.
            if (tbOid.Text.Trim().Length == 0)
            {
                tbOid.Focus();
                return;
            }
            // Setting DialogResult closes the modal form with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
