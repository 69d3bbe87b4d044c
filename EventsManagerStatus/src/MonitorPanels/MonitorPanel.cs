using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro.UI.ToolStrips;

namespace EventsManagerStatus.MonitorPanels
{
    /// <summary>
    /// Base of the status page's panels (shaped like CalvaTro's DashboardPanel): a 25 px header
    /// strip with icon, title, an optional extra button and the expand/collapse button; the panel's
    /// own controls sit below it. Views create panels by class name and talk to them through
    /// OnRequest; panels reach the page and the other panels through PanelsCreator.
    /// </summary>
    [ToolboxItem(false)]
    public class MonitorPanel : UserControl
    {
        private bool expanded = true;
        private int expandedHeight;
        private IMonitorPanelsCreator panelsCreator;

        private ToolStrip toolStrip;
        private ToolStripLabel toolStripImage;
        private ToolStripLabel toolStripTitle;
        private ToolStripButton toolStripExpand;
        private ToolStripButton toolStripExtra;

        public event EventHandler ExtraBtnClick;

        public MonitorPanel()
        {
            InitializeComponent();
            // The designer height is the first height to come back to if the panel is expanded
            // without having been collapsed.
            expandedHeight = Height;
        }

        [Localizable(true)]
        public string Title
        {
            get { return toolStripTitle.Text; }
            set { toolStripTitle.Text = value; }
        }

        public Image TitleIcon
        {
            get { return toolStripImage.Image; }
            set { toolStripImage.Image = value; }
        }

        public bool Expanded
        {
            get { return expanded; }
            set { Expand(value); }
        }

        /// <summary>
        /// Subclasses call it without a null check, so the view must set it before any request or
        /// worker result reaches the panel.
        /// </summary>
        [Browsable(false)]
        public IMonitorPanelsCreator PanelsCreator
        {
            get { return panelsCreator; }
            set { panelsCreator = value; }
        }

        public Image ExtraBtnImage
        {
            get { return toolStripExtra.Image; }
            set { toolStripExtra.Image = value; }
        }

        public string ExtraBtnToolTip
        {
            get { return toolStripExtra.ToolTipText; }
            set { toolStripExtra.ToolTipText = value; }
        }

        public bool ExtraBtnVisible
        {
            get { return toolStripExtra.Visible; }
            set { toolStripExtra.Visible = value; }
        }

        /// <summary>
        /// Requests from the page or other panels (method names are compared ignoring case by the
        /// panels). The base answers nothing.
        /// </summary>
        public virtual object OnRequest(string senderId, string method, params object[] list)
        {
            return null;
        }

        private void Expand(bool expand)
        {
            // Setting the same state twice does nothing. Without this, a second collapse would
            // save the header height as the expanded height.
            if (expanded == expand)
                return;
            expanded = expand;
            if (!expand)
            {
                // Only the header stays; the height is kept to come back to.
                expandedHeight = Height;
                Height = toolStrip.Height;
                toolStripExpand.Image = Properties.Resources.Expand;
            }
            else
            {
                // Restores the height saved at the last collapse. A height set while collapsed is
                // overwritten here.
                Height = expandedHeight;
                toolStripExpand.Image = Properties.Resources.Collapse;
            }
        }

        private void toolStripExpand_Click(object sender, EventArgs e)
        {
            Expand(!expanded);
        }

        private void toolStripExtra_Click(object sender, EventArgs e)
        {
            // Null when nobody has subscribed. The button is hidden by default anyway
            // (ExtraBtnVisible).
            if (ExtraBtnClick != null)
                ExtraBtnClick(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // DrawRectangle covers width + 1 pixels, hence the -1. For a 307 px wide panel the
            // border runs from x 0 to 306.
            using (Pen pen = new Pen(DisplayInformation.ColorTable.BorderDark))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }

        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripImage = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTitle = new System.Windows.Forms.ToolStripLabel();
            this.toolStripExpand = new System.Windows.Forms.ToolStripButton();
            this.toolStripExtra = new System.Windows.Forms.ToolStripButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.BackColor = DisplayInformation.ColorTable.MonitorPanelBackground;
            this.toolStrip.CanOverflow = false;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripImage,
            this.toolStripTitle,
            this.toolStripExpand,
            this.toolStripExtra});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(307, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // toolStripImage
            // 
            this.toolStripImage.Name = "toolStripImage";
            this.toolStripImage.Size = new System.Drawing.Size(0, 22);
            // 
            // toolStripTitle
            // 
            this.toolStripTitle.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.toolStripTitle.Name = "toolStripTitle";
            this.toolStripTitle.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripTitle.Text = "<Title>";
            // 
            // toolStripExpand
            // 
            this.toolStripExpand.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripExpand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripExpand.Image = Properties.Resources.Collapse;
            this.toolStripExpand.Name = "toolStripExpand";
            this.toolStripExpand.Size = new System.Drawing.Size(23, 22);
            this.toolStripExpand.Text = "Expand/Collapse";
            this.toolStripExpand.Click += new System.EventHandler(this.toolStripExpand_Click);
            // 
            // toolStripExtra
            // 
            this.toolStripExtra.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripExtra.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripExtra.Name = "toolStripExtra";
            this.toolStripExtra.Size = new System.Drawing.Size(23, 22);
            this.toolStripExtra.Visible = false;
            this.toolStripExtra.Click += new System.EventHandler(this.toolStripExtra_Click);
            // 
            // MonitorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.toolStrip);
            this.DoubleBuffered = true;
            this.Name = "MonitorPanel";
            this.Size = new System.Drawing.Size(307, 237);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
