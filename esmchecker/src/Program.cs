/*
 * Stops the Windows service registered as "LANDETRO EventsManager", polls its status until it
 * reports Stopped or a time limit passes, and then starts it again. If the limit is exceeded, the
 * process whose id is given as the first argument is opened with terminate rights and killed
 * before the restart. Any exception skips the remaining steps and is only logged.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using System.Runtime.InteropServices;

namespace esmchecker
{
    class Program
    {
        /// <summary>
        /// Access right passed to OpenProcess; only termination is requested.
        /// </summary>
        static int PROCESS_TERMINATE = 0x0001;
        /// <summary>
        /// Seconds allowed for the stop. With SLEEP_TIME at 10, this gives roughly 18 status polls.
        /// </summary>
        static int TIMEOUT = 180;
        static int SLEEP_TIME = 10;

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern Int32 TerminateProcess(Int32 hProcess, Int32 uExitCode);
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern Int32 OpenProcess(Int32 dwDesiredAccess, Int32 bInheritHandle, Int32 dwProcessId);

        static void Main(string[] args)
        {
            int handle = 0, pid = 0;

            LANDETROLog.LogInfo("Stopping service with id {0}", args.Length > 0 ? args[0] : "");

            try
            {
                ServiceController sc = new ServiceController(@"LANDETRO EventsManager");

                sc.Stop();

                DateTime start = DateTime.Now;

                // Count the time elapsed.
                Thread.Sleep(SLEEP_TIME*1000);
                // ServiceController caches Status, so the Refresh after each sleep is what lets
                // this loop see the service stop.
                while ((DateTime.Now - start).TotalSeconds < TIMEOUT && sc.Status != ServiceControllerStatus.Stopped)
                {
                    LANDETROLog.LogInfo("Status {0}", sc.Status);
                    Thread.Sleep(SLEEP_TIME * 1000);
                    sc.Refresh();
                }
                if ((DateTime.Now - start).TotalSeconds > TIMEOUT)
                {
                    LANDETROLog.LogWarning("Stopping service with id {0} timeouted. Forcing termination", args.Length > 0 ? args[0] : "");

                    // The forced kill needs a numeric process id in args[0]. Without one, the code
                    // goes straight to the restart.
                    if (args.Length > 0 && int.TryParse(args[0], out pid))
                    {
                        handle = OpenProcess(PROCESS_TERMINATE, 0, pid);
                        // OpenProcess returns zero on failure. SetLastError is enabled, so
                        // GetLastWin32Error then holds the reason.
                        if (handle > 0)
                        {
                            if (TerminateProcess(handle, 0) == 0)
                            {
                                LANDETROLog.LogError("Last error terminate 0x{0:X}", Marshal.GetLastWin32Error());
                            }
                        }
                        else
                        {
                            LANDETROLog.LogError("Last error open 0x{0:X}", Marshal.GetLastWin32Error());
                        }

                        // Short pause to give the killed process time to exit before Start is
                        // called.
                        Thread.Sleep(1000);
                    }
                }

                LANDETROLog.LogInfo("Starting ESM");

                // Refreshes the cached status so Start acts on the service's current state.
                sc.Refresh();
                sc.Start();
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("EXCEPTION stopping service with id {0}, e: {1}, inner {2}", args.Length > 0 ? args[0] : "", e.Message, e.InnerException != null ? e.InnerException.Message : "");
            }
            
        }
    }
}
