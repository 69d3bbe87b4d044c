/*
 * Edits how computer groups are kept in step with network domains, over three tabs:
 * group-to-domain syncs, excluded event sources, and the sync interval with email notification.
 * Load starts a background worker that fills the domain list. It then rebuilds listSync from each
 * group's DomainName and DomainSyncFlags, reads the static interval and notification settings, and
 * sizes the exclusions list. User edits change only in-memory state: listSync and listRemovedSycs
 * for syncs, and the static ExcludedComputers list for exclusions. The SaveData handler writes
 * removals before current syncs, then settings and exclusions. The ValidateData handler checks
 * only the interval range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.Computers;
using selmcrmi.ComputersSettings;
using Computers.Dialogs;
using EventsManagerAudit;

using System.IO;
using System.Diagnostics;


namespace Computers.PropertyPages
{
    /// <summary>
    /// Implements the edit sync properties dialog
    /// </summary>
    public partial class DEditSyncProperties : CommonUtils.PropertyPage.PropertyPageBase
    {
        #region Members

        /// <summary>
        /// List of domain from the network environment
        /// </summary>
        private List<Domain> domains = null;

        /// <summary>
        /// Manager to access and set computers settings
        /// </summary>
        private ComputersManager crmiComputersManager = null;

        /// <summary>
        /// List of domain/Group synchronization
        /// </summary>
        private List<SyncDataType> listSync = null;

        /// <summary>
        /// List of removed domain/ group synchronization - sync is removed when OK button is pressed
        /// </summary>
        private List<SyncDataType> listRemovedSycs = null;

        /// <summary>
        /// List of domain/ group added - ids received when OK button is pressed
        /// </summary>
        private List<Guid> ids = null;

        /// <summary>
        /// Is sync now set?
        /// </summary>
        private bool isSyncNowSet = false;

        #endregion

        #region Properties

        /// <summary>
        /// List of ids received when OK button is pressed 
        /// </summary>
        public List<Guid> Ids
        {
            // Filled by SaveSync with one group id per current sync entry, so a group synced for
            // two source types appears twice. It keeps whatever the caller set until the first
            // save.
            get { return ids; }
            set { ids = value; }
        }

        /// <summary>
        /// Is sync now set
        /// </summary>
        public bool IsSyncNowSet
        {
            // Set only by the Synchronize now button and reset to false by every
            // LoadGroupsAndSyncs. The page itself starts no synchronization; it only records the
            // request here.
            get { return isSyncNowSet; }
            set { isSyncNowSet = value; }
        }

        /// <summary>
        /// Gets or sets the crmiComputersManager
        /// </summary>
        public ComputersManager CrmiComputersManager
        {
            // May be supplied before Load. When left null, LoadGroupsAndSyncs and
            // CheckIfGroupContainsEvSources create a ComputersManager on demand.
            get { return crmiComputersManager; }
            set { crmiComputersManager = value; }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="DEditSyncProperties"/> class.
        /// </summary>
        public DEditSyncProperties()
        {
            // Only builds the controls; all data is read in the Load handler.
            InitializeComponent();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Data is saved
        /// </summary>
        /// <param name="isNew"></param>
        /// <param name="sender"></param>
        private void DEditSyncProperties_SaveData(bool isNew, CommonUtils.PropertyPage.PropertyPageBase sender)
        {    
            //save groups sync
            SaveSync();
            // Settings are stored after the group syncs. GetSyncInterval converts the text box
            // again, so it throws on text that ValidateSettings would reject.
            SaveSettings();
            SaveExclusions();
        }

        
        /// <summary>
        /// Save settings
        /// </summary>
        private void SaveSettings()
        {
            // These are static members of ComputersManager, not members of the
            // crmiComputersManager instance.
            ComputersManager.SyncEmailNotification = chkNotifyByEmail.Checked;
            ComputersManager.SyncInterval = GetSyncInterval();
        }

        /// <summary>
        /// Save sync data
        /// </summary>
        private void SaveSync()
        {
            ComputerGroupInfo group = null;

            //remove domain/group syncs
            if (listRemovedSycs != null && listRemovedSycs.Count > 0)
            {
                foreach (SyncDataType removedSync in listRemovedSycs)
                {
                    // Removals are applied before current syncs. A group that lost one source type
                    // but kept another is first cleared to no domain and zero flags, then rebuilt
                    // by the loop below from its remaining entries.
                    group = crmiComputersManager.GetGroup(removedSync.GroupId);
                    group.DomainName = "";
                    group.DomainSyncFlags = 0;
                    crmiComputersManager.UpdateGroup(group);
                }
            }

            // A list the caller supplied through Ids is reused and cleared, so after the save it
            // holds only this save's ids.
            if (Ids == null) ids = new List<Guid>();

            ids.Clear();
            //save/update current syncs
            if (listSync != null && listSync.Count > 0)
            {
                foreach (SyncDataType sync in listSync)
                {
                    group = crmiComputersManager.GetGroup(sync.GroupId);
                    group.DomainName = sync.Domain;
                    // ORs the bit into the flags already stored, so several entries for one group
                    // accumulate; entries of types 0 and 2 give 1 | 4 = 5. A group that was not
                    // cleared above keeps any bits it already had. UpdateGroup is called once per
                    // entry.
                    group.DomainSyncFlags |= ReturnSyncFlag(sync.SynType);

                    crmiComputersManager.UpdateGroup(group);

                    ids.Add(group.Id);
                }
            }

            // SaveSync writes this audit entry each time it runs, whether or not any sync changed.
            EventsManagerAudit.Audit.LogInfoDB((int)Audit.Categories.Computers, Properties.Resources.ActionSyncChange);
        }


        private void SaveExclusions()
        {
            // Persists the static ExcludedComputers list, which Add, Remove and the group check
            // have edited in memory.
            ComputersManager.SaveExcludedComputers();
        }

        /// <summary>
        /// Return the flag of a sync type
        /// </summary>
        /// <param name="syncType"></param>
        /// <returns></returns>
        private int ReturnSyncFlag(int syncType)
        {
            // Maps a source-type index, which is the cbSyncWith position, to one bit: 0→1, 1→2,
            // 2→4, 3→8, 4→16. Index 5 gives 65535, which LoadGroupsAndSyncs reads back as a single
            // type-5 entry. Any other index gives 0, which adds nothing when ORed.
            int returnFlag = 0;
            switch (syncType)
            {
                case 0:
                    returnFlag = 1;
                    break;
                case 1:
                    returnFlag = 2;
                    break;
                case 2:
                    returnFlag = 4;
                    break;
                case 3:
                    returnFlag = 8;
                    break;
                case 4:
                    returnFlag = 16;
                    break;
                case 5:
                    returnFlag = 65535;
                    break;
            }

            return returnFlag;
        }

        /// <summary>
        /// Gets the number of seconds that will be used in the interval of computers synchronization  
        /// </summary>
        /// <returns></returns>
        private int GetSyncInterval()
        {
            // Converts the text directly, so empty or non-numeric text throws. With days selected
            // the count becomes hours, and the result is hours times 60: 2 days → 48 → 2880, and
            // 12 hours → 720. LoadSettings divides by 60 to reverse this.
            int interval = Convert.ToInt32(txtBoxInterval.Text); ;
            //if is days - convert to hours
            if (cbBoxTime.SelectedIndex == 1)
            {
                interval = interval * 24;
            }

            return interval * 60;
        }

        /// <summary>
        /// Check if synchronization exists
        /// </summary>
        /// <returns></returns>
        private bool AlreadyExist(Guid gId, string domain, int syncType)
        {
            // Matches group id and source type exactly, and the domain without regard to letter
            // case. The warning is shown here, so the caller needs no message of its own.
            bool exists = false;
            foreach (SyncDataType sync in listSync)
            {
                if (sync.GroupId == gId && String.Compare(sync.Domain, domain, true) == 0 && sync.SynType == syncType)
                {
                    exists = true;
                    MsgBox.Show(Properties.Resources.msgSyncExists, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                }
            }

            return exists;
        }

        /// <summary>
        /// Check if current sync is with already a sync wiith another domain and warns the user
        /// </summary>
        /// <param name="gId"></param>
        /// <param name="domainName"></param>
        /// <returns></returns>
        private bool IsSyncWithOtherDomain(Guid gId, string domainName)
        {
            // Uses a case-sensitive culture comparison, unlike AlreadyExist, so a domain that
            // differs only in case from the group's existing one counts as another domain. This
            // keeps each group's syncs on the single DomainName that SaveSync stores per group.
            bool isSyncWithOtherDom = false;
            foreach (SyncDataType sync in listSync)
            {
                if (sync.GroupId == gId && string.Compare(sync.Domain, domainName, StringComparison.CurrentCulture) != 0)
                {
                    isSyncWithOtherDom = true;
                    MsgBox.Show(Properties.Resources.GroupSyncOtherDomain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                }
            }

            return isSyncWithOtherDom;
        }
       


        /// <summary>
        /// Validate domain
        /// </summary>
        /// <returns></returns>
        private bool ValidateDomain(string domain)
        {
            // Trim affects only the check; btnAddSync_Click stores the untrimmed text.
            if (domain.Trim().Length == 0)
            {
                MsgBox.Show(Properties.Resources.MsgInvalidDomain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get sync description
        /// </summary>
        /// <param name="syncType"></param>
        /// <returns></returns>
        private string GetSyncDescription(int syncType)
        {
            // Uses the same index order as cbSyncWith and ReturnSyncFlag. An unknown type gives an
            // empty string, which shows as a blank column.
            string syncDesciption = "";

            switch (syncType)
            {
                case 0:
                    syncDesciption = Properties.Resources.WorkstationTypeString;
                    break;
                case 1:
                    syncDesciption = Properties.Resources.GenericServTypeString;
                    break;
                case 2:
                    syncDesciption = Properties.Resources.ExchangeServTypeString;
                    break;
                case 3:
                    syncDesciption = Properties.Resources.ISAServTypeString;
                    break;
                case 4:
                    syncDesciption = Properties.Resources.DomainContrlTypeString;
                    break;
                case 5:
                    syncDesciption = Properties.Resources.AllCompTypeString;
                    break;
            }

            return syncDesciption;
        }


        /// <summary>
        /// Enable / disable controls
        /// </summary>
        private void UpdateDialog()
        {
            // Synchronize now is enabled only while at least one sync entry exists. listSync must
            // already be built, so this runs after LoadGroupsAndSyncs.
            btnSyncNow.Enabled = listSync.Count > 0;
        }

        /// <summary>
        /// Load for network environment the list of domains
        /// </summary>
        private void LoadDomains()
        {
            // Runs on the worker thread, so it only assigns the field and touches no control. A
            // new list is assigned on each run, and the completed handler reads it on the UI
            // thread.
            domains = new List<Domain>();

            EnumerateComputers.RetrieveDomains(domains);
        }

        /// <summary>
        /// Load groups and syncs
        /// </summary>
        private void LoadGroupsAndSyncs()
        {
            if (crmiComputersManager == null)
            {
                crmiComputersManager = new ComputersManager();
            }
                
            // Removes the designer's placeholder item; the worker's completed handler adds the
            // real domain names.
            cbDomains.Items.Clear();
            listSync = new List<SyncDataType>();
            cbGroup.Items.Clear();
            
            GroupDataType groupData = null;
            SyncDataType syncData = null;
            int flag = 0;
            // Every group is offered in cbGroup; only groups with a DomainName also produce sync
            // entries.
            foreach (ComputerGroupInfo group in crmiComputersManager.GetComputersGroups())
            {
                groupData = new GroupDataType();
                groupData.GroupName = group.Name;
                groupData.GroupId = group.Id;

                cbGroup.Items.Add(groupData);
                //if the group has a domain sync on it populate the list view
                if (!String.IsNullOrEmpty(group.DomainName))
                {
                    // Flags equal to 65535 produce one type-5 entry. Otherwise each of the bits 1,
                    // 2, 4, 8 and 16 is tested separately.
                    if (group.DomainSyncFlags != 65535)
                    {
                        // OR-ing a bit leaves the value unchanged only when that bit is already
                        // set, so this acts as a bit test. For flags 5: 5|1 = 5 adds type 0, 5|2 =
                        // 7 skips type 1, and 5|4 = 5 adds type 2.
                        flag = group.DomainSyncFlags | 1;

                        if (flag == group.DomainSyncFlags)
                        {
                            syncData = new SyncDataType();

                            syncData.GroupName = group.Name;
                            syncData.Domain = group.DomainName;
                            syncData.GroupId = group.Id;
                            syncData.SynType = 0;

                            listSync.Add(syncData);
                        }

                        flag = group.DomainSyncFlags | 2;

                        if (flag == group.DomainSyncFlags)
                        {
                            syncData = new SyncDataType();

                            syncData.GroupName = group.Name;
                            syncData.Domain = group.DomainName;
                            syncData.GroupId = group.Id;
                            syncData.SynType = 1;

                            listSync.Add(syncData);
                        }

                        flag = group.DomainSyncFlags | 4;

                        if (flag == group.DomainSyncFlags)
                        {
                            syncData = new SyncDataType();

                            syncData.GroupName = group.Name;
                            syncData.Domain = group.DomainName;
                            syncData.GroupId = group.Id;
                            syncData.SynType = 2;

                            listSync.Add(syncData);
                        }

                        flag = group.DomainSyncFlags | 8;

                        if (flag == group.DomainSyncFlags)
                        {
                            syncData = new SyncDataType();

                            syncData.GroupName = group.Name;
                            syncData.Domain = group.DomainName;
                            syncData.GroupId = group.Id;
                            syncData.SynType = 3;

                            listSync.Add(syncData);
                        }

                        flag = group.DomainSyncFlags | 16;

                        if (flag == group.DomainSyncFlags)
                        {
                            syncData = new SyncDataType();

                            syncData.GroupName = group.Name;
                            syncData.Domain = group.DomainName;
                            syncData.GroupId = group.Id;
                            syncData.SynType = 4;

                            listSync.Add(syncData);
                        }
                    }
                    else
                    {
                        syncData = new SyncDataType();
                        syncData.GroupName = group.Name;
                        syncData.Domain = group.DomainName;
                        syncData.GroupId = group.Id;
                        syncData.SynType = 5;
                        listSync.Add(syncData);
                    }
                }
            }

            // VirtualListSize must equal listSync.Count, because lvSync_RetrieveVirtualItem
            // indexes listSync directly.
            lvSync.VirtualListSize = listSync.Count;
            // The first group is selected only when at least one computer group exists.
            if (cbGroup.Items.Count > 0) cbGroup.SelectedIndex = 0;
            // cbSyncWith holds six designer items, so index 0 is valid.
            cbSyncWith.SelectedIndex = 0;
            IsSyncNowSet = false;
        }

        /// <summary>
        /// Load sync settings
        /// </summary>
        private void LoadSettings()
        {
            chkNotifyByEmail.Checked = ComputersManager.SyncEmailNotification;

            // Zero means no interval is stored, and the page shows the default of 12 hours.
            if (selmcrmi.ComputersSettings.ComputersManager.SyncInterval == 0)
            {
                cbBoxTime.SelectedIndex = 0;
                txtBoxInterval.Text = "12";
            }
            else
            {
                int interval = 0;
                
                try
                {
                    // The stored value is hours times 60. Values under 60 give 0 and fall back to
                    // 12 hours.
                    interval = selmcrmi.ComputersSettings.ComputersManager.SyncInterval / 60;
                }
                catch (Exception)
                {
                    
                }

                if (interval == 0)
                {
                    interval = 12;
                }
                
                // At 24 hours or more, the interval is shown in whole days and any remainder is
                // dropped: 2880 → 48 hours → 2 days, while 2160 → 36 hours → 1 day.
                cbBoxTime.SelectedIndex = interval > 23 ? 1 : 0;
                txtBoxInterval.Text = (interval > 23 ? interval / 24 : interval).ToString();
            }

            //show sync log
            if (!File.Exists(ComputerSync.LOG_NAME))
            {
                // The log link and note depend on the file existing when the page loads; they are
                // not refreshed afterwards.
                lnkLabelClickHere.Visible = false;
                noteControlShowSyncLog.Visible = false;
            }
            else
            {
                lnkLabelClickHere.Visible = true;
                noteControlShowSyncLog.Visible = true;
            }

        }

        /// <summary>
        /// Load exclude event sources
        /// </summary>
        private void LoadExcludeEvSources()
        {
            // Only sets the count; lvExclusions_RetrieveVirtualItem reads each name by index from
            // the static list.
            lvExclusions.VirtualListSize = selmcrmi.ComputersSettings.ComputersManager.ExcludedComputers.Count;
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Domains dropDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbDomains_DropDown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Load dialog event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DEditSyncProperties_Load(object sender, EventArgs e)
        {
            //load domains
            if (!backgroundWorkerFillDomains.IsBusy)
            {
                // Domain lookup runs off the UI thread, so groups and settings appear right away.
                // The IsBusy check avoids starting the worker a second time, which
                // BackgroundWorker rejects with an exception.
                backgroundWorkerFillDomains.RunWorkerAsync();
            }
            
            LoadGroupsAndSyncs();
            LoadSettings();

            LoadExcludeEvSources();

            UpdateDialog();
            // Filling the controls raises TextChanged, SelectedIndexChanged and CheckedChanged,
            // which set IsDirty. Clearing it last keeps a freshly loaded page from counting as
            // changed.
            IsDirty = false;
        }

        
        /// <summary>
        /// Load all domains in a background thread as is asynch operation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorkerFillDomains_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the results reach the combo box only through the
            // completed handler.
            LoadDomains();
        }

        /// <summary>
        /// Populate the combobox with domains, when backgroundworker finish retrieving domains
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorkerFillDomains_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after DoWork ends and replaces any existing items. If no
            // domains were found, the list stays empty, but cbDomains is not a drop-down list, so
            // a domain can still be typed.
            cbDomains.Items.Clear();
            if (domains != null)
            {
                foreach (Domain domain in domains)
                {
                    cbDomains.Items.Add(domain.Name);
                }
            }
            
        }


        /// <summary>
        /// The checks run in order and stop at the first failure, each showing its own warning:
        /// duplicate entry, group already synced with another domain, then empty domain. Only when
        /// all three pass is the group's computer list checked and the entry added. Nothing is
        /// stored until save.
        /// </summary>
        private void btnAddSync_Click(object sender, EventArgs e)
        {
            GroupDataType group = (GroupDataType)cbGroup.SelectedItem;
            if (group == null) return;

            if (!AlreadyExist(group.GroupId, cbDomains.Text, cbSyncWith.SelectedIndex) 
                && 
                !IsSyncWithOtherDomain(group.GroupId, cbDomains.Text)
                &&
                ValidateDomain(cbDomains.Text))
            {
                CheckIfGroupContainsEvSources(group.GroupId);

                SyncDataType syncData = new SyncDataType();
                syncData.Domain = cbDomains.Text;
                syncData.GroupId = group.GroupId;
                syncData.GroupName = group.GroupName;
                syncData.SynType = cbSyncWith.SelectedIndex;
                // Guards use before Load has built the list.
                if (listSync == null)
                {
                    listSync = new List<SyncDataType>();
                }
                listSync.Add(syncData);
                // Keeps the virtual list size equal to listSync.Count so the new row can be
                // retrieved.
                lvSync.VirtualListSize = listSync.Count;
                lvSync.Refresh();
                IsDirty = true; 
                UpdateDialog();
            }
        }

        /// <summary>
        /// Check if group contains event sources
        /// </summary>
        /// <param name="groupID"></param>
        private void CheckIfGroupContainsEvSources(Guid groupID)
        {
            if (crmiComputersManager == null)
            {
                crmiComputersManager = new ComputersManager();
            }

            ComputerGroupInfo groupInfo = crmiComputersManager.GetGroup(groupID);

            // When the group already holds computers, a Yes answer appends each computer's name to
            // the static exclusion list. After either answer, the caller still adds the sync.
            if (crmiComputersManager.GetComputers(groupID).Count > 0)
            {
                if (MsgBox.Show(String.Format(Properties.Resources.SyncGroupAlreadyContainsEvSources, groupInfo.Name), 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (ComputerInfo compInfo in crmiComputersManager.GetComputers(groupID))
                    {
                        ComputersManager.ExcludedComputers.Add(compInfo.Name);
                    
                    }

                    // Resizes the exclusions list so the appended names can be retrieved from the
                    // other tab.
                    lvExclusions.VirtualListSize = ComputersManager.ExcludedComputers.Count;
                }

            }
        }
     

        /// <summary>
        /// Retrieve virtual items for syncs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvSync_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Builds the row from listSync at the requested index: group name, domain, then the
            // source-type text from GetSyncDescription.
            e.Item = new ListViewItem();
            e.Item.Text = listSync[e.ItemIndex].GroupName;
            e.Item.SubItems.Add(listSync[e.ItemIndex].Domain);
            e.Item.SubItems.Add(GetSyncDescription(listSync[e.ItemIndex].SynType));
        }


        private void txtBoxInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks every typed character except digits and Backspace. Text that arrives by other
            // means is still checked by ValidateSettings.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Validate settings
        /// </summary>
        /// <returns></returns>
        private bool ValidateSettings()
        {
            bool valid = true;
            try
            {
                // Accepts 12 to 23 when hours are selected and 1 to 31 for days. Empty,
                // non-numeric or overflowing text throws in Convert.ToInt32 and is caught as
                // invalid.
                int interval = Convert.ToInt32(txtBoxInterval.Text);
                switch (cbBoxTime.SelectedIndex)
                {
                    //hours
                    case 0:
                        if (interval < 12 || interval > 23)
                        {
                            valid = false;
                        }
                        break;
                    //days
                    case 1:
                        if (interval < 1 || interval > 31)
                        {
                            valid = false;
                        }
                        break;

                }
            }
            catch (Exception)
            {
                valid = false;
            }

            if (!valid)
            {
                // The Schedule tab is brought forward before the warning, so the text box that
                // then receives focus is visible.
                tabProperties.SelectedTab = tabPageSettings;
                MsgBox.Show(this, Properties.Resources.MsgInvalidInterval, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtBoxInterval.Focus();
                return false;
            }

            return true;
        }
        

        private void btnRemoveSync_Click(object sender, EventArgs e)
        {
            // lvSync allows a single selection, so only the first selected index is used. The
            // entry moves to listRemovedSycs, and its group is cleared only at save.
            if (lvSync.SelectedIndices.Count == 0) return;

            if (listRemovedSycs == null) listRemovedSycs = new List<SyncDataType>();
            
            listRemovedSycs.Add(listSync[lvSync.SelectedIndices[0]]);
            listSync.RemoveAt(lvSync.SelectedIndices[0]);
            lvSync.VirtualListSize = listSync.Count;
           
            IsDirty = true; 
            
            UpdateDialog();
        }

        /// <summary>
        /// This handler and the two below also fire while LoadSettings fills the controls, which is
        /// why Load clears IsDirty afterwards.
        /// </summary>
        private void txtBoxInterval_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true; 
        }

        private void cbBoxTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            IsDirty = true; 
        }

        private void chkNotifyByEmail_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true; 
        }

        /// <summary>
        /// Only the interval is checked here; sync entries are checked as they are added.
        /// </summary>
        private bool DEditSyncProperties_ValidateData()
        {
            return ValidateSettings();
        }

        private void btnSyncNow_Click(object sender, EventArgs e)
        {
            // Only records the request and confirms it to the user.
            IsSyncNowSet = true;

            MsgBox.Show(Properties.Resources.MsgSyncStarted, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btnEditSync_Click(object sender, EventArgs e)
        {
            
        }

        private void lvExclusions_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = new System.Windows.Forms.ListViewItem();
            // Reads from the static list, so the count set through VirtualListSize must match its
            // current size.
            e.Item.Text = ComputersManager.ExcludedComputers[e.ItemIndex];
            
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            DAddExcludeComp dlg = new DAddExcludeComp();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The name from the dialog is appended as it is and reaches storage only through
                // SaveExclusions.
                ComputersManager.ExcludedComputers.Add(dlg.EventSource);

                lvExclusions.VirtualListSize = ComputersManager.ExcludedComputers.Count;
                IsDirty = true;
            }
        }

        

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Removes from the highest selected index down, so earlier removals do not shift
            // positions that are still to be removed.
            for (int i = lvExclusions.SelectedIndices.Count - 1 ; i >= 0 ; i--)
            {
                ComputersManager.ExcludedComputers.RemoveAt(lvExclusions.SelectedIndices[i]);
            }

            lvExclusions.VirtualListSize = ComputersManager.ExcludedComputers.Count;
            IsDirty = true;
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {

            if (listRemovedSycs == null) listRemovedSycs = new List<SyncDataType>();

            // Every entry moves to listRemovedSycs, so SaveSync clears the domain and flags of all
            // their groups.
            listRemovedSycs.AddRange(listSync);

            listSync.Clear();

            lvSync.VirtualListSize = listSync.Count;
            
            IsDirty = true;

            UpdateDialog();
        }

        private void lnkLabelClickHere_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the log path through the shell, so the program associated with the file type
            // shows it.
            Process.Start(ComputerSync.LOG_NAME);
        }

        private void lvExclusions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Reuses the Remove handler, which ignores its arguments, so passing null is
                // harmless.
                btnRemove_Click(sender, null);
            }

            // Ctrl+A selects every row by index, up to the current VirtualListSize.
            if (e.KeyCode == Keys.A && e.Control)
            {
                for (int i = 0; i < lvExclusions.VirtualListSize; i++)
                {
                    lvExclusions.SelectedIndices.Add(i);
                }
            }
        }
        #endregion
    }
}
