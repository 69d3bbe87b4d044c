namespace CalvaTro.UI
{
    partial class FrmMain
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        internal PagesControl pagesControl;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private CalvaTro.UI_Controls.BottomNote bottomNote;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.pagesControl = new CalvaTro.UI.PagesControl();
            this.bottomNote = new CalvaTro.UI_Controls.BottomNote();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenuStrip
            // 
            resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
            this.mainMenuStrip.Name = "mainMenuStrip";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            this.toolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.toolStripProgressBar.Value = 60;
            // 
            // pagesControl
            // 
            this.pagesControl.Caption = null;
            resources.ApplyResources(this.pagesControl, "pagesControl");
            this.pagesControl.Framework = null;
            this.pagesControl.Icon = null;
            this.pagesControl.ID = null;
            this.pagesControl.MainPageCaption = null;
            this.pagesControl.MainPageId = null;
            this.pagesControl.Name = "pagesControl";
            this.pagesControl.SplitterPosition = -1;
            this.pagesControl.ToolTipText = "";
            // 
            // bottomNote
            // 
            this.bottomNote.BackColor = System.Drawing.SystemColors.Info;
            this.bottomNote.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bottomNote.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.bottomNote, "bottomNote");
            this.bottomNote.IsClickable = false;
            this.bottomNote.Name = "bottomNote";
            this.bottomNote.Type = BottomNoteType.Information;
            this.bottomNote.ClickAction += new System.EventHandler(this.bottomNote_Click);
            this.bottomNote.Close += new System.EventHandler(this.bottomNote_Close);
            // 
            // FrmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pagesControl);
            this.Controls.Add(this.mainMenuStrip);
            this.Controls.Add(this.bottomNote);
            this.Controls.Add(this.statusStrip);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "FrmMain";
            this.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion

    }
}
