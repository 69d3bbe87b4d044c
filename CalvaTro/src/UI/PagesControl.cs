/*
 * Hosts a set of pages behind a row of toolbar buttons and shows one at a time. On load it picks a
 * tab-style or secondary renderer from IsMainBar and, if a Framework is set, asks it (cast to
 * Controller) for the pages under this control's ID, adds one button per page and activates the
 * first. A button click or SelectPage leads to ActivatePage, which moves the check mark, leaves
 * the old page, fetches the new one from the controller, docks and shows it with the old splitter
 * position, then hides the old one. IPage calls such as OnSelect and SplitterPosition are
 * forwarded to the active page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CalvaTro.Data;
using CalvaTro.UI.ToolStrips;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography.X509Certificates;

namespace CalvaTro.UI
{
    #region PageControl CLASS DEFINITION

    [ToolboxItem(false)]
    partial class PagesControl : UserControl, IPage
    {
        /// <summary>
        /// constructor where components are initialized
        /// </summary>
        public PagesControl()
        {
            InitializeComponent();

            // Defaults to the tab-style main bar; callers clear it through IsMainBar before the
            // control loads.
            isMainBar = true;
        }

        #region IPage Related Code

        //////////////////////////////////////////////////////////////////////////////////
        #region IPage IMPLEMENTATION
        //////////////////////////////////////////////////////////////////////////////////

        public void OnSelect()
        {
            if (activePage != null)
            {
                ((IPage)activePage).OnSelect();
            }
        }

        public void OnLeave()
        {
            if (activePage != null)
            {
                ((IPage)activePage).OnLeave();
            }
        }

        public int SplitterPosition
        {
            get
            {
                // -1 means there is no active page; ActivatePage relies on that value to skip
                // restoring the splitter.
                if (activePage != null && activePage is IPage)
                {
                    return ((IPage)activePage).SplitterPosition;
                }

                return -1;
            }
            set
            {
                if (activePage != null && activePage is IPage)
                {
                    ((IPage)activePage).SplitterPosition = value;
                }
            }
        }

        /// <summary>
        /// the identifier used to identify the page
        /// </summary>
        public string ID
        {
            get { return pageId; }
            set { pageId = value; }
        }

        /// <summary>
        /// this property is used to set the caption of a page.
        /// </summary>
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        /// <summary>
        /// this property is used to set the tooltip
        /// not used atm
        /// </summary>
        public string ToolTipText
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        /// <summary>
        /// this property is used to set the icon of a page.
        /// not used atm
        /// </summary>
        public Icon Icon
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// a pointer on the framework object, that is holding this control
        /// </summary>
        public IFramework Framework
        {
            get { return framework; }
            set { framework = value; }
        }

        /// <summary>
        /// This container reports no main page and no page parts; these setters and SelectPagePart
        /// do nothing.
        /// </summary>
        public string MainPageCaption
        {
            get { return null; }
            set {}
        }

        public string MainPageId
        {
            get { return null; }
            set {}
        }

        public bool ContainsPagePart(string id)
        {
            return false;
        }
        public void SelectPagePart(string id)
        {

        }

        /// <summary>
        /// Write-only; it is read in PagesControl_Load and AddPage, so it must be set before the
        /// control loads for the renderer and button kind to match.
        /// </summary>
        public bool IsMainBar
        {
            set {
                isMainBar = value;
            }
        }

        private void PagesControl_Load(object sender, EventArgs e)
        {
            if (isMainBar)
            {
                toolStrip.Renderer = new TabToolStripRenderer();
            }
            else
            {
                toolStrip.Renderer = new SecondaryToolStripRendered();
            }

            // Without a Framework no buttons or pages are created.
            if (Framework != null)
            {
                LoadPages();
            }
        }
        //////////////////////////////////////////////////////////////////////////////////
        #endregion
        //////////////////////////////////////////////////////////////////////////////////

        #endregion
        #region Custom Code

        public void LoadPages()
        {
            // Framework must be a Controller here, otherwise the cast throws InvalidCastException.
            List<BasicPageData> pages = ((Controller)Framework).GetPages(ID);

            foreach (BasicPageData page in pages)
            {
                AddPage(page);
            }

            // An empty list leaves no page active and no button checked.
            if (pages.Count > 0)
            {
                ActivatePage(pages[0].ID);
            }
        }

        public void SelectPage(string pageId)
        {
            ActivatePage(pageId);
        }

        private void AddPage(BasicPageData page)
        {
            ToolStripButton toolStripButton;

            if (isMainBar)
            {
                toolStripButton = new TabStripButton();
            }
            else
            {
                toolStripButton = new ToolStripButton();
                // Secondary-bar buttons are plain buttons drawn with a bold copy of their default
                // font.
                toolStripButton.Font = new Font(toolStripButton.Font, FontStyle.Bold);
            }

            toolStripButton.Text = page.Caption;
            toolStripButton.Click += new EventHandler(OnToolbarButtonClick);
            if (page.Icon != null)
                toolStripButton.Image = page.Icon.ToBitmap();
                
            // The page ID kept in Tag is how clicks and SetToolbarCheckState map a button back to
            // its page.
            toolStripButton.Tag = page.ID;
            toolStrip.Items.Add(toolStripButton);
        }

        void OnToolbarButtonClick(object sender, EventArgs e)
        {
            ToolStripButton toolStripButton = sender as ToolStripButton;
            // Clicking the already checked button does not reactivate its page, but the strip is
            // still repainted.
            if (!toolStripButton.Checked && toolStripButton.Tag != null)
            {
                ActivatePage(toolStripButton.Tag as string);
            }

            toolStrip.Invalidate();
        }

        private void ActivatePage(string id)
        {
            // Asking for the page that is already shown does nothing, so repeated SelectPage calls
            // with the same ID are cheap.
            if (activePage == null || ((IPage)activePage).ID != id)
            {
                this.UseWaitCursor = true;

                SetToolbarCheckState(id);
                // Read before activePage changes so the new page opens at the old page's split; -1
                // (no old page) keeps the new page's own position.
                int splitterPosition = SplitterPosition;
                Control oldActivePage = activePage;

                if (activePage != null)
                {
                    ((IPage)activePage).OnLeave();
                    ((IPage)activePage).Framework.SetStatusBar(String.Empty, -1,false);
                }

                // If FindPage returns null, nothing new is shown, yet the old page is still hidden
                // below while the new ID's button stays checked.
                activePage = ((Controller)Framework).FindPage(id);

                if (activePage != null)
                {
                    activePage.Parent = this;
                    if (!Contains(activePage))
                    {
                        Container.Add(activePage);
                    }
                    activePage.Dock = DockStyle.Fill;
                    activePage.Visible = true;
                    // Brought to the front so it covers the old page, which is still visible until
                    // it is hidden below.
                    activePage.BringToFront();

                    if (splitterPosition != -1)
                    {
                        SplitterPosition = splitterPosition;
                    }

                    ((IPage)activePage).OnSelect();
                }

                // The old page is hidden after the new one is shown, not removed from the
                // controls.
                if (oldActivePage != null)
                {
                    oldActivePage.Hide();
                }

                this.UseWaitCursor = false;
            }
        }
        private void SetToolbarCheckState(string id)
        {
            // Every toolbar item is cast to ToolStripButton, so any other item type would throw
            // InvalidCastException here.
            foreach (ToolStripButton btn in toolStrip.Items)
            {
                if (btn.Tag as string != id)
                    btn.Checked = false;
                else
                {
                    // Tab buttons also get TabSelected; this method only ever sets it true.
                    if (btn is TabStripButton)
                        (btn as TabStripButton).TabSelected = true;
                    
                    btn.Checked = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Fills the clip rectangle with a vertical gradient from the professional color table; any
        /// drawing exception is swallowed.
        /// </summary>
        private void panelLine_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // LinearGradientBrush throws on a rectangle with zero width or height, so empty
                // clip areas are skipped.
                if (e.ClipRectangle.Height > 0 && e.ClipRectangle.Width > 0)
                {
                    Color begColor = ProfessionalColors.ImageMarginGradientBegin;
                    Color endColor = ProfessionalColors.GripLight;
                    LinearGradientMode gradMode = LinearGradientMode.Vertical;
                    using (LinearGradientBrush gradBrush = new LinearGradientBrush(e.ClipRectangle, begColor, endColor, gradMode))
                    {
                        e.Graphics.FillRectangle(gradBrush, e.ClipRectangle);
                    }
                }
            }
            catch { }
        }
    }

    #endregion
}
