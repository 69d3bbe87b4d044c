/*
 * Provides a form for describing a single Windows event log entry and finds the rules whose
 * filters match it. Evaluate turns the form's inputs into typed values and calls
 * SearchWindowsEvents. That method builds two rows shaped by the events table: a partial row
 * holding only the fields the user filled in, and a strict row holding every field. A
 * BackgroundWorker then tests every rule in the Windows event log profiles against both rows while
 * a modal WaitForm is shown. When the worker finishes, its handler passes both match lists to
 * MainPage and closes the wait form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CalvaTro;
using RuleEvaluation.Forms;
using RuleEvaluation.Helpers;
using RuleEvaluation.Properties;
using selmcrmi;
using selmcrmi.DbStructure;
using selmcrmi.FiltersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using FilterModuleWrapper;
using ODBCModuleWrapper;


namespace RuleEvaluation.Controls
{
    public class WindowsEventLogsControl : UserControl, IEventsControl
    {
        private MainPage mainPage;
        /// <summary>
        /// Rules whose filter matches the partial row. The worker clears and refills this list on
        /// every search, and the completion handler hands it to mainPage.
        /// </summary>
        private List<RuleInfo> partialMatchRules;
        /// <summary>
        /// Rules whose filter matches the strict row. The worker fills it the same way as
        /// partialMatchRules.
        /// </summary>
        private List<RuleInfo> strictMatchRules;
        /// <summary>
        /// Set just before ShowDialog, and closed by worker_RunWorkerCompleted.
        /// </summary>
        private WaitForm waitForm;
        private Dictionary<string, LogTableInfo> logTablesInfo;

        private IContainer components;
        private ComboBox cbWindowsEventType;
        private CheckBox cbWindowsInWorkHours;
        private DateTimePicker dtpWindowsTime;
        private DateTimePicker dtpWindowsDate;
        private Label lblWindowsLogNamePrompt;
        private Label lblWindowsUserPrompt;
        private Label lblWindowsSourcePrompt;
        private Label lblWindowsCategoryPrompt;
        private Label lblWindowsEventTimePrompt;
        private Label lblWindowsEventDatePrompt;
        private Label lblWindowsComputerPrompt;
        private Label lblWindowsEventTypePrompt;
        private Label lblWindowsEventIdPrompt;
        private TextBox tbWindowsUser;
        private TextBox tbWindowsSource;
        private TextBox tbWindowsCategory;
        private TextBox tbWindowsComputer;
        private TextBox tbWindowsEventId;
        private ContextMenuStrip cmExtendedTags;
        private ToolStripMenuItem removeTagToolStripMenuItem;
        private Label lblinWorkHoursPrompt;
        private ComboBox cbWindowsLogName;
        private TableLayoutPanel tableLayoutPanel1;
        private ExtendedTagsControl extendedTagsControl1;

        /// <summary>
        /// InitializeComponent must run first, because InitializeControl fills and selects the
        /// combo boxes that it creates.
        /// </summary>
        public WindowsEventLogsControl(MainPage mainPage)
        {
            InitializeComponent();
            this.mainPage = mainPage;
            InitializeControl();
        }

        private void InitializeControl()
        {
            partialMatchRules = new List<RuleInfo>();
            strictMatchRules = new List<RuleInfo>();
            logTablesInfo = DbStructureInfo.GetVistaLogTree();
            FillLogsComboBox();
            // Index 0 is the "-" entry, so SelectedItem is a LogInfoItem when SearchWindowsEvents
            // casts it, even if the user never picks a log.
            cbWindowsLogName.SelectedIndex = 0;
            cbWindowsEventType.SelectedIndex = 0;
        }

        /// <summary>
        /// The "-" entry carries Guid.Empty, which worker_DoWork treats as "any log". The Windows
        /// log tree is listed first, then the Vista log tree.
        /// </summary>
        private void FillLogsComboBox()
        {
            cbWindowsLogName.Items.Clear();
            cbWindowsLogName.Items.Add(new LogInfoItem { DisplayValue = "-", Id = Guid.Empty });
            AddChild(DbStructureInfo.GetWindowsLogTree());
            AddChild(DbStructureInfo.GetVistaLogTree());
        }

        /// <summary>
        /// Walks the tree depth-first. A node with an empty Id is not listed, but its children are
        /// still visited, so only nodes that have an Id show up in the combo box.
        /// </summary>
        private void AddChild(Dictionary<string, LogTableInfo> logs)
        {
            foreach (KeyValuePair<string, LogTableInfo> logEntry in logs)
            {
                if (logEntry.Value.Id != Guid.Empty)
                {
                    cbWindowsLogName.Items.Add(new LogInfoItem { DisplayValue = logEntry.Value.DisplayString, Id = logEntry.Value.Id });
                }
                AddChild(logEntry.Value.Children);
            }
        }

        #region IEventsControl Members

        public void Evaluate()
        {
            int eventID;
            // Empty or non-numeric text becomes -1. SearchWindowsEvents reads -1 as "no event ID
            // given" and leaves the field out of the partial row.
            if (!int.TryParse(tbWindowsEventId.Text, out eventID))
            {
                eventID = -1;
            }

            int eventType;
            // The cases follow the item order of cbWindowsEventType set in InitializeComponent
            // ("-", Error, Warning, Information, Success Audit, Failure Audit). Each type maps to
            // a distinct power of two, so Information (index 3) gives 4. Any other index,
            // including "-", gives -1.
            switch (cbWindowsEventType.SelectedIndex)
            {
                case 1: //Error
                    eventType = 1;
                    break;
                case 2: //Warning
                    eventType = 2;
                    break;
                case 3: //Information
                    eventType = 4;
                    break;
                case 4: //Success audit
                    eventType = 8;
                    break;
                case 5: //Failure audit
                    eventType = 16;
                    break;
                default:
                    eventType = -1;
                    break;
            }

            SearchWindowsEvents(eventID, eventType, tbWindowsComputer.Text, dtpWindowsDate.Value, dtpWindowsTime.Value,
                                 tbWindowsCategory.Text, tbWindowsSource.Text, tbWindowsUser.Text, cbWindowsLogName.Text, cbWindowsInWorkHours.Checked ? 1 : 0);
        }

        /// <summary>
        /// The value -1 (for eventId, type and inWorkHours) and an empty string mean "not given".
        /// Such values are left off the partial row, but are still written to the strict row. If
        /// Connect does not leave the connection open, the method returns without searching and
        /// mainPage is not updated.
        /// </summary>
        public void SearchWindowsEvents(int eventId, int type, string computer, DateTime date, DateTime time, string category,
                                        string source, string username, string logName, int inWorkHours)
        {
            try
            {
               DBAccessWr dbAccess = new DBAccessWr();
               dbAccess.Connect();
               if (dbAccess.IsConnected())
               {
                   // The record set over the events table only supplies the row layout. Both rows
                   // come from the same row set.
                   ODBCRecordSetWr rowsPartialMatchRecordSet = dbAccess.CreateRecordSet(string.Format("SELECT * FROM {0}", "events"));
                   ODBCRowSetWr rowsPartialMatchRowSet = rowsPartialMatchRecordSet.CreateRowSet();
                   ODBCRowWr rowsPartialMatchRow = rowsPartialMatchRowSet.AddRow();
                   ODBCRowWr rowsStrictMatchRow = rowsPartialMatchRowSet.AddRow();
                  
                  // The same pattern repeats for each field: the partial row gets the field only
                  // when it is given, and the strict row always gets it, even as -1 or "".
                  if (-1 != eventId)
                  {
                      rowsPartialMatchRow.SetIntField(eventId, "EVENTID");
                  }
                  rowsStrictMatchRow.SetIntField(eventId, "EVENTID");
                  
                  if (-1 != type)
                  {
                      rowsPartialMatchRow.SetIntField(type, "TYPE");
                  }
                  rowsStrictMatchRow.SetIntField(type, "TYPE");

                  if (computer.Length > 0)
                  {
                      rowsPartialMatchRow.SetStringField(computer, "COMPUTER");
                  }
                  rowsStrictMatchRow.SetStringField(computer, "COMPUTER");

                  // The date and time pickers always hold a value, so both rows get them with no
                  // check.
                  rowsPartialMatchRow.SetDateField(date, "EVENT_DATE");
                  rowsStrictMatchRow.SetDateField(date, "EVENT_DATE");

                  rowsPartialMatchRow.SetTimeField(time, "EVENT_TIME");
                  rowsStrictMatchRow.SetTimeField(time, "EVENT_TIME");

                  if (category.Length > 0)
                  {
                      rowsPartialMatchRow.SetStringField(category, "CATEGORY");
                  }
                  rowsStrictMatchRow.SetStringField(category, "CATEGORY");

                  if (source.Length > 0)
                  {
                      rowsPartialMatchRow.SetStringField(source, "SOURCE");
                  }
                  rowsStrictMatchRow.SetStringField(source, "SOURCE");

                  if (username.Length > 0)
                  {
                      rowsPartialMatchRow.SetStringField(username, "USERNAME");
                  }
                  rowsStrictMatchRow.SetStringField(username, "USERNAME");

                  // Evaluate passes only 1 or 0 here, so for that caller the partial row always
                  // gets IN_WORK_HOURS.
                  if (-1 != inWorkHours)
                  {
                      rowsPartialMatchRow.SetIntField(inWorkHours, "IN_WORK_HOURS");
                  }
                  rowsStrictMatchRow.SetIntField(inWorkHours, "IN_WORK_HOURS");

                  StringBuilder sbFilter = new StringBuilder();
                  StringBuilder sbRelFilter = new StringBuilder();
                  foreach (KeyValuePair<ExtendedTagItem, string> kvp in extendedTagsControl1.ExtendedTags)
                  {
                      // Tags whose name starts with "Field" go to REL_EXT_TAGS, keyed by a
                      // two-digit number. All other tags go to EXT_TAGS, keyed by TagID.
                      if (kvp.Key.TagName.StartsWith("Field"))
                      {
                          // Skips "Field" plus one more character before parsing the number. For
                          // example, "Field_3" gives "3", which is formatted as "03", producing
                          // the entry "@03@value~03~". A name with no number after it makes
                          // int.Parse throw, and the exception is caught and logged by the catch
                          // below.
                          int fieldNumber = int.Parse(kvp.Key.TagName.Substring("Field".Length + 1));
                          string key = String.Format("{0:00}", fieldNumber);

                          sbRelFilter.Append("@");
                          sbRelFilter.Append(key);
                          sbRelFilter.Append("@");
                          sbRelFilter.Append(kvp.Value);
                          sbRelFilter.Append("~");
                          sbRelFilter.Append(key);
                          sbRelFilter.Append("~");
                      }
                      else
                      {
                          string tagID = kvp.Key.TagID;

                          sbFilter.Append("@");
                          sbFilter.Append(tagID);
                          sbFilter.Append("@");
                          sbFilter.Append(kvp.Value);
                          sbFilter.Append("~");
                          sbFilter.Append(tagID);
                          sbFilter.Append("~");
                      }
                  }

                  // An empty tag string leaves the field off the partial row, but it is still set
                  // on the strict row.
                  if (sbFilter.ToString().Length > 0)
                  {
                      rowsPartialMatchRow.SetStringField(sbFilter.ToString(), "EXT_TAGS");
                  }
                  rowsStrictMatchRow.SetStringField(sbFilter.ToString(), "EXT_TAGS");
                  
                  if (sbRelFilter.ToString().Length > 0)
                  {
                      rowsPartialMatchRow.SetStringField(sbRelFilter.ToString(), "REL_EXT_TAGS");
                  }
                  rowsStrictMatchRow.SetStringField(sbRelFilter.ToString(), "REL_EXT_TAGS");
                  
                  // ShowDialog blocks until worker_RunWorkerCompleted closes the wait form. The
                  // completion event comes back to this UI thread, so it can only run after
                  // ShowDialog starts pumping messages, by which time waitForm has been assigned.
                  // The using block disposes the worker after the dialog returns.
                  using (BackgroundWorker worker = new BackgroundWorker())
                  {
                      worker.WorkerSupportsCancellation = true;
                      worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                      worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                      worker.RunWorkerAsync(new WorkerArgument
                                            {
                                                ProfileType = ProfileType.WindowsEventLogs,
                                                PartialMatchRow = rowsPartialMatchRow,
                                                StrictMatchRow = rowsStrictMatchRow,
                                                LogID = (cbWindowsLogName.SelectedItem as LogInfoItem).Id
                                            });
                      
                      // The WaitForm receives the worker, which supports cancellation, and
                      // worker_DoWork checks CancellationPending.
                      waitForm = new WaitForm(worker);
                      waitForm.ShowDialog();
                  }
               }
            }
            catch (Exception e)
            {
                // Any exception, including a bad Field tag number, is logged by message only. If
                // it happens before the worker starts, mainPage keeps its previous rule lists.
                LANDETROLog.LogInfo(Resources.FailedReadingRegistryEntry, e.Message);
            }
        }

        /// <summary>
        /// Runs on a worker thread and fills the two shared lists. It walks profile folders of the
        /// requested type, then their profiles, then each profile's rules. One FilterWr instance is
        /// reused: each rule's filter is loaded with InitFilter before both rows are tested with
        /// IsMatch.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;
                WorkerArgument arg = e.Argument as WorkerArgument;

                ProfilesManager pManager = new ProfilesManager();
                RulesManager rManager = new RulesManager();
                Filter filter = new Filter();

                FilterWr filterAccess = new FilterWr();
                filterAccess.CreateNewFilter();

                partialMatchRules.Clear();
                strictMatchRules.Clear();

                
                foreach (ProfileFolder pf in pManager.GetProfileFolders())
                {
                    if (pf.Type == arg.ProfileType)
                    {
                        foreach (Profile profile in pManager.GetProfiles(pf.Id))
                        {
                            foreach (RuleInfo rule in rManager.GetRulesForProfile(profile.Id))
                            {
                                // With no log chosen, every rule is tested. Otherwise a rule is
                                // tested only if its EventsLogsIds contains the chosen log.
                                if (Guid.Empty == arg.LogID || rule.EventsLogsIds.Contains(arg.LogID))
                                {
                                    if (rule.ProfileId == profile.Id)
                                    {
                                        filter = rule.Filter;
                                        filterAccess.InitFilter(filter);
                                    
                                        if (filterAccess.IsMatch(arg.PartialMatchRow))
                                        {
                                            partialMatchRules.Add(rule);
                                        }

                                        if (filterAccess.IsMatch(arg.StrictMatchRow))
                                        {
                                            strictMatchRules.Add(rule);
                                        }
                                    }
                                }

                                // Checked after every rule, including skipped ones. On
                                // cancellation both lists are emptied, so mainPage receives no
                                // matches.
                                if (worker.CancellationPending)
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
            catch(Exception err)
            {
                // The exception is logged and swallowed. The completion handler still runs and
                // publishes whatever was matched before the failure.
                LANDETROLog.LogException(err);
            }
        }
        
        /// <summary>
        /// Runs after DoWork ends, whether it finished, was cancelled or failed. It publishes both
        /// lists, sets the wait form's Tag to true, and closes the form, which lets ShowDialog in
        /// SearchWindowsEvents return.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            mainPage.StrictMatchRules = strictMatchRules;
            mainPage.PartialMatchRules = partialMatchRules;

            waitForm.Tag = true;
            waitForm.Close();
        }

        /// <summary>
        /// Passes straight through to the embedded ExtendedTagsControl.
        /// </summary>
        public bool ExtendedTagsProcessed
        {
            get { return extendedTagsControl1.ExtendedTagsProcessed; }
            set { extendedTagsControl1.ExtendedTagsProcessed = value; }
        }

        public void UpdateControl()
        {
            extendedTagsControl1.UpdateControl();
        }

        #endregion        

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a four-column layout: prompts sit in columns 0 and 2, and inputs in columns 1 and
        /// 3. Row 5 holds the extended tags control spanning all four columns. The order of the
        /// cbWindowsEventType items must stay in step with the switch in Evaluate.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.cbWindowsEventType = new ComboBox();
            this.cbWindowsInWorkHours = new CheckBox();
            this.dtpWindowsTime = new DateTimePicker();
            this.dtpWindowsDate = new DateTimePicker();
            this.lblWindowsLogNamePrompt = new Label();
            this.lblWindowsUserPrompt = new Label();
            this.lblWindowsSourcePrompt = new Label();
            this.lblWindowsCategoryPrompt = new Label();
            this.lblWindowsEventTimePrompt = new Label();
            this.lblWindowsEventDatePrompt = new Label();
            this.lblWindowsComputerPrompt = new Label();
            this.lblWindowsEventTypePrompt = new Label();
            this.lblWindowsEventIdPrompt = new Label();
            this.tbWindowsUser = new TextBox();
            this.tbWindowsSource = new TextBox();
            this.tbWindowsCategory = new TextBox();
            this.tbWindowsComputer = new TextBox();
            this.tbWindowsEventId = new TextBox();
            this.cmExtendedTags = new ContextMenuStrip(this.components);
            this.removeTagToolStripMenuItem = new ToolStripMenuItem();
            this.lblinWorkHoursPrompt = new Label();
            this.cbWindowsLogName = new ComboBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.extendedTagsControl1 = new ExtendedTagsControl(RuleType.WindowsEventLogs);
            this.cmExtendedTags.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbWindowsEventType
            // 
            this.cbWindowsEventType.Dock = DockStyle.Fill;
            this.cbWindowsEventType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbWindowsEventType.FormattingEnabled = true;
            this.cbWindowsEventType.Items.AddRange(new object[] {
                "-",
                "Error",
                "Warning",
                "Information",
                "Success Audit",
                "Failure Audit"});
            this.cbWindowsEventType.Location = new Point(264, 3);
            this.cbWindowsEventType.Name = "cbWindowsEventType";
            this.cbWindowsEventType.Size = new Size(108, 21);
            this.cbWindowsEventType.TabIndex = 3;
            // 
            // cbWindowsInWorkHours
            // 
            this.cbWindowsInWorkHours.AutoSize = true;
            this.cbWindowsInWorkHours.Dock = DockStyle.Fill;
            this.cbWindowsInWorkHours.Location = new Point(264, 108);
            this.cbWindowsInWorkHours.Name = "cbWindowsInWorkHours";
            this.cbWindowsInWorkHours.Size = new Size(108, 21);
            this.cbWindowsInWorkHours.TabIndex = 19;
            this.cbWindowsInWorkHours.UseVisualStyleBackColor = true;
            // 
            // dtpWindowsTime
            // 
            this.dtpWindowsTime.CustomFormat = "";
            this.dtpWindowsTime.Dock = DockStyle.Fill;
            this.dtpWindowsTime.Format = DateTimePickerFormat.Time;
            this.dtpWindowsTime.Location = new Point(264, 30);
            this.dtpWindowsTime.Name = "dtpWindowsTime";
            this.dtpWindowsTime.ShowUpDown = true;
            this.dtpWindowsTime.Size = new Size(108, 20);
            this.dtpWindowsTime.TabIndex = 7;
            // 
            // dtpWindowsDate
            // 
            this.dtpWindowsDate.Dock = DockStyle.Fill;
            this.dtpWindowsDate.Format = DateTimePickerFormat.Short;
            this.dtpWindowsDate.Location = new Point(71, 30);
            this.dtpWindowsDate.Name = "dtpWindowsDate";
            this.dtpWindowsDate.Size = new Size(107, 20);
            this.dtpWindowsDate.TabIndex = 5;
            // 
            // lblWindowsLogNamePrompt
            // 
            this.lblWindowsLogNamePrompt.AutoSize = true;
            this.lblWindowsLogNamePrompt.Location = new Point(3, 105);
            this.lblWindowsLogNamePrompt.Name = "lblWindowsLogNamePrompt";
            this.lblWindowsLogNamePrompt.Size = new Size(57, 13);
            this.lblWindowsLogNamePrompt.TabIndex = 16;
            this.lblWindowsLogNamePrompt.Text = "Log name:";
            // 
            // lblWindowsUserPrompt
            // 
            this.lblWindowsUserPrompt.AutoSize = true;
            this.lblWindowsUserPrompt.Location = new Point(184, 79);
            this.lblWindowsUserPrompt.Name = "lblWindowsUserPrompt";
            this.lblWindowsUserPrompt.Size = new Size(32, 13);
            this.lblWindowsUserPrompt.TabIndex = 14;
            this.lblWindowsUserPrompt.Text = "User:";
            // 
            // lblWindowsSourcePrompt
            // 
            this.lblWindowsSourcePrompt.AutoSize = true;
            this.lblWindowsSourcePrompt.Location = new Point(3, 79);
            this.lblWindowsSourcePrompt.Name = "lblWindowsSourcePrompt";
            this.lblWindowsSourcePrompt.Size = new Size(44, 13);
            this.lblWindowsSourcePrompt.TabIndex = 12;
            this.lblWindowsSourcePrompt.Text = "Source:";
            // 
            // lblWindowsCategoryPrompt
            // 
            this.lblWindowsCategoryPrompt.AutoSize = true;
            this.lblWindowsCategoryPrompt.Location = new Point(184, 53);
            this.lblWindowsCategoryPrompt.Name = "lblWindowsCategoryPrompt";
            this.lblWindowsCategoryPrompt.Size = new Size(52, 13);
            this.lblWindowsCategoryPrompt.TabIndex = 10;
            this.lblWindowsCategoryPrompt.Text = "Category:";
            // 
            // lblWindowsEventTimePrompt
            // 
            this.lblWindowsEventTimePrompt.AutoSize = true;
            this.lblWindowsEventTimePrompt.Location = new Point(184, 27);
            this.lblWindowsEventTimePrompt.Name = "lblWindowsEventTimePrompt";
            this.lblWindowsEventTimePrompt.Size = new Size(60, 13);
            this.lblWindowsEventTimePrompt.TabIndex = 6;
            this.lblWindowsEventTimePrompt.Text = "Event time:";
            // 
            // lblWindowsEventDatePrompt
            // 
            this.lblWindowsEventDatePrompt.AutoSize = true;
            this.lblWindowsEventDatePrompt.Location = new Point(3, 27);
            this.lblWindowsEventDatePrompt.Name = "lblWindowsEventDatePrompt";
            this.lblWindowsEventDatePrompt.Size = new Size(62, 13);
            this.lblWindowsEventDatePrompt.TabIndex = 4;
            this.lblWindowsEventDatePrompt.Text = "Event date:";
            // 
            // lblWindowsComputerPrompt
            // 
            this.lblWindowsComputerPrompt.AutoSize = true;
            this.lblWindowsComputerPrompt.Location = new Point(3, 53);
            this.lblWindowsComputerPrompt.Name = "lblWindowsComputerPrompt";
            this.lblWindowsComputerPrompt.Size = new Size(55, 13);
            this.lblWindowsComputerPrompt.TabIndex = 8;
            this.lblWindowsComputerPrompt.Text = "Computer:";
            // 
            // lblWindowsEventTypePrompt
            // 
            this.lblWindowsEventTypePrompt.AutoSize = true;
            this.lblWindowsEventTypePrompt.Location = new Point(184, 0);
            this.lblWindowsEventTypePrompt.Name = "lblWindowsEventTypePrompt";
            this.lblWindowsEventTypePrompt.Size = new Size(61, 13);
            this.lblWindowsEventTypePrompt.TabIndex = 2;
            this.lblWindowsEventTypePrompt.Text = "Event type:";
            // 
            // lblWindowsEventIdPrompt
            // 
            this.lblWindowsEventIdPrompt.AutoSize = true;
            this.lblWindowsEventIdPrompt.Location = new Point(3, 0);
            this.lblWindowsEventIdPrompt.Name = "lblWindowsEventIdPrompt";
            this.lblWindowsEventIdPrompt.Size = new Size(52, 13);
            this.lblWindowsEventIdPrompt.TabIndex = 0;
            this.lblWindowsEventIdPrompt.Text = "Event ID:";
            // 
            // tbWindowsUser
            // 
            this.tbWindowsUser.Dock = DockStyle.Fill;
            this.tbWindowsUser.Location = new Point(264, 82);
            this.tbWindowsUser.Name = "tbWindowsUser";
            this.tbWindowsUser.Size = new Size(108, 20);
            this.tbWindowsUser.TabIndex = 15;
            // 
            // tbWindowsSource
            // 
            this.tbWindowsSource.Dock = DockStyle.Fill;
            this.tbWindowsSource.Location = new Point(71, 82);
            this.tbWindowsSource.Name = "tbWindowsSource";
            this.tbWindowsSource.Size = new Size(107, 20);
            this.tbWindowsSource.TabIndex = 13;
            // 
            // tbWindowsCategory
            // 
            this.tbWindowsCategory.Dock = DockStyle.Fill;
            this.tbWindowsCategory.Location = new Point(264, 56);
            this.tbWindowsCategory.Name = "tbWindowsCategory";
            this.tbWindowsCategory.Size = new Size(108, 20);
            this.tbWindowsCategory.TabIndex = 11;
            // 
            // tbWindowsComputer
            // 
            this.tbWindowsComputer.Dock = DockStyle.Fill;
            this.tbWindowsComputer.Location = new Point(71, 56);
            this.tbWindowsComputer.Name = "tbWindowsComputer";
            this.tbWindowsComputer.Size = new Size(107, 20);
            this.tbWindowsComputer.TabIndex = 9;
            // 
            // tbWindowsEventId
            // 
            this.tbWindowsEventId.Dock = DockStyle.Fill;
            this.tbWindowsEventId.Location = new Point(71, 3);
            this.tbWindowsEventId.Name = "tbWindowsEventId";
            this.tbWindowsEventId.Size = new Size(107, 20);
            this.tbWindowsEventId.TabIndex = 1;
            // 
            // cmExtendedTags
            // 
            this.cmExtendedTags.Items.AddRange(new ToolStripItem[] {
                this.removeTagToolStripMenuItem});
            this.cmExtendedTags.Name = "cmExtendedTags";
            this.cmExtendedTags.Size = new Size(141, 26);
            // 
            // removeTagToolStripMenuItem
            // 
            this.removeTagToolStripMenuItem.Name = "removeTagToolStripMenuItem";
            this.removeTagToolStripMenuItem.Size = new Size(140, 22);
            this.removeTagToolStripMenuItem.Text = "Remove Tag";
            // 
            // lblinWorkHoursPrompt
            // 
            this.lblinWorkHoursPrompt.AutoSize = true;
            this.lblinWorkHoursPrompt.Location = new Point(184, 105);
            this.lblinWorkHoursPrompt.Name = "lblinWorkHoursPrompt";
            this.lblinWorkHoursPrompt.Size = new Size(74, 13);
            this.lblinWorkHoursPrompt.TabIndex = 18;
            this.lblinWorkHoursPrompt.Text = "In work hours:";
            // 
            // cbWindowsLogName
            // 
            this.cbWindowsLogName.Dock = DockStyle.Fill;
            this.cbWindowsLogName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbWindowsLogName.DropDownWidth = 400;
            this.cbWindowsLogName.FormattingEnabled = true;
            this.cbWindowsLogName.Location = new Point(71, 108);
            this.cbWindowsLogName.Name = "cbWindowsLogName";
            this.cbWindowsLogName.Size = new Size(107, 21);
            this.cbWindowsLogName.TabIndex = 21;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.extendedTagsControl1, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblWindowsEventIdPrompt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbWindowsInWorkHours, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.dtpWindowsTime, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbWindowsUser, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.cbWindowsEventType, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbWindowsCategory, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblinWorkHoursPrompt, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.cbWindowsLogName, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblWindowsEventDatePrompt, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblWindowsComputerPrompt, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblWindowsUserPrompt, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblWindowsSourcePrompt, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.dtpWindowsDate, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblWindowsCategoryPrompt, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblWindowsLogNamePrompt, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblWindowsEventTimePrompt, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblWindowsEventTypePrompt, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbWindowsEventId, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbWindowsComputer, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbWindowsSource, 1, 3);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(375, 245);
            this.tableLayoutPanel1.TabIndex = 22;
            // 
            // extendedTagsControl1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.extendedTagsControl1, 4);
            this.extendedTagsControl1.Dock = DockStyle.Fill;
            this.extendedTagsControl1.ExtendedTags = null;
            this.extendedTagsControl1.ExtendedTagsProcessed = false;
            this.extendedTagsControl1.Location = new Point(3, 135);
            this.extendedTagsControl1.Name = "extendedTagsControl1";
            this.extendedTagsControl1.Size = new Size(369, 107);
            this.extendedTagsControl1.TabIndex = 21;
            // 
            // WindowsEventLogsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "WindowsEventLogsControl";
            this.Size = new Size(375, 245);
            this.cmExtendedTags.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
