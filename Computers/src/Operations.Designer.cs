namespace Computers
{
    partial class Operations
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
            this.lstOperations = new System.Windows.Forms.CheckedListBox();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.propertyPageHeader5 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.lbState = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lstOperations
            // 
            this.lstOperations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstOperations.CheckOnClick = true;
            this.lstOperations.FormattingEnabled = true;
            this.lstOperations.Items.AddRange(new object[] {
            "ALL",
            "ALTER",
            "AUDIT",
            "COMMENT",
            "DELETE",
            "EXECUTE",
            "GRANT",
            "INDEX",
            "INSERT",
            "LOCK",
            "READ",
            "RENAME",
            "SELECT",
            "UPDATE"});
            this.lstOperations.Location = new System.Drawing.Point(0, 45);
            this.lstOperations.Name = "lstOperations";
            this.lstOperations.Size = new System.Drawing.Size(344, 259);
            this.lstOperations.TabIndex = 1;
            this.lstOperations.SelectedIndexChanged += new System.EventHandler(this.lstOperations_SelectedIndexChanged);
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
            // propertyPageHeader5
            // 
            this.propertyPageHeader5.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader5.Image = global::Computers.Properties.Resources.oracle32;
            this.propertyPageHeader5.Location = new System.Drawing.Point(0, 0);
            this.propertyPageHeader5.Name = "propertyPageHeader5";
            this.propertyPageHeader5.Size = new System.Drawing.Size(344, 50);
            this.propertyPageHeader5.TabIndex = 35;
            this.propertyPageHeader5.TabStop = false;
            this.propertyPageHeader5.Title = "Chose specific operations for auditing";
            // 
            // lbState
            // 
            this.lbState.BackColor = System.Drawing.SystemColors.Window;
            this.lbState.Location = new System.Drawing.Point(13, 158);
            this.lbState.Name = "lbState";
            this.lbState.Size = new System.Drawing.Size(318, 18);
            this.lbState.TabIndex = 36;
            this.lbState.Text = "no connection";
            this.lbState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Operations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 346);
            this.Controls.Add(this.lbState);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lstOperations);
            this.Controls.Add(this.propertyPageHeader5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Operations";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Operations";
            this.Load += new System.EventHandler(this.Operations_Load);
            this.VisibleChanged += new System.EventHandler(this.Operations_VisibleChanged);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.CheckedListBox lstOperations;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader5;
        private System.Windows.Forms.Label lbState;


    }
}
