#region

using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using selmcrmi.ComputersSettings;
using selmcrmi;

#endregion

namespace SyncComputers
{
    internal class Program
    {
        /// <summary>
        /// Case-insensitive substring match: any process name containing the text counts.
        /// </summary>
        public static bool IsProcessRunning(string name) {
            return
                Process.GetProcesses().Any(
                    process => {
                        try {
                            return process.ProcessName.ToLower(CultureInfo.InvariantCulture).Contains(name.ToLower(CultureInfo.InvariantCulture));
                        } catch (InvalidOperationException) {
                            // Ended after the listing: Mono reads the name only now (Windows with the list).
                            return false;
                        }
                    });
        }

        private static void Main(string[] args) {
            if (!IsProcessRunning("esmui")) {
                // Lock is held through the flush so settings are saved before others take it.
                ConfigMgr.CfgMutex.WaitOne();
                ComputerSync.SyncAll();
                ConfigMgr.FlushSettings();
                ConfigMgr.CfgMutex.Release();
            }
        }
    }
}
