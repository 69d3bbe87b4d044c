using System;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using selmcrmi.ProfilesSettings;

namespace ScanningProfiles
{
	/// <summary>
	/// Edits an action profile: its name and its actions (ActionsControl). The callers read
	/// ProfileName and the public actionsControl after OK and store the profile themselves.
	/// </summary>
	public class DEditActionProfile : Form
	{
		private Label lblName;
		private TextBox edName;
		/// <summary>
		/// Public so callers can read the edited actions after OK.
		/// </summary>
		public ActionsControl actionsControl;
		private Button btnOK;
		private Button btnCancel;
		private CalvaTro.IFramework framework;

		public DEditActionProfile()
		{
			this.lblName = new Label();
			this.edName = new TextBox();
			this.actionsControl = new ActionsControl();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.lblName.AutoSize = true;
			this.lblName.Location = new Point(12, 15);
			this.lblName.Text = Properties.Resources.ActionProfile + ":";
			// The name box and the actions control stretch with the form; the buttons stay at the
			// bottom right.
			this.edName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.edName.Location = new Point(100, 12);
			this.edName.Size = new Size(332, 20);
			this.actionsControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.actionsControl.Location = new Point(12, 42);
			this.actionsControl.Size = new Size(420, 250);
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(276, 302);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			// btnOK has no DialogResult, so OK and Enter pass through btnOK_Click, which rejects
			// an empty name.
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(357, 302);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(444, 336);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.edName);
			this.Controls.Add(this.actionsControl);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Properties.Resources.ActionProfile;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public CalvaTro.IFramework Framework
		{
			get { return framework; }
			set { framework = value; }
		}

		public string ProfileName
		{
			// Trimmed, so a name of only spaces reads as empty.
			get { return this.edName.Text.Trim(); }
		}

		/// <summary>null starts a new profile (name "New Action Profile", archive on).</summary>
		public void Initialize(ActionProfile profile)
		{
			this.edName.Text = profile != null ? profile.Name : Properties.Resources.NewActionProfile;
			this.actionsControl.Initialize(profile);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// An empty or whitespace-only name keeps the dialog open with focus on the name box.
			if (ProfileName.Length == 0)
			{
				MsgBox.Show(Properties.Resources.InvalidProfileName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.edName.Focus();
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
