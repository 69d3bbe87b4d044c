/*
 * Command-line import tool: when authentication is enabled it logs a user in and requires exact
 * rights, then builds an import job whose source is the required folder argument and whose
 * destination database is set from optional arguments. Every log type gets a filter listing the
 * ids of its log tables. Authentication and the folder check run before the job is built, and the
 * message handler is attached before the job runs so progress reaches the console and log.
 */
using System;
using System.Collections.Generic;
using CmdLineCommon;
using selmcrmi;
using selmcrmi.Authentication;
using selmcrmi.DbStructure;
using selmcrmi.ImportExportSettings;
using Logger;

namespace ImportData
{
    internal class Program
    {
        /// <summary>
        /// Handler for job-runner messages: each one is written, prefixed by its timestamp, to both
        /// the console and the log.
        /// </summary>
        private static void OnMessage(monitorop.MonitorData.Message message)
        {
            string text = string.Format("{0} - {1}", message.TimeStamp, message.MessageText);
            Console.WriteLine(text);
            LANDETROLog.LogInfo(text);
        }

        private static void Main(string[] args)
        {
            var commandLineParams = new CmdLineCommon.Params(args);
            var resStrings = new ResStrings();

            resStrings.SetModule("maintenance");

            if (AuthenticationSettings.AuthenticationEnabled)
            {
                string user;
                string pass;

                // A given user without a pass still falls back to the default pass; with no user,
                // both values are the defaults.
                if (commandLineParams.HasParameter("user"))
                {
                    user = commandLineParams.FetchParamValue("user");
                    if (commandLineParams.HasParameter("pass"))
                        pass = commandLineParams.FetchParamValue("pass");
                    else pass = AuthenticationSettings.DefaultPass;
                }
                else
                {
                    user = AuthenticationSettings.DefaultUser;
                    pass = AuthenticationSettings.DefaultPass;
                }

                var authenticated = AuthenticationSettings.LoginUser(user, pass);

                // A successful login alone is not enough: only a Rights value of exactly 7 passes,
                // and anything else exits as unauthenticated.
                if (authenticated)
                    authenticated = authenticated && AuthenticationSettings.Rights == 7;

                if (!authenticated)
                {
                    Console.WriteLine(resStrings.GetString("IDS_INVALID_AUTHENTICATION"));
                    return;
                }
            }

            // Without a folder the program prints the parameter error and exits, so no job is run.
            if (!commandLineParams.HasParameter("folder"))
            {
                Console.WriteLine(resStrings.GetString("IDS_ERR_PARAMETERS"));
                return;
            }

            var job = new ImpExpJob
            {
                JobType = JobType.IMPORT,
                SourceLocation = { LocationName = commandLineParams.FetchParamValue("folder") }
            };

            if (commandLineParams.HasParameter("password"))
            {
                job.Password = commandLineParams.FetchParamValue("password");
            }

            // Destination settings nest: dbserver is read only when dbname is given, and dbuser
            // only when dbserver is given.
            if (commandLineParams.HasParameter("dbname"))
            {
                job.DestinationLocation.LocationName = commandLineParams.FetchParamValue("dbname");
                job.DestinationLocType = LocationType.DATABASE;

                if (commandLineParams.HasParameter("dbserver"))
                {
                    job.DestinationLocation.MachineName = commandLineParams.FetchParamValue("dbserver");

                    if (commandLineParams.HasParameter("dbuser"))
                    {
                        // Giving dbuser switches to a user name and password login with dbpass;
                        // otherwise Windows authentication is used.
                        job.DestinationLocation.UseWinAuth = false;
                        job.DestinationLocation.UserName = commandLineParams.FetchParamValue("dbuser");
                        job.DestinationLocation.Password = commandLineParams.FetchParamValue("dbpass");
                    }
                    else
                    {
                        job.DestinationLocation.UseWinAuth = true;
                    }
                }
            }

            // Add the log types
            job.LogTypes.Add(LogType.AUTO);
            job.LogTypes.Add(LogType.USER);
            job.LogTypes.Add(LogType.ONDEMAND);
            job.LogTypes.Add(LogType.TAGBANK);
            job.LogTypes.Add(LogType.CENTREACTIVITY);
            job.LogTypes.Add(LogType.SYSTEM);
            job.LogTypes.Add(LogType.QUEUES);

            foreach (LogType logType in job.LogTypes)
            {
                var logFilter = new JobFilter();
                List<LogTableInfo> logTablesInfo = DbStructureInfo.GetLogTablesInfo(logType);

                foreach (LogTableInfo logTableInfo in logTablesInfo)
                {
                    logFilter.Logs.Add(logTableInfo.Id);
                }

                // Indexing replaces any earlier filter for the same log type rather than throwing.
                job.Filters[logType] = logFilter;
            }

            // Subscribed before RunJob so messages raised during the run reach OnMessage.
            DbImportExport.JobRunner.OnMessage += OnMessage;
            DbImportExport.JobRunner.RunJob(job, "N/A");

            // Called after the job finishes so pending data is written and threads stop before the
            // process exits.
            ODBCModule.SQLServerCli.WriteDataAndStopThreads();
        }
    }
}
