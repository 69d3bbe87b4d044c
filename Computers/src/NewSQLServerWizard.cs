/*
 * Collects Microsoft SQL Server or Oracle server names from typing, a browse dialog or a text
 * file, and shows them in a virtual list view. When Next is pressed, it adds those names to the
 * group in GroupInfo and saves the audit settings. The names are kept in sqlServersList, which the
 * list view reads row by row, and in dictionaryServers, which maps each name to its row ignoring
 * case; the two must stay in step. Next checks the list and the license count, and then, unless
 * the form is read-only, runs SaveData on a BackgroundWorker that uses Invoke for every message
 * box. GroupInfo must be set before the form loads, and the form cannot close while the save runs
 * or just after a failed check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils.Wizard;
using selmcrmi;
using selmcrmi.ComputersSettings;
using selmcrmi.DbConnections;
using General;
using CommonUtils;
using EventsManagerAudit;
using selmcrmi.SQLServerAudit;
using System.IO;

namespace Computers
{
    public class NewSQLServerWizard : Form
    {
        /// <summary>
        /// Holds the server names in display order. Row N of the virtual list view shows
        /// sqlServersList[N].
        /// </summary>
        private List<string> sqlServersList;
        /// <summary>
        /// Maps each name in sqlServersList to its index, ignoring case, so a duplicate is found
        /// without scanning the list. It must be rebuilt whenever rows shift.
        /// </summary>
        Dictionary<string, int> dictionaryServers;

        /// <summary>
        /// Set when the check on Next fails, so that the FormClosing that follows is cancelled once
        /// and the wizard stays open.
        /// </summary>
        private bool validationError;
      
        /// <summary>
        /// Both delegates let code on the worker thread run a message box on the UI thread through
        /// Control.Invoke.
        /// </summary>
        private delegate bool DelegateNotifyComputerWks(string computerName);
        private delegate void DelegateNotifyComputersNotAdded(string computers);

        private SQLServerAuditSettings sqlServerSettings;
        /// <summary>
        /// Created on first use by the two computer-lookup methods and then reused.
        /// </summary>
        private ComputersManager crmiComputers; 	
		private bool isReadOnly;

        private SQLGroupInfo groupInfo;
        private SQLServerInfo[] sqlServersInfo;
        /// <summary>
        /// Name compared by FindComputerPredicate. It must be set before List.FindIndex is called
        /// with that predicate, because a Predicate&lt;string&gt; cannot take a second argument.
        /// </summary>
        private string serverToFind;

        private IContainer components;
        private Wizard wizard;
        private WizardPage wizardPageSQLServers;
        private Header headerSelectComputers;
        private TextBox edSQLServer;
        private Panel panelSQLServers;
        private Label lbAddServer;
        private ListView lvSQLServers;
        private ColumnHeader columnHeaderServer;
        private ImageList imageList;
        private BackgroundWorker backgroundWorkerSQLServers;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnSelect;
        private Button btnImport;
        private OpenFileDialog openFileDialog;

        /// <summary>
        /// Both collections are created here, but Initialize replaces them with empty ones again
        /// when the form loads.
        /// </summary>
        public NewSQLServerWizard()
        {
            InitializeComponent();
            dictionaryServers = new Dictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
            sqlServersList = new List<string>();
        }


        /// <summary>
        /// The settings object that SaveData writes through SQLServerAuditSettingsMgr.SaveSettings
        /// once the new servers have been added to GroupInfo.
        /// </summary>
        public SQLServerAuditSettings SqlServerSettings
        {
            get { return sqlServerSettings; }
            set { sqlServerSettings = value; }
        }
        
        /// <summary>
        /// Group that receives the new servers. Load, SaveData and the row builder read its
        /// SqlServerType, so it must be set before the form is shown.
        /// </summary>
        public SQLGroupInfo GroupInfo
		{
            get { return groupInfo; }
            set { groupInfo = value; }
		}

        public SQLServerInfo[] SqlServersInfo
        {
            get { return sqlServersInfo; }
            set { sqlServersInfo = value; }
        }

		/// <summary>
		/// When true, CanSave refuses the save on Next and tells the user they lack the rights.
		/// </summary>
		public bool IsReadOnly
        {
			get { return isReadOnly; }
			set { isReadOnly = value; }
		}

        /// <summary>
        /// Initialize, which runs on Load, assigns a new empty list, so a list set here before the
        /// form is shown is replaced.
        /// </summary>
        public List<string> SqlServersList
        {
            get { return sqlServersList; }
            set { sqlServersList = value; }
        }

        #region Wizard events

		/// <summary>
		/// Resets the page and then adapts the wording and icons to the group's server type. The
		/// browse button is enabled only for Microsoft SQL Server groups.
		/// </summary>
		private void NewSQLServerWizard_Load(object sender, EventArgs e)
		{
            // Clears any earlier entries, so each time the form is shown it starts with an empty
            // list.
            Initialize();
			// Setting form's buttons
			this.AcceptButton = wizard.btnNext;
			this.CancelButton = wizard.btnCancel;
		
			// Wizard pages properties
			wizard.NextEnabled = true;
			wizard.BackEnabled = false;
			wizard.CancelEnabled = true;

			// Controls state
			this.ActiveControl = edSQLServer;
            // With VirtualMode on, the row count comes only from VirtualListSize, so zero shows an
            // empty list without touching sqlServersList.
            lvSQLServers.VirtualListSize = 0;
            btnAdd.Enabled = false;
            btnRemove.Enabled = false;

			// Image
            headerSelectComputers.Image = (groupInfo.SqlServerType == SqlServerType.MSSQLServer) ?
                Properties.Resources.Microsoft_107 :
                Properties.Resources.oracle32;

            btnSelect.Enabled = (groupInfo.SqlServerType == SqlServerType.MSSQLServer);

            if (groupInfo.SqlServerType == SqlServerType.MSSQLServer)
            {
                // Titles may hold either product name, so each branch swaps the other name for its
                // own. In the Microsoft branch the window title uses the short "SQL Server", while
                // the labels and header use the full "Microsoft SQL Server".
                this.Text = this.Text.Replace("Oracle Server", "SQL Server");
                lbAddServer.Text = lbAddServer.Text.Replace("Oracle Server", "Microsoft SQL Server");
                lvSQLServers.Columns[0].Text = lvSQLServers.Columns[0].Text.Replace("Oracle Server", "Microsoft SQL Server");
                headerSelectComputers.Title = headerSelectComputers.Title.Replace("Oracle Server", "Microsoft SQL Server");
                headerSelectComputers.Description = headerSelectComputers.Description.Replace("Oracle Server", "Microsoft SQL Server");
            }
            else if (groupInfo.SqlServerType == SqlServerType.Oracle)
            {
                this.Text = this.Text.Replace("SQL Server", "Oracle Server");
                lbAddServer.Text = lbAddServer.Text.Replace("Microsoft SQL Server", "Oracle Server");
                lvSQLServers.Columns[0].Text = lvSQLServers.Columns[0].Text.Replace("Microsoft SQL Server", "Oracle Server");
                headerSelectComputers.Title = headerSelectComputers.Title.Replace("Microsoft SQL Server", "Oracle Server");
                headerSelectComputers.Description = headerSelectComputers.Description.Replace("Microsoft SQL Server", "Oracle Server");
            }
        }

        /// <summary>
        /// Empties the text box and the list, and makes new list and dictionary objects with the
        /// same case-insensitive comparer the constructor uses.
        /// </summary>
        private void Initialize()
        {
            edSQLServer.Text = "";
            lvSQLServers.VirtualListSize = 0;
            lvSQLServers.Items.Clear();

            sqlServersList = new List<string>();
            dictionaryServers = new Dictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
        }

        private void InitializeSQLServer(SQLServerInfo server)
        { 
            server = new SQLServerInfo();
            server.ArchiveAll = true;
            server.Enabled = true;
            server.InheritCredentials = true;
            server.InheritProcessing = true;
            server.InheritSettings = true;
            server.ProcessAllEvents = false;
            server.ProcessSecurityEventsOnly = false;
            server.ProcessSelectedDatabasesEventsOnly = false;        
        }

        /// <summary>
        /// Called on the UI thread through Invoke from SaveData. The resource string is formatted
        /// with a newline and then followed by the names that were skipped.
        /// </summary>
        private void NotifyComputersNotAdded(string computers)
        {
            MsgBox.Show(String.Format(Properties.Resources.ServerAlreadyMonitored, "\n") +
                        "\n\n" + computers,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Runs on the worker thread. It skips names already found in any saved group, builds a
        /// SQLServerInfo with default flags for each of the others, keeps those that
        /// CheckIfComputerIsWks accepts, adds them to GroupInfo.Servers and saves the settings. It
        /// returns the added names joined by ", ". The first phase reports 0 to 30 percent and the
        /// second 30 to 100.
        /// </summary>
        private string SaveData()
        {
            bool wholeListAdded = true;
            int sqlServerIndex = 0;
            int errorCounter = 0;
            string errorList = "";
            string addedComputers = "";

            List<SQLServerInfo> computersToAdd = new List<SQLServerInfo>();

            SQLServerInfo sqlServer;
            foreach (string server in sqlServersList)
            {
                sqlServerIndex++;
                // Reloads the saved settings for every name, so a server stored under any group,
                // this one included, counts as already taken.
                if (!ServerFromAnotherGroup(server))
                {
                    sqlServer = new SQLServerInfo();
                    sqlServer.Name = server;
                    sqlServer.ArchiveAll = true;
                    sqlServer.Enabled = true;
                    sqlServer.InheritCredentials = true;
                    sqlServer.InheritProcessing = true;
                    sqlServer.InheritSettings = true;
                    sqlServer.ProcessAllEvents = false;
                    sqlServer.ProcessSecurityEventsOnly = false;
                    sqlServer.ProcessSelectedDatabasesEventsOnly = false;

                    // This may show a Yes/No prompt. If the user answers No, the server is left
                    // out, but the loop still goes on.
                    if (CheckIfComputerIsWks(server))
                    {
                        computersToAdd.Add(sqlServer);
                        addedComputers = addedComputers + ", " + server;
                    }

                    // Gives the first 30 percent to the scan. For example, with 3 names the second
                    // one reports 2*30/3 = 20.
                    backgroundWorkerSQLServers.ReportProgress(sqlServerIndex * 30 / sqlServersList.Count);
                }
                else
                {
                    wholeListAdded = false;
                    // Only the first seven rejected names are listed by name. The eighth adds
                    // ",... " and any further rejects are only counted.
                    if (errorCounter < 7)
                    {
                        errorList = errorList + ", " + server.ToUpper();
                    }
                    else if (errorCounter == 7)
                    {
                        errorList += ",... ";
                    }
                    errorCounter++;
                }

            }

            sqlServerIndex = 0;
            foreach (SQLServerInfo sqlServerInfo in computersToAdd)
            {
                sqlServerIndex++;
                groupInfo.Servers.Add(sqlServerInfo);
                // Gives the remaining 70 percent to adding servers. For example, with 4 servers
                // the last one reports 30 + 4*70/4 = 100. This loop does not run when the list is
                // empty, so the divisor is never zero here.
                backgroundWorkerSQLServers.ReportProgress(30 + sqlServerIndex * 70 / computersToAdd.Count);
            }

            SQLServerAuditSettingsMgr.SaveSettings(SqlServerSettings);

            if (!wholeListAdded)
            {
                // Trims the comma left by the ", " that comes before the first name. The space
                // after it remains.
                errorList = errorList.Trim(",".ToCharArray());
                DelegateNotifyComputersNotAdded _dn = new DelegateNotifyComputersNotAdded(NotifyComputersNotAdded);
                // Invoke blocks the worker until the user closes the message on the UI thread.
                Invoke(_dn, new Object[] { errorList });
            }

            return addedComputers.Trim(",".ToCharArray());
        }

        /// <summary>
        /// Tells whether the computer behind a server name is already marked as a server. It looks
        /// up the full name first and then the part before the first backslash; for example
        /// "DB01\SALES" falls back to "DB01". The flag is the computer's own IsServer unless
        /// InheritIsServer is set, in which case the group's IsServer is used. An unknown computer
        /// gives false.
        /// </summary>
        private bool CheckIfSqlServerIsServer(string server)
        {
            bool isServer = false;
            string computerName = "";
            if (crmiComputers == null)
            {
                crmiComputers = new ComputersManager();
            }
            if (server.Contains("\\"))
            {
                computerName = server.Substring(0, server.IndexOf("\\"));
            }
            ComputerInfo crmiComputer = null;
            crmiComputer = crmiComputers.GetComputerByName(server);
            if (computerName != "" && crmiComputer == null)
            {
                crmiComputer = crmiComputers.GetComputerByName(computerName);
            }
            if (crmiComputer != null)
            {
                if ((!crmiComputer.InheritIsServer && crmiComputer.IsServer) ||
                    (crmiComputer.InheritIsServer && crmiComputers.GetGroup(crmiComputer.GroupId).IsServer))
                {
                    isServer = true;
                }
            }
            return isServer;

        }

        /// <summary>
        /// Runs on the UI thread through Invoke. Yes means the user agrees that the workstation
        /// should now be treated as a server.
        /// </summary>
        private bool NotifyComputerIsWks(string computerName)
        {
            DialogResult result = MsgBox.Show(
                String.Format(Properties.Resources.LicenseWizardSqlAlreadyWks, computerName),
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (result == DialogResult.Yes)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true for an unknown computer or one that is already a server, and in those cases
        /// nothing is changed. The name is resolved as in CheckIfSqlServerIsServer. For a
        /// workstation, the user is asked; if they answer Yes, the computer's record is switched to
        /// an explicit server and saved before true is returned.
        /// </summary>
        private bool CheckIfComputerIsWks(string server)
        {
            bool Result = true;
            string computerName = "";
            if (crmiComputers == null)
            {
                crmiComputers = new ComputersManager();
            }
            if (server.Contains("\\"))
            {
                computerName = server.Substring(0, server.IndexOf("\\"));
            }
            ComputerInfo crmiComputer = null;
            crmiComputer = crmiComputers.GetComputerByName(server);
            if (computerName != "" && crmiComputer == null)
            {
                crmiComputer = crmiComputers.GetComputerByName(computerName);
            }
            if (crmiComputer != null)
            {
                if ((!crmiComputer.InheritIsServer && crmiComputer.IsServer == false) ||
                    (crmiComputer.InheritIsServer && crmiComputers.GetGroup(crmiComputer.GroupId).IsServer == false))
                {
                    //When the computer is wks, notify to user                    
                    //If yes -->, update DB                    

                    DelegateNotifyComputerWks _dn = new DelegateNotifyComputerWks(NotifyComputerIsWks);
                    // The Invoke call comes from the worker thread. The boxed bool that the
                    // delegate returns is unboxed here.
                    Result = (bool)Invoke(_dn, new Object[] { crmiComputer.Name });
                    if (Result == true)
                    {
                        crmiComputer.InheritIsServer = false;
                        crmiComputer.IsServer = true;
                        crmiComputers.UpdateComputer(crmiComputer);
                    }
                }
            }
            return Result;
        }

        private void SaveSQLServersPage()
        {
        }

        /// <summary>
        /// Rejects an empty list and otherwise passes the decision on to the license check. Both
        /// failures put the focus back in the text box. For Oracle groups, "Sql" in the empty-list
        /// message is replaced by "Oracle".
        /// </summary>
        private bool ValidateSQLServersPage()
        {
            if (lvSQLServers.Items.Count == 0)
            {
                MsgBox.Show((groupInfo.SqlServerType == SqlServerType.MSSQLServer) ? 
                            Properties.Resources.ServerListEmpty : 
                            Properties.Resources.ServerListEmpty.Replace("Sql","Oracle"), 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edSQLServer.Focus();
                return false;
            }

            //Everything ok, now validate license
            if (!ValidateSQLServersLicense())
                return false;
            
            return true;
        }

        /// <summary>
        /// Compares the whole name, ignoring case, with the server of the main database connection.
        /// For example, "HOST\INST" does not match "HOST".
        /// </summary>
        private bool IsServerMain(string server)
        {
            bool res = false;
            string mainServerName = DbConnsMgr.MainDatabaseConnection.Server;
            if (String.Compare(mainServerName, server, true) == 0)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Counts how many servers the license would cover after the save. Names whose computer is
        /// already a server are not counted again. For example, with 8 servers, 3 new names of
        /// which 1 is already a server, and 9 allowed, the total is 8+3-1 = 10, and the message
        /// reports 1 server too many.
        /// </summary>
        private bool ValidateSQLServersLicense()
        {
            Licensing licensing = new Licensing();
            LicenseValidator licValidator = new LicenseValidator(licensing.LicenseKey);

            int serversAllowed = licValidator.ServersAllowed;
            int computersToAdd = sqlServersList.Count;            
            int serversToBeSubstracted = 0;
            foreach (string server in sqlServersList)
            {
                if (CheckIfSqlServerIsServer(server))
                {
                    serversToBeSubstracted++;
                }
            }
            if ((ComputerTypes.ServersCount + computersToAdd - serversToBeSubstracted) > serversAllowed)
            {
                MsgBox.Show(this, String.Format(Properties.Resources.LicenseWizardSqlExceed, 
                                ((ComputerTypes.ServersCount + computersToAdd - serversToBeSubstracted) - serversAllowed).ToString()),
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                edSQLServer.Focus();
                return false;
            }
            return true;
        }

        private int GetComputersCount()
        {
            ComputersManager crmiComputer = new ComputersManager();
            int computersCount = crmiComputer.GetAllComputers().Count;

            string computerName = "";
            foreach (string server in sqlServersList)
            {
                if (server.Contains("\\"))
                {
                    computerName = server.Substring(0, server.IndexOf("\\"));
                }
                if (crmiComputer.GetComputerByName(server) != null ||
                    crmiComputer.GetComputerByName(computerName) != null)
                    computersCount = computersCount - 1;
            }

            foreach (SQLGroupInfo groupInfo in sqlServerSettings.Groups)
            {
                foreach (SQLServerInfo sqlServer in groupInfo.Servers)
                {
                    if (sqlServer.Name.Contains("\\"))
                    {
                        computerName = sqlServer.Name.Substring(0, sqlServer.Name.IndexOf("\\"));
                    }
                    
                    if (crmiComputer.GetComputerByName(sqlServer.Name) != null ||
                        crmiComputer.GetComputerByName(computerName) != null)
                    {
                        computersCount = computersCount - 1;
                    }
                }
            }            
            return computersCount;
        }

        private bool IsSeverInList(string server)
        {
            bool res = false;
            foreach (string foundServer in this.sqlServersList)
            {
                if (String.Compare(foundServer, server, true) == 0)
                {
                    res = true;
                    break;
                }
            }
            return res;
        }

        private int GetConfiguredSQLServersCount()
        {
                int sqlServersCount = 0;
                for (int groupIndex = 0; groupIndex < sqlServerSettings.Groups.Count; groupIndex++)
                {
                    sqlServersCount += sqlServerSettings.Groups[groupIndex].Servers.Count;
                }
                return sqlServersCount;            
        }

        private int GetLicensedSQLServersCount()
        {
                Licensing licensing = new Licensing();
                LicenseValidator licValidator = new LicenseValidator(licensing.LicenseKey);
                if (licValidator.ComputersAllowed < 0)
                    return 0;
                return licValidator.ComputersAllowed;            
        }

        /// <summary>
        /// Loads the settings again from the store on each call and compares every saved server
        /// name with the given name, ignoring case. It returns at the first match.
        /// </summary>
        private bool ServerFromAnotherGroup(string name)
        {
            SQLServerAuditSettings settings = SQLServerAuditSettingsMgr.LoadSettings();
            for (int groupIndex = 0; groupIndex < settings.Groups.Count; groupIndex++)
            {
                for (int sqlServerIndex = 0; sqlServerIndex < settings.Groups[groupIndex].Servers.Count; sqlServerIndex++)
                {
                    if (String.Compare(settings.Groups[groupIndex].Servers[sqlServerIndex].Name, name, true) == 0)
                    {
                        return true;                        
                    }
                }                
            }
            return false;
        }        

        private void EnableComputersPage(bool enable)
        {
            panelSQLServers.Enabled = enable;
            wizard.NextEnabled = enable;
            wizard.CancelEnabled = enable;

            if (enable)
                headerSelectComputers.Title = Properties.Resources.SelectServers;
            else
                headerSelectComputers.Title = Properties.Resources.PleaseWait;
        }

        /// <summary>
        /// Adds names from the browse dialog, skipping any already in the list (found with
        /// FindIndex and the shared serverToFind). Only the last added name that matches the main
        /// server is reported. The list view is resized once at the end.
        /// </summary>
        private void AddSqlServersToList(List<string> list)
        {
            string serversMain = "";
            int isin=-1;
            foreach (string server in list)
            {
                serverToFind = server;
                isin = this.sqlServersList.FindIndex(FindComputerPredicate);
                if (isin < 0)
                {
                    if (IsServerMain(server))
                    {
                        serversMain = server;                        
                    }
                    sqlServersList.Add(server);
                    // Keeps the dictionary in step with the list, so btnAdd and the import can
                    // find these names.
                    dictionaryServers[server] = sqlServersList.Count - 1;
                }
            }

            if (serversMain != "")
            {
                MsgBox.Show(String.Format(Properties.Resources.IsServerMain, "\n") +
                            "\n\n" + serversMain,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            lvSQLServers.VirtualListSize = sqlServersList.Count;
        }



        /// <summary>
        /// Trims the line and removes every character that IsValidChar rejects, control characters
        /// included. For example, "  sql01\inst " becomes "sql01\inst".
        /// </summary>
        private string GetValidString(string value)
        {
            value = value.Trim();
            string result = "";

            for (int i = 0; i < value.Length; i++)
            {
                if (IsValidChar(value[i], true))
                {
                    result += value[i];
                }
            }
            return result;
        }

        /// <summary>
        /// Rejects the listed punctuation and the space. Backslash, dot and hyphen are not in the
        /// list, so names like "host.domain\instance" pass. Codes 0 to 31 are rejected only when
        /// suppressShift is true; key presses pass false, so Backspace (8) still works in the text
        /// box.
        /// </summary>
        private bool IsValidChar(int value, bool suppressShift)
        {
           System.Text.StringBuilder notValidChars = new System.Text.StringBuilder();
            notValidChars.Append("`");
            notValidChars.Append("~");
            notValidChars.Append("!");
            notValidChars.Append("@");
            notValidChars.Append("#");
            notValidChars.Append("$");            
            notValidChars.Append("^");
            notValidChars.Append("&");
            notValidChars.Append("*");
            notValidChars.Append("(");
            notValidChars.Append(")");
            notValidChars.Append("=");
            notValidChars.Append("+");
            notValidChars.Append("[");
            notValidChars.Append("]");
            notValidChars.Append("{");
            notValidChars.Append("}");
            notValidChars.Append("|");
            notValidChars.Append(";");
            notValidChars.Append(":");
            notValidChars.Append("\'");
            notValidChars.Append("\"");
            notValidChars.Append(",");
            notValidChars.Append("<");
            notValidChars.Append(">");
            notValidChars.Append("/");
            notValidChars.Append("?");
            notValidChars.Append("%");
            notValidChars.Append(" ");

            if (suppressShift && value <= 31)
            {
                return false;
            }
            for (int index = 0; index < notValidChars.Length; index++)
            {
                if (notValidChars[index] == value)
                    return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Add needs non-blank text, and Remove needs at least one selected row.
        /// </summary>
        private void UpdateSqlServerPage()
        {
            btnAdd.Enabled = (edSQLServer.Text.Trim().Length > 0);
            btnRemove.Enabled = (lvSQLServers.SelectedIndices.Count > 0);
        }

		/// <summary>
		/// Shows the rights message when the form is read-only. It returns true only when the save
		/// may go ahead.
		/// </summary>
		private bool CanSave()
		{
			// Check if enough grants to Save data				
			if (isReadOnly)
			{
				MsgBox.Show(Properties.Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);				
			}
			return (!isReadOnly);
		}

        /// <summary>
        /// Case-insensitive match against serverToFind, for use with List.FindIndex.
        /// </summary>
        private bool FindComputerPredicate(String server)
        {
            return (String.Compare(serverToFind, server, true) == 0);            
        }

        #region Events control


        private void btnAdd_Click(object sender, EventArgs e)
        {
            bool ismain = false;
            if (edSQLServer.Text.Trim().Length > 0)
            {
                
                serverToFind = edSQLServer.Text.Trim();
                // dictionaryServers maps a name to its row index, ignoring case like
                // FindComputerPredicate. An existing entry is selected and scrolled into view
                // instead of being added again.
                int index = dictionaryServers.ContainsKey(serverToFind) ? 
                    dictionaryServers[serverToFind] : -1;
                if (index > -1)
                {
                    lvSQLServers.SelectedIndices.Clear();
                    lvSQLServers.SelectedIndices.Add(index);
                    lvSQLServers.EnsureVisible(index);
                }
                else
                {
                     // The main database server is only warned about. It is still added to the
                     // list.
                     ismain = IsServerMain(serverToFind);
                    if (ismain)
                    {
                        MsgBox.Show(String.Format(Properties.Resources.IsServerMain, "\n") +
                                    "\n\n" + serverToFind,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    sqlServersList.Add(serverToFind);
                    // The list and the dictionary get the same index, so later lookups select the
                    // right row.
                    dictionaryServers.Add(serverToFind, sqlServersList.Count - 1);
                    lvSQLServers.VirtualListSize = sqlServersList.Count;
                }

                // Selecting the text lets the next name replace it as soon as it is typed.
                edSQLServer.SelectAll();
                edSQLServer.Focus();
            }
        }

        /// <summary>
        /// Removes the selected rows from last to first, so that each removal leaves the indices
        /// still to be removed unchanged.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            for (int index = lvSQLServers.SelectedIndices.Count - 1;
                     index >= 0; index--)
            {
                dictionaryServers.Remove(sqlServersList[lvSQLServers.SelectedIndices[index]]);
                sqlServersList.RemoveAt(lvSQLServers.SelectedIndices[index]);
            }

            // Removing rows shifts the positions of the rows after them, so every dictionary index
            // is rebuilt from the list.
            dictionaryServers.Clear();
            for (int row = 0; row < sqlServersList.Count; row++)
            {
                dictionaryServers[sqlServersList[row]] = row;
            }

            try
            {
                // Setting the virtual size can throw when the list view's state does not match the
                // new count. That exception is logged as a warning and the method goes on.
                lvSQLServers.VirtualListSize = sqlServersList.Count;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning(ex.Message);
            }

            this.Cursor = Cursors.Default;
            UpdateSqlServerPage();
        }

        private void edSQLServer_TextChanged(object sender, EventArgs e)
        {
            UpdateSqlServerPage();
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            Dialogs.DSelectSqlServer dlg = new Dialogs.DSelectSqlServer();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                AddSqlServersToList(dlg.SqlServerList);
            }
        }

        /// <summary>
        /// Reads the chosen file line by line. Each line is filtered with GetValidString and added
        /// if it is non-empty, has one part and is not already present. Only the last added line
        /// that matches the main server is reported, after the whole file has been read.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            string serversMain = "";
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                using (StreamReader reader = new StreamReader(openFileDialog.FileName))
                {
                    string server;
                    while ((server = reader.ReadLine()) != null)
                    {
                        server = GetValidString(server);

                        // The split uses the same separators that GetValidString already strips,
                        // apart from the comma, slash, semicolon and space that it also rejects.
                        string[] serverParts = server.Trim().Split(" ,/;".ToCharArray());
                        if (server.Trim().Length > 0 && serverParts.Length == 1)
                        {
                            serverToFind = server;
                            int index = dictionaryServers.ContainsKey(serverToFind) ? 
                                dictionaryServers[serverToFind] : -1;
                            if (index < 0)
                            {
                                if (IsServerMain(server))
                                {
                                    serversMain = server;
                                }
                                sqlServersList.Add(server);
                                dictionaryServers[server] = sqlServersList.Count - 1;
                            }
                       }
                    }

                    if (serversMain != "")
                    {
                        MsgBox.Show(String.Format(Properties.Resources.IsServerMain, "\n") +
                                    "\n\n" + serversMain,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    lvSQLServers.VirtualListSize = sqlServersList.Count;
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Any exception from SaveData reaches RunWorkerCompleted as
        /// e.Error.
        /// </summary>
        private void backgroundWorkerSQLServers_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = SaveData();
        }

        /// <summary>
        /// Runs on the UI thread. It writes the added names to both audit logs and closes with OK.
        /// For the operation log, the commas between names become semicolons.
        /// </summary>
        private void backgroundWorkerSQLServers_RunWorkerCompleted(object sender,
		                                                            RunWorkerCompletedEventArgs e)
        {
            // A failed save is reported and the dialog returns Abort instead of OK.
            if (e.Error != null)
            {
                LANDETROLog.LogError(e.Error.Message);
                MsgBox.Show(e.Error.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.UseWaitCursor = false;
                DialogResult = DialogResult.Abort;
                Close();
                return;
            }
            //Audit
            Audit.LogInfoDB(LogInfoModule.Audit, String.Format(Properties.Resources.AuditAddComputer, e.Result as string));
            AuditOperation.LogInfo(
                "New DB Wizard : Database servers added",
                GroupInfo.Name + " : " + e.Result.ToString().Replace(",", ";"));

            this.UseWaitCursor = false;
			DialogResult = DialogResult.OK;
			Close();
        }

        private void backgroundWorkerSQLServers_ProgressChanged(object sender,
		                                                         ProgressChangedEventArgs e)
        {
		    // The window title is used as the progress display while the save runs.
		    this.Text = "Progress: " + e.ProgressPercentage.ToString() + "%";			
        }

        /// <summary>
        /// Called by the virtual list view for each row it draws. The row is built on demand from
        /// sqlServersList. Image 0 is the database-server icon and image 3 is the Oracle icon in
        /// imageList.
        /// </summary>
        private void lvSQLServers_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = new ListViewItem(sqlServersList[e.ItemIndex]);
            e.Item.ImageIndex = groupInfo.SqlServerType == SqlServerType.MSSQLServer ? 0 : 3;
        }
        private void lvSQLServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSqlServerPage();
        }

        /// <summary>
        /// Keeps the wizard on this page when the check fails. Otherwise it starts the save on the
        /// worker, unless the form is read-only. The dialog is closed later by RunWorkerCompleted.
        /// </summary>
        private void wizardPageSQLServers_CloseFromNext(object sender, PageEventArgs e)
        {
			validationError = false;
            if (!ValidateSQLServersPage())
            {
                e.Page = wizardPageSQLServers;
				// The wizard goes on to close the form after this handler, so the flag lets
				// FormClosing cancel that close.
				validationError = true;
                return;
            }

			if (CanSave())
			{
                backgroundWorkerSQLServers.RunWorkerAsync();
                this.UseWaitCursor = true;
			}
        }

        /// <summary>
        /// Blocks closing while the worker is saving. It also cancels a single close right after a
        /// failed check and clears the flag, so a later close is not blocked.
        /// </summary>
        private void NewSQLServerWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
			// Manage form closing while Saving is still in process
			if (backgroundWorkerSQLServers.IsBusy)
			{
				e.Cancel = true;
			}

			// Manage form closing when data validation fails
			if (validationError)
			{
				this.validationError = false;
				e.Cancel = true;
			}
        }
		
        /// <summary>
        /// Delete removes the selected rows. Ctrl+A adds every virtual index to the selection.
        /// </summary>
        private void lvSQLServers_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // The handler does not use its EventArgs, so passing null is enough here.
                btnRemove_Click(sender, null);
            }

            if (e.KeyCode == Keys.A && e.Control)
            {
                for (int index = 0; index < lvSQLServers.VirtualListSize; index++)
                {
                    lvSQLServers.SelectedIndices.Add(index);
                }
            }
        }

        /// <summary>
        /// While the text box has focus, Enter presses Add instead of Next. Leave restores Next.
        /// </summary>
        private void edSQLServer_Enter(object sender, EventArgs e)
        {
            this.AcceptButton = btnAdd;
        }

        private void edSQLServer_Leave(object sender, EventArgs e)
        {
            this.AcceptButton = wizard.btnNext;
        }

        #endregion

        /// <summary>
        /// Blocks any character that IsValidChar rejects and beeps. Control keys pass because
        /// suppressShift is false.
        /// </summary>
        private void edSQLServer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!IsValidChar(e.KeyChar, false))
            {
                e.Handled = true;
                MsgBox.MessageBeep(Int32.MaxValue);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The list view runs in VirtualMode with a single column, so its rows
        /// come only from RetrieveVirtualItem and VirtualListSize. The worker reports progress and
        /// is wired to the save handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSQLServerWizard));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorkerSQLServers = new System.ComponentModel.BackgroundWorker();
            this.wizard = new CommonUtils.Wizard.Wizard();
            this.wizardPageSQLServers = new CommonUtils.Wizard.WizardPage();
            this.panelSQLServers = new System.Windows.Forms.Panel();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lvSQLServers = new System.Windows.Forms.ListView();
            this.columnHeaderServer = new System.Windows.Forms.ColumnHeader();
            this.lbAddServer = new System.Windows.Forms.Label();
            this.edSQLServer = new System.Windows.Forms.TextBox();
            this.headerSelectComputers = new CommonUtils.Wizard.Header();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.wizard.SuspendLayout();
            this.wizardPageSQLServers.SuspendLayout();
            this.panelSQLServers.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "DbServer16.ico");
            this.imageList.Images.SetKeyName(1, "db16.ico");
            this.imageList.Images.SetKeyName(2, "Template.ico");
            this.imageList.Images.SetKeyName(3, "oracle32.png");
            // 
            // backgroundWorkerSQLServers
            // 
            this.backgroundWorkerSQLServers.WorkerReportsProgress = true;
            this.backgroundWorkerSQLServers.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSQLServers_DoWork);
            this.backgroundWorkerSQLServers.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSQLServers_RunWorkerCompleted);
            this.backgroundWorkerSQLServers.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerSQLServers_ProgressChanged);
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.wizardPageSQLServers);
            resources.ApplyResources(this.wizard, "wizard");
            this.wizard.IsDisableButtons = false;
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new CommonUtils.Wizard.WizardPage[] {
            this.wizardPageSQLServers});
            // 
            // wizardPageSQLServers
            // 
            this.wizardPageSQLServers.Controls.Add(this.panelSQLServers);
            this.wizardPageSQLServers.Controls.Add(this.headerSelectComputers);
            resources.ApplyResources(this.wizardPageSQLServers, "wizardPageSQLServers");
            this.wizardPageSQLServers.IsFinishPage = false;
            this.wizardPageSQLServers.Name = "wizardPageSQLServers";
            this.wizardPageSQLServers.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageSQLServers_CloseFromNext);
            // 
            // panelSQLServers
            // 
            this.panelSQLServers.Controls.Add(this.btnImport);
            this.panelSQLServers.Controls.Add(this.btnSelect);
            this.panelSQLServers.Controls.Add(this.btnRemove);
            this.panelSQLServers.Controls.Add(this.btnAdd);
            this.panelSQLServers.Controls.Add(this.lvSQLServers);
            this.panelSQLServers.Controls.Add(this.lbAddServer);
            this.panelSQLServers.Controls.Add(this.edSQLServer);
            resources.ApplyResources(this.panelSQLServers, "panelSQLServers");
            this.panelSQLServers.Name = "panelSQLServers";
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lvSQLServers
            // 
            this.lvSQLServers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderServer});
            this.lvSQLServers.FullRowSelect = true;
            this.lvSQLServers.HideSelection = false;
            resources.ApplyResources(this.lvSQLServers, "lvSQLServers");
            this.lvSQLServers.MultiSelect = false;
            this.lvSQLServers.Name = "lvSQLServers";
            this.lvSQLServers.SmallImageList = this.imageList;
            this.lvSQLServers.TabStop = false;
            this.lvSQLServers.UseCompatibleStateImageBehavior = false;
            this.lvSQLServers.View = System.Windows.Forms.View.Details;
            this.lvSQLServers.VirtualMode = true;
            this.lvSQLServers.SelectedIndexChanged += new System.EventHandler(this.lvSQLServers_SelectedIndexChanged);
            this.lvSQLServers.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvSQLServers_RetrieveVirtualItem);
            this.lvSQLServers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvSQLServers_KeyDown);
            // 
            // columnHeaderServer
            // 
            resources.ApplyResources(this.columnHeaderServer, "columnHeaderServer");
            // 
            // lbAddServer
            // 
            resources.ApplyResources(this.lbAddServer, "lbAddServer");
            this.lbAddServer.Name = "lbAddServer";
            // 
            // edSQLServer
            // 
            resources.ApplyResources(this.edSQLServer, "edSQLServer");
            this.edSQLServer.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.edSQLServer.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.edSQLServer.Name = "edSQLServer";
            this.edSQLServer.TextChanged += new System.EventHandler(this.edSQLServer_TextChanged);
            this.edSQLServer.Leave += new System.EventHandler(this.edSQLServer_Leave);
            this.edSQLServer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edSQLServer_KeyPress);
            this.edSQLServer.Enter += new System.EventHandler(this.edSQLServer_Enter);
            // 
            // headerSelectComputers
            // 
            this.headerSelectComputers.BackColor = System.Drawing.SystemColors.Control;
            this.headerSelectComputers.CausesValidation = false;
            resources.ApplyResources(this.headerSelectComputers, "headerSelectComputers");
            this.headerSelectComputers.Image = Properties.Resources.Microsoft_107;
            this.headerSelectComputers.Name = "headerSelectComputers";
            this.headerSelectComputers.TabStop = false;
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "*.txt";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            this.openFileDialog.RestoreDirectory = true;
            this.openFileDialog.ShowReadOnly = true;
            // 
            // NewSQLServerWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewSQLServerWizard";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.NewSQLServerWizard_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewSQLServerWizard_FormClosing);
            this.wizard.ResumeLayout(false);
            this.wizardPageSQLServers.ResumeLayout(false);
            this.panelSQLServers.ResumeLayout(false);
            this.panelSQLServers.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
