using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.Wizard;
using ConfigCustomLogs;
using EventsManagerAudit;
using selmcrmi.DbStructure;
using selmcrmi.RulesSettings;
using ScanningProfiles.Properties;

namespace ScanningProfiles.Wizards
{
    /// <summary>
    /// New Windows event log rule: the base wizard's pages plus a conditions page (the fields of
    /// DWindowsRuleProperties' conditions tab) and a logs page. On OK the conditions go to
    /// Rule.Tag (WindowsRuleCondition) and to Rule.Filter (WindowsEventsParser), as the
    /// properties dialog saves them.
    /// </summary>
    public class NewWindowsRuleWizard : NewRuleWizardBase
    {

        private WizardPage wizardPageConditions;
        private WizardPage wizardPageLogs;
        private Header headerConditions;
        private Header headerLogs;
        private TextBox edEvents;
        private TextBox edSource;
        private TextBox edCategory;
        private TextBox edUser;
        private CheckedListBox lbEventTypes;
        private ComboBox cbBoxEvRefAdmin;
        private Button btnAdvancedConditions;
        private LogsCheckTreeView logsCheckTreeView;
        private Button btnAddCustom;
        /// <summary>
        /// Stays null until the Advanced dialog returns OK; Save and the checks accept null.
        /// </summary>
        private List<WindowsFilterLine> extendedFilters;
        private bool customLogAdded;

        public NewWindowsRuleWizard()
        {
            InitializePages();
            RuleLogType = RuleType.WindowsEvents;
            this.Load += new EventHandler(this.NewWindowsRuleWizard_Load);
        }

        /// <summary>True when a custom log was added from the logs page (the caller then refreshes the browser's logs).</summary>
        public bool CustomLogAdded
        {
            get { return customLogAdded; }
        }

