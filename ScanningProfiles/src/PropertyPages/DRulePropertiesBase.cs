/*
 * A property page that edits the processing settings of one or more RuleInfo objects at once,
 * across a general tab, an action tab and a threshold tab. On Load it fills the action-profile
 * combo, copies the rules' values into the controls through LoadData, and then sets enabled states
 * through UpdateDialog. In multi-rule mode a control shows a value only when all selected rules
 * agree on it, and is otherwise left blank or unselected. Each control's Tag acts as a "touched"
 * flag, set by PropertiesChange or by the threshold TextChanged handler. The validate and save
 * paths use these flags so that a multi-rule edit is written only for the groups the user changed.
 * The threshold tab keeps a cached interval and occurrence pair for each of its two active modes,
 * so switching modes restores the numbers each mode last held.
 */
#region using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using CommonUtils;
using CommonUtils.PropertyPage;
using CalvaTro;
using EventsManagerAudit;
using selmcrmi;
using RulesSettings = selmcrmi.RulesSettings;
using ProfilesSettings = selmcrmi.ProfilesSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using ScanningProfiles.Properties;
#endregion

namespace ScanningProfiles.PropertyPages
{
	/// <summary>
	/// Reads its rules from the base page's DataObject, which is expected to be a
	/// List&lt;RuleInfo&gt;. All saves change those RuleInfo objects in place. The name check uses
	/// RulesManager, and the action-profile combo, edit and create steps use ProfilesManager, so
	/// both must be set before the page loads.
	/// </summary>
	public class DRulePropertiesBase : PropertyPageBase
	{
		private System.ComponentModel.IContainer components;
		private PropertyPageHeader propertyPageHeader1;
		private PropertyPageHeader propertyPageHeader2;
		private PropertyPageHeader propertyPageHeader3;
		private ComboBox cbClasifications;
		private ComboBox cbNOT;
		private Label label9;
		private Label label8;
		private Label label5;
		private TextBox edDescription;
		private Label label2;
		private TextBox edName;
		private Label label1;
		private RadioButton rbUseDefault;
		private Button btnEditAction;
		private RadioButton rbUseProfile;
		private RadioButton rbIgnoreEvent;
		private Label label30;
		private Label lblThresholdInterval;
		private Label lblThresholdOccurences;
		private Label label33;
		private ActionsCombo cbActions;
		private TextBox edThresholdInterval;
		private TextBox edThresholdOccurences;
		protected TabPage tabPageGeneral;
		protected TabPage tabPageAction;
		protected TabPage tabPageThreshold;
		private ComboBox cbModeThreshold;
		private Label label3;
		private NoteControl noteControl;
		/// <summary>
		/// Mirrors the result of the last DRulePropertiesBase_ValidateData run.
		/// </summary>
		protected bool isValid;
		/// <summary>
		/// True only while cbModeThreshold_SelectedIndexChanged is rewriting the threshold boxes.
		/// The shared TextChanged handler checks it so that it does not copy those programmatic
		/// values back into the caches.
		/// </summary>
		private bool InIndexChanged;
		/// <summary>
		/// Passed to RulesManager.CheckIfRuleExists, so that name uniqueness is checked among rules
		/// of this type.
		/// </summary>
		private RulesSettings.RuleType ruleType;
		/// <summary>
		/// Handed to the edit-profile dialog in EditActionProfile.
		/// </summary>
		private CalvaTro.IFramework framework;
		/// <summary>
		/// The threshold combo index (0, 1 or 2) that LoadThresholdPage chose. It decides which
		/// per-mode cache is seeded from Rules[0]. It stays -1 until the page loads.
		/// </summary>
		private int thresholdOption = -1;
		/// <summary>
		/// The two cache pairs. The Event pair belongs to combo index 1 (ThresholdMode 0) and the
		/// Rule pair to combo index 2 (ThresholdMode 1). Until loading or typing replaces them,
		/// they hold 60/10 and 60/100.
		/// </summary>
		private int thresholdIntervalEvent = 60;
		private int thresholdIntervalRule = 60;
		private int thresholdOccurenceEvent = 10;
		private int thresholdOccurenceRule = 100;
		/// <summary>
		/// Used only by ValidateGeneralPage to check whether a rule name is already taken.
		/// </summary>
		private RulesSettings.RulesManager crmiRulesManager;
		/// <summary>
		/// Supplies the list of action profiles, and receives updated and newly created profiles
		/// from the two dialogs.
		/// </summary>
		private ProfilesSettings.ProfilesManager crmiProfiles;

		public RulesSettings.RuleType RuleLogType
		{
			get
			{
				return ruleType;
			}
			set
			{
				ruleType = value;
			}
		}

		public CalvaTro.IFramework Framework
		{
			get 
			{ 
				return framework; 
			}

			set 
			{ 
				framework = value; 
			}
		}

		public DRulePropertiesBase()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The first selected rule. If DataObject is not a List&lt;RuleInfo&gt;, the cast yields
		/// null and the indexer throws NullReferenceException. An empty list throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public RuleInfo Rule
		{
			get 
			{
				List<RuleInfo> rules = DataObject as List<RuleInfo>;
				return rules[0]; 
			}
		}

		/// <summary>
		/// Null when DataObject holds anything other than a List&lt;RuleInfo&gt;.
		/// </summary>
		public List<RuleInfo> Rules
		{
			get
			{
				return DataObject as List<RuleInfo>;
			}
		}

		/// <summary>
		/// True for exactly one rule. Most load, validate and save branches choose between
		/// single-rule and multi-rule behaviour through this check.
		/// </summary>
		public bool SingleRule
		{
            get
            {
                return Rules.Count == 1;
            }
		}

		public RulesSettings.RulesManager RulesManager
		{
			get
			{
				return crmiRulesManager;
			}
			set
			{
				crmiRulesManager = value;
			}
		}

		public ProfilesSettings.ProfilesManager ProfilesManager
		{
			get
			{
				return crmiProfiles;
			}
			set
			{
				crmiProfiles = value;
			}
		}

	    /// <summary>
	    /// Runs the three page loaders in a fixed order. Each loader clears the Tags of its own
	    /// controls at its end, because setting selections and text during loading raises handlers
	    /// that mark those controls as touched.
	    /// </summary>
	    protected virtual void LoadData()
        {
            LoadGeneralPage();
            LoadActionsPage();
            LoadThresholdPage();
        }

