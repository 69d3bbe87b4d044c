namespace General
{
    partial class DEditLicenseKey
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose ( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose ();
            }
            base.Dispose ( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( DEditLicenseKey ) );
            this.lblIpsLimit = new System.Windows.Forms.Label ();
            this.edLicenseKey = new System.Windows.Forms.TextBox ();
            this.lblLicenseKey = new System.Windows.Forms.Label ();
            this.lblEvalPeriod = new System.Windows.Forms.Label ();
            this.btnCancel = new System.Windows.Forms.Button ();
            this.btnOK = new System.Windows.Forms.Button ();
            this.lblUp = new System.Windows.Forms.Label ();
            this.pictureBox = new System.Windows.Forms.PictureBox ();
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBox ) ).BeginInit ();
            this.SuspendLayout ();
            // 
            // lblIpsLimit
            // 
            this.lblIpsLimit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources ( this.lblIpsLimit, "lblIpsLimit" );
            this.lblIpsLimit.Name = "lblIpsLimit";
            // 
            // edLicenseKey
            // 
            resources.ApplyResources ( this.edLicenseKey, "edLicenseKey" );
            this.edLicenseKey.Name = "edLicenseKey";
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources ( this.lblLicenseKey, "lblLicenseKey" );
            this.lblLicenseKey.Name = "lblLicenseKey";
            // 
            // lblEvalPeriod
            // 
            this.lblEvalPeriod.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources ( this.lblEvalPeriod, "lblEvalPeriod" );
            this.lblEvalPeriod.Name = "lblEvalPeriod";
            // 
            // btnCancel
            // 
            resources.ApplyResources ( this.btnCancel, "btnCancel" );
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources ( this.btnOK, "btnOK" );
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler ( this.btnOK_Click );
            // 
            // lblUp
            // 
            this.lblUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources ( this.lblUp, "lblUp" );
            this.lblUp.Name = "lblUp";
            // 
            // pictureBox
            // 
            resources.ApplyResources ( this.pictureBox, "pictureBox" );
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // DEditLicenseKey
            // 
            resources.ApplyResources ( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add ( this.lblIpsLimit );
            this.Controls.Add ( this.edLicenseKey );
            this.Controls.Add ( this.lblLicenseKey );
            this.Controls.Add ( this.lblEvalPeriod );
            this.Controls.Add ( this.btnCancel );
            this.Controls.Add ( this.btnOK );
            this.Controls.Add ( this.lblUp );
            this.Controls.Add ( this.pictureBox );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DEditLicenseKey";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler ( this.DEditLicenseKey_Load );
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBox ) ).EndInit ();
            this.ResumeLayout ( false );
            this.PerformLayout ();

        }

        #endregion

        private System.Windows.Forms.Label lblIpsLimit;
        public System.Windows.Forms.TextBox edLicenseKey;
        private System.Windows.Forms.Label lblLicenseKey;
        private System.Windows.Forms.Label lblEvalPeriod;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblUp;
        private System.Windows.Forms.PictureBox pictureBox;
    }
}