        private void InitializePages()
        {
            this.wizardPageConditions = new WizardPage();
            this.wizardPageLogs = new WizardPage();
            this.headerConditions = new Header();
            this.headerLogs = new Header();
            this.edEvents = new TextBox();
            this.edSource = new TextBox();
            this.edCategory = new TextBox();
            this.edUser = new TextBox();
            this.lbEventTypes = new CheckedListBox();
            this.cbBoxEvRefAdmin = new ComboBox();
            this.btnAdvancedConditions = new Button();
            this.logsCheckTreeView = new LogsCheckTreeView();
            this.btnAddCustom = new Button();

            this.headerConditions.Dock = DockStyle.Top;
            this.headerConditions.Height = 56;
            this.headerConditions.Title = "Conditions";
            this.headerConditions.Description = "Events that match all of the conditions below trigger the rule. Leave a field empty to accept any value.";
            this.headerConditions.Image = Resources.ieframe48;
            this.wizardPageConditions.Controls.Add(this.headerConditions);
            int y = 70;
            // Text rows land at 70, 100, 130 and 160. The event types box follows at 190, and the
            // admin row at 284 (190 + 84 height + 10).
            AddField(this.wizardPageConditions, "Event IDs (e.g. 528, 540-550):", this.edEvents, ref y);
            AddField(this.wizardPageConditions, "Sources:", this.edSource, ref y);
            AddField(this.wizardPageConditions, "Categories:", this.edCategory, ref y);
            AddField(this.wizardPageConditions, "Users:", this.edUser, ref y);

            Label lblTypes = new Label();
            lblTypes.AutoSize = true;
            lblTypes.Location = new Point(20, y + 3);
            lblTypes.Text = "Event types:";
            this.lbEventTypes.CheckOnClick = true;
            this.lbEventTypes.Location = new Point(220, y);
            this.lbEventTypes.Size = new Size(200, 84);
            // Order must stay Error, Warning, Information, Success, Failure (the EventTypes constructor).
            this.lbEventTypes.Items.AddRange(new object[] { "Error", "Warning", "Information", "Success audit", "Failure audit" });
            this.wizardPageConditions.Controls.Add(lblTypes);
            this.wizardPageConditions.Controls.Add(this.lbEventTypes);
            y += 94;

            Label lblAdmin = new Label();
            lblAdmin.AutoSize = true;
            lblAdmin.Location = new Point(20, y + 3);
            lblAdmin.Text = "Event refers to an administrator:";
            this.cbBoxEvRefAdmin.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBoxEvRefAdmin.Location = new Point(220, y);
            this.cbBoxEvRefAdmin.Size = new Size(200, 21);
            // 0 = any (""), 1 = "1", 2 = "0": the mapping of DWindowsRuleProperties.
            this.cbBoxEvRefAdmin.Items.AddRange(new object[] { "Any", "Yes", "No" });
            // Defaults to "Any", which adds no admin condition.
            this.cbBoxEvRefAdmin.SelectedIndex = 0;
            this.wizardPageConditions.Controls.Add(lblAdmin);
            this.wizardPageConditions.Controls.Add(this.cbBoxEvRefAdmin);

            // Placed on the admin row, 1 px higher so that the 23 px button lines up with the 21
            // px combo box.
            this.btnAdvancedConditions.Location = new Point(440, y - 1);
            this.btnAdvancedConditions.Size = new Size(100, 23);
            this.btnAdvancedConditions.Text = "Advanced...";
            this.btnAdvancedConditions.Click += new EventHandler(this.btnAdvancedConditions_Click);
            this.wizardPageConditions.Controls.Add(this.btnAdvancedConditions);
            this.wizardPageConditions.Name = "wizardPageConditions";
            this.wizardPageConditions.CloseFromNext += new PageEventHandler(this.wizardPageConditions_CloseFromNext);

            this.headerLogs.Dock = DockStyle.Top;
            this.headerLogs.Height = 56;
            this.headerLogs.Title = "Event logs";
            this.headerLogs.Description = "Select the event logs the rule applies to.";
            this.headerLogs.Image = Resources.ieframe48;
            this.logsCheckTreeView.Location = new Point(20, 70);
            this.logsCheckTreeView.Size = new Size(500, 190);
            this.logsCheckTreeView.ShowContextMenu = true;
            this.btnAddCustom.Location = new Point(530, 70);
            this.btnAddCustom.Size = new Size(120, 23);
            this.btnAddCustom.Text = "Add custom log...";
            this.btnAddCustom.Click += new EventHandler(this.btnAddCustom_Click);
            this.wizardPageLogs.Controls.Add(this.logsCheckTreeView);
            this.wizardPageLogs.Controls.Add(this.btnAddCustom);
            this.wizardPageLogs.Controls.Add(this.headerLogs);
            this.wizardPageLogs.Name = "wizardPageLogs";
            this.wizardPageLogs.CloseFromNext += new PageEventHandler(this.wizardPageLogs_CloseFromNext);

            this.wizardPageConditions.Size = this.wizardPageWelcome.Size;
            this.wizardPageLogs.Size = this.wizardPageWelcome.Size;
            this.wizardPageConditions.Dock = this.wizardPageWelcome.Dock;
            this.wizardPageLogs.Dock = this.wizardPageWelcome.Dock;
            this.wizard.Controls.Add(this.wizardPageConditions);
            this.wizard.Controls.Add(this.wizardPageLogs);
            this.wizard.Pages.Add(this.wizardPageConditions);
            this.wizard.Pages.Add(this.wizardPageLogs);
        }

        private static void AddField(Control page, string caption, TextBox box, ref int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(20, y + 3);
            label.Text = caption;
            box.Location = new Point(220, y);
            box.Size = new Size(420, 20);
            page.Controls.Add(label);
            page.Controls.Add(box);
            y += 30;
        }

        private void NewWindowsRuleWizard_Load(object sender, EventArgs e)
        {
            // The conditions and logs pages go right after the welcome page, as the other wizards do.
            this.wizard.Pages.Remove(this.wizardPageConditions);
            this.wizard.Pages.Remove(this.wizardPageLogs);
            this.wizard.Pages.Insert(1, this.wizardPageConditions);
            this.wizard.Pages.Insert(2, this.wizardPageLogs);
            this.wizard.NextTo(this.wizardPageWelcome);
        }

        /// <summary>
        /// Indexes 0-4 follow the order the items were added, which is the argument order of
        /// EventTypes.
        /// </summary>
        private EventTypes CheckedEventTypes()
        {
            return new EventTypes(lbEventTypes.GetItemChecked(0), lbEventTypes.GetItemChecked(1), lbEventTypes.GetItemChecked(2),
                lbEventTypes.GetItemChecked(3), lbEventTypes.GetItemChecked(4));
        }

        private string EventRefersAdmin()
        {
            // Yes gives "1" and No gives "0". Any, or no selection, gives "" (no condition).
            switch (cbBoxEvRefAdmin.SelectedIndex)
            {
                case 1:
                    return "1";
                case 2:
                    return "0";
                default:
                    return "";
            }
        }

