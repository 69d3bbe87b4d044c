/*
 * Lets the user point the program at a different main database and choose Unicode or ANSI storage.
 * On load, the form is filled from DbConnsMgr's current main and backup connections and from the
 * stored Unicode setting, while a background worker lists reachable servers into the server combo
 * box. Editing any connection field marks the change-database tab through its Tag. On validation,
 * a marked page is checked for empty fields and handed to DChangeDatabase, and other modules are
 * told to refresh their connections only if that dialog succeeds. Saving copies the edited fields
 * into the kept mainDb and backupDb objects, writes them back to DbConnsMgr and logs audit events.
 */
using CommonUtils;
using CommonUtils.Security;
using CommonUtils.PropertyPage;
using CommonUtils.UserData;
using EventsManagerAudit;
using NSESMSettings;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using selmcrmi;
using selmcrmi.DbConnections;
using ConfigDatabase.Properties;
using CalvaTro;
using DbMaintenanceDataProtocols;
using DbMaintenancePluginDataProtocols;

namespace ConfigDatabase
{
	/// <summary>
	/// Property page for changing the database backend.
	/// </summary>
	internal class DDatabaseMaintenance : PropertyPageBase
	{

		public CalvaTro.IFramework Framework
		{
			get
			{
				return framework;
			}
			set
			{
				framework = value;
			}
		}

		/// <summary>
		/// Password of the main connection as read by LoadSettingsChangeDbPage.
		/// </summary>
		string encPass;
		/// <summary>
		/// Main connection object taken from DbConnsMgr at load. SaveSettingsChangeDbPage writes
		/// edits into it and SaveSettings hands it back to DbConnsMgr; BuildCheckObject reads its
		/// password while the field still shows the marker text.
		/// </summary>
		DbConnInfo mainDb;
		/// <summary>
		/// Backup connection, kept in step with the main one on save: same server and credentials,
		/// database name with "Bkp" appended.
		/// </summary>
		DbConnInfo backupDb;
		CalvaTro.IFramework framework;

		/// <summary>
		/// Database name offered when the current connection has none.
		/// </summary>
		private string dbName = "EventsManager";

		/// <summary>
		/// Marker text shown in the password field instead of the real password. While the field
		/// still holds it, the stored password is used and kept rather than overwritten.
		/// </summary>
		private string dummyPassword = "<DummyPassword>";

		private System.ComponentModel.IContainer components = null;

		#region Constructors
		public DDatabaseMaintenance()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion
		/// <summary>
		/// Builds the connection description for DChangeDatabase from the form's current fields.
		/// User name and password are filled only for SQL authentication and stay unset for Windows
		/// authentication.
		/// </summary>
		private DbMaintenanceDataProtocols.CheckDatabase BuildCheckObject()
		{
			DbMaintenanceDataProtocols.CheckDatabase o = new DbMaintenanceDataProtocols.CheckDatabase();
			o.AuthenticationType = (rbSQL.Checked == true) ? DbMaintenanceDataProtocols.AuthenticationType.SQLAuthentication : DbMaintenanceDataProtocols.AuthenticationType.WindowsAuthentication;
			o.DatabaseName = edDatabase.Text;
			o.ServerName = cbServer.Text;
			if (rbSQL.Checked == true)
			{
				o.UserName = edUser.Text;
				// The marker still being present means the password was not retyped, so the saved
				// one from mainDb is sent.
				if (edPassword.Text == dummyPassword)
				{
					o.Password = mainDb.Password;
				}
				else
				{
					o.Password = edPassword.Text;
				}
			}
			
			return o;
		}


