/*
 * Page control that shows one child page part at a time by adopting the part's content panel and
 * navigation panels into its own areas. It shows the active part's panels and hides the others.
 * Panels that belong to the composite itself when it loads are recorded, so switching parts hides
 * only the panels that came from parts. Each part's navigation panel list is cached by its ID and
 * reused when that part is loaded again. Selecting the composite passes the selection on to the
 * active part.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalvaTro.UI
{
    public class CompositePageControl : PageControl
    {
        private PageControl activePagePart;
        /// <summary>
        /// Maps a part ID to the navigation panels collected from that part on its first load.
        /// </summary>
        private Dictionary<string, List<Control>> navigationPanels;
        /// <summary>
        /// The composite's own navigation panels; ClearCustomPanels never hides these.
        /// </summary>
        private List<Control> existingNavigationPanels;
        private IContainer components = null;

        public CompositePageControl() : base()
        {
            InitializeComponent();
            
            navigationPanels = new Dictionary<string, List<Control>>();
            existingNavigationPanels = new List<Control>();
        }

        private void CompositePageControl_Load(object sender, EventArgs e)
        {
            BuildExistingNavigationPanelsList();
        }

        /// <summary>
        /// Runs on Load and skips panels already registered to a part, so adopted part panels are
        /// not counted as the composite's own.
        /// </summary>
        protected virtual void BuildExistingNavigationPanelsList()
        {
            existingNavigationPanels.Clear();
            foreach (Control c in this.navigationControl.Controls)
            {
                if (c is NavigationPanel && !IsPartPanel(c))
                {
                    this.existingNavigationPanels.Add(c);
                }
            }
        }

        private bool IsPartPanel(Control c)
        {
            foreach (List<Control> list in navigationPanels.Values)
            {
                if (list.Contains(c))
                    return true;
            }
            return false;
        }

        private void AddNavigationPanels(PageControl pagePart)
        {
            List<Control> list = null;
            // On a cache hit, the list captured on the first load is used even if the part's
            // navigation controls have changed since, and parts sharing an ID share one list.
            if (navigationPanels.ContainsKey(pagePart.ID))
            {
                list = navigationPanels[pagePart.ID];
            }
            else
            {
                list = new List<Control>();
                // Panels are only collected here; adding them to this control below moves them out
                // of the part's Controls collection, so moving them during this loop would change
                // the collection being enumerated.
                foreach (Control c in pagePart.navigationControl.Controls)
                {
                    if (c is NavigationPanel)
                    {
                        list.Add(c);
                    }
                }
                this.navigationPanels.Add(pagePart.ID, list);
            }

            foreach (Control panel in list)
            {
                if (!this.navigationControl.Controls.Contains(panel))
                    this.navigationControl.Controls.Add(panel);
                else
                    panel.Show();
                // Brings each part panel to the top of the z-order, above the composite's own
                // panels.
                panel.BringToFront();
            }
        }

        private void ClearCustomPanels() 
        {
            // Part panels are only hidden, not removed, so AddNavigationPanels can show them again
            // later.
            foreach (Control c in navigationControl.Controls)
            {
                if (c is NavigationPanel && !existingNavigationPanels.Contains(c))
                {
                    c.Hide();
                }
            }           
        }

        public override void OnSelect()
        {
            base.OnSelect();

            if (this.activePagePart != null)
                this.activePagePart.OnSelect();
        }

        protected virtual void LoadPage(PageControl pagePart)
        {
            if (pagePart != null)
            {
                navigationControl.SuspendLayout();
                panelPageContent.SuspendLayout();

                // On the first load the part's content panel is moved into this control; on later
                // loads it is already a child here and only needs to be shown.
                if (!this.panelPageContent.Contains(pagePart.panelPageContent))
                {
                    panelPageContent.Controls.Add(pagePart.panelPageContent);
                }
                else
                {
                    pagePart.panelPageContent.Show();
                    pagePart.panelPageContent.BringToFront();
                }

                // The previous part is left and hidden here; when the same part is loaded again
                // it stays shown and is only selected again below.
                if (this.activePagePart != null && this.activePagePart != pagePart)
                {
                    this.activePagePart.OnLeave();
                    this.activePagePart.panelPageContent.Hide();
                    ClearCustomPanels();
                }
                pagePart.OnSelect();

                // Runs after ClearCustomPanels, so the new part's panels are shown again even if
                // that call just hid them.
                AddNavigationPanels(pagePart);

                this.activePagePart = pagePart;

                navigationControl.ResumeLayout();
                panelPageContent.ResumeLayout();
            }
            else
            {
                // A null part deselects: the current part is left and its content and navigation
                // panels are hidden.
                if (this.activePagePart != null)
                {
                    this.activePagePart.OnLeave();
                    this.activePagePart.panelPageContent.Hide();
                    ClearCustomPanels();
                }
                this.activePagePart = null;
            }
        }

        /// <summary>
        /// Setting the property goes through LoadPage, so assigning null leaves and hides the
        /// current part.
        /// </summary>
        public PageControl ActivePagePart
        {
            set
            {
                this.LoadPage(value);
                this.activePagePart = value;
            }
            get
            {
                return activePagePart;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.navigationControl.SuspendLayout();
            this.SuspendLayout();
            this.Name = "CompositePageControl";
            this.Load += new EventHandler(this.CompositePageControl_Load);
            this.navigationControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
