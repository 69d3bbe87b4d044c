/*
 * Runs a command-line export of the log database: it optionally logs the user in, builds a
 * DbBackup job that writes every table of seven log types to the folder given by "folder", and
 * hands it to JobRunner. The job runner reports progress through a static event, which OnMessage
 * prints. When "movetodb" is present and the backup did not already purge its source, a second
 * DbPurge job is built with the same period and table filters and run as well. Settings are read
 * from the parsed arguments in Params, and messages come from ResStrings under the "exportData"
 * module.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DbImportExport;
using CmdLineCommon;
using selmcrmi;
using selmcrmi.ImportExportSettings;
using selmcrmi.DbStructure;
using selmcrmi.Authentication;
using ODBCModule;


namespace ExportData
{
    class Program
    {
        /// <summary>
        /// Prints each runner message as one console line, with the timestamp, a dash and the text.
        /// </summary>
        private static void OnMessage(monitorop.MonitorData.Message message)
        {
            string txtLine = string.Format("{0} - {1}", message.TimeStamp, message.MessageText);
            Console.WriteLine(txtLine);
        }

        static void Main(string[] args)
        {
            ResStrings sResStrings = new ResStrings();
            Params cmdLinePars = new Params(args);

            // The module must be set before any GetString call below, so error texts are looked up
            // under "exportData".
            sResStrings.SetModule("exportData");
 
            //// Authentication 
            if (AuthenticationSettings.AuthenticationEnabled)
            {
                string user, pass;
                bool isAllowed;
                // A missing "user" falls back to both default credentials, while a missing "pass"
                // alone falls back only to the default password.
                if (cmdLinePars.HasParameter("user"))
                {
                    user = cmdLinePars.FetchParamValue("user");
                    if (cmdLinePars.HasParameter("pass"))
                    {
                        pass = cmdLinePars.FetchParamValue("pass");
                    }
                    else
                    {
                        pass = AuthenticationSettings.DefaultPass;
                    }
                }
                else
                {
                    user = AuthenticationSettings.DefaultUser;
                    pass = AuthenticationSettings.DefaultPass;
                }

                isAllowed = AuthenticationSettings.LoginUser(user, pass);
                if (isAllowed)
                {
                    // A successful login still fails unless Rights equals exactly 7.
                    isAllowed = isAllowed && (7 == AuthenticationSettings.Rights);
                }

                if (!isAllowed)
                {
                    Console.WriteLine(sResStrings.GetString("IDS_INVALID_AUTHENTICATION"));
                    return;
                }
            }

            #region Chech Parameters
            // The destination folder is the one mandatory argument, so the program stops before
            // building any job if it is absent.
            if (!cmdLinePars.HasParameter("folder"))
            {
                Console.WriteLine(sResStrings.GetString("IDS_ERR_PARAMETERS"));
                return;
            }
            #endregion

            ImpExpJob job = new ImpExpJob();
            job.JobType = JobType.DbBackup;

            job.DestinationLocation.LocationName = cmdLinePars.FetchParamValue("folder");

            #region Password
            if (cmdLinePars.HasParameter("password"))
            {
                job.Password = cmdLinePars.FetchParamValue("password");
            }
            #endregion

            #region period
            int backupPeriodHours;
            if (cmdLinePars.HasParameter("period"))
            {
                string strBackupPeriodHours = cmdLinePars.FetchParamValue("period");
                // A missing or non-integer period, such as "period=abc", becomes 24 * 7 = 168
                // hours.
                if (!Int32.TryParse(strBackupPeriodHours, out backupPeriodHours))
                {
                    backupPeriodHours = 24 * 7;
                }
            }
            else
            {
                backupPeriodHours = 24 * 7;
            }
            job.BackupEventsOlderThanHours = backupPeriodHours;
            #endregion

            #region delete earlier
            // Argument order decides between the two modes. "delete movetodb" sets PurgeSource, so
            // the backup purges its source and the later purge job is skipped. "movetodb delete"
            // leaves PurgeSource false, so the separate purge job runs. "delete" alone also sets
            // PurgeSource.
            if (cmdLinePars.HasSimpleParam("delete"))
            {
                if (cmdLinePars.HasSimpleParam("movetodb"))
                {
                    if (cmdLinePars.SimpleParamIndex("delete") < cmdLinePars.SimpleParamIndex("movetodb"))
                    {
                        job.PurgeSource = true;
                    }
                }
                else
                {
                    job.PurgeSource = true;
                }
            }
            #endregion

            #region logs to export
            job.LogTypes.Add(LogType.Acs);
            job.LogTypes.Add(LogType.Alarm);
            job.LogTypes.Add(LogType.Audit);
            job.LogTypes.Add(LogType.Generic);
            job.LogTypes.Add(LogType.Imp);
            job.LogTypes.Add(LogType.Sample);
            job.LogTypes.Add(LogType.Sys);

            // Each log type gets its own filter holding the ids of all its tables, so no table of
            // that type is left out of the job.
            foreach (LogType logType in job.LogTypes)
            {
                JobFilter filter = new JobFilter();
                List<LogTableInfo> logTablesInfo = DbStructureInfo.GetLogTablesInfo(logType);
                foreach (LogTableInfo logInfo in logTablesInfo)
                {
                    filter.Logs.Add(logInfo.Id);
                }
                job.Filters[logType] = filter;
            }
            #endregion

            // The handler is attached once to a static event before the first run, so messages
            // from both jobs reach the console.
            JobRunner.OnMessage += new JobRunner.OnMessageEvent(OnMessage);
            JobRunner.RunJob(job, "N/A");

            // This branch runs only when "movetodb" is given and "delete" did not come before it.
            if (cmdLinePars.HasSimpleParam("movetodb") && !job.PurgeSource)
            {
                job = new ImpExpJob();
                job.JobType = JobType.DbPurge;

                // The period is parsed again with the same 168-hour fallback, so both jobs cover
                // the same age of events.
                if (cmdLinePars.HasParameter("period"))
                {
                    string strBackupPeriodHours = cmdLinePars.FetchParamValue("period");
                    if (!Int32.TryParse(strBackupPeriodHours, out backupPeriodHours))
                    {
                        backupPeriodHours = 24 * 7;
                    }
                }
                else
                {
                    backupPeriodHours = 24 * 7;
                }
                job.BackupEventsOlderThanHours = backupPeriodHours;

                #region logs to export
                job.LogTypes.Add(LogType.Acs);
                job.LogTypes.Add(LogType.Alarm);
                job.LogTypes.Add(LogType.Audit);
                job.LogTypes.Add(LogType.Generic);
                job.LogTypes.Add(LogType.Imp);
                job.LogTypes.Add(LogType.Sample);
                job.LogTypes.Add(LogType.Sys);

                foreach (LogType logType in job.LogTypes)
                {
                    JobFilter filter = new JobFilter();
                    List<LogTableInfo> logTablesInfo = DbStructureInfo.GetLogTablesInfo(logType);
                    foreach (LogTableInfo logInfo in logTablesInfo)
                    {
                        filter.Logs.Add(logInfo.Id);
                    }
                    job.Filters[logType] = filter;
                }
                #endregion

                // The database destination is set only when "movetodb" also carries a value.
                // Otherwise the purge job keeps the destination defaults of a new ImpExpJob.
                if (cmdLinePars.HasParameter("movetodb"))
                {
                    job.DestinationLocType = LocationType.DATABASE;
                    job.DestinationLocation.LocationName = cmdLinePars.FetchParamValue("movetodb");
                }

                JobRunner.RunJob(job, "N/A");

                // Called only after the purge job, once all JobRunner work in this process is
                // finished.
                SQLServerCli.WriteDataAndStopThreads();
            }

        }
    }
}
