/*
 * Arranges dashboard panels in side-by-side columns. Each layout pass recomputes the bounds of
 * every visible panel: panels stack top to bottom within their column, and a panel moves down
 * below any earlier multi-column panel it would overlap. Absolute-width columns are subtracted
 * first, and what remains of the width after padding, gaps and a scroll bar allowance goes to
 * DashboardColumn.CalculateRealWidth to size each column. Columns must exist before panels are
 * added to them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaTro.UI
{
    public class DashboardControl : UserControl
    {
        /// <summary>
        /// Pixel gap between adjacent columns; ySpace is the gap between stacked panels.
        /// </summary>
        private const int xSpace = 7;
        private const int ySpace = 7;
        /// <summary>
        /// Width reserved for the vertical scroll bar while it is visible.
        /// </summary>
        private const int scrollSize = 12;
        private Timer timerRecalculate;
        private List<DashboardColumn> columns;
        private IContainer components = null;

        public DashboardControl()
        {
            InitializeComponent();

            this.columns = new List<DashboardColumn>();
            this.Dock = DockStyle.Fill;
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
            this.components = new Container();
            this.timerRecalculate = new Timer(this.components);
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this.Name = "DashboardControl";
            this.Padding = new Padding(7);
            this.Size = new Size(544, 396);
            this.Layout += new LayoutEventHandler(this.DashboardControl_Layout);
            this.ResumeLayout(false);
        }

        public void AddColumn(string id, SizeType sizeType, int width)
        {
            DashboardColumn column = new DashboardColumn(id, sizeType, width);
            this.columns.Add(column);
        }

        public void AddPanel(string columnId, DashboardPanel panel)
        {
            this.AddPanel(columnId, panel, panel.Height);
        }

        public void AddPanel(string columnId, DashboardPanel panel, int height)
        {
            this.AddPanel(columnId, panel, height, panel.ColoumnSpan);
        }

        /// <summary>
        /// Every column with a matching ID receives the panel, and an unknown ID adds nothing; a
        /// height of -1 keeps the panel's current height.
        /// </summary>
        public void AddPanel(string columnId, DashboardPanel panel, int height, int columnSpan)
        {
            for (int i = 0; i < this.columns.Count; i++)
                {
                    if (this.columns[i].ID == columnId)
                    {
                        this.columns[i].Panels.Add(panel);
                        panel.TabStop = false;
                        
                        if (height != -1)
                            panel.Height = height;
                        panel.ColoumnSpan = columnSpan;
                        this.Controls.Add(panel);
                    }
                }
        }

        /// <summary>
        /// Updates every column with the given ID, then lays the panels out again at once.
        /// </summary>
        public void SetColumnSize(string id, SizeType sizeType, int width)
        {
            for (int i = 0; i < this.columns.Count; i++)
            {
                if (this.columns[i].ID == id)
                {
                    this.columns[i].SizeType = sizeType;
                    this.columns[i].Width = width;
                }
            }
            this.CalculateRects();
        }

        public override void Refresh()
        {
            this.CalculateRects();
            base.Refresh();
        }

        private void CalculateRects()
        {
            int scrollWidth = GetScrollState(ScrollableControl.ScrollStateVScrollVisible) ? scrollSize : 0;
            // Example: Width 544, padding 7 on each side, 3 columns, no scroll bar gives 544 - 14
            // - 14 = 516; if one column is Absolute with width 200, the other columns size
            // themselves from 316.
            int totalWidth = Width - (Padding.Left + Padding.Right) - ((columns.Count - 1) * xSpace) - scrollWidth;
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].SizeType == SizeType.Absolute)
                    totalWidth -= columns[i].Width;
            }

            int left = this.Padding.Left;
            List<DashboardPanel> spanPanels = new List<DashboardPanel>();

            for (int i = 0; i < columns.Count; i++)
            {
                DashboardColumn column = this.columns[i];
                int width = column.CalculateRealWidth(totalWidth);
                // AutoScrollPosition.Y is zero or negative, so scrolling shifts every column's
                // first panel upward.
                int top = this.Padding.Top + this.AutoScrollPosition.Y;

                foreach (DashboardPanel panel in column.Panels)
                {
                    if (!panel.Visible)
                        continue;

                    // The starting width is always replaced, either by the spanned width or by the
                    // column width.
                    int fwSpace = panel.Width;
                    if (panel.ColoumnSpan > 1)
                        fwSpace = CalculatePanelSpan(panel.ColoumnSpan, i, totalWidth);
                    else
                        fwSpace = width;

                    // The overlap test and the next panel's top use RealHeight, while the applied
                    // bounds keep panel.Height.
                    Rectangle rect = new Rectangle(left, top, fwSpace, panel.RealHeight);
                    // Columns are processed left to right, so a multi-column panel placed in an
                    // earlier column, or higher in this one, pushes later overlapping panels below
                    // it.
                    this.CalculatePanelsIntersections(ref rect, spanPanels);
                    panel.Bounds = new Rectangle(rect.Left, rect.Top, rect.Width, panel.Height);
                    top = rect.Bottom + ySpace;
                    if (panel.ColoumnSpan > 1)
                        spanPanels.Add(panel);
                }

                left += width + xSpace;
            }
        }

        private int CalculatePanelSpan(int span, int columnIdx, int totalWidth)
        {
            int totalSpace = 0;
            // A span is clamped to the remaining columns. Example: span 3 starting at column 2 of
            // 4 covers columns 2 and 3, their two widths plus one xSpace.
            int limit = Math.Min(columnIdx + span, columns.Count);

            for (int i = columnIdx; i < limit; i++)
            {
                int w = columns[i].CalculateRealWidth(totalWidth);
                totalSpace += w;
                if (i != limit - 1)
                    totalSpace += xSpace;
            }

            return totalSpace;
        }

        private void CalculatePanelsIntersections(ref Rectangle rect, List<DashboardPanel> spanPanels)
        {
            foreach (DashboardPanel span in spanPanels)
            {
                // Earlier multi-column panels are tested once each, in the order they were placed.
                if (span.Bounds.IntersectsWith(rect))
                {
                    rect = new Rectangle(rect.Left, span.Bounds.Bottom + ySpace, rect.Width, rect.Height);
                }
            }
        }

        private void DashboardControl_Layout(object sender, LayoutEventArgs e)
        {
            this.CalculateRects();
        }
    }
}
