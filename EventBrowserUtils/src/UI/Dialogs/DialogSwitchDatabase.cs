/*
 * A property-page dialog that lists database connections in a virtual ListView and lets the user
 * add, edit, delete, sort and pick the one the application connects to. On Load, Initialize builds
 * the configured main and backup entries, puts them in front of the user's stored connections in
 * dbConnList, and selects the row whose Id matches the current connection. Every row is drawn on
 * demand from dbConnList by RetrieveVirtualItem, so each change to that list is followed by a
 * VirtualListSize update or a Refresh. OK and double-click check that one row is selected, then
 * SaveChanges stores the user connections without main and backup, writes the chosen connection to
 * ConnectionStringSettings and raises RefreshConnection. The canClose flag, set by validation,
 * saving and Cancel and consumed by FormClosing, decides whether a close attempt goes through.
 */
namespace EventBrowserUtils.UI.Dialogs
{
    using CommonUtils;
    using CommonUtils.PropertyPage;
    using EventBrowserUtils.Properties;
    using EventBrowserUtils.Settings;
    using EventsManagerAudit;
    using selmcrmi.DbConnections;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class DialogSwitchDatabase : PropertyPageBase
    {
        /// <summary>
        /// Signature of the RefreshConnection event, raised with no arguments after a new
        /// connection has been stored.
        /// </summary>
        public delegate void RefreshConnectionDelegate();

        private RefreshConnectionDelegate _refreshConnection;
        /// <summary>
        /// One-shot permission read by FormClosing: true lets the next close proceed, false cancels
        /// it; FormClosing flips the value each time, so a cancelled close leaves the next one
        /// allowed.
        /// </summary>
        private bool canClose;
        private DatabaseConfiguration dbConfiguration;
        /// <summary>
        /// Entries for the configured main and backup databases, refilled from
        /// DatabaseConfiguration on each Initialize and placed at rows 0 and 1 of dbConnList when a
        /// database is configured.
        /// </summary>
        private DbConnInfo mainDbConn;
        private DbConnInfo bkpDbConn;
        /// <summary>
        /// Backing data for the virtual list view: on-screen row N is dbConnList[N], so sorting or
        /// editing this list changes what is shown once the view is refreshed.
        /// </summary>
        private List<DbConnInfo> dbConnList;
        /// <summary>
        /// Column last sorted and its direction; -1 and None until the first header click, so the
        /// first click on any column sorts ascending.
        /// </summary>
        private int sortedColumnIndex;
        private SortOrder sortOrder;
        /// <summary>
        /// Must be set by the caller before OK or double-click saves, since SaveChanges reads
        /// CanBeModified; a null here ends in the error message shown by SaveChanges.
        /// </summary>
        private IListUtils listUtils;
        private IContainer components;
        private TabPage tabPageGeneral;
        private PropertyPageHeader propertyPageHeader;
        private ListView lvDatabases;
        private Button btnDelete;
        private Button btnEdit;
        private Button btnAdd;
        private ColumnHeader columnHeaderDatabase;
        private ColumnHeader columnHeaderServer;
        private ColumnHeader columnHeaderSelected;
        private ImageList imageListLvDatabases;

        public event RefreshConnectionDelegate RefreshConnection
        {
            // Synchronized locks the dialog instance, so two subscriptions made at the same time
            // do not overwrite each other while the delegate chain is rebuilt.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _refreshConnection = (RefreshConnectionDelegate)Delegate.Combine(_refreshConnection, value);   
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _refreshConnection = (RefreshConnectionDelegate)Delegate.Remove(_refreshConnection, value);
            }
        }

        public IListUtils ListUtils
        {
            get { return listUtils; }
            set { listUtils = value; }
        }
 
        public DialogSwitchDatabase()
        {
            // The main and backup entries are created once here and refilled in place by each
            // Initialize, so dbConnList holds these same two objects.
            InitializeComponent();
            mainDbConn = new DbConnInfo();
            bkpDbConn = new DbConnInfo();
        }

        #region UI Event Handler

