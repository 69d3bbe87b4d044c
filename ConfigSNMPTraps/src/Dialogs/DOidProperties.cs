using System;
using System.Windows.Forms;
using CommonUtils;
using selmcrmi.SnmpInfo;

namespace ConfigSNMPTraps.Dialogs
{
	/// <summary>
	/// Name and number of one OID of the tree (DSNMPTrapsProperties: add under ParentOid, or edit
	/// SnmpOid). A new OID is ParentOid.Oid + "." + number; an existing one keeps its number.
	/// </summary>
	public class DOidProperties : Form
	{
		private TextBox edName = new TextBox();
		private TextBox edNumber = new TextBox();

		/// <summary>
		/// When true the caller must set ParentOid; when false, SnmpOid is the OID edited in place.
		/// </summary>
		public bool IsNew { get; set; }
		public SnmpOid ParentOid { get; set; }
		public SnmpOid SnmpOid { get; set; }

		public DOidProperties()
		{
			Text = "OID Properties";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(320, 110);
			Controls.Add(new Label { Text = "&Name:", Left = 10, Top = 14, Width = 70 });
			edName.SetBounds(85, 10, 225, 20);
			Controls.Add(edName);
			Controls.Add(new Label { Text = "N&umber:", Left = 10, Top = 44, Width = 70 });
			edNumber.SetBounds(85, 40, 80, 20);
			Controls.Add(edNumber);
			Button btnOK = new Button { Text = "OK", Left = 154, Top = 76, Width = 75 };
			Button btnCancel = new Button { Text = "Cancel", Left = 235, Top = 76, Width = 75, DialogResult = DialogResult.Cancel };
			btnOK.Click += btnOK_Click;
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Load += delegate
			{
				if (!IsNew && SnmpOid != null)
				{
					edName.Text = SnmpOid.Name;
					// The number is the part after the last dot, e.g. "1.3.6.1.4" gives "4".
					edNumber.Text = SnmpOid.Oid.Substring(SnmpOid.Oid.LastIndexOf('.') + 1);
				}
				// An existing OID keeps its number, so only a new one can type it.
				edNumber.ReadOnly = !IsNew;
			};
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			uint number;
			if (edName.Text.Trim().Length == 0)
			{
				MsgBox.Show("Enter a name for the OID.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (IsNew)
			{
				// uint.TryParse turns away negative and non-numeric input.
				if (!uint.TryParse(edNumber.Text.Trim(), out number))
				{
					MsgBox.Show("Enter the OID's number (0 or more).", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				string oid = ParentOid.Oid + "." + number;
				// A number already used under the parent is refused.
				if (ParentOid.LookupOid(oid) != null)
				{
					MsgBox.Show("This OID already exists.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				SnmpOid = new SnmpOid();
				SnmpOid.Oid = oid;
				// Only ParentObj is set here; the caller receives the new object through SnmpOid.
				SnmpOid.ParentObj = ParentOid;
			}
			// For an existing OID only the name changes.
			SnmpOid.Name = edName.Text.Trim();
			DialogResult = DialogResult.OK;
		}
	}
}
