using System;
using System.Windows.Forms;
using EventsManagerAudit;
using selmcrmi.MIBLoading;
using selmcrmi.SnmpInfo;

namespace ConfigSNMPTraps.Dialogs
{
	/// <summary>
	/// Imports the MIB files of MibFolderPath into the OID tree (Data\snmpinfo.xml) when shown, and
	/// lists what each file gave. DSNMPTrapsProperties rereads the tree afterwards.
	/// </summary>
	public class DImportMibs : Form
	{
		private ListBox lstReport = new ListBox();

		public string MibFolderPath { get; set; }

		public DImportMibs()
		{
			Text = "Import MIBs";
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			ClientSize = new System.Drawing.Size(420, 260);
			lstReport.SetBounds(10, 10, 400, 205);
			lstReport.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lstReport.HorizontalScrollbar = true;
			Controls.Add(lstReport);
			// Close is both the accept and the cancel button and always returns OK.
			Button btnClose = new Button { Text = "Close", Left = 335, Top = 225, Width = 75, DialogResult = DialogResult.OK };
			btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Controls.Add(btnClose);
			AcceptButton = CancelButton = btnClose;
			Shown += DImportMibs_Shown;
		}

		/// <summary>
		/// Runs on Shown rather than Load so the dialog is already visible, with the wait cursor,
		/// while the import runs.
		/// </summary>
		private void DImportMibs_Shown(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				SnmpOid root = SnmpInfoMgr.LoadSnmpInfo();
				// With no tree loaded nothing is imported and the list stays empty.
				if (root == null)
					return;
				// Saving and the audit entry come only after the import returns; an exception
				// skips both and its message goes into the list.
				lstReport.Items.AddRange(new MIBLoader().ImportMibs(MibFolderPath, root).ToArray());
				SnmpInfoMgr.SaveSnmpInfo(root);
				AuditOperation.LogInfo("Snmp traps: Import MIBs", MibFolderPath);
			}
			catch (Exception ex)
			{
				lstReport.Items.Add(ex.Message);
				LANDETROLog.LogException(ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
	}
}