        protected override void Save()
        {
            base.Save();

            if (!IsReadOnly)
            {
                WindowsRuleCondition condition = new WindowsRuleCondition();
                // The condition keeps the raw text; only the parser below receives trimmed values.
                condition.EventIds = edEvents.Text;
                condition.Users = edUser.Text;
                condition.Category = edCategory.Text;
                condition.Source = edSource.Text;
                condition.ExtendedFilters = extendedFilters;
                condition.EventRefersAdmin = EventRefersAdmin();
                condition.Type = CheckedEventTypes();
                this.Rule.Tag = RuleCondition.Serialize(condition, typeof(WindowsRuleCondition));

                WindowsEventsParser parser = new WindowsEventsParser();
                parser.AddEvents(edEvents.Text.Trim());
                parser.AddCategories(edCategory.Text.Trim());
                parser.AddSources(edSource.Text.Trim());
                parser.AddUsers(edUser.Text.Trim());
                parser.AddEventTypes(CheckedEventTypes());
                parser.AddEventRefersAdmin(EventRefersAdmin());
                parser.AddExtended(extendedFilters);
                this.Rule.Filter = parser.GetFilter(this.Rule.Filter);

                // The logs page refuses Next with no log checked, so a rule saved through it has
                // at least one log id.
                this.Rule.EventsLogsIds = logsCheckTreeView.CheckedLogsIds;
            }
        }

        protected override void SaveGeneral()
        {
            base.SaveGeneral();
            this.Rule.Type = RuleType.WindowsEvents;
        }

        /// <summary>The checks of DWindowsRuleProperties.ValidateConditionsPage.</summary>
        private void wizardPageConditions_CloseFromNext(object sender, PageEventArgs e)
        {
            try
            {
                // Parsed only to validate. Any exception counts as an invalid list, and the parser
                // is thrown away.
                new WindowsEventsParser().AddEvents(edEvents.Text.Trim());
            }
            catch
            {
                MsgBox.Show(Resources.InvalidEventsList, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                edEvents.Focus();
                e.Page = this.wizardPageConditions;
                // Returns so the "no filters" question is not asked on top of the error.
                return;
            }

            // Every type checked is the same as none: neither narrows the match.
            bool eventTypeChecked = lbEventTypes.CheckedItems.Count > 0 && lbEventTypes.CheckedItems.Count < lbEventTypes.Items.Count;
            // Whitespace-only texts, null or empty extended filters, and "Any" all count as no
            // condition.
            if ((edEvents.Text.Trim().Length == 0) && (edCategory.Text.Trim().Length == 0) &&
                (edSource.Text.Trim().Length == 0) && (edUser.Text.Trim().Length == 0) && !eventTypeChecked &&
                (extendedFilters == null || extendedFilters.Count == 0) && cbBoxEvRefAdmin.SelectedIndex == 0)
            {
                // Yes goes on with a rule that matches every event. No stays here.
                if (MsgBox.Show(Resources.NoFiltersConfigured, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    edEvents.Focus();
                    e.Page = this.wizardPageConditions;
                }
            }
        }

        private void wizardPageLogs_CloseFromNext(object sender, PageEventArgs e)
        {
            // Unlike the conditions page, there is no confirmation: leaving with no log checked is
            // always blocked.
            if (logsCheckTreeView.CheckedLogsIds.Count == 0)
            {
                MsgBox.Show(Resources.NoLogSelected, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                logsCheckTreeView.Focus();
                e.Page = this.wizardPageLogs;
            }
        }

        private void btnAdvancedConditions_Click(object sender, EventArgs e)
        {
            DWinAdvancedConditions dlg = new DWinAdvancedConditions();
            // The dialog gets the current list, which may be null. Anything but OK keeps that
            // list.
            dlg.ExtendedFilters = this.extendedFilters;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.extendedFilters = dlg.ExtendedFilters;
            }
        }

        /// <summary>Adds a custom log through DNewCustomLog.AddLog.</summary>
        private void btnAddCustom_Click(object sender, EventArgs e)
        {
            LogTableInfo info = DNewCustomLog.AddLog();
            // null means no log was added, so there is no refresh, no flag and no audit entry.
            if (info != null)
            {
                // Reloads the tree so the new log can be checked on this page.
                logsCheckTreeView.RefreshTree();
                customLogAdded = true;
                Audit.LogInfoDB(AuditAreaType.Profiles_Direct, String.Format(Resources.AuditCreateCustomLog, info.LogName));
            }
        }
    }
}