		/// <summary>
		/// Runs on the page's ValidateData event. Field checks come first. Only when they pass, the
		/// page is editable and the connection fields were changed does it open DChangeDatabase,
		/// whose result becomes the validation result.
		/// </summary>
		private bool DDatabaseMaintenance_ValidateData()
		{
			bool bResult = ValidateDataHelper();

			if (bResult == true)
			{
				if (!IsReadOnly)
				{
					if (this.tabPageChangeDatabase.Tag != null)
					{
						// The old Unicode setting is remembered so it can be put back if the
						// dialog fails; the new choice is stored before the dialog is shown.
						bool bOldUnicode = NSESMSettings.NSAdvancedSettings.NSDbMaintenance.O_DbMaintenance.UnicodeDatabase == "1" ? true : false;
						NSESMSettings.NSAdvancedSettings.NSDbMaintenance.O_DbMaintenance.UnicodeDatabase = this.rbUnicode.Checked ? "1" : "0";

						DChangeDatabase dlg = new DChangeDatabase(this.BuildCheckObject());
						dlg.DbMaintenance = this;					
						dlg.ShowDialog();
						
						bResult = dlg.Result;

						// On failure the setting is restored and focus returns to the server field
						// on its tab so the user can correct it.
						if (!bResult)
						{
							NSESMSettings.NSAdvancedSettings.NSDbMaintenance.O_DbMaintenance.UnicodeDatabase = bOldUnicode ? "1" : "0";
							tabProperties.SelectedTab = tabPageChangeDatabase;
							cbServer.Focus();
						}
						else 
						{
							SendChangeNotifications();
						}
					}
				}
			}

			return bResult;
		}

		/// <summary>
		/// Field checks are chained with &amp;&amp;, so any later check is skipped once one fails.
		/// </summary>
		public bool ValidateDataHelper()
		{
			bool bResult = true;

			bResult = bResult && ValidateDataChangeDbPage();

			return bResult;
		}

		/// <summary>
		/// Checks run only when the connection fields were edited, which OnChangeDb marks through
		/// Tag. Server and database name are trimmed in place first, so a name of only spaces
		/// counts as empty. The first empty field found switches to the tab, shows a warning and
		/// takes focus.
		/// </summary>
		private bool ValidateDataChangeDbPage()
		{
			if (this.tabPageChangeDatabase.Tag != null)
			{
				cbServer.Text = cbServer.Text.Trim();
				edDatabase.Text = edDatabase.Text.Trim();		// bounce trailing spaces

				if (cbServer.Text.Length == 0)
				{
					tabProperties.SelectedTab = tabPageChangeDatabase;
					MsgBox.Show(this, 
							Resources.SQLServerEmpty, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning);
					cbServer.Focus();
					return false;
				}

				// if Database Name field is empty, then it must return an error
				if (edDatabase.Text .Length == 0)
				{
					tabProperties.SelectedTab = tabPageChangeDatabase;
					MsgBox.Show(this, 
							Resources.DatabaseNameEmpty, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning);
					edDatabase.Focus();
					return false;
				}

				// A user name is required only for SQL authentication; its trimmed form is tested,
				// but the field itself is left as typed.
				if (rbSQL.Checked && edUser.Text.Trim() .Length == 0)
				{
					tabProperties.SelectedTab = tabPageChangeDatabase;
					MsgBox.Show(this, 
							Resources.UserNameFieldEmpty, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning);
					edUser.Focus();
					return false;
				}

			}

			return true;
		}


		#region Events
		/// <summary>
		/// The server search runs on a worker thread while the settings below load on the UI
		/// thread.
		/// </summary>
		private void DDatabaseMaintenance_Load(object sender, System.EventArgs e)
		{
			// start searching for servers...
			// and while searching load settings
			this.backgroundWorkerSQLServers.RunWorkerAsync();

			// load settings
			LoadSettingsChangeDbPage();
			LoadAdvandcedSettingsPage();
			
			UpdateDialog();

			// Filling the controls fires their TextChanged and CheckedChanged handlers, which set
			// IsDirty and the tab's Tag. Both are cleared here so an untouched page counts as
			// unchanged.
			IsDirty = false;
			this.tabPageChangeDatabase.Tag = null;
		}

