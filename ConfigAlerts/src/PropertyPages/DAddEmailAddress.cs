/*
 * Collects one or more email addresses separated by semicolons and checks each part with
 * System.Net.Mail.MailAddress. When OK is clicked and the text is valid, the trimmed text is
 * copied into EmailAdrresses. When it is invalid, a flag makes FormClosing keep the dialog open.
 * Blank input is accepted and stores "".
 */
using System;
using System.Windows.Forms;
using CommonUtils;

namespace ConfigAlerts.PropertyPages
{
    public partial class DAddEmailAddress : Form
    {

        public String EmailAdrresses { get { return emailAdrresses; } set { emailAdrresses = value; } }
        /// <summary>
        /// Stays "" unless a caller sets it or a valid OK click copies the text in.
        /// </summary>
        private String emailAdrresses = "";
        private bool isValid = true;

        public DAddEmailAddress()
        {
            InitializeComponent();
        }

        private bool ValidateEmailAddress()
        {


            if (txtBoxEmail.Text.Trim().Length == 0)
            {
                return true;
            }

            string[] emailItems = txtBoxEmail.Text.Trim().Split(";".ToCharArray());
            bool status = true;
            int count = 0;
            foreach (string item in emailItems)
            {
               

                if (!ValidateEmail(item))
                {
                    status = false;
                }
                else
                {
                    count += 1;
                }
            }
            return (status && count > 0);
        }

        private bool ValidateEmail(string text)
        {
            try
            {
                // Any exception from the constructor, such as a FormatException on bad syntax,
                // marks the item as invalid.
                new System.Net.Mail.MailAddress(text);
            }
            catch
            {
                return false;
            }
            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // btnOk's DialogResult closes the form after this handler runs. A false flag makes
            // FormClosing cancel that close and return focus to the text box.
            isValid = true;
            if (ValidateEmailAddress())
                EmailAdrresses = txtBoxEmail.Text.Trim();
            else
            {
                CommonUtils.MsgBox.Show("Invalid email addresses!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                isValid = false;
            }

        }

        private void DAddEmailAddress_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!isValid)
            {
                e.Cancel = true;
                isValid = true;
                txtBoxEmail.Focus();
            }
        }
    }
}
