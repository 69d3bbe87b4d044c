using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaTro.UI
{
    /// <summary>
    /// Navigation panel holding a list of action links stacked under the title. The links of
    /// ActionsList are placed in navigationPanel; RefreshList re-stacks the visible ones after
    /// their Visible state changed and AutoResize fits the panel's height to them.
    /// </summary>
    public class ActionsNavigationPanel : NavigationPanel
    {
        private const int GroupSpacing = 8;
        private const int LinkSpacing = 2;
        private const int BottomSpacing = 8;

        private CollectionEx<ActionLinkLabel> actionsList;
        private bool layoutPending;
        protected Panel navigationPanel;

        public ActionsNavigationPanel()
        {
            InitializeComponent();

            this.actionsList = new CollectionEx<ActionLinkLabel>();
            this.actionsList.Change += new EventHandler(actionsList_Change);
        }

        private void InitializeComponent()
        {
            this.navigationPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // navigationPanel
            // 
            this.navigationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.navigationPanel.Location = new System.Drawing.Point(12, 44);
            this.navigationPanel.Name = "navigationPanel";
            this.navigationPanel.Size = new System.Drawing.Size(this.Width - 24, 20);
            // 
            // ActionsNavigationPanel
            // 
            this.Controls.Add(this.navigationPanel);
            this.Name = "ActionsNavigationPanel";
            this.Controls.SetChildIndex(this.labelTitle, 0);
            this.Controls.SetChildIndex(this.navigationPanel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CollectionEx<ActionLinkLabel> ActionsList
        {
            get { return this.actionsList; }
        }

        /// <summary>
        /// Stacks the visible links from the top of navigationPanel, with a gap before each link
        /// that starts a group. While the panel itself is hidden the links all read as hidden, so
        /// the work waits until it is shown.
        /// </summary>
        public void RefreshList()
        {
            if (!this.Visible)
            {
                this.layoutPending = true;
                return;
            }
            this.layoutPending = false;

            int top = 0;
            bool first = true;
            foreach (ActionLinkLabel link in this.actionsList)
            {
                if (!link.Visible)
                    continue;

                if (link.StartsGroup && !first)
                    top += GroupSpacing;

                link.Location = new Point(0, top);
                top += link.Height + LinkSpacing;
                first = false;
            }
            this.navigationPanel.Height = Math.Max(top, 1);
        }

        /// <summary>
        /// Sets the panel's height so that every visible link shows.
        /// </summary>
        public void AutoResize()
        {
            if (!this.Visible)
            {
                this.layoutPending = true;
                return;
            }
            this.Height = this.navigationPanel.Top + this.navigationPanel.Height + BottomSpacing;
        }

        private void actionsList_Change(object sender, EventArgs e)
        {
            // Keeps navigationPanel's children equal to the list, in list order.
            this.navigationPanel.SuspendLayout();
            for (int i = this.navigationPanel.Controls.Count - 1; i >= 0; i--)
            {
                ActionLinkLabel link = this.navigationPanel.Controls[i] as ActionLinkLabel;
                if (link != null && !this.actionsList.Contains(link))
                    this.navigationPanel.Controls.RemoveAt(i);
            }
            foreach (ActionLinkLabel link in this.actionsList)
            {
                if (!this.navigationPanel.Controls.Contains(link))
                    this.navigationPanel.Controls.Add(link);
            }
            this.navigationPanel.ResumeLayout(false);

            this.RefreshList();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.RefreshList();
            this.AutoResize();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible && this.layoutPending)
            {
                this.RefreshList();
                this.AutoResize();
            }
        }
    }
}
