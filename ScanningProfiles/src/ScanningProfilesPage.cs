/*
 * Manages log-scanning rule sets (profiles) grouped into folders, one tree of folders per log
 * type, with a right-hand list that shows either the profiles of a selected folder or the rules of
 * a selected profile. The Load handler reads the user rights, sets up both sorters, creates the
 * profile and rule managers and picks the first log type; the managers must exist before any tree
 * or list is loaded. UpdateRightView turns a tree node into the right view, page header, actions
 * and find toolbar source. profilesList and rulesList back the two index-addressed list views.
 * Folder and profile priority changes swap the priority with the nearest neighbour, save both
 * items, re-sort the tree and write an audit entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CalvaTro;
using CalvaTro.UI;
using CommonUtils;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using ToolStrips = CalvaTro.UI.ToolStrips;

namespace ScanningProfiles
{
  [Page(typeof(ScanningProfilesPageHeader))]
  public partial class ScanningProfilesPage : PageControl    
  {
    #region Variables

    /// <summary>
    /// Created in InitializeCRMI. If a constructor throws, the field keeps its previous value,
    /// which is null on first load, and only a log entry records it.
    /// </summary>
    ProfilesManager crmiProfilesManager;
    RulesManager crmiRulesManager;

    /// <summary>
    /// Rows of lvProfiles and lvRules are read by index from these lists, so view index i is list
    /// index i after each Sort call.
    /// </summary>
    List<Profile> profilesList;
    List<RuleInfo> rulesList;

    //dialogs
    DProfileProperties dlgProfileProperties;
    DWindowsRuleProperties dlgWindowsRuleProperties;
    DSyslogRuleProperties dlgSyslogRuleProperties;
    DW3CRuleProperties dlgW3CRuleProperties;
    DSQLRuleProperties dlgSQLRuleProperties;
    DSNMPTrapsRuleProperties dlgSNMPTrapsRuleProperties;
    PropertyPages.DOracleRuleProperties dlgOracleRuleProperties;

    //for the tree re-sorting delay
    bool sortProfilesTree = false;

    /// <summary>
    /// SortColumn holds a column index of the matching list view. ChangeProfilePriority only moves
    /// the list selection when profileSorter is on column 2.
    /// </summary>
    ProfileSorter profileSorter;
    RuleSorter ruleSorter;

    /// <summary>
    /// Taken from the framework's shared objects when the page loads.
    /// </summary>
    CommonUtils.UserRightsPolicy userRights;
    
    bool isRequestRuleEvaluation;
    string profileToFind = "";
    string ruleToFind = "";

    string helpFile = "";
    string helpTopicGeneral = "";

    //for drag and drop support
    TreeNode dragOverNode = null;

    private string quickGuideProcRules = "";
    private string faqLink = "";

    //pre-defined Guid, in order to identify plscan profile with native snare mechanism
    private System.Guid customRulesId = new Guid("{D6E1AE25-C205-416C-B2B2-0F63EA0B85E8}");
    #endregion

    #region Controls

    private System.ComponentModel.IContainer components;
    private ActionsNavigationPanel navActions;
    private ActionsNavigationPanel navCommonTasks;
    private TreeNavigationPanel navProfiles;
    private ListView lvRules;
    private ColumnHeader columnHeaderRule;
    private ColumnHeader columnHeaderDescription;
    private ColumnHeader columnHeaderPriority;
    private ColumnHeader columnHeaderActions;
    private ImageList imageList;
    private ListView lvProfiles;
    private ColumnHeader columnHeader5;
    private ColumnHeader columnHeader6;
    private ColumnHeader columnHeader7;
    private ActionLinkLabel actionDeleteGroup;
    private ActionLinkLabel actionDeleteProfile;
    private ActionLinkLabel actionCreateProfileModule;
    private ActionLinkLabel actionCreateProfile;
    private Label lblEmptyList;
    private ActionLinkLabel actionEditProfile;
    private ActionLinkLabel actionCreateRule;
    private ColumnHeader columnHeaderClassification;
    private ActionLinkLabel actionEditRule;
    private ActionLinkLabel actionDeleteRules;
    private ContextMenuStrip contextMenuFolder;
    private ToolStripMenuItem menuCreateNewProfile;
    private ToolStripSeparator toolStripMenuItem1;
    private ToolStripMenuItem menuRenameFolder;
    private ToolStripMenuItem menuDeleteFolder;
    private ContextMenuStrip contextMenuProfile;
    private ToolStripMenuItem menuCreateRule;
    private ToolStripSeparator menuProfileSep;
    private ToolStripMenuItem menuRenameProfile;
    private ToolStripMenuItem menuDeleteProfile;
    private ToolStripSeparator menuSepCollapse;
    private ToolStripMenuItem menuProperties;
    private ContextMenuStrip contextMenuRule;
    private ToolStripMenuItem enableToolStripMenuItem;
    private ToolStripMenuItem disableToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem4;
    private ToolStripMenuItem deleteToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItemSepPriority;
    private ToolStripMenuItem propertiesToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem2;
    private ToolStripMenuItem menuExpandAll;
    private ToolStripMenuItem menuCollapseAll;
    private ToolStripMenuItem menuSortByName;
    private ToolStripSeparator toolStripMenuItem9;
    private ToolStripMenuItem menuFolderExpandAll;
    private ToolStripMenuItem menuFolderCollapseAll;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem menuFolderSortByName;
    private ToolStripMenuItem menuFolderIncreasePriority;
    private ToolStripMenuItem menuFolderDecreasePriority;
    private ToolStripSeparator toolStripMenuItem3;
    private ToolStripMenuItem menuFolderSortByPriority;
    private Timer timerSortTree;
    private ToolStripMenuItem menuSortByPriority;
    private ToolStripSeparator toolStripMenuItem6;
    private ToolStripMenuItem menuIncreasePriority;
    private ToolStripMenuItem menuDecreasePriority;
    private ToolStripSeparator toolStripMenuItem7;
    private ToolStripMenuItem increasePriorityToolStripMenuItem;
    private ToolStripMenuItem decreasePriorityToolStripMenuItem;
    private ToolStripMenuItem enableAllToolStripMenuItem;
    private ToolStripMenuItem disableAllToolStripMenuItem;
    private ContextMenuStrip contextMenuProfileEmpty;
    private ToolStripMenuItem adToolStripMenuItem;
    private ContextMenuStrip contextMenuRuleEmpty;
    private ToolStripMenuItem toolStripMenuItem8;
    private ToolStripSeparator toolStripMenuItem10;
    private CalvaTro.UI_Controls.ActionsNavigationPanelEx navHelp;
    private ActionLinkLabel actionHelp;
    private NavigationPanel navLogType;
    private ComboBox cbLogType;
    private ActionLinkLabel actionFindRule;
    private Panel panelRight;
    private ToolStrip toolStripFind;
    private ToolStripLabel tlblLookfor;
    private ToolStripComboBox tcbLook;
    private ToolStripLabel tlblLookin;
    private ToolStripComboBox tcbSource;
    private ToolStripButton tbtnFindNext;
    private ToolStripButton tbtnClose;
    private ToolStripDropDownButton tbtnOptions;
    private ToolStripMenuItem tckMatchcase;
    private ToolStripMenuItem tckWholeWord;
    private ContextMenuStrip contextMenuFolderEmpty;
    private ToolStripMenuItem addFolder;
    private WebBrowser webBrowser;
    private Timer timerUpdateActions;
    private Timer timerExpandNode;
    private PageHeader pageHeader;
    private Panel panelMain;
    private ActionLinkLabel actionQuickGuide;
    private CommonUtils.QSDMinimizeButton.QuickGuide quickGuide;
    private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
    private ActionLinkLabel actionQuickLaunch;
    private ActionLinkLabel actionLinkFaq;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeaderLastModDate;

    #endregion

    /// <summary>
    /// The renderers are assigned after InitializeComponent because the strips are created there.
    /// Each context menu gets its own renderer instance.
    /// </summary>
    public ScanningProfilesPage()
    {
      InitializeComponent();

      // Set the tool strip style
      toolStripFind.Renderer = new ToolStrips.FindToolStripRendered();

      contextMenuFolder.Renderer = new ToolStrips.ContextMenuStripRenderer();
      contextMenuFolderEmpty.Renderer = new ToolStrips.ContextMenuStripRenderer();
      contextMenuProfile.Renderer = new ToolStrips.ContextMenuStripRenderer();
      contextMenuProfileEmpty.Renderer = new ToolStrips.ContextMenuStripRenderer();
      contextMenuRule.Renderer = new ToolStrips.ContextMenuStripRenderer();
      contextMenuRuleEmpty.Renderer = new ToolStrips.ContextMenuStripRenderer();

      // Both list views share imageList, so the indexes returned by GetProfileImageIndex and
      // GetRuleImageIndex refer to the same images in either view.
      ListViewUtils.Initialize(lvProfiles, imageList);
      ListViewUtils.Initialize(lvRules, imageList);
    }

    /// <summary>
    /// The order matters. The sorters are built before any list is sorted, and InitializeCRMI runs
    /// before the log type is set and before any tree or list load, because those loads read
    /// through the managers.
    /// </summary>
    private void ScanningProfilesPage_Load(object sender, EventArgs e)
    {
      userRights =
        (CommonUtils.UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");

      navProfiles.NodeSorter = new NodeSorter(false);
      //set sorter
      ruleSorter = new RuleSorter();
      // Rules start ordered by column 1 and profiles by column 2, both ascending.
      ruleSorter.SortColumn = 1;
      ruleSorter.SortAscending = true;

      profileSorter = new ProfileSorter();
      profileSorter.SortColumn = 2;
      profileSorter.SortAscending = true;

      SetProfilesSortColumn();
      SetRulesSortColumn();

      navCommonTasks.RefreshList();
      navActions.RefreshList();

      InitializeCRMI();
      cbLogType.SelectedIndex = 0;
      UpdateActions();
      LoadHelpTopics();

      // The first root node, a folder, is selected when the tree has any nodes. An empty tree
      // leaves the selection null.
      if (navProfiles.Nodes.Count > 0)
      {
        navProfiles.SelectedNode = navProfiles.Nodes[0];
      }

      // The guide is hidden first, and only its texts and link are filled here.
      quickGuide.Visible = false;
      SetQuickGuideSettings();

    }

    private void SetQuickGuideSettings()
    {

       quickGuide.Description = Properties.Resources.QuickGuideDescription;
       quickGuide.Title = Properties.Resources.QuickGuideTitle;
       // Uses whatever quickGuideProcRules holds when this runs, which in the Load handler is
       // after LoadHelpTopics.
       this.quickGuide.NavigateTo = quickGuideProcRules;
    }

    /// <summary>
    /// Exceptions from either constructor are only logged with their message. If ProfilesManager
    /// throws, RulesManager is not created at all.
    /// </summary>
    private void InitializeCRMI()
    {
      try
      {
        crmiProfilesManager = new ProfilesManager();
        crmiRulesManager = new RulesManager();
      }
      catch (Exception ex)
      {
        LANDETROLog.LogError("Failed to load the CRMI objects " + ex.Message);
      }
    }

    #region Profiles List

    /// <summary>
    /// Rebuilds the tree for the current log type: one root node per folder, with that folder's
    /// profiles as children. It costs one GetProfiles call per folder, then reselects the first
    /// folder and refreshes the find toolbar's source list.
    /// </summary>
    private void LoadProfilesTree()
    {
      // Mono keeps a selected rule set node (a child) as SelectedNode after the clear; new rule
      // sets would then go into that node's folder of another log type. Clear the selection first.
      navProfiles.SelectedNode = null;
      navProfiles.Nodes.Clear();
      List<ProfileFolder> lstFolders = crmiProfilesManager.GetProfileFoldersByType(SelectedType);
      TreeNode nodeFolder;
      List<Profile> lstProfiles;

      foreach (ProfileFolder folder in lstFolders)
      {
        nodeFolder = AddFolderToTree(folder);

        lstProfiles = crmiProfilesManager.GetProfiles(folder.Id);
        foreach (Profile profile in lstProfiles)
        {
          AddProfileToTree(nodeFolder, profile);
        }
      }

      if (navProfiles.Nodes.Count > 0)
      {
        navProfiles.SelectedNode = navProfiles.Nodes[0];
      }

      UpdateFindToolbarSource();
    }

    private TreeNode AddFolderToTree(ProfileFolder folder)
    {
      return AddFolderToTree(folder, null);
    }

    /// <summary>
    /// A passed-in node is re-added as it is, keeping its children and Tag. Otherwise a new folder
    /// node is built with image 0 and the folder in its Tag. In both cases the node is appended to
    /// the root collection, and ordering is left to the tree's sorter.
    /// </summary>
    private TreeNode AddFolderToTree(ProfileFolder folder, TreeNode existingNode)
    {
      TreeNode newFolder = existingNode;

      if (existingNode == null)
      {
        newFolder = new TreeNode(folder.Name);
        newFolder.ImageIndex = 0;
        newFolder.SelectedImageIndex = 0;
        newFolder.Tag = folder;
      }

      navProfiles.Nodes.Add(newFolder);
      return newFolder;
    }

    private TreeNode AddProfileToTree(TreeNode parentNode, Profile profile)
    {
      TreeNode newProfile = new TreeNode(profile.Name);
      // SelectedImageIndex is set to the same index so the icon does not change when the node is
      // selected.
      newProfile.ImageIndex = GetProfileImageIndex(profile.Type);
      newProfile.SelectedImageIndex = newProfile.ImageIndex;
      newProfile.Tag = profile;
      parentNode.Nodes.Add(newProfile);
      return newProfile;
    }

    /// <summary>
    /// Switches the right side to the profiles view and reloads profilesList for the folder. The
    /// row count is set from that list, which is then sorted in place before the refresh, so the
    /// rows read afterwards come out in sorter order.
    /// </summary>
    private void LoadProfilesList(Guid folderId)
    {
      lvProfiles.Visible = true;
      lvRules.Visible = false;
      webBrowser.Visible = false;

      profilesList = crmiProfilesManager.GetProfiles(folderId);
      lvProfiles.VirtualListSize = profilesList.Count;
      lblEmptyList.Visible = (profilesList.Count == 0);
      lblEmptyList.Text = Properties.Resources.ProfilesListEmpty;
      lblEmptyList.BringToFront();

      profilesList.Sort(profileSorter);
      lvProfiles.Refresh();
      // The menu is chosen by whether any row is still selected. With no selection, the empty-area
      // menu is used.
      lvProfiles.ContextMenuStrip = (lvProfiles.SelectedIndices.Count > 0) ? contextMenuProfile : contextMenuProfileEmpty;
    }

    /// <summary>
    /// Same pattern as LoadProfilesList for rules, but the list is sorted before the row count is
    /// set, and the rules context menu depends on the current selection.
    /// </summary>
    private void LoadRulesList(Guid profileId)
    {
      lvProfiles.Visible = false;
      lvRules.Visible = true;
      

      rulesList = crmiRulesManager.GetRulesForProfile(profileId);

      rulesList.Sort(ruleSorter);

      lvRules.VirtualListSize = rulesList.Count;

      lblEmptyList.Visible = (rulesList.Count == 0);
      lblEmptyList.Text = Properties.Resources.RulesListEmpty;
      lblEmptyList.BringToFront();

      lvRules.ContextMenuStrip = (lvRules.SelectedIndices.Count > 0) ? contextMenuRule : contextMenuRuleEmpty;

      lvRules.Refresh();
    }

    /// <summary>
    /// Shows the empty profiles view used when nothing is selected or access is restricted. The
    /// title comes from the log type combo index: for example index 3 gives the SNMP traps title.
    /// An index outside 0 to 5 leaves the previous title in place.
    /// </summary>
    private void ShowEmptyList()
    {
      switch (cbLogType.SelectedIndex)
      {
        case 0:
          pageHeader.Title = Properties.Resources.WindowsRuleSets;
          break;
        case 1:
          pageHeader.Title = Properties.Resources.W3CRuleSets;
          break;
        case 2:
          pageHeader.Title = Properties.Resources.SyslogRuleSets;
          break;
        case 3:
          pageHeader.Title = Properties.Resources.SnmpTrapsRuleSets;
          break;
        case 4:
          pageHeader.Title = Properties.Resources.SQLServerAuditRuleSets;
          break;
        case 5:
          pageHeader.Title = "Oracle Audit Rule Sets";
          break;
      }

      lvProfiles.Visible = true;
      lvRules.Visible = false;
      // A row count of 0 leaves the list empty, and the folder-empty menu only lets the user add a
      // folder.
      lvProfiles.VirtualListSize = 0;
      lvProfiles.ContextMenuStrip = contextMenuFolderEmpty;
      lblEmptyList.Visible = true;
      lblEmptyList.Text = Properties.Resources.FoldersListEmpty;
      lblEmptyList.BringToFront();
    }

    /// <summary>
    /// When access is restricted, the node is replaced by null, so the empty list is shown. The
    /// navigation panels are then disabled and the web browser replaces the right panel.
    /// </summary>
    private void UpdateRightView(TreeNode node)
    {
      bool restrictAccess = ApplyRestrictions();

      if (restrictAccess)
      {
        //we need to provide that no item is selected and the actions can not be accessed
        node = null;
      }

      navProfiles.Enabled = !restrictAccess;
      navCommonTasks.Enabled = !restrictAccess;
      navActions.Enabled = !restrictAccess;
      navHelp.Enabled = !restrictAccess;

      if (node == null)
      {
        ShowEmptyList();
        UpdateDescription("");
        navProfiles.TreeContextMenu = contextMenuFolderEmpty;
      }
      else
      {
        // Root nodes are folders (Tag is a ProfileFolder) and child nodes are profiles (Tag is a
        // Profile). Only the folder or profile Id is passed on to the list loaders.
        if (node.Parent == null)
        {
          //folder selected
          LoadProfilesList((node.Tag as ProfileFolder).Id);
          // The title is the node text plus a localized suffix, for example a folder named Servers
          // gets "Servers" followed by the group word.
          pageHeader.Title = node.Text + " " + Properties.Resources.Group;
          navProfiles.TreeContextMenu = contextMenuFolder;
          UpdateDescription("");
        }
        else
        {
          LoadRulesList((node.Tag as Profile).Id);
          pageHeader.Title = node.Text + " " + Properties.Resources.Profile;
          navProfiles.TreeContextMenu = contextMenuProfile;
          UpdateDescription((node.Tag as Profile).Description);
        }
      }

      // These updates run on every branch and read the selection and list visibility set above, so
      // they must follow the view switch.
      UpdateIcon();
      UpdateActions();
      UpdateStatusBar();
      UpdateFindToolbarSource();

      // The browser and the right panel are always shown in opposite states, keyed on the same
      // restriction flag.
      webBrowser.Visible = restrictAccess;
      panelRight.Visible = !restrictAccess;
    }

    private void UpdateDescription(string description)
    {
      //the UpdateDescription seems to create some flicker
      //avoid changing the description if it has the same value
      if (pageHeader.Description != description)
      {
        pageHeader.Description = description;
      }
    }

    /// <summary>
    /// The 32-pixel icon comes from the current log type (SelectedType), not from the node's own
    /// profile, whenever a child node is selected. With no selection or a folder selected, the
    /// folder icon is used. A type outside the listed cases keeps the previous image.
    /// </summary>
    private void UpdateIcon()
    {
      if (navProfiles.SelectedNode != null && navProfiles.SelectedNode.Parent != null)
      {
        switch (this.SelectedType)
        {
          case ProfileType.Windows:
            pageHeader.ImageMain = ScanningProfiles.Properties.Resources.profilewin32;
            break;
          case ProfileType.W3C:
            pageHeader.ImageMain = ScanningProfiles.Properties.Resources.profilew3c32;
            break;
          case ProfileType.Syslog:
            pageHeader.ImageMain = ScanningProfiles.Properties.Resources.profilesyslog32;
            break;
          case ProfileType.MSSQLServer:
            pageHeader.ImageMain = Properties.Resources.profileSQL32;
            break;
          case ProfileType.SnmpTrap:
            pageHeader.ImageMain = Properties.Resources.profileSNMP32;
            break;
          case ProfileType.Oracle:
            pageHeader.ImageMain = Properties.Resources.profileOracle32;
            break;
        }
      }
      else
      {
        pageHeader.ImageMain = Properties.Resources.icoFolder;
      }
    }

    /// <summary>
    /// Height available to the tree is the navigation control's height minus the other four panels
    /// and 40 pixels, capped at 600. For example, a height of 900 with panels totalling 300 gives
    /// min(900 - 340, 600) = 560. A height of 1200 gives min(860, 600) = 600.
    /// </summary>
    private void ResizeProfilesTree()
    {

      int spaceHeight = navActions.Height +
                        navCommonTasks.Height +
                        navLogType.Height +
                        navHelp.Height +
                        40; //for spacing

      navProfiles.AutoResize(200, Math.Min(navigationControl.Height - spaceHeight, 600));
    }

    #endregion

    /// <summary>
    /// Only Windows, W3C and Syslog get a text. Every other type maps to an empty string.
    /// </summary>
    private string ConvertProfileTypeToString(ProfileType profileType)
    {
      switch (profileType)
      {
        case ProfileType.Windows:
          return Properties.Resources.TypeWindows;
        case ProfileType.W3C:
          return Properties.Resources.TypeW3C;
        case ProfileType.Syslog:
          return Properties.Resources.TypeSysLog;
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// ActionType 0, 1 and 2 map to their resource texts. Any other value maps to an empty string.
    /// </summary>
    private static string GetActionsString(RuleInfo rule)
    {
      switch (rule.ActionType)
      {
        case 0:
          return Properties.Resources.ActionIgnoreEvents;
        case 1:
          return Properties.Resources.ActionUseDefaults;
        case 2:
          return Properties.Resources.ActionProfile;
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// An ignore action overrides importance, so ignored rules show the ignore text in the
    /// classification column whatever their Importance. For example, ActionType 2 with Importance 3
    /// gives the high text, while ActionType 0 with Importance 3 gives the ignore text. Importance
    /// outside 1 to 5 gives an empty string.
    /// </summary>
    private static string GetClassificationString(RuleInfo rule)
    {
      if (rule.ActionType == 0)
      {
        return Properties.Resources.ActionIgnoreEvents;
      }

      switch (rule.Importance)
      {
        case 1:
          return Properties.Resources.ImportanceLow;
        case 2:
          return Properties.Resources.ImportanceMedium;
        case 3:
          return Properties.Resources.ImportanceHigh;
        case 4:
          return Properties.Resources.ImportanceCritical;
        case 5:
          return Properties.Resources.ImportanceNoise;
        default:
          return string.Empty;
      }
    }

    #region Actions

    private void UpdateActions()
    {
      // isRuleSelected is true when a child (profile) node of the tree is selected.
      // isFolderSelected is true when a root node is selected.
      bool isRuleSelected = ((navProfiles.SelectedNode != null) && (navProfiles.SelectedNode.Parent != null));
      bool isFolderSelected = ((navProfiles.SelectedNode != null) &&
                               (navProfiles.SelectedNode.Parent == null));
      bool isProfileSelected = lvProfiles.Visible && (lvProfiles.SelectedIndices.Count > 0);
      bool isProfileRuleSelected = lvRules.Visible && (lvRules.SelectedIndices.Count > 0);

      actionCreateProfile.Enabled = (navProfiles.SelectedNode != null);
      actionCreateRule.Enabled = isRuleSelected;
      actionDeleteGroup.Visible = isFolderSelected;
      // Delete group is shown only for a selected folder, but enabled whenever the tree has any
      // nodes.
      actionDeleteGroup.Enabled = navProfiles.Nodes.Count > 0;
      actionDeleteProfile.Visible = isRuleSelected || isProfileSelected;
      actionDeleteRules.Visible = isProfileRuleSelected;
      actionEditProfile.Visible = isRuleSelected || isProfileSelected;
      // Editing is offered only when exactly one rule row is selected, while deleting accepts
      // several.
      actionEditRule.Visible = isProfileRuleSelected && (lvRules.SelectedIndices.Count == 1);

      // The panel is refreshed and resized after the visibility changes so that hidden actions do
      // not leave gaps.
      navActions.RefreshList();
      navActions.AutoResize();
    }
    #endregion

    #region Utils
    /// <summary>
    /// Returns an index into the shared imageList, or -1 for an unlisted type.
    /// </summary>
    int GetProfileImageIndex(ProfileType type)
    {
      switch (type)
      {
        case ProfileType.Windows:
          return 1;
        case ProfileType.Syslog:
          return 4;
        case ProfileType.W3C:
          return 5;
        case ProfileType.MSSQLServer:
          return 13;
        case ProfileType.SnmpTrap:
          return 17;
        case ProfileType.Oracle:
          return 18;
        default:
          return -1;
      }
    }

    /// <summary>
    /// Each rule type has one image index for enabled and one for disabled, for example a
    /// WindowsRule gives 2 when enabled and 9 when disabled. An unlisted type gives -1.
    /// </summary>
    int GetRuleImageIndex(RuleType type, bool enabled)
    {
      switch (type)
      {
        case RuleType.WindowsRule:
          return (enabled) ? 2 : 9;
        case RuleType.SyslogRule:
          return (enabled) ? 3 : 11;
        case RuleType.W3CRule:
          return (enabled) ? 6 : 10;
        case RuleType.SQLRule:
          return (enabled) ? 12 : 14;
        case RuleType.SNMPTrapsRule:
            return (enabled) ? 15 : 16;
        case RuleType.OracleRule:
            return (enabled) ? 18 : 19;
        default:
          return -1;
      }
    }
    #endregion

    #region folders
    /// <summary>
    /// A lower Priority value counts as higher priority. The method finds the folder whose priority
    /// is nearest to the selected one in the requested direction and swaps the two values. For
    /// example, with priorities 1, 3, 4, 7 and 4 selected, increasing swaps with 3 and decreasing
    /// swaps with 7. The comparisons are strict, so folders with an equal priority are skipped.
    /// Among equally near candidates, the first one in tree order wins.
    /// </summary>
    private void ChangeFolderPriority(bool increase)
    {
      if (!CanCreateFolder())
      {
        return;
      }

      if (navProfiles.SelectedNode == null || navProfiles.SelectedNode.Tag == null ||
          !(navProfiles.SelectedNode.Tag is ProfileFolder))
      {
        return;
      }

      TreeNode selectedNode = navProfiles.SelectedNode;
      ProfileFolder selectedFolder = (navProfiles.SelectedNode.Tag as ProfileFolder);
      ProfileFolder nextFolder = null;

      foreach (TreeNode folderNode in navProfiles.Nodes)
      {
        ProfileFolder folder = folderNode.Tag as ProfileFolder;

        if (folder.Id != selectedFolder.Id)
        {
          if ((increase && (folder.Priority < selectedFolder.Priority)) ||
              (!increase && (folder.Priority > selectedFolder.Priority)))
          {
            if (nextFolder == null ||
                Math.Abs(selectedFolder.Priority - nextFolder.Priority) >
                Math.Abs(selectedFolder.Priority - folder.Priority))
            {
              nextFolder = folder;
            }
          }
        }
      }

      // When no candidate exists (already first or last), nothing is saved, re-sorted or audited.
      if (nextFolder != null)
      {
        int oldPriority = selectedFolder.Priority;
        selectedFolder.Priority = nextFolder.Priority;
        nextFolder.Priority = oldPriority;

        // Both folders are saved after the in-memory swap, so the stored priorities stay a
        // permutation of the old ones.
        crmiProfilesManager.UpdateProfileFolder(nextFolder);
        crmiProfilesManager.UpdateProfileFolder(selectedFolder);

        this.SortNavProfiles(selectedNode);

        this.ResizeProfilesTree();

        // The audit entry records the folder name, its old priority, its new priority and the log
        // type text.
        EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update, string.Format(Properties.Resources.AuditChangeFolderPriority, selectedFolder.Name, oldPriority, selectedFolder.Priority, GetTypeString()));
      }
    }
    #endregion

    #region Profiles

    /// <summary>
    /// The parent passed in may be a folder node or a profile node. For a profile node, its
    /// siblings are searched instead. Matching is by Id, so a node is found even when its Tag is a
    /// different object for the same profile. Returns null when there is no match.
    /// </summary>
    TreeNode GetProfileTreeNode(TreeNode parent, Profile profile)
    {
      TreeNodeCollection nodes;

      //node options are displayed both for profiles and rules list
      //so the tree node can be on the same level or one level higher    
      if (parent.Parent != null)
      {
        nodes = parent.Parent.Nodes;
      }
      else
      {
        nodes = parent.Nodes;
      }

      foreach (TreeNode node in nodes)
      {
        Profile nodeProfile = node.Tag as Profile;
        if (nodeProfile.Id == profile.Id)
        {
          return node;
        }
      }

      return null;
    }

    /// <summary>
    /// The profile to move comes from a selected tree profile node or, failing that, from exactly
    /// one selected row of the profiles list. The swap uses the same nearest-neighbour rule as
    /// ChangeFolderPriority, with lower values ranking higher.
    /// </summary>
    private void ChangeProfilePriority(bool increase)
    {
      if (!CanCreateProfile(true))
      {
        return;
      }

      if (navProfiles.SelectedNode == null || navProfiles.SelectedNode.Tag == null)
      {
        return;
      }

      Profile selectedProfile = null;
      TreeNode parentNode = navProfiles.SelectedNode;

      //the selection may be on a profile from the profiles list
      //or on a profile from the profiles tree
      if (navProfiles.SelectedNode.Tag is Profile)
      {
        selectedProfile = navProfiles.SelectedNode.Tag as Profile;
      }
      else if (lvProfiles.SelectedIndices.Count == 1)
      {
        int index = lvProfiles.SelectedIndices[0];
        selectedProfile = profilesList[index];
      }

      if (selectedProfile == null)
      {
        return;
      }

      Profile nextProfile = null;
      List<Profile> lstProfiles = null;
      //optimization if the current profile is selected in the profiles tree
      //we retrieve all profiles from the folder instead of reading them from the list
      if (navProfiles.SelectedNode.Tag is Profile)
      {
        // With a tree profile selected, candidates are read from the manager for its folder,
        // because profilesList is only loaded for a selected folder.
        lstProfiles = crmiProfilesManager.GetProfiles(selectedProfile.FolderId);
      }
      else
      {
        lstProfiles = profilesList;
      }

      foreach (Profile profile in lstProfiles)
      {
        if (profile.Id != selectedProfile.Id)
        {
          if ((increase && (profile.Priority < selectedProfile.Priority)) ||
              (!increase && (profile.Priority > selectedProfile.Priority)))
          {
            if (nextProfile == null ||
                Math.Abs(selectedProfile.Priority - nextProfile.Priority) >
                Math.Abs(selectedProfile.Priority - profile.Priority))
            {
              nextProfile = profile;
            }
          }
        }
      }

      if (nextProfile != null)
      {
        int oldPriority = selectedProfile.Priority;
        selectedProfile.Priority = nextProfile.Priority;
        nextProfile.Priority = oldPriority;

        //for profiles we need to change both priority in the profiles list and on the profiles tree
        //the selected node can be a profiles tree node of a profiles list node, both need to be updated
        crmiProfilesManager.UpdateProfile(nextProfile, nextProfile.FolderId);
        crmiProfilesManager.UpdateProfile(selectedProfile, selectedProfile.FolderId);

        // The node Tags are replaced with the objects whose Priority was just swapped. This way
        // the tree sorter sees the new values even when a node held another object with the same
        // Id.
        TreeNode nodeCurrProfile = this.GetProfileTreeNode(parentNode, selectedProfile);
        TreeNode nodenextProfile = this.GetProfileTreeNode(parentNode, nextProfile);

        if (nodeCurrProfile != null)
        {
          nodeCurrProfile.Tag = selectedProfile;
        }

        if (nodenextProfile != null)
        {
          nodenextProfile.Tag = nextProfile;
        }

        // Only when the list is ordered by column 2 is the selection moved to the index that
        // nextProfile holds in profilesList. If it is not found there (-1), the selection is left
        // alone.
        int nextIndex = profilesList.IndexOf(nextProfile);

        if (nextIndex != -1 && profileSorter.SortColumn == 2)
        {
          lvProfiles.SelectedIndices.Clear();
          lvProfiles.SelectedIndices.Add(nextIndex);
          lvProfiles.EnsureVisible(nextIndex);
        }

        // Layout is suspended while the tree re-sorts around the parent node, and the tree is
        // resized afterwards to fit.
        this.navProfiles.SuspendLayout();
        this.SortNavProfiles(parentNode);
        this.navProfiles.ResumeLayout();

        this.ResizeProfilesTree();

        EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update, string.Format(Properties.Resources.AuditChangeRuleSetPriority, selectedProfile.Name, oldPriority, selectedProfile.Priority, GetTypeString()));
      }
    }
    #endregion

  }
}
