/*
 * At startup, reads the license and publishes its flags as shared framework objects, then opens a
 * licensing dialog if unlicensed. It then warns when five or fewer evaluation days remain and, if
 * the startup setting is on, asks the computers view to open the initial wizard. Order matters:
 * the framework must be stored before the flags are published.
 */
using CalvaTro;
using Nagware;
using selmcrmi;
using selmcrmi.ComputersSettings;
using NSESMSettings;

namespace Initializer
{
    public class AppInitializer: IAppInitializer
    {
        private IFramework framework;

        public bool RunInitialization(CalvaTro.IFramework framework)
        {
            // Must be set before LicenseExpired, which publishes through this.framework.
            this.framework = framework;

            LicenseData licenseData;
            
            //now we have been installed with Nagware. chech to see if the license is valid
            licenseData = StaticFunctions.GetLicenseData();
                       
            // The return value is ignored; the call matters only for the shared license flags it
            // sets.
            LicenseExpired();
            
            if(!licenseData.IsLicensed)
            {
                NWDialog dlg = new NWDialog(licenseData);
                dlg.Framework = this.framework;
                dlg.ShowDialog();
            }

            // see if there are credits in the case we are unlicensed
            // if there are credits will warn 5 days before there 
            // are no more credits 
            licenseData = StaticFunctions.GetLicenseData();
            // Data is reloaded because the dialog may have changed it. Example: EvaluationDays 30
            // and DaysPassed 26 give 4, which is at most 5, so the warning is sent with 4; a
            // negative remainder also passes.
            if(  licenseData.IsLicensed == false && ( (licenseData.EvaluationDays - licenseData.DaysPassed) <= 5 ) )
            {
                int operationType = StaticFunctions.GetOperationType(licenseData);
                framework.SendRequest("initializer", "idGeneral","warnlicenseuser", false, operationType, licenseData.EvaluationDays - licenseData.DaysPassed);
            }

            if (ShowQSW())
            {
                framework.SendRequest("initializer", "idComputers", "select", false,"initWizard");
            }

            return true;
        }

        private bool ShowQSW()
        {
            // True only when the setting is exactly the string "1".
            return (NSAdvancedSettings.NSInitializer.O_Initializer.ShowAtStartup == "1");
        }

        /// <summary>
        /// Any computer counts as configured; otherwise the SQL Server audit groups are scanned,
        /// stopping at the first group that holds a server.
        /// </summary>
        private bool IsEventSourcesConfig()
        {
            ComputersManager mgr = new ComputersManager();

            bool bHasData = mgr.HasComputers();

            if (bHasData == false)
            {
                selmcrmi.SQLServerAudit.SQLServerAuditSettings sqlSettings = selmcrmi.SQLServerAudit.SQLServerAuditSettingsMgr.LoadSettings();
                foreach (selmcrmi.SQLServerAudit.SQLGroupInfo ginfo in sqlSettings.Groups)
                {
                    if (ginfo.Servers.Count > 0)
                    {
                        bHasData = true;
                        break;
                    }
                }
            }
            return bHasData;
        }

        
        private bool LicenseExpired()
        {
            selmcrmi.Licensing lic = new selmcrmi.Licensing();

            General.LicenseValidator val = new General.LicenseValidator(lic.LicenseKey);
            // Other components read these four keys from the framework's shared objects.
            this.framework.SetSharedObject("licIsExpired", val.IsExpired);
            this.framework.SetSharedObject("licHasSyslog", val.HasSyslog);
            this.framework.SetSharedObject("licHasW3C", val.HasW3CLogs);
            this.framework.SetSharedObject("licHasConnector", val.HasConnector);
            return val.IsExpired;
        }

        public static void MakeRequest()
        {
            // Passes 1 to the shared helper.
            StaticFunctions.MakeRequest(1);
        }
    }
}
