/*
 * Builds import/export job descriptions that clear or back up the events of one log, each carrying
 * a filter made from the given filter lines. The public factories fill in fixed job settings,
 * register the log type and attach a JobFilter keyed by that log type. The private helpers turn
 * connection details into a Location and filter lines into a JobFilter.
 */
using System;
using System.Collections.Generic;
using selmcrmi;
using selmcrmi.FiltersSettings;
using selmcrmi.ImportExportSettings;
using selmcrmi.DbConnections;
using CommonUtils;
using selmcrmi.DbStructure;
using DbStructure = selmcrmi.DbStructure;

namespace EventBrowserUtils.Settings
{
    public class ImportExportSettings
    {
        private static Location CreateLocation(DbConnInfo connInfo)
        {            
            // Copies the connection's database name, server and credential settings, including the
            // password, into the job location.
            Location location = new Location();
            
            location.LocationName = connInfo.DbName;
            location.MachineName = connInfo.Server;
            location.UseWinAuth = connInfo.UseWinAuth;
            location.UserName = connInfo.UserName;
            location.Password = connInfo.Password;

            return location;
        }

        //Create the job filter
        private static JobFilter CreateJobFilter(List<FilterLine> filterList, Guid logId)
        {            
            JobFilter filter = new JobFilter();
                                    
            // The given FilterLine objects are added as they are, not cloned, and the filter is
            // tied to the single log id.
            filter.Filter.Lines.Lines.AddRange(filterList);
            
            filter.Logs.Add(logId);

            return filter;
        }

        public static ImpExpJob CreateClearJob(DbConnInfo connInfo, DbStructure.LogType logType, Guid logId, List<FilterLine> filterList)
        {           
            ImpExpJob impJob = new ImpExpJob();
            
            impJob.Enabled = true;
            impJob.Priority = 0;
            // Clear jobs use the console connection as their source location and set the backup
            // age to 0 hours.
            impJob.JobType = JobType.Clear;
            impJob.SourceLocType = LocationType.Console;
            impJob.SourceLocation = CreateLocation(connInfo);
            impJob.BackupEventsOlderThanHours = 0;
            impJob.LogTypes.Add(logType);

            impJob.Filters.Add(logType, CreateJobFilter(filterList, logId));

            return impJob;
        }

        public static ImpExpJob CreateBackupJob(DbConnInfo connInfo, int olderThan, DbStructure.LogType logType, Guid logId, List<FilterLine> filterList)
        {            
            ImpExpJob impJob = new ImpExpJob();

            impJob.Enabled = true;
            impJob.Priority = 0;
            // Backup jobs get no source location here; olderThan sets the backup age in hours.
            impJob.JobType = JobType.Backup;            
            impJob.BackupEventsOlderThanHours = olderThan;
            impJob.LogTypes.Add(logType);

            impJob.Filters.Add(logType, CreateJobFilter(filterList, logId));

            return impJob;
        }
    }
}
