using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FilterModuleWrapper;
using ODBCModuleWrapper;
using RuleEvaluation.Forms;
using RuleEvaluation.Helpers;
using selmcrmi.FiltersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;

namespace RuleEvaluation.Controls
{
    /// <summary>
    /// Event parameters of a Microsoft SQL Server audit event (columns of sql_server_audit),
    /// evaluated the way SyslogControl evaluates a syslog message: a partial row with only the
    /// filled fields and a strict row with all of them, matched against the SQL Server rules.
    /// </summary>
    public class MicrosoftSqlServerAuditControl : UserControl, IEventsControl
    {
        private MainPage mainPage;
        private List<RuleInfo> partialMatchRules = new List<RuleInfo>();
        private List<RuleInfo> strictMatchRules = new List<RuleInfo>();
        private WaitForm waitForm;
        private TextBox tbServer;
        private TextBox tbEventClass;
        private TextBox tbDatabaseName;
        private TextBox tbLoginName;
        private TextBox tbNtUserName;
        private TextBox tbApplicationName;
        private TextBox tbTextData;
        private DateTimePicker dtpDate;
        private DateTimePicker dtpTime;

        public MicrosoftSqlServerAuditControl(MainPage mainPage)
        {
            this.mainPage = mainPage;
            // Each row is 26 px tall; with nine rows the control ends up 8 + 9 × 26 + 4 = 246 px
            // high.
            int y = 8;
            tbServer = AddText("Server:", ref y);
            tbEventClass = AddText("Event class:", ref y);
            tbDatabaseName = AddText("Database name:", ref y);
            tbLoginName = AddText("Login name:", ref y);
            tbNtUserName = AddText("NT user name:", ref y);
            tbApplicationName = AddText("Application name:", ref y);
            tbTextData = AddText("Text data:", ref y);
            dtpDate = new DateTimePicker();
            dtpDate.Format = DateTimePickerFormat.Short;
            AddRow("Date:", dtpDate, ref y);
            dtpTime = new DateTimePicker();
            dtpTime.Format = DateTimePickerFormat.Time;
            dtpTime.ShowUpDown = true;
            AddRow("Time:", dtpTime, ref y);
            this.Size = new Size(400, y + 4);
        }

        private TextBox AddText(string caption, ref int y)
        {
            TextBox box = new TextBox();
            AddRow(caption, box, ref y);
            return box;
        }

        private void AddRow(string caption, Control box, ref int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // The label sits 3 px lower than its box, and the box stretches with the control's
            // width.
            label.Location = new Point(8, y + 3);
            label.Text = caption;
            box.Location = new Point(120, y);
            box.Size = new Size(270, 20);
            box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(label);
            Controls.Add(box);
            y += 26;
        }

        public void Evaluate()
        {
            int eventClass;
            // Text that is not an integer becomes -1, which stands for "not given".
            if (!Int32.TryParse(tbEventClass.Text, out eventClass))
            {
                eventClass = -1;
            }
            try
            {
                DBAccessWr dbAccess = new DBAccessWr();
                dbAccess.Connect();
                // When the connection fails, nothing is evaluated and nothing is logged.
                if (dbAccess.IsConnected())
                {
                    // Both rows come from one row set of this record set, so they carry the
                    // sql_server_audit column layout. The field names below must be its columns.
                    ODBCRecordSetWr recordSet = dbAccess.CreateRecordSet(string.Format("SELECT * FROM {0}", "sql_server_audit"));
                    ODBCRowSetWr rowSet = recordSet.CreateRowSet();
                    ODBCRowWr partialRow = rowSet.AddRow();
                    ODBCRowWr strictRow = rowSet.AddRow();

                    // The partial row leaves a missing event class NULL; the strict row stores -1.
                    if (-1 != eventClass)
                    {
                        partialRow.SetIntField(eventClass, "EVENT_CLASS");
                    }
                    strictRow.SetIntField(eventClass, "EVENT_CLASS");
                    SetText(partialRow, strictRow, tbServer.Text, "SERVER");
                    SetText(partialRow, strictRow, tbDatabaseName.Text, "DATABASE_NAME");
                    SetText(partialRow, strictRow, tbLoginName.Text, "LOGIN_NAME");
                    SetText(partialRow, strictRow, tbNtUserName.Text, "NT_USER_NAME");
                    SetText(partialRow, strictRow, tbApplicationName.Text, "APPLICATION_NAME");
                    SetText(partialRow, strictRow, tbTextData.Text, "TEXT_DATA");
                    // Date and time go into both rows, since the pickers always hold a value.
                    partialRow.SetDateField(dtpDate.Value, "DATE");
                    strictRow.SetDateField(dtpDate.Value, "DATE");
                    partialRow.SetTimeField(dtpTime.Value, "TIME");
                    strictRow.SetTimeField(dtpTime.Value, "TIME");

                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.WorkerSupportsCancellation = true;
                        worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                        worker.RunWorkerAsync(new WorkerArgument
                        {
                            ProfileType = ProfileType.SQLServer,
                            PartialMatchRow = partialRow,
                            StrictMatchRow = strictRow
                        });
                        waitForm = new WaitForm(worker);
                        // Blocks until worker_RunWorkerCompleted closes the form; the worker is
                        // disposed only after that.
                        waitForm.ShowDialog();
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure, including an unknown column name in the fields above, is logged
                // here and the rule lists are left as they were.
                LANDETROLog.LogInfo(Properties.Resources.FailedReadingRegistryEntry, exp.Message);
            }
        }

        /// <summary>The partial row gets the field only when it was filled in; the strict row always.</summary>
        private static void SetText(ODBCRowWr partialRow, ODBCRowWr strictRow, string value, string field)
        {
            if (value.Length > 0)
            {
                partialRow.SetStringField(value, field);
            }
            strictRow.SetStringField(value, field);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;
                WorkerArgument arg = e.Argument as WorkerArgument;
                ProfilesManager profilesManager = new ProfilesManager();
                RulesManager rulesManager = new RulesManager();
                FilterWr filterWr = new FilterWr();
                filterWr.CreateNewFilter();
                // Cleared on every run so a repeated evaluation does not keep rules from the
                // previous one.
                partialMatchRules.Clear();
                strictMatchRules.Clear();
                // Only folders of arg.ProfileType are searched; a rule may land in both lists.
                foreach (ProfileFolder folder in profilesManager.GetProfileFolders())
                {
                    if (folder.Type != arg.ProfileType)
                    {
                        continue;
                    }
                    foreach (Profile profile in profilesManager.GetProfiles(folder.Id))
                    {
                        foreach (RuleInfo rule in rulesManager.GetRulesForProfile(profile.Id))
                        {
                            // One filter object is reused; InitFilter loads each rule's filter
                            // before both rows are tested.
                            filterWr.InitFilter(rule.Filter);
                            if (filterWr.IsMatch(arg.PartialMatchRow))
                            {
                                partialMatchRules.Add(rule);
                            }
                            if (filterWr.IsMatch(arg.StrictMatchRow))
                            {
                                strictMatchRules.Add(rule);
                            }
                            // Cancellation is checked after each rule and empties both lists, so a
                            // cancelled run reports no matches.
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
            catch (Exception exp)
            {
                // An exception ends the search; the lists keep the rules matched up to that point.
                LANDETROLog.LogException(exp);
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised on the UI thread that started the worker, so the wait form can be closed from
            // here.
            mainPage.StrictMatchRules = strictMatchRules;
            mainPage.PartialMatchRules = partialMatchRules;
            waitForm.Tag = true;
            waitForm.Close();
        }
    }
}
