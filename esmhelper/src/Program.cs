/*
 * Restarts a Windows service whose old process id is passed as the first argument. It stops the
 * service, waits for it to report Stopped, then polls until that process exits, killing it if it
 * outlives the polling. Finally it starts the service again. Main runs this sequence against
 * "LANDETRO EventsManager" with time bounds taken from TIMEOUT and SLEEP_TIME. RestartAgentService
 * runs the same sequence against another service name, with unbounded status waits and a fixed
 * 60-second poll. Every step logs through LANDETROLog, and failures end in a log entry rather than
 * an escaping exception.
 */
using Logging;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;

namespace esmhelper
{
    internal class Program
    {
        private static int PROCESS_TERMINATE = 1;
        /// <summary>
        /// Seconds. Main uses it twice: as the bound on waiting for Stopped status, and as the
        /// number of one-second process lookups.
        /// </summary>
        private static int TIMEOUT = 120;
        /// <summary>
        /// Seconds slept before the first Stopped-status check and between later checks in Main.
        /// </summary>
        private static int SLEEP_TIME = 10;

        [DllImport("kernel32.dll")]
        private static extern int TerminateProcess(int hProcess, int uExitCode);

        [DllImport("kernel32.dll")]
        private static extern int OpenProcess(int dwDesiredAccess, int bInheritHandle, int dwProcessId);

        /// <summary>
        /// Stop, wait, kill, start sequence for the agent service. Any failure before the stop logs
        /// and returns without touching the service.
        /// </summary>
        private static void RestartAgentService(string[] args)
        {
            LANDETROLog.LogInfo("Esmhelper invoked");
            ServiceController serviceController = null;
            bool processAlive = true;
            int processId = -1;
            Process process = null;
            // The argument must begin with "00". int.Parse then drops the leading zeros, so
            // "001234" becomes process id 1234. Input such as "00x" passes the prefix test but
            // makes int.Parse throw, which logs and returns.
            if (args.Length > 0 && args[0].IndexOf("00") == 0)
            {
                try
                {
                    processId = int.Parse(args[0]);
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Wrong parameters {0}, {1}", args[0], ex.Message);
                    return;
                }
            }
            else
            {
                LANDETROLog.LogError("Wrong parameters {0}", args.Length > 0 ? args[0] : "no args");
                return;
            }
            try
            {
                serviceController = new ServiceController("EventsManager Processor Agent Service");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception opening ESM service {0}", ex.Message);
                return;
            }
            if (serviceController == null)
            {
                LANDETROLog.LogError("Cannot open ESM service {0}");
            }
            else
            {
                try
                {
                    serviceController.Stop();
                    // No timeout is given, so this blocks until the service reports Stopped. A
                    // failure here is only logged, and the process wait still runs.
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped);
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Exception stopping ESM service {0}", ex.Message);
                }
                int pollsLeft = 60;
                // Up to 60 one-second lookups. A throwing lookup means the process is gone, so the
                // kill is skipped; if every lookup succeeds, process holds the still-running
                // process.
                while (pollsLeft-- > 0)
                {
                    Thread.Sleep(1000);
                    try
                    {
                        process = Process.GetProcessById(processId);
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogWarning("Cannot get process by id {0}, {1}", processId, ex.Message);
                        processAlive = false;
                        break;
                    }
                }
                if (processAlive)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogError("Exception killing ESM service {0}, {1}", ex.Message, ex.StackTrace);
                        // A failed kill ends the method without restarting the service.
                        serviceController.Close();
                        return;
                    }
                }
                Thread.Sleep(1000);
                try
                {
                    serviceController.Start();
                    // Blocks until the service reports Running, so the success message means the
                    // service actually came up.
                    serviceController.WaitForStatus(ServiceControllerStatus.Running);
                    LANDETROLog.LogInfo("ESM service restarted successfully");
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Exception starting ESM service {0}, {1}", ex.Message, ex.StackTrace);
                }
                serviceController.Close();
            }
        }

        private static void Main(string[] args)
        {
            int processId = 0;
            // Same prefix-and-parse rule as RestartAgentService, giving the id of the service
            // process to wait on.
            if (args.Length > 0 && args[0].IndexOf("00") == 0)
            {
                try
                {
                    processId = int.Parse(args[0]);
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Wrong parameters {0}, {1}", args[0], ex.Message);
                    return;
                }
            }
            else
            {
                LANDETROLog.LogError("Wrong parameters {0}", args.Length > 0 ? args[0] : "no args");
                return;
            }
            LANDETROLog.LogInfo("Stopping service with id {0}", processId);
            try
            {
                ServiceController serviceController = new ServiceController("LANDETRO EventsManager");
                serviceController.Stop();
                // Start time for the stop wait. After an initial 10-second sleep, status is
                // rechecked every 10 seconds while under 120 seconds have passed. A service that
                // never stops is abandoned after roughly 120 to 130 seconds, and the process wait
                // follows anyway.
                DateTime now = DateTime.Now;
                Thread.Sleep(Program.SLEEP_TIME * 1000);
                while ((DateTime.Now - now).TotalSeconds < Program.TIMEOUT && serviceController.Status != ServiceControllerStatus.Stopped)
                {
                    LANDETROLog.LogInfo("Status {0}", serviceController.Status);
                    Thread.Sleep(Program.SLEEP_TIME * 1000);
                    // Refresh updates the cached status that the next loop condition reads.
                    serviceController.Refresh();
                }
                int pollsLeft = Program.TIMEOUT;
                Process process = null;
                bool processAlive = true;
                // Polls for up to TIMEOUT (120) one-second steps for the old process to exit. When
                // GetProcessById throws, the process is gone, so processAlive is cleared and the kill is
                // skipped. If all 120 lookups succeed, the process is still alive after about two
                // minutes and gets killed.
                while (pollsLeft-- > 0)
                {
                    Thread.Sleep(1000);
                    try
                    {
                        process = Process.GetProcessById(processId);
                    }
                    catch (Exception ex)
                    {
                        LANDETROLog.LogWarning("Cannot get process by id {0}, {1}", processId, ex.Message);
                        processAlive = false;
                        break;
                    }
                }
                if (processAlive)
                {
                    try
                    {
                        // process stays null only if the loop ran no lookups, as it would with
                        // TIMEOUT at zero.
                        if (process != null)
                            process.Kill();
                    }
                    catch (Exception ex)
                    {
                        // Without a successful kill the old process may still be running, so the
                        // method returns without starting the service.
                        LANDETROLog.LogError("Exception killing ESM service {0}, {1}", ex.Message, ex.StackTrace);
                        serviceController.Close();
                        return;
                    }
                }
                LANDETROLog.LogInfo("Starting ESM");
                // Refresh reloads the service state after the stop wait and kill, before Start is
                // called.
                serviceController.Refresh();
                Thread.Sleep(1000);
                try
                {
                    // Start is not followed by a status wait, so success is logged once the start
                    // request is accepted, not once the service is Running.
                    serviceController.Start();
                    LANDETROLog.LogInfo("ESM service restarted successfully");
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Exception starting ESM service {0}, {1}", ex.Message, ex.StackTrace);
                }
                serviceController.Close();
            }
            catch (Exception ex)
            {
                // Catches failures from the constructor, Stop, Status and Refresh calls, and the
                // inner exception's message is logged when present.
                LANDETROLog.LogError("EXCEPTION stopping service with id {0}, e: {1}, inner {2}", processId, ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }
        }
    }
}
