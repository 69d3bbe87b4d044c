/*
 * Handles the user events of a page that lists profiles (rule sets) grouped under folders in the
 * navProfiles tree, with their details and rules in the virtual list views lvProfiles and lvRules.
 * The two RetrieveVirtualItem handlers build rows on demand from profilesList and rulesList, and
 * SelectedType picks which rule-set store supplies each last-modified time. Clicks, keys and menu
 * items route to page methods such as CreateProfile, EditRule, DeleteFolder and
 * ChangeRulePriority. The SaveData callbacks persist dialog results through crmiProfilesManager or
 * crmiRulesManager, refresh the tree or list, and write audit entries. Two timers defer work:
 * timerSortTree re-sorts the tree after an edit, and timerUpdateActions batches action updates
 * after rule selection changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml.Schema;

using CommonUtils;
using CommonUtils.PropertyPage;
using CalvaTro;
using CalvaTro.UI;
using CalvaTro.UI.MessageQueueTable;
using selmcrmi.ESMSettings;
using selmcrmi.ESMSettings.Data;
using selmcrmi.ProcessingActions.LogBufferActions.LogBufferActionsSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using selmukPLEsmUi.Common;
using Audit = EventsManagerAudit.Audit;

namespace ScanningProfiles
{
	public partial class ScanningProfilesPage : PageControl
    {
        #region Events handlers

        /// <summary>
        /// Virtual-mode callback that builds the row for e.ItemIndex from profilesList. The columns
        /// are name, description, priority and last-modified time. The name is set before the try,
        /// so if a later step throws (for example a null Description), the row still shows its
        /// name. The exception is then only logged as a warning, and the row keeps whatever
        /// sub-items were added before the failure.
        /// </summary>
        private void lvProfiles_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = new ListViewItem(profilesList[e.ItemIndex].Name);
            try
            {
                // Descriptions longer than 250 characters are cut to their first 250 and get "..."
                // appended, so a 300-character description is shown as 253 characters.
                e.Item.SubItems.Add(profilesList[e.ItemIndex].Description.Length > 250 ? profilesList[e.ItemIndex].Description.Substring(0, 250) + "..." : profilesList[e.ItemIndex].Description);
                e.Item.SubItems.Add(profilesList[e.ItemIndex].Priority.ToString());

                e.Item.ImageIndex = this.GetProfileImageIndex(profilesList[e.ItemIndex].Type);

                DObj tmp = null;

                // The store is chosen by the page's SelectedType, not by the profile's own Type.
                // WMIRules profiles are looked up in the same Windows rule-set store as Windows
                // profiles. A type with no case here leaves tmp null.
                switch (this.SelectedType)
                {
                    case ProfileType.Windows:
                        tmp = NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets.O_WindowsRuleSets._DObj.LookupObjectById(profilesList[e.ItemIndex].Id);
                        break;
                    case ProfileType.W3C:
                        tmp = NSESMSettings.NSProcessing.NSRuleSets.NSW3CRuleSets.O_W3CRuleSets._DObj.LookupObjectById(profilesList[e.ItemIndex].Id);
                        break;
                    case ProfileType.SnmpTraps:
                        tmp = NSESMSettings.NSProcessing.NSRuleSets.NSSNMPRuleSets.O_SNMPRuleSets._DObj.LookupObjectById(profilesList[e.ItemIndex].Id);
                        break;
                    case ProfileType.SQLServerAudit:
                        tmp = NSESMSettings.NSProcessing.NSRuleSets.NSSQLRuleSets.O_SQLRuleSets._DObj.LookupObjectById(profilesList[e.ItemIndex].Id);
                        break;
                    case ProfileType.Syslog:
                        tmp = NSESMSettings.NSProcessing.NSRuleSets.NSSyslogRuleSets.O_SyslogRuleSets._DObj.LookupObjectById(profilesList[e.ItemIndex].Id);
                        break;
                    case ProfileType.OracleAudit:
                        tmp = NSESMSettings.NSProcessing.NSRuleSets.NSOracleRuleSets.O_OracleRuleSets._DObj.LookupObjectById(profilesList[e.ItemIndex].Id);
                        break;
                    case ProfileType.WMIRules:
                        tmp = NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets.O_WindowsRuleSets._DObj.LookupObjectById(profilesList[e.ItemIndex].Id);
                        break;
                }

                // An empty string still adds the sub-item when the profile is not found or the
                // type has no store. The last-modified column is therefore always present on a
                // successfully built row.
                if (tmp != null)
                {
                    e.Item.SubItems.Add(tmp.LastModTime.ToString());
                }
                else
                {
                    e.Item.SubItems.Add("");
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogWarning("Failed to retrive item {0} in the profiles list, exception: {1}", e.ItemIndex, exc.Message);
            }
        }

        /// <summary>
        /// Virtual-mode callback for the rules list. The columns are name, priority,
        /// classification, actions, description and last-changed date. As in the profiles callback,
        /// the name is set outside the try, and any failure in a later column is logged as a
        /// warning and leaves a partial row.
        /// </summary>
        private void lvRules_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = new ListViewItem(rulesList[e.ItemIndex].Name);
            try
            {
                e.Item.SubItems.Add(rulesList[e.ItemIndex].Priority.ToString());
                e.Item.SubItems.Add(GetClassificationString(rulesList[e.ItemIndex]));
                e.Item.SubItems.Add(GetActionsString(rulesList[e.ItemIndex]));
                // Uses the same 250-character cut and "..." suffix as the profile description
                // column.
                e.Item.SubItems.Add(rulesList[e.ItemIndex].Description.Length > 250 ? rulesList[e.ItemIndex].Description.Substring(0, 250) + "..." : rulesList[e.ItemIndex].Description);
                // The icon depends on both the rule type and its Enabled flag, so enabling or
                // disabling a rule changes its image.
                e.Item.ImageIndex = GetRuleImageIndex(rulesList[e.ItemIndex].Type, rulesList[e.ItemIndex].Enabled);
                e.Item.SubItems.Add(GetLastChangedDateRule(rulesList[e.ItemIndex].Id));
            }
            catch (Exception exc)
            {                
                LANDETROLog.LogWarning("Failed to retrive item {0} in the profiles list, exception: {1}", e.ItemIndex, exc.Message);
            }
        }

        /// <summary>
        /// Looks up idRule in the rule-set store selected by SelectedType and returns that object's
        /// LastModTime as text. It returns an empty string when nothing is found or SelectedType
        /// has no case. It has no exception handling of its own, so a failing lookup propagates to
        /// the caller; lvRules_RetrieveVirtualItem catches and logs it.
        /// </summary>
        private string GetLastChangedDateRule(Guid idRule)
        {
            string strLastChangedDateRule = "";
            DObj tmp = null;

            switch (this.SelectedType)
            {
                case ProfileType.Windows:
                    tmp = NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets.O_WindowsRuleSets._DObj.LookupObjectById(idRule);
                    break;
                case ProfileType.W3C:
                    tmp = NSESMSettings.NSProcessing.NSRuleSets.NSW3CRuleSets.O_W3CRuleSets._DObj.LookupObjectById(idRule);
                    break;
                case ProfileType.SnmpTraps:
                    tmp = NSESMSettings.NSProcessing.NSRuleSets.NSSNMPRuleSets.O_SNMPRuleSets._DObj.LookupObjectById(idRule);
                    break;
                case ProfileType.SQLServerAudit:
                    tmp = NSESMSettings.NSProcessing.NSRuleSets.NSSQLRuleSets.O_SQLRuleSets._DObj.LookupObjectById(idRule);
                    break;
                case ProfileType.Syslog:
                    tmp = NSESMSettings.NSProcessing.NSRuleSets.NSSyslogRuleSets.O_SyslogRuleSets._DObj.LookupObjectById(idRule);
                    break;
                case ProfileType.OracleAudit:
                    tmp = NSESMSettings.NSProcessing.NSRuleSets.NSOracleRuleSets.O_OracleRuleSets._DObj.LookupObjectById(idRule);
                    break;
                // As in the profiles callback, WMIRules reads from the Windows rule-set store.
                case ProfileType.WMIRules:
                    tmp = NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets.O_WindowsRuleSets._DObj.LookupObjectById(idRule);
                    break;
            }

            if (tmp != null)
            {
                strLastChangedDateRule = tmp.LastModTime.ToString();
            }

            return strLastChangedDateRule;
        }

        private void actionCreateProfileModule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CreateFolder();
        }

        private void navProfiles_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
        }

        /// <summary>
        /// Commits a label edit in the profiles tree. Root nodes are folders and child nodes are
        /// profiles. Each branch checks, in order, for a cancelled edit (null label), a blank
        /// label, a name clash and a permission check. Every rejection sets CancelEdit, which makes
        /// the tree restore the old text. When the rename is accepted, the object is updated and
        /// saved, and the change is audited with both the old and new names.
        /// </summary>
        private void navProfiles_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Node.Parent == null)
            {
                ProfileFolder folder = e.Node.Tag as ProfileFolder;
                // Label is null when the user cancels the edit, so there is nothing to save.
                if (e.Label == null)
                {
                    e.CancelEdit = true;
                    return;
                }
                if (e.Label.Trim().Length == 0)
                {
                    MsgBox.Show(Properties.Resources.InvalidFolderName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.CancelEdit = true;
                    return;
                }

                // The folder's own id is passed along with the new label, so the uniqueness check
                // knows which folder is being renamed.
                if (ValidateFolderName(e.Label, folder.Id))
                {
                    // When CanCreateFolder returns false, the edit is cancelled without any
                    // message from this handler.
                    if (CanCreateFolder())
                    {
                        String strOldFolderName = folder.Name;
                        // The saved name and header title use the trimmed label, so "  Logs " is
                        // stored as "Logs".
                        folder.Name = e.Label.Trim();
                        pageHeader.Title = e.Label.Trim() + " " + Properties.Resources.Group;
                        crmiProfilesManager.UpdateProfileFolder(folder);

                        // Sorting is not done here. The timer's tick re-sorts the tree after this
                        // handler has returned and the edit has finished.
                        this.timerSortTree.Enabled = true;
                        EventsManagerAudit.Audit.LogInfoDB(Audit.Update, string.Format(Properties.Resources.AuditRenameFolder, strOldFolderName, folder.Name, this.GetTypeString()));
                    }
                    else
                    {
                        e.CancelEdit = true;
                    }
                }
                else
                {
                    MsgBox.Show(Properties.Resources.FolderExists, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.CancelEdit = true;
                }
            }
            else
            {
                // Profile branch. It mirrors the folder branch but uses the profile name checks
                // and CanCreateProfile(true), and it saves through UpdateProfile with the
                // profile's current FolderId.
                Profile profile = e.Node.Tag as Profile;
                if (e.Label == null)
                {
                    e.CancelEdit = true;
                    return;
                }
                if (e.Label.Trim().Length == 0)
                {
                    MsgBox.Show(Properties.Resources.InvalidProfileName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.CancelEdit = true;
                    return;
                }

                if (ValidateProfileName(e.Label, profile.Id))
                {
                    if (CanCreateProfile(true))
                    {
                        String strOldProfileName = profile.Name;
                        profile.Name = e.Label.Trim();
                        pageHeader.Title = e.Label.Trim() + " " + Properties.Resources.Profile;
                        crmiProfilesManager.UpdateProfile(profile, profile.FolderId);

                        this.timerSortTree.Enabled = true;
                        EventsManagerAudit.Audit.LogInfoDB(Audit.Update, string.Format(Properties.Resources.AuditRenameRuleSet, strOldProfileName, profile.Name, this.GetTypeString()));
                    }
                    else
                    {
                        e.CancelEdit = true;
                    }
                }
                else
                {
                    MsgBox.Show(Properties.Resources.ProfileExists, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.CancelEdit = true;
                }
            }
        }
        
        private void actionCreateProfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.CreateProfile();
        }

        /// <summary>
        /// A profile selected in the tree takes precedence. Otherwise the profile is taken from the
        /// visible list, but only when exactly one row is selected. With zero or several rows
        /// selected, nothing happens.
        /// </summary>
        private void actionEditProfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is Profile)
            {
                this.EditProfile(navProfiles.SelectedNode.Tag as Profile);
            }
            else if (lvProfiles.Visible && lvProfiles.SelectedIndices.Count == 1)
            {
                this.EditProfile(this.profilesList[lvProfiles.SelectedIndices[0]]);
            }
        }

        private void actionDeleteGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.DeleteFolder();
        }

        /// <summary>
        /// Keyboard shortcuts for the tree. Delete removes a folder (root node) or a profile (child
        /// node). F2 starts renaming. Ctrl+Up and Ctrl+Down change the priority of a folder or a
        /// profile, depending on the node's Tag. Ctrl+F opens the rule search. The link handlers
        /// are called with null event arguments because they do not read them.
        /// </summary>
        private void navProfiles_TreeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                    if (navProfiles.SelectedNode != null && navProfiles.SelectedNode.Parent == null)
                    {
                        actionDeleteGroup_LinkClicked(sender, null);
                    }
                    else if (navProfiles.SelectedNode != null && navProfiles.SelectedNode.Parent != null)
                    {
                        actionDeleteProfile_LinkClick(sender, null);
                    }
            }
            else if (e.KeyCode == Keys.F2)
            {
                    if (navProfiles.SelectedNode != null)
                    {
                        navProfiles.SelectedNode.BeginEdit();
                    }
            }
            else if (e.KeyCode == Keys.Up && e.Control)
            {
                    // A node whose Tag is not a ProfileFolder is treated as a profile, so
                    // ChangeProfilePriority handles every non-folder tagged node.
                    if (navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag != null)
                    {
                        if (navProfiles.SelectedNode.Tag is ProfileFolder)
                        {
                            ChangeFolderPriority(true);
                        }
                        else
                        {
                            ChangeProfilePriority(true);
                        }
                    }
            }
            else if (e.KeyCode == Keys.Down && e.Control)
            {
                    if (navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag != null)
                    {
                        if (navProfiles.SelectedNode.Tag is ProfileFolder)
                        {
                            ChangeFolderPriority(false);
                        }
                        else
                        {
                            ChangeProfilePriority(false);
                        }
                    }
            }
            else if (e.KeyCode == Keys.F && e.Control)
            {
                    actionFindRule_LinkClicked(sender, null);
                    // Marks the key handled so Ctrl+F goes no further once the search has been
                    // opened.
                    e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Callback from the profile properties dialog. The dialog's DataObject is the Profile
        /// being saved. For a new profile, it is added under its FolderId and then shown in the
        /// tree. For an existing profile, it is updated and the matching tree node is refreshed.
        /// Both paths write a database audit entry and a readable operation-log line.
        /// </summary>
        private void dlgProfileProperties_SaveData(bool isNew, PropertyPageBase sender)
        {
            Profile profile = sender.DataObject as Profile;
            if (isNew)
            {
                this.crmiProfilesManager.AddProfile(profile, profile.FolderId);

                // After the add, the profile is re-read by name and the page's type. The tree node
                // is then tagged with the instance the manager returns rather than the dialog's
                // object.
                profile = this.crmiProfilesManager.GetProfileByName(profile.Name, this.SelectedType);

                // This branch reads navProfiles.SelectedNode without a null check, so it expects a
                // tree node to be selected. When a profile node is selected, its parent folder is
                // used, so the new profile always goes under a folder node.
                TreeNode selectedNode = navProfiles.SelectedNode;
                if(selectedNode.Parent!=null)
                {
                    selectedNode = selectedNode.Parent;
                }
                navProfiles.SelectedNode = AddProfileToTree(selectedNode, profile);

                EventsManagerAudit.Audit.LogInfoDB(Audit.Create, string.Format(Properties.Resources.AuditCreateRuleSet, profile.Name, this.GetTypeString()));
                //easy to read operation log
                EventsManagerAudit.AuditOperation.LogInfo("Scanning Profiles : Create Rule Set", this.GetTypeString() + ";" + profile.Name);
            }
            else
            {
                this.crmiProfilesManager.UpdateProfile(profile, profile.FolderId);

                TreeNode nodeToResetText = null;

                // When a folder is selected, the profile was edited from the list. The matching
                // child node is found by Id, which assumes every child of a folder is tagged with
                // a Profile. Otherwise the selected node is the profile itself, so the header and
                // description panel are refreshed too.
                if (navProfiles.SelectedNode.Tag is ProfileFolder)
                {
                    foreach (TreeNode node in navProfiles.SelectedNode.Nodes)
                    {
                        if ((node.Tag as Profile).Id == profile.Id)
                        {
                            nodeToResetText = node;
                            break;
                        }
                    }
                }
                else
                {
                    nodeToResetText = navProfiles.SelectedNode;
                    this.pageHeader.Title = profile.Name + " " + Properties.Resources.Profile;
                    this.UpdateDescription(profile.Description);
                }

                if (nodeToResetText != null)
                {
                    nodeToResetText.Text = profile.Name;
                    nodeToResetText.ImageIndex = GetProfileImageIndex(profile.Type);
                    // Copying ImageIndex into SelectedImageIndex keeps the icon the same whether
                    // or not the node is selected.
                    nodeToResetText.SelectedImageIndex = nodeToResetText.ImageIndex;
                    // The node's Tag is replaced with the saved instance, so later handlers that
                    // read the Tag see the updated profile.
                    nodeToResetText.Tag = profile;
                }

                EventsManagerAudit.Audit.LogInfoDB(Audit.Update, string.Format(Properties.Resources.AuditUpdateRuleSet, profile.Name, this.GetTypeString()));
                //easy to read operation log
                EventsManagerAudit.AuditOperation.LogInfo("Scanning Profiles : Edit Rule Set", this.GetTypeString() + ";" + profile.Name);
            }
        }

        /// <summary>
        /// Callback from the Windows rule dialog. For an edit, DataObject is a list of RuleInfo, so
        /// one save can update several rules. For a new rule, the dialog's Rule is added after
        /// CanCreateRule allows it and is audited in two places. The new-rule path does not reload
        /// the rules list here.
        /// </summary>
        private void dlgWindowsRuleProperties_SaveData(bool isNew, PropertyPageBase sender)
        {           
            if (!isNew)
            {
                // The edit is processed when a profile is selected in the tree or when
                // isRequestRuleEvaluation is set, meaning the save came from the rule evaluation
                // path.
                if ((navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is Profile) || isRequestRuleEvaluation)
                {
                    String strUpdateRuleNames = "";

                    List<RuleInfo> ruleToUpdate = sender.DataObject as List<RuleInfo>;
                    for (int i = 0; i < ruleToUpdate.Count; i++ )
                    {
                        crmiRulesManager.UpdateRule(ruleToUpdate[i]);
                        // Each name is appended with a leading ", ". Rules named A and B give ",
                        // A, B", and trimming commas and then spaces gives "A, B" for the audit
                        // text.
                        strUpdateRuleNames += ", " + ruleToUpdate[i].Name;
                    }

                    // The list is reloaded only when a profile is selected. During rule evaluation
                    // the selected node may not be a profile, and reading its Tag as a Profile
                    // would fail.
                    if (isRequestRuleEvaluation == false)
                    {
                        this.LoadRulesList((navProfiles.SelectedNode.Tag as Profile).Id);
                    }

                    EventsManagerAudit.Audit.LogInfoDB(Audit.Update, string.Format(Properties.Resources.AuditUpdateRule, strUpdateRuleNames.Trim(",".ToCharArray()).Trim(), this.GetTypeString()));
                    //easy to read operation log
                    EventsManagerAudit.AuditOperation.LogInfo("Scanning Profiles:Edit rule", this.GetTypeString() + ":" + strUpdateRuleNames.Replace(",", ";"));
                    // The flag is cleared after each save, so it applies to exactly one save.
                    isRequestRuleEvaluation = false;
                }
            }
            else
            {
                // CanCreateRule decides whether the new rule is stored at all. When it returns
                // false, nothing is added or audited.
                if (CanCreateRule())
                {
                    // add rule to profile
                    crmiRulesManager.AddRule(this.DlgWindowsRuleProperties.Rule);
                    EventsManagerAudit.Audit.LogInfo(Properties.Resources.AuditCreateRule, DlgWindowsRuleProperties.Rule.Name, this.GetTypeString());
                    EventsManagerAudit.Audit.LogInfoDB(Audit.Create, string.Format(Properties.Resources.AuditCreateRule, DlgWindowsRuleProperties.Rule.Name, this.GetTypeString()));
                }
            }

        }

        /// <summary>
        /// Edit callback for W3C rules. It follows the same update, reload and audit steps as the
        /// Windows edit path, but it ignores isNew and writes no operation-log line.
        /// </summary>
        private void dlgW3CRuleProperties_SaveData(bool isNew, PropertyPageBase sender)
        {            
            if ((navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is Profile) || isRequestRuleEvaluation)
            {
                String strUpdateRuleNames = "";

                List<RuleInfo> ruleToUpdate = sender.DataObject as List<RuleInfo>;
                for (int i = 0; i < ruleToUpdate.Count; i++)
                {
                    crmiRulesManager.UpdateRule(ruleToUpdate[i]);
                    strUpdateRuleNames += ", " + ruleToUpdate[i].Name;
                }

                if (isRequestRuleEvaluation == false)
                {
                    this.LoadRulesList((navProfiles.SelectedNode.Tag as Profile).Id);
                }
                
                EventsManagerAudit.Audit.LogInfoDB(Audit.Update, string.Format(Properties.Resources.AuditUpdateRule, strUpdateRuleNames.Trim(",".ToCharArray()).Trim(), this.GetTypeString()));
                isRequestRuleEvaluation = false;
            }
        }

        /// <summary>
        /// Edit callback for Syslog rules, with the same steps and isRequestRuleEvaluation handling
        /// as the W3C callback.
        /// </summary>
        private void dlgSyslogRuleProperties_SaveData(bool isNew, PropertyPageBase sender)
        {            
            if ((navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is Profile) || isRequestRuleEvaluation)
            {
                String strUpdateRuleNames = "";

                List<RuleInfo> ruleToUpdate = sender.DataObject as List<RuleInfo>;
                for (int i = 0; i < ruleToUpdate.Count; i++)
                {
                    crmiRulesManager.UpdateRule(ruleToUpdate[i]);
                    strUpdateRuleNames += ", " + ruleToUpdate[i].Name;
                }

                if (isRequestRuleEvaluation == false)
                {
                    this.LoadRulesList((navProfiles.SelectedNode.Tag as Profile).Id);
                }
                
                EventsManagerAudit.Audit.LogInfoDB(Audit.Update, string.Format(Properties.Resources.AuditUpdateRule, strUpdateRuleNames.Trim(",".ToCharArray()).Trim(), this.GetTypeString()));
                isRequestRuleEvaluation = false;
            }
        }

        /// <summary>
        /// Edit callback for SQL Server audit rules, with the same steps as the W3C callback.
        /// </summary>
        private void dlgSQLRuleProperties_SaveData(bool isNew, PropertyPageBase sender)
        {            
            if ((navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is Profile) || isRequestRuleEvaluation)
            {
                String strUpdateRuleNames = "";

                List<RuleInfo> ruleToUpdate = sender.DataObject as List<RuleInfo>;
                for (int i = 0; i < ruleToUpdate.Count; i++)
                {
                    crmiRulesManager.UpdateRule(ruleToUpdate[i]);
                    strUpdateRuleNames += ", " + ruleToUpdate[i].Name;
                }

                if (isRequestRuleEvaluation == false)
                {
                    this.LoadRulesList((navProfiles.SelectedNode.Tag as Profile).Id);
                }
               
                EventsManagerAudit.Audit.LogInfoDB(Audit.Update, string.Format(Properties.Resources.AuditUpdateRule, strUpdateRuleNames.Trim(",".ToCharArray()).Trim(), this.GetTypeString()));
                isRequestRuleEvaluation = false;
            }
        }

        /// <summary>
        /// Edit callback for Oracle audit rules, with the same steps as the W3C callback.
        /// </summary>
        private void dlgOracleRuleProperties_SaveData(bool isNew, PropertyPageBase sender)
        {
            if ((navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is Profile) || isRequestRuleEvaluation)
            {
                String strUpdateRuleNames = "";

                List<RuleInfo> ruleToUpdate = sender.DataObject as List<RuleInfo>;
                for (int i = 0; i < ruleToUpdate.Count; i++)
                {
                    crmiRulesManager.UpdateRule(ruleToUpdate[i]);
                    strUpdateRuleNames += ", " + ruleToUpdate[i].Name;
                }

                if (isRequestRuleEvaluation == false)
                {
                    this.LoadRulesList((navProfiles.SelectedNode.Tag as Profile).Id);
                }
                
                EventsManagerAudit.Audit.LogInfoDB(Audit.Update, string.Format(Properties.Resources.AuditUpdateRule, strUpdateRuleNames.Trim(",".ToCharArray()).Trim(), this.GetTypeString()));
                isRequestRuleEvaluation = false;
            }
        }

        /// <summary>
        /// Edit callback for SNMP trap rules, with the same steps as the W3C callback.
        /// </summary>
        private void dlgSNMPTrapsRuleProperties_SaveData(bool isNew, PropertyPageBase sender)
        {
            if ((navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is Profile) || isRequestRuleEvaluation)
            {
                String strUpdateRuleNames = "";

                List<RuleInfo> ruleToUpdate = sender.DataObject as List<RuleInfo>;
                for (int i = 0; i < ruleToUpdate.Count; i++)
                {
                    crmiRulesManager.UpdateRule(ruleToUpdate[i]);
                    strUpdateRuleNames += ", " + ruleToUpdate[i].Name;
                }

                if (isRequestRuleEvaluation == false)
                {
                    this.LoadRulesList((navProfiles.SelectedNode.Tag as Profile).Id);
                }
                
                EventsManagerAudit.Audit.LogInfoDB(Audit.Update, string.Format(Properties.Resources.AuditUpdateRule, strUpdateRuleNames.Trim(",".ToCharArray()).Trim(), this.GetTypeString()));
                isRequestRuleEvaluation = false;
            }
        }

        /// <summary>
        /// Opens the new-rule dialog that matches the selected profile's own Type. A type with no
        /// case here, such as WMIRules, opens nothing, but the status bar is still updated. Nothing
        /// happens unless a profile node is selected in the tree.
        /// </summary>
        private void actionCreateRule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {            
            if (navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is Profile)
            {
                Profile profile = navProfiles.SelectedNode.Tag as Profile;
                switch (profile.Type)
                {
                    case ProfileType.Windows:
                        this.CreateWindowsRule(profile);
                        break;
                    case ProfileType.W3C:
                        this.CreateW3CRule(profile);
                        break;
                    case ProfileType.Syslog:
                        this.CreateSysLogRule(profile);
                        break;
                    case ProfileType.SQLServerAudit:
                        this.CreateSQLServerAuditRule(profile);
                        break;
                    case ProfileType.SnmpTraps:
                        this.CreateSNMPTrapsRule(profile);
                        break;
                    case ProfileType.OracleAudit:
                        this.CreateOracleAuditRule(profile);
                        break;
                }
                this.UpdateStatusBar();
            }
        }
        
        private void lvRules_DoubleClick(object sender, System.EventArgs e)
        {
            this.EditRule();
        }

        private void lvProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The context menu is swapped to match whether any row is selected, and the action
            // links are updated right away.
            this.lvProfiles.ContextMenuStrip = this.lvProfiles.SelectedIndices.Count > 0 ? this.contextMenuProfile : this.contextMenuProfileEmpty;
            this.UpdateActions();
        }

        /// <summary>
        /// Action updates for the rules list are deferred to timerUpdateActions. Calling Start on a
        /// timer that is already running leaves it running, so a burst of selection changes within
        /// one interval leads to a single UpdateActions call.
        /// </summary>
        private void lvRules_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            timerUpdateActions.Start();
            this.lvRules.ContextMenuStrip = this.lvRules.SelectedIndices.Count > 0 ? this.contextMenuRule : this.contextMenuRuleEmpty;
        }

        private void timerUpdateActions_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped first, so it behaves as a one-shot until the next selection
            // change starts it again.
            this.timerUpdateActions.Stop();
            this.UpdateActions();
        }

        private void lvProfiles_DoubleClick(object sender, System.EventArgs e)
        {
            this.actionEditProfile_LinkClicked(sender, null);
        }

        private void actionDeleteProfile_LinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.DeleteProfile();
        }

        private void actionEditRule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.EditRule();
        }

        private void actionDeleteRules_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.DeleteRules();
        }       

        /// <summary>
        /// Keyboard shortcuts for the profiles list: Return edits, Delete removes, and Ctrl+Up and
        /// Ctrl+Down change priority. The priority keys set SuppressKeyPress, so the key is marked
        /// handled after the priority change.
        /// </summary>
        private void lvProfiles_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.actionEditProfile_LinkClicked(sender, null);
            }
            else if (e.KeyCode == Keys.Delete)
            {
                this.actionDeleteProfile_LinkClick(sender, null);
            }
            else if (e.KeyCode == Keys.Up && e.Control)
            {
                this.ChangeProfilePriority(true);
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Down && e.Control)
            {
                this.ChangeProfilePriority(false);
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Keyboard shortcuts for the rules list. It has the same edit, delete and priority keys as
        /// the profiles list, and Ctrl+F opens the rule search. Here Ctrl+F does not suppress the
        /// key press.
        /// </summary>
        private void lvRules_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.actionEditRule_LinkClicked(sender, null);
            }
            else if (e.KeyCode == Keys.Delete)
            {
                this.actionDeleteRules_LinkClicked(sender, null);
            }
            else if (e.KeyCode == Keys.Up && e.Control)
            {
                this.ChangeRulePriority(true);
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Down && e.Control)
            {
                this.ChangeRulePriority(false);
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.F && e.Control)
            {
                this.actionFindRule_LinkClicked(sender, null);
            }
        }

        private void menuCreateNewProfile_Click(object sender, System.EventArgs e)
        {
            this.CreateProfile();
        }

        /// <summary>
        /// Starts an in-place rename. The result is committed by navProfiles_AfterLabelEdit.
        /// </summary>
        private void menuRenameFolder_Click(object sender, System.EventArgs e)
        {
            if (navProfiles.SelectedNode != null)
            {
                navProfiles.SelectedNode.BeginEdit();
            }
        }

        private void menuDeleteFolder_Click(object sender, System.EventArgs e)
        {
            this.DeleteFolder();
        }

        private void menuCreateRule_Click(object sender, System.EventArgs e)
        {
            this.actionCreateRule_LinkClicked(sender, null);
        }

        private void menuDeleteProfile_Click(object sender, System.EventArgs e)
        {
            this.actionDeleteProfile_LinkClick(sender, null);
        }

        private void menuProperties_Click(object sender, System.EventArgs e)
        {
            this.actionEditProfile_LinkClicked(sender, null);
        }

        private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.actionDeleteRules_LinkClicked(sender, null);
        }

        private void propertiesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.actionEditRule_LinkClicked(sender, null);
        }

        /// <summary>
        /// contextMenuProfile is shared by the list and the tree. When it opens over the list with
        /// nothing selected, the menu is cancelled. Over the list, the tree-only items (create
        /// rule, rename, expand, collapse, sort) are hidden. Over the tree they are shown, and the
        /// sort checks mirror sortProfilesTree.
        /// </summary>
        private void contextMenuProfile_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.contextMenuProfile.SourceControl == this.lvProfiles)
            {
                if (this.lvProfiles.SelectedIndices.Count == 0)
                {
                    e.Cancel = true;
                    return;
                }

                this.menuCreateRule.Visible = false;
                this.menuProfileSep.Visible = false;
                this.menuRenameProfile.Visible = false;
                this.menuCollapseAll.Visible = false;
                this.menuExpandAll.Visible = false;
                this.menuSortByName.Visible = false;
                this.menuSepCollapse.Visible = false;
            }
            else
            {
                this.menuCreateRule.Visible = true;
                this.menuProfileSep.Visible = true;
                this.menuRenameProfile.Visible = true;
                this.menuCollapseAll.Visible = true;
                this.menuExpandAll.Visible = true;
                this.menuSortByName.Visible = true;
                this.menuSepCollapse.Visible = true;

                this.menuSortByName.Checked = this.sortProfilesTree;
                this.menuSortByPriority.Checked = !this.sortProfilesTree;
            }
        }

        /// <summary>
        /// The tree is resized after expanding or collapsing, because its visible node count
        /// changes.
        /// </summary>
        private void navProfiles_AfterExpand(object sender, TreeViewEventArgs e)
        {
            this.ResizeProfilesTree();
        }

        private void navProfiles_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            this.ResizeProfilesTree();
        }

        /// <summary>
        /// ExpandAll on each root node also expands every descendant, so the whole tree opens.
        /// </summary>
        private void menuExpandAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in navProfiles.Nodes)
            {
                node.ExpandAll();
            }
        }

        /// <summary>
        /// If a profile is selected, selection first moves to its parent folder, so it stays on a
        /// node that is still visible once the folders collapse.
        /// </summary>
        private void menuCollapseAll_Click(object sender, EventArgs e)
        {
            if (navProfiles.SelectedNode != null && navProfiles.SelectedNode.Parent != null)
            {
                navProfiles.SelectedNode = navProfiles.SelectedNode.Parent;
            }

            foreach (TreeNode node in navProfiles.Nodes)
            {
                node.Collapse();
            }
        }

        /// <summary>
        /// Switches the tree to name order. The flag is copied into the tree's NodeSorter, which
        /// must be a NodeSorter instance for the cast to work. The tree is then re-sorted around
        /// the selected node and resized.
        /// </summary>
        private void menuSortByName_Click(object sender, System.EventArgs e)
        {
            this.sortProfilesTree = true;
            (this.navProfiles.NodeSorter as NodeSorter).SortByName = this.sortProfilesTree;
            this.SortNavProfiles(navProfiles.SelectedNode);

            this.ResizeProfilesTree();           
        }

        private void menuFolderIncreasePriority_Click(object sender, System.EventArgs e)
        {
            this.ChangeFolderPriority(true);
        }

        private void menuFolderDecreasePriority_Click(object sender, System.EventArgs e)
        {
            this.ChangeFolderPriority(false);
        }

        /// <summary>
        /// Switches the tree to priority order, setting sortProfilesTree to false and using the
        /// same sort and resize steps as the name-sort handler.
        /// </summary>
        private void menuFolderSortByPriority_Click(object sender, System.EventArgs e)
        {
            this.sortProfilesTree = false;
            (this.navProfiles.NodeSorter as NodeSorter).SortByName = this.sortProfilesTree;
            this.SortNavProfiles(navProfiles.SelectedNode);

            this.ResizeProfilesTree();
        }

        /// <summary>
        /// Does nothing when no node is selected. Otherwise the sort checks mirror
        /// sortProfilesTree, and delete is enabled only while the tree has at least one node.
        /// </summary>
        private void contextMenuFolder_Opening(object sender, CancelEventArgs e)
        {
            if (navProfiles.SelectedNode == null)
            {
                return;
            }

            this.menuFolderSortByName.Checked = this.sortProfilesTree;
            this.menuFolderSortByPriority.Checked = !this.sortProfilesTree;

            this.menuDeleteFolder.Enabled = navProfiles.Nodes.Count > 0;
        }

        /// <summary>
        /// The timer is disabled before sorting, so each rename that enables it causes exactly one
        /// re-sort and resize.
        /// </summary>
        private void timerSortTree_Tick(object sender, System.EventArgs e)
        {
            this.timerSortTree.Enabled = false;
            this.SortNavProfiles(navProfiles.SelectedNode);

            this.ResizeProfilesTree();
        }

        /// <summary>
        /// Menu shortcuts for profile priority; true raises it and false lowers it, just like the
        /// Ctrl+Up and Ctrl+Down keys.
        /// </summary>
        private void menuIncreasePriority_Click(object sender, System.EventArgs e)
        {
            this.ChangeProfilePriority(true);
        }

        private void menuDecreasePriority_Click(object sender, System.EventArgs e)
        {
            this.ChangeProfilePriority(false);
        }

        /// <summary>
        /// Menu shortcuts for rule priority, routed to ChangeRulePriority with the same true and
        /// false meaning.
        /// </summary>
        private void increasePriorityToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ChangeRulePriority(true);
        }

        private void decreasePriorityToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ChangeRulePriority(false);
        }

        #endregion
    }
}
