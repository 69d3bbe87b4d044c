/*
 * Collects the fields of one W3C log entry from the form and finds which stored rules match it,
 * handing the results to the main page. Evaluate reads the inputs and passes them to
 * SearchW3CEvents. That method fills two rows: a partial row holding only the fields the user
 * filled in, and a strict row holding every field. It then runs worker_DoWork on a
 * BackgroundWorker while a modal WaitForm blocks the UI. The worker fills the two shared rule
 * lists, and worker_RunWorkerCompleted publishes them to the main page and closes the wait form.
 */
namespace RuleEvaluation.Controls
{
    using selmcrmi.ProfilesSettings;
    using selmcrmi.RulesSettings;
    using selmcrmi.FiltersSettings;
    using FilterModuleWrapper;
    using RuleEvaluation.Forms;
    using RuleEvaluation.Helpers;
    using System;
    using System.Text;
    using System.Windows.Forms;
    using ODBCModuleWrapper;
    using System.Collections.Generic;
    using RuleEvaluation.Properties;
    using System.ComponentModel;
    using System.Drawing;

    public class W3CLogsControl : UserControl, IEventsControl
    {
        MainPage mainPage;
        /// <summary>
        /// Written by worker_DoWork on a background thread and read by worker_RunWorkerCompleted on
        /// the UI thread. The same list instances are cleared and reused for every search.
        /// </summary>
        List<RuleInfo> partialMatchRules;
        List<RuleInfo> strictMatchRules;
        /// <summary>
        /// Created for each search; the completion handler uses it to end the modal wait.
        /// </summary>
        WaitForm waitForm;

        private IContainer components;
        private DateTimePicker dtW3CTime;
        private DateTimePicker dtpW3CDate;
        private TextBox tbW3CScannedComputer;
        private Label lblW3CScannedComputerPrompt;
        private TextBox tbW3CFileName;
        private Label lblW3CFileNamePrompt;
        private TextBox tbW3CScStatus;
        private Label lblW3CCsUriQueryPrmpt;
        private TextBox tbW3CCsUserAgent;
        private Label lblW3CScStatusPrompt;
        private TextBox tbW3CCsUriStem;
        private Label lblW3CCsUserAgentPrompt;
        private TextBox tbW3CCsUriQuery;
        private Label lblW3CSPortPrompt;
        private TextBox tbW3CCsMethod;
        private Label lblW3CCsUsernamePrompt;
        private TextBox tbW3CCsUsername;
        private Label lblW3CTimePrompt;
        private TextBox tbW3CSPort;
        private Label lblW3CCsMethodPrompt;
        private Label lblW3CDatePrompt;
        private Label lblW3CCsUriStemPrompt;
        private TextBox tbW3CCip;
        private Label lblW3CCIpPrompt;
        private ExtendedTagsControl extendedTagsControl1;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// InitializeComponent runs first so the child controls exist before the rule lists are
        /// created.
        /// </summary>
        public W3CLogsControl(MainPage mainPage)
        {
            InitializeComponent();
            this.mainPage = mainPage;
            InitializeControl();
        }

        private void InitializeControl()
        {
            partialMatchRules = new List<RuleInfo>();
            strictMatchRules = new List<RuleInfo>();
        }

        /// <summary>
        /// Both numeric fields use -1 to mean "not given". TryParse writes 0 on failure, so the
        /// explicit reassignment is what keeps a bad entry from being treated as 0. For example,
        /// port text "80a" becomes -1, which leaves S-PORT out of the partial row.
        /// </summary>
        public void Evaluate()
        {
            int port = -1;
            int status = -1;
            if (!System.Int32.TryParse(tbW3CSPort.Text, out port))
            {
                port = -1;
            }
            if (!System.Int32.TryParse(tbW3CScStatus.Text, out status))
            {
                status = -1;
            }
            SearchW3CEvents( tbW3CCip.Text, dtpW3CDate.Value, dtW3CTime.Value, port, tbW3CCsUsername.Text, tbW3CCsMethod.Text, tbW3CCsUriStem.Text,
            tbW3CCsUriQuery.Text, status, tbW3CCsUserAgent.Text, tbW3CScannedComputer.Text, tbW3CFileName.Text);
        }

