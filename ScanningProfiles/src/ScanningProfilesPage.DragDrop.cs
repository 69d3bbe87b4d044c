/*
 * Event handlers for the scanning profiles page: sorting the rule and profile lists, rule context
 * menus, virtual list text search, the owner-drawn log type combo, the find toolbar keys, help
 * links, and drag and drop in the navProfiles tree. Rules are dragged as indices into rulesList
 * and profiles as Profile objects. TreeDragOver hit-tests the tree, highlights the hovered node in
 * dragOverNode and picks an effect. TreeDragDrop then sends the payload by type to DragDropRules
 * (profile nodes only) or DragDropProfiles (folder nodes only), which call the managers and write
 * an audit entry. During a drop, navProfiles.SelectedNode still names the source, and
 * ClearDragSelection resets the highlight and expand timer after a leave or drop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalvaTro.UI;
using System.Diagnostics;
using EventsManagerAudit;
using selmcrmi.RulesSettings;
using CalvaTro;
using selmcrmi.ProfilesSettings;
using ScanningProfiles.Properties;
using System.Drawing;
using LANDETROLogger;
using CommonUtils;
using CommonUtils.MulticlientVariables;

namespace ScanningProfiles
{
    /// <summary>
    /// Plugin Template Page
    /// </summary>
    public partial class ScanningProfilesPage : PageControl
    {
        /// <summary>
        /// Rule Sort Event Handler
        /// </summary>
        private void lvRules_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the sorted column again flips its direction, and a new column always starts
            // ascending; for example, clicking column 2 twice gives ascending, then descending.
            if (ruleSorter.SortColumn == e.Column)
            {
                ruleSorter.SortAscending = !ruleSorter.SortAscending;
            }
            else
            {
                ruleSorter.SortColumn = e.Column;
                ruleSorter.SortAscending = true;
            }
            // The backing list itself is sorted in place, so any index into rulesList taken before
            // this call points at a different rule afterwards.
            rulesList.Sort(ruleSorter);
            SetRulesSortColumn();
        }

        /// <summary>
        /// Profile Sort Event Handler
        /// </summary>
        private void lvProfiles_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Same toggle rule as the rule list: same column flips the direction, a new column
            // starts ascending.
            if (profileSorter.SortColumn == e.Column)
            {
                profileSorter.SortAscending = !profileSorter.SortAscending;
            }
            else
            {
                profileSorter.SortColumn = e.Column;
                profileSorter.SortAscending = true;
            }
            profilesList.Sort(profileSorter);
            SetProfilesSortColumn();
        }

        /// <summary>
        /// Rule Context Menu Open Event Handler
        /// </summary>
        private void contextMenuRule_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the event stops the menu from opening when no rule row is selected.
            if (lvRules.SelectedIndices.Count == 0)
            {
                e.Cancel = true;
                return;
            }

            // After the loop, enabled stays true only if every selected rule is enabled and
            // disabled stays true only if every one is disabled; one enabled plus one disabled
            // rule leaves both false.
            bool enabled = true;
            bool disabled = true;
            foreach (int i in lvRules.SelectedIndices)
            {
                if (rulesList[i].Enabled == true)
                {
                    disabled = false;
                }
                else
                {
                    enabled = false;
                }
            }

            // For a single selection, Enable shows only for a disabled rule and Disable only for
            // an enabled one; a single disabled rule gives enabled=false and disabled=true, so
            // only Enable is visible.
            enableToolStripMenuItem.Visible = (lvRules.SelectedIndices.Count == 1 && !enabled);
            disableToolStripMenuItem.Visible = (lvRules.SelectedIndices.Count == 1 && !disabled);
            // The bulk items are greyed out when they would change nothing, and they are shown
            // only for multi-selections, where the single-rule priority items and their separator
            // are hidden.
            enableAllToolStripMenuItem.Enabled = !enabled;
            disableAllToolStripMenuItem.Enabled = !disabled;
            enableAllToolStripMenuItem.Visible = lvRules.SelectedIndices.Count > 1;
            disableAllToolStripMenuItem.Visible = lvRules.SelectedIndices.Count > 1;
            increasePriorityToolStripMenuItem.Visible = (lvRules.SelectedIndices.Count == 1);
            decreasePriorityToolStripMenuItem.Visible = (lvRules.SelectedIndices.Count == 1);
            toolStripMenuItemSepPriority.Visible = (lvRules.SelectedIndices.Count == 1);
        }

        /// <summary>
        /// Enable Rule
        /// </summary>
        private void enableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnableRule(true);
        }

        /// <summary>
        /// Disable Rule
        /// </summary>
        private void disableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnableRule(false);
        }

        /// <summary>
        /// SearchForVirtualItem Event Handler
        /// </summary>
        private void lvProfiles_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
            // Only text searches are handled; other search kinds leave e.Index as the list view
            // supplied it.
            if (e.IsTextSearch == true)
            {
                // The text is kept in a field before searching, because a predicate passed to
                // FindIndex receives only the list item.
                profileToFind = e.Text;

                // The search runs from StartIndex to the end and, if that fails, wraps to the
                // whole list; with 10 items, StartIndex 5 and the only match at 2, the first call
                // gives -1 and the second gives 2, and with no match at all e.Index stays -1.
                e.Index = profilesList.FindIndex(e.StartIndex, FindProfile);
                if (e.Index == -1)
                    e.Index = profilesList.FindIndex(FindProfile);   // Start search from top
            }
        }

        /// <summary>
        /// SearchForVirtualItem Event Handler
        /// </summary>
        private void lvRules_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
            if (e.IsTextSearch == true)
            {
                // Stored for the rule predicate, for the same reason as the profile search; the
                // same wrap-around search follows.
                ruleToFind = e.Text;

                e.Index = rulesList.FindIndex(e.StartIndex, FindRule);
                if (e.Index == -1)
                    e.Index = rulesList.FindIndex(FindRule);   // Start search from top
            }
        }

        /// <summary>
        /// Show Help Link Clicked
        /// </summary>
        private void actionHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Any exception from LaunchHelp is swallowed, so a failed help launch leaves the page
            // running without a message.
            try
            {
                LaunchHelp(helpTopicGeneral);
            }
            catch
            {

            }
        }

        /// <summary>
        /// LogType Draw Item
        /// </summary>
        private void cbLogType_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The combo is owner-drawn: background and focus rectangle come first, then an icon
            // and the item text.
            e.DrawBackground();
            e.DrawFocusRectangle();

            // Item positions 0 to 5 map to fixed positions in imageList; any other item index
            // keeps image 0.
            int imageIndex = 0;
            if (e.Index == 0)       // If Actions
            {
                imageIndex = 2;
            }
            else if (e.Index == 1)  // If Remotecontrols
            {
                imageIndex = 6;     // System
            }
            else if (e.Index == 2)  // If Triggers
            {
                imageIndex = 3;
            }
            else if (e.Index == 3)  // If Vulnerabilities
            {
                imageIndex = 15;
            }
            else if (e.Index == 4)
            {
                imageIndex = 13;
            }
            else if (e.Index == 5)
            {
                imageIndex = 18;
            }

            // The icon is drawn only when imageList holds enough images; item 3, for example,
            // needs at least 16 images, or else only the text is drawn.
            if (imageList.Images.Count > imageIndex)
            {
                e.Graphics.DrawImage(imageList.Images[imageIndex], e.Bounds.Left, e.Bounds.Top);

                // String starts after the image
                SolidBrush brush = new SolidBrush(e.ForeColor);
                // Text begins one pixel right of the icon width and one pixel down, in the item's
                // own fore colour.
                e.Graphics.DrawString(cbLogType.Items[e.Index].ToString(), cbLogType.Font, brush, new RectangleF(e.Bounds.Left + imageList.ImageSize.Width + 1, e.Bounds.Top + 1, e.Bounds.Width, e.Bounds.Height));
            }
            else
            {
                // Without an icon, the text fills the whole item bounds in the system window text
                // colour.
                e.Graphics.DrawString(cbLogType.Items[e.Index].ToString(), cbLogType.Font, SystemBrushes.WindowText, e.Bounds);
            }
        }

        /// <summary>
        /// LogType Selected Index Changed
        /// </summary>
        private void cbLogType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both list selections are cleared before the tree is rebuilt for the newly chosen log
            // type.
            lvProfiles.SelectedIndices.Clear();
            lvRules.SelectedIndices.Clear();
            LoadProfilesTree();

            // With no nodes in the tree for this type, the right view is reset with null.
            if (navProfiles.Nodes.Count == 0)
            {
                UpdateRightView(null);
            }
        }

        /// <summary>
        /// AutoLabel Resize
        /// </summary>
        private void autoLabel_Resize(object sender, EventArgs e)
        {
            // The description is laid out again with its current text, as after every size or
            // toolbar change on this page.
            UpdateDescription(pageHeader.Description);
        }

        /// <summary>
        /// Profile Context Menu Empty Open Event Handler
        /// </summary>
        private void contextMenuProfileEmpty_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu for empty space opens only while some tree node is selected.
            if (navProfiles.SelectedNode == null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Find Rule Link Clicked Event Handler
        /// </summary>
        private void actionFindRule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each call toggles the find toolbar; when it becomes visible, focus moves to the
            // tcbLook box.
            toolStripFind.Visible = !(toolStripFind.Visible);

            if (toolStripFind.Visible == true)
            {
                tcbLook.Focus();
            }

            UpdateDescription(pageHeader.Description);
        }

        /// <summary>
        /// Process Pressed keys
        /// </summary>
        private void cbLogType_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F on the combo toggles the find toolbar; null is passed as the event args
            // because the toggle handler does not read them.
            if (e.KeyCode == Keys.F && e.Control)
            {
                actionFindRule_LinkClicked(sender, null);
            }
        }

        /// <summary>
        /// Process Pressed keys
        /// </summary>
        private void tcbLook_KeyDown(object sender, KeyEventArgs e)
        {
            // In tcbLook, Ctrl+F and Escape both close the toolbar, and Return runs the search;
            // SuppressKeyPress keeps the handled key from reaching the text box.
            if (e.KeyCode == Keys.F && e.Control)
            {
                toolStripFind.Visible = false;
                e.SuppressKeyPress = true;
                UpdateDescription(pageHeader.Description);
            }
            else if (e.KeyCode == Keys.Return)
            {
                SearchRule();
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                toolStripFind.Visible = false;
                e.SuppressKeyPress = true;
                UpdateDescription(pageHeader.Description);
            }
        }

        /// <summary>
        /// Process Pressed keys
        /// </summary>
        private void tcbSource_KeyDown(object sender, KeyEventArgs e)
        {
            // tcbSource handles Ctrl+F and Return like tcbLook but has no Escape branch; the two
            // checks are separate ifs, but one key code cannot match both.
            if (e.KeyCode == Keys.F && e.Control)
            {
                toolStripFind.Visible = false;
                e.SuppressKeyPress = true;
                UpdateDescription(pageHeader.Description);
            }
            if (e.KeyCode == Keys.Return)
            {
                SearchRule();
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Close Find Toolbar
        /// </summary>
        private void tbtnClose_Click(object sender, EventArgs e)
        {
            toolStripFind.Visible = false;
            UpdateDescription(pageHeader.Description);
        }

        /// <summary>
        /// Find Rule
        /// </summary>
        private void tbtnFindNext_Click(object sender, EventArgs e)
        {
            SearchRule();
        }

        /// <summary>
        /// Right Panel Resize
        /// </summary>
        private void panelRight_Resize(object sender, EventArgs e)
        {
            UpdateDescription(pageHeader.Description);
        }

        /// <summary>
        /// Add Folder Click Event Handler
        /// </summary>
        private void addFolder_Click(object sender, EventArgs e)
        {
            CreateFolder();
        }

        /// <summary>
        /// Get current folder related with a selected tree item
        /// </summary>
        private ProfileFolder GetSelectedProfileFolder()
        {
            // Walks from the selected node up to its root, whose Tag holds the folder; this needs
            // a selected node, and it yields null if the root Tag is not a ProfileFolder.
            TreeNode treeNode = navProfiles.SelectedNode;

            // Find root
            while (treeNode.Parent != null)
            {
                treeNode = treeNode.Parent;
            }
            return treeNode.Tag as ProfileFolder;
        }

        /// <summary>
        /// Invokes when items are dropped of profiles list
        /// </summary>
        private void DragDropRules(List<int> list, TreeNode treeNode, DragDropEffects effect)
        {
            // Rules are acted on only when dropped on a child node (a profile); a folder node, a
            // null list, or an effect other than Move or Copy leaves the data unchanged.
            if (list != null)
            {
                if (treeNode.Parent != null)
                {
                    Profile profile = treeNode.Tag as Profile;

                    if (effect == DragDropEffects.Move)
                    {
                        MoveRulesToProfile(list, profile);
                    }
                    else if (effect == DragDropEffects.Copy)
                    {
                        CopyRulesToProfile(list, profile);
                    }
                }
            }

            // Keep the new selected treenode selected
            navProfiles.SelectedNode = treeNode;
            // The rule selection is cleared because the selected indices belonged to the list the
            // rules were dragged from.
            lvRules.SelectedIndices.Clear();
        }

        /// <summary>
        /// Performs rules copy
        /// </summary>
        private void CopyRulesToProfile(List<int> list, Profile profile)
        {
            // list holds indices into rulesList taken when the drag began; the source name comes
            // from the selected node, which the drop handler has already checked is not the drop
            // target.
            string srcRuleNames = "";
            string srcProfileName = (navProfiles.SelectedNode.Tag as Profile).Name;
            
            for (int i = 0; i < list.Count; i++)
            {
                RuleInfo rule = rulesList[list[i]];
                // DuplicateRule adds the copy, under the name BuildRuleName gives, after everything
                // already in the drop profile, including earlier rules from this same drop; the
                // source rule stays as it is.
                crmiRulesManager.DuplicateRule(profile.Id, rule, BuildRuleName(rule.Name));

                // Names build up with a leading separator; for rules A and B the string is ", A,
                // B".
                srcRuleNames += ", " + rule.Name;
            }

            // Trim(',') strips the leading comma and Trim() strips the space, so ", A, B" is
            // logged as "A, B".
            EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update,
                String.Format(Resources.AuditCopyRule, srcRuleNames.Trim(",".ToCharArray()).Trim(), srcProfileName, profile.Name, GetTypeString()));
        }

        /// <summary>
        /// Performs rules move
        /// </summary>
        private void MoveRulesToProfile(List<int> list, Profile profile)
        {
            string srcRuleNames = "";
            string srcProfileName = (navProfiles.SelectedNode.Tag as Profile).Name;
            
            for (int i = 0; i < list.Count; i++)
            {
                RuleInfo rule = rulesList[list[i]];
                // Each moved rule gets the target profile's highest priority plus one, so moved
                // rules land after the existing ones in selection order; if the target's maximum
                // is 4, the first moved rule gets 5, and the maximum is read again for each later
                // rule.
                rule.Priority = crmiRulesManager.GetMaxPriorityForProfile(profile.Id) + 1;
                // The new priority is saved first; MoveRule then changes only the rule's profile.
                crmiRulesManager.UpdateRule(rule);
                crmiRulesManager.MoveRule(rule.Id, profile.Id);
                srcRuleNames += ", " + rule.Name;
            }

            EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update,
                String.Format(Resources.AuditMoveRule, srcRuleNames.Trim(",".ToCharArray()).Trim(), srcProfileName, profile.Name, GetTypeString()));
        }

        /// <summary>
        /// Invokes when a profiles are dropped on folders
        /// </summary>
        private void DragDropProfiles(List<Profile> list, TreeNode treeNode, DragDropEffects effect)
        {
            // Profiles are acted on only when dropped on a root node (a folder); profile nodes and
            // other effects leave the data unchanged.
            if (list != null)
            {
                if (treeNode.Parent == null)
                {
                    ProfileFolder profileFolder = treeNode.Tag as ProfileFolder;

                    if (effect == DragDropEffects.Move)
                    {
                        MoveProfilesToFolder(list, profileFolder, treeNode);
                    }
                    else if (effect == DragDropEffects.Copy)
                    {
                        CopyProfilesToFolder(list, profileFolder, treeNode);
                    }
                }
            }

            // Keep the new selected treenode selected
            navProfiles.SelectedNode = treeNode;
            // The profile selection is cleared after the drop, as is done for rules.
            lvProfiles.SelectedIndices.Clear();
        }

        /// <summary>
        /// Performs copy of rule sets to folders
        /// </summary>
        private void CopyProfilesToFolder(List<Profile> list, ProfileFolder profileFolder, TreeNode treeNode)
        {
            string srcProfileNames = "";
            // The source folder is the root above the selected node, whether the selection is the
            // folder itself or a profile inside it.
            string srcFolderName = GetSelectedProfileFolder().Name;
            
            for (int i = 0; i < list.Count; i++)
            {
                // The profile is read again from the manager by Id, then duplicated into the
                // target folder, and that reread object is what gets added under the target node.
                Profile profile = crmiProfilesManager.GetProfileById(list[i].Id);
                crmiProfilesManager.DuplicateProfile(profile, profileFolder.Id);
                AddProfileToTree(treeNode, profile);

                srcProfileNames += ", " + profile.Name;
            }

            // Names are joined and trimmed the same way as in the rule audit entries.
            EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update,
                String.Format(Resources.AuditCopyRuleSet, srcProfileNames.Trim(",".ToCharArray()).Trim(), srcFolderName, profileFolder.Name, GetTypeString()));
        }

        /// <summary>
        /// Performs a move of rule sets to folders
        /// </summary>
        private void MoveProfilesToFolder(List<Profile> list, ProfileFolder profileFolder, TreeNode treeNode)
        {
            string srcProfileNames = "";
            string srcFolderName = GetSelectedProfileFolder().Name;

            for (int i = 0; i < list.Count; i++)
            {
                Profile profile = list[i];
                // Same priority rule as for moved rules: the target folder's highest priority plus
                // one, read again for each profile.
                profile.Priority = crmiProfilesManager.GetMaxPriorityForFolder(profileFolder.Id) + 1;
                // Priority is saved while the profile still has its old FolderId; MoveProfile then
                // changes the folder.
                crmiProfilesManager.UpdateProfile(profile, profile.FolderId);
                crmiProfilesManager.MoveProfile(profile.Id, profileFolder.Id);
                // The tree is updated directly: the profile is added under the target node and
                // removed from under the selected node.
                AddProfileToTree(treeNode, profile);
                RemoveProfileFromTree(navProfiles.SelectedNode, profile);

                srcProfileNames += ", " + profile.Name;
            }

            EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update,
                String.Format(Resources.AuditMoveRule, srcProfileNames.Trim(",".ToCharArray()).Trim(), srcFolderName, profileFolder.Name, GetTypeString()));
        }

        /// <summary>
        /// Remove Profile from treeview
        /// </summary>
        private void RemoveProfileFromTree(TreeNode treeNode, Profile profile)
        {
            // Nothing is removed when GetProfileTreeNode finds no matching child under the given
            // node.
            TreeNode profileTreeNodeToMove = GetProfileTreeNode(treeNode, profile);

            if (profileTreeNodeToMove != null)
            {
                treeNode.Nodes.Remove(profileTreeNodeToMove);
            }
        }

        /// <summary>
        /// Clears drag selection
        /// </summary>
        private void ClearDragSelection()
        {
            // The expand timer stops on every call, and any highlighted node gets its normal
            // colours back.
            this.timerExpandNode.Enabled = false;

            if (this.dragOverNode != null)
            {
                this.dragOverNode.BackColor = SystemColors.Window;
                this.dragOverNode.ForeColor = SystemColors.WindowText;
                // Resetting dragOverNode makes the next DragOver treat its node as new and work
                // out the effect again.
                this.dragOverNode = null;
            }
        }

        /// <summary>
        /// Ensures that folder and profile are visible
        /// </summary>
        private void EnsureVisible(TreeNode node)
        {
            // Scrolls so the node plus one neighbour above and one below are visible; at the top
            // of a group the parent is used, at the bottom the parent's next sibling.
            node.EnsureVisible();

            if (node.PrevNode != null)
            {
                node.PrevNode.EnsureVisible();
            }
            else if (node.Parent != null)
            {
                node.Parent.EnsureVisible();
            }

            if (node.NextNode != null)
            {
                node.NextNode.EnsureVisible();
            }
            else if ((node.Parent != null) && (node.Parent.NextNode != null))
            {
                node.Parent.NextNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Expands node when hovering it with selected items
        /// </summary>
        private void timerExpandNode_Tick(object sender, EventArgs e)
        {
            // The hover timer is started only for a rule drag over a folder node; expanding that
            // folder shows its profile nodes as drop targets.
            dragOverNode.Expand();
        }

        /// <summary>
        /// This function starts dragging rules from list
        /// </summary>
        private void lvRules_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Rules travel as indices into rulesList, not as objects, so the drop relies on
            // rulesList keeping its order until the drop ends.
            List<int> srcRules = new List<int>();
            foreach (int index in lvRules.SelectedIndices)
            {
                srcRules.Add(index);
            }
            this.lvRules.DoDragDrop(srcRules, DragDropEffects.Copy | DragDropEffects.Move);
        }

        /// <summary>
        /// This function starts dragging profiles from list
        /// </summary>
        private void lvProfiles_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Profiles travel as the Profile objects themselves, taken from profilesList at the
            // selected positions.
            List<Profile> srcProfiles = new List<Profile>();
            foreach (int index in lvProfiles.SelectedIndices)
            {
                srcProfiles.Add(profilesList[index]);
            }
            this.lvProfiles.DoDragDrop(srcProfiles, DragDropEffects.Copy | DragDropEffects.Move);
        }

        /// <summary>
        /// This function starts dragging profiles from tree
        /// </summary>
        private void navProfiles_TreeItemDrag(object sender, EventArgs e)
        {
            // Only child (profile) nodes can be dragged from the tree; roots are folders and do
            // not start a drag. The payload has the same type as a list drag, so the drop treats
            // both the same way.
            if (this.navProfiles.SelectedNode.Parent != null)
            {
                List<Profile> srcProfiles = new List<Profile>();
                srcProfiles.Add(this.navProfiles.SelectedNode.Tag as Profile);
                this.navProfiles.DoTreeDragAndDrop(srcProfiles, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Handles enter into tree view with data
        /// </summary>
        private void navProfiles_TreeDragEnter(object sender, DragEventArgs e)
        {
            // Left mouse button (1) with Ctrl (8) held copies, otherwise move; Mono passes KeyState 0, so Ctrl is also read from ModifierKeys
            e.Effect = ((e.KeyState & 9) == 9 || (Control.ModifierKeys & Keys.Control) != 0 ? DragDropEffects.Copy : DragDropEffects.Move);
        }

        /// <summary>
        /// Handles data leaving from tree
        /// </summary>
        private void navProfiles_TreeDragLeave(object sender, EventArgs e)
        {
            // Leaving the tree removes the hover highlight and stops the expand timer.
            ClearDragSelection();
        }

        /// <summary>
        /// Handles tree drag over
        /// </summary>
        private void navProfiles_TreeDragOver(object sender, DragEventArgs e)
        {
            // DragEventArgs gives screen coordinates, so they are converted to tree client
            // coordinates before the hit test.
            Point p = new Point(e.X, e.Y);
            p = this.navProfiles.TreePointToClient(p);

            TreeViewHitTestInfo hitInfo = this.navProfiles.TreeHitTest(p);

            // The selected node is the drag source, so hovering over it, or over no node, allows
            // no drop.
            if (hitInfo.Node != null && hitInfo.Node != this.navProfiles.SelectedNode)
            {
                // Only the indent, icon or label of a node counts as a target; anywhere else on
                // the row allows no drop.
                if (hitInfo.Location == TreeViewHitTestLocations.Indent || hitInfo.Location == TreeViewHitTestLocations.Image || hitInfo.Location == TreeViewHitTestLocations.Label)
                {
                    // The effect and highlight are worked out only when the hovered node changes,
                    // not on every move over the same node.
                    if (hitInfo.Node != this.dragOverNode)
                    {
                        ClearDragSelection();

                        // A rule drag over a folder node allows no drop there, but starts the
                        // timer that expands the folder.
                        if (e.Data.GetDataPresent(typeof(List<int>)) && hitInfo.Node.Parent == null)
                        {
                            e.Effect = DragDropEffects.None;
                            this.timerExpandNode.Enabled = true;
                        }
                        else
                        {
                            // A profile drag is refused over any profile node and over the folder
                            // that holds the selected node; dragging a profile from folder A onto
                            // A is refused, onto folder B it is allowed.
                            if (e.Data.GetDataPresent(typeof(List<Profile>))
                                && (hitInfo.Node.Parent != null || hitInfo.Node == this.navProfiles.SelectedNode.Parent))
                            {
                                e.Effect = DragDropEffects.None;
                            }
                            else
                            {
                                // Same copy or move choice as in DragEnter: Ctrl held means copy,
                                // otherwise move.
                                e.Effect = ((e.KeyState & 9) == 9 || (Control.ModifierKeys & Keys.Control) != 0 ? DragDropEffects.Copy : DragDropEffects.Move);
                            }
                        }

                        // The new target is highlighted, scrolled into view with its neighbours,
                        // and remembered so ClearDragSelection can undo the colours.
                        hitInfo.Node.BackColor = SystemColors.Highlight;
                        hitInfo.Node.ForeColor = SystemColors.HighlightText;
                        EnsureVisible(hitInfo.Node);
                        this.dragOverNode = hitInfo.Node;
                    }
                }
                else
                {
                    ClearDragSelection();
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                ClearDragSelection();
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Handles tree drag drop
        /// </summary>
        private void navProfiles_TreeDragDrop(object sender, DragEventArgs e)
        {
            // The drop checks the hit test again, then chooses by payload type: rule indices
            // first, gated by CanCreateRule(true), then profiles, gated by CanCreateProfile(true).
            try
            {
                Point p = new Point(e.X, e.Y);
                p = this.navProfiles.TreePointToClient(p);

                TreeViewHitTestInfo hitInfo = this.navProfiles.TreeHitTest(p);

                if (hitInfo.Node != null && hitInfo.Node != this.navProfiles.SelectedNode)
                {
                    if (hitInfo.Location == TreeViewHitTestLocations.Indent || hitInfo.Location == TreeViewHitTestLocations.Image || hitInfo.Location == TreeViewHitTestLocations.Label)
                    {
                        if (e.Data.GetDataPresent(typeof(List<int>)) && CanCreateRule(true))
                        {
                            DragDropRules((List<int>)e.Data.GetData(typeof(List<int>)), hitInfo.Node, e.Effect);
                        }
                        else if (e.Data.GetDataPresent(typeof(List<Profile>)) && CanCreateProfile(true))
                        {
                            DragDropProfiles((List<Profile>)e.Data.GetData(typeof(List<Profile>)), hitInfo.Node, e.Effect);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception during the drop is logged with its message only and goes no
                // further.
                LANDETROLog.LogError("Exception: {0}", exc.Message);
            }
            
            // Runs after the try and catch, so the highlight and timer are reset whether the drop
            // worked or failed.
            ClearDragSelection();
        }

        /// <summary>
        /// Gets profile list view index based on rule type.
        /// </summary>
        /// <param name="type">rule type /></param>
        /// <returns>profile type index</returns>
        private int GetProfileIndex(RuleType type)
        {
            // Maps a rule type to a position in the profile type list; any type not listed gets 0,
            // the same as ACTION.
            switch (type)
            {
                case ((RuleType)RuleTypes.ACTION):
                {
                    return 0;
                }
                case ((RuleType)RuleTypes.PREDEFINED_RULE_SET):
                {
                    return 1;
                }
                case ((RuleType)RuleTypes.JOINED_RULE_SET):
                {
                    return 2;
                }
                case ((RuleType)RuleTypes.VULNERABILITY):
                {
                    return 3;
                }
                case ((RuleType)RuleTypes.TRIGGER):
                {
                    return 4;
                }

                default:
                {
                    return 0;
                }
            }
        }

        private void qsdMinimizedButton_buttonClick(object sender, EventArgs e)
        {

        }

        private void actionQuickGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Both list selections are cleared, then the quick guide overlay is shown in front of
            // the page and the click is audited.
            lvProfiles.SelectedIndices.Clear();
            lvRules.SelectedIndices.Clear();
            this.quickGuide.Visible = true;
            this.quickGuide.BringToFront();

            AuditOperation.LogInfo("Scanning Profiles: Quick Guide Clicked", string.Empty);
        }

        void quickGuide_closeControl(object sender, EventArgs e)
        {
            // Hiding the overlay and sending it to the back returns the page to its normal
            // stacking.
            this.quickGuide.Visible = false;
            this.quickGuide.SendToBack();
        }

        private void qsdMinimizedButton_helpClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Method handler for Quick Launch Console.
        /// </summary>
        private void headerPanelBorder_ShowQLConsoleClick(object sender, EventArgs e)
        {
            // Sends a select request to "idComputers" with "initWizard" as its only argument, from
            // this page's ID.
            Framework.SendRequest(this.ID, "idComputers", "select", false, new Object[] { "initWizard" });
        }

        private void headerPanelBorder_ShowHelpClick(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from launching help are swallowed here, as in the help link handler.
                LaunchHelp(helpTopicGeneral);
            }
            catch
            {

            }

        }

        private void actionQuickLaunch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The quick launch link reuses the header button handler with fresh empty event args.
            headerPanelBorder_ShowQLConsoleClick(sender, new EventArgs());
        }

        private void actionLinkFaq_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // faqLink is null until the help topics are loaded, so the first click loads them; an
            // empty result opens nothing, and otherwise the link is passed to Process.Start.
            if (faqLink == null)
                LoadHelpTopics();

            if (!string.IsNullOrEmpty(faqLink))
                System.Diagnostics.Process.Start(faqLink);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only when called from Dispose, not from a finalizer;
            // the base class is disposed in either case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
