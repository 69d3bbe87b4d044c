/*
 * Top-docked header with a title label and a one-pixel separator line beneath it. The Title
 * property reads and writes the label text, and the separator paints itself in the theme's dark
 * border color.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro.UI.ToolStrips;

namespace CalvaTro.UI
{
	[Localizable(true)]
	public class TaskPadHeader : UserControl
	{
		private Label lblTitle;
		private System.Windows.Forms.Label separator;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskPadHeader));
            this.lblTitle = new System.Windows.Forms.Label();
            this.separator = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(11, 13);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(513, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "<Title>";
            // 
            // separator
            // 
            this.separator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.separator.BackColor = System.Drawing.Color.Black;
            this.separator.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.separator.Location = new System.Drawing.Point(13, 39);
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(493, 1);
            this.separator.TabIndex = 27;
            this.separator.Paint += new System.Windows.Forms.PaintEventHandler(this.separator_Paint);
            // 
            // TaskPadHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.separator);
            this.Controls.Add(this.lblTitle);
            this.Name = "TaskPadHeader";
            this.Size = new System.Drawing.Size(519, 63);
            this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;

		public TaskPadHeader()
		{
			InitializeComponent();

			Dock = DockStyle.Top;

			// Tab stop is turned off so keyboard focus skips the header.
			TabStop = false;
		}

		[Localizable(true)]
		public string Title
		{
			get { return lblTitle.Text; }
			set { lblTitle.Text = value; }
		}

		private void separator_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
            e.Graphics.FillRectangle(new SolidBrush(DisplayInformation.ColorTable.BorderDark), e.ClipRectangle);
		}
	}

}
