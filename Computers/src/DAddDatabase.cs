using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;

namespace Computers
{
	/// <summary>
	/// Adds or renames an audited database of a SQL Server source (DSQLServerProperties): the
	/// server's databases are offered (read once per server, with the source's credentials), or a
	/// name is typed; a name already in DatabasesList is refused.
	/// </summary>
	public class DAddDatabase : Form
	{
		private string originalName = "";
		private Label lblName;
		private ComboBox cbDatabases;
		private Button btnOK;
		private Button btnCancel;

		public DAddDatabase()
		{
			lblName = new Label();
			lblName.Text = "&Database:";
			lblName.Location = new Point(12, 15);
			lblName.AutoSize = true;
			cbDatabases = new ComboBox();
			cbDatabases.Location = new Point(80, 12);
			cbDatabases.Size = new Size(230, 21);
			btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.Location = new Point(154, 45);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel = new Button();
			btnCancel.Text = "Cancel";
			btnCancel.Location = new Point(235, 45);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { lblName, cbDatabases, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(322, 80);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Load += new EventHandler(DAddDatabase_Load);
		}

		public string SqlServerName { get; set; }
		/// <summary>Read the server's databases again (another server than last time).</summary>
		public bool ReloadDatbases { get; set; }
		/// <summary>The databases already in the source's list.</summary>
		public ListView.ListViewItemCollection DatabasesList { get; set; }
		public bool UseWinAuth { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }

		/// <summary>Set before showing (empty to add, the current name to edit); the chosen name after OK.</summary>
		public string DatabaseName
		{
			get { return cbDatabases.Text.Trim(); }
			set
			{
				originalName = value ?? "";
				cbDatabases.Text = originalName;
			}
		}

		private void DAddDatabase_Load(object sender, EventArgs e)
		{
			if (ReloadDatbases || cbDatabases.Items.Count == 0)
			{
				cbDatabases.Items.Clear();
				string text = cbDatabases.Text;
				try
				{
					SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder();
					cs.DataSource = SqlServerName;
					cs.InitialCatalog = "master";
					cs.IntegratedSecurity = UseWinAuth;
					if (!UseWinAuth)
					{
						cs.UserID = Username ?? "";
						cs.Password = Password ?? "";
					}
					cs.ConnectTimeout = 10;
					using (SqlConnection conn = new SqlConnection(cs.ConnectionString))
					{
						conn.Open();
						using (SqlCommand cmd = new SqlCommand("SELECT name FROM master.dbo.sysdatabases ORDER BY name", conn))
						using (SqlDataReader r = cmd.ExecuteReader())
						{
							while (r.Read())
								cbDatabases.Items.Add(r.GetString(0));
						}
					}
				}
				catch (Exception ex)
				{
					LANDETROLog.LogWarning("Could not list the databases of {0}: {1}", SqlServerName, ex.Message);
				}
				cbDatabases.Text = text;
				ReloadDatbases = false;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (DatabaseName.Length == 0)
			{
				MsgBox.Show(Properties.Resources.NoDatabaseIsSelected, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (DatabasesList != null && string.Compare(DatabaseName, originalName, true) != 0)
			{
				foreach (ListViewItem item in DatabasesList)
				{
					if (string.Compare(item.Text, DatabaseName, true) == 0)
					{
						MsgBox.Show("The database " + DatabaseName + " is already in the list.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				}
			}
			DialogResult = DialogResult.OK;
		}
	}
}
