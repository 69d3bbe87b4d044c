/*
 * Reads new rows from an Oracle server's DBA_AUDIT_TRAIL view, copies them into the ESM
 * ORACLE_AUDIT record set, and either archives them directly or passes them through a logic
 * processor that produces alerts. The constructor opens the Oracle connection and loads a
 * per-server XML file holding the last processed session, entry and timestamp. AuditServer then
 * fills a DataTable whose RowChanged handler skips rows already seen and flushes every 2000 rows
 * through ProcessEvents, which saves the new marker after each successful batch. AuditServer may
 * also delete old rows from SYS.AUD$, and UninitEngine releases the processor and closes the
 * connection.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using System.IO;

using ODBCModuleWrapper;
using monitorop.MonitorData;
using selmcrmi;
using System.Resources;

public class OracleAuditEngine
    {
        /// <summary>
        /// Logic type id passed to CreateProcessor and InitAlerts when the engine is not in
        /// archive-only mode.
        /// </summary>
        protected const int LOGIC_ID = 6;
        protected const int MAINTENANCE_EXECUTION_INTERVAL_IN_HOURS = 12; 
        /// <summary>
        /// Row count at which the RowChanged handler flushes the table through ProcessEvents during
        /// a Fill.
        /// </summary>
        protected const int ORACLE_EVENTS_TO_COLLECT_PER_BATCH = 2000;
        /// <summary>
        /// Value written to PC_ALERT_LEVEL on every row sent to the ESM.
        /// </summary>
        protected const int EVT_UNCLASSIFIED = 0;

        /// <summary>
        /// Opens the ESM record set whose columns receive the audit rows by column name.
        /// </summary>
        protected const string SQL_ESM = "SELECT * FROM ORACLE_AUDIT";
        /// <summary>
        /// {0} takes the saved timestamp to the second; the &gt;= bound means rows from that second
        /// are read again and must be skipped by the RowChanged handler.
        /// </summary>
        protected const string SQL_AUDIT_TEMPLATE = "SELECT * FROM DBA_AUDIT_TRAIL WHERE TIMESTAMP >= TO_DATE('{0}', 'YYYY-MM-DD HH24:MI:SS')";
        /// <summary>
        /// {0} takes the deletion limit; the delete works on the base table SYS.AUD$ and its
        /// TIMESTAMP# column, not the view that is read.
        /// </summary>
        protected const string SQL_MAINTENANCE_TEMPLATE = "DELETE FROM SYS.AUD$ WHERE TIMESTAMP# < TO_DATE('{0}', 'YYYY-MM-DD HH24:MI:SS')";

        protected OracleConnection connection = null;
        protected bool isInitialized = false;
        protected DataTable oracleAuditTable = null;
        protected DBAccessWr esmConnection = null;
        private ODBCRecordSetWr esmRecordSet = null;
        protected string settingsPath = "";
        protected OracleServerSetting serverSettings = null;
        /// <summary>
        /// Reset before each Fill; until it becomes true, incoming rows are compared with the saved
        /// marker to find where the previous run stopped.
        /// </summary>
        protected bool foundTheLastAuditedRecord = false;
        protected OracleCollector collector = null;
        /// <summary>
        /// Static, so one counter is shared by every engine instance; ProcessEvents bumps it with
        /// Interlocked to keep ESM_ID values distinct across threads.
        /// </summary>
        protected static int nEventNum = 0;
        protected ScheduledOrder scheduledOrder = null;
        /// <summary>
        /// Running total over the engine's life, reported in each scan-finished message rather than
        /// the count for one scan.
        /// </summary>
        protected int totalNumberOfEventsCollected = 0;
        protected LogicProcessorWrapper.LogicProcessorWr logicModule = null;
        protected int processorID = 0;

        /// <summary>
        /// Exits early on null input, leaving isInitialized false. On success, isInitialized is set
        /// only after the connection is open and, unless archiveOnly, the logic processor exists;
        /// any exception instead nulls the connection and writes the current settings back to disk.
        /// </summary>
        public OracleAuditEngine(ScheduledOrder _order, DBAccessWr _esmConnection, OracleCollector _collector)
        {
            scheduledOrder = _order;
            esmConnection = _esmConnection;
            collector = _collector;

            if ((scheduledOrder == null) || (scheduledOrder.order == null) || (esmConnection == null))
            {
                LANDETROLog.LogError("NULL parameter used in initializing the oracle engine");
                return;
            }

            try
            {
                esmRecordSet = esmConnection.CreateRecordSet(SQL_ESM);
                GlobalConfig globalConfig = new GlobalConfig();
                // The settings file is named after the Oracle server, so each server keeps its own
                // resume marker under the data folder.
                settingsPath = globalConfig.DataFolder + @"\Operational\OracleData\" + scheduledOrder.order.oracleServer + ".xml";
                serverSettings = GetServerSettings();

                string connectString = "";
                // Four connect strings are possible: with a user name the given credentials are
                // used, otherwise "User Id=/" asks Oracle for external authentication; useSID
                // picks SID= over SERVICE_NAME= in CONNECT_DATA.
                if (!string.IsNullOrEmpty(scheduledOrder.order.userName))
                {
                    if (!scheduledOrder.order.useSID)
                    {
                        connectString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME={2})));User Id={3};Password={4}",
                                                      scheduledOrder.order.oracleServer,
                                                      scheduledOrder.order.port,
                                                      scheduledOrder.order.sidOrServiceName,
                                                      scheduledOrder.order.userName,
                                                      scheduledOrder.order.password
                                                     );
                    }
                    else
                    {
                        connectString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SID={2})));User Id={3};Password={4}",
                                                      scheduledOrder.order.oracleServer,
                                                      scheduledOrder.order.port,
                                                      scheduledOrder.order.sidOrServiceName,
                                                      scheduledOrder.order.userName,
                                                      scheduledOrder.order.password
                                                     );
                    }
                    LANDETROLog.LogInfo("Connecting to {0}", scheduledOrder.order.oracleServer);
                }
                else
                {
                    if (!scheduledOrder.order.useSID)
                    {
                        connectString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME={2})));User Id=/",
                            scheduledOrder.order.oracleServer,
                            scheduledOrder.order.port,
                            scheduledOrder.order.sidOrServiceName);
                    }
                    else
                    {
                        connectString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SID={2})));User Id=/",
                            scheduledOrder.order.oracleServer,
                            scheduledOrder.order.port,
                            scheduledOrder.order.sidOrServiceName);
                    }
                    LANDETROLog.LogInfo("Connecting to {0} integrated auth", scheduledOrder.order.oracleServer);
                }

                connection = new OracleConnection(connectString);
                connection.Open();
                LANDETROLog.LogInfo("Connection to server {0} opened", scheduledOrder.order.oracleServer);

                oracleAuditTable = new DataTable();
                // Hooking RowChanged before any Fill lets rows be checked and batched as the
                // adapter adds them, instead of only after the whole result is loaded.
                oracleAuditTable.RowChanged += new DataRowChangeEventHandler(OracleAuditTable_RowChanged);

                // The logic processor is only created when events go through alert logic;
                // ProcessEvents relies on logicModule being set whenever archiveOnly is false.
                if (!scheduledOrder.order.archiveOnly)
                {
                    logicModule = new LogicProcessorWrapper.LogicProcessorWr();
                    processorID = logicModule.CreateProcessor(LOGIC_ID, scheduledOrder.order.oracleServer);
                    logicModule.InitAlerts(processorID, LOGIC_ID);
                    LANDETROLog.LogInfo("Initialized logic processor {0}", processorID);
                }
                isInitialized = true;
                LANDETROLog.LogInfo("Audit engine for server {0} initialized", scheduledOrder.order.oracleServer);
                SendToMonitor(string.Format("Start collecting events from server {0}", scheduledOrder.order.oracleServer), MessageType.Info);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                SendToMonitor(string.Format("Cannot initialize scanning on server {0}", scheduledOrder.order.oracleServer), MessageType.Error);
                connection = null;
                SaveServerSettings();
            }
        }

        /// <summary>
        /// Finalizer falls back to UninitEngine; calling it again after an explicit call does
        /// nothing because both fields are already null.
        /// </summary>
        ~OracleAuditEngine()
        {
            UninitEngine();
        }

        /// <summary>
        /// Returns a fresh OracleServerSetting when the file is missing or cannot be read or
        /// deserialized, since the exception is only logged and the default instance is kept.
        /// </summary>
        private OracleServerSetting GetServerSettings()
        {
            OracleServerSetting settings = new OracleServerSetting();
            StreamReader streamReader = null;
            try
            {
                if (!File.Exists(settingsPath))
                {
                    LANDETROLog.LogInfo("There is no setting saved yet for server {0}", scheduledOrder.order.oracleServer);
                    return settings;
                }
                streamReader = new StreamReader(settingsPath);
                XmlSerializer XmlSer = new XmlSerializer(typeof(OracleServerSetting));
                settings = (OracleServerSetting)XmlSer.Deserialize(streamReader);
                LANDETROLog.LogInfo("Successfully read settings for server {0}", scheduledOrder.order.oracleServer);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            if (streamReader != null)
                streamReader.Close();

            return settings;
        }

        /// <summary>
        /// Overwrites the file at settingsPath with the current serverSettings; a write failure is
        /// logged and otherwise ignored, so the marker on disk stays at its previous value.
        /// </summary>
        private void SaveServerSettings()
        {
            StreamWriter streamWriter = null;
            try
            {
                streamWriter = new StreamWriter(settingsPath);
                XmlSerializer XmlSer = new XmlSerializer(typeof(OracleServerSetting));
                XmlSer.Serialize(streamWriter, serverSettings);
                LANDETROLog.LogInfo("Successfully saved settings for server {0} to {1}", scheduledOrder.order.oracleServer, settingsPath);
                streamWriter.Flush();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            if (streamWriter != null)
                streamWriter.Close();
        }

        /// <summary>
        /// Text containing "IDS_" is looked up as a resource key in collector.resStrings; any other
        /// text is used directly as the format string for param.
        /// </summary>
        public void SendToMonitor(string messageID, MessageType importanceLevel, params object[] param)
        {
            string messageText;
            monitorop.MonitorData.Message notification = new monitorop.MonitorData.Message();
            notification.JobId = "N/A";
            notification.LogName = collector.sqlServerLogName;
            notification.Machine = scheduledOrder.order != null ? scheduledOrder.order.oracleServer : "N/A";

            if (messageID.Contains("IDS_"))
            {
                messageText = collector.resStrings.GetString(messageID);
            }
            else
            {
                messageText = messageID;
            }
            // Callers pass text that is already formatted, so a server name containing braces
            // makes string.Format throw here; the notification is then dropped with a warning.
            try
            {
                notification.MessageText = string.Format(messageText, param);
                LANDETROLog.LogInfo("notification message {0} - {1}", notification.MessageText, messageText);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogWarning("Failed to compose notification message {0}", ex.Message);
                return;
            }

            notification.TimeStamp = System.DateTime.Now;
            notification.Type = importanceLevel;
            notification.Source = monitorop.MonitorData.MessageSource.Oracle;

            monitorop.MonitorDataManager.AddNotificationObject(notification);
        }

        /// <summary>
        /// Posts two monitor objects for one archived batch: message counts both equal
        /// eventsCollected, and ScannedMessages adds the rejects, e.g. 2000 collected and 0
        /// rejected gives 2000 scanned.
        /// </summary>
        private void UpdateMonitorStatistics (int eventsCollected, int rejectedEventsNo)
        {
            // Send something to monitoring app
            monitorop.MonitorData.ServerMessageInfo msgInfo = new ServerMessageInfo();
            msgInfo.Machine = scheduledOrder.order != null ? scheduledOrder.order.oracleServer : "N/A";
            msgInfo.ArchivedMessagesCount = eventsCollected;
            msgInfo.MessagesCount = eventsCollected;
            msgInfo.MessagesRejected = rejectedEventsNo;
            msgInfo.Source = monitorop.MonitorData.MessageSource.Oracle;
            msgInfo.TimeStamp = DateTime.Now;
            monitorop.MonitorDataManager.AddNotificationObject(msgInfo);

            LANDETROLog.LogInfo("Statistics to update {0} ; log {1}", eventsCollected, collector.sqlServerLogName);
            monitorop.MonitorData.MachineStats stats = new monitorop.MonitorData.MachineStats();
            stats.UnclassifiedMessages = eventsCollected;
            stats.ScannedMessages = eventsCollected + rejectedEventsNo;
            stats.Machine = msgInfo.Machine;
            stats.LogName = collector.sqlServerLogName;
            stats.IsScanning = true;
            stats.LastScanSucceded = true;
            stats.TimeStamp = DateTime.Now;
            stats.LastScanDate = DateTime.Now;
            monitorop.MonitorDataManager.AddNotificationObject(stats);
            LANDETROLog.LogInfo("Stats added {0} , {1}", stats.UnclassifiedMessages, stats.ScannedMessages);
        }

        /// <summary>
        /// Runs once for each row Fill adds. Rows that come before the saved marker stay in the
        /// table until the marker itself is found, at which point the table is cleared; a full
        /// table of 2000 rows is flushed and emptied.
        /// </summary>
        private void OracleAuditTable_RowChanged(object _sender, DataRowChangeEventArgs _args)
        {
            try
            {
                if (_args.Action != DataRowAction.Add)
                    return;

                // Closing the connection here makes the running Fill throw, which AuditServer's
                // inner catch reports as an interrupted retrieval.
                if (collector.stopListening)
                {
                    LANDETROLog.LogInfo("Audit must close as the service is stopping. Query will abort");
                    connection.Close();
                    return;
                }

                if (scheduledOrder.markedForDeletion)
                {
                    LANDETROLog.LogInfo("Order was canceled (server is disabled now)");
                    connection.Close();
                    return;
                }

                if (!foundTheLastAuditedRecord)
                {
                    // A zero lastSessionID means no marker to look for, so every row is kept from
                    // the start.
                    if (serverSettings.lastSessionID == 0)
                        foundTheLastAuditedRecord = true;
                    else
                    {
                        // Rows missing any key field cannot be compared; returning here also skips
                        // the batch-size check for this row, but the row stays in the table.
                        if (_args.Row["SESSIONID"].GetType() == typeof(DBNull) ||
                            _args.Row["ENTRYID"].GetType() == typeof(DBNull) ||
                            _args.Row["TIMESTAMP"].GetType() == typeof(DBNull))
                        {
                            return;
                        }

                        decimal sessionId = (decimal)_args.Row["SESSIONID"];
                        decimal operationId = (decimal)_args.Row["ENTRYID"];
                        // An exact match on session and entry ids marks the last row processed
                        // before; clearing discards it and every earlier row already re-read.
                        if (((Int64)sessionId == serverSettings.lastSessionID) &&
                            ((Int64)operationId == serverSettings.lastOperationID))
                        {
                            foundTheLastAuditedRecord = true;
                            oracleAuditTable.Rows.Clear();
                            LANDETROLog.LogInfo("Found the last audited record; cleared the audit table");
                            return;
                        }
                        else
                        {
                            // A row newer than the saved timestamp proves the marker has been
                            // passed even if it never appears, so this row and later ones are
                            // kept.
                            DateTime timeStamp = (DateTime)_args.Row["TIMESTAMP"];
                            if (timeStamp > serverSettings.lastTimeStamp)
                                foundTheLastAuditedRecord = true;
                        }
                    }
                }

                // Checked with == after each single add, so the table never grows past 2000 rows
                // before being flushed.
                if (oracleAuditTable.Rows.Count == ORACLE_EVENTS_TO_COLLECT_PER_BATCH)
                {
                    ProcessEvents();
                    oracleAuditTable.Rows.Clear();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Releases the logic processor before closing the connection; each step nulls its field so
        /// a repeated call does nothing.
        /// </summary>
        public void UninitEngine()
        {
            try
            {
                if (logicModule != null)
                {
                    logicModule.ReleaseProcessor(processorID);
                    logicModule = null;
                    LANDETROLog.LogInfo("Released logic processor");
                }

                if ((connection != null) && (connection.State == ConnectionState.Open))
                {
                    connection.Close();
                    LANDETROLog.LogInfo("Connection to server {0} closed", (scheduledOrder.order != null ? scheduledOrder.order.oracleServer : ""));
                }
                connection = null;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Copies every row in oracleAuditTable into one ESM row set, advances the resume marker to
        /// the last row copied, then archives or runs logic and persists the marker. On any
        /// exception the three marker values are restored, so a failed batch is read again on the
        /// next scan.
        /// </summary>
        private void ProcessEvents()
        {
            object dataItem = null;
            Type tp = null;
            var savedSessionID = serverSettings.lastSessionID;
            var savedOperationID = serverSettings.lastOperationID;
            var savedTimeStamp = serverSettings.lastTimeStamp;

            try
            {
                if (oracleAuditTable.Rows.Count == 0)
                {
                    LANDETROLog.LogInfo("There are no events to process");
                    return;
                }

                OracleOrder order = null;
                NormalOpTimeEncoder encoder = null;
                // Order and encoder are read together under the scheduledOrder lock, since the
                // same lock guards lastMaintenanceTime in AuditServer.
                lock (scheduledOrder)
                {
                    order = scheduledOrder.order;
                    encoder = scheduledOrder.notEncoder;
                }

                using (ODBCRowSetWr rowSet = esmRecordSet.CreateRowSet())
                {
                    foreach (DataRow row in oracleAuditTable.Rows)
                    {
                        using (ODBCRowWr currRow = rowSet.AddRow())
                        {
                            for (int i = 0; i < oracleAuditTable.Columns.Count; i++)
                            {
                                dataItem = row[i];

                                // Null columns are left unset in the ESM row rather than written
                                // as empty values.
                                if (dataItem == null || dataItem.GetType() == typeof(DBNull)) continue;

                                tp = oracleAuditTable.Columns[i].DataType;

                                if (tp == typeof(string))
                                {
                                    currRow.SetStringField(dataItem.ToString(), oracleAuditTable.Columns[i].ColumnName);
                                }
                                else if (tp == typeof(DateTime))
                                {
                                    currRow.SetTimeStampField((DateTime)dataItem, oracleAuditTable.Columns[i].ColumnName);
                                }
                                else if (tp == typeof(int))
                                {
                                    currRow.SetIntField((int)dataItem, oracleAuditTable.Columns[i].ColumnName);
                                }
                                else if (tp == typeof(Decimal))
                                {
                                    // Oracle NUMBER columns arrive as decimal; the cast drops any
                                    // fraction (12345.9 becomes 12345), and a value beyond Int64
                                    // throws, rolling back the whole batch.
                                    currRow.SetInt64Field((Int64)(decimal)dataItem, oracleAuditTable.Columns[i].ColumnName);
                                }
                                else if (tp == typeof(Int64))
                                {
                                    currRow.SetInt64Field((Int64)dataItem, oracleAuditTable.Columns[i].ColumnName);
                                }
                                else if (tp == typeof(Double))
                                {
                                    currRow.SetDoubleField((Double)dataItem, oracleAuditTable.Columns[i].ColumnName);
                                }
                                else if (tp == typeof(Byte[]))
                                {
                                    // Bytes are written as their decimal values with no separator,
                                    // e.g. {1, 23} becomes "123".
                                    StringBuilder stb = new StringBuilder();
                                    foreach (byte b in (Byte[])dataItem)
                                    {
                                        stb.Append(b.ToString());
                                    }
                                    currRow.SetStringField(stb.ToString(), oracleAuditTable.Columns[i].ColumnName);
                                }
                                else
                                {
                                    currRow.SetStringField(dataItem.ToString(), oracleAuditTable.Columns[i].ColumnName);
                                }
                            }
                            // Updated for each row, so after the loop the marker holds the values
                            // of the last row in the table.
                            if ((row["SESSIONID"] != null) && (row["SESSIONID"].GetType() != typeof(DBNull)))
                                serverSettings.lastSessionID = (Int64)((decimal)row["SESSIONID"]);
                            if ((row["ENTRYID"] != null) && (row["ENTRYID"].GetType() != typeof(DBNull)))
                                serverSettings.lastOperationID = (Int64)((decimal)row["ENTRYID"]);
                            if ((row["TIMESTAMP"] != null) && (row["TIMESTAMP"].GetType() != typeof(DBNull)))
                                serverSettings.lastTimeStamp = (DateTime)row["TIMESTAMP"];

                            // ESM_ID is order.baseID followed by the next counter value, e.g.
                            // counter 41 gives baseID plus "42".
                            string esmID = order.baseID + Interlocked.Increment(ref nEventNum).ToString();
                            currRow.SetStringField(esmID, "ESM_ID");
                            currRow.SetStringField(order.esmInstanceID, "ESM_INSTANCE_ID");

                            // Unlike the marker fields, TIMESTAMP is cast without a null check; a
                            // null value throws and rolls back the batch.
                            DateTime dateTimeRcv = (DateTime)row["TIMESTAMP"];
                            currRow.SetDateField(dateTimeRcv, "DATE");
                            currRow.SetTimeField(dateTimeRcv, "TIME");
                            currRow.SetStringField(order.oracleServer, "SOURCE_COMPUTER");

                            currRow.SetIntField(EVT_UNCLASSIFIED, "PC_ALERT_LEVEL");
                            //0 is monday, 1 is tuesday, etc...
                            currRow.SetIntField(encoder[((int)dateTimeRcv.DayOfWeek + 6) % 7, dateTimeRcv.Hour]?1:0, "IN_WORK_HOURS");
                        }
                    }
                    LANDETROLog.LogInfo("Saved {0} rows into esm rowset", oracleAuditTable.Rows.Count);
                    // Counted when rows are copied, before the insert or logic step, so the
                    // running total includes a batch whose later step fails.
                    totalNumberOfEventsCollected += oracleAuditTable.Rows.Count;

                    // Uses the archiveOnly value from the order snapshot taken under the lock.
                    if (order.archiveOnly)
                    {
                        esmRecordSet.Insert(rowSet);
                        LANDETROLog.LogInfo("Saved {1} events from server {0}", order.oracleServer, rowSet.RowCount());
                        UpdateMonitorStatistics(rowSet.RowCount(), 0);
                    }
                    else
                    {
                        // Alerts from the processor go to collector.sp as "TextSendAlert" data;
                        // the rows themselves are not inserted in this path.
                        logicModule.ProcessEvents(processorID, rowSet);
                        string alertsEvents = logicModule.GetAlerts(processorID);

                        collector.sp.ProcessData("TextSendAlert", alertsEvents, false, collector.ImplementorName, false);

                        LANDETROLog.LogInfo("Processing through logic done");
                    }
                    // Saved only after a successful insert or logic pass, so the next scan resumes
                    // after this batch.
                    SaveServerSettings();
                }
            }
            catch (Exception ex)
            {
                serverSettings.lastSessionID = savedSessionID;
                serverSettings.lastOperationID = savedOperationID;
                serverSettings.lastTimeStamp = savedTimeStamp;
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Reads everything from the saved timestamp on, then processes the rest that did not
        /// fill a complete batch, and then purges old audit rows if maintenance is due.
        /// </summary>
        public void AuditServer()
        {
            try
            {
                if (collector.stopListening)
                {
                    LANDETROLog.LogInfo("Service closing. Audit aborted");
                    return;
                }

                // Seconds precision plus the >= bound re-reads rows at the saved second; the
                // marker check in the RowChanged handler drops the duplicates.
                string sqlString = String.Format(SQL_AUDIT_TEMPLATE, serverSettings.lastTimeStamp.ToString("yyyy-MM-dd HH:mm:ss"));
                LANDETROLog.LogInfo("SQL audit: {0}", sqlString);
                try
                {
                    OracleDataAdapter adapter = new OracleDataAdapter(sqlString, connection);
                    foundTheLastAuditedRecord = false;
                    adapter.Fill(oracleAuditTable);
                    // Handles the rows left after the last full batch of 2000, which RowChanged
                    // did not flush.
                    ProcessEvents();
                    oracleAuditTable.Rows.Clear();
                }
                catch (Exception ex)
                {
                    // An interrupted Fill, including one caused by the stop or cancel checks
                    // closing the connection, ends the scan here and skips maintenance.
                    LANDETROLog.LogWarning("Events retrieval was interrupted: {0}, {1}", ex.Message, (ex.InnerException != null ? ex.InnerException.Message : ""));
                    SendToMonitor(string.Format("Scan finished on server {0}. Events processed: {1}", scheduledOrder.order.oracleServer, totalNumberOfEventsCollected), MessageType.Info);
                    return;
                }
                SendToMonitor(string.Format("Scan finished on server {0}. Events processed: {1}", scheduledOrder.order.oracleServer, totalNumberOfEventsCollected), MessageType.Info);
                if (scheduledOrder.maintenanceIntervalInDays > 0)
                {
                    // Maintenance runs only when a retention period is set and at least
                    // maintenanceCheckInMinutes have passed since the last attempt.
                    if ((DateTime.Now - scheduledOrder.lastMaintenanceTime).TotalMinutes >= scheduledOrder.maintenanceCheckInMinutes)
                    {
                        lock (scheduledOrder)
                        {
                            // The time is recorded before the delete runs, so a failing delete
                            // waits a full check period before it is tried again.
                            scheduledOrder.lastMaintenanceTime = DateTime.Now;
                        }
                        // With maintenanceIntervalInDays = 30, every SYS.AUD$ row stamped more
                        // than 30 days before now is deleted.
                        DateTime deletionLimit = DateTime.Now.AddDays(-scheduledOrder.maintenanceIntervalInDays);
                        sqlString = String.Format(SQL_MAINTENANCE_TEMPLATE, deletionLimit.ToString("yyyy-MM-dd HH:mm:ss"));
                        OracleCommand command = new OracleCommand(sqlString, connection);
                        LANDETROLog.LogInfo("Start performing maintenance..");
                        SendToMonitor(string.Format("Start performing maintenance on server {0}", scheduledOrder.order.oracleServer), MessageType.Info);
                        command.ExecuteNonQuery();
                        SendToMonitor(string.Format("Maintenance complete on server {0}", scheduledOrder.order.oracleServer), MessageType.Info);
                        LANDETROLog.LogInfo("Maintenance complete");
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }
    }
