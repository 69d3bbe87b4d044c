/*
 * Persists monitor data to a database through an ODBC wrapper on one background thread. Callers
 * hand Message and MachineStats objects to AddMessage, which queues them under a lock on the
 * DbWriter type. Every cycle the writer thread swaps out that queue and batches the items. It
 * writes messages to MESSAGES and stats snapshots to LOG_STATS_RT, and merges running totals into
 * LOG_STATS. An in-memory hashtable keyed by lowercase machine and log name mirrors LOG_STATS and
 * decides between update and insert, so it is loaded at construction and trimmed when rows are
 * deleted. FlushData and ShutDown only set flags that the thread reads on its next cycle.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using System.Globalization;

using ODBCModuleWrapper;
using monitorop.MonitorData;

namespace monitorop
{
	class DbWriter
	{
		bool	m_runThread;		//flag for running/shuting down
		Thread	m_dbWrittingThread;	//the thread that executes the DbWrittingThread method
		/// <summary>
		/// Replaced with a fresh Queue on each writer cycle; it is swapped, filled and cleared only
		/// inside lock(typeof(DbWriter)).
		/// </summary>
		Queue	m_messages;			//messages & machine stats to be inserted into the db
		DBAccessWr			m_dbAccess;		//data base manager
		ODBCRecordSetWr		m_messagesRS;	//record set with the messages
		ODBCRecordSetWr		m_logStatsRS;	//record set with the log stats
		ODBCRecordSetWr		m_logStatsRTRS;	//record set with the log stats
		/// <summary>
		/// Cache of LOG_STATS rows keyed by lowercase "machine_logname"; the presence of a key is
		/// what makes WriteMachineStats update instead of insert.
		/// </summary>
		Hashtable m_logStats;
		/// <summary>
		/// Set by FlushData, then read and cleared by the writer thread, which forces a write on
		/// that cycle.
		/// </summary>
		bool				m_flushData;


		//
		//Called from the MonitorDataManager
		//
		public DbWriter()
		{
			// The record sets must exist before LoadInitialData and the thread start, since both
			// read them; if any step throws, the exception is logged and the later steps,
			// including starting the thread, are skipped.
			try
			{
				m_flushData = false;
				LANDETROLog.LogInfo("Creating database writer");
				//
				// Create a new database accesss
				//
				m_dbAccess = new DBAccessWr();
				m_dbAccess.Connect();
				m_messagesRS = m_dbAccess.CreateRecordSet("SELECT * FROM MESSAGES");
				m_logStatsRS = m_dbAccess.CreateRecordSet("SELECT * FROM LOG_STATS");
				m_logStatsRTRS = m_dbAccess.CreateRecordSet("SELECT * FROM LOG_STATS_RT");
				//
				//	Load inital data
				//
				LoadInitialData();

				//
				// Start the database writting thread
				//
				m_messages = new Queue();
				// Set before Start so the thread's first read under the lock sees true.
				m_runThread = true;
				m_dbWrittingThread = new Thread(new ThreadStart(this.DatabaseWrittingThread));
				m_dbWrittingThread.Name = "Monitor database writting thread";
				m_dbWrittingThread.Start();
			}
			catch (Exception e)
			{
				LANDETROLog.LogException(e);
			}
		}

		//
		//Called from the MonitorDataManager
		//
		public void ShutDown()
		{
			// Only clears the flag; on its next cycle the writer thread sees it, forces a final
			// write of everything queued, and then leaves its loop. The lock pairs with the read
			// in processMessages.
			lock (typeof(DbWriter))
			{
				LANDETROLog.LogInfo("Clearing run flag.");
				m_runThread = false;
			}
		}

		#region Loading Of initial Data

		//
		// Loads the machines and the logs from the database, builds 
		// the hash tables to be accessed
		// 
		void LoadInitialData()
		{
			try
			{
				// Without the LOG_STATS record set the cache is not built, and WriteMachineStats
				// checks the same record set before touching the cache.
				if (null == m_logStatsRS)
				{
					return;
				}

				LANDETROLog.LogInfo("Begin loading inital data ...");

				//
				//	machines & logs
				//
				using (ODBCRowSetWr rowSet = m_logStatsRS.CreateRowSet())
				{
					MachineStats machineStats;
					// Fetches every row, from index 0 up to the record count, into one row set.
					m_logStatsRS.Fetch(rowSet, 0, m_logStatsRS.GetRecordCount());
					// A new table replaces the old cache, which is how ResetMachineStats reloads
					// it.
					m_logStats = new Hashtable();

					LANDETROLog.LogInfo("For each row ...");
					for (int i = 0; i < rowSet.RowCount(); i++)
					{
						using (ODBCRowWr row = rowSet.GetRowAt(i))
						{
							machineStats = MachineStatsFromRow(row);
						}
						// Example: machine "SRV01" with log "Application" gives
						// "srv01_application"; lowercasing with the invariant culture makes
						// lookups ignore case and must match the key built in WriteMachineStats.
						// With duplicate keys, the last row read wins.
						string key = string.Format("{0}_{1}", machineStats.Machine, machineStats.LogName);
						key = key.ToLower(CultureInfo.InvariantCulture);
						m_logStats[key] = machineStats;
					}
				}
			}
			catch (Exception e)
			{
				LANDETROLog.LogException(e);
			}
		}
		#endregion

		MachineStats MachineStatsFromRow(ODBCRowWr row)
		{
			MachineStats stats = new MachineStats();
			// Integer flag columns become bools by comparing with 1, so any other stored value
			// reads as false. If a field read throws, the exception is logged and the object comes
			// back with only the fields read before it filled in.
			try
			{
				stats.CriticalSecMessages = (int)row.GetFieldObject("CRITICAL_SEC_MSGS", FieldTypeWr.Integer);
				stats.HighSecMessages = (int)row.GetFieldObject("HIGH_SEC_MSGS", FieldTypeWr.Integer);
				stats.MediumSecMessages = (int)row.GetFieldObject("MEDIUM_SEC_MSGS", FieldTypeWr.Integer);
				stats.LowSecMessages = (int)row.GetFieldObject("LOW_SEC_MSGS", FieldTypeWr.Integer);
				stats.UnclassifiedMessages = (int)row.GetFieldObject("UNCLASSIFIED_MSGS", FieldTypeWr.Integer);
				stats.IsScanning = 1 == (int)row.GetFieldObject("IS_SCANNING", FieldTypeWr.Integer);
				stats.LastScanDate = (DateTime)row.GetFieldObject("LAST_SCAN_DATE", FieldTypeWr.DateTime);
				stats.LastScanSucceded = 1 == (int)row.GetFieldObject("LAST_SCAN_SUCCEDED", FieldTypeWr.Integer);
				stats.LogName = (string)row.GetFieldObject("LOG_NAME", FieldTypeWr.String);
				stats.Machine = (string)row.GetFieldObject("MACHINE", FieldTypeWr.String);
				stats.NoFailedScans = (int)row.GetFieldObject("NO_FAILED_SCANS", FieldTypeWr.Integer);
				stats.NoSuccessfullScans = (int)row.GetFieldObject("NO_SUCCESSFULL_SCANS", FieldTypeWr.Integer);
				stats.ScannedMessages = (int)row.GetFieldObject("SCANNED_MESSAGES", FieldTypeWr.Integer);
				stats.TimeStamp = (DateTime)row.GetFieldObject("TIME_STAMP", FieldTypeWr.DateTime);
                stats.NoiseMessages = (int)row.GetFieldObject("NOISE_MSGS", FieldTypeWr.Integer);
			}
			catch (Exception e)
			{
				LANDETROLog.LogException(e);
			}
			return stats;
		}

		public Hashtable LogStats
		{
			get
			{
				// Returns the cache object itself rather than a copy, so edits through it change
				// what WriteMachineStats sees.
				return m_logStats;
			}
			set
			{
				m_logStats = value;
			}
		}

		//
		// doubles single quotes so a value can be placed in a quoted SQL literal
		//
		static string EscapeSql(string value)
		{
			// Example: a'b becomes a''b; null passes through as null.
			return value == null ? null : value.Replace("'", "''");
		}
        
		//
		// build query from MachineStats 
		//
		string UpdateQueryFromMachineStats(MachineStats stats)
		{
			// Builds one UPDATE that rewrites every counter column of the LOG_STATS row matched by
			// machine and log name, using the already-merged totals; returns an empty string if
			// formatting throws.
			string queryString = "";

			try
			{
				queryString = "UPDATE LOG_STATS SET CRITICAL_SEC_MSGS = {0}, HIGH_SEC_MSGS = {1}";
				queryString += ", MEDIUM_SEC_MSGS = {2}, LOW_SEC_MSGS = {3}, UNCLASSIFIED_MSGS = {4}";
				queryString += ", IS_SCANNING = {5}, LAST_SCAN_DATE = {6}, LAST_SCAN_SUCCEDED = {7}";
				queryString += ", NO_FAILED_SCANS = {8}, NO_SUCCESSFULL_SCANS = {9}, SCANNED_MESSAGES = {10}";
				queryString += ", TIME_STAMP = {11}, NOISE_MSGS={12}";
				queryString += "where MACHINE = '{13}' and LOG_NAME = '{14}'";
				queryString = String.Format(queryString,
					stats.CriticalSecMessages,	//0
					stats.HighSecMessages,	//1
					stats.MediumSecMessages,	//2
					stats.LowSecMessages,	//3
					stats.UnclassifiedMessages,	//4
					stats.IsScanning ? 1 : 0,	//5
					(stats.LastScanDate.ToOADate() - 2).ToString(CultureInfo.InvariantCulture.NumberFormat),	//6
					stats.LastScanSucceded ? 1 : 0,	//7
					stats.NoFailedScans,	//8
					stats.NoSuccessfullScans,	//9
					stats.ScannedMessages,	//10
					(stats.TimeStamp.ToOADate() - 2).ToString(CultureInfo.InvariantCulture.NumberFormat),	//11
                    stats.NoiseMessages, //12
					EscapeSql(stats.Machine),	//13
					EscapeSql(stats.LogName)	//14
					);
			}
			catch (Exception e)
			{
				queryString = "";
				LANDETROLog.LogException(e);
			}

			return queryString;
		}

		//
		//	build row from stats
		//
		ODBCRowWr RowFromMachineStats(MachineStats stats, ODBCRowWr row)
		{
			// Fills the row passed in and returns that same row; unlike the UPDATE path, dates go
			// through the DateTime field type with no manual offset. A failure partway leaves the
			// earlier fields set.
			try
			{
				row.SetFieldObject("CRITICAL_SEC_MSGS", FieldTypeWr.Integer, stats.CriticalSecMessages);
				row.SetFieldObject("HIGH_SEC_MSGS", FieldTypeWr.Integer, stats.HighSecMessages);
				row.SetFieldObject("MEDIUM_SEC_MSGS", FieldTypeWr.Integer, stats.MediumSecMessages);
				row.SetFieldObject("LOW_SEC_MSGS", FieldTypeWr.Integer, stats.LowSecMessages);
				row.SetFieldObject("UNCLASSIFIED_MSGS", FieldTypeWr.Integer, stats.UnclassifiedMessages);
				row.SetFieldObject("IS_SCANNING", FieldTypeWr.Integer, stats.IsScanning ? 1 : 0);
				row.SetFieldObject("LAST_SCAN_DATE", FieldTypeWr.DateTime, stats.LastScanDate);
				row.SetFieldObject("LAST_SCAN_SUCCEDED", FieldTypeWr.Integer, stats.LastScanSucceded ? 1 : 0);
				row.SetFieldObject("LOG_NAME", FieldTypeWr.String, stats.LogName);
				row.SetFieldObject("MACHINE", FieldTypeWr.String, stats.Machine);
				row.SetFieldObject("NO_FAILED_SCANS", FieldTypeWr.Integer, stats.NoFailedScans);
				row.SetFieldObject("NO_SUCCESSFULL_SCANS", FieldTypeWr.Integer, stats.NoSuccessfullScans);
				row.SetFieldObject("SCANNED_MESSAGES", FieldTypeWr.Integer, stats.ScannedMessages);
				row.SetFieldObject("TIME_STAMP", FieldTypeWr.DateTime, stats.TimeStamp);
                row.SetFieldObject("NOISE_MSGS", ODBCModuleWrapper.FieldTypeWr.Integer, stats.NoiseMessages);
			}
			catch (Exception e)
			{
				LANDETROLog.LogException(e);
			}
			return row;
		}
        #region Messages Writting into database


		//
		//	build row from message
		//
		public ODBCRowWr RowFromMessage(Message message, ODBCRowWr row)
		{
			// Enum members are stored as their integer values. Returns null if a field write
			// throws; processMessages does not use the return value.
			try
			{
				row.SetFieldObject("TYPE", FieldTypeWr.Integer, (int)message.Type);
				row.SetFieldObject("SOURCE", FieldTypeWr.Integer, (int)message.Source);
				row.SetFieldObject("MESSAGE", FieldTypeWr.String, message.MessageText);
				row.SetFieldObject("MACHINE", FieldTypeWr.String, message.Machine);
				row.SetFieldObject("TIMESTAMP", FieldTypeWr.DateTime, message.TimeStamp);
				row.SetFieldObject("LOGNAME", FieldTypeWr.String, message.LogName);
				row.SetFieldObject("JOBID", FieldTypeWr.String, message.JobId);
				return row;
			}
			catch (Exception e)
			{
				LANDETROLog.LogException(e);
				return null;
			}
		}


		//
		// write machine stats
		//
		void WriteMachineStats(MachineStats stats)
		{
			try
			{
				// processMessages calls this inside the DbWriter type lock, which also guards the
				// m_logStats changes made by ResetMachineStats.
				LANDETROLog.LogInfo("Writing machine stats for {0}", stats.Machine);
				//
				// update stats & write machine in DB
				//
				if (null != m_logStatsRS)
				{
					string key = string.Format("{0}_{1}", stats.Machine, stats.LogName);
					key = key.ToLower(CultureInfo.InvariantCulture);
					bool existsInDb;
					// A cached entry means the row was loaded or inserted earlier, so the incoming
					// values are combined into the cached totals with MachineStats.Add, and the
					// merged object is what gets written.
					if (m_logStats.ContainsKey(key))
					{
						LANDETROLog.LogInfo("Machine stats found,updating");
						existsInDb = true;
						MachineStats ms = (MachineStats)m_logStats[key];
						ms.Add(stats);
						m_logStats[key] = ms;
						stats = ms;
					}
					else
					{
						LANDETROLog.LogInfo("New machine stats");
						existsInDb = false;
						m_logStats[key] = stats;
					}
					// The choice comes from the cache alone, not from a database lookup, so the
					// cache has to match LOG_STATS for the UPDATE to hit a row.
					if (existsInDb)
					{
						LANDETROLog.LogInfo("Updating old stats into db");
						string query = UpdateQueryFromMachineStats(stats);
						m_dbAccess.ExecuteQuery(query);
					}
					else
					{
						LANDETROLog.LogInfo("Inserting new stats");
						using (ODBCRowSetWr rowSet = m_logStatsRS.CreateRowSet())
						{
							// A fresh row set holds just this one row, so index 0 is the row just
							// added.
							rowSet.AddRow();
							using (ODBCRowWr row = rowSet.GetRowAt(0))
							{
								RowFromMachineStats(stats, row);
							}
							m_logStatsRS.Insert(rowSet);
						}
					}
				}
			}
			catch (Exception e)
			{
				LANDETROLog.LogException(e);
			}
		}


		/// <summary>
		/// Deletes both the totals and the real-time rows for one machine. The literal "%" also
		/// clears the pending queue and reloads the cache; otherwise the deleted machine's
		/// entries are removed from the cache.
		/// </summary>
		public void ResetMachineStats(string machine)
		{
			try
			{
				// Held for the whole reset so the writer thread cannot merge or insert stats for
				// this machine between the deletes and the cache update.
				lock (typeof(DbWriter))
				{
					LANDETROLog.LogInfo("Clearing machine stats for '{0}''",machine);
					// Example: "srv01" gives the filter " where machine='srv01'"; "%" gives no
					// filter, which deletes every row of both tables.
					string filter = "%" == machine ? "" : string.Format( " where machine='{0}'", EscapeSql(machine) );
					string queryString = "delete from LOG_STATS" + filter;
					m_dbAccess.ExecuteQuery( queryString );
					queryString = "delete from LOG_STATS_RT" + filter;
					m_dbAccess.ExecuteQuery( queryString );
					if ("%" == machine)
					{
						// Drops items queued but not yet taken by the writer thread; items already
						// in the thread's own lists are not touched.
						m_messages.Clear();
						m_logStats.Clear();
						// Reloading after the delete rebuilds the cache from whatever LOG_STATS
						// now holds.
						LoadInitialData();
					}
					else
					{
						// Keys are collected first and removed after the loop, because removing
						// from a Hashtable while enumerating it throws. The case-insensitive
						// comparison matches the lowercased keys.
						ArrayList staleKeys = new ArrayList();
						foreach (DictionaryEntry entry in m_logStats)
						{
							if (0 == string.Compare(((MachineStats)entry.Value).Machine, machine, true, CultureInfo.InvariantCulture))
							{
								staleKeys.Add(entry.Key);
							}
						}
						foreach (object staleKey in staleKeys)
						{
							m_logStats.Remove(staleKey);
						}
					}

				}
			}
			catch (Exception e)
			{
				LANDETROLog.LogException(e);
			}
		}

		//
		// delete all records that are more than 2 days old 
		//
		private void CleanupLogStatsRt()
		{
			try
			{
				DateTime currentTime = System.DateTime.Now;
				double oaTime = currentTime.ToOADate();
				oaTime -= 2;		//take only 2 days for now
				oaTime -= 2;		//database day numbers are OLE Automation day numbers minus 2

				string queryString;
				// Truncating to int drops the time of day: an OA value of 45000.6 becomes 44996.6
				// after both subtractions, giving a cutoff of 44996, so rows from the start of
				// that day onward are kept.
				int time = (int)oaTime;
				queryString = string.Format( "delete from LOG_STATS_RT where ( CAST( [TIME_STAMP] as DECIMAL( 20, 7 ) )< {0} )", time );
				m_dbAccess.ExecuteQuery( queryString );
			}
			catch (Exception e)
			{
				LANDETROLog.LogException(e);
			}
		}

		private void CleanupMessages()
		{
			try
			{
				string queryString;
				// Keeps only the 3000 rows with the highest ID and deletes the rest; this runs
				// after each batch insert of messages.
				queryString = "DELETE FROM messages WHERE (ID NOT IN (SELECT TOP 3000 id FROM messages ORDER BY id DESC))";

				m_dbAccess.ExecuteQuery( queryString );
			}
			catch (Exception e)
			{
				LANDETROLog.LogException(e);
			}
		}
        #endregion
        //
        // Just flushes the data in the db
        // Called from the MonitorDataManager
        public void FlushData()
        {
            lock (typeof(DbWriter))
            {
                // The writer thread writes both batches on its next cycle whatever their size,
                // then sets MonitorDataManager.FlushCompleted.
                m_flushData = true;
            }
        }


		//
		//Called from the MonitorDataManager
		//
		public void AddMessage(Object message)
		{
			LANDETROLog.LogInfo("Adding message.");
			lock (typeof(DbWriter))
			{
                try
                {
                    // Accepts any object; processMessages keeps only Message and MachineStats
                    // items and discards anything else.
                    m_messages.Enqueue(message);
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                }
			}
			LANDETROLog.LogInfo("Add message finished.");
		}

		void DatabaseWrittingThread()
		{
			try
			{
				LANDETROLog.LogInfo("Starting database writting thread.");

				bool runThread = true;
				// These lists live for the whole thread and are passed to every processMessages
				// call, so items below the batch threshold carry over between cycles until a write
				// clears them.
				List<Message> messages = new List<Message>();
				List<MachineStats> machineStats = new List<MachineStats>();

				// Counts cycles of roughly 20 ms each; at 1000 a write is forced, so pending data
				// waits about 20 seconds plus write time at most.
				int timeSinceLastWrite = 0;

				//
				// Forever
				//
				while (runThread)
				{
					// runThread comes back false only from the cycle that saw the cleared flag,
					// and that cycle has already flushed, so the loop ends after the final write.
					this.processMessages(ref runThread, messages, machineStats, ref timeSinceLastWrite);
					if (!runThread)
					{
						LANDETROLog.LogInfo("Stopping writting thread.");
					}
				}
			}
			catch (Exception e)
			{
				LANDETROLog.LogException(e);
			}
		}

        private void processMessages(ref bool runThread, List<Message> messages, List<MachineStats> machineStats, ref int timeSinceLastWrite)
        {
            timeSinceLastWrite++;

            Thread.Sleep(20);
            //
            // extract messages 
            //
            Queue queue;
            // The queue is swapped rather than drained under the lock, so AddMessage callers wait
            // only for a reference swap while the old queue is processed unlocked.
            lock (typeof(DbWriter))
            {
                queue = m_messages;
                m_messages = new Queue();
                runThread = m_runThread;
                if (!runThread)
                {
                    LANDETROLog.LogInfo("Flushing data because run flag was cleared!");
                    // 1001 is above the 1000 threshold, so both write blocks and the counter reset
                    // run this cycle even with few items.
                    timeSinceLastWrite = 1001; //this round has to flush
                }
                if (m_flushData)
                {
                    timeSinceLastWrite = 1001; //this round has to flush
                    m_flushData = false;
                }
            }
            if (!runThread)
            {
                LANDETROLog.LogInfo("Extracting {0} objects from queue.",queue.Count);
            }

            //
            //	for each queued object add it to the matching list
            //	
            while (queue.Count > 0)
            {
                object item = queue.Dequeue();
                if (item is Message)
                {
                    messages.Add((Message)item);
                }
                if (item is MachineStats)
                {
                    machineStats.Add((MachineStats)item);
                }
            }

            if (!runThread)
            {
                LANDETROLog.LogInfo("Writting messages to database.");
            }

            //
            //	write messages if needed	
            //
            if (null != m_messagesRS)
            {
                // Example: with 40 messages pending and the counter at 400, nothing is written;
                // either 101 pending messages or a counter of 1000 triggers the batch.
                if (messages.Count > 100 || timeSinceLastWrite >= 1000)
                {
                    LANDETROLog.LogInfo("Writing {0} messages to db.", messages.Count);
                    using (ODBCRowSetWr rowSet = m_messagesRS.CreateRowSet())
                    {
                        foreach (Message message in messages)
                        {
                            rowSet.AddRow();
                            //
                            //	create row and add it in the rowset
                            //
                            using (ODBCRowWr row = rowSet.GetRowAt(rowSet.RowCount() - 1))
                            {
                                this.RowFromMessage(message, row);
                            }
                        }
                        m_messagesRS.Insert(rowSet);
                    }
                    //
                    // remove old messages
                    //
                    CleanupMessages();

                    //
                    // clear messages
                    //
                    messages.Clear();
                }
            }
            else
            {
                // Without a messages record set the batch is discarded, so the list does not keep
                // growing.
                messages.Clear();
            }

            if (!runThread)
            {
                LANDETROLog.LogInfo("Writting logstats to database.");
            }
            //
            //	write log stats if needed	
            //
            if (null != m_logStatsRTRS)
            {
                if (machineStats.Count > 100 || timeSinceLastWrite >= 1000)
                {
                    LANDETROLog.LogInfo("Writing {0} stats to db.", machineStats.Count);
                    //
                    // remove old records
                    //
                    CleanupLogStatsRt();
                    using (ODBCRowSetWr rowSet = m_logStatsRTRS.CreateRowSet())
                    {
                        // Each stats object is written twice: as a new LOG_STATS_RT row, and
                        // merged into its LOG_STATS total through WriteMachineStats.
                        foreach (MachineStats stats in machineStats)
                        {
                            rowSet.AddRow();
                            using (ODBCRowWr row = rowSet.GetRowAt(rowSet.RowCount() - 1))
                            {
                                //
                                //	fill the row from the stats
                                //
                                this.RowFromMachineStats(stats, row);

                            }
                            // Locked per item rather than around the whole batch, so AddMessage
                            // callers are held up for only one merge at a time.
                            lock (typeof(DbWriter))
                            {
                                WriteMachineStats(stats);
                            }
                        }
                        m_logStatsRTRS.Insert(rowSet);
                    }
                    machineStats.Clear();
                }
            }
            else
            {
                machineStats.Clear();
            }
            if (!runThread)
            {
                LANDETROLog.LogInfo("Exiting process messages.");
            }
            
            // The reset happens only on a forced write; a write triggered by the size threshold
            // leaves the counter running.
            if (timeSinceLastWrite >= 1000)
            {
                timeSinceLastWrite = 0;
                monitorop.MonitorDataManager.FlushCompleted = true;
                LANDETROLog.LogInfo("Monitor data flushed.");
            }


        }
    }
}
