using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using selmcrmi.DbStructure;
using selmcrmi.ImportExportSettings;
using monitorop.MonitorData;

namespace DbImportExport
{
    /// <summary>
    /// Runs one import/export job at a time (callers: SelmProcessor's maintenance timer, ExportData,
    /// ImportData, EnterpriseMaintenance DRunJob):
    /// - ExportToFolder: events older than BackupEventsOlderThanHours go to one .exp archive in
    ///   the destination folder (CFUtils, optional password); PurgeSource deletes them afterwards.
    /// - DeleteData: deletes those events; with a destination database name it moves them there first.
    /// - MoveToDatabase: copies them to the destination database, then deletes them from the source.
    /// - ImportFromFolder: inserts the events of every .exp archive of the source folder into the
    ///   destination database.
    /// An archive block holds up to ROWS_PER_BLOCK rows of one table: the block's name is the table,
    /// its data the rows as DataTable XML with schema. Tables are those of the job's logs
    /// (DbStructureInfo); BackupEventsOlderThanHours = 0 means no age limit.
    /// </summary>
    public static class JobRunner
    {
        public delegate void OnMessageEvent(Message message);
        public delegate void OnJobInfoEvent(MaintenanceJobInfo jobInfo);

        public static event OnMessageEvent OnMessage;
        public static event OnJobInfoEvent OnJobInfo;

        private const int ROWS_PER_BLOCK = 5000;
        private const int IDS_PER_DELETE = 100;

        private static readonly object runLock = new object();
        /// <summary>
        /// Volatile so another thread can read StopJob and IsRunning without taking runLock, which
        /// a running job holds.
        /// </summary>
        private static volatile bool isRunning;
        private static volatile bool stopJob;
        private static string currentJobId = "";
        private static MaintenanceJobInfo currentInfo;
        private static Dictionary<string, TableDefinition> schemaTables;

        /// <summary>Set to true (EnterpriseMaintenance's run dialog) to stop the running job at its next step.</summary>
        public static bool StopJob
        {
            get { return stopJob; }
            set { stopJob = value; }
        }

        public static bool IsRunning
        {
            get { return isRunning; }
        }

        /// <summary>Scheduled run (SelmProcessor): the age limit counts back from dt.</summary>
        public static bool RunJob(ImpExpJob job, DateTime dt)
        {
            return Run(job, job.Id.GetHashCode().ToString("X"), dt);
        }

        public static bool RunJob(ImpExpJob job, string jobId)
        {
            return Run(job, jobId, DateTime.Now);
        }

        #region Running

        private class TableSelection
        {
            public string Table;
            /// <summary>LOG_NAMEs of the custom logs kept in the table; null = every row.</summary>
            public List<string> LogNames;
            public string FilterSql = "";
        }

        private static bool Run(ImpExpJob job, string jobId, DateTime now)
        {
            // Jobs run one at a time, and a second caller waits here. Monitor locks are reentrant,
            // so GetTable can take runLock again on this thread.
            lock (runLock)
            {
                isRunning = true;
                // A stop request left from an earlier run is cleared here, so StopJob only affects
                // the job running when it is set.
                stopJob = false;
                currentJobId = jobId;
                currentInfo = new MaintenanceJobInfo();
                currentInfo.JobId = jobId;
                currentInfo.CrmiJobId = job.Id;
                currentInfo.State = JobState.Running;
                bool result = false;
                try
                {
                    LANDETROLog.LogInfo("Running job {0} ({1})", jobId, job.JobType);
                    SendJobInfo(0);
                    switch (job.JobType)
                    {
                        case JobType.ExportToFolder:
                            result = Backup(job, now);
                            break;
                        case JobType.DeleteData:
                            // A DeleteData job with a destination database name moves the events
                            // instead of only deleting them.
                            result = string.IsNullOrEmpty(job.DestinationLocation.LocationName)
                                ? Purge(job, now)
                                : Move(job, now);
                            break;
                        case JobType.MoveToDatabase:
                            result = Move(job, now);
                            break;
                        case JobType.Backup:
                            // This changes the job object passed in, so later uses of it see
                            // BackupDatabase as the destination.
                            job.DestinationLocType = LocationType.BackupDatabase;
                            result = Move(job, now);
                            break;
                        case JobType.ImportFromFolder:
                            result = Import(job);
                            break;
                        default:
                            SendMessage(MessageType.Error, string.Format("Unknown job type {0}.", job.JobType), "");
                            break;
                    }
                    // A stopped job counts as failed even if the step returned true.
                    if (stopJob)
                    {
                        SendMessage(MessageType.Warning, "The job was stopped.", "");
                        result = false;
                    }
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                    SendMessage(MessageType.Error, string.Format("The job failed: {0}", ex.Message), "");
                    result = false;
                }
                finally
                {
                    // Sent in finally, so the monitor sees the job finished at 100% even after an
                    // exception.
                    currentInfo.State = JobState.Finished;
                    SendJobInfo(100);
                    isRunning = false;
                }
                SendMessage(result ? MessageType.Information : MessageType.Error,
                    result ? "The job completed successfully." : "The job failed.", "");
                return result;
            }
        }

