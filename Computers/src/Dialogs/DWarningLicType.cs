/*
 * Modal warning dialog whose message is chosen by DialogType and Value, which the caller sets
 * before showing it. On Load, the form sets the branded title, picks the message, hides the
 * checkbox for the known types, and beeps. Each of the two buttons records 1 or 2 in OptionSelect
 * and closes the form with DialogResult.OK or Cancel, so the caller can read the choice
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CommonUtils;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace Computers.Dialogs
{
    public class DWarningLicType : Form
    {
        #region Private fields
        /// <summary>
        /// Read by LoadSettings: types 1 and 2 replace the designer text and hide the checkbox, and
        /// any other value keeps the designer message and the visible checkbox.
        /// </summary>
        private int dialogType;
        /// <summary>
        /// Only type 1 uses this, as the first format argument of its message.
        /// </summary>
        private int value;
        #endregion

        /// <summary>
        /// Win32 MessageBeep, called once each time the form loads.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MessageBeep")]
        public static extern void MessageBeep(int value);

        #region Public Properties
        public int DialogType
        {
            get { return dialogType; }
            set { dialogType = value; }
        }

        public int Value
        {
            get { return value; }
            set { this.value = value; }
        }
        #endregion
        #region Constructor
        public DWarningLicType()
        {
            InitializeComponent();            
            
        }
        #endregion
        #region Private methods
        private void LoadSettings()
        {
            selmcrmi.Branding branding = new selmcrmi.Branding();
            this.Text = branding.GetProperty("ProductNameLong");           

            if (this.dialogType == 1)
            {
                // String.Format throws a FormatException if the resource text refers to an
                // argument index above 0, since only one argument is passed.
                this.lblMessage.Text = String.Format( Properties.Resources.LicenseWarningDialogWksExceed
                    , this.value);
                this.chkShowAgain.Visible = false;
            }
            if (this.dialogType == 2)
            {
                this.lblMessage.Text = Properties.Resources.LicenseWarningDialogOtherLogs;
                this.chkShowAgain.Visible = false;
            }
        }
        #endregion
        #region public properties
        public bool DontShowCheched
        {
            get { return dontShowCheched; }
            set { dontShowCheched = value; }
        }
        #endregion
        #region private fields
        private bool dontShowCheched = true;
        #endregion
        private void btnOptOne_Click(object sender, EventArgs e)
        {
            optionSelect = 1;
        }        

        private void btnOptTwo_Click(object sender, EventArgs e)
        {
            optionSelect = 2;
        }


        public int OptionSelect
        {
            get { return optionSelect; }
            set { optionSelect = value; }
        }
        /// <summary>
        /// Stays -1 until a button is clicked, so a caller can tell whether either button ran.
        /// </summary>
        private int optionSelect = -1;

        private void DWarningLicType_Load(object sender, EventArgs e)
        {
            // Settings are applied on Load rather than in the constructor, so DialogType and Value
            // set after construction but before showing still take effect.
            LoadSettings();
            DWarningLicType.MessageBeep(30);

        }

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOptOne;
        private System.Windows.Forms.Button btnOptTwo;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox chkShowAgain;

        private void InitializeComponent()
        {
            this.btnOptOne = new System.Windows.Forms.Button();
            this.btnOptTwo = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.chkShowAgain = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOptOne
            // 
            this.btnOptOne.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOptOne.Location = new System.Drawing.Point(224, 67);
            this.btnOptOne.Name = "btnOptOne";
            this.btnOptOne.Size = new System.Drawing.Size(75, 23);
            this.btnOptOne.TabIndex = 7;
            this.btnOptOne.Text = "Continue";
            this.btnOptOne.UseVisualStyleBackColor = true;
            this.btnOptOne.Click += new System.EventHandler(this.btnOptOne_Click);
            // 
            // btnOptTwo
            // 
            this.btnOptTwo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOptTwo.Location = new System.Drawing.Point(305, 67);
            this.btnOptTwo.Name = "btnOptTwo";
            this.btnOptTwo.Size = new System.Drawing.Size(75, 23);
            this.btnOptTwo.TabIndex = 6;
            this.btnOptTwo.Text = "Cancel";
            this.btnOptTwo.UseVisualStyleBackColor = true;
            this.btnOptTwo.Click += new System.EventHandler(this.btnOptTwo_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(56, 13);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(324, 51);
            this.lblMessage.TabIndex = 5;
            this.lblMessage.Text = "Please select the licensing type of the machines belonging to this group : server or workstation";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Computers.Properties.Resources.warn2;
            this.pictureBox1.Location = new System.Drawing.Point(11, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(39, 37);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // chkShowAgain
            // 
            this.chkShowAgain.AutoSize = true;
            this.chkShowAgain.Location = new System.Drawing.Point(11, 81);
            this.chkShowAgain.Name = "chkShowAgain";
            this.chkShowAgain.Size = new System.Drawing.Size(127, 17);
            this.chkShowAgain.TabIndex = 8;
            this.chkShowAgain.Text = "Don't show this again";
            this.chkShowAgain.UseVisualStyleBackColor = true;
            // 
            // DWarningLicType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 106);
            this.ControlBox = false;
            this.Controls.Add(this.chkShowAgain);
            this.Controls.Add(this.btnOptOne);
            this.Controls.Add(this.btnOptTwo);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DWarningLicType";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.DWarningLicType_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
