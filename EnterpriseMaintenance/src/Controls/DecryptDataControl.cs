using System;
using System.Windows.Forms;

namespace EnterpriseMaintenance.Controls
{
    /// <summary>
    /// The password that an import job opens its archives with (empty: archives written without
    /// one) (DNewJobWizard, DJobProperties). A wrong password is found when the job runs.
    /// </summary>
    public class DecryptDataControl : UserControl
    {
        private Label lblPassword;
        private TextBox edPassword;

        public DecryptDataControl()
        {
            InitializeComponent();
        }

        public string Password
        {
            get { return edPassword.Text; }
            // Null is stored as "", so Password never returns null.
            set { edPassword.Text = value ?? ""; }
        }

        public event EventHandler DataChanged;

        public bool ValidateData()
        {
            // Any text is accepted, empty too. An empty one means archives without a password.
            return true;
        }

        private void edPassword_TextChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, null);
        }

        private void InitializeComponent()
        {
            this.lblPassword = new Label();
            this.edPassword = new TextBox();
            this.SuspendLayout();
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(-3, 0);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.TabIndex = 0;
            this.lblPassword.Text = "&Password of the archives (leave empty if they are not encrypted):";
            this.edPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edPassword.Location = new System.Drawing.Point(0, 16);
            this.edPassword.Name = "edPassword";
            this.edPassword.Size = new System.Drawing.Size(357, 20);
            this.edPassword.TabIndex = 1;
            this.edPassword.UseSystemPasswordChar = true;
            this.edPassword.TextChanged += new EventHandler(this.edPassword_TextChanged);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.edPassword);
            this.Controls.Add(this.lblPassword);
            this.Name = "DecryptDataControl";
            this.Size = new System.Drawing.Size(357, 210);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