        private static bool Backup(ImpExpJob job, DateTime now)
        {
            string folder = job.DestinationLocation.LocationName;
            if (string.IsNullOrEmpty(folder))
            {
                SendMessage(MessageType.Error, "No backup folder given.", "");
                return false;
            }
            Directory.CreateDirectory(folder);
            Location source = ResolveDatabase(job.SourceLocType, job.SourceLocation);
            List<TableSelection> tables = SelectTables(job);
            ProgressCalc progress = new ProgressCalc();
            progress.SetLimit(tables.Count, 0);

            // The archive is written under a temporary name in the same folder and renamed only
            // once complete. ImportFromFolder, which takes only *.exp, never sees a half-written
            // archive.
            string tempName = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".tmp");
            ICompoundFile archive = null;
            DateRange range = new DateRange();
            Dictionary<string, List<int>> exported = new Dictionary<string, List<int>>();
            int blockIndex = 0;
            try
            {
                using (SqlConnection conn = Open(source))
                {
                    foreach (TableSelection sel in tables)
                    {
                        if (stopJob) break;
                        SendMessage(MessageType.Information, string.Format("Backing up {0} from {1}...", sel.Table, source.LocationName), sel.Table);
                        List<int> ids = new List<int>();
                        ReadRows(conn, sel, job.BackupEventsOlderThanHours, now, range, ids, delegate(DataTable chunk)
                        {
                            // Created on the first chunk. A run with no matching rows therefore
                            // leaves no file, and the check below reports "No events to back up."
                            if (archive == null)
                            {
                                archive = CFUtils.OpenFile(tempName, CFUtils.CFAccessMode.Write, job.Password);
                                if (archive == null || !archive.IsOpened)
                                    throw new IOException("Cannot create the archive in " + folder);
                                archive.Footer.UnicodeDatabase = selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection.IsUnicode;
                            }
                            CFDataBlockInfo info = new CFDataBlockInfo();
                            info.Name = sel.Table;
                            // Offset holds the running block number over all tables, not a byte
                            // position.
                            info.Offset = blockIndex++;
                            archive.AddDataBlock(ToBlock(chunk), info);
                        });
                        // Keys are kept per table and deleted only after the archive has been
                        // renamed, so a backup that throws deletes nothing.
                        exported[sel.Table] = ids;
                        SendMessage(MessageType.Information, string.Format("{0} events of {1} backed up.", ids.Count, sel.Table), sel.Table);
                        progress.Step(0);
                        SendJobInfo(progress.CalculatePercent());
                    }
                }
                if (archive != null)
                {
                    archive.Footer.DateRangeFirst = range.Start;
                    archive.Footer.DateRangeLast = range.Stop;
                    if (!archive.WriteAndCloseFile())
                        throw new IOException("Cannot write the archive " + tempName);
                    archive = null;
                }
            }
            catch
            {
                // Any failure drops the partial temp file and passes the exception on to Run.
                if (archive != null) archive.CloseFile();
                if (File.Exists(tempName)) File.Delete(tempName);
                throw;
            }
            // A stopped backup was still written and closed above. Its file is discarded here.
            if (stopJob)
            {
                if (File.Exists(tempName)) File.Delete(tempName);
                return false;
            }
            if (!File.Exists(tempName))
            {
                SendMessage(MessageType.Information, "No events to back up.", "");
                return true;
            }
            string fileName = Path.Combine(folder, CFUtils.GenerateFileName(range, 0, job.Id));
            File.Move(tempName, fileName);
            SendMessage(MessageType.Information, string.Format("Archive {0} written.", fileName), "");

