/*
 * Implements the rule and rule-set operations of the scanning profiles page: reordering rules by
 * swapping priorities, permission checks per log type, responding to requests from other modules,
 * building a Windows rule from an event, selecting nodes and rows, and creating folders with
 * unique names. Most actions first check the user's rights for the selected log type via
 * `userRights`, which `OnRequest` and `FullRefresh` load from the framework's shared objects. The
 * CRMI managers persist each change before the tree or list view is updated. Changes are then
 * written to the audit log. Help and extra-info paths are read from XML files in the configured
 * data folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

using CommonUtils;
using CalvaTro;
using CalvaTro.UI;
using selmcrmi;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;

using CommonObjects = CommonUtils;
using ProfilesManager = selmcrmi.ProfilesSettings.ProfilesManager;
using RulesManager = selmcrmi.RulesSettings.RulesManager;
using CRMIFilter = selmcrmi.FiltersSettings.Filter;
using DbStructure = selmcrmi.DbStructure;
using ScanningProfiles.Properties;

namespace ScanningProfiles
{
    public partial class ScanningProfilesPage : PageControl
    {
        /// <summary>
        /// Moves the single selected rule one step by exchanging its priority with the nearest rule
        /// on the requested side. With increase true it looks for the nearest lower priority
        /// number; with increase false, the nearest higher one. Example: priorities 1, 3 and 7,
        /// selected 7, increase true: 1 and 3 qualify and 3 is closest, so the selected rule gets 3
        /// and the other gets 7.
        /// </summary>
        private void ChangeRulePriority(bool increase)
        {
            // Does nothing unless the user has write rights (a warning is shown otherwise) and
            // exactly one row is selected. `lvRules` row indices map directly onto `rulesList`.
            if (CanCreateRule(true) && lvRules.SelectedIndices.Count == 1)
            {
                RuleInfo selectedRule = rulesList[lvRules.SelectedIndices[0]];
                RuleInfo swapRule = null;
                foreach (RuleInfo rule in rulesList)
                {
                    // The selected rule is skipped by id, so a rule with an equal priority is
                    // never a candidate.
                    if (rule.Id != selectedRule.Id)
                    {
                        if ((increase && rule.Priority < selectedRule.Priority) ||
                            (!increase && rule.Priority > selectedRule.Priority))
                        {
                            // Keeps the candidate with the smallest priority distance. On a tie,
                            // the first one found in list order stays, because the comparison is
                            // strict.
                            if ((object)swapRule == null ||
                                Math.Abs(selectedRule.Priority - swapRule.Priority) > Math.Abs(selectedRule.Priority - rule.Priority))
                            {
                                swapRule = rule;
                            }
                        }
                    }
                }

                // No swap happens when the selected rule is already at the end in that direction,
                // for example the lowest number when increasing.
                if ((object)swapRule != null)
                {
                    int oldPriority = selectedRule.Priority;
                    selectedRule.Priority = swapRule.Priority;
                    swapRule.Priority = oldPriority;
                    // Both rules are saved before the in-memory list is re-sorted. The list order
                    // therefore reflects priorities that have already been stored.
                    crmiRulesManager.UpdateRule(swapRule);
                    crmiRulesManager.UpdateRule(selectedRule);

                    // The swapped rule's index is read before sorting. Only when sorting on column
                    // 1 is the selection moved to that index. The sort that follows puts the
                    // selected rule there if that column orders by priority.
                    int swapIndex = rulesList.IndexOf(swapRule);
                    if (swapIndex != -1 && ruleSorter.SortColumn == 1)
                    {
                        lvRules.SelectedIndices.Clear();
                        lvRules.SelectedIndices.Add(swapIndex);
                        lvRules.EnsureVisible(swapIndex);
                    }

                    // Re-sorting with the current sorter reorders the rows to the new priorities;
                    // `Refresh` repaints the list view.
                    rulesList.Sort(ruleSorter);
                    lvRules.Refresh();

                    //audit
                    EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update,
                        string.Format(Resources.AuditChangeRulePriority, selectedRule.Name, oldPriority, selectedRule.Priority, GetTypeString()));
                }
            }
        }

        /// <summary>
        /// Marks the column header the rules sorter uses, choosing the header image by sort
        /// direction after clearing the images on the other headers.
        /// </summary>
        private void SetRulesSortColumn()
        {
            ListViewUtils.ClearHeaderImages(lvRules);
            ListViewUtils.SetHeaderImage(lvRules.Columns[ruleSorter.SortColumn], ruleSorter.SortAscending ? 7 : 8);
            lvRules.Refresh();
        }

        /// <summary>
        /// Same as `SetRulesSortColumn`, for the profiles list and its sorter.
        /// </summary>
        private void SetProfilesSortColumn()
        {
            ListViewUtils.ClearHeaderImages(lvProfiles);
            ListViewUtils.SetHeaderImage(lvProfiles.Columns[profileSorter.SortColumn], profileSorter.SortAscending ? 7 : 8);
            lvProfiles.Refresh();
        }

        /// <summary>
        /// Predicate matching profiles whose name starts with the `profileToFind` field, ignoring
        /// case. A null culture means the current culture is used. The field is read rather than
        /// passed in, so it must be set before the predicate runs.
        /// </summary>
        private bool FindProfile(Profile profile)
        {
            return profile.Name.StartsWith(profileToFind, true, null);
        }

        /// <summary>
        /// Rule counterpart of `FindProfile`, reading the `ruleToFind` field with the same
        /// case-insensitive prefix match.
        /// </summary>
        private bool FindRule(RuleInfo rule)
        {
            return rule.Name.StartsWith(ruleToFind, true, null);
        }

        /// <summary>
        /// Shows the item count of whichever list view is visible. The text is empty when no tree
        /// node is selected or neither list is shown. The profiles list is tested first.
        /// </summary>
        private void UpdateStatusBar()
        {
            if (navProfiles.SelectedNode == null)
            {
                Framework.SetStatusBar("", -1, false);
            }
            else if (lvProfiles.Visible)
            {
                Framework.SetStatusBar(string.Format(Resources.RuleSetsCount, profilesList.Count), -1, false);
            }
            else if (lvRules.Visible)
            {
                Framework.SetStatusBar(string.Format(Resources.RulesCount, rulesList.Count), -1, false);
            }
            else
            {
                Framework.SetStatusBar("", -1, false);
            }
        }

        /// <summary>
        /// Called when the page becomes active. It refreshes the status bar and re-applies the
        /// license restrictions.
        /// </summary>
        public override void OnSelect()
        {
            UpdateStatusBar();
            bool restriction = ApplyRestrictions();

            // The right view is rebuilt only when the browser's visibility disagrees with the
            // restriction result. That covers two cases: a browser still shown for a type that is
            // now licensed, or a list shown for a type that is now restricted.
            if ((webBrowser.Visible == true && restriction == false) ||
                (webBrowser.Visible == false && restriction == true))
            {
                UpdateRightView(null);
            }
            EventsManagerAudit.AuditOperation.LogInfo(@"Scanning profiles: module selected", "");
        }

        /// <summary>
        /// Entry point for messages from other modules. It always returns null.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            LANDETROLog.LogInfo(">> sender={0} method={1}", senderId, method);
            // This test is ordinal and case-sensitive and stands apart from the chain below, which
            // compares ignoring case. After a full refresh the method still falls through to the
            // other checks.
            if (method == "fullRefresh")
            {
                FullRefresh();
            }

            if (String.Compare("selectRule", method, true) == 0)
            {
                // Rights are loaded lazily, since a request can arrive before the page has been
                // refreshed.
                if (userRights == null)
                {
                    userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
                }

                LANDETROLog.LogInfo("Select rule message was received");
                // `list[0]` must be a `RuleInfo`; any other object makes the cast throw.
                RuleInfo rule = (RuleInfo)list[0];

                //find profile based on type
                int typeIndex = GetProfileIndex(rule.Type);
                
                // Selecting the log type in the combo switches the page to that type before
                // searching all rules for the rule's name.
                cbLogType.SelectedIndex = typeIndex;  

                SearchAllRules(rule.Name, null, true);
            }
            else if (String.Compare("editRule", method, true) == 0)
            {
                RuleInfo rule = (RuleInfo)list[0];
                LANDETROLog.LogInfo("Edit rule message was received");

                List<RuleInfo> rules = new List<RuleInfo>();
                rules.Add(rule);

                if (userRights == null)
                {
                    userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
                }

                // Editing needs both managers, so CRMI is initialised on demand if either one is
                // missing.
                if (crmiProfilesManager == null || crmiRulesManager == null)
                {
                    InitializeCRMI();
                }

                // The flag is set before the edit dialog opens, so the edit routines can tell that
                // a request started the edit. Rule types without a case here are ignored.
                isRequestRuleEvaluation = true;
                switch (rules[0].Type)
                {
                    case RuleType.Windows:
                        EditWindowsRule(rules);
                        break;
                    case RuleType.SysLog:
                        EditSyslogRule(rules);
                        break;
                    case RuleType.W3C:
                        EditW3CRule(rules);
                        break;
                    case RuleType.DBMSAudit:
                        EditSQLServerAuditRule(rules);
                        break;
                    case RuleType.SNMP:
                        EditSNMPTrapsRule(rules);
                        break;
                }
            }
            else if (String.Compare("createRule", method, true) == 0)
            {
                if (userRights == null)
                {
                    userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
                }

                if (crmiProfilesManager == null || crmiRulesManager == null)
                {
                    InitializeCRMI();
                }

                // The creation path ensures rights and managers exactly as the edit path does,
                // then hands over the raw message arguments.
                CreateRuleFromEvent(list);
            }

            return null;
        }

        /// <summary>
        /// Builds a new rule from an event passed by another module and opens the Windows rule
        /// dialog prefilled with it. Expected layout: `list[0]` log type, `list[1]` event ids,
        /// `list[2]` event type as int, `list[3]` category, `list[4]` log table info. Only the
        /// Windows log type has a case. For any other type the rule is built but no dialog is
        /// shown.
        /// </summary>
        private void CreateRuleFromEvent( object[] list )
        {
            RuleInfo rule = new RuleInfo();
            // The name combines the event ids and the category through a format resource.
            rule.Name = string.Format( Resources.RuleNameFromEvent, list[1].ToString(), list[3].ToString() );
            rule.Description = "";
            rule.Importance = 2;
            rule.NormalOperationalTime = NOTType.Standard;
            rule.ActionType = 1;
            rule.Enabled = true;
            // New rules go into the profile held in `customRulesId`.
            rule.ProfileId = this.customRulesId;
            // Taking the profile's highest priority plus one places the new rule after every
            // existing rule in that profile. Example: highest 12 gives 13.
            rule.Priority = ( this.crmiRulesManager.GetMaxPriorityForProfile( rule.ProfileId ) + 1 );
            rule.EnableThreshold = false;
            rule.ThresholdInterval = 60;
            rule.ThresholdOccurrences = 10;

            DbStructure.LogType type = (DbStructure.LogType)list[0];
            switch ( type )
            {
                case DbStructure.LogType.Windows:
                    WindowsRuleCondition condition = new WindowsRuleCondition();
                    List<WindowsFilterLine> extendedFilters = new List<WindowsFilterLine>();
                    condition.EventIds = list[1].ToString();
                    condition.Category = list[3].ToString();
                    // The same list instance is passed to the parser below, so the condition and
                    // the filter share the extended filter lines.
                    condition.ExtendedFilters = extendedFilters;
                    DbStructure.LogTableInfo logTable = (DbStructure.LogTableInfo)list[4];
                    // The all-events pseudo table expands to every child table under the first log
                    // in the logs tree. "First" means the first key the tree's key collection
                    // enumerates. Any other table contributes only its own id.
                    if ( logTable.TableName == "ALL_WINDOWS_EVENTS" )
                    {
                        DbStructure.LogTableInfo logsTree = DbStructure.DbStructureInfo.GetLogsTree();
                        IEnumerator<string> enumLogs = logsTree.Children.Keys.GetEnumerator();
                        enumLogs.MoveNext();
                        string logName = enumLogs.Current;
                        rule.EventsLogsIds = new List<Guid>();
                        foreach ( string tableName in logsTree.Children[logName].Children.Keys )
                        {
                            rule.EventsLogsIds.Add( logsTree.Children[logName].Children[tableName].Id );
                        }
                    }
                    else
                    {
                        rule.EventsLogsIds = new List<Guid>( new Guid[] { logTable.Id } );
                    }

                    int eventType = (int) list[2];
                    // A value equal to one of the five listed flags turns on exactly that position
                    // in `EventTypes`; any other value, including a combination, leaves all five
                    // off. Example: 0x00000004 sets the third flag; 0x00000003 matches no case and
                    // sets none.
                    switch ( eventType )
                    {
                        case 0x00000001:
                            condition.Type = new EventTypes( true, false, false, false, false );
                            break;
                        case 0x00000002:
                            condition.Type = new EventTypes( false, true, false, false, false );
                            break;
                        case 0x00000004:
                            condition.Type = new EventTypes( false, false, true, false, false );
                            break;
                        case 0x00000008:
                            condition.Type = new EventTypes( false, false, false, true, false );
                            break;
                        case 0x00000010:
                            condition.Type = new EventTypes( false, false, false, false, true );
                            break;
                        default:
                            condition.Type = new EventTypes( false, false, false, false, false );
                            break;
                    }

                    // The condition is serialised into `Tag`, while the parser below builds the
                    // filter from the same inputs. The two switches must therefore stay in step.
                    rule.Tag = RuleCondition.Serialize( condition, typeof( WindowsRuleCondition ) );
                    WindowsEventsParser parser = new WindowsEventsParser();
                    parser.AddEvents( list[1].ToString() );
                    parser.AddCategories( list[3].ToString() );
                    // Sources, users and the admin-reference field are given empty strings because
                    // the event supplies no values for them.
                    parser.AddSources( "" );
                    parser.AddUsers( "" );
                    parser.AddEventRefersAdmin( "" );
                    parser.AddExtended( extendedFilters );
                    switch ( eventType )
                    {
                        case 0x00000001:
                            parser.AddEventTypes( new EventTypes( true, false, false, false, false ) );
                            break;
                        case 0x00000002:
                            parser.AddEventTypes( new EventTypes( false, true, false, false, false ) );
                            break;
                        case 0x00000004:
                            parser.AddEventTypes( new EventTypes( false, false, true, false, false ) );
                            break;
                        case 0x00000008:
                            parser.AddEventTypes( new EventTypes( false, false, false, true, false ) );
                            break;
                        case 0x00000010:
                            parser.AddEventTypes( new EventTypes( false, false, false, false, true ) );
                            break;
                        default:
                            parser.AddEventTypes( new EventTypes( false, false, false, false, false ) );
                            break;
                    }

                    // The parser returns the filter built from everything added above, using the
                    // rule's current `Filter` as its argument.
                    CRMIFilter filter = parser.GetFilter( rule.Filter );
                    rule.Filter = filter;

                    // The second argument is the negation of the write check, which is made here
                    // without a warning message. The dialog receives a one-element list holding
                    // the new rule.
                    DlgWindowsRuleProperties.Initialize( true, !CanCreateRule(), 
                        new List<selmcrmi.RulesSettings.RuleInfo>( new RuleInfo[] { rule } ) );
                    DlgWindowsRuleProperties.ShowDialog();

                    break;
            }
        }

        /// <summary>
        /// Logs that the module was left before the base class handles the leave.
        /// </summary>
        public override void OnLeave()
        {
            EventsManagerAudit.AuditOperation.LogInfo(@"Scanning profiles: module unselected", "");
            base.OnLeave();
        }

        #region Methods for tree.
        /// <summary>
        /// Rebuilds the page from scratch. Rights are re-read unconditionally, CRMI is
        /// re-initialised and the tree is reloaded in that order, since the tree load needs the
        /// managers.
        /// </summary>
        private void FullRefresh()
        {
            userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
            InitializeCRMI();
            LoadProfilesTree();

            // With an empty tree no node will be selected, so the right view is reset explicitly.
            if (navProfiles.Nodes.Count == 0)
            {
                UpdateRightView(null);
            }
        }

        /// <summary>
        /// Keeps a most-recent-first search history of at most 20 entries. A new text goes to the
        /// top and, if that makes 21, the oldest entry is dropped. A text already present is
        /// neither added again nor moved.
        /// </summary>
        private void UpdateFindToolbarHistory(string textToSearch)
        {
            //add value to combo that is used for searching
            if (tcbLook.Items.IndexOf(textToSearch) < 0)
            {
                tcbLook.Items.Insert(0, textToSearch);
                if (tcbLook.Items.Count > 20)
                {
                    tcbLook.Items.RemoveAt(tcbLook.Items.Count - 1);
                }
            }
        }

        /// <summary>
        /// Rebuilds the search-scope combo for the current tree selection. "All rules" is always
        /// present. "Current folder" is added when a node is selected, and "current rule set" only
        /// when that node has a parent, that is, a rule set under a folder.
        /// </summary>
        private void UpdateFindToolbarSource()
        {
            int currentIndex = tcbSource.SelectedIndex;
            tcbSource.Items.Clear();
            tcbSource.Items.Add(Resources.FindSourceAllRules);

            if (navProfiles.SelectedNode != null)
            {
                //display current folder
                tcbSource.Items.Add(Resources.FindSourceCurrentFolder);
                if (navProfiles.SelectedNode.Parent != null)
                {
                    //diplay current rule set
                    tcbSource.Items.Add(Resources.FindSourceCurrentRuleSet);
                }
            }

            // The previous choice survives only if it was not the first entry and still exists.
            // Example: index 2 with only two entries now falls back to 0.
            if (currentIndex > 0 && currentIndex < tcbSource.Items.Count)
            {
                tcbSource.SelectedIndex = currentIndex;
            }
            else
            {
                tcbSource.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Searches only top-level nodes, whose tags are expected to be folders. It stops at the
        /// first match and leaves the selection unchanged when none matches.
        /// </summary>
        private void SelectFolder(Guid folderId)
        {
            foreach (TreeNode node in navProfiles.Nodes)
            {
                ProfileFolder parentFolder = node.Tag as ProfileFolder;
                if (parentFolder.Id == folderId)
                {
                    navProfiles.SelectedNode = node;
                    return;
                }
            }
        }

        private void SelectProfile(Guid profileId)
        {
            // Returns early when the requested profile is already selected, so the selection is
            // not reassigned.
            if (navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is Profile &&
                (navProfiles.SelectedNode.Tag as Profile).Id == profileId)
            {
                return;
            }

            // Rule sets are looked for one level below the folders; deeper nodes are not visited.
            foreach (TreeNode parentNode in navProfiles.Nodes)
            {
                foreach (TreeNode childNode in parentNode.Nodes)
                {
                    Profile profile =  childNode.Tag as Profile;
                    if (profile.Id == profileId)
                    {
                        navProfiles.SelectedNode = childNode;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Selects and scrolls to the rule's row, but only while a rule set is selected in the
        /// tree, since only then does the rules list belong to it. An unknown id leaves the
        /// selection unchanged.
        /// </summary>
        private void SelectRule(Guid ruleId)
        {
            if (navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is Profile)
            {
                for (int index = 0; index < rulesList.Count; ++index)
                {
                    if (rulesList[index].Id == ruleId)
                    {
                        lvRules.SelectedIndices.Clear();
                        lvRules.SelectedIndices.Add(index);
                        lvRules.EnsureVisible(index);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the selected log type is Syslog or W3C and the matching license flag
        /// is off. In that case it also points the browser at the local information page. The two
        /// license objects are unboxed as `bool`, so they must be present in the shared objects.
        /// </summary>
        private bool ApplyRestrictions()
        {
            bool hasSyslog = (bool)Framework.GetSharedObject("licHasSyslog");
            bool hasW3C = (bool)Framework.GetSharedObject("licHasW3C");

            if (SelectedType == ProfileType.Syslog && !hasSyslog)
            {
                string fileName = GetExtraInfoFile("RulesSyslogLocalPath");
                if (!string.IsNullOrEmpty(fileName))
                {
                    webBrowser.Navigate(fileName);
                }
                // The type counts as restricted even if no page path was found and nothing was
                // navigated.
                return true;
            }

            if (SelectedType == ProfileType.W3C && !hasW3C)
            {
                string fileName = GetExtraInfoFile("RulesW3CLocalPath");
                if (!string.IsNullOrEmpty(fileName))
                {
                    webBrowser.Navigate(fileName);
                }
                return true;
            }

            return false;
        }

        private void SortNavProfiles(TreeNode selectedNode)
        {
            // Sorting the tree can drop the highlight, so the previous node is selected again
            // afterwards.
            navProfiles.Sort();
            navProfiles.SelectedNode = selectedNode; //needed to highlight previous selection
        }

        /// <summary>
        /// Write right for the selected log type's rule area. Unlike `CanCreateProfile` and
        /// `CanCreateRule`, the warning is always shown on refusal. A type without a case yields
        /// false.
        /// </summary>
        private bool CanCreateFolder()
        {
            bool canCreateFolder = false;
            switch (SelectedType)
            {
                case ProfileType.Windows:
                    canCreateFolder = ((userRights.GetRightPolicy("ProcessingRules.Windows") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.SQLServer:
                    canCreateFolder = ((userRights.GetRightPolicy("ProcessingRules.SQLServer") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.W3C:
                    canCreateFolder = ((userRights.GetRightPolicy("ProcessingRules.W3C") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.Syslog:
                    canCreateFolder = ((userRights.GetRightPolicy("ProcessingRules.Syslog") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.SNMP:
                    canCreateFolder = ((userRights.GetRightPolicy("ProcessingRules.SNMP") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.ORACLE:
                    canCreateFolder = ((userRights.GetRightPolicy("ProcessingRules.ORACLE") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
            }

            if (!canCreateFolder)
            {
                MsgBox.Show(Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return (canCreateFolder);
        }

        /// <summary>
        /// Delete needs every bit of the mask 7 set in the right policy of the selected type, not
        /// only the Write flag. The warning is always shown on refusal.
        /// </summary>
        private bool CanDeleteFolder()
        {
            bool canDeleteFolder = false;
            switch (SelectedType)
            {
                case ProfileType.Windows:
                    canDeleteFolder = ((userRights.GetRightPolicy("ProcessingRules.Windows") & 7) == 7);
                    break;
                case ProfileType.SQLServer:
                    canDeleteFolder = ((userRights.GetRightPolicy("ProcessingRules.SQLServer") & 7) == 7);
                    break;
                case ProfileType.W3C:
                    canDeleteFolder = ((userRights.GetRightPolicy("ProcessingRules.W3C") & 7) == 7);
                    break;
                case ProfileType.Syslog:
                    canDeleteFolder = ((userRights.GetRightPolicy("ProcessingRules.Syslog") & 7) == 7);
                    break;
                case ProfileType.SNMP:
                    canDeleteFolder = ((userRights.GetRightPolicy("ProcessingRules.SNMP") & 7) == 7);
                    break;
                case ProfileType.ORACLE:
                    canDeleteFolder = ((userRights.GetRightPolicy("ProcessingRules.ORACLE") & 7) == 7);
                    break;
            }

            if (!canDeleteFolder)
            {
                MsgBox.Show(Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return (canDeleteFolder);
        }


        /// <summary>
        /// Silent variant: it only reports the right and shows no message.
        /// </summary>
        private bool CanCreateProfile()
        {
            return CanCreateProfile(false);
        }

        /// <summary>
        /// Same Write test as `CanCreateFolder`, but the warning appears only when `showMessage` is
        /// true. Callers that only enable or disable UI can therefore ask without a popup.
        /// </summary>
        private bool CanCreateProfile(bool showMessage)
        {
            bool canCreateProfile = false;
            switch (SelectedType)
            {
                case ProfileType.Windows:
                    canCreateProfile = ((userRights.GetRightPolicy("ProcessingRules.Windows") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.SQLServer:
                    canCreateProfile = ((userRights.GetRightPolicy("ProcessingRules.SQLServer") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.W3C:
                    canCreateProfile = ((userRights.GetRightPolicy("ProcessingRules.W3C") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.Syslog:
                    canCreateProfile = ((userRights.GetRightPolicy("ProcessingRules.Syslog") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.SNMP:
                    canCreateProfile = ((userRights.GetRightPolicy("ProcessingRules.SNMP") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.ORACLE:
                    canCreateProfile = ((userRights.GetRightPolicy("ProcessingRules.ORACLE") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
            }

            if (!canCreateProfile)
            {
                if (showMessage)
                {
                    MsgBox.Show(Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            return (canCreateProfile);
        }


        /// <summary>
        /// Same mask-7 test as `CanDeleteFolder`, always warning on refusal.
        /// </summary>
        private bool CanDeleteProfile()
        {
            bool canDeleteProfile = false;
            switch (SelectedType)
            {
                case ProfileType.Windows:
                    canDeleteProfile = ((userRights.GetRightPolicy("ProcessingRules.Windows") & 7) == 7);
                    break;
                case ProfileType.SQLServer:
                    canDeleteProfile = ((userRights.GetRightPolicy("ProcessingRules.SQLServer") & 7) == 7);
                    break;
                case ProfileType.W3C:
                    canDeleteProfile = ((userRights.GetRightPolicy("ProcessingRules.W3C") & 7) == 7);
                    break;
                case ProfileType.Syslog:
                    canDeleteProfile = ((userRights.GetRightPolicy("ProcessingRules.Syslog") & 7) == 7);
                    break;
                case ProfileType.SNMP:
                    canDeleteProfile = ((userRights.GetRightPolicy("ProcessingRules.SNMP") & 7) == 7);
                    break;
                case ProfileType.ORACLE:
                    canDeleteProfile = ((userRights.GetRightPolicy("ProcessingRules.ORACLE") & 7) == 7);
                    break;
            }

            if (!canDeleteProfile)
            {
                MsgBox.Show(Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return (canDeleteProfile);
        }

        /// <summary>
        /// Silent variant used where only the answer is needed, such as the read-only flag for the
        /// rule dialog.
        /// </summary>
        private bool CanCreateRule()
        {
            return CanCreateRule(false);
        }

        /// <summary>
        /// Write test for rules; it warns only when `showMessage` is true, as `ChangeRulePriority`
        /// requests.
        /// </summary>
        private bool CanCreateRule(bool showMessage)
        {
            bool canCreateRule = false;
            switch (SelectedType)
            {
                case ProfileType.Windows:
                    canCreateRule = ((userRights.GetRightPolicy("ProcessingRules.Windows") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.SQLServer:
                    canCreateRule = ((userRights.GetRightPolicy("ProcessingRules.SQLServer") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.W3C:
                    canCreateRule = ((userRights.GetRightPolicy("ProcessingRules.W3C") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.Syslog:
                    canCreateRule = ((userRights.GetRightPolicy("ProcessingRules.Syslog") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.SNMP:
                    canCreateRule = ((userRights.GetRightPolicy("ProcessingRules.SNMP") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
                case ProfileType.ORACLE:
                    canCreateRule = ((userRights.GetRightPolicy("ProcessingRules.ORACLE") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
                    break;
            }

            if (!canCreateRule)
            {
                if (showMessage)
                {
                    MsgBox.Show(Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            return (canCreateRule);
        }


        /// <summary>
        /// Mask-7 test for deleting rules, always warning on refusal.
        /// </summary>
        private bool CanDeleteRule()
        {
            bool canDeleteRule = false;
            switch (SelectedType)
            {
                case ProfileType.Windows:
                    canDeleteRule = ((userRights.GetRightPolicy("ProcessingRules.Windows") & 7) == 7);
                    break;
                case ProfileType.SQLServer:
                    canDeleteRule = ((userRights.GetRightPolicy("ProcessingRules.SQLServer") & 7) == 7);
                    break;
                case ProfileType.W3C:
                    canDeleteRule = ((userRights.GetRightPolicy("ProcessingRules.W3C") & 7) == 7);
                    break;
                case ProfileType.Syslog:
                    canDeleteRule = ((userRights.GetRightPolicy("ProcessingRules.Syslog") & 7) == 7);
                    break;
                case ProfileType.SNMP:
                    canDeleteRule = ((userRights.GetRightPolicy("ProcessingRules.SNMP") & 7) == 7);
                    break;
                case ProfileType.ORACLE:
                    canDeleteRule = ((userRights.GetRightPolicy("ProcessingRules.ORACLE") & 7) == 7);
                    break;
            }

            if (!canDeleteRule)
            {
                MsgBox.Show(Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return (canDeleteRule);
        }

        /// <summary>
        /// Localised log-type name used in audit messages; an unknown type gives an empty string.
        /// </summary>
        private string GetTypeString()
        {
            switch (SelectedType)
            {
                case ProfileType.Windows:
                    return Resources.AuditWindows;
                case ProfileType.Syslog:
                    return Resources.AuditSyslog;
                case ProfileType.W3C:
                    return Resources.AuditW3C;
                case ProfileType.SQLServer:
                    return Resources.AuditSqlServer;

                case ProfileType.SNMP:
                    return Resources.AuditSnmpTraps;

                case ProfileType.ORACLE:
                    return Resources.AuditOracle;

                default:
                    return "";
            }
        }

        /// <summary>
        /// Reads the text of `/ExtraInfo/&lt;valueName&gt;` from the extra-info XML in the data
        /// folder. With `isLocal` the text is treated as a file under the Templates folder.
        /// Example: text `x.htm` gives `&lt;DataFolder&gt;\Templates\x.htm`. A missing element, a
        /// missing file or a parse error returns an empty string; errors are logged rather than
        /// thrown.
        /// </summary>
        private static string LoadExtraLink(string valueName, bool isLocal)
        {
            GlobalConfig gc = new GlobalConfig();
            string linksFilePath = gc.DataFolder + @"\toolcfg_extraInfo.xml";
            XmlDocument xmlDoc = new XmlDocument();

            string value = "";
            try
            {
                xmlDoc.Load(linksFilePath);
                XmlNode valueNode = xmlDoc.SelectSingleNode(@"/ExtraInfo/" + valueName);
                if (valueNode != null)
                {
                    value = valueNode.InnerText;
                    if (isLocal)
                    {
                        value = gc.DataFolder + @"\Templates\" + value;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }

            return value;
        } 
        
        /// <summary>
        /// Wraps the lookup in a wait cursor. The finally block restores the default cursor even if
        /// the lookup throws.
        /// </summary>
        private string GetExtraInfoFile(string localId)
        {
            string uri = "";

            this.Cursor = Cursors.WaitCursor;
            try
            {
                uri = LoadExtraLink(localId, true);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            return uri;
        }

        #endregion

        #region Help
        /// <summary>
        /// A topic id that parses as an integer opens that topic by id. Any other string is passed
        /// as a keyword to the help file. Example: "1200" uses `TopicId`, while "intro" uses the
        /// keyword overload. Parsing is tried through `Convert` and the exception is swallowed to
        /// decide.
        /// </summary>
        private void LaunchHelp(string topicId)
        {
            bool isInt = true;
            try
            {
                Convert.ToInt32(topicId);
            }
            catch
            {
                isInt = false;
            }

            if (isInt)
            {
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
            }
            else
            {
                Help.ShowHelp(this, helpFile, topicId);
            }
        }

        /// <summary>
        /// Fills the help fields from the help-topics XML. The help file path is relative to the
        /// home folder and the quick guide to the data folder; the topic id and FAQ link are kept
        /// as read. If loading fails, the error is logged and the fields keep their previous
        /// values.
        /// </summary>
        private void LoadHelpTopics()
        {
            GlobalConfig gc = new GlobalConfig();
            string topicsFilePath = gc.DataFolder + @"\toolcfg_helpTopics.xml";
            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                xmlDoc.Load(topicsFilePath);

                // A missing element yields an empty string, so `helpFile` becomes the bare home
                // folder path.
                helpFile = gc.HomeFolder + GetHelpTopicValue(xmlDoc, "HelpFile");
                helpTopicGeneral = GetHelpTopicValue(xmlDoc, "RulesTopicId");
                quickGuideProcRules = gc.DataFolder + GetHelpTopicValue(xmlDoc, "QuickGuideEventProcRules");
                faqLink = GetHelpTopicValue(xmlDoc, "FaqLink");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Returns the inner text of `/HelpTopics/&lt;name&gt;`, or an empty string when that
        /// element is absent.
        /// </summary>
        private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
        {
            XmlNode topicNode = xmlDoc.SelectSingleNode(@"/HelpTopics/" + name);
            if (topicNode != null)
            {
                return topicNode.InnerText;
            }
            else
            {
                return "";
            }
        }

        #endregion
        /// <summary>
        /// A folder name is valid when it is not blank after trimming. It must also not already be
        /// used by another folder of the selected type; `skipId` excludes one record from the
        /// check.
        /// </summary>
        private bool ValidateFolderName(string name, Guid skipId)
        {
            name = name.Trim();
            if (name.Length == 0)
            {
                return false;
            }

            return (!crmiProfilesManager.CheckIfRuleFolderExists(name, SelectedType, skipId));
        }

        /// <summary>
        /// No trimming or blank check is done here; uniqueness within the selected type is the only
        /// test.
        /// </summary>
        private bool ValidateProfileName(string name, Guid skipId)
        {
            return (!crmiProfilesManager.CheckIfRuleSetExists(name, SelectedType, skipId));
        }

        private bool ValidateRuleName(string name, Guid skipId)
        {
            return (!crmiProfilesManager.CheckIfRuleSetExists(name, SelectedType, skipId));
        }

        /// <summary>
        /// Appends an increasing counter until the name is free. Example: if "New Folder" and "New
        /// Folder(1)" exist, the result is "New Folder(2)".
        /// </summary>
        private string BuildNewFolderName()
        {
            string baseName = Resources.NewFolderName;
            string folderName = baseName;

            int count = 0;
            while (!ValidateFolderName(folderName, Guid.Empty))
            {
                ++count;
                folderName = baseName + "(" + count + ")";
            }
            return folderName;
        }

        private string BuildNewProfileName()
        {
            return BuildProfileName(Resources.NewProfileName);
        }

        /// <summary>
        /// Same counter scheme as for folders, with no space before the parenthesis. Example:
        /// "Copy" taken gives "Copy(1)".
        /// </summary>
        private string BuildProfileName(string oldName)
        {
            int count = 0;
            string newName = oldName;

            while (!ValidateProfileName(newName, Guid.Empty))
            {
                ++count;
                newName = oldName + "(" + count + ")";
            }
            return newName;
        }

        /// <summary>
        /// Same as `BuildProfileName`, except that a space goes before the parenthesis, as in "Rule
        /// (1)".
        /// </summary>
        private string BuildRuleName(string oldName)
        {
            int count = 0;
            string newName = oldName;

            while (!ValidateRuleName(newName, Guid.Empty))
            {
                ++count;
                newName = oldName + " (" + count + ")";
            }
            return newName;
        }

        /// <summary>
        /// Creates a folder with a unique name and the next folder priority for the selected type,
        /// adds it to the tree and starts renaming. Nothing happens without write rights; the
        /// warning comes from `CanCreateFolder`.
        /// </summary>
        private void CreateFolder()
        {
            if (CanCreateFolder())
            {
                ProfileFolder newFolder = new ProfileFolder();
                newFolder.Name = BuildNewFolderName();
                newFolder.Type = SelectedType;
                // Taking the highest existing folder priority plus one places the folder last.
                // Example: highest 4 gives 5.
                newFolder.Priority = crmiProfilesManager.GetMaxPriorityForFolders(newFolder.Type) + 1;

                crmiProfilesManager.AddProfileFolder(newFolder);

                // After adding, the folder is re-read by name, so the tree node holds the object
                // as stored rather than the local instance. This relies on the generated name
                // being unique.
                newFolder = crmiProfilesManager.GetFolderByName(newFolder.Name, SelectedType);

                TreeNode newFolderNode = AddFolderToTree(newFolder);
                // Starts in-place rename right away, so the generated name is only a placeholder
                // the user can overwrite. The node is selected first, as Windows does for a label
                // edit (Mono's tree view does not).
                navProfiles.SelectedNode = newFolderNode;
                // Editing starts only after the node has been added and selected.
                newFolderNode.BeginEdit();

                //audit
                EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Create, 
                    string.Format(Resources.AuditCreateFolder, newFolder.Name, GetTypeString()));
                // The creation goes both to the database audit and to the operation log, with the
                // log type and folder name.
                EventsManagerAudit.AuditOperation.LogInfo(@"Scanning Profiles : Create folder",
                   "Log : " + GetTypeString() + ";" + newFolder.Name);
            }
        }
    }
}