        /// <summary>
        /// Fired when the dialog needs to be intitalized
        /// </summary>
        private void Initialize()
        {
            // Sort state is reset because dbConnList is rebuilt in load order.
            sortedColumnIndex = -1;
            sortOrder = SortOrder.None;

            dbConfiguration = new DatabaseConfiguration();

            // Main and backup share the server and credentials of the configuration and differ
            // only in database name and fixed Id; a null or empty user name means Windows
            // authentication.
            mainDbConn.DbName = dbConfiguration.DatabaseName;
            mainDbConn.Server = dbConfiguration.ServerName;
            mainDbConn.UseWinAuth = String.IsNullOrEmpty(dbConfiguration.UserName);
            mainDbConn.UserName = dbConfiguration.UserName;
            mainDbConn.Password = dbConfiguration.Password;
            mainDbConn.Id = ConnectionStringSettings.MainDbId;

            bkpDbConn.DbName = dbConfiguration.BackupDatabaseName;
            bkpDbConn.Server = dbConfiguration.ServerName;
            bkpDbConn.UseWinAuth = String.IsNullOrEmpty(dbConfiguration.UserName);
            bkpDbConn.UserName = dbConfiguration.UserName;
            bkpDbConn.Password = dbConfiguration.Password;
            bkpDbConn.Id = ConnectionStringSettings.BkpDbId;

            dbConnList = LoadDatabasesList();
            // Row of the connection currently in use; -1 when it is not in the list, in which case
            // nothing is selected.
            int selectedDatabase = DatabaseIndex(ConnectionStringSettings.ConnectionStringId);

            lvDatabases.VirtualListSize = this.dbConnList.Count;
            if ((selectedDatabase >= 0) && (selectedDatabase < lvDatabases.VirtualListSize))
                lvDatabases.SelectedIndices.Add(selectedDatabase);

            // IsDirty is cleared after the selection is set, so that the selection change above
            // does not count as a user edit.
            canClose = true;
            IsDirty = false;
            ActiveControl = lvDatabases;
        }
        #endregion

        /// <summary>
        /// Fills the list of databases
        /// </summary>
        private List<DbConnInfo> LoadDatabasesList()
        {
            // Drops the entry whose Id matches the internal main connection; if several match,
            // only the last one found is removed, and if none match, no entry with that Id is
            // removed.
            List<DbConnInfo> list = DbConnsMgr.GetUserDbConns();
            DbConnInfo dbMainInfo = null;

            foreach (DbConnInfo dbInfo in list)
            {
                if (dbInfo.Id == DbConnsMgr.MainInternalDbConn.Id)
                {
                    dbMainInfo = dbInfo;                    
                }
            }

            list.Remove(dbMainInfo);

            // If the primary/backup dbs configured then add them always to the list
            if (DatabaseConfiguration.IsDatabaseConfigured)
            {
                // Backup is inserted first and main second, so main ends at row 0 and backup at
                // row 1.
                list.Insert(0, bkpDbConn);
                list.Insert(0, mainDbConn);
            }
            return list;
        }

        private bool MainOrBackupDbSelected()
        {
            // Reports whether any selected row is the main or backup entry; these rows come from
            // the configuration and are not edited or deleted here.
            for (int index = 0; index < lvDatabases.SelectedIndices.Count; index++)
            {
                DbConnInfo dbConn = dbConnList[lvDatabases.SelectedIndices[index]];

                if ((dbConn.Id == ConnectionStringSettings.MainDbId) ||
                    (dbConn.Id == ConnectionStringSettings.BkpDbId))
                    return true;
            }
            return false;
        }

        private int DatabaseIndex(Guid id)
        {
            // Linear search by Id; returns the first matching row or -1.
            for (int index = 0; index < dbConnList.Count; index++)
            {
                if (dbConnList[index].Id == id)
                    return index;
            }
            return -1;
        }

        private void UpdateState()
        {
            // Edit needs exactly one selected row, Delete at least one, and both stay disabled
            // while main or backup is selected. Example: only the backup row selected gives Count
            // 1 but canModifyDb false, so both buttons are disabled.
            bool canModifyDb = !MainOrBackupDbSelected();
            btnEdit.Enabled = lvDatabases.SelectedIndices.Count != 1 ? false : canModifyDb;
            btnDelete.Enabled = lvDatabases.SelectedIndices.Count <= 0 ? false : canModifyDb;
        }