            if (job.PurgeSource)
            {
                using (SqlConnection conn = Open(source))
                {
                    foreach (KeyValuePair<string, List<int>> pair in exported)
                    {
                        DeleteRows(conn, pair.Key, pair.Value);
                        SendMessage(MessageType.Information, string.Format("{0} events of {1} deleted.", pair.Value.Count, pair.Key), pair.Key);
                    }
                }
            }
            return true;
        }

        private static bool Purge(ImpExpJob job, DateTime now)
        {
            Location source = ResolveDatabase(job.SourceLocType, job.SourceLocation);
            List<TableSelection> tables = SelectTables(job);
            ProgressCalc progress = new ProgressCalc();
            progress.SetLimit(tables.Count, 0);
            using (SqlConnection conn = Open(source))
            {
                foreach (TableSelection sel in tables)
                {
                    if (stopJob) return false;
                    List<int> ids = new List<int>();
                    // With no handler, rows are only scanned for their keys and not copied.
                    ReadRows(conn, sel, job.BackupEventsOlderThanHours, now, new DateRange(), ids, null);
                    DeleteRows(conn, sel.Table, ids);
                    SendMessage(MessageType.Information, string.Format("{0} events of {1} deleted from {2}.", ids.Count, sel.Table, source.LocationName), sel.Table);
                    progress.Step(0);
                    SendJobInfo(progress.CalculatePercent());
                }
            }
            return true;
        }

        private static bool Move(ImpExpJob job, DateTime now)
        {
            Location source = ResolveDatabase(job.SourceLocType, job.SourceLocation);
            Location destination = ResolveDatabase(job.DestinationLocType, job.DestinationLocation);
            List<TableSelection> tables = SelectTables(job);
            ProgressCalc progress = new ProgressCalc();
            progress.SetLimit(tables.Count, 0);
            using (SqlConnection src = Open(source))
            using (SqlConnection dst = Open(destination))
            {
                foreach (TableSelection sel in tables)
                {
                    if (stopJob) return false;
                    List<int> ids = new List<int>();
                    ReadRows(src, sel, job.BackupEventsOlderThanHours, now, new DateRange(), ids, delegate(DataTable chunk)
                    {
                        // No log filter is needed here, since the selection already limited the
                        // rows in SQL.
                        InsertRows(dst, chunk, null);
                    });
                    DeleteRows(src, sel.Table, ids);
                    SendMessage(MessageType.Information, string.Format("{0} events of {1} moved to {2}.", ids.Count, sel.Table, destination.LocationName), sel.Table);
                    progress.Step(0);
                    SendJobInfo(progress.CalculatePercent());
                }
            }
            return true;
        }

