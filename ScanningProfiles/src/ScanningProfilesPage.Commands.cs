using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.UI;
using CommonUtils;
using CommonUtils.PropertyPage;
using System.IO;
using System.Security.AccessControl;

using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;

using EventsManagerAudit;
using DomainObjects = selmcrmi.ProfilesSettings;
using ActionType = EventsManagerAudit.ActionType;

namespace ScanningProfiles
{
	/// <summary>
	/// ScanningProfilesPage
	/// </summary>
	public partial class ScanningProfilesPage : PageControl
	{
#region Handlers
		private void ScanningProfilesPage_Resize( object sender, EventArgs e )
		{
			ResizeProfilesTree();
		}
		private void navProfiles_AfterSelect( object sender, TreeViewEventArgs e )
		{
			UpdateRightView( e.Node );
		}
#endregion

#region Folder actions
		private void DeleteFolder()
		{
			if( navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is DomainObjects.ProfileFolder && navProfiles.Nodes.Count > 0 )
			{
				// No is the default button, so pressing Enter does not delete.
				if( MsgBox.Show( Properties.Resources.DeleteFolderQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.Yes)
				{
					if (CanDeleteFolder())
					{
						//delete folder from manager

						DomainObjects.ProfileFolder folder = navProfiles.SelectedNode.Tag as DomainObjects.ProfileFolder;
						// The name is kept before the manager deletes the folder, for the audit
						// text.
						string folderTitle = folder.Name;
						crmiProfilesManager.DeleteProfileFolder( folder );
						//delete folder from tree
						navProfiles.Nodes.Remove( navProfiles.SelectedNode );
						
						// Once the last folder is gone, the right view is cleared instead of
						// showing a removed node.
						if( navProfiles.Nodes.Count == 0 )
						{
							UpdateRightView( null );
						}
						Audit.LogInfoDB( ActionType.Delete, String.Format( Properties.Resources.AuditDeleteFolder, folderTitle, GetTypeString()) );
						AuditOperation.LogInfo("Scanning Profiles : Delete folder", GetTypeString() + ";" + folderTitle);
					}
				}
			}
		}
#endregion

#region Profile Actions
		private void CreateProfile()
		{
			// The second argument opens the dialog read-only when the user may not create
			// profiles.
			DlgProfileProperties.Initialize( true,! CanCreateProfile(), BuildProfileObject() );
			DlgProfileProperties.ProfileType = SelectedType;
			DlgProfileProperties.ShowDialog();
		}
		private DomainObjects.Profile BuildProfileObject()
		{
			DomainObjects.Profile pro = new DomainObjects.Profile();
			pro.Name = this.BuildNewProfileName();
			pro.Description = "";
			pro.Type = DomainObjects.ProfileType.Windows;
			if( navProfiles.SelectedNode != null )
			{
				if( navProfiles.SelectedNode.Tag is DomainObjects.ProfileFolder )
				{
					pro.FolderId = (navProfiles.SelectedNode.Tag as DomainObjects.ProfileFolder).Id;
				}
				else if( navProfiles.SelectedNode.Tag is DomainObjects.Profile )
				{
					pro.FolderId = (navProfiles.SelectedNode.Tag as DomainObjects.Profile).FolderId;
					//if we are in a profile, take the profile ruletype as default
					pro.Type = (navProfiles.SelectedNode.Tag as DomainObjects.Profile).Type;
				}
				//calculate profile priority
				pro.Priority = crmiProfilesManager.GetMaxPriorityForFolder( pro.FolderId ) + 1;
			}
			return pro;
		}
		private void EditProfile( DomainObjects.Profile profile )
		{
			DlgProfileProperties.Initialize( false, !this.CanCreateProfile() , profile );
			DlgProfileProperties.ProfileType = SelectedType;
			// The dialog instance is reused, so it is reset to clean before it is shown for an
			// edit.
			DlgProfileProperties.IsDirty = false;
			DlgProfileProperties.ShowDialog();
		}
		private void DeleteProfile()
		{

			if( MsgBox.Show( Properties.Resources.DeleteProfileQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.Yes)
			{
				if (CanDeleteProfile())
				{
					// A profile node selected in the tree takes precedence over a selection in the
					// profile list.
					if( navProfiles.SelectedNode != null && navProfiles.SelectedNode.Tag is DomainObjects.Profile)
					{
						DomainObjects.Profile profile = navProfiles.SelectedNode.Tag as DomainObjects.Profile;
						// The name is captured before deletion so that the audit entry can still
						// name it.
						string ruleSetTitle = profile.Name;
						crmiProfilesManager.DeleteProfile( profile );
						navProfiles.SelectedNode.Remove();

						Audit.LogInfoDB( ActionType.Delete, String.Format( Properties.Resources.AuditDeleteRuleSet, ruleSetTitle, GetTypeString()) );
						AuditOperation.LogInfo("Scanning Profiles : Delete Rule Sets",GetTypeString() + ":" + ruleSetTitle);
					}
					else if( lvProfiles.Visible && lvProfiles.SelectedIndices.Count == 1)
					{
						// The list index maps straight into profilesList, which backs the visible
						// list.
						DomainObjects.Profile pro = profilesList[lvProfiles.SelectedIndices[0]];
						//delete the profile from the database
						string ruleSetTitle = pro.Name;
						crmiProfilesManager.DeleteProfile( pro );
						//Delete it from the tree
						foreach( TreeNode tn in navProfiles.SelectedNode.Nodes )
						{
							// The profile is matched by Id, not by reference, to find its tree
							// node.
							if( (tn.Tag as DomainObjects.Profile).Id ==  (profilesList[lvProfiles.SelectedIndices[0]]).Id )
							{
								tn.Remove();
								break;
							}
						}
						// After deletion the list is rebuilt from the selected folder so that list
						// indexes match profilesList again.
						LoadProfilesList( ( navProfiles.SelectedNode.Tag as DomainObjects.ProfileFolder ).Id );
						Audit.LogInfoDB( ActionType.Delete, String.Format( Properties.Resources.AuditDeleteRuleSet, ruleSetTitle, GetTypeString()) );
					}
					UpdateStatusBar();
					UpdateActions();
				}
			}
		}
#endregion

#region Rule Actions
		private void CreateWindowsRule( DomainObjects.Profile parentProfile )
		{
			ScanningProfiles.Wizards.NewWindowsRuleWizard wiz = new ScanningProfiles.Wizards.NewWindowsRuleWizard();
			wiz.IsReadOnly =! CanCreateRule();
			wiz.RulesManager = this.crmiRulesManager;
			wiz.ProfilesManager = this.crmiProfilesManager;
			wiz.Rule.ProfileId = parentProfile.Id;
			// Nothing is stored unless the wizard ends with OK and was editable. A read-only
			// wizard can still be closed with OK.
			if( wiz.ShowDialog() == DialogResult.OK && !wiz.IsReadOnly )
			{
				crmiRulesManager.AddRule( wiz.Rule );
				this.LoadRulesList( parentProfile.Id );
				Audit.LogInfoDB( ActionType.Create , String.Format( Properties.Resources.AuditCreateRule, wiz.Rule.Name, GetTypeString()) );
				AuditOperation.LogInfo("Scanning Profiles : Create Rule", GetTypeString() + ";" + wiz.Rule.Name);
			}
			// The custom log refresh runs even when the wizard was cancelled, as long as a custom
			// log was added and the wizard was editable.
			if (wiz.CustomLogAdded && !wiz.IsReadOnly)
			{
				Framework.SendRequest(ID, "idWinBrowser", "refreshCustomLogs", false, null);
			}
		}
		private void CreateSysLogRule( DomainObjects.Profile parentProfile )
		{
			ScanningProfiles.Wizards.NewSyslogRuleWizard wiz = new ScanningProfiles.Wizards.NewSyslogRuleWizard();
			wiz.IsReadOnly =! this.CanCreateRule();
			wiz.RulesManager = this.crmiRulesManager;
			wiz.ProfilesManager = this.crmiProfilesManager;
			wiz.Rule.ProfileId = parentProfile.Id;
			if( wiz.ShowDialog() == DialogResult.OK && !wiz.IsReadOnly )
			{
				crmiRulesManager.AddRule( wiz.Rule );
				this.LoadRulesList( parentProfile.Id );
				Audit.LogInfoDB( ActionType.Create , String.Format( Properties.Resources.AuditCreateRule , wiz.Rule.Name , GetTypeString()) );
				AuditOperation.LogInfo("Scanning Profiles : Create Rule",GetTypeString() + ";" + wiz.Rule.Name);
			}
		}
		private void CreateW3CRule( DomainObjects.Profile parentProfile )
		{
			ScanningProfiles.Wizards.NewW3CRuleWizard wiz = new ScanningProfiles.Wizards.NewW3CRuleWizard();
			wiz.IsReadOnly =! CanCreateRule();
			wiz.RulesManager = this.crmiRulesManager;
			wiz.ProfilesManager = this.crmiProfilesManager;
			wiz.Rule.ProfileId = parentProfile.Id;
			if( wiz.ShowDialog() == DialogResult.OK && !wiz.IsReadOnly )
			{
				crmiRulesManager.AddRule( wiz.Rule );
				this.LoadRulesList( parentProfile.Id );
				Audit.LogInfoDB( ActionType.Create , String.Format( Properties.Resources.AuditCreateRule, wiz.Rule.Name , GetTypeString()) );
				AuditOperation.LogInfo("Scanning Profiles : Create Rule", GetTypeString() + ";" + wiz.Rule.Name);
			}
		}
		private void CreateSQLServerAuditRule( DomainObjects.Profile parentProfile )
		{
			ScanningProfiles.Wizards.NewSQLAuditRuleWizard wiz = new ScanningProfiles.Wizards.NewSQLAuditRuleWizard();
			wiz.IsReadOnly =! CanCreateRule();
			wiz.RulesManager = this.crmiRulesManager;
			wiz.ProfilesManager = this.crmiProfilesManager;
			wiz.Rule.ProfileId = parentProfile.Id;
			if( wiz.ShowDialog() == DialogResult.OK && !wiz.IsReadOnly )
			{
				crmiRulesManager.AddRule( wiz.Rule );
				this.LoadRulesList( parentProfile.Id );
				Audit.LogInfoDB( ActionType.Create , String.Format( Properties.Resources.AuditCreateRule , wiz.Rule.Name, GetTypeString()) );
				AuditOperation.LogInfo("Scanning Profiles : Create Rule", GetTypeString() + ";" + wiz.Rule.Name);
			}
		}
		private void CreateSNMPTrapsRule( DomainObjects.Profile parentProfile )
		{
			ScanningProfiles.Wizards.NewSNMPTrapsRuleWizard wiz = new ScanningProfiles.Wizards.NewSNMPTrapsRuleWizard();
			wiz.IsReadOnly =! CanCreateRule();
			wiz.RulesManager = this.crmiRulesManager;
			wiz.ProfilesManager = this.crmiProfilesManager;
			wiz.Rule.ProfileId = parentProfile.Id;
			if( wiz.ShowDialog() == DialogResult.OK && !wiz.IsReadOnly )
			{
				crmiRulesManager.AddRule( wiz.Rule );
				this.LoadRulesList( parentProfile.Id );
				Audit.LogInfoDB( ActionType.Create , String.Format( Properties.Resources.AuditCreateRule , wiz.Rule.Name, GetTypeString()) );
				AuditOperation.LogInfo("Scanning Profiles : Create Rule", GetTypeString() + ";" + wiz.Rule.Name);
			}
		}
		private void CreateOracleAuditRule( DomainObjects.Profile parentProfile )
		{
            ScanningProfiles.Wizards.NewOracleAuditRuleWizard wiz = new ScanningProfiles.Wizards.NewOracleAuditRuleWizard();
			wiz.IsReadOnly =! CanCreateRule();
			wiz.RulesManager = this.crmiRulesManager;
			wiz.ProfilesManager = this.crmiProfilesManager;
			wiz.Rule.ProfileId = parentProfile.Id;
			if( wiz.ShowDialog() == DialogResult.OK && !wiz.IsReadOnly )
			{
				crmiRulesManager.AddRule( wiz.Rule );
				this.LoadRulesList( parentProfile.Id );
				Audit.LogInfoDB( ActionType.Create , String.Format( Properties.Resources.AuditCreateRule, wiz.Rule.Name, GetTypeString()) );
				AuditOperation.LogInfo("Scanning Profiles : Create Rule", GetTypeString() + ";" + wiz.Rule.Name);
			}
		}
		private void EditRule()
		{
			if( lvRules.SelectedIndices.Count > 0)
			{
				List<RuleInfo> ruleList = new List<RuleInfo>();
				for( int i = 0; i < this.lvRules.SelectedIndices.Count ;i++)
				{
					ruleList.Add( rulesList[lvRules.SelectedIndices[i]]);
				}
				// The type of the first selected rule chooses the dialog for the whole selection.
				switch (rulesList[lvRules.SelectedIndices[0]].Type)
				{
					case RuleType.Windows:
						EditWindowsRule( ruleList );
						break;
					case RuleType.Syslogs:
						EditSyslogRule( ruleList );
						break;
					case RuleType.W3C:
						EditW3CRule( ruleList );
						break;
					case RuleType.SQLServer:
						EditSQLServerAuditRule( ruleList );
						break;
					case RuleType.SNMPTraps:
						EditSNMPTrapsRule(ruleList);
						break;
                    case RuleType.Oracle:
                        EditOracleAuditRule(ruleList);
                        break;
				}
			}
		}

        private void EditOracleAuditRule(List<RuleInfo> rules)
        {
            this.DlgOracleRuleProperties.Initialize(false, !this.CanCreateRule(), rules);
            this.DlgOracleRuleProperties.ShowDialog();
        }
		private void EditWindowsRule( List<RuleInfo> rules)
		{
			DlgWindowsRuleProperties.Initialize(false, !CanCreateRule(), rules);
			DlgWindowsRuleProperties.ShowDialog();
			// Other pages are asked to reload their custom logs only when this dialog reports that
			// one was added.
			if (DlgWindowsRuleProperties.CustomLogAdded)
			{
				Framework.SendRequest(ID, "idWinBrowser", "refreshCustomLogs", false, null);
			}
		}
		private void EditSyslogRule( List<RuleInfo> rules)
		{
			DlgSyslogRuleProperties.Initialize(false, !CanCreateRule(), rules);
			DlgSyslogRuleProperties.ShowDialog();	
		}
		private void EditW3CRule(List<RuleInfo> rules)
		{
			DlgW3CRuleProperties.Initialize(false, !CanCreateRule(), rules);
			DlgW3CRuleProperties.ShowDialog();	
		}
		private void EditSQLServerAuditRule( List<RuleInfo> rules)
		{
			DlgSQLRuleProperties.Initialize(false, !CanCreateRule(), rules);
			DlgSQLRuleProperties.ShowDialog();	
		}
		private void EditSNMPTrapsRule( List<RuleInfo> rules)
		{
			DlgSNMPTrapsRuleProperties.Initialize(false, !CanCreateRule(), rules);
			DlgSNMPTrapsRuleProperties.ShowDialog();	
		}
		private void DeleteRules()
		{
			if( lvRules.Visible && (lvRules.SelectedIndices.Count > 0) && MsgBox.Show( Properties.Resources.DeleteRuleQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				if (CanDeleteRule())
				{
					string rulesTitle = "";
					// Every selected rule is deleted before the list reloads, so the indices still
					// refer to the list as it was shown.
					foreach (int i in lvRules.SelectedIndices)
					{
						crmiRulesManager.DeleteRule(rulesList[i]);
						// The titles build up as ", A, B". The audit below trims the leading comma
						// and space to give "A, B".
						rulesTitle = rulesTitle + ", " + rulesList[i].Name;
					}
					// The rules list is reloaded from the profile selected in the tree.
					LoadRulesList((navProfiles.SelectedNode.Tag as DomainObjects.Profile).Id);
					UpdateStatusBar();
					UpdateActions();
					// The context menu follows whether anything is still selected after the
					// reload.
					lvRules.ContextMenuStrip = lvRules.SelectedIndices.Count > 0 ? contextMenuRule : contextMenuRuleEmpty;

					Audit.LogInfoDB(ActionType.Delete, String.Format(Properties.Resources.AuditDeleteRule, rulesTitle.Trim(",".ToCharArray()).Trim(), GetTypeString()));
					// Replacing commas here gives "; A; B" for the operation log.
					AuditOperation.LogInfo("Scanning profiles : Delete Rule", GetTypeString() + ":" + rulesTitle.Replace(",", ";"));
				}
			}
		}
#endregion

#region Rule Actions
		private void EnableRule( bool enable )
		{
			// Enabling and disabling are gated by the same rule permission check, with the extra
			// flag set.
			if (CanCreateRule(true))
			{
				// The wait cursor is always reset in finally, even if an update throws.
				UseWaitCursor = true;
				try
				{
					//enable / disable rule, update datamodel, refresh display
					string rulesTitle = "";
					foreach (int i in lvRules.SelectedIndices)
					{
						// Each rule is flagged and saved one at a time, so an exception partway
						// leaves the earlier rules already changed.
						rulesList[i].Enabled = enable;
						crmiRulesManager.UpdateRule(rulesList[i]);
						rulesTitle = rulesTitle + ", " + rulesList[i].Name;
					}
					// Refresh redraws the existing items rather than reloading them from the
					// manager.
					lvRules.Refresh();
					Audit.LogInfoDB(ActionType.Update, String.Format(Properties.Resources.AuditStateChangedRule, rulesTitle.Trim(",".ToCharArray()).Trim(), enable ? Properties.Resources.Enabled : Properties.Resources.Disabled, GetTypeString()));
				}
				finally
				{
					UseWaitCursor = false;
				}
			}
		}
#endregion

#region Search rule
		/// <summary>
		/// Search the first rule
		/// </summary>
		private void SearchRule()
		{
			// Blank or whitespace-only text does not search. The focus is returned to the box
			// instead.
			if (tcbLook.Text.Trim().Length == 0)
			{
				tcbLook.Focus();
				return;
			}

			string textToSearch = tcbLook.Text.Trim();
			
			//try to search the next in all the folders with the string specicied in the searchtextbox
			bool found = SearchNextRule(textToSearch);
			// The search is audited whether or not a rule is found.
			AuditOperation.LogInfo("Scanning Profiles : Search Rule ", textToSearch);

			if (!found)
			{
				//search the first rule
				found = SearchFirstRule(textToSearch);

				if (!found)
				{
					//display a message to the user
					CommonUtils.MsgBox.Show(Properties.Resources.RuleNotFound, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}

			// The history is updated with the trimmed text, found or not.
			UpdateFindToolbarHistory(textToSearch);
		}

		/// <summary>
		/// Search the next rule
		/// </summary>
		/// <param name="textToSearch"></param>
		/// <returns></returns>
		private bool SearchNextRule(string textToSearch)
		{
			bool found = false;
			// tcbSource picks the scope. 0 searches all folders, 1 searches the folder of the
			// selection, and 2 searches only the selected profile.
			switch (tcbSource.SelectedIndex)
			{
				case 0:
					found = SearchAllRules(textToSearch, null, false);
					break;

				case 1:
					//if the selected node is a profile folder we need to search from the 
					//first rule or the selected one.
					//In the other hand we can search from the next rule
					if (navProfiles.SelectedNode.Tag is DomainObjects.ProfileFolder)
					{
						found = SearchRuleInFolder(textToSearch, navProfiles.SelectedNode, null, false);
					}
					else
					{
						found = SearchRuleInFolder(textToSearch, navProfiles.SelectedNode.Parent, null, false);
					}
					break;

				case 2:
					//we only search in the selected node if this one is a profile
					if (navProfiles.SelectedNode.Tag is DomainObjects.Profile)
					{
						DomainObjects.Profile selectedProfile = navProfiles.SelectedNode.Tag as DomainObjects.Profile;
						found = SearchRuleInProfile(textToSearch, selectedProfile.Id, -1);
					}
					break;
			}
			return found;
		}

	//The logic for searching the first rule is the same than for the next one, but starting from the beginning.
	//For avoiding code dublication, we force to start from the first node of the opportune method (from the first rule
	//inside a profile or from the first proflie inside a folder, etc) by using an internal 
	//parameter named startFromBeggining, which forces to start from the last item (if false) or from the beginning (if true) 
		private bool SearchFirstRule(string textToSearch)
		{
			bool found = false;
			switch (tcbSource.SelectedIndex)
			{
				case 0:
					found = SearchAllRules(textToSearch, null, true);
					break;

				case 1:
					//if the selected node is a profile folder we need to search from the 
					//first rule or the selected one.
					//In the other hand we can search from the next rule
					if (navProfiles.SelectedNode.Tag is DomainObjects.ProfileFolder)
					{
						found = SearchRuleInFolder(textToSearch, navProfiles.SelectedNode, null, true);
					}
					else
					{
						found = SearchRuleInFolder(textToSearch, navProfiles.SelectedNode.Parent, null, true);
					}
					break;

				case 2:
					//We only search in the selected node if this one is a profile
					if (navProfiles.SelectedNode.Tag is DomainObjects.Profile)
					{
						DomainObjects.Profile selectedProfile = navProfiles.SelectedNode.Tag as DomainObjects.Profile;
						found = SearchRuleInProfile(textToSearch, selectedProfile.Id, 0);
					}
					break;
			}
			return found;
		}

		/// <summary>
		/// Search in all Ruleset folders starting from the selected one or the first folder if no one is selected
		/// </summary>
		/// <param name="textToSearch"></param>
		/// <returns></returns>
		private bool SearchAllRules(string textToSearch, TreeNode nodeFolderStart, bool startFromBeggining)
		{
			// An empty tree has nothing to search.
			if (navProfiles.Nodes.Count == 0)
			{
				return false;
			}
			TreeNode node;

			//Take the node to start with:
			if (nodeFolderStart == null)
			{
				// A selected node with no parent is a folder and the search starts there. A
				// selected profile starts the search at its parent folder. With no selection, or
				// when starting from the beginning, the first folder is used.
				if (!startFromBeggining && navProfiles.SelectedNode != null && navProfiles.SelectedNode.Parent == null)
				{
					node = navProfiles.SelectedNode;
				}
				else if (!startFromBeggining && navProfiles.SelectedNode != null && navProfiles.SelectedNode.Parent != null)
				{
					node = navProfiles.SelectedNode.Parent;
				}
				else
				{
					node = navProfiles.Nodes[0];
				}
			}
			else
			{
				node = nodeFolderStart;
			}

			while (node != null)
			{
				if (SearchRuleInFolder(textToSearch, node, null, startFromBeggining))
				{
					return true;
				}
				// Only sibling folders are walked, so folders before the starting one are not
				// searched by a "next" search.
				node = node.NextNode; //go to the next folder
			}
			return false;
		}


		/// <summary>
		/// Search a rule searching in all the profiles inside the folder nodeFolder
		/// We search from the nodeProfileStart node. If nodeProfileStart is null we start from the Profile selected or the first profile
		/// </summary>
		/// <param name="textToSearch"></param>
		/// <param name="nodeFolder"></param>
		/// <param name="nodeProfileStart"></param>
		/// <param name="startFromBeggining"></param>
		/// <returns></returns>
		private bool SearchRuleInFolder(string textToSearch, TreeNode nodeFolder, TreeNode nodeProfileStart, bool startFromBeggining)
		{
			// A folder without profiles yields no match.
			if (nodeFolder.Nodes.Count == 0)
			{
				return false;
			}

			TreeNode node = null;

			//Take the node to start with:
			if (nodeProfileStart == null)
			{
				// Resuming from the selected profile is only done when that profile belongs to the
				// folder being searched. Otherwise the folder is scanned from its first profile.
				if (!startFromBeggining && navProfiles.SelectedNode != null && navProfiles.SelectedNode.Parent != null && navProfiles.SelectedNode.Parent == nodeFolder)
				{
					node = navProfiles.SelectedNode;
				}
				else
				{
					node = nodeFolder.Nodes[0];
				}
			}
			else
			{
				// An explicit start node is itself skipped and the scan begins at the profile
				// after it.
				node = nodeProfileStart.NextNode; //the next node of the profile selected profile
			}

			while (node != null)
			{
				DomainObjects.Profile profile = node.Tag as DomainObjects.Profile;
				// With -1, only the selected profile resumes after its selected rule. Every other
				// profile fails the selection check in SearchRuleInProfile and is searched from
				// its first rule.
				if (SearchRuleInProfile(textToSearch, profile.Id, startFromBeggining ? 0 : -1))
				{
					return true;
				}
				node = node.NextNode; //next profile
			}
			return false;
		}
		
		/// <summary>
		/// Search the rule in the list of rule with the specified profileID. 
		/// This method starts checking all rules if startIdx is 0.
		/// If startIdx is -1, then search starts in the first rule of the list, and continues with the next rule
		/// </summary>
		/// <param name="textToSearch"></param>
		/// <param name="profileId"></param>
		/// <param name="startIdx"></param>
		/// <returns></returns>
		private bool SearchRuleInProfile(string textToSearch, Guid profileId, int startIdx)
		{
			if (startIdx == -1) //search from the first or the selected rule
			{
				//verify if one rule of the selected profile is selected
				if (lvRules.SelectedIndices.Count > 0 && //at least one rule is selected
					navProfiles.SelectedNode != null && //one node is selected
					navProfiles.SelectedNode.Tag is DomainObjects.Profile && //the selected node is a profile
					(navProfiles.SelectedNode.Tag as DomainObjects.Profile).Id == profileId) //the selected profile is the one that we are searching
				{
					// The list view index is reused as an index into the freshly loaded and sorted
					// rules, so this only lines up while lvRules shows this profile's rules in the
					// order ruleSorter gives. Example: rule 2 selected means the search resumes at
					// rule 3.
					startIdx = lvRules.SelectedIndices[0] + 1; //we start from the next rule
				}
				else
				{
					startIdx = 0; //we start from the first one
				}
			}

			//the rules of the profile
			List<RuleInfo> rules = crmiRulesManager.GetRulesForProfile(profileId);

			// Sorting with the same sorter the list view uses keeps the indexes from the list view
			// and from this list pointing at the same rules.
			rules.Sort( ruleSorter );
			for (int i = startIdx; i < rules.Count; i++)
			{
				if (RuleMatch(textToSearch, rules[i].Name))
				{
					SelectProfile(rules[i].ProfileId); 
					SelectRule(rules[i].Id); 
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Search textToSearch string in the rule name
		/// </summary>
		/// <param name="textToSearch"></param>
		/// <param name="ruleName"></param>
		/// <returns></returns>
		private bool RuleMatch(string textToSearch, string ruleName)
		{
			//If full match is not activated we search in the whole string
			bool fullMatch = this.tckWholeWord.Checked;

			//We search case sensitive
			bool caseSensitive = this.tckMatchcase.Checked;
			if (fullMatch)
			{
				if (caseSensitive)
				{
					// Whole-word mode compares the entire name. string.Compare uses the current
					// culture here, while the substring mode below lowers both sides with the
					// invariant culture.
					return string.Compare(ruleName, textToSearch, false) == 0;
				}
				else
				{
					return string.Compare(ruleName, textToSearch, true) == 0;
				}
			}
			else
			{
				if (caseSensitive)
				{
					return ruleName.Contains(textToSearch);
				}
				else
				{
					// Both sides are lowered so that the substring test ignores case, e.g. "Logon"
					// matches "failed LOGON".
					return ruleName.ToLower( CultureInfo.InvariantCulture ).Contains(textToSearch.ToLower( CultureInfo.InvariantCulture ));
				}
			}
		}
#endregion

#region Dialog properties
		/// <summary>
		/// Each dialog is created on first use and kept. The SaveData handler is therefore attached
		/// only once per instance.
		/// </summary>
		DProfileProperties DlgProfileProperties
		{
			get
			{
				if (dlgProfileProperties == null)
				{
					dlgProfileProperties = new DProfileProperties();
					dlgProfileProperties.ProfilesManager = crmiProfilesManager;
					dlgProfileProperties.SaveData += new PropertyPageBase.SaveDataDelegate( dlgProfileProperties_SaveData );
				}
				return dlgProfileProperties;
			}
		}

		DWindowsRuleProperties DlgWindowsRuleProperties
		{
			get
			{
				if (dlgWindowsRuleProperties == null)
				{
					dlgWindowsRuleProperties = new DWindowsRuleProperties();
					dlgWindowsRuleProperties.RulesManager = crmiRulesManager;
					dlgWindowsRuleProperties.ProfilesManager = crmiProfilesManager;
					dlgWindowsRuleProperties.SaveData += new PropertyPageBase.SaveDataDelegate( dlgWindowsRuleProperties_SaveData );
					dlgWindowsRuleProperties.Framework = Framework;
				}
				return dlgWindowsRuleProperties;
			}
		}

		DSyslogRuleProperties DlgSyslogRuleProperties
		{
			get
			{
				if (dlgSyslogRuleProperties == null)
				{
					dlgSyslogRuleProperties = new DSyslogRuleProperties();
					dlgSyslogRuleProperties.RulesManager = crmiRulesManager;
					dlgSyslogRuleProperties.ProfilesManager = crmiProfilesManager;
					dlgSyslogRuleProperties.SaveData += new PropertyPageBase.SaveDataDelegate(dlgSyslogRuleProperties_SaveData);
					dlgSyslogRuleProperties.Framework = Framework;
				}
				return dlgSyslogRuleProperties;
			}
		}

		DW3CRuleProperties DlgW3CRuleProperties
		{
			get
			{
				if (dlgW3CRuleProperties == null)
				{
					dlgW3CRuleProperties = new DW3CRuleProperties();
					dlgW3CRuleProperties.RulesManager = crmiRulesManager;
					dlgW3CRuleProperties.ProfilesManager = crmiProfilesManager;
					dlgW3CRuleProperties.SaveData += new PropertyPageBase.SaveDataDelegate(dlgW3CRuleProperties_SaveData);
					dlgW3CRuleProperties.Framework = Framework;
				}
				return dlgW3CRuleProperties;
			}
		}

		DSQLRuleProperties DlgSQLRuleProperties
		{
			get
			{
				if (dlgSQLRuleProperties == null)
				{
					dlgSQLRuleProperties = new DSQLRuleProperties();
					dlgSQLRuleProperties.RulesManager = crmiRulesManager;
					dlgSQLRuleProperties.ProfilesManager = crmiProfilesManager;
					dlgSQLRuleProperties.SaveData += new PropertyPageBase.SaveDataDelegate(dlgSyslogRuleProperties_SaveData);
					dlgSQLRuleProperties.Framework = Framework;
				}
				return dlgSQLRuleProperties;
			}
		}

		DSNMPTrapsRuleProperties DlgSNMPTrapsRuleProperties
		{
			get
			{
				if (dlgSNMPTrapsRuleProperties == null)
				{
					dlgSNMPTrapsRuleProperties = new DSNMPTrapsRuleProperties();
					dlgSNMPTrapsRuleProperties.RulesManager = crmiRulesManager;
					dlgSNMPTrapsRuleProperties.ProfilesManager = crmiProfilesManager;
					dlgSNMPTrapsRuleProperties.SaveData += new PropertyPageBase.SaveDataDelegate(dlgSNMPTrapsRuleProperties_SaveData);
					DlgSNMPTrapsRuleProperties.Framework = Framework;
				}
				return dlgSNMPTrapsRuleProperties;
			}
		}

        ScanningProfiles.PropertyPages.DOracleRuleProperties DlgOracleRuleProperties
        {
            get
            {
                if (dlgOracleRuleProperties == null)
                {
                    dlgOracleRuleProperties = new ScanningProfiles.PropertyPages.DOracleRuleProperties();
                    dlgOracleRuleProperties.RulesManager = crmiRulesManager;
                    dlgOracleRuleProperties.ProfilesManager = crmiProfilesManager;
                    dlgOracleRuleProperties.SaveData += new PropertyPageBase.SaveDataDelegate(dlgOracleRuleProperties_SaveData);
                    dlgOracleRuleProperties.Framework = Framework;
                }
                return dlgOracleRuleProperties;
            }
        }

		/// <summary>
		/// The indexes follow the order of the cbLogType entries. Any other index, including -1 for
		/// no selection, falls back to Windows.
		/// </summary>
		selmcrmi.ProfilesSettings.ProfileType SelectedType
		{
			get
			{
				switch( cbLogType.SelectedIndex )
				{
					case 0: return selmcrmi.ProfilesSettings.ProfileType.Windows;
					case 1: return selmcrmi.ProfilesSettings.ProfileType.W3C;
					case 2: return selmcrmi.ProfilesSettings.ProfileType.SysLog;
					case 3: return selmcrmi.ProfilesSettings.ProfileType.SNMPTraps;
					case 4: return selmcrmi.ProfilesSettings.ProfileType.SQLServer;
					case 5: return selmcrmi.ProfilesSettings.ProfileType.Oracle;
					default:return selmcrmi.ProfilesSettings.ProfileType.Windows;
				}
			}
		}
#endregion
	}
}
