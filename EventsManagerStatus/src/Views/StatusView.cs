/*
 * A user control with a header (title, description and icon) above a main panel, which subclasses
 * fill with monitor panels through AddPanels. AddPanels takes a TableLayoutPanel and a view name,
 * and reads the grid size and the list of panels from the panel settings. For each panel it
 * creates the type by reflection, gives it panelsCreator and its settings, places it in its cell
 * and adds it to panelsList. panelsCreator must be set before AddPanels, because each panel copies
 * it when created. Each step logs its own failure, so one bad panel does not stop the others.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using EventsManagerStatus.MonitorPanels;
using GarreNo;
using selmcrmi.PannelSettings;

namespace EventsManagerStatus.Views
{
    /// <summary>
    /// View that contains a list of monitor panels
    /// </summary>
    public partial class StatusView : UserControl
    {
        #region Public

        #region Properties

        /// <summary>
        /// Title
        /// </summary>
        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// Title description
        /// </summary>
        public string TitleDescription
        {
            get { return lblDescription.Caption; }
            set
            {
                lblDescription.Caption = value;
            }
        }

        /// <summary>
        /// Title image
        /// </summary>
        public Image TitleImage
        {
            get { return pictureBox.Image; }
            set { pictureBox.Image = value; }
        }

        /// <summary>
        /// List of monitor panels
        /// </summary>
        public List<MonitorPanel> PanelsList
        {
            // The setter replaces the list, and AddPanels appends to whichever list is current.
            get { return panelsList; }
            set { panelsList = value; }
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public StatusView()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods

        #region View
        /// <summary>
        /// The List of the monitor panels shown on the view
        /// </summary>
        protected List<MonitorPanel> panelsList = new List<MonitorPanel>();
        /// <summary>
        /// Monitor panels creator
        /// </summary>
        protected IMonitorPanelsCreator panelsCreator;

        /// <summary>
        /// Supplies the view grid and the panel settings, read by AddPanels.
        /// </summary>
        private PannelManager panelsManager = new PannelManager();

        /// <summary>
        /// Clears the old styles first, so that a repeated call does not stack them. Each column
        /// gets an equal percent share (three columns at 100 each gives a third apiece), and each
        /// row sizes to its content.
        /// </summary>
        private void SetRowAndColumns(TableLayoutPanel tableLayoutPanel, int columnCount, int rowCount)
        {
            try
            {
                tableLayoutPanel.ColumnCount = columnCount;
                tableLayoutPanel.RowCount = rowCount;

                tableLayoutPanel.ColumnStyles.Clear();
                for (int i = 0; i < columnCount; i++)
                {
                    tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                }

                tableLayoutPanel.RowStyles.Clear();
                for (int i = 0; i < rowCount; i++)
                {
                    tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Anchoring to top, left and right makes the panel's width follow its column while it
        /// keeps its own height.
        /// </summary>
        private void InsertMonitorPanel(TableLayoutPanel tableLayoutPanel, EventsManagerStatus.MonitorPanels.MonitorPanel monitorPanel, int column, int row, int columnSpan, int rowSpan)
        {
            try
            {
                monitorPanel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
                tableLayoutPanel.Controls.Add(monitorPanel, column, row);
                tableLayoutPanel.SetColumnSpan(monitorPanel, columnSpan);
                tableLayoutPanel.SetRowSpan(monitorPanel, rowSpan);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Exception, "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Fills the table with the panels that the panel settings give the view.
        /// </summary>
        protected void AddPanels(TableLayoutPanel tableLayoutPanel, string viewName)
        {
            // A failure here, for example when the view info is missing, is logged and leaves the
            // table without panels.
            try
            {
                //Get the panels for the view
                ViewInfo viewInfo = panelsManager.GetViewInfo(viewName);
                //set the necessary rows and columns in the table layout
                SetRowAndColumns(tableLayoutPanel, viewInfo.Cols, viewInfo.Rows);
                //get the pannels for the selected view
                List<PannelInfo> pannelInfos = panelsManager.GetPannelInfosForView(viewInfo.Id);
                //create tha pannel and add it to the view
                for (int i = 0; i < pannelInfos.Count; i++)
                {
                    PannelInfo pannelInfo = pannelInfos[i];
                    try
                    {
                        // Type.GetType with a name that has no assembly part finds only types in
                        // the calling assembly or mscorlib. An unknown name yields null,
                        // CreateInstance then throws, and the catch below skips that panel.
                        EventsManagerStatus.MonitorPanels.MonitorPanel monitorPanel =
                                       (EventsManagerStatus.MonitorPanels.MonitorPanel)Activator.CreateInstance(
                                           Type.GetType("EventsManagerStatus.MonitorPanels." + pannelInfo.Name));

                        monitorPanel.PanelsCreator = panelsCreator;
                        // Tag keeps the settings record, so each panel can read its own layout
                        // data.
                        monitorPanel.Tag = pannelInfo;

                        // A Status of "1" means expanded and any other value means collapsed; a
                        // null Status throws and skips the panel.
                        monitorPanel.Expanded = pannelInfo.Status.Equals("1") ? true : false;

                        monitorPanel.Height = pannelInfo.Height;
                        monitorPanel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
                        monitorPanel.TabStop = false;

                        // InsertMonitorPanel logs its own errors, so the panel is still added to
                        // panelsList even if placing it failed.
                        InsertMonitorPanel(tableLayoutPanel, monitorPanel, pannelInfo.Column, pannelInfo.Row, pannelInfo.ColumnSpan, pannelInfo.RowSpan);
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

        #region Events
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void lblDescription_Resize(object sender, EventArgs e)
        {
            // Keeps the header 7 pixels below the description, so the header grows and shrinks as
            // the description wraps, up to its MaxHeight of 39.
            panelTop.Height = lblDescription.Bottom + 7;
        }
        #endregion

        #endregion
    }
}
