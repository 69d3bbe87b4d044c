/*
 * Lets the user tick audit operations in a checked list and hands the choice back through public
 * fields. The caller fills SelectedOperations to pre-tick rows, shows the form, then reads Result
 * and SelectedOperations after it closes. On load the list is rebuilt only when the constructor
 * flag is true; otherwise the label reports no connection over an empty list. Selection changes
 * keep the ALL row and the individual rows consistent, using lastIndex to tell when the selection
 * has moved off ALL.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using DbConnector;
using Logger;
namespace Computers
{
    public partial class Operations : System.Windows.Forms.Form
    {
        public List<String> SelectedOperations;
        public bool IsConfig;
        public bool Result;
        /// <summary>
        /// Index selected on the previous change, or -1 before any selection; the handler compares
        /// it with the current index to detect a move away from the ALL row.
        /// </summary>
        private int lastIndex = -1;


        public Operations(bool isOracleConnection)
        {
            InitializeComponent();
            
            SelectedOperations = new List<string>();
            IsConfig = isOracleConnection;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            SelectedOperations.Clear();
            // CheckedItems holds Checked and Indeterminate rows alike, so when ALL is ticked every
            // row, ALL included, is returned.
            foreach (string op in lstOperations.CheckedItems)
            {
                SelectedOperations.Add(op);
            }
            Result = true;
            Close();
        }

        private void Operations_VisibleChanged(object sender, EventArgs e)
        {

        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // Result is set only by these two buttons; closing the form any other way leaves its
            // previous value.
            Result = false;
            Close();
        }

              

        private void lstOperations_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstOperations.SelectedIndex < 0)
                return;

            lstOperations.Enabled = false;

            if (lstOperations.SelectedItem == (object)"ALL")
            {
                // Ticking ALL marks every other row Indeterminate, and unticking it clears them.
                // This relies on ALL being row 0, which still holds after sorting because "ALL"
                // precedes "ALTER" at the third letter.
                if (lstOperations.GetItemChecked(0))
                {
                    for (int i = 1; i < lstOperations.Items.Count; i++)
                    {
                        lstOperations.SetItemCheckState(i, CheckState.Indeterminate);
                    }
                }
                else
                {
                    for (int i = 1; i < lstOperations.Items.Count; i++)
                    {
                        lstOperations.SetItemCheckState(i, CheckState.Unchecked);
                    }
                }
            }
            // modiful ALL s-a deselctat,deci si selecteze un operator 
            // trebuie sa deselectez celelatle
            if (lastIndex == 0 && lstOperations.SelectedIndex != 0)
            {
                for (int i = 0; i < lstOperations.Items.Count; i++)
                    lstOperations.SetItemCheckState(i, CheckState.Unchecked);

                lstOperations.SetItemCheckState(lstOperations.SelectedIndex, CheckState.Checked);
            }
            lastIndex = lstOperations.SelectedIndex;

            lstOperations.Enabled = true;
        }
        private void Operations_Load( object sender, EventArgs e )
        {           
            lstOperations.Items.Clear();
            lbState.Visible = true;
            if (IsConfig == false)
                lbState.Text = "no connection";
            else
            {
                lbState.Visible = false;
                lstOperations.Items.Add("ALL");
                lstOperations.Items.Add("ALTER");
                lstOperations.Items.Add("AUDIT");
                lstOperations.Items.Add("COMMENT");
                lstOperations.Items.Add("DELETE");
                lstOperations.Items.Add("EXECUTE");
                lstOperations.Items.Add("GRANT");
                lstOperations.Items.Add("INDEX");
                lstOperations.Items.Add("INSERT");
                lstOperations.Items.Add("LOCK");
                lstOperations.Items.Add("READ");
                lstOperations.Items.Add("RENAME");
                lstOperations.Items.Add("SELECT");
                lstOperations.Items.Add("UPDATE");

                // FindString matches the first row beginning with the text, so pre-ticked names
                // must match the row captions.
                foreach (string selectedOp in SelectedOperations)
                {
                    lstOperations.SetItemChecked(lstOperations.FindString(selectedOp), true);

                }
               
                lstOperations.Sorted = true;
            }
            lstOperations.Refresh();
        }
    }
}
