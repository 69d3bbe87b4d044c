/*
 * A status view with a computer selector above a table of panels added by AddPanels for
 * "Statistics". Choosing a computer disables the combo box and starts a 200 ms timer whose single
 * tick raises OnComputerChanged with an empty string for the first, all-computers entry, or the
 * combo text otherwise. The combo's Tag holds a bool that is false while AddComputers repopulates
 * the items, so the selection changes this causes raise no event.
 */
using System;
using System.Data;
using System.Windows.Forms;
using GarreNo;
using System.Collections.Generic;
using selmcrmi;
using selmcrmi.PannelSettings;

namespace EventsManagerStatus.Views
{
    public class StatisticsStatusView : StatusView
    {
        #region Private Fields
        /// <summary>
        /// Receives an empty string for the all-computers entry, otherwise the combo box text.
        /// </summary>
        public delegate void ComputerChanged(string computerName);
        public event ComputerChanged OnComputerChanged;

        /// <summary>
        /// The full list last passed to Computers, including any names beyond maxItems that the
        /// combo does not show.
        /// </summary>
        private List<string> computersList = new List<string>();

        /// <summary>
        /// Most computer names added to the combo; with 1500 names it holds the all-computers entry
        /// plus the first 1000.
        /// </summary>
        private int maxItems = 1000;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label lblSelectComp;
        private System.Windows.Forms.ComboBox cbComputers;
        private Timer timer;
        #endregion

        #region Public Methods
        public StatisticsStatusView(IMonitorPanelsCreator panelsCreator)
        {
            InitializeComponent();

            this.panelsCreator = panelsCreator;

            AddPanels(tableLayoutPanel, "Statistics");

            // Tag must hold a bool before any selection change, because the handler unboxes it.
            cbComputers.Tag = true;

            // A null list adds no names; it only selects the first item if nothing is selected.
            AddComputers(null);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Case-insensitive membership test; a null list gives false.
        /// </summary>
        private bool Exists(List<string> list, string value)
        {
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (String.Compare(list[i], value, true) == 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A non-null list replaces every item with the all-computers entry followed by up to
        /// maxItems names. Clearing the items leaves nothing selected, and this branch does not
        /// select one.
        /// </summary>
        private void AddComputers(List<string> computers)
        {
            try
            {                
                this.cbComputers.Tag = false;
                if (computers != null)
                {
                    this.cbComputers.Items.Clear();
                    this.cbComputers.Items.Add(Properties.Resources.allComputers);
                    if (computers.Count <= maxItems)
                    {
                        this.cbComputers.Items.AddRange(computers.ToArray());
                    }
                    else
                    {
                        for (int i = 0; i < maxItems; i++)
                        {
                            this.cbComputers.Items.Add(computers[i]);
                        }
                    }
                    this.computersList = computers;
                }
                else if (this.cbComputers.SelectedIndex == -1)
                {
                    this.cbComputers.SelectedIndex = 0;
                }
                this.cbComputers.Tag = true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Write-only; the assigned list goes straight to AddComputers.
        /// </summary>
        public List<string> Computers
        {
            set { AddComputers(value); }
        }

        #endregion

        private void StatisticsStatusView_Load(object sender, EventArgs e)
        {

        }

        #region WinForm Events
        /// <summary>
        /// Disabling the combo makes further changes ignored until it is enabled again, and the
        /// timer delay lets the choice settle before the event fires.
        /// </summary>
        private void cbComputers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((bool)cbComputers.Tag && cbComputers.Enabled)
            {
                cbComputers.Enabled = false;
                timer.Start();
            }
        }

        private void cbComputers_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter treats typed text as a selection; the handler does not read its EventArgs.
                this.cbComputers_SelectedIndexChanged(sender, null);
            }
        }

        /// <summary>
        /// Stops at once so each selection raises at most one event. A typed name that is not in
        /// the list leaves SelectedIndex at -1, so its text is sent as is.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            if (this.OnComputerChanged != null)
            {
                if (cbComputers.SelectedIndex == 0)
                {
                    this.OnComputerChanged("");
                }
                else
                {
                    this.OnComputerChanged(cbComputers.Text);
                }
            }
        }

        /// <summary>
        /// The setter replaces only the field; the handlers and the panelMain placement from
        /// InitializeComponent stay on the previous instance.
        /// </summary>
        public ComboBox ComputersCombo
        {
            get { return cbComputers; }
            set { cbComputers = value; }
        }
        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the timer, which is disposed with it.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatisticsStatusView));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblSelectComp = new System.Windows.Forms.Label();
            this.cbComputers = new System.Windows.Forms.ComboBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.cbComputers);
            this.panelMain.Controls.Add(this.lblSelectComp);
            this.panelMain.Controls.Add(this.tableLayoutPanel);
            resources.ApplyResources(this.panelMain, "panelMain");
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // lblSelectComp
            // 
            resources.ApplyResources(this.lblSelectComp, "lblSelectComp");
            this.lblSelectComp.Name = "lblSelectComp";
            // 
            // cbComputers
            // 
            this.cbComputers.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cbComputers.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbComputers.FormattingEnabled = true;
            this.cbComputers.Items.AddRange(new object[] {
            resources.GetString("cbComputers.Items")});
            resources.ApplyResources(this.cbComputers, "cbComputers");
            this.cbComputers.Name = "cbComputers";
            this.cbComputers.SelectedIndexChanged += new System.EventHandler(this.cbComputers_SelectedIndexChanged);
            this.cbComputers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbComputers_KeyDown);
            // 
            // timer
            // 
            this.timer.Interval = 200;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // StatisticsStatusView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "StatisticsStatusView";
            this.Title = "Statistics";
            this.TitleDescription = "The Statistics shows a graphic representation of the collection performed during today and also shows the counts for the collected events.";
            this.Load += new System.EventHandler(this.StatisticsStatusView_Load);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
