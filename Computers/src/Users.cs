using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Computers
{
	/// <summary>
	/// Oracle user picker of DSQLServerProperties (statement audit "by user"): lists the server's
	/// users (config.GetExistingUsersFromServer, "ALL USERS" last) and returns the checked ones.
	/// </summary>
	public class Users : Form
	{
		/// <summary>
		/// Users listed here before the dialog loads start checked.
		/// </summary>
		public List<string> SelectedUsers;
		/// <summary>
		/// Set true by OK and false by Cancel; closing the window another way leaves it unchanged.
		/// </summary>
		public bool Result;
		public OracleConfig config;
		private CheckedListBox lstUsers;
		private Button btOK;
		private Button btCancel;

		public Users(OracleConfig _config)
		{
			config = _config;
			SelectedUsers = new List<string>();
			lstUsers = new CheckedListBox();
			lstUsers.Location = new Point(12, 12);
			lstUsers.Size = new Size(260, 230);
			lstUsers.CheckOnClick = true;
			btOK = new Button();
			btOK.Text = "OK";
			btOK.Location = new Point(116, 252);
			btOK.Click += new EventHandler(btOK_Click);
			btCancel = new Button();
			btCancel.Text = "Cancel";
			btCancel.Location = new Point(197, 252);
			btCancel.Click += new EventHandler(btCancel_Click);
			Controls.AddRange(new Control[] { lstUsers, btOK, btCancel });
			AcceptButton = btOK;
			CancelButton = btCancel;
			ClientSize = new Size(284, 287);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Select Users";
			Load += new EventHandler(Users_Load);
		}

		private void Users_Load(object sender, EventArgs e)
		{
			lstUsers.Items.Clear();
			// Without a config or a user list from the server the list stays empty.
			List<string> users = config != null ? config.GetExistingUsersFromServer() : null;
			if (users == null)
				return;
			foreach (string u in users)
				lstUsers.Items.Add(u, SelectedUsers.Contains(u));
		}

		private void btOK_Click(object sender, EventArgs e)
		{
			// Replaced by the checked items alone, so earlier selections the server did not offer
			// are dropped.
			SelectedUsers.Clear();
			foreach (string u in lstUsers.CheckedItems)
				SelectedUsers.Add(u);
			Result = true;
			Close();
		}

		private void btCancel_Click(object sender, EventArgs e)
		{
			Result = false;
			Close();
		}
	}
}
