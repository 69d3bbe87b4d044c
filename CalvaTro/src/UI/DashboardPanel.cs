/*
 * A collapsible WinForms panel with a header tool strip holding an image, a title and an
 * expand/collapse button, above a client panel for content. It paints its own white background, a
 * dark outer border and an inner border whose colour depends on Border. Collapsing shrinks Height
 * to the tool strip height and remembers the earlier height, and expanding restores that height.
 * RealHeight reports the space a collapsed panel stands for, taken from its Dependencies. The
 * header's look comes from DashboardPanelHeaderRenderer, which is attached on Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro.UI;
using static CalvaTro.UI.ToolStrips.DisplayInformation;
using CalvaTro.Properties;
using System.Collections.Generic;

namespace CalvaTro.UI
{
    [ToolboxItem(false)]
    public class DashboardPanel : UserControl
    {
        /// <summary>
        /// Vertical gap in pixels counted between each adjacent pair of dependency panels in
        /// RealHeight.
        /// </summary>
        const int ySpace = 7;

        private bool expanded;
        private int coloumnSpan;
        /// <summary>
        /// Height to restore on expand. It is captured at construction and again each time the
        /// panel goes from expanded to collapsed.
        /// </summary>
        private int expandedHeight;
        private List<DashboardPanel> dependencies;
        private BorderType border;
        /// <summary>
        /// Protected, so derived panels can place their content in it.
        /// </summary>
        protected Panel pnlClient;

#region Components

        private System.ComponentModel.IContainer components = null;

        private ToolStripLabel toolStripTitle;
        private ToolStripLabel toolStripPlaceHolder;
        private ToolStripButton toolStripExpand;
        private ToolStripLabel toolStripImage;
        protected ToolStrip toolStrip;

#endregion

#region Constructors and Destructors

        /// <summary>
        /// expandedHeight is read after InitializeComponent, so it starts from the designer size of
        /// 237.
        /// </summary>
        public DashboardPanel()
        {
            InitializeComponent();
            coloumnSpan = 1;
            expanded = true;
            expandedHeight = Height;
            TabStop = false;
            // Keeps header items on the strip rather than moving them into an overflow menu.
            toolStrip.CanOverflow = false;
        }

#endregion

#region Public  Methods and Operators

        /// <summary>
        /// Values below 2, including zero and negatives, are stored as 1.
        /// </summary>
        public int ColoumnSpan
        {
            get { return coloumnSpan; }
            set
            {
                if (value > 1)
                    coloumnSpan = value;
                else
                    coloumnSpan = 1;
            }
        }

        /// <summary>
        /// The setter goes through Expand, so Height and the button image change together with the
        /// flag.
        /// </summary>
        public bool Expanded
        {
            get { return expanded; }
            set { Expand(value); }
        }

        [Localizable(true)]
        public string Title
        {
            get { return toolStripTitle.Text; }
            set { toolStripTitle.Text = value; }
        }

        public Image Image
        {
            get { return toolStripImage.Image; }
            set { toolStripImage.Image = value; }
        }

        /// <summary>
        /// When expanded, this is just Height. When collapsed with dependencies of heights 100 and
        /// 50, the result is 100 + 50 + 1 × 7 = 157, and Math.Max with the collapsed Height of 25
        /// gives 157. With no dependencies it falls back to Height.
        /// </summary>
        public int RealHeight
        {
            get
            {
                if (Expanded)
                    return Height;
                int result = 0;
                if (dependencies != null && dependencies.Count > 0)
                {
                    foreach (DashboardPanel item in dependencies)
                        result += item.Height;
                    result += (dependencies.Count - 1) * ySpace;
                }
                return Math.Max(result, Height);
            }
        }

        /// <summary>
        /// Created lazily. The setter accepts null, and the next get then makes a new empty list.
        /// </summary>
        public List<DashboardPanel> Dependencies
        {
            get
            {
                if (dependencies == null)
                    dependencies = new List<DashboardPanel>();
                return dependencies;
            }
            set { dependencies = value; }
        }

        /// <summary>
        /// Refresh repaints at once, so a border change shows without waiting for another paint.
        /// </summary>
        [Category("Appearance")]
        public BorderType Border
        {
            get { return border; }
            set
            {
                border = value;
                Refresh();
            }
        }
#endregion

#region Methods

        /// <summary>
        /// Order matters: the background fill comes first, or it would cover both borders.
        /// </summary>
        private void DashboardPanel_Paint(object sender, PaintEventArgs e)
        {
            DrawBackground(e.Graphics);
            DrawBorder(e.Graphics);
            DrawInnerBorder(e.Graphics);
        }

        private void DrawInnerBorder(Graphics g)
        {
            // Starts just below the header strip, then shrinks by one pixel on each side. At
            // 307×237 with toolStrip.Bottom 25, this gives (1,25,304,210), which becomes
            // (2,26,302,208).
            Rectangle innerClientRectangle = new Rectangle(1, toolStrip.Bottom, Width - 3, Height - toolStrip.Bottom - 2);
            innerClientRectangle.Inflate(-1, -1);
            // Any BorderType other than Valid or Error draws no inner border.
            if (border == BorderType.Valid)
            {
                using (Pen pen = new Pen(Color.FromArgb(234, 255, 234)))
                {
                    pen.Width = 3;
                    g.DrawRectangle(pen, innerClientRectangle);
                    g.DrawRectangle(pen, innerClientRectangle);
                }
            }
            else if (border == BorderType.Error)
            {
                using (Pen pen = new Pen(Color.FromArgb(255, 225, 226)))
                {
                    pen.Width = 3;
                    g.DrawRectangle(pen, innerClientRectangle);
                }
            }
        }

        private void DrawBackground(Graphics g)
        {
            Rectangle innerClientRectangle = new Rectangle(0, 0, Width, Height);
            g.FillRectangle(Brushes.White, innerClientRectangle);
        }

        private void DrawBorder(Graphics g)
        {
            // Width and height are reduced by 1 because DrawRectangle draws one pixel past the
            // right and bottom edges.
            Rectangle clientRectangle = new Rectangle(0, 0, Width - 1, Height - 1);
            using (Pen penBrush = new Pen(ColorTable.BorderDark))
                g.DrawRectangle(penBrush, clientRectangle);
        }

        /// <summary>
        /// Repaints on every layout pass so that the borders follow size changes.
        /// </summary>
        private void DashboardPanel_Layout(object sender, LayoutEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// wasExpanded keeps a second collapse from overwriting the saved height with the collapsed
        /// tool strip height.
        /// </summary>
        private void Expand(bool expand)
        {
            bool wasExpanded = expanded;
            expanded = expand;
            if (!expand)
            {
                if (wasExpanded)
                    expandedHeight = Height;
                Height = toolStrip.Height;
                toolStripExpand.Image = Resources.expand16;
            }
            else
            {
                Height = expandedHeight;
                toolStripExpand.Image = Resources.collapse16;
            }
        }

        /// <summary>
        /// The renderer is assigned here rather than in InitializeComponent.
        /// </summary>
        private void DashboardPanel_Load(object sender, EventArgs e)
        {
            toolStrip.Renderer = new DashboardPanelHeaderRenderer();
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            Expand(!Expanded);
        }
#endregion

#region Dispose

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlClient = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripPlaceHolder = new System.Windows.Forms.ToolStripLabel();
            this.toolStripImage = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTitle = new System.Windows.Forms.ToolStripLabel();
            this.toolStripExpand = new System.Windows.Forms.ToolStripButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlClient
            // 
            this.pnlClient.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlClient.BackColor = System.Drawing.Color.White;
            this.pnlClient.Location = new System.Drawing.Point(4, 29);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(299, 204);
            this.pnlClient.TabIndex = 0;
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripPlaceHolder,
            this.toolStripImage,
            this.toolStripTitle,
            this.toolStripExpand});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(307, 25);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripPlaceHolder
            // 
            this.toolStripPlaceHolder.Name = "toolStripPlaceHolder";
            this.toolStripPlaceHolder.Size = new System.Drawing.Size(10, 22);
            this.toolStripPlaceHolder.Text = " ";
            // 
            // toolStripImage
            // 
            this.toolStripImage.Name = "toolStripImage";
            this.toolStripImage.Size = new System.Drawing.Size(0, 22);
            // 
            // toolStripTitle
            // 
            this.toolStripTitle.Name = "toolStripTitle";
            this.toolStripTitle.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripTitle.Size = new System.Drawing.Size(43, 22);
            this.toolStripTitle.Text = "<Title>";
            // 
            // toolStripExpand
            // 
            this.toolStripExpand.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripExpand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripExpand.Image = global::CalvaTro.Properties.Resources.collapse16;
            this.toolStripExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripExpand.Name = "toolStripExpand";
            this.toolStripExpand.Size = new System.Drawing.Size(23, 22);
            this.toolStripExpand.Text = "Expand/Collapse";
            this.toolStripExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // DashboardPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.pnlClient);
            this.DoubleBuffered = true;
            this.Name = "DashboardPanel";
            this.Size = new System.Drawing.Size(307, 237);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.DashboardPanel_Layout);
            this.Load += new System.EventHandler(this.DashboardPanel_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DashboardPanel_Paint);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

    }
}
