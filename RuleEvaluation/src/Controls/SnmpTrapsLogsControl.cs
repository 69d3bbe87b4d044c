/*
 * Lets the user describe an SNMP trap by OID, date, time, source computer, community string,
 * version and extended tags, then finds which rules would match it. Evaluate reads the inputs and
 * calls SearchSnmpTrapsEvents, which builds two rows of the snmp_traps table: a partial-match row
 * holding only the fields the user filled in, and a strict-match row holding every field. A
 * BackgroundWorker runs worker_DoWork to test each rule of the SnmpTraps profile folders against
 * both rows, while a modal WaitForm blocks the UI. worker_RunWorkerCompleted hands both result
 * lists to the MainPage and closes the wait form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using selmcrmi.FiltersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using ODBCModuleWrapper;
using FilterModuleWrapper;
using Logger;
using RuleEvaluation.Helpers;
using RuleEvaluation.Forms;
using RuleEvaluation.Properties;

namespace RuleEvaluation.Controls
{
    public class SnmpTrapsLogsControl : UserControl
    {
        /// <summary>
        /// Receives the two result lists when the background search completes.
        /// </summary>
        MainPage mainPage;
        /// <summary>
        /// Rules whose filter matches the partial-match row; cleared and refilled on the worker
        /// thread for each search.
        /// </summary>
        List<RuleInfo> partialMatchRules;
        List<RuleInfo> strictMatchRules;
        /// <summary>
        /// Shared between SearchSnmpTrapsEvents, which opens it modally, and
        /// worker_RunWorkerCompleted, which closes it.
        /// </summary>
        WaitForm waitForm;

        System.ComponentModel.IContainer components = null;

        public SnmpTrapsLogsControl(MainPage mainPage)
        {
            InitializeComponent();
            this.mainPage = mainPage;
            InitializeControl();
        }

        #region Control
        DateTimePicker dtpSnmpTime;
        DateTimePicker dtpSnmpDate;
        TextBox tbSnmpSNMPVersion;
        Label lblSnmpSNMPVersionPrompt;
        TextBox tbSnmpCommunityString;
        Label lblSnmpCommunityStringPrompt;
        TextBox tbSnmpSourceComputer;
        Label lblSnmpSourceComputerPrompt;
        Label lblSnmpTimePrompt;
        Label lblSnmpDatePrompt;
        TextBox tbSnmpTrapOid;
        Label lblSnmpTrapOidPrompt;
        ExtendedTagsControl extendedTagsControl1;
        TableLayoutPanel tableLayoutPanel1;
        #endregion

        private void InitializeControl()
        {
            partialMatchRules = new List<RuleInfo>();
            strictMatchRules = new List<RuleInfo>();
        }

        /// <summary>
        /// A version that does not parse as an integer becomes -1, which SearchSnmpTrapsEvents
        /// reads as "not given": "2" gives 2, while "v2" or an empty box gives -1.
        /// </summary>
        public void Evaluate()
        {
            int snmpVersion = -1;
            if (!int.TryParse(this.tbSnmpSNMPVersion.Text, out snmpVersion))
            {
                snmpVersion = -1;
            }

            SearchSnmpTrapsEvents(this.tbSnmpTrapOid.Text, this.dtpSnmpDate.Value, this.dtpSnmpTime.Value,
                this.tbSnmpSourceComputer.Text, this.tbSnmpCommunityString.Text, snmpVersion);
        }

        public void SearchSnmpTrapsEvents(string trapOid, DateTime date, DateTime time, string sourceComputer, string communityString, int snmpVersion)
        {
            try
            {
                DBAccessWr dbAccess = new DBAccessWr();
                dbAccess.Connect();
                // If the connection fails, nothing is searched, no wait form appears and the
                // MainPage lists stay as they were.
                if (dbAccess.IsConnected())
                {
                    // The record set is used only to create rows with the snmp_traps columns; no
                    // data is read from it.
                    ODBCRecordSetWr recordSet = dbAccess.CreateRecordSet(string.Format("SELECT * FROM {0}", "snmp_traps"));
                    ODBCRowSetWr rowSet = recordSet.CreateRowSet();
                    ODBCRowWr row1 = rowSet.AddRow();
                    ODBCRowWr row2 = rowSet.AddRow();

                    // Each optional field goes into the partial row only when non-empty, so unset
                    // columns stay out of the partial comparison. The strict row always gets the
                    // value, even an empty string.
                    if (trapOid.Length > 0)
                        row1.SetStringField(trapOid, "TRAP_OID");
                    row2.SetStringField(trapOid, "TRAP_OID");

                    // Date and time are always set on both rows, so both comparisons include them.
                    row1.SetDateField(date, "DATE");
                    row2.SetDateField(date, "DATE");
                    row1.SetTimeField(time, "TIME");
                    row2.SetTimeField(time, "TIME");

                    if (sourceComputer.Length > 0)
                        row1.SetStringField(sourceComputer, "SOURCE_COMPUTER");
                    row2.SetStringField(sourceComputer, "SOURCE_COMPUTER");

                    if (communityString.Length > 0)
                        row1.SetStringField(communityString, "COMMUNITY_STRING");
                    row2.SetStringField(communityString, "COMMUNITY_STRING");

                    // The version column is set by index, not by name; -1 leaves it out of the
                    // partial row but still reaches the strict row.
                    if (snmpVersion != -1)
                        row1.SetIntField(snmpVersion, row1.ColNameToIndex("SNMP_VERSION"));
                    row2.SetIntField(snmpVersion, row1.ColNameToIndex("SNMP_VERSION"));

                    // Each extended tag is written as @id@value~id~; for example, tag 5 with value
                    // x gives "@5@x~5~". Pairs follow one another with no separator.
                    StringBuilder trapData = new StringBuilder();
                    foreach (KeyValuePair<ExtendedTagItem, string> pair in extendedTagsControl1.ExtendedTags)
                    {
                        trapData.Append('@');
                        trapData.Append(pair.Key.TagID);
                        trapData.Append('@');
                        trapData.Append(pair.Value);
                        trapData.Append('~');
                        trapData.Append(pair.Key.TagID);
                        trapData.Append('~');
                    }
                    string trapDataStr = trapData.ToString();
                    if (trapDataStr.Length > 0)
                        row1.SetStringField(trapDataStr, "TRAP_DATA");
                    row2.SetStringField(trapDataStr, "TRAP_DATA");

                    // When called from the UI thread, the completion handler is posted back to
                    // that thread, so it can run only once ShowDialog pumps messages and waitForm
                    // is already assigned.
                    using (BackgroundWorker bw = new BackgroundWorker())
                    {
                        bw.WorkerSupportsCancellation = true;
                        bw.DoWork += new DoWorkEventHandler(worker_DoWork);
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                        bw.RunWorkerAsync(new WorkerArgument()
                            {
                                ProfileType = ProfileType.SnmpTraps,
                                PartialMatchRow = row1,
                                StrictMatchRow = row2
                            });
                        waitForm = new WaitForm(bw);
                        waitForm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the rows or starting the search is logged with its
                // message and not rethrown.
                LANDETROLog.LogInfo(Resources.FailedReadingRegistryEntry, ex.Message);
            }
        }

        /// <summary>
        /// Runs on the worker thread. It fills the shared lists that worker_RunWorkerCompleted
        /// hands to the MainPage.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker bw = sender as BackgroundWorker;
                WorkerArgument argument = e.Argument as WorkerArgument;

                ProfilesManager profilesManager = new ProfilesManager();
                RulesManager rulesManager = new RulesManager();

                Filter filter = new Filter();
                // One evaluator is reused for every rule; InitFilter swaps in each rule's filter
                // before the two IsMatch calls.
                FilterWr filterEvaluator = new FilterWr();
                filterEvaluator.CreateNewFilter();

                partialMatchRules.Clear();
                strictMatchRules.Clear();

                List<ProfileFolder> profileFolders = profilesManager.GetProfileFolders();
                foreach (ProfileFolder folder in profileFolders)
                {
                    // Only folders whose type equals the requested profile type are searched, here
                    // SnmpTraps.
                    if (folder.Type == argument.ProfileType)
                    {
                        List<Profile> profiles = profilesManager.GetProfiles(folder.Id);
                        foreach (Profile profile in profiles)
                        {
                            List<RuleInfo> rules = rulesManager.GetRulesForProfile(profile.Id);
                            foreach (RuleInfo rule in rules)
                            {
                                // Rules whose ProfileId differs from the profile are skipped, but
                                // the cancellation check below still runs for them.
                                if (rule.ProfileId == profile.Id)
                                {
                                    filter = rule.Filter;
                                    filterEvaluator.InitFilter(filter);
                                    if (filterEvaluator.IsMatch(argument.PartialMatchRow))
                                    {
                                        partialMatchRules.Add(rule);
                                    }
                                    if (filterEvaluator.IsMatch(argument.StrictMatchRow))
                                    {
                                        strictMatchRules.Add(rule);
                                    }
                                }

                                // Cancellation is checked after each rule; both lists are emptied
                                // so the MainPage receives no partial result.
                                if (bw.CancellationPending)
                                {
                                    this.partialMatchRules.Clear();
                                    this.strictMatchRules.Clear();
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // An exception is logged, and the lists keep whatever was added before it, which
                // the completion handler still passes on.
                LANDETROLog.LogException(ex);
            }
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            mainPage.StrictMatchRules = strictMatchRules;
            mainPage.PartialMatchRules = partialMatchRules;
            // The Tag set to true lets the WaitForm tell completion apart from other ways it
            // closes.
            waitForm.Tag = true;
            waitForm.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a four-column table with prompts in columns 0 and 2 and inputs in columns 1 and
        /// 3, with the extended-tags editor spanning the whole bottom row.
        /// </summary>
        private void InitializeComponent()
        {
            this.dtpSnmpTime = new System.Windows.Forms.DateTimePicker();
            this.dtpSnmpDate = new System.Windows.Forms.DateTimePicker();
            this.tbSnmpSNMPVersion = new System.Windows.Forms.TextBox();
            this.lblSnmpSNMPVersionPrompt = new System.Windows.Forms.Label();
            this.tbSnmpCommunityString = new System.Windows.Forms.TextBox();
            this.lblSnmpCommunityStringPrompt = new System.Windows.Forms.Label();
            this.tbSnmpSourceComputer = new System.Windows.Forms.TextBox();
            this.lblSnmpSourceComputerPrompt = new System.Windows.Forms.Label();
            this.lblSnmpTimePrompt = new System.Windows.Forms.Label();
            this.lblSnmpDatePrompt = new System.Windows.Forms.Label();
            this.tbSnmpTrapOid = new System.Windows.Forms.TextBox();
            this.lblSnmpTrapOidPrompt = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.extendedTagsControl1 = new RuleEvaluation.Controls.ExtendedTagsControl(selmcrmi.RulesSettings.RuleType.Snmp);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtpSnmpTime
            // 
            this.dtpSnmpTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtpSnmpTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpSnmpTime.Location = new System.Drawing.Point(281, 29);
            this.dtpSnmpTime.Name = "dtpSnmpTime";
            this.dtpSnmpTime.ShowUpDown = true;
            this.dtpSnmpTime.Size = new System.Drawing.Size(91, 20);
            this.dtpSnmpTime.TabIndex = 7;
            // 
            // dtpSnmpDate
            // 
            this.dtpSnmpDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtpSnmpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpSnmpDate.Location = new System.Drawing.Point(87, 29);
            this.dtpSnmpDate.Name = "dtpSnmpDate";
            this.dtpSnmpDate.Size = new System.Drawing.Size(91, 20);
            this.dtpSnmpDate.TabIndex = 5;
            // 
            // tbSnmpSNMPVersion
            // 
            this.tbSnmpSNMPVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSnmpSNMPVersion.Location = new System.Drawing.Point(87, 55);
            this.tbSnmpSNMPVersion.Name = "tbSnmpSNMPVersion";
            this.tbSnmpSNMPVersion.Size = new System.Drawing.Size(91, 20);
            this.tbSnmpSNMPVersion.TabIndex = 9;
            // 
            // lblSnmpSNMPVersionPrompt
            // 
            this.lblSnmpSNMPVersionPrompt.AutoSize = true;
            this.lblSnmpSNMPVersionPrompt.Location = new System.Drawing.Point(3, 52);
            this.lblSnmpSNMPVersionPrompt.Name = "lblSnmpSNMPVersionPrompt";
            this.lblSnmpSNMPVersionPrompt.Size = new System.Drawing.Size(78, 13);
            this.lblSnmpSNMPVersionPrompt.TabIndex = 8;
            this.lblSnmpSNMPVersionPrompt.Text = "SNMP version:";
            // 
            // tbSnmpCommunityString
            // 
            this.tbSnmpCommunityString.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSnmpCommunityString.Location = new System.Drawing.Point(281, 55);
            this.tbSnmpCommunityString.Name = "tbSnmpCommunityString";
            this.tbSnmpCommunityString.Size = new System.Drawing.Size(91, 20);
            this.tbSnmpCommunityString.TabIndex = 11;
            // 
            // lblSnmpCommunityStringPrompt
            // 
            this.lblSnmpCommunityStringPrompt.AutoSize = true;
            this.lblSnmpCommunityStringPrompt.Location = new System.Drawing.Point(184, 52);
            this.lblSnmpCommunityStringPrompt.Name = "lblSnmpCommunityStringPrompt";
            this.lblSnmpCommunityStringPrompt.Size = new System.Drawing.Size(89, 13);
            this.lblSnmpCommunityStringPrompt.TabIndex = 10;
            this.lblSnmpCommunityStringPrompt.Text = "Community string:";
            // 
            // tbSnmpSourceComputer
            // 
            this.tbSnmpSourceComputer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSnmpSourceComputer.Location = new System.Drawing.Point(281, 3);
            this.tbSnmpSourceComputer.Name = "tbSnmpSourceComputer";
            this.tbSnmpSourceComputer.Size = new System.Drawing.Size(91, 20);
            this.tbSnmpSourceComputer.TabIndex = 3;
            // 
            // lblSnmpSourceComputerPrompt
            // 
            this.lblSnmpSourceComputerPrompt.AutoSize = true;
            this.lblSnmpSourceComputerPrompt.Location = new System.Drawing.Point(184, 0);
            this.lblSnmpSourceComputerPrompt.Name = "lblSnmpSourceComputerPrompt";
            this.lblSnmpSourceComputerPrompt.Size = new System.Drawing.Size(91, 13);
            this.lblSnmpSourceComputerPrompt.TabIndex = 2;
            this.lblSnmpSourceComputerPrompt.Text = "Source computer:";
            // 
            // lblSnmpTimePrompt
            // 
            this.lblSnmpTimePrompt.AutoSize = true;
            this.lblSnmpTimePrompt.Location = new System.Drawing.Point(184, 26);
            this.lblSnmpTimePrompt.Name = "lblSnmpTimePrompt";
            this.lblSnmpTimePrompt.Size = new System.Drawing.Size(33, 13);
            this.lblSnmpTimePrompt.TabIndex = 6;
            this.lblSnmpTimePrompt.Text = "Time:";
            // 
            // lblSnmpDatePrompt
            // 
            this.lblSnmpDatePrompt.AutoSize = true;
            this.lblSnmpDatePrompt.Location = new System.Drawing.Point(3, 26);
            this.lblSnmpDatePrompt.Name = "lblSnmpDatePrompt";
            this.lblSnmpDatePrompt.Size = new System.Drawing.Size(33, 13);
            this.lblSnmpDatePrompt.TabIndex = 4;
            this.lblSnmpDatePrompt.Text = "Date:";
            // 
            // tbSnmpTrapOid
            // 
            this.tbSnmpTrapOid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSnmpTrapOid.Location = new System.Drawing.Point(87, 3);
            this.tbSnmpTrapOid.Name = "tbSnmpTrapOid";
            this.tbSnmpTrapOid.Size = new System.Drawing.Size(91, 20);
            this.tbSnmpTrapOid.TabIndex = 1;
            // 
            // lblSnmpTrapOidPrompt
            // 
            this.lblSnmpTrapOidPrompt.AutoSize = true;
            this.lblSnmpTrapOidPrompt.Location = new System.Drawing.Point(3, 0);
            this.lblSnmpTrapOidPrompt.Name = "lblSnmpTrapOidPrompt";
            this.lblSnmpTrapOidPrompt.Size = new System.Drawing.Size(54, 13);
            this.lblSnmpTrapOidPrompt.TabIndex = 0;
            this.lblSnmpTrapOidPrompt.Text = "Trap OID:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.extendedTagsControl1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbSnmpCommunityString, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.dtpSnmpTime, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSnmpSNMPVersionPrompt, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbSnmpSNMPVersion, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbSnmpSourceComputer, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSnmpCommunityStringPrompt, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.dtpSnmpDate, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSnmpDatePrompt, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSnmpTimePrompt, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSnmpSourceComputerPrompt, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSnmpTrapOidPrompt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbSnmpTrapOid, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(375, 190);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // extendedTagsControl1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.extendedTagsControl1, 4);
            this.extendedTagsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedTagsControl1.ExtendedTags = null;
            this.extendedTagsControl1.ExtendedTagsProcessed = false;
            this.extendedTagsControl1.Location = new System.Drawing.Point(3, 81);
            this.extendedTagsControl1.Name = "extendedTagsControl1";
            this.extendedTagsControl1.Size = new System.Drawing.Size(369, 106);
            this.extendedTagsControl1.TabIndex = 12;
            // 
            // SnmpTrapsLogsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SnmpTrapsLogsControl";
            this.Size = new System.Drawing.Size(375, 190);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
