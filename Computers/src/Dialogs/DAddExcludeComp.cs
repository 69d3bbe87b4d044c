using System;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;

namespace Computers.Dialogs
{
	/// <summary>Asks for the name of a computer that the domain sync must not add (DEditSyncProperties).</summary>
	public class DAddExcludeComp : Form
	{
		private Label lblName;
		private TextBox edName;
		private Button btnOK;
		private Button btnCancel;

		public DAddExcludeComp()
		{
			lblName = new Label();
			lblName.Text = "&Computer name:";
			lblName.Location = new Point(12, 15);
			lblName.AutoSize = true;
			edName = new TextBox();
			edName.Location = new Point(110, 12);
			edName.Size = new Size(200, 20);
			btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.Location = new Point(154, 45);
			// OK has no DialogResult of its own: btnOK_Click sets it only after the name check, so
			// Enter through AcceptButton is checked too.
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel = new Button();
			btnCancel.Text = "Cancel";
			btnCancel.Location = new Point(235, 45);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { lblName, edName, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(322, 80);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Exclude Computer";
		}

		/// <summary>The computer name typed (trimmed).</summary>
		public string EventSource
		{
			// Trimmed on every read, so callers never see surrounding spaces.
			get { return edName.Text.Trim(); }
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Empty or whitespace-only names keep the dialog open.
			if (EventSource.Length == 0)
			{
				MsgBox.Show("Type the name of the computer.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
