/*
 * Lets the user pick one of five log types, fill in that type's event parameters and list the
 * rules that match them, grouped as exact or partial matches. Choosing a log type swaps the
 * matching parameter control into pnlEventParameters and resizes pnlEvents to fit it. btnEvaluate
 * clears the list and calls Evaluate on the selected control, then reports counts read from
 * StrictMatchRules and PartialMatchRules, whose setters append rows to lvRules. Each row keeps its
 * RuleInfo in Tag, and the menu items, link labels and double-click use it to edit the rule, open
 * its rule set or view its actions. OnSelect checks two database tables before it enables
 * evaluation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CommonUtils.Panels;
using CalvaTro;
using CalvaTro.UI;
using CalvaTro.UI_Controls;
using ODBCModuleWrapper;
using RuleEvaluation.Controls;
using RuleEvaluation.Forms;
using selmcrmi;
using selmcrmi.RulesSettings;
using selmcrmi.ProfilesSettings;

namespace RuleEvaluation.Controls
{
    [Page]
    public partial class MainPage : PageControl
    {
        #region Private Variables

        MessageBoxForm messageBoxForm;

        /// <summary>
        /// Width for each of the three list columns, one text width plus a 10-pixel margin.
        /// UpdateListView only ever raises these values and copies them onto the columns.
        /// </summary>
        int ruleColumnWidth = 150;
        int ruleSetColumnWidth = 150;
        int ruleActionColumnWidth = 150;
        /// <summary>
        /// Assigning either list through its property also shows its rules in lvRules.
        /// </summary>
        private List<RuleInfo> partialMatchRules;
        private List<RuleInfo> strictMatchRules;

        /// <summary>
        /// Filled lazily by LoadHelpTopics on the first help click. A null helpTopicGeneral means
        /// the topics have not been loaded yet.
        /// </summary>
        private string helpFile;
        private string helpTopicGeneral;

        // Event Parameter controls
        private WindowsEventLogsControl welc;
        /// <summary>
        /// Each control's height as built, recorded before it is docked with Fill.
        /// ResizeEventsPanel needs the natural height because docking later makes Height follow the
        /// panel.
        /// </summary>
        private int windowsEventsPanelHeight;
        private W3CLogsControl w3clc;
        private int w3cLogsPanelHeight;
        private SyslogControl sc;
        private int syslogPanelHeight;
        private SnmpTrapsLogsControl snmptlc;
        private int snmpTrapsPanelHeight;
        private MicrosoftSqlServerAuditControl msqlsa;
        private int mssqlAuditPanelHeight;

        #endregion

        #region Constructor & Initialization

        /// <summary>
        /// InitializeComponent must run first, because InitializePage uses cbLogType and the list
        /// view it creates.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
            InitializePage();
        }

        /// <summary>
        /// Initialize all the variables needed.
        /// </summary>
        private void InitializePage()
        {
            messageBoxForm = new MessageBoxForm();

            // Windows Events Logs control
            welc = new WindowsEventLogsControl( this );
            // Read the height before Dock = Fill, since the docked control takes its size from the
            // panel it is placed in.
            windowsEventsPanelHeight = welc.Height;
            welc.Dock = DockStyle.Fill;

            // W3C Logs control
            w3clc = new W3CLogsControl( this );
            w3cLogsPanelHeight = w3clc.Height;
            w3clc.Dock = DockStyle.Fill;

            // Syslog control
            sc = new SyslogControl( this );
            syslogPanelHeight = sc.Height;
            sc.Dock = DockStyle.Fill;

            // SNMP Traps Logs control
            snmptlc = new SnmpTrapsLogsControl( this );
            snmpTrapsPanelHeight = snmptlc.Height;
            snmptlc.Dock = DockStyle.Fill;

            // Microsoft SQL Server Audit control
            msqlsa = new MicrosoftSqlServerAuditControl( this );
            mssqlAuditPanelHeight = msqlsa.Height;
            msqlsa.Dock = DockStyle.Fill;

            // Assigned through the properties so the setters run. With empty lists no rows are
            // added, but the column widths are still applied.
            PartialMatchRules = new List<RuleInfo>();
            StrictMatchRules = new List<RuleInfo>();

            // Setting the index raises cbLogType_SelectedIndexChanged, which places welc in the
            // panel and sizes pnlEvents. All five controls must therefore exist before this line.
            cbLogType.SelectedIndex = 0; // Windows Events Logs by default
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The setter replaces the list and appends its rules to the "Partial Matches" group. It
        /// does not remove rows that are already shown.
        /// </summary>
        public List<RuleInfo> PartialMatchRules
        {
            get { return partialMatchRules; }
            set
            {
                partialMatchRules = value;
                UpdateListView( partialMatchRules, true );
            }
        }

        /// <summary>
        /// The setter replaces the list and appends its rules to the "Exact Matches" group, leaving
        /// existing rows in place.
        /// </summary>
        public List<RuleInfo> StrictMatchRules
        {
            get { return strictMatchRules; }
            set
            {
                strictMatchRules = value;
                UpdateListView( strictMatchRules, false );
            }
        }
        #endregion

        #region Private Methods & Event Handlers

        /// <summary>
        /// Appends one row per rule: the rule name, "folder\rule set" and the action text. Each
        /// column grows to fit the widest text measured with the page font. partialMatch picks the
        /// group: index 1 is "Partial Matches" and index 0 is "Exact Matches", in the order the
        /// groups were added in InitializeComponent.
        /// </summary>
        private void UpdateListView(List<RuleInfo> rules, bool partialMatch)
        {
            try
            {
                // Needed to measure text, see inside "foreach"
                Graphics graphics = CreateGraphics();

                lvRules.BeginUpdate();
                foreach (RuleInfo rule in rules)
                {
                    // A rule whose profile or folder lookup throws stops the loop. Rows already
                    // added stay, and the finally block still applies the widths and EndUpdate.
                    ProfilesManager profilesManager = new ProfilesManager();
                    // The rule set comes from the rule's ProfileId, and its folder from the rule
                    // set's FolderId. Both names form the second column.
                    Profile ruleSetParent = profilesManager.GetProfileById( rule.ProfileId );
                    ProfileFolder ruleSetFolderParent = profilesManager.GetFolderById( ruleSetParent.FolderId );
                    string ruleActionText = string.Empty;
                    // No action profile means the event is ignored. A default profile is shown by
                    // a resource text instead of its name.
                    if(rule.ActionProfile == null)
                    {
                        ruleActionText = Properties.Resources.IgnoreThisEvent;
                    }
                    else
                    {
                        ruleActionText = rule.ActionProfile.IsDefaultProfile ? Properties.Resources.DefaultActionProfile : rule.ActionProfile.Name;
                    }
                    
                    // The sub-item order must match the column order: Rule, Rule set, Actions.
                    ListViewItem item = new ListViewItem( new[] { rule.Name, ruleSetFolderParent.Name + "\\" + ruleSetParent.Name, ruleActionText } );

                    // Resize the columns so all the information fits
                    if (ruleColumnWidth < (int)graphics.MeasureString(rule.Name, Font).Width)
                    {
                        // For example, a name measuring 180 px beats the current 150, so the width
                        // becomes 190. A later 170 px name leaves it at 190.
                        ruleColumnWidth = (int)graphics.MeasureString(rule.Name, Font).Width + 10;
                    }
                    if (ruleSetColumnWidth < (int)graphics.MeasureString(ruleSetFolderParent.Name + "\\" + ruleSetParent.Name, Font).Width)
                    {
                        ruleSetColumnWidth = (int)graphics.MeasureString(ruleSetFolderParent.Name + "\\" + ruleSetParent.Name, Font).Width + 10;
                    }
                    if (ruleActionColumnWidth < (int)graphics.MeasureString(ruleActionText, Font).Width)
                    {
                        ruleActionColumnWidth = (int)graphics.MeasureString(ruleActionText, Font).Width + 10;
                    }

                    // Save the RuleInfo information inside the Tag property
                    item.Tag = rule;

                    if (partialMatch)
                    {
                        item.Group = lvRules.Groups[1]; // Partial match rules
                    }
                    else
                    {
                        item.Group = lvRules.Groups[0]; // Exact match rules
                    }

                    lvRules.Items.Add( item );
                }
                graphics.Dispose();
            }
            catch (Exception exception1)
            {
                LANDETROLog.LogException( exception1 );
            }
            finally
            {
                // Runs even when a lookup throws, so the widths are applied and EndUpdate balances
                // the BeginUpdate above.
                lvRules.Columns[0].Width = ruleColumnWidth;
                lvRules.Columns[1].Width = ruleSetColumnWidth;
                lvRules.Columns[2].Width = ruleActionColumnWidth;
                lvRules.EndUpdate();
            }
        }

        /// <summary>
        /// Reads the text of the child element with the given name under the /HelpTopics root.
        /// Returns an empty string when there is no such element.
        /// </summary>
        private string GetHelpTopicValue(System.Xml.XmlDocument xmlDoc, string name)
        {
            System.Xml.XmlNode node = xmlDoc.SelectSingleNode( "/HelpTopics/" + name );
            if( node != null )
            {
                return node.InnerText;
            }
            return string.Empty;
        }

        /// <summary>
        /// The config file path is the data folder plus a resource-held relative path, and the help
        /// file path is the home folder plus the HelpFile value. On a load failure only the message
        /// is logged and both fields keep their values. A null helpTopicGeneral then makes the next
        /// help click try again.
        /// </summary>
        private void LoadHelpTopics()
        {
            GlobalConfig pathsConfig = new GlobalConfig();
            string xmlConfigFile = pathsConfig.DataFolder + Properties.Resources.ExtendedTagHelpConfigFilePath;
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            try
            {
                xmlDoc.Load( xmlConfigFile );
                helpFile = pathsConfig.HomeFolder + GetHelpTopicValue( xmlDoc, "HelpFile" );
                helpTopicGeneral = GetHelpTopicValue( xmlDoc, "VersionInfoTopicId" );
            }
            catch (Exception exception)
            {
                LANDETROLog.LogError( exception.Message );
            }
        }

        /// <summary>
        /// A numeric topic id opens the help file at that topic number. Any other string, such as
        /// an empty one that makes Convert.ToInt32 throw, is passed as a keyword. Convert.ToInt32
        /// returns 0 for null, so a null id takes the numeric branch.
        /// </summary>
        private void LaunchHelp(string topicId)
        {
            bool isInteger = true;
            try
            {
                Convert.ToInt32( topicId );
            }
            catch
            {
                isInteger = false;
            }

            if( isInteger )
            {
                Help.ShowHelp( this, helpFile, HelpNavigator.TopicId, topicId );
            }
            else
            {
                Help.ShowHelp( this, helpFile, topicId );
            }
        }

        /// <summary>
        /// Opens the rule editor through a framework request, then reloads the rule by its Id and
        /// rewrites only the Actions column of the selected row. This relies on the selected row
        /// still being the edited one, which holds for every caller here because each passes the
        /// selected row's Tag. The row's Tag keeps the RuleInfo it had before.
        /// </summary>
        private void EditRule(RuleInfo rule)
        {
            try
            {
                // First, remember the Id of the Rule, we must update its Action
                // inside the list view.
                Guid editingRuleId = rule.Id;
                // Open the Edit Rule Window
                Framework.SendRequest("idRuleEvaluation", "idProfiles", "editrule", false, rule);
                // After that, we need to retrieve the new values from the database by
                // searching the same Id that we've saved before.
                RulesManager rulesManager = new RulesManager();
                // The reload picks up an action profile changed in the editor, which the RuleInfo
                // passed in may not show.
                RuleInfo dbRule = rulesManager.GetRuleById( editingRuleId );
                // And then assign the Action to the list view.
                ActionProfile ap = dbRule.ActionProfile;
                string ruleActionText = string.Empty;

                if (ap == null)
                {
                    ruleActionText = Properties.Resources.IgnoreThisEvent;
                }
                else
                {
                    if (ap.IsDefaultProfile)
                    {
                        ruleActionText = Properties.Resources.DefaultActionProfile;
                    }
                    else
                    {
                        ruleActionText = ap.Name;
                    }
                }

                // Sub-item 2 is the Actions column.
                lvRules.SelectedItems[0].SubItems[2].Text = ruleActionText;
            }
            catch (System.Exception exception)
            {
                LANDETROLog.LogException( exception );
            }
        }

        /// <summary>
        /// Asks the profiles module to select this rule within its rule set.
        /// </summary>
        private void GoToRuleSet(RuleInfo rule)
        {
            try
            {
                // Go to the Profile of the selected rule
                Framework.SendRequest("idRuleEvaluation", "idProfiles", "selectrule", true, rule);
            }
            catch (System.Exception exception)
            {
                LANDETROLog.LogException( exception );
            }
        }

        private void ResizeEventsPanel()
        {
            // Resize the Event Parameters Panel to fit the selected control
            int navControlHeight = 0;
            // The space left in the page once the log-type, actions and help panels are placed.
            // For example, 600 - 64 - 80 - 80 = 376 at the designer sizes.
            int availableSpace = Height - pnlLogType.Height - pnlActions.Height - pnlHelp.Height;

            // Each case adds a fixed 72 pixels to the selected control's natural height and caps
            // the result at the space left. With 376 available, a 400 px control asks for 472 and
            // gets 376; pnlEvents has AutoScroll set, so its content can scroll. An index outside
            // 0 to 4 leaves the height unchanged.
            switch (cbLogType.SelectedIndex)
            {
                case 0:
                    navControlHeight = windowsEventsPanelHeight + 72;
                    if (navControlHeight > availableSpace)
                    {
                        navControlHeight = availableSpace;
                    }
                    pnlEvents.Height = navControlHeight;
                    break;
                case 1:
                    navControlHeight = w3cLogsPanelHeight + 72;
                    if (navControlHeight > availableSpace)
                    {
                        navControlHeight = availableSpace;
                    }
                    pnlEvents.Height = navControlHeight;
                    break;
                case 2:
                    navControlHeight = syslogPanelHeight + 72;
                    if (navControlHeight > availableSpace)
                    {
                        navControlHeight = availableSpace;
                    }
                    pnlEvents.Height = navControlHeight;
                    break;
                case 3:
                    navControlHeight = snmpTrapsPanelHeight + 72;
                    if (navControlHeight > availableSpace)
                    {
                        navControlHeight = availableSpace;
                    }
                    pnlEvents.Height = navControlHeight;
                    break;
                case 4:
                    navControlHeight = mssqlAuditPanelHeight + 72;
                    if( navControlHeight > availableSpace )
                    {
                        navControlHeight = availableSpace;
                    }
                    pnlEvents.Height = navControlHeight;
                    break;
            }
        }

        /// <summary>
        /// Shows the rule's actions in a modal dialog. The using block disposes the form when it
        /// closes.
        /// </summary>
        private void ViewRuleActions(RuleInfo rule)
        {
            using (RuleActionsForm ruleActionsForm = new RuleActionsForm(rule))
            {
                ruleActionsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Returns true when the table has no rows, and also when the name is rejected or the
        /// database cannot be read. At most 10000 rows are fetched and counted, and any row at all
        /// makes the result false.
        /// </summary>
        private bool IsTableEmpty(string tableName)
        {
            // Only plain identifiers may be used as table names
            if (string.IsNullOrEmpty(tableName) || !System.Text.RegularExpressions.Regex.IsMatch(tableName, "^[A-Za-z0-9_]+$"))
            {
                // The name is formatted straight into the SQL text, so only plain identifiers get
                // that far.
                return true;
            }

            int count = 0;
            try
            {
                // When the connection does not come up, count stays 0 and the table is reported as
                // empty.
                DBAccessWr databaseAccessWrapper = new DBAccessWr();
                databaseAccessWrapper.Connect();
                if (databaseAccessWrapper.IsConnected())
                {
                    ODBCRecordSetWr databaseRecordSetWrapper = databaseAccessWrapper.CreateRecordSet( String.Format("SELECT * FROM {0}", tableName) );
                    ODBCRowSetWr databaseRowSetWrapper = databaseRecordSetWrapper.CreateRowSet();
                    databaseRecordSetWrapper.Fetch(databaseRowSetWrapper, 0, 10000);
                    count = databaseRowSetWrapper.RowCount();
                }
                databaseAccessWrapper.Disconnect();
            }
            catch (Exception exception)
            {
                LANDETROLog.LogException( exception );
                return true;
            }
            return count == 0;
        }

        /// <summary>
        /// Keeps exactly one parameter control in pnlEventParameters: Clear removes the previous
        /// one before the new one is added. The icon beside "Matching Rules" changes to match the
        /// log type. The indexes follow the order of the combo box items set in
        /// InitializeComponent.
        /// </summary>
        private void cbLogType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxEx cb = sender as ComboBoxEx;
            switch (cb.SelectedIndex)
            {
                case 0: // Windows Events Logs
                    pnlEventParameters.Controls.Clear();
                    pnlEventParameters.Controls.Add( welc );
                    pbMathingRules.Image = Properties.Resources.SearchWindowsItems;
                    break;
                case 1: // W3C Logs
                    pnlEventParameters.Controls.Clear();
                    pnlEventParameters.Controls.Add( w3clc );
                    pbMathingRules.Image = Properties.Resources.SearchW3CItems;
                    break;
                case 2: // Syslog
                    pnlEventParameters.Controls.Clear();
                    pnlEventParameters.Controls.Add( sc );
                    pbMathingRules.Image = Properties.Resources.SearchSyslogItems;
                    break;
                case 3: // SNMP Traps Logs
                    pnlEventParameters.Controls.Clear();
                    pnlEventParameters.Controls.Add( snmptlc );
                    pbMathingRules.Image = Properties.Resources.SearchSnmpItems;
                    break;
                case 4: // Microsoft SQL Server Audit
                    pnlEventParameters.Controls.Clear();
                    pnlEventParameters.Controls.Add( msqlsa );
                    pbMathingRules.Image = Properties.Resources.SearchSqlItems;
                    break;
            }
            // Runs after the swap, so the height fits the newly selected control.
            ResizeEventsPanel();
        }

        private void editRuleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvRules.SelectedItems.Count > 0)
            {
                // Tag holds the RuleInfo stored by UpdateListView.
                RuleInfo rule = lvRules.SelectedItems[0].Tag as RuleInfo;
                EditRule(rule);
            }
        }

        private void goToTheRuleSetOfTheSelectedRuleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvRules.SelectedItems.Count > 0)
            {
                RuleInfo rule = lvRules.SelectedItems[0].Tag as RuleInfo;
                GoToRuleSet(rule);
            }
        }

        /// <summary>
        /// Stops the context menu from opening with no selected row, so its items always have a
        /// rule to act on.
        /// </summary>
        private void cmRules_Opening(object sender, CancelEventArgs e)
        {
            if (lvRules.SelectedIndices.Count == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Asks the computers module to select "initWizard".
        /// </summary>
        private void pnlHeader_ShowQLConsoleClick(object sender, EventArgs e)
        {
            try
            {
                Framework.SendRequest("idRuleEvaluation", "idComputers", "select", false, "initWizard");
            }
            catch (Exception exception1)
            {
                LANDETROLog.LogException( exception1 );
            }
        }

        private void pnlHeader_ShowHelpClick(object sender, EventArgs e)
        {
            try
            {
                // Help topics are loaded on first use and retried while loading has not set them.
                if( helpTopicGeneral == null )
                {
                    LoadHelpTopics();
                }
                LaunchHelp( helpTopicGeneral );
            }
            catch (Exception exception1)
            {
                LANDETROLog.LogException( exception1 );
            }
        }

        private void alEditRule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (lvRules.SelectedItems.Count > 0)
            {
                RuleInfo rule = lvRules.SelectedItems[0].Tag as RuleInfo;
                EditRule(rule);
            }
        }

        private void alGoToRuleSet_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (lvRules.SelectedItems.Count > 0)
            {
                RuleInfo rule = lvRules.SelectedItems[0].Tag as RuleInfo;
                GoToRuleSet( rule );
            }
        }

        /// <summary>
        /// The three action links are enabled only while a row is selected. MultiSelect is off, so
        /// at most one row is selected.
        /// </summary>
        private void lvRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvRules.SelectedIndices.Count == 0)
            {
                alEditRule.Enabled = false;
                alGoToRuleSet.Enabled = false;
                alViewRuleActions.Enabled = false;
            }
            else
            {
                alEditRule.Enabled = true;
                alGoToRuleSet.Enabled = true;
                alViewRuleActions.Enabled = true;
            }
        }

        private void btnEvaluate_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the previous results and sets each visible column back to 150 px. The
                // width fields are not reset here, so the next UpdateListView applies the largest
                // widths reached so far.
                lvRules.Items.Clear();
                for (int i = 0; i < lvRules.Columns.Count; i++)
                {
                    lvRules.Columns[i].Width = 150;
                }

                // Evaluate depending on the log type selected
                switch (cbLogType.SelectedIndex)
                {
                    case 0: // Windows Events Logs
                        welc.Evaluate();
                        break;
                    case 1: // W3C Logs
                        w3clc.Evaluate();
                        break;
                    case 2: // Syslog
                        sc.Evaluate();
                        break;
                    case 3: // SNMP Traps Logs
                        snmptlc.Evaluate();
                        break;
                    case 4: // Microsoft SQL Server Audit
                        msqlsa.Evaluate();
                        break;
                }

                // Show info about the matches
                try
                {
                    // The counts come from the two match-list properties after Evaluate. For
                    // example, 1 exact and 3 partial gives "1 exact match and 3 partial matches
                    // found."
                    string fullMathTxt = StrictMatchRules.Count == 1 ? "match" : "matches";
                    string partialMatchTxt = PartialMatchRules.Count == 1 ? "match" : "matches";
                    Framework.SetStatusBar(string.Format( "{0} exact {1} and {2} partial {3} found.", StrictMatchRules.Count, fullMathTxt, PartialMatchRules.Count, partialMatchTxt ), -1, false);
                }
                catch (System.Exception exception)
                {
                    LANDETROLog.LogException( exception );
                }
            }
            catch (System.Exception exception)
            {
                LANDETROLog.LogException( exception );
            }
        }

        private void lvRules_DoubleClick(object sender, EventArgs e)
        {
            if (lvRules.SelectedItems.Count > 0)
            {
                RuleInfo rule = lvRules.SelectedItems[0].Tag as RuleInfo;
                EditRule( rule );
            }
        }

        private void MainPage_Resize(object sender, EventArgs e)
        {
            ResizeEventsPanel();
        }

        private void alViewRuleActions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (lvRules.SelectedItems.Count > 0)
            {
                RuleInfo rule = lvRules.SelectedItems[0].Tag as RuleInfo;
                ViewRuleActions( rule );
            }
        }

        private void viewRuleActionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvRules.SelectedItems.Count > 0)
            {
                RuleInfo rule = lvRules.SelectedItems[0].Tag as RuleInfo;
                ViewRuleActions( rule );
            }
        }

        /// <summary>
        /// Click handler for the bottom note shown by OnSelect. It opens the database configuration
        /// properties, then shows the note again with empty text and no click handler.
        /// </summary>
        private void OnBottomNoteClick(object sender, EventArgs e)
        {
            try
            {
                // Open "Computers\Database Configuration"
                Framework.SendRequest("idPlugin", "idConfigDatabase", "select", true, "properties");
                Framework.ShowBottomNoteBar(string.Empty, BottomNoteType.Warning, null);
            }
            catch (Exception exception1)
            {
                LANDETROLog.LogException( exception1 );
            }
        }

        #endregion

        #region Public Event Handlers

        /// <summary>
        /// Runs every time the page is selected, so the database check repeats on each visit.
        /// Evaluation stays off while either extended-tag table is empty or unreadable. Otherwise
        /// the Windows and W3C controls are updated until their ExtendedTagsProcessed flags are
        /// set. If either is still not processed, an error note is shown and the whole page is
        /// disabled.
        /// </summary>
        public override void OnSelect()
        {
            base.OnSelect();
            cbLogType.Select();
            // Check if the required tables in the database are filled
            if (IsTableEmpty("tags") || IsTableEmpty("w3celf_extra_fields"))
            {
                // Warn the user that the extended tags could not be read
                try
                {
                    Framework.ShowBottomNoteBar( Properties.Resources.CouldNotReadExtendedTagsFromDatabase, BottomNoteType.Warning, OnBottomNoteClick );
                }
                catch (Exception exception1)
                {
                    LANDETROLog.LogException( exception1 );
                }
                // The warning note offers OnBottomNoteClick as its click handler.
                btnEvaluate.Enabled = false;
            }
            else
            {
                // Each control is updated only while its flag is still unset, so the update runs
                // again on later visits until it succeeds.
                if ( !welc.ExtendedTagsProcessed )
                {
                    welc.UpdateControl();
                }
                if ( !w3clc.ExtendedTagsProcessed )
                {
                    w3clc.UpdateControl();
                }

                // & on two bools evaluates both sides and gives the same result as &&.
                if ( welc.ExtendedTagsProcessed & w3clc.ExtendedTagsProcessed )
                {
                    btnEvaluate.Enabled = true;
                }
                else
                {
                    try
                    {
                        Framework.ShowBottomNoteBar(Properties.Resources.FailedToInitializeControl, BottomNoteType.ErrorMessage, null);
                        this.Enabled = false;
                    }
                    catch (Exception exception1)
                    {
                        LANDETROLog.LogException( exception1 );
                    }
                }
            }
        }
        #endregion
    }
}