        /// <summary>
        /// Does nothing visible if the database connection cannot be made: no worker starts and no
        /// wait form appears. Any exception is logged with a resource message and not rethrown.
        /// </summary>
        public void SearchW3CEvents(string cIP, DateTime date, DateTime time, int sPort, string csUserName, string csMethod, string csUriStem,
            string csUriQuery, int scStatus, string userAgent, string computer, string fileName)
        {
            try
            {
                DBAccessWr dBAccessWr = new DBAccessWr();
                dBAccessWr.Connect();
                if (dBAccessWr.IsConnected())
                {
                    // The record set over w3celf_entries only supplies a row set; its two added
                    // rows carry the candidate values that the rule filters are tested against.
                    ODBCRecordSetWr recordSetWr = dBAccessWr.CreateRecordSet(string.Format("SELECT * FROM {0}", "w3celf_entries"));
                    ODBCRowSetWr rowSetWr = recordSetWr.CreateRowSet();
                    ODBCRowWr partialMatchRow = rowSetWr.AddRow();
                    ODBCRowWr strictMatchRow = rowSetWr.AddRow();
                    // Each field follows the same pattern. An empty string, or -1 for a number, is
                    // left out of the partial row, but the strict row always receives the value,
                    // including the empty or -1 one. Date and time are always set in both rows.
                    if (cIP.Length > 0)
                    {
                        partialMatchRow.SetStringField(cIP, "C-IP");
                    }
                    strictMatchRow.SetStringField(cIP, "C-IP");
                    partialMatchRow.SetDateField(date, "DATE");
                    strictMatchRow.SetDateField(date, "DATE");
                    partialMatchRow.SetTimeField(time, "TIME");
                    strictMatchRow.SetTimeField(time, "TIME");
                    if (sPort != -1)
                    {
                        partialMatchRow.SetIntField(sPort, "S-PORT");
                    }
                    strictMatchRow.SetIntField(sPort, "S-PORT");
                    if (csUserName.Length > 0)
                    {
                        partialMatchRow.SetStringField(csUserName, "CS-USERNAME");
                    }
                    strictMatchRow.SetStringField(csUserName, "CS-USERNAME");
                    if (csMethod.Length > 0)
                    {
                        partialMatchRow.SetStringField(csMethod, "CS-METHOD");
                    }
                    strictMatchRow.SetStringField(csMethod, "CS-METHOD");
                    if (csUriStem.Length > 0)
                    {
                        partialMatchRow.SetStringField(csUriStem, "CS-URI-STEM");
                    }
                    strictMatchRow.SetStringField(csUriStem, "CS-URI-STEM");
                    if (csUriQuery.Length > 0)
                    {
                        partialMatchRow.SetStringField(csUriQuery, "CS-URI-QUERY");
                    }
                    strictMatchRow.SetStringField(csUriQuery, "CS-URI-QUERY");
                    if (scStatus != -1)
                    {
                        partialMatchRow.SetIntField(scStatus, "SC-STATUS");
                    }
                    strictMatchRow.SetIntField(scStatus, "SC-STATUS");
                    if (userAgent.Length > 0)
                    {
                        partialMatchRow.SetStringField(userAgent, "CS(USER-AGENT)");
                    }
                    strictMatchRow.SetStringField(userAgent, "CS(USER-AGENT)");

                    if (computer.Length > 0)
                    {
                        partialMatchRow.SetStringField(computer, "COMPUTER");
                    }
                    strictMatchRow.SetStringField(computer, "COMPUTER");

                    if (fileName.Length > 0)
                    {
                        partialMatchRow.SetStringField(fileName, "FILE_NAME");
                    }
                    strictMatchRow.SetStringField(fileName, "FILE_NAME");

                    // Each extended tag with id T and value v is encoded as "@T@v~T~". The pieces
                    // are joined in the dictionary's enumeration order. For example, tags A="x"
                    // and B="y" give "@A@x~A~@B@y~B~".
                    StringBuilder currentExtendedTags = new StringBuilder();
                    foreach(KeyValuePair<ExtendedTagItem, string> item in this.extendedTagsControl1.ExtendedTags)
                    {
                        currentExtendedTags.Append("@");
                        currentExtendedTags.Append(item.Key.TagID);
                        currentExtendedTags.Append("@");
                        currentExtendedTags.Append(item.Value);
                        currentExtendedTags.Append("~");
                        currentExtendedTags.Append(item.Key.TagID);
                        currentExtendedTags.Append("~");
                    }
                    string cTags = currentExtendedTags.ToString();
                    if (cTags.Length > 0)
                    {
                        partialMatchRow.SetStringField(cTags,
                            "EXTRA_FIELDS");
                    }
                    strictMatchRow.SetStringField(cTags,
                        "EXTRA_FIELDS");
                    // WaitForm is assigned before ShowDialog runs. RunWorkerCompleted is delivered
                    // through the UI message loop, which only pumps once ShowDialog starts, so the
                    // handler always finds waitForm set. The using block disposes the worker after
                    // the dialog returns.
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        // Allows CancelAsync on this worker. The worker object is also passed to
                        // WaitForm.
                        worker.WorkerSupportsCancellation = true;
                        worker.DoWork +=new DoWorkEventHandler(worker_DoWork);
                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                        worker.RunWorkerAsync(new WorkerArgument()
                        {
                            ProfileType = selmcrmi.ProfilesSettings.ProfileType.CONNECTION,
                            PartialMatchRow = partialMatchRow,
                            StrictMatchRow = strictMatchRow
                        });
                        waitForm = new WaitForm(worker);
                        waitForm.ShowDialog();
                    }
                }
            }
            catch(Exception x)
            {
                LANDETROLog.LogInfo(Resources.FailedReadingRegistryEntry, x.Message);
            }
        }

