/*
 * Draws a top-docked header with an optional image, a title to its right and a wrapped description
 * below. CalculateRects derives the three rectangles from the padding, the image size and the
 * measured text, sets the control's height to fit them and repaints; painting then draws into
 * those stored rectangles. Title, description, font and padding changes recompute the layout at
 * once, while resizes restart a short timer so the layout runs after resizing pauses.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaTro.UI
{
	public class PageHeader : UserControl
	{
		private const int vSpace = 5;
		private const int hSpace = 5;
	
		/// <summary>
		/// Pixel cap on the description's height; longer text is cut at a word with an ellipsis.
		/// </summary>
		private int maxHeight = 37;

		private System.Windows.Forms.Timer timerRefresh;
		private System.ComponentModel.IContainer components = null;

		private Font titleFont;
		private Color titleColor;
		private Font descriptionFont;

		private Rectangle titleRect;
		private Rectangle imageRect;
		private Rectangle descriptionRect;

		private Bitmap imageMain;
		
		private string title;
		private string description;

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
			this.components = new System.ComponentModel.Container();
			this.timerRefresh = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// timerRefresh
			// 
			this.timerRefresh.Interval = 10;
			this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
			// 
			// PageHeader
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.DoubleBuffered = true;
			this.MinimumSize = new System.Drawing.Size(100, 50);
			this.Name = "PageHeader";
			this.Padding = new System.Windows.Forms.Padding(13, 13, 13, 3);
			this.Size = new System.Drawing.Size(372, 58);
			this.Load += new System.EventHandler(this.PageHeader_Load);
			this.PaddingChanged += new System.EventHandler(this.PageHeader_PaddingChanged);
			this.Resize += new System.EventHandler(this.PageHeader_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PageHeader_Paint);
			this.ResumeLayout(false);

		}

		public PageHeader()
		{
			InitializeComponent();

            titleFont = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular);
			titleColor = ForeColor;
			descriptionFont = new Font("Microsoft Sans Serif", 8);

			title = "<Title>";
			description = "Description...";

			Dock = DockStyle.Top;
		}

		#region Propietats

		[Category("Appearance"), Localizable(true)]
		public string Title
		{
			get { return title; }
			set
			{
				title = value;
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
				CalculateRects(); ;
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


		#endregion

		#region Dibuix

		private void PageHeader_Paint(object sender, PaintEventArgs e)
		{
			DrawBackground(e.Graphics);
			DrawMainImage(e.Graphics);
			DrawTitle(e.Graphics);
			DrawDescription(e.Graphics);
		}

		protected virtual void DrawBackground(Graphics g)
		{
			Rectangle rect = new Rectangle(0, 0, Width, Height);
			g.FillRectangle(new SolidBrush(BackColor), rect);
		}

		protected virtual void DrawMainImage(Graphics g)
		{
			if (imageMain != null)
			{
				g.DrawImage(imageMain, imageRect.Left, imageRect.Top);
			}
		}

		protected virtual void DrawTitle(Graphics g)
		{
			TextRenderer.DrawText(g, title, titleFont, titleRect, titleColor, TextFormatFlags.EndEllipsis);
		}

		protected virtual void DrawDescription(Graphics g)
		{
            StringFormat sf = new StringFormat();
            sf.Trimming = StringTrimming.EllipsisWord;

            g.DrawString(description, descriptionFont, SystemBrushes.WindowText, descriptionRect, sf);
		}

		#endregion

		#region Dimensionat

		protected virtual void CalculateRects()
		{
			// Reading Handle creates the window handle if needed, so a Graphics is available for
			// MeasureString.
			Graphics g = Graphics.FromHwnd(Handle);
			int realHSpace = Padding.Left / 2;
			Rectangle contentRect = new Rectangle(Padding.Left, Padding.Top, 0, 0);    // Rectangle per defecte
			contentRect.Width = (Width - contentRect.Left - Padding.Right);
			contentRect.Height = (Height - contentRect.Top - Padding.Bottom);

			// Imatge
			imageRect = new Rectangle(contentRect.Left, contentRect.Top, 
				imageMain == null ? 32 : imageMain.Width, imageMain == null ? 32 : imageMain.Height);

			// Titol
			Size titleSize = TextRenderer.MeasureText(title, titleFont);
			// The title sits 10 pixels right of the image, which is a 32 by 32 slot when no image
			// is set, so with Padding.Left 13 it starts at x = 55.
			titleRect = new Rectangle(imageRect.Right + 10, contentRect.Top + 1, titleSize.Width, titleSize.Height);
			titleRect.Width = Math.Min(titleSize.Width, contentRect.Width - titleRect.Left);

			SizeF descriptionSize = g.MeasureString(description, descriptionFont, contentRect.Width);
			// The description is measured wrapped to the content width and placed 5 pixels below
			// the image. Its height is rounded up and capped at maxHeight.
			descriptionRect = new Rectangle(contentRect.Left - 2, imageRect.Bottom + 5, contentRect.Width, Math.Min((int)Math.Ceiling(descriptionSize.Height), maxHeight));
			
			contentRect.Height = descriptionRect.Bottom - contentRect.Top;
			// The height follows the content: with padding 13 and 3, the 32 pixel slot and a 13
			// pixel description, it is 13 + 32 + 5 + 13 + 3 = 66. A changed height raises Resize,
			// which restarts the timer.
			Height = Padding.Top + contentRect.Height + Padding.Bottom;
			Refresh();
		}

		#endregion

		#region Events

		private void PageHeader_Resize(object sender, EventArgs e)
		{
			// Turning Enabled off and then on restarts the 10 ms interval, so a run of resize
			// events produces one layout pass.
			timerRefresh.Enabled = false;
			timerRefresh.Enabled = true;
		}

		private void timerRefresh_Tick(object sender, EventArgs e)
		{
			CalculateRects();
			timerRefresh.Enabled = false;
		}

		private void PageHeader_Load(object sender, EventArgs e)
		{
		}

		private void PageHeader_PaddingChanged(object sender, EventArgs e)
		{
			CalculateRects();
		}
		
		#endregion

	}
}
