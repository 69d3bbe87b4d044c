using System;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using selmcrmi.DbStructure;

namespace ConfigCustomLogs
{
	/// <summary>
	/// Asks for the name of a custom event log (AddLog adds it to the logs trees).
	/// OK needs a name that no known log has.
	/// </summary>
	public class DNewCustomLog : Form
	{
		private Label lblLogName;
		private TextBox edLogName;
		private Button btnOK;
		private Button btnCancel;

		public DNewCustomLog()
		{
			this.lblLogName = new Label();
			this.edLogName = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.lblLogName.AutoSize = true;
			this.lblLogName.Location = new Point(12, 15);
			this.lblLogName.Text = "Log name:";
			this.edLogName.Location = new Point(80, 12);
			this.edLogName.Size = new Size(220, 20);
			this.btnOK.Location = new Point(144, 44);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(225, 44);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(314, 78);
			this.Controls.Add(this.lblLogName);
			this.Controls.Add(this.edLogName);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "New Custom Log";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public string LogName
		{
			get { return this.edLogName.Text.Trim(); }
			set { this.edLogName.Text = value; }
		}

		/// <summary>
		/// Asks for a name and files the new custom log in both trees (logs and filters). Null when
		/// the dialog is cancelled.
		/// </summary>
		public static LogTableInfo AddLog()
		{
			DNewCustomLog dlg = new DNewCustomLog();
			if (dlg.ShowDialog() != DialogResult.OK)
				return null;
			LogTableInfo info = new LogTableInfo();
			info.DisplayString = "";
			info.LogName = dlg.LogName;
			info.Type = LogType.custom;
			info.TableName = "CUSTOM_LOGS";
			// The new index is one more than the highest index in use by either custom logs or
			// type 8, so the two kinds share one index range. With maxima 4 and 7 the new log gets 8.
			info.Index = Math.Max(DbStructureInfo.GetMaxIndexForType(info.Type), DbStructureInfo.GetMaxIndexForType((LogType)8)) + 1;
			DbStructureInfo.AddLogTableInfo(info);
			CustomLogsFilters.AddCustomLogFilter(info.LogName);
			return info;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (LogName.Length == 0)
			{
				this.edLogName.Focus();
				return;
			}
			if (DbStructureInfo.GetLogIdFromName(LogName) != Guid.Empty)
			{
				MsgBox.Show(ScanningProfiles.Properties.Resources.LogAlreadyExist, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.edLogName.Focus();
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
