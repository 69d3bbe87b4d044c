using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using selmcrmi.DbStructure;

namespace Computers
{
	/// <summary>
	/// Picks the Windows event logs collected from a computer (DComputerProperties): the logs of
	/// DbStructureInfo with a check box each; SelectedLogs in and out (log ids).
	/// </summary>
	public class DSelectEvtLog : Form
	{
		private List<Guid> selectedLogs = new List<Guid>();
		private CheckedListBox lstLogs;
		private Button btnOK;
		private Button btnCancel;

		public DSelectEvtLog()
		{
			lstLogs = new CheckedListBox();
			lstLogs.Location = new Point(12, 12);
			lstLogs.Size = new Size(280, 230);
			lstLogs.CheckOnClick = true;
			btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.Location = new Point(136, 252);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel = new Button();
			btnCancel.Text = "Cancel";
			btnCancel.Location = new Point(217, 252);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { lstLogs, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(304, 287);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Select Event Logs";
			Load += new EventHandler(DSelectEvtLog_Load);
		}

		/// <summary>Ids of the checked logs.</summary>
		public List<Guid> SelectedLogs
		{
			get { return selectedLogs; }
			set { selectedLogs = new List<Guid>(value); }
		}

		/// <summary>Whether a custom log was created here (this picker creates none).</summary>
		public bool CustomLogAdded
		{
			get { return false; }
		}

		private void DSelectEvtLog_Load(object sender, EventArgs e)
		{
			lstLogs.Items.Clear();
			ArrayList logs = new DbStructureInfo().GetLogTablesInfo(LogType.EventLog);
			foreach (LogTableInfo info in logs)
				lstLogs.Items.Add(info, selectedLogs.Contains(info.Id));
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			selectedLogs = new List<Guid>();
			foreach (LogTableInfo info in lstLogs.CheckedItems)
				selectedLogs.Add(info.Id);
			DialogResult = DialogResult.OK;
		}
	}
}
