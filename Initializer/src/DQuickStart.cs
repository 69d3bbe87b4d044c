/*
 * Shows a startup checklist of four configuration areas (the main database connection, the email
 * alerting server, the administrator account and the event sources) and marks each one as
 * configured or not. When the form loads, UpdateDialog runs the four checks and restyles each
 * step's status label, icon and link text. Each configure link sends a request through Framework
 * and then calls UpdateDialog again, so the statuses are re-read. The constructor reads help topic
 * ids from an XML file once, for the more-info links. The show-at-startup preference is read on
 * load and written back when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using CalvaTro;

using NSESMSettings;
using NSGeneralSettings;

using selmcrmi;
using selmcrmi.ComputersSettings;
using selmcrmi.UsersSettings;
using selmcrmi.DbConnections;


namespace Initializer
{
    public partial class DQuickStart : Form
    {
        #region Variables

        /// <summary>
        /// Built from HomeFolder plus the HelpFile entry; stays null if the help topics file cannot
        /// be loaded.
        /// </summary>
        private string helpFile;
        /// <summary>
        /// Each topic id is an empty string when its element is missing, or null when loading
        /// failed before it was read.
        /// </summary>
        private string topicIdDbConfig;
        private string topicIdAlertingOptionsConfig;
        private string topicIdAdminConfig;
        private string topicIdEventSources;

        /// <summary>
        /// Assigned by the caller through Framework; the configure link handlers call it directly,
        /// so it has to be set before the form is shown.
        /// </summary>
        private IFramework framework;

        #endregion

        public DQuickStart()
        {
            InitializeComponent();

            // Runs once per form instance; a missing or malformed XML file is only logged, so the
            // help links then pass whatever values were left.
            LoadHelpTopics();
        }

        #region Properties

        public IFramework Framework
        {
            get { return framework; }
            set { framework = value; }
        }

        #endregion


        private void LoadHelpTopics()
        {
            // searching the doc with help ids
            GlobalConfig gConfig = new GlobalConfig();
            string xmlDoc = gConfig.DataFolder + "\\toolcfg_helpTopics.xml";
            XmlDocument helpTopics = new XmlDocument();
            try
            {
                helpTopics.Load(xmlDoc);

                // The two strings are joined directly, so the HelpFile entry has to carry any
                // separator it needs after HomeFolder.
                helpFile = gConfig.HomeFolder + GetHelpTopicValue(helpTopics, "HelpFile");
                topicIdDbConfig = GetHelpTopicValue(helpTopics, "QSDDatabaseConfigTopicId");
                topicIdAlertingOptionsConfig = GetHelpTopicValue(helpTopics, "QSDAlertingOptionsTopicId");
                topicIdAdminConfig = GetHelpTopicValue(helpTopics, "QSDAdminAccountConfigTopicId");
                topicIdEventSources = GetHelpTopicValue(helpTopics, "QSDEventSourcesConfigTopicId");
            }
            catch (Exception exc)
            {
                // An exception stops the remaining assignments; fields set before the failure keep
                // their values.
                LANDETROLog.LogError(exc.Message);
            }
        }

        private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
        {
            // Selects the element directly under the HelpTopics root; for example, "HelpFile"
            // selects /HelpTopics/HelpFile, and only the first match is used.
            XmlNode idValue = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
            if (idValue != null)
                return idValue.InnerText;
            // A missing element yields an empty string rather than null, so the caller can
            // concatenate the result without a check.
            return "";
        }

        /// <summary>
        /// Each check maps true to green Configured text, a check icon and an update link, and
        /// false to red NotConfigured text, a warning icon and a configure link.
        /// </summary>
        private void UpdateDialog()
        {
            // DB is configured
            bool dbStatus = IsDatabaseConfig();
            bool alertingOptionsStatus = IsAlertingOptionsConfig();
            bool adminAccounStatus = IsAdminAccountConfig();
            bool evtSourcesStatus = IsEventSourcesConfigured();

            // Database
            lblDbStatus.Text = dbStatus ?
                Properties.Resources.Configured :
                Properties.Resources.NotConfigured;
            lblDbStatus.ForeColor = dbStatus ? Color.Green : Color.Red;
            pictureDbStatus.Image = dbStatus ?
                Properties.Resources.check :
                Properties.Resources.warning16;
            linklblConfigureDatabase.Text = dbStatus ?
                Properties.Resources.ClickToUpdate :
                Properties.Resources.ClickToConfigure;
            lblDbNotConfiguredWarning.Visible = !dbStatus;
            // The link sits lower while the not-configured warning label is visible and moves up
            // when the warning is hidden.
            linklblConfigureDatabase.Top = dbStatus ? 26 : 53;

            // alerting options
            lblAlertingOptStatus.Text = alertingOptionsStatus ?
                Properties.Resources.Configured :
                Properties.Resources.NotConfigured;
            lblAlertingOptStatus.ForeColor = alertingOptionsStatus ? Color.Green : Color.Red;
            pictureAlertingOpStatus.Image = alertingOptionsStatus ?
                Properties.Resources.check :
                Properties.Resources.warning16;
            linklblConfigureAlertingOptions.Text = alertingOptionsStatus ?
                Properties.Resources.ClickToUpdate :
                Properties.Resources.ClickToConfigure;

            // admin account
            lblAdminAccounStatus.Text = adminAccounStatus ?
                Properties.Resources.Configured :
                Properties.Resources.NotConfigured;
            lblAdminAccounStatus.ForeColor = adminAccounStatus ? Color.Green : Color.Red;
            pictureAdminStatus.Image = adminAccounStatus ?
                Properties.Resources.check :
                Properties.Resources.warning16;
            linklblConfigureAdmAccount.Text = adminAccounStatus ?
                Properties.Resources.ClickToUpdate :
                Properties.Resources.ClickToConfigure;

            // event sources
            lblEventSourcesStatus.Text = evtSourcesStatus ?
                Properties.Resources.Configured :
                Properties.Resources.NotConfigured;
            lblEventSourcesStatus.ForeColor = evtSourcesStatus ? Color.Green : Color.Red;
            pictureEvtSourcesStatus.Image = evtSourcesStatus ?
                Properties.Resources.check :
                Properties.Resources.warning16;
            pictureEvtSourcesStatus.Visible = !evtSourcesStatus;
            lblEventSourcesStatus.Visible = !evtSourcesStatus;

            // Without a database, Start and the checkbox are disabled and the box is forced on;
            // FormClosing then stores "1", so the dialog appears again at the next startup.
            chkShowDialog.Enabled = dbStatus;
            btnStart.Enabled = dbStatus;
            if (!dbStatus)
                chkShowDialog.Checked = true;
        }

        /// <summary>
        /// Any exception while reading the connection leaves both strings empty, so the result is
        /// false; the server and the database name must both be non-blank after trimming.
        /// </summary>
        private bool IsDatabaseConfig()
        {
            string sServer = "";
            string sDb = "";

            // reading the structure with the configuration values
            try
            {
                DbConnInfo conn = DbConnsMgr.MainDatabaseConnection;
                sServer = conn.Server;
                sDb = conn.DbName;
            }
            catch { }

            if (sServer.Trim().Length > 0 && sDb.Trim().Length > 0)
                return true;
            else
                return false;
        }

        private bool IsAlertingOptionsConfig()
        {
            // Only the first email server entry is examined; it counts as configured when both its
            // key and its sender address are non-blank.
            if (NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers.O_Servers._DObj.Objs.Count > 0)
            {
                string sKey = NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers.O_Servers._DObj._EObjs[0].Key.ToString();
                NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers.C_Server serv = new NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers.C_Server(sKey);
                if (serv != null)
                {
                    string sSenderEmail = serv.SenderEmail;
                    if (sKey.Trim().Length > 0 && sSenderEmail.Trim().Length > 0)
                        return true;
                }
            }
            return false;
        }

        private bool IsAdminAccountConfig()
        {
            try
            {
                UsersManager uManager = new UsersManager();
                // Looks up the user whose name is held in the administrator setting; it counts as
                // configured only when that user is found and has a non-blank email address, and
                // any exception counts as not configured.
                User u = uManager.GetUserByName(NSESMSettings.NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministrator);
                if (u != null)
                {
                    if (u.EmailAddress.Trim().Length == 0)
                        return false;
                    else
                        return true;
                }
            }
            catch { }
            return false;
        }

        private bool IsEventSourcesConfigured()
        {
            ComputersManager cmpManager = new ComputersManager();
            // Registered computers are checked first; only if there are none does it scan the SQL
            // Server audit groups, where the first group with at least one server makes the result
            // true.
            bool bRes = cmpManager.HasComputers();
            if (!bRes)
            {
                selmcrmi.SQLServerAudit.SQLServerAuditSettings sqlAuditSettings = selmcrmi.SQLServerAudit.SQLServerAuditSettingsMgr.LoadSettings();
                foreach (selmcrmi.SQLServerAudit.SQLGroupInfo group in sqlAuditSettings.Groups)
                {
                    if (group.Servers.Count > 0)
                    {
                        bRes = true;
                        break;
                    }
                }
            }
            return bRes;
        }


        private void LaunchHelp(string topicId)
        {
            bool isNumericId = true;
            // Convert.ToInt32 throws for non-numeric text: "1024" is opened by topic id, while
            // "dbconfig.htm" goes through the keyword overload instead.
            try
            {
                // checking to see if the id is a number. Otherwise request to show a topic id
                Convert.ToInt32(topicId);
            }
            catch
            {
                isNumericId = false;
            }

            if (isNumericId)
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
            else
                Help.ShowHelp(this, helpFile, topicId);
        }


        private void linklblConfigureDatabase_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // UpdateDialog runs as soon as SendRequest returns, re-reading every status rather
            // than just the database status.
            framework.SendRequest("initializer", "idConfigDatabase", "select", false, "properties");
            UpdateDialog();
        }

        private void linklblConfigureAlertingOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            framework.SendRequest("initializer", "idConfigAlerts", "select", false, "properties");
            UpdateDialog();
        }

        private void linklblConfigureAdmAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            framework.SendRequest("initializer", "idConfigUsers", "select", false, "adminProperties");
            UpdateDialog();        
        }


        private void btnStart_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, which raises FormClosing, and
            // FormClosing saves the preference.
            DialogResult = DialogResult.OK;
        }

        private void DQuickStart_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The checkbox value is stored only while the checkbox is enabled, that is, once the
            // database is configured.
            if (chkShowDialog.Enabled)
                NSESMSettings.NSAdvancedSettings.NSInitializer.O_Initializer.ShowAtStartup = chkShowDialog.Checked ? "1" : "0";
            else
                NSESMSettings.NSAdvancedSettings.NSInitializer.O_Initializer.ShowAtStartup = "1";
        }

        private void DQuickStart_Load(object sender, EventArgs e)
        {
            UpdateDialog();
            // This runs after UpdateDialog, so the stored preference replaces the forced check; if
            // the database is unconfigured the box stays disabled, and closing still stores "1".
            chkShowDialog.Checked = ShowQSW();
        }

        private bool ShowQSW()
        {
            // Only the exact string "1" means show; any other stored value, including an empty
            // one, means do not show.
            return (NSESMSettings.NSAdvancedSettings.NSInitializer.O_Initializer.ShowAtStartup == "1");
        }


        private void linklblDbMoreInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LaunchHelp(topicIdDbConfig);
        }

        private void linklblAdminMoreInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LaunchHelp(topicIdAdminConfig);
        }

        private void linklblAlertingMoreInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LaunchHelp(topicIdAlertingOptionsConfig);
        }

        private void linklblEventSourceMoreInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LaunchHelp(topicIdEventSources);
        }


    }
}