        private static bool Import(ImpExpJob job)
        {
            string source = job.SourceLocation.LocationName;
            List<string> files = new List<string>();
            // The source may be a single archive file or a folder. Only the folder's own *.exp
            // files are taken, not those in subfolders.
            if (File.Exists(source))
                files.Add(source);
            else if (Directory.Exists(source))
                files.AddRange(Directory.GetFiles(source, "*.exp"));
            else
            {
                SendMessage(MessageType.Error, string.Format("The folder {0} does not exist.", source), "");
                return false;
            }
            // Sorted by name so archives are imported in a fixed order.
            files.Sort(StringComparer.OrdinalIgnoreCase);
            if (files.Count == 0)
            {
                SendMessage(MessageType.Warning, string.Format("No archives found in {0}.", source), "");
                return true;
            }

            // Case-insensitive, to match the table names that come back from the archive's XML.
            Dictionary<string, TableSelection> selected = new Dictionary<string, TableSelection>(StringComparer.OrdinalIgnoreCase);
            foreach (TableSelection sel in SelectTables(job))
                selected[sel.Table] = sel;

            Location destination = ResolveDatabase(job.DestinationLocType, job.DestinationLocation);
            ProgressCalc progress = new ProgressCalc();
            progress.SetLimit(files.Count, 0);
            bool result = true;
            using (SqlConnection conn = Open(destination))
            {
                foreach (string file in files)
                {
                    if (stopJob) return false;
                    SendMessage(MessageType.Information, string.Format("Importing {0} into {1}...", file, destination.LocationName), "");
                    ICompoundFile archive = CFUtils.OpenFile(file, CFUtils.CFAccessMode.Read, job.Password);
                    // A bad archive is reported and skipped. The remaining files are still
                    // imported, but the job then returns false.
                    if (archive == null || !archive.IsOpened || archive.Footer == null)
                    {
                        SendMessage(MessageType.Error, string.Format("{0} is not a valid archive.", file), "");
                        if (archive != null && archive.IsOpened) archive.CloseFile();
                        result = false;
                        continue;
                    }
                    int count = 0;
                    try
                    {
                        int blocks = archive.Footer.BlocksInfos.Count;
                        progress.SetLimit(blocks, 1);
                        for (int i = 0; i < blocks && !stopJob; i++)
                        {
                            // Blocks follow each other in the file, so every block is read in order.
                            DataTable chunk;
                            try
                            {
                                chunk = FromBlock(archive.ReadDataBlock(i));
                            }
                            catch (Exception ex)
                            {
                                // After a failed block the stream position is unknown, so the rest
                                // of this file is abandoned.
                                LANDETROLog.LogExceptionAsWarning(ex);
                                SendMessage(MessageType.Error, string.Format("Cannot read {0}: the password is wrong or the file is damaged.", file), "");
                                result = false;
                                break;
                            }
                            TableSelection sel;
                            // Blocks of tables outside the job's logs are still read, to keep the
                            // position, but not inserted.
                            if (selected.TryGetValue(chunk.TableName, out sel))
                                count += InsertRows(conn, chunk, sel.LogNames);
                            progress.Step(1);
                            SendJobInfo(progress.CalculatePercent());
                        }
                    }
                    finally
                    {
                        archive.CloseFile();
                    }
                    SendMessage(MessageType.Information, string.Format("{0} events imported from {1}.", count, file), "");
                    progress.Step(0);
                    SendJobInfo(progress.CalculatePercent());
                }
            }
            return result;
        }

        #endregion

        #region Tables and rows

        /// <summary>The event tables of the job's logs, each once; ALL_WINDOWS_EVENTS (a view) is none of them.</summary>
        private static List<TableSelection> SelectTables(ImpExpJob job)
        {
            // Several logs can share one table. byName keeps one selection per table, in
            // first-seen order.
            List<TableSelection> list = new List<TableSelection>();
            Dictionary<string, TableSelection> byName = new Dictionary<string, TableSelection>(StringComparer.OrdinalIgnoreCase);
            foreach (LogType type in job.LogTypes)
            {
                JobFilter filter = null;
                if (job.Filters != null)
                    job.Filters.TryGetValue(type, out filter);
                foreach (LogTableInfo info in DbStructureInfo.GetLogTablesInfo(type))
                {
                    // An empty Logs list in the filter means every log of that type.
                    if (filter != null && filter.Logs.Count > 0 && !filter.Logs.Contains(info.Id)) continue;
                    // Tables not in the parsed log-database schema are skipped.
                    if (GetTable(info.TableName) == null) continue;
                    TableSelection sel;
                    if (!byName.TryGetValue(info.TableName, out sel))
                    {
                        sel = new TableSelection();
                        sel.Table = GetTable(info.TableName).Name;
                        sel.LogNames = new List<string>();
                        // The filter SQL comes from the log type that first adds the table. Later
                        // types sharing the table do not change it.
                        sel.FilterSql = FilterSql(filter);
                        byName[info.TableName] = sel;
                        list.Add(sel);
                    }
                    // Any non-custom log on a table selects the whole table (null), and it stays
                    // null. Custom logs only add their LOG_NAME while the list exists.
                    if (info.Type != LogType.CustomLogs)
                        sel.LogNames = null;
                    else if (sel.LogNames != null && !sel.LogNames.Contains(info.LogName))
                        sel.LogNames.Add(info.LogName);
                }
            }
            return list;
        }

