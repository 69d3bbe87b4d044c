/*
 * Runs a single-page wizard dialog that collects computer names and adds the new ones to the
 * monitored set through a ComputersManager. Names come from typing, a domain browser dialog or a
 * text file, and all land in the computers list that the virtual list view displays. Pressing Next
 * validates that the list is non-empty and within the licence limit, then starts a background
 * worker that saves the names and reports progress. The worker's completion closes the dialog with
 * OK or Abort, and the caller reads ComputersIds for the new records.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

using GarreNo;
using CommonUtils.Wizard;
using CommonUtils.Computers;
using CommonUtils;
using selmcrmi.ComputersSettings;

namespace Computers
{
    public class NewComputerWizard : Form
    {
        private Wizard wizard;
        private WizardPage wizardPageComputers;
        private Header headerSelectComputers;

        private System.Windows.Forms.ImageList imageListStates;
        private System.Windows.Forms.Panel panelComputers;
        private System.Windows.Forms.Label lblAddComputers;
        private System.Windows.Forms.TextBox edComputer;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.ListView lvComputers;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnSelect;

        private System.ComponentModel.IContainer components=null;

        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.ComponentModel.BackgroundWorker backgroundWorkerComputers;

        /// <summary>
        /// Backing store for the virtual list view: row i shows computers[i]. Each change must be
        /// followed by setting VirtualListSize, or the view keeps the old row count.
        /// </summary>
        private List<string> computers;
        /// <summary>
        /// Loaded once in the constructor. It supplies the auto-complete names and the selection
        /// dialog, and btnSelect_Click saves it back to the same file.
        /// </summary>
        private Domains domains;
        private System.Windows.Forms.ImageList imageList;

        /// <summary>
        /// Must be assigned through CrmiComputersManager before Next is pressed, since the licence
        /// check and SaveData both call it.
        /// </summary>
        private selmcrmi.ComputersSettings.ComputersManager crmiComputersManager;
        /// <summary>
        /// Copied into GroupId on every computer record that SaveData creates.
        /// </summary>
        private Guid groupId;
        private List<Guid> computersIds;
        /// <summary>
        /// Set by CloseFromNext when validation fails. FormClosing uses it to cancel one close and
        /// then clears it.
        /// </summary>
        private bool validationError = false;
        
        public NewComputerWizard()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            computers = new List<string>();

            selmcrmi.GlobalConfig globalConfig = new selmcrmi.GlobalConfig();
            // The same path is rebuilt in btnSelect_Click when the edited domains are saved back.
            string domainsFile=globalConfig.DataFolder + @"\toolcfg_computers.xml";
            domains = Domains.LoadFromFile(domainsFile);
            RebuidComputersAutoComplete();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewComputerWizard));
            this.wizard = new CommonUtils.Wizard.Wizard();
            this.wizardPageComputers = new CommonUtils.Wizard.WizardPage();
            this.panelComputers = new System.Windows.Forms.Panel();
            this.lvComputers = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnImport = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.edComputer = new System.Windows.Forms.TextBox();
            this.lblAddComputers = new System.Windows.Forms.Label();
            this.headerSelectComputers = new CommonUtils.Wizard.Header();
            this.imageListStates = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorkerComputers = new System.ComponentModel.BackgroundWorker();
            this.wizard.SuspendLayout();
            this.wizardPageComputers.SuspendLayout();
            this.panelComputers.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard
            // 
            resources.ApplyResources(this.wizard, "wizard");
            this.wizard.Controls.Add(this.wizardPageComputers);
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new CommonUtils.Wizard.WizardPage[] {
            this.wizardPageComputers});
            // 
            // wizardPageComputers
            // 
            this.wizardPageComputers.Controls.Add(this.panelComputers);
            this.wizardPageComputers.Controls.Add(this.headerSelectComputers);
            resources.ApplyResources(this.wizardPageComputers, "wizardPageComputers");
            this.wizardPageComputers.IsFinishPage = false;
            this.wizardPageComputers.Name = "wizardPageComputers";
            this.wizardPageComputers.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageComputers_CloseFromNext);
            // 
            // panelComputers
            // 
            this.panelComputers.Controls.Add(this.lvComputers);
            this.panelComputers.Controls.Add(this.btnImport);
            this.panelComputers.Controls.Add(this.btnSelect);
            this.panelComputers.Controls.Add(this.btnRemove);
            this.panelComputers.Controls.Add(this.btnAdd);
            this.panelComputers.Controls.Add(this.edComputer);
            this.panelComputers.Controls.Add(this.lblAddComputers);
            resources.ApplyResources(this.panelComputers, "panelComputers");
            this.panelComputers.Name = "panelComputers";
            // 
            // lvComputers
            // 
            this.lvComputers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvComputers.FullRowSelect = true;
            this.lvComputers.HideSelection = false;
            resources.ApplyResources(this.lvComputers, "lvComputers");
            this.lvComputers.Name = "lvComputers";
            this.lvComputers.SmallImageList = this.imageList;
            this.lvComputers.UseCompatibleStateImageBehavior = false;
            this.lvComputers.View = System.Windows.Forms.View.Details;
            this.lvComputers.VirtualMode = true;
            this.lvComputers.SelectedIndexChanged += new System.EventHandler(this.lvComputers_SelectedIndexChanged);
            this.lvComputers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvComputers_KeyDown);
            this.lvComputers.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvComputers_RetrieveVirtualItem);
            this.lvComputers.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvComputers_ItemSelectionChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "folder16.ico");
            this.imageList.Images.SetKeyName(1, "profilewin16.ico");
            this.imageList.Images.SetKeyName(2, "Pluginw3c16.ico");
            this.imageList.Images.SetKeyName(3, "PluginSyslog16.ico");
            this.imageList.Images.SetKeyName(4, "evt.ico");
            this.imageList.Images.SetKeyName(5, "XP.ico");
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // edComputer
            // 
            this.edComputer.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.edComputer.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.edComputer, "edComputer");
            this.edComputer.Name = "edComputer";
            this.edComputer.Enter += new System.EventHandler(this.edComputer_Enter);
            this.edComputer.Leave += new System.EventHandler(this.edComputer_Leave);
            this.edComputer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edComputer_KeyPress);
            this.edComputer.TextChanged += new System.EventHandler(this.edComputer_TextChanged);
            // 
            // lblAddComputers
            // 
            resources.ApplyResources(this.lblAddComputers, "lblAddComputers");
            this.lblAddComputers.Name = "lblAddComputers";
            // 
            // headerSelectComputers
            // 
            this.headerSelectComputers.BackColor = System.Drawing.SystemColors.Control;
            this.headerSelectComputers.CausesValidation = false;
            resources.ApplyResources(this.headerSelectComputers, "headerSelectComputers");
            this.headerSelectComputers.Image = ((System.Drawing.Image)(resources.GetObject("headerSelectComputers.Image")));
            this.headerSelectComputers.Name = "headerSelectComputers";
            this.headerSelectComputers.TabStop = false;
            // 
            // imageListStates
            // 
            this.imageListStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStates.ImageStream")));
            this.imageListStates.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStates.Images.SetKeyName(0, "Uncheck.ico");
            this.imageListStates.Images.SetKeyName(1, "check.ico");
            this.imageListStates.Images.SetKeyName(2, "MiddleCheck.ico");
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "*.txt";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            this.openFileDialog.RestoreDirectory = true;
            this.openFileDialog.ShowReadOnly = true;
            // 
            // backgroundWorkerComputers
            // 
            this.backgroundWorkerComputers.WorkerReportsProgress = true;
            this.backgroundWorkerComputers.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerComputers_DoWork);
            this.backgroundWorkerComputers.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerComputers_RunWorkerCompleted);
            this.backgroundWorkerComputers.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerComputers_ProgressChanged);
            // 
            // NewComputerWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewComputerWizard";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewComputerWizard_FormClosing);
            this.Load += new System.EventHandler(this.NewComputerWizard_Load);
            this.wizard.ResumeLayout(false);
            this.wizardPageComputers.ResumeLayout(false);
            this.panelComputers.ResumeLayout(false);
            this.panelComputers.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region ShowComputersPage
        private void NewComputerWizard_Load(object sender, EventArgs e)
        {
            // Next is the default button, except while edComputer has focus, when its Enter and
            // Leave handlers swap in btnAdd.
            this.AcceptButton = wizard.btnNext;
            this.CancelButton = wizard.btnCancel;

            this.ActiveControl =edComputer;
                
            wizard.NextEnabled = true;
            wizard.BackEnabled = false;
            wizard.CancelEnabled = true;
            
            EnableComputersPage(true);
            // Always starts from an empty list, so each opening of the dialog begins fresh.
            LoadComputersPage();
        }
        #endregion

        #region Computer page
        private void LoadComputersPage()
        {
            computers.Clear();
            // Resets the row count together with the list so RetrieveVirtualItem is never asked
            // for a row that no longer exists.
            lvComputers.VirtualListSize=0;
            edComputer.Clear();
            UpdateComputersPage();
        }
        private bool ValidateComputersPage()
        {
            // In virtual mode Items.Count follows VirtualListSize, which every edit keeps equal to
            // computers.Count.
            bool valid=lvComputers.Items.Count != 0;
            if(!valid)
            {
                MsgBox.Show(Properties.Resources.ComputersListEmpty,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                edComputer.Focus();
                return false;
            }

            valid=ValidateComputersLicense();
            if(!valid)
            {
                return false;
            }
            
            return true;
        }
        private bool ValidateComputersLicense()
        {
            int monitoredComputers=crmiComputersManager.GetAllComputers().Count;
            int licensedComputers=GetLicensedComputersCount();

            // Every listed name counts toward the total, including names SaveData will later skip
            // as already monitored. Example: 45 monitored, 6 listed and a licence for 50 gives 51
            // > 50, so the save is refused.
            if(monitoredComputers + computers.Count > licensedComputers)
            {
                MsgBox.Show(String.Format(Properties.Resources.LicenseLimit, licensedComputers) ,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                edComputer.Focus();

                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on the worker thread through DoWork. It first builds records for names not already
        /// monitored, reporting progress from 0 to 30. It then adds them through the manager,
        /// reporting 30 to 100. Names that already exist are collected for a single message at the
        /// end.
        /// </summary>
        private void SaveData()
        {
            bool newComputersAdded=true;
            int computerIndex=0;
            int computersCount=0;
            string existingComputers="";

            ComputersIds.Clear();
            List<selmcrmi.ComputersSettings.ComputerInfo> listNewComputers=new List<selmcrmi.ComputersSettings.ComputerInfo>();
            List<selmcrmi.ComputersSettings.ComputerInfo> listComputers=crmiComputersManager.GetAllComputers();

            // Names already monitored, keyed in lower case so the duplicate check ignores case.
            // Names in the stored list that differ only in case share one key.
            Dictionary<string,int> dictionaryComputers=new Dictionary<string,int>();
            foreach(selmcrmi.ComputersSettings.ComputerInfo computerInfo in listComputers)
                dictionaryComputers[computerInfo.Name.ToLower()]=0;

            foreach (string computer in Computers)
            {
                computerIndex++;

                if(!dictionaryComputers.ContainsKey(computer.ToLower()))
                {
                    selmcrmi.ComputersSettings.ComputerInfo computerInfo=new selmcrmi.ComputersSettings.ComputerInfo();
                    computerInfo.Enabled=true;
                    computerInfo.Name=computer;
                    computerInfo.InheritCredentials=true;
                    computerInfo.WindowsEventsInheritSettings=true;
                    computerInfo.WindowsArchiveAllEvents=true;
                    computerInfo.W3cInheritSettings=true;
                    computerInfo.W3cArchiveAll=true;
                    computerInfo.SyslogInheritSettings = true;
                    computerInfo.SyslogArchiveAll = true;
                    computerInfo.SyslogProcessEvents = true;
                    computerInfo.Profiles=new List<Guid>();
                    computerInfo.GroupId=GroupId;

                    listNewComputers.Add(computerInfo);

                    // Example: with 10 listed names, the 5th reports 5*30/10 = 15. The division
                    // only runs inside the loop, so Count is never zero here.
                    backgroundWorkerComputers.ReportProgress(computerIndex * 30 / Computers.Count);
                }
                else
                {
                    newComputersAdded=false;
                    // At most 7 duplicate names are spelled out. The 8th adds one ",... " marker,
                    // and later ones are only counted.
                    if(computersCount<7)
                    {
                        existingComputers += ", " + computer.ToUpper();
                    }
                    else if(computersCount==7)
                    {
                        existingComputers +=",... " ;                        
                    }
                    computersCount++;
                }
            }

            computerIndex=0;
            foreach (selmcrmi.ComputersSettings.ComputerInfo computerInfo in listNewComputers)
            {
                computerIndex++;

                crmiComputersManager.AddComputer(computerInfo);
                ComputersIds.Add(computerInfo.Id);
                // Example: with 4 new records, the 2nd reports 30 + 2*70/4 = 65. The loop body
                // only runs when the list is non-empty.
                backgroundWorkerComputers.ReportProgress((30 + (computerIndex * 70 / listNewComputers.Count)));
            }
            if(!newComputersAdded)
            {
                // Removes the leading comma left by the first ", " separator.
                existingComputers =existingComputers.Trim(",".ToCharArray());
                DelegateNotifyComputersNotAdded notifyComputersNotAdded=new DelegateNotifyComputersNotAdded(NotifyComputersNotAdded);
                // SaveData runs off the UI thread, so the message box is marshalled to the form's
                // thread through Invoke.
                this.Invoke(notifyComputersNotAdded, new object[]{existingComputers});
            }
        }

        private delegate void DelegateNotifyComputersNotAdded(string computers);
        private void NotifyComputersNotAdded(string computers)
        {
            MsgBox.Show(Properties.Resources.ComputersAlreadyMonitored + "\n\n" + computers,MessageBoxButtons.OK,MessageBoxIcon.Information);
        }

        private void UpdateComputersPage()
        {
            btnAdd.Enabled=edComputer.Text.Trim().Length>0;                                   
            btnRemove.Enabled = lvComputers.SelectedIndices.Count > 0;        
        }
        
        /// <summary>
        /// Trims the value, then keeps only characters that IsValidChar accepts with control
        /// characters rejected. Example: " pc 01 " becomes "pc01", because space is in the rejected
        /// set.
        /// </summary>
        private string GetValidString(string Value)
        {
            Value = Value.Trim();
            string result = "";

            for (int i = 0; i < Value.Length; i++)
            {
                if (IsValidChar(Value[i], true))
                    result += Value[i];
            }

            return result;
        }

        /// <summary>
        /// Rejects space and the listed punctuation. Codes 0 to 31 are rejected only when
        /// suppressShift is true, so key handling can pass Backspace (8) through.
        /// </summary>
        private bool IsValidChar(int Value, bool suppressShift)
        {

            string invalidCharsString = "`~!@#$^&*()=+[]{}\\|;:'\",<>/?% ";

            if (suppressShift && Value <= 31)
            {
                return false;
            }

            for (int i = 0; i < invalidCharsString.Length; i++)
            {
                if (invalidCharsString[i] == Value)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces the text box's suggestions with every computer name in domains. It is called
        /// again after the selection dialog may have changed them.
        /// </summary>
        private void RebuidComputersAutoComplete()
        {
            edComputer.AutoCompleteCustomSource.Clear();
            List<Computer> computers=domains.GetAllComputers();
            foreach(Computer computer in computers)
                edComputer.AutoCompleteCustomSource.Add(computer.Name);
        }

        /// <summary>
        /// Disabling locks the input panel and the Next and Cancel buttons while the worker saves,
        /// and switches the header to a wait title.
        /// </summary>
        private void EnableComputersPage(bool enable)
        {
            panelComputers.Enabled=enable;
            wizard.NextEnabled=enable;
            wizard.CancelEnabled=enable;
            if(enable)
                headerSelectComputers.Title=Properties.Resources.SelectComputers;
            else
                headerSelectComputers.Title=Properties.Resources.PleaseWait;
        }
        #endregion

        #region Licensing
        /// <summary>
        /// Reads the licence key and returns the number of computers it allows.
        /// </summary>
        private int GetLicensedComputersCount()
        {
            selmcrmi.Licensing crmiLicensing = new selmcrmi.Licensing();
            General.LicenseValidator licenseValidator = new General.LicenseValidator(crmiLicensing.LicenseKey);
            // A negative licence figure (no valid key) is reported as zero, as in the SQL Server wizard.
            return Math.Max(licenseValidator.ComputersAllowed, 0);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<string> Computers
        {
            get
            {
                return computers;
            }
        }
        public List<Guid> Profiles
        {
            get
            {
                return null;
            }
        }
        public selmcrmi.ComputersSettings.ComputersManager CrmiComputersManager
        {
            get { return crmiComputersManager; }
            set { crmiComputersManager = value; }
        }
        public Guid GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }
        /// <summary>
        /// Created on first read so SaveData can call Clear without a null check. SaveData fills it
        /// with the Id of each added record, in insertion order.
        /// </summary>
        public List<Guid> ComputersIds
        {
            get
            {
                if (computersIds == null)
                    computersIds = new List<Guid>();
                return computersIds;
            }
            set { computersIds = value; }
        }
        #endregion

        #region Algorithm events
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (edComputer.Text.Trim().Length > 0)
            {
                // computerToFind is the shared input for FindComputerPredicate, so it must be set
                // before each FindIndex call.
                computerToFind = edComputer.Text.Trim();
                // This lookup uses FindComputerPredicate and ignores case. Typing "PC1"
                // when "pc1" is already listed selects the existing row.
                int index=computers.FindIndex(FindComputerPredicate);
                if(index>-1)
                {
                    lvComputers.SelectedIndices.Clear();
                    lvComputers.SelectedIndices.Add(index);
                    lvComputers.EnsureVisible(index);
                }
                else
                {
                    computers.Add(computerToFind);
                    lvComputers.VirtualListSize = computers.Count;
                }
                // Selecting the text lets the next name be typed straight over it.
                edComputer.SelectAll();
                edComputer.Focus();
            }
        }

         /// <summary>
         /// Search key read by FindComputerPredicate. Each caller sets it immediately before
         /// FindIndex.
         /// </summary>
         private string computerToFind = "";
        private bool FindComputerPredicate(string computer)
        {
            return String.Compare(computerToFind, computer, true) == 0;
        }

        private void lvComputers_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // The view requires an item for every index it asks for. An out-of-range index gets
            // this blank item instead of leaving e.Item null.
            ListViewItem lvi = new ListViewItem("");
            e.Item = lvi;

            try
            {
                if (e.ItemIndex >= 0 && e.ItemIndex < computers.Count)
                {
                    lvi.Text = computers[e.ItemIndex];
                    // Index 5 is the image keyed "XP.ico" in imageList.
                    lvi.ImageIndex = 5;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        #region Validation
        private void wizardPageComputers_CloseFromNext( object sender, CommonUtils.Wizard.PageEventArgs e)
        {
            validationError = false;

            // On failure the page target is set back to this page. The flag then makes FormClosing
            // cancel the close that follows.
            if (!ValidateComputersPage())
            {
                e.Page = wizardPageComputers;
                validationError = true;
            }
            else
            {
                // The worker is started first, then the page is disabled and the wait cursor shown
                // until RunWorkerCompleted clears it.
                backgroundWorkerComputers.RunWorkerAsync();                
                
                EnableComputersPage(false);
                this.UseWaitCursor = true;
            }

        }

        #endregion

        private void btnSelect_Click(object sender, EventArgs e)
        {
            selmcrmi.GlobalConfig globalConfig = new selmcrmi.GlobalConfig();
            string domainsFile = globalConfig.DataFolder + @"\toolcfg_computers.xml";

            CommonUtils.Computers.DSelectComputers dSelectComputers = new CommonUtils.Computers.DSelectComputers();
            dSelectComputers.Domains = domains;
            if (dSelectComputers.ShowDialog() == DialogResult.OK)
            {
                // Selected names are merged without case-insensitive duplicates, and the view is
                // resized once after the loop.
                foreach (string computer in dSelectComputers.SelectedComputers)
                {
                    computerToFind = computer;
                    int index = computers.FindIndex(FindComputerPredicate);
                    if (index < 0)
                    {
                        computers.Add(computer);
                    }
                }
                lvComputers.VirtualListSize = computers.Count;
            }
            // The domains are saved and the suggestions rebuilt whether the dialog returned OK or
            // not.
            dSelectComputers.Domains.SaveToFile(domainsFile);
            RebuidComputersAutoComplete();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            this.Cursor=Cursors.WaitCursor;
            // Removes from the highest selected index down, so each removal leaves the positions
            // still to be removed unchanged. Example: with rows 2 and 5 selected, 5 goes first and
            // row 2 is still correct.
            for (int i = lvComputers.SelectedIndices.Count-1; i >= 0; i--)
            {
                computers.RemoveAt(lvComputers.SelectedIndices[i]);
            }
            try
            {
                lvComputers.VirtualListSize = computers.Count;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning(ex.Message);
            }
            this.Cursor=Cursors.Default;
            UpdateComputersPage();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                StreamReader sr = new StreamReader(openFileDialog.FileName);

                try
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        line = GetValidString(line);

                        // A line counts as one name only when cleaning leaves it non-empty and it
                        // splits into a single token.
                        string[] tokens = line.Trim().Split(" ,/;".ToCharArray());
                        // Blank lines are skipped. Duplicates are checked ignoring case, the
                        // same as in btnAdd_Click.
                        if (line.Trim().Length > 0 && tokens.Length == 1)
                        {
                            computerToFind = line;
                            if (computers.FindIndex(FindComputerPredicate) < 0)
                            {
                                computers.Add(line);
                            }
                        }
                    }

                    lvComputers.VirtualListSize = computers.Count;
                }
                finally
                {
                    // Closes the file even if reading or adding throws.
                    if (sr != null) sr.Dispose();
                }
            }
            
        }


        #endregion

        #region Simple events

        private void edComputer_TextChanged(object sender, EventArgs e)
        {
            UpdateComputersPage();
        }

        private void lvComputers_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateComputersPage();
        }

        private void lvComputers_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            UpdateComputersPage();
        }

        /// <summary>
        /// Delete removes the selected rows. Ctrl+A selects every row by index, because a virtual
        /// list view has no item objects to select.
        /// </summary>
        private void lvComputers_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                btnRemove_Click(sender, null);
            }
            else if (e.KeyCode == Keys.A && e.Control)
            {
                for (int i = 0; i < lvComputers.VirtualListSize; i++)
                {
                    lvComputers.SelectedIndices.Add(i);
                }
            }
        }

        #endregion

        private void backgroundWorkerComputers_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            SaveData();
        }

        private void backgroundWorkerComputers_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Progress appears in the form's title bar. BackgroundWorker raises this event on the
            // UI thread.
            this.Text = "Progress: " + e.ProgressPercentage.ToString() + "%";
        }

        private void backgroundWorkerComputers_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.UseWaitCursor = false;

            // A failed save is reported and the dialog returns Abort instead of OK.
            if (e.Error != null)
            {
                LANDETROLog.LogError(e.Error.Message);
                MsgBox.Show(e.Error.Message,MessageBoxButtons.OK,MessageBoxIcon.Error);
                DialogResult = DialogResult.Abort;
                this.Close();
                return;
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Both checks can cancel the same close. The validation flag is reset so only one close is
        /// blocked.
        /// </summary>
        private void NewComputerWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The dialog cannot close while the save is running. RunWorkerCompleted closes it with
            // OK once the save finishes, or with Abort if it failed.
            if (backgroundWorkerComputers.IsBusy)
                e.Cancel=true;
            if (validationError)
            {
                validationError = false;
                e.Cancel = true;
            }
        }

        private void edComputer_KeyPress(object sender, KeyPressEventArgs e)
        {           
            // Passes false so control keys such as Backspace still reach the text box. Only space
            // and the listed punctuation are blocked.
            if (!IsValidChar(e.KeyChar, false))
            {
                e.Handled = true;// ignore chars not contained in the match string
                MsgBox.MessageBeep(int.MaxValue);
            }
        }

        private void edComputer_Enter(object sender, EventArgs e)
        {
            // While typing, Enter adds the name instead of pressing Next. Leave restores Next.
            AcceptButton = btnAdd;
        }

        private void edComputer_Leave(object sender, EventArgs e)
        {
            AcceptButton = wizard.btnNext;
        }

   
    }
}
