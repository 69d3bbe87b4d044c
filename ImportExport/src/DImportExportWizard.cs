/*
 * Runs a four-page wizard that exports chosen configuration objects to a file, or imports them
 * from a file, from another instance's folder or from a factory-settings file. The welcome choice
 * sets the page flow. The configurations page shows a checkable tree whose nodes carry either a
 * DObj or a List<DObj> as their tag. For imports, a second background worker reloads that tree
 * against the objects found in the source and prunes the nodes with no match. On the status page,
 * backgroundWorker turns the checked nodes into an export list or a merge set. Imports stop the
 * engine service around the merge and restart it only if it had been running.
 */
namespace ImportExport {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.ServiceProcess;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using CommonUtils;
    using CommonUtils.Wizard;
    using ConfigDatabase;
    using DbMaintenanceDataProtocols;
    using CalvaTro;
    using selmcrmi;
    using selmcrmi.DbConnections;
    using selmcrmi.ESMSettings;
    using selmcrmi.ESMSettings.Data;

    /// <summary>
    /// Tree-building and import work runs on worker threads, so every change to tree node tags goes
    /// through Invoke with setTreeNodeTag. The fields action, applyToAll, importObjects and
    /// engineWasRunning are shared between the UI thread and those workers in a fixed order: first
    /// the tree build, then the run on the status page.
    /// </summary>
    public class DImportExportWizard : Form {

        #region Members

        /// <summary>
        /// Placeholder child that makes a collapsed node show an expand sign. treeView_BeforeExpand
        /// treats a node whose only child has this text as not yet loaded, so a real child with
        /// this exact text would trigger reloading.
        /// </summary>
        private const string dummyNodeText = "<DummyNode>";

        /// <summary>
        /// Pattern for CanAddItem. Match is unanchored, so "__Line_" followed by at least one
        /// character anywhere in a name matches. For example, "Q__Line_2" matches, while a name
        /// ending in "__Line_" does not.
        /// </summary>
        private const string lineIdString = @"__Line_.+";

        private const int extendedLogsType = 8;

        /// <summary>
        /// Supplies DataFolder, which backgroundWorker_DoWork uses to build the factory-settings
        /// file path.
        /// </summary>
        private GlobalConfig globals = new GlobalConfig();
        private int statusProgress;
        /// <summary>
        /// The answer handed back through the merge confirmation callback. backgroundWorker_DoWork
        /// resets it before each import: Merge for file and instance imports, Overwrite for factory
        /// settings.
        /// </summary>
        private ActionType action = ActionType.Ignore;
        /// <summary>
        /// While true, OnConfirmationCallback returns the stored action without asking.
        /// DConfirmation sets it through its out parameter, and factory imports force it to true.
        /// </summary>
        private bool applyToAll;
        /// <summary>
        /// Created once in the constructor and registered with
        /// ESMSettingsManager.SetConfimationCallback just before each merge.
        /// </summary>
        private ConfirmationCallback confirmationCallback;
        /// <summary>
        /// Lets worker threads hand a node and its new tag to OnSetTreeNodeTag on the UI thread
        /// through Control.Invoke.
        /// </summary>
        private SetTreeNodeTag setTreeNodeTag;

        /// <summary>
        /// Objects loaded from the import source by BuildImportConfigurationsTree. GetMergeObjects
        /// uses them to trim a file import's merge set, and DoImportConfigurations sets the field
        /// to null once that set is built.
        /// </summary>
        Dictionary<string, DObj> importObjects;
        /// <summary>
        /// Receives the jobs-timer requests on the status page. It must be assigned before an
        /// import reaches that page, because it starts out null and is dereferenced there.
        /// </summary>
        IFramework framework = null;
        /// <summary>
        /// Controls the engine service whose name comes from the Branding "ServiceName" property.
        /// StopService and StartService use it on the worker thread.
        /// </summary>
        private ServiceController serviceEngine;
        /// <summary>
        /// Set to true only by StopService, when it finds the service Running or StartPending.
        /// StartService restarts the service only when this is true.
        /// </summary>
        private bool engineWasRunning = false;
        #endregion
        public IFramework Framework {
            get { return framework; }
            set { framework = value; }
        }

        /// <summary>
        /// Signature of OnSetTreeNodeTag. Invoke needs a concrete delegate type to marshal the call
        /// onto the UI thread.
        /// </summary>
        private delegate void SetTreeNodeTag(TreeNode node, object tag);

        #region 1. Form

        /// <summary>
        /// Builds the controls, binds the service controller and prepares the two delegates.
        /// Nothing talks to the service until StopService reads its status.
        /// </summary>
        public DImportExportWizard()
        {
            InitializeComponent();

            // Create service controller
            Branding brand = new Branding();
            serviceEngine = new ServiceController(brand.GetProperty( "ServiceName" ));
            
            confirmationCallback = new ConfirmationCallback(OnConfirmationCallback);
            setTreeNodeTag = new SetTreeNodeTag(OnSetTreeNodeTag);
        }

        /// <summary>
        /// Maps Enter to the wizard's Next button and Esc to its Cancel button.
        /// </summary>
        private void DImportExportWizard_Load(object sender, EventArgs e)
        {
            AcceptButton = wizard.btnNext;
            CancelButton = wizard.btnCancel;
        }

        #endregion

        #region 2. Validation