        private static string FilterSql(JobFilter filter)
        {
            if (filter == null || filter.Filter == null || filter.Filter.Lines == null || filter.Filter.Lines.Count == 0)
                return "";
            DbEngineBase.FilterConverter converter = new DbEngineBase.FilterConverter();
            converter.Init(filter.Filter.Lines);
            converter.Convert();
            // No filter lines give an empty condition, which ReadRows leaves out of the WHERE.
            return converter.SqlConditions ?? "";
        }

        private static TableDefinition GetTable(string name)
        {
            lock (runLock)
            {
                // The schema is parsed once, lazily, under runLock. Lookups after that are
                // case-insensitive.
                if (schemaTables == null)
                {
                    SchemaParser parser = new SchemaParser();
                    parser.Parse(SchemaLoader.LogDatabaseSchema);
                    schemaTables = new Dictionary<string, TableDefinition>(StringComparer.OrdinalIgnoreCase);
                    foreach (TableDefinition table in parser.Tables)
                        schemaTables[table.Name] = table;
                }
            }
            TableDefinition def;
            schemaTables.TryGetValue(name ?? "", out def);
            return def;
        }

        private static string ColumnOf(TableDefinition def, string schemaType)
        {
            foreach (ColumnDefinition column in def.Columns)
            {
                // Returns the first column of that schema type, or null if there is none.
                if (column.SchemaTypeName == schemaType) return column.Name;
            }
            return null;
        }

        private static string KeyOf(TableDefinition def)
        {
            foreach (ColumnDefinition column in def.Columns)
            {
                // Only the first primary-key column is used, so each table is taken to have a
                // single-column key.
                if (column.IsPrimaryKey) return column.Name;
            }
            return null;
        }

        private delegate void ChunkHandler(DataTable chunk);

