/*
 * Shows a task entry as a user control with an image, a link-style title and a wrapped
 * description. CalculateRects works out the image, title, description and selection rectangles
 * from the padding, fonts and text, and sets the control's own height to fit them. Painting and
 * HitTest both read those rectangles. Mouse moves underline the title and change the cursor, while
 * a click on the title or image, or the Return key, raises Clicked. Text and font setters
 * recompute the layout, colour and image setters only repaint, and size changes reach the layout
 * through a short one-shot timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CalvaTro.UI
{
	[Localizable(true)]
	public class TaskPadItem : UserControl
	{
		/// <summary>
		/// Gap in pixels between the bottom of the title and the top of the description.
		/// </summary>
		private const int vSpace = 4;
		private const int hSpace = 5;
		/// <summary>
		/// Upper bound for the description's wrap width; it is read only inside CalculateRects, so
		/// a new value applies at the next layout pass.
		/// </summary>
		int maximumDescriptionWidth = 800;

		public delegate void ClickedDelegate();
		public enum HitTestPosition { None, Image, Title, Description }
		public class HitTestData
		{
			public HitTestPosition Position;
		}

		/// <summary>
		/// Set by MouseEnter and MouseLeave; the hot-track background is drawn only while this is
		/// true.
		/// </summary>
		bool mouseIsInsideControl = false;
		/// <summary>
		/// Chooses the underlined title font in DrawTitle; HitTest results in MouseMove keep it
		/// current.
		/// </summary>
		bool mouseIsOverTitle = false;
		bool hotTrack = true;

		/// <summary>
		/// One-shot, 10 ms timer that runs CalculateRects once resizing stops.
		/// </summary>
		System.Windows.Forms.Timer timerRefresh;

		Font titleFont;
		Font hoverTitleFont;
		Color titleColor;
		/// <summary>
		/// Layout rectangles in client coordinates, written only by CalculateRects and used for
		/// painting and hit-testing.
		/// </summary>
		Rectangle titleRect;
		Rectangle imageRect;
		Rectangle descriptionRect;
		Rectangle selectionRect;
		Font descriptionFont;
		Color descriptionColor;

		Bitmap imageMain;
		string title;
		string description;

		private System.ComponentModel.IContainer components = null;

		#region Constructore/Distructors

		/// <summary>
		/// Backing delegate for Clicked, raised by MouseDown on the title or image and by the
		/// Return key.
		/// </summary>
		private event ClickedDelegate _Clicked;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskPadItem));
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timerRefresh
            // 
            this.timerRefresh.Interval = 10;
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
		#endregion

		public TaskPadItem()
			: base()
		{
			InitializeComponent();

			this.GotFocus += new EventHandler(TaskPadItem_GotFocus);
			this.LostFocus += new EventHandler(TaskPadItem_LostFocus);


			titleFont = new Font("Verdana", 8, FontStyle.Bold);
			// Hover font is the title font plus underline; the TitleFont setter rebuilds it so the
			// two stay in step.
			hoverTitleFont = new Font(titleFont, titleFont.Style | FontStyle.Underline);
			titleColor = Color.FromArgb(0, 102, 204);
			descriptionFont = new Font("Verdana", 8);
			descriptionColor = Color.Black;

			
			title = "<Title>";
			description = "Description...";

			// Top docking makes several items stack vertically in their parent.
			this.Dock = DockStyle.Top;
			
		}

		#region Properties

		[Category("Appearance"), Localizable(true)]
		public string Title
		{
			get { return title; }
			set 
			{
				title = value;
				// CalculateRects reads this.Handle, so setting Title before the handle exists
				// makes WinForms create it.
				CalculateRects();
			}
		}

		[Category("Appearance")]
		public Font TitleFont
		{
			get { return titleFont; }
			set 
			{ 
				titleFont = value;
				hoverTitleFont = new Font(titleFont, titleFont.Style | FontStyle.Underline);
				CalculateRects();
			}
		}

		[Category("Appearance"), Localizable(true)]
		public string Description
		{
			get { return description; }
			set 
			{ 
				description = value;
				CalculateRects();
			}
		}

		[Category("Appearance")]
		public Color TitleColor
		{
			get { return titleColor; }
			set 
			{ 
				titleColor = value;
				Refresh();
			}
		}

		[Category("Appearance")]
		public Font DescriptionFont
		{
			get { return descriptionFont; }
			set 
			{ 
				descriptionFont = value;
				CalculateRects();
			}
		}

		[Category("Appearance")]
		public Color DescriptionColor
		{
			get { return descriptionColor; }
			set 
			{ 
				descriptionColor = value;
				Refresh();
			}
		}

		[Category("Appearance")]
		public Bitmap ImageMain
		{
			get { return imageMain; }
			set 
			{
				imageMain = value;
				Refresh();
			}
		}

		[Category("Layout")]
		public int MaximumDescriptionWidth
		{
			get { return maximumDescriptionWidth; }
			set { maximumDescriptionWidth = value; }
		}

		[Category("Layout")]
		public bool HotTrack
		{
			get { return hotTrack; }
			set { hotTrack = value; }
		}
		#endregion

		#region Events

		public event ClickedDelegate Clicked
		{
			add { _Clicked += value; }
			remove { _Clicked -= value; }
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Each corner is an arc of diameter 2 * cornerRadius, going clockwise from the top-left at
		/// 180 degrees, joined by straight edges; with radius 2 each arc fits a 4x4 box.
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

		private void TaskPadItem_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			
			DrawBackground(e.Graphics);
			DrawMainImage(e.Graphics);
			DrawTitle(e.Graphics);
			DrawDescription(e.Graphics);
		}

		protected virtual void DrawBackground(Graphics g)
		{
			Rectangle rect = new Rectangle(0, 0, Width, Height);
			g.FillRectangle(Brushes.White, rect);

			// MousePosition is in screen coordinates, so it is converted to client coordinates
			// before testing selectionRect.
			Point cursorPos = PointToClient(new Point(MousePosition.X, MousePosition.Y));
			// Highlight needs hot tracking enabled, the mouse inside the control and the cursor
			// within the padded selection area.
			if (hotTrack && mouseIsInsideControl && selectionRect.Contains(cursorPos))
				DrawGradientSelection(g);
		}

		protected virtual void DrawGradientSelection(Graphics g)
		{
			// The designer never shows the hover highlight.
			if (this.DesignMode)
				return;

			Color borderColor = Color.FromArgb(218, 242, 252);
			Color startShadow = Color.FromArgb(249, 253, 255);
			Color endShadow = Color.FromArgb(237, 249, 255);
			using (LinearGradientBrush gb = new LinearGradientBrush(selectionRect, startShadow, endShadow, LinearGradientMode.Vertical))
			using (GraphicsPath path = CreateRoundedRectanglePath(selectionRect, 2))
			using (Pen borderPen = new Pen(borderColor))
			{
				g.FillPath(gb, path);
				g.DrawPath(borderPen, path);
			}
		}

		protected virtual void DrawMainImage(Graphics g)
		{
			if (imageMain != null)
				g.DrawImage(imageMain, imageRect.Left, imageRect.Top);
		}

		protected virtual void DrawTitle(Graphics g)
		{
			// The focus cue surrounds only the title, not the whole item.
			if(this.Focused)
				ControlPaint.DrawFocusRectangle(g, titleRect);

			if (mouseIsOverTitle)
				TextRenderer.DrawText(g, title, hoverTitleFont, titleRect, titleColor, TextFormatFlags.EndEllipsis);
			else
				TextRenderer.DrawText(g, title, titleFont, titleRect, titleColor, TextFormatFlags.EndEllipsis);
		}

		protected virtual void DrawDescription(Graphics g)
		{
			using (StringFormat sf = new StringFormat())
			using (SolidBrush descriptionBrush = new SolidBrush(descriptionColor))
			{
				// Text that does not fit descriptionRect is cut with an ellipsis.
				sf.Trimming = StringTrimming.EllipsisCharacter;
				g.DrawString(description, descriptionFont, descriptionBrush, descriptionRect, sf);
			}
		}

		#endregion

		#region Parent container changes

		private void TaskPadItem_SizeChanged(object sender, EventArgs e)
		{
			// Switching the timer off and on restarts its interval, so each size change postpones
			// the layout until changes stop for 10 ms.
			timerRefresh.Enabled = false; // Pour ne pas recalculer a chaque pixel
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

		protected virtual void CalculateRects()
		{
			Graphics gfx = System.Drawing.Graphics.FromHwnd(this.Handle);
			// Half the left padding; the selection rectangle grows by this amount on every side.
			int selExpansion = this.Padding.Left / 2;

			Rectangle sectionInner = new Rectangle(this.Padding.Left, this.Padding.Top, 0, 0);
			sectionInner.Width = this.Width - sectionInner.Left - this.Padding.Right;
			sectionInner.Height = this.Height - sectionInner.Top - this.Padding.Bottom;

			// Image rectangle
			imageRect = new Rectangle(sectionInner.Left, sectionInner.Top, imageMain == null ? 32 : imageMain.Width, imageMain == null ? 32 : imageMain.Height);

			// Title rectangle
			Size tsize = TextRenderer.MeasureText(title, titleFont);
			titleRect = new Rectangle(imageRect.Right + 10, sectionInner.Top, tsize.Width, tsize.Height);
			// Title is clipped to the room left of sectionInner.Width; with width 300, padding 10
			// and no image, Left is 10+32+10 = 52 and the limit is 280-52 = 228.
			titleRect.Width = Math.Min(tsize.Width, sectionInner.Width - titleRect.Left);

			// Description rectangle
			int descMaxWidth = Math.Min(maximumDescriptionWidth, sectionInner.Width - titleRect.Left);
			// Measuring with a width limit wraps the text, so the returned height covers every
			// wrapped line.
			SizeF dsizef = gfx.MeasureString(description, descriptionFont, descMaxWidth);
			descriptionRect = new Rectangle(titleRect.Left, titleRect.Bottom + vSpace, (int) Math.Ceiling(dsizef.Width), (int) Math.Ceiling(dsizef.Height));

			// Section height is maximum from description, image or title\subtitle height
			int imageHeight = imageMain != null ? imageMain.Height : 32;
			// Section height is the larger of the image height and the text block from the top to
			// the description's bottom. Setting Height raises SizeChanged, which restarts the
			// timer and runs this layout once more; that second run gives the same height, so it
			// stops.
			sectionInner.Height = Math.Max(imageHeight, descriptionRect.Bottom - sectionInner.Top);
				
			// Control height
			Height = this.Padding.Top + sectionInner.Height + this.Padding.Bottom;

			// Selection rectangle
			selectionRect = sectionInner;
			// Inflating by selExpansion lets the highlight reach into the padding around the
			// content.
			selectionRect.Inflate(selExpansion, selExpansion);

			Refresh();
		}

		private void timerRefresh_Tick(object sender, EventArgs e)
		{
			CalculateRects();
			// Disabling after the first tick keeps the timer one-shot until the next size change.
			timerRefresh.Enabled = false;
		}

		#endregion

		#region Mouse

		private void TaskPadItem_MouseMove(object sender, MouseEventArgs e)
		{
			HitTestData hit = HitTest(e.X, e.Y);
			// Both the title and the image show the hand cursor, but only the title gets the
			// underline.
			if (hit.Position == HitTestPosition.Title)
			{
				mouseIsOverTitle = true;
				Cursor = Cursors.Hand;
			}
			else if (hit.Position == HitTestPosition.Image)
			{
				Cursor = Cursors.Hand;
				mouseIsOverTitle = false;
			}
			else
			{
				mouseIsOverTitle = false;
				Cursor = Cursors.Arrow;
			}
			Refresh();
		}

		private void TaskPadItem_MouseDown(object sender, MouseEventArgs e)
		{
			HitTestData hit = HitTest(e.X, e.Y);
			if (hit.Position == HitTestPosition.Title)
			{
				if (_Clicked != null)
					_Clicked();
				// Repaints after a title click; an image click raises Clicked without a repaint.
				Refresh();
			}
			else if (hit.Position == HitTestPosition.Image)
			{
				if (_Clicked != null)
					_Clicked();
			}
		}

		private void TaskPadItem_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Arrow;
			mouseIsInsideControl = false;
			mouseIsOverTitle = false;
			Refresh();
		}

		private void TaskPadItem_MouseEnter(object sender, EventArgs e)
		{
			mouseIsInsideControl = true;
			Refresh();
		}

		/// <summary>
		/// Title is tested after the image, so where the two overlap the title wins; the image
		/// counts only when one is set, and the description is never reported.
		/// </summary>
		public virtual HitTestData HitTest(int x, int y)
		{
			HitTestData ret = new HitTestData();
			ret.Position = HitTestPosition.None;

			// Image rectangle
			if (imageMain != null)
				if (imageRect.Contains(x, y))
					ret.Position = HitTestPosition.Image;

			// Title rectangle
			if (titleRect.Contains(x, y))
			{
				ret.Position = HitTestPosition.Title;
			}

			return ret;
		}

		#endregion

		#region Key processing

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				// Return raises Clicked and then still passes the key to the base handler.
				case Keys.Return:
					if (_Clicked != null)
						_Clicked();
					break;
			}

			return base.ProcessCmdKey(ref msg,keyData);
		}

		private void TaskPadItem_LostFocus(object sender, EventArgs e)
		{
			Refresh();
		}

		private void TaskPadItem_GotFocus(object sender, EventArgs e)
		{
			Refresh();
		}
		#endregion
	}
}
