using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selmcrmi.DbStructure;
using selmcrmi.ImportExportSettings;

namespace EnterpriseMaintenance.Controls
{
    /// <summary>
    /// The kinds of events a job takes (LogTypes: the checked ones) and their filters (JobFilters:
    /// W3C and syslog filters edited with DW3CFilterProperties / DSyslogFilterProperties)
    /// (DNewJobWizard, DJobProperties).
    /// </summary>
    public class DataFilterControl : UserControl
    {
        /// <summary>The kinds the wizard offers (DNewJobWizard_Load: Event, DLP, Audit).</summary>
        private static readonly LogType[] kinds = { LogType.Event, LogType.DLP, LogType.Audit };
        /// <summary>
        /// Must stay the same length and order as kinds: list item i stands for kinds[i].
        /// </summary>
        private static readonly string[] kindNames = { "Windows events", "W3C logs", "Syslog messages" };

        private Label lblDescription;
        private CheckedListBox lbLogTypes;
        private Button btnFilter;
        private IDictionary<LogType, JobFilter> jobFilters = new Dictionary<LogType, JobFilter>();

        public DataFilterControl()
        {
            InitializeComponent();
            foreach (string name in kindNames)
                lbLogTypes.Items.Add(name);
            UpdateState();
        }

        /// <summary>
        /// The getter reads the check boxes in kinds order. The setter unchecks every kind when
        /// given null.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<LogType> LogTypes
        {
            get
            {
                List<LogType> list = new List<LogType>();
                for (int i = 0; i < kinds.Length; i++)
                    if (lbLogTypes.GetItemChecked(i))
                        list.Add(kinds[i]);
                return list;
            }
            set
            {
                for (int i = 0; i < kinds.Length; i++)
                    lbLogTypes.SetItemChecked(i, value != null && value.Contains(kinds[i]));
            }
        }

        [System.ComponentModel.Browsable(false)]
        public IDictionary<LogType, JobFilter> JobFilters
        {
            get { return jobFilters; }
            // The value is copied, so later edits here leave the caller's dictionary alone, while
            // the getter hands out the live one. Null gives an empty dictionary.
            set { jobFilters = value != null ? new Dictionary<LogType, JobFilter>(value) : new Dictionary<LogType, JobFilter>(); }
        }

        public event EventHandler DataChanged;

        public bool ValidateData()
        {
            if (LogTypes.Count == 0)
            {
                CommonUtils.MsgBox.Show(this, "Please select at least one kind of events.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lbLogTypes.Focus();
                return false;
            }
            return true;
        }

        private void OnChange()
        {
            // Handlers get null event args.
            if (DataChanged != null)
                DataChanged(this, null);
        }

        private void UpdateState()
        {
            int i = lbLogTypes.SelectedIndex;
            // SelectedIndex is -1 with nothing selected. The Filter button stays off then, and for
            // Event, which this control gives no filter.
            btnFilter.Enabled = i >= 0 && kinds[i] != LogType.Event;
        }

        private void lbLogTypes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so a handler reading LogTypes here
            // still sees the old state.
            OnChange();
        }

        private void lbLogTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            // The button is enabled only with a selection, so SelectedIndex is not -1 here.
            LogType type = kinds[lbLogTypes.SelectedIndex];
            JobFilter filter;
            // With no stored filter, filter stays null and the dialog gets null.
            jobFilters.TryGetValue(type, out filter);
            if (type == LogType.W3C)
            {
                DW3CFilterProperties dlg = new DW3CFilterProperties();
                dlg.JobFilter = filter;
                // Cancel keeps the stored filter and raises no DataChanged.
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                jobFilters[type] = dlg.JobFilter;
            }
            else
            {
                DSyslogFilterProperties dlg = new DSyslogFilterProperties();
                dlg.JobFilter = filter;
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                jobFilters[type] = dlg.JobFilter;
            }
            OnChange();
        }

        private void InitializeComponent()
        {
            this.lblDescription = new Label();
            this.lbLogTypes = new CheckedListBox();
            this.btnFilter = new Button();
            this.SuspendLayout();
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(-3, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "&Events the job takes (select one to filter it):";
            this.lbLogTypes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbLogTypes.CheckOnClick = true;
            this.lbLogTypes.IntegralHeight = false;
            this.lbLogTypes.Location = new System.Drawing.Point(0, 16);
            this.lbLogTypes.Name = "lbLogTypes";
            this.lbLogTypes.Size = new System.Drawing.Size(351, 100);
            this.lbLogTypes.TabIndex = 1;
            this.lbLogTypes.ItemCheck += new ItemCheckEventHandler(this.lbLogTypes_ItemCheck);
            this.lbLogTypes.SelectedIndexChanged += new EventHandler(this.lbLogTypes_SelectedIndexChanged);
            this.btnFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFilter.Location = new System.Drawing.Point(276, 122);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(75, 23);
            this.btnFilter.TabIndex = 2;
            this.btnFilter.Text = "&Filter...";
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new EventHandler(this.btnFilter_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnFilter);
            this.Controls.Add(this.lbLogTypes);
            this.Controls.Add(this.lblDescription);
            this.Name = "DataFilterControl";
            this.Size = new System.Drawing.Size(351, 265);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
