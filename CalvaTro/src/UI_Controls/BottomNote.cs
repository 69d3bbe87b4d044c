/*
 * A note bar with an icon, a text label and a close button. Type picks the icon, the font weight
 * and the text colour. When IsClickable is true, pointing at any part highlights the bar, and
 * leaving any part restores the colours through UpdateNote. Clicks on the bar, its icon or its
 * label raise ClickAction, and the close button raises Close. Neither event hides or removes the
 * control itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro.Properties;
using System;

namespace CalvaTro.UI_Controls
{
    public class BottomNote : UserControl
    {
        
        private BottomNoteType type;
        private bool isClickable;

        private PictureBox pictureBox;
        private Label lblNote;
        private Button btnClose;
        private System.ComponentModel.IContainer components = null;

        public BottomNote()
        {
            InitializeComponent();
            // Set through the property so that the designer's warning icon is replaced with the
            // Information look.
            Type = BottomNoteType.Information;
        }

        public BottomNoteType Type
        {
            get { return type; }
            set
            {
                type = value;
                UpdateNote();
            }
        }

        /// <summary>
        /// Also used after a hover to restore the label colour. A type outside these four cases
        /// leaves the visuals as they are. Each case builds a new Font from the current one,
        /// changing only the style.
        /// </summary>
        private void UpdateNote()
        {
            switch (type)
            {
                case BottomNoteType.Information:
                    pictureBox.Image = Resources.info;
                    lblNote.Font = new Font(lblNote.Font, FontStyle.Regular);
                    lblNote.ForeColor = SystemColors.InfoText;
                    break;
                case BottomNoteType.Warning:
                    pictureBox.Image = Resources.warning;
                    lblNote.Font = new Font(lblNote.Font, FontStyle.Bold);
                    lblNote.ForeColor = Color.Red;
                    break;
                case BottomNoteType.Error:
                    pictureBox.Image = Resources.error;
                    lblNote.Font = new Font(lblNote.Font, FontStyle.Bold);
                    lblNote.ForeColor = Color.Red;
                    break;
                case BottomNoteType.Help:
                    pictureBox.Image = Resources.help;
                    lblNote.Font = new Font(lblNote.Font, FontStyle.Regular);
                    lblNote.ForeColor = SystemColors.InfoText;
                    break;
            }
        }

        [Localizable(true)]
        public string NoteText
        {
            get { return lblNote.Text; }
            set { lblNote.Text = value; }
        }

        public bool IsClickable
        {
            get { return isClickable; }
            // Changes the cursor on the bar, the label and the icon, but not on the close button.
            set
            {
                isClickable = value;
                Cursor = isClickable ? Cursors.Hand : Cursors.Arrow;
                lblNote.Cursor = isClickable ? Cursors.Hand : Cursors.Arrow;
                pictureBox.Cursor = isClickable ? Cursors.Hand : Cursors.Arrow;
            }
        }

        public event EventHandler Close;
        
        public event EventHandler ClickAction;
        
        private void BottomNote_MouseEnter(object sender, EventArgs e)
        {
            // Highlighting happens only when clickable, while MouseLeave always resets the
            // colours.
            if (IsClickable)
            {
                BackColor = SystemColors.Highlight;
                lblNote.ForeColor = SystemColors.HighlightText;
                btnClose.Image = Resources.CloseWhite;
            }
        }

        /// <summary>
        /// Each child has its own enter and leave handlers, so moving between parts briefly resets
        /// and then re-highlights the bar.
        /// </summary>
        private void BottomNote_MouseLeave(object sender, EventArgs e)
        {
            BackColor = SystemColors.Info;
            btnClose.Image = Resources.Close;
            UpdateNote();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The close button is passed as the sender, not this control.
            if (Close != null)
                Close(sender, e);
        }

        private void ClickHandler(object sender, EventArgs e)
        {
            if (ClickAction != null)
            {
                // The sender is whichever of the bar, the icon or the label received the click.
                ClickAction(sender, e);
            }
        }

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BottomNote));
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox.Image = global::CalvaTro.Properties.Resources.warning;
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            this.pictureBox.MouseLeave += new System.EventHandler(this.BottomNote_MouseLeave);
            this.pictureBox.Click += new System.EventHandler(this.ClickHandler);
            this.pictureBox.MouseEnter += new System.EventHandler(this.BottomNote_MouseEnter);
            // 
            // lblNote
            // 
            resources.ApplyResources(this.lblNote, "lblNote");
            this.lblNote.AutoEllipsis = true;
            this.lblNote.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblNote.Name = "lblNote";
            this.lblNote.MouseLeave += new System.EventHandler(this.BottomNote_MouseLeave);
            this.lblNote.Click += new System.EventHandler(this.ClickHandler);
            this.lblNote.MouseEnter += new System.EventHandler(this.BottomNote_MouseEnter);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.Name = "btnClose";
            this.btnClose.TabStop = false;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.MouseLeave += new System.EventHandler(this.BottomNote_MouseLeave);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseEnter += new System.EventHandler(this.BottomNote_MouseEnter);
            // 
            // BottomNote
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.pictureBox);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DoubleBuffered = true;
            this.Name = "BottomNote";
            this.Click += new System.EventHandler(this.ClickHandler);
            this.MouseEnter += new System.EventHandler(this.BottomNote_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.BottomNote_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
