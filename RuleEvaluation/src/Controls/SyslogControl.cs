/*
 * Builds two search rows from the syslog fields typed into the control, then finds which rules of
 * syslog profiles match each row, on a background worker. Evaluate parses the numeric boxes and
 * calls SearchSyslogEvents, which connects through DBAccessWr, fills one row with only the fields
 * the user gave and one with every field, and hands both to a worker. The worker fills the two
 * rule lists held in this control's fields while a modal WaitForm is shown. The completion handler
 * then passes both lists to the main page and closes the wait form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;
using selmcrmi.FiltersSettings;
using FilterModuleWrapper;
using ODBCModuleWrapper;
using RuleEvaluation.Helpers;
using RuleEvaluation.Forms;

namespace RuleEvaluation.Controls
{
    public partial class SyslogControl : UserControl
    {
        private MainPage mainPage;
        /// <summary>
        /// Rules whose filter matches the row that carries only the given fields. Like
        /// strictMatchRules, it is written on the worker thread, cleared at the start of each run
        /// and on cancel, and read by the completion handler.
        /// </summary>
        List<RuleInfo> partialMatchRules;
        List<RuleInfo> strictMatchRules;
        /// <summary>
        /// Set for each search so the completion handler can close the dialog that the search
        /// opened.
        /// </summary>
        WaitForm waitForm;

        public SyslogControl(MainPage mainPage)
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
        /// A box that does not parse as an integer becomes -1, which later means the field was not
        /// given. For example, "abc" or an empty facility box gives -1. Typing -1 itself has the
        /// same effect.
        /// </summary>
        public void Evaluate()
        {
            int facility = -1;
            int severity = -1;
            int sourcePid = -1;
            // TryParse sets the out value to 0 on failure, so it is set back to -1 here to keep 0
            // as a real value.
            if (!Int32.TryParse(tbSyslogFacility.Text, out facility))
            {
                facility = -1;
            }
            if (!Int32.TryParse(tbSyslogSeverity.Text, out severity))
            {
                severity = -1;
            }
            if (!Int32.TryParse(tbSyslogSourcePid.Text, out sourcePid))
            {
                sourcePid = -1;
            }
            SearchSyslogEvents(tbSyslogMessage.Text, facility, severity, tbSyslogSourceComputer.Text, 
                dtpSyslogDate.Value, dtpSyslogTime.Value, sourcePid, tbSyslogSourceProcess.Text, 
                tbSyslogRawMessage.Text);
        }

        public void SearchSyslogEvents(string message, int facility, int severity, string sourceComputer, 
            DateTime date, DateTime time, int sourcePid, string sourceProcess, string rawMessage)
        {
            try
            {
                DBAccessWr objDBAccess = new DBAccessWr();
                objDBAccess.Connect();
                // When the connection fails, no search runs and the main page keeps its previous
                // rule lists.
                if (objDBAccess.IsConnected())
                {
                    ODBCRecordSetWr objRecordSet = objDBAccess.CreateRecordSet(
                        string.Format("SELECT * FROM {0}", "syslog_messages"));
                    ODBCRowSetWr objRowSet = objRecordSet.CreateRowSet();
                    // The first row gets a field only when the user gave it. The second row gets
                    // every field, even when it is empty or -1. For example, an empty source
                    // computer is left out of the first row but set to "" in the second.
                    ODBCRowWr objRowWithLikeCond = objRowSet.AddRow();
                    ODBCRowWr objRowWithEqCond = objRowSet.AddRow();

                    if (0 < message.Length)
                    {
                        objRowWithLikeCond.SetStringField(message, "MESSAGE");
                    }
                    objRowWithEqCond.SetStringField(message, "MESSAGE");

                    if (-1 != facility)
                    {
                        objRowWithLikeCond.SetIntField(facility, "FACILITY");
                    }
                    objRowWithEqCond.SetIntField(facility, "FACILITY");

                    if (-1 != severity)
                    {
                        objRowWithLikeCond.SetIntField(severity, "SEVERITY");
                    }
                    objRowWithEqCond.SetIntField(severity, "SEVERITY");

                    if (0 < sourceComputer.Length)
                    {
                        objRowWithLikeCond.SetStringField(sourceComputer, "SOURCE_COMPUTER");
                    }
                    objRowWithEqCond.SetStringField(sourceComputer, "SOURCE_COMPUTER");

                    // Date and time have no "not given" value, so both rows always carry the
                    // picker values.
                    objRowWithLikeCond.SetDateField(date, "DATE");
                    objRowWithEqCond.SetDateField(date, "DATE");

                    objRowWithLikeCond.SetTimeField(time, "TIME");
                    objRowWithEqCond.SetTimeField(time, "TIME");

                    if (-1 != sourcePid)
                    {
                        objRowWithLikeCond.SetIntField(sourcePid, "SOURCE_PID");
                    }
                    objRowWithEqCond.SetIntField(sourcePid, "SOURCE_PID");

                    if (0 < sourceProcess.Length)
                    {
                        objRowWithLikeCond.SetStringField(sourceProcess, "SOURCE_PROCESS");
                    }
                    objRowWithEqCond.SetStringField(sourceProcess, "SOURCE_PROCESS");

                    if (0 < rawMessage.Length)
                    {
                        objRowWithLikeCond.SetStringField(rawMessage, "RAW_MESSAGE");
                    }
                    objRowWithEqCond.SetStringField(rawMessage, "RAW_MESSAGE");

                    using (var searchingWorker = new BackgroundWorker())
                    {
                        searchingWorker.WorkerSupportsCancellation = true;
                        searchingWorker.DoWork += new DoWorkEventHandler(worker_DoWork);
                        searchingWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

                        // The worker gets the profile type and both rows, so the DoWork handler
                        // needs no other input from this control.
                        searchingWorker.RunWorkerAsync(new WorkerArgument()
                        {
                            ProfileType = ProfileType.Syslog,
                            PartialMatchRow = objRowWithLikeCond,
                            StrictMatchRow = objRowWithEqCond
                        });

                        // waitForm is assigned before ShowDialog. The completion event is raised
                        // through the UI thread's message loop, which ShowDialog runs, so the
                        // handler finds this form already set.
                        waitForm = new WaitForm(searchingWorker);
                        waitForm.ShowDialog();
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure while connecting or building the rows is logged here and not
                // rethrown, so Evaluate returns normally.
                LANDETROLog.LogInfo(Properties.Resources.FailedReadingRegistryEntry, exp.Message);
            }
        }

        /// <summary>
        /// Walks every profile folder of the requested type, then each profile in it and each rule
        /// of that profile. One FilterWr is initialised with each rule's filter and tested against
        /// both rows, so a rule can land in either list, both or neither.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker obj = sender as BackgroundWorker;
                WorkerArgument workerArg = e.Argument as WorkerArgument;
                ProfilesManager objProfMgr = new ProfilesManager();
                RulesManager objRuleMgr = new RulesManager();

                Filter filter = new Filter();
                FilterWr filterWr = new FilterWr();
                filterWr.CreateNewFilter();

                partialMatchRules.Clear();
                strictMatchRules.Clear();

                // Processing profile folders and profiles of selected type of profile
                foreach (ProfileFolder objProfileFolder in objProfMgr.GetProfileFolders())
                {
                    if (objProfileFolder.Type == workerArg.ProfileType)
                    {
                        foreach (Profile objProfile in objProfMgr.GetProfiles(objProfileFolder.Id))
                        {
                            foreach (RuleInfo rule in objRuleMgr.GetRulesForProfile(objProfile.Id))
                            {
                                // Rules that do not carry the current profile's id are skipped,
                                // but the cancel check below still runs for them.
                                if (rule.ProfileId == objProfile.Id)
                                {
                                    filter = rule.Filter;
                                    filterWr.InitFilter(filter);

                                    if (filterWr.IsMatch(workerArg.PartialMatchRow))
                                    {
                                        partialMatchRules.Add(rule);
                                    }
                                    if (filterWr.IsMatch(workerArg.StrictMatchRow))
                                    {
                                        strictMatchRules.Add(rule);
                                    }
                                }
                                // Cancellation is checked after each rule. When it is requested,
                                // both lists are emptied, so a cancelled search reports no
                                // matches.
                                if (obj.CancellationPending)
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
            catch (Exception exp)
            {
                // An exception stops the walk and leaves whatever rules were already added in the
                // lists.
                LANDETROLog.LogException(exp);
            }
        }

        /// <summary>
        /// This handler also runs after a cancel or a caught exception, so the main page always
        /// gets the lists in their final state.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            mainPage.StrictMatchRules = strictMatchRules;
            mainPage.PartialMatchRules = partialMatchRules;
            waitForm.Tag = true;
            waitForm.Close();
        }
    }
}
