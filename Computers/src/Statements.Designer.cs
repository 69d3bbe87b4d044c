namespace Computers
{
    partial class Statements
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstStatements = new System.Windows.Forms.CheckedListBox();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.lbState = new System.Windows.Forms.Label();
            this.bwLoadStatements = new System.ComponentModel.BackgroundWorker();
            this.propertyPageHeader5 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.SuspendLayout();
            // 
            // lstStatements
            // 
            this.lstStatements.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstStatements.CheckOnClick = true;
            this.lstStatements.FormattingEnabled = true;
            this.lstStatements.Location = new System.Drawing.Point(0, 45);
            this.lstStatements.Name = "lstStatements";
            this.lstStatements.Size = new System.Drawing.Size(344, 259);
            this.lstStatements.TabIndex = 1;
            this.lstStatements.SelectedIndexChanged += new System.EventHandler(this.lstOperations_SelectedIndexChanged);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Location = new System.Drawing.Point(271, 311);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(58, 23);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.Location = new System.Drawing.Point(207, 311);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(58, 23);
            this.btOK.TabIndex = 3;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // lbState
            // 
            this.lbState.BackColor = System.Drawing.SystemColors.Window;
            this.lbState.Location = new System.Drawing.Point(12, 157);
            this.lbState.Name = "lbState";
            this.lbState.Size = new System.Drawing.Size(317, 18);
            this.lbState.TabIndex = 5;
            this.lbState.Text = "no connection";
            this.lbState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bwLoadStatements
            // 
            this.bwLoadStatements.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwLoadStatements_DoWork);
            this.bwLoadStatements.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwLoadStatements_RunWorkerCompleted);
            // 
            // propertyPageHeader5
            // 
            this.propertyPageHeader5.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader5.Image = global::Computers.Properties.Resources.oracle32;
            this.propertyPageHeader5.Location = new System.Drawing.Point(0, 0);
            this.propertyPageHeader5.Name = "propertyPageHeader5";
            this.propertyPageHeader5.Size = new System.Drawing.Size(344, 50);
            this.propertyPageHeader5.TabIndex = 34;
            this.propertyPageHeader5.TabStop = false;
            this.propertyPageHeader5.Title = "Chose specific SQL statements for auditing";
            // 
            // Statements
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 346);
            this.Controls.Add(this.lbState);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lstStatements);
            this.Controls.Add(this.propertyPageHeader5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Statements";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Statements";
            this.Load += new System.EventHandler(this.Statements_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckedListBox lstStatements;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Label lbState;
        private System.ComponentModel.BackgroundWorker bwLoadStatements;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader5;


    }
}