		/// <summary>
		/// Fills the read-only current-connection boxes and the editable fields from DbConnsMgr. If
		/// reading the connections throws, the strings stay empty.
		/// </summary>
		private void LoadSettingsChangeDbPage()
		{
			String 		strServer		= "";
			String 		strUser		= "";
			String 		strDatabaseName		= "";

			try
			{
				mainDb = DbConnsMgr.MainDatabaseConnection;
				backupDb = DbConnsMgr.BackupDatabaseConnection;

				strServer = mainDb.Server;
				strUser = mainDb.UserName;
				strDatabaseName = mainDb.DbName;
				encPass = mainDb.Password;
			}
			catch
			{
			}

			edCurrentUser.Text = strUser;
			edServer.Text = strServer;
			edCurrentDb.Text = strDatabaseName;
			
			// The Unicode display stays blank when there is no current database.
			edUnicode.Text = (String.IsNullOrEmpty(strDatabaseName) ? "" : (mainDb.IsUnicode ? Resources.Yes : Resources.No));

			cbServer.Text = strServer;

			rbWindows.Checked = mainDb.UseWinAuth;
			rbSQL.Checked = !rbWindows.Checked;

			// User Name and Password
			edUser.Text = strUser ;
			// An empty current name falls back to dbName, so a fresh setup shows "EventsManager".
			edDatabase.Text = strDatabaseName .Length > 0 ? strDatabaseName : dbName;

			// The marker is shown only when a user name is stored; otherwise the password field is
			// empty.
			if (edUser.Text .Length > 0)
			{
				edPassword.Text = dummyPassword;
			}
			else
			{
				edPassword.Text = "";
			}

			// Validate stays disabled until a current server and database exist;
			// SaveSettingsChangeDbPage enables it.
			if (String.IsNullOrEmpty(strDatabaseName) || String.IsNullOrEmpty(strServer))
			{
				btnValidate.Enabled = false;
			}
		}

		/// <summary>
		/// With no current database, the choice comes from Config.UseUnicodeDb. Otherwise it comes
		/// from the stored UnicodeDatabase setting, where "1" means Unicode and any other value
		/// means ANSI.
		/// </summary>
		private void LoadAdvandcedSettingsPage()
		{
			if (DbConnsMgr.MainDatabaseConnection.DbName == "")
			{
				rbUnicode.Checked = Config.UseUnicodeDb;
				rbAnsi.Checked = !rbUnicode.Checked;
			}
			else
			{
				bool bIsUnicode = NSESMSettings.NSAdvancedSettings.NSDbMaintenance.O_DbMaintenance.UnicodeDatabase == "1" ? true : false;
				rbAnsi.Checked = !bIsUnicode;
				rbUnicode.Checked = bIsUnicode;
			}
		}

		/// <summary>
		/// Saves only when something changed since load or the last save.
		/// </summary>
		private void DDatabaseMaintenance_SaveData(bool isNew, PropertyPageBase sender)
		{
			if (IsDirty)
			{
				SaveSettings();
			}
		}

