using System;
using System.Windows.Forms;

namespace EnterpriseMaintenance.Controls
{
    /// <summary>
    /// The password that an export job encrypts its archives with (empty: not encrypted), typed
    /// twice (DNewJobWizard, DJobProperties).
    /// </summary>
    public class EncryptDataControl : UserControl
    {
        private CheckBox cbEncrypt;
        private Label lblPassword;
        private TextBox edPassword;
        private Label lblConfirm;
        private TextBox edConfirm;

        public EncryptDataControl()
        {
            InitializeComponent();
            UpdateState();
        }

        public string Password
        {
            // With the box unchecked, the typed text is ignored and "" is returned.
            get { return cbEncrypt.Checked ? edPassword.Text : ""; }
            set
            {
                // Both boxes get the value, so a loaded password passes ValidateData. Each
                // assignment may raise DataChanged.
                edPassword.Text = value ?? "";
                edConfirm.Text = value ?? "";
                cbEncrypt.Checked = !string.IsNullOrEmpty(value);
            }
        }

        public event EventHandler DataChanged;

        public bool ValidateData()
        {
            if (!cbEncrypt.Checked)
                return true;
            // When checked, the password must be non-empty and typed the same in both boxes.
            if (edPassword.Text.Length == 0 || edPassword.Text != edConfirm.Text)
            {
                CommonUtils.MsgBox.Show(this, "Please type the same password in both boxes.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edPassword.Focus();
                return false;
            }
            return true;
        }

        private void UpdateState()
        {
            // Unchecking disables the boxes but keeps their text.
            edPassword.Enabled = edConfirm.Enabled = cbEncrypt.Checked;
        }

        private void OnChange(object sender, EventArgs e)
        {
            UpdateState();
            if (DataChanged != null)
                DataChanged(this, null);
        }

        private void InitializeComponent()
        {
            this.cbEncrypt = new CheckBox();
            this.lblPassword = new Label();
            this.edPassword = new TextBox();
            this.lblConfirm = new Label();
            this.edConfirm = new TextBox();
            this.SuspendLayout();
            this.cbEncrypt.AutoSize = true;
            this.cbEncrypt.Location = new System.Drawing.Point(0, 0);
            this.cbEncrypt.Name = "cbEncrypt";
            this.cbEncrypt.TabIndex = 0;
            this.cbEncrypt.Text = "&Encrypt the exported data with a password";
            this.cbEncrypt.CheckedChanged += new EventHandler(this.OnChange);
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(-3, 30);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.TabIndex = 1;
            this.lblPassword.Text = "&Password:";
            this.edPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edPassword.Location = new System.Drawing.Point(0, 46);
            this.edPassword.Name = "edPassword";
            this.edPassword.Size = new System.Drawing.Size(354, 20);
            this.edPassword.TabIndex = 2;
            this.edPassword.UseSystemPasswordChar = true;
            this.edPassword.TextChanged += new EventHandler(this.OnChange);
            this.lblConfirm.AutoSize = true;
            this.lblConfirm.Location = new System.Drawing.Point(-3, 76);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.TabIndex = 3;
            this.lblConfirm.Text = "&Confirm the password:";
            this.edConfirm.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edConfirm.Location = new System.Drawing.Point(0, 92);
            this.edConfirm.Name = "edConfirm";
            this.edConfirm.Size = new System.Drawing.Size(354, 20);
            this.edConfirm.TabIndex = 4;
            this.edConfirm.UseSystemPasswordChar = true;
            this.edConfirm.TextChanged += new EventHandler(this.OnChange);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.edConfirm);
            this.Controls.Add(this.lblConfirm);
            this.Controls.Add(this.edPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.cbEncrypt);
            this.Name = "EncryptDataControl";
            this.Size = new System.Drawing.Size(354, 210);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
