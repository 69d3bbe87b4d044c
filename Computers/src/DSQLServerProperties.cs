/*
 * Edits one database server's audit settings in a tabbed property page, for either SQL Server or
 * Oracle depending on the group's server type. Load fills the General, Logon and Settings tabs
 * from the SQLServerInfo held in DataObject, and the ValidateData and SaveData handlers check the
 * controls and write them back in that same page order. For Oracle, the Settings tab is swapped
 * for statement and schema object audit tabs that work against a live connection. Entering one of
 * those tabs from another tab tests and builds an OracleConfig, hands it to the picker dialogs,
 * and reloads both audit lists through background workers into virtual list views. Change handlers
 * either route through OnChange or set IsDirty, so the dirty flag tracks edits once Load has
 * cleared it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.PropertyPage;
using CalvaTro;
using selmcrmi;
using ProfilesSettings = selmcrmi.ProfilesSettings;
using Computers.Dialogs;

namespace Computers
{
    /// <summary>
    /// The page reads GroupInfo to choose between SQL Server and Oracle behaviour and reads
    /// DataObject as the server being edited. Both must be in place before the form loads.
    /// </summary>
    public class DSQLServerProperties : PropertyPageBase
    {
        /// <summary>
        /// This add/edit database dialog is created on first use and then kept. Reusing it lets it
        /// skip reloading the server's database list when it was last used for the same server
        /// name.
        /// </summary>
        DAddDatabase dlgAddDatbase;
        /// <summary>
        /// This is passed on to the archive help dialog opened from the General page.
        /// </summary>
        CalvaTro.IFramework framework;
        /// <summary>
        /// The Oracle object picker dialog is created in LoadSettingsPage the first time an Oracle
        /// server is loaded. btObject_Click and the connection methods use it directly, so it must
        /// exist by the time the Oracle tabs are reachable.
        /// </summary>
        OracleObject obj;
        /// <summary>
        /// The operations picker is created alongside the object picker. It only receives a flag
        /// saying whether a connection exists, not the connection itself.
        /// </summary>
        Operations ops;
        /// <summary>
        /// The statements picker is created in LoadSettingsPage. It gets the current connection
        /// through its config property in UpdateControlsConn.
        /// </summary>
        Statements stmts;
        /// <summary>
        /// The users picker is created in LoadSettingsPage. Its SelectedUsers list is cleared
        /// together with txUsers in ResetOracleControls.
        /// </summary>
        Users users;
        /// <summary>
        /// This is the live Oracle connection, or null when there is none or it failed to
        /// initialise. It is only set in bwOracleConn_RunWorkerCompleted and is cleared by
        /// ResetOracleConn, by a new connect attempt and by UpdateControlsConn. Every audit action
        /// and loader checks it for null first.
        /// </summary>
        OracleConfig oconf;
        /// <summary>
        /// Fields from here down to orclPass, together with orclIsSID, cache the values used by the
        /// last connection attempt. tabProperties_SelectedIndexChanged compares the current form
        /// values against them to decide whether to reconnect. ResetOracleConn restores these
        /// starting values.
        /// </summary>
        string orclServerName = "";
        int orclPort = 1521;
        string orclSIDorServiceName = "";
        string orcleUserName = "";
        string orclPass = "";
        /// <summary>
        /// This holds the result text of the last connection test. It is written by the test worker
        /// thread, by its completion handler and by TestOraConn. An empty string means the test has
        /// not reported yet.
        /// </summary>
        string testRes = "";
        /// <summary>
        /// This is the tab that was active before the current selection change. It lets tab
        /// switching tell a move between the two Oracle tabs apart from entering them from
        /// elsewhere.
        /// </summary>
        TabPage lastSelectedTab;
        /// <summary>
        /// This is the group the server belongs to. Its server type drives the page layout, and its
        /// credentials are used whenever the server inherits logon settings.
        /// </summary>
        SQLServerAudit.SQLGroupInfo groupInfo;
        /// <summary>
        /// This view over the audited-statements table backs the virtual lvStatements. It is null
        /// while there is no connection, and ShowStatementsAudit sets the list size to zero first
        /// so the view is never read in that state.
        /// </summary>
        DataView dvStatements;
        /// <summary>
        /// This view over the audited-objects table backs the virtual lvObjects. It is null without
        /// a connection, under the same list-size rule as dvStatements.
        /// </summary>
        DataView dvObjects;
        /// <summary>
        /// This is the sort state for lvObjects: -1 before any header click, 0 for ascending and 1
        /// for descending.
        /// </summary>
        int _objectsSortOrder = -1;
        /// <summary>
        /// This is the sort state for lvStatements, with the same meaning of -1, 0 and 1 as
        /// _objectsSortOrder.
        /// </summary>
        int _statementsSortOrder = -1;
        bool orclIsSID;

        private ToolTip ttLegend = new ToolTip();
        /// <summary>
        /// This controller shows the hint that spells out an audit code when the mouse is over a
        /// cell in lvObjects.
        /// </summary>
        private DevExpress.Utils.ToolTipController ttController = new DevExpress.Utils.ToolTipController();

        /// <summary>
        /// All controls and event wiring are created here. Data is only filled in later by the Load
        /// handler.
        /// </summary>
        public DSQLServerProperties()
        {
            InitializeComponent();
        }
      
        /// <summary>
        /// Sets the group info of this server.
        /// </summary>
        public SQLServerAudit.SQLGroupInfo GroupInfo
        {
            // This must be assigned before the form loads, because every Load step reads
            // GroupInfo.SqlServerType.
            get { return groupInfo; }
            set { this.groupInfo = value; }
        }

        /// <summary>
        /// Gets the SQL Server object associated with the properties form.
        /// </summary>
        private SQLServerAudit.SQLServerInfo SQLServer
        {
            // The `as` cast yields null if DataObject holds another type. Load, validation and
            // save all read through this property, so DataObject must be a SQLServerInfo before
            // the page is shown.
            get { return DataObject as SQLServerAudit.SQLServerInfo; }
        }

        /// <summary>
        /// Gets/Sets the framework used for requested tools.
        /// </summary>
        public CalvaTro.IFramework Framework
        {
            get { return framework; }
            set { framework = value; }
        }
     
        /// <summary>
        /// Loads the data.
        /// </summary>
        private void DSQLServerProperties_Load(object sender, EventArgs e)
        {
            // Starting from the General tab means the first switch to an Oracle tab counts as
            // coming from a non-Oracle tab, so it can trigger a connection attempt.
            lastSelectedTab = tabPageGeneral;
            this.Text = SQLServer.Name;
            // The pages are filled in this order. LoadSettingsPage runs last because it adds and
            // removes tab pages according to the server type.
            LoadGeneralPage();
            LoadLogonCredentialsPage();
            LoadSettingsPage();
            // Filling the controls fires the change handlers, so the dirty flag is cleared after
            // loading.
            IsDirty = false;
        }

        #region General Page

        /// <summary>
        /// Loads the general tab page.
        /// </summary>
        private void LoadGeneralPage()
        {
            // Setting these controls fires their change handlers, which set IsDirty. Load then
            // clears the flag.
            chkInheritProcessing.Checked = SQLServer.InheritProcessing;
            rbArchiveAllSQL.Checked = SQLServer.ArchiveAll;
            rbProcessSQL.Checked = !SQLServer.ArchiveAll;
            // AutoArchive is only read when selective processing is on. With archive-all, the
            // check box keeps its designer default.
            if (rbProcessSQL.Checked)
                chkBoxSqlArchiveEvents.Checked = SQLServer.AutoArchive;
            // The same labels serve both server types. The product name in them is swapped to
            // match the group's server type.
            if (GroupInfo.SqlServerType == (int)SqlServerType.msSql)
            {
                // The SQL Server profiles are loaded into the tree before the label texts are
                // adjusted. The Oracle branch below does the same with the Oracle profile type.
                propertyPageHeader7.Image = Properties.Resources.Microsoft_1071;
                profilesTreeSQL.RefreshProfiles(ProfilesSettings.ProfileType.SqlServer); 
                // Replace only acts when the other product name is present, so running this again
                // on already adjusted text leaves it unchanged.
                this.chkInheritProcessing.Text = this.chkInheritProcessing.Text.Replace("Oracle Server", "SQL Server");
                this.propertyPageHeader7.Title = this.propertyPageHeader7.Title.Replace("Oracle Server", "SQL Server");
                this.lblGeneralTopDescription.Text = this.lblGeneralTopDescription.Text.Replace("Oracle Server", "SQL Server");
                
            }
            else
            {
                propertyPageHeader7.Image = Properties.Resources.oracle32;
                this.chkInheritProcessing.Text = this.chkInheritProcessing.Text.Replace("SQL Server", "Oracle Server");
                this.propertyPageHeader7.Title = this.propertyPageHeader7.Title.Replace("SQL Server", "Oracle Server");
                this.lblGeneralTopDescription.Text = this.lblGeneralTopDescription.Text.Replace("SQL Server", "Oracle Server");
                profilesTreeSQL.RefreshProfiles(ProfilesSettings.ProfileType.OracleServer); 
            }
            // The selected profiles are assigned after the tree was refreshed for the right
            // profile type.
            profilesTreeSQL.ProfilesList = SQLServer.ProfilesList;
        }

        /// <summary>
        /// Update the dialog's enabled status.
        /// </summary>
        private void UpdateDialog()
        {
            // General Page
            lblGeneralTopDescription.Enabled = !chkInheritProcessing.Checked;
            // The inherit box for processing disables the whole General page. The profile tree and
            // auto-archive box additionally need selective processing chosen.
            rbArchiveAllSQL.Enabled = !chkInheritProcessing.Checked;
            rbProcessSQL.Enabled = !chkInheritProcessing.Checked;  
            profilesTreeSQL.Enabled = !chkInheritProcessing.Checked && rbProcessSQL.Checked;
            chkBoxSqlArchiveEvents.Enabled = !chkInheritProcessing.Checked && rbProcessSQL.Checked;
            noteControl1.Enabled = !chkInheritProcessing.Checked;

            // Logon Page
            lblLogonTopDescr.Enabled = !chkInheritCredentials.Checked;
            // Logon fields follow the inherit box. The user name and password need the
            // user/password option as well, and for Oracle that option is always checked.
            rbWindowsAuth.Enabled = !chkInheritCredentials.Checked;
            rbSqlServerAuth.Enabled = !chkInheritCredentials.Checked;
            lblUsername.Enabled = !chkInheritCredentials.Checked && rbSqlServerAuth.Checked;
            edUsername.Enabled = !chkInheritCredentials.Checked && rbSqlServerAuth.Checked;
            lblPassword.Enabled = !chkInheritCredentials.Checked && rbSqlServerAuth.Checked;
            edPassword.Enabled = !chkInheritCredentials.Checked && rbSqlServerAuth.Checked;

            // Settings Page
            lblSpecify.Enabled = !chkInheritSettings.Checked;
            // The Settings page follows the inherit box. The database list and its buttons also
            // require the selected-databases option.
            rbProcessAllEvents.Enabled = !chkInheritSettings.Checked;
            rbProcessSecurityEvents.Enabled = !chkInheritSettings.Checked;
            rbProcessDatabaseEvents.Enabled = !chkInheritSettings.Checked;
            lvDatabases.Enabled = !chkInheritSettings.Checked && rbProcessDatabaseEvents.Checked;
            btnAdd.Enabled = !chkInheritSettings.Checked && rbProcessDatabaseEvents.Checked;
            // Edit needs exactly one selected database, which btnEdit_Click relies on when it
            // reads SelectedIndices[0]. Remove accepts any number of selected databases.
            btnEdit.Enabled = !chkInheritSettings.Checked && rbProcessDatabaseEvents.Checked && (lvDatabases.SelectedIndices.Count == 1);
            btnRemove.Enabled = !chkInheritSettings.Checked && rbProcessDatabaseEvents.Checked && (lvDatabases.SelectedIndices.Count > 0);
        }

        /// <summary>
        /// Indicates that the fields have changed.
        /// </summary>
        private void OnChange(object sender, EventArgs e)
        {
            // Enabling is refreshed before the page is marked dirty. Most check boxes, radio
            // buttons and text boxes in the designer code point here.
            UpdateDialog();
            IsDirty = true;
        }


        #endregion

        #region Logon Credentials

        /// <summary>
        /// Loads the logon credentials page.
        /// </summary>
        private void LoadLogonCredentialsPage()
        {
            //General settings
            if (groupInfo.SqlServerType == (int)SqlServerType.msSql)
            {
                // These text swaps use the same idempotent Replace as the General page, so a
                // second load does not change the text again.
                this.rbSqlServerAuth.Text = this.rbSqlServerAuth.Text.Replace("Oracle", "SQL Server");
                this.propertyPageHeader2.Title = this.propertyPageHeader2.Title.Replace("Oracle", "SQL");
                // The two radio buttons are set from the stored flag. Their CheckedChanged
                // handlers call OnChange, and Load clears the flag afterwards.
                rbWindowsAuth.Checked = !SQLServer.SQLServerAuth;
                rbSqlServerAuth.Checked = SQLServer.SQLServerAuth;
                rbWindowsAuth.Visible = true;
                rbSqlServerAuth.Visible = true;
            }
            else
            {
                // Oracle hides the authentication choice. rbWindowsAuth keeps its previous state
                // but is unchecked once rbSqlServerAuth is checked, because both buttons share a
                // container.
                rbWindowsAuth.Visible = false;
                rbSqlServerAuth.Visible = false;
                // Oracle servers always log on with a user name and password, so the
                // authentication choice is hidden and forced to that option.
                rbSqlServerAuth.Checked = true;
                this.rbSqlServerAuth.Text = this.rbSqlServerAuth.Text.Replace("SQL Server", "Oracle");
                this.propertyPageHeader2.Title = this.propertyPageHeader2.Title.Replace("SQL", "Oracle");
            }
            // The inherit flag is applied after the authentication choice, so UpdateDialog sees
            // both when this fires OnChange.
            chkInheritCredentials.Checked = SQLServer.InheritCredentials;
            
            if (rbSqlServerAuth.Checked)
            {
                // Only the user name is shown as stored. The password box gets the placeholder
                // even if no password is stored.
                edUsername.Text = SQLServer.UserName;
                // The real password is never shown. A placeholder marks that one exists, and
                // saving leaves it as it is.
                edPassword.Text = Properties.Resources.DummyPassword;
            }
            else
            {
                // With Windows logon, both boxes are emptied. SaveCredentialsPage then stores an
                // empty user name and password.
                edUsername.Text = "";
                edPassword.Text = "";
            }

            //Oracle Server settings
            lbHost.Text = "Host: " + SQLServer.Name;
            // TryParse overwrites this starting value and writes 0 when parsing fails. The default
            // therefore comes from the zero check on the next line, not from this assignment.
            int port = 1521;
            // The port is parsed from its text form, and 0 falls back to 1521. Example: a stored
            // port of 0 shows as "1521".
            Int32.TryParse(SQLServer.Port.ToString(), out port);
            txPort.Text = port == 0 ? "1521" : port.ToString(); //defaults port
            // Both boxes receive the same stored name. Checking one radio button below fires its
            // handler, which moves the name into the matching box and empties the other one.
            txSID.Text = SQLServer.OracleSIDorServiceName;
            txServiceName.Text = SQLServer.OracleSIDorServiceName;//default is servicename
            // Example: with IsSID false, rbServiceName becomes checked. Its handler copies txSID
            // into txServiceName and then clears txSID, so only the service name box keeps the
            // value.
            rbSID.Checked = SQLServer.IsSID;
            rbServiceName.Checked = !SQLServer.IsSID;
        }

        #endregion

        #region Settings

        /// <summary>
        /// Loads the settings page.
        /// </summary>
        private void LoadSettingsPage()
        {
            // The list is cleared first so that loading again does not duplicate the database
            // entries.
            lvDatabases.Items.Clear();

            if (SQLServer.InheritSettings)
            {
                // When settings are inherited, the radio buttons and database list are not filled,
                // so they keep their designer defaults, with all events processed.
                chkInheritSettings.Checked = true;
            }
            else
            {
                chkInheritSettings.Checked = false;
                rbProcessAllEvents.Checked = SQLServer.ProcessAllEvents;
                rbProcessSecurityEvents.Checked = SQLServer.ProcessSecurityEventsOnly;
                rbProcessDatabaseEvents.Checked = SQLServer.ProcessSelectedDatabasesEventsOnly;
                // Each stored database becomes one list item. The check box shows whether scanning
                // is on for that database.
                for (int i = 0; i < SQLServer.Databases.Count; i++)
                {
                    SQLServerAudit.SQLDatabaseInfo db = SQLServer.Databases[i];
                    ListViewItem lvItem = new ListViewItem(db.Name);
                    lvItem.ImageIndex = (int)ImageIndexEnum.DBEnabled;
                    lvItem.Checked = db.ScanEnabled;
                    lvDatabases.Items.Add(lvItem);
                }
            }
            // SQL Server shows the database Settings tab. Oracle shows the statement and schema
            // object audit tabs and the connection panel instead.
            if (GroupInfo.SqlServerType == (int)SqlServerType.msSql)
            {
                // The Contains check keeps the Settings tab from being added twice when the page
                // loads again.
                if (!this.tabProperties.TabPages.Contains(tabPageSettings))
                {
                    this.tabProperties.TabPages.Add(tabPageSettings);
                }
                // For SQL Server the two Oracle tabs and the Oracle connection panel on the Logon
                // page are taken out of view.
                this.tabProperties.TabPages.Remove(tabSchemaObjects);
                this.tabProperties.TabPages.Remove(tabSQLStatements);
                this.plOracleConnSett.Visible = false;
            }
            else if (GroupInfo.SqlServerType == SqlServerType.Oracle)
            {
                // For Oracle the connection panel on the Logon page is shown and the database
                // Settings tab is dropped. The audit tabs are re-added only if missing.
                this.plOracleConnSett.Visible = true;
                this.tabProperties.TabPages.Remove(tabPageSettings);
                if (!this.tabProperties.TabPages.Contains(tabSchemaObjects))
                {
                    this.tabProperties.TabPages.Add(tabSchemaObjects);
                }
                if (!this.tabProperties.TabPages.Contains(tabSQLStatements))
                {
                    this.tabProperties.TabPages.Add(tabSQLStatements);
                }
                // The picker dialogs are created once, using the connection at that moment, which
                // may be null. Later connections reach them through UpdateControlsConn.
                if (obj == null) obj = new OracleObject(oconf);
                // The operations picker only needs to know whether a connection exists. At this
                // point that is true only if a connection was already made on this instance.
                if (ops == null) ops = new Operations(oconf != null);
                if (stmts == null) stmts = new Statements(oconf);
                if (users == null) users = new Users(oconf);
                // The columns are added only once, because this method can run again on the same
                // instance.
                if (lvStatements.Columns.Count == 0)
                {
                    lvStatements.Columns.Add("User name");
                    lvStatements.Columns.Add("Audit option");
                    lvStatements.Columns.Add("Success");
                    lvStatements.Columns.Add("Failure");
                }
                if (!this.lvStatements.VirtualMode) this.lvStatements.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize); // Mono: sizing enumerates the items, which a virtual list refuses
                if (lvObjects.Columns.Count == 0)
                {
                    lvObjects.Columns.Add("Object name");
                    lvObjects.Columns.Add("Object type");                  
                    lvObjects.Columns.Add("Alter");
                    lvObjects.Columns.Add("Audit");
                    lvObjects.Columns.Add("Comment");
                    lvObjects.Columns.Add("Delete");
                    lvObjects.Columns.Add("Grant");
                    lvObjects.Columns.Add("Index");
                    lvObjects.Columns.Add("Insert");
                    lvObjects.Columns.Add("Lock");
                    lvObjects.Columns.Add("Read");
                    lvObjects.Columns.Add("Rename");
                    lvObjects.Columns.Add("Select");
                    lvObjects.Columns.Add("Update");
                    lvObjects.Columns.Add("Execute");


                    
                }
                if (!this.lvObjects.VirtualMode) this.lvObjects.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize); // Mono: sizing enumerates the items, which a virtual list refuses
                // Image index 13 is the entry keyed "none.ico" in imageListOracle. Every header
                // starts with it, so no column looks sorted.
                foreach (ColumnHeader ch in lvStatements.Columns)
                    ch.ImageIndex = 13;
                foreach (ColumnHeader ch in lvObjects.Columns)
                    ch.ImageIndex = 13;

                // -1 means no column is sorted yet, so the first header click always sorts
                // ascending.
                _statementsSortOrder = -1;
                _objectsSortOrder = -1;
                // The helper is called after the indices are set, and the sort handlers use the
                // same sequence before marking the clicked column.
                ListViewUtils.ClearHeaderImages(this.lvObjects);
                ListViewUtils.ClearHeaderImages(this.lvStatements);
                // Both lists are virtual: .NET only keeps the sorter there, Mono's setter sorts and throws.
                if (!lvObjects.VirtualMode) lvObjects.ListViewItemSorter = new MyListViewSorter(0, 0);
                if (!lvStatements.VirtualMode) lvStatements.ListViewItemSorter = new MyListViewSorter(0, 0);
                // Each audit option box is reset to its first entry, which UpdateStatementView and
                // UpdateSchemaObjectView read as by access and on success.
                this.cbSchemaByAccess.SelectedIndex = 0;
                this.cbSchemaBySuccess.SelectedIndex = 0;
                this.cbStmtByAccess.SelectedIndex = 0;
                this.cbStmtBySuccess.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Saves the data.
        /// </summary>
        private void DSQLServerProperties_SaveData(bool isNew, PropertyPageBase sender)
        {
            // All three pages are written every time, whatever the server type. The Oracle
            // connection fields are saved from the credentials page even for SQL Server.
            SaveGeneralPage();
            SaveCredentialsPage();
            SaveSettingsPage();
        }

        /// <summary>
        /// Saves the general page.
        /// </summary>
        private void SaveGeneralPage()
        {
            // These three values are copied as they stand. AutoArchive is saved even when
            // archive-all is selected.
            SQLServer.InheritProcessing = chkInheritProcessing.Checked;
            SQLServer.ArchiveAll = rbArchiveAllSQL.Checked;
            SQLServer.AutoArchive = chkBoxSqlArchiveEvents.Checked;
            // The profile list is replaced in place instead of being assigned a new list.
            SQLServer.ProfilesList.Clear();
            SQLServer.ProfilesList.AddRange(profilesTreeSQL.ProfilesList);
        }

        /// <summary>
        /// Saves the credentials page.
        /// </summary>
        private void SaveCredentialsPage()
        {
            SQLServer.InheritCredentials = chkInheritCredentials.Checked;
            // For Oracle this is always true, because LoadLogonCredentialsPage forces the
            // user/password option.
            SQLServer.SQLServerAuth = rbSqlServerAuth.Checked;
            // The user name is stored trimmed. For Windows logon it is the empty text set during
            // load.
            SQLServer.UserName = edUsername.Text.Trim();
            // The placeholder password means "unchanged", so the stored password is kept. Only a
            // newly typed password is trimmed and saved.
            SQLServer.Password = edPassword.Text == Properties.Resources.DummyPassword ? SQLServer.Password : edPassword.Text.Trim();
            // Only the box that matches the selected mode is saved, because the mode handlers keep
            // the name in just one of the two boxes.
            SQLServer.IsSID = rbSID.Checked;
            SQLServer.OracleSIDorServiceName = rbSID.Checked?txSID.Text:txServiceName.Text;
            // TryParse checks the text and Int32.Parse converts it again. Example: "1522" saves
            // 1522, "abc" saves 1521, and "0" saves 0 because it parses.
            int port = 1521;
            // A port that is not a number is saved as 1521.
            SQLServer.Port = (Int32.TryParse(txPort.Text, out port)) ? Int32.Parse(txPort.Text) : 1521;
        }

        /// <summary>
        /// Saves the settings page.
        /// </summary>
        private void SaveSettingsPage()
        {
            // The database list is rebuilt from the list view, and it stays empty when the
            // settings are inherited.
            SQLServer.Databases.Clear();
            // The event choice and the database list are saved only with local settings. When
            // inheriting, the stored choice keeps its previous values and the list stays empty.
            if (chkInheritSettings.Checked)
            {
                SQLServer.InheritSettings = true;
            }
            else
            {
                SQLServer.InheritSettings = false;
                SQLServer.ProcessAllEvents = rbProcessAllEvents.Checked;
                SQLServer.ProcessSecurityEventsOnly = rbProcessSecurityEvents.Checked;                
                SQLServer.ProcessSelectedDatabasesEventsOnly = rbProcessDatabaseEvents.Checked;
                // A new SQLDatabaseInfo is built from each row's text and check state, in list
                // order.
                for (int i = 0; i < lvDatabases.Items.Count; i++)
                {
                    SQLServerAudit.SQLDatabaseInfo db = new SQLServerAudit.SQLDatabaseInfo();
                    db.Name = lvDatabases.Items[i].Text;
                    db.ScanEnabled = lvDatabases.Items[i].Checked;
                    SQLServer.Databases.Add(db);
                }
            }
        }

        /// <summary>
        /// Validates the data.
        /// </summary>
        /// <returns>True, if valid.</returns>
        private bool DSQLServerProperties_ValidateData()
        {
            // The && operators stop at the first failing page. Only one message is shown, and
            // pages are checked in the order general, credentials, settings.
            if (ValidateGeneralPage() && ValidateCredentialsPage() && ValidateSettingsPage())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Validates the general page.
        /// </summary>
        /// <returns>true, if valid.</returns>
        private bool ValidateGeneralPage()
        {
            // A profile must be chosen only when the profile tree is in use, has profiles, and
            // automatic archiving is off.
            if (!chkBoxSqlArchiveEvents.Checked && profilesTreeSQL.Enabled && profilesTreeSQL.Nodes.Count > 0 && profilesTreeSQL.ProfilesList.Count == 0)
            {
                // The General tab is brought to the front before the message, so the user sees the
                // profile tree the warning refers to.
                tabProperties.SelectedTab = tabPageGeneral;
                MsgBox.Show(Properties.Resources.SelectProfiles, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                profilesTreeSQL.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates the credentials page.
        /// </summary>
        /// <returns>true, if valid.</returns>
        private bool ValidateCredentialsPage()
        {
            // A user name is required only when this server uses its own credentials with user and
            // password logon.
            if (!chkInheritCredentials.Checked && rbSqlServerAuth.Checked)
            {
                // The trimmed user name is written back into the box, so the page shows the value
                // that will be saved.
                edUsername.Text = edUsername.Text.Trim();
                if (edUsername.Text.Length == 0)
                {
                    // The Logon tab is selected before the message, and the user name box gets
                    // focus afterwards.
                    tabProperties.SelectedTab = tabPageCredentials;
                    MsgBox.Show(this, Properties.Resources.InvalidUserName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    edUsername.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Validates the settings page.
        /// </summary>
        /// <returns>true, if valid.</returns>
        private bool ValidateSettingsPage()
        {
            // With inherited settings no database check is needed, because SaveSettingsPage then
            // stores an empty database list.
            if (!chkInheritSettings.Checked)
            {              
                // Processing only selected databases requires at least one of them to be checked.
                if (rbProcessDatabaseEvents.Checked && !IsDatabaseChecked())
                {
                    // Here the message appears before the Settings tab is selected.
                    MsgBox.Show(Properties.Resources.NoDatabaseIsSelected, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tabProperties.SelectedTab = tabPageSettings;
                    lvDatabases.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if any database is checked .
        /// </summary>
        /// <returns>true, if a database is checked.</returns>
        private bool IsDatabaseChecked()
        {
            // The loop stops at the first checked item, and an empty list returns false.
            for (int i = 0; i < lvDatabases.Items.Count; i++)
            {
                if (lvDatabases.Items[i].Checked)
                    return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// This handler runs after a profile node's check state changes in the tree.
        /// </summary>
        private void profilesTreeSQL_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The check change is routed through OnChange so that enabling is refreshed and the
            // page is marked dirty.
            this.OnChange(sender, null); 
        }

        /// <summary>
        /// A selection change only affects which buttons are enabled, so this calls UpdateDialog
        /// and does not mark the page dirty.
        /// </summary>
        private void lvDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDialog();
        }

        private void lvDatabases_DoubleClick(object sender, EventArgs e)
        {
        }     

        /// <summary>
        /// Displays a dialog for configuring the database.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The dialog's title is set on each click, because the same instance also serves Edit.
            if (dlgAddDatbase == null) dlgAddDatbase = new DAddDatabase();
            dlgAddDatbase.Text = Properties.Resources.AddDatabase;
            // The database list is reloaded only when the dialog was last used for a different
            // server.
            if (dlgAddDatbase.SqlServerName != null && dlgAddDatbase.SqlServerName.CompareTo(SQLServer.Name) == 0)
                dlgAddDatbase.ReloadDatbases = false;
            else
                dlgAddDatbase.ReloadDatbases = true;

            // The dialog is given the live item collection of the list, not a copy.
            dlgAddDatbase.DatabasesList = this.lvDatabases.Items;
            dlgAddDatbase.SqlServerName = SQLServer.Name;
            // With inherited credentials, the group's logon is used to list databases. Otherwise
            // the values currently on the logon page are used.
            dlgAddDatbase.UseWinAuth = chkInheritCredentials.Checked ? !(groupInfo.SqlServerAuth) : rbWindowsAuth.Checked; 
            // These follow the same source rule as UseWinAuth. A placeholder password stands for
            // the stored password. Example: an untouched password box passes SQLServer.Password,
            // while a typed " abc " passes "abc".
            dlgAddDatbase.Username = chkInheritCredentials.Checked ? groupInfo.Username : edUsername.Text.Trim();
            dlgAddDatbase.Password = chkInheritCredentials.Checked ? groupInfo.Password : edPassword.Text == Properties.Resources.DummyPassword ? SQLServer.Password : edPassword.Text.Trim();
            // The name is emptied so a new entry does not start with the last edited name.
            dlgAddDatbase.DatabaseName = "";            
            if (dlgAddDatbase.ShowDialog() == DialogResult.OK)
            {
                // A new database is added checked, so it is scanned, and it becomes the only
                // selected row. The selection change also runs UpdateDialog through
                // lvDatabases_SelectedIndexChanged.
                ListViewItem lvItem = this.lvDatabases.Items.Add(dlgAddDatbase.DatabaseName);
                // The item's Name copies its text, which is the key ListView collections use for
                // lookups by string.
                lvItem.Name = lvItem.Text;
                lvItem.ImageIndex = (int)ImageIndexEnum.DBEnabled;
                lvItem.Checked = true;
                lvDatabases.SelectedIndices.Clear();
                lvDatabases.SelectedIndices.Add(lvItem.Index);
                lvDatabases.EnsureVisible(lvItem.Index);
                // The page is marked dirty only when the dialog returns OK, so cancelling leaves
                // it unchanged.
                IsDirty = true;
            }
        }

        /// <summary>
        /// Displays a dialog for configuring the database.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Edit shares the dialog instance with Add. The title and the reload decision are set
            // the same way as in btnAdd_Click.
            if (dlgAddDatbase == null) dlgAddDatbase = new DAddDatabase();
            dlgAddDatbase.Text = Properties.Resources.EditDatabase;
            if (dlgAddDatbase.SqlServerName != null && dlgAddDatbase.SqlServerName.CompareTo(SQLServer.Name) == 0)
                dlgAddDatbase.ReloadDatbases = false;
            else
                dlgAddDatbase.ReloadDatbases = true;

            dlgAddDatbase.DatabasesList = this.lvDatabases.Items;
            dlgAddDatbase.DatabasesList = this.lvDatabases.Items; 
            // The same credential resolution as in btnAdd_Click is used, with the inherit box
            // choosing between group and page values.
            dlgAddDatbase.SqlServerName = SQLServer.Name;
            dlgAddDatbase.UseWinAuth = chkInheritCredentials.Checked ? !(groupInfo.SqlServerAuth) : rbWindowsAuth.Checked; 
            dlgAddDatbase.Username = chkInheritCredentials.Checked ? groupInfo.Username : edUsername.Text.Trim();
            dlgAddDatbase.Password = chkInheritCredentials.Checked ? groupInfo.Password : edPassword.Text == Properties.Resources.DummyPassword ? SQLServer.Password : edPassword.Text.Trim();
            // The Edit button is enabled only with exactly one selected item, so index 0 is that
            // item.
            dlgAddDatbase.DatabaseName = lvDatabases.Items[lvDatabases.SelectedIndices[0]].Text;
            if (dlgAddDatbase.ShowDialog() == DialogResult.OK)
            {
                // Only the name of the selected row is replaced. Its check state and image stay as
                // they were.
                lvDatabases.Items[lvDatabases.SelectedIndices[0]].Text = dlgAddDatbase.DatabaseName;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Removes the selected databases.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // The items are collected first, because removing them by index while walking the
            // selection would shift the remaining indices.
            List<ListViewItem> toRemove = new List<ListViewItem>();
            // The selected items are copied out first. Removing them by reference afterwards does
            // not depend on indices.
            for (int i = 0; i < lvDatabases.SelectedIndices.Count; i++)
            {
                toRemove.Add(lvDatabases.Items[lvDatabases.SelectedIndices[i]]);
            }
            for (int i = 0; i < toRemove.Count; i++)
            {
                lvDatabases.Items.Remove(toRemove[i]);
            }
            // The page is marked dirty even when nothing was selected and no item was removed.
            IsDirty = true;
        }

        /// <summary>
        /// This overload handles ItemChecked on the database list. It only sets the dirty flag and
        /// does not refresh enabling.
        /// </summary>
        private void OnChange(object sender, ItemCheckedEventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// The auto-archive box does not change which controls are enabled, so only the dirty flag
        /// is set.
        /// </summary>
        private void chkBoxSqlArchiveEvents_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void pctBoxHelpSQL_Click(object sender, EventArgs e)
        {
            // A new help dialog is built on each click and given the framework assigned to this
            // page.
            DHelpArchive _dialog = new DHelpArchive();
            _dialog.Framework = this.framework;
            _dialog.ShowDialog();
        }

        private void btObject_Click(object sender, EventArgs e)
        {
            // The object list is reloaded from the connection before each showing of the picker.
            obj.LoadOracleObjects();
            obj.ShowDialog(this);
            // The text box is rebuilt only when the picker reports a confirmed choice. Otherwise
            // the earlier selection stays.
            if (obj.Result)
            {
                txObject.Text = "";
                // An "ALL OBJECTS" entry replaces everything gathered before it with "ALL".
                // Example: a single "ALL OBJECTS" choice gives "ALL".
                foreach (string s in obj.SelectedObjects) 
                     if (s.Contains("ALL OBJECTS"))
                     {                          
                            txObject.Text = "ALL" ; 
                     }
                     else   
                         txObject.Text += s + ","; 
                 // The trailing comma is cut off the joined list. Example: "A,B," becomes "A,B".
                 // When only "ALL" was set, there is no comma to cut.
                 if (txObject.Text.IndexOf(",") > 0) 
                     txObject.Text = txObject.Text.Substring(0, txObject.Text.Length - 1);                
            }
        }


        /// <summary>
        /// The operations picker is shown with this page as owner. Its SelectedOperations become a
        /// comma-separated list that UpdateSchemaObjectView splits again.
        /// </summary>
        private void btOperations_Click(object sender, EventArgs e)
        {            
            ops.ShowDialog(this);
            if (ops.Result)
            {
                txOperations.Text = "";
                foreach (string s in ops.SelectedOperations)
                    txOperations.Text += s + ",";
                // The trailing comma is cut off. Example: "ALTER,DELETE," becomes "ALTER,DELETE".
                if (txOperations.Text.IndexOf(",") > 0)
                    txOperations.Text = txOperations.Text.Substring(0, txOperations.Text.Length - 1);
            }
        }

        private void lbShowSchema_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }    

        /// <summary>
        /// This handles the add button on the statements tab. With no connection the click does
        /// nothing.
        /// </summary>
        private void btCheck_Click(object sender, EventArgs e)
        {
            if (oconf != null)
            {
                // Both a statement list and a user list must be chosen before audit options can be
                // changed on the server.
                if (txStatements.Text.Trim().Equals("") || txUsers.Text.Trim().Equals(""))
                {
                    MsgBox.Show(Properties.Resources.ValidateStopAuditStmts, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Type 0 asks UpdateStatementView to add audit options.
                UpdateStatementView(0);
            }
        }

        /// <summary>
        /// This handles the remove button on the statements tab. It needs the same inputs as
        /// adding.
        /// </summary>
        private void btRemoveSqlStatements_Click(object sender, EventArgs e)
        {
            if (oconf != null)
            {
                if (txStatements.Text.Trim().Equals("") || txUsers.Text.Trim().Equals(""))
                {
                    MsgBox.Show(Properties.Resources.ValidateStopAuditStmts, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Type 1 asks UpdateStatementView to remove audit options.
                UpdateStatementView(1);
            }
        }

        /// <summary>
        /// The comma-separated text from the pickers is split back into single statements without
        /// trimming. Example: "ALTER,DELETE" gives ALTER and DELETE. Type 0 adds, 1 removes, and
        /// any other value only refreshes the list.
        /// </summary>
        private void UpdateStatementView(int type)
        {
            List<string> statementOperations = new List<string>();
            string[] strStmts = txStatements.Text.Split(',');
            foreach (string s in strStmts)
                statementOperations.Add(s);
            // Combo index 0 is by access, and any other index is by session.
            AuditTypes action = cbStmtByAccess.SelectedIndex == 0 ? AuditTypes.BY_ACCESS : AuditTypes.BY_SESSION;
            // Index 0 is success, 1 is failure, and any other index means both.
            SuccessAuditoperations success = cbStmtBySuccess.SelectedIndex == 0 ?  SuccessAuditoperations.onSuccess:cbStmtBySuccess.SelectedIndex == 1 ? SuccessAuditoperations.onFailure : SuccessAuditoperations.onAll;
            // An empty string is taken as success. Any other text is shown to the user as a
            // warning.
            string msgErr = "";
            if (type == 0)
                msgErr = oconf.AddUserAudit(txUsers.Text, statementOperations, action, success);
            else if (type == 1)
                msgErr = oconf.RemoveUserAudit(txUsers.Text, statementOperations, success);
            // The list is refreshed before any error is shown, so it reflects what the server
            // really holds after a partial change.
            RunStatementsLoadWorker();
            if (!msgErr.Equals(""))
                MsgBox.Show(msgErr, MessageBoxButtons.OK, MessageBoxIcon.Warning);

        }

        /// <summary>
        /// The state label is shown before the worker starts. A load that is already running is not
        /// restarted, and its result is what gets displayed.
        /// </summary>
        private void RunStatementsLoadWorker()
        {
            if (oconf != null)
                lbStateStmts.Text = "loading...";
            else
                lbStateStmts.Text = "no connection";
            lbStateStmts.Visible = true;
            if (!bwStatementsLoader.IsBusy)
                bwStatementsLoader.RunWorkerAsync();
        }


        /// <summary>
        /// This mirrors RunStatementsLoadWorker for the schema objects list, with its own label and
        /// worker.
        /// </summary>
        private void RunObjectsWorker()
        {
            if (oconf != null)
                lbStateObjects.Text = "loading...";
            else
                lbStateObjects.Text = "no connection";
            lbStateObjects.Visible = true;
            if (!bwObjectsLoader.IsBusy)
                bwObjectsLoader.RunWorkerAsync();
        }

        /// <summary>
        /// This runs on the UI thread from the loader's completion handler and from
        /// ResetOracleControls. A null table means there is no connection.
        /// </summary>
        private void ShowStatementsAudit(DataTable dtable)
        {
            if (dtable == null)
            {                
                lbStateStmts.Visible = true;
                lbStateStmts.Text = "no connection";
                // The list size is set to zero before the view is dropped, so the virtual list
                // asks for no rows while dvStatements is null.
                lvStatements.VirtualListSize = 0;
                dvStatements = null;
            }
            else
            {
                lbStateStmts.Visible = false;
                // The table's DefaultView is used, so the sort set here and by header clicks
                // applies to that table's shared view.
                dvStatements = dtable.DefaultView;
                // The view starts sorted by user name, matching the reset header images.
                dvStatements.Sort = "User name ASC";
                // The virtual list shows exactly one row per row in the view.
                lvStatements.VirtualListSize = dvStatements.Count;
            }
            if (!this.lvStatements.VirtualMode) this.lvStatements.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize); // Mono: sizing enumerates the items, which a virtual list refuses
            // Invalidate makes the list redraw and ask RetrieveVirtualItem for rows from the new
            // view.
            lvStatements.Invalidate();
            // Every header image is reset, so the next header click sorts ascending whatever
            // _statementsSortOrder holds, because no column has image 4.
            foreach (ColumnHeader ch in lvStatements.Columns)
                ch.ImageIndex = 13;
            ListViewUtils.ClearHeaderImages(this.lvStatements);
        }


        /// <summary>
        /// This mirrors ShowStatementsAudit for the objects list. The null case shows "no
        /// connection" and empties the list.
        /// </summary>
        private void ShowObjectsAudit(DataTable dtable)
        {
            if (dtable==null)
            {
                lbStateObjects.Visible = true;
                lbStateObjects.Text = "no connection";
                // The size is zeroed before dvObjects is cleared, so lvObjects_RetrieveVirtualItem
                // is not called against a null view.
                lvObjects.VirtualListSize = 0;
                dvObjects = null;
            }
            else
            {
                lbStateObjects.Visible = false;
                // The table's DefaultView is shared with any other user of the same table.
                dvObjects = dtable.DefaultView;
                // The view starts sorted by object name, matching the reset header images.
                dvObjects.Sort = "Object name ASC";
                lvObjects.VirtualListSize = dvObjects.Count;
            }
            if (!this.lvObjects.VirtualMode) this.lvObjects.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize); // Mono: sizing enumerates the items, which a virtual list refuses
            lvObjects.Invalidate();
            foreach (ColumnHeader ch in lvObjects.Columns)
                ch.ImageIndex = 13;
            ListViewUtils.ClearHeaderImages(this.lvObjects);
        }

        /// <summary>
        /// This handles the add button on the schema objects tab. Without a connection nothing
        /// happens.
        /// </summary>
        private void btCheckSchemaObjects_Click(object sender, EventArgs e)
        {
             if (oconf != null)
             {
                 // Both an object and an operation list must be chosen before object audit options
                 // can be changed.
                 if (txObject.Text.Trim().Equals("") || txOperations.Text.Trim().Equals(""))
                 {
                     MsgBox.Show(Properties.Resources.ValidateStopAuditObjects, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                     return;
                 }
                 // Type 0 adds object audit options.
                 UpdateSchemaObjectView(0);
             }
        }

 
        /// <summary>
        /// This handles the remove button on the schema objects tab. It needs the same object and
        /// operation inputs as adding.
        /// </summary>
        private void btUncheckSchemaObjects_Click(object sender, EventArgs e)
        {
            if (oconf != null)
            {
                if (txObject.Text.Trim().Equals("") || txOperations.Text.Trim().Equals(""))
                {
                    MsgBox.Show(Properties.Resources.ValidateStopAuditObjects, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Type 1 removes object audit options.
                UpdateSchemaObjectView(1);
            }
        }


        /// <summary>
        /// The operations text is split on commas and each token is matched exactly and
        /// case-sensitively against the switch. Example: "ALTER,DELETE" gives ALTER and DELETE,
        /// while "alter" would be skipped.
        /// </summary>
        private void UpdateSchemaObjectView(int type)
        {
            List<ObjectAuditOperations> objectOperations = new List<ObjectAuditOperations>();
            string[] strOps = txOperations.Text.Split(',');
            string _objectType = strOps[0];
            foreach (string s in strOps)
                switch (s)
                {
                    // "ALL" is mapped to the combined action option. Tokens that are not listed
                    // are ignored.
                    case "ALL":
                        objectOperations.Add(ObjectAuditOperations.ALL);
                        break;
                    case "ALTER":
                        objectOperations.Add(ObjectAuditOperations.ALTER);
                        break;
                    case "AUDIT":
                        objectOperations.Add(ObjectAuditOperations.AUDIT);
                        break;
                    case "COMMENT":
                        objectOperations.Add(ObjectAuditOperations.COMMENT);
                        break;
                    case "DELETE":
                        objectOperations.Add(ObjectAuditOperations.DELETE);
                        break;
                    case "EXECUTE":
                    objectOperations.Add(ObjectAuditOperations.EXECUTE);
                        break;
                    case "GRANT":
                    objectOperations.Add(ObjectAuditOperations.GRANT);
                        break;
                    case "INDEX":
                    objectOperations.Add(ObjectAuditOperations.INDEX);
                        break;
                    case "INSERT":
                    objectOperations.Add(ObjectAuditOperations.INSERT);
                        break;
                    case "LOCK":
                    objectOperations.Add(ObjectAuditOperations.LOCK);
                        break;
                    case "READ":
                    objectOperations.Add(ObjectAuditOperations.READ);

                        break;
                    case "RENAME":
                    objectOperations.Add(ObjectAuditOperations.RENAME);

                        break;
                    case "SELECT":
                    objectOperations.Add(ObjectAuditOperations.SELECT);

                        break;
                    case "UPDATE":
                    objectOperations.Add(ObjectAuditOperations.UPDATE);
                        break;
                    default:
                        break;
                }
            // The access and success choices are read the same way as in UpdateStatementView.
            AuditTypes action = cbSchemaByAccess.SelectedIndex == 0 ? AuditTypes.BY_ACCESS : AuditTypes.BY_SESSION;
            // Index 0 is success, 1 is failure, and any other index means both.
            SuccessAuditoperations success = cbSchemaBySuccess.SelectedIndex == 0 ? SuccessAuditoperations.onSuccess : cbSchemaBySuccess.SelectedIndex == 1 ? SuccessAuditoperations.onFailure : SuccessAuditoperations.onAll;
            string msgErr = "";
            // The object text goes to the connection as one string, which may be a comma-separated
            // list or "ALL".
            if (type==0)
                msgErr = oconf.AddObjectAudit(txObject.Text, objectOperations, action, success);
            else if (type == 1) msgErr = oconf.RemoveObjectAudit(txObject.Text, objectOperations, success);
            // Here any error is shown before the objects list is reloaded.
            if (!msgErr.Equals(""))
                MsgBox.Show(msgErr, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // The list is reloaded after every add or remove attempt, whether it succeeded or not.
            RunObjectsWorker();            
        }

        private void btStatements_Click(object sender, EventArgs e)
        {
            // The statements picker builds txStatements the same way btOperations_Click builds its
            // list, with the trailing comma removed.
            stmts.ShowDialog();
            if (stmts.Result)
            {
                txStatements.Text = "";
                foreach (string s in stmts.SelectedStatements)
                    txStatements.Text += s + ",";
                if (txStatements.Text.IndexOf(",") > 0)
                    txStatements.Text = txStatements.Text.Substring(0, txStatements.Text.Length - 1);
            }
        }

        private void btUsers_Click(object sender, EventArgs e)
        {
            // The users picker fills txUsers. UpdateStatementView passes that text to the
            // connection as it is.
            users.ShowDialog(this);
            if (users.Result)
            {
                txUsers.Text = "";
                foreach (string s in users.SelectedUsers)
                    txUsers.Text += s + ",";
                if (txUsers.Text.IndexOf(",") > 0)
                    txUsers.Text = txUsers.Text.Substring(0, txUsers.Text.Length - 1);

            } 
        }

        /// <summary>
        /// CheckedChanged fires both when the button gains and when it loses its check, so the text
        /// is moved only on gaining it. Example: "ORCL" typed as a service name moves into the SID
        /// box.
        /// </summary>
        private void rbSID_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSID.Checked)
            {
                // The single name value moves to the SID box, so switching modes keeps what the
                // user typed.
                txSID.Text = txServiceName.Text;
                txServiceName.Text = "";
                txSID.Enabled = true;
                txServiceName.Enabled = false;
            }
            // OnChange runs on both transitions, so enabling is refreshed and the page is marked
            // dirty.
            OnChange(sender, new EventArgs());
        }

        /// <summary>
        /// This mirrors rbSID_CheckedChanged in the other direction.
        /// </summary>
        private void rbServiceName_CheckedChanged(object sender, EventArgs e)
        {
            if (rbServiceName.Checked)
            {
                // The single name value moves to the service name box, so switching modes keeps
                // what the user typed.
                txServiceName.Text = txSID.Text;
                txSID.Text = "";
                txSID.Enabled = false;
                txServiceName.Enabled = true;
            }
        }

        /// <summary>
        /// The Oracle connection is only managed when one of the two Oracle audit tabs becomes
        /// active. For every other tab the method just records the selection at the end.
        /// </summary>
        private void tabProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabProperties.SelectedTab == tabSchemaObjects || (tabProperties.SelectedTab == tabSQLStatements))
            { 
                           
                // Unlike the save path, the parsed value itself is used here. A text of "0"
                // therefore gives port 0 and not 1521.
                int port = 1521;
                // A port that is not a number is treated as 1521, matching what
                // SaveCredentialsPage stores.
                int newPort = (Int32.TryParse(txPort.Text, out port)) ? port : 1521;
                // The SID flag and the name come from the current form values, even before they
                // are saved.
                bool newIsSID = rbSID.Checked;
                string newOrclSIDorServiceName = rbSID.Checked ? txSID.Text : txServiceName.Text;
                // The group's logon is the starting point. It is replaced only when the server has
                // its own credentials.
                string newOrcleUserName = groupInfo.Username;
                string newOrclPass = groupInfo.Password;
                if (!chkInheritCredentials.Checked)
                {
                    // With own credentials, the page values are used, and a placeholder password
                    // stands for the stored one.
                    if (rbSqlServerAuth.Checked)
                    {
                        newOrcleUserName = edUsername.Text;
                        newOrclPass = edPassword.Text == Properties.Resources.DummyPassword ? SQLServer.Password : edPassword.Text.Trim();
                    }
                    else if (rbWindowsAuth.Checked)
                    {
                        // Windows logon gives an empty user name, which the check below treats as
                        // not enough to connect.
                        newOrcleUserName = "";
                        newOrclPass = "";
                    }
                }

                // A reconnect is only considered when coming from a non-Oracle tab. Moving between
                // the statements and schema objects tabs reuses the current connection.
                if (lastSelectedTab != tabSchemaObjects && lastSelectedTab != tabSQLStatements)
                {
                    // Example: a service name "ORCL" with user "audit" goes on to the change
                    // check. An empty name or user goes to the reset branch instead.
                    if (!newOrclSIDorServiceName.Equals("") && !newOrcleUserName.Equals(""))
                    {
                        // The connection is rebuilt only when a value differs from the one cached
                        // by the last attempt: server, port, SID/service flag, SID or service
                        // name, user, or password.
                        if (newPort != orclPort
                          || newOrclSIDorServiceName != orclSIDorServiceName
                          || newOrcleUserName != orcleUserName
                          || newOrclPass != orclPass
                          || SQLServer.Name != orclServerName
                          || orclIsSID != newIsSID
                        )
                        {
                            // The form stays disabled until UpdateControlsConn re-enables it,
                            // after the connection attempt finishes or is skipped.
                            this.Enabled = false;
                            // ResetOracleControls empties the pickers and both lists before the
                            // attempt, so no results from the old connection remain visible.
                            this.Cursor = Cursors.WaitCursor;
                            ResetOracleControls();
                            // `RunWorkerAsync` on a busy worker throws, so a new worker with the
                            // same handlers is built if a previous connect is still running.
                            if (bwOracleConn.IsBusy)
                            {
                                // The busy worker is left running and a fresh one is built with
                                // the same DoWork and completion handlers.
                                bwOracleConn = null;
                                bwOracleConn = new BackgroundWorker();
                                bwOracleConn.WorkerSupportsCancellation = true;
                                bwOracleConn.DoWork += new DoWorkEventHandler(bwOracleConn_DoWork);
                                bwOracleConn.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwOracleConn_RunWorkerCompleted);

                            }
                            // The new values are cached before connecting, so a failed attempt is
                            // not repeated until something changes.
                            orclServerName = SQLServer.Name;
                            orclPort = newPort;
                            orclIsSID = newIsSID;
                            orcleUserName = newOrcleUserName;
                            orclPass = newOrclPass;
                            orclSIDorServiceName = newOrclSIDorServiceName;

                            // The state labels are hidden here and shown again once the loaders
                            // start in UpdateControlsConn.
                            lbStateStmts.Visible = false;
                            lbStateObjects.Visible = false;

                            // The old connection is dropped before the attempt, so nothing uses it
                            // while a new one is being built.
                            oconf = null;
                            if (!String.IsNullOrEmpty(orcleUserName))
                            {
                                // The array order has to match what bwOracleConn_DoWork and
                                // bwTestConn_DoWork read: server, port, SID flag, name, user,
                                // password.
                                object[] arg;
                                arg = new object[] { orclServerName, orclPort, orclIsSID, orclSIDorServiceName, orcleUserName, orclPass };
                                // The connection is first tested with a 10 second limit.
                                // OracleConfig is only built in the background when that test
                                // passes.
                                if (TestOraConn(arg, 10).Equals("Test succeeded"))
                                {
                                    // The real connection is built on the worker thread. The form
                                    // stays disabled until its completion handler calls
                                    // UpdateControlsConn.
                                    bwOracleConn.RunWorkerAsync(arg);
                                }
                                else
                                {
                                    // A failed test calls UpdateControlsConn with no connection,
                                    // which re-enables the form and shows "no connection" in both
                                    // lists.
                                    UpdateControlsConn();
                                }
                            }
                            else UpdateControlsConn();
                        }
                    }
                    else
                    {
                        // Without a SID or service name and a user name, no connection is
                        // attempted, and both the cached values and the audit views are cleared.
                        ResetOracleConn();
                        ResetOracleControls();
                    }
                }
            }
            // The selection is recorded on every path, including when no connection work was done.
            lastSelectedTab = tabProperties.SelectedTab;
        }     

        /// <summary>
        /// This runs on the worker thread. Building OracleConfig there keeps the UI responsive
        /// while the connection is opened.
        /// </summary>
        private void bwOracleConn_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] s = e.Argument as object[];
            // The argument array order must be: server, port, SID flag, SID or service name, user,
            // password. The test worker uses the same order.
            e.Result = new OracleConfig(s[0] as string, (int)s[1], (bool)s[2], s[3] as string, s[4] as string, s[5] as string);
        }

        /// <summary>
        /// This runs on the UI thread after DoWork ends. The `as` cast leaves oconf null if the
        /// result is not an OracleConfig.
        /// </summary>
        private void bwOracleConn_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            oconf = e.Result as OracleConfig;
            UpdateControlsConn();
        }

        /// <summary>
        /// Every connection outcome ends here: success, failed test, or a config that did not
        /// initialise. It spreads the connection to the pickers, re-enables the form and reloads
        /// the lists.
        /// </summary>
        private void UpdateControlsConn()
        {
            // A config that failed to initialise is treated the same as having no connection. This
            // is why the child dialogs and loaders only ever see a usable config or null.
            if (oconf !=null && !oconf.isInitialized)
                oconf = null;
            // The picker dialogs must already exist here, which LoadSettingsPage ensures for
            // Oracle servers.
            obj.config = oconf;
            users.config = oconf;
            stmts.config = oconf;
            ops.IsConfig = oconf != null;
            // The form was disabled when the connection attempt began, so it is re-enabled here on
            // every outcome.
            this.Enabled = true;
            this.Cursor = Cursors.Arrow;
            // Both audit lists are reloaded after every connection change. With no connection they
            // show "no connection".
            RunStatementsLoadWorker();
            RunObjectsWorker();
        }

        /// <summary>
        /// This clears the cached values, so the next time an Oracle tab is entered with complete
        /// values, the change check always finds a difference and reconnects.
        /// </summary>
        private void ResetOracleConn()
        {
            oconf = null;
            orclServerName = "";
            orclPort = 1521;
            orclIsSID = false;
            orcleUserName = "";
            orclPass = "";
            orclSIDorServiceName = "";
            obj.config = null;
            users.config = null;
            stmts.config = null;
            ops.IsConfig = false;
        }

        /// <summary>
        /// The four text boxes and the picker selections they were built from are emptied together.
        /// Both audit lists are then put into the "no connection" state.
        /// </summary>
        private void ResetOracleControls()
        {
            txObject.Text = "";
            txOperations.Text = "";
            txUsers.Text = "";
            txStatements.Text = "";
            // The picker selections are cleared together with the text boxes, so the two never
            // disagree after a reconnect.
            users.SelectedUsers.Clear();
            stmts.SelectedStatements.Clear();
            obj.SelectedObjects.Clear();
            ops.SelectedOperations.Clear();
            lbStateStmts.Text = "no connection";
            lbStateStmts.Visible = true;
            // ShowStatementsAudit(null) sets the list size to zero and drops dvStatements, so the
            // virtual list no longer reads from it.
            ShowStatementsAudit(null);
            lbStateObjects.Text = "no connection";
            lbStateObjects.Visible = true;
            ShowObjectsAudit(null);
        }

        /// <summary>
        /// This button tests the connection values currently on the page without changing oconf or
        /// the cached values, so it does not affect the connection used by the audit tabs.
        /// </summary>
        private void btTest_Click(object sender, EventArgs e)
        {

            // The port, name and credentials are worked out exactly as in
            // tabProperties_SelectedIndexChanged.
            int port = 1521;
            int newPort = (Int32.TryParse(txPort.Text, out port)) ? port : 1521;
            bool newIsSID = rbSID.Checked;
            string newOrclSIDorServiceName = rbSID.Checked ? txSID.Text : txServiceName.Text;
            string newOrcleUserName = groupInfo.Username;
            string newOrclPass = groupInfo.Password;
            if (!chkInheritCredentials.Checked)
            {
                if (rbSqlServerAuth.Checked)
                {
                    newOrcleUserName = edUsername.Text;
                    newOrclPass = edPassword.Text == Properties.Resources.DummyPassword ? SQLServer.Password : edPassword.Text.Trim();
                }
                else if (rbWindowsAuth.Checked)
                {
                    newOrcleUserName = "";
                    newOrclPass = "";
                }
            }
            
            // An Oracle test needs a user name. Windows logon clears it, so the test cannot be run
            // with Windows logon.
            if (String.IsNullOrEmpty(newOrcleUserName))
            {
                MsgBox.Show(Properties.Resources.InvalidUserName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // The form is disabled and the wait cursor shown while TestOraConn blocks the UI
                // thread.
                this.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                // The manual test allows 30 seconds, against 10 seconds for the automatic check
                // done when a tab is opened.
                testRes = TestOraConn(new Object[] { SQLServer.Name, newPort, newIsSID, newOrclSIDorServiceName, newOrcleUserName, newOrclPass }, 30);
                // A success is recognised by the exact text "Test succeeded". Any other text,
                // including the timeout and failure messages from TestOraConn, is shown as it is.
                if (testRes == "Test succeeded")
                {
                    MsgBox.Show(Properties.Resources.OracleAuthTestSucc, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MsgBox.Show(testRes, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // The form is re-enabled on every path, including when the user name was missing.
            this.Enabled = true;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// This starts a connection test on bwTestConn and waits for it on the calling thread. It
        /// returns the result text, "Connection test timeout", or "Connection test failed" if
        /// starting or waiting throws.
        /// </summary>
        private string TestOraConn(object[] arg, int timeout)
        {
            try
            {
                // A BackgroundWorker that is still busy cannot be started again, so a fresh worker
                // with the same handlers replaces it.
                if (bwTestConn.IsBusy)
                {
                    bwTestConn = null;
                    bwTestConn = new BackgroundWorker();
                    bwTestConn.WorkerSupportsCancellation = true;
                    bwTestConn.DoWork += new DoWorkEventHandler(bwTestConn_DoWork);
                    bwTestConn.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwTestConn_RunWorkerCompleted);

                }
                bwTestConn.RunWorkerAsync(arg);
                // This is cleared after the start so that a result left over from an earlier test
                // cannot end the wait at once.
                testRes = "";
                // This loop blocks the UI thread and polls once a second, for at most `timeout`
                // seconds. It ends early when the worker stops or when `testRes` is filled in.
                // Example: with a timeout of 10, the dialog waits up to about 10 seconds.
                while (bwTestConn.IsBusy && timeout > 0 && testRes.Equals(""))
                {
                    // Example: with a timeout of 10 and a result arriving after 3.5 seconds, the
                    // loop exits on its fifth check with timeout at 6, and the result text is
                    // returned.
                    timeout--;
                    System.Threading.Thread.Sleep(1000);
                }
                // `timeout` only reaches 0 when every polling second ran out without a result. The
                // test is then reported as a timeout and the worker is asked to cancel.
                if (timeout == 0) { bwTestConn.CancelAsync(); testRes = "Connection test timeout"; }
            }
            catch (Exception) { testRes = "Connection test failed"; }
            // Each outcome is logged, whether success, failure or timeout.
            LANDETROLog.LogInfo(testRes);
            return testRes;
        }

        /// <summary>
        /// This runs on the worker thread. The argument array uses the same order as
        /// bwOracleConn_DoWork.
        /// </summary>
        private void bwTestConn_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] s = e.Argument as object[];
            e.Result = OracleConfig.TestConnection(s[0] as string, (int)s[1], (bool)s[2], s[3] as string, s[4] as string, s[5] as string);
            // `testRes` is set here on the worker thread so the polling loop in TestOraConn can
            // see the result. RunWorkerCompleted is marshalled to the UI thread, which is sleeping
            // in that loop, so it cannot report back in time.
            testRes = e.Result as string;
        }

        /// <summary>
        /// This runs on the UI thread once it is free again, which can be after TestOraConn has
        /// already returned.
        /// </summary>
        private void bwTestConn_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On cancellation the timeout message set by TestOraConn is kept rather than being
            // overwritten by a null result.
            if (!e.Cancelled) testRes = e.Result as string;
        }

        /// <summary>
        /// This runs on the worker thread and reads oconf as it is when the worker starts.
        /// </summary>
        private void bwStatementsLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            // A null result tells ShowStatementsAudit to show the "no connection" state.
            e.Result = oconf !=null ? oconf.GetAuditedUsersFromServer():null;
        }

        /// <summary>
        /// This is back on the UI thread, so the list view can be updated directly.
        /// </summary>
        private void bwStatementsLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ShowStatementsAudit(e.Result as DataTable);
        }

        /// <summary>
        /// This runs on the worker thread and mirrors the statements loader for audited objects.
        /// </summary>
        private void bwObjectsLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            // A null result tells ShowObjectsAudit to show the "no connection" state.
            e.Result = oconf != null ? oconf.GetAuditedObjectsFromServer() : null;
        }

        /// <summary>
        /// This is back on the UI thread. A null or non-table result shows the "no connection"
        /// state.
        /// </summary>
        private void bwObjectsLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ShowObjectsAudit(e.Result as DataTable);
        }

        /// <summary>
        /// Clicks on a column header re-sort the data view instead of the list items, because the
        /// list is virtual.
        /// </summary>
        private void lvObjects_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Sorting is ignored while there is no data view, that is, when there is no
            // connection.
            if (dvObjects == null) return;
            if (e.Column != -1)
            {
                // An image index of 4 on the clicked column marks it as already sorted ascending,
                // so the click switches to descending (1). Any other click sorts ascending (0).
                // The header image is then set to 4 + order.
                _objectsSortOrder = lvObjects.Columns[e.Column].ImageIndex == 4 && _objectsSortOrder != -1 ? 1 : 0;
                foreach (ColumnHeader ch in lvObjects.Columns)
                    ch.ImageIndex = 13;
                ListViewUtils.ClearHeaderImages(this.lvObjects);
                // The clicked header shows image index 4 for ascending or 5 for descending.
                // Example: a first click gives order 0 and image 4, and a second click on the same
                // column sees 4 and switches to 1, image 5.
                lvObjects.Columns[e.Column].ImageIndex = _objectsSortOrder + 4;
                // This relies on the DataTable columns being in the same order as the list view
                // columns.
                dvObjects.Sort = dvObjects.Table.Columns[e.Column].ColumnName + " " + (_objectsSortOrder == 0 ? "ASC" : "DESC");
                // Refresh redraws the rows, which are then read from the re-sorted view.
                lvObjects.Refresh();
            }
        }

        private void lvStatements_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Sorting is ignored while there is no data view, that is, when there is no
            // connection.
            if (dvStatements == null) return;
            if (e.Column != -1)
            {
                // This is the same toggle as the objects list: index 4 means currently ascending,
                // so the click sorts descending, and otherwise it sorts ascending.
                _statementsSortOrder = lvStatements.Columns[e.Column].ImageIndex == 4 && _statementsSortOrder != -1 ? 1 : 0;
                foreach (ColumnHeader ch in lvStatements.Columns)
                    ch.ImageIndex = 13;
                ListViewUtils.ClearHeaderImages(this.lvStatements);
                lvStatements.Columns[e.Column].ImageIndex = _statementsSortOrder + 4;
                // The sort expression uses the table column at the clicked position. With the
                // shown columns, clicking "Success" sorts by the table's third column.
                dvStatements.Sort = dvStatements.Table.Columns[e.Column].ColumnName + " " + (_statementsSortOrder == 0 ? "ASC" : "DESC");
                // Refresh makes the virtual list fetch the rows again in their new order.
                lvStatements.Refresh();
            }
        }

        #region COLORED COLUMNS

        /// <summary>
        /// This looks up the cell under the pointer. Cells whose text is an audit code get a hint
        /// spelling it out.
        /// </summary>
        private void lvObjects_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem objItem = new ListViewItem();
            objItem = lvObjects.GetItemAt(e.X, e.Y);
            ListViewHitTestInfo objSubItemInfo = lvObjects.HitTest(e.X, e.Y);
            if (objItem != null && objSubItemInfo.SubItem != null)
            {
                string tipText = "";
                // Each code has the form success/failure, where A means by access, S means by
                // session and - means not audited. Example: "S/A" reads as by session on success
                // and by access on failure.
                switch (objSubItemInfo.SubItem.Text)
                {
                    case "A/A":
                        {
                            tipText = "by Access Always";
                            break;
                        }
                    case "A/-":
                        {
                            tipText = "by Access on Success";
                            break;
                        }
                    case "S/-":
                        {
                            tipText = "by Session on Success";
                            break;
                        }
                    case "S/A":
                        {
                            tipText = "by Session on Success, by Access on Failure";
                            break;
                        }
                    case "-/A":
                        {
                            tipText = "by Access on Failure";
                            break;
                        }
                    case "A/S":
                        {
                            tipText = "by Access on Success, by Session on Failure";
                            break;
                        }
                    case "S/S":
                        {
                            tipText = "by Session Always";
                            break;
                        }
                    case "-/S":
                        {
                            tipText = "by Session on Failure";
                            break;
                        }
                    default:
                        {
                            tipText = "no tip";
                            break;                         
                                
                        }

                }

                // Only the known access/success codes get a hint, and any other cell hides the
                // hint.
                if (tipText != "no tip") ttController.ShowHint(tipText, lvObjects, DevExpress.Utils.ToolTipLocation.LeftBottom); else ttController.HideHint();
            }
        }

        /// <summary>
        /// The hint is hidden when the pointer leaves the list, so it does not stay on screen.
        /// </summary>
        private void lvObjects_MouseLeave(object sender, EventArgs e)
        {            
            ttController.HideHint();
        }
               #endregion

        /// <summary>
        /// This is called for each visible row of the virtual list. The row index is an index into
        /// the sorted dvStatements view.
        /// </summary>
        private void lvStatements_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // In virtual mode the list view needs an item for every index, so an empty item is
            // returned when the index falls outside the view. This can happen while the view is
            // being replaced.
            e.Item = new ListViewItem();
            if (e.ItemIndex >= 0 && e.ItemIndex < dvStatements.Count)
            {
                DataRowView dr = dvStatements[e.ItemIndex];
                // An empty or missing user name stands for the option being set for all users.
                e.Item.Text = dr["User name"] == null || dr["User name"].ToString().Trim().Equals("") ? "ALL USERS" : dr["User name"].ToString();
                // Image index 15 is the entry keyed "User32.ico" in imageListOracle.
                e.Item.ImageIndex = 15;
                // These column names must exist in the table returned by
                // GetAuditedUsersFromServer, in the order that matches the header columns for
                // sorting to line up.
                e.Item.SubItems.Add(dr["Audit option"].ToString());
                e.Item.SubItems.Add(dr["Success"].ToString());
                e.Item.SubItems.Add(dr["Failure"].ToString());

            }
        }

        /// <summary>
        /// This mirrors lvStatements_RetrieveVirtualItem for the objects list, reading from
        /// dvObjects.
        /// </summary>
        private void lvObjects_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = new ListViewItem();
            if (e.ItemIndex >= 0 && e.ItemIndex < dvObjects.Count)
            {
                DataRowView dr = dvObjects[e.ItemIndex];
                e.Item.Text = dr["Object name"].ToString();
                // Image index 14 is the entry keyed "check.ico" in imageListOracle.
                e.Item.ImageIndex = 14;
                // The sub-items follow the header order set in LoadSettingsPage, one per audit
                // operation column.
                e.Item.SubItems.Add(dr["Object type"].ToString());             
                e.Item.SubItems.Add(dr["Alter"].ToString());
                e.Item.SubItems.Add(dr["Audit"].ToString());
                e.Item.SubItems.Add(dr["Comment"].ToString());
                e.Item.SubItems.Add(dr["Delete"].ToString());
                e.Item.SubItems.Add(dr["Grant"].ToString());
                e.Item.SubItems.Add(dr["Index"].ToString());
                e.Item.SubItems.Add(dr["Insert"].ToString());
                e.Item.SubItems.Add(dr["Lock"].ToString());
                e.Item.SubItems.Add(dr["Read"].ToString());
                e.Item.SubItems.Add(dr["Rename"].ToString());
                e.Item.SubItems.Add(dr["Select"].ToString());
                e.Item.SubItems.Add(dr["Update"].ToString());
                e.Item.SubItems.Add(dr["Execute"].ToString());
            }
        }

        /// <summary>
        /// The components container owns the image lists, tooltip and timer created with it, so
        /// disposing it releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This builds every control, fills the image lists and wires the event handlers. Its
        /// defaults apply to whatever the load methods leave alone: inherited processing and
        /// credentials, Windows logon, archive-all and all events start checked. Both audit lists
        /// are in virtual mode, and the statements add button is wired to btCheck_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSQLServerProperties));
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.pctBoxHelpSQL = new System.Windows.Forms.PictureBox();
            this.chkBoxSqlArchiveEvents = new System.Windows.Forms.CheckBox();
            this.chkInheritProcessing = new System.Windows.Forms.CheckBox();
            this.noteControl1 = new CommonUtils.PropertyPage.NoteControl();
            this.rbProcessSQL = new System.Windows.Forms.RadioButton();
            this.rbArchiveAllSQL = new System.Windows.Forms.RadioButton();
            this.profilesTreeSQL = new Computers.ProfilesTree();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.imageListStates = new System.Windows.Forms.ImageList(this.components);
            this.lblGeneralTopDescription = new System.Windows.Forms.Label();
            this.propertyPageHeader7 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageCredentials = new System.Windows.Forms.TabPage();
            this.plOracleConnSett = new System.Windows.Forms.Panel();
            this.lbHost = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbServiceName = new System.Windows.Forms.RadioButton();
            this.rbSID = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.btTest = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txServiceName = new System.Windows.Forms.TextBox();
            this.txPort = new System.Windows.Forms.TextBox();
            this.txSID = new System.Windows.Forms.TextBox();
            this.edPassword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkInheritCredentials = new System.Windows.Forms.CheckBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.edUsername = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.rbSqlServerAuth = new System.Windows.Forms.RadioButton();
            this.rbWindowsAuth = new System.Windows.Forms.RadioButton();
            this.lblLogonTopDescr = new System.Windows.Forms.Label();
            this.propertyPageHeader2 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.chkInheritSettings = new System.Windows.Forms.CheckBox();
            this.rbProcessDatabaseEvents = new System.Windows.Forms.RadioButton();
            this.rbProcessSecurityEvents = new System.Windows.Forms.RadioButton();
            this.rbProcessAllEvents = new System.Windows.Forms.RadioButton();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.lvDatabases = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lblSpecify = new System.Windows.Forms.Label();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabSQLStatements = new System.Windows.Forms.TabPage();
            this.lbStateStmts = new System.Windows.Forms.Label();
            this.propertyPageHeader5 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.label53 = new System.Windows.Forms.Label();
            this.lvStatements = new System.Windows.Forms.ListView();
            this.imageListOracle = new System.Windows.Forms.ImageList(this.components);
            this.cbStmtBySuccess = new System.Windows.Forms.ComboBox();
            this.label52 = new System.Windows.Forms.Label();
            this.cbStmtByAccess = new System.Windows.Forms.ComboBox();
            this.label51 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.txUsers = new System.Windows.Forms.TextBox();
            this.txStatements = new System.Windows.Forms.TextBox();
            this.btRemoveSqlStatements = new System.Windows.Forms.Button();
            this.btAddSqlStatements = new System.Windows.Forms.Button();
            this.btUsers = new System.Windows.Forms.Button();
            this.btStatements = new System.Windows.Forms.Button();
            this.tabSchemaObjects = new System.Windows.Forms.TabPage();
            this.lbStateObjects = new System.Windows.Forms.Label();
            this.propertyPageHeader6 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.label57 = new System.Windows.Forms.Label();
            this.lvObjects = new System.Windows.Forms.ListView();
            this.cbSchemaBySuccess = new System.Windows.Forms.ComboBox();
            this.label56 = new System.Windows.Forms.Label();
            this.cbSchemaByAccess = new System.Windows.Forms.ComboBox();
            this.label55 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.txOperations = new System.Windows.Forms.TextBox();
            this.txObject = new System.Windows.Forms.TextBox();
            this.btUncheckSchemaObjects = new System.Windows.Forms.Button();
            this.btCheckSchemaObjects = new System.Windows.Forms.Button();
            this.btOperations = new System.Windows.Forms.Button();
            this.btObject = new System.Windows.Forms.Button();
            this.bwStatementsLoader = new System.ComponentModel.BackgroundWorker();
            this.bwObjectsLoader = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bwOracleConn = new System.ComponentModel.BackgroundWorker();
            this.bwTestConn = new System.ComponentModel.BackgroundWorker();
            this.tConnection = new System.Windows.Forms.Timer(this.components);
            this.tabProperties.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxHelpSQL)).BeginInit();
            this.tabPageCredentials.SuspendLayout();
            this.plOracleConnSett.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.tabSQLStatements.SuspendLayout();
            this.tabSchemaObjects.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            resources.ApplyResources(this.tabProperties, "tabProperties");
            this.tabProperties.Controls.Add(this.tabPageGeneral);
            this.tabProperties.Controls.Add(this.tabPageCredentials);
            this.tabProperties.Controls.Add(this.tabPageSettings);
            this.tabProperties.Controls.Add(this.tabSQLStatements);
            this.tabProperties.Controls.Add(this.tabSchemaObjects);
            this.tabProperties.SelectedIndexChanged += new System.EventHandler(this.tabProperties_SelectedIndexChanged);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.pctBoxHelpSQL);
            this.tabPageGeneral.Controls.Add(this.chkBoxSqlArchiveEvents);
            this.tabPageGeneral.Controls.Add(this.chkInheritProcessing);
            this.tabPageGeneral.Controls.Add(this.noteControl1);
            this.tabPageGeneral.Controls.Add(this.rbProcessSQL);
            this.tabPageGeneral.Controls.Add(this.rbArchiveAllSQL);
            this.tabPageGeneral.Controls.Add(this.profilesTreeSQL);
            this.tabPageGeneral.Controls.Add(this.lblGeneralTopDescription);
            this.tabPageGeneral.Controls.Add(this.propertyPageHeader7);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // pctBoxHelpSQL
            // 
            this.pctBoxHelpSQL.Cursor = System.Windows.Forms.Cursors.Help;
            this.pctBoxHelpSQL.Image = global::Computers.Properties.Resources.help16;
            resources.ApplyResources(this.pctBoxHelpSQL, "pctBoxHelpSQL");
            this.pctBoxHelpSQL.Name = "pctBoxHelpSQL";
            this.pctBoxHelpSQL.TabStop = false;
            this.pctBoxHelpSQL.Click += new System.EventHandler(this.pctBoxHelpSQL_Click);
            // 
            // chkBoxSqlArchiveEvents
            // 
            resources.ApplyResources(this.chkBoxSqlArchiveEvents, "chkBoxSqlArchiveEvents");
            this.chkBoxSqlArchiveEvents.Name = "chkBoxSqlArchiveEvents";
            this.chkBoxSqlArchiveEvents.UseVisualStyleBackColor = true;
            this.chkBoxSqlArchiveEvents.CheckedChanged += new System.EventHandler(this.chkBoxSqlArchiveEvents_CheckedChanged);
            // 
            // chkInheritProcessing
            // 
            resources.ApplyResources(this.chkInheritProcessing, "chkInheritProcessing");
            this.chkInheritProcessing.Checked = true;
            this.chkInheritProcessing.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInheritProcessing.Name = "chkInheritProcessing";
            this.chkInheritProcessing.UseVisualStyleBackColor = true;
            this.chkInheritProcessing.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // noteControl1
            // 
            this.noteControl1.Image = ((System.Drawing.Image)(resources.GetObject("noteControl1.Image")));
            resources.ApplyResources(this.noteControl1, "noteControl1");
            this.noteControl1.Name = "noteControl1";
            // 
            // rbProcessSQL
            // 
            resources.ApplyResources(this.rbProcessSQL, "rbProcessSQL");
            this.rbProcessSQL.Name = "rbProcessSQL";
            this.rbProcessSQL.UseVisualStyleBackColor = true;
            this.rbProcessSQL.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbArchiveAllSQL
            // 
            resources.ApplyResources(this.rbArchiveAllSQL, "rbArchiveAllSQL");
            this.rbArchiveAllSQL.Checked = true;
            this.rbArchiveAllSQL.Name = "rbArchiveAllSQL";
            this.rbArchiveAllSQL.TabStop = true;
            this.rbArchiveAllSQL.UseVisualStyleBackColor = true;
            this.rbArchiveAllSQL.Click += new System.EventHandler(this.OnChange);
            // 
            // profilesTreeSQL
            // 
            resources.ApplyResources(this.profilesTreeSQL, "profilesTreeSQL");
            this.profilesTreeSQL.ImageList = this.imageList;
            this.profilesTreeSQL.Name = "profilesTreeSQL";
            this.profilesTreeSQL.ProfilesList = null;
            this.profilesTreeSQL.ShowNodeToolTips = true;
            this.profilesTreeSQL.StateImageList = this.imageListStates;
            this.profilesTreeSQL.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.profilesTreeSQL_AfterCheck);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "folder16.ico");
            this.imageList.Images.SetKeyName(1, "db16.ico");
            this.imageList.Images.SetKeyName(2, "Template.ico");
            // 
            // imageListStates
            // 
            this.imageListStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStates.ImageStream")));
            this.imageListStates.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStates.Images.SetKeyName(0, "stateUnchecked.ico");
            this.imageListStates.Images.SetKeyName(1, "stateChecked.ico");
            this.imageListStates.Images.SetKeyName(2, "stateIntermediar.ico");
            // 
            // lblGeneralTopDescription
            // 
            resources.ApplyResources(this.lblGeneralTopDescription, "lblGeneralTopDescription");
            this.lblGeneralTopDescription.Name = "lblGeneralTopDescription";
            // 
            // propertyPageHeader7
            // 
            resources.ApplyResources(this.propertyPageHeader7, "propertyPageHeader7");
            this.propertyPageHeader7.Image = global::Computers.Properties.Resources.Microsoft_1071;
            this.propertyPageHeader7.Name = "propertyPageHeader7";
            this.propertyPageHeader7.TabStop = false;
            // 
            // tabPageCredentials
            // 
            this.tabPageCredentials.Controls.Add(this.plOracleConnSett);
            this.tabPageCredentials.Controls.Add(this.edPassword);
            this.tabPageCredentials.Controls.Add(this.label1);
            this.tabPageCredentials.Controls.Add(this.chkInheritCredentials);
            this.tabPageCredentials.Controls.Add(this.lblPassword);
            this.tabPageCredentials.Controls.Add(this.edUsername);
            this.tabPageCredentials.Controls.Add(this.lblUsername);
            this.tabPageCredentials.Controls.Add(this.rbSqlServerAuth);
            this.tabPageCredentials.Controls.Add(this.rbWindowsAuth);
            this.tabPageCredentials.Controls.Add(this.lblLogonTopDescr);
            this.tabPageCredentials.Controls.Add(this.propertyPageHeader2);
            resources.ApplyResources(this.tabPageCredentials, "tabPageCredentials");
            this.tabPageCredentials.Name = "tabPageCredentials";
            this.tabPageCredentials.UseVisualStyleBackColor = true;
            // 
            // plOracleConnSett
            // 
            this.plOracleConnSett.Controls.Add(this.lbHost);
            this.plOracleConnSett.Controls.Add(this.label2);
            this.plOracleConnSett.Controls.Add(this.panel1);
            this.plOracleConnSett.Controls.Add(this.label3);
            this.plOracleConnSett.Controls.Add(this.btTest);
            this.plOracleConnSett.Controls.Add(this.label5);
            this.plOracleConnSett.Controls.Add(this.txServiceName);
            this.plOracleConnSett.Controls.Add(this.txPort);
            this.plOracleConnSett.Controls.Add(this.txSID);
            resources.ApplyResources(this.plOracleConnSett, "plOracleConnSett");
            this.plOracleConnSett.Name = "plOracleConnSett";
            // 
            // lbHost
            // 
            resources.ApplyResources(this.lbHost, "lbHost");
            this.lbHost.Name = "lbHost";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbServiceName);
            this.panel1.Controls.Add(this.rbSID);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // rbServiceName
            // 
            resources.ApplyResources(this.rbServiceName, "rbServiceName");
            this.rbServiceName.Name = "rbServiceName";
            this.rbServiceName.UseVisualStyleBackColor = true;
            this.rbServiceName.CheckedChanged += new System.EventHandler(this.rbServiceName_CheckedChanged);
            // 
            // rbSID
            // 
            resources.ApplyResources(this.rbSID, "rbSID");
            this.rbSID.Name = "rbSID";
            this.rbSID.UseVisualStyleBackColor = true;
            this.rbSID.CheckedChanged += new System.EventHandler(this.rbSID_CheckedChanged);
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // btTest
            // 
            resources.ApplyResources(this.btTest, "btTest");
            this.btTest.Name = "btTest";
            this.btTest.UseVisualStyleBackColor = true;
            this.btTest.Click += new System.EventHandler(this.btTest_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txServiceName
            // 
            resources.ApplyResources(this.txServiceName, "txServiceName");
            this.txServiceName.Name = "txServiceName";
            this.txServiceName.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // txPort
            // 
            resources.ApplyResources(this.txPort, "txPort");
            this.txPort.Name = "txPort";
            this.txPort.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // txSID
            // 
            resources.ApplyResources(this.txSID, "txSID");
            this.txSID.Name = "txSID";
            this.txSID.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // edPassword
            // 
            resources.ApplyResources(this.edPassword, "edPassword");
            this.edPassword.Name = "edPassword";
            this.edPassword.UseSystemPasswordChar = true;
            this.edPassword.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkInheritCredentials
            // 
            resources.ApplyResources(this.chkInheritCredentials, "chkInheritCredentials");
            this.chkInheritCredentials.Checked = true;
            this.chkInheritCredentials.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInheritCredentials.Name = "chkInheritCredentials";
            this.chkInheritCredentials.UseVisualStyleBackColor = true;
            this.chkInheritCredentials.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // edUsername
            // 
            resources.ApplyResources(this.edUsername, "edUsername");
            this.edUsername.Name = "edUsername";
            this.edUsername.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // lblUsername
            // 
            resources.ApplyResources(this.lblUsername, "lblUsername");
            this.lblUsername.Name = "lblUsername";
            // 
            // rbSqlServerAuth
            // 
            resources.ApplyResources(this.rbSqlServerAuth, "rbSqlServerAuth");
            this.rbSqlServerAuth.Name = "rbSqlServerAuth";
            this.rbSqlServerAuth.UseVisualStyleBackColor = true;
            this.rbSqlServerAuth.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbWindowsAuth
            // 
            resources.ApplyResources(this.rbWindowsAuth, "rbWindowsAuth");
            this.rbWindowsAuth.Checked = true;
            this.rbWindowsAuth.Name = "rbWindowsAuth";
            this.rbWindowsAuth.TabStop = true;
            this.rbWindowsAuth.UseVisualStyleBackColor = true;
            this.rbWindowsAuth.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // lblLogonTopDescr
            // 
            resources.ApplyResources(this.lblLogonTopDescr, "lblLogonTopDescr");
            this.lblLogonTopDescr.Name = "lblLogonTopDescr";
            // 
            // propertyPageHeader2
            // 
            resources.ApplyResources(this.propertyPageHeader2, "propertyPageHeader2");
            this.propertyPageHeader2.Image = global::Computers.Properties.Resources.users32;
            this.propertyPageHeader2.Name = "propertyPageHeader2";
            this.propertyPageHeader2.TabStop = false;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.chkInheritSettings);
            this.tabPageSettings.Controls.Add(this.rbProcessDatabaseEvents);
            this.tabPageSettings.Controls.Add(this.rbProcessSecurityEvents);
            this.tabPageSettings.Controls.Add(this.rbProcessAllEvents);
            this.tabPageSettings.Controls.Add(this.btnAdd);
            this.tabPageSettings.Controls.Add(this.btnEdit);
            this.tabPageSettings.Controls.Add(this.btnRemove);
            this.tabPageSettings.Controls.Add(this.lvDatabases);
            this.tabPageSettings.Controls.Add(this.lblSpecify);
            this.tabPageSettings.Controls.Add(this.propertyPageHeader1);
            resources.ApplyResources(this.tabPageSettings, "tabPageSettings");
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // chkInheritSettings
            // 
            resources.ApplyResources(this.chkInheritSettings, "chkInheritSettings");
            this.chkInheritSettings.Name = "chkInheritSettings";
            this.chkInheritSettings.UseVisualStyleBackColor = true;
            this.chkInheritSettings.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbProcessDatabaseEvents
            // 
            resources.ApplyResources(this.rbProcessDatabaseEvents, "rbProcessDatabaseEvents");
            this.rbProcessDatabaseEvents.Name = "rbProcessDatabaseEvents";
            this.rbProcessDatabaseEvents.UseVisualStyleBackColor = true;
            this.rbProcessDatabaseEvents.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbProcessSecurityEvents
            // 
            resources.ApplyResources(this.rbProcessSecurityEvents, "rbProcessSecurityEvents");
            this.rbProcessSecurityEvents.Name = "rbProcessSecurityEvents";
            this.rbProcessSecurityEvents.UseVisualStyleBackColor = true;
            this.rbProcessSecurityEvents.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // rbProcessAllEvents
            // 
            resources.ApplyResources(this.rbProcessAllEvents, "rbProcessAllEvents");
            this.rbProcessAllEvents.Checked = true;
            this.rbProcessAllEvents.Name = "rbProcessAllEvents";
            this.rbProcessAllEvents.TabStop = true;
            this.rbProcessAllEvents.UseVisualStyleBackColor = true;
            this.rbProcessAllEvents.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // lvDatabases
            // 
            this.lvDatabases.CheckBoxes = true;
            this.lvDatabases.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            resources.ApplyResources(this.lvDatabases, "lvDatabases");
            this.lvDatabases.FullRowSelect = true;
            this.lvDatabases.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvDatabases.HideSelection = false;
            this.lvDatabases.Name = "lvDatabases";
            this.lvDatabases.SmallImageList = this.imageList;
            this.lvDatabases.UseCompatibleStateImageBehavior = false;
            this.lvDatabases.View = System.Windows.Forms.View.Details;
            this.lvDatabases.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnChange);
            this.lvDatabases.SelectedIndexChanged += new System.EventHandler(this.lvDatabases_SelectedIndexChanged);
            this.lvDatabases.DoubleClick += new System.EventHandler(this.lvDatabases_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // lblSpecify
            // 
            resources.ApplyResources(this.lblSpecify, "lblSpecify");
            this.lblSpecify.Name = "lblSpecify";
            // 
            // propertyPageHeader1
            // 
            resources.ApplyResources(this.propertyPageHeader1, "propertyPageHeader1");
            this.propertyPageHeader1.Image = global::Computers.Properties.Resources.db32;
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.TabStop = false;
            // 
            // tabSQLStatements
            // 
            this.tabSQLStatements.BackColor = System.Drawing.Color.White;
            this.tabSQLStatements.Controls.Add(this.lbStateStmts);
            this.tabSQLStatements.Controls.Add(this.propertyPageHeader5);
            this.tabSQLStatements.Controls.Add(this.label53);
            this.tabSQLStatements.Controls.Add(this.lvStatements);
            this.tabSQLStatements.Controls.Add(this.cbStmtBySuccess);
            this.tabSQLStatements.Controls.Add(this.label52);
            this.tabSQLStatements.Controls.Add(this.cbStmtByAccess);
            this.tabSQLStatements.Controls.Add(this.label51);
            this.tabSQLStatements.Controls.Add(this.label50);
            this.tabSQLStatements.Controls.Add(this.txUsers);
            this.tabSQLStatements.Controls.Add(this.txStatements);
            this.tabSQLStatements.Controls.Add(this.btRemoveSqlStatements);
            this.tabSQLStatements.Controls.Add(this.btAddSqlStatements);
            this.tabSQLStatements.Controls.Add(this.btUsers);
            this.tabSQLStatements.Controls.Add(this.btStatements);
            resources.ApplyResources(this.tabSQLStatements, "tabSQLStatements");
            this.tabSQLStatements.Name = "tabSQLStatements";
            // 
            // lbStateStmts
            // 
            this.lbStateStmts.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lbStateStmts, "lbStateStmts");
            this.lbStateStmts.Name = "lbStateStmts";
            // 
            // propertyPageHeader5
            // 
            resources.ApplyResources(this.propertyPageHeader5, "propertyPageHeader5");
            this.propertyPageHeader5.Image = global::Computers.Properties.Resources.oracle32;
            this.propertyPageHeader5.Name = "propertyPageHeader5";
            this.propertyPageHeader5.TabStop = false;
            // 
            // label53
            // 
            resources.ApplyResources(this.label53, "label53");
            this.label53.Name = "label53";
            // 
            // lvStatements
            // 
            this.lvStatements.FullRowSelect = true;
            resources.ApplyResources(this.lvStatements, "lvStatements");
            this.lvStatements.Name = "lvStatements";
            this.lvStatements.ShowItemToolTips = true;
            this.lvStatements.SmallImageList = this.imageListOracle;
            this.lvStatements.UseCompatibleStateImageBehavior = false;
            this.lvStatements.View = System.Windows.Forms.View.Details;
            this.lvStatements.VirtualMode = true;
            this.lvStatements.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvStatements_ColumnClick);
            this.lvStatements.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvStatements_RetrieveVirtualItem);
            // 
            // imageListOracle
            // 
            this.imageListOracle.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListOracle.ImageStream")));
            this.imageListOracle.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListOracle.Images.SetKeyName(0, "ComputerGroup16.ico");
            this.imageListOracle.Images.SetKeyName(1, "Computer16.ico");
            this.imageListOracle.Images.SetKeyName(2, "ComputerGroupDisabled16.ico");
            this.imageListOracle.Images.SetKeyName(3, "ComputerDisabled16.ico");
            this.imageListOracle.Images.SetKeyName(4, "");
            this.imageListOracle.Images.SetKeyName(5, "");
            this.imageListOracle.Images.SetKeyName(6, "");
            this.imageListOracle.Images.SetKeyName(7, "DbServer16Incactive1.ico");
            this.imageListOracle.Images.SetKeyName(8, "db16.ico");
            this.imageListOracle.Images.SetKeyName(9, "DbServerInactive16.ico");
            this.imageListOracle.Images.SetKeyName(10, "compsync16.ico");
            this.imageListOracle.Images.SetKeyName(11, "oracle16.ico");
            this.imageListOracle.Images.SetKeyName(12, "oracle16_disabled.ico");
            this.imageListOracle.Images.SetKeyName(13, "none.ico");
            this.imageListOracle.Images.SetKeyName(14, "check.ico");
            this.imageListOracle.Images.SetKeyName(15, "User32.ico");
            // 
            // cbStmtBySuccess
            // 
            this.cbStmtBySuccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStmtBySuccess.FormattingEnabled = true;
            this.cbStmtBySuccess.Items.AddRange(new object[] {
            resources.GetString("cbStmtBySuccess.Items"),
            resources.GetString("cbStmtBySuccess.Items1"),
            resources.GetString("cbStmtBySuccess.Items2")});
            resources.ApplyResources(this.cbStmtBySuccess, "cbStmtBySuccess");
            this.cbStmtBySuccess.Name = "cbStmtBySuccess";
            // 
            // label52
            // 
            resources.ApplyResources(this.label52, "label52");
            this.label52.Name = "label52";
            // 
            // cbStmtByAccess
            // 
            this.cbStmtByAccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStmtByAccess.FormattingEnabled = true;
            this.cbStmtByAccess.Items.AddRange(new object[] {
            resources.GetString("cbStmtByAccess.Items"),
            resources.GetString("cbStmtByAccess.Items1")});
            resources.ApplyResources(this.cbStmtByAccess, "cbStmtByAccess");
            this.cbStmtByAccess.Name = "cbStmtByAccess";
            // 
            // label51
            // 
            resources.ApplyResources(this.label51, "label51");
            this.label51.Name = "label51";
            // 
            // label50
            // 
            resources.ApplyResources(this.label50, "label50");
            this.label50.Name = "label50";
            // 
            // txUsers
            // 
            resources.ApplyResources(this.txUsers, "txUsers");
            this.txUsers.Name = "txUsers";
            this.txUsers.ReadOnly = true;
            // 
            // txStatements
            // 
            this.txStatements.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txStatements, "txStatements");
            this.txStatements.Name = "txStatements";
            this.txStatements.ReadOnly = true;
            // 
            // btRemoveSqlStatements
            // 
            resources.ApplyResources(this.btRemoveSqlStatements, "btRemoveSqlStatements");
            this.btRemoveSqlStatements.Name = "btRemoveSqlStatements";
            this.btRemoveSqlStatements.UseVisualStyleBackColor = true;
            this.btRemoveSqlStatements.Click += new System.EventHandler(this.btRemoveSqlStatements_Click);
            // 
            // btAddSqlStatements
            // 
            resources.ApplyResources(this.btAddSqlStatements, "btAddSqlStatements");
            this.btAddSqlStatements.Name = "btAddSqlStatements";
            this.btAddSqlStatements.UseVisualStyleBackColor = true;
            this.btAddSqlStatements.Click += new System.EventHandler(this.btCheck_Click);
            // 
            // btUsers
            // 
            resources.ApplyResources(this.btUsers, "btUsers");
            this.btUsers.Name = "btUsers";
            this.btUsers.UseVisualStyleBackColor = true;
            this.btUsers.Click += new System.EventHandler(this.btUsers_Click);
            // 
            // btStatements
            // 
            resources.ApplyResources(this.btStatements, "btStatements");
            this.btStatements.Name = "btStatements";
            this.btStatements.UseVisualStyleBackColor = true;
            this.btStatements.Click += new System.EventHandler(this.btStatements_Click);
            // 
            // tabSchemaObjects
            // 
            this.tabSchemaObjects.Controls.Add(this.lbStateObjects);
            this.tabSchemaObjects.Controls.Add(this.propertyPageHeader6);
            this.tabSchemaObjects.Controls.Add(this.label57);
            this.tabSchemaObjects.Controls.Add(this.lvObjects);
            this.tabSchemaObjects.Controls.Add(this.cbSchemaBySuccess);
            this.tabSchemaObjects.Controls.Add(this.label56);
            this.tabSchemaObjects.Controls.Add(this.cbSchemaByAccess);
            this.tabSchemaObjects.Controls.Add(this.label55);
            this.tabSchemaObjects.Controls.Add(this.label54);
            this.tabSchemaObjects.Controls.Add(this.txOperations);
            this.tabSchemaObjects.Controls.Add(this.txObject);
            this.tabSchemaObjects.Controls.Add(this.btUncheckSchemaObjects);
            this.tabSchemaObjects.Controls.Add(this.btCheckSchemaObjects);
            this.tabSchemaObjects.Controls.Add(this.btOperations);
            this.tabSchemaObjects.Controls.Add(this.btObject);
            resources.ApplyResources(this.tabSchemaObjects, "tabSchemaObjects");
            this.tabSchemaObjects.Name = "tabSchemaObjects";
            this.tabSchemaObjects.UseVisualStyleBackColor = true;
            // 
            // lbStateObjects
            // 
            this.lbStateObjects.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lbStateObjects, "lbStateObjects");
            this.lbStateObjects.Name = "lbStateObjects";
            // 
            // propertyPageHeader6
            // 
            resources.ApplyResources(this.propertyPageHeader6, "propertyPageHeader6");
            this.propertyPageHeader6.Image = global::Computers.Properties.Resources.oracle32;
            this.propertyPageHeader6.Name = "propertyPageHeader6";
            this.propertyPageHeader6.TabStop = false;
            // 
            // label57
            // 
            resources.ApplyResources(this.label57, "label57");
            this.label57.Name = "label57";
            // 
            // lvObjects
            // 
            this.lvObjects.FullRowSelect = true;
            resources.ApplyResources(this.lvObjects, "lvObjects");
            this.lvObjects.Name = "lvObjects";
            this.lvObjects.ShowItemToolTips = true;
            this.lvObjects.SmallImageList = this.imageListOracle;
            this.lvObjects.UseCompatibleStateImageBehavior = false;
            this.lvObjects.View = System.Windows.Forms.View.Details;
            this.lvObjects.VirtualMode = true;
            this.lvObjects.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvObjects_ColumnClick);
            this.lvObjects.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvObjects_MouseMove);
            this.lvObjects.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvObjects_RetrieveVirtualItem);
            this.lvObjects.MouseLeave += new System.EventHandler(this.lvObjects_MouseLeave);
            // 
            // cbSchemaBySuccess
            // 
            this.cbSchemaBySuccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSchemaBySuccess.FormattingEnabled = true;
            this.cbSchemaBySuccess.Items.AddRange(new object[] {
            resources.GetString("cbSchemaBySuccess.Items"),
            resources.GetString("cbSchemaBySuccess.Items1"),
            resources.GetString("cbSchemaBySuccess.Items2")});
            resources.ApplyResources(this.cbSchemaBySuccess, "cbSchemaBySuccess");
            this.cbSchemaBySuccess.Name = "cbSchemaBySuccess";
            // 
            // label56
            // 
            resources.ApplyResources(this.label56, "label56");
            this.label56.Name = "label56";
            // 
            // cbSchemaByAccess
            // 
            this.cbSchemaByAccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSchemaByAccess.FormattingEnabled = true;
            this.cbSchemaByAccess.Items.AddRange(new object[] {
            resources.GetString("cbSchemaByAccess.Items"),
            resources.GetString("cbSchemaByAccess.Items1")});
            resources.ApplyResources(this.cbSchemaByAccess, "cbSchemaByAccess");
            this.cbSchemaByAccess.Name = "cbSchemaByAccess";
            // 
            // label55
            // 
            resources.ApplyResources(this.label55, "label55");
            this.label55.Name = "label55";
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            // 
            // txOperations
            // 
            resources.ApplyResources(this.txOperations, "txOperations");
            this.txOperations.Name = "txOperations";
            this.txOperations.ReadOnly = true;
            // 
            // txObject
            // 
            this.txObject.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txObject, "txObject");
            this.txObject.Name = "txObject";
            this.txObject.ReadOnly = true;
            // 
            // btUncheckSchemaObjects
            // 
            resources.ApplyResources(this.btUncheckSchemaObjects, "btUncheckSchemaObjects");
            this.btUncheckSchemaObjects.Name = "btUncheckSchemaObjects";
            this.btUncheckSchemaObjects.UseVisualStyleBackColor = true;
            this.btUncheckSchemaObjects.Click += new System.EventHandler(this.btUncheckSchemaObjects_Click);
            // 
            // btCheckSchemaObjects
            // 
            resources.ApplyResources(this.btCheckSchemaObjects, "btCheckSchemaObjects");
            this.btCheckSchemaObjects.Name = "btCheckSchemaObjects";
            this.btCheckSchemaObjects.UseVisualStyleBackColor = true;
            this.btCheckSchemaObjects.Click += new System.EventHandler(this.btCheckSchemaObjects_Click);
            // 
            // btOperations
            // 
            resources.ApplyResources(this.btOperations, "btOperations");
            this.btOperations.Name = "btOperations";
            this.btOperations.UseVisualStyleBackColor = true;
            this.btOperations.Click += new System.EventHandler(this.btOperations_Click);
            // 
            // btObject
            // 
            resources.ApplyResources(this.btObject, "btObject");
            this.btObject.Name = "btObject";
            this.btObject.UseVisualStyleBackColor = true;
            this.btObject.Click += new System.EventHandler(this.btObject_Click);
            // 
            // bwStatementsLoader
            // 
            this.bwStatementsLoader.WorkerSupportsCancellation = true;
            this.bwStatementsLoader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwStatementsLoader_DoWork);
            this.bwStatementsLoader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwStatementsLoader_RunWorkerCompleted);
            // 
            // bwObjectsLoader
            // 
            this.bwObjectsLoader.WorkerSupportsCancellation = true;
            this.bwObjectsLoader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwObjectsLoader_DoWork);
            this.bwObjectsLoader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwObjectsLoader_RunWorkerCompleted);
            // 
            // bwOracleConn
            // 
            this.bwOracleConn.WorkerSupportsCancellation = true;
            this.bwOracleConn.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwOracleConn_DoWork);
            this.bwOracleConn.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwOracleConn_RunWorkerCompleted);
            // 
            // bwTestConn
            // 
            this.bwTestConn.WorkerSupportsCancellation = true;
            this.bwTestConn.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwTestConn_DoWork);
            this.bwTestConn.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwTestConn_RunWorkerCompleted);
            // 
            // DSQLServerProperties
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Name = "DSQLServerProperties";
            this.Load += new System.EventHandler(this.DSQLServerProperties_Load);
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DSQLServerProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DSQLServerProperties_ValidateData);
            this.tabProperties.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxHelpSQL)).EndInit();
            this.tabPageCredentials.ResumeLayout(false);
            this.tabPageCredentials.PerformLayout();
            this.plOracleConnSett.ResumeLayout(false);
            this.plOracleConnSett.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPageSettings.ResumeLayout(false);
            this.tabPageSettings.PerformLayout();
            this.tabSQLStatements.ResumeLayout(false);
            this.tabSQLStatements.PerformLayout();
            this.tabSchemaObjects.ResumeLayout(false);
            this.tabSchemaObjects.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// This container is created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private CommonUtils.PropertyPage.NoteControl noteControl1;
        private System.Windows.Forms.RadioButton rbProcessSQL;
        private System.Windows.Forms.RadioButton rbArchiveAllSQL;
        private ProfilesTree profilesTreeSQL;
        private System.Windows.Forms.Label lblGeneralTopDescription;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader7;
        private System.Windows.Forms.CheckBox chkInheritProcessing;
        private System.Windows.Forms.TabPage tabPageCredentials;
        private System.Windows.Forms.TextBox edPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox edUsername;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.RadioButton rbSqlServerAuth;
        private System.Windows.Forms.RadioButton rbWindowsAuth;
        private System.Windows.Forms.Label lblLogonTopDescr;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader2;
        private System.Windows.Forms.CheckBox chkInheritCredentials;
        private System.Windows.Forms.TabPage tabPageSettings;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;
        private System.Windows.Forms.Label lblSpecify;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.ListView lvDatabases;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ImageList imageListStates;
        private System.Windows.Forms.RadioButton rbProcessDatabaseEvents;
        private System.Windows.Forms.RadioButton rbProcessSecurityEvents;
        private System.Windows.Forms.RadioButton rbProcessAllEvents;
        private System.Windows.Forms.CheckBox chkInheritSettings;
        private System.Windows.Forms.CheckBox chkBoxSqlArchiveEvents;
        private System.Windows.Forms.PictureBox pctBoxHelpSQL;
        private System.Windows.Forms.TabPage tabSQLStatements;
        private System.Windows.Forms.TabPage tabSchemaObjects;
        private System.Windows.Forms.Button btRemoveSqlStatements;
        private System.Windows.Forms.Button btAddSqlStatements;
        private System.Windows.Forms.Button btUsers;
        private System.Windows.Forms.Button btStatements;
        private System.Windows.Forms.TextBox txUsers;
        private System.Windows.Forms.TextBox txStatements;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.TextBox txOperations;
        private System.Windows.Forms.TextBox txObject;
        private System.Windows.Forms.Button btUncheckSchemaObjects;
        private System.Windows.Forms.Button btCheckSchemaObjects;
        private System.Windows.Forms.Button btOperations;
        private System.Windows.Forms.Button btObject;
        private System.Windows.Forms.ComboBox cbStmtBySuccess;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.ComboBox cbStmtByAccess;
        private System.Windows.Forms.ComboBox cbSchemaBySuccess;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.ComboBox cbSchemaByAccess;
        private System.Windows.Forms.Label label53;
        /// <summary>
        /// This list runs in virtual mode, filled through lvStatements_RetrieveVirtualItem from
        /// dvStatements.
        /// </summary>
        private System.Windows.Forms.ListView lvStatements;
        private System.Windows.Forms.Label label57;
        /// <summary>
        /// This list runs in virtual mode, filled through lvObjects_RetrieveVirtualItem from
        /// dvObjects.
        /// </summary>
        private System.Windows.Forms.ListView lvObjects;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader5;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbHost;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbServiceName;
        private System.Windows.Forms.RadioButton rbSID;
        private System.Windows.Forms.Button btTest;
        private System.Windows.Forms.TextBox txServiceName;
        private System.Windows.Forms.TextBox txSID;
        private System.Windows.Forms.TextBox txPort;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// This worker loads audited statements. RunStatementsLoadWorker starts it only when it is
        /// idle.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwStatementsLoader;
        /// <summary>
        /// This worker loads audited objects. RunObjectsWorker starts it only when it is idle.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwObjectsLoader;
        private System.Windows.Forms.Panel plOracleConnSett;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList imageListOracle;
        /// <summary>
        /// This worker builds the connection. It can be replaced by a new instance in
        /// tabProperties_SelectedIndexChanged while a previous attempt is still running.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwOracleConn;
        private System.Windows.Forms.Label lbStateStmts;
        private System.Windows.Forms.Label lbStateObjects;
        /// <summary>
        /// This worker runs the connection test. It can be replaced in TestOraConn when it is still
        /// busy.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwTestConn;
        private System.Windows.Forms.Timer tConnection;
    }
}