        /// <summary>
        /// Reads the selected rows older than the limit, hands them on in chunks and collects their
        /// keys. The database picks the rows up to the end of the limit's day; the exact time (date
        /// column + time column) is compared here.
        /// </summary>
        private static void ReadRows(SqlConnection conn, TableSelection sel, int olderThanHours, DateTime now,
            DateRange range, List<int> ids, ChunkHandler handler)
        {
            TableDefinition def = GetTable(sel.Table);
            string dateColumn = ColumnOf(def, "date");
            string timeColumn = ColumnOf(def, "time");
            string key = KeyOf(def);
            // Example: now at 10:00 and 30 hours give a cutoff of 04:00 the day before. SQL takes
            // rows dated before the midnight that ends the cutoff's day. Rows of that day at or
            // after 04:00 are then dropped below.
            DateTime cutoff = now.AddHours(-olderThanHours);
            // Zero or negative hours, or a table without a date column, mean no age limit.
            bool ageLimit = olderThanHours > 0 && dateColumn != null;

            using (SqlCommand cmd = conn.CreateCommand())
            {
                List<string> where = new List<string>();
                if (ageLimit)
                {
                    where.Add("[" + dateColumn + "] < @before");
                    cmd.Parameters.AddWithValue("@before", cutoff.Date.AddDays(1));
                }
                if (sel.LogNames != null)
                {
                    List<string> names = new List<string>();
                    for (int i = 0; i < sel.LogNames.Count; i++)
                    {
                        names.Add("@log" + i);
                        cmd.Parameters.AddWithValue("@log" + i, sel.LogNames[i]);
                    }
                    where.Add(names.Count > 0 ? "[LOG_NAME] IN (" + string.Join(",", names.ToArray()) + ")" : "1 = 0");
                }
                if (sel.FilterSql.Length > 0)
                    where.Add("(" + sel.FilterSql + ")");
                cmd.CommandText = "SELECT * FROM [" + sel.Table + "]" + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where.ToArray()) : "");
                // 0 disables the command timeout.
                cmd.CommandTimeout = 0;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    int dateOrdinal = dateColumn != null ? reader.GetOrdinal(dateColumn) : -1;
                    int timeOrdinal = timeColumn != null ? reader.GetOrdinal(timeColumn) : -1;
                    int keyOrdinal = key != null ? reader.GetOrdinal(key) : -1;
                    DataTable chunk = NewChunk(sel.Table, reader);
                    object[] values = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        // A stop leaves the current, partly filled chunk unhandled.
                        if (stopJob) return;
                        reader.GetValues(values);
                        DateTime when = DateTime.MinValue;
                        if (dateOrdinal >= 0 && values[dateOrdinal] is DateTime)
                        {
                            when = ((DateTime)values[dateOrdinal]).Date;
                            if (timeOrdinal >= 0 && values[timeOrdinal] is DateTime)
                                when += ((DateTime)values[timeOrdinal]).TimeOfDay;
                        }
                        else if (ageLimit)
                            continue;
                        if (ageLimit && when >= cutoff)
                            continue;
                        // range widens only with rows whose time is known.
                        if (when != DateTime.MinValue)
                        {
                            if (when < range.Start) range.Start = when;
                            if (when > range.Stop) range.Stop = when;
                        }
                        if (keyOrdinal >= 0)
                            ids.Add(Convert.ToInt32(values[keyOrdinal]));
                        if (handler != null)
                        {
                            // DataRowCollection.Add copies the values, so the same array serves
                            // every row.
                            chunk.Rows.Add(values);
                            if (chunk.Rows.Count >= ROWS_PER_BLOCK)
                            {
                                handler(chunk);
                                // A new table rather than Clear, so the chunk just handed on is
                                // not changed afterwards.
                                chunk = NewChunk(sel.Table, reader);
                            }
                        }
                    }
                    // The last, partly filled chunk is handed on after the loop.
                    if (handler != null && chunk.Rows.Count > 0)
                        handler(chunk);
                }
            }
        }

        private static DataTable NewChunk(string table, SqlDataReader reader)
        {
            DataTable chunk = new DataTable(table);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                DataColumn column = chunk.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                // Times are written as they are, without the local time zone.
                if (column.DataType == typeof(DateTime))
                    column.DateTimeMode = DataSetDateTime.Unspecified;
            }
            return chunk;
        }

        private static void DeleteRows(SqlConnection conn, string table, List<int> ids)
        {
            string key = KeyOf(GetTable(table));
            // Example: 250 keys give three DELETEs of 100, 100 and 50, with parameter names
            // restarting at @id0 for each. An empty list sends nothing.
            for (int start = 0; start < ids.Count; start += IDS_PER_DELETE)
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    List<string> names = new List<string>();
                    for (int i = start; i < ids.Count && i < start + IDS_PER_DELETE; i++)
                    {
                        names.Add("@id" + (i - start));
                        cmd.Parameters.AddWithValue("@id" + (i - start), ids[i]);
                    }
                    cmd.CommandText = "DELETE FROM [" + table + "] WHERE [" + key + "] IN (" + string.Join(",", names.ToArray()) + ")";
                    cmd.CommandTimeout = 0;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Inserts the rows into the table of the same name; the table's own key (identity) is
        /// left to the database. logNames: only rows of these custom logs (null = all).
        /// </summary>
        private static int InsertRows(SqlConnection conn, DataTable chunk, List<string> logNames)
        {
            TableDefinition def = GetTable(chunk.TableName);
            List<DataColumn> columns = new List<DataColumn>();
            foreach (DataColumn column in chunk.Columns)
            {
                ColumnDefinition cd = def.ColumnsNameHash[column.ColumnName] as ColumnDefinition;
                if (cd != null && !cd.AutoIncrement) columns.Add(column);
            }
            List<string> names = new List<string>();
            List<string> parameters = new List<string>();
            for (int i = 0; i < columns.Count; i++)
            {
                names.Add("[" + columns[i].ColumnName + "]");
                parameters.Add("@p" + i);
            }
            string sql = "INSERT INTO [" + def.Name + "] (" + string.Join(",", names.ToArray()) + ") VALUES (" + string.Join(",", parameters.ToArray()) + ")";
            int count = 0;
            // One INSERT per row. The count returned excludes rows skipped by the log filter or
            // cut off by a stop.
            foreach (DataRow row in chunk.Rows)
            {
                if (stopJob) break;
                // The log filter applies only when the chunk has a LOG_NAME column.
                if (logNames != null && chunk.Columns.Contains("LOG_NAME") && !logNames.Contains(Convert.ToString(row["LOG_NAME"])))
                    continue;
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    for (int i = 0; i < columns.Count; i++)
                        cmd.Parameters.AddWithValue("@p" + i, row[columns[i]]);
                    cmd.ExecuteNonQuery();
                }
                count++;
            }
            return count;
        }

        private static CFDataBlock ToBlock(DataTable chunk)
        {
            CFDataBlock block = new CFDataBlock();
            using (MemoryStream stream = new MemoryStream())
            {
                // With the schema, the XML keeps the column types and the table name. FromBlock
                // needs these to rebuild the table, and Import uses the name to pick the
                // destination table.
                chunk.WriteXml(stream, XmlWriteMode.WriteSchema);
                block.Data = stream.ToArray();
            }
            return block;
        }

        private static DataTable FromBlock(CFDataBlock block)
        {
            DataTable chunk = new DataTable();
            MemoryStream stream = block.GetReadOnlyStream();
            try
            {
                chunk.ReadXml(stream);
            }
            finally
            {
                block.ReleaseStream();
            }
            return chunk;
        }

        #endregion

        #region Databases

        /// <summary>
        /// Main and backup database from the database settings; any other type is the location
        /// given, on the main database's server with its credentials when no server is named.
        /// </summary>
        private static Location ResolveDatabase(LocationType type, Location given)
        {
            Location location = new Location();
            // Main and backup come from the settings, and the given location is ignored for them.
            if (type == LocationType.MainDatabase || type == LocationType.BackupDatabase)
            {
                LocationManager.FillDefaultLocation(location, type);
                return location;
            }
            // Copied field by field, so filling in the default server does not alter the job's own
            // location.
            location.LocationName = given.LocationName;
            location.MachineName = given.MachineName;
            location.UseWinAuth = given.UseWinAuth;
            location.UserName = given.UserName;
            location.Password = given.Password;
            if (string.IsNullOrEmpty(location.MachineName))
                LocationManager.FillDefaultServerToLocation(location);
            return location;
        }

        private static SqlConnection Open(Location location)
        {
            SqlConnection conn = new SqlConnection(LocationManager.GenerateConnectionString(location));
            conn.Open();
            return conn;
        }

        #endregion

        #region Notifications

        private static void SendMessage(MessageType type, string text, string logName)
        {
            Message message = new Message();
            message.Source = MessageSource.EnterpriseMaintenance;
            message.JobId = currentJobId;
            message.Machine = Environment.MachineName;
            message.LogName = logName;
            message.MessageText = text;
            message.Type = type;
            if (type == MessageType.Error) LANDETROLog.LogError(text);
            else LANDETROLog.LogInfo(text);
            // The service's monitor (EventsManagerStatus) shows the job's messages; elsewhere this only logs.
            monitorop.MonitorDataManager.AddNotificationObject(message);
            // Copying the delegate first keeps a handler removed on another thread from leaving
            // null between the check and the call.
            OnMessageEvent handler = OnMessage;
            if (handler != null) handler(message);
        }

        private static void SendJobInfo(int percent)
        {
            // Clamped to 0–100 whatever ProgressCalc returns.
            currentInfo.PercentCompleted = Math.Min(100, Math.Max(0, percent));
            monitorop.MonitorDataManager.AddNotificationObject(currentInfo);
            OnJobInfoEvent handler = OnJobInfo;
            if (handler != null) handler(currentInfo);
        }

        #endregion
    }
}
