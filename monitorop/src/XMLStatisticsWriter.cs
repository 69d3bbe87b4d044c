/*
 * Persists monitor messages and per-machine log statistics to three gzip-compressed XML files.
 * Producers enqueue Message or MachineStats objects with AddMessage. A background thread swaps the
 * queue out every 100 ms and, once more than 200 items of a kind are buffered or about 2000 passes
 * have gone by, rereads the matching files, merges in the new items and writes them back.
 * Statistics are kept both as running totals per machine and log and as raw reports for the
 * current day. A named mutex guards file access, a type-wide lock guards the queue and flags, and
 * m_dataLock orders writes against ResetMachineStats.
 */
using System;
using System.Xml.Serialization;
using System.IO.Compression;
using System.IO;
using System.Threading;
using selmcrmi;
using System.Collections;
using System.Collections.Generic;
using monitorop.MonitorData;
using System.Runtime.Remoting.Contexts;

namespace monitorop
{
    public class XMLStatisticsWriter
    {
        /// <summary>
        /// Name of the mutex that is held around every read and write of the three statistics
        /// files.
        /// </summary>
        public static string XML_STATISTICS_WRITER = @"Global\XML_STATISTICS_MUTEX_{AA0AC054-E9A5-4c27-9D74-0B3CFF75ECA1}";
        private SafeMutex mutexSync;
        private bool m_runThread;
        private Thread m_dbWrittingThread;
        /// <summary>
        /// Incoming objects waiting for the writer thread; guarded by the lock on
        /// typeof(XMLStatisticsWriter) and replaced as a whole on each pass.
        /// </summary>
        private Queue m_messages;
        /// <summary>
        /// Message history as last loaded from disk; it is emptied after each write, so the file
        /// holds the lasting copy.
        /// </summary>
        private List<Message> m_messagesRS = new List<Message>();
        /// <summary>
        /// Running totals, one entry for each machine and log pair.
        /// </summary>
        private List<MachineStats> m_logStatsRS = new List<MachineStats>();
        /// <summary>
        /// Raw reports as received, kept only for the current day by CleanupLogStatsRt.
        /// </summary>
        private List<MachineStats> m_logStatsRTRS = new List<MachineStats>();
        /// <summary>
        /// Index of m_logStatsRS keyed by "machine_log" in invariant lower case; its values are the
        /// same objects as in the list, so updating one updates both.
        /// </summary>
        private Hashtable m_logStats;
        /// <summary>
        /// Set by FlushData and consumed by the next pass, which then writes regardless of counts.
        /// </summary>
        bool m_flushData;
        private readonly object m_dataLock = new object();
        private string pathMessages = Config.DataFolder_Operational + @"\" + "stats_messages.xml.gz";
        private string pathLogStats = Config.DataFolder_Operational + @"\" + "stats_logStats.xml.gz";
        private string pathLogStatsRT = Config.DataFolder_Operational + @"\" + "stats_logStatsRT.xml.gz";
        /// <summary>
        /// Without runThread only the mutex is set up: no data is loaded and no thread starts.
        /// </summary>
        public XMLStatisticsWriter(bool runThread)
        {
            try
            {
                mutexSync = new SafeMutex(XML_STATISTICS_WRITER);

                if (runThread)
                {
                    m_flushData = false;
                    // Loaded before the thread starts, so LogStats reflects the files from
                    // construction on.
                    LoadInitialData();
                    m_messages = new Queue();
                    m_runThread = true;
                    m_dbWrittingThread = new Thread(new ThreadStart(this.DatabaseWrittingThread));
                    m_dbWrittingThread.Name = "Monitor database writting thread";
                    m_dbWrittingThread.Start();
                }
            }
            catch (System.Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        #region Database writting thread related methods

        /// <summary>
        /// Loops until a pass reports that the run flag was cleared; an exception in one pass is
        /// logged and the loop goes on, so one bad file or item does not end the thread.
        /// </summary>
        private void DatabaseWrittingThread()
        {
            try
            {
                LANDETROLog.LogInfo("Starting database writting thread.");
                List<Message> messages;
                List<MachineStats> machineStats;
                int timeSinceLastWrite;
                bool runThread = true;

                messages = new List<Message>();
                machineStats = new List<MachineStats>();
                timeSinceLastWrite = 0;

                while (runThread)
                {
                    try
                    {
                        processMessages(ref runThread, messages, machineStats, ref timeSinceLastWrite);
                    }
                    catch (System.Exception ex)
                    {
                        LANDETROLog.LogException(ex);
                    }

                    if (!runThread)
                        LANDETROLog.LogInfo("Stopping writting thread.");
                }
            }
            catch (System.Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Only clears the flag and returns without waiting; the thread sees it on its next pass,
        /// forces a final write and then ends.
        /// </summary>
        public void ShutDown()
        {
            lock (typeof(XMLStatisticsWriter))
            {
                LANDETROLog.LogInfo("Clearing run flag.");
                m_runThread = false;
            }
        }
        /// <summary>
        /// Keeps the newest 3000 messages by dropping entries from the front. Example: 3250 entries
        /// give count 250, leaving the former items 250 through 3249.
        /// </summary>
        public void CleanupMessages()
        { 
        int count = 0;
            if(m_messagesRS.Count>3000)
            {
            count = m_messagesRS.Count-3000;

            }
            for (int i = 0; i < count; i++)
            {
                m_messagesRS.RemoveAt(0);
            }

        }
        /// <summary>
        /// Replaces the lists with the file contents and rebuilds the key index; it also replaces
        /// the pending queue, so anything enqueued and not yet taken by the thread is discarded.
        /// </summary>
        private void LoadInitialData()
        {
            try
            {
      
                LANDETROLog.LogInfo("Begin deseralization >> ");
                m_logStats = new Hashtable();
                m_logStatsRS = DeseralizeLogStats();
                m_logStatsRTRS = DeseralizeLogStatsRT();
                m_messagesRS = DeseralizeMessages();
                m_messages = new Queue();
                LANDETROLog.LogInfo("<< End deseralization ");
                // With no totals on disk, the index stays empty.
                if (m_logStatsRS.Count == 0)
                    return;

                LANDETROLog.LogInfo("Begin building inital data ...");
                string key = "";
                foreach (MachineStats ms in m_logStatsRS)
                {
                    key = String.Format(@"{0}_{1}", ms.Machine, ms.LogName);
                    key = key.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                    m_logStats[key] = ms;
                }
        
            }
            catch (System.Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }
        /// <summary>
        /// FileMode.Create truncates any existing file, so the list replaces the whole file rather
        /// than being appended. The mutex is taken before the try, and CloseAndRelease frees it
        /// whatever happens inside.
        /// </summary>
        public void SerializeLogStats(List<MachineStats> list)
        {
            mutexSync.WaitOne();
            FileStream myStream = null;
            GZipStream myCompress = null;
            try
            {
                LANDETROLog.LogInfo("Serialize Machine Stats >> ");
                XmlSerializer mySerializer = new XmlSerializer(typeof(List<MachineStats>));
                LANDETROLog.LogInfo("Count objects - machine stats {0}", list.Count);
                myStream = new FileStream(pathLogStats, FileMode.Create);
                myCompress = new GZipStream(myStream, CompressionMode.Compress);

                mySerializer.Serialize(myCompress, list);
                // The gzip stream is closed before the file so its final block lands in the file
                // first; closing both again in CloseAndRelease has no further effect.
                myCompress.Close();
                myStream.Close();
                LANDETROLog.LogInfo(" << End");
            }
            finally
            {
                CloseAndRelease(myCompress, myStream);
            }
        }
        /// <summary>
        /// Same steps as SerializeLogStats, but for the file of raw daily reports.
        /// </summary>
        public void SerializeLogStatsRT(List<MachineStats> list)
        {
            mutexSync.WaitOne();
            FileStream myStream = null;
            GZipStream myCompress = null;
            try
            {
                LANDETROLog.LogInfo("Serialize Machine Stats >> ");
                XmlSerializer mySerializer = new XmlSerializer(typeof(List<MachineStats>));
                LANDETROLog.LogInfo("Count objects - machine stats {0}", list.Count);
                myStream = new FileStream(pathLogStatsRT, FileMode.Create);
                myCompress = new GZipStream(myStream, CompressionMode.Compress);

                mySerializer.Serialize(myCompress, list);
                myCompress.Close();
                myStream.Close();
                LANDETROLog.LogInfo(" << End");
            }
            finally
            {
                CloseAndRelease(myCompress, myStream);
            }
        }
        /// <summary>
        /// Writes the message history to its own file under the same mutex and stream rules.
        /// </summary>
        public void SerializeMessages(List<Message> list)
        {
            mutexSync.WaitOne();
            FileStream myStream = null;
            GZipStream myCompress = null;
            try
            {
                LANDETROLog.LogInfo("Serialize Machine Stats >> ");
                XmlSerializer mySerializer = new XmlSerializer(typeof(List<Message>));
                LANDETROLog.LogInfo("Count objects - machine stats {0}", list.Count);
                myStream = new FileStream(pathMessages, FileMode.Create);
                myCompress = new GZipStream(myStream, CompressionMode.Compress);

                mySerializer.Serialize(myCompress, list);
                myCompress.Close();
                myStream.Close();
                LANDETROLog.LogInfo(" << End");
            }
            finally
            {
                CloseAndRelease(myCompress, myStream);
            }
        }
        /// <summary>
        /// Closes the streams that were opened (gzip before file) and always releases the
        /// statistics mutex, also when closing throws.
        /// </summary>
        private void CloseAndRelease(GZipStream compress, FileStream stream)
        {
            try
            {
                if (compress != null)
                    compress.Close();
                if (stream != null)
                    stream.Close();
            }
            finally
            {
                mutexSync.Release();
            }
        }
        /// <summary>
        /// Gives an empty list when the file is missing or cannot be read; errors are logged, not
        /// thrown.
        /// </summary>
        public List<MachineStats> DeseralizeLogStats()
        {
            List<MachineStats> l = new List<MachineStats>(); 
            try
            {
                if(File.Exists(pathLogStats))
                {
                mutexSync.WaitOne();
                FileStream myStream = null;
                GZipStream myCompress = null;
                try
                {
                    LANDETROLog.LogInfo("Deserialize MachineStats >> ");
                    XmlSerializer mySerializer = new XmlSerializer(typeof(List<MachineStats>));
                    myStream = new FileStream(pathLogStats, FileMode.OpenOrCreate);
                    myCompress = new GZipStream(myStream, CompressionMode.Decompress);
                    LANDETROLog.LogInfo("Count objects - machine stats  {0}", l.Count);
                    l = (List<MachineStats>)mySerializer.Deserialize(myCompress);
                    myCompress.Close();
                    myStream.Close();
                    LANDETROLog.LogInfo(" << End");
                }
                finally
                {
                    CloseAndRelease(myCompress, myStream);
                }
                }
            }

            catch (Exception e)
            {
                LANDETROLog.LogError(e.Message);
            }
            return l;
        }
        /// <summary>
        /// Reads the raw report list under the same rules as DeseralizeLogStats.
        /// </summary>
        public List<MachineStats> DeseralizeLogStatsRT()
        {
            List<MachineStats> l = new List<MachineStats>();
            try
            {
                if (File.Exists(pathLogStatsRT))
                {
                    mutexSync.WaitOne();
                    FileStream myStream = null;
                    GZipStream myCompress = null;
                    try
                    {
                        LANDETROLog.LogInfo("Deserialize machine stats RT >> ");
                        XmlSerializer mySerializer = new XmlSerializer(typeof(List<MachineStats>));
                        myStream = new FileStream(pathLogStatsRT, FileMode.OpenOrCreate);
                        myCompress = new GZipStream(myStream, CompressionMode.Decompress);
                        LANDETROLog.LogInfo("Count objects - machine stats rt  {0}", l.Count);
                        l = (List<MachineStats>)mySerializer.Deserialize(myCompress);

                        myCompress.Close();
                        myStream.Close();
                        LANDETROLog.LogInfo(" << End");
                    }
                    finally
                    {
                        CloseAndRelease(myCompress, myStream);
                    }

                }
            }

            catch (Exception e)
            {
                LANDETROLog.LogError(e.Message);
            }
            return l;
        }
        /// <summary>
        /// Reads the message history; as with the statistics readers, a missing or unreadable file
        /// yields an empty list.
        /// </summary>
        public List<Message> DeseralizeMessages()
        {
            List<Message> l = new List<Message>(); 

            try
            {
                if(File.Exists(pathMessages))
                {
                mutexSync.WaitOne();
                FileStream myStream = null;
                GZipStream myCompress = null;
                try
                {
                    LANDETROLog.LogInfo("Deserialize Messages >> ");
                    XmlSerializer mySerializer = new XmlSerializer(typeof(List<Message>));
                    myStream = new FileStream(pathMessages, FileMode.OpenOrCreate);
                    myCompress = new GZipStream(myStream, CompressionMode.Decompress);
                    LANDETROLog.LogInfo("Count objects - messsage  {0}",l.Count);
                    l = (List<Message>)mySerializer.Deserialize(myCompress);
                    myCompress.Close();
                    myStream.Close();
                    LANDETROLog.LogInfo(" << End");
                }
                finally
                {
                    CloseAndRelease(myCompress, myStream);
                }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogError(e.Message);
            }
            return l;
        }
        /// <summary>
        /// One pass of the writer thread. runThread and timeSinceLastWrite belong to the thread
        /// loop and are carried across calls by ref. Each call adds one to the counter and sleeps
        /// 100 ms, so 2000 passes take at least 200 seconds.
        /// </summary>
        private void processMessages(ref bool runThread,
                                     List<Message> messages, List<MachineStats> machineStats,
                                     ref int timeSinceLastWrite)
        {
            timeSinceLastWrite++;
            Thread.Sleep(100);

            Queue messageQueue;

            lock (typeof(XMLStatisticsWriter))
            {
                // The queue is swapped rather than drained under the lock, so AddMessage callers
                // wait only for this swap and not for the file I/O below.
                messageQueue = m_messages;
                m_messages = new Queue();

                runThread = m_runThread;

                if (!runThread)
                {
                    LANDETROLog.LogInfo("Flushing data because run flag was cleared!");
                    // 2001 pushes the counter past the 2000 threshold, so both write blocks below
                    // run even when few items are buffered.
                    timeSinceLastWrite = 2001;
                }
                if (m_flushData)
                {
                    timeSinceLastWrite = 2001;
                    m_flushData = false;
                }
            }

            if (!runThread)
                LANDETROLog.LogInfo("Extracting {0} objects from queue.", messageQueue.Count);

            // Items are sorted into the two buffer lists; objects of any other type are dropped.
            while (messageQueue.Count > 0)
            {
                object message = messageQueue.Dequeue();

                if (message is Message)
                    messages.Add((Message)message);

                if (message is MachineStats)
                    machineStats.Add((MachineStats)message);
            }

            if (!runThread)
                LANDETROLog.LogInfo("Writting messages to database.");

            // Held through both writes so that ResetMachineStats cannot change the lists or files
            // partway through.
            lock (m_dataLock)
            {
            if (m_messagesRS != null)
            {
                // Writes when more than 200 messages are buffered or the timer has run out;
                // otherwise they stay in the local list for a later pass.
                if (messages.Count > 200 || timeSinceLastWrite >= 2000)
                {
                    LANDETROLog.LogInfo("Writing {0} messages to db.", messages.Count);
                    // The file is read again first, so the write starts from what is on disk
                    // rather than from in-memory state.
                    m_messagesRS = DeseralizeMessages();
                    foreach (Message m in messages)
                    {
                        m_messagesRS.Add(m);
                    }
                    CleanupMessages();
                    SerializeMessages(m_messagesRS);
                    // Both lists are emptied after writing, so nothing is written twice on the
                    // next pass.
                    m_messagesRS.Clear();
                    messages.Clear();
                }
            }
            else
                messages.Clear();

            if (!runThread)
                LANDETROLog.LogInfo("Writting logstats to database.");

            if (m_logStatsRTRS != null)
            {
                // Same trigger as for messages, applied to the buffered statistics reports.
                if (machineStats.Count > 200 || timeSinceLastWrite >= 2000)
                {

            // Both files are read again and the index is rebuilt from the totals, so merges start
            // from disk; the raw list is trimmed to today before new reports are added.
            m_logStatsRTRS = DeseralizeLogStatsRT();
            m_logStatsRS = DeseralizeLogStats();
            CleanupLogStatsRt();
                    if (m_logStats != null)
                    {
                        m_logStats.Clear();
                    }
                    else
                        m_logStats = new Hashtable();
                    string key = "";
                    foreach (MachineStats ms in m_logStatsRS)
                    {
                        key = String.Format(@"{0}_{1}", ms.Machine, ms.LogName);
                        key = key.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                        m_logStats[key] = ms;
                    }

                    // Each report goes into the raw list unchanged and is also merged into its
                    // machine-and-log total.
                    foreach (MachineStats machineStat in machineStats)
                    {
                        m_logStatsRTRS.Add(machineStat);
                        WriteMachineStats(machineStat);
                    }
                    SerializeLogStatsRT(m_logStatsRTRS);
                    SerializeLogStats(m_logStatsRS);
                    // Memory is cleared after the write; the next write reloads from the files.
                    m_logStatsRS.Clear();
                    m_logStats.Clear();
                    machineStats.Clear();
                    m_logStatsRTRS.Clear();
                }
            }
            else
                machineStats.Clear();
            }

            if (!runThread)
                LANDETROLog.LogInfo("Exiting process messages.");

            // Reached after any write triggered by the timer, a flush request or shutdown; the
            // counter restarts and MonitorDataManager is told the flush finished. A write
            // triggered only by the 200-item count does not reset the counter.
            if (timeSinceLastWrite >= 2000)
            {
                timeSinceLastWrite = 0;
                MonitorDataManager.FlushCompleted = true;
                LANDETROLog.LogInfo("XML Monitor data flushed.");
            }
        }
        /// <summary>
        /// Enqueues under the same type-wide lock that the writer takes when it swaps the queue;
        /// objects that are neither Message nor MachineStats are accepted here but ignored later.
        /// </summary>
        public void AddMessage(object message)
        {
            LANDETROLog.LogInfo("Adding message.");
            lock (typeof(XMLStatisticsWriter))
            {
                try
                {
                    m_messages.Enqueue(message);
                }
                catch (System.Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }
            }
            LANDETROLog.LogInfo("Add message finished.");
        }

        /// <summary>
        /// Merges one report into the totals. For a known key the report is added into the existing
        /// total, and the list entry with the same machine and log name, compared
        /// case-insensitively, is replaced with that total. For an unknown key the report itself
        /// becomes a new total in both the index and the list.
        /// </summary>
        private void WriteMachineStats(MachineStats stats)
        {
            try
            {
                LANDETROLog.LogInfo("Writing machine stats for {0}", stats.Machine);

                if (m_logStatsRS != null)
                {
                    String key = String.Format(@"{0}_{1}", stats.Machine, stats.LogName);
                    key = key.ToLower(System.Globalization.CultureInfo.InvariantCulture);

                    bool oldMachineStatsFound = false;
                    if (m_logStats.ContainsKey(key))
                    {
                        LANDETROLog.LogInfo("Machine stats found,updating");
                        oldMachineStatsFound = true;
                        MachineStats current = (MachineStats)m_logStats[key];
                        current.Add(stats);
                        m_logStats[key] = current;
                        // From here on, stats refers to the merged total, which is what gets
                        // stored in the list.
                        stats = current;
                    }
                    else
                    {
                        LANDETROLog.LogInfo("New machine stats");
                        m_logStats[key] = stats;
                    }

                    if (oldMachineStatsFound)
                    {
                        LANDETROLog.LogInfo("Updating old stats into db");
                        int index = 0;
                        foreach (MachineStats ms in m_logStatsRS)
                        {
                            if (String.Compare(ms.Machine, stats.Machine, true) == 0 && String.Compare(ms.LogName, stats.LogName, true) == 0)
                                break;
                            index++;
                        }
                        if (index < m_logStats.Count)
                        {
                            m_logStatsRS[index] = stats;
                        }
                    }
                    else
                    {
                        LANDETROLog.LogInfo("Inserting new stats");
                        m_logStatsRS.Add(stats);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// "%" wipes all totals, raw reports and the pending queue; any other value removes entries
        /// whose machine matches case-insensitively. Both statistics files are then rewritten.
        /// Locks are taken as m_dataLock and then the type lock, and processMessages never holds
        /// both at once.
        /// </summary>
        public void ResetMachineStats(string machine)
        {
            try
            {
                lock (m_dataLock)
                {
                LoadInitialData();
                lock (typeof(XMLStatisticsWriter))
                {
                    if (machine == "%")
                    {
                        m_logStats.Clear();
                        m_logStatsRS.Clear();
                        m_logStatsRTRS.Clear();
                        m_messages.Clear();
                    }
                    else
                    {
                        // Loops run backward so that RemoveAt does not shift an unchecked entry
                        // into the current index.
                        for (int i = m_logStatsRS.Count - 1; i >= 0; i--)
                            if (String.Compare(m_logStatsRS[i].Machine, machine, true) == 0)
                                m_logStatsRS.RemoveAt(i);

                        for (int i = m_logStatsRTRS.Count - 1; i >= 0; i--)
                            if (String.Compare(m_logStatsRTRS[i].Machine, machine, true) == 0)
                                m_logStatsRTRS.RemoveAt(i);
                    }

                    SerializeLogStats(m_logStatsRS);
                    SerializeLogStatsRT(m_logStatsRTRS);
                }
                }
            }
            catch (System.Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }
        /// <summary>
        /// Drops raw reports from before the current day. OA dates count days in their whole part,
        /// so after truncation entries compare by day: with now at 45000.7 and a stamp at 44999.9,
        /// the values become 44998 and 44997 and the stamp is removed, while a stamp of 45000.x is
        /// kept.
        /// </summary>
        private void CleanupLogStatsRt()
        { 
            try
            {
                
                DateTime now = DateTime.Now;
                double nowDouble = now.ToOADate();
                nowDouble -= 2;
                int nowInt = (int)nowDouble;
                for (int i = m_logStatsRTRS.Count - 1; i >= 0; i--)
                {
                    double stampDouble =m_logStatsRTRS[i].TimeStamp.ToOADate();
                    stampDouble -= 2;

                    int stampInt= (int)stampDouble;
                    if (stampInt < nowInt)
                        m_logStatsRTRS.RemoveAt(i);
                }

            }
            catch (System.Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }
        #endregion Database writting thread related methods

        

        /// <summary>
        /// Asks for a write on the next pass regardless of buffered counts or the timer.
        /// </summary>
        public void FlushData()
        {
            lock (typeof(DbWriter))
            {
                m_flushData = true;
            }
        }

        /// <summary>
        /// Exposes the key index directly; after a statistics write pass it is empty, since
        /// processMessages clears it along with the lists.
        /// </summary>
        public System.Collections.Hashtable LogStats
        {
            get { return m_logStats; }
            set { m_logStats = value; }
        }
    }
}