		/// <summary>
		/// The advanced page is saved first, then the connection page; &amp;&amp; skips the second
		/// when the first fails. Connections are written back and audit entries are logged whatever
		/// those results were. Any exception is logged and returns false.
		/// </summary>
		public bool SaveSettings()
		{
			try
			{
				LANDETROLog.LogInfo("Saving data...");

				bool bResult = true;

				bResult = bResult && SaveAdvancedSettingsPage();
				bResult = bResult && SaveSettingsChangeDbPage();
				
				DbConnsMgr.MainDatabaseConnection = mainDb;
				DbConnsMgr.BackupDatabaseConnection = backupDb;

				IsDirty = false;

				LANDETROLog.LogInfo("Save done.");

				//
				// log audit event
				//
				EventsManagerAudit.Audit.LogInfo(Resources.AuditUpdateDatabaseBackend);
				EventsManagerAudit.Audit.ResetSqlConnection();				
				EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update, 
					Resources.AuditUpdateDatabaseBackend);

				EventsManagerAudit.AuditOperation.LogInfo("Database backend : change database", "");

				return bResult;
			}
			catch(Exception ex)
			{
				LANDETROLog.LogError(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Applies the edited fields only when the tab is marked changed. The backup gets the same
		/// server and credentials, with database "Events" giving backup "EventsBkp". IsUnicode is
		/// copied from DbConnsMgr's current connections, so this method leaves the flag unchanged.
		/// The user name is blank for Windows authentication. Always returns true.
		/// </summary>
		private bool SaveSettingsChangeDbPage()
		{
			if (this.tabPageChangeDatabase.Tag != null)
			{
				string strDb = edDatabase .Text .Trim();
				string strBkpDb = strDb + "Bkp";
				string strServer = cbServer.Text .Trim();
			
				// User Name and Password
				string strUser = rbSQL.Checked ? edUser.Text : "";
				string strPass = edPassword.Text;
				bool bUseWinAuth = rbWindows.Checked;

				mainDb.DbName = strDb;
				mainDb.Server = strServer;
				mainDb.IsUnicode = DbConnsMgr.MainDatabaseConnection.IsUnicode;
				mainDb.UserName = strUser;
				mainDb.UseWinAuth = bUseWinAuth;
				// The marker, compared without regard to case, means the password was not retyped,
				// so the stored one is kept.
				if (String.Compare(strPass, dummyPassword, true) != 0)
				{
					mainDb.Password = strPass;
				}

				backupDb.DbName = strBkpDb;
				backupDb.Server = strServer;
				backupDb.IsUnicode = DbConnsMgr.BackupDatabaseConnection.IsUnicode;
				backupDb.UserName = strUser;
				backupDb.UseWinAuth = bUseWinAuth;
				if (String.Compare(strPass, dummyPassword, true) != 0)
				{
					backupDb.Password = strPass;
				}

				// The current-connection boxes are refreshed to show the values just applied.
				edCurrentUser.Text = strUser ;
				edServer.Text = strServer;
				edCurrentDb.Text = strDb;
				edUnicode.Text = mainDb.IsUnicode ? Resources.Yes : Resources.No;

				btnValidate.Enabled = true;
			}

			return true;
		}

		/// <summary>
		/// Sends a refresh request to the monitor and to three browser modules, then clears the
		/// tab's change mark. Any exception is swallowed, so a failed send does not fail
		/// validation, and in that case the Tag stays set.
		/// </summary>
		private void SendChangeNotifications()
		{
			try
			{
				if (this.tabPageChangeDatabase.Tag != null)
				{
					LANDETROLog.LogInfo("Sending refresh connection notification to monitor...");
					Framework.SendRequest("idConfigDatabase", "idMonitor", "refreshConnection", false, false, null);

					LANDETROLog.LogInfo("Sending refresh connection notification to browsers...");
					Framework.SendRequest("idConfigDatabase", "idWinBrowser", "refreshConnection", false, false, null);
					Framework.SendRequest("idConfigDatabase", "idW3CBrowser", "refreshConnection", false, false, null);
					Framework.SendRequest("idConfigDatabase", "idSyslogBrowser", "refreshConnection", false, false, null);

					LANDETROLog.LogInfo("Notifications sent.");
					this.tabPageChangeDatabase.Tag = null;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Stores "1" for Unicode and "0" for ANSI. Returns false only if writing the setting
		/// throws.
		/// </summary>
		private bool SaveAdvancedSettingsPage()
		{
			try
			{
				NSESMSettings.NSAdvancedSettings.NSDbMaintenance.O_DbMaintenance.UnicodeDatabase =  this.rbUnicode.Checked ? "1" : "0";

				return true;
			}
			catch(System.Exception ex)
			{
				LANDETROLog.LogError("Exception: {0}", ex.Message);
			}
			return false;
		}

		/// <summary>
		/// User and password controls are enabled only for SQL authentication.
		/// </summary>
		private void UpdateDialog()
		{
			edUser.Enabled = rbSQL.Checked;
			edPassword.Enabled = rbSQL.Checked;
			lblUser.Enabled = rbSQL.Checked;
			lblPassword.Enabled = rbSQL.Checked;
		}

		private void OnChange(object sender, System.EventArgs e)
		{
			UpdateDialog();

			// turn on dirty flag
			IsDirty = true;
		}

		/// <summary>
		/// Handler for the connection fields and authentication buttons. Setting Tag to any
		/// non-null value marks the change-database tab for validation, save and notifications.
		/// </summary>
		private void OnChangeDb(object sender, EventArgs e)
		{
			OnChange(sender, e);
			this.tabPageChangeDatabase.Tag = 1;
		}


		/// <summary>
		/// Runs on the worker thread and touches no controls; the server list reaches the completed
		/// handler through e.Result.
		/// </summary>
		private void backgroundWorkerSQLServers_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			SQLInfoEnumerator o = new SQLInfoEnumerator();

			e.Result = o.EnumerateSQLServers();
		}

		private void backgroundWorkerSQLServers_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// On error, on cancel, or when the result is not a string array, no servers are added.
			string[] serverNames = (e.Error == null && !e.Cancelled) ? e.Result as string[] : null;
			if (serverNames != null)
			{
				cbServer.Items.AddRange(serverNames);
			}
		}

		/// <summary>
		/// Checks the saved main connection from DbConnsMgr, not the form's edited fields, by
		/// opening DChangeDatabase in validation mode.
		/// </summary>
		private void btnValidate_Click(object sender, System.EventArgs e)
		{
			DbMaintenanceDataProtocols.CheckDatabase o = new DbMaintenanceDataProtocols.CheckDatabase();
			if (DbConnsMgr.MainDatabaseConnection.UseWinAuth == true)
			{
				o.AuthenticationType = DbMaintenanceDataProtocols.AuthenticationType.WindowsAuthentication;
			}
			else
			{
				o.AuthenticationType = DbMaintenanceDataProtocols.AuthenticationType.SQLAuthentication;
				o.UserName = DbConnsMgr.MainDatabaseConnection.UserName;
				o.Password = DbConnsMgr.MainDatabaseConnection.Password;
			}

			o.ServerName = DbConnsMgr.MainDatabaseConnection.Server;
			o.DatabaseName = DbConnsMgr.MainDatabaseConnection.DbName;

			DChangeDatabase dlg = new DChangeDatabase(o);
			dlg.IsValidation = true;
			dlg.DbMaintenance = this;
			dlg.ShowDialog();
						
			bool bResult = dlg.Result;
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DDatabaseMaintenance));
			this.tabPageChangeDatabase = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.edDatabase = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.edPassword = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.edUser = new System.Windows.Forms.TextBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.rbSQL = new System.Windows.Forms.RadioButton();
			this.rbWindows = new System.Windows.Forms.RadioButton();
			this.cbServer = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.edUnicode = new System.Windows.Forms.TextBox();
			this.lblUnicode = new System.Windows.Forms.Label();
			this.edServer = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.edCurrentUser = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.edCurrentDb = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.backgroundWorkerSQLServers = new System.ComponentModel.BackgroundWorker();
			this.tabPageAdvanced = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.label5 = new System.Windows.Forms.Label();
			this.rbUnicode = new System.Windows.Forms.RadioButton();
			this.lblUnicodeDescription = new System.Windows.Forms.Label();
			this.lblAnsiDescription = new System.Windows.Forms.Label();
			this.rbAnsi = new System.Windows.Forms.RadioButton();
			this.lblDescription = new System.Windows.Forms.Label();
			this.propertyPageHeader = new CommonUtils.PropertyPage.PropertyPageHeader();
			this.btnValidate = new System.Windows.Forms.Button();
			this.tabProperties.SuspendLayout();
			this.tabPageChangeDatabase.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tabPageAdvanced.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			this.SuspendLayout();
			// 
			// tabProperties
			// 
			this.tabProperties.Controls.Add(this.tabPageChangeDatabase);
			this.tabProperties.Controls.Add(this.tabPageAdvanced);
			// 
			// tabPageChangeDatabase
			// 
			this.tabPageChangeDatabase.Controls.Add(this.groupBox2);
			this.tabPageChangeDatabase.Controls.Add(this.groupBox1);
			resources.ApplyResources(this.tabPageChangeDatabase, "tabPageChangeDatabase");
			this.tabPageChangeDatabase.Name = "tabPageChangeDatabase";
			this.tabPageChangeDatabase.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.edDatabase);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.edPassword);
			this.groupBox2.Controls.Add(this.lblPassword);
			this.groupBox2.Controls.Add(this.edUser);
			this.groupBox2.Controls.Add(this.lblUser);
			this.groupBox2.Controls.Add(this.rbSQL);
			this.groupBox2.Controls.Add(this.rbWindows);
			this.groupBox2.Controls.Add(this.cbServer);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label3);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// edDatabase
			// 
			this.edDatabase.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.edDatabase, "edDatabase");
			this.edDatabase.Name = "edDatabase";
			this.edDatabase.TextChanged += new System.EventHandler(this.OnChangeDb);
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// edPassword
			// 
			this.edPassword.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.edPassword, "edPassword");
			this.edPassword.Name = "edPassword";
			this.edPassword.UseSystemPasswordChar = true;
			this.edPassword.TextChanged += new System.EventHandler(this.OnChangeDb);
			// 
			// lblPassword
			// 
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.lblPassword.Name = "lblPassword";
			// 
			// edUser
			// 
			this.edUser.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.edUser, "edUser");
			this.edUser.Name = "edUser";
			this.edUser.TextChanged += new System.EventHandler(this.OnChangeDb);
			// 
			// lblUser
			// 
			resources.ApplyResources(this.lblUser, "lblUser");
			this.lblUser.Name = "lblUser";
			// 
			// rbSQL
			// 
			resources.ApplyResources(this.rbSQL, "rbSQL");
			this.rbSQL.Name = "rbSQL";
			this.rbSQL.TabStop = true;
			this.rbSQL.UseVisualStyleBackColor = true;
			this.rbSQL.CheckedChanged += new System.EventHandler(this.OnChangeDb);
			// 
			// rbWindows
			// 
			resources.ApplyResources(this.rbWindows, "rbWindows");
			this.rbWindows.Name = "rbWindows";
			this.rbWindows.TabStop = true;
			this.rbWindows.UseVisualStyleBackColor = true;
			this.rbWindows.CheckedChanged += new System.EventHandler(this.OnChangeDb);
			// 
			// cbServer
			// 
			this.cbServer.FormattingEnabled = true;
			resources.ApplyResources(this.cbServer, "cbServer");
			this.cbServer.Name = "cbServer";
			this.cbServer.TextChanged += new System.EventHandler(this.OnChangeDb);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnValidate);
			this.groupBox1.Controls.Add(this.edUnicode);
			this.groupBox1.Controls.Add(this.lblUnicode);
			this.groupBox1.Controls.Add(this.edServer);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.edCurrentUser);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.edCurrentDb);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.pictureBox1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// edUnicode
			// 
			this.edUnicode.BackColor = System.Drawing.SystemColors.ControlLight;
			this.edUnicode.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.edUnicode, "edUnicode");
			this.edUnicode.Name = "edUnicode";
			this.edUnicode.ReadOnly = true;
			// 
			// lblUnicode
			// 
			resources.ApplyResources(this.lblUnicode, "lblUnicode");
			this.lblUnicode.Name = "lblUnicode";
			// 
			// edServer
			// 
			this.edServer.BackColor = System.Drawing.SystemColors.ControlLight;
			this.edServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.edServer, "edServer");
			this.edServer.Name = "edServer";
			this.edServer.ReadOnly = true;
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// edCurrentUser
			// 
			this.edCurrentUser.BackColor = System.Drawing.SystemColors.ControlLight;
			this.edCurrentUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.edCurrentUser, "edCurrentUser");
			this.edCurrentUser.Name = "edCurrentUser";
			this.edCurrentUser.ReadOnly = true;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// edCurrentDb
			// 
			this.edCurrentDb.BackColor = System.Drawing.SystemColors.ControlLight;
			this.edCurrentDb.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.edCurrentDb, "edCurrentDb");
			this.edCurrentDb.Name = "edCurrentDb";
			this.edCurrentDb.ReadOnly = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::ConfigDatabase.Properties.Resources.db32;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// backgroundWorkerSQLServers
			// 
			this.backgroundWorkerSQLServers.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSQLServers_DoWork);
			this.backgroundWorkerSQLServers.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSQLServers_RunWorkerCompleted);
			// 
			// tabPageAdvanced
			// 
			this.tabPageAdvanced.Controls.Add(this.groupBox3);
			this.tabPageAdvanced.Controls.Add(this.rbUnicode);
			this.tabPageAdvanced.Controls.Add(this.lblUnicodeDescription);
			this.tabPageAdvanced.Controls.Add(this.lblAnsiDescription);
			this.tabPageAdvanced.Controls.Add(this.rbAnsi);
			this.tabPageAdvanced.Controls.Add(this.lblDescription);
			this.tabPageAdvanced.Controls.Add(this.propertyPageHeader);
			resources.ApplyResources(this.tabPageAdvanced, "tabPageAdvanced");
			this.tabPageAdvanced.Name = "tabPageAdvanced";
			this.tabPageAdvanced.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.pictureBox3);
			this.groupBox3.Controls.Add(this.label5);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// pictureBox3
			// 
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// rbUnicode
			// 
			resources.ApplyResources(this.rbUnicode, "rbUnicode");
			this.rbUnicode.Name = "rbUnicode";
			this.rbUnicode.UseVisualStyleBackColor = true;
			this.rbUnicode.CheckedChanged += new System.EventHandler(this.OnChange);
			// 
			// lblUnicodeDescription
			// 
			resources.ApplyResources(this.lblUnicodeDescription, "lblUnicodeDescription");
			this.lblUnicodeDescription.Name = "lblUnicodeDescription";
			// 
			// lblAnsiDescription
			// 
			resources.ApplyResources(this.lblAnsiDescription, "lblAnsiDescription");
			this.lblAnsiDescription.Name = "lblAnsiDescription";
			// 
			// rbAnsi
			// 
			resources.ApplyResources(this.rbAnsi, "rbAnsi");
			this.rbAnsi.Checked = true;
			this.rbAnsi.Name = "rbAnsi";
			this.rbAnsi.TabStop = true;
			this.rbAnsi.UseVisualStyleBackColor = true;
			this.rbAnsi.CheckedChanged += new System.EventHandler(this.OnChange);
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.Name = "lblDescription";
			// 
			// propertyPageHeader
			// 
			resources.ApplyResources(this.propertyPageHeader, "propertyPageHeader");
			this.propertyPageHeader.Image = global::ConfigDatabase.Properties.Resources.db32;
			this.propertyPageHeader.Name = "propertyPageHeader";
			this.propertyPageHeader.TabStop = false;
			// 
			// btnValidate
			// 
			resources.ApplyResources(this.btnValidate, "btnValidate");
			this.btnValidate.Name = "btnValidate";
			this.btnValidate.UseVisualStyleBackColor = true;
			this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
			// 
			// DDatabaseMaintenance
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Name = "DDatabaseMaintenance";
			this.Load += new System.EventHandler(this.DDatabaseMaintenance_Load);
			this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DDatabaseMaintenance_SaveData);
			this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DDatabaseMaintenance_ValidateData);
			this.tabProperties.ResumeLayout(false);
			this.tabPageChangeDatabase.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tabPageAdvanced.ResumeLayout(false);
			this.tabPageAdvanced.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private TabPage tabPageChangeDatabase;
		private GroupBox groupBox1;
		private TextBox edCurrentDb;
		private Label label1;
		private PictureBox pictureBox1;
		private TextBox edCurrentUser;
		private Label label2;
		private GroupBox groupBox2;
		private Label label3;
		private TextBox edUser;
		private Label lblUser;
		private RadioButton rbSQL;
		private RadioButton rbWindows;
		private ComboBox cbServer;
		private Label label4;
		private TextBox edPassword;
		private Label lblPassword;
		private TextBox edServer;
		private Label label9;
		private TextBox edDatabase;
		private Label label10;

		/// <summary>
		/// Started by the Load handler; when finished, it fills cbServer's list.
		/// </summary>
		private System.ComponentModel.BackgroundWorker backgroundWorkerSQLServers;
		private TabPage tabPageAdvanced;
		private RadioButton rbUnicode;
		private Label lblUnicodeDescription;
		private Label lblAnsiDescription;
		private RadioButton rbAnsi;
		private Label lblDescription;
		private PropertyPageHeader propertyPageHeader;
		private TextBox edUnicode;
		private Label lblUnicode;
		private GroupBox groupBox3;
		private Label label5;
		private PictureBox pictureBox3;
		private Button btnValidate;
	}
}