        private void OnRefreshConnection()
        {
            // Raises RefreshConnection only when a handler is attached.
            if (_refreshConnection != null)
                _refreshConnection();
        }

        private bool IsSelectedDatabase(DbConnInfo dbConn)
        {
            // True for the connection currently in use, which gets image 0 in the list; all others
            // get image 1.
            return dbConn.Id == ConnectionStringSettings.ConnectionStringId;
        }

        /// <summary>
        /// Build the state column depending on the db conn type (main, backup and extra)
        /// </summary>
        /// <param name="dbConn">db conn info</param>
        /// <returns>the string text for the state column</returns>
        private string GetItemStateString(DbConnInfo dbConn)
        {
            // Main and backup show a resource label in the third column; other entries show an
            // empty cell.
            if (dbConn.Id == ConnectionStringSettings.MainDbId)
                return Resources.MainDatabase;
            if (dbConn.Id == ConnectionStringSettings.BkpDbId)
                return Resources.BackupDatabase;
            return "";
        }

        /// <summary>
        /// This function create the connection string to access the given DB
        /// </summary>
        /// <param name="connInfo">DB Connection Info</param>
        /// <returns>string connection</returns>
        private string CreateConnectionString(DbConnInfo connInfo)
        {
            new DatabaseConfiguration();
            ConnectionStringConfiguration connStrtConfg;

            // Windows authentication uses server and database only; otherwise user name and
            // password are added to the connection string.
            if (connInfo.UseWinAuth)
                connStrtConfg = new ConnectionStringConfiguration(connInfo.Server, connInfo.DbName);
            else
                connStrtConfg = new ConnectionStringConfiguration(connInfo.Server, connInfo.DbName, connInfo.UserName, connInfo.Password);

            return connStrtConfg.ConnectionString;
        }

        /// <summary>
        /// Saving databases.
        /// </summary>
        private void SaveDatabases()
        {
            // Main and backup are left out because they come from DatabaseConfiguration and are
            // refilled on each Initialize; only the remaining entries are passed to
            // UpdateUserDbConns.
            List<DbConnInfo> newDbConnList = new List<DbConnInfo>();

            // Save anything except the main and backup dbs
            for (int index = 0; index < dbConnList.Count; index++)
            {
                DbConnInfo dbConn = dbConnList[index];
                if ((dbConn.Id != ConnectionStringSettings.MainDbId) && (dbConn.Id != ConnectionStringSettings.BkpDbId))
                    newDbConnList.Add(dbConn);
            }
            DbConnsMgr.UpdateUserDbConns(newDbConnList);
        }

