using System.Windows.Forms;

namespace EventsManagerStatus.Views
{
    /// <summary>
    /// A status view whose panels come from the view's entry in the panel settings
    /// (PannelManager): the General and Job Activity views.
    /// </summary>
    public abstract class PanelsStatusView : StatusView
    {
        #region Private Fields
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        #endregion

        #region Public Methods
        protected PanelsStatusView(IMonitorPanelsCreator panelsCreator, string viewName, string title, string titleDescription)
        {
            InitializeComponent();
            // Spaces are dropped from the view name, so "Job Activity" becomes
            // "JobActivityStatusView".
            this.Name = viewName.Replace(" ", "") + "StatusView";
            this.Title = title;
            this.TitleDescription = titleDescription;

            this.panelsCreator = panelsCreator;

            // This must follow InitializeComponent, which creates tableLayoutPanel.
            AddPanels(tableLayoutPanel, viewName);
        }
        #endregion

        #region Windows Forms Designer generated code
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.AutoScroll = true;
            this.panelMain.Controls.Add(this.tableLayoutPanel);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
