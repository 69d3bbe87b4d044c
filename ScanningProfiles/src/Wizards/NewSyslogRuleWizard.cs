using System;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.Wizard;
using selmcrmi.RulesSettings;
using ScanningProfiles.Properties;
using SyslogInfo = ScanningProfiles.DSyslogRuleProperties.SyslogInfo;

namespace ScanningProfiles.Wizards
{
    /// <summary>
    /// New syslog rule: the base wizard's pages plus a conditions page (the fields of
    /// DSyslogRuleProperties' conditions tab). On OK the conditions go to Rule.Tag
    /// (SyslogCondition) and to Rule.Filter (SyslogEventsParser), as the dialog saves them.
    /// </summary>
    public class NewSyslogRuleWizard : NewRuleWizardBase
    {
        private WizardPage wizardPageConditions;
        private Header headerConditions;
        private TextBox edMessage;
        private TextBox edProcess;
        private TextBox edSourceComputer;
        private ComboBox cbSeverity;
        private ComboBox cbFacility;

        public NewSyslogRuleWizard()
        {
            // The conditions page is appended to wizard.Pages here and only moved into place in
            // the Load handler.
            InitializePage();
            RuleLogType = RuleType.Syslog;
            this.Load += new EventHandler(this.NewSyslogRuleWizard_Load);
        }

        private void InitializePage()
        {
            this.wizardPageConditions = new WizardPage();
            this.headerConditions = new Header();
            this.edMessage = new TextBox();
            this.edProcess = new TextBox();
            this.edSourceComputer = new TextBox();
            this.cbSeverity = new ComboBox();
            this.cbFacility = new ComboBox();

            this.headerConditions.Dock = DockStyle.Top;
            this.headerConditions.Height = 56;
            this.headerConditions.Title = "Conditions";
            this.headerConditions.Description = "Messages that match all of the conditions below trigger the rule. Separate several values with commas.";
            this.headerConditions.Image = Resources.ieframe48;
            this.wizardPageConditions.Controls.Add(this.headerConditions);
            // The header is 56 px tall. Rows start at 70 and step 30: 70, 100, 130, 160, 190.
            int y = 70;
            AddField("Message:", this.edMessage, ref y);
            AddField("Process:", this.edProcess, ref y);
            AddField("Source computer:", this.edSourceComputer, ref y);
            AddField("Severity:", this.cbSeverity, ref y);
            AddField("Facility:", this.cbFacility, ref y);
            // DropDownList allows only listed items, so the first entry is always "no filter" and
            // the rest come from the syslog data.
            this.cbSeverity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFacility.DropDownStyle = ComboBoxStyle.DropDownList;

            selmcrmi.SyslogInfo.SyslogInfoManager crmiSyslogInfo = new selmcrmi.SyslogInfo.SyslogInfoManager();
            // Added before the loaded values so that "no filter" is index 0, which
            // wizardPageConditions_CloseFromNext relies on.
            AddNotFilter(cbSeverity);
            foreach (selmcrmi.SyslogInfo.SeverityData item in crmiSyslogInfo.LoadSeverityData())
            {
                cbSeverity.Items.Add(new SyslogInfo { Name = item.DisplayValue, Value = item.Value });
            }
            AddNotFilter(cbFacility);
            foreach (selmcrmi.SyslogInfo.FacilityData item in crmiSyslogInfo.LoadFacilityData())
            {
                cbFacility.Items.Add(new SyslogInfo { Name = item.DisplayValue, Value = item.Value });
            }

            this.wizardPageConditions.Name = "wizardPageConditions";
            this.wizardPageConditions.CloseFromNext += new PageEventHandler(this.wizardPageConditions_CloseFromNext);
            // Copies the welcome page's size and docking so the new page fills the same area.
            this.wizardPageConditions.Size = this.wizardPageWelcome.Size;
            this.wizardPageConditions.Dock = this.wizardPageWelcome.Dock;
            this.wizard.Controls.Add(this.wizardPageConditions);
            this.wizard.Pages.Add(this.wizardPageConditions);
        }

        private void AddField(string caption, Control box, ref int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // The label sits 3 px lower to line its text up with the box.
            label.Location = new Point(20, y + 3);
            label.Text = caption;
            box.Location = new Point(160, y);
            box.Size = new Size(420, 20);
            this.wizardPageConditions.Controls.Add(label);
            this.wizardPageConditions.Controls.Add(box);
            y += 30;
        }

        /// <summary>The first entry of each list is "no filter" (-1), as in DSyslogRuleProperties.</summary>
        private static void AddNotFilter(ComboBox combo)
        {
            // Items.Add returns the new index, so "no filter" is also the initial selection.
            combo.SelectedIndex = combo.Items.Add(new SyslogInfo { Name = Resources.NoFilter, Value = -1 });
        }

        private void NewSyslogRuleWizard_Load(object sender, EventArgs e)
        {
            // Remove then Insert at 1 puts the conditions page right after the welcome page
            // without listing it twice.
            this.wizard.Pages.Remove(this.wizardPageConditions);
            this.wizard.Pages.Insert(1, this.wizardPageConditions);
            this.wizard.NextTo(this.wizardPageWelcome);
        }

        protected override void Save()
        {
            // base.Save runs first, and the Filter it leaves is passed to GetFilter below.
            base.Save();

            // A read-only wizard leaves Tag and Filter as base.Save left them.
            if (!IsReadOnly)
            {
                SyslogCondition condition = new SyslogCondition();
                condition.Message = edMessage.Text.Trim();
                condition.Process = edProcess.Text.Trim();
                condition.Computer = edSourceComputer.Text.Trim();
                // No selection is stored as -1, the same as "no filter".
                condition.Severity = cbSeverity.SelectedIndex != -1 ? (cbSeverity.SelectedItem as SyslogInfo).Value : -1;
                condition.Facility = cbFacility.SelectedIndex != -1 ? (cbFacility.SelectedItem as SyslogInfo).Value : -1;
                // Tag and Filter are built from the same condition object, so the two agree.
                this.Rule.Tag = RuleCondition.Serialize(condition, typeof(SyslogCondition));

                SyslogEventsParser filterParser = new SyslogEventsParser();
                filterParser.AddMessages(condition.Message);
                filterParser.AddProcesses(condition.Process);
                filterParser.AddSeverity(condition.Severity);
                filterParser.AddFacility(condition.Facility);
                filterParser.AddComputers(condition.Computer);
                this.Rule.Filter = filterParser.GetFilter(this.Rule.Filter);
            }
        }

        protected override void SaveGeneral()
        {
            base.SaveGeneral();
            // Runs after base.SaveGeneral so that the syslog type wins over whatever the base set.
            this.Rule.Type = RuleType.Syslog;
        }

        private void wizardPageConditions_CloseFromNext(object sender, PageEventArgs e)
        {
            // Empty or whitespace-only texts and "no filter" (index 0) in both lists mean the rule
            // would match every message.
            if (edMessage.Text.Trim().Length == 0 && edProcess.Text.Trim().Length == 0 &&
                cbSeverity.SelectedIndex == 0 && cbFacility.SelectedIndex == 0 &&
                edSourceComputer.Text.Trim().Length == 0)
            {
                // Yes goes on with the unfiltered rule. No keeps the wizard on this page.
                if (MsgBox.Show(Resources.NoSyslogFiltersConfigured, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    edMessage.Focus();
                    e.Page = this.wizardPageConditions;
                }
            }
        }
    }
}
