/*
 * Property page for a Syslog rule that loads the rule's stored condition into the Conditions tab
 * controls and writes them back on save. On load it creates the Syslog info manager, rebuilds the
 * tab set, reads the condition from Rule.Tag into the message, process and source computer boxes,
 * and fills the severity and facility combo boxes. On save it builds a new condition from the
 * controls, serializes it into Rule.Tag and then derives Rule.Filter from it through
 * SyslogEventsParser. Validation warns when a single rule has no condition set at all. The nested
 * SyslogInfo class holds each name/value pair shown in the combo boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonUtils.Log;
using CommonUtils.PropertyPage;
using LANDETRO.Selma.Connection.Rules;
using LANDETRO.Selma.Connection;
using System.ComponentModel;
using System.Resources;
using System.Diagnostics;

namespace ScanningProfiles
{
    /// <summary>
    /// Handles the Rule Properties page with Syslog information and filtering (Severity, Facility, Process, Message, Source Computer)
    /// in a Syslog rule.
    /// </summary>
    public class DSyslogRuleProperties : PropertyPages.DRulePropertiesBase
    {
        /// <summary>
        /// Created in the Load handler, so LoadSeverityList and LoadFacilityList must run after it
        /// or they would call into a null reference.
        /// </summary>
        selmcrmi.SyslogInfo.SyslogInfoManager crmiSyslogInfo;

        #region Constructor and Destructor
        /// <summary>
        /// Rules properties constructor.
        /// </summary>
        public DSyslogRuleProperties()
        {
            InitializeComponent();

            RuleLogType = selmcrmi.RulesSettings.RuleType.Syslog;
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles the Initializing of The ScanningProfiles page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DSyslogRuleProperties_Load(object sender, EventArgs e)
        {
            crmiSyslogInfo = new selmcrmi.SyslogInfo.SyslogInfoManager();

            // Tabs are rebuilt before the conditions are filled; the Conditions tab exists only
            // when SingleRule is true.
            LoadTabPages();

            //loads the conditions tab
            LoadConditionsPage();

            //Restet the dirty flag after loading the conditions
            IsDirty = false;
        }
        #endregion

        #region Conditions page
        /// <summary>
        /// Loads the Conditions informations for a Rule when the Rule Properties is being displayed.
        /// </summary>
        private void LoadConditionsPage()
        {
            // The condition is read back from the serialized form that SaveConditionsPage stores
            // in Rule.Tag.
            SyslogCondition condition = RuleCondition.Deserialize(Rule.Tag, typeof(SyslogCondition)) as SyslogCondition;

            edMessage.Text = condition.Message;
            edProcess.Text = condition.Process;
            edSourceComputer.Text = condition.Computer;

            // The stored numeric severity and facility pick the matching combo entries; a value
            // with no match leaves the "no filter" entry selected.
            LoadSeverityList(condition.Severity);
            LoadFacilityList(condition.Facility);
        }

        /// <summary>
        /// Clears the combo, puts the "no filter" entry at index 0, then appends one entry per
        /// severity item. comboSelection starts at 0 and is set to the index of any item whose
        /// Value equals selection. For example, if selection is 3 and the third severity item has
        /// value 3, it lands at index 3, because index 0 is the "no filter" entry.
        /// </summary>
        private void LoadSeverityList(int selection)
        {
            int comboSelection = 0;
            cbSeverity.Items.Clear();

            AddNotFilter(cbSeverity);

            List<selmcrmi.SyslogInfo.SeverityData> severityItems = crmiSyslogInfo.LoadSeverityData();

            SyslogInfo logTypeData;
            int newItem;

            foreach (selmcrmi.SyslogInfo.SeverityData severityItem in severityItems)
            {
                logTypeData = new SyslogInfo();
                logTypeData.Name = severityItem.DisplayValue;
                logTypeData.Value = severityItem.Value;

                newItem = cbSeverity.Items.Add(logTypeData);

                if (logTypeData.Value == selection)
                {
                    comboSelection = newItem;
                }

            }

            cbSeverity.SelectedIndex = comboSelection;
        }

        /// <summary>
        /// Same scheme as LoadSeverityList, using the facility data. Index 0 is "no filter", and
        /// the entry whose Value equals selection is chosen, otherwise index 0.
        /// </summary>
        private void LoadFacilityList(int selection)
        {
            int comboSelection = 0;
            cbFacility.Items.Clear();

            AddNotFilter(cbFacility);

            List<selmcrmi.SyslogInfo.FacilityData> facilityItems = crmiSyslogInfo.LoadFacilityData();

            SyslogInfo logTypeData;
            int newItem;

            foreach (selmcrmi.SyslogInfo.FacilityData facilityItem in facilityItems)
            {
                logTypeData = new SyslogInfo();
                logTypeData.Name = facilityItem.DisplayValue;
                logTypeData.Value = facilityItem.Value;

                newItem = cbFacility.Items.Add(logTypeData);

                if (logTypeData.Value == selection)
                {
                    comboSelection = newItem;
                }

            }

            cbFacility.SelectedIndex = comboSelection;
        }

        /// <summary>
        /// The placeholder uses the value -1, the same value SaveConditionsPage writes when nothing
        /// is selected. Because the combo is cleared first, it always lands at index 0, which
        /// ValidateConditionsPage treats as "no filter".
        /// </summary>
        private void AddNotFilter(ComboBox combo)
        {
            SyslogInfo notSpecified = new SyslogInfo();
            notSpecified.Name = Properties.Resources.NoFilter;
            notSpecified.Value = -1;
            combo.SelectedIndex = combo.Items.Add(notSpecified);
        }
        #endregion

        #region Tab Pages
        private void LoadTabPages()
        {
            // Re-adds the pages in a fixed order: General, Conditions (single rule only), Action
            // and Threshold.
            tabProperties.TabPages.Clear();

            tabProperties.TabPages.Add(tabPageGeneral);
            if (SingleRule)
            {
                tabProperties.TabPages.Add(tabPageConditions);
            }
            tabProperties.TabPages.Add(tabPageAction);
            tabProperties.TabPages.Add(tabPageThreshold);
        }
        #endregion

        #region Save Pages
        /// <summary>
        /// Saves the condition page - called when rule is getting saved.
        /// </summary>
        protected void SaveConditionsPage()
        {
            // Text fields are trimmed before storing. A combo with no selection (index -1) is
            // saved as -1, the same value as the "no filter" entry.
            SyslogCondition condition = new SyslogCondition();
            condition.Message = edMessage.Text.Trim();
            condition.Process = edProcess.Text.Trim();
            condition.Computer = edSourceComputer.Text.Trim();
            if (cbSeverity.SelectedIndex != -1)
            {
                condition.Severity = (cbSeverity.Items[cbSeverity.SelectedIndex] as SyslogInfo).Value;
            }
            else
            {
                condition.Severity = -1;
            }

            if (cbFacility.SelectedIndex != -1)
            {
                condition.Facility = (cbFacility.Items[cbFacility.SelectedIndex] as SyslogInfo).Value;
            }
            else
            {
                condition.Facility = -1;
            }
            // Rule.Tag is written before the filter is built, so it is updated even if building
            // the filter fails below.
            Rule.Tag = RuleCondition.Serialize(condition, typeof(SyslogCondition));

            // The filter is derived from the same condition object that was just serialized.
            SaveConditionFilters(condition);
        }

        /// <summary>
        /// It creates a filter for each condition.
        /// </summary>
        /// <param name="condition">Syslog condition</param>
        private void SaveConditionFilters(SyslogCondition condition)
        {
            // Any exception while building the filter is logged and swallowed, so Rule.Filter
            // keeps its previous value.
            try
            {
                SyslogEventsParser filterParser = new SyslogEventsParser();

                filterParser.AddMessages(condition.Message);
                filterParser.AddProcesses(condition.Process);
                filterParser.AddSeverity(condition.Severity);
                filterParser.AddFacility(condition.Facility);
                filterParser.AddComputers(condition.Computer);

                // The current Rule.Filter is passed in, and the returned filter replaces it.
                selmcrmi.FiltersSettings.Filter filter = filterParser.GetFilter(Rule.Filter);

                Rule.Filter = filter;
            }
            catch (Exception ex)
            {
                LANDETRO.Common.Log.LANDETROLog.LogError("Failed to save the filtering conditions " + ex.Message);
            }
        }
        #endregion

        #region Handle save and validate data
        /// <summary>
        /// Event triggered by the page when its data needs to be saved.
        /// </summary>
        /// <param name="isNew">true if it's a new rule getting saved. false otherwise</param>
        private void DSyslogRuleProperties_SaveData(bool isNew, PropertyPageBase sender)
        {
            // Saving only rebuilds the condition and filter; the isNew flag does not change what
            // is written.
            SaveConditionsPage();
        }

        /// <summary>
        /// Validate the Condition Page
        /// </summary>
        /// <returns>true if Valid / false if not</returns>
        private bool ValidateConditionsPage()
        {
            // Applies only to single rules. It triggers when all three text boxes are blank after
            // trimming and both combos sit on the "no filter" entry at index 0. The user is moved
            // to the Conditions tab and asked to confirm: Yes accepts the rule without filters,
            // while No focuses the message box and fails validation.
            if (SingleRule &&
               edMessage.Text.Trim().Length == 0 &&
               edProcess.Text.Trim().Length == 0 &&
               cbSeverity.SelectedIndex == 0 &&
               cbFacility.SelectedIndex == 0 &&
               edSourceComputer.Text.Trim().Length == 0)
            {
                tabProperties.SelectedTab = tabPageConditions;

                if (CommonUtils.MsgBox.Show(ScanningProfiles.Properties.Resources.NoSyslogFiltersConfigured, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.No)
                {
                    edMessage.Focus();
                    return false;
                }

            }

            return true;
        }
        #endregion

        #region Value changed
        private void ValueChanged(object sender, EventArgs e)
        {
            // Every text and combo change is forwarded to the base class. Filling the controls
            // during Load also fires these events, which is why Load resets IsDirty afterwards.
            PropertiesChange(sender, e);
        }
        #endregion

        #region Handle validation
        private bool DSyslogRuleProperties_ValidateData()
        {
            // Because of short-circuit evaluation, the conditions check and its prompt run only
            // when the base page is already valid.
            if (isValid && ValidateConditionsPage())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Designer Stuff

        /// <summary>
        /// Releases the designer components container, then lets the base class dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;
        private TabPage tabPageConditions;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader4;
        private ComboBox cbSeverity;
        private Label label3;
        private ComboBox cbFacility;
        private Label label4;
        private Label label6;
        protected internal TextBox edProcess;
        private Label label7;
        protected internal TextBox edMessage;
        private Label label10;
        private TextBox edSourceComputer;
        private Label label11;

        /// <summary>
        /// Builds the Conditions tab controls and wires their change events to ValueChanged. It
        /// also hooks the page's Load, SaveData and ValidateData events. LoadTabPages later
        /// rebuilds the tab collection, so the order set here does not decide the final tab order.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DSyslogRuleProperties));
            this.tabPageConditions = new System.Windows.Forms.TabPage();
            this.cbSeverity = new System.Windows.Forms.ComboBox();
            this.cbFacility = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.edProcess = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.edMessage = new System.Windows.Forms.TextBox();
            this.propertyPageHeader4 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.edSourceComputer = new System.Windows.Forms.TextBox();
            this.tabProperties.SuspendLayout();
            this.tabPageConditions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageConditions);
            this.tabProperties.Controls.SetChildIndex(this.tabPageThreshold, 0);
            this.tabProperties.Controls.SetChildIndex(this.tabPageAction, 0);
            this.tabProperties.Controls.SetChildIndex(this.tabPageGeneral, 0);
            this.tabProperties.Controls.SetChildIndex(this.tabPageConditions, 0);
            // 
            // tabPageConditions
            // 
            this.tabPageConditions.Controls.Add(this.edSourceComputer);
            this.tabPageConditions.Controls.Add(this.label11);
            this.tabPageConditions.Controls.Add(this.label10);
            this.tabPageConditions.Controls.Add(this.cbSeverity);
            this.tabPageConditions.Controls.Add(this.cbFacility);
            this.tabPageConditions.Controls.Add(this.label4);
            this.tabPageConditions.Controls.Add(this.label6);
            this.tabPageConditions.Controls.Add(this.edProcess);
            this.tabPageConditions.Controls.Add(this.label7);
            this.tabPageConditions.Controls.Add(this.edMessage);
            this.tabPageConditions.Controls.Add(this.propertyPageHeader4);
            resources.ApplyResources(this.tabPageConditions, "tabPageConditions");
            this.tabPageConditions.Name = "tabPageConditions";
            this.tabPageConditions.UseVisualStyleBackColor = true;
            this.tabPageConditions.Controls.SetChildIndex(this.propertyPageHeader4, 0);
            this.tabPageConditions.Controls.SetChildIndex(this.edMessage, 0);
            this.tabPageConditions.Controls.SetChildIndex(this.label7, 0);
            this.tabPageConditions.Controls.SetChildIndex(this.edProcess, 0);
            this.tabPageConditions.Controls.SetChildIndex(this.label6, 0);
            this.tabPageConditions.Controls.SetChildIndex(this.label4, 0);
            this.tabPageConditions.Controls.SetChildIndex(this.cbFacility, 0);
            this.tabPageConditions.Controls.SetChildIndex(this.cbSeverity, 0);
            this.tabPageConditions.Controls.SetChildIndex(this.label10, 0);
            this.tabPageConditions.Controls.SetChildIndex(this.label11, 0);
            this.tabPageConditions.Controls.SetChildIndex(this.edSourceComputer, 0);
            // 
            // cbSeverity
            // 
            this.cbSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSeverity.FormattingEnabled = true;
            resources.ApplyResources(this.cbSeverity, "cbSeverity");
            this.cbSeverity.Name = "cbSeverity";
            this.cbSeverity.SelectedIndexChanged += new EventHandler(ValueChanged);
            // 
            // cbFacility
            // 
            this.cbFacility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFacility.FormattingEnabled = true;
            resources.ApplyResources(this.cbFacility, "cbFacility");
            this.cbFacility.Name = "cbFacility";
            this.cbFacility.SelectedIndexChanged += new EventHandler(ValueChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // edProcess
            // 
            this.edProcess.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.RecentlyUsedList;
            resources.ApplyResources(this.edProcess, "edProcess");
            this.edProcess.Name = "edProcess";
            this.edProcess.TextChanged += new System.EventHandler(this.ValueChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // edMessage
            // 
            resources.ApplyResources(this.edMessage, "edMessage");
            this.edMessage.Name = "edMessage";
            this.edMessage.TextChanged += new System.EventHandler(this.ValueChanged);
            // 
            // propertyPageHeader4
            // 
            resources.ApplyResources(this.propertyPageHeader4, "propertyPageHeader4");
            this.propertyPageHeader4.Image = global::ScanningProfiles.Properties.Resources.profile32;
            this.propertyPageHeader4.Name = "propertyPageHeader4";
            this.propertyPageHeader4.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // edSourceComputer
            // 
            resources.ApplyResources(this.edSourceComputer, "edSourceComputer");
            this.edSourceComputer.Name = "edSourceComputer";
            this.edSourceComputer.TextChanged += new System.EventHandler(this.ValueChanged);
            // 
            // DSyslogRuleProperties
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "DSyslogRuleProperties";
            this.Load += new System.EventHandler(this.DSyslogRuleProperties_Load);
            this.SaveData += DSyslogRuleProperties_SaveData;
            this.ValidateData += DSyslogRuleProperties_ValidateData;

            this.tabProperties.ResumeLayout(false);
            this.tabPageConditions.ResumeLayout(false);
            this.tabPageConditions.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Each combo item is a SyslogInfo. SaveConditionsPage casts the selected item back to this
        /// type to read Value.
        /// </summary>
        public class SyslogInfo
        {
            int value;
            public int Value
            {
                get { return this.value; }
                set { this.value = value; }
            }

            string name;
            public string Name
            {
                get { return this.name; }
                set { this.name = value; }
            }

            /// <summary>
            /// The combo box shows each item by its ToString result, so the displayed text is Name.
            /// </summary>
            public override string ToString()
            {
                return this.Name;
            }
        }
    }
}
