/*
 * Shows a Groups configuration page whose virtual list displays the groups held by a users
 * manager, and lets the user create, edit and delete them. OnSelect must run before any other
 * action: it creates the manager and fetches the rights policy, then LoadGroupsList fills and
 * sorts the groups list. The list view draws rows straight from that list by index, so its order,
 * its count and VirtualListSize must stay in step. Create and edit both go through one lazily
 * built properties dialog, whose SaveData callback updates the list and writes audit entries. Help
 * and FAQ paths are read lazily from an XML file the first time they are needed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ConfigGroups
{
    [CalvaTro.PagePart]
    public class GroupsPage : CalvaTro.UI.PageControl
    {
        private selmcrmi.UsersSettings.UsersManager crmiUsers;
        /// <summary>
        /// Backing store for the virtual list: row i and selected index i both refer to groups[i],
        /// in the current sort order.
        /// </summary>
        private List<selmcrmi.UsersSettings.Group> groups;
        private DGroupProperties groupProperties;
        private CommonUtils.UserRightsPolicy userRights;
        private string helpTopicGeneral;
        private string helpFile;
        private string faqLink;
        /// <summary>
        /// Index of the column the list is sorted by; left at 0, the first load sorts by name.
        /// </summary>
        private int sortColumn;
        private System.ComponentModel.IContainer components;
        private CalvaTro.UI.ActionsNavigationPanel navActions;
        private CalvaTro.UI.ActionsNavigationPanel navCommonTasks;
        private CalvaTro.UI.ActionLinkLabel actionEditGroup;
        private CalvaTro.UI.ActionLinkLabel actionCreateGroup;
        private CalvaTro.UI.ActionLinkLabel actionDeleteGroup;
        private ListView lvGroups;
        private ColumnHeader colHeaderName;
        private ColumnHeader colHeaderDescription;
        private ImageList imageListGroups;
        private ContextMenuStrip menuList;
        private ToolStripMenuItem mnuDelete;
        private ToolStripSeparator mnuListSeparator;
        private ToolStripMenuItem mnuProperties;
        private ContextMenuStrip menuTree;
        private ToolStripMenuItem mnuCreateGroup;
        private ToolStripMenuItem mnuListCreateGroup;
        private ColumnHeader colHeaderRights;
        private CalvaTro.UI.PageHeader pageHeader;
        private Panel panelMain;
        private CalvaTro.UI.ActionLinkLabel actionQuickLaunch;
        private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
        private CalvaTro.UI_Controls.ActionsNavigationPanelEx navHelp;
        private CalvaTro.UI.ActionLinkLabel actionLinkHelp;
        private CalvaTro.UI.ActionLinkLabel actionLinkFAQ;
        private bool sortAscending = true;

        public GroupsPage()
        {
            this.InitializeComponent();
            menuList.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
            menuTree.Renderer = new CalvaTro.UI.ToolStrips.ContextMenuStripRenderer();
            CommonUtils.ListViewUtils.Initialize(lvGroups, imageListGroups);
        }

        /// <summary>
        /// Built on first use and then reused. CrmiUsers is set only when it is built, so it keeps
        /// the manager that was current at that moment.
        /// </summary>
        private DGroupProperties GroupProperties
        {
            get
            {
                if (groupProperties == null)
                {
                    groupProperties = new DGroupProperties();
                    groupProperties.CrmiUsers = crmiUsers;
                    groupProperties.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(groupProperties_SaveData);
                }
                return groupProperties;
            }
        }

        private void EditGroup()
        {
            if (lvGroups.SelectedIndices.Count == 1)
            {
                // The second argument is true when the "Options.Groups" policy lacks the Write
                // flag. The group passed is the one whose list row is selected.
                GroupProperties.Initialize(false, !((userRights.GetRightPolicy("Options.Groups") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write), groups[lvGroups.SelectedIndices[0]]);
                GroupProperties.ShowDialog();
            }
        }

        private void CreateGroup()
        {
            // Same rights test as EditGroup, with no group passed, which starts a new one.
            GroupProperties.Initialize(true, !((userRights.GetRightPolicy("Options.Groups") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write), null);
            GroupProperties.ShowDialog();
        }

        private void DeleteGroups()
        {
            // The conditions short-circuit: there must be a selection, then the user must answer
            // Yes (No is the default button), and only then are the rights checked. Only the first
            // selected group is passed to CanRemoveGroup.
            if (lvGroups.SelectedIndices.Count > 0
                && CommonUtils.MsgBox.Show(Properties.Resources.DeleteGroupQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes
                && CanRemoveGroup(groups[lvGroups.SelectedIndices[0]]))
            {
                // Collects the deleted names for the three audit calls below.
                string deletedNames = "";
                foreach (int index in lvGroups.SelectedIndices)
                {
                    deletedNames = deletedNames + groups[index].Name + ", ";
                    crmiUsers.DeleteGroup(groups[index]);
                }
                // Reloads from the manager rather than removing rows locally, so the list and
                // VirtualListSize match what is left.
                LoadGroupsList();
                actionDeleteGroup.Enabled = lvGroups.SelectedIndices.Count > 0;
                actionEditGroup.Enabled = lvGroups.SelectedIndices.Count > 0;
                EventsManagerAudit.Audit.LogInfo(Properties.Resources.AuditDeleteGroup, deletedNames.Trim(",".ToCharArray()).Trim());
                EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Delete, string.Format(Properties.Resources.AuditDeleteGroup, deletedNames.Trim(",".ToCharArray()).Trim()));
                // The operation log gets commas turned into semicolons.
                EventsManagerAudit.AuditOperation.LogInfo("Groups : Delete Group - ", deletedNames.Replace(",", ";"));
            }
        }

        private void ShowLoginOptions()
        {
            this.Framework.SendRequest("idConfigGroups", "idConfigUsers", "select", false, "loginOptions");
        }

        private void groupProperties_SaveData(bool isNew, CommonUtils.PropertyPage.PropertyPageBase sender)
        {
            // DataObject is the group the dialog worked on.
            selmcrmi.UsersSettings.Group group = sender.DataObject as selmcrmi.UsersSettings.Group;
            if (isNew)
            {
                // A new group is added at the end and is not sorted in until the next load or
                // column click. VirtualListSize must grow with it, or the row would not appear.
                groups.Add(group);
                lvGroups.VirtualListSize = groups.Count;
                EventsManagerAudit.Audit.LogInfo(Properties.Resources.AuditCreateGroup, group.Name);
                EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Create, string.Format(Properties.Resources.AuditCreateGroup, group.Name));
                EventsManagerAudit.AuditOperation.LogInfo("Groups : Create group", group.Name);
            }
            else
            {
                EventsManagerAudit.AuditOperation.LogInfo("Groups : Edit group", group.Name);
                EventsManagerAudit.Audit.LogInfo(Properties.Resources.AuditUpdateGroup, group.Name);
                EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update, string.Format(Properties.Resources.AuditUpdateGroup, group.Name));
            }
            // For an edit nothing in groups is replaced; the list is only redrawn.
            lvGroups.Refresh();
        }

        public override void OnSelect()
        {
            // A fresh manager is made on every selection, so data is re-read each time the page is
            // entered.
            crmiUsers = new selmcrmi.UsersSettings.UsersManager();
            base.OnSelect();
            navActions.RefreshList();
            navCommonTasks.RefreshList();
            // Must be set before any create, edit or delete, since all of them query this policy.
            userRights = (CommonUtils.UserRightsPolicy)this.Framework.GetSharedObject("loginUserRightsPolicy");
            EventsManagerAudit.AuditOperation.LogInfo("Groups : module selected", "");
            LoadGroupsList();
        }

        public override void OnLeave()
        {
            EventsManagerAudit.AuditOperation.LogInfo("Groups : module unselected", "");
            base.OnLeave();
        }

        private void LoadGroupsList()
        {
            // Replaces the list, then sorts it by the current column and direction before the view
            // reads it.
            groups = crmiUsers.GetGroups();
            //sort by the selected column
            groups.Sort(new Comparison<selmcrmi.UsersSettings.Group>(CompareGroups));
            lvGroups.VirtualListSize = groups.Count;
            lvGroups.Refresh();
        }

        private string GetEsmAdministratorsGroupName()
        {
            return NSESMSettings.NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministratorsGroup;
        }

        private void LaunchHelp(string topicId)
        {
            // A null topic goes to Convert.ToInt32 as 0 without throwing and takes the numeric
            // path. An empty or non-digit string throws and picks the keyword overload.
            bool isNumericTopic = true;
            try
            {
                Convert.ToInt32(topicId);
            }
            catch
            {
                isNumericTopic = false;
            }
            if (isNumericTopic)
            {
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
                return;
            }
            Help.ShowHelp(this, helpFile, topicId);
        }

        private void LoadHelpTopics()
        {
            selmcrmi.GlobalConfig globalConfig = new selmcrmi.GlobalConfig();
            string helpTopicsFile = globalConfig.DataFolder + "\\toolcfg_helpTopics.xml";
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver set, the load does not fetch any external resources the file refers
            // to.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(helpTopicsFile);
                // The help file path is the home folder joined to the configured relative value.
                helpFile = globalConfig.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");
                helpTopicGeneral = GetHelpTopicValue(xmlDoc, "GroupsTopicId");
                faqLink = GetHelpTopicValue(xmlDoc, "FaqLink");
            }
            catch (Exception err)
            {
                // On failure the fields keep their old values. If they are still null, the next
                // help or FAQ click tries loading again.
                LANDETROLog.LogError(err.Message);
            }
        }

        private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
        {
            // Reads a direct child of the root HelpTopics element. If the element is missing, the
            // result is "" rather than null, so callers do not reload.
            XmlNode node = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
            if (node != null)
            {
                return node.InnerText;
            }
            return "";
        }

        private bool CanRemoveGroup(selmcrmi.UsersSettings.Group group)
        {
            if (group.Name == GetEsmAdministratorsGroupName())
            {
                CommonUtils.MsgBox.Show(Properties.Resources.CannotRemoveESMAdminGroup, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // Removal needs all three low bits of the policy set, i.e. the value masked with 7
            // must equal 7. For example, a policy of 3 fails and shows the rights message.
            if ((userRights.GetRightPolicy("Options.Groups") & 7) != 7)
            {
                CommonUtils.MsgBox.Show(Properties.Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        private void UpdateState()
        {
            actionDeleteGroup.Enabled = lvGroups.SelectedIndices.Count > 0;
            actionEditGroup.Enabled = lvGroups.SelectedIndices.Count > 0;
        }

        private int CompareGroups(selmcrmi.UsersSettings.Group x, selmcrmi.UsersSettings.Group y)
        {
            int result = 0;
            if (sortColumn == 0)
            {
                // string.Compare sorts a null name or description before any string.
                result = string.Compare(x.Name, y.Name);
            }
            else if (sortColumn == 1)
            {
                result = string.Compare(x.Description, y.Description);
            }
            else
            {
                // Orders by the numeric Rights value. For example, 3 against 7 gives -1; in
                // descending mode that becomes 1.
                result = x.Rights == y.Rights ? 0 : x.Rights > y.Rights ? 1 : -1;
            }
            if (!sortAscending)
            {
                return result * -1;
            }
            return result;
        }

        private void ClearListHeader()
        {
            // Nothing is cleared or set when sortColumn is -1.
            if (sortColumn != -1)
            {
                CommonUtils.ListViewUtils.ClearHeaderImages(lvGroups);
            }
        }

        private void UpdateListHeader()
        {
            if (sortColumn != -1)
            {
                // Header image 1 marks ascending and 2 descending.
                CommonUtils.ListViewUtils.SetHeaderImage(lvGroups.Columns[sortColumn], sortAscending ? 1 : 2);
            }
        }

        private string GetRightString(int right)
        {
            // Only a value of exactly 7 gets the administrative text; any other value, including
            // 0, shows read-only.
            if (right != 7)
            {
                return Properties.Resources.HasReadOnlyRights;
            }
            return Properties.Resources.HasAdministrativeRights;
        }

        private bool SelectedAdminGroup()
        {
            for (int i = 0; i < lvGroups.SelectedIndices.Count; i++)
            {
                if (groups[lvGroups.SelectedIndices[i]].Rights == 7)
                {
                    return true;
                }
            }
            return false;
        }

        public override object OnRequest(string senderId, string method, params object[] list)
        {
            if (method == "fullRefresh")
            {
                // "fullRefresh" re-runs the whole selection path, making a new manager and
                // reloading. Every request returns null.
                OnSelect();
            }
            return null;
        }

        private void lvGroups_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Called by the virtual list for each visible row. ItemIndex must be below
            // groups.Count, which is why VirtualListSize is updated with every change to groups.
            // The subitems follow the column order Name, Description, Rights.
            e.Item = new ListViewItem();
            e.Item.Text = groups[e.ItemIndex].Name;
            e.Item.SubItems.Add(groups[e.ItemIndex].Description);
            e.Item.SubItems.Add(GetRightString(groups[e.ItemIndex].Rights));
            e.Item.ImageIndex = 0;
        }

        private void lvGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void lvGroups_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Both selection events end in UpdateState, so the action links follow the selection
            // whichever event fires.
            lvGroups_SelectedIndexChanged(sender, null);
        }

        private void lvGroups_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete is honoured only while the delete link is enabled, i.e. while something is
            // selected.
            if (e.KeyCode == Keys.Delete && actionDeleteGroup.Enabled)
            {
                DeleteGroups();
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                // EditGroup itself does nothing unless exactly one row is selected.
                EditGroup();
            }
        }

        private void lvGroups_DoubleClick(object sender, EventArgs e)
        {
            if (lvGroups.SelectedIndices.Count == 1)
            {
                EditGroup();
            }
        }

        private void lvGroups_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the same column flips the direction. Clicking a new column clears the old
            // header arrow and starts ascending. For example, clicking Name while sorted ascending
            // by Name gives descending.
            if (e.Column == sortColumn)
            {
                sortAscending = !sortAscending;
            }
            else
            {
                ClearListHeader();
                sortColumn = e.Column;
                sortAscending = true;
            }
            UpdateListHeader();
            groups.Sort(new Comparison<selmcrmi.UsersSettings.Group>(CompareGroups));
            lvGroups.Refresh();
        }

        private void actionCreateGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CreateGroup();
        }

        private void actionEditGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EditGroup();
        }

        private void actionDeleteGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DeleteGroups();
        }

        private void menuList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With nothing selected, only "Create group" is shown. With a selection, Delete and
            // Properties are shown, and they are enabled only when exactly one row is selected.
            mnuListCreateGroup.Visible = lvGroups.SelectedIndices.Count == 0;
            mnuDelete.Visible = lvGroups.SelectedIndices.Count > 0;
            mnuProperties.Visible = lvGroups.SelectedIndices.Count > 0;
            mnuListSeparator.Visible = lvGroups.SelectedIndices.Count > 0;
            mnuDelete.Enabled = lvGroups.SelectedIndices.Count == 1;
            mnuProperties.Enabled = lvGroups.SelectedIndices.Count == 1;
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
            DeleteGroups();
        }

        private void mnuProperties_Click(object sender, EventArgs e)
        {
            EditGroup();
        }

        private void mnuCreateGroup_Click(object sender, EventArgs e)
        {
            CreateGroup();
        }

        private void qsdMinimizedButton_buttonClick(object sender, EventArgs e)
        {
            // Asks the framework to switch to the computers page and start its wizard. This sends
            // the same request as the header's quick-launch button.
            this.Framework.SendRequest("idConfigGroups", "idComputers", "select", false, "initWizard");
        }

        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            this.Framework.SendRequest("idConfigGroups", "idComputers", "select", false, "initWizard");
        }

        private void actionQuickLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            headerPanelBorder_ShowQLConsoleClick(sender, new EventArgs());
        }

        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            try
            {
                // Help topics are loaded only on the first click; any failure while loading or
                // showing help is swallowed.
                if (helpTopicGeneral == null)
                {
                    LoadHelpTopics();
                }
                LaunchHelp(helpTopicGeneral);
            }
            catch
            {
            }
        }

        private void actionLinkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            headerPanelBorder_ShowHelpClick(sender, new EventArgs());
        }

        private void actionLinkFAQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (faqLink == null)
            {
                LoadHelpTopics();
            }
            // Opens the FAQ target with the shell only when a non-empty value was read.
            if (!string.IsNullOrEmpty(faqLink))
            {
                System.Diagnostics.Process.Start(faqLink);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout of the page. The list runs in virtual mode with MultiSelect off, so at most one
        /// row is selected. Its columns are in the order Name, Description, Rights, matching
        /// sortColumn values 0, 1 and 2 in CompareGroups.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupsPage));
            this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
            this.actionCreateGroup = new CalvaTro.UI.ActionLinkLabel();
            this.actionQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
            this.navActions = new CalvaTro.UI.ActionsNavigationPanel();
            this.actionEditGroup = new CalvaTro.UI.ActionLinkLabel();
            this.actionDeleteGroup = new CalvaTro.UI.ActionLinkLabel();
            this.lvGroups = new ListView();
            this.colHeaderName = new ColumnHeader();
            this.colHeaderDescription = new ColumnHeader();
            this.colHeaderRights = new ColumnHeader();
            this.menuList = new ContextMenuStrip(this.components);
            this.mnuDelete = new ToolStripMenuItem();
            this.mnuListSeparator = new ToolStripSeparator();
            this.mnuProperties = new ToolStripMenuItem();
            this.mnuListCreateGroup = new ToolStripMenuItem();
            this.imageListGroups = new ImageList(this.components);
            this.menuTree = new ContextMenuStrip(this.components);
            this.mnuCreateGroup = new ToolStripMenuItem();
            this.pageHeader = new CalvaTro.UI.PageHeader();
            this.panelMain = new Panel();
            this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
            this.navHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
            this.actionLinkHelp = new CalvaTro.UI.ActionLinkLabel();
            this.actionLinkFAQ = new CalvaTro.UI.ActionLinkLabel();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.menuList.SuspendLayout();
            this.menuTree.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.navCommonTasks);
            this.navigationControl.Controls.Add(this.navActions);
            this.navigationControl.Controls.Add(this.navHelp);
            this.navigationControl.Size = new Size(232, 360);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navHelp, 0);
            this.navigationControl.Controls.SetChildIndex(this.navActions, 0);
            this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(this.panelMain);
            this.panelPageContent.Controls.Add(this.pageHeader);
            this.panelPageContent.Controls.Add(this.headerPanelBorder);
            this.panelPageContent.Margin = new Padding(13, 3, 13, 3);
            this.panelPageContent.Size = new Size(400, 360);
            // 
            // splitter
            // 
            this.splitter.Size = new Size(3, 360);
            // 
            // navCommonTasks
            // 
            this.navCommonTasks.ActionsList.Add(this.actionCreateGroup);
            this.navCommonTasks.ActionsList.Add(this.actionQuickLaunch);
            this.navCommonTasks.BackColor = SystemColors.Window;
            this.navCommonTasks.Dock = DockStyle.Top;
            this.navCommonTasks.Location = new Point(0, 218);
            this.navCommonTasks.Name = "navCommonTasks";
            this.navCommonTasks.Size = new Size(232, 95);
            this.navCommonTasks.TabIndex = 0;
            this.navCommonTasks.Title = "Common Tasks:";
            // 
            // actionCreateGroup
            // 
            this.actionCreateGroup.AutoSize = true;
            this.actionCreateGroup.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.actionCreateGroup.LinkColor = Color.RoyalBlue;
            this.actionCreateGroup.Location = new Point(10, 5);
            this.actionCreateGroup.Name = "actionCreateGroup";
            this.actionCreateGroup.Size = new Size(77, 13);
            this.actionCreateGroup.StartsGroup = false;
            this.actionCreateGroup.TabIndex = 0;
            this.actionCreateGroup.TabStop = true;
            this.actionCreateGroup.Text = "Create group...";
            this.actionCreateGroup.VisitedLinkColor = Color.RoyalBlue;
            this.actionCreateGroup.LinkClicked += new LinkLabelLinkClickedEventHandler(this.actionCreateGroup_LinkClicked);
            // 
            // actionQuickLaunch
            // 
            this.actionQuickLaunch.AutoSize = true;
            this.actionQuickLaunch.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.actionQuickLaunch.LinkColor = Color.RoyalBlue;
            this.actionQuickLaunch.Location = new Point(10, 25);
            this.actionQuickLaunch.Name = "actionQuickLaunch";
            this.actionQuickLaunch.Size = new Size(153, 13);
            this.actionQuickLaunch.StartsGroup = true;
            this.actionQuickLaunch.TabIndex = 1;
            this.actionQuickLaunch.TabStop = true;
            this.actionQuickLaunch.Text = "Open Quick Launch Console...";
            this.actionQuickLaunch.VisitedLinkColor = Color.RoyalBlue;
            this.actionQuickLaunch.LinkClicked += new LinkLabelLinkClickedEventHandler(this.actionQuickLaunch_LinkClicked);
            // 
            // navActions
            // 
            this.navActions.ActionsList.Add(this.actionEditGroup);
            this.navActions.ActionsList.Add(this.actionDeleteGroup);
            this.navActions.BackColor = SystemColors.Window;
            this.navActions.Dock = DockStyle.Top;
            this.navActions.Location = new Point(0, 118);
            this.navActions.Name = "navActions";
            this.navActions.Size = new Size(232, 100);
            this.navActions.TabIndex = 1;
            this.navActions.Title = "Actions:";
            // 
            // actionEditGroup
            // 
            this.actionEditGroup.AutoSize = true;
            this.actionEditGroup.Enabled = false;
            this.actionEditGroup.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.actionEditGroup.LinkColor = Color.RoyalBlue;
            this.actionEditGroup.Location = new Point(10, 5);
            this.actionEditGroup.Name = "actionEditGroup";
            this.actionEditGroup.Size = new Size(107, 13);
            this.actionEditGroup.StartsGroup = false;
            this.actionEditGroup.TabIndex = 0;
            this.actionEditGroup.TabStop = true;
            this.actionEditGroup.Text = "Edit selected group...";
            this.actionEditGroup.VisitedLinkColor = Color.RoyalBlue;
            this.actionEditGroup.LinkClicked += new LinkLabelLinkClickedEventHandler(this.actionEditGroup_LinkClicked);
            // 
            // actionDeleteGroup
            // 
            this.actionDeleteGroup.AutoSize = true;
            this.actionDeleteGroup.Enabled = false;
            this.actionDeleteGroup.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.actionDeleteGroup.LinkColor = Color.RoyalBlue;
            this.actionDeleteGroup.Location = new Point(10, 20);
            this.actionDeleteGroup.Name = "actionDeleteGroup";
            this.actionDeleteGroup.Size = new Size(111, 13);
            this.actionDeleteGroup.StartsGroup = false;
            this.actionDeleteGroup.TabIndex = 1;
            this.actionDeleteGroup.TabStop = true;
            this.actionDeleteGroup.Text = "Delete selected group";
            this.actionDeleteGroup.VisitedLinkColor = Color.RoyalBlue;
            this.actionDeleteGroup.LinkClicked += new LinkLabelLinkClickedEventHandler(this.actionDeleteGroup_LinkClicked);
            // 
            // lvGroups
            // 
            this.lvGroups.Columns.AddRange(new ColumnHeader[] {
                this.colHeaderName,
                this.colHeaderDescription,
                this.colHeaderRights});
            this.lvGroups.ContextMenuStrip = this.menuList;
            this.lvGroups.Dock = DockStyle.Fill;
            this.lvGroups.FullRowSelect = true;
            this.lvGroups.HideSelection = false;
            this.lvGroups.Location = new Point(13, 7);
            this.lvGroups.MultiSelect = false;
            this.lvGroups.Name = "lvGroups";
            this.lvGroups.Size = new Size(374, 222);
            this.lvGroups.SmallImageList = this.imageListGroups;
            this.lvGroups.Sorting = SortOrder.Ascending;
            this.lvGroups.TabIndex = 22;
            this.lvGroups.UseCompatibleStateImageBehavior = false;
            this.lvGroups.View = View.Details;
            this.lvGroups.VirtualMode = true;
            this.lvGroups.SelectedIndexChanged += new EventHandler(this.lvGroups_SelectedIndexChanged);
            this.lvGroups.DoubleClick += new EventHandler(this.lvGroups_DoubleClick);
            this.lvGroups.ColumnClick += new ColumnClickEventHandler(this.lvGroups_ColumnClick);
            this.lvGroups.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.lvGroups_RetrieveVirtualItem);
            this.lvGroups.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.lvGroups_ItemSelectionChanged);
            this.lvGroups.KeyDown += new KeyEventHandler(this.lvGroups_KeyDown);
            // 
            // colHeaderName
            // 
            this.colHeaderName.Text = "Name";
            this.colHeaderName.Width = 150;
            // 
            // colHeaderDescription
            // 
            this.colHeaderDescription.Text = "Description";
            this.colHeaderDescription.Width = 347;
            // 
            // colHeaderRights
            // 
            this.colHeaderRights.Text = "Rights";
            this.colHeaderRights.Width = 180;
            // 
            // menuList
            // 
            this.menuList.Items.AddRange(new ToolStripItem[] {
                this.mnuDelete,
                this.mnuListSeparator,
                this.mnuProperties,
                this.mnuListCreateGroup});
            this.menuList.Name = "menuList";
            this.menuList.Size = new Size(162, 76);
            this.menuList.Opening += new System.ComponentModel.CancelEventHandler(this.menuList_Opening);
            // 
            // mnuDelete
            // 
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Size = new Size(161, 22);
            this.mnuDelete.Text = "&Delete";
            this.mnuDelete.Click += new EventHandler(this.mnuDelete_Click);
            // 
            // mnuListSeparator
            // 
            this.mnuListSeparator.Name = "mnuListSeparator";
            this.mnuListSeparator.Size = new Size(158, 6);
            // 
            // mnuProperties
            // 
            this.mnuProperties.Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
            this.mnuProperties.Name = "mnuProperties";
            this.mnuProperties.Size = new Size(161, 22);
            this.mnuProperties.Text = "&Properties";
            this.mnuProperties.Click += new EventHandler(this.mnuProperties_Click);
            // 
            // mnuListCreateGroup
            // 
            this.mnuListCreateGroup.Name = "mnuListCreateGroup";
            this.mnuListCreateGroup.Size = new Size(161, 22);
            this.mnuListCreateGroup.Text = "&Create group...";
            this.mnuListCreateGroup.Click += new EventHandler(this.mnuCreateGroup_Click);
            // 
            // imageListGroups
            // 
            this.imageListGroups.ImageStream = (ImageListStreamer)resources.GetObject("imageListGroups.ImageStream");
            this.imageListGroups.TransparentColor = Color.Transparent;
            this.imageListGroups.Images.SetKeyName(0, "Groups16.ico");
            this.imageListGroups.Images.SetKeyName(1, "Icon17.ico");
            this.imageListGroups.Images.SetKeyName(2, "Icon18.ico");
            // 
            // menuTree
            // 
            this.menuTree.Items.AddRange(new ToolStripItem[] {
                this.mnuCreateGroup});
            this.menuTree.Name = "menuList";
            this.menuTree.Size = new Size(162, 26);
            // 
            // mnuCreateGroup
            // 
            this.mnuCreateGroup.Name = "mnuCreateGroup";
            this.mnuCreateGroup.Size = new Size(161, 22);
            this.mnuCreateGroup.Text = "&Create group...";
            this.mnuCreateGroup.Click += new EventHandler(this.mnuCreateGroup_Click);
            // 
            // pageHeader
            // 
            this.pageHeader.BackColor = Color.White;
            this.pageHeader.Description = "Groups are collection of users which can be assigned as alerting recipients. It is recommended to assign groups to rule alerts and only assign users to groups.";
            this.pageHeader.DescriptionFont = new Font("Microsoft Sans Serif", 8f);
            this.pageHeader.Dock = DockStyle.Top;
            this.pageHeader.ImageMain = Properties.Resources.Groups32;
            this.pageHeader.Location = new Point(0, 28);
            this.pageHeader.MinimumSize = new Size(100, 50);
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.Padding = new Padding(13, 13, 13, 3);
            this.pageHeader.Size = new Size(400, 90);
            this.pageHeader.TabIndex = 27;
            this.pageHeader.Title = "Groups";
            this.pageHeader.TitleColor = SystemColors.ControlText;
            this.pageHeader.TitleFont = new Font("Microsoft Sans Serif", 14f);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.lvGroups);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new Point(0, 118);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new Padding(13, 7, 13, 13);
            this.panelMain.Size = new Size(400, 242);
            this.panelMain.TabIndex = 28;
            // 
            // headerPanelBorder
            // 
            this.headerPanelBorder.BackColor = Color.White;
            this.headerPanelBorder.Dock = DockStyle.Top;
            this.headerPanelBorder.Location = new Point(0, 0);
            this.headerPanelBorder.Name = "headerPanelBorder";
            this.headerPanelBorder.Size = new Size(400, 28);
            this.headerPanelBorder.TabIndex = 29;
            this.headerPanelBorder.ShowHelpClick += new EventHandler(this.headerPanelBorder_ShowHelpClick);
            this.headerPanelBorder.ShowQLConsoleClick += new EventHandler(this.headerPanelBorder_ShowQLConsoleClick);
            // 
            // navHelp
            // 
            this.navHelp.ActionsList.Add(this.actionLinkHelp);
            this.navHelp.ActionsList.Add(this.actionLinkFAQ);
            this.navHelp.BackColor = SystemColors.Window;
            this.navHelp.Dock = DockStyle.Top;
            this.navHelp.Image = (Image)resources.GetObject("navHelp.Image");
            this.navHelp.Location = new Point(0, 8);
            this.navHelp.Name = "navHelp";
            this.navHelp.Size = new Size(232, 110);
            this.navHelp.TabIndex = 9;
            this.navHelp.TabStop = false;
            this.navHelp.Title = "Help:";
            // 
            // actionLinkHelp
            // 
            this.actionLinkHelp.AutoSize = true;
            this.actionLinkHelp.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.actionLinkHelp.LinkColor = Color.RoyalBlue;
            this.actionLinkHelp.Location = new Point(10, 5);
            this.actionLinkHelp.Name = "actionLinkHelp";
            this.actionLinkHelp.Size = new Size(104, 13);
            this.actionLinkHelp.StartsGroup = false;
            this.actionLinkHelp.TabIndex = 0;
            this.actionLinkHelp.TabStop = true;
            this.actionLinkHelp.Text = "Configuring groups...";
            this.actionLinkHelp.VisitedLinkColor = Color.RoyalBlue;
            this.actionLinkHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.actionLinkHelp_LinkClicked);
            // 
            // actionLinkFAQ
            // 
            this.actionLinkFAQ.AutoSize = true;
            this.actionLinkFAQ.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.actionLinkFAQ.LinkColor = Color.RoyalBlue;
            this.actionLinkFAQ.Location = new Point(10, 20);
            this.actionLinkFAQ.Name = "actionLinkFAQ";
            this.actionLinkFAQ.Size = new Size(28, 13);
            this.actionLinkFAQ.StartsGroup = false;
            this.actionLinkFAQ.TabIndex = 1;
            this.actionLinkFAQ.TabStop = true;
            this.actionLinkFAQ.Text = "FAQ";
            this.actionLinkFAQ.VisitedLinkColor = Color.RoyalBlue;
            this.actionLinkFAQ.LinkClicked += new LinkLabelLinkClickedEventHandler(this.actionLinkFAQ_LinkClicked);
            // 
            // GroupsPage
            // 
            this.Caption = "Groups";
            this.ContextMenuStrip = this.menuTree;
            this.ID = "idGroups";
            this.Name = "GroupsPage";
            this.Size = new Size(635, 360);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.menuList.ResumeLayout(false);
            this.menuTree.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