        /// <summary>
        /// Saving the changes
        /// </summary>
        private void SaveChanges()
        {
            try
            {
                // When CanBeModified is false nothing is saved and no event is raised.
                if (listUtils.CanBeModified)
                {
                    // Apply is disabled before the work and enabled again only on failure.
                    btnApply.Enabled = false;

                    // Callers run ValidateListView first, so exactly one row is selected here.
                    DbConnInfo selectedDbInfo = dbConnList[lvDatabases.SelectedIndices[0]];

                    string selectedDbName = selectedDbInfo.DbName;
                    string connString = CreateConnectionString(selectedDbInfo);

                    // The selection is copied before it is stored, so later edits in this dialog
                    // do not change the saved connection info. An exception in these steps is
                    // reported to the user, the page stays dirty and the dialog stays open.
                    ConnectionStringSettings.DbConnInfo = ConnectionStringSettings.CloneDbConnInfo(selectedDbInfo);
                    SaveDatabases();
                    // Connection string, Id and name are stored only after the user list has been
                    // saved, and the event is raised last so handlers read the new settings.
                    ConnectionStringSettings.ConnectionString = connString;
                    ConnectionStringSettings.ConnectionStringId = selectedDbInfo.Id;
                    ConnectionStringSettings.DatbaseName = selectedDbName;
                    OnRefreshConnection();
                }
            }
            catch (Exception ex)
            {
                // The failure reverses what the callers did before calling: the page is marked
                // dirty again and the next close is blocked.
                IsDirty = true;
                btnApply.Enabled = true;
                canClose = false;
                MsgBox.Show(this, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adding a database
        /// </summary>
        private void AddDatabase()
        {
            // A new entry starts with Windows authentication; the settings dialog also receives
            // the current list.
            DialogSwitchDbSettings newDbDlg = new DialogSwitchDbSettings();

            newDbDlg.DbConnList = dbConnList;
            newDbDlg.DbConn = new DbConnInfo();
            newDbDlg.DbConn.UseWinAuth = true;

            if (newDbDlg.ShowDialog() == DialogResult.OK)
            {
                AuditOperation.LogInfo("Browsers : Switch database - Add Database", newDbDlg.DbConn.DbName);
                // The new entry goes to the end regardless of sort order, and the selection moves
                // to it, which runs SelectedIndexChanged and so UpdateState.
                dbConnList.Add(newDbDlg.DbConn);

                lvDatabases.VirtualListSize = this.dbConnList.Count;
                lvDatabases.SelectedIndices.Clear();
                lvDatabases.SelectedIndices.Add(lvDatabases.VirtualListSize - 1);
            }
        }

        /// <summary>
        /// Editing a database
        /// </summary>
        private void EditDatabase()
        {
            // The row's entry is handed to the dialog, and whatever DbConn holds after OK is
            // written back to the same row; Refresh redraws the virtual rows from dbConnList.
            int selectedDatabase = lvDatabases.SelectedIndices[0];
            DialogSwitchDbSettings editDbDlg = new DialogSwitchDbSettings();

            editDbDlg.DbConnList = dbConnList;
            editDbDlg.DbConn = dbConnList[selectedDatabase];
            if (editDbDlg.ShowDialog() == DialogResult.OK)
            {
                AuditOperation.LogInfo("Browsers : Switch database - Edit Database", editDbDlg.DbConn.DbName);
                dbConnList[selectedDatabase] = editDbDlg.DbConn;
                lvDatabases.Refresh();
            }
        }

        /// <summary>
        /// Deleting a database
        /// </summary>
        private void DeleteDatabase()
        {
            // Removes the selected row and keeps a selection near it. Example: five rows, removing
            // index 4 gives size 4, so index is clamped to 3; removing the only row gives size 0
            // and index -1, so no row is selected.
            int index = lvDatabases.SelectedIndices[0];
            dbConnList.RemoveAt(index);

            lvDatabases.VirtualListSize = this.dbConnList.Count;
            index = (index < lvDatabases.VirtualListSize) ? index : lvDatabases.VirtualListSize - 1;
            lvDatabases.SelectedIndices.Clear();
            if (index >= 0)
                lvDatabases.SelectedIndices.Add(index);
        }

        /// <summary>
        /// Clears sortable icons of column header
        /// </summary>
        private void ClearColumIcons()
        {
            // Stops before the last column, which is never sorted; with three columns only 0 and 1
            // are cleared.
            for (int index = 0; index < lvDatabases.Columns.Count - 1; index++)
                lvDatabases.Columns[index].ImageIndex = -1;
        }

        /// <summary>
        /// Sorts the list pointed by index
        /// </summary>
        /// <param name="index"> Index in the list </param>
        private void SortList(int index)
        {
            // A new column starts ascending and the same column toggles. Example: clicks on
            // columns 0, 0, 1 give Ascending, Descending, Ascending. sortOrder is set before
            // sorting because the comparers read it.
            sortOrder = (sortedColumnIndex != index) ? SortOrder.Ascending : (sortOrder == SortOrder.Descending) ? SortOrder.Ascending : SortOrder.Descending;
            // Only columns 0 and 1 reach here; the main and backup rows are sorted like any other
            // row.
            if (index == 0)
                dbConnList.Sort(SortByDatabaseName);
            else
                dbConnList.Sort(SortByServerName);
            sortedColumnIndex = index;
        }

        private int SortByDatabaseName(DbConnInfo x, DbConnInfo y)
        {
            // Null entries go to the end in both directions; descending order swaps the operands
            // of CompareTo.
            if ((x != null) && (y != null))
            {
                if (sortOrder != SortOrder.Ascending)
                    return y.DbName.CompareTo(x.DbName);
                return x.DbName.CompareTo(y.DbName);
            }
            if ((x == null) && (y == null))
                return 0;
            if (x == null)
                return 1;
            return -1;
        }

        private int SortByServerName(DbConnInfo x, DbConnInfo y)
        {
            // Same rules as SortByDatabaseName, comparing Server instead of DbName.
            if ((x != null) && (y != null))
            {
                if (sortOrder != SortOrder.Ascending)
                    return y.Server.CompareTo(x.Server);
                return x.Server.CompareTo(y.Server);
            }
            if ((x == null) && (y == null))
                return 0;
            if (x == null)
                return 1;
            return -1;
        }

        /// <summary>
        /// Validate the list view
        /// </summary>
        /// <returns>true if exactly one database is selected</returns>
        private bool ValidateListView()
        {  
            // Sets canClose as well, so a failed check also blocks the close that follows the
            // button press.
            canClose = (lvDatabases.SelectedIndices.Count == 1);
            if (!canClose)
                MsgBox.Show(this, Resources.MustSelectDatabase, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return canClose;
        }

        #region UI Events

        /// <summary>
        /// Event generated when the dialog has to be initialized
        /// </summary>
        private void DialogSwitchDatabase_Load(object sender, EventArgs e)
        {
            // Runs on every Load, rebuilding the list from the stored settings.
            Initialize();
        }

        /// <summary>
        /// Event generated when the dialog is closing
        /// </summary>
        private void DialogSwitchDatabase_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Trace: canClose true lets this close proceed and sets it to false; canClose false
            // cancels the close and sets it to true, so the following attempt goes through.
            e.Cancel = !canClose;
            canClose = !canClose;
        }

        /// <summary>
        /// Given the index, returns the element/item at the position
        /// </summary>
        private void lvDatabases_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // An out-of-range index still gets an empty item, since the view needs one for each
            // request.
            e.Item = new ListViewItem();
            if ((e.ItemIndex >= 0) && (e.ItemIndex < dbConnList.Count))
            {
                DbConnInfo dbConn = dbConnList[e.ItemIndex];
                e.Item.Text = dbConn.DbName;
                e.Item.SubItems.Add(dbConn.Server);
                e.Item.SubItems.Add(GetItemStateString(dbConn));
                // Column order is database name, server, then the main or backup label.
                e.Item.ImageIndex = (IsSelectedDatabase(dbConn)) ? 0 : 1;
            }
        }

        private void lvDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection change, including those made by Add and Delete, marks the page dirty.
            UpdateState();
            IsDirty = true;
        }

        /// <summary>
        /// Event being launched when double click has been fired
        /// it sets that the database will be changed
        /// </summary>
        private void lvDatabases_DoubleClick(object sender, EventArgs e)
        {
            // With one row selected and changes pending, the choice is saved before closing; in
            // every other case the dialog closes with OK without saving.
            if (lvDatabases.SelectedIndices.Count == 1)
            {
                if (IsDirty && ValidateListView())
                {
                    // IsDirty is cleared before saving; SaveChanges sets it back on failure.
                    IsDirty = false;
                    SaveChanges();
                    if (!canClose)
                    {
                        // No close follows, so the flag is set back as FormClosing would.
                        canClose = true;
                        return;
                    }
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Event being lauched when a mouse click is made over the list view header
        /// </summary>
        private void lvDatabases_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Only the database and server columns sort; image 2 marks ascending and image 3
            // descending.
            if ((e.Column >= 0) && (e.Column <= 1))
            {
                this.SortList(e.Column);
                this.ClearColumIcons();
                lvDatabases.Columns[e.Column].ImageIndex = (sortOrder == SortOrder.Ascending) ? 2 : 3;
                lvDatabases.Refresh();
            }
        }

        private void lvDatabases_KeyDown(object sender, KeyEventArgs e)
        {
            // Follows the Delete button's enabled state, so the key does not remove main or
            // backup, or act without a selection.
            if ((e.KeyCode == Keys.Delete) && (btnDelete.Enabled == true))
            {
                IsDirty = true;
                DeleteDatabase();
            }
        }

        /// <summary>
        /// Event generated when the button to add a database has been clicked
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // IsDirty is set before the dialog opens, so the page counts as changed even if the
            // add dialog is cancelled.
            IsDirty = true;
            AddDatabase();
        }

        /// <summary>
        /// Event generated when the button to change a database has been clicked
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            IsDirty = true;
            EditDatabase();
        }

        /// <summary>
        /// Event generated when the button to delete a database has been clicked
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            IsDirty = true;
            DeleteDatabase();
        }

