using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.PropertyPage;
using DbMaintenanceDataProtocols;
using DbMaintenancePlugin;
using EventBrowserUtils.Properties;
using selmcrmi.DbConnections;

namespace EventBrowserUtils.UI.Dialogs
{
    /// <summary>
    /// Property page that edits dbConn in place, and only after a successful background check.
    /// DbConn and DbConnList must be set before the form loads, because Initialize and
    /// DatabaseAlreadyExist read them.
    /// </summary>
    public class DialogSwitchDbSettings : PropertyPageBase
    {
        /// <summary>
        /// Shown in the password box when SQL Server authentication is in use, so the stored
        /// password never appears. BuildCheckObject treats this exact text as "unchanged".
        /// </summary>
        private const string dummyPassword = "<DummyPassword>";

        /// <summary>
        /// Read by FormClosing to decide whether a close request is let through. It is set false
        /// while validation fails or a check is running, and true when the data has been accepted
        /// or Cancel was pressed.
        /// </summary>
        private bool canClose;
        private DbConnInfo dbConn;
        private List<DbConnInfo> dbConnList;


        /// <summary>
        /// DbConn information
        /// </summary>
        public DbConnInfo DbConn
        {
            get { return dbConn; }
            set { dbConn = value; }
        }

        /// <summary>
        /// Database connection information list
        /// </summary>
        public List<DbConnInfo> DbConnList
        {
            get { return dbConnList; }
            set { dbConnList = value; }
        }

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DialogSwitchDbSettings()
        {
            InitializeComponent();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Initializes the dialog by setting the combo boxes with SQL
        /// servers contained in the local network, and set the controls
        /// with the current database connection information
        /// </summary>
        private void Initialize()
        {
            // Server discovery can take a while, so it runs in the background. The combo box text
            // set below stays, and the discovered names are only added to the drop-down list.
            backgroundWorkerSQLServers.RunWorkerAsync();

            cbSqlServer.Text = dbConn.Server;
            edDatabase.Text = dbConn.DbName;
            if (dbConn.UseWinAuth)
            {
                rbWindowsAuth.Checked = true;
            }
            else
            {
                rbSqlServerAuth.Checked = true;
                edUsername.Text = dbConn.UserName;
                // The real password is never put in the control. If the user leaves this text
                // untouched, the stored password is reused when checking.
                edPassword.Text = dummyPassword;
            }

            // Lets the dialog close without an OK, for example through the window's close button,
            // before anything has been validated.
            canClose = true;

            // Property page is in brand new state. As soon as
            // anything changes, we turn on the dirty flag
            IsDirty = false;

            // Initialize controls
            ActiveControl = cbSqlServer;
        }

        /// <summary>
        /// Disable/enable the user name and password controls
        /// </summary>
        /// <param name="disable">True to disable, False to enable</param>
        private void DisableControls(bool disable)
        {
            bool enable = !disable;

            lblUsername.Enabled = enable;
            edUsername.Enabled = enable;
            lblPassword.Enabled = enable;
            edPassword.Enabled = enable;
        }

        /// <summary>
        /// Disable OK/Cancel buttons
        /// </summary>
        /// <param name="disable">True to disbale, False to enable</param>
        private void DisableButtons(bool disable)
        {
            bool enable = !disable;

            // The wait cursor and disabled buttons mark the time a database check is running.
            // FormClosing also refuses to close during that time.
            UseWaitCursor = disable;
            btnOK.Enabled = enable;
            btnCancel.Enabled = enable;
        }

        /// <summary>
        /// Update database connection information
        /// </summary>
        /// <param name="isUnicode">True if the database is unicode, otherwise
        /// is False</param>
        private void UpdateDbOptions(bool isUnicode)
        {
            dbConn.Server = cbSqlServer.Text;
            dbConn.DbName = edDatabase.Text;
            dbConn.IsUnicode = isUnicode;
            dbConn.UseWinAuth = rbWindowsAuth.Checked;
            // Under Windows authentication the credentials are cleared rather than kept, so a
            // later switch back to SQL Server authentication starts empty.
            dbConn.UserName = (rbWindowsAuth.Checked) ? "" : edUsername.Text;
            // This stores the box's text, except that dummyPassword means the password was never
            // edited, so the stored password is kept.
            dbConn.Password = (rbWindowsAuth.Checked) ? "" : ((edPassword.Text == dummyPassword) ? dbConn.Password : edPassword.Text);
        }


        /// <summary>
        /// Verifies if the database already exists.
        /// </summary>
        /// <returns>True if the database exists, otherwise False</returns>
        private bool DatabaseAlreadyExist()
        {
            // Prepare database connection to be compare against the list
            DbConnInfo dbTmpConn = new DbConnInfo();
            // Only server and database name are compared. Authentication settings do not count
            // towards "already exists".
            dbTmpConn.DbName = edDatabase.Text.Trim();
            dbTmpConn.Server = cbSqlServer.Text.Trim();

            // If new database is the same as the current database
            // return False
            if (dbConn.IsEqual(dbTmpConn))
            {
                return false;
            }

            // Check if the database already exists in the list
            for (int i = 0; i < dbConnList.Count; i++)
            {
                if (dbConnList[i].IsEqual(dbTmpConn))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Validates text fields not to be empty and to have valid values.
        /// </summary>
        /// <returns>True if the fields are Ok, otherwise False</returns>
        private bool ValidateDatabaseData()
        {
            // Trim all fields (spaces at the begining or the end of a string)
            cbSqlServer.Text = cbSqlServer.Text.Trim();
            edDatabase.Text = edDatabase.Text.Trim();

            if (cbSqlServer.Text.Length == 0)
            {
                MsgBox.Show(this, Resources.SQLServerEmpty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbSqlServer.Focus();
                canClose = false;
                return canClose;
            }

            if (edDatabase.Text.Length == 0)
            {
                MsgBox.Show(this, Resources.DatabaseNameEmpty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edDatabase.Focus();
                canClose = false;
                return canClose;
            }

            // The user name is checked only for SQL Server authentication. An empty password is
            // accepted.
            if (rbSqlServerAuth.Checked && edUsername.Text.Trim().Length == 0)
            {
                MsgBox.Show(this, Resources.UserNameFieldEmpty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edUsername.Focus();
                canClose = false;
                return canClose;
            }

            if (DatabaseAlreadyExist())
            {
                MsgBox.Show(this, Resources.DatabaseAlreadyExist, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edDatabase.Focus();
                canClose = false;
                return canClose;
            }

            // canClose is not set to true here. When all checks pass, the method returns whatever
            // value the flag already had.
            return canClose;
        }

        /// <summary>
        /// Build the check object
        /// </summary>
        /// <returns>Check database object</returns>
        private CheckDatabase BuildCheckObject()
        {
            CheckDatabase checkDb = new CheckDatabase();
            checkDb.AuthenticationType = (rbSqlServerAuth.Checked) ? AuthenticationType.SQLServer : AuthenticationType.Windows;
            checkDb.DatabaseName = edDatabase.Text;
            checkDb.ServerName = cbSqlServer.Text;
            if (rbSqlServerAuth.Checked)
            {
                checkDb.UserName = edUsername.Text;
                // Compares against the placeholder text, so a real password equal to
                // "<DummyPassword>" is read as unchanged.
                if (edPassword.Text == dummyPassword)
                {
                    // User didn't change the password!
                    checkDb.Password = dbConn.Password;
                }
                else
                {
                    checkDb.Password = edPassword.Text;
                }
            }
            return checkDb;
        }

        /// <summary>
        /// Checks connectivity to the database server.
        /// Checks the database existence.
        /// Checks the database structure.
        /// </summary>
        /// <param name="plugin">Db maintenance object</param>
        /// <param name="dbCheck">Object containing the connection settings</param>
        /// <returns>CheckDatabaseData object containing results from the checking operations</returns>
        private CheckDatabaseReturn CheckDatabase(DbMaintenancePlugin.DbMaintenancePlugin plugin, MaintenanceDPBase dbCheck)
        {
            // The string arguments select the plugin operation and configuration. A result of any
            // other type becomes null through the "as" cast.
            object returnObj = plugin.ProcessData("CheckDatabase", dbCheck, true, "dbConfig", false);
            return returnObj as CheckDatabaseReturn;
        }

        /// <summary>
        /// Checks various settings
        /// </summary>
        /// <param name="dbCheck">Object containing settings</param>
        /// <returns>CheckDatabaseData object containing results from the various checks</returns>
        private CheckDatabaseReturn CheckDatabase(CheckDatabase dbCheck)
        {
            // A new plugin instance is created for each check. This runs on the worker thread, not
            // the UI thread.
            DbMaintenancePlugin.DbMaintenancePlugin plugin = new DbMaintenancePlugin.DbMaintenancePlugin();
            CheckDatabaseReturn checkData;
            checkData = this.CheckDatabase(plugin, dbCheck);
            return checkData;
        }

        /// <summary>
        /// Handles the database checking result
        /// </summary>
        /// <param name="dbReturn">Object containing results</param>
        private void DatabaseChecked(CheckDatabaseReturn dbReturn)
        {
            // Closing is allowed only when no error occurred, the database exists, and its
            // structure is correct. Every other combination keeps the dialog open and shows a
            // message.
            if (!dbReturn.ErrorEncountered && dbReturn.DatabaseExists && dbReturn.StructureOk)
            {
                // No error
                canClose = true;
                return;
            }

            // Error
            canClose = false;

            // Do not close
            if (!dbReturn.ErrorEncountered && !dbReturn.DatabaseExists)
            {
                MsgBox.Show(this, Resources.DatabaseDoesntExist, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!dbReturn.ErrorEncountered && dbReturn.DatabaseExists && !dbReturn.StructureOk)
            {
                MsgBox.Show(this, Resources.DatabaseExistsIncorrect, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (dbReturn.ErrorEncountered)
            {
                // Only unableToConnect has its own message. Every other ErrorType gets the generic
                // checking-error message.
                ReportError(dbReturn.ErrorType);
            }
        }

        /// <summary>
        /// Report error from data base searching
        /// </summary>        
        /// <param name="errorType">Error type</param>
        private void ReportError(ErrorType errorType)
        {
            switch (errorType)
            {
                case ErrorType.unableToConnect:
                    MsgBox.Show(this, Resources.CannotConnectToServer, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;

                default:
                    MsgBox.Show(this, Resources.ErrorChecking, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Initialize the dialog box
        /// </summary>
        /// <param name="sender">Message sender</param>
        /// <param name="e">Event arguments</param>
        private void DialogSwitchDbSettings_Load(object sender, EventArgs e)
        {
            Initialize();
        }

        /// <summary>
        /// Prevents closing while the database is being checked or the data is not valid
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void DialogSwitchDbSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close request during a running check is always refused, whatever canClose says.
            if (backgroundWorkerCheckDatabase.IsBusy)
            {
                e.Cancel = true;
                return;
            }
            // The flag is flipped after each non-busy close request. A refused request leaves
            // canClose true, so the next request goes through; an allowed one leaves it false.
            e.Cancel = !canClose;
            canClose = !canClose;
        }

        /// <summary>
        /// When closing the form, cancel any background thread that may run
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        private void DialogSwitchDbSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            //Cancel the sql server background if it already ended, 
            //this statement will not do anything
            if (backgroundWorkerSQLServers.IsBusy)
                backgroundWorkerSQLServers.CancelAsync();
        }

        /// <summary>
        /// Windows authentication check state has changed
        /// </summary>
        /// <param name="sender">Message sender</param>
        /// <param name="e">Event arguments</param>
        private void rbWindowsAuth_CheckedChanged(object sender, EventArgs e)
        {
            OnChange(sender, e);
            if (rbWindowsAuth.Checked)
            {
                DisableControls(true);
            }
        }

        /// <summary>
        /// SQL server authentication check state has changed
        /// </summary>
        /// <param name="sender">Message sender</param>
        /// <param name="e">Event arguments</param>
        private void rbSqlServerAuth_CheckedChanged(object sender, EventArgs e)
        {
            OnChange(sender, e);
            if (rbSqlServerAuth.Checked)
            {
                DisableControls(false);
            }
        }

        /// <summary>
        /// Validate the data and if pass launch the check database thread 
        /// </summary>
        /// <param name="sender">Message sender</param>
        /// <param name="e">Event arguments</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // A valid but unchanged form starts no check. The click then just falls through to the
            // normal close handling.
            if (ValidateDatabaseData() && IsDirty)
            {
                // Set flag to indicate we are busy checking the db
                canClose = false;
                DisableButtons(true);

                CheckDatabase checkDb = BuildCheckObject();
                
                // Launch the background job that will checks the database                
                backgroundWorkerCheckDatabase.RunWorkerAsync(checkDb);
            }

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Lets FormClosing accept the close that the Cancel button triggers.
            canClose = true;
        }

        /// <summary>
        /// Enumerates the SQL Server that are on the LAN
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        private void backgroundWorkerSQLServers_DoWork(object sender, DoWorkEventArgs e)
        {
            SQLInfoEnumerator enumerator = new SQLInfoEnumerator();
            string[] stringSqlServerNames = enumerator.EnumerateSQLServers();           
            
            e.Result = stringSqlServerNames;  

        }

        /// <summary>
        /// Fill the combo box control containing SQL server name information 
        /// and populate the work control if nothing was filled
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        private void backgroundWorkerSQLServers_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //Cast the e.Result to a string object
            string[] stringSqlServerNames = e.Result as string[];

            //Add the results to the controls if this is not null
            if (stringSqlServerNames != null)
            {
                cbSqlServer.Items.AddRange(stringSqlServerNames);
            }            

        }

        /// <summary>
        /// Checks database's existence, connection and data
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments object</param>
        private void backgroundWorkerCheckDatabase_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is the object built on the UI thread, so the worker never touches any
            // controls.
            CheckDatabase dbCheck = (CheckDatabase)e.Argument;

            // Start checking
            e.Result = CheckDatabase(dbCheck);
        }

        /// <summary>
        /// Handles the check database return code.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments object</param>
        private void backgroundWorkerCheckDatabase_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error is not checked before this cast. If the plugin returned something else,
            // checkData is null.
            CheckDatabaseReturn checkData = (CheckDatabaseReturn)e.Result;

            //// Process results
            DatabaseChecked(checkData);
            DisableButtons(false);

            if (canClose)
            {
                // The edited settings are copied into dbConn only when the check passed. The
                // Unicode flag comes from the check result.
                UpdateDbOptions(checkData.DatabaseType == DatabaseType.Unicode);
            }

            // DialogResult is set to OK even when the check failed. In that case canClose is
            // false, so this close is refused and the dialog stays open. Setting it is the one
            // close attempt: under Mono a Close() after it was a second one, which the flipped
            // flag let through.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A value has changed
        /// </summary>
        /// <param name="sender">Message sender</param>
        /// <param name="e">Event arguments</param>
        private void OnChange(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed;
        /// otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        // The following procedure was generated by the Win Form desiger.
        // Otherwise it would have been a pain to create.

		// NOTE: The following procedure is required by the Component Designer
		// It can be modified using the Component Designer.
		// Do not modify it using the code editor.
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabPageDbOptions;
		private System.Windows.Forms.TextBox edDatabase;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.ComboBox cbSqlServer;
		private System.Windows.Forms.Label lblServer;
		private PropertyPageHeader propertyPageHeader;
		private System.Windows.Forms.Label lblSpecifyDatabase;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox edPassword;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox edUsername;
		private System.Windows.Forms.Label lblUsername;
		private System.Windows.Forms.RadioButton rbSqlServerAuth;
		private System.Windows.Forms.RadioButton rbWindowsAuth;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSQLServers;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckDatabase;

		private void InitializeComponent()
		{
            this.tabPageDbOptions = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.edPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.edUsername = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.rbSqlServerAuth = new System.Windows.Forms.RadioButton();
            this.rbWindowsAuth = new System.Windows.Forms.RadioButton();
            this.lblSpecifyDatabase = new System.Windows.Forms.Label();
            this.edDatabase = new System.Windows.Forms.TextBox();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.cbSqlServer = new System.Windows.Forms.ComboBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.propertyPageHeader = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.backgroundWorkerSQLServers = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerCheckDatabase = new System.ComponentModel.BackgroundWorker();
            this.tabProperties.SuspendLayout();
            this.tabPageDbOptions.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageDbOptions);
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(314, 376);
            this.btnApply.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(233, 376);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(314, 376);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabPageDbOptions
            // 
            this.tabPageDbOptions.Controls.Add(this.groupBox1);
            this.tabPageDbOptions.Controls.Add(this.lblSpecifyDatabase);
            this.tabPageDbOptions.Controls.Add(this.edDatabase);
            this.tabPageDbOptions.Controls.Add(this.lblDatabase);
            this.tabPageDbOptions.Controls.Add(this.cbSqlServer);
            this.tabPageDbOptions.Controls.Add(this.lblServer);
            this.tabPageDbOptions.Controls.Add(this.propertyPageHeader);
            this.tabPageDbOptions.Location = new System.Drawing.Point(4, 22);
            this.tabPageDbOptions.Name = "tabPageDbOptions";
            this.tabPageDbOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDbOptions.Size = new System.Drawing.Size(373, 335);
            this.tabPageDbOptions.TabIndex = 0;
            this.tabPageDbOptions.Text = "Database Options";
            this.tabPageDbOptions.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.edPassword);
            this.groupBox1.Controls.Add(this.lblPassword);
            this.groupBox1.Controls.Add(this.edUsername);
            this.groupBox1.Controls.Add(this.lblUsername);
            this.groupBox1.Controls.Add(this.rbSqlServerAuth);
            this.groupBox1.Controls.Add(this.rbWindowsAuth);
            this.groupBox1.Location = new System.Drawing.Point(9, 151);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(353, 165);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            // 
            // edPassword
            // 
            this.edPassword.Enabled = false;
            this.edPassword.Location = new System.Drawing.Point(94, 97);
            this.edPassword.Name = "edPassword";
            this.edPassword.PasswordChar = '*';
            this.edPassword.Size = new System.Drawing.Size(248, 20);
            this.edPassword.TabIndex = 29;
            this.edPassword.UseSystemPasswordChar = true;
            this.edPassword.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Enabled = false;
            this.lblPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPassword.Location = new System.Drawing.Point(27, 100);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 28;
            this.lblPassword.Text = "&Password:";
            // 
            // edUsername
            // 
            this.edUsername.Enabled = false;
            this.edUsername.Location = new System.Drawing.Point(94, 71);
            this.edUsername.Name = "edUsername";
            this.edUsername.Size = new System.Drawing.Size(248, 20);
            this.edUsername.TabIndex = 27;
            this.edUsername.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Enabled = false;
            this.lblUsername.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUsername.Location = new System.Drawing.Point(27, 74);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(58, 13);
            this.lblUsername.TabIndex = 26;
            this.lblUsername.Text = "Us&ername:";
            // 
            // rbSqlServerAuth
            // 
            this.rbSqlServerAuth.AutoSize = true;
            this.rbSqlServerAuth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbSqlServerAuth.Location = new System.Drawing.Point(11, 42);
            this.rbSqlServerAuth.Name = "rbSqlServerAuth";
            this.rbSqlServerAuth.Size = new System.Drawing.Size(177, 17);
            this.rbSqlServerAuth.TabIndex = 25;
            this.rbSqlServerAuth.Text = "Use &SQL Server authentication";
            this.rbSqlServerAuth.UseVisualStyleBackColor = true;
            this.rbSqlServerAuth.CheckedChanged += new System.EventHandler(this.rbSqlServerAuth_CheckedChanged);
            // 
            // rbWindowsAuth
            // 
            this.rbWindowsAuth.AutoSize = true;
            this.rbWindowsAuth.Checked = true;
            this.rbWindowsAuth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbWindowsAuth.Location = new System.Drawing.Point(11, 19);
            this.rbWindowsAuth.Name = "rbWindowsAuth";
            this.rbWindowsAuth.Size = new System.Drawing.Size(166, 17);
            this.rbWindowsAuth.TabIndex = 24;
            this.rbWindowsAuth.TabStop = true;
            this.rbWindowsAuth.Text = "&Use Windows authentication";
            this.rbWindowsAuth.UseVisualStyleBackColor = true;
            this.rbWindowsAuth.CheckedChanged += new System.EventHandler(this.rbWindowsAuth_CheckedChanged);
            // 
            // lblSpecifyDatabase
            // 
            this.lblSpecifyDatabase.Location = new System.Drawing.Point(6, 58);
            this.lblSpecifyDatabase.Name = "lblSpecifyDatabase";
            this.lblSpecifyDatabase.Size = new System.Drawing.Size(356, 35);
            this.lblSpecifyDatabase.TabIndex = 24;
            this.lblSpecifyDatabase.Text = "Please specify the name or the IP of the machine containing the SQL Server / MSDE" +
                " database to use:";
            // 
            // edDatabase
            // 
            this.edDatabase.Location = new System.Drawing.Point(92, 125);
            this.edDatabase.Name = "edDatabase";
            this.edDatabase.Size = new System.Drawing.Size(270, 20);
            this.edDatabase.TabIndex = 17;
            this.edDatabase.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDatabase.Location = new System.Drawing.Point(6, 128);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(56, 13);
            this.lblDatabase.TabIndex = 16;
            this.lblDatabase.Text = "&Database:";
            // 
            // cbSqlServer
            // 
            this.cbSqlServer.FormattingEnabled = true;
            this.cbSqlServer.Location = new System.Drawing.Point(92, 98);
            this.cbSqlServer.Name = "cbSqlServer";
            this.cbSqlServer.Size = new System.Drawing.Size(270, 21);
            this.cbSqlServer.TabIndex = 15;
            this.cbSqlServer.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblServer.Location = new System.Drawing.Point(6, 101);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(41, 13);
            this.lblServer.TabIndex = 14;
            this.lblServer.Text = "&Server:";
            // 
            // propertyPageHeader
            // 
            this.propertyPageHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader.Image = global::EventBrowserUtils.Properties.Resources.db32;
            this.propertyPageHeader.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader.Name = "propertyPageHeader";
            this.propertyPageHeader.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader.TabIndex = 13;
            this.propertyPageHeader.TabStop = false;
            this.propertyPageHeader.Title = "Please configure the database options";
            // 
            // backgroundWorkerSQLServers
            // 
            this.backgroundWorkerSQLServers.WorkerSupportsCancellation = true;
            this.backgroundWorkerSQLServers.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSQLServers_DoWork);
            this.backgroundWorkerSQLServers.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSQLServers_RunWorkerCompleted);
            // 
            // backgroundWorkerCheckDatabase
            // 
            this.backgroundWorkerCheckDatabase.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckDatabase_DoWork);
            this.backgroundWorkerCheckDatabase.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckDatabase_RunWorkerCompleted);
            // 
            // DialogSwitchDbSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(399, 408);
            this.Name = "DialogSwitchDbSettings";
            this.Text = "Database Options";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DialogSwitchDbSettings_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogSwitchDbSettings_FormClosing);
            this.Load += new System.EventHandler(this.DialogSwitchDbSettings_Load);
            this.tabProperties.ResumeLayout(false);
            this.tabPageDbOptions.ResumeLayout(false);
            this.tabPageDbOptions.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
