/*
 * Shows profile folders as top-level nodes and their profiles as child nodes, with a three-state
 * check mark kept in each node's StateImageIndex rather than in the native checkbox. LoadProfiles
 * reads folders and profiles from ProfilesManager, optionally keeps only one profile type, drops
 * folders left empty and sorts through the shared NodeSorter. Check states change through clicks
 * on the state image, the context menu's check-all and uncheck-all items, or the ProfilesList
 * setter, and each of these paths recomputes or pushes down the folder state. ProfilesList reads
 * back the Ids of the checked profiles, and the context menu also switches the sort order and
 * expands or collapses the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarreNo;
using selmcrmi.ProfilesSettings;
using ProfilesSettings = selmcrmi.ProfilesSettings;

namespace Computers
{
    internal class ProfilesTree : TreeView
    {
        private ContextMenuStrip contextMenuStrip;
        private IContainer components;
        private ToolStripMenuItem menuSortByName;
        private ToolStripMenuItem menuSortByPriority;
        private ToolStripMenuItem menuExpandAll;
        private ToolStripMenuItem menuCollapseAll;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuCheckAll;
        private ToolStripMenuItem menuUncheckAll;
        private ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Indices into the state image list; code throughout decides whether a node is checked by
        /// comparing StateImageIndex with these values, not by reading Checked.
        /// </summary>
        private int uncheckedImageIndex = 0;
        private int checkedImageIndex = 1;
        private int middleCheckImageIndex = 2;
        /// <summary>
        /// Index into the ordinary image list used for folder nodes; it shares the value 0 with
        /// uncheckedImageIndex but refers to a different list.
        /// </summary>
        private int folderImageIndex = 0;
        /// <summary>
        /// Shared by LoadProfiles and the sort menu items; false means the tree starts sorted by
        /// priority.
        /// </summary>
        private NodeSorter nodeSorter = new NodeSorter(false);

        public ProfilesTree()
        {
            this.InitializeComponent();

            // The renderer and the context menu are attached only when DesignMode is false.
            if (this.DesignMode)
                return;

            contextMenuStrip.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
            this.ContextMenuStrip = contextMenuStrip;
        }

        public void RefreshProfiles()
        {
            Nodes.Clear();
            LoadProfiles();
        }

        public void RefreshProfiles(ProfilesSettings.ProfileType type)
        {
            // Unlike the parameterless overload, this one leaves the tree empty in design mode.
            Nodes.Clear();
            if (DesignMode)
                return;

            // The enum is cast to int so it can share LoadProfiles with the -1 value that means no
            // filter.
            LoadProfiles((int)type);
        }

        public List<Guid> ProfilesList
        {
            get
            {
                // Returns null rather than an empty list in design mode.
                if (DesignMode)
                    return null;

                List<Guid> profiles = new List<Guid>();
                foreach (TreeNode parentNode in Nodes)
                {
                    foreach (TreeNode childNode in parentNode.Nodes)
                    {
                        // Only child nodes are read, so the Ids come from profiles alone and a
                        // folder's own state is ignored.
                        if (childNode.StateImageIndex == checkedImageIndex)
                            profiles.Add((childNode.Tag as ProfilesSettings.Profile).Id);
                    }
                }

                return profiles;
            }
            set
            {
                // A null value leaves every current check state unchanged.
                if (value == null)
                    return;

                foreach (TreeNode parentNode in Nodes)
                {
                    bool allChecked = true;
                    bool allUnchecked = true;
                    foreach (TreeNode childNode in parentNode.Nodes)
                    {
                        Guid profileId = (childNode.Tag as ProfilesSettings.Profile).Id;
                        // Each child does a linear search of value, so the cost grows with both
                        // the tree size and the list length.
                        if (value.IndexOf(profileId) >= 0)
                        {
                            childNode.StateImageIndex = checkedImageIndex;
                            childNode.Checked = true;
                            allUnchecked = false;
                        }
                        else
                        {
                            childNode.StateImageIndex = uncheckedImageIndex;
                            childNode.Checked = false;
                            allChecked = false;
                        }
                    }

                    // Update the parent node state
                    parentNode.StateImageIndex = allUnchecked ? uncheckedImageIndex :
                        allChecked ? checkedImageIndex : middleCheckImageIndex;
                }

                Refresh();
            }
        }

        /// <summary>
        /// Greys the background when the tree is disabled and restores the window colour when it is
        /// enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                if (base.Enabled)
                {
                    BackColor = SystemColors.Window;
                }
                else
                {
                    BackColor = SystemColors.Control;
                }
            }
        }
        #region Private Methods

        private void LoadProfiles()
        {
            // Passing -1 loads profiles of every type.
            LoadProfiles(-1);
        }

        private void LoadProfiles(int type)
        {
            Nodes.Clear();
            // Assigned before nodes are added so the Sort call below orders them with nodeSorter.
            TreeViewNodeSorter = nodeSorter;

            try
            {
                // Any exception from loading is logged and swallowed, which can leave the tree
                // partly filled.
                ProfilesManager profileManager = new ProfilesManager();
                List<ProfileFolder> profileFolders = profileManager.GetProfileFolders();
                foreach (ProfileFolder profileFolder in profileFolders)
                {
                    TreeNode parentNode = Nodes.Add(profileFolder.Name);
                    parentNode.ImageIndex = folderImageIndex;
                    parentNode.SelectedImageIndex = folderImageIndex;
                    parentNode.StateImageIndex = uncheckedImageIndex;
                    parentNode.Checked = false;
                    // The ProfileFolder tag lets NodeSorter tell folder nodes from profile nodes.
                    parentNode.Tag = profileFolder;

                    List<Profile> profiles = profileManager.GetProfiles(profileFolder.Id);
                    foreach (Profile profile in profiles)
                    {
                        // With type -1 every profile is added; otherwise only profiles whose Type,
                        // cast to int, equals type.
                        if (type == -1 || type == (int)profile.Type)
                        {
                            TreeNode childNode = parentNode.Nodes.Add(profile.Name);
                            childNode.ImageIndex = GetProfileImageIndex(profile);
                            childNode.SelectedImageIndex = childNode.ImageIndex;
                            childNode.StateImageIndex = uncheckedImageIndex;
                            childNode.Checked = false;
                            childNode.Tag = profile;
                            childNode.ToolTipText = profile.Description;
                        }
                    }
                }

                // Walking backwards keeps the indices still to be visited valid after each
                // RemoveAt; this drops folders whose profiles were all filtered out.
                for (int i = Nodes.Count - 1; i >= 0; i--)
                {
                    if (Nodes[i].Nodes.Count == 0)
                    {
                        Nodes.RemoveAt(i);
                    }
                }

                Sort();
            }
            catch (Exception ex)
            {
                GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.Error, "Failed to load the profiles: " + ex.Message);
            }
        }

        private int GetProfileImageIndex(Profile profile)
        {
            // Profile types not listed here get -1.
            switch (profile.Type)
            {
                case ProfilesSettings.ProfileType.Scanning:
                    return 1;
                case ProfilesSettings.ProfileType.CleanupBackup:
                    return 2;
                case ProfilesSettings.ProfileType.FileRead:
                    return 3;
            }

            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            TreeViewHitTestInfo info = HitTest(e.X, e.Y);
            // Only a left click that lands on the state image changes a check state; other clicks
            // keep the default TreeView behaviour.
            if (e.Button == MouseButtons.Left && info.Location == TreeViewHitTestLocations.StateImage)
            {
                // If have a state icons then update their check states.
                if (info.Node.StateImageIndex == checkedImageIndex)
                {
                    info.Node.StateImageIndex = uncheckedImageIndex;
                    info.Node.Checked = false;
                }
                else
                {
                    info.Node.StateImageIndex = checkedImageIndex;
                    info.Node.Checked = true;
                }

                // The check state of the item has changed check and uncheck                
                if (info.Node.Parent == null)
                {
                    // A folder click pushes its new state down to every child.
                    foreach (TreeNode childNode in info.Node.Nodes)
                    {
                        childNode.StateImageIndex = info.Node.StateImageIndex;
                        childNode.Checked = childNode.StateImageIndex == checkedImageIndex;
                    }
                }
                else
                {
                    // A profile click recomputes its folder from all of its siblings.
                    UpdateNodeState(info.Node.Parent);
                }

                // AfterCheck is raised by hand and only for the clicked node, not for the children
                // changed above.
                OnAfterCheck(new TreeViewEventArgs(info.Node));
            }
        }

        /// <summary>
        /// Sets a folder to unchecked when none of its children is checked, to checked when none is
        /// unchecked, and to the middle state otherwise. For example, children in the states
        /// checked and unchecked clear both flags, so the folder shows the middle image. A folder
        /// with no children ends up unchecked, because hasUnchecked is tested first. Only
        /// StateImageIndex is changed; the folder's Checked value is not.
        /// </summary>
        private void UpdateNodeState(TreeNode parentNode)
        {
            // Update the check state of the parent node
            bool hasChecked = true;
            bool hasUnchecked = true;
            foreach (TreeNode childNode in parentNode.Nodes)
            {
                // A child in the middle state counts as not unchecked.
                if (childNode.StateImageIndex == uncheckedImageIndex)
                    hasChecked = false;
                else
                    hasUnchecked = false;
            }

            if (hasUnchecked)
                parentNode.StateImageIndex = uncheckedImageIndex;
            else if (hasChecked)
                parentNode.StateImageIndex = checkedImageIndex;
            else
                parentNode.StateImageIndex = middleCheckImageIndex;
        }

        #endregion

        #region Context Menu    
        /// <summary>
        /// Builds the context menu, takes each item's text and layout from the class resources and
        /// wires the click and opening handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfilesTree));
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCheckAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUncheckAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSortByName = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSortByPriority = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuExpandAll,
            this.menuCollapseAll,
            this.toolStripSeparator1,
            this.menuCheckAll,
            this.menuUncheckAll,
            this.toolStripSeparator2,
            this.menuSortByName,
            this.menuSortByPriority});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // menuExpandAll
            // 
            this.menuExpandAll.Name = "menuExpandAll";
            resources.ApplyResources(this.menuExpandAll, "menuExpandAll");
            this.menuExpandAll.Click += new System.EventHandler(this.menuExpandAll_Click);
            // 
            // menuCollapseAll
            // 
            this.menuCollapseAll.Name = "menuCollapseAll";
            resources.ApplyResources(this.menuCollapseAll, "menuCollapseAll");
            this.menuCollapseAll.Click += new System.EventHandler(this.menuCollapseAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuCheckAll
            // 
            this.menuCheckAll.Name = "menuCheckAll";
            resources.ApplyResources(this.menuCheckAll, "menuCheckAll");
            this.menuCheckAll.Click += new System.EventHandler(this.menuCheckAll_Click);
            // 
            // menuUncheckAll
            // 
            this.menuUncheckAll.Name = "menuUncheckAll";
            resources.ApplyResources(this.menuUncheckAll, "menuUncheckAll");
            this.menuUncheckAll.Click += new System.EventHandler(this.menuUncheckAll_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuSortByName
            // 
            this.menuSortByName.Name = "menuSortByName";
            resources.ApplyResources(this.menuSortByName, "menuSortByName");
            this.menuSortByName.Click += new System.EventHandler(this.menuSortByName_Click);
            // 
            // menuSortByPriority
            // 
            this.menuSortByPriority.Name = "menuSortByPriority";
            resources.ApplyResources(this.menuSortByPriority, "menuSortByPriority");
            this.menuSortByPriority.Click += new System.EventHandler(this.menuSortByPriority_Click);
            // 
            // ProfilesTree
            // 
            this.LineColor = System.Drawing.Color.Black;
            this.ShowNodeToolTips = true;
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void menuSortByPriority_Click(object sender, EventArgs e)
        {
            // Sort re-orders the whole tree with TreeViewNodeSorter, which is the same nodeSorter
            // object.
            nodeSorter.SortByName = false;
            Sort();
        }

        private void menuSortByName_Click(object sender, EventArgs e)
        {
            nodeSorter.SortByName = true;
            Sort();
        }

        private void menuCollapseAll_Click(object sender, EventArgs e)
        {
            CollapseAll();
        }

        private void menuExpandAll_Click(object sender, EventArgs e)
        {
            ExpandAll();
        }

        private void menuUncheckAll_Click(object sender, EventArgs e)
        {
            CheckAll(false);
        }

        private void menuCheckAll_Click(object sender, EventArgs e)
        {
            CheckAll(true);
        }

        /// <summary>
        /// Sets every profile and every folder to the same state and raises AfterCheck once for
        /// each node, children first and then their folder.
        /// </summary>
        private void CheckAll(bool check)
        {
            foreach (TreeNode parentNode in Nodes)
            {
                foreach (TreeNode childNode in parentNode.Nodes)
                {
                    childNode.StateImageIndex = check ? checkedImageIndex : uncheckedImageIndex;
                    childNode.Checked = check;
                    OnAfterCheck(new TreeViewEventArgs(childNode));
                }

                parentNode.StateImageIndex = check ? checkedImageIndex : uncheckedImageIndex;
                parentNode.Checked = check;
                OnAfterCheck(new TreeViewEventArgs(parentNode));
            }
        }

        /// <summary>
        /// Gives the two sort items radio-style check marks that follow nodeSorter, and disables
        /// every item while the tree has no nodes.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {          
            menuSortByName.Checked = nodeSorter.SortByName;
            menuSortByPriority.Checked = !nodeSorter.SortByName;            
            menuSortByName.Enabled = Nodes.Count > 0;
            menuSortByPriority.Enabled = Nodes.Count > 0;
            menuCheckAll.Enabled = Nodes.Count > 0;
            menuUncheckAll.Enabled = Nodes.Count > 0;
            menuExpandAll.Enabled = Nodes.Count > 0;
            menuCollapseAll.Enabled = Nodes.Count > 0;
        }

        #endregion

        /// <summary>
        /// Orders folders against folders and profiles against profiles, either by name ignoring
        /// case or by ascending priority. For example, priorities 3 and 5 compare as -1, so the
        /// priority 3 node comes first. Pairs with mixed or other tags compare as equal.
        /// </summary>
        public class NodeSorter : System.Collections.IComparer
        {
            private bool sortByName;
            public bool SortByName
            {
                get
                {
                    return sortByName;
                }
                set
                {
                    sortByName = value;
                }
            }

            public NodeSorter(bool sortByName)
            {
                this.sortByName = sortByName;
            }

            public int Compare(object x, object y)
            {
                TreeNode tx = x as TreeNode;
                TreeNode ty = y as TreeNode;
                // Compare the folders
                if (tx.Tag is ProfileFolder && ty.Tag is ProfileFolder)
                {
                    ProfileFolder folderX = tx.Tag as ProfileFolder;
                    ProfileFolder folderY = ty.Tag as ProfileFolder;
                    if (sortByName)
                    {
                        return string.Compare(folderX.Name, folderY.Name, true);
                    }
                    else
                    {
                        return folderX.Priority == folderY.Priority ? 0 : folderX.Priority > folderY.Priority ? 1 : -1;
                    }
                }
                // Compare the profiles
                else if (tx.Tag is Profile && ty.Tag is Profile)
                {
                    Profile profileX = tx.Tag as Profile;
                    Profile profileY = ty.Tag as Profile;
                    if (sortByName)
                    {
                        return string.Compare(profileX.Name, profileY.Name, true);
                    }
                    else
                    {
                        return profileX.Priority == profileY.Priority ? 0 : profileX.Priority > profileY.Priority ? 1 : -1;
                    }
                }
                else
                    return 0;
            }
        }
    }
}