        private void LoadGeneralPage()
        {
            StringBuilder ruleNames = new StringBuilder();

            bool importanceLike = true;
            bool notLike = true;

            // Compares each rule with the next one, so a flag stays true only if every adjacent
            // pair matches, which means all rules agree. With one rule the loop does not run and
            // both flags stay true. With rules A, B and C, the loop appends "A, " and "B, " and
            // the next line appends "C".
            for (int i = 0; i < Rules.Count - 1; i++)
            {
                ruleNames.AppendFormat("{0}, ", Rules[i].Name);
                notLike = notLike && (Rules[i].NormalOperationalTime == Rules[i + 1].NormalOperationalTime);
                importanceLike = importanceLike && (ConvertImportanceToIdx(Rules[i].Importance) == ConvertImportanceToIdx(Rules[i + 1].Importance));
            }
            // An empty Rules list makes this index -1 and throws.
            ruleNames.AppendFormat("{0}", Rules[Rules.Count - 1].Name);

            // In multi-rule mode the joined names are for display only. SaveGeneralPage writes
            // Name back only for a single rule.
            edName.ReadOnly = !SingleRule;
            edName.Text = ruleNames.ToString();

            edDescription.Enabled = SingleRule;
            // With several rules selected the description box is cleared and disabled, and
            // SaveGeneralPage writes no description back, so each rule keeps its own.
            edDescription.Text = SingleRule ? Rule.Description : "";
            // When the rules differ, -1 leaves the combo with nothing selected. An unrecognised
            // NormalOperationalTime also converts to -1.
            cbNOT.SelectedIndex = notLike ? ConvertNotToIdx(Rules[0].NormalOperationalTime) : -1;
            cbClasifications.SelectedIndex = importanceLike ? ConvertImportanceToIdx(Rules[0].Importance) : -1;

            // Tag is the per-control "touched by the user" flag. PropertiesChange sets it to true,
            // and the save and validate paths only apply a multi-rule change to fields whose Tag
            // is true. It is reset here because setting SelectedIndex above raises
            // PropertiesChange and would otherwise mark the control as edited.
            cbNOT.Tag = false;
            cbClasifications.Tag = false;
        }

        private void LoadActionsPage()
        {
            bool actionLike = true;
            bool profileIdLike = true;

            for (int i = 0; i < Rules.Count - 1; i++)
            {                
                actionLike = actionLike && (Rules[i].ActionType == Rules[i + 1].ActionType);
                profileIdLike = profileIdLike && (Rules[i].ActionProfileId == Rules[i + 1].ActionProfileId);
            }

            // When the rules have different action types, all three radio buttons are unchecked,
            // including rbUseDefault, which the designer checks by default.
            this.rbIgnoreEvent.Checked = actionLike && Rules[0].ActionType == (int)RuleInfo.ActionTypes.IgnoreEvent;
            this.rbUseDefault.Checked = actionLike && Rules[0].ActionType == (int)RuleInfo.ActionTypes.UseDefaultAction;
            this.rbUseProfile.Checked = actionLike && Rules[0].ActionType == (int)RuleInfo.ActionTypes.UseProfileAction;

            // The selection is cleared first, so that with differing profile ids no profile stays
            // selected.
            this.cbActions.SelectedIndex = -1;
            if (profileIdLike)            
                SetActionProfile();
           
            this.rbIgnoreEvent.Tag = false;
            this.rbUseDefault.Tag = false;
            this.rbUseProfile.Tag = false;
            this.cbActions.Tag = false;
        }

        private void LoadThresholdPage()
        {
            bool thresholdModeLike = true;
            bool thresholdOccurencyLike = true;
            bool thresholdIntervalLike = true;

            // Every rule is compared with Rules[0]. A difference in EnableThreshold or
            // ThresholdMode stops the scan, and the page then shows mode 0. Interval and
            // occurrences only need to match for the fields to be pre-filled. When they differ,
            // the fields are left blank.
            for (int i = 1; i < Rules.Count; i++)
            {
                if (Rules[0].EnableThreshold == Rules[i].EnableThreshold)
                {
                    if (Rules[0].EnableThreshold)
                    {
                        if (Rules[0].ThresholdMode == Rules[i].ThresholdMode)
                        {
                            if (Rules[0].ThresholdInterval != Rules[i].ThresholdInterval)
                                thresholdIntervalLike = false;
                            if (Rules[0].ThresholdOccurrences != Rules[i].ThresholdOccurrences)
                                thresholdOccurencyLike = false;
                        }
                        else
                        {
                            thresholdModeLike = false;
                            break;
                        }
                    }            
                }                
                else
                {
                    thresholdModeLike = false;
                    break;
                }
            }
            

            // For example, two enabled rules that both use ThresholdMode 1 but have intervals of
            // 60 and 120 select index 2 and report the interval as differing. Two disabled rules
            // select index 0.
            if ( thresholdModeLike)
            {
                if (!Rules[0].EnableThreshold)
                {
                    cbModeThreshold.SelectedIndex = 0;
                    this.noteControl.Visible = false;
                    thresholdOption = 0;
                }
                else
                {
                    if (Rules[0].ThresholdMode == 0)
                    {
                        cbModeThreshold.SelectedIndex = 1;
                        // Mode index 1 corresponds to ThresholdMode 0 and index 2 to ThresholdMode
                        // 1. SaveThresholdPage keeps the same mapping.
                        this.noteControl.Title = String.Format(ScanningProfiles.Properties.Resources.Mode1Desciption, Rules[0].ThresholdOccurrences.ToString(), Rules[0].ThresholdInterval.ToString());
                        thresholdOption = 1;
                    }
                    else
                    {
                        cbModeThreshold.SelectedIndex = 2;
                        this.noteControl.Title = String.Format(ScanningProfiles.Properties.Resources.Mode2Desciption, Rules[0].ThresholdOccurrences.ToString(), Rules[0].ThresholdInterval.ToString());
                        thresholdOption = 2;
                    }
                    if (thresholdIntervalLike)
                        edThresholdInterval.Text = Rules[0].ThresholdInterval.ToString();
                    else
                        edThresholdInterval.Text = "";

                    if (thresholdOccurencyLike)
                        edThresholdOccurences.Text = Rules[0].ThresholdOccurrences.ToString();
                    else
                        edThresholdOccurences.Text = "";
                }
            }
            else
            {
                // Rules that differ in EnableThreshold or mode are shown as index 0, the same as
                // disabled. They are written as disabled only if the user then touches a threshold
                // control.
                cbModeThreshold.SelectedIndex = 0;
                thresholdOption = 0;
            }

            // The loaded values seed the per-mode caches, so switching the combo between modes
            // restores what each mode last held. Otherwise the field defaults remain: 60 and 10
            // for mode 1, and 60 and 100 for mode 2.
            if (thresholdOption == 1)
            {
                thresholdIntervalEvent = Rules[0].ThresholdInterval;
                thresholdOccurenceEvent = Rules[0].ThresholdOccurrences;
            }
            if (thresholdOption == 2)
            {
                thresholdIntervalRule = Rules[0].ThresholdInterval;
                thresholdOccurenceRule = Rules[0].ThresholdOccurrences;
            }

            // This is cleared after loading for the same reason as the general page. Setting
            // SelectedIndex and Text raises the change handlers.
            cbModeThreshold.Tag = false;
            edThresholdOccurences.Tag = false;
            edThresholdInterval.Tag = false;
        }

