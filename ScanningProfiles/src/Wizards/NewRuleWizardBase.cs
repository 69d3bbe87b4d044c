/*
 * Builds a new rule on a multi-page wizard form: a name and description, a classification and a
 * normal operation time, and an action choice with an optional action profile, all written into a
 * RuleInfo when the form closes with OK. RulesManager must be set before the form loads, since
 * Load, welcome-page validation and SaveGeneral call it, and ProfilesManager must be set before
 * the actions page is shown. Pages check their input on CloseFromNext and fill defaults on
 * ShowFromNext. The action profile combo ends with an empty-Guid item that opens a dialog for
 * creating a new profile. Saving goes welcome, general, occurrence, then actions, and only when
 * IsReadOnly is false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EventsManagerAudit;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using CommonUtils;
using ScanningProfiles.Properties;
using CommonUtils.Wizard;

namespace ScanningProfiles.Wizards
{
    public partial class NewRuleWizardBase : Form
    {
        #region Memebr variables

        /// <summary>
        /// The rule being built; the same instance is returned by Rule, and only the Save methods
        /// write its fields.
        /// </summary>
        private RuleInfo crmiRule;
        private RulesManager crmiRules;
        private ProfilesManager crmiProfiles;
        private RuleType ruleType;

        #endregion

        #region Constructor

        public NewRuleWizardBase()
        {
            this.InitializeComponent();

            // Created here so Rule is never null, even when the wizard is cancelled before
            // anything is saved.
            this.crmiRule = new RuleInfo();
            // make OK default button
            this.AcceptButton = wizard.btnNext;
            // Lets Escape trigger the wizard's own cancel button.
            this.CancelButton = wizard.btnCancel;
        }

        #endregion

        #region Properities

        public RuleInfo Rule
        {
            get { return this.crmiRule; }
        }

        /// <summary>
        /// Starts as true, so a caller that never sets IsReadOnly to false gets the
        /// not-enough-rights message and nothing is saved.
        /// </summary>
        bool isReadOnly = true;
        public RulesManager RulesManager
        {
            get { return crmiRules; }
            set { crmiRules = value; }
        }

        public ProfilesManager ProfilesManager
        {
            set { crmiProfiles = value; }
            get { return crmiProfiles; }
        }

        public bool IsReadOnly
        {
            set { isReadOnly = value; }
            get { return isReadOnly; }
        }


        /// <summary>
        /// The rule type under which new names are checked for duplicates, both in Load and in
        /// ValidateWelcomePage.
        /// </summary>
        public RuleType RuleLogType
        {
            get { return ruleType; }
            set { ruleType = value; }
        }

        #endregion

        #region Validate wizard pages Methods

        /// <summary>
        /// Trims the name in place so the saved name has no surrounding spaces, then rejects an
        /// empty name or one already used for this rule type, putting focus back on the name box.
        /// </summary>
        protected bool ValidateWelcomePage()
        {
            this.edName.Text = this.edName.Text.Trim();
            if (edName.Text.Length == 0)
            {
                MsgBox.Show(Resources.InvalidRuleName, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                this.edName.Focus();
                return false;
            }

            if (RulesManager.CheckIfRuleExists(ruleType, this.edName.Text))
            {
                MsgBox.Show(Resources.RuleExists, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                this.edName.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the use-action-profile option needs a combo choice; ignore and use-defaults pass
        /// without one.
        /// </summary>
        protected bool ValidateActionsPage()
        {
            if (this.rbUseActionProfile.Checked && this.cbActionProfile.SelectedIndex == -1)
            {
                MsgBox.Show(Resources.InvalidProfileSelection, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                this.cbActionProfile.Focus();
                return false;
            }
            return true;
        }

        #endregion

        #region Proflies list notify methods

        /// <summary>
        /// Adds every stored action profile, then appends a marker item with Guid.Empty whose text
        /// is the new-profile label in angle brackets; AddActionProfile and UpdateActionsPage
        /// expect that marker to stay last.
        /// </summary>
        void FillActionsProfilesList()
        {
            if (this.DesignMode)
                return;

            List<ActionProfile> profiles = crmiProfiles.GetActionProfiles();

            foreach (ActionProfile profile in profiles)
            {
                AddActionProfile(profile);
            }

            ActionsCombo.Item item = new ActionsCombo.Item();
            item.Text = '<' + Resources.NewActionProfile + '>';
            item.ID = Guid.Empty;

            this.cbActionProfile.Items.Add(item);
        }

        /// <summary>
        /// The combo is enabled only with the use-action-profile option; Edit also needs a real
        /// profile selected, so no selection and the last (marker) item are excluded. With three
        /// profiles plus the marker, Count is 4, so indexes 0 to 2 enable Edit and 3 does not.
        /// </summary>
        protected void UpdateActionsPage()
        {
            if (this.DesignMode)
                return;

            this.cbActionProfile.Enabled = this.rbUseActionProfile.Checked;
            this.btnEditActions.Enabled = this.rbUseActionProfile.Checked &&
                                          this.cbActionProfile.SelectedIndex != -1 &&
                                          this.cbActionProfile.SelectedIndex != (this.cbActionProfile.Items.Count - 1);
        }

        /// <summary>
        /// Keeps the marker last by inserting before it when present and returns the new item's
        /// index. With two profiles plus the marker (Count 3), the item goes in at 2, the marker
        /// moves to 3, and 2 is returned; while the list is being filled there is no marker yet, so
        /// the item is appended.
        /// </summary>
        int AddActionProfile(ActionProfile actionProfile)
        {
            ActionsCombo.Item item = new ActionsCombo.Item();

            UpdateActionProfile(item, actionProfile);

            if (this.cbActionProfile.Items.Count > 0 &&
                this.cbActionProfile.Items[this.cbActionProfile.Items.Count - 1].ID == Guid.Empty)
            {
                int index = this.cbActionProfile.Items.Count - 1;
                this.cbActionProfile.Items.Insert(index, item);
                return index;
            }

            return this.cbActionProfile.Items.Add(item);

        }

        /// <summary>
        /// Copies name, Id and action flags from the profile into a combo item; used both for new
        /// items and to refresh an edited one in place.
        /// </summary>
        void UpdateActionProfile(ActionsCombo.Item item, ActionProfile actionProfile)
        {
            item.Text = actionProfile.Name;
            item.ID = actionProfile.Id;

            //flags
            item.Archive = actionProfile.Archive;
            item.SendEmail = actionProfile.SendEmailNotification;
            item.SendNetMessage = actionProfile.SendNetMessage;
            item.SendSMS = actionProfile.SendSMSNotification;
            item.RunFile = actionProfile.RunFile;
            item.SendSNMP = actionProfile.SendSNMPTrapsAlert;
        }

        /// <summary>
        /// Loads the selected profile by Id, and on OK copies the dialog values into it, stores it
        /// through ProfilesManager, refreshes the same combo item and writes an audit entry. Cancel
        /// changes nothing.
        /// </summary>
        void EditActionProfile()
        {
            DEditActionProfile dlgEditActionProfile = new DEditActionProfile();
            var profile =
                ProfilesManager.GetActionProfileById(
                    cbActionProfile.Items[cbActionProfile.SelectedIndex].ID);
            dlgEditActionProfile.Initialize(profile);
            if (dlgEditActionProfile.ShowDialog() == DialogResult.OK)
            {
                SaveActionsProfile(ref profile, dlgEditActionProfile);
                this.ProfilesManager.UpdateActionProfile(profile);
                UpdateActionProfile(cbActionProfile.Items[cbActionProfile.SelectedIndex],
                    profile);

                Audit.LogInfoDB((int)ActionProfileAction.aaEdit, String.Format(Resources.AuditUpdateActionProfile, profile.Name));
            }
        }

        /// <summary>
        /// Runs when the marker item is chosen.
        /// </summary>
        void NewActionProfile()
        {
            DEditActionProfile dlgEditActionProfile = new DEditActionProfile();
            dlgEditActionProfile.Initialize(null);
            if (dlgEditActionProfile.ShowDialog() == DialogResult.OK)
            {
                ActionProfile profile = new ActionProfile();
                SaveActionsProfile(ref profile, dlgEditActionProfile);
                this.ProfilesManager.AddActionProfile(profile);
                // Reads the profile back by name so the combo item takes its Id and fields from
                // the stored profile rather than the local object.
                profile = this.ProfilesManager.GetActionProfileByName(profile.Name);
                this.cbActionProfile.SelectedIndex = AddActionProfile(profile);

                Audit.LogInfoDB((int)ActionProfileAction.aaAdd, String.Format(Resources.AuditCreateActionProfile, profile.Name));
            }
            else
            {
                // Moves the selection off the marker; if the use-action-profile option is checked,
                // ValidateActionsPage will then ask for a choice.
                this.cbActionProfile.SelectedIndex = -1;
            }
            this.UpdateActionsPage();
        }

        void SaveActionsProfile(ref ActionProfile profile, DEditActionProfile dlgEditActionProfile)
        {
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

        #endregion

        /// <summary>
        /// Maps an importance value to a classification index: 4 gives 0, 1 gives 3, 5 gives 4, and
        /// 0 gives -1 (no selection). A value outside 0 to 5 throws IndexOutOfRangeException.
        /// </summary>
        int ConvertImportanceToIdx(int importance)
        {
            int[] mapImport = new int[] {-1, 3, 2, 1, 0, 4};
            return mapImport[importance];
        }

        /// <summary>
        /// Reverse of ConvertImportanceToIdx: index 0 gives 4, 3 gives 1, 4 gives 5. An index of -1
        /// would throw, which the occurrence page avoids by selecting index 0 when first shown.
        /// </summary>
        int ConvertIdxToImportance(int index)
        {
            int[] mapIndexes = new int[] {4, 3, 2, 1, 5};
            return mapIndexes[index];
        }

        /// <summary>
        /// Shows the message as a side effect, so callers should call this once per save attempt.
        /// </summary>
        bool CanSave()
        {
            if (isReadOnly)
                MsgBox.Show(Resources.NotEnoughRights,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            return !isReadOnly;
        }

        #region Save wizard pages Methods

        /// <summary>
        /// Does nothing when read-only; subclasses can override it or SaveGeneral to write more
        /// fields.
        /// </summary>
        protected virtual void Save()
        {
            if (CanSave())
            {
                SaveWelcomePage();
                SaveGeneral();
                SaveOccurencePage();
                SaveActionsPage();
            }
        }

        protected void SaveWelcomePage()
        {
            crmiRule.Name = this.edName.Text;
            crmiRule.Description = this.edDescription.Text;
        }

        /// <summary>
        /// A time index outside 0 to 2 leaves NormalOperationalTime unchanged.
        /// </summary>
        protected void SaveOccurencePage()
        {
            crmiRule.Importance = ConvertIdxToImportance(this.cbClasifications.SelectedIndex);
            switch (this.cbNormalOpTime.SelectedIndex)
            {
                case 0:
                    crmiRule.NormalOperationalTime = NOTType.AnyTime;
                    break;
                case 1:
                    crmiRule.NormalOperationalTime = NOTType.WorkTime;
                    break;
                case 2:
                    crmiRule.NormalOperationalTime = NOTType.NonWorkTime;
                    break;
            }
        }

        protected void SaveActionsPage()
        {
            if (this.rbIgnoreEvent.Checked)
            {
                crmiRule.ActionType = ActionType.atIgnoreEvent;
            }
            else if (this.rbUseDefaults.Checked)
            {
                crmiRule.ActionType = ActionType.atUseDefaultActions;
            }
            else
            {
                crmiRule.ActionType = ActionType.atUseActionProfile;
            }

            // The profile Id is copied whenever a combo item is selected, even when another action
            // option is chosen.
            if (cbActionProfile.SelectedIndex != -1)
                crmiRule.ActionProfileId = cbActionProfile.Items[cbActionProfile.SelectedIndex].ID;
        }

        /// <summary>
        /// Enables the rule and places it after the existing rules of its profile: if the highest
        /// priority there is 7, this rule gets 8. Nothing in this class sets ProfileId, so it has
        /// to be on Rule before saving. The threshold starts off, with 60 and 10 as its stored
        /// settings.
        /// </summary>
        protected virtual void SaveGeneral()
        {
            this.Rule.Enabled = true;
            this.Rule.Priority = RulesManager.GetMaxPriorityForProfile(this.Rule.ProfileId) + 1;
            this.Rule.EnableThreshold = false;
            this.Rule.ThresholdInterval = 60;
            this.Rule.ThresholdOccurrences = 10;
        }

        #endregion

        private void wizardPageWelcome_CloseFromNext(object sender, PageEventArgs e)
        {
            if (this.DesignMode)
                return;

            // Naming the welcome page as the target keeps the wizard on it when validation fails.
            if (!ValidateWelcomePage())
                e.Page = this.wizardPageWelcome;
        }

        /// <summary>
        /// Enables the navigation buttons, focuses the name box and makes the starting name unique.
        /// If "Rule" and "Rule (1)" exist, the loop tries "Rule (1)" and then "Rule (2)"; each try
        /// is built from the original text, so suffixes do not pile up.
        /// </summary>
        private void NewRuleWizardBase_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;

            this.wizard.BackEnabled = true;
            this.wizard.NextEnabled = true;
            this.wizard.CancelEnabled = true;

            this.ActiveControl = edName;
            string initialName = edName.Text;
            int copyNo = 0;
            while (RulesManager.CheckIfRuleExists(this.ruleType, initialName))
            {
                copyNo++;
                initialName = string.Format("{0} ({1})", edName.Text, copyNo);
            }
            edName.Text = initialName;

        }

        /// <summary>
        /// Picks the first item in each combo only on the first visit, so an earlier choice
        /// survives going back and forth.
        /// </summary>
        private void wizardPageEventOccurance_ShowFromNext(object sender, EventArgs e)
        {
            if (cbNormalOpTime.SelectedIndex == -1)
                cbNormalOpTime.SelectedIndex = 0;
            if (cbClasifications.SelectedIndex == -1)
                cbClasifications.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills the combo only once. Count above 1 means at least one real profile besides the
        /// marker; with none, nothing is selected, because selecting index 0 would be the marker
        /// and would open the new-profile dialog by itself.
        /// </summary>
        private void wizardPageActions_ShowFromNext(object sender, EventArgs e)
        {
            if (cbActionProfile.Items.Count == 0)
                FillActionsProfilesList();

            if (cbActionProfile.SelectedIndex == -1 && cbActionProfile.Items.Count > 1)
                cbActionProfile.SelectedIndex = 0;

            UpdateActionsPage();
        }

        private void wizardPageFinish_ShowFromNext(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;

            this.wizard.BackEnabled = true;
            this.wizard.CancelEnabled = true;
        }

        /// <summary>
        /// Shared by all three action radio buttons.
        /// </summary>
        private void ActionsPage_SelectionChange(object sender, EventArgs e)
        {
            UpdateActionsPage();
        }

        private void btnEditActions_Click(object sender, EventArgs e)
        {
            if (this.cbActionProfile.SelectedIndex != -1)
                EditActionProfile();
        }

        private void cbActionProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing the marker item opens the new-profile dialog instead of keeping it as a
            // selection.
            if (this.cbActionProfile.SelectedIndex != -1 &&
                this.cbActionProfile.Items[this.cbActionProfile.SelectedIndex].ID == Guid.Empty)
            {
                NewActionProfile();
            }
            UpdateActionsPage();
        }

        private void wizardPageActions_CloseFromNext(object sender, PageEventArgs e)
        {
            // Keeps the wizard on the actions page when no profile is chosen.
            if (!ValidateActionsPage())
                e.Page = this.wizardPageActions;
        }

        private void NewRuleWizardBase_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only an OK result saves; Save may still refuse when read-only, and closing any other
            // way leaves the rule unsaved.
            if (this.DialogResult == DialogResult.OK)
                Save();
        }


    }
}
