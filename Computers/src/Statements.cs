/*
 * Lets the user tick SQL statement types loaded from an Oracle configuration and returns them
 * through SelectedStatements and Result. The Load event starts a background worker that fetches
 * and sorts the statement names. On completion the names fill the checked list with an ALL
 * STATEMENTS row forced to the top, and any names the caller put in SelectedStatements beforehand
 * are ticked. Ticking or unticking the ALL row ticks or unticks every other row, and moving the
 * selection off that row unticks it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;
using DbConnector;
using Logger;
namespace Computers
{
    public partial class Statements : System.Windows.Forms.Form
    {
        public List<String> SelectedStatements;
        public bool Result;
        public OracleConfig config;
        List<string> stmts = new List<string>();
        private int lastIndex = -1;

        public Statements(OracleConfig _config)
        {
            InitializeComponent();
            config = _config;
            SelectedStatements = new List<string>();

            this.MouseWheel -= new MouseEventHandler(Statements_MouseWheel);
        }

        private void Statements_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            SelectedStatements.Clear();
            foreach (string st in lstStatements.CheckedItems)
            {
                // The ALL STATEMENTS row is a display helper and is never returned, so a full
                // selection comes back as the individual names.
                if (!st.Contains("ALL STATEMENTS"))
                    SelectedStatements.Add(st);
            }
            Result = true;
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Result = false;
            Close();
        }

        private void lstOperations_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (lstStatements.SelectedIndex < 0)
                    return;

                lstStatements.Enabled = false;


                // FindString matches by prefix; index is -1 when no row starts with that text.
                int index = lstStatements.FindString("ALL STATEMENTS");
                if (lstStatements.SelectedIndex == index)
                {
                    lstStatements.Enabled = false;

                    if (lstStatements.GetItemChecked(index))
                    {
                        for (int i = 0; i < lstStatements.Items.Count; i++)
                        {
                            if (i != index)
                                lstStatements.SetItemCheckState(i, CheckState.Checked);
                        }
                    }
                    else
                        for (int i = 0; i < lstStatements.Items.Count; i++)
                        {
                            if (i != index)
                                lstStatements.SetItemCheckState(i, CheckState.Unchecked);
                        }

                    lstStatements.Enabled = true;
                }
                // Because lastIndex remembers the previous selection, leaving the ALL row for
                // another row unticks ALL without touching the others.
                if (lastIndex == index && lstStatements.SelectedIndex != index)
                {
                    lstStatements.SetItemChecked(index, false);
                }
                lastIndex = lstStatements.SelectedIndex;


                lstStatements.Enabled = true;
            }
            catch (Exception err)
            {
                // Failures while rewriting check states are logged as warnings rather than
                // propagated.
                LANDETROLog.LogWarning(err.Message);
            }

        }

        private void Statements_Load(object sender, EventArgs e)
        {
            lstStatements.Items.Clear();
            lbState.Visible = true;
            if (config == null)
                lbState.Text = "no connection";
            else
            {
                lbState.Text = "loading...";
                if (bwLoadStatements.IsBusy == false)
                {
                    this.Cursor = Cursors.WaitCursor;
                    bwLoadStatements.RunWorkerAsync();
                }
            }
        }

        private void bwLoadStatements_DoWork(object sender, DoWorkEventArgs e)
        {
            if (config != null)
            {
                // Runs on the worker thread; the list is sorted ascending here before the UI
                // thread adds it.
                stmts = config.GetStatementsListFromServer();
                if (stmts != null)
                {
                    MyStringListSorter sorter = new MyStringListSorter(0);
                    stmts.Sort(sorter);
                }
            }
        }

        private void bwLoadStatements_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On a worker error the label stays visible and shows the message, and the list
            // remains empty.
            if (e.Error != null)
            {
                lbState.Text = e.Error.Message;
                LANDETROLog.LogWarning(e.Error.Message);
                this.Cursor = Cursors.Arrow;
                return;
            }

            lbState.Visible = false;

            if (stmts != null)
            {
                foreach (string s in stmts)
                    lstStatements.Items.Add(s);

                // Any server-supplied ALL STATEMENTS row is removed before one is inserted at
                // index 0, so the helper row sits at the top rather than at its sorted position.
                int index = lstStatements.FindString("ALL STATEMENTS");
                if (index >= 0)
                    lstStatements.Items.RemoveAt(index);

                lstStatements.Items.Insert(0, "ALL STATEMENTS");

                lstStatements.Refresh();
            }

            CheckState state = CheckState.Checked;

            // When the caller pre-selected as many names as there are statement rows, the ALL row
            // is ticked too. For example, 5 loaded statements give 6 rows, so 5 selected names
            // tick row 0.
            if (SelectedStatements.Count == lstStatements.Items.Count - 1)
            {
                lstStatements.SetItemCheckState(0, CheckState.Checked);
            }
            foreach (string s in SelectedStatements)
            {
                // Names not found in the loaded list give -1 and are skipped.
                int found = lstStatements.FindString(s);
                if (found >= 0)
                    lstStatements.SetItemCheckState(found, state);
            }

            this.Cursor = Cursors.Arrow;

        }
    }
}
