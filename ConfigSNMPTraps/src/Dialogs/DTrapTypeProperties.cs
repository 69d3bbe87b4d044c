using System;
using System.Windows.Forms;
using CommonUtils;
using selmcrmi.SnmpInfo;

namespace ConfigSNMPTraps.Dialogs
{
	/// <summary>
	/// A specific trap type (trap OID, number, name, description) for DSNMPTrapsProperties. OK writes
	/// the fields into Traptype; OID and number identify the type, so an edited type keeps them.
	/// </summary>
	public class DTrapTypeProperties : Form
	{
		private TextBox edTrapOid = new TextBox();
		private TextBox edValue = new TextBox();
		private TextBox edName = new TextBox();
		private TextBox edDescription = new TextBox();

		/// <summary>
		/// Must be set before the dialog loads; both new and edited types are written into it.
		/// </summary>
		public SnmpTrapType Traptype { get; set; }
		public bool IsEdit { get; set; }
		/// <summary>
		/// Needed only for a new type, for the duplicate check.
		/// </summary>
		public SnmpTrapTypes SnmpTrapTypes { get; set; }

		public DTrapTypeProperties()
		{
			Text = "Trap Type Properties";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(360, 200);
			AddRow("Trap &OID:", edTrapOid, 10, 255);
			AddRow("&Value:", edValue, 40, 80);
			AddRow("&Name:", edName, 70, 255);
			AddRow("&Description:", edDescription, 100, 255);
			edDescription.Multiline = true;
			edDescription.Height = 50;
			Button btnOK = new Button { Text = "OK", Left = 194, Top = 166, Width = 75 };
			Button btnCancel = new Button { Text = "Cancel", Left = 275, Top = 166, Width = 75, DialogResult = DialogResult.Cancel };
			btnOK.Click += btnOK_Click;
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Load += delegate
			{
				edTrapOid.Text = Traptype.TrapOid;
				// A new type starts with an empty number rather than a prefilled default.
				edValue.Text = IsEdit ? Traptype.Value.ToString() : "";
				edName.Text = Traptype.Name;
				edDescription.Text = Traptype.Description;
				// OID and number identify the type, so an edited type cannot change them.
				edTrapOid.ReadOnly = edValue.ReadOnly = IsEdit;
			};
		}

		private void AddRow(string label, TextBox box, int top, int width)
		{
			Controls.Add(new Label { Text = label, Left = 10, Top = top + 4, Width = 85 });
			box.SetBounds(95, top, width, 20);
			Controls.Add(box);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			int value;
			// The number may be any int, negative included; the description may be empty.
			if (edTrapOid.Text.Trim().Length == 0 || !int.TryParse(edValue.Text.Trim(), out value) || edName.Text.Trim().Length == 0)
			{
				MsgBox.Show("Enter the trap OID, the type's number and its name.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// A new type is refused when its trap OID and number pair already exists.
			if (!IsEdit && SnmpTrapTypes.GetTrapType(edTrapOid.Text.Trim(), value) != null)
			{
				MsgBox.Show("This trap OID already has a type with this number.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			Traptype.TrapOid = edTrapOid.Text.Trim();
			Traptype.Value = value;
			Traptype.Name = edName.Text.Trim();
			Traptype.Description = edDescription.Text.Trim();
			DialogResult = DialogResult.OK;
		}
	}
}
