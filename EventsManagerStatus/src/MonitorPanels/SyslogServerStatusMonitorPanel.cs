/*
 * A monitor panel that shows whether the syslog server is running, its port, and a link that
 * enables it. A refreshData request starts a background worker, which gathers state into fields:
 * whether the service runs (asked of another panel), configuration values, and a named mutex
 * check. When the worker completes, SetNewData turns those fields into label text, colours and an
 * icon. The start link writes enabled=1 on a second worker and then renders again. A licence flag,
 * set through OnRequest, switches between the status panel and a not-available label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GarreNo;
using EventsManagerStatus.Properties;
using selmcrmi;

namespace EventsManagerStatus.MonitorPanels
{
    public partial class SyslogServerStatusMonitorPanel : MonitorPanel
    {
        #region Private

        #region Fields

        /// <summary>
        /// The server counts as running when a mutex with this name can be opened.
        /// </summary>
        private const string mutexName = "EventsManager_SyslogServer_{CC4501DD-536A-407a-A28C-70B395645608}";
        /// <summary>
        /// The configuration module whose name-value pairs hold "port" and "enabled".
        /// </summary>
        private const string moduleName = "syslogConfiguration";

        /// <summary>
        /// Keeps the last non-empty port read; an empty configuration value leaves the previous one
        /// in place.
        /// </summary>
        private string port;
        /// <summary>
        /// Starts true, so the status panel shows until a hasSyslogLicence request sends false.
        /// </summary>
        private bool hasSyslogLicense = true;
        private bool isServiceRunning;
        /// <summary>
        /// These two flags are updated only while the service runs; otherwise they keep stale
        /// values, which SetNewData does not read when isServiceRunning is false.
        /// </summary>
        private bool isSyslogServerEnabled;
        private bool isSyslogServerRunning;

        private ConfigNVPs configNvps;
        #endregion

        /// <summary>
        /// Runs on the enable worker. It only writes the configuration value and changes none of
        /// the fields, so the render that follows still uses the state from the last refresh.
        /// </summary>
        private void EnableSyslogServer()
        {
            configNvps.SetValue(moduleName, "enabled", "1");
        }

        private bool IsSyslogServerRunning()
        {
            try
            {
                // OpenExisting throws when the mutex is absent. Every exception, including a
                // denied open, counts as not running. Close releases the handle at once.
                Mutex.OpenExisting(mutexName).Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the whole module configuration on every call. It returns "" when the name is
        /// missing, when the dictionary is null, or after a logged exception, and callers treat ""
        /// as absent.
        /// </summary>
        private string GetConfigNvpsValue(string name)
        {
            try
            {
                Dictionary<string, string> configuration = configNvps.GetConfigNVPsForModule(moduleName);

                if (configuration != null && configuration.ContainsKey(name))
                {
                    return configuration[name];
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }

            return "";
        }

        #region Refresh Data

        private void RefreshData()
        {
            try
            {
                // A null reply counts as not running. A reply that is not a bool throws, and the
                // catch then leaves every later field unchanged.
                object obj = PanelsCreator.SendRequest(Name, "ServiceStatusMonitorPanel", "isServiceRunning", null);
                isServiceRunning = (obj != null) ? (bool)obj : false;

                // Reads the configuration twice and keeps the previous port when the value is
                // empty.
                if (!string.IsNullOrEmpty(GetConfigNvpsValue("port")))
                {
                    port = GetConfigNvpsValue("port");
                }

                if (isServiceRunning)
                {
                    isSyslogServerEnabled = GetConfigNvpsValue("enabled").Equals("1");

                    if (isSyslogServerEnabled)
                    {
                       // When the server is disabled, this flag keeps its previous value; it is
                       // not rendered in that case.
                       isSyslogServerRunning = IsSyslogServerRunning();
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }
        #endregion

        #region Set New Data

        private void SetNewData()
        {
            try
            {
                if (hasSyslogLicense)
                {
                    // While the enable worker runs, the whole render is skipped, so the start link
                    // hidden by the click is not shown again before the write finishes.
                    if (!backgroundWorkerEnableSyslogServer.IsBusy)
                    {
                        lblNotAvailable.Hide();
                        lblLoading.Hide();

                        panel.Show();
                        lblPortValue.Text = port;


                        // The placeholder ends 5 pixels past the status label, for example X 40
                        // plus width 60 gives 105. When the start link shows, the width is
                        // recomputed from the link instead.
                        lblPlaceHolder.Width = lblStatus.Location.X + lblStatus.Size.Width + 5;


                        // Service running, enabled and running gives regular text and the run
                        // icon. Enabled but not running, or service stopped, gives bold red text
                        // and no link. Service running but disabled is the only case that offers
                        // the start link.
                        if (isServiceRunning)
                        {
                            if (isSyslogServerEnabled)
                            {
                                if (isSyslogServerRunning)
                                {
                                    lblStatus.Text = Resources.syslogRunning;
                                    // A new Font is built from the current one each time the style
                                    // changes.
                                    lblStatus.Font = new Font(lblStatus.Font, FontStyle.Regular);
                                    lblStatus.ForeColor = SystemColors.ControlText;
                                    pictureBox.Image = Resources.run;

                                    lblStartSyslogServer.Hide();
                                }
                                else
                                {
                                    lblStatus.Text = Resources.syslogStopped;
                                    lblStatus.Font = new Font(lblStatus.Font, FontStyle.Bold);
                                    lblStatus.ForeColor = Color.Red;
                                    pictureBox.Image = Resources.Error16Xp;

                                    lblStartSyslogServer.Hide();
                                }
                            }
                            else
                            {
                                lblStatus.Text = Resources.syslogStopped;
                                lblStatus.Font = new Font(lblStatus.Font, FontStyle.Bold);
                                lblStatus.ForeColor = Color.Red;
                                pictureBox.Image = Resources.Error16Xp;

                                lblStartSyslogServer.Show();
                                lblPlaceHolder.Width = lblStartSyslogServer.Location.X + lblStartSyslogServer.Size.Width + 5;
                            }
                        }
                        else
                        {
                            lblStatus.Text = Resources.syslogStopped;
                            lblStatus.Font = new Font(lblStatus.Font, FontStyle.Bold);
                            lblStatus.ForeColor = Color.Red;
                            pictureBox.Image = Resources.Error16Xp;

                            lblStartSyslogServer.Hide();
                        }
                    }
                }
                else
                {
                    // Without a licence, both the loading label and the status panel give way to
                    // the not-available label.
                    lblLoading.Hide();
                    panel.Hide();
                    lblNotAvailable.Show();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: {0}", ex.Message);
            }
        }

        #endregion
        #endregion

        #region Public

        #region Constructors
        public SyslogServerStatusMonitorPanel()
        {
            InitializeComponent();

            // The single configuration object shared by both workers.
            configNvps = new ConfigNVPs();
        }
        #endregion

        #region Events

        #region Background Worker

        private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
        {
            // RefreshData catches its own exceptions, so the completion handler still renders.
            RefreshData();
        }

        private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetNewData();
        }

        private void backgroundWorkerEnableSyslogServer_DoWork(object sender, DoWorkEventArgs e)
        {
            EnableSyslogServer();
        }

        private void backgroundWorkerEnableSyslogServer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetNewData();
        }
        #endregion

        #region GUI

        private void lblStartSyslogServer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // RunWorkerAsync throws on a busy worker, so a second click during a write does
            // nothing.
            if (!backgroundWorkerEnableSyslogServer.IsBusy)
            {
                // The link is hidden before the worker starts; the busy check in SetNewData keeps
                // it hidden until completion.
                lblStartSyslogServer.Hide();

                backgroundWorkerEnableSyslogServer.RunWorkerAsync();
            }
        }

        private void lblPortValue_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Asks the panel host to open the syslog options, with no target panel named.
            PanelsCreator.SendRequest(Name, null, "openSyslogServerOptions", new object[0]);
        }

        #endregion

        /// <summary>
        /// Matches method names ignoring case and always returns null.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            if (string.Compare(method, "refreshData", true) == 0)
            {
                if (!backgroundWorkerRefreshData.IsBusy)
                {
                    backgroundWorkerRefreshData.RunWorkerAsync();
                }
            }
            else if (string.Compare(method, "hasSyslogLicence", true) == 0)
            {
                // list[0] must exist and hold a bool, or the index or cast throws. The panel
                // renders again only when the value changes.
                if (list[0] != null && hasSyslogLicense != (bool)list[0])
                {
                    hasSyslogLicense = (bool)list[0];

                    SetNewData();
                }
            }
            else if (string.Compare(method, "cancelWorker", true) == 0)
            {
                // CancelAsync only sets CancellationPending. Neither DoWork handler reads it, so a
                // running call finishes and its completion still renders.
                if (backgroundWorkerRefreshData.IsBusy)
                {
                    backgroundWorkerRefreshData.CancelAsync();
                }

                if (backgroundWorkerEnableSyslogServer.IsBusy)
                {
                    backgroundWorkerEnableSyslogServer.CancelAsync();
                }
            }

            return null;
        }

        #endregion
        #endregion
    }
}