        /// <summary>
        /// Gatekeeper for leaving the location page. It writes the trimmed text back to the box, so
        /// every later read of edSelectLocation sees the trimmed path. An empty path fails in every
        /// mode. A file import needs an existing file, and an import from another instance needs an
        /// existing folder. An export only needs a non-empty path, because the target file may not
        /// exist yet. On failure it shows a warning, focuses the box and returns false, and the
        /// caller keeps the page.
        /// </summary>
        private bool ValidateSelectLocationPage()
        {
            edSelectLocation.Text = edSelectLocation.Text.Trim();
            if (edSelectLocation.Text.Length == 0)
            {
                MsgBox.Show(this, Properties.Resources.InvalidPath, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edSelectLocation.Focus();
                return false;
            }
            if (rbImportFromFile.Checked && !File.Exists(edSelectLocation.Text))
            {
                MsgBox.Show(this, Properties.Resources.InvalidFile, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edSelectLocation.Focus();
                return false;
            }
            if (rbImportFromAnotherInstance.Checked && !Directory.Exists(edSelectLocation.Text))
            {
                MsgBox.Show(this, Properties.Resources.InvalidFolder, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edSelectLocation.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes when at least one node anywhere in the tree is checked, as found by the recursive
        /// TreeNodeChecked.
        /// </summary>
        private bool ValidateConfigurationsPage()
        {
            if (!TreeNodeChecked())
            {
                MsgBox.Show(this, Properties.Resources.InvalidConfiguration, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeView.Focus();
                return false;
            }
            return true;
        }

        #endregion

        #region 3. Tree

        /// <summary>
        /// Loads the source's objects keyed by name. The task value picks the loader: a file
        /// through LoadObjectsList, or a folder through LoadObjectsListFromFolder. Any other task
        /// value, or an exception from a loader, is logged and yields an empty dictionary. An empty
        /// result later prunes every tree node.
        /// </summary>
        private Dictionary<string, DObj> GetImportObjects( string source, int task ) {
            try {
                switch ((ImportTask)task) {
                case ImportTask.ImportFromFile:
                    return ESMSettingsManager.LoadObjectsList( source );
                case ImportTask.ImportFromAnotherInstance:
                    return ESMSettingsManager.LoadObjectsListFromFolder(source);
                }
            }
            catch(Exception err) {
                LANDETROLog.LogError("Exception: {0}", err.Message);
            }
            return new Dictionary<string, DObj>();            
        }
        
        /// <summary>
        /// add here all top level nodes with a "factory settings" configuration node that are not part of the "General and Advanced Settings" set
        /// </summary>
        private List<DObj> BuildInternalSettingsObjectsList() {
            // Twelve objects. The list becomes the tag of the Internal Settings node, which has no
            // children, so checking that node selects all twelve at once. BuildOptionsObjectsList
            // appends the same entries.
            List<DObj> ret = new List<DObj>();
            
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.computers"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.dbmaintenance"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.eventbrowsers"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.evtextractor"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.importExport"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.initializer"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.MainApp"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.maintenance"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.monitor"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.UsersAndGroups"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Monitor"));
            ret.Add(ConfigMgr.LocObj("General Settings.Licensing"));
            return ret;
        }
                
        private List<DObj> BuildEventSourcesObjectList() {
            // Tag of the top Event Sources node. Its two entries match the two child nodes added
            // beneath it in BuildStandardTree.
            List<DObj> ret = new List<DObj>();

            ret.Add(ConfigMgr.LocObj("ESM Settings.Event Sources.Computer Groups"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Event Sources.SQL Server Groups"));
            return ret;
        }

        private List<DObj> BuildOptionsObjectsList() {
            // Tag of the Options node: ten entries plus the twelve internal ones, 22 in all.
            // Checking Options therefore selects every object its children stand for. Each call
            // returns a fresh list, so UpdateNodeInfo can shrink it in place without touching
            // other nodes.
            List<DObj> ret = new List<DObj>();

            ret.Add(ConfigMgr.LocObj("ESM Settings.Processing.Action Profiles"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Authentication"));
            ret.Add(ConfigMgr.LocObj("General Settings.Alerting Options"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.syslogConfiguration"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.snmpTrapsConfiguration"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.Performance"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.Audit Settings"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Databases"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Database Operations"));
            ret.Add(ConfigMgr.LocObj("ESM Settings.Event Logs"));
            ret.AddRange(BuildInternalSettingsObjectsList());
            return ret;
        }

        private List<DObj> BuildConsoleSecurityList() {
            List<DObj> ret = new List<DObj>();

            ret.Add(ConfigMgr.LocObj("ESM Settings.Advanced Settings.Audit Settings"));
            return ret;
        }

        /// <summary>
        /// Rebuilds the fixed skeleton of the configurations tree. Group nodes are tagged with a
        /// List&lt;DObj&gt; and leaf sections with a single DObj from ConfigMgr.LocObj. The numeric
        /// image indexes point into imageList. With addDummyChilds, expandable sections get a
        /// placeholder child so their contents load on first expand. An exception is logged and
        /// leaves the tree partly built.
        /// </summary>
        private void BuildStandardTree(bool addDummyChilds) {
            try {
                LANDETROLog.LogInfo(">>");

                // Cleared first, so moving back and forth between pages does not stack duplicate
                // nodes.
                treeView.Nodes.Clear();

                // Event Sources
                TreeNode eventSourcesNode = AddTreeNode(Properties.Resources.EventSources, BuildEventSourcesObjectList(), 0);
                // Children of Event Sources carry single DObj tags. UpdateStandardTree checks each
                // one on its own and prunes the parent only if both of them go.
                AddTreeNode(eventSourcesNode, Properties.Resources.CompEventSource, ConfigMgr.LocObj("ESM Settings.Event Sources.Computer Groups"), 0, addDummyChilds);
                AddTreeNode(eventSourcesNode, Properties.Resources.SqlEventSource, ConfigMgr.LocObj("ESM Settings.Event Sources.SQL Server Groups"), 4, addDummyChilds);

                // Event Processing rules
                AddTreeNode(Properties.Resources.EventProcessingRules, ConfigMgr.LocObj("ESM Settings.Processing.Rule Sets"), 1, addDummyChilds);

                // Event Browsers filters
                AddTreeNode(Properties.Resources.EventsBrowserFilters, ConfigMgr.LocObj("ESM Settings.Events Browsers"), 2, addDummyChilds);

                // Options
                TreeNode optionsNode = AddTreeNode(Properties.Resources.Options, BuildOptionsObjectsList(), 3);
                // Options children without the dummy flag never expand, so each one stands for its
                // whole object. Only Users and Groups can be opened further.
                AddTreeNode(optionsNode, Properties.Resources.DefaultClassificationActions, ConfigMgr.LocObj("ESM Settings.Processing.Action Profiles"), 10);
                AddTreeNode(optionsNode, Properties.Resources.UsersAndGroups, ConfigMgr.LocObj("ESM Settings.Authentication"), 19, addDummyChilds);
                AddTreeNode(optionsNode, Properties.Resources.SyslogServerOptions, ConfigMgr.LocObj("ESM Settings.Advanced Settings.syslogConfiguration"), 10);
                AddTreeNode(optionsNode, Properties.Resources.SnmpTrapsServerOptions, ConfigMgr.LocObj("ESM Settings.Advanced Settings.snmpTrapsConfiguration"), 10);
                AddTreeNode(optionsNode, Properties.Resources.AlertingOptions, ConfigMgr.LocObj("General Settings.Alerting Options"), 20);
                AddTreeNode(optionsNode, Properties.Resources.AuditOptions, ConfigMgr.LocObj("ESM Settings.Advanced Settings.Audit Settings"), 18);
                AddTreeNode(optionsNode, Properties.Resources.DatabaseBackend, ConfigMgr.LocObj("ESM Settings.Databases"), 21);
                AddTreeNode(optionsNode, Properties.Resources.DatabaseOperations , ConfigMgr.LocObj("ESM Settings.Database Operations"), 10);
                AddTreeNode(optionsNode, Properties.Resources.CustomEventLogs, ConfigMgr.LocObj("ESM Settings.Event Logs"), 10);
                // Tagged with the whole internal list rather than one object, and given no
                // children. UpdateStandardTree therefore resolves it through the list's first
                // entry.
                AddTreeNode(optionsNode, Properties.Resources.InternalSettings , BuildInternalSettingsObjectsList(), 10);
                LANDETROLog.LogInfo("<<");
            }
            catch(Exception ex) {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Ignored while a previous build is still running, since CancelAsync from the Back button
        /// only requests a stop. It hides the tree behind the placeholder and rebuilds the skeleton
        /// synchronously on the UI thread. The worker then matches that skeleton against the
        /// source; its result goes to backgroundWorkerBuildTree_RunWorkerCompleted.
        /// </summary>
        private void LoadImportConfigurations(int task) {
            if(!backgroundWorkerBuildTree.IsBusy) {
                DisableForBuildingTree(true);
                BuildStandardTree(true);
                backgroundWorkerBuildTree.RunWorkerAsync(task);
            }
        }

        /// <summary>
        /// Runs on backgroundWorkerBuildTree. It stores the source's objects in importObjects and
        /// reshapes them with TreeFromDictionary so that nested names can be looked up. It then
        /// walks the skeleton and returns the nodes to delete. Deletion is left to the completed
        /// handler on the UI thread.
        /// </summary>
        private List<TreeNode> BuildImportConfigurationsTree(int task)
        {
            LANDETROLog.LogInfo(">>");

            List<TreeNode> nodesToRemove = new List<TreeNode>();
            importObjects = GetImportObjects(edSelectLocation.Text.Trim(), task);
            Dictionary<string, DObj> dictTree = ESMSettingsManager.TreeFromDictionary(importObjects);
            UpdateStandardTree(treeView.Nodes, dictTree, ref nodesToRemove);

            LANDETROLog.LogInfo("<<");
            return nodesToRemove;
        }

        /// <summary>
        /// Matches one level of nodes against the import tree. A DObj tag is replaced by the
        /// imported object, or its node is queued for removal. A list-tagged group with children is
        /// handled by recursion, and then its list is rebuilt from the surviving children. A
        /// list-tagged node without children is judged by its first entry alone. Any other tag, an
        /// empty list included, queues the node. If cancellation is requested, it returns early
        /// with a partial list.
        /// </summary>
        private void UpdateStandardTree(TreeNodeCollection nodes, Dictionary<string, DObj> treeMenu, ref List<TreeNode> nodesToRemove) {
            LANDETROLog.LogInfo(">>");
            for(int i = 0; i < nodes.Count; i++) {
                if(backgroundWorkerBuildTree.CancellationPending) {
                    return;
                }

                TreeNode node = nodes[i];

                // first level section. list all childs
                if(node.Tag is DObj && node.Tag is DObj) {
                    UpdateNodeInfo(node, node.Tag as DObj, treeMenu, ref nodesToRemove);
                }
                else if(node.Tag is List<DObj> && node.Tag is List<DObj> && (node.Tag as List<DObj>).Count > 0) {
                    List<DObj> list = node.Tag as List<DObj>;
                    // second level section. list all childs
                    if(node.Nodes.Count > 0) {
                        // The children's removals are collected separately, so a whole group can
                        // be detected. For example, Event Sources has two children. If
                        // nodesToRemove held 3 entries and both children are missing, it grows to
                        // 5, which equals 3 + 2, so the group node is queued as well.
                        int checkIndex = nodesToRemove.Count;
                        List<TreeNode> childsToRemove = new List<TreeNode>();
                        UpdateStandardTree(node.Nodes, treeMenu, ref childsToRemove);
                        // Runs after the recursion, so the list overload knows which children were
                        // dropped and removes their objects from the group's tag list.
                        UpdateNodeInfo(node, list, treeMenu, childsToRemove);
                        nodesToRemove.AddRange(childsToRemove);
                        if(checkIndex + node.Nodes.Count == nodesToRemove.Count) {
                            nodesToRemove.Add(node);
                        }
                    }
                    // second level section. list as is single item.
                    else {
                        UpdateNodeInfo(node, list[0], treeMenu, ref nodesToRemove);
                    }
                }
                else {
                    nodesToRemove.Add(node);
                }
            }
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Shrinks a group's tag list in place. Each removed child whose object's full name appears
        /// in the list has that object removed. A removed list-tagged child is matched by its first
        /// entry, and then all its entries are removed. The remaining names are mapped to objects
        /// from the import tree, and names with no match are dropped. The new list replaces the
        /// node's tag on the UI thread, so a checked group later yields only objects present in the
        /// source.
        /// </summary>
        private void UpdateNodeInfo(TreeNode node, List<DObj> list, Dictionary<string, DObj> treeMenu, List<TreeNode> nodesToRemove) {
            LANDETROLog.LogInfo(">>");
            for(int i = 0; i < nodesToRemove.Count; i++) {
                DObj nodeTag = nodesToRemove[i].Tag as DObj;
                if(nodeTag != null && FindIdInList(nodeTag.GetFullName(), list)) {
                    list.Remove(nodeTag);
                }
                else if(nodesToRemove[i].Tag is List<DObj> && (nodesToRemove[i].Tag as List<DObj>).Count > 0) {
                    List<DObj> nodeTags = nodesToRemove[i].Tag as List<DObj>;
                    if(FindIdInList(nodeTags[0].GetFullName(), list)) {
                        for(int j = 0; j < nodeTags.Count; j++) {
                            list.Remove(nodeTags[j]);
                        }
                    }
                }
            }

            List<DObj> newList = new List<DObj>();
            for(int i = 0; i < list.Count; i++) {
                DObj dObj = FindConfigurationObject(list[i].GetFullName(), treeMenu);
                if(dObj != null) {
                    newList.Add(dObj);
                }
            }
            // Invoke blocks this worker until the UI thread has set the tag, so the following
            // nodes see the updated state.
            Invoke(setTreeNodeTag, new object[] { node, newList });
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Resolves one section by full name. A match becomes the node's tag, so a later merge uses
        /// the imported object rather than the local one. No match queues the node for removal. If
        /// cancellation is requested, it returns without doing either.
        /// </summary>
        private void UpdateNodeInfo(TreeNode node, DObj dObj, Dictionary<string, DObj> treeMenu, ref List<TreeNode> nodesToRemove) {
            LANDETROLog.LogInfo(">>");
            if(backgroundWorkerBuildTree.CancellationPending) {
                return;
            }

            DObj newDObj = FindConfigurationObject(dObj.GetFullName(), treeMenu);
            if(newDObj != null) {
                Invoke(setTreeNodeTag, new object[] { node, newDObj });
            }
            else {
                nodesToRemove.Add(node);
            }
            LANDETROLog.LogInfo("<<");
        }

        /// <summary>
        /// Called on the UI thread with the worker's result. Each node is detached from its own
        /// parent, so the order of the list does not matter.
        /// </summary>
        private void RemoveNodes(List<TreeNode> nodes) {
            for(int i = 0; i < nodes.Count; i++) {
                nodes[i].Remove();
            }
        }

        /// <summary>
        /// Returns the first import object whose full name equals the id, checking each root first
        /// and then its descendants through LookupObjectByName. If several roots contain the id,
        /// the order in which the dictionary enumerates them decides which one is returned. Null
        /// means the id is absent, and it is also what an exception here produces after being
        /// logged.
        /// </summary>
        private DObj FindConfigurationObject(string id, Dictionary<string, DObj> treeMenu) {
            LANDETROLog.LogInfo(">>");

            try{
                foreach(string key in treeMenu.Keys) {
                    DObj dObj = treeMenu[key];

                    // obj with id found in root.
                    if(dObj.GetFullName() == id) {
                        return dObj;
                    }

                    // look up obj in childs
                    DObj ret = dObj.LookupObjectByName(id);
                    if(ret != null) {
                        return ret;
                    }
                }
            }
            catch(Exception ex) {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            LANDETROLog.LogInfo("<<");

            return null;
        }

        /// <summary>
        /// Ret true it was found to move on.
        /// </summary>
        private bool FindIdInList(string id, List<DObj> list) {
            // Linear scan that compares full names with the string == operator, which is ordinal
            // and case-sensitive.
            bool ret = false;
            LANDETROLog.LogInfo(">>");
            for(int i = 0; i < list.Count; i++) {
                if(id == list[i].GetFullName()) {
                    ret = true;
                    break;
                }
            }
            LANDETROLog.LogInfo("<<");
            return ret;
        }

        /// <summary>
        /// Core node factory. A null parent adds a root node. Both image indexes are set, so the
        /// icon does not change on selection. The state image starts at index 0 of imageListStates.
        /// A new child takes its parent's checked state, and a root starts unchecked, so lazily
        /// loaded children of a checked node appear checked. Checked is assigned only when it
        /// differs.
        /// </summary>
        private TreeNode AddTreeNode(TreeNode parentNode, string text, object tag, int imageIndex) {
            TreeNode node;
            if(parentNode == null) {
                node = treeView.Nodes.Add(text);
            }
            else {
                node = parentNode.Nodes.Add(text);
            }
            node.Tag = tag;
            node.ImageIndex = imageIndex;
            node.SelectedImageIndex = imageIndex;
            node.StateImageIndex = 0;
            if(node.Checked != (parentNode != null && parentNode.Checked)) {
                node.Checked = (parentNode != null && parentNode.Checked);
            }
            return node;
        }

        /// <summary>
        /// The placeholder gets an empty-string tag, which is neither a DObj nor a list.
        /// treeView_BeforeExpand clears it before loading real children.
        /// </summary>
        private TreeNode AddTreeNode(TreeNode parentNode, string text, object tag, int imageIndex, bool addDummyChild) {
            TreeNode node = AddTreeNode(parentNode, text, tag, imageIndex);
            if(addDummyChild) {
                AddTreeNode(node, dummyNodeText, "", 0);
            }
            return node;
        }

        /// <summary>
        /// Adds a root node; it passes a null parent to the core factory.
        /// </summary>
        private TreeNode AddTreeNode(string text, object tag, int imageIndex) {
            return AddTreeNode(null, text, tag, imageIndex);
        }

        private TreeNode AddTreeNode(string text, object tag, int imageIndex, bool addDummyChild) {
            return AddTreeNode(null, text, tag, imageIndex, addDummyChild);
        }

        /// <summary>
        /// Swaps the real tree for treeViewBuildingTree and disables Select All and Clear All while
        /// the build worker owns the tree. Passing false reverses all four settings.
        /// </summary>
        private void DisableForBuildingTree(bool disable) {
            bool enable = !disable;
            treeView.Visible = enable;
            treeViewBuildingTree.Visible = disable;
            btnSelectAll.Enabled = enable;
            btnClearAll.Enabled = enable;
        }

        /// <summary>
        /// Chooses a child icon when LoadTLConfigurtionNodes is given -1. Known ids match exactly
        /// first. Otherwise a substring test sends any deeper id under a Queries container to 11.
        /// For example, "ESM Settings.Events Browsers.Syslog.Queries.Mine" matches no case, fails
        /// the Windows test, and then returns 11 from the Syslog test. Every other id gets 0.
        /// </summary>
        private int GetImageIndex(string id) {
            switch(id) {
            case "ESM Settings.Processing.Rule Sets.Windows":
                return 5;
            case "ESM Settings.Processing.Rule Sets.W3C":
                return 7;
            case "ESM Settings.Processing.Rule Sets.Syslog":
                return 8;
            case "ESM Settings.Processing.Rule Sets.SNMP Traps":
                return 9;
            case "ESM Settings.Processing.Rule Sets.Sql Audit":
                return 6;
            case "ESM Settings.Events Browsers.Windows.Queries":
            case "ESM Settings.Events Browsers.W3C.Queries":
            case "ESM Settings.Events Browsers.Syslog.Queries":
            case "ESM Settings.Events Browsers.SNMP Traps.Queries":
            case "ESM Settings.Events Browsers.Sql Audit.Queries":
                return 11;
            case "ESM Settings.Events Browsers.Windows.Color Filters":
            case "ESM Settings.Events Browsers.Sql Audit.Color Filters":
            case "ESM Settings.Events Browsers.W3C.Color Filters":
            case "ESM Settings.Events Browsers.Syslog.Color Filters":
            case "ESM Settings.Events Browsers.SNMP Traps.Color Filters":
                return 22;
            case "ESM Settings.Authentication.Groups":
                return 23;
            case "ESM Settings.Authentication.Users":
                return 24;
            default:
                if(id.Contains("ESM Settings.Events Browsers.Windows.Queries")) {
                    return 11;
                }
                break;
            }
            if(id.Contains("ESM Settings.Events Browsers.W3C.Queries")) {
                return 11;
            }
            if(id.Contains("ESM Settings.Events Browsers.Syslog.Queries")) {
                return 11;
            }
            if(id.Contains("ESM Settings.Events Browsers.SNMP Traps.Queries")) {
                return 11;
            }
            if(id.Contains("ESM Settings.Events Browsers.Sql Audit.Queries")) {
                return 11;
            }
            return 0;
        }

        /// <summary>
        /// Returns false for names matching lineIdString, which keeps those entries out of the
        /// tree. A new Regex is built on each call.
        /// </summary>
        private bool CanAddItem(string id) {
            Regex groupIdRule = new Regex(lineIdString);
            return !groupIdRule.Match(id).Success;
        }

        /// <summary>
        /// Adds one child node for each name that dObj.GetTLObjectsNames returns. The child object
        /// comes from LookupOrCreateTLObjectByName and becomes the node's tag. With check set,
        /// names rejected by CanAddItem are skipped. An imageIndex of -1 gives each child its own
        /// icon from GetImageIndex; any other value is used for every child. addDummy makes each
        /// child expandable in turn. dObj must not be null, so the node overloads need a
        /// DObj-tagged node.
        /// </summary>
        private void LoadTLConfigurtionNodes(TreeNode node, DObj dObj, int imageIndex, bool addDummy, bool check) {
            List<string> objectsNames = dObj.GetTLObjectsNames();
            for(int i = 0; i < objectsNames.Count; i++) {
                DObj childDObj = dObj.LookupOrCreateTLObjectByName(objectsNames[i]);
                if(!check || (check && CanAddItem(childDObj.Name))) {
                    int childImageIndex = imageIndex;
                    if(imageIndex == -1) {
                        childImageIndex = GetImageIndex(childDObj.GetFullName());
                    }
                    AddTreeNode(node, objectsNames[i], childDObj, childImageIndex, addDummy);
                }
            }
        }

        /// <summary>
        /// Defaults check to true, so the "__Line_" filter applies unless a caller passes false to
        /// the five-argument form.
        /// </summary>
        private void LoadTLConfigurtionNodes(TreeNode node, DObj dObj, int imageIndex, bool addDummy) {
            LoadTLConfigurtionNodes(node, dObj, imageIndex, addDummy, true);
        }

        private void LoadTLConfigurtionNodes(TreeNode node, DObj dObj, bool addDummy) {
            LoadTLConfigurtionNodes(node, dObj, -1, addDummy);
        }

        /// <summary>
        /// Takes the object from the node's own tag, which must be a DObj, and lets GetImageIndex
        /// pick each icon.
        /// </summary>
        private void LoadTLConfigurtionNodes(TreeNode node, bool addDummy) {
            LoadTLConfigurtionNodes(node, node.Tag as DObj, -1, addDummy);
        }

        private void LoadTLConfigurtionNodes(TreeNode node, int imageIndex, bool addDummy) {
            LoadTLConfigurtionNodes(node, node.Tag as DObj, imageIndex, addDummy);
        }

        private void LoadTLConfigurtionNodes(TreeNode node, int imageIndex, bool addDummy, bool check) {
            LoadTLConfigurtionNodes(node, node.Tag as DObj, imageIndex, addDummy, check);
        }

        /// <summary>
        /// Lazy loader chosen by the expanded node's full name: it sets the children's icon and
        /// whether they can expand again. For example, expanding Rule Sets.Windows gives children
        /// with icon 12 and placeholders. Expanding one of those children goes through the default
        /// branch by parent id, which gives icon 13 and no placeholders, so the tree stops there.
        /// An unknown id under an unknown parent keeps expanding level by level with icons from
        /// GetImageIndex.
        /// </summary>
        private void LoadConfigurationNodes( TreeNode node ) {
            DObj dObj = node.Tag as DObj;
            string id = dObj != null ? dObj.GetFullName() : "";
            switch(id) {
            // event sources
            case "ESM Settings.Event Sources.Computer Groups":
                LoadTLConfigurtionNodes(node, 0, true);
                break;
            case "ESM Settings.Event Sources.SQL Server Groups":
                LoadTLConfigurtionNodes(node, 4, true);
                break;
            // -----------------------------------------------------
            case "ESM Settings.Event Sources":
                // Fills this node with the children of the Computer Groups object rather than of
                // the node's own object.
                LoadTLConfigurtionNodes(node, ConfigMgr.LocObj("ESM Settings.Event Sources.Computer Groups"), 0, false);
                break;
            // -----------------------------------------------------
            // event processing rules
            case "ESM Settings.Processing":
                // Fills this node with the rule-set children, taken from the Rule Sets object.
                LoadTLConfigurtionNodes(node, ConfigMgr.LocObj("ESM Settings.Processing.Rule Sets"), true);
                break;
            case "ESM Settings.Processing.Rule Sets":
                LoadTLConfigurtionNodes(node, true);
                break;
            // -----------------------------------------------------
            // event browsers filters
            case "ESM Settings.Events Browsers":
                LoadTLConfigurtionNodes(node, 2, true);
                break;
            // Fills this node with the Authentication entries. Their icons come from
            // GetImageIndex, 23 for Groups and 24 for Users, and they get no placeholders.
            case "ESM Settings.Authentication":
                LoadTLConfigurtionNodes(node, false);
                break;
            // -----------------------------------------------------
            // source rule types
            case "ESM Settings.Processing.Rule Sets.Windows":
                LoadTLConfigurtionNodes(node, 12, true);
                break;
            case "ESM Settings.Processing.Rule Sets.W3C":
                LoadTLConfigurtionNodes(node, 12, true);
                break;
            case "ESM Settings.Processing.Rule Sets.Syslog":
                LoadTLConfigurtionNodes(node, 12, true);
                break;
            case "ESM Settings.Processing.Rule Sets.SNMP Traps":
                LoadTLConfigurtionNodes(node, 12, true);
                break;
            case "ESM Settings.Processing.Rule Sets.Sql Audit":
                LoadTLConfigurtionNodes(node, 12, true);
                break;
            // -----------------------------------------------------
            // Event browsers event types
            case "ESM Settings.Events Browsers.Windows":
                LoadTLConfigurtionNodes(node, true);
                break;
            case "ESM Settings.Events Browsers.W3C":
                LoadTLConfigurtionNodes(node, true);
                break;
            case "ESM Settings.Events Browsers.Syslog":
                LoadTLConfigurtionNodes(node, true);
                break;
            case "ESM Settings.Events Browsers.SNMP Traps":
                LoadTLConfigurtionNodes(node, true);
                break;
            case "ESM Settings.Events Browsers.Sql Audit":
                LoadTLConfigurtionNodes(node, true);
                break;
            // -----------------------------------------------------
            // Event browsers filter types
            case "ESM Settings.Events Browsers.Windows.Queries":
                // Only the Queries containers use the four-argument form with check set to true,
                // so the "__Line_" filter applies to these nodes.
                LoadTLConfigurtionNodes(node, 11, true, true);
                break;
            case "ESM Settings.Events Browsers.W3C.Queries":
                LoadTLConfigurtionNodes(node, 11, true, true);
                break;
            case "ESM Settings.Events Browsers.Syslog.Queries":
                LoadTLConfigurtionNodes(node, 11, true, true);
                break;
            case "ESM Settings.Events Browsers.Sql Audit.Queries":
                LoadTLConfigurtionNodes(node, 11, true, true);
                break;
            case "ESM Settings.Events Browsers.SNMP Traps.Queries":
                LoadTLConfigurtionNodes(node, 11, true, true);
                break;
            case "ESM Settings.Events Browsers.Windows.Color Filters":
                // Color filter entries are loaded as plain leaves, without placeholders.
                LoadTLConfigurtionNodes(node, 22, false);
                break;
            case "ESM Settings.Events Browsers.Sql Audit.Color Filters":
                LoadTLConfigurtionNodes(node, 22, false);
                break;
            case "ESM Settings.Events Browsers.W3C.Color Filters":
                LoadTLConfigurtionNodes(node, 22, false);
                break;
            case "ESM Settings.Events Browsers.Syslog.Color Filters":
                LoadTLConfigurtionNodes(node, 22, false);
                break;
            case "ESM Settings.Events Browsers.SNMP Traps.Color Filters":
                LoadTLConfigurtionNodes(node, 22, false);
                break;
            // -----------------------------------------------------
            default:
                // For ids with no case of their own, the parent's id decides the icon. A root
                // node, or a parent without a DObj tag, gives an empty id and falls to the inner
                // default.
                DObj pobj = node.Parent != null ? node.Parent.Tag as DObj : null;
                string pId = pobj != null ? pobj.GetFullName() : "";
                switch( pId ) {

                // source rule types
                case "ESM Settings.Processing.Rule Sets.Windows": //windows
                    LoadTLConfigurtionNodes(node, 13, false);
                    break;
                case "ESM Settings.Processing.Rule Sets.W3C": //W3C event
                    LoadTLConfigurtionNodes(node, 15, false);
                    break;
                case "ESM Settings.Processing.Rule Sets.Syslog": //syslog event
                    LoadTLConfigurtionNodes(node, 16, false);
                    break;
                case "ESM Settings.Processing.Rule Sets.SNMP Traps": //snmp traps event
                    LoadTLConfigurtionNodes(node, 17, false);
                    break;
                case "ESM Settings.Processing.Rule Sets.Sql Audit":
                    LoadTLConfigurtionNodes(node, 6, false);
                    break;
                case "ESM Settings.Event Sources.SQL Server Groups":
                    LoadTLConfigurtionNodes(node, 4, false);
                    break;
                // -----------------------------------------------------
                default:
                    LoadTLConfigurtionNodes(node, -1, true);
                    break;
                }
                break;
            }
        }

        /// <summary>
        /// Stops at the first checked node. With no roots it returns false, so the configurations
        /// page refuses to continue.
        /// </summary>
        private bool TreeNodeChecked() {
            for(int i = 0; i < treeView.Nodes.Count; i++) {
                if(TreeNodeChecked(treeView.Nodes[i])) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Depth-first check of one subtree. A checked node returns true without visiting its
        /// children.
        /// </summary>
        private bool TreeNodeChecked(TreeNode node) {
            if(node == null) {
                return false;
            }
            if(node.Checked) {
                return true;
            }
            if(node.Nodes == null) {
                return false;
            }
            for(int i = 0; i < node.Nodes.Count; i++) {
                if(TreeNodeChecked(node.Nodes[i])) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Assigns only the root nodes, and only those whose state differs. Select All, Clear All
        /// and the end of the tree build all go through here.
        /// </summary>
        private void CheckAll(bool check) {
            for(int i = 0; i < treeView.Nodes.Count; i++) {
                if(treeView.Nodes[i].Checked != check) {
                    treeView.Nodes[i].Checked = check;
                }
            }
        }

        /// <summary>
        /// Turns a dotted id into a breadcrumb joined by '&gt;', naming each growing prefix through
        /// GetConfigItemName. For example, "ESM Settings.Processing.Rule Sets.Windows" gives "ESM
        /// Settings", then "Processing", then the EventProcessingRules text, then "Windows". An id
        /// with no dot gives one segment. An exception is logged, and whatever text was built so
        /// far is returned.
        /// </summary>
        private string BuildConfigItemName(string id) {
            StringBuilder ret = new StringBuilder();
            try {
                int index = id.IndexOf(".");
                string firstPart = index < 0 ? id : id.Substring(0, index);
                // The text after the first dot, or an empty string when there is no dot. The loop
                // ends when this text runs out.
                string secondPart = index < 0 ? "" : id.Substring(index + 1, id.Length - index - 1);
                ret.AppendFormat("{0}", GetConfigItemName(firstPart));

                while(secondPart.Length > 0) {
                    index = secondPart.IndexOf(".");
                    firstPart += "." + (index < 0 ? secondPart : secondPart.Substring(0, index));
                    ret.AppendFormat(">{0}", GetConfigItemName(firstPart));
                    secondPart = index < 0 ? "" : secondPart.Substring(index + 1, secondPart.Length - index - 1);
                }
            }
            catch(Exception ex) {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            return ret.ToString();
        }

        /// <summary>
        /// Known section ids map to localized resource text. Any other id shows its last dotted
        /// segment, or the whole id when it has no dot.
        /// </summary>
        private string GetConfigItemName(string id) {
            switch(id) {
            case "ESM Settings.Event Sources.Computer Groups":
                return Properties.Resources.ComputerGroups;
            case "ESM Settings.Event Sources.SQL Server Groups":
                return Properties.Resources.SqlEventSource;
            case "ESM Settings.Processing.Rule Sets":
                return Properties.Resources.EventProcessingRules;
            case "ESM Settings.Events Browsers":
                return Properties.Resources.EventsBrowserFilters;
            case "ESM Settings.Processing.Action Profiles":
                return Properties.Resources.DefaultClassificationActions;
            case "ESM Settings.Authentication":
                return Properties.Resources.UsersAndGroups;
            case "General Settings.Alerting Options":
                return Properties.Resources.AlertingOptions;
            case "ESM Settings.Advanced Settings.syslogConfiguration":
                return Properties.Resources.SyslogServerOptions;
            case "ESM Settings.Advanced Settings.snmpTrapsConfiguration":
                return Properties.Resources.SnmpTrapsServerOptions;
            case "ESM Settings.Advanced Settings.Performance":
                return Properties.Resources.PerformanceOptions;
            case "ESM Settings.Advanced Settings.Audit Settings":
                return Properties.Resources.AuditOptions;
            case "ESM Settings.Databases":
                return Properties.Resources.DatabaseBackend;
            case "ESM Settings.Database Operations":
                return Properties.Resources.DatabaseOperations;
            case "ESM Settings.Event Logs":
                return Properties.Resources.CustomEventLogs;
            }
            int index = id.LastIndexOf(".");
            return index >= 0 ? id.Substring(index + 1, id.Length - index - 1) : id;
        }
        #endregion

        #region 4. Import/export configurations

        #region 4.1 Common

        /// <summary>
        /// Invoked through the callback that DoImportConfigurations registers, with the name of an
        /// item it may overwrite. Until applyToAll is set, it asks with DConfirmation and stores
        /// both the answer and the apply-to-all flag. After that, every call returns the stored
        /// answer silently. Factory imports preset both values, so they always return Overwrite
        /// without asking.
        /// </summary>
        private ActionType OnConfirmationCallback(string name) {
            if(!applyToAll) {
                string message = string.Format(Properties.Resources.ConfigOverrideInfo, BuildConfigItemName(name));
                string caption = Properties.Resources.ConfigOverrideQuestion;
                action = DConfirmation.Show(this, message, caption, out applyToAll);
            }
            return action;
        }

        /// <summary>
        /// Target of setTreeNodeTag. It runs on the UI thread via Invoke.
        /// </summary>
        private void OnSetTreeNodeTag(TreeNode node, object tag) {
            node.Tag = tag;
        }

        /// <summary>
        /// Builds the merge set for DoImportConfigurations. A file import flattens the checked
        /// nodes' objects with DictionaryFromTree, then trims them with RemoveUnneededObjects while
        /// importObjects is still held. An instance import flattens the checked nodes without
        /// trimming. A factory import ignores the tree and loads the whole file. An exception or an
        /// unknown task is logged and yields an empty dictionary, which the caller reports as an
        /// import error.
        /// </summary>
        private Dictionary<string, DObj> GetMergeObjects( string source, int task ) {
            try {
                switch((ImportTask)task) {
                case ImportTask.ImportFromFile:
                    Dictionary<string, DObj> configurations = BuildImportConfigurationsList(null);
                    configurations = ESMSettingsManager.DictionaryFromTree(configurations);
                    if (importObjects != null)
                    {
                        configurations = ESMSettingsManager.RemoveUnneededObjects(configurations, importObjects);
                    }
                    return configurations;
                case ImportTask.ImportFromAnotherInstance:
                    Dictionary<string, DObj> configurations2 = BuildImportConfigurationsList(null);
                    return ESMSettingsManager.DictionaryFromTree(configurations2);
                case ImportTask.ImportFactorySettings:
                    return ESMSettingsManager.LoadObjectsList( source );
                }
            }
            catch(Exception err) {
                LANDETROLog.LogError("Exception: {0}", err.Message);
            }
            return new Dictionary<string, DObj>();            
        }

        /// <summary>
        /// Collects the selected objects keyed by full name. A checked DObj node contributes its
        /// tag, and a checked list node contributes every entry without its children being visited.
        /// An unchecked node is searched recursively, so checked descendants still count. A full
        /// name reached twice makes Dictionary.Add throw, and GetMergeObjects turns that into an
        /// empty result.
        /// </summary>
        private Dictionary<string, DObj> BuildImportConfigurationsList(TreeNode node) {
            LANDETROLog.LogInfo(">>");
            TreeNodeCollection nodes = (node == null) ? treeView.Nodes : node.Nodes;
            Dictionary<string, DObj> list = new Dictionary<string, DObj>();
            for(int i = 0; i < nodes.Count; i++) {
                if(nodes[i].Checked && nodes[i].Tag is DObj) {
                    list.Add((nodes[i].Tag as DObj).GetFullName(), nodes[i].Tag as DObj);
                }
                else if(nodes[i].Checked) {
                    List<DObj> childs = nodes[i].Tag as List<DObj>;
                    for(int j = 0; j < childs.Count; j++) {
                        list.Add(childs[j].GetFullName(), childs[j]);
                    }
                }
                else {
                    Dictionary<string, DObj> childsList = BuildImportConfigurationsList(nodes[i]);
                    foreach(string id in childsList.Keys) {
                        list.Add(id, childsList[id]);
                    }
                }
            }
            LANDETROLog.LogInfo("<<");
            return list;
        }

        /// <summary>
        /// Import pipeline on the worker thread. It stops the service, builds the merge set and
        /// releases importObjects, then merges. An instance import also copies auxiliary files from
        /// the source folder, and a factory import merges factory objects and restores the SNMP
        /// OIDs. After the merge it checks the database if the databases section was included,
        /// reports progress and writes audit entries. StartService runs after the try block even
        /// when an exception is caught, so settings are flushed and a stopped service is restarted.
        /// It returns true only when the merge path completes.
        /// </summary>
        private bool DoImportConfigurations(string source, int task) {
            bool ret = false;
            LANDETROLog.LogInfo(">>");

            StopService();

            try {
                LANDETROLog.LogInfo("Building configurations list...");
                Dictionary<string, DObj> configurations = GetMergeObjects(source, task);
                // Once this is null, a repeated GetMergeObjects call skips the
                // RemoveUnneededObjects trimming.
                importObjects = null;

                if(configurations.Count > 0) {
                    LANDETROLog.LogInfo("Saving settings...");
                    // Registered before any merge call, so items that may be overwritten are
                    // confirmed according to action and applyToAll.
                    ESMSettingsManager.SetConfimationCallback(confirmationCallback);
                    if((ImportTask)task == ImportTask.ImportFromFile
                       || (ImportTask)task == ImportTask.ImportFromAnotherInstance) {
                        ConfigMgr.MergeObjects( configurations );
                        if((ImportTask)task == ImportTask.ImportFromAnotherInstance) {
                            ConfigMgr.CopyAuxSettingsFiles(source);
                        }
                    }
                    else {
                        ConfigMgr.MergeFactorySettingsObjects(configurations);
                        ConfigMgr.RestoreSNMPOids();
                    }
                    LANDETROLog.LogInfo("Done.");

                    // Only imports that include "ESM Settings.Databases" trigger the database
                    // check. For others, progress goes straight from the merge to 100.
                    if(DatabaseSettingsImported(configurations)) {
                        LANDETROLog.LogInfo("Create/update database...");
                        backgroundWorker.ReportProgress(70, new StatusNotification(Properties.Resources.VerifyDatabase));
                        if(!UpdateDatabase()) {
                            // A failed database update is shown on the UI thread but does not
                            // change the return value.
                            Invoke(new EventHandler(OnChangeDatabaseError));
                        }
                        LANDETROLog.LogInfo("Done create/update database.");
                    }
                    backgroundWorker.ReportProgress(100, new StatusNotification(Properties.Resources.ConfigurationsImported));
                    ret = true;
                    // Writes two audit entries, one to the log and one to the database. Both list
                    // the merged names joined by commas.
                    EventsManagerAudit.Audit.LogInfo(Properties.Resources.AuditImportFromFile, BuildConfigurationString(configurations));
                    EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update, string.Format(Properties.Resources.AuditImportFromFile, BuildConfigurationString(configurations)));
                }
                else {
                    backgroundWorker.ReportProgress(100, new StatusNotification(Properties.Resources.ErrorImport));
                }
            }
            catch(Exception ex) {
                LANDETROLog.LogError(ex.Message);
            }

            StartService();

            LANDETROLog.LogInfo("<<");
            return ret;
        }

        /// <summary>
        /// Wrapper that passes the call straight on to DoImportConfigurations.
        /// </summary>
        private bool DoImport(string source, int task) {
            return DoImportConfigurations(source, task);
        }
        #endregion

        #region 4.2 Database
        /// <summary>
        /// Runs DChangeDatabase only when the main connection names both a server and a database.
        /// Otherwise there is nothing to verify, and it returns true.
        /// </summary>
        private bool UpdateDatabase() {
            CheckDatabase checkDB = BuildCheckObject();
            if(checkDB.DatabaseName.Trim().Length > 0 && checkDB.ServerName.Trim().Length > 0) {
                DChangeDatabase updatedb = new DChangeDatabase(checkDB);
                return updatedb.DoWork();
            }
            return true;
        }

        /// <summary>
        /// Copies the main connection settings into a CheckDatabase. Any exception while reading
        /// them is swallowed and leaves empty names with Windows authentication, which makes
        /// UpdateDatabase skip the check. A user name and password are copied only for SQL
        /// authentication.
        /// </summary>
        private CheckDatabase BuildCheckObject() {
            CheckDatabase ret = new CheckDatabase();
            string server = "", user = "", db = "", pass = "";
            bool winAuth = true;
            try {
                DbConnInfo dbInfo = DbConnsMgr.MainDatabaseConnection;
                server = dbInfo.Server;
                user = dbInfo.UserName;
                db = dbInfo.DbName;
                pass = dbInfo.Password;
                winAuth = dbInfo.UseWinAuth;
            }
            catch{ }
            ret.AuthenticationType = winAuth ? AuthenticationType.WINDOWSAUTHENTICATION : AuthenticationType.SQLAUTHENTICATION;
            ret.DatabaseName = db;
            ret.ServerName = server;
            if(!winAuth) {
                ret.UserName = user;
                ret.Password = pass;
            }
            return ret;
        }

        /// <summary>
        /// Compares each object's own full name, not its key, against the databases section id.
        /// </summary>
        private bool DatabaseSettingsImported(Dictionary<string, DObj> configurations) {
            foreach(string key in configurations.Keys) {
                if(configurations[key].GetFullName() == "ESM Settings.Databases") {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 4.3 Export
        /// <summary>
        /// Joins full names for the audit text. For example, {A, B} first becomes ", A, B";
        /// trimming commas gives " A, B", and trimming spaces gives "A, B". An empty dictionary
        /// gives "".
        /// </summary>
        private string BuildConfigurationString(Dictionary<string, DObj> configs) {
            string ret = "";
            foreach(string key in configs.Keys) {
                ret += ", " + configs[key].GetFullName();
            }
            return ret.Trim(",".ToCharArray()).Trim();
        }

        /// <summary>
        /// Export counterpart of BuildImportConfigurationsList that returns full names. Checked
        /// nodes with a null tag are skipped, and duplicate names are kept because this is a list.
        /// </summary>
        private List<string> BuildExportConfigurationsList(TreeNode node) {
            LANDETROLog.LogInfo(">>");
            TreeNodeCollection nodes = (node == null) ? treeView.Nodes : node.Nodes;
            List<string> list = new List<string>();
            for(int i = 0; i < nodes.Count; i++) {
                if(nodes[i].Checked && nodes[i].Tag is DObj) {
                    list.Add((nodes[i].Tag as DObj).GetFullName());
                }
                else if(nodes[i].Checked) {
                    if(nodes[i].Tag != null) {
                        List<DObj> childs = nodes[i].Tag as List<DObj>;
                        for(int j = 0; j < childs.Count; j++) {
                            list.Add(childs[j].GetFullName());
                        }
                    }
                }
                else {
                    list.AddRange(BuildExportConfigurationsList(nodes[i]));
                }
            }
            LANDETROLog.LogInfo("<<");
            return list;
        }

        private bool ExportAllConfigurations() {
            for(int i = 0; i < treeView.Nodes.Count; i++) {
                if(!treeView.Nodes[i].Checked) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Export pipeline on the worker thread, with no service stop. It turns the checked names
        /// into objects with ConfigMgr.FetchObjects, then writes them to the destination through
        /// ESMSettingsManager.SaveObjectsList. Success reports 100 percent and writes two audit
        /// entries. An empty selection or an exception reports ErrorExport and returns false.
        /// </summary>
        private bool DoExportConfigurations(string destinationFile) {
            bool ret = false;
            LANDETROLog.LogInfo(">>");
            try {
                LANDETROLog.LogInfo("Building configurations list...");
                List<string> configurations = BuildExportConfigurationsList(null);

                if(configurations.Count > 0) {
                    LANDETROLog.LogInfo("Saving settings in exported file...");

                    // this will preload all objects (no need here)
                    Dictionary<string, DObj> dictConfigurations = ConfigMgr.FetchObjects(configurations);

                    // now save everything, except the session objects
                    ESMSettingsManager.SaveObjectsList(dictConfigurations, destinationFile);
                    LANDETROLog.LogInfo("Done.");

                    backgroundWorker.ReportProgress(100, new StatusNotification(Properties.Resources.ConfigurationsExported));
                    ret = true;
                    EventsManagerAudit.Audit.LogInfo(Properties.Resources.AuditExportToFile, BuildConfigurationString(dictConfigurations));
                    EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update, string.Format(Properties.Resources.AuditExportToFile, BuildConfigurationString(dictConfigurations)));
                }
                else {
                    backgroundWorker.ReportProgress(100, new StatusNotification(Properties.Resources.ErrorExport));
                }
            }
            catch(Exception ex) {
                LANDETROLog.LogError(ex.Message);
                backgroundWorker.ReportProgress(100, new StatusNotification(Properties.Resources.ErrorExport));
            }
            LANDETROLog.LogInfo("<<");

            return ret;
        }

        /// <summary>
        /// Wrapper that passes the call straight on to DoExportConfigurations.
        /// </summary>
        private bool DoExport(string destinationFile) {
            return DoExportConfigurations(destinationFile);
        }
        #endregion

        #region 4.4 Service
        /// <summary>
        /// Remembers whether the service was running or starting, so StartService only restarts a
        /// service this wizard stopped. It then waits up to a minute while the status stays
        /// StopPending. If the service is missing, the call fails or the wait runs out, the error is
        /// only logged and the import goes on.
        /// </summary>
        public void StopService() {
            LANDETROLog.LogInfo("Stopping service (if started)...");
            try
            {
                // Refresh is needed because ServiceController caches Status between reads.
                serviceEngine.Refresh();
                // Stop engine service
                bool stopEngine = serviceEngine.Status == ServiceControllerStatus.Running || serviceEngine.Status == ServiceControllerStatus.StartPending;
                if( stopEngine )
                {
                    engineWasRunning = true;
                    backgroundWorker.ReportProgress(0, new StatusNotification(Properties.Resources.StoppingService));
                    serviceEngine.Stop();
                }
                serviceEngine.Refresh();
                if (serviceEngine.Status == ServiceControllerStatus.StopPending)
                    serviceEngine.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
                // Progress reaches 10 whether or not the service had to be stopped.
                backgroundWorker.ReportProgress(10, new StatusNotification(Properties.Resources.ServiceStopped));            
            }
            catch (System.Exception ex)
            {
                LANDETROLog.LogError("Exception ({0}). Possible cause the service is not installed properly.", ex.Message);
            }

            LANDETROLog.LogInfo("Service stopped.");
        }

        /// <summary>
        /// Runs last in every import. If StopService stopped the service, it starts it again while
        /// the status is Stopped or StopPending. Start does not wait for the service to reach
        /// Running. When nothing was stopped, it only moves the bar to 100.
        /// </summary>
        public void StartService() {
            try {
                // Flush settings before start service.
                LANDETROLog.LogInfo("Flushing settings...");
                ConfigMgr.FlushSettings();
                LANDETROLog.LogInfo("Settings flushed.");

                // A service that was already stopped before the import stays stopped.
                if(engineWasRunning) {
                    LANDETROLog.LogInfo("Starting service...");
                    // Start engine service
                    serviceEngine.Refresh();
                    bool startEngine = serviceEngine.Status == ServiceControllerStatus.Stopped || serviceEngine.Status == ServiceControllerStatus.StopPending;
                    if(startEngine) {
                        backgroundWorker.ReportProgress(90, new StatusNotification(Properties.Resources.StartingService));
                        serviceEngine.Start();
                        backgroundWorker.ReportProgress(100, new StatusNotification(Properties.Resources.ServiceStarted));
                    }

                    LANDETROLog.LogInfo("Service started.");
                }
                else {
                    // The empty message moves the bar to 100 while
                    // backgroundWorker_ProgressChanged keeps the previous status text.
                    backgroundWorker.ReportProgress(100, new StatusNotification( "" ));
                }
            }
            catch(System.Exception ex) {
                LANDETROLog.LogError("Exception ({0}). Possible cause the service is not installed properly.", ex.Message);
            }
        }
        #endregion

        #endregion

        #region 5. Wizard pages

        /// <summary>
        /// Sets up the location page's header for the chosen mode. Factory settings has no source
        /// to choose and no tree, so it jumps straight to the status page.
        /// </summary>
        private void wizardPageWelcome_CloseFromNext(object sender, PageEventArgs e) {
            if(rbExport.Checked) {
                headerSelectLocation.Title = Properties.Resources.ExportTitle;
                headerSelectLocation.Description = Properties.Resources.ExportSelectLocationDescription;
                headerSelectLocation.Image = Properties.Resources.Export1;
                lblSelectLocation.Text = Properties.Resources.ExportSelectLocation;
                e.Page = wizardPageSelectLocation;
            }
            else if(rbImportFromFile.Checked) {
                headerSelectLocation.Title = Properties.Resources.ImportFromFileTitle;
                headerSelectLocation.Description = Properties.Resources.ImportFromFileSelectLocationDescription;
                headerSelectLocation.Image = Properties.Resources.Import1;
                lblSelectLocation.Text = Properties.Resources.ImportFromFileSelectLocation;
                e.Page = wizardPageSelectLocation;
            }
            else if(rbImportFromAnotherInstance.Checked) {
                headerSelectLocation.Title = Properties.Resources.ImportFromAnotherInstanceTitle;
                headerSelectLocation.Description = Properties.Resources.ImportFromAnotherInstanceSelectLocationDescription;
                headerSelectLocation.Image = Properties.Resources.Import1;
                lblSelectLocation.Text = Properties.Resources.ImportFromAnotherInstanceSelectLocation;
                e.Page = wizardPageSelectLocation;
            }
            else if(rbImportFactorySettings.Checked) {
                headerStatus.Title = Properties.Resources.ImportFromFacorySettingsTitle;
                headerStatus.Description = Properties.Resources.ImportFromFacorySettingsStatusDescriptions;
                headerStatus.Image = Properties.Resources.Import1;

                e.Page = wizardPageStatus;
            }
        }

        private void wizardPageSelectLocation_CloseFromBack(object sender, PageEventArgs e) {
            e.Page = wizardPageWelcome;
        }

        /// <summary>
        /// The wizard stays on this page when validation fails. Export builds the plain skeleton at
        /// once, because there is no source to match against. Imports start the asynchronous tree
        /// build against the chosen file or folder.
        /// </summary>
        private void wizardPageSelectLocation_CloseFromNext(object sender, PageEventArgs e) {
            if(!ValidateSelectLocationPage()) {
                e.Page = wizardPageSelectLocation;
                return;
            }
            if(rbExport.Checked) {
                headerConfigurations.Title = Properties.Resources.ExportTitle;
                headerConfigurations.Description = Properties.Resources.ExportConfigurationsDescription;
                headerConfigurations.Image = Properties.Resources.Export1;
                lblConfigurations.Text = Properties.Resources.ExportConfigurations;
                e.Page = wizardPageConfigurations;
                BuildStandardTree(true);
            }
            else if(rbImportFromFile.Checked) {
                headerConfigurations.Title = Properties.Resources.ImportFromFileTitle;
                headerConfigurations.Description = Properties.Resources.ImportFromFileConfigurationsDescription;
                headerConfigurations.Image = Properties.Resources.Import1;
                lblConfigurations.Text = Properties.Resources.ImportFromFileConfigurations;
                e.Page = wizardPageConfigurations;
                LoadImportConfigurations((int)ImportTask.ImportFromFile);
            }
            else if(rbImportFromAnotherInstance.Checked) {
                headerConfigurations.Title = Properties.Resources.ImportFromAnotherInstanceTitle;
                headerConfigurations.Description = Properties.Resources.ImportFromAnotherInstanceStatusDescriptions;
                headerConfigurations.Image = Properties.Resources.Import1;
                lblConfigurations.Text = Properties.Resources.ImportFromFileConfigurations;
                e.Page = wizardPageConfigurations;
                LoadImportConfigurations((int)ImportTask.ImportFromAnotherInstance);
            }
        }

        /// <summary>
        /// Puts the caret in the path box each time the page is entered with Next.
        /// </summary>
        private void wizardPageSelectLocation_ShowFromNext(object sender, EventArgs e) {
            edSelectLocation.Focus();
        }

        /// <summary>
        /// Requests a stop of the tree build. UpdateStandardTree sees CancellationPending and
        /// returns, and the completed handler still removes the partial list and shows the tree.
        /// </summary>
        private void wizardPageConfigurations_CloseFromBack(object sender, PageEventArgs e) {
            backgroundWorkerBuildTree.CancelAsync();
            e.Page = wizardPageSelectLocation;
        }

        /// <summary>
        /// Only moves on when at least one node is checked. Both import modes use the file-import
        /// header text here.
        /// </summary>
        private void wizardPageConfigurations_CloseFromNext(object sender, PageEventArgs e) {
            if(!ValidateConfigurationsPage()) {
                e.Page = wizardPageConfigurations;
                return;
            }
            if(rbExport.Checked) {
                headerStatus.Title = Properties.Resources.ExportTitle;
                headerStatus.Description = Properties.Resources.ExportStatusDescription;
                headerStatus.Image = Properties.Resources.Export1;
                e.Page = wizardPageStatus;
            }
            else if(rbImportFromFile.Checked) {
                headerStatus.Title = Properties.Resources.ImportFromFileTitle;
                headerStatus.Description = Properties.Resources.ImportFromFileStatusDescription;
                headerStatus.Image = Properties.Resources.Import1;
                e.Page = wizardPageStatus;
            }
            else if(rbImportFromAnotherInstance.Checked) {
                headerStatus.Title = Properties.Resources.ImportFromFileTitle;
                headerStatus.Description = Properties.Resources.ImportFromFileStatusDescription;
                headerStatus.Image = Properties.Resources.Import1;
                e.Page = wizardPageStatus;
            }
        }

        /// <summary>
        /// Factory settings skipped the middle pages, so Back returns to the welcome page. The
        /// other modes go back to the tree.
        /// </summary>
        private void wizardPageStatus_CloseFromBack(object sender, PageEventArgs e) {
            if(rbExport.Checked) {
                e.Page = wizardPageConfigurations;
            }
            else if(rbImportFromFile.Checked) {
                e.Page = wizardPageConfigurations;
            }
            else if(rbImportFromAnotherInstance.Checked) {
                e.Page = wizardPageConfigurations;
            }
            else if(rbImportFactorySettings.Checked) {
                e.Page = wizardPageWelcome;
            }
        }

        /// <summary>
        /// Disables Back, Cancel and Next so the run cannot be interrupted. For imports, it asks
        /// idComputers and idMonitor to stop their jobs timers before the worker starts.
        /// backgroundWorker_RunWorkerCompleted restarts them.
        /// </summary>
        private void wizardPageStatus_ShowFromNext(object sender, EventArgs e) {
            wizard.BackEnabled = false;
            wizard.CancelEnabled = false;
            wizard.NextEnabled = false;
            if (rbImportFactorySettings.Checked || rbImportFromAnotherInstance.Checked || rbImportFromFile.Checked)
            {
                Framework.SendRequest("idImportExport", "idComputers", "stopJobsTimer", false, null);
                Framework.SendRequest("idImportExport", "idMonitor", "stopJobsTimer", false, null);
            }
            backgroundWorker.RunWorkerAsync();
            if(rbImportFactorySettings.Checked)  {
                headerSelectLocation.Title = Properties.Resources.ImportFromFacorySettingsTitle;
                headerSelectLocation.Description = Properties.Resources.ImportFromFacorySettingsStatusDescriptions;
                headerSelectLocation.Image = Properties.Resources.Import1;
            }
        }
        #endregion

        #region 6. Controls

        /// <summary>
        /// Opens the dialog that fits the mode. Cancelling leaves the typed path unchanged. Factory
        /// mode has no location page, so it has no branch here.
        /// </summary>
        private void btnBrowseLocation_Click(object sender, EventArgs e)
        {
            if (rbExport.Checked)
            {
                if(saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    edSelectLocation.Text = saveFileDialog.FileName;
                }
            }
            else if (rbImportFromFile.Checked)
            {
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    edSelectLocation.Text = openFileDialog.FileName;
                }
            }
            else if (rbImportFromAnotherInstance.Checked)
            {
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    edSelectLocation.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Loads real children only when the node's sole child is the placeholder. Later expansions
        /// keep the nodes already loaded.
        /// </summary>
        private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e) {
            if(e.Node.Nodes != null && e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text == dummyNodeText) {
                e.Node.Nodes.Clear();
                LoadConfigurationNodes(e.Node);
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e) {
            CheckAll(true);
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            CheckAll(false);
        }
        #endregion

        #region 7. Background worker

        /// <summary>
        /// Payload passed as UserState on every ReportProgress call, so the progress handler can
        /// cast it. An empty message means the status text stays as it is.
        /// </summary>
        private class StatusNotification {
            private string message;
            public StatusNotification(string message) {
                Message = message;
            }
            public string Message { get{ return message; } set{ message = value; } }
        }

        /// <summary>
        /// Runs on the worker thread and reads the radio buttons to pick the operation. Imports set
        /// action and applyToAll before DoImport, so the confirmation callback starts fresh each
        /// run. Factory settings load from DataFolder + "\FactorySettings\defaultSettings.esmbkp".
        /// The bool result drives the message in the completed handler.
        /// </summary>
        private void backgroundWorker_DoWork( object sender, DoWorkEventArgs e ) {
            if( rbExport.Checked ) {
                e.Result = DoExport( edSelectLocation.Text.Trim() );
                EventsManagerAudit.AuditOperation.LogInfo("Import Export Configuration : Export configuration");
            }
            else if( rbImportFromFile.Checked ) {
                applyToAll = false;
                action = ActionType.Merge;
                e.Result = DoImport( edSelectLocation.Text.Trim(), (int)ImportTask.ImportFromFile );
                EventsManagerAudit.AuditOperation.LogInfo("Import Export Configuration : Import from file");
            }
            else if( rbImportFromAnotherInstance.Checked ) {
                applyToAll = false;
                action = ActionType.Merge;
                e.Result = DoImport( edSelectLocation.Text.Trim(), (int)ImportTask.ImportFromAnotherInstance );
                EventsManagerAudit.AuditOperation.LogInfo("Import Export Configuration : Import from another instance");
            }
            else if( rbImportFactorySettings.Checked ) {
                applyToAll = true;
                action = ActionType.Overwrite;
                e.Result = DoImport( globals.DataFolder + @"\FactorySettings\defaultSettings.esmbkp", (int)ImportTask.ImportFactorySettings );
                EventsManagerAudit.AuditOperation.LogInfo("Import Export Configuration : Import Factory settings");
            }
        }

        /// <summary>
        /// Runs on the UI thread. It fills the bar, restarts the jobs timers paused for imports,
        /// and reports success only when the result is the bool true. The dialog then closes with
        /// DialogResult.OK whatever the outcome.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e ) {
            progressBarStatus.Value = 100;

            if (rbImportFactorySettings.Checked || rbImportFromAnotherInstance.Checked || rbImportFromFile.Checked)
            {
                Framework.SendRequest("idImportExport", "idComputers", "startJobsTimer", false, null);
                Framework.SendRequest("idImportExport", "idMonitor", "startJobsTimer", false, null);
            }

            if( e.Result is bool && (bool)e.Result ) {
                if(rbExport.Checked) {
                    MsgBox.Show(this, Properties.Resources.ConfigurationsExported, MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                else {
                    MsgBox.Show(this, Properties.Resources.ConfigurationsImported, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else {
                if(rbExport.Checked)  {
                    MsgBox.Show(this, Properties.Resources.ErrorExport, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                }
                else {
                    MsgBox.Show(this, Properties.Resources.ErrorImport, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Logs every message but shows only non-empty ones, and caps the bar at 100.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            StatusNotification notification = e.UserState as StatusNotification;
            LANDETROLog.LogInfo(notification.Message);
            if(notification.Message.Length > 0) {
                lblStatus.Text = notification.Message;
            }
            progressBarStatus.Value = Math.Min(e.ProgressPercentage, 100);
            statusProgress = e.ProgressPercentage;
        }
        #endregion

        #region 8. Background worker build tree

        /// <summary>
        /// The argument is the ImportTask value passed as an int by LoadImportConfigurations. The
        /// list of nodes to remove travels back as the result.
        /// </summary>
        private void backgroundWorkerBuildTree_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = BuildImportConfigurationsTree((int)e.Argument);
        }

        /// <summary>
        /// Back on the UI thread. It deletes the nodes that matched nothing in the source, checks
        /// every root so all matched sections start selected, and shows the tree again.
        /// </summary>
        private void backgroundWorkerBuildTree_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RemoveNodes(e.Result as List<TreeNode>);
            CheckAll(true);
            DisableForBuildingTree(false);
        }

        #endregion

        #region 9. Event handlers

        /// <summary>
        /// Raised through Invoke from DoImportConfigurations when the database update fails. It
        /// only warns; the import still counts as done.
        /// </summary>
        private void OnChangeDatabaseError(object sender, EventArgs e) {
            MsgBox.Show(this, Properties.Resources.ErrorUpdateDatabase, MessageBoxButtons.OK, MessageBoxIcon.Warning );
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private CommonUtils.Wizard.Wizard wizard;
        private CommonUtils.Wizard.WizardPage wizardPageWelcome;
        private CommonUtils.Wizard.Header headerWelcome;
        private System.Windows.Forms.Label lblImportFactorySettingsDescription;
        private System.Windows.Forms.RadioButton rbImportFactorySettings;
        private System.Windows.Forms.Label lblImportFromAnotherInstanceDescription;
        private System.Windows.Forms.RadioButton rbImportFromAnotherInstance;
        private System.Windows.Forms.Label lblExportFromFileDescription;
        private System.Windows.Forms.RadioButton rbImportFromFile;
        private System.Windows.Forms.Label lblExportDescription;
        private System.Windows.Forms.RadioButton rbExport;
        private System.Windows.Forms.Label lblQuestion;
        private CommonUtils.Wizard.WizardPage wizardPageSelectLocation;
        private System.Windows.Forms.Button btnBrowseLocation;
        private System.Windows.Forms.TextBox edSelectLocation;
        private System.Windows.Forms.Label lblSelectLocation;
        private CommonUtils.Wizard.Header headerSelectLocation;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private CommonUtils.Wizard.WizardPage wizardPageConfigurations;
        private System.Windows.Forms.Label lblConfigurations;
        private CommonUtils.Wizard.Header headerConfigurations;
        /// <summary>
        /// Checkable tree of configuration sections. Its node tags hold the DObj or
        /// List&lt;DObj&gt; values that the import, export and validation walks read.
        /// </summary>
        private CommonUtils.CheckTreeView treeView;
        private System.Windows.Forms.Button btnClearAll;
        private System.Windows.Forms.Button btnSelectAll;
        private CommonUtils.Wizard.WizardPage wizardPageStatus;
        private System.Windows.Forms.Label lblStatus;
        private CommonUtils.Wizard.Header headerStatus;
        private System.Windows.Forms.ProgressBar progressBarStatus;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ImageList imageListStates;
        /// <summary>
        /// Runs the export or import from the status page. It reports progress and supports
        /// cancellation.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        /// <summary>
        /// Matches the tree against the import source. It has no progress reporting and supports
        /// cancellation.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerBuildTree;
        private System.Windows.Forms.TreeView treeViewBuildingTree;

        /// <summary>
        /// Disposes the components container, which owns both image lists, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and wires the controls. The image list's order defines the numeric icon indexes
        /// used by the tree code, and the state list defines the unchecked, checked and
        /// intermediate glyphs. It hooks up the page and worker events, orders the pages welcome,
        /// location, configurations and status, and makes Export the default choice.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DImportExportWizard));
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.imageListStates = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerBuildTree = new System.ComponentModel.BackgroundWorker();
            this.wizard = new CommonUtils.Wizard.Wizard();
            this.wizardPageStatus = new CommonUtils.Wizard.WizardPage();
            this.progressBarStatus = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.headerStatus = new CommonUtils.Wizard.Header();
            this.wizardPageConfigurations = new CommonUtils.Wizard.WizardPage();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.lblConfigurations = new System.Windows.Forms.Label();
            this.headerConfigurations = new CommonUtils.Wizard.Header();
            this.treeView = new CommonUtils.CheckTreeView();
            this.treeViewBuildingTree = new System.Windows.Forms.TreeView();
            this.wizardPageSelectLocation = new CommonUtils.Wizard.WizardPage();
            this.btnBrowseLocation = new System.Windows.Forms.Button();
            this.edSelectLocation = new System.Windows.Forms.TextBox();
            this.lblSelectLocation = new System.Windows.Forms.Label();
            this.headerSelectLocation = new CommonUtils.Wizard.Header();
            this.wizardPageWelcome = new CommonUtils.Wizard.WizardPage();
            this.lblImportFactorySettingsDescription = new System.Windows.Forms.Label();
            this.rbImportFactorySettings = new System.Windows.Forms.RadioButton();
            this.lblImportFromAnotherInstanceDescription = new System.Windows.Forms.Label();
            this.rbImportFromAnotherInstance = new System.Windows.Forms.RadioButton();
            this.lblExportFromFileDescription = new System.Windows.Forms.Label();
            this.rbImportFromFile = new System.Windows.Forms.RadioButton();
            this.lblExportDescription = new System.Windows.Forms.Label();
            this.rbExport = new System.Windows.Forms.RadioButton();
            this.lblQuestion = new System.Windows.Forms.Label();
            this.headerWelcome = new CommonUtils.Wizard.Header();
            this.wizard.SuspendLayout();
            this.wizardPageStatus.SuspendLayout();
            this.wizardPageConfigurations.SuspendLayout();
            this.wizardPageSelectLocation.SuspendLayout();
            this.wizardPageWelcome.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "esmbkp";
            this.saveFileDialog.FileName = "configurationsBkp.esmbkp";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "ComputerGroup16.ico");
            this.imageList.Images.SetKeyName(1, "icoProfiles.ico");
            this.imageList.Images.SetKeyName(2, "EventLog16.ico");
            this.imageList.Images.SetKeyName(3, "icoConfiguration.ico");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "Options16.ico");
            this.imageList.Images.SetKeyName(11, "EventLogFilter16.ico");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Logging16.ico");
            this.imageList.Images.SetKeyName(19, "UsersAndGroups16.ico");
            this.imageList.Images.SetKeyName(20, "AlertingOptions16.ico");
            this.imageList.Images.SetKeyName(21, "Database16.ico");
            this.imageList.Images.SetKeyName(22, "ColorFilter16.ico");
            this.imageList.Images.SetKeyName(23, "Groups16.ico");
            this.imageList.Images.SetKeyName(24, "User16.ico");
            // 
            // folderBrowserDialog
            // 
            resources.ApplyResources(this.folderBrowserDialog, "folderBrowserDialog");
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.DesktopDirectory;
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // imageListStates
            // 
            this.imageListStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStates.ImageStream")));
            this.imageListStates.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStates.Images.SetKeyName(0, "stateUnchecked.ico");
            this.imageListStates.Images.SetKeyName(1, "stateChecked.ico");
            this.imageListStates.Images.SetKeyName(2, "stateIntermediar.ico");
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            // 
            // backgroundWorkerBuildTree
            // 
            this.backgroundWorkerBuildTree.WorkerSupportsCancellation = true;
            this.backgroundWorkerBuildTree.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerBuildTree_DoWork);
            this.backgroundWorkerBuildTree.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerBuildTree_RunWorkerCompleted);
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.wizardPageWelcome);
            this.wizard.Controls.Add(this.wizardPageSelectLocation);
            this.wizard.Controls.Add(this.wizardPageStatus);
            this.wizard.Controls.Add(this.wizardPageConfigurations);
            resources.ApplyResources(this.wizard, "wizard");
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new CommonUtils.Wizard.WizardPage[] {
                this.wizardPageWelcome,
                this.wizardPageSelectLocation,
                this.wizardPageConfigurations,
                this.wizardPageStatus});
            // 
            // wizardPageStatus
            // 
            this.wizardPageStatus.Controls.Add(this.progressBarStatus);
            this.wizardPageStatus.Controls.Add(this.lblStatus);
            this.wizardPageStatus.Controls.Add(this.headerStatus);
            resources.ApplyResources(this.wizardPageStatus, "wizardPageStatus");
            this.wizardPageStatus.IsFinishPage = true;
            this.wizardPageStatus.Name = "wizardPageStatus";
            this.wizardPageStatus.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageStatus_CloseFromBack);
            this.wizardPageStatus.ShowFromNext += new System.EventHandler(this.wizardPageStatus_ShowFromNext);
            // 
            // progressBarStatus
            // 
            resources.ApplyResources(this.progressBarStatus, "progressBarStatus");
            this.progressBarStatus.Name = "progressBarStatus";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // headerStatus
            // 
            this.headerStatus.BackColor = System.Drawing.SystemColors.Control;
            this.headerStatus.CausesValidation = false;
            resources.ApplyResources(this.headerStatus, "headerStatus");
            this.headerStatus.Image = Properties.Resources.Import1;
            this.headerStatus.Name = "headerStatus";
            // 
            // wizardPageConfigurations
            // 
            this.wizardPageConfigurations.Controls.Add(this.btnClearAll);
            this.wizardPageConfigurations.Controls.Add(this.btnSelectAll);
            this.wizardPageConfigurations.Controls.Add(this.lblConfigurations);
            this.wizardPageConfigurations.Controls.Add(this.headerConfigurations);
            this.wizardPageConfigurations.Controls.Add(this.treeView);
            this.wizardPageConfigurations.Controls.Add(this.treeViewBuildingTree);
            resources.ApplyResources(this.wizardPageConfigurations, "wizardPageConfigurations");
            this.wizardPageConfigurations.IsFinishPage = false;
            this.wizardPageConfigurations.Name = "wizardPageConfigurations";
            this.wizardPageConfigurations.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageConfigurations_CloseFromNext);
            this.wizardPageConfigurations.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageConfigurations_CloseFromBack);
            // 
            // btnClearAll
            // 
            resources.ApplyResources(this.btnClearAll, "btnClearAll");
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // lblConfigurations
            // 
            resources.ApplyResources(this.lblConfigurations, "lblConfigurations");
            this.lblConfigurations.Name = "lblConfigurations";
            // 
            // headerConfigurations
            // 
            this.headerConfigurations.BackColor = System.Drawing.SystemColors.Control;
            this.headerConfigurations.CausesValidation = false;
            resources.ApplyResources(this.headerConfigurations, "headerConfigurations");
            this.headerConfigurations.Image = Properties.Resources.Export1;
            this.headerConfigurations.Name = "headerConfigurations";
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.ImageList = this.imageList;
            this.treeView.Name = "treeView";
            this.treeView.StateImageList = this.imageListStates;
            this.treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeExpand);
            // 
            // treeViewBuildingTree
            // 
            resources.ApplyResources(this.treeViewBuildingTree, "treeViewBuildingTree");
            this.treeViewBuildingTree.Name = "treeViewBuildingTree";
            this.treeViewBuildingTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
                ((System.Windows.Forms.TreeNode)(resources.GetObject("treeViewBuildingTree.Nodes")))});
            // 
            // wizardPageSelectLocation
            // 
            this.wizardPageSelectLocation.Controls.Add(this.btnBrowseLocation);
            this.wizardPageSelectLocation.Controls.Add(this.edSelectLocation);
            this.wizardPageSelectLocation.Controls.Add(this.lblSelectLocation);
            this.wizardPageSelectLocation.Controls.Add(this.headerSelectLocation);
            resources.ApplyResources(this.wizardPageSelectLocation, "wizardPageSelectLocation");
            this.wizardPageSelectLocation.IsFinishPage = false;
            this.wizardPageSelectLocation.Name = "wizardPageSelectLocation";
            this.wizardPageSelectLocation.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageSelectLocation_CloseFromNext);
            this.wizardPageSelectLocation.CloseFromBack += new CommonUtils.Wizard.PageEventHandler(this.wizardPageSelectLocation_CloseFromBack);
            this.wizardPageSelectLocation.ShowFromNext += new System.EventHandler(this.wizardPageSelectLocation_ShowFromNext);
            // 
            // btnBrowseLocation
            // 
            resources.ApplyResources(this.btnBrowseLocation, "btnBrowseLocation");
            this.btnBrowseLocation.Name = "btnBrowseLocation";
            this.btnBrowseLocation.UseVisualStyleBackColor = true;
            this.btnBrowseLocation.Click += new System.EventHandler(this.btnBrowseLocation_Click);
            // 
            // edSelectLocation
            // 
            resources.ApplyResources(this.edSelectLocation, "edSelectLocation");
            this.edSelectLocation.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.edSelectLocation.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.edSelectLocation.Name = "edSelectLocation";
            // 
            // lblSelectLocation
            // 
            resources.ApplyResources(this.lblSelectLocation, "lblSelectLocation");
            this.lblSelectLocation.Name = "lblSelectLocation";
            // 
            // headerSelectLocation
            // 
            this.headerSelectLocation.BackColor = System.Drawing.SystemColors.Control;
            this.headerSelectLocation.CausesValidation = false;
            resources.ApplyResources(this.headerSelectLocation, "headerSelectLocation");
            this.headerSelectLocation.Image = Properties.Resources.Export1;
            this.headerSelectLocation.Name = "headerSelectLocation";
            // 
            // wizardPageWelcome
            // 
            this.wizardPageWelcome.Controls.Add(this.lblImportFactorySettingsDescription);
            this.wizardPageWelcome.Controls.Add(this.rbImportFactorySettings);
            this.wizardPageWelcome.Controls.Add(this.lblImportFromAnotherInstanceDescription);
            this.wizardPageWelcome.Controls.Add(this.rbImportFromAnotherInstance);
            this.wizardPageWelcome.Controls.Add(this.lblExportFromFileDescription);
            this.wizardPageWelcome.Controls.Add(this.rbImportFromFile);
            this.wizardPageWelcome.Controls.Add(this.lblExportDescription);
            this.wizardPageWelcome.Controls.Add(this.rbExport);
            this.wizardPageWelcome.Controls.Add(this.lblQuestion);
            this.wizardPageWelcome.Controls.Add(this.headerWelcome);
            resources.ApplyResources(this.wizardPageWelcome, "wizardPageWelcome");
            this.wizardPageWelcome.IsFinishPage = false;
            this.wizardPageWelcome.Name = "wizardPageWelcome";
            this.wizardPageWelcome.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageWelcome_CloseFromNext);
            // 
            // lblImportFactorySettingsDescription
            // 
            resources.ApplyResources(this.lblImportFactorySettingsDescription, "lblImportFactorySettingsDescription");
            this.lblImportFactorySettingsDescription.Name = "lblImportFactorySettingsDescription";
            // 
            // rbImportFactorySettings
            // 
            resources.ApplyResources(this.rbImportFactorySettings, "rbImportFactorySettings");
            this.rbImportFactorySettings.Name = "rbImportFactorySettings";
            this.rbImportFactorySettings.UseVisualStyleBackColor = true;
            // 
            // lblImportFromAnotherInstanceDescription
            // 
            resources.ApplyResources(this.lblImportFromAnotherInstanceDescription, "lblImportFromAnotherInstanceDescription");
            this.lblImportFromAnotherInstanceDescription.Name = "lblImportFromAnotherInstanceDescription";
            // 
            // rbImportFromAnotherInstance
            // 
            resources.ApplyResources(this.rbImportFromAnotherInstance, "rbImportFromAnotherInstance");
            this.rbImportFromAnotherInstance.Name = "rbImportFromAnotherInstance";
            this.rbImportFromAnotherInstance.UseVisualStyleBackColor = true;
            // 
            // lblExportFromFileDescription
            // 
            resources.ApplyResources(this.lblExportFromFileDescription, "lblExportFromFileDescription");
            this.lblExportFromFileDescription.Name = "lblExportFromFileDescription";
            // 
            // rbImportFromFile
            // 
            resources.ApplyResources(this.rbImportFromFile, "rbImportFromFile");
            this.rbImportFromFile.Name = "rbImportFromFile";
            this.rbImportFromFile.UseVisualStyleBackColor = true;
            // 
            // lblExportDescription
            // 
            resources.ApplyResources(this.lblExportDescription, "lblExportDescription");
            this.lblExportDescription.Name = "lblExportDescription";
            // 
            // rbExport
            // 
            resources.ApplyResources(this.rbExport, "rbExport");
            this.rbExport.Checked = true;
            this.rbExport.Name = "rbExport";
            this.rbExport.TabStop = true;
            this.rbExport.UseVisualStyleBackColor = true;
            // 
            // lblQuestion
            // 
            resources.ApplyResources(this.lblQuestion, "lblQuestion");
            this.lblQuestion.Name = "lblQuestion";
            // 
            // headerWelcome
            // 
            this.headerWelcome.BackColor = System.Drawing.SystemColors.Control;
            this.headerWelcome.CausesValidation = false;
            resources.ApplyResources(this.headerWelcome, "headerWelcome");
            this.headerWelcome.Image = Properties.Resources.Export1;
            this.headerWelcome.Name = "headerWelcome";
            // 
            // DImportExportWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DImportExportWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DImportExportWizard_Load);
            this.wizard.ResumeLayout(false);
            this.wizardPageStatus.ResumeLayout(false);
            this.wizardPageConfigurations.ResumeLayout(false);
            this.wizardPageConfigurations.PerformLayout();
            this.wizardPageSelectLocation.ResumeLayout(false);
            this.wizardPageSelectLocation.PerformLayout();
            this.wizardPageWelcome.ResumeLayout(false);
            this.wizardPageWelcome.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
