/*
 * Dialog that tests alternative credentials against one computer before accepting them; the caller
 * must set Computername first. OK copies the typed credentials into fields, runs
 * GetOSHelper.GetMachineType on a background worker and waits while pumping messages. The
 * completion handler shows a message, and for codes 1 to 5 it stores the code in MachineType and
 * sets DialogResult.OK; any other code gives Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Computers.Data;
using CommonUtils;
using System.Security;

namespace Computers.Dialogs
{
	public partial class DAddCredentials : Form
	{
		private string computername;
		private string username;
		private string password;
		/// <summary>
		/// Holds the GetMachineType code, possibly raised to 4 or 5. It is assigned only when the
		/// check succeeds.
		/// </summary>
		private int machineType;

		public int MachineType
		{
			get { return machineType; }
			set { machineType = value; }
		}

		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		public string Username
		{
			get { return username; }
			set { username = value; }
		}

		public string Computername
		{
			get { return computername; }
			set { computername = value; }
		}

		#region constructor
		public DAddCredentials()
		{
			InitializeComponent();
		}
		#endregion

		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// When the local major version is below 6, checkOS is set, so a remote major version
			// above 5 yields -2.
			int os = Environment.OSVersion.Version.Major;
			bool checkOS = false;

			// check OS only for windows XP machines and before
			if (os < 6)
			{
				checkOS = true;
			}

			int returnFlag = GetOSHelper.GetMachineType(computername, username, password, checkOS);
			// Only a plain server (2) is probed further. IsISAServer runs first, so a machine
			// matching both checks reports 4.
			if (returnFlag == 2)
			{
                LANDETROLog.LogInfo("Machine is sever. Test Isa or exchange settings");
				// check if actual machine is server and understand if it has installed isa or exchange
				if (GetOSHelper.IsISAServer(computername))
				{
                    LANDETROLog.LogInfo("Machine has Isa Settings");
					returnFlag = 4;
				}
				else if (GetOSHelper.IsExchangeServer(computername))
				{
                    LANDETROLog.LogInfo("Machine has Exchange Settings");
					returnFlag = 5;
				}
			}
			e.Result = returnFlag;
		}

		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				int returnFlag = (int)e.Result;

				switch (returnFlag)
				{
					case -2:
                        MsgBox.Show(string.Format("Wrong OS detected. The machine {0} cannot be scanned!", computername), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						break;
					case -1:
						MsgBox.Show(string.Format("Wrong credentials or the machine {0} is not reachable!", computername), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						break;
					case 1:
						MsgBox.Show(string.Format("Connected successfully to machine {0}. Credentials were set.", computername), MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					case 2:
						MsgBox.Show(string.Format("Connected successfully to machine {0}. Credentials were set.", computername), MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					case 3:
						MsgBox.Show(string.Format("Connected successfully to machine {0}. Credentials were set.", computername), MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					case 4:
						MsgBox.Show(string.Format("Connected successfully to machine {0}. Credentials were set.", computername), MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					case 5:
						MsgBox.Show(string.Format("Connected successfully to machine {0}. Credentials were set.", computername), MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
				}

				// Codes -2, -1 and any other value set Cancel and leave MachineType unchanged.
				if (returnFlag == 1 || returnFlag == 2 || returnFlag == 3 || returnFlag == 4 || returnFlag == 5)
				{
					DialogResult = DialogResult.OK;
					machineType = returnFlag;
					username = txtBoxUsername.Text.Trim();
					password = txtBoxPass.Text;
				}
				else
				{
					DialogResult = DialogResult.Cancel;
				}
			}
			catch (Exception ex)
			{

			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			#region validate


			// A blank username keeps the dialog open without a message, matching btnOk being
			// disabled while the trimmed text is empty.
			if (txtBoxUsername.Text.Trim().Length == 0)
			{
				return;
			}
			#endregion

			Enabled = false;
			UseWaitCursor = true;
			Text = "Please wait while checking the credentials...";
			// These are copied before the worker starts because DoWork reads the fields from its
			// background thread, not the text boxes.
			username = txtBoxUsername.Text.Trim();
			password = txtBoxPass.Text;

			backgroundWorker.RunWorkerAsync();

			// DoEvents keeps the UI thread processing messages, so the worker's completion
			// handler, which runs on this thread, can execute while the click handler waits.
			while (backgroundWorker.IsBusy)
			{
				Application.DoEvents();
			}
			// Mono does not close a disabled form: enabled again, Close ends the dialog.
			Enabled = true;
			Close();
		}

		private void txtBoxUsername_TextChanged(object sender, EventArgs e)
		{
			btnOk.Enabled = txtBoxUsername.Text.Trim().Length > 0;
		}

		private void DAddCredentials_Load(object sender, EventArgs e)
		{
			// Clearing the boxes on load means a Username or Password set before showing the
			// dialog is not displayed.
			txtBoxUsername.Text = "";
			txtBoxPass.Text = "";
		}
	}
}
