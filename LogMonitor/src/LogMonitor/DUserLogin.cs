/*
 * A login dialog that checks a username and password and can email a forgotten password. On load
 * it fills the fields from the O_UserLogin settings and decrypts the stored password. When the
 * password is remembered, a placeholder stands in for it in the password box. OK trims the
 * username, authenticates through LoginUser, saves the settings and closes with DialogResult.OK.
 * The recover link checks that the user exists and has an email address, then a BackgroundWorker
 * tries each configured mail server until one send succeeds, and the completion handler re-enables
 * the form and reports the result.
 */
using System;
using System.ComponentModel;
using System.Net.Mail;
using System.Windows.Forms;
using System.Threading;

using CommonUtils;

using NSESMSettings;
using NSESMSettings.NSAdvancedSettings.NSUserLogin;
using NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers;

namespace LogMonitor
{
    public partial class DUserLogin : Form
    {
        /// <summary>
        /// DUserLogin_FormClosing reads this flag, cancels the close when it is false, and then
        /// sets it back to true, so a false value blocks only one closing attempt.
        /// </summary>
        private bool canClose;
        /// <summary>
        /// Written by SendMailThread on the worker thread and read in RunWorkerCompleted, which
        /// runs only after that work has finished.
        /// </summary>
        private bool isMailSent;        

        // for recovering password
        private selmcrmi.UsersSettings.UsersManager crmiUsers;

        /// <summary>
        /// Holds the decrypted stored password. ValidateUser sends it instead of the box's text
        /// whenever the box still shows the placeholder.
        /// </summary>
        private string password = "";

        public DUserLogin()
        {
            InitializeComponent();            
        }        

        public string Username { get { return edUsername.Text; } }

        private void DUserLogin_Load(object sender, EventArgs e)
        {
            Initialize();          

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ActiveControl = edUsername;
        }
        
        private void Initialize()
        {
            canClose = true;

            // initiaze username
            edUsername.Text = NSESMSettings.NSAdvancedSettings.NSUserLogin.O_UserLogin.Username;
            // Selecting the whole name means typing replaces it rather than appending to it.
            edUsername.SelectionStart = 0;
            edUsername.SelectionLength = edUsername.Text.Length;

            // initialize password
            password = DecryptPassword (NSESMSettings.NSAdvancedSettings.NSUserLogin.O_UserLogin.Password);

            chkRememberPassword.Checked = NSESMSettings.NSAdvancedSettings.NSUserLogin.O_UserLogin.RememberPassword;
            if (chkRememberPassword.Checked)
            {
                // The real password is never shown. SaveData and ValidateUser compare the box
                // against this same placeholder to tell whether the user typed a new password.
                edPassword.Text = Properties.Resources.DummyPassword;
                edPassword.SelectionStart = 0;
                edPassword.SelectionLength = edPassword.Text.Length;
            }                       
        }

        private void SaveData()
        {
            NSESMSettings.NSAdvancedSettings.NSUserLogin.O_UserLogin.Username = edUsername.Text;
            // A new encrypted password is stored only if the user typed one. If the box still
            // holds the placeholder, or remembering is off, the stored Password is left unchanged.
            if (chkRememberPassword.Checked && edPassword.Text != Properties.Resources.DummyPassword)
                NSESMSettings.NSAdvancedSettings.NSUserLogin.O_UserLogin.Password = EncyptPassword(edPassword.Text);
            NSESMSettings.NSAdvancedSettings.NSUserLogin.O_UserLogin.RememberPassword = chkRememberPassword.Checked;      
        }

