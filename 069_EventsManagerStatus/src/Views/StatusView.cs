using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using EventsManagerStatus.MonitorPanels;
using GarreNo;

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
            // Setting the caption can resize the AutoLabel. Its Resize handler then recomputes the
            // header height.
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
            // Replacing the list only swaps the reference. No controls are added to or removed
            // from panelMain here.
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
            // Keeps the header tall enough for the wrapped description plus a 7 px gap. For
            // example, a description ending at 40 gives a 47 px header.
            panelTop.Height = lblDescription.Bottom + 7;
        }
        #endregion

        #endregion
    }
}
