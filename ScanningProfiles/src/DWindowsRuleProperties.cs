/*
 * Edits event-log rules in a property page: which logs the selected rules watch and, when exactly
 * one rule is selected, its filtering conditions (event ids, users, category, source, event types,
 * an admin-reference option and extended filters). On load the tab set is rebuilt, and the
 * Conditions tab is filled by deserializing Rule.Tag. The Logs tab is filled later, when the log
 * tree reports it has finished loading, with the logs common to every selected rule. On save, the
 * checked logs are written to the rules and the conditions are written both back into Rule.Tag
 * and, through WindowsEventsParser, into Rule.Filter. Validation requires at least one log and a
 * parseable events list, and asks for confirmation when no filter is set at all.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using CommonUtils;
using CommonUtils.PropertyPage;
using ConfigCustomLogs;
using EventsManagerAudit;
using LANDETROException;
using selmcrmi;
using selmcrmi.DbStructure;
using RulesSettings = selmcrmi.RulesSettings;
using FiltersSettings = selmcrmi.FiltersSettings;
using ScanningProfiles.Properties;
using ScanningProfiles.PropertyPages;

#endregion

namespace ScanningProfiles
{
    public class DWindowsRuleProperties : DRulePropertiesBase
    {
        #region Private Members

        /// <summary>
        /// Comes from the deserialized condition and is replaced only when the advanced dialog
        /// returns OK; it is written into both the serialized condition and the parser. It may be
        /// null, and validation treats null the same as an empty list.
        /// </summary>
        private List<WindowsFilterLine> extendedFilters;
        /// <summary>
        /// Reset to false on every load and set true only after a custom log is actually created,
        /// so it reports whether this page session added one.
        /// </summary>
        private bool customLogAdded;

        /// <summary>
        /// Help topic and file start empty and are filled lazily by LoadHelpTopics; an empty
        /// helpFile is what triggers that load.
        /// </summary>
        private string topicId = "";
        private string helpFile = "";

        #endregion

        #region Designer Members

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPageLogs;
        private System.Windows.Forms.TabPage tabPageConditions;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader4;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.TextBox edCategory;
        private System.Windows.Forms.TextBox edSource;
        private System.Windows.Forms.Button btnAdvancedConditions;
        private System.Windows.Forms.Label label4;
        protected internal System.Windows.Forms.TextBox edEvents;
        protected internal System.Windows.Forms.ListView lvEventTypes;
        private System.Windows.Forms.Label lblEventType;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblCategory;
        protected internal System.Windows.Forms.TextBox edUser;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Button btnAddCustom;
        private CommonUtils.LogsCheckTreeView logsCheckTreeView;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbBoxEvRefAdmin;
        private System.Windows.Forms.LinkLabel lnkTellMeMore;

        #endregion

        #region Constructors


        /// <summary>
        /// RuleLogType is set after InitializeComponent so the designer setup cannot overwrite it.
        /// </summary>
        public DWindowsRuleProperties()
        {
            InitializeComponent();
            this.RuleLogType = RulesSettings.RuleType.eventlog;
        }
        #endregion

        #region Public Properties

        public bool CustomLogAdded
        {
            get
            {
                return this.customLogAdded;
            }
            set
            {
                this.customLogAdded = value;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Tabs are built first because LoadConditionsPage writes into controls on the Conditions
        /// tab, which exists only for a single rule. Filling the text boxes fires TextChanged into
        /// ValueChanged, which sets IsDirty, so an existing rule has the flag cleared afterwards; a
        /// new rule keeps whatever state it had.
        /// </summary>
        void DWindowsRuleProperties_Load(object sender, EventArgs e)
        {
            LoadTabPages();

            if (SingleRule)
            {
                LoadConditionsPage();
            }

            if (!IsNew)
            {
                IsDirty = false;
            }

            CustomLogAdded = false;

        }

        #endregion

        #region Load/Save Data

        /// <summary>
        /// Loads data for the Logs tab.
        /// </summary>
        private void LoadLogsPage()
        {
            // combine selected logs for all rule. 
            List<Guid> logsIds = new List<Guid>();
            // The checked set is the intersection of all rules' logs. Example: rules with
            // {L1,L2,L3}, {L2,L3} and {L3,L4} give {L2,L3} after the second rule and {L3} after
            // the third. With no rules the list stays empty.
            if (Rules.Count > 0)
            {
                logsIds = Rules[0].EventsLogsIds;
            }
            for (int i = 1; i < Rules.Count; i++)
            {
                RulesSettings.RuleInfo rule = Rules[i];
                List<Guid> ids = new List<Guid>();

                for (int j = 0; j < rule.EventsLogsIds.Count; j++)
                {
                    if (logsIds.Contains(rule.EventsLogsIds[j]))
                    {
                        ids.Add(rule.EventsLogsIds[j]);
                    }
                }
                logsIds = ids;
            }

            logsCheckTreeView.CheckedLogsIds = logsIds;

            //Due to the weird behavior of the check control (firing the setChecked event when the control is populated)
            // we set a flag in order to know weter user has checked logs or not.
            logsCheckTreeView.Tag = false;

        }

        /// <summary>
        /// Loads the Group conditions tab.
        /// </summary>
        private void LoadConditionsPage()
        {
            // Rule is the single edited rule; its Tag holds the serialized condition that
            // SaveConditionsPage writes.
            WindowsRuleCondition condition = RuleCondition.Deserialize(Rule.Tag, typeof(WindowsRuleCondition)) as WindowsRuleCondition;

            edEvents.Text = condition.EventIds;
            edUser.Text = condition.Users;
            edCategory.Text = condition.Category;
            edSource.Text = condition.Source;

            // Stored "1" selects index 1, "0" selects index 2, and any other value, including "",
            // selects index 0. This is the inverse of the mapping in SaveConditionsPage, so the
            // value survives a load/save round trip.
            switch (condition.EventRefersAdmin)
            {
                case "1":
                    cbBoxEvRefAdmin.SelectedIndex = 1;
                    break;
                case "0":
                    cbBoxEvRefAdmin.SelectedIndex = 2;
                    break;
                default:
                    cbBoxEvRefAdmin.SelectedIndex = 0;
                    break;
            }
            
            // The item order (error, warning, information, success, failure) must match the
            // EventTypes constructor arguments used when saving and the order of the resource
            // items.
            lvEventTypes.Items[0].Checked = condition.Type.IsError;
            lvEventTypes.Items[1].Checked = condition.Type.IsWarning;
            lvEventTypes.Items[2].Checked = condition.Type.IsInformation;
            lvEventTypes.Items[3].Checked = condition.Type.IsSuccess;
            lvEventTypes.Items[4].Checked = condition.Type.IsFailure;

            extendedFilters = condition.ExtendedFilters;
        }

        /// <summary>
        /// Adds/Removes the Group Condition tab depending if one or multiple rule where selected.
        /// </summary>
        private void LoadTabPages()
        {
            // The tabs are cleared and re-added in a fixed order, so that Conditions sits between
            // Logs and Action only when one rule is selected.
            tabProperties.TabPages.Clear();
            tabProperties.TabPages.Add(tabPageGeneral);

            tabProperties.TabPages.Add(tabPageLogs);
            if (SingleRule)
                tabProperties.TabPages.Add(tabPageConditions);

            tabProperties.TabPages.Add(tabPageAction);
            tabProperties.TabPages.Add(tabPageThreshold);
        }

        /// <summary>
        /// Saves data for the Logs and conditions tabs.
        /// </summary>
        /// <param name="isNew"></param>
        /// <param name="sender"></param>
        void DWindowsRuleProperties_SaveData(bool isNew, PropertyPageBase sender)
        {
            SaveLogsPage();
            SaveConditionsPage();
        }

        void SaveLogsPage()
        {
            // if (tabPage is loaded) or (only one rule selected). 
            if (SingleRule || (bool)logsCheckTreeView.Tag)
            {
                // Every selected rule receives the same checked list. With several rules this
                // replaces each rule's own logs, not only the common subset shown at load.
                for (int i = 0; i < Rules.Count; i++)
                {
                    Rules[i].EventsLogsIds = logsCheckTreeView.CheckedLogsIds;
                }
            }
        }
       
        // Save the active filters in the Rule.Tag instead of the database
        void SaveConditionsPage()
        {
            if (SingleRule)
            {
                // A fresh condition is built each time, so nothing from the previously stored Tag
                // survives except what the controls and extendedFilters hold.
                WindowsRuleCondition condition = new WindowsRuleCondition();
                condition.EventIds = edEvents.Text;
                condition.Users = edUser.Text;
                condition.Category = edCategory.Text;
                condition.Source = edSource.Text;
                condition.ExtendedFilters = extendedFilters;
                // An index of -1 (no selection) matches no case, so EventRefersAdmin is left unset
                // in that case.
                switch (cbBoxEvRefAdmin.SelectedIndex)
                {
                    case 0:
                        condition.EventRefersAdmin = "";
                        break;
                    case 1:
                        condition.EventRefersAdmin = "1";
                        break;
                    case 2:
                        condition.EventRefersAdmin = "0";
                        break;
                }
                condition.Type = new EventTypes(lvEventTypes.Items[0].Checked, lvEventTypes.Items[1].Checked, lvEventTypes.Items[2].Checked, lvEventTypes.Items[3].Checked, lvEventTypes.Items[4].Checked);

                // Tag is written before the filter is built, so the conditions are kept even if
                // SaveConditionFilters fails and only logs the error.
                Rule.Tag = RuleCondition.Serialize(condition, typeof(WindowsRuleCondition));

                // Save the filter separate data from the Rule.Tag
                SaveConditionFilters();
            }
        }

        /// <summary>
        /// set the conditions to the rules filter tabe
        /// </summary>
        private void SaveConditionFilters()
        {
            // A failure anywhere in parsing or filter building is logged and leaves Rule.Filter as
            // it was; the save itself still goes on.
            try
            {
                // create a parser for the rules
                WindowsEventsParser parser = new WindowsEventsParser();
                // The fields are trimmed here in the same way as in ValidateConditionsPage, so an
                // events list that passed validation is parsed the same way.
                parser.AddEvents(edEvents.Text.Trim());
                parser.AddCategories(edCategory.Text.Trim());
                parser.AddSources(edSource.Text.Trim());
                parser.AddUsers(edUser.Text.Trim());
                parser.AddEventTypes(new EventTypes(lvEventTypes.Items[0].Checked, lvEventTypes.Items[1].Checked, lvEventTypes.Items[2].Checked, lvEventTypes.Items[3].Checked, lvEventTypes.Items[4].Checked));
                switch (cbBoxEvRefAdmin.SelectedIndex)
                {
                    case 0:
                        parser.AddEventRefersAdmin("");
                        break;
                    case 1:
                        parser.AddEventRefersAdmin("1");
                        break;
                    case 2:
                        parser.AddEventRefersAdmin("0");
                        break;
                }

                // add the custom filters
                parser.AddExtended(extendedFilters);

                // save the filters
                FiltersSettings.Filter newFilter = parser.GetFilter(Rule.Filter);
                // GetFilter receives the rule's current filter, and its result replaces that
                // filter.
                Rule.Filter = newFilter;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Failed to save the filtering conditions " + e.Message);
            }
        }

        #endregion

        #region Validation

        bool DWindowsRuleProperties_ValidateData()
        {
            // All checks must pass. Because of short-circuiting, the conditions check, with its
            // message boxes, is skipped when isValid is false or the logs check fails.
            if (isValid && ValidateLogsPage() && ValidateConditionsPage())
                return true;
            return false;
        }

        bool ValidateLogsPage()
        {
            // if (tabPage is loaded) or (only one rule selected). 
            if (SingleRule || (bool)logsCheckTreeView.Tag)
            {
                // With several rules and an untouched tree, the check is skipped, matching
                // SaveLogsPage, which then writes no logs.
                if (NoLogIsSelected())
                {
                    MsgBox.Show(Resources.NoLogSelected, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tabProperties.SelectedTab = tabPageLogs;
                    logsCheckTreeView.Focus();
                    return false;
                }
            }

            return true;
        }

        public bool ValidateConditionsPage()
        {
            //Validate the events list string
            if (SingleRule)
            {
                // The parser is used here only to test whether the events text parses; any
                // exception counts as an invalid list.
                WindowsEventsParser parser = new WindowsEventsParser();
                try
                {
                    parser.AddEvents(edEvents.Text.Trim());
                }
                catch
                {
                    MsgBox.Show(Resources.InvalidEventsList, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tabProperties.SelectedTab = tabPageConditions;
                    edEvents.Focus();
                    return false;
                }

                // Event types count as a filter only when some but not all are checked. Example:
                // two checked gives true; all five checked or none checked gives false.
                bool eventTypeChecked = false;
                bool allTypesAreChecked = true;
                foreach (ListViewItem item in lvEventTypes.Items)
                {
                    if (item.Checked)
                    {
                        eventTypeChecked = true;
                    }
                    else
                    {
                        allTypesAreChecked = false;
                    }
                }
                eventTypeChecked = eventTypeChecked && !allTypesAreChecked;

                // When no text field, effective type filter or extended filter is set and the
                // admin option is at index 0, the user is asked to confirm. Answering No returns
                // to the Conditions tab; Yes accepts the unfiltered rule. A non-zero admin index
                // skips the prompt because of short-circuiting.
                if ((edEvents.Text.Trim().Length == 0) && (edCategory.Text.Trim().Length == 0) &&
                    (edSource.Text.Trim().Length == 0) && (edUser.Text.Trim().Length == 0) && !eventTypeChecked)
                {
                    if (extendedFilters == null || extendedFilters.Count == 0)
                    {
                        if (cbBoxEvRefAdmin.SelectedIndex == 0 && MsgBox.Show(Resources.NoFiltersConfigured,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            tabProperties.SelectedTab = tabPageConditions;
                            edEvents.Focus();
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        bool NoLogIsSelected()
        {
            return logsCheckTreeView.CheckedLogsIds.Count == 0;
        }

        /// <summary>
        /// Returns the number of checked logs.
        /// </summary>
        /// <returns></returns>
        int GetSelectedCount()
        {
            return logsCheckTreeView.CheckedLogsIds.Count;
        }
        #endregion

        #region Logs

        /// <summary>
        /// Rased when the user changes theche status of the selected logs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void logsCheckTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Marks that the checked logs were touched, so save and validation apply them to all
            // rules. Since this also fires while the tree is being populated, LoadLogsPage resets
            // the flag afterwards.
            logsCheckTreeView.Tag = true;
            PropertiesChange(sender, null);
        }

        /// <summary>
        /// Loads the logs page after all the structure iformation is laready loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void logsCheckTreeView_AfterLoading(object sender, EventArgs e)
        {
            // The checked ids can only be applied once the tree has its structure, so loading the
            // Logs tab waits for this event instead of the page Load.
            LoadLogsPage();
        }

        #endregion

        #region Conditions

        /// <summary>
        /// Any conditions has changed.
        /// </summary>
        void ValueChanged(object sender, EventArgs e)
        {
            // Shared by all condition text boxes through their TextChanged events.
            IsDirty = true;
        }

        void lvEventTypes_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ValueChanged(sender, null);
        }

        /// <summary>
        /// Opens the advanced rules dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnAdvancedConditions_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current list; on any result other than OK, both the list
            // and the dirty state stay unchanged.
            DWinAdvancedConditions dlg = new DWinAdvancedConditions();
            dlg.ExtendedFilters = this.extendedFilters;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.extendedFilters = dlg.ExtendedFilters;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Adds a new Custom Log
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnAddCustom_Click(object sender, EventArgs e)
        {
            // Adds the log to both trees.
            LogTableInfo info = DNewCustomLog.AddLog();
            // A null result means no log was created, so no refresh, flag or audit entry follows.
            // The tree is refreshed so the new log can be checked at once.
            if (info != null)
            {
                // Refresh the logs selection helper class.
                logsCheckTreeView.RefreshTree();
                CustomLogAdded = true;

                // Audit
                Audit.LogInfoDB(AuditAreaType.Profiles_Direct,
                    String.Format(Resources.AuditCreateCustomLog, info.LogName));
            }
        }

        #endregion

        #region Help

        private void LoadHelpTopics()
        {
            // The topics file is read from DataFolder, while the help file path is built relative
            // to HomeFolder. Clearing XmlResolver stops the load from resolving external
            // resources. On any error the fields stay empty, so the next help request tries the
            // load again.
            GlobalConfig globalConfig = new GlobalConfig();
            string filePath = globalConfig.DataFolder + "\\" + @"toolcfg_helpTopics.xml";
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(filePath);
                this.helpFile = globalConfig.HomeFolder + this.GetHelpTopicValue(doc, "HelpFile");
                this.topicId = this.GetHelpTopicValue(doc, "EventsRefersAdminId");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

        private string GetHelpTopicValue(System.Xml.XmlDocument xmlDoc, string name)
        {
            // Reads the direct child of the HelpTopics root with the given name; a missing element
            // gives "".
            System.Xml.XmlNode xmlNode = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            return "";
        }

        private void LaunchHelp(string topicId)
        {
            bool isIdFormat = true;
            try
            {
                // A topic that parses as an integer opens by topic id. Anything else is passed as
                // a keyword, so "120" opens topic id 120 and a non-numeric value is looked up as a
                // keyword.
                Convert.ToInt32(topicId);
            }
            catch
            {
                isIdFormat = false;
            }

            if (isIdFormat == true)
                Help.ShowHelp(this, this.helpFile, HelpNavigator.TopicId, topicId);
            else
                Help.ShowHelp(this, this.helpFile, topicId);
        }


        private void OpenHelp()
        {
            // Any failure while loading or showing help is silently ignored, so the link never
            // shows an error.
            try
            {
                if (string.IsNullOrEmpty(helpFile))
                {
                    LoadHelpTopics();
                }

                LaunchHelp(topicId);
            }
            catch { }
        }

        private void cbBoxEvRefAdmin_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of the admin-reference option marks the page as modified.
            IsDirty = true;
        }

        private void lnkTellMeMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenHelp();
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns imageList, before the base cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the behaviour: the text boxes feed ValueChanged, the tree
        /// raises AfterLoading and AfterCheck, and Load, SaveData and ValidateData bind the page's
        /// handlers to the base page events. The SetChildIndex calls order the tabs before
        /// LoadTabPages rebuilds them at load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DWindowsRuleProperties));
            this.tabPageLogs = new System.Windows.Forms.TabPage();
            this.logsCheckTreeView = new CommonUtils.LogsCheckTreeView();
            this.btnAddCustom = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.propertyPageHeader4 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tabPageConditions = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.cbBoxEvRefAdmin = new System.Windows.Forms.ComboBox();
            this.lnkTellMeMore = new System.Windows.Forms.LinkLabel();
            this.edCategory = new System.Windows.Forms.TextBox();
            this.edSource = new System.Windows.Forms.TextBox();
            this.btnAdvancedConditions = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.edEvents = new System.Windows.Forms.TextBox();
            this.lvEventTypes = new System.Windows.Forms.ListView();
            this.lblEventType = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblCategory = new System.Windows.Forms.Label();
            this.edUser = new System.Windows.Forms.TextBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.propertyPageHeader5 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabProperties.SuspendLayout();
            this.tabPageLogs.SuspendLayout();
            this.tabPageConditions.SuspendLayout();
            this.SuspendLayout();

            // tabProperties
            this.tabProperties.Controls.Add(this.tabPageLogs);
            this.tabProperties.Controls.Add(this.tabPageConditions);
            this.tabProperties.Controls.SetChildIndex(this.tabPageThreshold, 0);
            this.tabProperties.Controls.SetChildIndex(this.tabPageAction, 0);
            this.tabProperties.Controls.SetChildIndex(this.tabPageGeneral, 0);
            this.tabProperties.Controls.SetChildIndex(this.tabPageConditions, 0);
            this.tabProperties.Controls.SetChildIndex(this.tabPageLogs, 0);

            // tabPageLogs
            this.tabPageLogs.Controls.Add(this.logsCheckTreeView);
            this.tabPageLogs.Controls.Add(this.btnAddCustom);
            this.tabPageLogs.Controls.Add(this.label3);
            this.tabPageLogs.Controls.Add(this.propertyPageHeader4);
            resources.ApplyResources(this.tabPageLogs, "tabPageLogs");
            this.tabPageLogs.Name = "tabPageLogs";
            this.tabPageLogs.UseVisualStyleBackColor = true;

            // logsCheckTreeView
            this.logsCheckTreeView.CheckedLogs = (List<string>)resources.GetObject("logsCheckTreeView.CheckedLogs");
            this.logsCheckTreeView.CheckedLogsIds = (List<Guid>)resources.GetObject("logsCheckTreeView.CheckedLogsIds");
            resources.ApplyResources(this.logsCheckTreeView, "logsCheckTreeView");
            this.logsCheckTreeView.Name = "logsCheckTreeView";
            this.logsCheckTreeView.ShowContextMenu = true;
            this.logsCheckTreeView.AfterLoading += new System.EventHandler(this.logsCheckTreeView_AfterLoading);
            this.logsCheckTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.logsCheckTreeView_AfterCheck);

            // btnAddCustom
            resources.ApplyResources(this.btnAddCustom, "btnAddCustom");
            this.btnAddCustom.Name = "btnAddCustom";
            this.btnAddCustom.UseVisualStyleBackColor = true;
            this.btnAddCustom.Click += new System.EventHandler(this.btnAddCustom_Click);

            // label3
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";

            // propertyPageHeader4
            resources.ApplyResources(this.propertyPageHeader4, "propertyPageHeader4");
            this.propertyPageHeader4.Image = Resources.profile32;
            this.propertyPageHeader4.Name = "propertyPageHeader4";
            this.propertyPageHeader4.TabStop = false;

            // imageList
            this.imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "EventLog16.ico");
            this.imageList.Images.SetKeyName(1, "Error.ico");
            this.imageList.Images.SetKeyName(2, "Warning.ico");
            this.imageList.Images.SetKeyName(3, "Information.ico");
            this.imageList.Images.SetKeyName(4, "SuccessAudit.ico");
            this.imageList.Images.SetKeyName(5, "FailureAudit.ico");

            // tabPageConditions
            this.tabPageConditions.Controls.Add(this.label6);
            this.tabPageConditions.Controls.Add(this.cbBoxEvRefAdmin);
            this.tabPageConditions.Controls.Add(this.lnkTellMeMore);
            this.tabPageConditions.Controls.Add(this.edCategory);
            this.tabPageConditions.Controls.Add(this.edSource);
            this.tabPageConditions.Controls.Add(this.btnAdvancedConditions);
            this.tabPageConditions.Controls.Add(this.label4);
            this.tabPageConditions.Controls.Add(this.edEvents);
            this.tabPageConditions.Controls.Add(this.lvEventTypes);
            this.tabPageConditions.Controls.Add(this.lblEventType);
            this.tabPageConditions.Controls.Add(this.lblUser);
            this.tabPageConditions.Controls.Add(this.lblCategory);
            this.tabPageConditions.Controls.Add(this.edUser);
            this.tabPageConditions.Controls.Add(this.lblSource);
            this.tabPageConditions.Controls.Add(this.propertyPageHeader5);
            resources.ApplyResources(this.tabPageConditions, "tabPageConditions");
            this.tabPageConditions.Name = "tabPageConditions";
            this.tabPageConditions.UseVisualStyleBackColor = true;

            // label6
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";

            // cbBoxEvRefAdmin
            this.cbBoxEvRefAdmin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBoxEvRefAdmin.FormattingEnabled = true;
            this.cbBoxEvRefAdmin.Items.AddRange(new object[] {
                resources.GetString("cbBoxEvRefAdmin.Items"),
                resources.GetString("cbBoxEvRefAdmin.Items1"),
                resources.GetString("cbBoxEvRefAdmin.Items2")});
            resources.ApplyResources(this.cbBoxEvRefAdmin, "cbBoxEvRefAdmin");
            this.cbBoxEvRefAdmin.Name = "cbBoxEvRefAdmin";
            this.cbBoxEvRefAdmin.SelectedIndexChanged += new System.EventHandler(this.cbBoxEvRefAdmin_SelectedIndexChanged);

            // lnkTellMeMore
            resources.ApplyResources(this.lnkTellMeMore, "lnkTellMeMore");
            this.lnkTellMeMore.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkTellMeMore.Name = "lnkTellMeMore";
            this.lnkTellMeMore.TabStop = true;
            this.lnkTellMeMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTellMeMore_LinkClicked);

            // edCategory
            resources.ApplyResources(this.edCategory, "edCategory");
            this.edCategory.Name = "edCategory";
            this.edCategory.TextChanged += new System.EventHandler(this.ValueChanged);

            // edSource
            resources.ApplyResources(this.edSource, "edSource");
            this.edSource.Name = "edSource";
            this.edSource.TextChanged += new System.EventHandler(this.ValueChanged);

            // btnAdvancedConditions
            resources.ApplyResources(this.btnAdvancedConditions, "btnAdvancedConditions");
            this.btnAdvancedConditions.Name = "btnAdvancedConditions";
            this.btnAdvancedConditions.UseVisualStyleBackColor = true;
            this.btnAdvancedConditions.Click += new System.EventHandler(this.btnAdvancedConditions_Click);

            // label4
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";

            // edEvents
            resources.ApplyResources(this.edEvents, "edEvents");
            this.edEvents.Name = "edEvents";
            this.edEvents.TextChanged += new System.EventHandler(this.ValueChanged);

            // lvEventTypes
            this.lvEventTypes.CheckBoxes = true;
            this.lvEventTypes.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                (System.Windows.Forms.ListViewItem)resources.GetObject("lvEventTypes.Items"),
                (System.Windows.Forms.ListViewItem)resources.GetObject("lvEventTypes.Items1"),
                (System.Windows.Forms.ListViewItem)resources.GetObject("lvEventTypes.Items2"),
                (System.Windows.Forms.ListViewItem)resources.GetObject("lvEventTypes.Items3"),
                (System.Windows.Forms.ListViewItem)resources.GetObject("lvEventTypes.Items4")});
            resources.ApplyResources(this.lvEventTypes, "lvEventTypes");
            this.lvEventTypes.Name = "lvEventTypes";
            this.lvEventTypes.SmallImageList = this.imageList;
            this.lvEventTypes.UseCompatibleStateImageBehavior = false;
            this.lvEventTypes.View = System.Windows.Forms.View.List;
            this.lvEventTypes.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvEventTypes_ItemChecked);

            // lblEventType
            resources.ApplyResources(this.lblEventType, "lblEventType");
            this.lblEventType.Name = "lblEventType";

            // lblUser
            resources.ApplyResources(this.lblUser, "lblUser");
            this.lblUser.Name = "lblUser";

            // lblCategory
            resources.ApplyResources(this.lblCategory, "lblCategory");
            this.lblCategory.Name = "lblCategory";

            // edUser
            resources.ApplyResources(this.edUser, "edUser");
            this.edUser.Name = "edUser";
            this.edUser.TextChanged += new System.EventHandler(this.ValueChanged);

            // lblSource
            resources.ApplyResources(this.lblSource, "lblSource");
            this.lblSource.Name = "lblSource";

            // propertyPageHeader5
            resources.ApplyResources(this.propertyPageHeader5, "propertyPageHeader5");
            this.propertyPageHeader5.Image = Resources.profile32;
            this.propertyPageHeader5.Name = "propertyPageHeader5";
            this.propertyPageHeader5.TabStop = false;

            // DWindowsRuleProperties
            resources.ApplyResources(this, "$this");
            this.Name = "DWindowsRuleProperties";
            this.Load += new System.EventHandler(this.DWindowsRuleProperties_Load);
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DWindowsRuleProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DWindowsRuleProperties_ValidateData);
            this.tabProperties.ResumeLayout(false);
            this.tabPageLogs.ResumeLayout(false);
            this.tabPageLogs.PerformLayout();
            this.tabPageConditions.ResumeLayout(false);
            this.tabPageConditions.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