        private void FillActionsProfilesList()
        {
            // The list is rebuilt from scratch, so no sentinel is present while the loop runs and
            // AddActionProfile appends each profile in order. The sentinel is added only after the
            // loop.
            this.cbActions.Items.Clear();

            List<ActionProfile> actionProfiles = this.crmiProfiles.GetActionProfiles();

            foreach (ActionProfile aProfile in actionProfiles)
            {
                AddActionProfile(aProfile);
            }

            // A sentinel entry with Guid.Empty is always kept last. Choosing it opens the
            // new-profile dialog. AddActionProfile inserts real profiles ahead of it.
            ActionsCombo.Item item = new ActionsCombo.Item();
            item.Text = "<" + Resources.NewActionProfile + ">";
            item.ID = Guid.Empty;
            this.cbActions.Items.Add(item);
        }

        private void SetActionProfile()
        {
            for (int i = 0; i < this.cbActions.Items.Count; i++)
            {
                // This matches against Rule, the first rule only, which is valid because it runs
                // only when all rules share one ActionProfileId. An empty id never matches the
                // sentinel.
                if (this.cbActions.Items[i].ID == this.Rule.ActionProfileId && this.Rule.ActionProfileId != Guid.Empty)
                {
                    this.cbActions.SelectedIndex = i;
                    break;
                }
            }

            // With no match, the first real profile is preselected. With only the sentinel
            // present, Count is 1 and nothing is selected, so the new-profile dialog is not opened
            // during load.
            if (this.cbActions.SelectedIndex == -1 && this.cbActions.Items.Count > 1)
            {
                // Selecting an item raises cbActions_SelectedIndexChanged, which marks cbActions
                // as touched. LoadActionsPage resets that Tag after this returns.
                this.cbActions.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Called once after loading, and again from PropertiesChange after every change, so these
        /// enabled states always follow the current selections.
        /// </summary>
        protected virtual void UpdateDialog()
        {            
            UpdateActionsPage();
            UpdateThresholdPage();
        }

        private void UpdateActionsPage()
        {
            this.cbActions.Enabled = this.rbUseProfile.Checked;
            // Edit needs both the use-profile option and a selected profile. The new-profile
            // sentinel also counts while it is briefly selected.
            this.btnEditAction.Enabled = this.rbUseProfile.Checked && this.cbActions.SelectedIndex != -1;
        }

        private void UpdateThresholdPage()
        {                       
            // A SelectedIndex of -1 is also not 0, so the fields are enabled when nothing is
            // selected.
            this.lblThresholdInterval.Enabled = (cbModeThreshold.SelectedIndex != 0);
            this.lblThresholdOccurences.Enabled = (cbModeThreshold.SelectedIndex != 0);
            this.edThresholdInterval.Enabled = ( cbModeThreshold.SelectedIndex != 0 );
            this.edThresholdOccurences.Enabled = ( cbModeThreshold.SelectedIndex != 0 );
            // Setting Text here raises edThresholdOccurences_TextChanged for each box. Because
            // PropertiesChange runs after changes anywhere on the page, a threshold box that was
            // cleared is refilled with its cached number on the next change.
            switch (cbModeThreshold.SelectedIndex )
            {
                // Mode 0 also shows the mode-1 values, so the disabled fields display what mode 1
                // would use.
                case 0:
                    edThresholdInterval.Text = thresholdIntervalEvent.ToString();
                    edThresholdOccurences.Text = thresholdOccurenceEvent.ToString();
                    break;
                case 1:
                    edThresholdInterval.Text = thresholdIntervalEvent.ToString();
                    edThresholdOccurences.Text = thresholdOccurenceEvent.ToString();
                    break;
                case 2:
                    edThresholdInterval.Text = thresholdIntervalRule.ToString();
                    edThresholdOccurences.Text = thresholdOccurenceRule.ToString();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each page saver writes into the same RuleInfo objects held in Rules, in the order
        /// general, actions, threshold.
        /// </summary>
        private void DRulePropertiesBase_SaveData(bool isNew, PropertyPageBase sender)
        {
            SaveGeneralPage();
            SaveActionsPage();
            SaveThresholdPage();          
        }

	    private void SaveGeneralPage()
	    {
            // Name is not trimmed here. ValidateGeneralPage writes the trimmed text back into
            // edName, which is the box this line reads.
            if (SingleRule)
            {
                Rule.Name = edName.Text;
                Rule.Description = edDescription.Text;
            }           

            // An untouched combo, or one left blank because the rules differ (-1), must not
            // overwrite the rules' differing values. A single rule is always written.
            bool notLike = cbNOT.SelectedIndex != -1 && cbNOT.Tag != null && (bool)cbNOT.Tag;
            bool importanceLike = cbClasifications.SelectedIndex != -1 && cbClasifications.Tag != null && (bool)cbClasifications.Tag;

            if (this.SingleRule || notLike || importanceLike)
            {
                for (int i = 0; i < this.Rules.Count; i++)
                {
                    // For example, with three rules where only the classification combo was
                    // changed, importanceLike is true and notLike is false, so each rule gets the
                    // new Importance and keeps its own NormalOperationalTime.
                    if (this.SingleRule || notLike)
                        this.Rules[i].NormalOperationalTime = ConvertIdxToNot(cbNOT.SelectedIndex);
                    
                    if (this.SingleRule || importanceLike)
                        this.Rules[i].Importance = ConvertIdxToImportance(cbClasifications.SelectedIndex);
                }
            }
	    }

	    private void SaveActionsPage()
	    {
            // In multi-rule mode the action is written to all rules only if some action control
            // was touched. The profile id is overwritten whenever one is selected, whatever the
            // action type.
            if (this.SingleRule || ActionPageCheck())
            {
                for (int i = 0; i < this.Rules.Count; i++)
                {
                    // If no radio button is checked, as happens after loading rules of mixed types
                    // when only the profile combo was touched, the chain falls through to
                    // UseProfileAction.
                    this.Rules[i].ActionType = (int)(this.rbIgnoreEvent.Checked ? RuleInfo.ActionTypes.IgnoreEvent :
                                this.rbUseDefault.Checked ? RuleInfo.ActionTypes.UseDefaultAction : RuleInfo.ActionTypes.UseProfileAction);

                    if (this.cbActions.SelectedIndex != -1)
                        this.Rules[i].ActionProfileId = this.cbActions.Items[cbActions.SelectedIndex].ID;
                }
            }
	    }

	    private void SaveThresholdPage()
	    {
            // int.Parse can only be reached after ValidateThresholdPage, which checks the same
            // condition, has accepted the text for modes 1 and 2.
            if (this.SingleRule || ThresholdCheck())
            {
                for (int i = 0; i < this.Rules.Count; i++)
                {
                    // Index 0 only clears EnableThreshold, so each rule keeps its stored mode,
                    // interval and occurrences. An index of -1 falls to default and leaves the
                    // rule unchanged.
                    switch (cbModeThreshold.SelectedIndex)
                    {
                        case 0:
                            this.Rules[i].EnableThreshold = false;
                            break;
                        case 1:
                            this.Rules[i].EnableThreshold = true;
                            this.Rules[i].ThresholdMode = 0;
                            this.Rules[i].ThresholdInterval = int.Parse(edThresholdInterval.Text);
                            this.Rules[i].ThresholdOccurrences = int.Parse(edThresholdOccurences.Text);
                            break;
                        case 2:
                            this.Rules[i].EnableThreshold = true;
                            this.Rules[i].ThresholdMode = 1;
                            this.Rules[i].ThresholdInterval = int.Parse(edThresholdInterval.Text);
                            this.Rules[i].ThresholdOccurrences = int.Parse(edThresholdOccurences.Text);
                            break;
                        default:
                            break;
                    }
                }
            }
	    }

	    private bool DRulePropertiesBase_ValidateData()
	    {
	        // This short-circuits, so only the first failing check shows its message and moves
	        // focus.
	        if ( ValidataName() && ValidateGeneralPage() && ValidateActionsPage() && ValidateThresholdPage())
	        {
	            // isValid always matches the value returned.
	            this.isValid = true;
                return true;
	        }

	        this.isValid = false;
	        return false;
	    }

        /// <summary>
        /// The comparison uses the trimmed text and is case-sensitive, so only the exact default
        /// name from the resources is rejected, and only for a new rule. An existing rule keeps
        /// whatever name it has.
        /// </summary>
        private bool ValidataName()
        {
            //Return false if the rulename is the default value and if is a new rule
            if (IsNew && edName.Text.Trim() == ScanningProfiles.Properties.Resources.RuleName)
            {
                 this.tabProperties.SelectedTab = this.tabPageGeneral;
                 MsgBox.Show(ScanningProfiles.Properties.Resources.InvalidRuleName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                 edName.Focus();
                 return false;
            }
            return true;
        }

		private bool ValidateGeneralPage()
		{
		    if ( SingleRule )
		    {
		        // Writing the trimmed text back raises TextChanged and PropertiesChange, which
		        // marks the page dirty.
		        edName.Text = edName.Text.Trim();
		        if (edName.Text.Length == 0)
		        {
		            this.tabProperties.SelectedTab = this.tabPageGeneral;
		            MsgBox.Show(ScanningProfiles.Properties.Resources.InvalidRuleName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		            edName.Focus();
		            return false;
		        }

		        // For an existing rule the check runs only when the name changed: CheckIfRuleExists also
		        // finds the rule itself.
		        if ((IsNew || !string.Equals(edName.Text, Rule.Name, StringComparison.OrdinalIgnoreCase)) && this.RulesManager.CheckIfRuleExists(this.ruleType, edName.Text))
		        {
		            this.tabProperties.SelectedTab = this.tabPageGeneral;
		            MsgBox.Show(ScanningProfiles.Properties.Resources.RuleExists, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		            edName.Focus();
		            return false;
		        }
		    }

            return true;
		}

		private bool ValidateActionsPage()
		{
            // In multi-rule mode the check is skipped when no action control was touched, matching
            // SaveActionsPage, which then writes nothing. For example, checking "use profile" with
            // no profile selected fails here and switches to the action tab.
            if (this.SingleRule || ActionPageCheck())
            {
                if (this.rbUseProfile.Checked && this.cbActions.SelectedIndex == -1)
                {
                    this.tabProperties.SelectedTab = this.tabPageAction;
                    MsgBox.Show(ScanningProfiles.Properties.Resources.InvalidProfileSelection, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    this.cbActions.Focus();
                    return false;
                }
            }

            return true;
		}

		private bool ValidateThresholdPage()
		{
            // This uses the same touched test as SaveThresholdPage, so values that are never saved
            // are never checked. Index 0 and -1 pass without any checks. In mode 1, occurrences of
            // "1" fail and "1000" passes, and an interval of "59" fails.
            if (this.SingleRule || ThresholdCheck())
            {
                int number;

                if (cbModeThreshold.SelectedIndex == 1)
                {
                    // Mode 1 accepts occurrences from 2 to 1000 and an interval from 60 to 100000.
                    // Mode 2 only requires both values to be positive.
                    bool ok = int.TryParse(edThresholdOccurences.Text.Trim(), out number) && (number >= 2) && (number <= 1000);
                    if (!ok)
                    {
                        this.tabProperties.SelectedTab = this.tabPageThreshold;
                        MsgBox.Show(ScanningProfiles.Properties.Resources.InvalidThresholdOccurances, MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                        edThresholdOccurences.Focus();
                        edThresholdOccurences.SelectAll();
                        return false;
                    }

                    ok = int.TryParse(edThresholdInterval.Text.Trim(), out number) && (number >= 60) && (number <= 100000);
                    if (!ok)
                    {
                        this.tabProperties.SelectedTab = this.tabPageThreshold;
                        MsgBox.Show(ScanningProfiles.Properties.Resources.InvalidThresholdIntervals, MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                        edThresholdInterval.Focus();
                        edThresholdInterval.SelectAll();

                        return false;
                    }
                }

                if (cbModeThreshold.SelectedIndex == 2)
                {
                    bool ok = int.TryParse(edThresholdOccurences.Text.Trim(), out number) && (number > 0);
                    if (!ok)
                    {
                        this.tabProperties.SelectedTab = this.tabPageThreshold;
                        MsgBox.Show(ScanningProfiles.Properties.Resources.InvalidThresholdOccRules, MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                        edThresholdOccurences.Focus();
                        edThresholdOccurences.SelectAll();
                        return false;
                    }

                    ok = int.TryParse(edThresholdInterval.Text.Trim(), out number) && (number > 0);
                    if (!ok)
                    {
                        this.tabProperties.SelectedTab = this.tabPageThreshold;
                        MsgBox.Show(ScanningProfiles.Properties.Resources.InvalidThresholdIntervalRules, MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                        edThresholdInterval.Focus();
                        edThresholdInterval.SelectAll();
                        return false;
                    }
                }
            }
			

			return true;
		}

		private int AddActionProfile(ActionProfile actionProfile)
		{
			ActionsCombo.Item item = new ActionsCombo.Item();
			UpdateActionProfile(item, actionProfile);

			// This inserts before the trailing sentinel so it stays last. The returned index is
			// the new item's position, which NewActionProfile selects.
			if (this.cbActions.Items.Count > 0 && this.cbActions.Items[this.cbActions.Items.Count-1].ID == Guid.Empty)
			{
				// With profiles P1 and P2 followed by the sentinel, Count is 3, so the new item
				// goes to index 2 and the sentinel moves to index 3.
				int idx = this.cbActions.Items.Count - 1;
				this.cbActions.Items.Insert(idx, item);
				return idx;
			}

			// With no sentinel last, which is the case while FillActionsProfilesList is filling
			// the list, the item is appended.
			return this.cbActions.Items.Add(item);
		}

		/// <summary>
		/// Copies only the fields the combo item displays. The recipient groups, user lists and
		/// RunFilePath are not stored on the item.
		/// </summary>
		private void UpdateActionProfile(ActionsCombo.Item item, ActionProfile actionProfile)
		{
			item.Text = actionProfile.Name;
			item.ID = actionProfile.Id;
			item.Archive = actionProfile.Archive;
			item.SendEmail = actionProfile.SendEmailNotification;
			item.SendNetMessage = actionProfile.SendNetMessage;
			item.SendSMS = actionProfile.SendSMSNotification;
			item.RunFile = actionProfile.RunFile;
			item.SendSNMP = actionProfile.SendSNMPTrapsAlert;
		}

		private void EditActionProfile()
		{
			DEditActionProfile dlgEditActionProfile = new DEditActionProfile();
            dlgEditActionProfile.Framework = this.Framework;

            // This is only called with a selection. The Edit button is disabled while
            // SelectedIndex is -1, and the click handler checks it again.
            ActionProfile actionProfile = this.ProfilesManager.GetActionProfileById(this.cbActions.Items[this.cbActions.SelectedIndex].ID);

			dlgEditActionProfile.Initialize( actionProfile );
			
			// If the dialog is cancelled, neither the stored profile nor the combo item changes.
			if (dlgEditActionProfile.ShowDialog() == DialogResult.OK)
			{				
				// The dialog's values overwrite the fetched profile object, and that object is
				// what gets stored and then shown in the combo.
				SaveActionsProfile(ref actionProfile, dlgEditActionProfile);
                this.ProfilesManager.UpdateActionProfile(actionProfile);
				// This refreshes the existing combo item in place so that its text and flags match
				// the saved profile without rebuilding the list.
				UpdateActionProfile(this.cbActions.Items[this.cbActions.SelectedIndex], actionProfile);

                // The null sender marks the page dirty without setting any Tag. In multi-rule
                // mode, editing a profile therefore does not by itself make SaveActionsPage write
                // to the rules.
                PropertiesChange(null, null);
                Audit.LogInfoDB(AuditActions.ActionProfileUpdated, String.Format(ScanningProfiles.Properties.Resources.AuditUpdateActionProfile, actionProfile.Name));
			}
		}

		private void NewActionProfile()
		{
			DEditActionProfile dlgEditActionProfile = new DEditActionProfile();
			dlgEditActionProfile.Initialize( null );

			// On cancel the selection drops to -1, which re-enters cbActions_SelectedIndexChanged
			// and only updates the action page. The sentinel is therefore not left selected.
			if (dlgEditActionProfile.ShowDialog() == DialogResult.OK)
			{
				ActionProfile actionProfile = new ActionProfile();
				SaveActionsProfile(ref actionProfile, dlgEditActionProfile);
				// Stores the profile before it is looked up again by name below.
				this.ProfilesManager.AddActionProfile(actionProfile);

				// The profile is re-read by name to get the stored record, including its Id,
				// before it is added to the combo.
				actionProfile = this.ProfilesManager.GetActionProfileByName( actionProfile.Name );
				// Setting SelectedIndex re-enters cbActions_SelectedIndexChanged. The new index
				// holds a real profile, not the sentinel, so no second dialog opens.
				this.cbActions.SelectedIndex = AddActionProfile(actionProfile);

                PropertiesChange(null, null);
                Audit.LogInfoDB(AuditActions.ActionProfileCreated, String.Format(ScanningProfiles.Properties.Resources.AuditCreateActionProfile, actionProfile.Name));
			}
            else
                this.cbActions.SelectedIndex = -1;
		}

		private void SaveActionsProfile(ref ActionProfile profile, DEditActionProfile dlgEditActionProfile)
		{
			// Name comes from the dialog itself, and every other field comes from its
			// actionsControl, including the recipient lists that UpdateActionProfile does not
			// copy.
			profile.Name = dlgEditActionProfile.ProfileName;
            profile.Archive = dlgEditActionProfile.actionsControl.Archive;
			
			profile.SendEmailNotification = dlgEditActionProfile.actionsControl.SendEmail;
			profile.EmailNotificationGroups = dlgEditActionProfile.actionsControl.EmailGroups;
			profile.EmailNotificationUsers = dlgEditActionProfile.actionsControl.EmailUsers;
			
			profile.SendNetMessage = dlgEditActionProfile.actionsControl.SendNetMessage;
			profile.NetMessageGroups = dlgEditActionProfile.actionsControl.NetMessageGroups;
			profile.NetMessageUsers = dlgEditActionProfile.actionsControl.NetMessageUsers;
			
			profile.SendSMSNotification = dlgEditActionProfile.actionsControl.SendSMSMessage;
			profile.SmsMessageGroups = dlgEditActionProfile.actionsControl.SmsGroups;
			profile.SmsMessageUsers = dlgEditActionProfile.actionsControl.SmsUsers;
			
			profile.RunFile = dlgEditActionProfile.actionsControl.RunFile;
			profile.RunFilePath = dlgEditActionProfile.actionsControl.FileToExecute;
			
			profile.SendSNMPTrapsAlert = dlgEditActionProfile.actionsControl.SendSNMPMessage;
		}

		private int ConvertImportanceToIdx(int importance)
		{
		    // The stored importance indexes this array and yields the combo position. Importance 1
		    // maps to 3, 4 maps to 0 and 5 maps to 4. Importance 0 maps to -1, which leaves the
		    // combo blank. Values outside 0..5 throw IndexOutOfRangeException.
		    int[] map = new int[]{ -1, 3, 2, 1, 0, 4 };
		    return map[importance];
		}

		private int ConvertIdxToImportance(int index)
		{
		    // This is the inverse of ConvertImportanceToIdx for positions 0..4, for example
		    // position 0 gives 4 and position 4 gives 5. An index of -1, no classification
		    // selected, gives importance 0.
		    if (index == -1)
		        return 0;
		    int[] map = new int[]{ 4, 3, 2, 1, 5 };
		    return map[index];
		}

		private int ConvertNotToIdx(NOTType notType)
		{
		    // This switches on Rule, which is the first selected rule, not on the argument.
		    // LoadGeneralPage only calls it with Rules[0]'s value, so the two agree at that call.
		    switch (Rule.NormalOperationalTime)
		    {
		        case NOTType.ECA:
		            return 0;
		        case NOTType.WorkingTime:
		            return 1;
		        case NOTType.NonWorkingTime:
		            return 2;
                default:
		            return -1;
		    }
		}

		private NOTType ConvertIdxToNot(int index)
		{
		    switch (index)
		    {
		        case 0:
		            return NOTType.ECA;
		        case 1:
		            return NOTType.WorkingTime;
		        case 2:
		            return NOTType.NonWorkingTime;
		        // An unknown index, including -1 for nothing selected, is saved as ECA.
		        default:
		            return NOTType.ECA;
		    }
		}
        
        /// <summary>
        /// This returns true if any action control was touched. cbActions counts only while it has
        /// a selection.
        /// </summary>
        private bool ActionPageCheck()
        {
            if (this.rbIgnoreEvent.Tag == null || !(bool)this.rbIgnoreEvent.Tag)
            {
                if (this.rbUseDefault.Tag == null || !(bool)this.rbUseDefault.Tag)
                {
                    if (this.rbUseProfile.Tag == null || !(bool)this.rbUseProfile.Tag)
                    {
                        // cbActions must also have a selection to count. Cancelling the
                        // new-profile dialog leaves its Tag true but its index at -1, and that
                        // alone should not make SaveActionsPage overwrite every rule's action.
                        if (this.cbActions.SelectedIndex != -1 && this.cbActions.Tag != null && (bool)this.cbActions.Tag)
                        {                            
                                return true;                           
                        }
                        return false;
                    }
                }
            }
            return true;
        }

	    private bool ThresholdCheck()
        {
            // Returns true if the mode combo or either box was touched. The boxes are marked only
            // by typing while they have focus, so programmatic refills do not count.
            if (this.cbModeThreshold.Tag == null || !(bool)this.cbModeThreshold.Tag)
            {
                if (this.edThresholdOccurences.Tag == null || !(bool)this.edThresholdOccurences.Tag)
                {
                    if (this.edThresholdInterval.Tag == null || !(bool)this.edThresholdInterval.Tag)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

		#region Events
		private void DRulePropertiesBase_Load(object sender, EventArgs e)
		{
            // In the designer no managers or rules are assigned, so loading would fail.
            if (DesignMode) return;

			// The combo must be filled before LoadActionsPage, because SetActionProfile searches
			// its items.
			FillActionsProfilesList();
			
			LoadData();								
			UpdateDialog();
			
			// reset the dirty flag that has been set by UpdateDialog
			IsDirty = false;
			// Selecting the name text lets the first keystroke replace it.
			edName.SelectAll();

            // The caption shows the single rule's name followed by the Properties resource text,
            // or a general resource caption for several rules.
            this.Text = this.SingleRule ? Rule.Name + " " + Resources.Properties : Resources.ProcessingRulesProperties;
		}
        
		#region Changes
        protected void PropertiesChange(object sender, EventArgs e)
        {            
            // Runs for every wired control. The designer routes both general combos, both general
            // text boxes and the three radio buttons here.
            IsDirty = true;
            
            // This marks the originating control as user-edited for the multi-rule save checks.
            // Internal calls pass null and mark nothing.
            if (sender != null && sender is Control)
            {
                (sender as Control).Tag = true;
            }
            
            // UpdateDialog also rewrites the threshold boxes from the caches, so every change on
            // any tab passes through UpdateThresholdPage.
            UpdateDialog();
        }
		#endregion

		# region Action page
		private void btnEditAction_Click(object sender, System.EventArgs e)
		{
            if (this.cbActions.SelectedIndex != -1)
            {
                EditActionProfile();
            }
		}

        private void cbActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbActions.SelectedIndex != -1)
            {
                // Picking the trailing Guid.Empty item starts profile creation instead of
                // assigning the sentinel.
                if (this.cbActions.Items[this.cbActions.SelectedIndex].ID == Guid.Empty)
                    NewActionProfile();
                
                // This runs after NewActionProfile returns, so cbActions.Tag becomes true even
                // when the dialog was cancelled. ActionPageCheck then ignores it because the index
                // is -1.
                PropertiesChange(sender, e);
            }
            UpdateActionsPage();
        }
        #endregion

        #region Threshold page
        private void edThresholdOccurences_KeyDown(object sender, KeyEventArgs e)
        {
            // Navigation and deletion keys pass through. Only unshifted top-row digits and numpad
            // digits are accepted, and everything else is suppressed. Pasted text bypasses this,
            // so validation still parses.
            if ((e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right) || (e.KeyCode == Keys.Home) || (e.KeyCode == Keys.End) || (e.KeyCode == Keys.Back) || (e.KeyCode == Keys.Delete))
            {
                return;
            }

            // Keys.NumPad0 to Keys.NumPad9 and Keys.D0 to Keys.D9 are each contiguous in the Keys
            // enum, so range checks are enough. A key outside both ranges is suppressed.
            if ((e.KeyCode < Keys.NumPad0) || (e.KeyCode > Keys.NumPad9))
            {
                if ((e.KeyCode < Keys.D0) || (e.KeyCode > Keys.D9))
                {
                    e.SuppressKeyPress = true;
                }
            }

            // Shift with a top-row digit produces a symbol rather than a digit, so it is
            // suppressed too.
            if (((e.KeyCode >= Keys.D0) && (e.KeyCode <= Keys.D9)) && (e.Shift))
            {
                e.SuppressKeyPress = true;
            }
        }

        private void edThresholdOccurences_TextChanged(object sender, EventArgs e)
        {            
            // -1 marks text that does not parse, such as empty or too large. In that case the
            // cached value for the mode is kept rather than overwritten.
            int intervalEdit = -1;
            int occurenceEdit = -1;
            try
            {                
                // The designer wires both threshold boxes to this handler, so both are parsed
                // whichever box changed. For example, in mode 2, typing 500 into occurrences
                // stores 500 in thresholdOccurenceRule. A value too large for int makes Parse
                // throw, and the cache is then kept.
                intervalEdit = int.Parse(this.edThresholdInterval.Text);
            }
            catch (Exception )
            {
                intervalEdit = -1;
            }

            try
            {
                occurenceEdit = int.Parse(this.edThresholdOccurences.Text);
            }
            catch (Exception)
            {
                occurenceEdit = -1;
            }

            // In mode 0 or -1, the caches and the note are left unchanged.
            switch (cbModeThreshold.SelectedIndex)
            {
                case 1:
                    // While the mode combo is switching, it writes cached values into both boxes.
                    // The first box's TextChanged would otherwise store a half-updated pair into
                    // the caches.
                    if (!InIndexChanged)
                    {
                        if ( intervalEdit != -1)
                            thresholdIntervalEvent = intervalEdit;
                        
                        if ( occurenceEdit != -1)                        
                            thresholdOccurenceEvent = occurenceEdit;
                        
                        this.noteControl.Visible = true;
                        this.noteControl.Title = String.Format(ScanningProfiles.Properties.Resources.Mode1Desciption, thresholdOccurenceEvent.ToString(), thresholdIntervalEvent.ToString());
                    }
                    break;
                case 2:
                    if (!InIndexChanged)
                    {
                        if (intervalEdit != -1)
                            thresholdIntervalRule = intervalEdit;

                        if (occurenceEdit != -1)                        
                            thresholdOccurenceRule = occurenceEdit;                        

                        this.noteControl.Visible = true;
                        this.noteControl.Title = String.Format(ScanningProfiles.Properties.Resources.Mode2Desciption, thresholdOccurenceRule.ToString(), thresholdIntervalRule.ToString());
                    }
                    break;
                default:
                    break;
            }

            // The page is marked dirty here directly. Going through PropertiesChange would call
            // UpdateThresholdPage, which sets both boxes' Text and raises this handler again.
            this.IsDirty = true;
            // Only a change made while the box has focus counts as a user edit.
            if (sender is Control && (sender as Control).Focused)
                (sender as Control).Tag = true;
            // Not calling the PropertiesChanged function to prevent a loop
        }

        private void cbModeThreshold_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The guard is set before the field text changes and cleared after PropertiesChange.
            // UpdateThresholdPage also rewrites the text, so both writes must stay inside the
            // guard.
            InIndexChanged = true;
            switch (cbModeThreshold.SelectedIndex)
            {
                case 0:                    
                    this.noteControl.Visible = false;
                    break;
                case 1:                    
                    this.noteControl.Visible = true;
                    edThresholdOccurences.Text = thresholdOccurenceEvent.ToString();
                    edThresholdInterval.Text = thresholdIntervalEvent.ToString();                    
                    noteControl.Title = String.Format(ScanningProfiles.Properties.Resources.Mode1Desciption, thresholdOccurenceEvent.ToString(), thresholdIntervalEvent.ToString());
                    break;
                case 2:
                    this.noteControl.Visible = true;
                    edThresholdOccurences.Text = thresholdOccurenceRule.ToString();
                    edThresholdInterval.Text = thresholdIntervalRule.ToString();                    
                    noteControl.Title = String.Format(ScanningProfiles.Properties.Resources.Mode2Desciption, thresholdOccurenceRule.ToString(), thresholdIntervalRule.ToString());
                    break;
               default:
                    break;
            }
            
            // Passing sender marks cbModeThreshold as touched. PropertiesChange then runs
            // UpdateThresholdPage, which writes the same cached values while the guard is still
            // set. In mode 0 it writes the mode-1 pair into the disabled boxes.
            PropertiesChange(sender, e);
            InIndexChanged = false;
        }
        #endregion
        #endregion

        #region Windows Form Designer
#pragma warning disable 1591
        protected override void Dispose(bool disposing)
		{
			// Disposes the container only when called from Dispose, not from a finalizer, and then
			// lets the base page clean up.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the three tabs inside the base page's tabProperties, and takes text, positions
		/// and combo items from the resource file through ApplyResources. It wires the Load,
		/// SaveData and ValidateData events to this class's handlers, and uses the base page's OK
		/// and Cancel buttons as the accept and cancel buttons. rbUseDefault starts checked before
		/// LoadActionsPage sets the real state.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanningProfiles.PropertyPages.DRulePropertiesBase));
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.cbClasifications = new System.Windows.Forms.ComboBox();
            this.cbNOT = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.edDescription = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageAction = new System.Windows.Forms.TabPage();
            this.cbActions = new CommonUtils.ActionsCombo();
            this.rbUseDefault = new System.Windows.Forms.RadioButton();
            this.btnEditAction = new System.Windows.Forms.Button();
            this.rbUseProfile = new System.Windows.Forms.RadioButton();
            this.rbIgnoreEvent = new System.Windows.Forms.RadioButton();
            this.label30 = new System.Windows.Forms.Label();
            this.propertyPageHeader2 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabPageThreshold = new System.Windows.Forms.TabPage();
            this.noteControl = new CommonUtils.PropertyPage.NoteControl();
            this.cbModeThreshold = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.edThresholdInterval = new System.Windows.Forms.TextBox();
            this.edThresholdOccurences = new System.Windows.Forms.TextBox();
            this.lblThresholdInterval = new System.Windows.Forms.Label();
            this.lblThresholdOccurences = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.propertyPageHeader3 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabProperties.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageAction.SuspendLayout();
            this.tabPageThreshold.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageGeneral);
            this.tabProperties.Controls.Add(this.tabPageAction);
            this.tabProperties.Controls.Add(this.tabPageThreshold);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.cbClasifications);
            this.tabPageGeneral.Controls.Add(this.cbNOT);
            this.tabPageGeneral.Controls.Add(this.label9);
            this.tabPageGeneral.Controls.Add(this.label8);
            this.tabPageGeneral.Controls.Add(this.label5);
            this.tabPageGeneral.Controls.Add(this.edDescription);
            this.tabPageGeneral.Controls.Add(this.label2);
            this.tabPageGeneral.Controls.Add(this.edName);
            this.tabPageGeneral.Controls.Add(this.label1);
            this.tabPageGeneral.Controls.Add(this.propertyPageHeader1);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // cbClasifications
            // 
            this.cbClasifications.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbClasifications, "cbClasifications");
            this.cbClasifications.Items.AddRange(new object[] {
            resources.GetString("cbClasifications.Items"),
            resources.GetString("cbClasifications.Items1"),
            resources.GetString("cbClasifications.Items2"),
            resources.GetString("cbClasifications.Items3"),
            resources.GetString("cbClasifications.Items4")});
            this.cbClasifications.Name = "cbClasifications";
            this.cbClasifications.SelectedIndexChanged += new System.EventHandler(this.PropertiesChange);
            // 
            // cbNOT
            // 
            this.cbNOT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNOT.FormattingEnabled = true;
            this.cbNOT.Items.AddRange(new object[] {
            resources.GetString("cbNOT.Items"),
            resources.GetString("cbNOT.Items1"),
            resources.GetString("cbNOT.Items2")});
            resources.ApplyResources(this.cbNOT, "cbNOT");
            this.cbNOT.Name = "cbNOT";
            this.cbNOT.SelectedIndexChanged += new System.EventHandler(this.PropertiesChange);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label5
            // 
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // edDescription
            // 
            resources.ApplyResources(this.edDescription, "edDescription");
            this.edDescription.Name = "edDescription";
            this.edDescription.TextChanged += new System.EventHandler(this.PropertiesChange);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // edName
            // 
            resources.ApplyResources(this.edName, "edName");
            this.edName.Name = "edName";
            this.edName.TextChanged += new System.EventHandler(this.PropertiesChange);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // propertyPageHeader1
            // 
            resources.ApplyResources(this.propertyPageHeader1, "propertyPageHeader1");
            this.propertyPageHeader1.Image = global::ScanningProfiles.Properties.Resources.profile32;
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.TabStop = false;
            // 
            // tabPageAction
            // 
            this.tabPageAction.Controls.Add(this.cbActions);
            this.tabPageAction.Controls.Add(this.rbUseDefault);
            this.tabPageAction.Controls.Add(this.btnEditAction);
            this.tabPageAction.Controls.Add(this.rbUseProfile);
            this.tabPageAction.Controls.Add(this.rbIgnoreEvent);
            this.tabPageAction.Controls.Add(this.label30);
            this.tabPageAction.Controls.Add(this.propertyPageHeader2);
            resources.ApplyResources(this.tabPageAction, "tabPageAction");
            this.tabPageAction.Name = "tabPageAction";
            this.tabPageAction.UseVisualStyleBackColor = true;
            // 
            // cbActions
            // 
            this.cbActions.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbActions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbActions.FormattingEnabled = true;
            resources.ApplyResources(this.cbActions, "cbActions");
            this.cbActions.Name = "cbActions";
            this.cbActions.SelectedIndexChanged += new System.EventHandler(this.cbActions_SelectedIndexChanged);
            // 
            // rbUseDefault
            // 
            resources.ApplyResources(this.rbUseDefault, "rbUseDefault");
            this.rbUseDefault.Checked = true;
            this.rbUseDefault.Name = "rbUseDefault";
            this.rbUseDefault.TabStop = true;
            this.rbUseDefault.UseVisualStyleBackColor = true;
            this.rbUseDefault.CheckedChanged += new System.EventHandler(this.PropertiesChange);
            // 
            // btnEditAction
            // 
            resources.ApplyResources(this.btnEditAction, "btnEditAction");
            this.btnEditAction.Name = "btnEditAction";
            this.btnEditAction.UseVisualStyleBackColor = true;
            this.btnEditAction.Click += new System.EventHandler(this.btnEditAction_Click);
            // 
            // rbUseProfile
            // 
            resources.ApplyResources(this.rbUseProfile, "rbUseProfile");
            this.rbUseProfile.Name = "rbUseProfile";
            this.rbUseProfile.UseVisualStyleBackColor = true;
            this.rbUseProfile.CheckedChanged += new System.EventHandler(this.PropertiesChange);
            // 
            // rbIgnoreEvent
            // 
            resources.ApplyResources(this.rbIgnoreEvent, "rbIgnoreEvent");
            this.rbIgnoreEvent.Name = "rbIgnoreEvent";
            this.rbIgnoreEvent.UseVisualStyleBackColor = true;
            this.rbIgnoreEvent.CheckedChanged += new System.EventHandler(this.PropertiesChange);
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // propertyPageHeader2
            // 
            resources.ApplyResources(this.propertyPageHeader2, "propertyPageHeader2");
            this.propertyPageHeader2.Image = global::ScanningProfiles.Properties.Resources.profile32;
            this.propertyPageHeader2.Name = "propertyPageHeader2";
            this.propertyPageHeader2.TabStop = false;
            // 
            // tabPageThreshold
            // 
            this.tabPageThreshold.Controls.Add(this.noteControl);
            this.tabPageThreshold.Controls.Add(this.cbModeThreshold);
            this.tabPageThreshold.Controls.Add(this.label3);
            this.tabPageThreshold.Controls.Add(this.edThresholdInterval);
            this.tabPageThreshold.Controls.Add(this.edThresholdOccurences);
            this.tabPageThreshold.Controls.Add(this.lblThresholdInterval);
            this.tabPageThreshold.Controls.Add(this.lblThresholdOccurences);
            this.tabPageThreshold.Controls.Add(this.label33);
            this.tabPageThreshold.Controls.Add(this.propertyPageHeader3);
            resources.ApplyResources(this.tabPageThreshold, "tabPageThreshold");
            this.tabPageThreshold.Name = "tabPageThreshold";
            this.tabPageThreshold.UseVisualStyleBackColor = true;
            // 
            // noteControl
            // 
            this.noteControl.Image = ((System.Drawing.Image)(resources.GetObject("noteControl.Image")));
            resources.ApplyResources(this.noteControl, "noteControl");
            this.noteControl.Name = "noteControl";
            // 
            // cbModeThreshold
            // 
            this.cbModeThreshold.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModeThreshold.FormattingEnabled = true;
            this.cbModeThreshold.Items.AddRange(new object[] {
            resources.GetString("cbModeThreshold.Items"),
            resources.GetString("cbModeThreshold.Items1"),
            resources.GetString("cbModeThreshold.Items2")});
            resources.ApplyResources(this.cbModeThreshold, "cbModeThreshold");
            this.cbModeThreshold.Name = "cbModeThreshold";
            this.cbModeThreshold.SelectedIndexChanged += new System.EventHandler(this.cbModeThreshold_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // edThresholdInterval
            // 
            resources.ApplyResources(this.edThresholdInterval, "edThresholdInterval");
            this.edThresholdInterval.Name = "edThresholdInterval";
            this.edThresholdInterval.TextChanged += new System.EventHandler(this.edThresholdOccurences_TextChanged);
            this.edThresholdInterval.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edThresholdOccurences_KeyDown);
            // 
            // edThresholdOccurences
            // 
            resources.ApplyResources(this.edThresholdOccurences, "edThresholdOccurences");
            this.edThresholdOccurences.Name = "edThresholdOccurences";
            this.edThresholdOccurences.TextChanged += new System.EventHandler(this.edThresholdOccurences_TextChanged);
            this.edThresholdOccurences.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edThresholdOccurences_KeyDown);
            // 
            // lblThresholdInterval
            // 
            resources.ApplyResources(this.lblThresholdInterval, "lblThresholdInterval");
            this.lblThresholdInterval.Name = "lblThresholdInterval";
            // 
            // lblThresholdOccurences
            // 
            resources.ApplyResources(this.lblThresholdOccurences, "lblThresholdOccurences");
            this.lblThresholdOccurences.Name = "lblThresholdOccurences";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // propertyPageHeader3
            // 
            resources.ApplyResources(this.propertyPageHeader3, "propertyPageHeader3");
            this.propertyPageHeader3.Image = global::ScanningProfiles.Properties.Resources.profile32;
            this.propertyPageHeader3.Name = "propertyPageHeader3";
            this.propertyPageHeader3.TabStop = false;
            // 
            // DRulePropertiesBase
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Name = "DRulePropertiesBase";
            this.Load += new System.EventHandler(this.DRulePropertiesBase_Load);
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DRulePropertiesBase_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DRulePropertiesBase_ValidateData);
            this.tabProperties.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabPageAction.ResumeLayout(false);
            this.tabPageAction.PerformLayout();
            this.tabPageThreshold.ResumeLayout(false);
            this.tabPageThreshold.PerformLayout();
            this.ResumeLayout(false);

		}
#pragma warning restore 1591
		#endregion Windows Form Designer
	}
}
