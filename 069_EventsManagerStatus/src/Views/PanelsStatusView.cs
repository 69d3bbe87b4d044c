using System;
using System.Windows.Forms;
using GarreNo;
using System.Collections.Generic;
using selmcrmi;
using selmcrmi.PannelSettings;

namespace EventsManagerStatus.Views
{
    /// <summary>
    /// A status view whose panels come from the view's entry in the panel settings
    /// (PannelManager): the General and Job Activity views.
    /// </summary>
    public abstract class PanelsStatusView : StatusView
    {
        #region Private Fields
        private PannelManager panelsManager = new PannelManager();
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        #endregion

        #region Public Methods
        protected PanelsStatusView(IMonitorPanelsCreator panelsCreator, string viewName, string title, string titleDescription)
        {
            InitializeComponent();
            this.Name = viewName.Replace(" ", "") + "StatusView";
            this.Title = title;
            this.TitleDescription = titleDescription;

            this.panelsCreator = panelsCreator;

            AddPanels(viewName);
        }
        #endregion

        #region Private Methods
        private void SetRowAndColumns(int columnCount, int rowCount)
        {
            try
            {
                this.tableLayoutPanel.ColumnCount = columnCount;
                this.tableLayoutPanel.RowCount = rowCount;

                this.tableLayoutPanel.ColumnStyles.Clear();
                for (int i = 0; i < columnCount; i++)
                {
                    this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                }

                this.tableLayoutPanel.RowStyles.Clear();
                for (int i = 0; i < rowCount; i++)
                {
                    this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
        }

        private void InsertMonitorPanel(EventsManagerStatus.MonitorPanels.MonitorPanel monitorPanel, int column, int row, int columnSpan, int rowSpan)
        {
            try
            {
                monitorPanel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
                this.tableLayoutPanel.Controls.Add(monitorPanel, column, row);
                this.tableLayoutPanel.SetColumnSpan(monitorPanel, columnSpan);
                this.tableLayoutPanel.SetRowSpan(monitorPanel, rowSpan);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
        }

        private void AddPanels(string viewName)
        {
            try
            {
                ViewInfo viewInfo = panelsManager.GetViewInfo(viewName);
                SetRowAndColumns(viewInfo.Cols, viewInfo.Rows);
                List<PannelInfo> pannelInfos = panelsManager.GetPannelInfosForView(viewInfo.Id);
                for (int i = 0; i < pannelInfos.Count; i++)
                {
                    PannelInfo pannelInfo = pannelInfos[i];
                    try
                    {
                        // A panel whose class is not found is skipped and logged.
                        EventsManagerStatus.MonitorPanels.MonitorPanel monitorPanel =
                                       (EventsManagerStatus.MonitorPanels.MonitorPanel)Activator.CreateInstance(
                                           Type.GetType("EventsManagerStatus.MonitorPanels." + pannelInfo.Name));

                        monitorPanel.PanelsCreator = panelsCreator;
                        monitorPanel.Tag = pannelInfo;
                        monitorPanel.Expanded = pannelInfo.Status.Equals("1") ? true : false;
                        monitorPanel.Height = pannelInfo.Height;
                        monitorPanel.TabStop = false;

                        InsertMonitorPanel(monitorPanel, pannelInfo.Column, pannelInfo.Row, pannelInfo.ColumnSpan, pannelInfo.RowSpan);
                        panelsList.Add(monitorPanel);
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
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