        /// <summary>
        /// Event generated when the button to change the database list has been clicked and OK
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Saves only when something changed and exactly one row is selected.
            if (IsDirty && ValidateListView())
            {
                IsDirty = false;
                SaveChanges();
            }
        }

        /// <summary>
        /// Event generated when the cancel button has been clicked
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Lets the close go through even after a failed validation or save.
            canClose = true;
        }
        #endregion

        #region Designer Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, which owns the image list created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSwitchDatabase));
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.lvDatabases = new System.Windows.Forms.ListView();
            this.columnHeaderDatabase = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderServer = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSelected = new System.Windows.Forms.ColumnHeader();
            this.imageListLvDatabases = new System.Windows.Forms.ImageList(this.components);
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.propertyPageHeader = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabProperties.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageGeneral);
            resources.ApplyResources(this.btnApply, "btnApply");
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.lvDatabases);
            this.tabPageGeneral.Controls.Add(this.btnDelete);
            this.tabPageGeneral.Controls.Add(this.btnEdit);
            this.tabPageGeneral.Controls.Add(this.btnAdd);
            this.tabPageGeneral.Controls.Add(this.propertyPageHeader);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // lvDatabases
            // 
            this.lvDatabases.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDatabase,
            this.columnHeaderServer,
            this.columnHeaderSelected});
            this.lvDatabases.FullRowSelect = true;
            this.lvDatabases.HideSelection = false;
            resources.ApplyResources(this.lvDatabases, "lvDatabases");
            this.lvDatabases.MultiSelect = false;
            this.lvDatabases.Name = "lvDatabases";
            this.lvDatabases.ShowItemToolTips = true;
            this.lvDatabases.SmallImageList = this.imageListLvDatabases;
            this.lvDatabases.UseCompatibleStateImageBehavior = false;
            this.lvDatabases.View = System.Windows.Forms.View.Details;
            this.lvDatabases.VirtualMode = true;
            this.lvDatabases.DoubleClick += new System.EventHandler(this.lvDatabases_DoubleClick);
            this.lvDatabases.SelectedIndexChanged += new System.EventHandler(this.lvDatabases_SelectedIndexChanged);
            this.lvDatabases.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvDatabases_KeyDown);
            this.lvDatabases.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvDatabases_ColumnClick);
            this.lvDatabases.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvDatabases_RetrieveVirtualItem);
            // 
            // columnHeaderDatabase
            // 
            resources.ApplyResources(this.columnHeaderDatabase, "columnHeaderDatabase");
            // 
            // columnHeaderServer
            // 
            resources.ApplyResources(this.columnHeaderServer, "columnHeaderServer");
            // 
            // columnHeaderSelected
            // 
            resources.ApplyResources(this.columnHeaderSelected, "columnHeaderSelected");
            // 
            // imageListLvDatabases
            // 
            this.imageListLvDatabases.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLvDatabases.ImageStream")));
            this.imageListLvDatabases.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLvDatabases.Images.SetKeyName(0, "db16.ico");
            this.imageListLvDatabases.Images.SetKeyName(1, "db16Disabled.ico");
            this.imageListLvDatabases.Images.SetKeyName(2, "Icon17.ico");
            this.imageListLvDatabases.Images.SetKeyName(3, "Icon18.ico");
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // propertyPageHeader
            // 
            resources.ApplyResources(this.propertyPageHeader, "propertyPageHeader");
            this.propertyPageHeader.Image = global::EventBrowserUtils.Properties.Resources.db32;
            this.propertyPageHeader.Name = "propertyPageHeader";
            this.propertyPageHeader.TabStop = false;
            // 
            // DialogSwitchDatabase
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Name = "DialogSwitchDatabase";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogSwitchDatabase_FormClosing);
            this.Load += new System.EventHandler(this.DialogSwitchDatabase_Load);
            this.tabProperties.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
