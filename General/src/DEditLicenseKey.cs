/*
 * Dialog that shows the stored license key with its status and computer limit, and on OK checks a
 * typed key against the configured machines before saving it and starting the service. The Load
 * handler reads the saved key through selmcrmi.Licensing and fills the labels from a
 * LicenseValidator built for that key. OK runs ValidateDialog, then SaveData, then StartService,
 * and closes with DialogResult.OK only when validation passes. Validation may ask the user to
 * accept an expired evaluation, which it reports through IsExpired, or to reclassify surplus
 * workstations as servers in the computers store before the key is saved.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using CommonUtils;
using Logger;
using EventsManagerAudit;
using LANDETROLogger;

namespace General
{
    public partial class DEditLicenseKey : Form
    {
        /// <summary>
        /// Machine-type codes; in this class only WIN_OS_SERVER is read, compared with the
        /// remainder of a computer's MachineFunctionalType in ValidateDialog.
        /// </summary>
        protected const int UNKNOWN_OS = 0;
        protected const int WIN_OS_SERVER = 1;
        protected const int WIN_OS_WORKSTATION = 2;
        protected const int NON_WIN_OS = 4;
        protected const int DEFAULT_SERVER = 8;

        /// <summary>
        /// Holds the current key: Load reads LicenseKey from it, and SaveData writes a new key and
        /// commits it with SaveUpdates.
        /// </summary>
        private selmcrmi.Licensing crmiLicense;

        /// <summary>
        /// Set by ValidateDialog, which resets it to false at the start of each check; it becomes
        /// true only when the user chooses to keep an expired evaluation key.
        /// </summary>
        public bool IsExpired;
        
        private bool isReadOnly;
		
		public DEditLicenseKey()
		{
			InitializeComponent ();

            crmiLicense = new selmcrmi.Licensing ();
		}

        /// <summary>
        /// When true, SaveData shows a rights warning and stores nothing, while the OK path still
        /// validates, starts the service and closes the dialog.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                isReadOnly = value;
            }
        }

        /// <summary>
        /// Wires Enter and Esc to OK and Cancel, then shows the saved key and its status. A valid
        /// key shows either days used out of the evaluation period or the licensed text, plus the
        /// computer limit; any other key shows the invalid-key text and a limit of 0.
        /// </summary>
        private void DEditLicenseKey_Load ( object sender, EventArgs e )
        {
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;

            LicenseValidator eventLicense = new LicenseValidator ( crmiLicense.LicenseKey );

            edLicenseKey.Text = crmiLicense.LicenseKey;
            lblIpsLimit.Text = String.Empty;

            if ( eventLicense.IsValid )
            {
                if ( eventLicense.IsEvaluation )
                {
                    lblEvalPeriod.Text = String.Format ( Properties.Resources.EvaluationVersion, eventLicense.DaysPassed, eventLicense.EvaluationDays );
                }
                else
                {
                    lblEvalPeriod.Text = Properties.Resources.ProductStatus + " " + Properties.Resources.VersionLicensed;
                }
                
                if ( eventLicense.IsUnlimited )
                {
                    lblIpsLimit.Text = String.Format ( Properties.Resources.ComputersLimit, Properties.Resources.Unlimited );
                }
                else
                {
                    // ComputersAllowed is the sum of the server and workstation allowances, which
                    // are -1 each when the native check fills nothing, giving -2; any negative
                    // total is shown as 0.
                    lblIpsLimit.Text = String.Format ( Properties.Resources.ComputersLimit, ( eventLicense.ComputersAllowed > 0 ) ? ( eventLicense.ComputersAllowed ) : ( 0 ) );
                }
                // Returning here keeps the invalid-key text below from overwriting the valid
                // status.
                return;
            }

            lblEvalPeriod.Text = Properties.Resources.InvalidKey;
            lblIpsLimit.Text = String.Format ( Properties.Resources.ComputersLimit, 0 );
        }

        /// <summary>
        /// Stores the trimmed key, using EVALUATION for an empty box just as ValidateDialog does,
        /// so the saved value is the one that was checked. It then commits the key and writes an
        /// audit entry both to the log and to the database.
        /// </summary>
        private void SaveData ()
        {
            if ( CanSaveLicence () )
            {
                String licenceKey = edLicenseKey.Text.Trim ();
                if ( licenceKey.Length == 0 )
                {
                    licenceKey = "EVALUATION";
                }

                crmiLicense.LicenseKey = licenceKey;
                crmiLicense.SaveUpdates ();

                Audit.LogInfo ( Properties.Resources.AuditUpdateLicenceKey );
                Audit.LogInfoDB ( 5, Properties.Resources.AuditUpdateLicenceKey );

            }
        }

        /// <summary>
        /// Returns false and shows a warning when the dialog is read-only; SaveData then skips
        /// saving.
        /// </summary>
        private bool CanSaveLicence ()
        {
            if ( isReadOnly )
            {
                MsgBox.Show ( Properties.Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
            return !isReadOnly;
        }

        /// <summary>
        /// Checks the typed key in this order: validity, expired evaluation, server count, total
        /// computer count, then workstation count. Each of the first four failures puts focus back
        /// in the key box and returns false without setting DialogResult, so the dialog stays open.
        /// The server and total checks subtract disabled machines, so only active ones count
        /// against the key.
        /// </summary>
        private bool ValidateDialog()
        {
            LANDETROLog.LogInfo("Checking licence key>>");
            IsExpired = false;
            String licenceKey = edLicenseKey.Text.Trim();
            if ( licenceKey.Length == 0 )
            {
                licenceKey = "EVALUATION";
            }

            LicenseValidator eventLicense = new LicenseValidator ( licenceKey );

            if ( !eventLicense.IsValid )
            {
                MsgBox.Show ( Properties.Resources.InvalidLicenseMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                edLicenseKey.SelectAll ();
                edLicenseKey.Focus ();
                return false;
            }

            // An expired evaluation is accepted only if the user answers Yes; the count checks
            // below are then skipped and IsExpired is set to true.
            if ( eventLicense.IsEvaluation && eventLicense.IsExpired )
            {
                if ( MsgBox.Show ( Properties.Resources.EvaluationExpiredKey, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
                {
                    IsExpired = true;
                    return true;
                }

                edLicenseKey.SelectAll ();
                edLicenseKey.Focus ();
                return false;
            }
                       

            // Example: 3 configured servers with 1 disabled machine gives 2 active; a key allowing
            // only 1 server fails here.
            if ( eventLicense.ServersAllowed < ( selmcrmi.ComputerTypes.ServersCount - selmcrmi.ServiceState.ComputersInfo.DisabledMachinesCount ) )
            {
                LANDETROLog.LogInfo("Configured servers exceeds license allowed servers");
                MsgBox.Show ( String.Format ( Properties.Resources.LicenseServersExceed, selmcrmi.ComputerTypes.ServersCount - eventLicense.ServersAllowed ),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning );

                edLicenseKey.Focus ();
                return false;
            }

            // Same test for all computers. The warning text is formatted twice, first with the
            // allowed counts and the computer excess, then with the server excess.
            if ( eventLicense.ComputersAllowed < ( selmcrmi.ComputerTypes.ComputersCount - selmcrmi.ServiceState.ComputersInfo.DisabledMachinesCount ) )
            {
                LANDETROLog.LogInfo("Configured machines exceeds license allowed machines");
                MsgBox.Show ( String.Format ( string.Format ( Properties.Resources.LicenseCompExceed, eventLicense.ServersAllowed, eventLicense.WorkstationsAllowed, selmcrmi.ComputerTypes.ComputersCount - eventLicense.ComputersAllowed ), selmcrmi.ComputerTypes.ServersCount - eventLicense.ServersAllowed ),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning );

                edLicenseKey.Focus ();
                return false;
            }

            // Surplus workstations do not fail validation; they are offered for reclassification
            // as servers only when the server allowance, less disabled machines, can take them
            // all. Example: 12 workstations against 10 allowed gives exceedsWks 2; with 3 servers
            // and 6 allowed, 3 + 2 <= 6, so the user is asked. If there is no room, validation
            // still returns true.
            if ( eventLicense.WorkstationsAllowed < selmcrmi.ComputerTypes.WorkstationsCount )
            {
                LANDETROLog.LogInfo("Configured workstatio exceeds license allowed workstation");
                int exceedsWks = selmcrmi.ComputerTypes.WorkstationsCount - eventLicense.WorkstationsAllowed;
                if ( ( selmcrmi.ComputerTypes.ServersCount + exceedsWks ) <= ( eventLicense.ServersAllowed - selmcrmi.ServiceState.ComputersInfo.DisabledMachinesCount ) )
                {
                    if ( DialogResult.No == MsgBox.Show ( String.Format ( Properties.Resources.LicenseWksExceed, exceedsWks.ToString () ), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) )
                    {
                        return false;
                    }

                    LANDETROLog.LogInfo("Move {0} workstations to servers", exceedsWks.ToString()) ;
                    // Walks every computer and converts up to exceedsWks of those that are
                    // effectively workstations, either by their own flag or, when inheriting, by
                    // their group's flag. A converted computer gets its own server flag so it
                    // stops inheriting, and each change is written back through the manager at
                    // once.
                    selmcrmi.ComputersSettings.ComputersManager av = new selmcrmi.ComputersSettings.ComputersManager ();
                    foreach ( selmcrmi.ComputersSettings.ComputerInfo ci in av.GetAllComputers () )
                    {
                        if ( ( ci.InheritIsServer && !av.GetGroup ( ci.GroupId ).IsServer ) || ( !ci.InheritIsServer && !ci.IsServer ) )
                        {
                            // Machines whose type remainder modulo 0x00010000 equals WIN_OS_SERVER
                            // are skipped, so only other machine types are converted.
                            if ( ( ci.MachineFunctionalType % 0x00010000 ) != WIN_OS_SERVER && exceedsWks > 0 )
                            {
                                ci.InheritIsServer = false;
                                ci.IsServer = true;
                                av.UpdateComputer ( ci );
                                exceedsWks--;
                            }
                        }
                        // Stops once enough machines have been converted; if the list ends first,
                        // fewer machines were moved and the method still returns true.
                        if ( exceedsWks <= 0 )
                        {
                            break;
                        }
                    }
                }
            }
            LANDETROLog.LogInfo("Checking licence key<<");
            return true;
        }

        /// <summary>
        /// Sets DialogResult.OK only after validation succeeds; SaveData applies the read-only
        /// check itself, and StartService runs even when nothing was saved.
        /// </summary>
        private void btnOK_Click ( object sender, EventArgs e )
        {
            if ( ValidateDialog () )
            {
                SaveData ();
                StartService();
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Flushes configuration, then starts the service named by the branding property if it is
        /// stopped or stopping; a running service is left as it is. Any exception, including one
        /// for a service that does not exist, is logged and not rethrown.
        /// </summary>
        public void StartService ()
        {
            try
            {
                selmcrmi.Branding crmiBranding = new selmcrmi.Branding();
                ServiceController sc = new ServiceController(crmiBranding.GetProperty("ServiceName"));
                LANDETROLog.LogInfo("Flushing settings...");
                selmcrmi.ConfigMgr.FlushSettings();
                LANDETROLog.LogInfo("Settings flushed.");
                LANDETROLog.LogInfo("Starting service...");
                // ServiceController caches Status, so Refresh is needed to read the current state.
                sc.Refresh();
                bool bRes = sc.Status == ServiceControllerStatus.Stopped ||
                            sc.Status == ServiceControllerStatus.StopPending;
                if (bRes)
                {
                    sc.Start();
                }
                LANDETROLog.LogInfo("Service started.");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception ({0}). Possible cause the service is not installed properly.",
                    ex.Message); 
            }
        }
	}
}