        /// <summary>
        /// Runs off the UI thread. It empties both shared lists, then walks every profile folder of
        /// the requested type, each profile in it, and each rule returned for that profile. A rule
        /// whose filter matches both rows is added to both lists. Exceptions are logged, and any
        /// rules already collected remain in the lists.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker myWorker = sender as BackgroundWorker;
                WorkerArgument workerArgument = e.Argument as WorkerArgument;
                ProfilesManager profilesManager = new ProfilesManager();
                RulesManager rulesManager = new RulesManager();
                Filter currentFilter = new Filter();
                FilterWr filterWr = new FilterWr();
                // One filter wrapper is created here and re-initialised with each rule's filter,
                // rather than building a wrapper per rule.
                filterWr.CreateNewFilter();
                partialMatchRules.Clear();
                strictMatchRules.Clear();
                foreach (ProfileFolder folder in profilesManager.GetProfileFolders())
                {
                    if (folder.Type == workerArgument.ProfileType)
                    {
                        foreach (selmcrmi.ProfilesSettings.Profile profile in profilesManager.GetProfiles(folder.Id))
                        {
                            foreach (RuleInfo rule in rulesManager.GetRulesForProfile(profile.Id))
                            {
                                // Only rules whose ProfileId equals the current profile's id are
                                // tested; any other rule returned here is skipped.
                                if (rule.ProfileId == profile.Id)
                                {
                                    currentFilter = rule.Filter;
                                    filterWr.InitFilter(currentFilter);
                                    // Try to match the partial match case
                                    if (filterWr.IsMatch(workerArgument.PartialMatchRow))
                                    {
                                        partialMatchRules.Add(rule);
                                    }
                                    // Try to match the strict match case
                                    if (filterWr.IsMatch(workerArgument.StrictMatchRow))
                                    {
                                        strictMatchRules.Add(rule);
                                    }
                                }

                                // Cancellation is checked after every rule. Clearing the lists
                                // before returning means the completion handler publishes two
                                // empty lists instead of partial results.
                                if (myWorker.CancellationPending)
                                {
                                    partialMatchRules.Clear();
                                    strictMatchRules.Clear();
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                LANDETROLog.LogException(x);
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The main page receives references to this control's lists, not copies, so the next
            // search's Clear also empties what the main page holds.
            mainPage.StrictMatchRules = strictMatchRules;
            mainPage.PartialMatchRules = partialMatchRules;
            // Flag the progress form that its job is done
            waitForm.Tag = true;
            // Close the progress form
            waitForm.Close();
        }

        /// <summary>
        /// Passes straight through to the embedded extended-tags control, which keeps the actual
        /// flag.
        /// </summary>
        public bool ExtendedTagsProcessed
        {
            get { return this.extendedTagsControl1.ExtendedTagsProcessed; }
            set { this.extendedTagsControl1.ExtendedTagsProcessed = value; }
        }

        /// <summary>
        /// Only the extended-tags part needs refreshing; the plain field boxes keep whatever the
        /// user typed.
        /// </summary>
        public void UpdateControl()
        {
            extendedTagsControl1.UpdateControl();
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base class
        /// release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 4-column, 7-row table with layout suspended. Rows 0 to 5 hold label/input pairs
        /// in columns 0–1 and 2–3. Row 6 holds the extended-tags control, created for the W3C rule
        /// type and spanning all four columns. The two input columns share the spare width at 50%
        /// each.
        /// </summary>
        private void InitializeComponent()
        {
            this.dtW3CTime = new DateTimePicker();
            this.dtpW3CDate = new DateTimePicker();
            this.tbW3CScannedComputer = new TextBox();
            this.lblW3CScannedComputerPrompt = new Label();
            this.tbW3CFileName = new TextBox();
            this.lblW3CFileNamePrompt = new Label();
            this.tbW3CScStatus = new TextBox();
            this.lblW3CCsUriQueryPrmpt = new Label();
            this.tbW3CCsUserAgent = new TextBox();
            this.lblW3CScStatusPrompt = new Label();
            this.tbW3CCsUriStem = new TextBox();
            this.lblW3CCsUserAgentPrompt = new Label();
            this.tbW3CCsUriQuery = new TextBox();
            this.lblW3CSPortPrompt = new Label();
            this.tbW3CCsMethod = new TextBox();
            this.lblW3CCsUsernamePrompt = new Label();
            this.tbW3CCsUsername = new TextBox();
            this.lblW3CTimePrompt = new Label();
            this.tbW3CSPort = new TextBox();
            this.lblW3CCsMethodPrompt = new Label();
            this.lblW3CDatePrompt = new Label();
            this.lblW3CCsUriStemPrompt = new Label();
            this.tbW3CCip = new TextBox();
            this.lblW3CCIpPrompt = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.extendedTagsControl1 = new ExtendedTagsControl(RuleType.W3C);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtW3CTime
            // 
            this.dtW3CTime.Dock = DockStyle.Fill;
            this.dtW3CTime.Format = DateTimePickerFormat.Time;
            this.dtW3CTime.Location = new Point(286, 29);
            this.dtW3CTime.Name = "dtW3CTime";
            this.dtW3CTime.ShowUpDown = true;
            this.dtW3CTime.Size = new Size(96, 20);
            this.dtW3CTime.TabIndex = 7;
            // 
            // dtpW3CDate
            // 
            this.dtpW3CDate.Dock = DockStyle.Fill;
            this.dtpW3CDate.Format = DateTimePickerFormat.Short;
            this.dtpW3CDate.Location = new Point(109, 29);
            this.dtpW3CDate.Name = "dtpW3CDate";
            this.dtpW3CDate.Size = new Size(96, 20);
            this.dtpW3CDate.TabIndex = 5;
            // 
            // tbW3CScannedComputer
            // 
            this.tbW3CScannedComputer.Dock = DockStyle.Fill;
            this.tbW3CScannedComputer.Location = new Point(109, 133);
            this.tbW3CScannedComputer.Name = "tbW3CScannedComputer";
            this.tbW3CScannedComputer.Size = new Size(96, 20);
            this.tbW3CScannedComputer.TabIndex = 21;
            // 
            // lblW3CScannedComputerPrompt
            // 
            this.lblW3CScannedComputerPrompt.AutoSize = true;
            this.lblW3CScannedComputerPrompt.Location = new Point(3, 130);
            this.lblW3CScannedComputerPrompt.Name = "lblW3CScannedComputerPrompt";
            this.lblW3CScannedComputerPrompt.Size = new Size(100, 13);
            this.lblW3CScannedComputerPrompt.TabIndex = 20;
            this.lblW3CScannedComputerPrompt.Text = "Scanned computer:";
            // 
            // tbW3CFileName
            // 
            this.tbW3CFileName.Dock = DockStyle.Fill;
            this.tbW3CFileName.Location = new Point(286, 133);
            this.tbW3CFileName.Name = "tbW3CFileName";
            this.tbW3CFileName.Size = new Size(96, 20);
            this.tbW3CFileName.TabIndex = 23;
            // 
            // lblW3CFileNamePrompt
            // 
            this.lblW3CFileNamePrompt.AutoSize = true;
            this.lblW3CFileNamePrompt.Location = new Point(211, 130);
            this.lblW3CFileNamePrompt.Name = "lblW3CFileNamePrompt";
            this.lblW3CFileNamePrompt.Size = new Size(55, 13);
            this.lblW3CFileNamePrompt.TabIndex = 22;
            this.lblW3CFileNamePrompt.Text = "File name:";
            // 
            // tbW3CScStatus
            // 
            this.tbW3CScStatus.Dock = DockStyle.Fill;
            this.tbW3CScStatus.Location = new Point(286, 107);
            this.tbW3CScStatus.Name = "tbW3CScStatus";
            this.tbW3CScStatus.Size = new Size(96, 20);
            this.tbW3CScStatus.TabIndex = 19;
            // 
            // lblW3CCsUriQueryPrmpt
            // 
            this.lblW3CCsUriQueryPrmpt.AutoSize = true;
            this.lblW3CCsUriQueryPrmpt.Location = new Point(211, 78);
            this.lblW3CCsUriQueryPrmpt.Name = "lblW3CCsUriQueryPrmpt";
            this.lblW3CCsUriQueryPrmpt.Size = new Size(69, 13);
            this.lblW3CCsUriQueryPrmpt.TabIndex = 14;
            this.lblW3CCsUriQueryPrmpt.Text = "Cs-Uri-Query:";
            // 
            // tbW3CCsUserAgent
            // 
            this.tbW3CCsUserAgent.Dock = DockStyle.Fill;
            this.tbW3CCsUserAgent.Location = new Point(109, 107);
            this.tbW3CCsUserAgent.Name = "tbW3CCsUserAgent";
            this.tbW3CCsUserAgent.Size = new Size(96, 20);
            this.tbW3CCsUserAgent.TabIndex = 17;
            // 
            // lblW3CScStatusPrompt
            // 
            this.lblW3CScStatusPrompt.AutoSize = true;
            this.lblW3CScStatusPrompt.Location = new Point(211, 104);
            this.lblW3CScStatusPrompt.Name = "lblW3CScStatusPrompt";
            this.lblW3CScStatusPrompt.Size = new Size(56, 13);
            this.lblW3CScStatusPrompt.TabIndex = 18;
            this.lblW3CScStatusPrompt.Text = "Sc-Status:";
            // 
            // tbW3CCsUriStem
            // 
            this.tbW3CCsUriStem.Dock = DockStyle.Fill;
            this.tbW3CCsUriStem.Location = new Point(109, 81);
            this.tbW3CCsUriStem.Name = "tbW3CCsUriStem";
            this.tbW3CCsUriStem.Size = new Size(96, 20);
            this.tbW3CCsUriStem.TabIndex = 13;
            // 
            // lblW3CCsUserAgentPrompt
            // 
            this.lblW3CCsUserAgentPrompt.AutoSize = true;
            this.lblW3CCsUserAgentPrompt.Location = new Point(3, 104);
            this.lblW3CCsUserAgentPrompt.Name = "lblW3CCsUserAgentPrompt";
            this.lblW3CCsUserAgentPrompt.Size = new Size(81, 13);
            this.lblW3CCsUserAgentPrompt.TabIndex = 16;
            this.lblW3CCsUserAgentPrompt.Text = "Cs(User-Agent):";
            // 
            // tbW3CCsUriQuery
            // 
            this.tbW3CCsUriQuery.Dock = DockStyle.Fill;
            this.tbW3CCsUriQuery.Location = new Point(286, 81);
            this.tbW3CCsUriQuery.Name = "tbW3CCsUriQuery";
            this.tbW3CCsUriQuery.Size = new Size(96, 20);
            this.tbW3CCsUriQuery.TabIndex = 15;
            // 
            // lblW3CSPortPrompt
            // 
            this.lblW3CSPortPrompt.AutoSize = true;
            this.lblW3CSPortPrompt.Location = new Point(211, 0);
            this.lblW3CSPortPrompt.Name = "lblW3CSPortPrompt";
            this.lblW3CSPortPrompt.Size = new Size(39, 13);
            this.lblW3CSPortPrompt.TabIndex = 2;
            this.lblW3CSPortPrompt.Text = "S-Port:";
            // 
            // tbW3CCsMethod
            // 
            this.tbW3CCsMethod.Dock = DockStyle.Fill;
            this.tbW3CCsMethod.Location = new Point(286, 55);
            this.tbW3CCsMethod.Name = "tbW3CCsMethod";
            this.tbW3CCsMethod.Size = new Size(96, 20);
            this.tbW3CCsMethod.TabIndex = 11;
            // 
            // lblW3CCsUsernamePrompt
            // 
            this.lblW3CCsUsernamePrompt.AutoSize = true;
            this.lblW3CCsUsernamePrompt.Location = new Point(3, 52);
            this.lblW3CCsUsernamePrompt.Name = "lblW3CCsUsernamePrompt";
            this.lblW3CCsUsernamePrompt.Size = new Size(73, 13);
            this.lblW3CCsUsernamePrompt.TabIndex = 8;
            this.lblW3CCsUsernamePrompt.Text = "Cs-Username:";
            // 
            // tbW3CCsUsername
            // 
            this.tbW3CCsUsername.Dock = DockStyle.Fill;
            this.tbW3CCsUsername.Location = new Point(109, 55);
            this.tbW3CCsUsername.Name = "tbW3CCsUsername";
            this.tbW3CCsUsername.Size = new Size(96, 20);
            this.tbW3CCsUsername.TabIndex = 9;
            // 
            // lblW3CTimePrompt
            // 
            this.lblW3CTimePrompt.AutoSize = true;
            this.lblW3CTimePrompt.Location = new Point(211, 26);
            this.lblW3CTimePrompt.Name = "lblW3CTimePrompt";
            this.lblW3CTimePrompt.Size = new Size(33, 13);
            this.lblW3CTimePrompt.TabIndex = 6;
            this.lblW3CTimePrompt.Text = "Time:";
            // 
            // tbW3CSPort
            // 
            this.tbW3CSPort.Dock = DockStyle.Fill;
            this.tbW3CSPort.Location = new Point(286, 3);
            this.tbW3CSPort.Name = "tbW3CSPort";
            this.tbW3CSPort.Size = new Size(96, 20);
            this.tbW3CSPort.TabIndex = 3;
            // 
            // lblW3CCsMethodPrompt
            // 
            this.lblW3CCsMethodPrompt.AutoSize = true;
            this.lblW3CCsMethodPrompt.Location = new Point(211, 52);
            this.lblW3CCsMethodPrompt.Name = "lblW3CCsMethodPrompt";
            this.lblW3CCsMethodPrompt.Size = new Size(61, 13);
            this.lblW3CCsMethodPrompt.TabIndex = 10;
            this.lblW3CCsMethodPrompt.Text = "Cs-Method:";
            // 
            // lblW3CDatePrompt
            // 
            this.lblW3CDatePrompt.AutoSize = true;
            this.lblW3CDatePrompt.Location = new Point(3, 26);
            this.lblW3CDatePrompt.Name = "lblW3CDatePrompt";
            this.lblW3CDatePrompt.Size = new Size(33, 13);
            this.lblW3CDatePrompt.TabIndex = 4;
            this.lblW3CDatePrompt.Text = "Date:";
            // 
            // lblW3CCsUriStemPrompt
            // 
            this.lblW3CCsUriStemPrompt.AutoSize = true;
            this.lblW3CCsUriStemPrompt.Location = new Point(3, 78);
            this.lblW3CCsUriStemPrompt.Name = "lblW3CCsUriStemPrompt";
            this.lblW3CCsUriStemPrompt.Size = new Size(65, 13);
            this.lblW3CCsUriStemPrompt.TabIndex = 12;
            this.lblW3CCsUriStemPrompt.Text = "Cs-Uri-Stem:";
            // 
            // tbW3CCip
            // 
            this.tbW3CCip.Dock = DockStyle.Fill;
            this.tbW3CCip.Location = new Point(109, 3);
            this.tbW3CCip.Name = "tbW3CCip";
            this.tbW3CCip.Size = new Size(96, 20);
            this.tbW3CCip.TabIndex = 1;
            // 
            // lblW3CCIpPrompt
            // 
            this.lblW3CCIpPrompt.AutoSize = true;
            this.lblW3CCIpPrompt.Location = new Point(3, 0);
            this.lblW3CCIpPrompt.Name = "lblW3CCIpPrompt";
            this.lblW3CCIpPrompt.Size = new Size(29, 13);
            this.lblW3CCIpPrompt.TabIndex = 0;
            this.lblW3CCIpPrompt.Text = "C-Ip:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.extendedTagsControl1, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tbW3CFileName, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.dtW3CTime, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbW3CScStatus, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CCIpPrompt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbW3CCsUriQuery, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbW3CScannedComputer, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.tbW3CCsMethod, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CFileNamePrompt, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.dtpW3CDate, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CDatePrompt, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbW3CSPort, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CScStatusPrompt, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CCsUriQueryPrmpt, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CCsUsernamePrompt, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CScannedComputerPrompt, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CCsUriStemPrompt, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CSPortPrompt, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CTimePrompt, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CCsMethodPrompt, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbW3CCsUserAgent, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblW3CCsUserAgentPrompt, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tbW3CCip, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbW3CCsUriStem, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbW3CCsUsername, 1, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(385, 265);
            this.tableLayoutPanel1.TabIndex = 25;
            // 
            // extendedTagsControl1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.extendedTagsControl1, 4);
            this.extendedTagsControl1.Dock = DockStyle.Fill;
            this.extendedTagsControl1.ExtendedTags = null;
            this.extendedTagsControl1.ExtendedTagsProcessed = false;
            this.extendedTagsControl1.Location = new Point(3, 159);
            this.extendedTagsControl1.Name = "extendedTagsControl1";
            this.extendedTagsControl1.Size = new Size(379, 105);
            this.extendedTagsControl1.TabIndex = 24;
            // 
            // W3CLogsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "W3CLogsControl";
            this.Size = new Size(385, 265);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
