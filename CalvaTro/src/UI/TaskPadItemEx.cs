/*
 * A Windows Forms control that draws an image, a bold title and wrapping rows of clickable text
 * links, and raises LinkClicked with a link's id when the link is clicked or chosen with Enter.
 * CalculateRects works out the image, title, link and selection rectangles from Padding, the fonts
 * and measured text, sets the control's Height to fit them, and repaints. Paint then draws from
 * those cached rectangles, and HitTest maps mouse points onto them. Hover and keyboard focus are
 * kept as indexes into the link list, with -1 meaning none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


using System.Resources;
using System.Threading;

namespace CalvaTro.UI
{
    [Localizable(true)]
    public class TaskPadItemEx : UserControl
    {

        #region "Private constants"

        /// <summary>
        /// Gap between the title and the first link row, and between link rows. hSpace is half of
        /// the horizontal step between links, which is hSpace * 2 + 2 = 16 pixels.
        /// </summary>
        const int vSpace = 7;
        const int hSpace = 7;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timerRefresh;
        private Font titleFont;
        private Color titleColor;
        /// <summary>
        /// The rectangles here and below are in client coordinates and are only valid after
        /// CalculateRects has run.
        /// </summary>
        private Rectangle titleRect;
        private Rectangle imageRect;
        private Rectangle selectionRect;
        private Font linkFont;
        private Color linkColor;
        private Font linkHoverFont;
        private Color linkHoverColor;
        private Bitmap imageMain;
        private string title;
        private List<LinkItem> links;
        /// <summary>
        /// Wrap limit for link rows, capped at the content width. It is compared with a link's
        /// right edge, not with the row's own width.
        /// </summary>
        private int maximumLinksWidth = 800;
        /// <summary>
        /// Index of the link under the mouse, or -1; the link at this index is drawn with the
        /// underlined hover font.
        /// </summary>
        private int nHoverLink = -1;
        /// <summary>
        /// Index of the keyboard-focused link, or -1. It is set by clicks and arrow/Tab keys, and
        /// reset to 0 on GotFocus when it is out of range.
        /// </summary>
        private int nFocusLink = -1;
        /// <summary>
        /// Kept by MouseEnter and MouseLeave so hot-track drawing only happens while the pointer is
        /// over the control.
        /// </summary>
        private bool mouseIsInsideControl = false;
        private bool hotTrack = false;


        #endregion

        #region "Public types"

        /// <summary>
        /// Result of HitTest. LinkIndex only means something when Position is Link; otherwise it
        /// stays at its default of 0.
        /// </summary>
        public class HitTestData
        {
            public HitTestPosition Position;
            public int LinkIndex;
        }

        #endregion

        #region "Private types"

        /// <summary>
        /// One link: Id is what LinkClicked receives, Text is what gets drawn, and Rect is filled
        /// in by CalculateRects.
        /// </summary>
        private class LinkItem
        {
            private string text;
            private Rectangle rect;
            private string id;

            public LinkItem()
            {
                text = "LinkItem";
            }

            public string Id
            {
                get
                {
                    return id;
                }

                set
                {
                    id = value;
                }
            }

            public string Text
            {
                get
                {
                    return text;
                }

                set
                {
                    text = value;
                }
            }

            public Rectangle Rect
            {
                get
                {
                    return rect;
                }

                set
                {
                    rect = value;
                }
            }

        }

        #endregion

        #region "Protected functions"

        /// <summary>
        /// Disposing the components container also disposes the refresh timer, which was created
        /// inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The timer is created with the components container so Dispose releases it.
        /// ApplyResources runs after the defaults set here, so localized resource values take
        /// precedence.
        /// </summary>
        private void InitializeComponent()
        {

            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskPadItemEx));
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
           
            this.SuspendLayout();
            // 
            // timerRefresh
            // 
            this.timerRefresh.Interval = 50;
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // TaskPadItem
            // 
            this.BackColor = System.Drawing.Color.White;
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(100, 50);
            this.Name = "TaskPadItem";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.TaskPadItem_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TaskPadItem_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TaskPadItem_MouseMove);
            this.PaddingChanged += new System.EventHandler(this.TaskPadItem_PaddingChanged);
            this.MouseEnter += new System.EventHandler(this.TaskPadItem_MouseEnter);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TaskPadItem_Paint);
            this.MouseLeave += new System.EventHandler(this.TaskPadItem_MouseLeave);
            this.SizeChanged += new System.EventHandler(this.TaskPadItem_SizeChanged);
            this.ResumeLayout(false);
        }

        
        /// <summary>
        /// Builds a closed outline with quarter arcs of diameter 2 * cornerRadius, going clockwise
        /// from the top-left corner. GraphicsPath joins each segment to the previous one, and
        /// CloseFigure joins the last segment back to the start.
        /// </summary>
        internal static GraphicsPath CreateRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            GraphicsPath roundedRect = new GraphicsPath();
            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            roundedRect.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundedRect.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundedRect.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            roundedRect.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundedRect.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            roundedRect.CloseFigure();
            return roundedRect;
        }



        #endregion

        #region "Events"

        /// <summary>
        /// Raised from MouseDown on a link and from Enter on the focused link; it carries the
        /// link's Id.
        /// </summary>
        public event LinkClickedDelegate LinkClicked;

        #endregion

        #region "Public delegates"

        public delegate void LinkClickedDelegate(string linkId);

        #endregion

        #region "Public enums"

        public enum HitTestPosition
        {
            None = 0,
            Image = 1,
            Title = 2,
            Link = 3
        }


        #endregion

        #region "Events handlers"

        /// <summary>
        /// The order matters: the background, including any hot-track gradient, is filled first so
        /// the image, title and links are painted on top of it.
        /// </summary>
        private void TaskPadItem_Paint(object sender, PaintEventArgs e)
        {
           
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            DrawBackground(e.Graphics);
            DrawMainImage(e.Graphics);
            DrawTitle(e.Graphics);
            DrawLinks(e.Graphics);

            
        }
        

        /// <summary>
        /// Turning the timer off and on restarts its 50 ms interval, so a burst of size changes
        /// leads to a single layout pass once resizing pauses.
        /// </summary>
        private void TaskPadItem_SizeChanged(object sender, EventArgs e)
        {
            timerRefresh.Enabled = false;
            timerRefresh.Enabled = true;
        }

        private void TaskPadItem_PaddingChanged(object sender, EventArgs e)
        {
            CalculateRects();
        }

        private void TaskPadItem_Load(object sender, EventArgs e)
        {
            CalculateRects();
        }


        /// <summary>
        /// The timer is one-shot: it lays out once, then stops until the next size change.
        /// </summary>
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            CalculateRects();
            timerRefresh.Enabled = false;
        }

        /// <summary>
        /// The cursor only changes when the hovered link index changes. Refresh runs on every move
        /// because DrawBackground reads the live mouse position for hot tracking.
        /// </summary>
        private void TaskPadItem_MouseMove(object sender, MouseEventArgs e)
        {
            HitTestData htd = HitTest(e.X, e.Y);

            if (htd.Position == HitTestPosition.Link)
            {
                if (nHoverLink != htd.LinkIndex)
                {
                    nHoverLink = htd.LinkIndex;
                    Cursor = Cursors.Hand;
                }
            }
            else
            {
                if (nHoverLink != -1)
                {
                    nHoverLink = -1;
                    Cursor = Cursors.Arrow;
                }
            }

            Refresh();
        }

        /// <summary>
        /// Responds to any mouse button. Subscribers are called before nFocusLink moves to the
        /// clicked link.
        /// </summary>
        private void TaskPadItem_MouseDown(object sender, MouseEventArgs e)
        {
            HitTestData htd = HitTest(e.X, e.Y);

            if (htd.Position == HitTestPosition.Link)
            {
                if (LinkClicked != null)
                {
                    LinkClicked(links[htd.LinkIndex].Id);
                }

                nFocusLink = htd.LinkIndex;

                Refresh();
            }
        }

        /// <summary>
        /// Clearing the hover state here stops a link staying underlined after the pointer leaves
        /// through it.
        /// </summary>
        private void TaskPadItem_MouseLeave(object sender, EventArgs e)
        {

            if (nHoverLink != -1)
            {
                nHoverLink = -1;
                Cursor = Cursors.Arrow;
            }

            mouseIsInsideControl = false;

            Refresh();
        }

        private void TaskPadItem_MouseEnter(object sender, EventArgs e)
        {
            mouseIsInsideControl = true;
            Refresh();
        }


        /// <summary>
        /// Arrow keys and Tab move the link focus and return true to consume the key. At either
        /// end, focus is set to -1 and the key falls through to the base handler, so Tab can leave
        /// the control. For example, with 3 links and focus on index 2, Tab sets -1 and the base
        /// class moves focus to the next control. Enter raises LinkClicked but still passes the key
        /// on.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Left:
                case Keys.Shift | Keys.Tab:
                    {
                        if (nFocusLink > 0)
                        {
                            nFocusLink--;

                            Refresh();

                            return true;
                        }
                        else
                        {
                            nFocusLink = -1;
                        }
                    }
                    break;



                case Keys.Down:
                case Keys.Right:
                case Keys.Tab:
                    {
                        if (nFocusLink < links.Count - 1)
                        {
                            nFocusLink++;

                            Refresh();

                            return true;
                        }
                        else
                        {
                            nFocusLink = -1;
                        }
                    }
                    break;

                case Keys.Return:
                    {
                        if ((nFocusLink >= 0) & (nFocusLink < links.Count))
                        {
                            if (LinkClicked != null)
                            {
                                LinkClicked(links[nFocusLink].Id);
                            }
                        }
                    }

                    break;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Repainting removes the focus rectangle, since DrawLinks only draws it while Focused.
        /// </summary>
        private void TaskPadItem_LostFocus(object sender, EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Focus starts at the first link when none is set, or when the stored index is stale after
        /// links were removed. With no links it becomes 0, but the range checks in DrawLinks and in
        /// the Enter case keep that harmless.
        /// </summary>
        private void TaskPadItem_GotFocus(object sender, EventArgs e)
        {
            if ((nFocusLink == -1) | (nFocusLink >= links.Count))
                nFocusLink = 0;

            Refresh();
        }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Fonts and colors are set here, before Load triggers the first CalculateRects. Docking to
        /// the top lets stacked items share the width while layout sets each item's height.
        /// </summary>
        public TaskPadItemEx()
        {
            InitializeComponent();

            GotFocus += new EventHandler(TaskPadItem_GotFocus);
            LostFocus += new EventHandler(TaskPadItem_LostFocus);

            titleFont = new Font("Verdana", 9f, FontStyle.Bold);
            titleColor = Color.Black;

            linkFont = new Font("Verdana", 8f);
            linkColor = Color.FromArgb(0, 102, 204);
            linkHoverFont = new Font(linkFont, (linkFont.Style | FontStyle.Underline));
            linkHoverColor = Color.FromArgb(0, 90, 204);

            title = "<Title>";

            links = new List<LinkItem>();

            Dock = DockStyle.Top;
        }


        #endregion

        #region "Propierties"

        [Localizable(true)]
        [Category("Appearance")]
        public string Title
        {
            get
            {
                return title;
            }

            // A new title changes the measured title size, which moves where the links start, so
            // layout is redone.
            set
            {
                title = value;
                CalculateRects();
            }
        }

        [Category("Appearance")]
        public Font TitleFont
        {
            set
            {
                titleFont = value;
                CalculateRects();
            }

            get
            {
                return titleFont;
            }
        }

        [Category("Appearance")]
        public Color TitleColor
        {
            get
            {
                return titleColor;
            }

            // Color changes do not affect layout, so a repaint is enough.
            set
            {
                titleColor = value;
                Refresh();
            }
        }

        [Category("Appearance")]
        public Font LinkFont
        {
            get
            {
                return linkFont;
            }

            // The hover font is rebuilt as an underlined copy of the new font. Layout is redone
            // because link sizes depend on the font.
            set
            {
                linkFont = value;
                linkHoverFont = new Font(linkFont, linkFont.Style | FontStyle.Underline);
                CalculateRects();
            }
        }

        [Category("Appearance")]
        public Color LinkColor
        {
            get
            {
                return linkColor;
            }

            set
            {
                linkColor = value;
                Refresh();
            }
        }

        [Category("Appearance")]
        public Color LinkHoverColor
        {
            get
            {
                return linkHoverColor;
            }

            set
            {
                linkHoverColor = value;
                Refresh();
            }
        }

        [Category("Appearance")]
        public Bitmap ImageMain
        {
            get
            {
                return imageMain;
            }

            // Only repaints. imageRect, and the positions derived from the image size, are updated
            // at the next CalculateRects call.
            set
            {
                imageMain = value;
                Refresh();
            }
        }

        [Category("Layout")]
        public int MaximumLinksWidth
        {
            get
            {
                return maximumLinksWidth;
            }

            // Takes effect at the next CalculateRects call, since the setter does not lay out
            // again.
            set
            {
                maximumLinksWidth = value;
            }
        }

        [Category("Layout")]
        public bool HotTrack
        {
            get
            {
                return hotTrack; 
            }

            // When true, DrawBackground paints a gradient over selectionRect while the pointer is
            // inside it.
            set
            {
                hotTrack = value;
            }
        }

        #endregion

        #region "Public functions"

        /// <summary>
        /// Duplicate ids are accepted; RemoveLink then removes only the first one that matches.
        /// </summary>
        public void AddLink(string id, string text)
        {
            LinkItem l = new LinkItem();

            l.Id = id;
            l.Text = text;

            links.Add(l);
            CalculateRects();
        }

        /// <summary>
        /// Removes at most one link, and still lays out again when no id matches.
        /// </summary>
        public void RemoveLink(string id)
        {
            for (int i = 0; i < links.Count; i++)
            {
                if (links[i].Id == id)
                {
                    links.RemoveAt(i);
                    break;
                }
            }

            CalculateRects();
        }

        public void ClearLinks()
        {
            links.Clear();
            CalculateRects();
        }

        #endregion

        #region "Virtual functions"

        /// <summary>
        /// MousePosition is in screen coordinates and is converted to client coordinates so it can
        /// be tested against selectionRect.
        /// </summary>
        protected virtual void DrawBackground(Graphics g)
        {
            Rectangle r = new Rectangle(0, 0, Width, Height);

            g.FillRectangle(Brushes.White, r);

            if (HotTrack)
            {
                Point p = PointToClient(new Point(MousePosition.X, MousePosition.Y));

                if (mouseIsInsideControl && selectionRect.Contains(p))
                {
                    DrawGradientSelection(g);
                }
            }
        }

        /// <summary>
        /// Skipped in the designer. The brush, pen and path are disposed in finally even if drawing
        /// throws.
        /// </summary>
        protected virtual void DrawGradientSelection(Graphics g)
        {
            if (this.DesignMode)
                return;

            Color selectionColorT1 = Color.FromArgb(218, 242, 252);
            Color selectionColorT2 = Color.FromArgb(249, 253, 255);
            Color selectionColorT3 = Color.FromArgb(237, 249, 255);
            LinearGradientBrush selectionbrush =
                new LinearGradientBrush(selectionRect, selectionColorT2, selectionColorT3, LinearGradientMode.Vertical);
            Pen selectionPen = new Pen(selectionColorT1);
            
            GraphicsPath gp = CreateRoundedRectanglePath(selectionRect, 2);
            try
            {
                g.FillPath(selectionbrush, gp);

                g.DrawPath(selectionPen, gp);
            }
            finally
            {
                if (gp != null)
                    gp.Dispose();
                selectionbrush.Dispose();
                selectionPen.Dispose();
            }
        }

        /// <summary>
        /// The image is drawn at its natural size from imageRect's top-left corner, so imageRect's
        /// own size is not used here.
        /// </summary>
        protected virtual void DrawMainImage(Graphics g)
        {
            if (imageMain != null)
            {
                g.DrawImage(imageMain, imageRect.Left, imageRect.Top);
            }
        }

        /// <summary>
        /// Text wider than titleRect is cut off with an ellipsis.
        /// </summary>
        protected virtual void DrawTitle(Graphics g)
        {
            TextRenderer.DrawText(g, title, titleFont, titleRect, titleColor, TextFormatFlags.EndEllipsis);
        }

        protected virtual void DrawLinks(Graphics g)
        {


            for (int i = 0; i < links.Count; i++)
            {
                LinkItem l = links[i];

                Rectangle r = l.Rect;
                

                // The focus rectangle is drawn only while the control has keyboard focus.
                if ((Focused == true) & (i == nFocusLink))
                    ControlPaint.DrawFocusRectangle(g, r);

                if (i == nHoverLink)
                    TextRenderer.DrawText(g, links[i].Text, linkHoverFont, r, linkHoverColor, TextFormatFlags.EndEllipsis);
                else
                    TextRenderer.DrawText(g, links[i].Text, linkFont, r, linkColor, TextFormatFlags.EndEllipsis);

                if (i != links.Count - 1)//No pintamos separación en el último, ya que deja un cuadrado.
                    DrawSeparator(g, r);
            }
        }

        /// <summary>
        /// Draws the divider at the link's right edge plus hSpace, in the middle of the 16-pixel
        /// gap. For example, a link ending at x=100 gets lines at x=107 (white) and x=108 (light
        /// gray), and the next link starts at 116. The divider is skipped when its bottom point
        /// lies outside selectionRect.
        /// </summary>
        protected virtual void DrawSeparator(Graphics g, Rectangle rect)
        {
            Point start = new Point(rect.Right + hSpace, rect.Top + 1);
            Point end = new Point(rect.Right + hSpace, rect.Bottom - 1);

            if (selectionRect.Contains(end))
            {
                g.DrawLine(Pens.White, start, end);
                start.X += 1;
                end.X += 1;
                g.DrawLine(Pens.LightGray, start, end);
            }
        }

        /// <summary>
        /// Lays out everything from the content area inside Padding: image at top-left, title to
        /// its right, links below the title wrapping into rows. It then sets Height and the
        /// hot-track area. For example, Padding.Left = 10 gives distanceToSelectionRect = 6, so
        /// selectionRect extends 6 pixels beyond the content on every side.
        /// </summary>
        protected virtual void CalculateRects()
        {
            int distanceToSelectionRect = Padding.Left - 4;

            Rectangle contenedorRect = new Rectangle(this.Padding.Left, this.Padding.Top, 0, 0);

            contenedorRect.Width = this.Width - contenedorRect.Left - this.Padding.Right;
            contenedorRect.Height = this.Height - contenedorRect.Top - this.Padding.Bottom;


            // When there is no image, a 32x32 slot is assumed so the title and links keep the same
            // position.
            imageRect = new Rectangle(contenedorRect.Left, contenedorRect.Top,
                imageMain == null ? 32 : imageMain.Width,
                imageMain == null ? 32 : imageMain.Height);

            Size titleSize = TextRenderer.MeasureText(title, titleFont);

            // The title starts 17 pixels right of the image, and its width is clipped to whatever
            // content width is left.
            titleRect = new Rectangle(imageRect.Right + 17, contenedorRect.Top, titleSize.Width, titleSize.Height);
            titleRect.Width = Math.Min(titleSize.Width, contenedorRect.Width - titleRect.Left);

            if (links.Count > 0)
            {
                int maxWidth = Math.Min(maximumLinksWidth, contenedorRect.Width);
                Size linkSize = TextRenderer.MeasureText(links[0].Text, linkFont);

                // The first link always goes directly under the title, without any wrap check.
                Rectangle linkRect = new Rectangle(titleRect.Left, titleRect.Bottom + vSpace, linkSize.Width, linkSize.Height);
                linkRect.Width = Math.Min(linkRect.Width, contenedorRect.Width - linkRect.Left);
                links[0].Rect = linkRect;


                for (int i = 1; i < links.Count; i++)
                {
                    linkSize = TextRenderer.MeasureText(links[i].Text, linkFont);

                    // Wraps when the next link, placed after the 16-pixel gap, would end beyond
                    // maxWidth. For example, with maxWidth 300, a previous link ending at 250 and
                    // a next link 60 wide: 250 + 16 + 60 = 326 > 300, so the new row starts at
                    // titleRect.Left, vSpace below the previous link.
                    if (linkRect.Right + hSpace * 2 + 2 + linkSize.Width > maxWidth)
                        linkRect = new Rectangle(titleRect.Left, linkRect.Bottom + vSpace, linkSize.Width, linkSize.Height);
                    else
                        linkRect =
                            new Rectangle(linkRect.Right + hSpace * 2 + 2, linkRect.Top, linkSize.Width, linkSize.Height);

                    // Clips the link so it never extends past the right edge of the content area.
                    linkRect.Width = Math.Min(linkRect.Width, contenedorRect.Width - linkRect.Left);
                    links[i].Rect = linkRect;
                }
            }

            if (links.Count > 0)
            {
                // The content height runs to the bottom of the last placed link. Without links it
                // is the image height (32 by default), regardless of the title height.
                contenedorRect.Height = links[links.Count - 1].Rect.Bottom - contenedorRect.Top;
            }
            else
            {
                int imageHeigh = imageMain == null ? 32 : imageMain.Height;
                contenedorRect.Height = imageHeigh;

            }

            // Setting Height raises SizeChanged, which restarts the timer for one more layout
            // pass. That pass sets the same height, so the cycle ends there.
            Height = Padding.Top + contenedorRect.Height + Padding.Bottom;
          



            selectionRect = contenedorRect;
            selectionRect.Inflate(distanceToSelectionRect, distanceToSelectionRect);
            
            

            Refresh();
        }

        /// <summary>
        /// Checks run in order of priority: image, then title, then links, and a later match
        /// overwrites an earlier one. A point on a link therefore reports Link, and among
        /// overlapping links the last one wins. The image area only counts when an image is set.
        /// </summary>
        public virtual HitTestData HitTest(int x, int y)
        {
            HitTestData htd = new HitTestData();

            htd.Position = HitTestPosition.None;

            if (imageMain != null)
            {
                if (imageRect.Contains(x, y))
                    htd.Position = HitTestPosition.Image;
            }

            if (titleRect.Contains(x, y))
            {
                htd.Position = HitTestPosition.Title;
            }

            for (int i = 0; i < links.Count; i++)
            {
                if (links[i].Rect.Contains(x, y))
                {
                    htd.Position = HitTestPosition.Link;
                    htd.LinkIndex = i;
                }
            }

            return htd;
        }

        #endregion
    }
}
