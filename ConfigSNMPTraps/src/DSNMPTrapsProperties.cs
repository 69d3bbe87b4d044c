/*
 * Edits SNMP trap settings on a property page: whether the TCP and UDP listeners are on and their
 * ports, a tree of SNMP OIDs, and a list of specific trap types. The general settings are read
 * synchronously. The OID tree and the trap type list are built on background workers, and their
 * completion handlers fill the controls. Edits to the tree and list stay in memory (snmpOid,
 * listTrapTypes, listDeltetedTrapTypes) and mark the page dirty through OnChange. Saving writes
 * the general settings, then the OID tree only when SnmpOidHasChanged is set, then the trap types,
 * then caches the SNMP info.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.PropertyPage;
using NSESMSettings;
using foldersMgmtHelper;
using System.ComponentModel;
using Res = ConfigSNMPTraps.Properties.Resources;
using EventsManagerAudit;
using ConfigSNMPTraps.Dialogs;
using selmcrmi.MIBLoading;
using selmcrmi.SnmpInfo;
using Utilities;




namespace ConfigSNMPTraps
{
    public partial class DSNMPTrapsProperties : PropertyPageBase
    {
        
        public DSNMPTrapsProperties()
        {
            InitializeComponent();
           
            
        }

        #region Properties

        #endregion

        #region Constants

       
        /// <summary>
        /// Text of the placeholder child that every new tree node gets; its presence marks a node
        /// whose real children have not been added yet.
        /// </summary>
        const string dummyTreeNodeString = "<Dummy Tree Node>";
        /// <summary>
        /// Nodes whose TreeNode.Level is at most this value are expanded as soon as AddNode creates
        /// them.
        /// </summary>
        const int expandLevels = 1;
       
        #endregion

        #region Variables
        /// <summary>
        /// Root of the in-memory OID tree. Add, edit and delete change it directly, and BuildTree
        /// reuses it unless a reload is requested.
        /// </summary>
        private SnmpOid snmpOid;
        /// <summary>
        /// OID to reselect after the tree is rebuilt; set by AddOid and EditOid.
        /// </summary>
        private string selectedOid;
        /// <summary>
        /// Set by OID edits and cleared after load and import; SaveAdvancedPage writes the tree
        /// only while it is true.
        /// </summary>
        private bool SnmpOidHasChanged;

        #endregion


        #region Specific Trap Type variables
        //the newly added trap types, pending to be saved to db
        private List<SnmpTrapType> listTrapTypes;

        //the deleted trap types, pending to be removed from DB
        private List<SnmpTrapType> listDeltetedTrapTypes;



        /// <summary>
        /// Trap types as stored, keyed first by TrapOid and then by Value. It is filled on the
        /// loader worker and passed to the trap type dialogs.
        /// </summary>
        private SnmpTrapTypes snmpTrapTypes;

    
        #endregion

        //load MIB
        private MIBLoader mibLoader;

        /// <summary>
        /// Creates a MIBLoader on first read if none was set.
        /// </summary>
        public MIBLoader MibLoader
        {
            get
            {
                if (mibLoader == null)
                    mibLoader = new MIBLoader();
                return mibLoader;
            }
            set
            { mibLoader = value; }
        }

	        #region Event Handlers

        private void DSNMPTrapsProperties_Load(object sender, EventArgs e)
        {
            // Only the general page is filled here; the other two calls just start workers, so
            // their data can arrive after this handler returns.
            LoadGeneralPage();
            LoadAdvancedPage();
            LoadTrapTypePage();

            // anything that causes UI controls to change will leave the document in a dirty state set it
            // back to a clean state
            IsDirty = false;
            SnmpOidHasChanged = false; //until we make changes 
            ActiveControl = chkEnableTcp;
        }

        private void LoadTrapTypePage()
        {
            // Once the loader completes, listTrapTypes is set. Until then it is null and
            // SaveTrapTypePage does nothing.
            backgroundWorkerLoadSpecific.RunWorkerAsync();

        }

        private void LoadGeneralPage()
        {
            //tcp server status
            chkEnableTcp.Checked = NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.TcpEnabled;

            // TCP settings hold a bool and an int, while the UDP settings hold the strings "1"/"0"
            // and the port as text, so each pair is converted differently here and in
            // SaveGeneralPage.
            edPortTcp.Text = NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.TcpPort.ToString();

            //udp server status
            chkEnableUdp.Checked = (NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.Enabled == "1");
            //udp server listning port
            edPortUdp.Text = NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.Port;
        }

        private void LoadAdvancedPage()
        {
             BuildSnmpOidTree(true);
       
        }

        /// <summary>
        /// If a build is already running, the request is dropped rather than queued. Otherwise the
        /// tree is hidden behind the building indicator until the worker's completion handler
        /// restores it.
        /// </summary>
        private void BuildSnmpOidTree(bool refreshSnmpInfo)
        {
            if (!backgroundWorkerBuildTree.IsBusy)
            {
                DisableItems(true);
                backgroundWorkerBuildTree.RunWorkerAsync(refreshSnmpInfo);
                UpdateAdvancedPage();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It builds under a detached node and never touches treeView.
        /// The tree is reloaded from storage only when none is held or a refresh is asked for;
        /// otherwise the in-memory tree, with its unsaved edits, is used.
        /// </summary>
        private TreeNode BuildTree(bool refreshSnmpInfo)
        {
            TreeNode viewOidTemplate = new TreeNode();
            if (snmpOid == null || refreshSnmpInfo)
            {
                snmpOid = selmcrmi.SnmpInfo.SnmpInfoMgr.LoadSnmpInfo();
            }
            AddNode(snmpOid, viewOidTemplate);
            return viewOidTemplate;
        }

        /// <summary>
        /// Name holds the OID so FindNode can match nodes by OID prefix, and Tag holds the SnmpOid
        /// that expansion, edit and delete read back. The placeholder child gives the node an
        /// expand glyph before its children exist. With no parent, the node becomes a root of
        /// treeView.
        /// </summary>
        private TreeNode AddNode(SnmpOid snmpOid, TreeNode parentNode)
        {
            TreeNode snmpOidNode = new TreeNode(string.Format(Res.SNMPTrapsString, snmpOid.Name, snmpOid.Oid));
            snmpOidNode.Name = snmpOid.Oid;
            snmpOidNode.Tag = snmpOid;
            snmpOidNode.Nodes.Add(dummyTreeNodeString);
            if (parentNode == null)
            {
                treeView.Nodes.Add(snmpOidNode);
            }
            else
            {
                parentNode.Nodes.Add(snmpOidNode);
            }
            if (snmpOidNode.Level <= expandLevels)
            {
                snmpOidNode.Expand();
            }
            return snmpOidNode;
        }

        private void DSNMPTrapsProperties_SaveData(bool isNew, PropertyPageBase sender)
        {
            // execute anything else that might need saving
            SaveGeneralPage();

            SaveAdvancedPage();

            SaveTrapTypePage();
            //after saving the custom mib's updated lastKnownTimestamp info we need to cache the SnmpInfo
            SnmpInfoMgr.CacheSNMPInfo();
        }

        /// <summary>
        /// A null list means the loader has not finished, and pending deletions are skipped as
        /// well. Deletions are applied first. Then each listed type is looked up by its (TrapOid,
        /// Value) pair: it is added when missing and otherwise replaces the stored entry in the
        /// nested dictionary. Every listed type is written, changed or not, before the whole set is
        /// saved.
        /// </summary>
        private void SaveTrapTypePage()
        {
            if (listTrapTypes == null)
            {
                return;
            }
            if (listDeltetedTrapTypes != null && listDeltetedTrapTypes.Count > 0)
            {
                foreach (var item in listDeltetedTrapTypes)
                {
                    snmpTrapTypes.RemoveTrapType(item);

                }
            }
            foreach (var item in listTrapTypes)
            {
                if (snmpTrapTypes.GetTrapType(item.TrapOid, item.Value) == null) //new trap type added
                {
                    snmpTrapTypes.AddTrapType(item);
                }
                else //already existing item updated
                {
                    snmpTrapTypes.TrapTypes[item.TrapOid][item.Value] = item;
                }
            }

            SnmpInfoMgr.SaveSnmpTrapTypes(snmpTrapTypes);
        }


        /// <summary>
        /// The audit entries are written on every save, whether or not a value changed.
        /// </summary>
        private void SaveGeneralPage()
        {
            //tcp settings
            NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.TcpEnabled = chkEnableTcp.Checked;
            // If the TCP text does not parse, for example when TCP is disabled and the box is
            // empty, the stored port keeps its previous value.
            int port = 0;
            if (int.TryParse(edPortTcp.Text, out port))
            {
                NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.TcpPort = port;
            }

           
            //udp settings
            //1 enabled , 0 disbaled
            NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.Enabled = (chkEnableUdp.Checked) ? "1" : "0";
            // The UDP port is stored as raw text, even when UDP is disabled and the text is empty.
            NSAdvancedSettings.NSSnmpTrapsSettings.O_SnmpTrapsSettings.Port = edPortUdp.Text;
            Audit.LogInfo(Res.AuditUpdateSnmpTraps);
            Audit.LogInfoDB(EventsManagerAudit.ActionType.Update, Res.AuditUpdateSnmpTraps);
        }

        /// <summary>
        /// Saves and caches the OID tree only when it was changed since load or the last import.
        /// </summary>
        private void SaveAdvancedPage()
        {
            if (SnmpOidHasChanged)
            {
                selmcrmi.SnmpInfo.SnmpInfoMgr.SaveSnmpInfo(snmpOid);
                selmcrmi.SnmpInfo.SnmpInfoMgr.CacheSNMPInfo();
            }
        }

        private bool DSNMPTrapsProperties_ValidateData()
        {
            // Only the TCP text is trimmed and written back; the UDP text is checked as typed.
            edPortTcp.Text = edPortTcp.Text.Trim();
            if (chkEnableTcp.Checked == true)
            {
                //did the user input anything?
                if (edPortTcp.Text.Length == 0)
                {
                    MsgBox.Show(Res.InvalidPort, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    edPortTcp.Focus();
                    return false;
                }
                //let's check if ports are valid
                try
                {
                    //convert port to int
                    int port = Convert.ToInt32(edPortTcp.Text);
                    // Valid ports are 1 to 65535. Convert.ToInt32 throws on text that is not a
                    // number or exceeds int, for example "99999999999". Those cases and the range
                    // failure here, for example "70000", all reach the same catch and the same
                    // message.
                    if (port <= 0 || port > ushort.MaxValue)
                    {
                        throw new Exception();
                    }
                }
                catch
                {
                    MsgBox.Show(Res.InvalidPort, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    edPortTcp.Focus();
                    return false;
                }
            }
            
            // A listener that is disabled is not validated, so its box may hold anything.
            if (chkEnableUdp.Checked == true)
            {
                //did the user input anything?
                if (edPortUdp.Text.Length == 0)
                {
                    MsgBox.Show(Res.InvalidPort, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    edPortUdp.Focus();
                    return false;
                }
                //let's check if ports are valid
                try
                {
                    //convert port to int
                    int port = Convert.ToInt32(edPortUdp.Text);
                    if (port <= 0 || port > ushort.MaxValue)
                    {
                        throw new Exception();
                    }
                }
                catch
                {
                    MsgBox.Show(Res.InvalidPort, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    edPortUdp.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Swaps the tree with the building indicator and blocks import while a build is running.
        /// </summary>
        private void DisableItems(bool disable)
        {
            treeView.Visible = !disable;
            treeViewBuilding.Visible = disable;
            
            btnImport.Enabled = !disable;
          

        }

        /// <summary>
        /// Add and edit need a selected node at depth 2 or more, and delete needs depth 3 or more
        /// (see CanModify).
        /// </summary>
        private void UpdateAdvancedPage()
        {
            btnAdd.Enabled = CanModify(3);
            btnEdit.Enabled = btnAdd.Enabled;
            btnDelete.Enabled = CanModify(4);
      
        }

        /// <summary>
        /// Walks up from the selected node, counting it and its ancestors, and stops at maxLevel.
        /// The result is true when there are at least maxLevel, so the node's Level is at least
        /// maxLevel - 1. Example: with maxLevel 3, a node at Level 2 counts 3 (itself, parent,
        /// root) and qualifies, while a Level 1 node counts 2 and does not.
        /// </summary>
        private bool CanModify(int maxLevel)
        {
            if (treeView.SelectedNode != null)
            {
                TreeNode selNode = treeView.SelectedNode;
                //max level reached
                int levels = 0;
                for (; selNode != null && levels < maxLevel; levels++, selNode = selNode.Parent)
                {
                }
                return levels >= maxLevel;
            }
            return false;
        }

        /// <summary>
        /// Matches the first dot-separated arc of the OID against the root node names, ignoring
        /// case, then descends from the matching root. It returns null when no root matches.
        /// </summary>
        private TreeNode FindNode(string oid)
        {
            string id;
            if (oid.Contains("."))
            {
                id = oid.Substring(0, oid.IndexOf("."));
            }
            else
            {
                id = oid;
            }
            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                if (string.Compare(id, treeView.Nodes[i].Name, true) == 0)
                {
                    return FindNode(oid, id, treeView.Nodes[i]);
                }
            }
            return null;
        }

        /// <summary>
        /// Each step extends the matched prefix by one arc. The search for the next dot starts past
        /// the current prefix and its dot. Example: oid "1.3.6" with id "1" finds the dot at 3 and
        /// looks for child "1.3"; with id "1.3" no further dot is found, so it looks for "1.3.6".
        /// Expanding the node first makes BeforeExpand replace the placeholder, so the children
        /// exist to be searched.
        /// </summary>
        private TreeNode FindNode(string oid, string id, TreeNode node)
        {
            if (string.Compare(node.Name, oid, true) == 0)
            {
                return node;
            }
            
            int pos = oid.IndexOf('.', id.Length + 1);
            string subId;
            if (pos >= 0)
                subId = oid.Substring(0, pos);
            else
                subId = oid;
            node.Expand();
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (string.Compare(subId, node.Nodes[i].Name, true) == 0)
                {
                    return FindNode(oid, subId, node.Nodes[i]);
                }
            }
            return null;
        }

        /// <summary>
        /// SelectedNode must be set; the buttons and menu items are only enabled when CanModify
        /// passes. The rebuild passes false so the in-memory tree holding the new OID is shown,
        /// instead of a reload from storage.
        /// </summary>
        private void AddOid()
        {
            DOidProperties dlg = new DOidProperties();
            dlg.ParentOid = treeView.SelectedNode.Tag as SnmpOid;
            dlg.IsNew = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                dlg.ParentOid.SubItems.Add(dlg.SnmpOid);
                selectedOid = dlg.SnmpOid.Oid;
                AuditOperation.LogInfo("Snmp Traps : Oid added", dlg.SnmpOid.FullName);
                BuildSnmpOidTree(false);
                SnmpOidHasChanged = true;
                OnChange(null, null);
            }
        }

        /// <summary>
        /// The local snmpOid is the edited node, while this.snmpOid is the tree root that LookupOid
        /// searches for the parent.
        /// </summary>
        private void EditOid()
        {
            DOidProperties dlg = new DOidProperties();
            dlg.IsNew = false;
            SnmpOid snmpOid = treeView.SelectedNode.Tag as SnmpOid;
            if (!string.IsNullOrEmpty(snmpOid.ParentOid))
            {
                dlg.ParentOid = this.snmpOid.LookupOid(snmpOid.ParentOid);
            }
            dlg.SnmpOid = snmpOid;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                selectedOid = dlg.SnmpOid.Oid;
                AuditOperation.LogInfo("Snmp Traps : Edit Oid", dlg.SnmpOid.Name);
                SnmpOidHasChanged = true;
                BuildSnmpOidTree(false);
                OnChange(null, null);
            }
        }

        /// <summary>
        /// The view node is removed directly, without a rebuild. If no parent is found, only the
        /// view node goes, but the tree is still marked changed.
        /// </summary>
        private void DeleteOid()
        {
            SnmpOid snmpOid = treeView.SelectedNode.Tag as SnmpOid;
            SnmpOid parentOid = this.snmpOid.LookupOid(snmpOid.ParentOid);
            if (parentOid != null)
            {
                parentOid.SubItems.Remove(snmpOid);
                AuditOperation.LogInfo("Snmp Traps : Delete Oid", snmpOid.Name);
            }
            SnmpOidHasChanged = true;
            treeView.SelectedNode.Remove();
            OnChange(null, null);
        }

        /// <summary>
        /// Pending OID edits and trap types are written before the import dialog runs, so the tree
        /// and list reloaded afterwards from storage keep them.
        /// </summary>
        private void ImportOid()
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                DisableItems(true);
                treeView.SelectedNode = null;
                UpdateAdvancedPage();


                SaveAdvancedPage();
                // the trap types are read back from storage after the import, so pending ones are saved first
                SaveTrapTypePage();
                DImportMibs dlg = new DImportMibs();

                dlg.MibFolderPath = folderBrowserDialog.SelectedPath;
                dlg.ShowDialog();

                //make sure we scan for changes only once
                SnmpOidHasChanged = false;
                //update tree
                BuildSnmpOidTree(true);
                DisableItems(false);
                OnChange(null, null);
                backgroundWorkerLoadSpecific.RunWorkerAsync();
                this.lvSpecificTypes.Refresh();
                selmcrmi.SnmpInfo.SnmpInfoMgr.CacheSNMPInfo();

   



            }

        }

        private string ImportOid(string folder)
        {
            return "";
        }

        private SnmpOid MergeOidTrees(SnmpOid firstOid, SnmpOid secondOid)
        {
            return TreeMerge(firstOid, secondOid);
        }


        /// <summary>
        /// When both nodes share an OID, sub-items of the second that the first's LookupOid does
        /// not find are appended to the first. The list is sorted with CompareOid, and each child
        /// of the first that has a counterpart in the second is merged recursively. When the OIDs
        /// differ, the first is returned unchanged.
        /// </summary>
        private SnmpOid TreeMerge(SnmpOid firstOid, SnmpOid secondOid)
        {

            if (firstOid.Oid == secondOid.Oid)
            {
               
                //add those that aren't in first but they are in second to first
                for (int i = 0; i < secondOid.SubItems.Count; i++)
                {
                    SnmpOid tmpOid = secondOid.SubItems[i];
                    if (firstOid.LookupOid(tmpOid.Oid) == null)
                    {
                        firstOid.SubItems.Add(tmpOid);
                    }
                   
                   
                }
                firstOid.SubItems.Sort(CompareOid);

                //if same oid in both trees (same parent oid) 
                for (int i = 0; i < firstOid.SubItems.Count; i++)
                {
                    SnmpOid tmpFirstOid = firstOid.SubItems[i];
                    SnmpOid tmpSecondOid = secondOid.LookupOid(tmpFirstOid.Oid);
                    if (tmpSecondOid != null)
                    {
                        TreeMerge(tmpFirstOid, tmpSecondOid);
                    }
                   
                    
                   
                   
                }

            }
            return firstOid;
            
     
            
        }
        /// <summary>
        /// Orders by the last arc as a number, so "1.3.6.1.4" comes before "1.3.6.1.10" (4 - 10 =
        /// -6), where a string compare would put "10" first. If either last arc is not an int, it
        /// falls back to comparing the full OID strings.
        /// </summary>
        private int CompareOid(SnmpOid x, SnmpOid y)
        {
            try
            {
                int pos = x.Oid.LastIndexOf(".");
                string first = x.Oid.Substring(pos > 0 ? pos + 1 : 0);
                pos = y.Oid.LastIndexOf(".");
                string second = y.Oid.Substring(pos > 0 ? pos + 1 : 0);
                int no1 = int.Parse(first);
                int no2 = int.Parse(second);
                return no1 - no2;
            }
            catch
            {
                return x.Oid.CompareTo(y.Oid);
            }
        }

    

        private void OnChange(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void edPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters up to 31 are control keys such as backspace and pass through; any other
            // key that is not a digit is swallowed with a beep.
            if (e.KeyChar > 31)
            {
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                    MsgBox.MessageBeep(int.MaxValue);
                }
            }
        }

        #region tree events

        private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Fills children only on the first expansion, when the sole child is the placeholder.
            // New children at Level 1 or less are expanded at once, which fills their own children
            // in turn.
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text == dummyTreeNodeString)
            {
                treeView.BeginUpdate();
                e.Node.Nodes.Clear();
                SnmpOid snmpOid = (SnmpOid)e.Node.Tag;
                for (int i = 0; i < snmpOid.SubItems.Count; i++)
                {
                    AddNode(snmpOid.SubItems[i], e.Node);
                }
                treeView.EndUpdate();
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateAdvancedPage();
        }

        /// <summary>
        /// A right click selects the node under the cursor, so the context menu's enable checks and
        /// actions use that node.
        /// </summary>
        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeViewHitTestInfo hitTestInfo = treeView.HitTest(e.Location.X, e.Location.Y);
                if (hitTestInfo.Node != null)
                {
                    treeView.SelectedNode = hitTestInfo.Node;
                }
            }
        }

        #endregion

        #region backgroundWorkerBuildTree Event Handlers

        private void backgroundWorkerBuildTree_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = BuildTree((bool)e.Argument);
        }

        /// <summary>
        /// Reading e.Result rethrows any exception from DoWork; it is logged here, and the tree
        /// then stays hidden.
        /// </summary>
        private void backgroundWorkerBuildTree_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                TreeNode viewOidTemplate = (TreeNode)e.Result;
                treeView.BeginUpdate();
                treeView.Nodes.Clear();
                // Moves the built root out of the detached template into the view.
                treeView.Nodes.Add(viewOidTemplate.Nodes[0]);
                // Under Mono, Expand on a node outside a tree raises no BeforeExpand, so the root
                // shows its placeholder: expanding it again in the tree fills the first levels.
                treeView.Nodes[0].Collapse();
                treeView.Nodes[0].Expand();
                treeView.EndUpdate();
                //select node
                if (!string.IsNullOrEmpty(selectedOid))
                {
                    // FindNode expands nodes along the path to the remembered OID, and returns
                    // null when that OID no longer exists.
                    treeView.SelectedNode = FindNode(selectedOid);
                }
                DisableItems(false);
            }
            catch(Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        #endregion

        #region backgroundWorkerImport Event Handlers

        /// <summary>
        /// Runs ImportOid on the worker thread with the folder passed as the worker argument.
        /// </summary>
        private void backgroundWorkerImport_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = ImportOid((string)e.Argument);
        }

        /// <summary>
        /// Shows the returned text, audits the attempt, reloads the tree from storage and marks the
        /// page dirty.
        /// </summary>
        private void backgroundWorkerImport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MsgBox.Show((string)e.Result, MessageBoxButtons.OK, MessageBoxIcon.Information);
            AuditOperation.LogInfo("Snmp traps: Import Oid ", (e.Result is SnmpOid) ? "Success" : "Error");
            SnmpOidHasChanged = true;
            BuildSnmpOidTree(true);
            DisableItems(false);
            OnChange(null, null);
        }

        #endregion

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddOid();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            EditOid();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteOid();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            ImportOid();
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddOid();
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditOid();
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteOid();
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImportOid();
        }

        /// <summary>
        /// Uses the same depth rules as UpdateAdvancedPage, applied each time the menu opens.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            addToolStripMenuItem.Enabled = CanModify(3);
            editToolStripMenuItem.Enabled = addToolStripMenuItem.Enabled;
            removeToolStripMenuItem.Enabled = CanModify(4);
        }

        private void edPortUdp_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar > 31)
            {
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                    MsgBox.MessageBeep(int.MaxValue);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. It flattens the two-level dictionary into one list, in the
        /// dictionaries' enumeration order, and that list becomes both the rows of the virtual list
        /// view and the pending set.
        /// </summary>
        private void backgroundWorkerLoadSpecific_DoWork(object sender, DoWorkEventArgs e)
        {
            snmpTrapTypes = SnmpInfoMgr.LoadSnmpTrapTypes();
            List<SnmpTrapType> loadedTrapTypes = new List<SnmpTrapType>();
            foreach (var item in snmpTrapTypes.TrapTypes.Keys)
            {
                foreach (var subitem in snmpTrapTypes.TrapTypes[item].Keys)
                {
                    loadedTrapTypes.Add(snmpTrapTypes.TrapTypes[item][subitem]);
                }
            }
            e.Result = loadedTrapTypes;
        }

        private void backgroundWorkerLoadSpecific_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            listTrapTypes = (List<SnmpTrapType>)e.Result;
            // Setting the virtual size makes the list view request only its visible rows through
            // RetrieveVirtualItem.
            this.lvSpecificTypes.VirtualListSize = listTrapTypes.Count;

        }

        private void lvSpecificTypes_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Builds a row from listTrapTypes at the requested index, with columns for TrapOid,
            // Value and Name.
            e.Item = new ListViewItem();
            e.Item.Text = listTrapTypes[e.ItemIndex].TrapOid;
            e.Item.SubItems.Add(listTrapTypes[e.ItemIndex].Value.ToString());
            e.Item.SubItems.Add(listTrapTypes[e.ItemIndex].Name);
        }

        /// <summary>
        /// The new type goes only into listTrapTypes; the stored set is changed when the page is
        /// saved.
        /// </summary>
        private void AddTrapType()
        {
            SnmpTrapType trapType = new SnmpTrapType();
            DTrapTypeProperties dlg = new DTrapTypeProperties();
            dlg.Traptype = trapType;
            dlg.IsEdit = false;
            dlg.SnmpTrapTypes = snmpTrapTypes;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                listTrapTypes.Add(dlg.Traptype);
                this.lvSpecificTypes.VirtualListSize = listTrapTypes.Count;
                this.lvSpecificTypes.Refresh();
                OnChange(null, null);
            }
        }
        private void btnSpecificAdd_Click(object sender, EventArgs e)
        {
            AddTrapType();

        }

        /// <summary>
        /// Only the first selected row is edited, and its list entry is replaced with the dialog's
        /// result.
        /// </summary>
        private void EditTrapType()
        {
            if (lvSpecificTypes.SelectedIndices.Count == 0)
            {
                return;
            }
            DTrapTypeProperties dlg = new DTrapTypeProperties();
            dlg.Traptype = listTrapTypes[lvSpecificTypes.SelectedIndices[0]];
            dlg.SnmpTrapTypes = snmpTrapTypes;
            dlg.IsEdit = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                listTrapTypes[lvSpecificTypes.SelectedIndices[0]] = dlg.Traptype;
                this.lvSpecificTypes.VirtualListSize = listTrapTypes.Count;
                this.lvSpecificTypes.Refresh();
                OnChange(null, null);
            }
        }


        private void btnSpecificEdit_Click(object sender, EventArgs e)
        {
            EditTrapType();
        }

        /// <summary>
        /// The removed type is moved to the deleted list, and SaveTrapTypePage removes it from
        /// storage on save.
        /// </summary>
        private void RemoveTrapType()
        {
            if (lvSpecificTypes.SelectedIndices.Count == 0)
            {
                return;
            }
            if (MessageBox.Show(Res.DeleteTrapTypeMessage, Res.DeleteTrapTypeTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (listDeltetedTrapTypes == null)
                {
                    listDeltetedTrapTypes = new List<SnmpTrapType>();
                }
                listDeltetedTrapTypes.Add(listTrapTypes[lvSpecificTypes.SelectedIndices[0]]);
                listTrapTypes.Remove(listTrapTypes[lvSpecificTypes.SelectedIndices[0]]);
                this.lvSpecificTypes.VirtualListSize = listTrapTypes.Count;
                this.lvSpecificTypes.Refresh();
                OnChange(null, null);
            }
        }
        private void btnSpecificRemove_Click(object sender, EventArgs e)
        {
            RemoveTrapType();
        }

        private void addToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AddTrapType();
        }

        private void editToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            EditTrapType();
        }

        private void removeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            RemoveTrapType();
        }
    }

    #endregion
}
