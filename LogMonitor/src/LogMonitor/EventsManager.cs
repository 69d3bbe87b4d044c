/*
 * Entry point of a Windows Forms program: it refuses to start when a settings switch disables it
 * or Windows booted in safe mode, requires administrative privileges, optionally shows a login
 * dialog, then configures and runs a form application framework. ProductInformation supplies
 * paths, branding text, build number and evaluation status, and is the generic type argument of
 * the framework base class. LoginUser stores a rights policy as a shared object in the framework
 * before Run is called, so the framework can read it by key. After Run returns, pending data is
 * written, threads are stopped and settings are flushed. A closing audit record is written and the
 * process kills itself on every path except the disabled-app and cancelled-login returns.
 */
using selmcrmi;

using CalvaTro;

using LogMonitor;

using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace LogMonitor
{
    /// <summary>
    /// Reads product data from GlobalConfig and Branding. Both are created inside one try, so if
    /// GlobalConfig construction throws, Branding is never created and only a log entry records it.
    /// </summary>
    public class ProductInformation : IProductInformation
    {
        private GlobalConfig crmiGlobalConfig;
        private Branding crmiBranding;
        public ProductInformation() 
        {
            try
            {
                crmiGlobalConfig = new GlobalConfig();
                crmiBranding = new Branding();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message.ToString());
            }
        }
       
        #region IProductInformation Members

        /// <summary>
        /// Explicit interface members are reachable only through an IProductInformation reference,
        /// not through the class type.
        /// </summary>
        string IProductInformation.DataPath
        {
            get
            {
                return crmiGlobalConfig.DataFolder;
            }
        }

        string IProductInformation.ShortName
        {
            get
            {
                return crmiBranding.GetProperty("ProductNameShort");
            }
        }

        #endregion //IProductInformation Members

        #region Properties

        public string AutocheckId
        {
            get { return this.crmiBranding.GetProperty("ProductSignature"); }
        }

        public int BuildNumber
        {
            // The value passes through Convert.ToInt32, so a null value gives 0 rather than
            // throwing.
            get { return Convert.ToInt32(this.crmiGlobalConfig.BuildNumber); }
        }

        public string DownloadLocation
        {
            get { return this.crmiBranding.GetProperty("DownloadLocation"); }
        }

        public string HomePath
        {
            get { return this.crmiGlobalConfig.HomeFolder; }
        }

        public string LanguageId
        {
            get { return this.crmiGlobalConfig.LanguageId; }
        }

        /// <summary>
        /// A new Licensing object is created on each read, so the result reflects the current
        /// license key.
        /// </summary>
        public bool IsEvaluation
        {
            get
            {
                try
                {
                    Licensing crmiLicensing = new Licensing();

                    General.LicenseValidator validator = new General.LicenseValidator(crmiLicensing.LicenseKey);
                    return validator.IsEvaluation;
                }
                catch
                {
                    // Any failure while reading or validating the key counts the product as an
                    // evaluation.
                    return true;
                }
            }
        }

        #endregion //Properties
    }

    class EventsManagerFramework : FormApplication<ProductInformation>
    {
        /// <summary>
        /// Win32 GetSystemMetrics; with SM_CLEANBOOT it reports 0 for a normal boot, 1 for
        /// fail-safe boot and 2 for fail-safe boot with networking.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int nIndex);
        const int SM_CLEANBOOT = 67;

        public EventsManagerFramework()
            : base()
        {
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThreadAttribute]
        static void Main()
        {
            LANDETROLog.LogInfo("Application is starting...");
            EventsManagerFramework framework = null;
            #region application is disabled
            // Returning here skips both the opening and closing audit records and the final
            // process kill.
            if (NSESMSettings.NSAdvancedSettings.NSMainApp.O_MainApp.Enabled == false)
            {
                CommonUtils.MsgBox.Show(NSESMSettings.NSAdvancedSettings.NSMainApp.O_MainApp.DisabledMessage
                    , MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            #endregion //application is disabled

            #region Check for safe mode boot
            // Starting at 0 means a failed GetSystemMetrics call is treated as a normal boot.
            int state = 0;
            try
            {
                state = EventsManagerFramework.GetSystemMetrics(EventsManagerFramework.SM_CLEANBOOT);

            }
            catch (Exception sysMetricsException)
            {
                LANDETROLog.LogError("GetSystemMetricsError :" + sysMetricsException.Message);
            }
            // In safe mode only a warning is shown; no framework is created, and control falls
            // through to the closing audit and process kill.
            if(state == 1 || state== 2)
            {
                CommonUtils.MsgBox.Show(LogMonitor.Properties.Resources.SafeModeMessage
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            #endregion
            #region createFrame
            else
            {
                try
                {
                    framework = new EventsManagerFramework();
                    if (framework.HasAdminPrivileges)
                    {
                        EventsManagerAudit.Audit.LogInfoDB(1
                            , string.Format(Properties.Resources.AuditAppOpen, System.Environment.UserName));
                        // A cancelled login returns straight away, so neither the closing audit
                        // record nor the Kill below runs on this path.
                        if (!LoginUser(framework.Framework))
                            return;
                        //application initializer

                        framework.MainFormSize = new System.Drawing.Size(1024, 768);
                        framework.MinMainFormSize = new System.Drawing.Size(600, 480);

                        framework.MainFormIcon = LogMonitor.Properties.Resources.icoMain;
                        framework.SplashScreen = new SplashScreen();

                        // Called before Run, so when the setting is on, the version request thread
                        // is already running while the main form loads.
                        framework.CheckForNewerBuilds = GetCheckForNewerBuilds();

                        framework.ResourceManager = new System.Resources.ResourceManager(
                            "LogMonitor.Properties.Resources", typeof(EventsManagerFramework).Assembly);

                        framework.ApplicationInitializer = new Initializer.AppInitializer();

                        // The steps below run only once Run has returned.
                        framework.Run();

						// Data is written and threads stopped before settings are flushed, so
						// settings are flushed only after that shutdown work.
						SQLServerCli.WriteDataAndStopThreads();

                        LANDETROLog.LogInfo("Flushing settings...");
                        ConfigMgr.FlushSettings();	
						LANDETROLog.LogInfo("Settings flushed.");
                    }
                    else
                    {
                        EventsManagerAudit.Audit.LogInfoDB(1
                            , string.Format(Properties.Resources.AuditUserNotAdim, System.Environment.UserName));
                        MessageBox.Show(
                            LogMonitor.Properties.Resources.MsgAdministrativeRightsNeeded,
                            LogMonitor.Properties.Resources.ApplicationCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Error
                        );
                        LANDETROLog.LogError("The user didn't had administrative rights.");
                    }
                }
                catch (CalvaTro.Exceptions.FailedToInitializeException)
                {
                    if (framework != null)
                    {
                        framework.HideSplashScreen();
                    }
                    LANDETROLog.LogError("Application failed to initialize.");
                    // The "{0}" format passes the resource message through unchanged.
                    String message = "{0}";
                    CommonUtils.MsgBox.Show(String.Format(message, Properties.Resources.MsgFailedToInitialize), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError(ex.Message);
                }
            }
            #endregion //createFrame
            EventsManagerAudit.Audit.LogInfoDB(2
                , string.Format(Properties.Resources.AuditAppClosed, System.Environment.UserName));
            LANDETROLog.LogInfo("Application closed.");
            // Kill ends the process at once, including any foreground threads still running, such
            // as the version-check thread.
            Process myself = Process.GetCurrentProcess();
            myself.Kill();
        }
        /// <summary>
        /// Creates the event source under the configured log name when it does not exist yet, then
        /// writes the message as an Error entry when error is true and as a Warning otherwise.
        /// Returns true after writing; any exception is logged and false is returned.
        /// </summary>
        private static bool WriteErrorEvent(string message
            , bool error)
        {
            bool written = false;
            try
            {
                // Create the source, if it does not already exist. 
                if (!System.Diagnostics.EventLog.SourceExists(LogMonitor.Properties.Resources.EventSource))
                {
                    System.Diagnostics.EventLog.CreateEventSource(LogMonitor.Properties.Resources.EventSource, LogMonitor.Properties.Resources.EventLogName);
                }
                if (error)
                {
                    System.Diagnostics.EventLog.WriteEntry(LogMonitor.Properties.Resources.EventSource, message, System.Diagnostics.EventLogEntryType.Error);
                }
                else
                {
                    System.Diagnostics.EventLog.WriteEntry(LogMonitor.Properties.Resources.EventSource, message, System.Diagnostics.EventLogEntryType.Warning);
                }
                return true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(String.Format("Could not write event in appplication log : {0} ", ex.Message));
                return written;
            }
        }
        /// <summary>
        /// Returns the check-version-at-startup setting and, when it is true, starts a separate
        /// thread running AppInitializer.MakeRequest. If the setting cannot be read, false is
        /// returned; if the thread fails to start after the setting was read as true, true is still
        /// returned.
        /// </summary>
        private static bool GetCheckForNewerBuilds()
        {
            bool check = false;

            try
            {
                check = NSESMSettings.NSAdvancedSettings.NSInitializer.O_Initializer.CheckVersionAtStartup;

                if (check)
                {
                    System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(Initializer.AppInitializer.MakeRequest));
                    thread.Start();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message.ToString());
            }
            return check;
        }

        /// <summary>
        /// This function is used to launch the login user form,
        /// And to set the rights into a shared object named "loginUserRightsPolicy".
        /// </summary>
        /// <returns>false if login was cancelled </returns>
        private static bool LoginUser(CalvaTro.IFramework framework)
        {
            // Defaults used when authentication is disabled: rights value 7 and an empty user id,
            // so the policy is still created and stored.
            int rights = 7;
            Guid userId = Guid.Empty;

            if (selmcrmi.Authentication.AuthenticationSettings.AuthenticationEnabled)
            {
                DUserLogin dUserLogin = new DUserLogin();
                // Rights and user id are read from AuthenticationSettings only after the dialog
                // closes with OK, so they come from the login just made.
                if (dUserLogin.ShowDialog() == DialogResult.OK)
                {
                    EventsManagerAudit.Audit.LogInfoDB(1
                        , string.Format(Properties.Resources.AuditLoginSucc, dUserLogin.Username));
                    rights = selmcrmi.Authentication.AuthenticationSettings.Rights;
                    userId = selmcrmi.Authentication.AuthenticationSettings.UserId;
                }
                else
                {
                    // Any dialog result other than OK is audited as a failed login, and no policy
                    // is stored.
                    EventsManagerAudit.Audit.LogInfoDB(1
                        , string.Format(Properties.Resources.AuditLoginFailed, dUserLogin.Username));
                    return false;
                }
            }
            CommonUtils.UserRightsPolicy policy = CreateUserRightsPolicy(
                (selmcrmi.Authentication.Rights)rights, userId);
            // Other code finds the policy in the framework under this key, so the key text must
            // match wherever it is read.
            framework.SetSharedObject("loginUserRightsPolicy", policy);

            return true;
        }

        /// <summary>
        /// This function is used to generate a UserRightsPolicy object for the indicated rights.
        /// see function EventsManager::LoginUser
        /// </summary>
        private static CommonUtils.UserRightsPolicy CreateUserRightsPolicy(selmcrmi.Authentication.Rights rights, Guid userId)
        {
            // Every feature key below receives the same rights value, so all features share one
            // access level for the user. A feature without a line here gets no entry in the
            // policy.
            CommonUtils.UserRightsPolicy policy = new CommonUtils.UserRightsPolicy();

            policy.UserId = userId;

            // Monitor service and server controls.
            policy.SetRightPolicy("Monitor.StartService", rights);
            policy.SetRightPolicy("Monitor.EnableSyslogServer", rights);
            policy.SetRightPolicy("Monitor.EnableSNMPServer", rights);
            policy.SetRightPolicy("Monitor.ClearStatistics", rights);
            policy.SetRightPolicy("Monitor.ClearMessages", rights);

            // Event source management pages.
            policy.SetRightPolicy("EventSources.Computers", rights);
            policy.SetRightPolicy("EventSources.Databases", rights);

            // Processing rules, one key per log type.
            policy.SetRightPolicy("ProcessingRules.Windows", rights);
            policy.SetRightPolicy("ProcessingRules.SQLServer", rights);
            policy.SetRightPolicy("ProcessingRules.W3C", rights);
            policy.SetRightPolicy("ProcessingRules.Syslog", rights);
            policy.SetRightPolicy("ProcessingRules.SNMP", rights);
            policy.SetRightPolicy("ProcessingRules.ORACLE", rights);

            // Options pages.
            policy.SetRightPolicy("Options.DefaultClassificationActions", rights);
            policy.SetRightPolicy("Options.Users", rights);
            policy.SetRightPolicy("Options.Groups", rights);
            policy.SetRightPolicy("Options.Login", rights);
            policy.SetRightPolicy("Options.AlertingOptions", rights);
            policy.SetRightPolicy("Options.Syslog", rights);
            policy.SetRightPolicy("Options.SNMP", rights);
            policy.SetRightPolicy("Options.Performance", rights);
            policy.SetRightPolicy("Options.Audit", rights);
            policy.SetRightPolicy("Options.DatabaseBackend", rights);
            policy.SetRightPolicy("Options.DatabaseOperations", rights);
            policy.SetRightPolicy("Options.CustomEventLogs", rights);

            // Events browser pages, one key per log type.
            policy.SetRightPolicy("EventsBrowser.Windows", rights);
            policy.SetRightPolicy("EventsBrowser.SQLServer", rights);
            policy.SetRightPolicy("EventsBrowser.W3C", rights);
            policy.SetRightPolicy("EventsBrowser.Syslog", rights);
            policy.SetRightPolicy("EventsBrowser.SNMP", rights);

            // Single keys for the wizard, licensing and update checks.
            policy.SetRightPolicy("ImportExportWizard", rights);

            policy.SetRightPolicy("Licensing", rights);
            policy.SetRightPolicy("CheckForUpdates", rights);

            return policy;
        }
    }
}