        private bool ValidateData()
        {
            if (!ValidateUser())
            {
                MsgBox.Show(Properties.Resources.InvalidCredentials, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // focus password 
                edPassword.Focus();
                // Selecting the password text lets the user retype it right away after a failed
                // login.
                edPassword.SelectionStart = 0;
                edPassword.SelectionLength = edPassword.Text.Length;

                return false;
            }

            return true;
        }

        private bool ValidateUser()
        {
            // The trim is written back to the box, so the name that is authenticated, saved and
            // returned by Username is the trimmed one, e.g. " admin " becomes "admin".
            edUsername.Text = edUsername.Text.Trim();
            return selmcrmi.Authentication.AuthenticationSettings.LoginUser(edUsername.Text, edPassword.Text == Properties.Resources.DummyPassword ? password : edPassword.Text);
        }

        private bool IsValidUsername()
        {
            if (edUsername.Text.Trim().Length == 0)
            {
                MsgBox.Show(Properties.Resources.InvalidUsername, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The UsersManager is created on first use and shared with SendMailThread.
            if (crmiUsers == null)
                crmiUsers = new selmcrmi.UsersSettings.UsersManager();

            string username = edUsername.Text.Trim();
            selmcrmi.UsersSettings.User user = crmiUsers.GetUserByName(username);
            if (user == null)
            {
                MsgBox.Show(Properties.Resources.InvalidUsername, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // A recovery mail needs a destination address, so a user with a blank or
            // whitespace-only email is rejected here.
            if (user != null && user.EmailAddress.Trim().Length == 0)
            {
                MsgBox.Show(string.Format(Properties.Resources.EmailNotSet, username), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private void UpdateDialog()
        {
            // A whitespace-only name such as "   " leaves OK disabled.
            btnOK.Enabled = (edUsername.Text.Trim().Length > 0);
        }

        #region sendmail members
        private void SendMail()
        {            
            // The form stays disabled until backgroundWorkerSendMail_RunWorkerCompleted re-enables
            // it.
            UseWaitCursor = true;
            Text = Properties.Resources.TitleSendingEmail;
            Enabled = false;
            backgroundWorkerSendMail.RunWorkerAsync();
        }

        // email stuff
        private void SendMailThread()
        {
            if (crmiUsers == null)
                crmiUsers = new selmcrmi.UsersSettings.UsersManager();

            selmcrmi.UsersSettings.User user = crmiUsers.GetUserByName(edUsername.Text.Trim());
            string mailTo = user.EmailAddress;

            isMailSent = false;
            // Servers are tried in the key order of the server collection. A send exception is
            // swallowed so the next server is tried, and the first success stops the loop. If no
            // server succeeds, isMailSent stays false.
            foreach (string serverName in O_Servers._DObj.Objs.Keys)
            {                
                C_Server server = new C_Server(serverName);
                MailMessage message = new MailMessage(server.SenderEmail, mailTo);
                message.From = new MailAddress(server.SenderEmail, server.SenderDisplayName);
                message.Subject = Properties.Resources.MailTitle;
                message.Body = string.Format(Properties.Resources.BodyText, Environment.NewLine, user.Name, user.Password);
                SmtpClient smtpClient = new SmtpClient(server.Name, server.Port);
                // Allows 10000 ms, that is 10 seconds, per server before the send fails and the
                // loop moves on.
                smtpClient.Timeout = 10000;
                // Servers that need a logon get their stored username and decrypted password. The
                // others use the process's default network credentials.
                if (server.LogonRequired)
                    smtpClient.Credentials = new System.Net.NetworkCredential(server.Username, DecryptPassword(server.Password));
                else
                    smtpClient.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;

                try
                {
                    smtpClient.Send(message);
                    isMailSent = true;
                    break;
                }
                catch (Exception)
                {
                }
            }                
        }
        #endregion
        private string EncyptPassword(string password)
        {
            return EncryptionModule.Encrypter.Encrypt(password);            
        }

        private string DecryptPassword(string password)
        {
            return EncryptionModule.Encrypter.Decrypt(password);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {            
            // canClose stays true: the dialog closes only through the DialogResult set here.
            if (ValidateData())
            {                
                SaveData();
                // Setting DialogResult closes the modal dialog. When validation fails,
                // ValidateData has already warned the user and the dialog stays open.
                DialogResult = DialogResult.OK;
            }
        }

        private void DUserLogin_FormClosing(object sender, FormClosingEventArgs e)
        {            
            // Cancels this close only when canClose is false. The reset to true lets the next
            // close go through.
            e.Cancel = !canClose;
            canClose = true;
        }

        private void edUsername_TextChanged(object sender, EventArgs e)
        {
            UpdateDialog();
        }

        private void linkLabelRecover_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Stops when the name is empty, unknown or has no email address, since IsValidUsername
            // has already shown the warning.
            if (!IsValidUsername())
                return;

            DialogResult result = MsgBox.Show(LogMonitor.Properties.Resources.RecoverPassword, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (DialogResult.Yes == result) 
                SendMail();            
        }

        private void backgroundWorkerSendMail_DoWork(object sender, DoWorkEventArgs e)
        {
            SendMailThread();
        }

        private void backgroundWorkerSendMail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread once the worker finishes. It undoes the wait state set in
            // SendMail and restores the login title.
            UseWaitCursor = false;
            Enabled = true;
            Text = LogMonitor.Properties.Resources.LoginTitle;
            if (isMailSent)
                MsgBox.Show(Properties.Resources.MailSentSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MsgBox.Show(Properties.Resources.MailSendFail, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }        
    }
}
