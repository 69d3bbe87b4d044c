using System;
using System.Windows.Forms;


namespace CalvaTro.UI
{
    partial class NavigationPanel
    {

        public Label labelTitle;
        private Panel separationPanel;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavigationPanel));
            this.separationPanel = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // separationPanel
            // 
            resources.ApplyResources(this.separationPanel, "separationPanel");
            this.separationPanel.BackColor = System.Drawing.SystemColors.Control;
            this.separationPanel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.separationPanel.Name = "separationPanel";
            this.separationPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.separationPanel_Paint);
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelTitle.Name = "labelTitle";
            // 
            // NavigationPanel
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.separationPanel);
            this.Controls.Add(this.labelTitle);
            this.Name = "NavigationPanel";
            resources.ApplyResources(this, "$this");
            this.SizeChanged += new System.EventHandler(this.NavigationPanel_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
